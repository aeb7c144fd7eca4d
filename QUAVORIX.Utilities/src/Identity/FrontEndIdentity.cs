using System;
using System.Security.Cryptography;
using System.Text;

namespace QUAVORIX.Utilities.Identity
{
    /// <summary>
    /// The identity of a till over its secret manager: the id is the hash of the public key.
    /// </summary>
    public class FrontEndIdentity : IIdentity
    {
        private readonly ISecretManager secretManager;

        public FrontEndIdentity(ISecretManager secretManager)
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

        /// <summary>Codes of the shop and till this identity belongs to.</summary>
        public string ShopCode { get; set; }

        public string TillCode { get; set; }

        public string PublicKey => secretManager.GetPublicKey();

        public void ResetIdentity() => secretManager.ResetCredentials();
    }
}
