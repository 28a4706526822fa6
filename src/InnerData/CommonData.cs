/*
 * Holds the trade-type labels that PosProc.SaveResponse attaches to saved payment records, and
 * maps a ChannelType value to its channel name.
 */
using CommonService;

namespace CyriVio.InnerData
{
    /// <summary>
    /// 公共常量
    /// </summary>
    public class CommonData
    {
        // 交易类型
        public const string TRADETYPE_SALE = "SALE";
        public const string TRADETYPE_QUERY = "SALEQUERY";
        public const string TRADETYPE_REFUND = "REFUND";
        public const string TRADETYPE_REFUNDQUERY = "REFUNDQUERY";

        /// <summary>
        /// Unlisted enum values map to an empty string rather than throwing.
        /// </summary>
        public static string GetChannelType(ChannelType channelType)
        {
            switch (channelType)
            {
                case ChannelType.CT_BANK: return "BANK";
                case ChannelType.CT_WX: return "WECHAT";
                case ChannelType.CT_ZFB: return "ALIPAY";
                case ChannelType.CT_OTHERS: return "OTHER";
                default: return "";
            }
        }


    }
}
