using System;
using System.IO;
using System.Net;

namespace QUAVORIX.Utilities.Helpers
{
    /// <summary>
    /// Uploads files to an FTP server; paths are relative to the login folder, with '/' between
    /// folders.
    /// </summary>
    public class FTPClient
    {
        private readonly string _host;
        private readonly int _port;
        private readonly NetworkCredential _credential;

        public FTPClient(string host, int port, string userName, string password)
        {
            _host = host;
            _port = port;
            _credential = new NetworkCredential(userName, password);
        }

        private FtpWebRequest CreateRequest(string path, string method)
        {
            var request = (FtpWebRequest)WebRequest.Create(new UriBuilder("ftp", _host, _port, path.Replace('\\', '/')).Uri);
            request.Method = method;
            request.Credentials = _credential;
            return request;
        }

        /// <summary>
        /// Creates the folder; one that already exists is no error.
        /// </summary>
        public bool CreateDirectory(string path)
        {
            try
            {
                using (CreateRequest(path, WebRequestMethods.Ftp.MakeDirectory).GetResponse())
                {
                    return true;
                }
            }
            catch (WebException ex) when (ex.Response is FtpWebResponse response && response.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
            {
                return false;
            }
        }

        public bool UploadFile(string remotePath, string localFileName, out string error)
        {
            error = null;
            try
            {
                FtpWebRequest request = CreateRequest(remotePath, WebRequestMethods.Ftp.UploadFile);
                request.UseBinary = true;
                using (Stream source = File.OpenRead(localFileName))
                using (Stream target = request.GetRequestStream())
                {
                    source.CopyTo(target);
                }
                using (var response = (FtpWebResponse)request.GetResponse())
                {
                    return response.StatusCode == FtpStatusCode.ClosingData || response.StatusCode == FtpStatusCode.FileActionOK;
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }
    }
}
