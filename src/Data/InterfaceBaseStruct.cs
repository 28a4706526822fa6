using System;

namespace CyriVio.Data
{
    /// <summary>
    /// Every value is a string, including time. The caller must format time as yyyy-MM-dd HH:mm:ss,
    /// because no DateTime conversion happens here.
    /// </summary>
    public class BaseRequest
    {
        /// <summary>
        /// command_id
        /// 请求指令标识，用于识别客户端发送的消息类型。通过指令标识，可以对消息进行解析处理。
        /// 目前提供的指令有： 
        ///  object_list(获取对象列表)、verify_auth_code（认证码验证）、
        ///  server_list(获取当前机构服务器对象列表与通道对象列表的接口)、 
        /// merchant_register（二维码商户申请）
        /// </summary>

        public string command_id { get; set; }

        public string keyt { get; set; }


        /// <summary>
        /// operators 
        /// 操作员
        /// </summary>

        public string operators { get; set; }

        /// <summary>
        /// shop_id 
        /// 门店ID
        /// 第一次需要向搜集侠请求分配 
        /// </summary>

        public string shop_id { get; set; }

        /// <summary>
        /// terminal_type 
        /// 终端类型
        /// 取值为：android
        /// </summary>

        public string terminal_type { get; set; }

        /// <summary>
        /// time 
        /// 时间戳
        /// 格式为 yyyy-MM-dd HH:mm:ss
        /// </summary>

        public string time { get; set; }

        /// <summary>
        /// terminal_id 
        /// 终端ID
        /// 第一次需要向搜集侠请求分配
        /// </summary>

        public string terminal_id { get; set; }

        /// <summary>
        /// channel_code 
        /// 公众号/服务窗代码
        /// zfb_test
        /// </summary>

        public string channel_code { get; set; }

        /// <summary>
        /// DataBaseResponse carries a flow_seq field under the same name.
        /// </summary>
        public string flow_seq { get; set; }

        /// <summary>
        /// 接口传入的资源码
        /// </summary>
        public  string resource;
        /// <summary>
        /// Unlike the properties above, resource, merchantId and isFafa are plain fields.
        /// Serializer settings that ignore fields will leave them out.
        /// </summary>
        public string merchantId;
        public string isFafa;
    }

    /// <summary>
    /// 请求响应基础参数
    /// </summary>
    public class DataBaseResponse
    {
        /// <summary>
        /// 返回标识1/0
        /// </summary>
        public string ret_flag;
        /// <summary>
        /// 讯息
        /// </summary>
        public string ret_msg;

        /// <summary>
        /// command_id
        /// </summary>
        public string command_id;
        /// <summary>
        /// O2O 结果
        /// </summary>
        public Object o2o_result;

        /// <summary>
        /// 交易流水号
        /// </summary>
        public string flow_seq;
    }
}
