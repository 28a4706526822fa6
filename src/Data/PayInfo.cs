using System.Collections.Generic;

namespace CyriVio.Data
{
    /// <summary>
    /// Order-level payment request from the till; amount is decimal with two places and goods_list
    /// carries the line items.
    /// </summary>
    public class PayInfo
    {
        /// <summary>门店号</summary>
        public string mkt { get; set; }
        /// <summary>操作员</summary>
        public string operators { get; set; }
        /// <summary>
        /// 收银机号</summary>
        public string cashier_no { get; set; }
        /// <summary>条码信息/二维码信息</summary>
        public string code { get; set; }
        /// <summary>应收金额 2位小数</summary>
        public decimal amount { get; set; }
        /// <summary>中心平台交易号
        /// 中心平台交易订单号（平台唯一）。支付交易需唯一）
        /// </summary>
        public string out_trade_seq { get; set; }
        /// <summary>被冲正的中心平台交易号
        /// (退货必传)</summary>
        public string origout_trade_seq { get; set; }
        /// <summary>POS收银机交易 pos销售单号或退货单号</summary>
        public string invoice_seq { get; set; }
        /// <summary>yyyyMMddHHmmss</summary>
        public string timestamp { get; set; }
        /// <summary>对应的支付渠道
        /// 微信:weixin;银联:unionpay;支付宝:alipay;京东支付:jdpay;苏宁:suning
        /// 微信小程序：wx_lite
        /// 微信小程序支付通道标识
        /// otherpay_lite
        /// 第三方小程序支付通道标识
        /// zpgpay
        /// 中邮E碰支付标识
        /// customer_troops
        /// 客户号码支付方式（特权门店员工码）
        /// </summary>
        public string channel { get; set; }
        /// <summary>业务名称</summary>
        public string passwd { get; set; }
        /// <summary>客户号（自有支付渠道必填）</summary>
        public string customer_id { get; set; }
        /// <summary>商品列表</summary>
        public List<GoodsDetail> goods_list { get; set; }
        /// <summary>备注</summary>
        public string memo { get; set; }
        /// <summary>POS为默认信 default
        /// pc.pos端自有支付（pos+华夏银行等自有支付）payce
        /// pos端非自有支付，如使用支付宝支付
        /// pdd菜鸟电商，ysf云闪付，jky集客云
        /// </summary>
        public string postype { get; set; }
        /// <summary>退货：refund
        /// 销售：sale
        /// </summary>
        public string type { get; set; }
        /// <summary>订单编号</summary>
        public string order_seq { get; set; }
        /// <summary>数字签名</summary>
        public string sign { get; set; }
    }
}
