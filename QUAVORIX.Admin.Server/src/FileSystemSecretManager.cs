using System;
using System.IO;
using System.Security.Cryptography;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities.Identity;

namespace QUAVORIX.Admin.Server
{
    /// <summary>
    /// Keeps the Admin's secret as a text file (admin.sec) in the given directory and its RSA key
    /// pair in the named key container "QUAVORIX_ADMIN".
    /// </summary>
    public class FileSystemSecretManager : ISecretManager
    {
        private const string SecretName = "admin";
        private const string ContainerName = "QUAVORIX_ADMIN";
        private readonly string _baseDirectory;

        private FileSystemSecretManager(string baseDirectory)
        {
            _baseDirectory = baseDirectory;
        }

        public static FileSystemSecretManager Create(string baseDirectory)
        {
            return new FileSystemSecretManager(baseDirectory ?? AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// The first call writes a new GUID; later calls read it back.
        /// </summary>
        public string GetSecret()
        {
            string secretFilePath = Path.Combine(_baseDirectory, SecretName + ".sec");
            if (File.Exists(secretFilePath))
            {
                return File.ReadAllText(secretFilePath);
            }
            string secret = Guid.NewGuid().ToString();
            File.WriteAllText(secretFilePath, secret);
            return secret;
        }

        public string GetPublicKey()
        {
            using (var rsa = CryptoServiceProvider)
            {
                return rsa.ExportParameters(false).ToStringXML();
            }
        }

        public string GetPrivateKey()
        {
            using (var rsa = CryptoServiceProvider)
            {
                return rsa.ExportParameters(true).ToStringXML();
            }
        }

        /// <summary>
        /// Deletes the persisted key container; the next access makes a new key pair.
        /// </summary>
        public void ResetCredentials()
        {
            var provider = CryptoServiceProvider;
            provider.PersistKeyInCsp = false;
            provider.Clear();
            provider.Dispose();
        }

        public RSACryptoServiceProvider CryptoServiceProvider => new RSACryptoServiceProvider(new CspParameters { KeyContainerName = ContainerName });
    }
}
