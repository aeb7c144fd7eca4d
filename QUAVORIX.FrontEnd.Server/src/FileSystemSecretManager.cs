/*
 * Keeps a per-till plaintext secret as a file under a base directory and gives access to an RSA
 * key pair held in a named Windows key container. Create derives the container name and the secret
 * file name from shop and till codes. GetSecret reads, adopts or generates the secret file. The
 * key methods each open a fresh provider on the same container, and ResetCredentials deletes that
 * container's key so the next access creates a new pair.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities.Identity;

namespace QUAVORIX.FrontEnd.Server
{
    public class FileSystemSecretManager : ISecretManager
    {
        private readonly string _containerName;
        private readonly string _baseDirectory;
        private readonly string _clientName;

        /// <summary>
        /// certificateContainerName names the key container used by every key method, while
        /// baseDirectory is used only for secret files.
        /// </summary>
        public FileSystemSecretManager(string baseDirectory, string certificateContainerName, string secretName = "")
        {
            _baseDirectory = baseDirectory;
            _containerName = certificateContainerName;
            _clientName = secretName;
        }

        /// <summary>
        /// The container becomes "QUAVORIX_TILL_shop_till" and the secret name "alias-shop-till".
        /// With alias "", shop "S1" and till "T2", the secret name is "-S1-T2".
        /// </summary>
        public static FileSystemSecretManager Create(string baseDirectory, string shopCode, string tillCode, string dbAlias = "")
        {
            return new FileSystemSecretManager(baseDirectory, "QUAVORIX_TILL_" + shopCode + "_" + tillCode, GetSecretName(dbAlias, shopCode, tillCode));
        }

        /// <summary>
        /// Looks first for &lt;name&gt;.sec, then renames a pending secret.tmp to that name and
        /// reads it, and only when neither exists writes a new random GUID string. An empty or
        /// whitespace name falls back to secret.sec, and the file content is returned as-is.
        /// </summary>
        public string GetSecret()
        {
            string clientName = _clientName;
            if (string.IsNullOrWhiteSpace(_clientName))
            {
                clientName = "secret";
            }

            string secretFilePath = Path.Combine(_baseDirectory, clientName + ".sec");

            bool fileExists = File.Exists(secretFilePath);
            if (fileExists)
            {
                return File.ReadAllText(secretFilePath);
            }
            else
            {
                bool isFirstLicensedFile = File.Exists(Path.Combine(_baseDirectory, "secret.tmp"));
                if (isFirstLicensedFile)
                {
                    File.Move(Path.Combine(_baseDirectory, "secret.tmp"), Path.Combine(_baseDirectory, clientName + ".sec"));
                    return File.ReadAllText(secretFilePath);
                }
            }

            // Once written, later calls read this same value back from the file.
            string secret = Guid.NewGuid().ToString();
            File.WriteAllText(secretFilePath, secret);

            return secret;
        }

        public string GetPublicKey()
        {
            using (var rsa = GetRsaCryptoServiceProvider())
            {
                // Passing false exports only the public modulus and exponent, whereas
                // GetPrivateKey passes true to include the private parameters.
                return rsa.ExportParameters(false).ToStringXML();
            }
        }

        public string GetPrivateKey()
        {
            using (var rsa = GetRsaCryptoServiceProvider())
            {
                return rsa.ExportParameters(true).ToStringXML();
            }
        }

        public void ResetCredentials()
        {
            var saveKeyContainer = GetRsaCryptoServiceProvider();
            // Turning off persistence before Clear makes the provider delete the key from the
            // named container rather than only releasing it.
            saveKeyContainer.PersistKeyInCsp = false;
            saveKeyContainer.Clear();
            saveKeyContainer.Dispose();
        }

        /// <summary>
        /// Each read returns a new provider on the container, and the caller owns and disposes it.
        /// </summary>
        public RSACryptoServiceProvider CryptoServiceProvider => GetRsaCryptoServiceProvider();

        private RSACryptoServiceProvider GetRsaCryptoServiceProvider()
        {
            var containerContainerCsp = new CspParameters
            {
                KeyContainerName = _containerName
            };

            // Opening a named container loads its existing key or, if it holds none, generates and
            // persists a new one.
            return new RSACryptoServiceProvider(containerContainerCsp);
        }

        public static string GetSecretName(string dbAlias, string shopCode, string tillCode)
        {
            // Empty parts keep their hyphens, so the name has at least two hyphens.
            return $@"{dbAlias}-{shopCode}-{tillCode}";
        }
    }
}
