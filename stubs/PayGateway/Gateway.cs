// Stand-in for the payment platform's gateway. It answers each POSTed request JSON by its TxnType
// (1 sale by QR shown, 2 sale by the buyer's code, 3 cancel, 4 refund, 5 sale query, 6 refund query),
// checks and makes Sign as SHA-256 over the sorted non-empty fields plus Key, and keeps its
// transactions in memory. Usage: PayGateway.exe http://127.0.0.1:PORT/ MERCHANTKEY
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PayGateway
{
    public class Gateway
    {
        class Sale
        {
            public string PlatformTxnNo, MerchantTxnNo, TxnAmt;
            public decimal Refunded;
            public bool Cancelled;
        }

        class Refund
        {
            public string PlatformTxnNo, RefundAmt;
        }

        readonly HttpListener listener = new HttpListener();
        readonly string prefix, key;
        readonly List<Sale> sales = new List<Sale>();
        readonly Dictionary<string, Refund> refunds = new Dictionary<string, Refund>();
        int count;

        public Gateway(string prefix, string key)
        {
            this.prefix = prefix;
            this.key = key;
            listener.Prefixes.Add(prefix);
        }

        static void Main(string[] args)
        {
            new Gateway(args[0], args[1]).Start();
            Console.WriteLine("PayGateway stand-in listening on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext ctx = listener.GetContext();
                        string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                        Dictionary<string, string> res;
                        try
                        {
                            res = Answer(ctx.Request.HttpMethod, body);
                        }
                        catch (Exception e)
                        {
                            res = Reply(new Dictionary<string, string>(), "XX", "无法读取请求：" + e.Message);
                        }
                        byte[] reply = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(res));
                        ctx.Response.ContentType = "application/json";
                        ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                        ctx.Response.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            // Stop first: under Mono, Close alone leaves IsListening true and the loop above spinning.
            listener.Stop();
            listener.Close();
        }

        static string Sign(Dictionary<string, string> fields, string key)
        {
            string text = string.Join("&", fields.Concat(new[] { new KeyValuePair<string, string>("Key", key) })
                .Where(f => !string.IsNullOrEmpty(f.Value) && f.Key.ToLower() != "sign")
                .OrderBy(f => f.Key).Select(f => f.Key + "=" + f.Value));
            using (var sha = SHA256.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        Dictionary<string, string> Answer(string method, string body)
        {
            if (method != "POST")
            {
                return Reply(new Dictionary<string, string>(), "XX", "只接受POST");
            }
            Dictionary<string, string> req = JObject.Parse(body).Properties().ToDictionary(p => p.Name, p => p.Value.ToString());
            string sign;
            if (!req.TryGetValue("Sign", out sign) || sign != Sign(req, key))
            {
                return Reply(Echo(req, "TxnType"), "XX", "签名错误");
            }
            string type = req["TxnType"];
            lock (sales)
            {
                if (type == "1" || type == "2")
                {
                    if (type == "2" && string.IsNullOrEmpty(Get(req, "QRCode")))
                    {
                        return Reply(Echo(req, "TxnType"), "XX", "付款码为空");
                    }
                    var sale = new Sale { PlatformTxnNo = NewTxnNo(), MerchantTxnNo = Get(req, "MerchantTxnNo"), TxnAmt = Get(req, "TxnAmt") };
                    sales.Add(sale);
                    var res = Echo(req, "TxnType", "PartnerID", "ChannelID", "MerchantID", "MerchantTxnNo", "TxnAmt", "CurrencyCode", "TerminalID", "TxnReqTime");
                    res["PlatformTxnNo"] = sale.PlatformTxnNo;
                    res[type == "1" ? "QRCode" : "InvoiceAmt"] = type == "1" ? prefix + "qr/" + sale.PlatformTxnNo : sale.TxnAmt;
                    return Reply(res, "00", "成功");
                }
                if (type == "3")
                {
                    Sale sale = sales.FirstOrDefault(s => s.PlatformTxnNo == Get(req, "OrgPlatformTxnNo"));
                    if (sale == null || sale.Cancelled || sale.Refunded > 0)
                    {
                        return Reply(Echo(req, "TxnType"), "XX", "原交易不存在或不可撤销");
                    }
                    sale.Cancelled = true;
                    var res = Echo(req, "TxnType", "PartnerID", "MerchantID", "OrgPlatformTxnNo", "CurrencyCode", "TxnReqTime");
                    res["TxnAmt"] = sale.TxnAmt;
                    return Reply(res, "00", "成功");
                }
                if (type == "4")
                {
                    Sale sale = sales.FirstOrDefault(s => s.PlatformTxnNo == Get(req, "OrgPlatformTxnNo"));
                    decimal amount = decimal.Parse(Get(req, "RefundAmt"), CultureInfo.InvariantCulture);
                    if (sale == null || sale.Cancelled || amount > decimal.Parse(sale.TxnAmt, CultureInfo.InvariantCulture) - sale.Refunded)
                    {
                        return Reply(Echo(req, "TxnType"), "XX", "原交易不存在或退款金额超限");
                    }
                    sale.Refunded += amount;
                    var refund = new Refund { PlatformTxnNo = NewTxnNo(), RefundAmt = Get(req, "RefundAmt") };
                    refunds[Get(req, "RefundTxnNo")] = refund;
                    var res = Echo(req, "TxnType", "PartnerID", "MerchantID", "RefundTxnNo", "OrgMerchantID", "OrgPlatformTxnNo", "RefundAmt", "CurrencyCode", "TerminalID", "TxnReqTime");
                    res["PlatformTxnNo"] = refund.PlatformTxnNo;
                    return Reply(res, "00", "成功");
                }
                if (type == "5")
                {
                    string platformNo = Get(req, "OrgPlatformTxnNo"), merchantNo = Get(req, "OrgTxnNo");
                    Sale sale = sales.FirstOrDefault(s => platformNo != "" ? s.PlatformTxnNo == platformNo : s.MerchantTxnNo == merchantNo && merchantNo != "");
                    if (sale == null)
                    {
                        return Reply(Echo(req, "TxnType"), "XX", "交易不存在");
                    }
                    var res = Echo(req, "TxnType", "PartnerID", "MerchantID", "OrgTxnNo", "OrgPlatformTxnNo", "CurrencyCode", "TerminalID", "TxnReqTime");
                    res["MerchantTxnNo"] = sale.MerchantTxnNo;
                    res["PlatformTxnNo"] = sale.PlatformTxnNo;
                    res["TxnAmt"] = sale.TxnAmt;
                    res["InvoiceAmt"] = sale.TxnAmt;
                    return Reply(res, "00", sale.Cancelled ? "已撤销" : "成功");
                }
                if (type == "6")
                {
                    Refund refund;
                    if (!refunds.TryGetValue(Get(req, "OrgRefundTxnNo"), out refund))
                    {
                        return Reply(Echo(req, "TxnType"), "XX", "退款不存在");
                    }
                    var res = Echo(req, "TxnType", "PartnerID", "MerchantID", "OrgRefundTxnNo", "CurrencyCode", "TerminalID", "TxnReqTime");
                    res["RefundAmt"] = refund.RefundAmt;
                    res["PlatformTxnNo"] = refund.PlatformTxnNo;
                    return Reply(res, "00", "成功");
                }
            }
            return Reply(Echo(req, "TxnType"), "XX", "不支持的交易类型");
        }

        static string Get(Dictionary<string, string> req, string name)
        {
            string value;
            return req.TryGetValue(name, out value) ? value : "";
        }

        static Dictionary<string, string> Echo(Dictionary<string, string> req, params string[] names)
        {
            return names.ToDictionary(n => n, n => Get(req, n));
        }

        Dictionary<string, string> Reply(Dictionary<string, string> res, string code, string desc)
        {
            res["RespCode"] = code;
            res["RespDesc"] = desc;
            if (Get(res, "TxnType") != "3")
            {
                // a cancel reply carries no answer time
                res["TxnAnsTime"] = DateTime.Now.ToString("yyyyMMddHHmmss");
            }
            res["Sign"] = Sign(res, key);
            return res;
        }

        string NewTxnNo()
        {
            return "P" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + (++count).ToString("D4");
        }
    }
}
