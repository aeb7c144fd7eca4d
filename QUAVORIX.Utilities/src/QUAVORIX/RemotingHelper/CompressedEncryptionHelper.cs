/*
 * Packs a stream for transport by gzip-compressing it and, when a password was given, encrypting
 * the result with CryptoHelper's Rijndael setup. Decrypt reverses the steps in the opposite order.
 * Both methods close the stream they are given and return a new MemoryStream positioned at 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using static QUAVORIX.RemotingHelper.CryptoHelper;

namespace QUAVORIX.RemotingHelper
{
	public class CompressedEncryptionHelper
	{
		private readonly CryptoHelper crypto;

		/// <summary>
		/// A null password leaves crypto null, so both directions only compress or decompress.
		/// </summary>
		public CompressedEncryptionHelper(string password)
		{
			if (password != null)
			{
				this.crypto = new CryptoHelper(EncryptionProvider.Rijndael) { Key = password };
			}
		}
		public Stream Encrypt(Stream source)
		{
			Stream compressed = new MemoryStream();
			// Passing leaveOpen true keeps the MemoryStream usable after the GZipStream is
			// disposed. The GZipStream must be disposed first so that the final gzip block is
			// written.
			using (GZipStream compressionStream = new GZipStream(compressed, CompressionMode.Compress, true))
			{
				source.CopyTo(compressionStream);
			}
			source.Close();
			compressed.Position = 0;

			if (crypto != null)
			{
				Stream encrypted = crypto.Encrypt(compressed);
				compressed.Close();
				return encrypted;
			}
			else
			{
				return compressed;
			}
		}
		public Stream Decrypt(Stream source, out long compressedLen)
		{
			compressedLen = 0;

			if (crypto != null)
			{
				// compressedLen receives the decrypted byte count, which is the gzip size before
				// decompression. It stays 0 when no password was given.
				Stream temporary = crypto.Decrypt(source, out compressedLen);
				source.Close();
				source = temporary;
			}

			Stream decompressed = new MemoryStream();
			using (GZipStream decompressionStream = new GZipStream(source, CompressionMode.Decompress))
			{
				decompressionStream.CopyTo(decompressed);
			}
			source.Close();

			decompressed.Position = 0;
			return decompressed;
		}
	}
}
