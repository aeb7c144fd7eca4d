/*
 * Asks the cashier to confirm a customer's age for a sale by typing a birth date as eight digits
 * on an on-screen numpad. The numpad writes into a hidden text box, and every change is checked
 * digit by digit. Rejected digits are removed with a beep, and accepted digits are shown in a
 * day.month.year mask. A complete date on or before the minimum date closes the dialog with OK at
 * once; otherwise the cashier chooses Sale allowed or Sale denied. ObjectResult gives the parsed
 * birth date, or DateTime.MinValue while no full valid date is entered.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd
{
    public partial class ConfirmAgeForm : Form, IObjectResult
    {
        /// <summary>
        /// The latest birth date that meets the age limit, set by Setup; for a minimumAge of 18 it
        /// is today's date moved back 18 years.
        /// </summary>
        private DateTime minimumDate;
        private DateTime birthDate;

        public ConfirmAgeForm() { InitializeComponent(); }

        /// <summary>
        /// Must be called before the form is shown. It fills the label's format placeholder, so a
        /// second call would find no placeholder left to fill.
        /// </summary>
        public void Setup(int minimumAge)
        {
            this.minimumDate = DateTime.Today.AddYears(-minimumAge);
            UserInterfaceHelper.TranslateForm(this);
            UserInterfaceHelper.CenterWindow(this);
            SkinHelper.ApplySkinToForm(this);
            this.btnOk.SkipSkinElement(UserInterface.Controls.PosButton2.SkinElements.ImageActive, true);
            this.btnCancel.SkipSkinElement(UserInterface.Controls.PosButton2.SkinElements.ImageActive, true);
            this.edBirthDate.Select(0, 0);
            this.lblExpectedBirtdate.Text = string.Format(this.lblExpectedBirtdate.Text, this.minimumDate);
        }

        private void ChoosePrintJobForm_VisibleChanged(object sender, EventArgs e)
        {
            UserInterfaceHelper.UpdateFormsStack(this);
        }

        /// <summary>
        /// Parses the hidden box as exactly ddMMyyyy in the invariant culture; the method returns
        /// false on any text that is not a real calendar date.
        /// </summary>
        private bool GetBirthdate(out DateTime date) { return DateTime.TryParseExact(tmpTextBox.Text, "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date); }

        private void btnOk_Click(object sender, EventArgs e) { this.DialogResult = DialogResult.OK; }

        /// <summary>
        /// Ignore marks a sale denied although the entered date meets the age limit; Cancel covers
        /// a denial with no valid date or with an underage date.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DateTime date;
            if (GetBirthdate(out date) && date <= minimumDate) this.DialogResult = DialogResult.Ignore;
            else this.DialogResult = DialogResult.Cancel;
        }

        private void posNumpad_EscPressed(object sender, EventArgs e)
        {
            // The first Escape clears any input; only Escape on an empty entry aborts the dialog.
            if (tmpTextBox.Text != "") tmpTextBox.Text = "";
            else this.DialogResult = DialogResult.Abort;
        }

        private void tmpTextBox_TextChanged(object sender, EventArgs e)
        {
            string s = tmpTextBox.Text;
            bool tooBigDigit = false;

            // Each block checks the newest digit against the digits typed so far: a day tens digit
            // of at most 3, a day of 01 to 31, a month tens digit of at most 1, a month of 01 to
            // 12 with day limits for 30-day months and February, a year starting with 1 or 2, and
            // a century of 19 or 20. For example, typing 3 then 2 gives day 32, which is rejected
            // and trimmed back to 3.
            if (s.Length > 0) if (Convert.ToInt32(s[0].ToString()) > 3) tooBigDigit = true;
            if (!tooBigDigit && s.Length > 1) { int day; int.TryParse(s.Substring(0, 2), out day); if (day == 0 || day > 31) tooBigDigit = true; }
            if (!tooBigDigit && s.Length > 2) if (Convert.ToInt32(s[2].ToString()) > 1) tooBigDigit = true;
            if (!tooBigDigit && s.Length > 3)
            {
                int month, day;
                int.TryParse(s.Substring(2, 2), out month);
                if (month == 0 || month > 12) tooBigDigit = true;
                int.TryParse(s.Substring(0, 2), out day);
                switch (month)
                {
                    case 4:
                    case 6:
                    case 9:
                    case 11: if (day > 30) tooBigDigit = true; break;
                    case 2: if (day > 29) tooBigDigit = true; break;
                }
            }
            if (!tooBigDigit && s.Length > 4)
            { //date				
                if (s[4] != '1' && s[4] != '2') tooBigDigit = true;
            }
            if (s.Length > 5)
            {
                int year;
                int.TryParse(s.Substring(4, 2), out year);
                if (year < 19 || year > 20) tooBigDigit = true;
            }

            // Only the full eight digits are parsed, which also rejects days such as the 29th of
            // February in a non-leap year that pass the digit checks.
            if (s.Length == 8)
            {
                //end of input

                DateTime date;
                if (!GetBirthdate(out date)) tooBigDigit = true;
                else
                {
                    birthDate = date;
                    if (date <= minimumDate)
                    {
                        this.btnOk.BackColor = System.Drawing.Color.LightGreen;
                        this.btnOk.ForeColor = System.Drawing.Color.Black;
                        this.btnOk.Enabled = true;
                        this.btnCancel.BackColor = System.Drawing.Color.DarkGray;
                        this.btnCancel.ForeColor = System.Drawing.Color.White;
                        this.btnCancel.Enabled = false;
                        // A qualifying date closes the dialog with OK right away, without waiting
                        // for the cashier.
                        this.btnOk_Click(null, null);
                    }
                    else
                    {
                        this.btnOk.BackColor = System.Drawing.Color.DarkGray;
                        this.btnOk.ForeColor = System.Drawing.Color.White;
                        this.btnOk.Enabled = false;
                        this.btnCancel.BackColor = System.Drawing.Color.Red;
                        this.btnCancel.ForeColor = System.Drawing.Color.Black;
                        this.btnCancel.Enabled = true;
                    }
                }
            }

            if (tooBigDigit)
            {
                // Only the newest digit is removed, since the earlier digits passed these checks
                // on previous calls.
                s = s.Substring(0, s.Length - 1);
            }
            // Anything shorter than a full date resets the result and restores both buttons to
            // their default enabled colors, including when an eight-digit entry has just been
            // trimmed.
            if (s.Length < 8)
            {
                this.birthDate = DateTime.MinValue;
                this.btnOk.BackColor = System.Drawing.Color.DarkGreen;
                this.btnOk.ForeColor = System.Drawing.Color.White;
                this.btnOk.Enabled = true;
                this.btnCancel.BackColor = System.Drawing.Color.DarkRed;
                this.btnCancel.ForeColor = System.Drawing.Color.White;
                this.btnCancel.Enabled = true;
            }

            if (tooBigDigit)
            {
                QUAVORIX.Utilities.Sound.Play(System.Media.SystemSounds.Asterisk);
                // Writing the trimmed text raises TextChanged again, and that second pass redraws
                // the mask, so this pass returns without drawing.
                tmpTextBox.Text = s;
                return;
            }

            StringBuilder text = new StringBuilder("__.__.____");
            int cursor = 0;

            // Copies the digits into the mask, skipping the dots, and puts the cursor after the
            // last digit, stepping over a following dot: 0305 becomes 03.05.____ with the cursor
            // at index 6.
            for (int to = 0, from = 0; to < text.Length; to++) if (text[to] != '.' && from < s.Length)
                {
                    text[to] = s[from++];
                    cursor = to + 1;
                    if (cursor < text.Length && text[cursor] == '.') cursor++;
                }

            this.edBirthDate.Text = text.ToString();
            this.edBirthDate.Select(cursor, 0);
        }

        /// <summary>
        /// Only barcode data is accepted as an incoming object for this dialog.
        /// </summary>
        public bool AcceptObject(object o)
        {
            return o is BarcodeInfo;
        }

        public object ObjectResult
        {
            get
            {
                return birthDate;
            }
            // The setter ignores its value; the result always comes from the typed date.
            set
            {
            }
        }
    }
}
