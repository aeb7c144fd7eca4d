using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.SharedData.MailParameters
{
    /// <summary>
    /// Stores data of the SMTP and E-Mails section of the Core Parameters in QUAVORIX.
    /// </summary>
    public class SMTPSettings
    {
        /// <summary>
        /// The e-mail sender
        /// </summary>
        public string MailSender;

        /// <summary>
        /// The SMTP outgoing mail server
        /// </summary>
        public string SMTPServer;

        /// <summary>
        /// The SMTP port
        /// </summary>
        public int SMTPPort;

        /// <summary>
        /// The SMTP username
        /// </summary>
        public string SMTPUserName;

        /// <summary>
        /// The SMTP password
        /// </summary>
        public string SMTPPassword;

        /// <summary>
        /// Whether SSL is required
        /// </summary>
        public bool EnableSSL;

        /// <summary>
        /// Backup SMTP Server
        /// </summary>
        public string SMTPServerBackup;

        /// <summary>
        /// Backup SMTP Port
        /// </summary>
        public int SMTPPortBackup;

        /// <summary>
        /// Backup SMTP Username
        /// </summary>
        public string SMTPUserNameBackup;

        /// <summary>
        /// Backup SMTP Password
        /// </summary>
        public string SMTPPasswordBackup;

        /// <summary>
        /// Whether backup SSL is required
        /// </summary>
        public bool EnableSSLBackup;

        /// <summary>
        /// SQL statement: table with SMTP params field and optional fields.
        /// </summary>
        /// <param name="tableName">Name of the table. Note provided values will not be protected. Use with caution.</param>
        /// <param name="fields">The fields.</param>
        /// <returns></returns>
        public static string SqlTableWithSmtpParams(string tableName, params string[] fields)
        {
            // The table name and field names are pasted in as they are. The query always reads the
            // row with id 0, and the LEFT JOIN leaves the SMTP columns NULL when there is no
            // linked smtp_settings row.
            return new StringBuilder("SELECT ")
                .Append(fields == null ? String.Empty : string.Concat(fields.ToList().Select(x => " sp." + x + ", ").ToArray())).Append(' ')
                .Append("ss.mail_sender, ss.smtp_server, ss.smtp_username, ss.smtp_password, ss.smtp_port, ss.enable_ssl, ")
                .Append("ss.smtp_server_backup, ss.smtp_username_backup, ss.smtp_password_backup, ss.smtp_port_backup , ss.enable_ssl_backup ")
                .Append("FROM ").Append(tableName).Append(" sp ")
                .Append("LEFT JOIN smtp_settings ss on ss.id = sp.smtp_settings_id ")
                .Append("WHERE sp.id = 0").ToString();
        }

        /// <summary>
        /// SQL statement: table with SMTP params field and optional fields by smtp_settings.id.
        /// </summary>
        /// <param name="tableName">Name of the table. Note provided values will not be protected. Use with caution.</param>
        /// <param name="smtpSettingsId">The smtp_settings foreign key.</param>
        /// <param name="fields">The fields.</param>
        /// <returns></returns>
        public static string SqlTableWithSmtpParamsById(string tableName, int smtpSettingsId = 0, params string[] fields)
        {
            // Same query as SqlTableWithSmtpParams, but it filters sp.id by the given value. Note
            // that it filters the parameters table's id, not smtp_settings.id.
            return new StringBuilder("SELECT ")
                .Append(fields == null ? String.Empty : string.Concat(fields.ToList().Select(x => " sp." + x + ", ").ToArray())).Append(' ')
                .Append("ss.mail_sender, ss.smtp_server, ss.smtp_username, ss.smtp_password, ss.smtp_port, ss.enable_ssl, ")
                .Append("ss.smtp_server_backup, ss.smtp_username_backup, ss.smtp_password_backup, ss.smtp_port_backup , ss.enable_ssl_backup ")
                .Append("FROM ").Append(tableName).Append(" sp ")
                .Append("LEFT JOIN smtp_settings ss on ss.id = sp.smtp_settings_id ")
                .Append("WHERE sp.id = ").Append(smtpSettingsId).ToString();
        }

        /// <summary>
        /// Lets subclasses build an empty instance. SmtpTable stays null.
        /// </summary>
        protected SMTPSettings()
        {
        }

        /// <summary>
        /// Initialize from a DataTable result set.
        /// </summary>
        /// <param name="smtpTable">The result set.</param>
        public SMTPSettings(DataTable smtpTable)
        {
            // SmtpTable is kept even when it is empty, so subclasses can test it before reading
            // their own fields.
            this.SmtpTable = smtpTable;
            if (smtpTable == null || smtpTable.Rows.Count == 0)
                return;

            // Only the first row is read, and any later rows are ignored.
            ParseSMTPSettings(smtpTable.Rows[0]);
        }

        /// <summary>
        /// Initialize from database data.
        /// </summary>
        /// <param name="cmd">The database connection helper.</param>
        /// <param name="sql">The custom SQL statement. Please refer to SqlTableWithSmtpParams().</param>
        public SMTPSettings(GenericDbCommand cmd, string sql)
        {
            // A null command leaves every field at its default, so AreSmtpSettingsValid returns
            // false.
            if (cmd == null)
                return;

            try
            {
                cmd.CommandText = sql;
                this.SmtpTable = cmd.ExecuteDataTable();
                if (this.SmtpTable == null || SmtpTable.Rows.Count == 0)
                    return;

                ParseSMTPSettings(this.SmtpTable.Rows[0]);
            }
            catch (Exception ex)
            {
                // The exception is logged together with the SQL and then rethrown, so the caller
                // still sees the failure.
                Trace.LogException(ex, "Error: Initialize SMTPSettings - sql: " + sql);
                throw;
            }
        }

        /// <summary>
        /// A missing column gives an empty string, 0 or false, so a narrower query still loads
        /// without errors.
        /// </summary>
        void ParseSMTPSettings(DataRow smtpRow)
        {
            if (smtpRow == null)
                return;

            // Primary
            MailSender = smtpRow.Table.Columns.Contains("mail_sender") ? SafeConvert.ToString(smtpRow["mail_sender"]) : String.Empty;
            SMTPServer = smtpRow.Table.Columns.Contains("smtp_server") ? SafeConvert.ToString(smtpRow["smtp_server"]) : String.Empty;
            SMTPPort = smtpRow.Table.Columns.Contains("smtp_port") ? SafeConvert.ToInt32(smtpRow["smtp_port"]) : 0;
            SMTPUserName = smtpRow.Table.Columns.Contains("smtp_username") ? SafeConvert.ToString(smtpRow["smtp_username"]) : String.Empty;
            SMTPPassword = smtpRow.Table.Columns.Contains("smtp_password") ? SafeConvert.ToString(smtpRow["smtp_password"]) : String.Empty;
            EnableSSL = smtpRow.Table.Columns.Contains("enable_ssl") ? SafeConvert.ToBoolean(smtpRow["enable_ssl"]) : false;

            // Backup
            SMTPServerBackup = smtpRow.Table.Columns.Contains("smtp_server_backup") ? SafeConvert.ToString(smtpRow["smtp_server_backup"]) : String.Empty;
            SMTPPortBackup = smtpRow.Table.Columns.Contains("smtp_port_backup") ? SafeConvert.ToInt32(smtpRow["smtp_port_backup"]) : 0;
            SMTPUserNameBackup = smtpRow.Table.Columns.Contains("smtp_username_backup") ? SafeConvert.ToString(smtpRow["smtp_username_backup"]) : String.Empty;
            SMTPPasswordBackup = smtpRow.Table.Columns.Contains("smtp_password_backup") ? SafeConvert.ToString(smtpRow["smtp_password_backup"]) : String.Empty;
            EnableSSLBackup = smtpRow.Table.Columns.Contains("enable_ssl_backup") ? SafeConvert.ToBoolean(smtpRow["enable_ssl_backup"]) : false;
        }

        /// <summary>
        /// Does nothing here. It is not called from the base constructors, so subclasses must call
        /// it after base construction, once their own fields can be set.
        /// </summary>
        virtual protected void ParseAdditionalFields(DataRow supportRow) { }

        /// <summary>
        /// SmtpTable is the result set the settings were read from (if any). By default it is null.
        /// </summary>
        protected DataTable SmtpTable;

        /// <summary>
        /// Determines whether the SMTP settings points to an existing server.
        /// </summary>
        public bool AreSmtpSettingsValid()
        {
            // Only the primary server is checked. Backup settings are never considered.
            return !string.IsNullOrEmpty(SMTPServer);
        }

        /// <summary>
        /// Determines whether the server requires authentication, based on the SmtpUserName.
        /// </summary>
        public bool ServerRequiresAuthentication()
        {
            return !string.IsNullOrEmpty(SMTPUserName);
        }

        /// <summary>
        /// Sends an e-mail.
        /// </summary>
        /// <param name="mailToSend">The mail to send.</param>
        /// <returns></returns>
        public bool SendEmail(MailMessage mailToSend)
        {
            // Returns false when the server, sender or message is missing, or when Send throws.
            // Exceptions are logged, not thrown.
            bool result = true;

            if (!String.IsNullOrEmpty(SMTPServer)
                && !String.IsNullOrEmpty(MailSender)
                && mailToSend != null
                )
            {
                Trace.Log("Sending e-mail...");
                SmtpClient smtp = null;
                try
                {
                    smtp = new SmtpClient(SMTPServer);
                    // A port of zero or less keeps the SmtpClient default port.
                    if (SMTPPort > 0)
                        smtp.Port = SMTPPort;
                    if (EnableSSL)
                        smtp.EnableSsl = EnableSSL;

                    NetworkCredential SMTPUserInfo;
                    // Credentials are used only when both user and password are set. Otherwise
                    // empty credentials are assigned.
                    if (!string.IsNullOrEmpty(this.SMTPUserName) && !string.IsNullOrEmpty(this.SMTPPassword))
                        SMTPUserInfo = new NetworkCredential(this.SMTPUserName, this.SMTPPassword);
                    else
                        SMTPUserInfo = new NetworkCredential();
                    smtp.Credentials = SMTPUserInfo;

                    smtp.Send(mailToSend);
                }
                catch (Exception x)
                {
                    Trace.LogException(x);
                    result = false;
                }
                finally
                {
                    smtp?.Dispose();
                }
            }
            else
            {
                Trace.Log("Sending e-mail failed: argument null or empty");
                result = false;
            }
            return result;
        }

        #region SendEmail overloaded methods

        /// <summary>
        /// Sends an email using the current SMTPSettings.
        /// </summary>
        /// <param name="emailRecipient">The address to send the email to.</param>
        /// <param name="subject">The email subject.</param>
        /// <param name="body">The email body.</param>
        /// <param name="attachmentFileNames">The attachment file names.</param>
        /// <param name="tracefunction">The trace function to use in case of errors.</param>
        /// <param name="logExceptionFunction">The exception logging function to use in case of errors.</param>
        /// <param name="isBodyHtml">Whether the body is HTML.</param>
        /// <param name="useBackup">Whether to use the backup server.</param>
        /// <returns></returns>
        public bool SendEmail(string emailRecipient, string subject, string body,
            string[] attachmentFileNames = null,
            Action<string> tracefunction = null, Action<Exception> logExceptionFunction = null,
            bool isBodyHtml = false,
            bool useBackup = false)
        {
            // The sender address is always the primary MailSender, even when the backup server is
            // used.
            if (useBackup)
            {
                return Email.SendEmail(SMTPServerBackup, EnableSSLBackup, SMTPUserNameBackup, SMTPPasswordBackup,
                    MailSender, new string[] { emailRecipient }, subject, body, SMTPPortBackup,
                    attachmentFileNames, tracefunction, logExceptionFunction, isBodyHtml);
            }
            else
            {
                return Email.SendEmail(SMTPServer, EnableSSL, SMTPUserName, SMTPPassword,
                    MailSender, new string[] { emailRecipient }, subject, body, SMTPPort,
                    attachmentFileNames, tracefunction, logExceptionFunction, isBodyHtml);
            }
        }

        /// <summary>
        /// Sends an email using the current SMTPSettings.
        /// </summary>
        /// <param name="emailRecipients">The addresses to send the email to.</param>
        /// <param name="subject">The email subject.</param>
        /// <param name="body">The email body.</param>
        /// <param name="attachmentFileNames">The attachment file names.</param>
        /// <param name="tracefunction">The trace function to use in case of errors.</param>
        /// <param name="logExceptionFunction">The exception logging function to use in case of errors.</param>
        /// <param name="isBodyHtml">Whether the body is HTML.</param>
        /// <param name="useBackup">Whether to use the backup server.</param>
        /// <returns></returns>
        public bool SendEmail(string[] emailRecipients, string subject, string body,
            string[] attachmentFileNames = null,
            Action<string> tracefunction = null, Action<Exception> logExceptionFunction = null,
            bool isBodyHtml = false,
            bool useBackup = false)
        {
            if (useBackup)
            {
                return Email.SendEmail(SMTPServerBackup, EnableSSLBackup, SMTPUserNameBackup, SMTPPasswordBackup,
                    this.MailSender, emailRecipients, subject, body, SMTPPortBackup,
                    attachmentFileNames, tracefunction, logExceptionFunction, isBodyHtml);
            }
            else
            {
                return Email.SendEmail(SMTPServer, EnableSSL, SMTPUserName, SMTPPassword,
                    this.MailSender, emailRecipients, subject, body, SMTPPort,
                    attachmentFileNames, tracefunction, logExceptionFunction, isBodyHtml);
            }
        }
        #endregion
    }
}
