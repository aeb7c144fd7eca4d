/*
 * Sets per-row visibility for a drawer count report and, when coins and notes are kept apart,
 * sorts each cash detail row into a coin or note running total that a group footer prints.
 * Envelope labels show only when their envelope number holds a value. The totals rely on the coin
 * flag's BeforePrint running before the detail band's AfterPrint, because AfterPrint reads the
 * visibility that BeforePrint sets.
 */
using System;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;

namespace Report.DrawerCount
{
    public partial class FinalDrawerCountReport : DevExpress.XtraReports.UI.XtraReport
    {
        private void Detail_BeforePrint(object sender, PrintEventArgs e)
        {
            // Both a null and a database null count as no envelope.
            xrlEnvelope.Visible = finalCount["envelope_number"] != null && finalCount["envelope_number"] != DBNull.Value;
            GroupFooter4.Visible = SeparateCoinsAndNotes;
            lbEnvForCoins.Visible = tbEnvForCoins.Visible = finalCount["envelope_number_for_coins"] != null && finalCount["envelope_number_for_coins"] != DBNull.Value;
        }

        private void xrIsCoin_BeforePrint(object sender, PrintEventArgs e)
        {
            if (!SeparateCoinsAndNotes)
                return;
            xrIsCoin.Visible = false;
            // The flag's text holds the row's boolean, so a "False" row stays hidden and is later
            // counted as a note.
            if (xrIsCoin.Text == false.ToString())
                return;
            xrIsCoin.Text = owner.TranslateReport("Is coin");
            xrIsCoin.Visible = true;
        }

        private void dtlCashDetails_AfterPrint(object sender, EventArgs e)
        {
            if (!SeparateCoinsAndNotes)
                return;

            // A hidden coin flag means the row's amount goes to the notes total.
            if (xrIsCoin.Visible == true)
                sumCoins = sumCoins + QUAVORIX.Utilities.SafeConvert.ToDecimal(xrAmount.Text, null);
            else
                sumNotes = sumNotes + QUAVORIX.Utilities.SafeConvert.ToDecimal(xrAmount.Text, null);
        }

        private void GroupFooter4_BeforePrint(object sender, PrintEventArgs e)
        {
            // The "N" format groups digits by the current culture and shows two decimals by
            // default.
            xrTotalCoins.Text = sumCoins.ToString("N");
            xrTotalNotes.Text = sumNotes.ToString("N");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
