using System;
using System.Security.Cryptography;
using System.Text;

namespace QUAVORIX.Utilities.Identity
{
    /// <summary>
    /// The identity of an Admin over its secret manager: the id is the hash of the public key.
    /// </summary>
    public class AdminIdentity : IIdentity
    {
        private readonly ISecretManager secretManager;

        public AdminIdentity(ISecretManager secretManager)
        {
            this.secretManager = secretManager;
        }

        public string ClientId
        {
            get
            {
                using (var sha = SHA256.Create())
                    return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(PublicKey ?? ""))).Replace("-", "").ToLowerInvariant();
            }
        }

        public string ClientSecret => secretManager.GetSecret();

        public string PublicKey => secretManager.GetPublicKey();

        public void ResetIdentity() => secretManager.ResetCredentials();
    }
}
