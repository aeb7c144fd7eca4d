/*
 * Stores and serves distribution files under RepositoryBaseDir in fixed-size numbered chunks.
 * PutFileChunk appends chunks in order to a .part! file, works out how many have arrived from that
 * file's length, and renames it to the final name once it reaches the announced size. GetFileChunk
 * serves only files under the final name and reports FileUncomplete while a .part! file still
 * exists. Every path is built by joining RepositoryBaseDir with a caller's directory and is
 * checked by IsInsideRepository before use. GetNewDistributionDirectory hands out unused numeric
 * directory codes recorded in an XML file in the same base directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace QUAVORIX.FrontEnd.Server
{
    public static class DistributionServer
    {

        /// <summary>
        /// Set to 64 KByte by default
        /// </summary>
        public static int ChunkSizeBytes = 65536;

        public enum PutFileResults
        {
            OK,
            WrongChunkSize,
            ChunkAlreadyReceived,
            ChunkTooHigh,
        }

        private static string _repositoryBaseDir;
        public static string RepositoryBaseDir
        {
            get
            {
                // The trailing backslash lets callers append a directory name by plain
                // concatenation; null or empty is returned unchanged.
                if (!String.IsNullOrEmpty(_repositoryBaseDir) && !_repositoryBaseDir.EndsWith("\\"))
                    return _repositoryBaseDir + "\\";
                return _repositoryBaseDir;
            }
            set
            {
                _repositoryBaseDir = value;
            }
        }


        private static bool IsInsideRepository(string path)
        {
            // Both paths are made absolute, so .. segments are resolved before the prefix test.
            // The separator appended to the base keeps a sibling such as repo2 from matching repo.
            // An empty base means the current directory.
            var baseDir = Path.GetFullPath(String.IsNullOrEmpty(RepositoryBaseDir) ? "." : RepositoryBaseDir);
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        internal static int GetChunksNumber(long fileSize)
        {
            // With 65536-byte chunks, 150000 bytes gives ceiling(2.29) = 3 chunks, 65536 gives
            // exactly 1, and 0 gives 0.
            return Convert.ToInt32(Math.Ceiling((Convert.ToDouble(fileSize)) / ChunkSizeBytes));
        }

        public static PutFileResults PutFileChunk(string directoryName, string fileName, long fileSize, int chunkNumber, byte[] chunkData, int chunkSize)
        {
            if (chunkSize > ChunkSizeBytes)
                return PutFileResults.WrongChunkSize;



            directoryName = RepositoryBaseDir + directoryName;
            if (!IsInsideRepository(Path.Combine(directoryName, fileName)))
                throw new UnauthorizedAccessException("File path lies outside the repository directory.");
            Directory.CreateDirectory(directoryName); // MSDN: This method does not throw an exception if the directory already exists.


            fileName = Path.Combine(directoryName, fileName);

            var completeFileName = fileName;

            // A file under the final name means the upload has already finished, so every later
            // chunk is reported as already received.
            if (File.Exists(fileName))
                return PutFileResults.ChunkAlreadyReceived;



            fileName = fileName + ".part!";

            BinaryWriter writer;
            FileStream stream;

            if (File.Exists(fileName))
            {
                // The count of received chunks comes from the partial file's length. At 131072
                // bytes that is 2, so chunk 3 is appended, chunk 2 gives ChunkAlreadyReceived and
                // chunk 4 gives ChunkTooHigh. The count is only right while every earlier chunk
                // was full size.
                int receivedChunks = GetChunksNumber(new FileInfo(fileName).Length);
                if (receivedChunks >= chunkNumber)
                    return PutFileResults.ChunkAlreadyReceived;
                if (receivedChunks < chunkNumber - 1)
                    return PutFileResults.ChunkTooHigh;

                stream = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.Write);
                writer = new BinaryWriter(stream);
                writer.Seek(0, SeekOrigin.End);
            }
            else
            {
                // Without a .part! file, the chunk becomes the start of a new file whatever its
                // chunkNumber.
                stream = new FileStream(fileName, FileMode.CreateNew, FileAccess.Write, FileShare.Write);
                writer = new BinaryWriter(stream);
            }


            try
            {

                writer.Write(chunkData, 0, chunkSize);

            }
            finally // handling in caller
            {
                if (writer != null)
                    writer.Close();
                if (stream != null)
                    stream.Close();
            }


            // Remove .part! (should only happen once)
            if (File.Exists(fileName) && new FileInfo(fileName).Length >= fileSize)
            {
                // Completion is judged by comparing the file's length with the fileSize the caller
                // announces, not by counting chunks.
                File.Move(fileName, completeFileName);
            }


            return PutFileResults.OK;

        }

        public static bool DeleteFile(string directoryName, string fileName)
        {
            directoryName = RepositoryBaseDir + directoryName;
            // A missing directory or file counts as success; false comes only from a path outside
            // the repository or a failed delete.
            if (!Directory.Exists(directoryName))
                return true; // nothing to delete

            fileName = Path.Combine(directoryName, fileName);
            if (!IsInsideRepository(fileName))
                return false;
            if (!File.Exists(fileName))
                return true; // nothing to delete

            try
            {
                File.Delete(fileName);
            }
            catch (Exception)
            {
                return false; // failed
            }
            return true; // deleted
        }

        public enum GetFileResults
        {
            OK,
            FileMissing,
            FileUncomplete,
            ChunkTooHigh,
        }

        public static GetFileResults GetFileChunk(string directoryName, string fileName, int chunkNumber, out byte[] chunkData, out int chunkSize)
        {
            // chunkData is always a full-size buffer, even when the call fails, and chunkSize
            // stays 0 unless OK is returned.
            chunkData = new byte[ChunkSizeBytes];
            chunkSize = 0;

            directoryName = RepositoryBaseDir + directoryName;
            if (!Directory.Exists(directoryName))
                return GetFileResults.FileMissing;

            fileName = Path.Combine(directoryName, fileName);
            if (!IsInsideRepository(fileName))
                return GetFileResults.FileMissing;
            if (!File.Exists(fileName))
            {
                if (File.Exists(fileName + ".part!")) // file is still built up
                    return GetFileResults.FileUncomplete;
                else
                    return GetFileResults.FileMissing;
            }

            var fi = new FileInfo(fileName);

            int numberOfChunks = GetChunksNumber(fi.Length);

            if (chunkNumber > numberOfChunks)
                return GetFileResults.ChunkTooHigh;

            // The long cast stops large offsets from overflowing int: chunk 40000 at 65536 bytes
            // starts at byte 2621374464.
            long offSet = (long)ChunkSizeBytes * (chunkNumber - 1);


            var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            var reader = new BinaryReader(stream);
            try
            {

                stream.Seek(offSet, SeekOrigin.Begin);

                chunkSize = reader.Read(chunkData, 0, ChunkSizeBytes);

            }
            finally // handling in caller
            {
                reader.Close();
                stream.Close();
            }

            return GetFileResults.OK;

        }



        private static string ConfigurationFileName
        {
            get
            {
                // Reading this property creates the base directory if it is missing, so the
                // configuration file can be saved there.
                if (!Directory.Exists(RepositoryBaseDir))
                    Directory.CreateDirectory(RepositoryBaseDir);
                return RepositoryBaseDir + "RepositoryConfig.cfg";
            }
        }

        internal static string GetNewDistributionDirectory()
        {
            int idNr = 1;

            var doc = new System.Xml.XmlDocument();

            if (File.Exists(ConfigurationFileName))
                doc.Load(ConfigurationFileName);
            else
                doc.LoadXml("<configuration><directories /></configuration>");

            var alreadyExisting = new List<int>();

            foreach (System.Xml.XmlNode directory in doc.SelectNodes("configuration/directories/directory"))
            {
                var idNode = directory.SelectSingleNode("code");
                alreadyExisting.Add(Convert.ToInt32(idNode.InnerText));
            }

            // Picks the smallest positive code not yet used: with codes 1, 2 and 4 recorded, idNr
            // becomes 3.
            while (alreadyExisting.Contains(idNr))
                idNr++;

            var directories = doc.SelectSingleNode("configuration/directories");
            var directoryNode = doc.CreateElement("directory");
            directories.AppendChild(directoryNode);
            var codeNode = doc.CreateElement("code");
            codeNode.InnerText = idNr.ToString();
            directoryNode.AppendChild(codeNode);

            // The new code is saved before returning, so each call adds a code to the file whether
            // or not the caller creates that directory.
            doc.Save(ConfigurationFileName);

            // Zero-padded to six digits, so 3 becomes 000003.
            return String.Format("{0:000000}", idNr);
        }

    }


}
