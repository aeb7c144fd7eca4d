/*
 * Server-side counterpart of the client sink. A request is decrypted only when it carries the
 * CompressedEncrypted header, and only then is the response compressed, encrypted and marked with
 * the same header. Clients that send plain requests therefore get plain replies on the same
 * channel.
 */
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;

namespace QUAVORIX.RemotingHelper
{
    // Minimal implementation plus compression and encryption
    public class CompressedEncryptionServerSink : BaseCustomSink
    {
        private readonly CompressedEncryptionHelper encryptionHelper =
            new CompressedEncryptionHelper("ENCRYPTION_KEY_PLACEHOLDER");

        private readonly PacketLog packetLog;

        public CompressedEncryptionServerSink(ServerSinkCreationData data)
        {
            if (data.PacketDumpFile != null)
            {
                packetLog = new PacketLog(data.PacketDumpFile);
            }
        }

        protected override void ProcessRequest(IMessage message, ITransportHeaders headers, ref Stream stream, ref object state)
        {
            if (headers["CompressedEncrypted"] != null)
            {
                // compressedLength receives the size of the body as it arrived, before expansion,
                // and is used only for the log line.
                stream = encryptionHelper.Decrypt(stream, out long compressedLength);
                // Any non-null state marks the call as encrypted. A plain request leaves state
                // unset, so its response is sent unchanged.
                state = true;
                if (packetLog != null)
                {
                    packetLog.Log($"Received: Compressed={compressedLength}, Expanded={stream.Length}", stream);
                }
            }
        }

        protected override void ProcessResponse(IMessage message, ITransportHeaders headers, ref Stream stream, object state)
        {
            if (state != null) // only if ProcessRequest() found encryption/compression
            {
                var cryptedStream = encryptionHelper.Encrypt(stream);
                headers["CompressedEncrypted"] = "Yes";

                // Log encrypted data stream
                if (packetLog != null)
                {
                    packetLog.Log($"Sent: Expanded={stream.Length}, Compressed={cryptedStream.Length}", stream);
                }

                // The stream is replaced only after logging, so the log still records the expanded
                // reply.
                stream = cryptedStream;
            }
        }
    }
}
