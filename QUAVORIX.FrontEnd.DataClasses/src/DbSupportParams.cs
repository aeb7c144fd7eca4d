/*
 * Carries the SMTP settings for support mail, plus a flag for FTP uploads, as public fields bound
 * to columns through DbField.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.Core.DataClasses;

    /// <summary>
    /// Mail settings for support messages. The password is held as read from the row.
    /// </summary>
    public class DbSupportParams : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("smtp_server")]
        public string SMTPServer;
        /// <summary>
        /// Unlike FTPPort in DbSupportFTP, SMTPPort has no Nullable flag.
        /// </summary>
        [DbField("smtp_port")]
        public int SMTPPort;
        [DbField("smtp_username")]
        public string SMTPUserName;
        [DbField("smtp_password")]
        public string SMTPPassword;
        [DbField("enable_ssl")]
        public bool EnableSSL;
        [DbField("mail_sender")]
        public string MailSender;
        /// <summary>
        /// The server details for uploads are kept in DbSupportFTP, not here.
        /// </summary>
        [DbField("ftp_upload")]
        public bool FTPUploadEnabled;
    }
}
