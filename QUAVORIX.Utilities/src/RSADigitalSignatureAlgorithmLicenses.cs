/*
 * Supplies the signature base class with a key string given at construction and with SHA-256
 * hashing. GetDataToBeSigned builds the text that a license signature covers.
 */
using System;
using System.Security.Cryptography;

namespace QUAVORIX.Utilities
{
    public class RSADigitalSignatureAlgorithmLicenses : RSADigitalSignatureAlghorithm
    {
        private readonly string key;

        public RSADigitalSignatureAlgorithmLicenses(string key)
        {
            this.key = key;
        }

        protected override RSACryptoServiceProvider GenerateCryptoService()
        {
            return GenerateCriptoserviceFromExistingKey(key);
        }

        protected override HashAlgorithm HashAlgorithm => new SHA256CryptoServiceProvider();
        protected override string HashAlgorithmName => "SHA256";

        /// <summary>
        /// The expiry is appended as 14 digits: year, month, day, 24-hour hour, minute and second.
        /// Two expiries that differ only below one second therefore give the same text.
        /// </summary>
        public static string GetDataToBeSigned(string licenseData, DateTime expiryDate)
        {
            return licenseData + expiryDate.ToString("yyyyMMddHHmmss");
        }
    }
}
