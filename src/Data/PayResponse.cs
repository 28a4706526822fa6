using System.Web;

namespace CyriVio.Data
{
    /// <summary>
    /// 响应参数
    /// </summary>
    public class PayResponse
    {
        /// <summary>
        ///操作结果描述 
        ///  
        ///  
        /// </summary>
        public string RespMsg { get; set; }
        /// <summary>
        ///操作结果 
        ///  
        /// </summary>
        public string RespCode { get; set; }
        /// <summary>
        ///交易响应时间
        ///yyyyMMddHHmmss
        /// </summary>
        public string TxnAnsTime { get; set; }
        /// <summary>
        ///交易总金额 
        ///   
        /// </summary>
        public string TxnAmt { get; set; }
        /// <summary>
        ///业务订单号(平台唯一) 
        /// </summary>
        public string OutTradeNo { get; set; }      
        /// <summary>
        ///中心平台交易号  
        /// </summary>
        public string PlatformTxnNo { get; set; }      
        /// <summary>
        ///支付二维码
        /// </summary>
        public string QRCode { get; set; }    
        /// <summary>
        ///商户优惠金额  
        ///积分抵扣金额
        /// </summary>
        public string CouponFee_Shop { get; set; }    
        /// <summary>
        ///渠道优惠金额
        /// </summary>
        public string CouponFee { get; set; }
        /// <summary>
        ///商户营销金额  
        /// </summary>
        public string ActTotalFee { get; set; }
    }
}
