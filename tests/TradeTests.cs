/*
 * Runs whole trades through PosProc.General against the Gateway class on a loopback port, with the
 * till database reset before each test to one POS_INTERFACE row pointing at that gateway. Each
 * test serializes an anonymous object to request JSON, checks the response and then reads the
 * POS_O2OPAYMENT rows the trade saved. The gateway keeps its sales for the whole class, while the
 * database is reset for each test.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CyriVio.Bussiness;
using CyriVio.Data;
using CyriVio.Proc;
using Newtonsoft.Json;
using PayGateway;
using Xunit;

namespace CyriVio.Tests
{
    /// <summary>The payment gateway stand-in on a free 127.0.0.1 port.</summary>
    public class GatewayFixture : IDisposable
    {
        public const string Key = "test-key";
        /// <summary>
        /// FreePort binds port 0 to get an unused port from the system and then releases it; the
        /// gateway's prefix is built from that port.
        /// </summary>
        public readonly string Url = "http://127.0.0.1:" + FreePort() + "/";
        readonly Gateway gateway;

        public GatewayFixture()
        {
            gateway = new Gateway(Url, Key);
            gateway.Start();
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            gateway.Stop();
        }
    }

    public class TradeTests : IClassFixture<GatewayFixture>
    {
        readonly GatewayFixture gateway;

        public TradeTests(GatewayFixture gateway)
        {
            this.gateway = gateway;
            // xUnit builds the class anew for each test, so every test starts from this one row.
            // The row is interface 808 for every store (-1), keyed with the gateway's key, sending
            // to its URL, with PARTNER1 as VAL1 and MERCHANT1 as VAL2.
            TestDb.Reset("insert into POS_INTERFACE (ID,NAME,APPKEY,APPSECRET,URL,VAL1,VAL2,FDBH) values (808,'SJ','" + GatewayFixture.Key + "','','" + gateway.Url + "','PARTNER1','MERCHANT1','-1')");
        }

        static SJBaseResponse Trade(object request, bool ok, out string msg)
        {
            // The cast throws if General hands back anything other than an SJBaseResponse; a null
            // passes through.
            Assert.Equal(ok, PosProc.General(JsonConvert.SerializeObject(request), out object res, out msg));
            return (SJBaseResponse)res;
        }

        static SJBaseResponse Trade(object request)
        {
            SJBaseResponse res = Trade(request, true, out string msg);
            Assert.Equal("1", res.ReturnCode);
            return res;
        }

        static SJBaseResponse SaleBs(string outTradeNo, string buyerCode = "1345")
        {
            return Trade(new { TradeType = "SJ_BS", StoreId = "1001", Sktno = "01", OutTradeNo = outTradeNo, TotalFee = "25.80", BuyerCode = buyerCode, ChannelID = "2", Skfs = "WX" });
        }

        static object Row(string column, string where)
        {
            return TestDb.Scalar("select " + column + " from POS_O2OPAYMENT where " + where);
        }

        [Fact]
        public void SaleZs_WithUrlInTheRequest_GivesTheQRCodeAndSavesTheSale()
        {
            // Url and AppKey come in the request itself here. The QR code is the gateway's URL
            // plus qr/ and the platform number. The saved SALE row keeps OutTradeNo in PARAM1, the
            // platform number in OUTTRADENO and the Sktno 01 in PARAM2.
            var res = Trade(new { TradeType = "SJ_ZS", StoreId = "1001", Sktno = "01", OutTradeNo = "ZS1", TotalFee = "8.50", ChannelID = "1", Skfs = "WX", Url = gateway.Url, AppKey = GatewayFixture.Key });
            Assert.Equal(gateway.Url + "qr/" + res.PlatformTxnNo, res.QRCode);
            Assert.Equal("01", Row("PARAM2", "APPTYPE='SALE' and PARAM1='ZS1' and OUTTRADENO='" + res.PlatformTxnNo + "'"));
        }

        [Fact]
        public void SaleBs_ThroughPosInterface_MapsTheAmountsAndSavesTheSale()
        {
            var res = SaleBs("BS1");
            // The gateway answers with InvoiceAmt equal to TxnAmt, so all 25.80 counts as paid
            // with no coupons. The row stores 2580 cents, with MERCHANT1 from VAL2 in PARAM2.
            Assert.Equal(new[] { "25.80", "25.80", "0", "0" }, new[] { res.TotalFee, res.ActTotalFee, res.CouponFee, res.CouponFee_Shop });
            Assert.Equal(res.PlatformTxnNo, res.BillTxnNo);
            Assert.Equal(2580L, Row("ACTTOTALFEE", "APPTYPE='SALE' and PARAM2='MERCHANT1' and TRANSACTIONID='" + res.PlatformTxnNo + "'"));
        }

        [Fact]
        public void Cancel_OfASale_IsSaved()
        {
            var sale = SaleBs("BS2");
            // RefundNo carries the sale's platform number; the gateway accepts a cancel only while
            // the sale has no refund, and it reports the sale's amount.
            var res = Trade(new { TradeType = "SJ_CANCLE", StoreId = "1001", Sktno = "01", RefundNo = sale.PlatformTxnNo, TotalFee = "25.80", Skfs = "WX" });
            Assert.Equal("25.80", res.TotalFee);
            Assert.Equal(2580L, Row("ACTTOTALFEE", "APPTYPE='CANCEL'"));
        }

        [Fact]
        public void Refund_OfASavedSale_IsSaved()
        {
            var sale = SaleBs("BS3");
            var res = Trade(new { TradeType = "SJ_REFUND", StoreId = "1001", Sktno = "01", RefundNo = sale.PlatformTxnNo, OutTradeNo = "RF3", TotalFee = "10.00", Skfs = "WX" });
            // The refund gets a platform number of its own, which the REFUND row keeps in
            // OUTTRADENO, with 10.00 stored as 1000.
            Assert.NotEqual(sale.PlatformTxnNo, res.PlatformTxnNo);
            Assert.Equal(1000L, Row("ACTTOTALFEE", "APPTYPE='REFUND' and PARAM1='RF3' and OUTTRADENO='" + res.PlatformTxnNo + "'"));
        }

        [Fact]
        public void SaleQuery_FindsTheSaleByItsNumberOrThroughTheSavedRows()
        {
            var sale = SaleBs("BS4");
            Assert.Equal(sale.PlatformTxnNo, Trade(new { TradeType = "SJ_SALEQUREY", StoreId = "1001", Sktno = "01", OutTradeNo = "BS4", TotalFee = "25.80" }).PlatformTxnNo);
            // Queried again without TotalFee, the sale still comes back with its number and 25.80;
            // each query saves a SALEQUERY row, so two sit beside the one SALE row.
            var res = Trade(new { TradeType = "SJ_SALEQUREY", StoreId = "1001", Sktno = "01", OutTradeNo = "BS4", Attach = "QUERY" });
            Assert.Equal(new[] { sale.PlatformTxnNo, "25.80" }, new[] { res.PlatformTxnNo, res.ActTotalFee });
            Assert.Equal(new object[] { 1L, 2L }, new[] { Row("count(*)", "APPTYPE='SALE'"), Row("count(*)", "APPTYPE='SALEQUERY'") });
        }

        [Fact]
        public void RefundQuery_GivesTheRefundsAmountAndNumber()
        {
            var sale = SaleBs("BS5");
            var refund = Trade(new { TradeType = "SJ_REFUND", StoreId = "1001", Sktno = "01", RefundNo = sale.PlatformTxnNo, OutTradeNo = "RF5", TotalFee = "10.00", Skfs = "WX" });
            var res = Trade(new { TradeType = "SJ_REFUNDQUREY", StoreId = "1001", Sktno = "01", OutTradeNo = "RF5", TotalFee = "10.00" });
            Assert.Equal(new[] { refund.PlatformTxnNo, "10.00" }, new[] { res.PlatformTxnNo, res.ActTotalFee });
            Assert.Equal(new object[] { 1L, 1L }, new[] { Row("count(*)", "APPTYPE='REFUND'"), Row("count(*)", "APPTYPE='REFUNDQUERY'") });
        }

        [Fact]
        public void Trade_FailsWhenTheGatewayRefusesSignsWronglyOrIsNotThere()
        {
            // An empty buyer's code makes the gateway refuse the sale, and its reason comes back
            // after a prefix; nothing at all is saved.
            var res = Trade(new { TradeType = "SJ_BS", StoreId = "1001", Sktno = "01", OutTradeNo = "BS6", TotalFee = "1.00", BuyerCode = "" }, false, out string msg);
            Assert.Equal("失败：付款码为空", msg);
            Assert.Equal("0", res.ReturnCode);
            Assert.Equal(0L, Row("count(*)", "1=1"));

            string url = "http://127.0.0.1:" + GatewayFixture.FreePort() + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // This listener answers only the first request, with a success reply whose Sign does
            // not match its fields, so the trade must fail the signature check.
            listener.GetContextAsync().ContinueWith(t =>
            {
                byte[] reply = Encoding.UTF8.GetBytes("{\"TxnType\":\"1\",\"RespCode\":\"00\",\"RespDesc\":\"成功\",\"PlatformTxnNo\":\"P1\",\"Sign\":\"0f00\"}");
                t.Result.Response.OutputStream.Write(reply, 0, reply.Length);
                t.Result.Response.Close();
            });
            var zs = new { TradeType = "SJ_ZS", Sktno = "01", OutTradeNo = "ZS6", TotalFee = "1.00", Url = url, AppKey = GatewayFixture.Key };
            res = Trade(zs, false, out msg);
            Assert.Equal("签名校验失败！", msg);
            Assert.Equal("0", res.ReturnCode);

            listener.Close();
            // With the listener closed, nothing answers at that URL, and the call itself fails.
            Trade(zs, false, out msg);
            Assert.Equal("调用失败!", msg);
        }

        [Fact]
        public void PostAndGetTrans_Json_ReturnTheGatewaysReply()
        {
            string response = "";
            // Both calls give true and return the gateway's reply even though it reports an error:
            // a wrong Sign for the POST, and the POST-only refusal for the GET.
            Assert.True(PosBussiness.PostTrans_Json(gateway.Url, "{\"TxnType\":\"5\",\"Sign\":\"0f00\"}", ref response));
            Assert.Contains("签名错误", response);
            Assert.True(PosBussiness.GetTrans_Json(gateway.Url, ref response));
            Assert.Contains("只接受POST", response);
        }
    }
}
