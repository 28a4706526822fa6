using System;
using CommonService;
using CommonService.PubData;
using CommonService.Utils;
using CommonService.Utils.Common;
using CyriVio.Bussiness;
using CyriVio.Data;
using CyriVio.DBProc;
using CyriVio.InnerData;

namespace CyriVio.Proc
{
    public class PosProc
    {
        public static bool General(object reqObj, out object resObj, out string msg)
        {
            resObj = null;
            msg = null;
            P_Innner_Request request = null;
            try
            {
                request = JsonHelper.FromJson<P_Innner_Request>(reqObj.ToString());
            }
            catch (Exception)
            {
                msg = "入参转化失败！";
                return false;
            }
            string action = request.TradeType;
            if (string.IsNullOrEmpty(action))
            {
                msg = "接口操作类型错误！";
                return false;
            }
            else
            {
                if (action.Equals("SJ_ZS"))
                {
                    return Func_SALE_ZS(request, out resObj, out msg);
                }
                else if (action.Equals("SJ_BS"))
                {
                    return Func_SALE_BS(request, out resObj, out msg);
                }
                else if (action.Equals("SJ_REFUND"))
                {
                    return Func_REFUND(request, out resObj, out msg);
                }
                else if (action.Equals("SJ_CANCLE"))
                {
                    return Func_CANCLE(request, out resObj, out msg);
                }
                else if (action.Equals("SJ_SALEQUREY"))
                {
                    return Func_SALEQUREY(request, out resObj, out msg);
                }
                else if (action.Equals("SJ_REFUNDQUREY"))
                {
                    return Func_REFUNDQUREY(request, out resObj, out msg);
                }
                else
                {
                    msg = "不支持此操作类型";
                    return false;
                }
            }
        }

        static public bool Func_CANCLE(P_Innner_Request reqObj, out object resObj, out string msg)
        {
            resObj = null;
            msg = null;
            P_CANCLE Req = new P_CANCLE();
            object req = null;
            try
            {
                MakeRequest(reqObj, out req, out msg);
                Req = (P_CANCLE)req;
            }
            catch (Exception)
            {
                msg = "入参转化失败！";
                return false;
            }

            if (Req == null)
            {
                msg = "入参无效";
                return false;
            }

            bool result = true;
            InterfaceParam ifParam = null;
            // 获取接口url、appkey、appsecret
            if (string.IsNullOrEmpty(reqObj.Url) || string.IsNullOrEmpty(reqObj.AppKey))
            {
                result = PosDBProc.GetInterfaceParam(reqObj.InterfaceId, reqObj.StoreId, reqObj.Sktno, out ifParam, out msg);
                if (!result)
                {
                    return false;
                }
                ifParam.SKTNO = reqObj.Sktno;
            }
            else
            {
                ifParam = new InterfaceParam();
                ifParam.Appkey = reqObj.AppKey;
                ifParam.Appsecret = reqObj.AppKey;
                ifParam.Url = reqObj.Url;
                ifParam.MerchantID = reqObj.Sktno;
                ifParam.PartnerID = reqObj.StoreId;
                ifParam.SKTNO = reqObj.Sktno;
                if (string.IsNullOrEmpty(ifParam.ChannelCode))
                {
                    ifParam.ChannelCode = "24";
                }
            }
            SJBaseResponse Resp = null;
            result = PosBussiness.Proc_CANCLE(ifParam, Req, out Resp, out msg);
            if (Resp.ReturnCode == "1")
            {
                SaveResponse("3", ifParam.MerchantID, reqObj, Resp);
            }
            resObj = Resp;
            return result;
        }

        static public bool Func_SALE_ZS(P_Innner_Request reqObj, out object resObj, out string msg)
        {
            resObj = null;
            msg = "";
            P_SALE_ZS Req = new P_SALE_ZS();
            object req = null;
            try
            {
                MakeRequest(reqObj, out req, out msg);
                Req = (P_SALE_ZS)req;
            }
            catch (Exception E)
            {
                msg = "入参转化失败！";
                LogHelper.Info("msg="+E.Message);
              
                return false;
            }

            if (Req == null)
            {
                msg = "入参无效";
                return false;
            }

            bool result = true;
            InterfaceParam ifParam = null;
            // 获取接口url、appkey、appsecret
            if (string.IsNullOrEmpty(reqObj.Url) || string.IsNullOrEmpty(reqObj.AppKey))
            {
                result = PosDBProc.GetInterfaceParam(reqObj.InterfaceId, reqObj.StoreId, reqObj.Sktno, out ifParam, out msg);
                if (!result)
                {
                    return false;
                }
                ifParam.SKTNO = reqObj.Sktno;
            }
            else
            {
                ifParam = new InterfaceParam();
                ifParam.Appkey = reqObj.AppKey;
                ifParam.Appsecret = reqObj.AppKey;
                ifParam.Url = reqObj.Url;
                ifParam.MerchantID = reqObj.Sktno;
                ifParam.PartnerID = reqObj.StoreId;
                ifParam.SKTNO = reqObj.Sktno;
                if (string.IsNullOrEmpty(ifParam.ChannelCode))
                {
                    ifParam.ChannelCode = "24";
                }
            }
            SJBaseResponse Resp = null;
            result = PosBussiness.Proc_SALE_ZS(ifParam, Req, out Resp, out msg);
            if (Resp.ReturnCode == "1")
            {
                SaveResponse("1", ifParam.MerchantID, reqObj, Resp);
            }
            R_Innner_Resp returnData = new R_Innner_Resp();
            if (result && Resp != null)
            {
                returnData.ReturnCode = "0";
                returnData.ReturnMsg = "成功";
                returnData.Data = Resp;
            }
            else
            {
                returnData.ReturnCode = "-1";
                if (msg != null)
                {
                    returnData.ReturnMsg = msg;
                }
                else
                {
                    returnData.ReturnMsg = "错误";
                }
            }
            resObj = Resp;
            return result;
        }

        static public bool Func_SALE_BS(P_Innner_Request reqObj, out object resObj, out string msg)
        {
            resObj = null;
            msg = null;
            P_SALE_BS Req = new P_SALE_BS();
            object req = null;
            try
            {
                MakeRequest(reqObj, out req, out msg);
                Req = (P_SALE_BS)req;
            }
            catch (Exception E)
            {
                msg = "入参转化失败:"+E.Message;
                return false;
            }

            if (Req == null)
            {
                msg = "入参无效";
                return false;
            }

            bool result = true;
            InterfaceParam ifParam = null;
            // 获取接口url、appkey、appsecret
            if (string.IsNullOrEmpty(reqObj.Url) || string.IsNullOrEmpty(reqObj.AppKey))
            {
                result = PosDBProc.GetInterfaceParam(reqObj.InterfaceId, reqObj.StoreId, reqObj.Sktno, out ifParam, out msg);
                if (!result)
                {
                    return false;
                }
                ifParam.SKTNO = reqObj.Sktno;
            }
            else
            {
                ifParam = new InterfaceParam();
                ifParam.Appkey = reqObj.AppKey;
                ifParam.Appsecret = reqObj.AppKey;
                ifParam.Url = reqObj.Url;
                ifParam.MerchantID = reqObj.Sktno;
                ifParam.PartnerID = reqObj.StoreId;
                ifParam.SKTNO = reqObj.Sktno;
            }
            Req.PartnerID = ifParam.PartnerID;
            Req.MerchantID = ifParam.MerchantID;
            SJBaseResponse Resp = null;
            result = PosBussiness.Proc_SALE_BS(ifParam, Req, out Resp, out msg);
            if (Resp.ReturnCode == "1")
            {
                SaveResponse("2", ifParam.MerchantID, reqObj, Resp);
            }
            resObj = Resp;
            return result;
        }
        static public bool Func_REFUND(P_Innner_Request reqObj, out object resObj, out string msg)
        {
            resObj = null;
            msg = null;
            P_REFUND Req = new P_REFUND();
            object req = null;
            try
            {
               bool bl= MakeRequest(reqObj, out req, out msg);
                if (!bl)
                {
                   
                    return false;
                }
                Req = (P_REFUND)req;
            }
            catch (Exception)
            {
                msg = "入参转化失败！";
                return false;
            }

            if (Req == null)
            {
                msg = "入参无效";
                return false;
            }

            bool result = true;
            InterfaceParam ifParam = null;
            // 获取接口url、appkey、appsecret
            if (string.IsNullOrEmpty(reqObj.Url) || string.IsNullOrEmpty(reqObj.AppKey))
            {
                result = PosDBProc.GetInterfaceParam(reqObj.InterfaceId, reqObj.StoreId, reqObj.Sktno, out ifParam, out msg);
                if (!result)
                {
                    return false;
                }
                ifParam.SKTNO = reqObj.Sktno;
            }
            else
            {
                ifParam = new InterfaceParam();
                ifParam.Appkey = reqObj.AppKey;
                ifParam.Appsecret = reqObj.AppKey;
                ifParam.Url = reqObj.Url;
                ifParam.MerchantID = reqObj.Sktno;
                ifParam.PartnerID = reqObj.StoreId;
                ifParam.SKTNO = reqObj.Sktno;
            }
            SJBaseResponse Resp = null;
            result = PosBussiness.Proc_REFUND(ifParam, Req, out Resp, out msg);
            if (Resp.ReturnCode == "1")
            {
                SaveResponse("4", ifParam.MerchantID, reqObj, Resp);
            }
            resObj = Resp;
            return result;
        }

        static public bool Func_SALEQUREY(P_Innner_Request reqObj, out object resObj, out string msg)
        {
            resObj = null;
            msg = null;
            P_SALE_QUERY Req = new P_SALE_QUERY();
            object req = null;
            try
            {
               bool bl= MakeRequest(reqObj, out req, out msg);
                if (!bl)
                {
                    return false;
                }
                Req = (P_SALE_QUERY)req;
            }
            catch (Exception E)
            {
                msg = "入参转化失败！";
                LogHelper.Info(" MSG;"+E.Message);
                return false;
            }

            if (Req == null)
            {
                msg = "入参无效";
                return false;
            }

            bool result = true;
            InterfaceParam ifParam = null;
            // 获取接口url、appkey、appsecret
            if (string.IsNullOrEmpty(reqObj.Url) || string.IsNullOrEmpty(reqObj.AppKey))
            {
                result = PosDBProc.GetInterfaceParam(reqObj.InterfaceId, reqObj.StoreId, reqObj.Sktno, out ifParam, out msg);
                if (!result)
                {
                    return false;
                }
                ifParam.SKTNO = reqObj.Sktno;
            }
            else
            {
                ifParam = new InterfaceParam();
                ifParam.Appkey = reqObj.AppKey;
                ifParam.Appsecret = reqObj.AppKey;
                ifParam.Url = reqObj.Url;
                ifParam.MerchantID = reqObj.Sktno;
                ifParam.PartnerID = reqObj.StoreId;
                ifParam.SKTNO = reqObj.Sktno;
                if (string.IsNullOrEmpty(ifParam.ChannelCode))
                {
                    ifParam.ChannelCode = "24";
                }
            }
            SJBaseResponse Resp = null;
            result = PosBussiness.Proc_SALEQUERY(ifParam, Req, out Resp, out msg);
            if (Resp.ReturnCode == "1")
            {
                SaveResponse("5", ifParam.MerchantID, reqObj, Resp);
            }
            resObj = Resp;
            return result;
        }

        static public bool Func_REFUNDQUREY(P_Innner_Request reqObj, out object resObj, out string msg)
        {
            resObj = null;
            msg =null;
            P_REFUND_QUERY Req = new P_REFUND_QUERY();
            object req = null;
            try
            {
                MakeRequest(reqObj, out req, out msg);
                Req = (P_REFUND_QUERY)req;
            }
            catch (Exception)
            {
                msg = "入参转化失败！";
                return false;
            }

            if (Req == null)
            {
                msg = "入参无效";
                return false;
            }

            bool result = true;
            InterfaceParam ifParam = null;
            // 获取接口url、appkey、appsecret
            if (string.IsNullOrEmpty(reqObj.Url) || string.IsNullOrEmpty(reqObj.AppKey))
            {
                result = PosDBProc.GetInterfaceParam(reqObj.InterfaceId, reqObj.StoreId, reqObj.Sktno, out ifParam, out msg);
                if (!result)
                {
                    return false;
                }
                ifParam.SKTNO = reqObj.Sktno;
            }
            else
            {
                ifParam = new InterfaceParam();
                ifParam.Appkey = reqObj.AppKey;
                ifParam.Appsecret = reqObj.AppKey;
                ifParam.Url = reqObj.Url;
                ifParam.MerchantID = reqObj.Sktno;
                ifParam.PartnerID = reqObj.StoreId;
                ifParam.SKTNO = reqObj.Sktno;
                if (string.IsNullOrEmpty(ifParam.ChannelCode))
                {
                    ifParam.ChannelCode = "24";
                }
            }
            SJBaseResponse Resp = null;
            result = PosBussiness.Proc_REFUNDQUERY(ifParam, Req, out Resp, out msg);
            if (Resp.ReturnCode == "1")
            {
                SaveResponse("6", ifParam.MerchantID, reqObj, Resp);
            }
            resObj = Resp;
            return result;
        }

        static bool MakeRequest(P_Innner_Request reqObj, out object req, out string msg)
        {
            req = null;
            msg ="";

            if (reqObj.TradeType == "SJ_ZS")
            {
                req = new P_SALE_ZS();
                ((P_SALE_ZS)req).ChannelID = reqObj.ChannelID;
                ((P_SALE_ZS)req).TxnAmt = reqObj.TotalFee;
                ((P_SALE_ZS)req).TxnType = "1";
                ((P_SALE_ZS)req).TxnReqTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                ((P_SALE_ZS)req).MerchantTxnNo = reqObj.OutTradeNo;
                ((P_SALE_ZS)req).CurrencyCode = "156";
                ((P_SALE_ZS)req).TerminalID = reqObj.Sktno;
            }
            else if (reqObj.TradeType == "SJ_BS")
            {
                req = new P_SALE_BS();
                ((P_SALE_BS)req).ChannelID = reqObj.ChannelID;
                ((P_SALE_BS)req).TxnAmt = reqObj.TotalFee;
                ((P_SALE_BS)req).TxnType = "2";
                ((P_SALE_BS)req).TxnReqTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                ((P_SALE_BS)req).MerchantTxnNo = reqObj.OutTradeNo;
                ((P_SALE_BS)req).CurrencyCode = "156";
                ((P_SALE_BS)req).QRCode = reqObj.BuyerCode;
                ((P_SALE_BS)req).TerminalID = reqObj.Sktno;
 
            }
            else if (reqObj.TradeType == "SJ_CANCLE")
            {
                req = new P_CANCLE();
                ((P_CANCLE)req).TxnType = "3";
                ((P_CANCLE)req).OrgPlatformTxnNo = reqObj.RefundNo;
                ((P_CANCLE)req).TxnAmt = reqObj.TotalFee;
                ((P_CANCLE)req).CurrencyCode = "156";
                ((P_CANCLE)req).TxnReqTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            }
            else if (reqObj.TradeType == "SJ_REFUND")
            {
                string OrgPlatformTxnNo = "";
                string OrgMerchantID = "";
                string status = "";
                bool result = true;
                result= PosDBProc.GetPaymentDetail("2",reqObj,out OrgPlatformTxnNo,out OrgMerchantID,out status);
                if (!result)
                {
                    msg = status;
                    return false;
                }
                reqObj.RefundNo = OrgPlatformTxnNo;
                req = new P_REFUND();
                ((P_REFUND)req).TxnType = "4";
                ((P_REFUND)req).RefundTxnNo = reqObj.OutTradeNo;
                ((P_REFUND)req).OrgPlatformTxnNo = reqObj.RefundNo;
                ((P_REFUND)req).RefundAmt = reqObj.TotalFee;
                ((P_REFUND)req).CurrencyCode = "156";
                ((P_REFUND)req).TxnReqTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                ((P_REFUND)req).TerminalID = reqObj.Sktno;
                ((P_REFUND)req).OrgMerchantID = OrgMerchantID;
            }
            else if (reqObj.TradeType == "SJ_SALEQUREY")
            {
                string OrgPlatformTxnNo = "";
                string OrgMerchantID = "";
                string ordBillTxNo = "";
                string status = "";
                if (!string.IsNullOrEmpty(reqObj.Attach) && reqObj.Attach == "QUERY")
                {
                    bool result = true; 
                    result = PosDBProc.GetPaymentDetail("0", reqObj, out OrgPlatformTxnNo, out OrgMerchantID, out status);
                    if (!result)
                    {
                        msg = status;
                        return false;
                    }
                    
                    reqObj.OrgPlatformTxnNo = OrgPlatformTxnNo;
                    reqObj.OutTradeNo = "";
                }
                if(string.IsNullOrEmpty(reqObj.OrgPlatformTxnNo))
                {
                    reqObj.OrgPlatformTxnNo = "";
                }
                req = new P_SALE_QUERY();
                ((P_SALE_QUERY)req).TxnType = "5";
                ((P_SALE_QUERY)req).OrgPlatformTxnNo = reqObj.OrgPlatformTxnNo;
                ((P_SALE_QUERY)req).OrgTxnNo = reqObj.OutTradeNo;
                ((P_SALE_QUERY)req).TxnAmt = reqObj.TotalFee;
                ((P_SALE_QUERY)req).CurrencyCode = "156";
                ((P_SALE_QUERY)req).TxnReqTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                ((P_SALE_QUERY)req).TerminalID = reqObj.Sktno;
                ((P_SALE_QUERY)req).OrgBillTxnNo = ordBillTxNo;
            }
            else if (reqObj.TradeType == "SJ_REFUNDQUREY")
            {
                req = new P_REFUND_QUERY();
                ((P_REFUND_QUERY)req).TxnType = "6";
                ((P_REFUND_QUERY)req).OrgRefundTxnNo = reqObj.OutTradeNo;
                ((P_REFUND_QUERY)req).RefundAmt = reqObj.TotalFee;
                ((P_REFUND_QUERY)req).CurrencyCode = "156";
                ((P_REFUND_QUERY)req).TxnReqTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                ((P_REFUND_QUERY)req).TerminalID = reqObj.Sktno;
            }
                return true;
        }
        static bool SaveResponse(string tradeType,string MerchantID,P_Innner_Request Req, SJBaseResponse Resp)
        {
            string paymentType = "";
            if (tradeType == "1" || tradeType == "2")
            {
                paymentType = "SALE";
            }
            else if(tradeType=="3")
            {
                paymentType = "CANCEL";

            }
            else if (tradeType == "4")
            {
                paymentType = "REFUND";

            }
            else if (tradeType == "5")
            {
                paymentType = "SALEQUERY";

            }
            else if (tradeType == "6")
            {
                paymentType = "REFUNDQUERY";

            }
            try
            {
                PosDBProc.SavePaymentDetail(paymentType, MerchantID, Req, Resp);
            }
            catch(Exception E)
            {
                LogHelper.Info("写表失败："+E.Message);
            }
            return true;
        }
    }
}
