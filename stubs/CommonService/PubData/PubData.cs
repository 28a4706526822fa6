// Stand-in for the host middleware's CommonService.PubData: the fields of the till's online-payment
// records that the plug-in fills and reads.
namespace CommonService.PubData
{
    public class MsgInfo
    {
        public string Msg { get; set; }

        public override string ToString()
        {
            return Msg;
        }
    }

    public class P_PosO2OPay
    {
        public string Orderno { get; set; }
        public string PayCode { get; set; }
        public string PosId { get; set; }
        public string ReceiptNo { get; set; }
        public string AppType { get; set; }
        public string BuyerCode { get; set; }
        public string PayType { get; set; }
        public string Guid { get; set; }
    }

    public class R_PosO2OPay
    {
        public int actTotalFee { get; set; }
        public int couponFee { get; set; }
        public int couponFee_Shop { get; set; }
        public string transactionId { get; set; }
        public string outTradeNo { get; set; }
        public string param1 { get; set; }
        public string param2 { get; set; }
    }

    public class OrderPayitem
    {
        public string transactionId { get; set; }
        public string status { get; set; }
        public string outTradeNo { get; set; }
        public string param2 { get; set; }
        public string pay_code { get; set; }
    }
}
