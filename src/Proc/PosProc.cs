/*
 * Routes each POS payment request to the gateway call for its trade type and records successful
 * results. General deserializes the JSON into P_Innner_Request and picks a Func_ handler by
 * TradeType. Each handler builds a typed gateway request with MakeRequest and takes interface
 * settings from the request or from POS_INTERFACE. It then calls the matching PosBussiness method
 * and, when ReturnCode is "1", saves the response through SaveResponse before handing it back. The
 * six trade types share the codes "1" to "6": the same number is the TxnType set in MakeRequest
 * and the tradeType passed to SaveResponse.
 */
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
        /// <summary>
        /// reqObj's ToString() must yield JSON for P_Innner_Request; a null reqObj or bad JSON
        /// throws inside the try and gives the conversion-failed message. Action strings are
        /// compared exactly, so clients must send the spellings "SJ_CANCLE", "SJ_SALEQUREY" and
        /// "SJ_REFUNDQUREY" as they stand.
        /// </summary>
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

        /// <summary>
        /// Cancels a payment (type 3). The cast holds because MakeRequest builds P_CANCLE from the
        /// same TradeType General dispatched on. Called with another TradeType, the cast either
        /// throws or yields null, and the method returns false with a message.
        /// </summary>
        static public bool Func_CANCLE(P_Innner_Request reqObj, out object resObj, out string msg)
        {
            resObj = null;
            msg = null;
            P_CANCLE Req = null;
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
                // Settings come from the database whenever Url or AppKey is missing; a failed
                // lookup returns false with GetInterfaceParam's message and no response object.
                result = PosDBProc.GetInterfaceParam(reqObj.InterfaceId, reqObj.StoreId, reqObj.Sktno, out ifParam, out msg);
                if (!result)
                {
                    return false;
                }
                ifParam.SKTNO = reqObj.Sktno;
            }
            else
            {
                // With settings taken from the request, the terminal number serves as MerchantID
                // and the store ID as PartnerID, so SaveResponse later stores the terminal number
                // as the merchant ID.
                ifParam = new InterfaceParam();
                ifParam.Appkey = reqObj.AppKey;
                ifParam.Appsecret = reqObj.AppKey;
                ifParam.Url = reqObj.Url;
                ifParam.MerchantID = reqObj.Sktno;
                ifParam.PartnerID = reqObj.StoreId;
                ifParam.SKTNO = reqObj.Sktno;
                if (string.IsNullOrEmpty(ifParam.ChannelCode))
                {
                    // The cancel, sale and both query handlers apply this default; the
                    // sale-by-code and refund handlers do not.
                    ifParam.ChannelCode = "24";
                }
            }
            SJBaseResponse Resp = null;
            result = PosBussiness.Proc_CANCLE(ifParam, Req, out Resp, out msg);
            // Only ReturnCode "1" is saved. Any other code still hands the response back, with the
            // result taken from PosBussiness.
            if (Resp.ReturnCode == "1")
            {
                SaveResponse("3", ifParam.MerchantID, reqObj, Resp);
            }
            resObj = Resp;
            return result;
        }

        /// <summary>
        /// Runs a type 1 sale. MakeRequest fills amount, merchant order number and terminal from
        /// the request, and the settings and save steps match the cancel handler. A conversion
        /// exception is logged with its message.
        /// </summary>
        static public bool Func_SALE_ZS(P_Innner_Request reqObj, out object resObj, out string msg)
        {
            resObj = null;
            msg = "";
            P_SALE_ZS Req = null;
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
            resObj = Resp;
            return result;
        }

        /// <summary>
        /// Runs a type 2 sale that carries the buyer's code as QRCode. Like the refund handler it
        /// leaves ChannelCode unset, and it copies PartnerID and MerchantID from the resolved
        /// settings into the request before the call.
        /// </summary>
        static public bool Func_SALE_BS(P_Innner_Request reqObj, out object resObj, out string msg)
        {
            resObj = null;
            msg = null;
            P_SALE_BS Req = null;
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
            // These are set only after the settings are resolved, since on the database path they
            // come from VAL1 and VAL2 of POS_INTERFACE.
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
        /// <summary>
        /// Runs a type 4 refund of an earlier payment. MakeRequest first looks up the original
        /// record, so request building itself can fail here.
        /// </summary>
        static public bool Func_REFUND(P_Innner_Request reqObj, out object resObj, out string msg)
        {
            resObj = null;
            msg = null;
            P_REFUND Req = null;
            object req = null;
            try
            {
               // MakeRequest returns false only from its refund and sale-query branches, after a
               // failed record lookup or a pay-method mismatch; msg already holds the reason.
               bool made = MakeRequest(reqObj, out req, out msg);
                if (!made)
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

        /// <summary>
        /// Queries a sale (type 5). With Attach set to "QUERY", MakeRequest first finds the
        /// platform transaction number in the saved record, and a failed lookup stops the method
        /// here with that lookup's message.
        /// </summary>
        static public bool Func_SALEQUREY(P_Innner_Request reqObj, out object resObj, out string msg)
        {
            resObj = null;
            msg = null;
            P_SALE_QUERY Req = null;
            object req = null;
            try
            {
               bool made = MakeRequest(reqObj, out req, out msg);
                if (!made)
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

        /// <summary>
        /// Queries a refund (type 6) by the refund's merchant order number in OutTradeNo. Settings
        /// and saving follow the other handlers, with code "6" mapping to REFUNDQUERY.
        /// </summary>
        static public bool Func_REFUNDQUREY(P_Innner_Request reqObj, out object resObj, out string msg)
        {
            resObj = null;
            msg =null;
            P_REFUND_QUERY Req = null;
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

        /// <summary>
        /// Builds the typed gateway request for reqObj.TradeType and returns it as object for the
        /// caller to cast. Every branch stamps the local time as yyyy/MM/dd HH:mm:ss and sets
        /// currency code "156". A TradeType with no branch leaves req null and still returns true,
        /// which the callers turn into the invalid-input message.
        /// </summary>
        static bool MakeRequest(P_Innner_Request reqObj, out object req, out string msg)
        {
            req = null;
            msg ="";

            if (reqObj.TradeType == "SJ_ZS")
            {
                P_SALE_ZS sale = new P_SALE_ZS();
                req = sale;
                sale.ChannelID = reqObj.ChannelID;
                sale.TxnAmt = reqObj.TotalFee;
                sale.TxnType = "1";
                sale.TxnReqTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                sale.MerchantTxnNo = reqObj.OutTradeNo;
                sale.CurrencyCode = "156";
                sale.TerminalID = reqObj.Sktno;
            }
            else if (reqObj.TradeType == "SJ_BS")
            {
                P_SALE_BS sale = new P_SALE_BS();
                req = sale;
                sale.ChannelID = reqObj.ChannelID;
                sale.TxnAmt = reqObj.TotalFee;
                sale.TxnType = "2";
                sale.TxnReqTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                sale.MerchantTxnNo = reqObj.OutTradeNo;
                sale.CurrencyCode = "156";
                // The buyer's code is what sets this request apart from the type 1 sale.
                sale.QRCode = reqObj.BuyerCode;
                sale.TerminalID = reqObj.Sktno;
 
            }
            else if (reqObj.TradeType == "SJ_CANCLE")
            {
                P_CANCLE cancel = new P_CANCLE();
                req = cancel;
                cancel.TxnType = "3";
                // For a cancel, RefundNo is sent directly as the original platform transaction
                // number, with no record lookup.
                cancel.OrgPlatformTxnNo = reqObj.RefundNo;
                cancel.TxnAmt = reqObj.TotalFee;
                cancel.CurrencyCode = "156";
                cancel.TxnReqTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            }
            else if (reqObj.TradeType == "SJ_REFUND")
            {
                string OrgPlatformTxnNo = "";
                string OrgMerchantID = "";
                string status = "";
                // Looks up the original payment by RefundNo. This fails when no record is found or
                // the stored pay method differs from Skfs, and the lookup's message is passed up.
                bool result = PosDBProc.GetPaymentDetail("2",reqObj,out OrgPlatformTxnNo,out OrgMerchantID,out status);
                if (!result)
                {
                    msg = status;
                    return false;
                }
                // RefundNo is overwritten with the platform number saved at payment time, so the
                // refund names that number; OrgMerchantID likewise comes from the saved record's
                // param2.
                reqObj.RefundNo = OrgPlatformTxnNo;
                P_REFUND refund = new P_REFUND();
                req = refund;
                refund.TxnType = "4";
                refund.RefundTxnNo = reqObj.OutTradeNo;
                refund.OrgPlatformTxnNo = reqObj.RefundNo;
                refund.RefundAmt = reqObj.TotalFee;
                refund.CurrencyCode = "156";
                refund.TxnReqTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                refund.TerminalID = reqObj.Sktno;
                refund.OrgMerchantID = OrgMerchantID;
            }
            else if (reqObj.TradeType == "SJ_SALEQUREY")
            {
                string OrgPlatformTxnNo = "";
                string OrgMerchantID = "";
                string orgBillTxnNo = "";
                string status = "";
                // Only the exact value "QUERY" triggers the lookup, which finds the saved record
                // by OutTradeNo.
                if (!string.IsNullOrEmpty(reqObj.Attach) && reqObj.Attach == "QUERY")
                {
                    bool result = PosDBProc.GetPaymentDetail("0", reqObj, out OrgPlatformTxnNo, out OrgMerchantID, out status);
                    if (!result)
                    {
                        msg = status;
                        return false;
                    }
                    
                    // After the lookup the query names the transaction by platform number only,
                    // and clearing OutTradeNo sends OrgTxnNo empty. Without "QUERY", the caller's
                    // own OrgPlatformTxnNo and OutTradeNo are sent.
                    reqObj.OrgPlatformTxnNo = OrgPlatformTxnNo;
                    reqObj.OutTradeNo = "";
                }
                if(string.IsNullOrEmpty(reqObj.OrgPlatformTxnNo))
                {
                    // A null value becomes an empty string before it is copied into the query.
                    reqObj.OrgPlatformTxnNo = "";
                }
                P_SALE_QUERY query = new P_SALE_QUERY();
                req = query;
                query.TxnType = "5";
                query.OrgPlatformTxnNo = reqObj.OrgPlatformTxnNo;
                query.OrgTxnNo = reqObj.OutTradeNo;
                query.TxnAmt = reqObj.TotalFee;
                query.CurrencyCode = "156";
                query.TxnReqTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                query.TerminalID = reqObj.Sktno;
                // orgBillTxnNo is never assigned after its declaration, so OrgBillTxnNo is always
                // sent as an empty string.
                query.OrgBillTxnNo = orgBillTxnNo;
            }
            else if (reqObj.TradeType == "SJ_REFUNDQUREY")
            {
                P_REFUND_QUERY query = new P_REFUND_QUERY();
                req = query;
                query.TxnType = "6";
                // The refund query names the refund by the merchant order number that the refund
                // branch above sent as RefundTxnNo.
                query.OrgRefundTxnNo = reqObj.OutTradeNo;
                query.RefundAmt = reqObj.TotalFee;
                query.CurrencyCode = "156";
                query.TxnReqTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                query.TerminalID = reqObj.Sktno;
            }
                return true;
        }
        /// <summary>
        /// Maps the handler code to a trade-type label and saves the response. Codes 1 and 2 both
        /// map to SALE, 3 uses the literal "CANCEL", and an unknown code leaves the label empty.
        /// Any exception from saving is logged and swallowed, and the method returns true in every
        /// case, so a save never changes the handler's result.
        /// </summary>
        static bool SaveResponse(string tradeType,string MerchantID,P_Innner_Request Req, SJBaseResponse Resp)
        {
            string paymentType = "";
            if (tradeType == "1" || tradeType == "2")
            {
                paymentType = CommonData.TRADETYPE_SALE;
            }
            else if(tradeType=="3")
            {
                paymentType = "CANCEL";

            }
            else if (tradeType == "4")
            {
                paymentType = CommonData.TRADETYPE_REFUND;

            }
            else if (tradeType == "5")
            {
                paymentType = CommonData.TRADETYPE_QUERY;

            }
            else if (tradeType == "6")
            {
                paymentType = CommonData.TRADETYPE_REFUNDQUERY;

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
