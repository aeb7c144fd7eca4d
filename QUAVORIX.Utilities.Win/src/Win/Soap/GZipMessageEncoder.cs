/*
 * Wraps another WCF message encoder so that buffered messages are GZip-compressed on write, and
 * optionally Rijndael-encrypted, then restored on read. WriteMessage lets the inner encoder
 * serialize the message, and CompressBuffer then compresses the body behind header bytes it leaves
 * untouched. ReadMessage runs DecompressBuffer before handing the bytes back to the inner encoder.
 * The streamed overloads apply GZip only. Pooled buffers are taken from and returned to the WCF
 * BufferManager at each step.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.ServiceModel.Channels;
using System.Text;

namespace QUAVORIX.Utilities.Win.Soap
{
    public class GZipMessageEncoder : MessageEncoder
    {
        readonly MessageEncoder innerEncoder;
        /// <summary>
        /// Null unless encryption was requested; every crypto branch tests it.
        /// </summary>
        readonly Rijndael crypto;

        public GZipMessageEncoder(MessageEncoder innerEncoder, bool encryptData)
        {
            if (innerEncoder == null)
            {
                throw new ArgumentNullException("innerEncoder", "A valid message encoder must be passed to the GZipMessageEncoder");
            }

            if (encryptData)
            {
                crypto = GetCrypto();
            }

            this.innerEncoder = innerEncoder;
        }

        /// <summary>
        /// The content type is always gzip, while MediaType and MessageVersion come from the inner
        /// encoder.
        /// </summary>
        public override string ContentType
        {
            get
            {
                return "application/x-gzip";
            }
        }

        public override string MediaType
        {
            get { return innerEncoder.MediaType; }
        }

        public override MessageVersion MessageVersion
        {
            get { return innerEncoder.MessageVersion; }
        }

        /// <summary>
        /// Takes 16 bytes for the IV and then the next 32 for a 256-bit key from one
        /// Rfc2898DeriveBytes (PBKDF2) stream. Both ends therefore derive the same key and IV from
        /// the same constants.
        /// </summary>
        private RijndaelManaged GetCrypto()
        {
            const string password = "ENCRYPTION_PASSWORD_PLACEHOLDER";
            byte[] salt = Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");

            Rfc2898DeriveBytes derivedKey = new Rfc2898DeriveBytes(password, salt);

            return new RijndaelManaged
            {
                IV = derivedKey.GetBytes(16),
                Key = derivedKey.GetBytes(32)
            };
        }

        private ArraySegment<byte> CompressBuffer(ArraySegment<byte> buffer, BufferManager bufferManager, int messageOffset)
        {
            MemoryStream tempStream = new MemoryStream();
            // The first messageOffset bytes are reserved space in front of the message; they are
            // copied unchanged so the output keeps the same offset.
            tempStream.Write(buffer.Array, 0, messageOffset);

            if (crypto != null)
            {
                // GZip writes into the CryptoStream, so data is compressed first and encrypted
                // second. Disposing the GZip stream also disposes the CryptoStream, which flushes
                // the final padded block.
                using (CryptoStream cryptoStream = new CryptoStream(tempStream, crypto.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    using (GZipStream zipStream = new GZipStream(cryptoStream, CompressionMode.Compress))
                    {
                        zipStream.Write(buffer.Array, messageOffset, buffer.Count);
                    }
                }
            }
            else
            {
                // leaveOpen keeps tempStream open here. In the crypto branch tempStream is closed,
                // but MemoryStream.ToArray still works after Close.
                using (GZipStream zipStream = new GZipStream(tempStream, CompressionMode.Compress, true))
                {
                    zipStream.Write(buffer.Array, messageOffset, buffer.Count);
                }
            }

            byte[] compressedBytes = tempStream.ToArray();
            // The pooled buffer may be larger than requested, so the segment bounds the valid
            // range. The incoming pooled array goes back to the pool because its contents have
            // been copied.
            byte[] bufferedBytes = bufferManager.TakeBuffer(compressedBytes.Length);
            Array.Copy(compressedBytes, 0, bufferedBytes, 0, compressedBytes.Length);

            bufferManager.ReturnBuffer(buffer.Array);
            // Example: an offset of 64 and 1064 bytes in tempStream give a segment that starts at
            // 64 and is 1000 bytes long.
            var byteArray = new ArraySegment<byte>(bufferedBytes, messageOffset, compressedBytes.Length - messageOffset);

            return byteArray;
        }

        private ArraySegment<byte> DecompressBuffer(ArraySegment<byte> buffer, BufferManager bufferManager)
        {
            // Reads only the segment's own range. Decryption runs before decompression, the
            // reverse of CompressBuffer.
            MemoryStream stream = new MemoryStream(buffer.Array, buffer.Offset, buffer.Count);
            MemoryStream outputStream = new MemoryStream();
            byte[] tempBuffer = bufferManager.TakeBuffer(1024);

            try
            {
                if (crypto != null)
                {
                    using (CryptoStream inputStream = new CryptoStream(stream, crypto.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        using (GZipStream gzipStream = new GZipStream(inputStream, CompressionMode.Decompress))
                        {
                            int read;
                            while ((read = gzipStream.Read(tempBuffer, 0, 1024)) > 0)
                            {
                                outputStream.Write(tempBuffer, 0, read);
                            }
                        }
                    }
                }
                else
                {
                    using (GZipStream gzipStream = new GZipStream(stream, CompressionMode.Decompress))
                    {
                        int read;
                        while ((read = gzipStream.Read(tempBuffer, 0, 1024)) > 0)
                        {
                            outputStream.Write(tempBuffer, 0, read);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            bufferManager.ReturnBuffer(tempBuffer);
            byte[] decompressedBytes = outputStream.ToArray();

            // The new buffer gets the same leading offset bytes unchanged, then the decompressed
            // data. The incoming array is returned to the pool after the copy.
            byte[] bufferManagerBuffer = bufferManager.TakeBuffer(decompressedBytes.Length + buffer.Offset);
            Array.Copy(buffer.Array, 0, bufferManagerBuffer, 0, buffer.Offset);
            Array.Copy(decompressedBytes, 0, bufferManagerBuffer, buffer.Offset, decompressedBytes.Length);

            var byteArray = new ArraySegment<byte>(bufferManagerBuffer, buffer.Offset, decompressedBytes.Length);
            bufferManager.ReturnBuffer(buffer.Array);

            return byteArray;
        }

        public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
        {
            ArraySegment<byte> decompressedBuffer = DecompressBuffer(buffer, bufferManager);
            Message returnMessage = innerEncoder.ReadMessage(decompressedBuffer, bufferManager);
            // Records this encoder as the message's encoder.
            returnMessage.Properties.Encoder = this;
            return returnMessage;
        }

        public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
        {
            // Only GZip is applied on the streamed path; the crypto instance is not used here.
            GZipStream gzStream = new GZipStream(stream, CompressionMode.Decompress, false);
            return innerEncoder.ReadMessage(gzStream, maxSizeOfHeaders);
        }

        public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
        {
            ArraySegment<byte> messageBytes = innerEncoder.WriteMessage(message, maxMessageSize, bufferManager, messageOffset);
            return CompressBuffer(messageBytes, bufferManager, messageOffset);
        }

        public override void WriteMessage(Message message, Stream stream)
        {
            // leaveOpen keeps the transport stream open. Disposing the GZip stream writes its
            // trailer before the stream is flushed.
            using (GZipStream gzStream = new GZipStream(stream, CompressionMode.Compress, true))
            {
                innerEncoder.WriteMessage(message, gzStream);
            }
            stream.Flush();
        }
    }
}
