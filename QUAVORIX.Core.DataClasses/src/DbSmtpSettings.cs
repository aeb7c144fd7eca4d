/*
 * Maps one row of smtp_settings describing outgoing mail: a sender, a primary server with port,
 * user name, password and SSL flag, and a parallel set of the same five columns suffixed Backup.
 * Unlike DbShop, Code is not marked as a unique key member.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Represent the Database's record of the same name.
    /// </summary>
    [SerializationMap("DbSmtpSettings-6f75c016-61b8-4c1c-b90a-c598c85668ad")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbSmtpSettings")]
    [DbTable("smtp_settings")]
    public class DbSmtpSettings : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code")]
        public string Code;
        [DbField("description")]
        public string Description;
        [DbField("mail_sender")]
        public string MailSender;

        [DbField("smtp_server")]
        public string SMTPServer;
        /// <summary>
        /// Both ports are plain int fields, so an instance that has not been loaded from the
        /// database has port 0 for each server.
        /// </summary>
        [DbField("smtp_port")]
        public int SMTPPort;
        [DbField("smtp_username")]
        public string SMTPUserName;
        [DbField("smtp_password")]
        public string SMTPPassword;
        [DbField("enable_ssl")]
        public bool EnableSSL;

        [DbField("smtp_server_backup")]
        public string SMTPServerBackup;
        [DbField("smtp_port_backup")]
        public int SMTPPortBackup;
        [DbField("smtp_username_backup")]
        public string SMTPUserNameBackup;
        [DbField("smtp_password_backup")]
        public string SMTPPasswordBackup;
        [DbField("enable_ssl_backup")]
        public bool EnableSSLBackup;



        public DbSmtpSettings() {}
    }
}
