/*
 * Holds the settings for one external interface: its name, address, appkey and secret, channel
 * code and a ValieTime string. FDBH, SKTNO, PartnerID and MerchantID are plain get/set wrappers
 * over private fields declared around them, so they behave like auto-properties.
 */
using System.Web;

namespace CyriVio.Data
{
    public class InterfaceParam
    {
        /// <summary>
        /// 接口参数主键id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 接口类型，0:扫码支付
        /// </summary>
        public string Name { set; get; }
        /// <summary>
        /// 接口地址
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// appkey
        /// </summary>
        public string Appkey { get; set; }
        /// <summary>
        /// appsecret 加密密钥
        /// </summary>
        public string Appsecret { get; set; }
        /// <summary>
        /// channelcode转码
        /// </summary>
        public string ChannelCode { get; set; }
        public string ValieTime { get; set; }
        /// <summary>
        /// Backing field for SKTNO, declared ahead of FDBH but used only by SKTNO's accessors.
        /// </summary>
        private string sktno;

        public string FDBH
        {
            get { return fdbh; }
            set { fdbh = value; }
        }

        public string SKTNO
        {
            get { return sktno; }
            set { sktno = value; }
        }
        /// <summary>
        /// Backing field for FDBH, read and written only through that property.
        /// </summary>
        private string fdbh;

        /// <summary>
        /// Accessors pass values straight to the fields below with no checks, so null or empty
        /// values are stored as given.
        /// </summary>
        public string PartnerID { get => partnerID; set => partnerID = value; }
        public string MerchantID { get => merchantID; set => merchantID = value; }

        private string partnerID;//alias POSCODE
        private string merchantID;//alias 组织编码
    }   
}
