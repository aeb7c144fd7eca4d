using System;
using System.Globalization;
using System.IO;

namespace QUAVORIX.Update.Components
{
    /// <summary>
    /// CRC-32 of files and the time stamps of the update server's file list (yyyyMMddTHHmmss).
    /// </summary>
    public static class UpdaterUtilities
    {
        public const string FileTimeStampFormat = "yyyyMMddTHHmmss";

        private static readonly uint[] crcTable = CreateCrcTable();

        private static uint[] CreateCrcTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }

        /// <summary>
        /// The IEEE CRC-32 of the file's content.
        /// </summary>
        public static uint FileCRC(FileInfo file)
        {
            uint crc = 0xFFFFFFFF;
            var buffer = new byte[65536];
            using (var stream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    for (int i = 0; i < read; i++)
                        crc = crcTable[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFF;
        }

        public static DateTime StringToDate(string value)
        {
            return DateTime.ParseExact(value.ToUpper(), FileTimeStampFormat, CultureInfo.InvariantCulture);
        }

        public static string DateToString(DateTime value)
        {
            return value.ToString(FileTimeStampFormat, CultureInfo.InvariantCulture);
        }
    }
}
