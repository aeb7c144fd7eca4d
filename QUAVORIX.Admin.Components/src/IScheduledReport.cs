/*
 * Report over a date range with a shop and a parameter string that is printed, mailed through SMTP
 * to recipients, or saved to a path in an export format.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.SharedData.MailParameters;

namespace QUAVORIX.Admin.Components
{
    public interface IScheduledReport
    {
        string ReportName { get; set; }

        DateTime FromDate { get; set; }

        DateTime ToDate { get; set; }

        /// <summary>
        /// ShopID is write-only, so callers can set it but cannot read it back here.
        /// </summary>
        int ShopID { set; }

        string ReportParameters { get; set; }

        void Print(string printer);

        /// <summary>
        /// Takes no format; which one is used is left to the implementation.
        /// </summary>
        void SendByMail(SmtpData smtp, List<string> mailRecipients);

        void SendByMail(SmtpData smtp, List<string> mailRecipients, ReportExportFormat format);

        void Save(string path, ReportExportFormat format);
    }
}
