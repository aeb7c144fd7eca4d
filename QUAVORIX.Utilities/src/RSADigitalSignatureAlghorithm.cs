/*
 * Abstract base for RSA signing and encryption, where each subclass supplies the key through
 * GenerateCryptoService, which every instance operation calls once per call. Signing hashes the
 * ASCII bytes of the text and returns a Base64 PKCS#1 signature, and verification checks one
 * against the same hash choice. The static generator makes a new key pair as XML strings and can
 * write them to timestamped files. The protected helpers rebuild a provider from that XML or such
 * a file, so subclasses can implement GenerateCryptoService. Encrypt writes one Base64 line per
 * 100-byte UTF-8 chunk, and Decrypt reads those lines back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Serialization;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Utilities
{
    public abstract class RSADigitalSignatureAlghorithm
    {
        protected abstract RSACryptoServiceProvider GenerateCryptoService();

        public virtual string GetDigitalSignature(string stringToSign)
        {
            var rsaProvider = GenerateCryptoService();
            

            var data = System.Text.Encoding.ASCII.GetBytes(stringToSign);
            // The formatter signs this precomputed hash, so HashAlgorithmName must name the same
            // algorithm as HashAlgorithm, or the signature will not verify.
            var hashedData = HashAlgorithm.ComputeHash(data);

            RSAPKCS1SignatureFormatter rsafrmt = new RSAPKCS1SignatureFormatter(rsaProvider);
            rsafrmt.SetHashAlgorithm(this.HashAlgorithmName);
            return Convert.ToBase64String(rsafrmt.CreateSignature(hashedData));
        }

        public bool VerifyDigitalSignature(string dataToVerify, string digitalSignature)
        {
            bool verified = false;
            var rsaProvider = GenerateCryptoService();
            try
            {
                byte[] bytesDataToVerify = System.Text.Encoding.ASCII.GetBytes(dataToVerify);
                // Malformed Base64 throws FormatException, which is caught below so the method
                // returns false; any other exception propagates to the caller.
                byte[] bytesSignedData = Convert.FromBase64CharArray(digitalSignature.ToCharArray(), 0, digitalSignature.Length);
                verified = rsaProvider.VerifyData(bytesDataToVerify, HashAlgorithm, bytesSignedData); 
            }
            catch (FormatException)
            {
                //digitalSignature has a wrong format
            }
            catch (Exception)
            {
                throw;
            }
            return verified;
        }

        /// <summary>
        /// Returns a new instance on each access; an override here needs a matching override of
        /// HashAlgorithmName.
        /// </summary>
        protected virtual HashAlgorithm HashAlgorithm { get { return new SHA1CryptoServiceProvider(); } }

        protected virtual string HashAlgorithmName { get { return "SHA1"; } }



        /// <summary>
        /// Returns the private-key XML at index 0 and the public-key XML at index 1; a null
        /// filename skips writing files.
        /// </summary>
        public static string[] GenerateNewCriptoService(int keysize = 1024, string filename = "QUAVORIX digital signature key.xml")
        {
            var keysXml = new string[2];
            using (var rsaProvider = new RSACryptoServiceProvider(keysize))
            {
                try
                {
                    string PrivateKeyFromProvider = rsaProvider.ExportParameters(true).ToStringXML<RSAParameters>();
                    keysXml[0] = PrivateKeyFromProvider;
                    string PublicKeyFromProvider = rsaProvider.ExportParameters(false).ToStringXML<RSAParameters>();
                    keysXml[1] = PublicKeyFromProvider;

                    if (filename!=null)
                    {
                        // For "keys\k.xml" this writes "keys\k-PRIVATE-<timestamp>.xml" and
                        // "keys\k-PUBLIC-<timestamp>.xml"; the timestamp has one-second
                        // resolution, so two calls in the same second give the same names.
                        var nameNoExt = Path.Combine(Path.GetDirectoryName(filename) ?? "", Path.GetFileNameWithoutExtension(filename));
                        var ext = Path.GetExtension(filename);
                        var timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");
                        File.WriteAllText(nameNoExt + "-PRIVATE-" + timestamp + ext, PrivateKeyFromProvider);
                        File.WriteAllText(nameNoExt + "-PUBLIC-" + timestamp + ext, PublicKeyFromProvider);
                    }
                }
                finally
                {
                    // Do not persist; keys could be reused if we don't remove them.
                    rsaProvider.PersistKeyInCsp = false;
                }
                return keysXml;
            }
        }

        /// <summary>
        /// With public-key XML the provider can verify and encrypt, but signing and decrypting need
        /// the private parameters.
        /// </summary>
        protected RSACryptoServiceProvider GenerateCriptoserviceFromExistingKey(string keyXml)
        {
            var rsaKeyInfo = keyXml.FromStringXMLToObject<RSAParameters>();
            var rsaProvider = new RSACryptoServiceProvider();
            rsaProvider.ImportParameters(rsaKeyInfo);
            return rsaProvider;
        }

        protected RSACryptoServiceProvider GenerateCryptoserviceFromFile(string filename)
        {
            var keyXml = File.ReadAllText(filename);
            return GenerateCriptoserviceFromExistingKey(keyXml);
        }

        public virtual string Encrypt(string stringToEncrypt)
        {
            var rsaProvider = GenerateCryptoService();
            var data = System.Text.Encoding.UTF8.GetBytes(stringToEncrypt);

            var  sb = new StringBuilder();
            // Each chunk is encrypted separately because RSA with PKCS#1 v1.5 padding takes at
            // most the key size in bytes minus 11, which is 117 bytes for a 1024-bit key. For
            // example, 250 bytes give chunks of 100, 100 and 50, so three lines; empty input gives
            // an empty string.
            for (var i=0; i<data.Length;)
            {
                var chunkSize = Math.Min(100, data.Length - i);
                var chunk = new byte[chunkSize];
                Array.Copy(data, i, chunk, 0, chunkSize);
                // Passing false selects PKCS#1 v1.5 padding, and Decrypt must use the same
                // padding.
                sb.AppendLine(Convert.ToBase64String(rsaProvider.Encrypt(chunk, false)));
                i += chunkSize;
            }
            return sb.ToString();
        }

        public virtual string Decrypt(string stringToDecrypt)
        {
            var rsaProvider = GenerateCryptoService();

            // Stripping '\r' lets input split on either line-ending style, and the blank final
            // line left by AppendLine is skipped below.
            var lines = stringToDecrypt.Replace("\r", "").Split(new[] { '\n' });

            var decryptedDataChunks = new List<byte>();
            foreach (var line in lines)
            {
                if (!String.IsNullOrWhiteSpace(line))
                {
                    decryptedDataChunks.AddRange(rsaProvider.Decrypt(Convert.FromBase64String(line), false));
                }
            }
            // The bytes of all chunks are joined before decoding, so a UTF-8 character split
            // across a chunk boundary is rebuilt intact.
            var textDec = System.Text.Encoding.UTF8.GetString(decryptedDataChunks.ToArray());
            return textDec;
                        
        }

    }

}
