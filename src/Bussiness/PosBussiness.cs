/*
 * Signs, sends and checks JSON payment requests for a point-of-sale gateway: sale, refund, cancel
 * and their queries. Each Proc_ method copies request fields into a dictionary and hashes them
 * with MakeSign, where the app key takes part as a "Key" entry. It stores the hash in req.Sign,
 * serializes req and posts it through HttpPost_Json. MakeResponse then rejects RespCode "XX", has
 * CheckSign recompute the reply's signature for the trade type, and maps the reply onto an
 * SJBaseResponse. HttpPost_Json writes process-wide ServicePointManager settings on every call,
 * and the Proc_ methods do not call the RestSharp helpers or RSAEncrypt.
 */
using CommonService.Utils.Common;
using CyriVio.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace CyriVio.Bussiness
{
    /// <summary>
    /// Every member is static and no fields are declared. Between calls, the only shared state is
    /// the ServicePointManager settings that HttpPost_Json writes.
    /// </summary>
    public class PosBussiness
    {
        /// <summary>
        /// HttpPost_Json registers this as the certificate callback. It accepts a server
        /// certificate only when the platform's own checks reported no policy error, so any
        /// SslPolicyErrors flag makes the TLS handshake fail.
        /// </summary>
        public static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Synchronous POST through WebRequest. On success it returns true and puts the trimmed
        /// body in response. On any exception it returns false and puts "访问失败：" plus the exception
        /// message in response. GetResponse throws for error statuses such as 4xx or 5xx, so those
        /// end up as false and the server's error body is not read.
        /// </summary>
        public static bool HttpPost_Json(string url, string data, ref string response, string accessToken = "")
        {
            try
            {
                // The full request body, including the signed payload, goes to the log before
                // sending.
                CommonService.LogHelper.Info("接口发送 :[" + url + "]数据:" + data, "");

                // The bytes are computed first because ContentLength must count bytes, not
                // characters. For example, a string of one Chinese character and two ASCII letters
                // is 3 characters but 5 UTF-8 bytes.
                byte[] datas = Encoding.UTF8.GetBytes(data);
                if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                {
                    // The callback is a static setting. Once an https call installs it, it stays
                    // in force for every later HTTPS request made in the process.
                    ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);
                }
                // This assignment replaces the process-wide protocol setting with TLS 1.2 alone
                // before each request. Other code in the same process sees this value afterwards.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                WebRequest wp = WebRequest.Create(url);

                wp.Method = "POST";
                wp.ContentType = "application/json";
                wp.ContentLength = datas.Length;
                // The limit is 60,000 ms. Exceeding it throws a WebException, which the catch
                // below turns into a false return.
                wp.Timeout = 60 * 1000;
                if (!string.IsNullOrEmpty(accessToken))
                {
                    // The token header is added only when a non-empty token is given. The Proc_
                    // methods always call without one.
                    wp.Headers.Add("X-AuthorizationToken", accessToken);
                }

                // The request stream must be written and disposed before GetResponse is called.
                // Disposing it here completes the upload.
                using (Stream stream = wp.GetRequestStream())
                {
                    stream.Write(datas, 0, datas.Length);
                }

                using (WebResponse wr = wp.GetResponse())
                using (StreamReader sr = new StreamReader(wr.GetResponseStream()))
                {
                    // Trim strips leading and trailing whitespace from the body before it is
                    // handed back through the ref parameter.
                    string value = sr.ReadToEnd().Trim();
                    response = value;
                }
                CommonService.LogHelper.Info("接口接收 :[" + url + "]数据:" + response, "");

                return true;
            }
            catch (Exception ex)
            {
                // After a failure, response holds plain text rather than JSON. Callers must
                // therefore go by the return value before parsing response.
                response = "访问失败：" + ex.Message;
                CommonService.LogHelper.Info("接口访问异常 :[" + url + "]数据:" + response, "");

                return false;
            }
        }

        /// <summary>
        /// Sends a GET through RestSharp, using the URL as the client's base address. RestSharp's
        /// Execute reports transport errors on the response object instead of throwing, so this
        /// method can return true with empty Content. The catch only sees exceptions thrown by
        /// client setup or logging.
        /// </summary>
        public static bool GetTrans_Json(string url, ref string response)
        {
            try
            {
                CommonService.LogHelper.InfoInterface("接口发送 ", url);
                RestClient restClient = new RestClient(url);
                // -1 is passed as the timeout. Unlike HttpPost_Json, no 60-second limit is set
                // here.
                restClient.Timeout = -1;
                var request = new RestRequest(Method.GET);
                IRestResponse restResponse = restClient.Execute(request);
                response = restResponse.Content;

                CommonService.LogHelper.InfoInterface("接口返回 ", response);

                return true;
            }
            catch (Exception ex)
            {
                response = "访问失败：" + ex.Message;
                CommonService.LogHelper.InfoInterface("接口访问异常", "[" + url + "]数据:" + response);

                return false;
            }
        }

        /// <summary>
        /// POSTs data as a raw JSON body through RestSharp, adding the token header only when one
        /// is given. Unlike GetTrans_Json, an empty Content returns false, which catches failures
        /// that Execute reported without throwing. In that case response is left as "" rather than
        /// a failure message.
        /// </summary>
        public static bool PostTrans_Json(string url, string data, ref string response, string accessToken = "")
        {
            try
            {
                CommonService.LogHelper.InfoInterface("接口发送 ", "[" + url + "]数据:" + data);
                RestClient restClient = new RestClient(url);
                restClient.Timeout = -1;
                var request = new RestRequest(Method.POST);

                request.AddHeader("Content-Type", "application/json");
                if (!string.IsNullOrEmpty(accessToken))
                {
                    request.AddHeader("X-AuthorizationToken", accessToken);
                }

                // With ParameterType.RequestBody, data becomes the raw request body and the first
                // argument serves as its content type.
                request.AddParameter("application/json", data, ParameterType.RequestBody);
                IRestResponse restResponse = restClient.Execute(request);

                response = restResponse.Content;

                CommonService.LogHelper.InfoInterface("接口接收 ", "[" + url + "]数据:" + response);
                if (string.IsNullOrEmpty(response))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                response = "访问失败：" + ex.Message;
                CommonService.LogHelper.InfoInterface("接口访问异常", "[" + url + "]数据:" + response);

                return false;
            }
        }

        /// <summary>
        /// Encrypts strText with an RSA public key read from a file that holds only the Base64
        /// modulus; the XML key form is built around it with a fixed exponent. Encrypt(..., false)
        /// selects PKCS#1 v1.5 padding, which limits plaintext to the key size in bytes minus 11. A
        /// 2048-bit key accepts at most 245 UTF-8 bytes and yields 256 bytes, which are 344 Base64
        /// characters; longer input throws CryptographicException.
        /// </summary>
        public static string RSAEncrypt(string strPublicKeyPath, string strText)
        {
            string publicKey = File.ReadAllText(strPublicKeyPath);
            // Replace matches the literal four-character text backslash, r, backslash, n. Actual
            // carriage-return and line-feed characters in the file are not removed by it.
            publicKey = "<RSAKeyValue><Modulus>" + publicKey.Replace("\\r\\n", "") + "</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

            RSACryptoServiceProvider myCsp = new RSACryptoServiceProvider();
            myCsp.FromXmlString(publicKey);

            byte[] Enbyte = System.Text.Encoding.UTF8.GetBytes(strText);
            byte[] b = myCsp.Encrypt(Enbyte, false);
            return Convert.ToBase64String(b);
        }

        #region  加签验签 (仅供参考，商户可自行选择加签方式)
        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <returns>时间戳</returns>
        public static string GetTimeStamp()
        {
            // Returns milliseconds since the Unix epoch in UTC as a decimal string, which is 13
            // digits for present-day times. Convert.ToInt64 rounds the fractional millisecond to
            // the nearest whole value instead of truncating.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds).ToString();
        }

        /// <summary>
        /// 生成签名
        /// </summary>
        /// <param name="dicParam">API参数</param>
        /// <param name="SecretKey">数据密钥</param>
        /// <returns>签名</returns>
        public static string MakeSign(Dictionary<string, string> dicParam, string SecretKey)
        {
            // Hashes the dictionary as follows. Entries with a null or empty value are dropped, as
            // is any key equal to "sign" in any letter case. The rest are sorted by key, joined as
            // key=value pairs separated by "&", and hashed with SHA-256 into lowercase hex. For
            // example, {TxnType:"1", TxnAmt:"", Key:"k", Sign:"x"} becomes "Key=k&TxnType=1",
            // whose hash is returned. A null or empty dictionary returns "".
            string sign = string.Empty;

            if (dicParam == null || dicParam.Count == 0)
            {
                return sign;
            }

            //STEP 1 ：对所有API请求参数（包括公共参数和业务参数，但除去sign参数和byte[]类型的参数）根据参数名称的ASCII码表的顺序排序。
            Dictionary<string, string> dic = dicParam.OrderBy(d => d.Key).ToDictionary(k => k.Key, v => v.Value);

            //将排序好的参数名和参数值拼装在一起
            StringBuilder sb = new StringBuilder();
            foreach (var item in dic)
            {
                // Because blank values are skipped, a field sent as "" and a field left null
                // produce the same hash. Optional empty fields never affect the signature.
                if (!string.IsNullOrEmpty(item.Value))
                {
                    // The case-insensitive check lets a dictionary that already holds a received
                    // "Sign" be hashed without it.
                    if (item.Key.ToLower() != "sign")
                    {
                        sb.Append(item.Key + "=" + item.Value + "&");
                    }
                }
            }

            string sParam = sb.ToString();
            // Removes the trailing "&" left by the loop.
            sParam = sParam.Substring(0, sParam.Length - 1);
            // The hash is taken over the UTF-8 bytes of the joined string.
            sign = SHA256(sParam, "UTF-8");

            // The hex digits are already lowercase. Keeping them lowercase matters because
            // CheckSign compares this value with the reply's Sign exactly, so an uppercase Sign
            // would not match.
            return sign.ToLower();
        }

        /// <summary>
        /// 签名HASH
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="encoding">字符串构成 UTF-8</param>
        /// <returns>加密字符串</returns>
        public static string SHA256(string str, string encoding)
        {
            // Produces 64 lowercase hex characters: 32 hash bytes, each written with "x2". Any
            // exception during hashing is rethrown as a plain Exception whose message carries the
            // original text, so callers cannot catch it by its original type.
            byte[] SHA256Data = System.Text.Encoding.UTF8.GetBytes(str);
            try
            {
                SHA256Managed Sha256 = new SHA256Managed();
                byte[] Result = Sha256.ComputeHash(SHA256Data);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < Result.Length; i++)
                {
                    sb.Append(Result[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("GetSHA256HashFromString() fail,error:" + ex.Message);
            }
        }
        #endregion

        #region 交易接口
        /// <summary>
        /// Performs a sale. It copies PartnerID and MerchantID from interfaceParam into req, signs
        /// the listed fields, posts req as JSON, and lets MakeResponse verify and map the reply
        /// into res. A true return means the call succeeded and the reply passed MakeResponse. It
        /// does not mean the payment succeeded: res.ReturnCode holds "1" for success or "2" for
        /// pending. On the success path msg ends as "" (set by CheckSign).
        /// </summary>
        public static bool Proc_SALE_ZS(InterfaceParam interfaceParam, P_SALE_ZS req, out SJBaseResponse res, out string msg)
        {
            msg = null;
            res = new SJBaseResponse();
            // These values are assigned before the dictionary is built, so the signed values and
            // the serialized values are the same.
            req.PartnerID = interfaceParam.PartnerID;
            req.MerchantID = interfaceParam.MerchantID;
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("TxnType", req.TxnType);
            param.Add("PartnerID", req.PartnerID);
            param.Add("ChannelID", req.ChannelID);
            param.Add("MerchantTxnNo", req.MerchantTxnNo);
            param.Add("MerchantID", req.MerchantID);
            param.Add("TxnAmt", req.TxnAmt);
            param.Add("CurrencyCode", req.CurrencyCode);
            param.Add("TxnReqTime", req.TxnReqTime);
            // This is how the app key takes part in the hash: as an ordinary "Key" entry, sorted
            // among the other fields.
            param.Add("Key", interfaceParam.Appkey);
            // For the signature, the terminal id comes from interfaceParam.SKTNO, not from req.
            param.Add("TerminalID", interfaceParam.SKTNO);

            string sign = MakeSign(param, interfaceParam.Appkey);
            // Sign has to be set before ToJson runs below. Serializing req earlier would send it
            // without its signature.
            req.Sign = sign;

            try
            {
                //发送请求
                string url = interfaceParam.Url;
                string respStr = "";
                // If the POST fails, the detailed reason stays in HttpPost_Json's log and respStr.
                // msg receives only the fixed "调用失败!" text.
                if (PosBussiness.HttpPost_Json(url, JsonHelper.ToJson(req), ref respStr))
                {
                    // ChannelID is passed on so that, for trade type "2", MakeResponse can fill
                    // BillTxnNo from PlatformTxnNo when the channel is "2".
                    if (!PosBussiness.MakeResponse(req.TxnType, respStr, interfaceParam.Appkey, out res, out msg, req.ChannelID))
                    {
                        return false;
                    }

                }
                else
                {
                    msg = "调用失败!";
                    CommonService.LogHelper.Info("msg =" + msg, "");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions reaching this catch mostly come from MakeResponse, for example when
                // the reply is not JSON or lacks RespCode or RespDesc. The JObject indexer returns
                // null for a missing key, and ToString on that null throws.
                msg = "接口异常!" + ex.Message;
                CommonService.LogHelper.Info("接口异常!" + ex.Message, "");
                return false;
            }

            return true;

        }

        /// <summary>
        /// Performs a QR-code sale (the signature covers QRCode). Unlike the other Proc_ methods,
        /// it keeps PartnerID, MerchantID and TerminalID from req itself, so the caller must fill
        /// them before calling. Signing, posting and reply handling follow Proc_SALE_ZS, including
        /// passing ChannelID to MakeResponse.
        /// </summary>
        public static bool Proc_SALE_BS(InterfaceParam interfaceParam, P_SALE_BS req, out SJBaseResponse res, out string msg)
        {
            msg = null;
            res = new SJBaseResponse();
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("TxnType", req.TxnType);
            param.Add("PartnerID", req.PartnerID);
            param.Add("ChannelID", req.ChannelID);
            param.Add("MerchantTxnNo", req.MerchantTxnNo);
            param.Add("MerchantID", req.MerchantID);
            param.Add("TxnAmt", req.TxnAmt);
            param.Add("QRCode", req.QRCode);
            param.Add("TxnReqTime", req.TxnReqTime);
            param.Add("CurrencyCode", req.CurrencyCode);
            param.Add("Key", interfaceParam.Appkey);
            param.Add("TerminalID", req.TerminalID);

            string sign = MakeSign(param, interfaceParam.Appkey);
            req.Sign = sign;

            try
            {
                //发送请求
                string url = interfaceParam.Url;
                string respStr = "";
                if (PosBussiness.HttpPost_Json(url, JsonHelper.ToJson(req), ref respStr))
                {
                    if (!PosBussiness.MakeResponse(req.TxnType, respStr, interfaceParam.Appkey, out res, out msg, req.ChannelID))
                    {
                        return false;
                    }

                }
                else
                {
                    // No log line is written on this path, unlike in Proc_SALE_ZS.
                    msg = "调用失败!";
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = "接口异常!" + ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Performs a refund. It signs the refund number, the original merchant and platform
        /// transaction numbers and RefundAmt, with PartnerID and MerchantID taken from
        /// interfaceParam. The reply is verified and mapped by MakeResponse under req.TxnType.
        /// </summary>
        public static bool Proc_REFUND(InterfaceParam interfaceParam, P_REFUND req, out SJBaseResponse res, out string msg)
        {
            msg = null;
            res = new SJBaseResponse();
            req.PartnerID = interfaceParam.PartnerID;
            req.MerchantID = interfaceParam.MerchantID;
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("TxnType", req.TxnType);
            param.Add("PartnerID", req.PartnerID);
            param.Add("RefundTxnNo", req.RefundTxnNo);
            param.Add("OrgMerchantID", req.OrgMerchantID);
            param.Add("OrgPlatformTxnNo", req.OrgPlatformTxnNo);
            param.Add("MerchantID", req.MerchantID);
            param.Add("RefundAmt", req.RefundAmt);
            param.Add("CurrencyCode", req.CurrencyCode);
            param.Add("TxnReqTime", req.TxnReqTime);
            param.Add("Key", interfaceParam.Appkey);
            param.Add("TerminalID", interfaceParam.SKTNO);

            string sign = MakeSign(param, interfaceParam.Appkey);
            req.Sign = sign;

            try
            {

                //发送请求
                string url = interfaceParam.Url;
                string respStr = "";
                if (PosBussiness.HttpPost_Json(url, JsonHelper.ToJson(req), ref respStr))
                {
                    // ChannelID is not passed here, so it defaults to "". The default only matters
                    // in the trade type "2" branch of MakeResponse.
                    if (!PosBussiness.MakeResponse(req.TxnType, respStr, interfaceParam.Appkey, out res, out msg))
                    {
                        return false;
                    }

                }
                else
                {
                    msg = "调用失败!";
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = "接口异常!" + ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Performs a cancel of an earlier transaction identified by OrgPlatformTxnNo. Unlike the
        /// other Proc_ methods, the signed set has no TerminalID entry. Otherwise signing, posting
        /// and reply handling follow Proc_REFUND.
        /// </summary>
        public static bool Proc_CANCLE(InterfaceParam interfaceParam, P_CANCLE req, out SJBaseResponse res, out string msg)
        {
            msg = null;
            res = new SJBaseResponse();
            req.PartnerID = interfaceParam.PartnerID;
            req.MerchantID = interfaceParam.MerchantID;
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("TxnType", req.TxnType);
            param.Add("PartnerID", req.PartnerID);
            param.Add("OrgPlatformTxnNo", req.OrgPlatformTxnNo);
            param.Add("MerchantID", req.MerchantID);
            param.Add("TxnAmt", req.TxnAmt);
            param.Add("CurrencyCode", req.CurrencyCode);
            param.Add("TxnReqTime", req.TxnReqTime);
            param.Add("Key", interfaceParam.Appkey);

            string sign = MakeSign(param, interfaceParam.Appkey);
            req.Sign = sign;
            try
            {
                //发送请求
                string url = interfaceParam.Url;
                string respStr = "";
                if (PosBussiness.HttpPost_Json(url, JsonHelper.ToJson(req), ref respStr))
                {
                    if (!MakeResponse(req.TxnType, respStr, interfaceParam.Appkey, out res, out msg))
                    {
                        return false;
                    }

                }
                else
                {
                    msg = "调用失败!";
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = "接口异常!" + ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Performs a sale query. It signs both the merchant-side and platform-side original
        /// transaction numbers and OrgBillTxnNo. When OrgBillTxnNo is empty, MakeSign drops it, so
        /// the signature matches a request that omits it.
        /// </summary>
        public static bool Proc_SALEQUERY(InterfaceParam interfaceParam, P_SALE_QUERY req, out SJBaseResponse res, out string msg)
        {
            msg = null;
            res = new SJBaseResponse();
            req.PartnerID = interfaceParam.PartnerID;
            req.MerchantID = interfaceParam.MerchantID;
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("TxnType", req.TxnType);
            param.Add("PartnerID", req.PartnerID);
            param.Add("OrgTxnNo", req.OrgTxnNo);
            param.Add("OrgPlatformTxnNo", req.OrgPlatformTxnNo);
            param.Add("MerchantID", req.MerchantID);
            param.Add("TxnAmt", req.TxnAmt);
            param.Add("CurrencyCode", req.CurrencyCode);
            param.Add("TxnReqTime", req.TxnReqTime);
            param.Add("Key", interfaceParam.Appkey);
            param.Add("TerminalID", interfaceParam.SKTNO);
            param.Add("OrgBillTxnNo", req.OrgBillTxnNo);

            string sign = MakeSign(param, interfaceParam.Appkey);
            req.Sign = sign;

            try
            {
                //发送请求
                string url = interfaceParam.Url;
                string respStr = "";
                if (PosBussiness.HttpPost_Json(url, JsonHelper.ToJson(req), ref respStr))
                {
                    if (!MakeResponse(req.TxnType, respStr, interfaceParam.Appkey, out res, out msg))
                    {
                        return false;
                    }

                }
                else
                {
                    msg = "调用失败!";
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = "接口异常!" + ex.Message;
                return false;
            }
            return true;

        }

        /// <summary>
        /// Performs a refund query keyed by OrgRefundTxnNo, with RefundAmt among the signed fields.
        /// PartnerID and MerchantID are overwritten from interfaceParam before signing.
        /// </summary>
        public static bool Proc_REFUNDQUERY(InterfaceParam interfaceParam, P_REFUND_QUERY req, out SJBaseResponse res, out string msg)
        {

            msg = null;
            res = new SJBaseResponse();
            req.PartnerID = interfaceParam.PartnerID;
            req.MerchantID = interfaceParam.MerchantID;
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("TxnType", req.TxnType);
            param.Add("PartnerID", req.PartnerID);
            param.Add("OrgRefundTxnNo", req.OrgRefundTxnNo);
            param.Add("MerchantID", req.MerchantID);
            param.Add("RefundAmt", req.RefundAmt);
            param.Add("CurrencyCode", req.CurrencyCode);
            param.Add("TxnReqTime", req.TxnReqTime);
            param.Add("Key", interfaceParam.Appkey);
            param.Add("TerminalID", interfaceParam.SKTNO);

            string sign = MakeSign(param, interfaceParam.Appkey);
            req.Sign = sign;

            try
            {
                //发送请求
                string url = interfaceParam.Url;
                string respStr = "";
                if (PosBussiness.HttpPost_Json(url, JsonHelper.ToJson(req), ref respStr))
                {
                    if (!MakeResponse(req.TxnType, respStr, interfaceParam.Appkey, out res, out msg))
                    {
                        return false;
                    }

                }
                else
                {
                    msg = "调用失败!";
                    return false;
                }

            }
            catch (Exception ex)
            {
                msg = "接口异常!" + ex.Message;
                return false;
            }

            return true;


        }

        /// <summary>
        /// Verifies a reply's signature. It deserializes the reply into the class for tradeType "1"
        /// to "6", rebuilds a dictionary of that class's fields plus "Key", hashes it with MakeSign
        /// and compares the result with the reply's Sign. Each field list must match the set the
        /// server signed: a missing or extra non-empty field changes the hash and fails the check.
        /// Any other tradeType skips verification and returns true.
        /// </summary>
        private static bool CheckSign(string tradeType, string responseStr, string key, out string msg)
        {
            msg = "";
            //支付
            if (tradeType == "1")
            {
                // The typed deserialization is separate from MakeResponse's JObject parse. It
                // depends on the class's property names matching the reply's JSON names.
                R_PAYINFO_ZS trans = JsonHelper.FromJson<R_PAYINFO_ZS>(responseStr);

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("TxnType", trans.TxnType);
                param.Add("PartnerID", trans.PartnerID);
                param.Add("ChannelID", trans.ChannelID);
                param.Add("MerchantTxnNo", trans.MerchantTxnNo);
                param.Add("MerchantOrderNo", trans.MerchantOrderNo);
                param.Add("MerchantID", trans.MerchantID);
                param.Add("TxnAmt", trans.TxnAmt);
                param.Add("CurrencyCode", trans.CurrencyCode);
                param.Add("PermitDisctAmt", trans.PermitDisctAmt);
                param.Add("CashierID", trans.CashierID);
                param.Add("TerminalID", trans.TerminalID);
                param.Add("PayInstMode", trans.PayInstMode);
                param.Add("PayInstFeePct", trans.PayInstFeePct);
                param.Add("PayInstNum", trans.PayInstNum);
                param.Add("SettTxnCode", trans.SettTxnCode);
                param.Add("RespCode", trans.RespCode);
                param.Add("RespDesc", trans.RespDesc);
                param.Add("TxnAnsTime", trans.TxnAnsTime);
                param.Add("QRCode", trans.QRCode);
                param.Add("MerchantName", trans.MerchantName);
                param.Add("PlatformTxnNo", trans.PlatformTxnNo);
                param.Add("TxnReqTime", trans.TxnReqTime);
                param.Add("LimitPay", trans.LimitPay);
                // Where "Key" is added does not matter, because MakeSign sorts all entries before
                // joining.
                param.Add("Key", key);

                //验签
                string sign = MakeSign(param, key);

                // This is an exact, case-sensitive string comparison against MakeSign's lowercase
                // hex.
                if (sign != trans.Sign)
                {
                    msg = "签名校验失败！";
                    // Of the six branches, only this one logs the failure.
                    CommonService.LogHelper.Info(msg, "");
                    return false;
                }
            }
            //支付
            else if (tradeType == "2")
            {
                // Trade type "2" reads the richer reply class and signs many more fields,
                // including the amount breakdown, payer fields and BillTxnNo.
                R_PAYINFO_BS trans = JsonHelper.FromJson<R_PAYINFO_BS>(responseStr);

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("TxnType", trans.TxnType);
                param.Add("PartnerID", trans.PartnerID);
                param.Add("ChannelID", trans.ChannelID);
                param.Add("MerchantTxnNo", trans.MerchantTxnNo);
                param.Add("MerchantOrderNo", trans.MerchantOrderNo);
                param.Add("MerchantID", trans.MerchantID);
                param.Add("TxnAmt", trans.TxnAmt);
                param.Add("CurrencyCode", trans.CurrencyCode);
                param.Add("PermitDisctAmt", trans.PermitDisctAmt);
                param.Add("CashierID", trans.CashierID);
                param.Add("TerminalID", trans.TerminalID);
                param.Add("PayInstMode", trans.PayInstMode);
                param.Add("PayInstFeePct", trans.PayInstFeePct);
                param.Add("PayInstNum", trans.PayInstNum);
                param.Add("RespCode", trans.RespCode);
                param.Add("RespDesc", trans.RespDesc);
                param.Add("TxnAnsTime", trans.TxnAnsTime);
                param.Add("PlatformTxnNo", trans.PlatformTxnNo);
                param.Add("ChannelTxnNo", trans.ChannelTxnNo);
                param.Add("TotalAmt", trans.TotalAmt);
                param.Add("IncomeAmt", trans.IncomeAmt);
                param.Add("InvoiceAmt", trans.InvoiceAmt);
                param.Add("PointAmt", trans.PointAmt);
                param.Add("MerchantDisctAmt", trans.MerchantDisctAmt);
                param.Add("ChannelDisctAmt", trans.ChannelDisctAmt);
                param.Add("MerchantRechargeAmt", trans.MerchantRechargeAmt);
                param.Add("ExchangeRate", trans.ExchangeRate);
                param.Add("BuyerPayedCurrency", trans.BuyerPayedCurrency);
                param.Add("BuyerPayedAmt", trans.BuyerPayedAmt);
                param.Add("MerchantName", trans.MerchantName);
                param.Add("PayerID", trans.PayerID);
                param.Add("PayerRealID", trans.PayerRealID);
                param.Add("BranchChannelID", trans.BranchChannelID);
                param.Add("Key", key);
                param.Add("QRCode", trans.QRCode);
                param.Add("TxnReqTime", trans.TxnReqTime);
                param.Add("LimitPay", trans.LimitPay);
                param.Add("BillTxnNo", trans.BillTxnNo);
                param.Add("ChannelTxnDate", trans.ChannelTxnDate);

                //验签
                string sign = MakeSign(param, key);

                if (sign != trans.Sign)
                {
                    msg = "签名校验失败！";
                    return false;
                }
            }
            else if (tradeType == "3")
            {
                // Trade type "3" uses the cancel reply class with a short field list.
                R_CANCLE trans = JsonHelper.FromJson<R_CANCLE>(responseStr);

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("TxnType", trans.TxnType);
                param.Add("PartnerID", trans.PartnerID);
                param.Add("ChannelID", trans.ChannelID);
                param.Add("OrgTxnNo", trans.OrgTxnNo);
                param.Add("OrgPlatformTxnNo", trans.OrgPlatformTxnNo);
                param.Add("MerchantID", trans.MerchantID);
                param.Add("TxnAmt", trans.TxnAmt);
                param.Add("CurrencyCode", trans.CurrencyCode);

                param.Add("RespCode", trans.RespCode);
                param.Add("RespDesc", trans.RespDesc);
                param.Add("Key", key);
                param.Add("TxnReqTime", trans.TxnReqTime);
                param.Add("TerminalID", trans.TerminalID);


                //验签
                string sign = MakeSign(param, key);

                if (sign != trans.Sign)
                {
                    msg = "签名校验失败！";
                    return false;
                }
            }
            else if (tradeType == "4")
            {
                // Trade type "4" uses the refund reply class, whose signed set includes
                // ActualRefundAmt and OrgBillTxnNo.
                R_REFUND trans = JsonHelper.FromJson<R_REFUND>(responseStr);

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("TxnType", trans.TxnType);
                param.Add("PartnerID", trans.PartnerID);
                param.Add("ChannelID", trans.ChannelID);
                param.Add("RefundTxnNo", trans.RefundTxnNo);
                param.Add("OrgMerchantID", trans.OrgMerchantID);
                param.Add("OrgTxnNo", trans.OrgTxnNo);
                param.Add("OrgPlatformTxnNo", trans.OrgPlatformTxnNo);
                param.Add("MerchantID", trans.MerchantID);

                param.Add("RefundAmt", trans.RefundAmt);
                param.Add("CurrencyCode", trans.CurrencyCode);
                param.Add("TerminalID", trans.TerminalID);
                param.Add("CashierID", trans.CashierID);
                param.Add("SettTxnCode", trans.SettTxnCode);
                param.Add("RespCode", trans.RespCode);
                param.Add("RespDesc", trans.RespDesc);
                param.Add("TxnAnsTime", trans.TxnAnsTime);
                param.Add("PlatformTxnNo", trans.PlatformTxnNo);
                param.Add("ChannelTxnNo", trans.ChannelTxnNo);
                param.Add("MerchantDisctAmt", trans.MerchantDisctAmt);
                param.Add("ChannelDisctAmt", trans.ChannelDisctAmt);
                param.Add("BuyerRefundAmt", trans.BuyerRefundAmt);
                param.Add("ExchangeRate", trans.ExchangeRate);
                param.Add("ChannelCurrency", trans.ChannelCurrency);
                param.Add("ChannelAmt", trans.ChannelAmt);
                param.Add("MerchantName", trans.MerchantName);
                param.Add("PayerID", trans.PayerID);
                param.Add("PayerRealID", trans.PayerRealID);
                param.Add("BranchChannelID", trans.BranchChannelID);
                param.Add("Key", key);
                param.Add("TxnReqTime", trans.TxnReqTime);
                param.Add("ActualRefundAmt", trans.ActualRefundAmt);
                param.Add("OrgBillTxnNo", trans.OrgBillTxnNo);

                //验签
                string sign = MakeSign(param, key);

                if (sign != trans.Sign)
                {
                    msg = "签名校验失败！";
                    return false;
                }
            }
            else if (tradeType == "5")
            {
                // Trade type "5" uses the sale-query reply class, whose signed set includes
                // BillTxnNo.
                R_SALE_QUERY trans = JsonHelper.FromJson<R_SALE_QUERY>(responseStr);

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("TxnType", trans.TxnType);
                param.Add("PartnerID", trans.PartnerID);
                param.Add("ChannelID", trans.ChannelID);
                param.Add("OrgTxnNo", trans.OrgTxnNo);
                param.Add("OrgPlatformTxnNo", trans.OrgPlatformTxnNo);
                param.Add("MerchantID", trans.MerchantID);
                param.Add("TxnAmt", trans.TxnAmt);
                param.Add("CurrencyCode", trans.CurrencyCode);

                param.Add("TerminalID", trans.TerminalID);
                param.Add("CashierID", trans.CashierID);
                param.Add("RespCode", trans.RespCode);
                param.Add("RespDesc", trans.RespDesc);
                param.Add("TxnAnsTime", trans.TxnAnsTime);
                param.Add("MerchantTxnNo", trans.MerchantTxnNo);
                param.Add("PlatformTxnNo", trans.PlatformTxnNo);
                param.Add("ChannelTxnNo", trans.ChannelTxnNo);
                param.Add("TotalAmt", trans.TotalAmt);
                param.Add("IncomeAmt", trans.IncomeAmt);
                param.Add("InvoiceAmt", trans.InvoiceAmt);
                param.Add("PointAmt", trans.PointAmt);
                param.Add("MerchantDisctAmt", trans.MerchantDisctAmt);
                param.Add("ChannelDisctAmt", trans.ChannelDisctAmt);
                param.Add("MerchantRechargeAmt", trans.MerchantRechargeAmt);
                param.Add("ExchangeRate", trans.ExchangeRate);
                param.Add("BuyerPayedCurrency", trans.BuyerPayedCurrency);
                param.Add("BuyerPayedAmt", trans.BuyerPayedAmt);
                param.Add("MerchantName", trans.MerchantName);
                param.Add("PayerID", trans.PayerID);
                param.Add("PayerRealID", trans.PayerRealID);
                param.Add("BranchChannelID", trans.BranchChannelID);
                param.Add("Key", key);
                param.Add("TxnReqTime", trans.TxnReqTime);
                param.Add("BillTxnNo", trans.BillTxnNo);

                //验签
                string sign = MakeSign(param, key);

                if (sign != trans.Sign)
                {
                    msg = "签名校验失败！";
                    return false;
                }
            }
            else if (tradeType == "6")
            {
                // Trade type "6" uses the refund-query reply class, which has
                // OrgRefundPlatformTxnNo but no bill number field.
                R_REFUND_QUERY trans = JsonHelper.FromJson<R_REFUND_QUERY>(responseStr);

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("TxnType", trans.TxnType);
                param.Add("PartnerID", trans.PartnerID);
                param.Add("ChannelID", trans.ChannelID);
                param.Add("OrgRefundTxnNo", trans.OrgRefundTxnNo);
                param.Add("OrgRefundPlatformTxnNo", trans.OrgRefundPlatformTxnNo);
                param.Add("MerchantID", trans.MerchantID);
                param.Add("RefundAmt", trans.RefundAmt);
                param.Add("CurrencyCode", trans.CurrencyCode);

                param.Add("TerminalID", trans.TerminalID);
                param.Add("CashierID", trans.CashierID);
                param.Add("RespCode", trans.RespCode);
                param.Add("RespDesc", trans.RespDesc);
                param.Add("TxnAnsTime", trans.TxnAnsTime);
                param.Add("MerchantTxnNo", trans.MerchantTxnNo);
                param.Add("PlatformTxnNo", trans.PlatformTxnNo);
                param.Add("ChannelTxnNo", trans.ChannelTxnNo);
                param.Add("MerchantDisctAmt", trans.MerchantDisctAmt);
                param.Add("ChannelDisctAmt", trans.ChannelDisctAmt);
                param.Add("BuyerRefundAmt", trans.BuyerRefundAmt);
                param.Add("ExchangeRate", trans.ExchangeRate);
                param.Add("ChannelCurrency", trans.ChannelCurrency);
                param.Add("ChannelAmt", trans.ChannelAmt);
                param.Add("MerchantName", trans.MerchantName);
                param.Add("PayerID", trans.PayerID);
                param.Add("PayerRealID", trans.PayerRealID);
                param.Add("BranchChannelID", trans.BranchChannelID);

                param.Add("TxnReqTime", trans.TxnReqTime);
                param.Add("ActualRefundAmt", trans.ActualRefundAmt);
                param.Add("Key", key);

                //验签
                string sign = MakeSign(param, key);

                if (sign != trans.Sign)
                {
                    msg = "签名校验失败！";
                    return false;
                }
            }

            // Reached when the signature matched, or when tradeType was outside "1" to "6" and no
            // check ran.
            return true;
        }

        /// <summary>
        /// Turns a raw reply into an SJBaseResponse. It reads RespCode and RespDesc, stops on "XX",
        /// verifies the signature, maps the code to ReturnCode, then copies amounts and ids using
        /// the reply class for tradeType. It returns false only for "XX" or a signature mismatch;
        /// parse errors throw to the calling Proc_ method.
        /// </summary>
        private static bool MakeResponse(string tradeType, string responseStr, string key, out SJBaseResponse Resp, out string msg, string ChannelID = "")
        {
            msg = null;
            Resp = new SJBaseResponse();
            string respCode = "";
            string respDesc = "";
            // Parse throws on text that is not JSON. A missing RespCode or RespDesc throws on
            // ToString, because the indexer returns null.
            JObject jsonObj = JObject.Parse(responseStr);
            respCode = jsonObj["RespCode"].ToString();
            respDesc = jsonObj["RespDesc"].ToString();

            // "XX" is handled before the signature check, so such a reply is reported with its
            // RespDesc whether or not its signature would verify.
            if (respCode == "XX")
            {
                Resp.ReturnCode = "0";
                Resp.ReturnMsg = respDesc;
                msg = "失败：" + respDesc;
                return false;
            }

            // CheckSign's message, such as "签名校验失败！", becomes both msg and ReturnMsg.
            if (!CheckSign(tradeType, responseStr, key, out msg))
            {
                Resp.ReturnCode = "0";
                Resp.ReturnMsg = msg;
                return false;
            }

            if (respCode == "00")
            {
                // "1" marks success. ChannelType records which trade type produced the result.
                Resp.ReturnCode = "1";
                Resp.ReturnMsg = "成功";
                Resp.ChannelType = tradeType;
            }
            else if (respCode == "X0")
            {
                // Both "X0" and "X1" map to ReturnCode "2" with "待查询", meaning the outcome is not
                // final and should be queried later.
                Resp.ReturnCode = "2";
                Resp.ReturnMsg = "待查询";
                Resp.ChannelType = tradeType;
            }
            else if (respCode == "X1")
            {
                Resp.ReturnCode = "2";
                Resp.ReturnMsg = "待查询";
                Resp.ChannelType = tradeType;
            }

            // Any RespCode other than "00", "X0", "X1" or "XX" leaves ReturnCode, ReturnMsg and
            // ChannelType as the new SJBaseResponse holds them. The method still fills the fields
            // below and returns true, so callers must read ReturnCode.
            if (tradeType == "1")
            {
                // For trade type "1", both coupon fields are fixed at "0", ActTotalFee and
                // TotalFee both take TxnAmt, and BillTxnNo is blank.
                R_PAYINFO_ZS payinfo = JsonHelper.FromJson<R_PAYINFO_ZS>(responseStr);

                Resp.ActTotalFee = payinfo.TxnAmt;
                Resp.CouponFee = "0";
                Resp.CouponFee_Shop = "0";
                Resp.OrderTime = payinfo.TxnAnsTime;
                Resp.PlatformTxnNo = payinfo.PlatformTxnNo;
                Resp.TotalFee = payinfo.TxnAmt;
                Resp.QRCode = payinfo.QRCode;
                Resp.BillTxnNo = "";
            }
            else if (tradeType == "2")
            {
                R_PAYINFO_BS payinfo = JsonHelper.FromJson<R_PAYINFO_BS>(responseStr);

                // ActTotalFee prefers InvoiceAmt. For example, with TxnAmt "100" and InvoiceAmt
                // "95" it is "95"; with InvoiceAmt empty it is "100". TotalFee stays TxnAmt either
                // way.
                if (string.IsNullOrEmpty(payinfo.InvoiceAmt))
                {
                    Resp.ActTotalFee = payinfo.TxnAmt;
                }
                else
                {
                    Resp.ActTotalFee = payinfo.InvoiceAmt;
                }
                // Merchant and channel discounts default to "0" when blank, so the coupon fields
                // are never empty strings for this trade type.
                if (string.IsNullOrEmpty(payinfo.MerchantDisctAmt))
                {
                    Resp.CouponFee_Shop = "0";
                }
                else
                {
                    Resp.CouponFee_Shop = payinfo.MerchantDisctAmt;
                }

                if (string.IsNullOrEmpty(payinfo.ChannelDisctAmt))
                {
                    Resp.CouponFee = "0";
                }
                else
                {
                    Resp.CouponFee = payinfo.ChannelDisctAmt;
                }

                Resp.OrderTime = payinfo.TxnAnsTime;
                Resp.PlatformTxnNo = payinfo.PlatformTxnNo;
                Resp.TotalFee = payinfo.TxnAmt;
                // The fallback applies only when ChannelID is "2". Callers that omit ChannelID get
                // an empty BillTxnNo whenever the reply has none.
                if (string.IsNullOrEmpty(payinfo.BillTxnNo) && ChannelID=="2")
                {
                    payinfo.BillTxnNo = payinfo.PlatformTxnNo;
                }
                Resp.BillTxnNo = payinfo.BillTxnNo;
            }
            else if (tradeType == "3")
            {
                // For trade type "3", both totals take TxnAmt and the coupons are "0". OrderTime,
                // PlatformTxnNo and BillTxnNo are left unset.
                R_CANCLE cancel = JsonHelper.FromJson<R_CANCLE>(responseStr);

                Resp.TotalFee = cancel.TxnAmt;
                Resp.ActTotalFee = cancel.TxnAmt;
                Resp.CouponFee = "0";
                Resp.CouponFee_Shop = "0";
            }
            else if (tradeType == "4")
            {
                R_REFUND refund = JsonHelper.FromJson<R_REFUND>(responseStr);


                // ActTotalFee prefers ActualRefundAmt. For example, with RefundAmt "50" and
                // ActualRefundAmt "48" it is "48"; with ActualRefundAmt empty it is "50". TotalFee
                // stays RefundAmt.
                if (string.IsNullOrEmpty(refund.ActualRefundAmt))
                {
                    Resp.ActTotalFee = refund.RefundAmt;
                }
                else
                {
                    Resp.ActTotalFee = refund.ActualRefundAmt;
                }
                if (string.IsNullOrEmpty(refund.MerchantDisctAmt))
                {
                    Resp.CouponFee_Shop = "0";
                }
                else
                {
                    Resp.CouponFee_Shop = refund.MerchantDisctAmt;
                }

                if (string.IsNullOrEmpty(refund.ChannelDisctAmt))
                {
                    Resp.CouponFee = "0";
                }
                else
                {
                    Resp.CouponFee = refund.ChannelDisctAmt;
                }

                Resp.OrderTime = refund.TxnAnsTime;
                Resp.PlatformTxnNo = refund.PlatformTxnNo;
                Resp.TotalFee = refund.RefundAmt;
                Resp.BillTxnNo = "";
            }
            else if (tradeType == "5")
            {
                R_SALE_QUERY query = JsonHelper.FromJson<R_SALE_QUERY>(responseStr);

                if (string.IsNullOrEmpty(query.InvoiceAmt))
                {
                    Resp.ActTotalFee = query.TxnAmt;
                }
                else
                {
                    Resp.ActTotalFee = query.InvoiceAmt;
                }
                if (string.IsNullOrEmpty(query.MerchantDisctAmt))
                {
                    Resp.CouponFee_Shop = "0";
                }
                else
                {
                    Resp.CouponFee_Shop = query.MerchantDisctAmt;
                }

                if (string.IsNullOrEmpty(query.ChannelDisctAmt))
                {
                    Resp.CouponFee = "0";
                }
                else
                {
                    Resp.CouponFee = query.ChannelDisctAmt;
                }

                Resp.OrderTime = query.TxnAnsTime;
                Resp.PlatformTxnNo = query.PlatformTxnNo;
                Resp.TotalFee = query.TxnAmt;
                // Unlike trade type "2", this fallback to PlatformTxnNo applies whatever the
                // channel.
                if (string.IsNullOrEmpty(query.BillTxnNo))
                {
                    query.BillTxnNo = query.PlatformTxnNo;
                }
                Resp.BillTxnNo = query.BillTxnNo;
            }
            else if (tradeType == "6")
            {
                // For trade type "6", both totals take RefundAmt, the coupons are "0" and
                // BillTxnNo is left unset.
                R_REFUND_QUERY query = JsonHelper.FromJson<R_REFUND_QUERY>(responseStr);

                Resp.ActTotalFee = query.RefundAmt;
                Resp.CouponFee = "0";
                Resp.CouponFee_Shop = "0";
                Resp.OrderTime = query.TxnAnsTime;
                Resp.PlatformTxnNo = query.PlatformTxnNo;
                Resp.TotalFee = query.RefundAmt;
            }

            // Reached for every reply that was not "XX" and passed CheckSign, whatever its
            // RespCode.
            return true;
        }


        #endregion
    }
}
