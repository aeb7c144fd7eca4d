/*
 * Transfers files in fixed-size numbered chunks from the client side through an IFrontEndDbAccess
 * server. SendFile reads a local file in ChunkSizeBytes pieces and pushes them numbered from 1.
 * GetFile pulls numbered chunks into a temporary .part! file and renames it only after the loop
 * finishes without error. Both derive the chunk count from the file size through
 * DistributionServer.GetChunksNumber, so they rely on the same ChunkSizeBytes as the server side.
 * FileCRCOK and GetFile compare a local CRC32, reduced modulo 999999999, against a value the
 * caller supplies, which lets GetFile skip downloading a file that already matches.
 */
using System;
using System.IO;

namespace QUAVORIX.FrontEnd.Server
{
    public static class DistributionClient
    {

        public enum GetFileResults
        {
            OK,
            GenericError,
            FileMissing,
        }

        public enum SendFileResults
        {
            OK,
            GenericException,
            LocalFileNotExists,
            LocalFileReadError,
            ChunkErrorChunkTooHigh,
            ChunkErrorWrongSize
        }

        public static SendFileResults SendFile(IFrontEndDbAccess server, string localFileName, string remoteDirectory, string remoteFileName)
        {
            if (!File.Exists(localFileName))
                return SendFileResults.LocalFileNotExists;


            var fi = new FileInfo(localFileName);
            long fileSize = fi.Length;

            // The count is the file size divided by the chunk size, rounded up; an empty file
            // gives zero chunks, so the loop never runs and OK is returned without contacting the
            // server.
            int numberOfChunks = DistributionServer.GetChunksNumber(fileSize);

            var stream = new FileStream(localFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            var reader = new BinaryReader(stream);
            try
            {

                var chunkData = new byte[DistributionServer.ChunkSizeBytes];
                for (int chunkNumber = 1; chunkNumber <= numberOfChunks; chunkNumber++)
                {
                    // The buffer is reused for every chunk and only its first chunkSize bytes are
                    // valid, which is why chunkSize travels with the whole array.
                    int chunkSize = reader.Read(chunkData, 0, chunkData.Length);
                    if (chunkSize <= 0)
                        return SendFileResults.LocalFileReadError;



                    var result = server.PutFileChunk(remoteDirectory, remoteFileName, fileSize, chunkNumber, chunkData, chunkSize);
                    // Any other result, including ChunkAlreadyReceived, lets the loop go on, so
                    // resending a partly uploaded file passes over chunks the server already
                    // holds.
                    if (result == DistributionServer.PutFileResults.ChunkTooHigh)
                        return SendFileResults.ChunkErrorChunkTooHigh;
                    else if (result == DistributionServer.PutFileResults.WrongChunkSize)
                        return SendFileResults.ChunkErrorWrongSize;
                }
            }
            catch (Exception)
            {
                return SendFileResults.GenericException;
            }
            finally
            {
                reader.Close();
                stream.Close();
            }

            return SendFileResults.OK;
        }

        public static bool FileCRCOK(string localFileName, int fileCRC)
        {
            if (File.Exists(localFileName))
            {

                var crcCalculator = new QUAVORIX.Compression.Checksums.Crc32();

                crcCalculator.Update(localFileName);

                // The checksum is reduced modulo 999999999 before the comparison, so fileCRC must
                // be given in that reduced form; a missing file counts as a mismatch.
                if (crcCalculator.Value % 999999999 == fileCRC)
                    return true;

            }
            return false;
        }

        public static GetFileResults GetFile(IFrontEndDbAccess server, string localFileName, string remoteDirectory, string remoteFileName, int fileCRC, long fileSize)
        {
            int numberOfChunks = DistributionServer.GetChunksNumber(fileSize);

            if (File.Exists(localFileName))
            {

                var crcCalculator = new QUAVORIX.Compression.Checksums.Crc32();

                crcCalculator.Update(localFileName);

                if (crcCalculator.Value % 999999999 == fileCRC)
                    return GetFileResults.OK;
                else
                    File.Delete(localFileName); // replace old file by new one

            }

            var completeFileName = localFileName;
            // Chunks go to a .part! sibling so completeFileName only appears once the download has
            // finished; a leftover from an earlier failed attempt is deleted first.
            localFileName = localFileName + @".part!";

            if (File.Exists(localFileName))
                File.Delete(localFileName);

            var stream = new FileStream(localFileName, FileMode.CreateNew, FileAccess.Write, FileShare.Write);
            var writer = new BinaryWriter(stream);

            var success = true;

            try
            {
                for (int chunkNumber = 1; chunkNumber <= numberOfChunks; chunkNumber++)
                {

                    int chunkSize;
                    byte[] chunkData;

                    var result = server.GetFileChunk(remoteDirectory, remoteFileName, chunkNumber, out chunkData, out chunkSize);

                    // OK chunks are appended in order and FileMissing returns at once. Any other
                    // server result, such as the file still being built, ends the loop as
                    // GenericError. An early return still runs finally, which leaves the .part!
                    // file for the next call to delete.
                    if (result == DistributionServer.GetFileResults.OK)
                    {
                        if (chunkSize > 0)
                            writer.Write(chunkData, 0, chunkSize);
                    }
                    else if (result == DistributionServer.GetFileResults.FileMissing)
                        return GetFileResults.FileMissing;
                    else
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                success = false;
            }
            finally
            {
                writer.Close();
                stream.Close();
            }

            // The temporary file is renamed only on success; on failure it stays until the next
            // GetFile for the same name removes it.
            if (success)
                File.Move(localFileName, completeFileName);



            if (success)
                return GetFileResults.OK;

            return GetFileResults.GenericError;
        }

        public static bool DeleteFile(IFrontEndDbAccess server, string remoteDirectory, string remoteFileName)
        {
            return server.DeleteDistributionFile(remoteDirectory, remoteFileName);
        }
    }
}
