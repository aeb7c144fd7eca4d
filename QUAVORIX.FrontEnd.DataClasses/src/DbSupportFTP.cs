/*
 * Holds one row of support upload settings as public fields, each bound to a column by its DbField
 * attribute.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.Core.DataClasses;

    /// <summary>
    /// Server and login used for support uploads.
    /// </summary>
    public class DbSupportFTP : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("ftp_server")]
        public string FTPServer;
        [DbField("ftp_username")]
        public string FTPUserName;
        [DbField("ftp_password")]
        public string FTPPassword;
        /// <summary>
        /// FTPPort and FTPPasswd are the only fields here marked Nullable; the other columns carry
        /// no such flag.
        /// </summary>
        [DbField("ftp_port", Nullable = true)]
        public int FTPPort;
        [DbField("ftp_passwd", Nullable = true)]
        public string FTPPasswd;
    }
}
