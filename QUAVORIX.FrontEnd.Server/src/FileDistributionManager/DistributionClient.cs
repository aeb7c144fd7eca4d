using System;
using System.IO;
using QUAVORIX.Compression.Checksums;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.Server.FileDistributionManager
{
    /// <summary>
    /// Classe che esegue i comandi del client.
    /// </summary>
    public static class DistributionClient
    {
        /// <param name="server">The server.</param>
        /// <param name="localFileName">Il file locale da mandare sul server.</param>
        /// <param name="remoteDirectory">The remote directory.</param>
        /// <param name="remoteFileName">Il nome del file sul server.</param>
        public static SendFileResults SendFile(IFrontEndDbAccess server, string localFileName, string remoteDirectory, string remoteFileName)
        {
            if (!File.Exists(localFileName))
                return SendFileResults.LocalFileNotExists;

            //Per dimensionare la chunk devo prima capire le dimensioni del file.
            FileInfo f = new System.IO.FileInfo(localFileName);
            long fileSize = f.Length;
            int numChunk = DistributionServer.GetChunksNumber(fileSize);
            using (FileStream fs = new FileStream(localFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                byte[] data = new byte[DistributionServer.ChunkSizeBytes];
                //Il primo parametro è il file in esame, il secondo parametro è
                //la Chunk da prelevare (nota a partire da 1, non 0 per convenzione)
                for (int chunkNumber = 1; chunkNumber <= numChunk; chunkNumber++)
                {
                    int chunkSize = fs.Read(data, 0, data.Length);
                    if (chunkSize <= 0)
                        return SendFileResults.LocalFileReadError;

                    try
                    {
                        DistributionServer.PutFileResults res = server.PutFileChunk(remoteDirectory, remoteFileName, fileSize, chunkNumber, data, chunkSize);
                        if (res == DistributionServer.PutFileResults.ChunkTooHigh)
                            return SendFileResults.ChunkErrorChunkTooHigh;
                        else if (res == DistributionServer.PutFileResults.WrongChunkSize)
                            return SendFileResults.ChunkErrorWrongSize;
                    }
                    catch (Exception e)
                    {
                        Trace.LogException(e);
                        return SendFileResults.GenericException;
                    }
                }
            }
            return SendFileResults.OK;
        }


        /// <param name="localFileName">Name of the local file.</param>
        /// <param name="fileCRC">The file CRC.</param>
        public static bool FileCRCOK(string localFileName, int fileCRC)
        {
            if(File.Exists(localFileName))
            {
                Crc32 crc = new Crc32();
                crc.Update(localFileName);
                //Il /999999999 non ha particolare utilità ma anticipa il problema con gli interi a 64 bit
                //che dovranno comunque prima o poi venire fuori nel sistema operativo Linux
                if ((int)(crc.Value % 999999999) == fileCRC)
                    return true;
            }
            return false;
        }


        /// <param name="server">The server.</param>
        /// <param name="localFileName">Il file locale da richiedere al server.</param>
        /// <param name="remoteDirectory">The remote directory.</param>
        /// <param name="remoteFileName">Il nome del file sul server.</param>
        /// <param name="fileCRC">The file CRC.</param>
        /// <param name="fileSize">Size of the file.</param>
        public static GetFileResults GetFile(IFrontEndDbAccess server, string localFileName, string remoteDirectory, string remoteFileName, int fileCRC, long fileSize)
        {
            string localFileNameIn = localFileName;
            bool isValid = true;
            try
            {
                //Per ottenere il numero delle chunk devo sapere la dimensione del file
                int numChunk = DistributionServer.GetChunksNumber(fileSize);

                //Se esiste il file verifico il crc
                if (File.Exists(localFileName))
                {
                    Crc32 crc = new Crc32();
                    crc.Update(localFileName);
                    //Il /999999999 non ha particolare utilità ma anticipa il problema con gli interi a 64 bit
                    //che dovranno comunque prima o poi venire fuori nel sistema operativo Linux
                    if ((int)(crc.Value % 999999999) == fileCRC)
                        return GetFileResults.OK;

                    File.Delete(localFileName);
                }

                //Rinomino il file in qualche cosa di diverso fin quando non sono sicuro che è integro
                localFileName += ".part!";
                using (FileStream fs = new FileStream(localFileName, FileMode.Create, FileAccess.Write, FileShare.Write))
                {
                    //Il primo parametro è il file in esame, il secondo parametro è
                    //la Chunk da prelevare (nota a partire da 1, non 0 per convenzione)
                    for (int chunkNumber = 1; chunkNumber <= numChunk; chunkNumber++)
                    {
                        try
                        {
                            byte[] data;

                            int chunkSize;
                            DistributionServer.GetFileResults res = server.GetFileChunk(remoteDirectory, remoteFileName, chunkNumber, out data, out chunkSize);
                            if (res == DistributionServer.GetFileResults.OK)
                            {
                                if (chunkSize > 0)
                                    fs.Write(data, 0, chunkSize);
                            }
                            else
                            {
                                if (res == DistributionServer.GetFileResults.FileMissing)
                                    return GetFileResults.FileMissing;
                                isValid = false;
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            Trace.LogException(e);
                            isValid = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception) //La cattura nasconde un errore critico
            {
                isValid = false;
            }

            if (isValid && FileCRCOK(localFileName, fileCRC))
            {
                File.Move(localFileName, localFileNameIn);
                return GetFileResults.OK;
            }

            return GetFileResults.GenericError;
        }

        /// <param name="server">The server.</param>
        /// <param name="remoteDirectory">The remote directory.</param>
        /// <param name="remoteFileName">Il nome del file sul server.</param>
        public static bool DeleteFile(IFrontEndDbAccess server, string remoteDirectory, string remoteFileName)
        {
            return server.DeleteDistributionFile(remoteDirectory, remoteFileName);
        }

        /// <param name="server">The server.</param>
        /// <param name="remoteDirectory">The remote directory.</param>
        /// <param name="remoteFileName">Il nome del file sul server.</param>
        public static bool ExistsRemoteFile(IFrontEndDbAccess server, string remoteDirectory, string remoteFileName)
        {
            return server.ExistsRemoteFile(remoteDirectory, remoteFileName);
        }

        /// <summary>
        /// Pushes a file to the distribution system using www protocol.
        /// </summary>
        /// <param name="server">The <see cref="IFrontEndDbAccess"/> interface.</param>
        /// <param name="sourceFileName">Source file.</param>
        /// <param name="destinationUrl">Destination URL.</param>
        /// <returns>Returns a <see cref="SendFileResults"/> enumeration that commands if file was uploaded successfully.</returns>
        public static SendFileResults UploadFile(IFrontEndDbAccess server, string sourceFileName, string destinationUrl)
        {
            SendFileResults result = SendFileResults.GenericException;
            try
            {
                if (!File.Exists(sourceFileName))
                    return SendFileResults.LocalFileNotExists;

                if (server.UploadFile(sourceFileName, destinationUrl) == DistributionServer.PutFileResults.OK)
                {
                    result = SendFileResults.OK;
                }
            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }

            return result;
        }

        /// <summary>
        /// Downloads a file from the distribution system using www protocol.
        /// </summary>
        /// <param name="server">The <see cref="IFrontEndDbAccess"/> interface.</param>
        /// <param name="sourceUrl">The source URL where the file must be downloaded.</param>
        /// <param name="destinationFileName">The destination file name.</param>
        /// <param name="fileCRC">The file CRC.</param>
        /// <returns>Returns a <see cref="GetFileResults"/> enumeration that commands if file was downloaded successfully.</returns>
        public static GetFileResults DownloadFile(IFrontEndDbAccess server, string sourceUrl, string destinationFileName, int fileCRC)
        {
            GetFileResults result = GetFileResults.GenericError;

            //Check file crc, if match then the data is up to date.
            if (File.Exists(destinationFileName))
            {
                Crc32 crc = new Crc32();
                crc.Update(destinationFileName);
                if ((int)(crc.Value % 999999999) == fileCRC)
                    result = GetFileResults.OK;
                else
                    File.Delete(destinationFileName);
            }
            //If not OK, download a partial file, the fule might be corrupted in future download.
            if (result != GetFileResults.OK)
            {
                string localFileNameTemp = destinationFileName + ".part!";

                if (server.DownloadFile(sourceUrl, localFileNameTemp) == DistributionServer.GetFileResults.OK)
                {
                    //Rename temporary file.
                    File.Move(localFileNameTemp, destinationFileName);
                    result = GetFileResults.OK;
                }
            }
            return result;
        }

        /// <summary>
        /// This method retrieves the basick information of a local file.
        /// </summary>
        /// <param name="server">The <see cref="IFrontEndDbAccess"/> interface.</param>
        /// <param name="localFileName">The file name.</param>
        /// <returns>Instance of <see cref="DistributionClientFileInfo"/> with file information.</returns>
        public static DistributionClientFileInfo GetDistributionClientFileInfo(IFrontEndDbAccess server, string localFileName)
        {
            if (File.Exists(localFileName))
            {
                Crc32 crc = new Crc32();
                crc.Update(localFileName);
                FileInfo f = new System.IO.FileInfo(localFileName);

                return new DistributionClientFileInfo()
                {
                    FileCRC = (int)(crc.Value % 999999999),
                    FileSize = f.Length
                };
            }

            return null;
        }

        /// <summary>
        /// Gets the repository file names, not including directories.
        /// </summary>
        /// <param name="server">The <see cref="IFrontEndDbAccess"/> interface.</param>
        /// <param name="remoteDirectory">The remote directory.</param>
        /// <returns>Array of strings containing the file names.</returns>
        public static string[] GetFileNames(IFrontEndDbAccess server, string remoteDirectory)
        {
            return server.GetFileNames(remoteDirectory);
        }

        /// <summary>
        /// This class contains basic distribution client file info.
        /// </summary>
        public class DistributionClientFileInfo
        {
            /// <summary>
            /// Gets the file CRC.
            /// </summary>
            /// <value>File CRC value.</value>
            public int FileCRC { get; internal set; }

            /// <summary>
            /// Gets the size of file meassured in bytes.
            /// </summary>
            public long FileSize { get; internal set; }
        }

        /// <summary>
        /// Commands the result of the GetFile method.
        /// </summary>
        public enum GetFileResults
        {
            /// <summary>
            /// OK.
            /// </summary>
            OK,
            /// <summary>
            /// A generic errors has occourred.
            /// </summary>
            GenericError,
            /// <summary>
            /// File doesn't exits.
            /// </summary>
            FileMissing,
            Ok = OK,
            NotFound = FileMissing,
            Neg_None = OK
        }

        /// <summary>
        /// Commands the result of the SendFile method.
        /// </summary>
        public enum SendFileResults
        {
            /// <summary>
            /// OK.
            /// </summary>
            OK,
            /// <summary>
            /// Other errors.
            /// </summary>
            GenericException,
            /// <summary>
            /// Local file does not exists.
            /// </summary>
            LocalFileNotExists,
            /// <summary>
            /// Local file readed has returned error.
            /// </summary>
            LocalFileReadError,
            /// <summary>
            /// Chunk error.
            /// </summary>
            ChunkErrorChunkTooHigh,
            /// <summary>
            /// Worng chunk size.
            /// </summary>
            ChunkErrorWrongSize,
            Neg_ClientAlreadyConnected,
            Neg_WrongClientId,
            Neg_None = OK,
            Neg_LocalFileNonExistent = LocalFileNotExists,
            Neg_LocalFileUnreadable = LocalFileReadError,
            Neg_InternalTransmissionFailed = GenericException
        }
    }
}
