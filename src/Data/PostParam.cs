namespace CyriVio.Data
{
    /// <summary>
    /// 支付请求参数
    /// </summary>
    public class PayBaseRequest 
    {
        /// <summary>
        /// 交易类型
        /// </summary>
        public string TxnType { get; set; }

        /// <summary>
        /// 合作方代码
        /// </summary>
        public string PartnerID { get; set; }

        /// <summary>
        /// 渠道代码
        /// </summary>
        public string ChannelID { get; set; }

        /// <summary>
        /// pos和服务器的连接标示,生成交易信息的签名,由pos提供
        /// </summary>

        public string Sign { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string MerchantID { get; set; }

        /// <summary>
        /// 交易币种
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// 交易请求时间
        /// </summary>
        public string TxnReqTime { get; set; }
  
    }

    /// <summary>
    /// 支付基础响应
    /// </summary>
    public class PayBaseResponse
    {
        #region -- 应答状态 --

        /// <summary>
        /// 应答码
        /// </summary>
        public string RespCode { get; set; }

        /// <summary>
        /// 应答描述
        /// </summary>
        public string RespDesc { get; set; }

        #endregion

        #region -- 基础内容 --

        /// <summary>
        /// pos和服务器的连接标示,生成交易信息的签名,由pos提供
        /// </summary>
        /// 
        public string Sign { get; set; }
        /// <summary>
        /// 交易类型
        /// </summary>
        public string TxnType { get; set; }

        /// <summary>
        /// 合作方代码
        /// </summary>
        public string PartnerID { get; set; }

        /// <summary>
        /// 渠道代码
        /// </summary>
        public string ChannelID { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string MerchantID { get; set; }

        /// <summary>
        /// 交易币种
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// 交易请求时间
        /// </summary>
        public string TxnReqTime { get; set; }

        #endregion
    }

    /// <summary>
    /// 支付请求参数
    /// </summary>
    public class P_PAYINFO_ZS : PayBaseRequest
    {
        /// <summary>
        /// 交易金额
        /// </summary>
        public string TxnAmt { get; set; }

        /// <summary>
        /// 商户交易号
        /// </summary>
        public string MerchantTxnNo { get; set; }

        /// <summary>
        /// 商户订单号
        /// </summary>
        public string MerchantOrderNo { get; set; }


        /// <summary>
        /// 准入优惠金额
        /// </summary>
        public string PermitDisctAmt { get; set; }

        /// <summary>
        /// 收银员号
        /// </summary>
        public string CashierID { get; set; }

        /// <summary>
        /// 终端ID
        /// </summary>
        public string TerminalID { get; set; }

        /// <summary>
        /// 分期标识
        /// </summary>
        public string PayInstMode { get; set; }

        /// <summary>
        /// 分期手续费比例
        /// </summary>
        public string PayInstFeePct { get; set; }

        /// <summary>
        /// 期数
        /// </summary>
        public string PayInstNum { get; set; }

        /// <summary>
        /// 交易结算码
        /// </summary>
        public string SettTxnCode { get; set; }

        /// <summary>
        /// 交易描述（长）
        /// </summary>
        public string TxnLongDesc { get; set; }

        /// <summary>
        /// 交易描述（短）
        /// </summary>
        public string TxnShortDesc { get; set; }

        /// <summary>
        /// 商品明细
        /// </summary>
        public string ItemDetail { get; set; }

        /// <summary>
        /// 通知地址
        /// </summary>
        public string NotifyUrl { get; set; }

        /// <summary>
        /// 页面跳转地址
        /// </summary>
        public string RedirectUrl { get; set; }


    }
    /// <summary>
    /// 支付响应返回参数
    /// </summary>
    public class R_PAYINFO_ZS
    {
        #region -- 应答状态 --

        /// <summary>
        /// 应答码
        /// </summary>
        public string RespCode { get; set; }

        /// <summary>
        /// 应答描述
        /// </summary>
        public string RespDesc { get; set; }
        #endregion

        #region -- 交易应答状态 --

        /// <summary>
        /// 交易响应时间
        /// </summary>
        public string TxnAnsTime { get; set; }

        #endregion
        /// <summary>
        /// 二维码内容
        /// </summary>
        public string QRCode { get; set; }

        /// <summary>
        /// 商户名称
        /// </summary>
        public string MerchantName { get; set; }




        #region -- 请求回显 --

        /// <summary>
        /// 交易类型
        /// </summary>
        public string TxnType { get; set; }

        /// <summary>
        /// 合作方代码
        /// </summary>
        public string PartnerID { get; set; }

        /// <summary>
        /// 渠道代码
        /// </summary>
        public string ChannelID { get; set; }

        /// <summary>
        /// pos和服务器的连接标示,生成交易信息的签名,由pos提供
        /// </summary>

        public string Sign { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string MerchantID { get; set; }

        /// <summary>
        /// 交易币种
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// 交易请求时间
        /// </summary>
        public string TxnReqTime { get; set; }

        /// <summary>
        /// 商户交易号
        /// </summary>
        public string MerchantTxnNo { get; set; }

        /// <summary>
        /// 交易金额
        /// </summary>
        public string TxnAmt { get; set; }

        /// <summary>
        /// 商户订单号
        /// </summary>
        public string MerchantOrderNo { get; set; }
 
        /// <summary>
        /// 准入优惠金额
        /// </summary>
        public string PermitDisctAmt { get; set; }

        /// <summary>
        /// 收银员号
        /// </summary>
        public string CashierID { get; set; }

        /// <summary>
        /// 终端ID
        /// </summary>
        public string TerminalID { get; set; }

        /// <summary>
        /// 分期标识
        /// </summary>
        public string PayInstMode { get; set; }

        /// <summary>
        /// 分期手续费比例
        /// </summary>
        public string PayInstFeePct { get; set; }

        /// <summary>
        /// 期数
        /// </summary>
        public string PayInstNum { get; set; }

        /// <summary>
        /// 交易结算码
        /// </summary>
        public string SettTxnCode { get; set; }

        /// <summary>
        /// 中心平台交易号
        /// </summary>
        public string PlatformTxnNo { get; set; }
        /// <summary>
        ///使用积分结算的标志,Y或者其他
        /// </summary>
        public string LimitPay { get; set; }
        #endregion
    }
    

    #region 扫一扫
    /// <summary>
    /// 扫一扫支付请求参数
    /// </summary>
    public class P_PAYINFO_BS : PayBaseRequest
    {
        /// <summary>
        /// 交易金额
        /// </summary>
        public string TxnAmt { get; set; }

        /// <summary>
        /// 商户交易号
        /// </summary>
        public string MerchantTxnNo { get; set; }

        /// <summary>
        /// 商户订单号
        /// </summary>
        public string MerchantOrderNo { get; set; }

        /// <summary>
        /// 被扫描的二维码
        /// </summary>
        public string QRCode { get; set; }

        /// <summary>
        /// 授权号码
        /// </summary>
        public string AuthNo { get; set; }

        /// <summary>
        /// 准入优惠金额
        /// </summary>
        public string PermitDisctAmt { get; set; }

        /// <summary>
        /// 收银员号
        /// </summary>
        public string CashierID { get; set; }

        /// <summary>
        /// 终端ID
        /// </summary>
        public string TerminalID { get; set; }

        /// <summary>
        /// 分期标识
        /// </summary>
        public string PayInstMode { get; set; }

        /// <summary>
        /// 分期手续费比例
        /// </summary>
        public string PayInstFeePct { get; set; }

        /// <summary>
        /// 期数
        /// </summary>
        public string PayInstNum { get; set; }

        /// <summary>
        /// 交易描述（长）
        /// </summary>
        public string TxnLongDesc { get; set; }

        /// <summary>
        /// 交易描述（短）
        /// </summary>
        public string TxnShortDesc { get; set; }

        /// <summary>
        /// 商品明细
        /// </summary>
        public string ItemDetail { get; set; }
    }

    /// <summary>
    /// 扫一扫支付响应参数
    /// </summary>
    public class R_PAYINFO_BS : PayBaseResponse
    {
 

        #region -- 交易响应时间 --
        /// <summary>
        /// 交易响应时间
        /// </summary>
        public string TxnAnsTime { get; set; }

        #endregion

        #region -- 支付结果 --

        /// <summary>
        /// 中心平台交易号
        /// </summary>
        public string PlatformTxnNo { get; set; }

        /// <summary>
        /// 渠道交易号
        /// </summary>
        public string ChannelTxnNo { get; set; }

        /// <summary>
        /// 交易总金额
        /// </summary>
        public string TotalAmt { get; set; }

        /// <summary>
        /// 实付金额
        /// </summary>
        public string IncomeAmt { get; set; }

        /// <summary>
        /// 卡券金额
        /// </summary>
        public string InvoiceAmt { get; set; }

        /// <summary>
        /// 积分抵扣金额
        /// </summary>
        public string PointAmt { get; set; }

        /// <summary>
        /// 商户优惠金额
        /// </summary>
        public string MerchantDisctAmt { get; set; }

        /// <summary>
        /// 渠道优惠金额
        /// </summary>
        public string ChannelDisctAmt { get; set; }

        /// <summary>
        /// 商户营销金额
        /// </summary>
        public string MerchantRechargeAmt { get; set; }

        /// <summary>
        /// 换汇汇率
        /// </summary>
        public string ExchangeRate { get; set; }

        /// <summary>
        /// 用户支付币种
        /// </summary>
        public string BuyerPayedCurrency { get; set; }

        /// <summary>
        /// 用户支付币种金额
        /// </summary>
        public string BuyerPayedAmt { get; set; }

        /// <summary>
        /// 商户名称
        /// </summary>
        public string MerchantName { get; set; }

        /// <summary>
        /// 用户账号
        /// </summary>
        public string PayerID { get; set; }

        /// <summary>
        /// 用户真实账号
        /// </summary>
        public string PayerRealID { get; set; }

        /// <summary>
        /// 分公司渠道代码
        /// </summary>
        public string BranchChannelID { get; set; }


        #endregion

        #region -- 回显请求内容(基础请求内容在父类) --

        /// <summary>
        /// 商户交易号
        /// </summary>
        public string MerchantTxnNo { get; set; }

        /// <summary>
        /// 交易金额
        /// </summary>
        public string TxnAmt { get; set; }

        /// <summary>
        /// 商户订单号
        /// </summary>
        public string MerchantOrderNo { get; set; }

        /// <summary>
        /// 准入优惠金额
        /// </summary>
        public string PermitDisctAmt { get; set; }

        /// <summary>
        /// 收银员号
        /// </summary>

        public string CashierID { get; set; }

        /// <summary>
        /// 终端ID
        /// </summary>
        public string TerminalID { get; set; }

        /// <summary>
        /// 分期标识
        /// </summary>
        public string PayInstMode { get; set; }

        /// <summary>
        /// 分期手续费比例
        /// </summary>
        public string PayInstFeePct { get; set; }

        /// <summary>
        /// 期数
        /// </summary>
        public string PayInstNum { get; set; }

        /// <summary>
        /// 被扫描的二维码
        /// </summary>
        public string QRCode { get; set; }

        #endregion
        /// <summary>
        ///使用积分结算的标志,Y或者其他
        /// </summary>
        public string LimitPay { get; set; }		
        /// <summary>
        ///三方流水
        /// </summary>
        public string BillTxnNo { get; set; }		
        /// <summary>
        ///三方支付时间
        /// </summary>
        public string ChannelTxnDate { get; set; }
    }
    #endregion


    /// <summary>
    /// 撤销响应参数
    /// </summary>
    public class R_CANCLE : PayBaseResponse
    {
        #region -- 应答状态 --

        /// <summary>
        /// 交易金额
        /// </summary>
        public string TxnAmt { get; set; }

        #endregion
        /// <summary>
        ///原商终交易号
        /// </summary>
        public string OrgTxnNo { get; set; }
        /// <summary>
        ///原平台交易号
        /// </summary>
        public string OrgPlatformTxnNo { get; set; }
        /// <summary>
        ///终端ID 
        /// </summary>
        public string TerminalID { get; set; }
    }
    /// <summary>
    /// 退款回显内容
    /// </summary>
    public class R_REFUND : PayBaseResponse
    {
        #region -- 交易响应时间 --
        /// <summary>
        /// 交易响应时间
        /// </summary>
        public string TxnAnsTime { get; set; }

        #endregion

        #region -- 目的参数 --

        /// <summary>
        /// 中心平台交易号
        /// </summary>
        public string PlatformTxnNo { get; set; }

        /// <summary>
        /// 渠道交易号
        /// </summary>
        public string ChannelTxnNo { get; set; }

        /// <summary>
        /// 商户优惠金额
        /// </summary>
        public string MerchantDisctAmt { get; set; }

        /// <summary>
        /// 渠道优惠金额
        /// </summary>
        public string ChannelDisctAmt { get; set; }

        /// <summary>
        ///用户退款币种金额 
        /// </summary>
        public string BuyerRefundAmt { get; set; }

        /// <summary>
        /// 换汇汇率
        /// </summary>
        public string ExchangeRate { get; set; }

        /// <summary>
        ///渠道退款币种 
        /// </summary>
        public string ChannelCurrency { get; set; }

        /// <summary>
        /// 渠道退款金额
        /// </summary>
        public string ChannelAmt { get; set; }
        /// <summary>
        /// 商户名称
        /// </summary>
        public string MerchantName { get; set; }

        /// <summary>
        /// 用户账号
        /// </summary>
        public string PayerID { get; set; }

        /// <summary>
        /// 用户真实账号
        /// </summary>
        public string PayerRealID { get; set; }

        /// <summary>
        /// 分公司渠道代码
        /// </summary>
        public string BranchChannelID { get; set; }

        #endregion

        #region -- 请求回显 --

        /// <summary>
        /// 退款交易号
        /// </summary>
        public string RefundTxnNo { get; set; }

        /// <summary>
        /// 原交易商户代码
        /// </summary>
        public string OrgMerchantID { get; set; }

        /// <summary>
        /// 原商户交易号
        /// </summary>
        public string OrgTxnNo { get; set; }

        /// <summary>
        /// 原中心平台交易号
        /// </summary>
        public string OrgPlatformTxnNo { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        public string RefundAmt { get; set; }

        /// <summary>
        /// 收银员号
        /// </summary>

        public string CashierID { get; set; }

        /// <summary>
        /// 终端ID
        /// </summary>
        public string TerminalID { get; set; }

        /// <summary>
        /// 交易结算码
        /// </summary>
        public string SettTxnCode { get; set; }
        /// <summary>
        ///实际退款金额 string
        /// </summary>
        public string ActualRefundAmt { get; set; }     
        /// <summary>
        ///原三方支付流水
        /// </summary>
        public string OrgBillTxnNo { get; set; }
        #endregion
    }
    /// <summary>
    /// 交易结果查询
    /// </summary>
    public class R_SALE_QUERY : PayBaseResponse
    {
        #region -- 交易响应时间 --
        /// <summary>
        /// 交易响应时间
        /// </summary>
        public string TxnAnsTime { get; set; }

        #endregion

        #region -- 请求回显 --

        /// <summary>
        /// 商户交易号
        /// </summary>
        public string MerchantTxnNo { get; set; }

        /// <summary>
        /// 中心平台代码
        /// </summary>
        public string PlatformTxnNo { get; set; }

        /// <summary>
        /// 渠道交易号
        /// </summary>
        public string ChannelTxnNo { get; set; }

        /// <summary>
        /// 交易总金额
        /// </summary>
        public string TotalAmt { get; set; }

        /// <summary>
        /// 实付金额
        /// </summary>
        public string IncomeAmt { get; set; }

        /// <summary>
        /// 卡券金额
        /// </summary>
        public string InvoiceAmt { get; set; }

        /// <summary>
        /// 积分抵扣金额
        /// </summary>
        public string PointAmt { get; set; }

        /// <summary>
        /// 商户优惠金额
        /// </summary>
        public string MerchantDisctAmt { get; set; }

        /// <summary>
        /// 渠道优惠金额
        /// </summary>
        public string ChannelDisctAmt { get; set; }

        /// <summary>
        /// 商户营销金额
        /// </summary>
        public string MerchantRechargeAmt { get; set; }

        /// <summary>
        /// 换汇汇率
        /// </summary>
        public string ExchangeRate { get; set; }

        /// <summary>
        /// 用户支付币种
        /// </summary>
        public string BuyerPayedCurrency { get; set; }

        /// <summary>
        /// 用户支付币种金额
        /// </summary>
        public string BuyerPayedAmt { get; set; }

        /// <summary>
        /// 商户名称
        /// </summary>
        public string MerchantName { get; set; }

        /// <summary>
        /// 用户账号
        /// </summary>
        public string PayerID { get; set; }

        /// <summary>
        /// 用户真实账号
        /// </summary>
        public string PayerRealID { get; set; }

        /// <summary>
        /// 分公司渠道代码
        /// </summary>
        public string BranchChannelID { get; set; }




        /// <summary>
        /// 交易金额
        /// </summary>
        public string TxnAmt { get; set; }

        /// <summary>
        /// 原商户订单号
        /// </summary>
        public string OrgTxnNo { get; set; }

        /// <summary>
        /// 原中心平台代码
        /// </summary>
        public string OrgPlatformTxnNo { get; set; }



        /// <summary>
        /// 收银员号
        /// </summary>
        public string CashierID { get; set; }

        /// <summary>
        /// 终端ID
        /// </summary>
        public string TerminalID { get; set; }
        /// <summary>
        /// 三方支付流水
        /// </summary>
        public string BillTxnNo { get; set; }
        #endregion
    }
    /// <summary>
    /// 退款交易查询
    /// </summary>
    public class R_REFUND_QUERY : PayBaseResponse
    {
        #region -- 交易响应时间 --
        /// <summary>
        /// 交易响应时间
        /// </summary>
        public string TxnAnsTime { get; set; }

        #endregion

        #region -- 请求回显 --

        /// <summary>
        /// 商户交易号
        /// </summary>
        public string MerchantTxnNo { get; set; }

        /// <summary>
        /// 中心平台交易号
        /// </summary>
        public string PlatformTxnNo { get; set; }
            
        /// <summary>
        ///中心退款平台交易号
        /// </summary>
        public string ChannelTxnNo { get; set; }

        /// <summary>
        /// 商户优惠金额
        /// </summary>
        public string MerchantDisctAmt { get; set; }

        /// <summary>
        /// 渠道优惠金额
        /// </summary>
        public string ChannelDisctAmt { get; set; }

        /// <summary>
        /// 用户退款币种金额
        /// </summary>
        public string BuyerRefundAmt { get; set; }

        /// <summary>
        /// 换汇汇率
        /// </summary>
        public string ExchangeRate { get; set; }

        /// <summary>
        /// 渠道退款币种
        /// </summary>
        public string ChannelCurrency { get; set; }

        /// <summary>
        /// 渠道退款金额
        /// </summary>
        public string ChannelAmt { get; set; }

        /// <summary>
        /// 商户名称
        /// </summary>
        public string MerchantName { get; set; }

        /// <summary>
        /// 用户账号
        /// </summary>
        public string PayerID { get; set; }

        /// <summary>
        /// 用户真实账号
        /// </summary>
        public string PayerRealID { get; set; }

        /// <summary>
        /// 分公司渠道代码
        /// </summary>
        public string BranchChannelID { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        public string RefundAmt { get; set; }

        /// <summary>
        /// 原退款商户交易号
        /// </summary>
        public string OrgRefundTxnNo { get; set; }

        /// <summary>
        /// 原退款中心平台交易号
        /// </summary>
        public string OrgRefundPlatformTxnNo { get; set; }



        /// <summary>
        /// 收银员号
        /// </summary>
        public string CashierID { get; set; }

        /// <summary>
        /// 终端ID
        /// </summary>
        public string TerminalID { get; set; }
        /// <summary>
        ///实际退款金额 
        /// </summary>
        public string ActualRefundAmt { get; set; }
        #endregion
    }

    /// <summary>
    /// 请求码支付参数
    /// </summary>
    public class P_SALE_ZS
    {
        /// <summary>
        /// 交易类型
        /// </summary>
        public string TxnType { get; set; }

        /// <summary>
        /// 合作方代码
        /// </summary>
        public string PartnerID { get; set; }

        /// <summary>
        /// 渠道代码
        /// </summary>
        public string ChannelID { get; set; }

        /// <summary>
        /// POS和服务器的链接标识,由POS提供并生成签名信息，签名明文包括订单号及金额，用于确保交易抵制抵赖
        /// </summary>
        public string Sign { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string MerchantID { get; set; }

        /// <summary>
        /// 交易币种
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// 交易请求时间
        /// </summary>
        public string TxnReqTime { get; set; }
        /// <summary>
        /// 商户交易号
        /// </summary>
        public string MerchantTxnNo { get; set; }

        /// <summary>
        /// 交易金额
        /// </summary>
        public string TxnAmt { get; set; }

        /// <summary>
        /// 终端号
        /// </summary>
        public string TerminalID { get; set; }
    }

    /// <summary>
    /// 扫一扫支付参数
    /// </summary>
    public class P_SALE_BS
    {
        /// <summary>
        /// 交易类型
        /// </summary>
        public string TxnType { get; set; }

        /// <summary>
        /// 合作方代码
        /// </summary>
        public string PartnerID { get; set; }

        /// <summary>
        /// 渠道代码
        /// </summary>
        public string ChannelID { get; set; }

        /// <summary>
        /// POS和服务器的链接标识,由POS提供并生成签名信息，签名明文包括订单号及金额，用于确保交易抵制抵赖
        /// </summary>
        public string Sign { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string MerchantID { get; set; }

        /// <summary>
        /// 交易币种
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// 交易请求时间
        /// </summary>
        public string TxnReqTime { get; set; }
        /// <summary>
        /// 商户交易号
        /// </summary>
        public string MerchantTxnNo { get; set; }

        /// <summary>
        /// 交易金额
        /// </summary>
        public string TxnAmt { get; set; }

       
        /// <summary>
        /// 被扫描的二维码
        /// </summary>
        public string QRCode { get; set; }
        /// <summary>
        /// 终端号
        /// </summary>
        public string TerminalID { get; set; }
    }

    /// <summary>
    /// 退款请求订单
    /// </summary>
    public class P_REFUND
    {
        /// <summary>
        /// 交易类型
        /// </summary>
        public string TxnType { get; set; }

        /// <summary>
        /// 合作方代码
        /// </summary>
        public string PartnerID { get; set; }

        /// <summary>
        /// POS和服务器的链接标识,由POS提供并生成签名信息，签名明文包括订单号及金额，用于确保交易抵制抵赖
        /// </summary>
        public string Sign { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string MerchantID { get; set; }

        /// <summary>
        /// 交易币种
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// 交易请求时间
        /// </summary>
        public string TxnReqTime { get; set; }
        /// <summary>
        /// 退款交易号
        /// </summary>
        public string RefundTxnNo { get; set; }

        /// <summary>
        /// 原交易商户代码
        /// </summary>
        public string OrgMerchantID { get; set; }

        /// <summary>
        /// 原中心平台交易号
        /// </summary>
        public string OrgPlatformTxnNo { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        public string RefundAmt { get; set; }

        /// <summary>
        /// 终端ID
        /// </summary>
        public string TerminalID { get; set; }
    }
    /// <summary>
    /// 撤销
    /// </summary>
    public class P_CANCLE
    {
        /// <summary>
        /// 交易类型
        /// </summary>
        public string TxnType { get; set; }

        /// <summary>
        /// 合作方代码
        /// </summary>
        public string PartnerID { get; set; }

        /// <summary>
        /// POS和服务器的链接标识,由POS提供并生成签名信息，签名明文包括订单号及金额，用于确保交易抵制抵赖
        /// </summary>
        public string Sign { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string MerchantID { get; set; }

        /// <summary>
        /// 交易币种
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// 交易请求时间
        /// </summary>
        public string TxnReqTime { get; set; }
        /// <summary>
        /// 交易金额
        /// </summary>
        public string TxnAmt { get; set; }

        /// <summary>
        /// Original platform transaction number to cancel; unlike the other fields it has no
        /// description.
        /// </summary>
        public string OrgPlatformTxnNo { get; set; }
    }
    /// <summary>
    /// 请求参数
    /// </summary>
    public class PayRequest
    {
        /// <summary>
        ///退货--000800024   P_PAYINFO_TH
        ///退线下订单--009000001  P_REFUND
        ///销售--000800002 P_PAYINFO_ZS
        ///MOTO交易--000800020
        ///被扫交易--000800008   P_PAYINFO_BS
        ///订单支付--000800006  P_SALE_BS
        ///订单撤销--00900011
        ///退款同意--000900021
        ///退款交易--000900001
        ///撤消---000800010   P_CANCLE
        /// </summary>
        public string TxnType { get; set; }
        
        /// <summary>
        ///邮储平台代码 string
        /// </summary>
        public string PartnerID { get; set; }
        
        /// <summary>
        ///渠道代码 string
        /// </summary>
        public string ChannelID { get; set; }
        /// <summary>
        ///pos和服务器的连接标示,生成交易信息的签名,由pos提供
        /// </summary>
        public string Sign { get; set; }
        /// <summary>
        ///商户号 string
        /// </summary>
        public string MerchantID { get; set; }
        /// <summary>
        ///交易币种 string
        /// </summary>
        public string CurrencyCode { get; set; }
        /// <summary>
        ///交易请求时间 string
        /// </summary>
        public string TxnReqTime { get; set; }
        /// <summary>
        ///交易金额 string
        /// </summary>
        public string TxnAmt { get; set; }
        /// <summary>
        /// 三方订单号
        /// 退货不传
        /// </summary>
        public string OutOrderNo { get; set; }
        /// <summary>
        ///商户订单号 string
        /// </summary>
        public string MerchantOrderNo { get; set; }
        /// <summary>
        ///准入优惠金额 string
        /// </summary>
        public string PermitDisctAmt { get; set; }
        /// <summary>
        ///收银机号string
        /// </summary>
        public string CashierID { get; set; }
        /// <summary>
        ///终端ID string
        /// </summary>
        public string TerminalID { get; set; }
        /// <summary>
        ///分期标识 string
        /// </summary>
        public string PayInstMode { get; set; }
        /// <summary>
        ///分期手续费比例 string
        /// </summary>
        public string PayInstFeePct { get; set; }
        /// <summary>
        ///期数 string
        /// </summary>
        public string PayInstNum { get; set; }
        /// <summary>
        ///交易结算码 string
        /// </summary>
        public string SettTxnCode { get; set; }
        /// <summary>
        ///交易描述（长） string
        /// </summary>
        public string TxnLongDesc { get; set; }
        /// <summary>
        ///交易描述（短） string
        /// </summary>
        public string TxnShortDesc { get; set; }
        /// <summary>
        ///商品明细 string
        /// </summary>
        public string ItemDetail { get; set; }
        /// <summary>
        ///通知地址 string
        /// </summary>
        public string NotifyUrl { get; set; }
        /// <summary>
        ///页面跳转地址 string
        /// </summary>
        public string RedirectUrl { get; set; }
        /// <summary>
        ///被扫描的二维码 string
        /// </summary>
        public string QRCode { get; set; }
        /// <summary>
        ///终端授权码  string
        /// </summary>
        public string AuthNo { get; set; }
        /// <summary>
        ///原商户交易号 string
        /// </summary>
        public string OrgTxnNo { get; set; }
        /// <summary>
        ///原中心平台交易号 string
        /// </summary>
        public string OrgPlatformTxnNo { get; set; }
        /// <summary>
        ///退款交易号 退货时，为商户提供的 string
        /// </summary>
        public string RefundTxnNo { get; set; }
       
        /// <summary>
        ///退货组织编码 退货时 string
        /// </summary>
        public string OrgMerchantID { get; set; }
            
        /// <summary>
        ///退款金额 string
        /// </summary>
        public string RefundAmt { get; set; }      
        /// <summary>
        ///退款原因 string
        /// </summary>
        public string RefundReason { get; set; }
        /// <summary>
        ///原退款商户交易号 string
        /// </summary>
        public string OrgRefundTxnNo { get; set; }
        /// <summary>
        ///原退款中心平台交易号 string
        /// </summary>
        public string OrgRefundPlatformTxnNo { get; set; }
    }
    /// <summary>
    /// 响应参数
    /// </summary>
    public class SJBaseResponse
    {
        /// <summary>
        /// 响应信息
        ///  
        /// </summary>
        public string ReturnMsg { get; set; }     
        /// <summary>
        ///响应码  
        ///  
        ///  
        /// </summary>
        public string ReturnCode { get; set; }
        /// <summary>
        ///交易响应时间 yyyyMMddHHmmss 
        ///  
        /// </summary>
        public string OrderTime { get; set; }
        /// <summary>
        ///交易总金额 金额元为单位
        /// </summary>
        public string TotalFee { get; set; }      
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
        ///  
        /// 积分抵扣金额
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
        /// <summary>
        ///商户名称
        ///  
        /// </summary>
        public string MerchantName { get; set; }
        /// <summary>
        ///渠道类型
        /// </summary>
        public string ChannelType { get; set; }
        /// <summary>
        ///三方平台交易号（支付宝、微信交易号)
        /// </summary>
        public string BillTxnNo { get; set; }
    }
    /// <summary>
    /// 退款额度响应
    /// </summary>
    public class P_REFUND_QUERY
    {
        /// <summary>
        ///交易类型
        /// </summary>
        public string TxnType { get; set; }

        /// <summary>
        /// POS代码
        /// 
        /// </summary>
        public string PartnerID { get; set; }
        /// <summary>
        ///POS和服务器的链接标识,由POS提供并生
        ///成签名信息，签名明文包括订单号及金额，
        ///用于确保交易抵制抵赖
        ///格式 随机数字字母组合 请求交易时产生的随机数，随机数丢失后将无法退款查询
        /// </summary>
        public string Sign { get; set; }
        /// <summary>
        ///退款交易号  
        /// </summary>
        public string OrgRefundTxnNo { get; set; }
        /// <summary>
        ///商户代码  
        /// </summary>
        public string MerchantID { get; set; }
        /// <summary>
        ///交易币种 
        /// </summary>
        public string CurrencyCode { get; set; }
        /// <summary>
        ///交易请求时间 
        /// </summary>
        public string TxnReqTime { get; set; }

        /// <summary>
        ///交易金额
        /// </summary>
        public string RefundAmt { get; set; }
        /// <summary>
        ///终端 ID
        /// </summary>
        public string TerminalID { get; set; }
    }
    /// <summary>
    /// 交易结果查询字段
    /// </summary>
    public class P_SALE_QUERY
    {
        /// <summary>
        ///交易类型
        /// </summary>
        public string TxnType { get; set; }

        /// <summary>
        /// POS代码
        /// 
        /// </summary>
        public string PartnerID { get; set; }
        /// <summary>
        ///POS和服务器的链接标识,由POS提供并生
        ///成签名信息，签名明文包括订单号及金额，
        ///用于确保交易抵制抵赖
        ///格式 随机数字字母组合 请求交易时产生的随机数，随机数丢失后将无法退款查询
        /// </summary>
        public string Sign { get; set; }

        /// <summary>
        ///商户代码  
        /// </summary>
        public string MerchantID { get; set; }
        /// <summary>
        ///交易币种 
        /// </summary>
        public string CurrencyCode { get; set; }
        /// <summary>
        ///交易请求时间 
        /// </summary>
        public string TxnReqTime { get; set; }

        /// <summary>
        ///交易金额
        /// </summary>
        public string TxnAmt { get; set; }
        /// <summary>
        ///原中心平台交易号
        /// </summary>
        public string OrgPlatformTxnNo { get; set; }
        /// <summary>
        ///原商终交易号 
        /// </summary>
        public string OrgTxnNo { get; set; }
        /// <summary>
        ///终端 ID
        /// </summary>
        public string TerminalID { get; set; }
 
        /// <summary>
        ///原三方支付流水
        /// </summary>
        public string OrgBillTxnNo { get; set; }
    }
}
