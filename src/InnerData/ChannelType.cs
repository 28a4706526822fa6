/*
 * Payment channels as numbered enum values, each tagged with a Description attribute holding an
 * uppercase code string.
 */
using System.ComponentModel;

namespace CyriVio.InnerData
{
   /// <summary>
   ///  支付方式
   /// </summary>
    public enum ChannelType
    {
        /// <summary>
        /// Numbering starts at 1, so a default zero value matches no named channel.
        /// </summary>
        [Description("WECHAT")]
        CT_WX = 1,//微信

        [Description("ALIPAY")]
        CT_ZFB = 2 ,//支付宝

        [Description("YLEWM")]
        CT_YLEWM = 3,//银联二维码

        [Description("BANK")]
        CT_BANK = 4,//网银
        
        [Description("OTHER")]
        CT_OTHERS=5, //自建被扫码
    }
}
