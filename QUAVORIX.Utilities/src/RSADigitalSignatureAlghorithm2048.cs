/*
 * Gives the RSADigitalSignatureAlghorithm base class a fixed RSA key. The GenerateCryptoService
 * override builds RSAParameters from byte arrays written in the code and imports them into a new
 * RSACryptoServiceProvider.
 */
using System.Security.Cryptography;

namespace QUAVORIX.Utilities
{
    public class RSADigitalSignatureAlghorithm2048 : RSADigitalSignatureAlghorithm
    {
        protected override RSACryptoServiceProvider GenerateCryptoService()
        {
            RSAParameters privateKey = new RSAParameters()
            {
                Modulus = new byte[] {0},
                Exponent = new byte[] {1, 0, 1},
                D = new byte[] {0},
                P = new byte[] {0},
                Q = new byte[] {0},
                DP = new byte[] {0},
                DQ = new byte[] {0},
                InverseQ = new byte[] {0}
            };

            // Each call creates and returns a separate provider instance.
            var rsa = new RSACryptoServiceProvider();
            rsa.ImportParameters(privateKey);
            return rsa;
        }
    }
}
