/*
 * Shows a yes/no warning titled for GDPR compliance and returns true on No so the caller aborts.
 * Otherwise it traces messageToLog, records it as a GdprUpdate activity and returns false.
 */
using System.Windows.Forms;
using QUAVORIX.Translation;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    public static class GDPRManager
    {
        public static bool AbortOperationDueToGDPRCompliance(string messageToShow, string messageToLog)
        {
            if (QUAVORIXMessageBox.Show(messageToShow, Trl.T("GDPR compliancy"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                return true;
            Trace.Trc(messageToLog);
            ActivityLogManager.Log(DbActivityLog.ActivityTypes.GdprUpdate, null, messageToLog);
            return false;
        }
    }
}
