namespace QUAVORIX.SharedData.MailParameters
{
    /// <summary>
    /// Stores data of the SMTP and E-Mails section of the Core Parameters in QUAVORIX.
    /// </summary>
    public class SmtpData
    {
        /// <summary>
        /// The e-mail sender
        /// </summary>
        public string MainSender = "";

        /// <summary>
        /// The SMTP outgoing mail server
        /// </summary>
        public string SmtpServer = "";

        /// <summary>
        /// The SMTP port
        /// </summary>
        public int SmtpPort;

        /// <summary>
        /// The SMTP username
        /// </summary>
        public string SmtpUserName = "";

        /// <summary>
        /// The SMTP password
        /// </summary>
        public string SmtpPassword = "";

        /// <summary>
        /// Whether SSL is required
        /// </summary>
        public bool EnableSSL;
    }
}
