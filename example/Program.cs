using System;
using System.Collections.Generic;
using System.IO;
using CyriVio.Data;
using CyriVio.Proc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CyriVio.Example
{
    /// <summary>
    /// Does the host's part: hands each request file to PosProc.General and prints what comes back.
    /// Like a till that keeps each sale's receipt, it remembers the PlatformTxnNo returned for an
    /// OutTradeNo and sends it as RefundNo when a later request names that OutTradeNo there.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            var platformNos = new Dictionary<string, string>();
            foreach (string file in args)
            {
                string json = File.ReadAllText(file);
                JObject req;
                try
                {
                    req = JObject.Parse(json);
                }
                catch (JsonReaderException)
                {
                    req = new JObject();
                }
                string refundNo = (string)req["RefundNo"];
                if (refundNo != null && platformNos.ContainsKey(refundNo))
                {
                    req["RefundNo"] = platformNos[refundNo];
                    json = req.ToString();
                }
                bool ok = PosProc.General(json, out object res, out string msg);
                Console.WriteLine(Path.GetFileName(file) + ": " + ok + " " + msg);
                Console.WriteLine(JsonConvert.SerializeObject(res, Formatting.Indented));
                if (ok && res is SJBaseResponse resp && resp.PlatformTxnNo != null && req["OutTradeNo"] != null)
                {
                    platformNos[(string)req["OutTradeNo"]] = resp.PlatformTxnNo;
                }
            }
        }
    }
}
