using System.Linq;
using System.Security.Cryptography;
using QUAVORIX.Utilities;
using Xunit;

namespace QUAVORIX.Tests
{
    public class DigitalSignatureTests
    {
        /// <summary>The receipts' signer with a key pair of the test's own in place of the built-in one.</summary>
        private class ReceiptSigner : RSADigitalSignatureFr
        {
            private static readonly RSAParameters Key = new RSACryptoServiceProvider(1024).ExportParameters(true);

            protected override RSACryptoServiceProvider GenerateCryptoService()
            {
                var rsa = new RSACryptoServiceProvider();
                rsa.ImportParameters(Key);
                return rsa;
            }
        }

        [Fact]
        public void ReceiptSignatureWithPlusOrSlashVerifiedBySameSigner()
        {
            var signer = new ReceiptSigner();
            // The first receipt text whose signature had a '+' or '/', written as '-' or '_'.
            var text = Enumerable.Range(1, 50).Select(i => "receipt " + i).First(t => signer.GetDigitalSignature(t).IndexOfAny(new[] { '-', '_' }) >= 0);

            Assert.True(signer.VerifyDigitalSignature(text, signer.GetDigitalSignature(text)));
            Assert.False(signer.VerifyDigitalSignature(text + " changed", signer.GetDigitalSignature(text)));
        }
    }
}
