// Stand-in for the host middleware's CommonService.CommonProc: keeps the till's online-payment rows
// in the table POS_O2OPAYMENT (o2o_payment.sql) through DbHelper.
using System;
using System.Collections.Generic;
using System.Data;
using CommonService.PubData;
using CommonService.Utils.Db;

namespace CommonService.CommonProc
{
    public static class CommonProc
    {
        public static bool SavePayment_o2o(P_PosO2OPay req, R_PosO2OPay res, ref MsgInfo msg)
        {
            try
            {
                DbHelper.InsertOrUpdateSqlWithTran("insert into POS_O2OPAYMENT (GUID,ORDERNO,PAYCODE,POSID,RECEIPTNO,APPTYPE,BUYERCODE,PAYTYPE,ACTTOTALFEE,COUPONFEE,COUPONFEE_SHOP,TRANSACTIONID,OUTTRADENO,PARAM1,PARAM2)"
                    + " values (:Guid,:Orderno,:PayCode,:PosId,:ReceiptNo,:AppType,:BuyerCode,:PayType,:actTotalFee,:couponFee,:couponFee_Shop,:transactionId,:outTradeNo,:param1,:param2)",
                    new { req.Guid, req.Orderno, req.PayCode, req.PosId, req.ReceiptNo, req.AppType, req.BuyerCode, req.PayType, res.actTotalFee, res.couponFee, res.couponFee_Shop, res.transactionId, res.outTradeNo, res.param1, res.param2 });
                return true;
            }
            catch (Exception e)
            {
                msg = new MsgInfo { Msg = "SavePayment_o2o: " + e.Message };
                return false;
            }
        }

        // convertType 0 looks item.transactionId up as the merchant's trade number (PARAM1), 1 as the platform's number.
        public static bool GetOrderPayment_o2o(OrderPayitem item, ref List<OrderPayitem> list, ref MsgInfo msg, int convertType)
        {
            string where = convertType == 0 ? "PARAM1=:ID" : "TRANSACTIONID=:ID OR OUTTRADENO=:ID";
            try
            {
                DataTable dt = DbHelper.SelectAll("select TRANSACTIONID,OUTTRADENO,PARAM2,PAYCODE from POS_O2OPAYMENT where " + where, new { ID = item.transactionId });
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(new OrderPayitem
                    {
                        transactionId = DbUtils.GetString(row["TRANSACTIONID"]),
                        outTradeNo = DbUtils.GetString(row["OUTTRADENO"]),
                        param2 = DbUtils.GetString(row["PARAM2"]),
                        pay_code = DbUtils.GetString(row["PAYCODE"])
                    });
                }
                return true;
            }
            catch (Exception e)
            {
                msg = new MsgInfo { Msg = "GetOrderPayment_o2o: " + e.Message };
                return false;
            }
        }
    }
}
