/*
 * Defines the request that PosProc.General deserializes from incoming JSON: private fields behind
 * plain get/set properties with no checks. PosProc.MakeRequest writes looked-up values back into
 * RefundNo, OrgPlatformTxnNo and OutTradeNo, so the same instance carries them on through the
 * handler.
 */
namespace CyriVio.InnerData
{
    /// <summary>
    /// 内部数据结构-参数
    /// </summary>
    public class P_Innner_Request
    {
        /// <summary>
        /// 接口ID
        /// </summary>
        string interfaceId;
        public string InterfaceId
        {
            get { return interfaceId; }
            set { interfaceId = value; }
        }
        /// <summary>
        /// 交易类型
        /// </summary>
        string tradeType;
        /// <summary>
        /// Must exactly match one of the strings PosProc.General checks, such as "SJ_ZS" or
        /// "SJ_REFUNDQUREY"; the comparison is case-sensitive.
        /// </summary>
        public string TradeType
        {
            get { return tradeType; }
            set { tradeType = value; }
        }
        /// <summary>
        /// 收款设备ID
        /// </summary>
        string sktno;
        public string Sktno
        {
            get { return sktno; }
            set { sktno = value; }
        }

        string jlbh;
        public string Jlbh
        {
            get { return jlbh; }
            set { jlbh = value; }

        }

        /// <summary>
        /// 门店id
        /// </summary>
        string storeId;
        public string StoreId
        {
            get { return storeId; }
            set { storeId = value; }
        }
        /// <summary>
        /// 入参数据
        /// </summary>
        object data;
        public object Data
        {
            get { return data; }
            set { data = value; }
        }

        string appKey;
        /// <summary>
        /// If AppKey or Url is empty, the handlers load their settings from POS_INTERFACE instead
        /// of using these two values.
        /// </summary>
        public string AppKey
        {
            get { return appKey; }
            set { appKey= value; }
        }

        string url;
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// 原支付流水号
        /// </summary>
        string refundNo;
        /// <summary>
        /// For a refund this is replaced by the platform number saved with the original payment.
        /// For a cancel it is sent as given, as the original platform transaction number.
        /// </summary>
        public string RefundNo
        {
            get { return refundNo; }
            set { refundNo = value; }
        }

        /// <summary>
        /// 商户单号
        /// </summary>
        string outTradeNo;
        /// <summary>
        /// Cleared to an empty string when a sale query looks up the platform number first.
        /// </summary>
        public string OutTradeNo
        {
            get { return outTradeNo; }
            set { outTradeNo = value; }
        }

        /// <summary>
        /// 交易金额
        /// </summary>
        string totalFee;
        /// <summary>
        /// A decimal string; SavePaymentDetail multiplies it by 100 when the gateway gives no
        /// actual amount.
        /// </summary>
        public string TotalFee
        {
            get { return totalFee; }
            set { totalFee = value; }
        }
        /// <summary>
        /// 付款吗
        /// </summary>
        string buyerCode;
        public string BuyerCode
        {
            get { return buyerCode; }
            set { buyerCode = value; }
        }
        string attach;
        /// <summary>
        /// Only the value "QUERY" is checked, and only for sale queries.
        /// </summary>
        public string Attach
        {
            get { return attach; }
            set { attach = value; }
        }
        /// <summary>
        /// 渠道
        /// </summary>
        string channelID;
        public string ChannelID
        {
            get { return channelID; }
            set { channelID = value; }
        }
        string skfs;
        public string Skfs
        {
            get { return skfs; }
            set { skfs = value; }
        }
        string orgPlatformTxnNo;
        public string OrgPlatformTxnNo
        {
            get { return orgPlatformTxnNo; }
            set { orgPlatformTxnNo = value; }
        }
       
        string orderNo;
        public string OrderNo
        {
            get { return orderNo; }
            set { orderNo = value; }
        }

    }
}
