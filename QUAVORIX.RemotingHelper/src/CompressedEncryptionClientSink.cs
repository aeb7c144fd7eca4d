/*
 * Client-side sink that compresses and encrypts each outgoing request body and marks it with the
 * CompressedEncrypted transport header. It decrypts a response only when the reply carries that
 * header. When a dump file is given, each packet it transforms is logged in its expanded form.
 */
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;

namespace QUAVORIX.RemotingHelper
{
    // Minimal implementation plus compression and encryption
    internal class CompressedEncryptionClientSink : BaseCustomSink
    {
        /// <summary>
        /// The key literal is identical to the one in CompressedEncryptionServerSink.
        /// </summary>
        private readonly CompressedEncryptionHelper encryptionHelper =
            new CompressedEncryptionHelper("ENCRYPTION_KEY_PLACEHOLDER");

        private readonly PacketLog packetLog;

        public CompressedEncryptionClientSink(ClientSinkCreationData data)
        {
            // A null dump file leaves packetLog null, which turns off every Log call below.
            if (data.PacketDumpFile != null)
            {
                packetLog = new PacketLog(data.PacketDumpFile);
            }
        }

        protected override void ProcessRequest(IMessage message, ITransportHeaders headers, ref Stream stream, ref object state)
        {
            // Compressed 
            var cryptedStream = encryptionHelper.Encrypt(stream);
            headers["CompressedEncrypted"] = "Yes";

            // Log crypted data stream
            if (packetLog != null)
            {
                // The plaintext stream is logged, not the encrypted one, and Log rewinds it to
                // position zero afterwards.
                packetLog.Log($"Sent: Expanded={stream.Length}, Compressed={cryptedStream.Length}", stream);
            }

            // Use new stream
            stream = cryptedStream;
        }

        protected override void ProcessResponse(IMessage message, ITransportHeaders headers, ref Stream stream, object state)
        {
            // If "CompressedEncrypted" set
            if (headers["CompressedEncrypted"] != null)
            {
                // Get compressed length
                stream = encryptionHelper.Decrypt(stream, out long compressedLength);

                // Log Stream
                if (packetLog != null)
                {
                    packetLog.Log($"Received: Compressed={compressedLength}, Expanded={stream.Length}", stream);
                }
            }
        }
    }
}
