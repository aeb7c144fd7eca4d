namespace QUAVORIX.SharedData.MailParameters
{
    /// <summary>
    /// Stores data of the SMTP extended data for send data outside the core.
    /// </summary>
    public class SmtpExtendedData :SmtpData
    {
        /// <summary>
        /// MailSent starts as true, so a failure must clear it explicitly.
        /// </summary>
        public string SenderDescription = "";
        public string Subject = "";
        public string Body = "";
        public bool MailSent = true;
        public string ErrorMessage = "";
    }
}
