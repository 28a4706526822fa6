/*
 * Checks PosDBProc against the SQLite till database that TestDb.Reset rebuilds before each case.
 * It covers three things: looking up interface settings by interface ID and store, rewriting VAL1
 * and VAL2, and saving a sale and then finding its platform number for a later refund or query.
 * The store goes in FDBH, and the assertions show VAL1 coming back as PartnerID and VAL2 as
 * MerchantID.
 */
using CyriVio.Data;
using CyriVio.DBProc;
using CyriVio.InnerData;
using Xunit;

namespace CyriVio.Tests
{
    public class DBProcTests
    {
        /// <summary>
        /// One POS_INTERFACE row for interface 808 whose key, URL, VAL1, VAL2 and FDBH all carry
        /// the store number given for {0}, so every value shows which row was read; with "1001" the
        /// key is key1001 and the URL ends in /1001.
        /// </summary>
        const string Row = "insert into POS_INTERFACE (ID,NAME,APPKEY,APPSECRET,URL,VAL1,VAL2,FDBH) values (808,'SJ','key{0}','sec','http://127.0.0.1:1/{0}','P{0}','M{0}','{0}')";

        [Fact]
        public void GetInterfaceParam_FindsTheStoresRowOrTheRowForEveryStore()
        {
            TestDb.Reset(string.Format(Row, "1001"));
            Assert.True(PosDBProc.GetInterfaceParam("808", "1001", "01", out InterfaceParam p, out string msg));
            Assert.Equal(new[] { "http://127.0.0.1:1/1001", "key1001", "P1001", "M1001" }, new[] { p.Url, p.Appkey, p.PartnerID, p.MerchantID });
            // No row has FDBH 2002 and there is no -1 row yet, so the lookup fails with the
            // message checked next.
            Assert.False(PosDBProc.GetInterfaceParam("808", "2002", "01", out p, out msg));
            Assert.Equal("此接口参数未定义", msg);

            // With only the -1 row present, store 2002 gets that row's values, so -1 serves any
            // store that has no row of its own.
            TestDb.Reset(string.Format(Row, "-1"));
            Assert.True(PosDBProc.GetInterfaceParam("808", "2002", "01", out p, out msg));
            Assert.Equal(new[] { "http://127.0.0.1:1/-1", "key-1", "P-1", "M-1" }, new[] { p.Url, p.Appkey, p.PartnerID, p.MerchantID });
            // A second -1 row, for ID 909 with key other-1, shows that the first argument picks
            // the row by ID.
            TestDb.Scalar(string.Format(Row, "-1").Replace("(808,'SJ','key", "(909,'SJ','other"));
            Assert.True(PosDBProc.GetInterfaceParam("909", "2002", "01", out p, out msg));
            Assert.Equal("other-1", p.Appkey);
        }

        [Fact]
        public void UpateInterfaceParam_ChangesVal1AndVal2()
        {
            TestDb.Reset(string.Format(Row, "-1"));
            // The second argument lands in VAL1 and the third in VAL2, read back below as
            // PartnerID and MerchantID; store 1001 reaches them through the -1 row.
            Assert.True(PosDBProc.UpateInterfaceParam(808, "token2", "2026-12-14", out string msg));
            PosDBProc.GetInterfaceParam("808", "1001", "01", out InterfaceParam p, out msg);
            Assert.Equal("token2", p.PartnerID);
            Assert.Equal("2026-12-14", p.MerchantID);
            // No row has ID 909 here, so the update reports failure.
            Assert.False(PosDBProc.UpateInterfaceParam(909, "token3", "", out msg));
        }

        [Fact]
        public void GetPaymentDetail_FindsTheSavedSaleForARefundByTheSameMeans()
        {
            TestDb.Reset("");
            var sale = new P_Innner_Request { OutTradeNo = "T1", Skfs = "WX", Sktno = "01", TotalFee = "12.50" };
            var res = new SJBaseResponse { ActTotalFee = "12.30", CouponFee = "0.15", CouponFee_Shop = "0.05", PlatformTxnNo = "PF1" };
            Assert.True(PosDBProc.SavePaymentDetail("SALE", "M1", sale, res));
            // The actual amount 12.30 is stored in cents, 1230, under PARAM1 = OutTradeNo T1;
            // SQLite hands integers back as long.
            Assert.Equal(1230L, TestDb.Scalar("select ACTTOTALFEE from POS_O2OPAYMENT where PARAM1='T1'"));

            var refund = new P_Innner_Request { RefundNo = "PF1", Skfs = "WX" };
            // A refund names the sale by its platform number in RefundNo and uses the sale's Skfs;
            // it gets back that number and the merchant M1 given when saving.
            Assert.True(PosDBProc.GetPaymentDetail("2", refund, out string platformNo, out string merchant, out string msg));
            Assert.Equal(new[] { "PF1", "M1" }, new[] { platformNo, merchant });
            // Type 0 with the sale request itself, which has OutTradeNo T1 and no RefundNo, finds
            // the same platform number.
            Assert.True(PosDBProc.GetPaymentDetail("0", sale, out platformNo, out merchant, out msg));
            Assert.Equal("PF1", platformNo);

            // A Skfs other than the saved sale's fails with one message, an unknown platform
            // number with another.
            refund.Skfs = "ZFB";
            Assert.False(PosDBProc.GetPaymentDetail("2", refund, out platformNo, out merchant, out msg));
            Assert.Equal("请使用原收款方式退款", msg);
            refund.RefundNo = "PF9";
            Assert.False(PosDBProc.GetPaymentDetail("2", refund, out platformNo, out merchant, out msg));
            Assert.Equal("校验平台流水号失败", msg);
        }
    }
}
