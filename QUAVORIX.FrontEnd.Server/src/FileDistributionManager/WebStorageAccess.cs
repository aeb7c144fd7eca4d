/*
 * Implements the storage contract over HTTP for whole-file transfers only: existence and length
 * probes, reading and writing text, and downloading and uploading files through WebClient. Chunked
 * reads and appends, moves, deletes and directory listing throw NotSupportedException. Names are
 * used directly as URLs and are not combined with the repository base directory. Failures are
 * traced and turned into false, zero or an empty string, except in WriteTextFile, which rethrows.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.Server.FileDistributionManager
{
    /// <summary>
    /// This class implements a remote file system access to groups apps.
    /// </summary>
    class WebStorageAccess : StorageAccessBase
    {
        /// <summary>
        /// The base directory is held by the base class and is used here only when DownloadFile
        /// creates the local folder.
        /// </summary>
        internal WebStorageAccess(string repositoryBaseDir)
            : base(repositoryBaseDir)
        {
        }

        public override void AppendChunk(string fileName, byte[] chunkData, int chunkSize)
        {
            //Not available, this class only used to transfer whole files.
            throw new NotSupportedException();
        }

        public override void Delete(string fileName)
        {
            //Not available, this class only used to transfer whole files.
            throw new NotSupportedException();
        }

        public override bool Exists(string fileName)
        {
            // Starts false, so any failure reports the file as absent. This includes the
            // WebException that GetResponse raises for a 404.
            bool result = false;
            try
            {
                using (HttpWebResponse httpResponse = (HttpWebResponse)WebRequest.Create(fileName).GetResponse())
                {
                    result = httpResponse.StatusCode == HttpStatusCode.OK;
                    httpResponse.Close();
                }
            }
            catch (Exception) { }

            return result;
        }

        public override long Length(string fileName)
        {
            // Stays zero on any failure. A response without a Content-Length header yields -1
            // instead.
            long result = 0;

            try
            {
                using (WebResponse response = WebRequest.Create(fileName).GetResponse())
                {
                    result = response.ContentLength;
                    response.Close();
                }
            }
            catch (Exception) { }

            return result;
        }

        public override void Move(string originalFileName, string finalFileName)
        {
            //Not available, this class only used to transfer whole files.
            throw new NotSupportedException();
        }

        public override int ReadChunk(string fileName, long offset, byte[] buffer)
        {
            //Not available, this class only used to transfer whole files.
            throw new NotSupportedException();
        }

        public override string ReadTextFile(string fileName)
        {
            // The download runs as a separate task, but Result blocks, so the caller still waits
            // synchronously.
            return Task<string>.Factory.StartNew(() =>
            {
                using (var webClient = new WebClient())
                {
                    try
                    {
                        return webClient.DownloadString(fileName);
                    }
                    catch (Exception e)
                    {
                        Trace.Trc("WebStorageAccess, Exception ReadTextFile " + fileName + " : " + e.Message);
                    }

                    // The same empty string is returned for an empty file and for a failed
                    // download, so the return value cannot tell them apart.
                    return "";
                }
            }).Result;
        }

        public override void WriteTextFile(string fileName, string text)
        {
            // Wait blocks the caller, and the rethrown exception arrives wrapped in an
            // AggregateException.
            Task.Factory.StartNew(() =>
            {
                using (var webClient = new WebClient())
                {
                    try
                    {
                        webClient.UploadString(fileName, text);
                    }
                    catch (Exception e)
                    {
                        Trace.Trc("WebStorageAccess, Exception WriteTextFile " + fileName + " : " + e.Message);
                        throw;
                    }
                }
            }).Wait();
        }

        public override bool DownloadFile(string sourceUrl, string destinationFileName)
        {
            return Task<bool>.Factory.StartNew(() =>
            {
                using (var webClient = new WebClient())
                {
                    try
                    {
                        FileInfo fileInfo = new FileInfo(destinationFileName);
                        // This check resolves a relative name against the current directory, while
                        // CreateFileDirectory combines it with the repository base directory. For
                        // an absolute name, both give the same folder.
                        if (!Directory.Exists(fileInfo.DirectoryName))
                        {
                            CreateFileDirectory(destinationFileName);
                        }
                        webClient.DownloadFile(sourceUrl, destinationFileName);
                        return true;
                    }
                    catch (Exception e)
                    {
                        Trace.Trc("WebStorageAccess, Exception DownloadFile " + sourceUrl + " into " + destinationFileName + ": " + e.Message);
                    }

                    // Returns true only after the whole file has been written. Any exception is
                    // traced and gives false.
                    return false;
                }
            }).Result;
        }

        public override bool UploadFile(string sourceFileName, string destinationUrl)
        {
            return Task<bool>.Factory.StartNew(() =>
            {
                using (var webClient = new WebClient())
                {
                    try
                    {
                        // WebClient takes the destination address first and the local file path
                        // second.
                        webClient.UploadFile(destinationUrl, sourceFileName);
                        return true;
                    }
                    catch (Exception e)
                    {
                        Trace.Trc("WebStorageAccess, Exception UploadFile " + sourceFileName + " into " + destinationUrl + ": " + e.Message);
                    }

                    return false;
                }
            }).Result;
        }

        public override string[] GetFileNames(string remoteDirectory)
        {
            //Not available, this class only used to transfer whole files.
            throw new NotSupportedException();
        }
    }
}
