/*
 * Defines a plain result holder with a return code, message, payment status and payload, each a
 * get/set property over a private field with no validation.
 */
namespace CyriVio.InnerData
{
    /// <summary>
    /// 内部数据结构-返回
    /// </summary>
    public class R_Innner_Resp
    {
        /// <summary>
        /// 返回码
        /// </summary>
        string returnCode;
        public string ReturnCode
        {
            get { return returnCode; }
            set { returnCode = value; }
        }
        /// <summary>
        /// 返回信息
        /// </summary>
        string returnMsg;
        public string ReturnMsg
        {
            get { return returnMsg; }
            set { returnMsg = value; }
        }

        /// <summary>
        /// 支付状态
        /// </summary>
        string status;
        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// 返回数据
        /// </summary>
        object data;
        /// <summary>
        /// Typed as object, so a reader has to cast the payload back to its real type.
        /// </summary>
        public object Data
        {
            get { return data; }
            set { data = value; }
        }
    }


}
