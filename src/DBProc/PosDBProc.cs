/*
 * Reads and writes the database side of the POS payment flow: interface settings in POS_INTERFACE,
 * and payment records kept through CommonProc. PosProc calls GetInterfaceParam when a request
 * lacks its own URL or key. It calls SavePaymentDetail after a gateway reply with code "1", and
 * GetPaymentDetail while building refunds and looked-up sale queries. The saved record's
 * outTradeNo (the platform transaction number) and param2 (the merchant ID) are the two fields
 * GetPaymentDetail later reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommonService;
using CommonService.PubData;
using CommonService.Utils.Db;
using CommonService.CommonProc;
using CyriVio.Data;
using CyriVio.InnerData;
using System.Data;

namespace CyriVio.DBProc
{
    public class PosDBProc
    {
        public static bool GetInterfaceParam(string id,string fdbh,string sktno, out InterfaceParam res, out string msg)
        {
            msg = string.Empty;
            res = null;
            // A non-numeric id makes int.Parse throw before the try block, so that exception
            // reaches the caller.
            if (string.IsNullOrEmpty(id))
            {
                id = "808";
            }
            int Id = int.Parse(id);
            StringBuilder sql = new StringBuilder();

            try
            {
                #region 查询SQL

                sql.Append("select ID,NAME,APPKEY,APPSECRET,URL,VAL1,VAL2 from POS_INTERFACE WHERE ID=:ID ");
                // Rows with FDBH -1 apply to every store; if several rows match, only the first
                // one returned is read.
                sql.Append(" AND(FDBH=:FDBH OR FDBH=-1)");
                #endregion

                object objParam = new { ID = Id, FDBH = fdbh, SKTNO = sktno };
                DataTable dt = DbHelper.SelectAll(sql.ToString(), objParam);
                if (dt != null && dt.Rows.Count > 0)
                {
                    res = new InterfaceParam();
                    res.Id = Id;
                    res.Name = DbUtils.GetString(dt.Rows[0]["NAME"]);
                    res.Url = DbUtils.GetString(dt.Rows[0]["URL"]);
                    res.Appkey = DbUtils.GetString(dt.Rows[0]["APPKEY"]);
                    res.Appsecret = DbUtils.GetString(dt.Rows[0]["APPSECRET"]);
                    // VAL1 and VAL2 hold PartnerID and MerchantID; UpateInterfaceParam writes
                    // token and dateTime into these same columns.
                    res.PartnerID = DbUtils.GetString(dt.Rows[0]["VAL1"]);
                    res.MerchantID = DbUtils.GetString(dt.Rows[0]["VAL2"]);
                }
                else
                {
                    msg = "此接口参数未定义";
                    return false;
                }
                return true;
            }
            catch (Exception E)
            {
                msg = "查询接口参数异常:"+E.Message;
                LogHelper.Info(msg+":"+E.Message, "");
                return false;
            }
        }

        

        /// <summary>
        /// Builds the SET list from the non-empty values and adds the comma only when both are
        /// present, so token "t1" with an empty dateTime gives "update POS_INTERFACE set
        /// VAL1=:VAL1 WHERE ID= :ID". Returns true only if a row changed; an unknown id gives false
        /// with an empty msg.
        /// </summary>
        public static bool UpateInterfaceParam(int id,string token,string dateTime, out string msg)
        {
            msg = string.Empty;
            StringBuilder sql = new StringBuilder();
            try
            {
                #region 查询SQL

                sql.Append(" update POS_INTERFACE set ");
                if (!string.IsNullOrEmpty(dateTime))
                {
                    sql.Append(" VAL2=:VAL2 ");
                }

                if (!string.IsNullOrEmpty(token))
                {
                    sql.Append(string.IsNullOrEmpty(dateTime) ? " VAL1=:VAL1" : " ,VAL1=:VAL1");
                }
                sql.Append(" WHERE ID= :ID");

                #endregion

                object objParam = new { VAL1 = token, VAL2 = dateTime, ID = id };
                int Num = DbHelper.InsertOrUpdateSqlWithTran(sql.ToString(), objParam);
                if (Num > 0)
                {
                    return true;
                }
                else
                {

                    return false;
                }
            }
            catch (Exception E)
            {
                msg = "token更新异常:" + E.Message;
                LogHelper.Info(msg + ":" + E.Message, "");
                return false;
            }
        }


        /// <summary>
        /// Exceptions from parsing the fee strings are not caught here; PosProc.SaveResponse
        /// catches and logs them.
        /// </summary>
        public static bool SavePaymentDetail(string tradeType, string MerchantID, P_Innner_Request Req, SJBaseResponse res)
        {
            MsgInfo msg = null;



            P_PosO2OPay BillReqData = new P_PosO2OPay { Orderno = Req.OrderNo, PayCode = Req.Skfs, PosId = Req.Sktno, ReceiptNo = Req.Jlbh, AppType = tradeType, BuyerCode = Req.BuyerCode, PayType = Req.Skfs, Guid = Guid.NewGuid().ToString("N") };

            R_PosO2OPay Resp = new R_PosO2OPay();
            // The request total fills a missing actual amount and is written back into res, so the
            // response later returned to the POS carries it too.
            if (string.IsNullOrEmpty(res.ActTotalFee))
            {
                res.ActTotalFee = Req.TotalFee;

            }
            // Amounts become integer hundredths: "12.34" gives 1234. Math.Round sends midpoints to
            // even, so "0.125" gives 12.
            Resp.actTotalFee = (int)Math.Round(double.Parse(res.ActTotalFee) * 100);


            Resp.couponFee = (int)Math.Round(double.Parse(res.CouponFee) * 100);




            Resp.couponFee_Shop = (int)Math.Round(double.Parse(res.CouponFee_Shop) * 100);


            if (string.IsNullOrEmpty(res.BillTxnNo))
            {
                Resp.transactionId = "";
            }
            else
            {
                Resp.transactionId = res.BillTxnNo;
            }

            if (string.IsNullOrEmpty(res.PlatformTxnNo))
            {
                Resp.outTradeNo = "";
            }
            else
            {
                // The platform transaction number is stored as outTradeNo; GetPaymentDetail
                // returns it as the original platform number for refunds and queries.
                Resp.outTradeNo = res.PlatformTxnNo;
            }
            Resp.param1 = Req.OutTradeNo;
            Resp.param2 = MerchantID;
            


            bool result= CommonProc.SavePayment_o2o(BillReqData,Resp,ref msg);
            if (!result)
            {
                LogHelper.Info("SavePayment_o2o失败："+ Req.OutTradeNo + ":"+msg);
                msg = null;
            }
            return result;
        }

        /// <summary>
        /// tradeType "2" searches by Req.RefundNo with convert type 1, and "0" searches by
        /// Req.OutTradeNo with convert type 0. Any other value leaves transactionId unset and
        /// passes -1.
        /// </summary>
        public static bool GetPaymentDetail(string tradeType,P_Innner_Request Req,out string OutTradeNo,out string MerchantID,out string msg)
        {
            MsgInfo Msg = null;
            msg = "";
            OutTradeNo = "";
            MerchantID = "";
            string skfs = "";
            List<OrderPayitem> payitem = new List<OrderPayitem>();
            int ConvertType = -1;
            OrderPayitem item = new OrderPayitem();
            if(tradeType=="2")
            {
                ConvertType = 1;
                item.transactionId = Req.RefundNo;
            }else if(tradeType=="0")
            {
                ConvertType = 0;
                item.transactionId = Req.OutTradeNo;
            }
            item.status = "";

            bool result=CommonProc.GetOrderPayment_o2o(item,ref payitem,ref Msg,ConvertType);
           
            // Each pass overwrites the outputs, so with several records the last one wins. An
            // empty or null list is a failure even if the lookup returned true.
            if(payitem!=null&& payitem.Count > 0)
            {
                for(int i=0;i< payitem.Count;i++)
                {
                    OutTradeNo = payitem[i].outTradeNo;
                    MerchantID = payitem[i].param2;
                    skfs = payitem[i].pay_code;
                }
            }
            else
            {
                result = false;
            }
            if (result)
            {
                if (tradeType == "2")
                {
                    // A refund must use the original payment method: a stored pay_code that
                    // differs from Req.Skfs rejects it.
                    if (skfs != Req.Skfs)
                    {
                        msg = "请使用原收款方式退款";
                        result = false;
                    }
                }
            }
            else
            {
                // This message, or the method-mismatch message above, becomes the caller's error
                // text.
                msg = "校验平台流水号失败";
            }
            if (!result)
            {
                LogHelper.Info("GetPaymentDetail：" + Req.OutTradeNo + ":" + Msg+" msg:"+msg);
                Msg = null;
            }
            return result;
        }
    }
}
