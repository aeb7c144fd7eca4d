using System;
using System.Data;
using System.Linq;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.SharedData.MailParameters
{
    /// <summary>
    /// Adds the ftp_upload flag to the SMTP settings read from support_params.
    /// </summary>
    public class SupportParameters :SMTPSettings
    {
        // Fields not in SMTPSettings
        public bool FTPUploadEnabled;

        /// <summary>
        /// The SQL string that returns this from the database as support_params table. Please check in Backoffice that the resultset is correct for this method.
        /// </summary>
        public static readonly string SqlSupportParameters = SqlTableWithSmtpParams("support_params", "ftp_upload");

        public SupportParameters(DataTable supportTable)
            : base(supportTable)
        {
            // ParseAdditionalFields runs only after the base constructor has filled SmtpTable, and
            // it is skipped when there is no row.
            if (SmtpTable == null || SmtpTable.Rows.Count == 0)
                return;

            ParseAdditionalFields(SmtpTable.Rows[0]);
        }

        public SupportParameters(GenericDbCommand cmd)
            : base(cmd, SqlSupportParameters)
        {
            if (SmtpTable == null || SmtpTable.Rows.Count == 0)
                return;

            ParseAdditionalFields(SmtpTable.Rows[0]);
        }

        sealed override protected void ParseAdditionalFields(DataRow supportRow)
        {
            if (supportRow == null)
                return;

            // Parse support_params.
            FTPUploadEnabled = supportRow.Table.Columns.Contains("ftp_upload") ? SafeConvert.ToBoolean(supportRow["ftp_upload"]) : false;
        }

        /// <summary>
        /// Determines whether the support settings are valid.
        /// </summary>
        public bool AreSupportSettingsValid()
        {
            // Stricter than AreSmtpSettingsValid, because the user name, password and sender must
            // all be set as well.
            return !string.IsNullOrEmpty(SMTPServer) && !string.IsNullOrEmpty(SMTPUserName) && !string.IsNullOrEmpty(SMTPPassword) && !string.IsNullOrEmpty(MailSender);
        }


    }
}
