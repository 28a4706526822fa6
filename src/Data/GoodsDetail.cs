using System.Web;

namespace CyriVio.Data
{
    /// <summary>
    /// One line item of an order; money and quantity fields are float, so totals summed from them
    /// can drift by fractions of a cent.
    /// </summary>
    public class GoodsDetail
    {
        public int goods_rowno;//行号  string
        public string goods_incode;//内部码
        public string goods_barcode;//小票条码
        public string goods_name;//条码名称
        public string goods_group;//分类码·
        public string goods_catid;
        public string goods_ppcode;//品牌码
        public string goods_specs;//规格码
        public string goods_units;//计价单位码
        public float goods_unitprice;
        public float goods_price;//零售价
        public float goods_qty;//数量
        public float goods_disc;//折扣享受额string
        public float goods_total;//零售金额
        public float goods_dsctotal;//折扣额
        public string goods_dsctype;//折扣类型
        public string plutype;//PLU码类型
        public float weight;//重量string
        public string goods_no;
        /// <summary>返回商品的促销信息，为json格式
        /// 例如：enjoy_prom是成功调用立减policy_type=ENJOY时返回的立减详情数据；
        /// goods_custdisc_rulecode 为会员刷卡消费时获得的折扣规则码
        /// </summary>
        public string goods_popdetails;
    }
}
