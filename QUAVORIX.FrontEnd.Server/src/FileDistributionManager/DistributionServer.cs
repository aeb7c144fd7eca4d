using System.IO;
using System.Xml;
using System.Collections.Generic;
using System;
using System.Configuration;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.Server.FileDistributionManager
{
    /// <summary>
    /// Server side of the chunked file distribution.
    /// </summary>
    public static class DistributionServer
    {
        private const string ConfigurationFileName = "RepositoryConfig.cfg";

        /// <summary>
        /// Gets or sets the default storage access.
        /// </summary>
        public static IStorageAccess DefaultStorageAccess { get; set; }

        /// <summary>
        /// This method creates a new instance of <see cref="IStorageAccess"/> to access.
        /// the defined resource.
        /// </summary>
        /// <param name="resourceName">Accepts a local file name or a URI that could be a www or a ftp address</param>
        /// <returns>Returns an instance of <see cref="IStorageAccess"/>. The implementation depends of the sent resource name.</returns>
        private static IStorageAccess CreateStorageAccess(string resourceName)
        {
            Uri url = null;

            if (Uri.IsWellFormedUriString(resourceName.Replace("\\", "/"), UriKind.Absolute))
                url = new Uri(resourceName);

            IStorageAccess access = DefaultStorageAccess;

            switch (url?.Scheme)
            {
                case "http":
                case "https":
                    access = new WebStorageAccess(_repositoryBaseDir);
                    break;
            }

            return access;
        }

        /// <summary>
        /// Determines whether the given repository relative path resolves inside the repository base dir.
        /// </summary>
        /// <param name="relativePath">The path relative to the repository base dir.</param>
        private static bool IsInsideRepository(string relativePath)
        {
            try
            {
                string baseDir = Path.GetFullPath(string.IsNullOrEmpty(_repositoryBaseDir) ? "." : _repositoryBaseDir);
                string fullPath = Path.GetFullPath(Path.Combine(baseDir, relativePath));
                if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    baseDir += Path.DirectorySeparatorChar;
                return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the name of the Repository Base Dir.
        /// </summary>
        public static string RepositoryBaseDir { set { _repositoryBaseDir = value; } }

        private static string _repositoryBaseDir { get; set; }

        /// <summary>
        /// Configuration chunk size in bytes.
        /// </summary>
        public static int ChunkSizeBytes
        {
            get
            {
                if (_chunkSizeBytes <= 0)
                {
                    string chunkSizeInfo = ConfigurationManager.AppSettings["chunk-size"];
                    if (!string.IsNullOrEmpty(chunkSizeInfo))
                    {
                        _chunkSizeBytes = SafeConvert.ToInt32(chunkSizeInfo);
                        _chunkSizeBytes *= 1024;
                    }
                    if (_chunkSizeBytes <= 0)
                        _chunkSizeBytes = 256 * 1024;
                }

                return _chunkSizeBytes;
            }
        }
        private static int _chunkSizeBytes;

        /// <param name="fileSize">Size of the file.</param>
        internal static int GetChunksNumber(long fileSize)
        {
            //Per dimensionare la chunk devo prima capire le dimensioni del file.
            int numChunk = (int)(fileSize / ChunkSizeBytes);
            if ((fileSize % ChunkSizeBytes) > 0)
                numChunk++;

            return numChunk;
        }

        /// <summary>
        /// Result of the PutFileChunk method.
        /// </summary>
        public enum PutFileResults
        {
            /// <summary>
            /// OK.
            /// </summary>
            OK,
            /// <summary>
            /// Wrong chunk size.
            /// </summary>
            WrongChunkSize,
            /// <summary>
            /// Chunk already received.
            /// </summary>
            ChunkAlreadyReceived,
            /// <summary>
            /// Chunk too height.
            /// </summary>
            ChunkTooHigh,
            /// <summary>
            /// Invalid resource type was given.
            /// </summary>
            InvalidResourceType,
            /// <summary>
            /// A generic error has occourred.
            /// </summary>
            GenericError = -1
        }

        /// <param name="directoryName">Name of the directory.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="fileSize">Size of the file.</param>
        /// <param name="chunkNumber">The chunk number.</param>
        /// <param name="chunkData">The chunk data.</param>
        /// <param name="chunkSize">Size of the chunk.</param>
        public static PutFileResults PutFileChunk(string directoryName, string fileName, long fileSize, int chunkNumber, byte[] chunkData, int chunkSize)
        {
            IStorageAccess storageAccess = CreateStorageAccess(fileName);
            if (storageAccess == null)
                return PutFileResults.InvalidResourceType;

            //La chunk non può essere maggiore della dimensioni che ha deciso il server
            //La dimensione della chunk potrebbe cambiare di volta in volta = non fisso il numero per la sulla struttura del file
            //non dovrei avere dati inconsistenti, al massimo se cambia in corso una nuova chunk non sarà allineata.
            if (chunkSize > ChunkSizeBytes)
                return PutFileResults.WrongChunkSize;

            //Il file finale non esiste perchè la copia atomica non è ancora avvenuta.
            //Il file temporaneo esiste perchè c'è una copia in corso (oppure permessi su dir errati)
            fileName = Path.Combine(directoryName, fileName);
            if (!IsInsideRepository(fileName))
                return PutFileResults.GenericError;
            if (storageAccess.Exists(fileName))
                return PutFileResults.ChunkAlreadyReceived; //Il file esiste, considero la richiesta come già accettata.

            //Rinomino il file in qualche cosa di diverso fin quando non sono sicuro che è integro
            string partFileName = fileName + ".part!";
            if (storageAccess.Exists(partFileName))
            {
                int currentNumber = GetChunksNumber(storageAccess.Length(partFileName));
                if (currentNumber >= chunkNumber)
                    return PutFileResults.ChunkAlreadyReceived;
                if (currentNumber < (chunkNumber - 1))
                {
                    return PutFileResults.ChunkTooHigh;
                }
            }
            else if (chunkNumber > 1)
                return PutFileResults.ChunkTooHigh;

            storageAccess.AppendChunk(partFileName, chunkData, chunkSize);

            // Atomically rename
            if (storageAccess.Length(partFileName) >= fileSize)
            {
                storageAccess.Move(partFileName, fileName);
            }

            return PutFileResults.OK;
        }

        /// <param name="directoryName">Name of the directory.</param>
        /// <param name="fileName">Name of the file.</param>
        public static bool DeleteFile(string directoryName, string fileName)
        {
            fileName = Path.Combine(directoryName, fileName);
            if (!IsInsideRepository(fileName))
                return false;
            IStorageAccess storageAccess = CreateStorageAccess(fileName);
            if (storageAccess == null)
                return false;

            //Finale esistente
            try //Cancello il file vero
            {
                storageAccess.Delete(fileName);
            }
            catch (Exception)
            {
                return false;
            }

            //Finale temporaneo esistente
            fileName += ".part!";
            try //Cancello il file parziale
            {
                storageAccess.Delete(fileName);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <param name="directoryName">Name of the directory.</param>
        /// <param name="fileName">Name of the file.</param>
        public static bool ExistsRemoteFile(string directoryName, string fileName)
        {
            fileName = Path.Combine(directoryName, fileName);
            try
            {
                IStorageAccess storageAccess = CreateStorageAccess(fileName);
                if (storageAccess == null)
                    return false;

                return storageAccess.Exists(fileName);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Result of the GetFileChunk method.
        /// </summary>
        public enum GetFileResults
        {
            /// <summary>
            /// OK.
            /// </summary>
            OK,
            /// <summary>
            /// File missing.
            /// </summary>
            FileMissing,
            /// <summary>
            /// File Uncomplete.
            /// </summary>
            FileUncomplete,
            /// <summary>
            /// Chunk too height.
            /// </summary>
            ChunkTooHigh,
            /// <summary>
            /// Invalid resource type.
            /// </summary>
            InvalidResourceType,
            /// <summary>
            /// Generic error.
            /// </summary>
            GenericError = -1
        }

        /// <param name="directoryName">Name of the directory.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="chunkNumber">The chunk number.</param>
        /// <param name="chunkData">The chunk data.</param>
        /// <param name="chunkSize">Size of the chunk.</param>
        public static GetFileResults GetFileChunk(string directoryName, string fileName, int chunkNumber, out byte[] chunkData, out int chunkSize)
        {
            chunkData = new byte[ChunkSizeBytes];
            chunkSize = 0;
            fileName = Path.Combine(directoryName, fileName);
            if (!IsInsideRepository(fileName))
                return GetFileResults.GenericError;
            IStorageAccess storageAccess = CreateStorageAccess(fileName);
            if (storageAccess == null)
                return GetFileResults.InvalidResourceType;

            //Verifico che il file esiste
            if (!storageAccess.Exists(fileName))
            {
                if (storageAccess.Exists(fileName + ".part!"))
                    return GetFileResults.FileUncomplete;

                return GetFileResults.FileMissing;
            }

            //Verifico che il numero della chunk richiesta sia nei termini
            int numChunk = GetChunksNumber(storageAccess.Length(fileName));
            if (chunkNumber > numChunk)
                return GetFileResults.ChunkTooHigh;

            //Prendo la chunk n° chunkNumber
            long dataPos = (long)ChunkSizeBytes * (chunkNumber - 1);
            chunkSize = storageAccess.ReadChunk(fileName, dataPos, chunkData);

            return GetFileResults.OK;
        }

        /// <param name="sourceFileName">Source file.</param>
        /// <param name="destinationUrl">Destination URL.</param>
        public static PutFileResults UploadFile(string sourceFileName, string destinationUrl)
        {
            PutFileResults result = PutFileResults.GenericError;

            try
            {
                IStorageAccess storageAccess = CreateStorageAccess(destinationUrl);
                if (storageAccess == null)
                    return PutFileResults.InvalidResourceType;

                if (storageAccess.UploadFile(sourceFileName, destinationUrl))
                {
                    result = PutFileResults.OK;
                }
            }
            catch (Exception e)
            {
                Trace.Trc("Distribution server, Exception UploadFile " + sourceFileName + " into " +  destinationUrl + ": " +  e.Message);
            }

            return result;
        }

        /// <param name="sourceUrl">The source URL where the file must be downloaded.</param>
        /// <param name="destinationFileName">The destination file name.</param>
        public static GetFileResults DownloadFile(string sourceUrl, string destinationFileName)
        {
            GetFileResults result = GetFileResults.GenericError;

            try
            {
                IStorageAccess storageAccess = CreateStorageAccess(sourceUrl);
                if (storageAccess == null)
                    return GetFileResults.InvalidResourceType;

                if (storageAccess.DownloadFile(sourceUrl, destinationFileName))
                {
                    result = GetFileResults.OK;
                }
            }
            catch (Exception e)
            {
                Trace.Trc("Distribution server, Exception DownloadFile " + sourceUrl + " into " + destinationFileName + ": " + e.Message);
            }

            return result;
        }

        internal static string GetNewDistributionDirectory()
        {
            int directoryCode = 1;

            XmlDocument configDoc = new XmlDocument();

            //Read last directory code from a repository available resource.
            IStorageAccess storageAccess = CreateStorageAccess(ConfigurationFileName);
            if (storageAccess == null)
                return "";

            if (storageAccess.Exists(ConfigurationFileName))
                configDoc.LoadXml(storageAccess.ReadTextFile(ConfigurationFileName));
            else
                configDoc.LoadXml("<configuration><directories /></configuration>");

            //Collect the existing directory codes.
            List<int> directoryCodes = new List<int>();
            foreach (XmlNode directoryNode in configDoc.SelectNodes("configuration/directories/directory"))
            {
                XmlNode codeNode = directoryNode.SelectSingleNode("code");
                directoryCodes.Add(Convert.ToInt32(codeNode.InnerText));
            }
            //Avoid conflicts and overlaps.
            while (directoryCodes.Contains(directoryCode))
            {
                directoryCode++;
            }

            // add new directory info
            XmlNode parentNode = configDoc.SelectSingleNode("configuration/directories");
            XmlNode newDirectoryNode = configDoc.CreateElement("directory");
            parentNode.AppendChild(newDirectoryNode);
            XmlNode newCodeNode = configDoc.CreateElement("code");
            newCodeNode.InnerText = directoryCode.ToString();
            newDirectoryNode.AppendChild(newCodeNode);

            //Convert the updated configuration file to string for saving
            StringWriter sr = new StringWriter();
            configDoc.Save(sr);
            //Save configuration file.
            storageAccess.WriteTextFile(ConfigurationFileName, sr.ToString());

            return string.Format("{0:000000}", directoryCode);
        }

        /// <summary>
        /// Gets the file names at a repository directory.
        /// </summary>
        /// <param name="remoteDirectory">The remote directory.</param>
        /// <returns>Enumerable of file names.</returns>
        public static string[] GetFileNames(string remoteDirectory)
        {
            try
            {
                IStorageAccess storageAccess = CreateStorageAccess(remoteDirectory);
                if (storageAccess == null)
                    return new string[0];

                return storageAccess.GetFileNames(remoteDirectory);
            }
            catch (Exception e)
            {
                Trace.Trc("Distribution server, Exception GetFileNames " + remoteDirectory + ": " + e.Message);
            }

            return new string[0];
        }
    }
}
