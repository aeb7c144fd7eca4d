using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// Covers the till while its operator pauses. It ends with the card, waiter key, barcode or
    /// operator that arrives through ObjectResult, or with null when Resume is pressed (the sales
    /// logic then asks the operator's login).
    /// </summary>
    public class PauseForm : Form, IObjectResult
    {
        private object objectResult;

        public PauseForm(string currentOperatorCode, string currentOperatorDescription)
        {
            Name = "PauseForm";
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Bounds = UserInterfaceHelper.ApplicationArea;
            BackColor = Color.DarkBlue;
            ForeColor = Color.White;
            Font = new Font("Tahoma", 18f, FontStyle.Bold);
            Label lbl = new Label
            {
                Text = Trl.T("Till paused\nOperator {0} - {1}", currentOperatorCode, currentOperatorDescription),
                TextAlign = ContentAlignment.MiddleCenter,
                Bounds = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height / 2)
            };
            Controls.Add(lbl);
            Button btnResume = new Button
            {
                Text = Trl.T("Resume"),
                BackColor = Color.White,
                ForeColor = Color.DarkBlue,
                Size = new Size(260, 90)
            };
            btnResume.Location = new Point((ClientSize.Width - btnResume.Width) / 2, ClientSize.Height / 2 + 20);
            btnResume.Click += (s, e) => { objectResult = null; DialogResult = DialogResult.OK; };
            Controls.Add(btnResume);
            VisibleChanged += (s, e) => UserInterfaceHelper.UpdateFormsStack(this);
        }

        /// <summary>
        /// Shows the pause over owner and returns what ended it (null for Resume).
        /// </summary>
        public static object ShowPause(string currentOperatorCode, string currentOperatorDescription, IWin32Window owner)
        {
            using (PauseForm f = new PauseForm(currentOperatorCode, currentOperatorDescription))
            {
                f.ShowDialog(owner);
                return f.objectResult;
            }
        }

        public bool AcceptObject(object o)
        {
            return o is CardInfo || o is WaiterKeyInfo || o is BarcodeInfo || o is DbOperator;
        }

        public object ObjectResult
        {
            get { return objectResult; }
            set { objectResult = value; DialogResult = DialogResult.OK; }
        }
    }
}
