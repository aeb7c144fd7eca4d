/*
 * Wraps a symmetric cipher, chosen by EncryptionProvider and run in CBC mode, to encrypt and
 * decrypt whole streams into memory. GetLegalKey turns the Key and Salt strings into a key of a
 * size the algorithm accepts, and caches the bytes until either property changes. Encrypt and
 * Decrypt load that key and the IV from SetLegalIV before each call. Both sides therefore need the
 * same key, salt and provider to round-trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace QUAVORIX.RemotingHelper
{
	public class CryptoHelper
	{
		public enum EncryptionProvider
		{
			/// <summary>
			/// Rijndael, also known as Advanced Encryption Standard (AES)
			/// </summary>
			Rijndael = 0,
			/// <summary>
			/// Ron's Code 
			/// A variable-key-size symmetric 64-bit block cipher developed by Ron Rivest. 
			/// RC2 is a proprietary encryption algorithm owned by RSA Data Security, Inc.
			/// </summary>
			RC2,
			/// <summary>
			/// Data Encryption Standard or DES
			/// </summary>
			DES,
			TripleDES
		};

		private readonly EncryptionProvider algorithm;
		private readonly SymmetricAlgorithm cryptoService;
		private byte[] legalKey;
		/// <summary>
		/// Rijndael gets a 16-byte IV, matching its 128-bit default block size. The other providers
		/// use 8-byte blocks and get 8 bytes.
		/// </summary>
		private void SetLegalIV()
		{
			if (algorithm == EncryptionProvider.Rijndael) cryptoService.IV = new byte[] { 15, 24, 19, 46, 53, 194, 205, 249, 05, 70, 149, 234, 168, 75, 115, 204 };
			else cryptoService.IV = new byte[] { 15, 24, 19, 46, 53, 194, 205, 149 };
		}


		public string Key
		{
			get { return key; }
			set
			{
				key = value;
				legalKey = null;
			}
		}
		private string key = string.Empty;

		public string Salt
		{
			get { return salt; }
			set
			{
				salt = value;
				legalKey = null;
			}
		}
		private string salt = string.Empty;



		/// <summary>
		/// The default constructor is equivalent to choosing Rijndael.
		/// </summary>
		public CryptoHelper()
		{
			cryptoService = new RijndaelManaged();
			cryptoService.Mode = CipherMode.CBC;
			this.algorithm = EncryptionProvider.Rijndael;
		}
		public CryptoHelper(EncryptionProvider serviceProvider)
		{
			// An enum value outside the four cases leaves cryptoService null, so the Mode
			// assignment below throws NullReferenceException.
			switch (serviceProvider)
			{
				case EncryptionProvider.Rijndael:
					cryptoService = new RijndaelManaged();
					this.algorithm = EncryptionProvider.Rijndael;
					break;
				case EncryptionProvider.RC2:
					cryptoService = new RC2CryptoServiceProvider();
					this.algorithm = EncryptionProvider.RC2;
					break;
				case EncryptionProvider.DES:
					cryptoService = new DESCryptoServiceProvider();
					this.algorithm = EncryptionProvider.DES;
					break;
				case EncryptionProvider.TripleDES:
					cryptoService = new TripleDESCryptoServiceProvider();
					this.algorithm = EncryptionProvider.TripleDES;
					break;
			}
			cryptoService.Mode = CipherMode.CBC;
		}

		public virtual byte[] GetLegalKey()
		{
			// The key string is resized to a legal length before derivation: a key that is too
			// long is cut to MaxSize/8 characters, and one that is too short is padded with '*' up
			// to MinSize or the next SkipSize step. For Rijndael (128–256 bits, step 64), a
			// 5-character key is 40 bits and pads to 16 characters. A 20-character key is 160
			// bits, and 160-32+64 = 192, so it pads to 24. A length already on a step, such as 192
			// bits, still moves up to 256. The resized text overwrites key, so the Key getter then
			// returns it.
			if (this.legalKey == null)
			{
				if (cryptoService.LegalKeySizes.Length > 0)
				{
					int keyLengthInBits = key.Length * 8;
					int minSize = cryptoService.LegalKeySizes[0].MinSize;
					int maxSize = cryptoService.LegalKeySizes[0].MaxSize;
					int skipSize = cryptoService.LegalKeySizes[0].SkipSize;

					if (keyLengthInBits > maxSize)
					{
						key = key.Substring(0, maxSize / 8);
					}
					else if (keyLengthInBits < maxSize)
					{
						int validKeySize = (keyLengthInBits <= minSize) ? minSize : (keyLengthInBits - (keyLengthInBits % skipSize) + skipSize);

						if (keyLengthInBits < validKeySize)
						{
							key = key.PadRight(validKeySize / 8, '*');
						}
					}
				}

				// Derives the key bytes from the key text and the ASCII salt. Requesting
				// key.Length bytes ties the key size to the padded character count; for example,
				// 16 characters give a 128-bit key.
				var p = new PasswordDeriveBytes(key, Encoding.ASCII.GetBytes(salt));

				this.legalKey = p.GetBytes(key.Length);
			}

			return this.legalKey;
		}

		public virtual Stream Encrypt(Stream source)
		{
			cryptoService.Key = GetLegalKey();
			SetLegalIV();
			var encrypt = cryptoService.CreateEncryptor();

			var outStream = new MemoryStream();
			// FlushFinalBlock writes the padded last block. The CryptoStream is not disposed, so
			// outStream stays open for the caller.
			var cryptoStream = new CryptoStream(outStream, encrypt, CryptoStreamMode.Write);
			source.CopyTo(cryptoStream);
			cryptoStream.FlushFinalBlock();
			outStream.Position = 0;

			return outStream;
		}
		public virtual Stream Decrypt(Stream encrypted, out long originalLen)
		{
			cryptoService.Key = GetLegalKey();
			SetLegalIV();
			// The loop reads until the CryptoStream returns 0, and padding is checked at that
			// point. With the default padding, a wrong key or IV generally throws
			// CryptographicException there. originalLen counts the plaintext bytes written.
			using (ICryptoTransform Decrypt = cryptoService.CreateDecryptor())
			{
				var outStream = new MemoryStream();
				var cs = new CryptoStream(encrypted, Decrypt, CryptoStreamMode.Read);
				const int length = 10240;
				var buffer = new byte[length];

				originalLen = 0;
				int bytesRead;
				while ((bytesRead = cs.Read(buffer, 0, buffer.Length)) > 0)
				{
					outStream.Write(buffer, 0, bytesRead);
					originalLen += bytesRead;
				}
				outStream.Position = 0;
				return outStream;
			}
		}
	}
}
