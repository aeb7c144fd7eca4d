using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace QUAVORIX.Utilities
{
    /// <summary>
    /// Password hashes and the encryption of stored secrets (passwords, database keys, tokens).
    /// </summary>
    public static class Encryption
    {
        /// <summary>
        /// Cipher of EncryptStringToBase: AES-256 with key and IV taken from the SHA512 of the
        /// password.
        /// </summary>
        public enum BaseEncryption
        {
            CndAes256_SHA512,
        }

        private const string DefaultKey = "QUAVORIX.Utilities.Encryption";
        private const int Pbkdf2Iterations = 610000;
        private static readonly RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();

        /// <summary>
        /// Hashes the text, followed by "\u0001" and the salt object when there is one, together
        /// with random salt bytes, and returns Base64 of hash and salt bytes. The lowest bit of the
        /// last salt byte is 1 when the text is all digits (the till reads it to choose its
        /// keypad). The decoded length tells the algorithm: SHA1 24 bytes, SHA256 36, SHA512 68
        /// (4 salt bytes each), PBKDF2 48 (32 + 16 salt bytes).
        /// </summary>
        public static string ComputeHash(string plainText, object salt, Algorithm algorithm)
        {
            plainText = plainText ?? string.Empty;
            byte[] saltBytes = new byte[algorithm == Algorithm.PBKDF2WithHmacSHA256_610000 ? 16 : 4];
            random.GetBytes(saltBytes);
            int last = saltBytes.Length - 1;
            saltBytes[last] = plainText.All(char.IsDigit) ? (byte)(saltBytes[last] | 0x01) : (byte)(saltBytes[last] & 0xFE);
            return Hash(plainText, salt, algorithm, saltBytes);
        }

        /// <summary>
        /// The algorithm is read from the length of the stored hash, so a hash made with another
        /// algorithm than the one the caller names (an older SHA1 one, say) still verifies. A
        /// stored value that is not such a hash ("*", empty) never verifies.
        /// </summary>
        public static bool VerifyHash(string plainText, string hashValue, object salt, Algorithm algorithm = Algorithm.Default)
        {
            byte[] stored;
            try
            {
                stored = Convert.FromBase64String(hashValue ?? string.Empty);
            }
            catch (FormatException)
            {
                return false;
            }
            switch (stored.Length)
            {
                case 24: algorithm = Algorithm.SHA1; break;
                case 36: algorithm = Algorithm.SHA256; break;
                case 48: algorithm = Algorithm.PBKDF2WithHmacSHA256_610000; break;
                case 68: algorithm = Algorithm.SHA512; break;
                default: return false;
            }
            int saltLength = algorithm == Algorithm.PBKDF2WithHmacSHA256_610000 ? 16 : 4;
            byte[] saltBytes = stored.Skip(stored.Length - saltLength).ToArray();
            return Hash(plainText ?? string.Empty, salt, algorithm, saltBytes) == Convert.ToBase64String(stored);
        }

        private static string Hash(string plainText, object salt, Algorithm algorithm, byte[] saltBytes)
        {
            byte[] text = Encoding.UTF8.GetBytes(salt == null ? plainText : plainText + "\u0001" + salt.ToString());
            byte[] hash;
            if (algorithm == Algorithm.PBKDF2WithHmacSHA256_610000)
            {
                hash = new byte[32];
                if (Environment.OSVersion.Platform != PlatformID.Unix || !OpenSslPbkdf2(text, saltBytes, hash))
                    using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(text, saltBytes, Pbkdf2Iterations, HashAlgorithmName.SHA256))
                    {
                        hash = pbkdf2.GetBytes(32);
                    }
            }
            else
            {
                using (HashAlgorithm hashAlgorithm = algorithm == Algorithm.SHA1 ? SHA1.Create() : algorithm == Algorithm.SHA256 ? SHA256.Create() : SHA512.Create())
                {
                    hash = hashAlgorithm.ComputeHash(text.Concat(saltBytes).ToArray());
                }
            }
            return Convert.ToBase64String(hash.Concat(saltBytes).ToArray());
        }

        [DllImport("libcrypto.so.3")]
        private static extern IntPtr EVP_sha256();

        [DllImport("libcrypto.so.3")]
        private static extern int PKCS5_PBKDF2_HMAC(byte[] pass, int passLength, byte[] salt, int saltLength, int iterations, IntPtr digest, int keyLength, byte[] key);

        /// <summary>
        /// The same PBKDF2 through OpenSSL: under Mono the managed HMAC takes about ten seconds for
        /// these iterations, a wait at each login. False where the library is not there.
        /// </summary>
        private static bool OpenSslPbkdf2(byte[] text, byte[] saltBytes, byte[] hash)
        {
            try
            {
                return PKCS5_PBKDF2_HMAC(text, text.Length, saltBytes, saltBytes.Length, Pbkdf2Iterations, EVP_sha256(), hash.Length, hash) == 1;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// AES-256 with a key made from the given one (a built-in key when null or empty) and a
        /// random IV; returns Base64 of IV and cipher text.
        /// </summary>
        public static string EncryptString(this string plainText, string key = null)
        {
            byte[] iv = new byte[16];
            random.GetBytes(iv);
            return Convert.ToBase64String(iv.Concat(Transform(Encoding.UTF8.GetBytes(plainText ?? string.Empty), key, iv, true)).ToArray());
        }

        /// <summary>
        /// Reverses EncryptString with the same key. On failure the error is given back in
        /// exception and the result is empty.
        /// </summary>
        public static string DecryptString(this string cipherText, out Exception exception, string key = null)
        {
            exception = null;
            try
            {
                byte[] data = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(Transform(data.Skip(16).ToArray(), key, data.Take(16).ToArray(), false));
            }
            catch (Exception ex)
            {
                exception = ex;
                return string.Empty;
            }
        }

        /// <summary>
        /// Encrypts with the given cipher and returns Base64. The same text and password always
        /// give the same result.
        /// </summary>
        public static string EncryptStringToBase(string plainText, string password, BaseEncryption baseEncryption)
        {
            using (Aes aes = CreateBaseAes(password))
            {
                byte[] data = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string DecryptStringFromBase(string cipherText, out Exception exception, string password, BaseEncryption baseEncryption)
        {
            exception = null;
            try
            {
                using (Aes aes = CreateBaseAes(password))
                {
                    byte[] data = Convert.FromBase64String(cipherText);
                    return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (Exception ex)
            {
                exception = ex;
                return string.Empty;
            }
        }

        private static Aes CreateBaseAes(string password)
        {
            byte[] keyAndIV;
            using (SHA512 sha512 = SHA512.Create())
            {
                keyAndIV = sha512.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty));
            }
            Aes aes = Aes.Create();
            aes.Key = keyAndIV.Take(32).ToArray();
            aes.IV = keyAndIV.Skip(32).Take(16).ToArray();
            return aes;
        }

        private static byte[] Transform(byte[] data, string key, byte[] iv, bool encrypt)
        {
            using (SHA256 sha256 = SHA256.Create())
            using (Aes aes = Aes.Create())
            {
                aes.Key = sha256.ComputeHash(Encoding.UTF8.GetBytes(string.IsNullOrEmpty(key) ? DefaultKey : key));
                aes.IV = iv;
                ICryptoTransform transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor();
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}
