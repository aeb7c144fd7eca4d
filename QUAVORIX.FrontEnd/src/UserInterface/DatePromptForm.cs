using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// Asks one date (and the time when AskTime is set); OK writes it into the parameters.
    /// </summary>
    public class DatePromptForm : Form
    {
        private readonly DateTimePicker datePicker = new DateTimePicker();

        public DatePromptForm()
        {
            Name = "DatePromptForm";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ClientSize = new Size(420, 130);
            Font = new Font("Tahoma", 12f, FontStyle.Bold);
            datePicker.Bounds = new Rectangle(10, 15, 400, 30);
            Controls.Add(datePicker);
            Button btnCancel = new Button { Text = Trl.T("Cancel"), Bounds = new Rectangle(10, 70, 150, 45), BackColor = Color.Red, DialogResult = DialogResult.Cancel };
            Button btnOk = new Button { Text = Trl.T("OK"), Bounds = new Rectangle(260, 70, 150, 45), BackColor = Color.Lime, DialogResult = DialogResult.OK };
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public bool RequestDate(PromptDateParameters p)
        {
            Text = p.Title;
            datePicker.Format = DateTimePickerFormat.Custom;
            datePicker.CustomFormat = p.AskTime
                ? Trl.LocalFormat.DateTimeFormat.ShortDatePattern + " " + Trl.LocalFormat.DateTimeFormat.ShortTimePattern
                : Trl.LocalFormat.DateTimeFormat.ShortDatePattern;
            if (p.DateValue >= datePicker.MinDate && p.DateValue <= datePicker.MaxDate)
                datePicker.Value = p.DateValue;
            if (ShowDialog() != DialogResult.OK)
                return false;
            p.DateValue = p.AskTime ? datePicker.Value : datePicker.Value.Date;
            return true;
        }
    }
}
