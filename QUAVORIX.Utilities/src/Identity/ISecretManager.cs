using System.Security.Cryptography;

namespace QUAVORIX.Utilities.Identity
{
    /// <summary>
    /// Keeps a client's secret and its RSA key pair.
    /// </summary>
    public interface ISecretManager
    {
        string GetSecret();
        string GetPublicKey();
        string GetPrivateKey();
        void ResetCredentials();
        RSACryptoServiceProvider CryptoServiceProvider { get; }
    }
}
