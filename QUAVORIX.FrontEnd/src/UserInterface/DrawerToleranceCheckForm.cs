using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// Shows the tolerance level of each drawer count part (total, notes, currencies, cards,
    /// vouchers, cheques). Confirm closes with OK; Change values closes with Cancel so the count
    /// can be corrected, and is off when the count can no longer be modified.
    /// </summary>
    public class DrawerToleranceCheckForm : Form
    {
        private readonly DrawerCountTolerance[] checks;

        public DrawerToleranceCheckForm(DrawerCountTolerance[] checks, bool canChangeValues)
        {
            this.checks = checks;
            Name = "DrawerToleranceCheckForm";
            Text = Trl.T("Drawer count tolerance check");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ClientSize = new Size(460, 400);
            Font = new Font("Tahoma", 11f, FontStyle.Bold);

            DbDrawerCountItem.CountType[] types = { DbDrawerCountItem.CountType.Total, DbDrawerCountItem.CountType.Notes, DbDrawerCountItem.CountType.Currencies,
                DbDrawerCountItem.CountType.CreditCards, DbDrawerCountItem.CountType.Vouchers, DbDrawerCountItem.CountType.Cheques };
            string[] captions = { Trl.T("Drawer Total"), Trl.T("Notes and coins"), Trl.T("Currencies"), Trl.T("Credit cards"), Trl.T("Vouchers"), Trl.T("Cheques") };
            for (int i = 0; i < types.Length; i++)
            {
                Controls.Add(new Label { Text = captions[i], Bounds = new Rectangle(10, 10 + i * 45, 220, 38), TextAlign = ContentAlignment.MiddleLeft });
                Label level = new Label { Bounds = new Rectangle(230, 10 + i * 45, 220, 38), TextAlign = ContentAlignment.MiddleCenter, BorderStyle = BorderStyle.FixedSingle };
                if (checks != null)
                    foreach (DrawerCountTolerance t in checks)
                        if (t.CountType == types[i] && t.CurrencyID == 0)
                            ShowLevel(level, t.ToleranceLevel);
                Controls.Add(level);
            }
            if (!canChangeValues)
                Controls.Add(new Label { Text = Trl.T("Drawer count can't be modified anymore"), ForeColor = Color.Red, Bounds = new Rectangle(10, 280, 440, 30), TextAlign = ContentAlignment.MiddleCenter });

            Button btnConfirm = new Button { Text = Trl.T("Confirm"), BackColor = Color.Lime, Bounds = new Rectangle(10, 320, 140, 70), DialogResult = DialogResult.OK };
            Button btnChange = new Button { Text = Trl.T("Change values"), BackColor = Color.Red, Bounds = new Rectangle(160, 320, 140, 70), DialogResult = DialogResult.Cancel, Enabled = canChangeValues };
            Button btnCurrDetails = new Button { Text = Trl.T("Currencies details"), Bounds = new Rectangle(310, 320, 140, 70) };
            btnCurrDetails.Enabled = checks != null && TerminalServer.RemoteDrawerCurrToleranceCheckForm.IsToleranceEnabled(checks);
            btnCurrDetails.Click += btnCurrDetails_Click;
            Controls.Add(btnConfirm);
            Controls.Add(btnChange);
            Controls.Add(btnCurrDetails);
        }

        private static void ShowLevel(Label label, DbDrawerCountTolerance.ToleranceLevel level)
        {
            switch (level)
            {
                case DbDrawerCountTolerance.ToleranceLevel.Ok: label.BackColor = Color.LightGreen; label.Text = Trl.T("Ok"); break;
                case DbDrawerCountTolerance.ToleranceLevel.Warning: label.BackColor = Color.DarkOrange; label.Text = Trl.T("Warning"); break;
                case DbDrawerCountTolerance.ToleranceLevel.Error: label.BackColor = Color.Red; label.Text = Trl.T("Error"); break;
                default: label.Text = Trl.T("Disabled"); break;
            }
        }

        /// <summary>
        /// Lists the level of each currency counted in a foreign currency.
        /// </summary>
        private void btnCurrDetails_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DrawerCountTolerance t in checks)
                if (t.CurrencyID != 0)
                    sb.AppendLine(string.Format("{0}: {1}", t.CurrencyCode, Trl.T(t.ToleranceLevel == DbDrawerCountTolerance.ToleranceLevel.Disabled ? "Disabled" : t.ToleranceLevel.ToString())));
            MessageBox.Show(this, sb.ToString(), Trl.T("Drawer count tolerance check"));
        }
    }
}
