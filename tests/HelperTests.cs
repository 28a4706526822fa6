/*
 * Checks three helpers with no gateway or database: the signing text and SHA-256 of
 * PosBussiness.MakeSign, RSA encryption by PosBussiness.RSAEncrypt from a file holding a Base64
 * modulus, and the code CommonData.GetChannelType gives each channel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using CyriVio.Bussiness;
using CyriVio.InnerData;
using Xunit;

namespace CyriVio.Tests
{
    public class HelperTests
    {
        [Fact]
        public void MakeSign_SortsTheFilledFieldsButSign()
        {
            // The lower-case sign field, the empty one and the null one are all left out, and the
            // rest sort by name.
            var fields = new Dictionary<string, string> { { "TxnType", "1" }, { "sign", "abc" }, { "Empty", "" }, { "Null", null }, { "Key", "k1" }, { "Amt", "1.00" } };
            // SHA-256 of "Amt=1.00&Key=k1&TxnType=1"
            Assert.Equal("266ef3b2af84f6ab3208a49938ec92085e929d9bf9b4fb42de22bf56de04e3cd", PosBussiness.MakeSign(fields, "k1"));
        }

        [Fact]
        public void RSAEncrypt_EncryptsWithTheModulusInTheFile()
        {
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                string file = Path.GetTempFileName();
                // Only the public modulus goes into the file; the private key stays in rsa, which
                // decrypts the result with PKCS#1 v1.5 padding.
                File.WriteAllText(file, Convert.ToBase64String(rsa.ExportParameters(false).Modulus));
                string cipher = PosBussiness.RSAEncrypt(file, "支付123");
                Assert.Equal("支付123", Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(cipher), false)));
                File.Delete(file);
            }
        }

        [Theory]
        [InlineData(ChannelType.CT_WX, "WECHAT")]
        [InlineData(ChannelType.CT_ZFB, "ALIPAY")]
        [InlineData(ChannelType.CT_BANK, "BANK")]
        [InlineData(ChannelType.CT_OTHERS, "OTHER")]
        [InlineData(ChannelType.CT_YLEWM, "")]
        public void GetChannelType_GivesTheChannelCode(ChannelType type, string code)
        {
            Assert.Equal(code, CommonData.GetChannelType(type));
        }
    }
}
