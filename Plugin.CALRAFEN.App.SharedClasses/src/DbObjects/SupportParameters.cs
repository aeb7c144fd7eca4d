/*
 * Maps the mail-sending settings in support_params onto fields: sender, SMTP server, credentials,
 * port and SSL flag. Unlike the order classes, it does not derive from LocalDBClassBase and marks
 * no key field.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.CALRAFEN.App.SharedClasses.DbObjects
{
    [DbTable("support_params")]
    public class SupportParameters
    {
        [DbField("mail_sender")]
        public string MailSender;
        
        [DbField("smtp_server")]
        public string SmtpServer;
        
        [DbField("smtp_username")]
        public string SmtpUserName;
        
        [DbField("smtp_password")]
        public string SmtpPassword;
        
        [DbField("smtp_port")]
        public int SmptPort;
        
        [DbField("enable_ssl")]
        public bool EnableSSL;
    }
}
