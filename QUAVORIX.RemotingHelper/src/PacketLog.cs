/*
 * Appends a timestamped text header and the raw bytes of a stream to a dump file. Each call opens
 * the file in append mode, writes and then closes it, so no handle stays open between calls. A
 * lock serializes writers that share one instance, and any failure is swallowed, so a logging
 * error does not reach the caller.
 */
using System;
using System.IO;
using System.Text;

namespace QUAVORIX.RemotingHelper
{
    internal class PacketLog
    {
        /// <summary>
        /// Five copies of this CRLF follow each packet, which leaves blank lines between entries.
        /// </summary>
        private readonly byte[] crlf =
        {
            0x0d,
            0x0a
        };

        protected readonly object instanceLocker = new object();
        private byte[] buffer;
        private FileStream dumpFile;
        private readonly string packetDumpFile;

        // Create packet log
        public PacketLog(string filename)
        {
            packetDumpFile = filename;
        }

        // Write message plus content of data into log file
        public void Log(string message, Stream data)
        {
            try
            {
                lock (instanceLocker)
                {
                    if (dumpFile == null)
                    {
                        dumpFile = new FileStream(packetDumpFile, FileMode.Append);
                        // The 16 KB copy buffer is reallocated on every call, because dumpFile is
                        // set back to null after each write.
                        buffer = new byte[16384];
                    }
                    // Construct TimeStamp
                    byte[] infoBytes = Encoding.ASCII.GetBytes($"##### {DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {message}\r\n");
                    dumpFile.Write(infoBytes, 0, infoBytes.Length);

                    // copy data
                    data.Position = 0;
                    int length;
                    // Copies in chunks: a 40000-byte stream takes reads of 16384, 16384 and 7232
                    // bytes, and then a read of 0 ends the loop.
                    while ((length = data.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        dumpFile.Write(buffer, 0, length);
                    }
                    // Empty lines afterwards
                    dumpFile.Write(crlf, 0, crlf.Length);
                    dumpFile.Write(crlf, 0, crlf.Length);
                    dumpFile.Write(crlf, 0, crlf.Length);
                    dumpFile.Write(crlf, 0, crlf.Length);
                    dumpFile.Write(crlf, 0, crlf.Length);
                    dumpFile.Close();
                    dumpFile = null;

                    // Reset data
                    data.Position = 0;
                }
            }
            catch
            {
                // Avoid problems by accessing a file
                // ... but with the risk to miss  a message block!
                lock (instanceLocker)
                {
                    try { dumpFile?.Close(); } catch { }
                    dumpFile = null;
                }
                // The stream is rewound even after a failure, so the caller can still read it from
                // the start.
                try { data.Position = 0; } catch { }
            }
        }
    }
}
