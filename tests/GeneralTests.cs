/*
 * Checks that PosProc.General turns down unparsable JSON, an empty TradeType and an unsupported
 * one, each with false, its own message and no response object.
 */
using CyriVio.Proc;
using Xunit;

namespace CyriVio.Tests
{
    public class GeneralTests
    {
        [Theory]
        [InlineData("{\"TradeType\":", "入参转化失败！")]
        [InlineData("{\"TradeType\":\"\"}", "接口操作类型错误！")]
        [InlineData("{\"TradeType\":\"SJ_PAY\"}", "不支持此操作类型")]
        public void General_RejectsWhatItCannotRoute(string json, string expected)
        {
            Assert.False(PosProc.General(json, out object res, out string msg));
            Assert.Equal(expected, msg);
            Assert.Null(res);
        }
    }
}
