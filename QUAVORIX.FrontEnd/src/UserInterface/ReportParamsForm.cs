using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// Asks the date range of a report. OK refuses a start date later than the end date; times
    /// are not asked when bookkeeping dates are used.
    /// </summary>
    public class ReportParamsForm : Form
    {
        private readonly Label lblPrompt = new Label();
        private readonly DateTimePicker dateFrom = new DateTimePicker();
        private readonly DateTimePicker dateTo = new DateTimePicker();

        public ReportParamsForm()
        {
            Name = "ReportParamForm";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ClientSize = new Size(420, 260);
            Font = new Font("Tahoma", 12f, FontStyle.Bold);
            lblPrompt.Bounds = new Rectangle(10, 10, 400, 50);
            lblPrompt.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(lblPrompt);
            Controls.Add(new Label { Text = Trl.T("Date from"), Bounds = new Rectangle(10, 70, 400, 24) });
            dateFrom.Bounds = new Rectangle(10, 95, 400, 30);
            Controls.Add(dateFrom);
            Controls.Add(new Label { Text = Trl.T("Date to"), Bounds = new Rectangle(10, 135, 400, 24) });
            dateTo.Bounds = new Rectangle(10, 160, 400, 30);
            Controls.Add(dateTo);
            Button btnCancel = new Button { Text = Trl.T("Cancel"), Bounds = new Rectangle(10, 205, 150, 45), BackColor = Color.Red, DialogResult = DialogResult.Cancel };
            Button btnOk = new Button { Text = Trl.T("OK"), Bounds = new Rectangle(260, 205, 150, 45), BackColor = Color.Lime };
            btnOk.Click += btnOk_Click;
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Needs p.StartDates to hold at least one entry. Returns true and writes the chosen dates
        /// into p only on OK.
        /// </summary>
        public bool ProcessParameters(ReportInputParameters p)
        {
            lblPrompt.Text = p.Message;
            string format = p.UseBookkeepingDate ? Trl.LocalFormat.DateTimeFormat.ShortDatePattern : Trl.LocalFormat.DateTimeFormat.ShortDatePattern + " " + Trl.LocalFormat.DateTimeFormat.ShortTimePattern;
            foreach (DateTimePicker d in new[] { dateFrom, dateTo })
            {
                d.Format = DateTimePickerFormat.Custom;
                d.CustomFormat = format;
                d.Enabled = p.CanEditDate || !p.UseBookkeepingDate;
            }
            dateFrom.Value = p.StartDates[0];
            dateTo.Value = p.EndDate;
            if (ShowDialog() != DialogResult.OK)
                return false;
            p.StartDate = dateFrom.Value;
            p.EndDate = dateTo.Value;
            return true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (dateFrom.Value > dateTo.Value)
            {
                MessageBox.Show(this, Trl.T("End date cannot be higher than starting date."), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
