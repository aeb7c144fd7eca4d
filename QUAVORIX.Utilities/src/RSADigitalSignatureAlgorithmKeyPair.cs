/*
 * Chooses the RSA key for the signature base class from one of two sources: a key string given to
 * the second constructor, or the CryptoServiceProvider of an ISecretManager given to the first.
 * Hashing is SHA-256, which is named to the base class as "SHA256".
 */
using System.Security.Cryptography;
using QUAVORIX.Utilities.Identity;

namespace QUAVORIX.Utilities
{
    public class RSADigitalSignatureAlgorithmKeyPair : RSADigitalSignatureAlghorithm
    {
        private readonly ISecretManager _secretManager;
        private readonly string _keyPairXml;

        public RSADigitalSignatureAlgorithmKeyPair(ISecretManager secretManager)
        {
            _secretManager = secretManager;
        }

        public RSADigitalSignatureAlgorithmKeyPair(string publicKey)
        {
            _keyPairXml = publicKey;
        }

        protected override RSACryptoServiceProvider GenerateCryptoService()
        {
            // The key string wins whenever it was supplied; otherwise the secret manager is used,
            // so an instance built with a null manager throws here.
            if (_keyPairXml != null)
            {
                return GenerateCriptoserviceFromExistingKey(_keyPairXml);
            }

            return _secretManager.CryptoServiceProvider;
        }

        /// <summary>
        /// A new hash object is created on each access of this property.
        /// </summary>
        protected override HashAlgorithm HashAlgorithm => new SHA256CryptoServiceProvider();
        protected override string HashAlgorithmName => "SHA256";
    }
}
