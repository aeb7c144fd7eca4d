using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Shows the data of one suspended bill of a table. OK opens the bill; Cancel goes back to the
    /// choice of the bill when the table holds more than one.
    /// </summary>
    public class InfoTableForm : Form
    {
        private readonly BLogic _bl;
        private readonly TableDisplayDataContainer _data;
        private Label lblInfo;
        private Button btnOK;
        private Button btnCancel;

        public InfoTableForm(BLogic bl, TableDisplayDataContainer data)
        {
            _bl = bl;
            _data = data;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblInfo = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            lblInfo.Location = new Point(10, 10);
            lblInfo.Size = new Size(380, 230);
            lblInfo.Font = new Font(FontFamily.GenericSansSerif, 12f);
            btnOK.Location = new Point(10, 250);
            btnOK.Size = new Size(185, 50);
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.Location = new Point(205, 250);
            btnCancel.Size = new Size(185, 50);
            btnCancel.DialogResult = DialogResult.Cancel;
            ClientSize = new Size(400, 310);
            Controls.AddRange(new Control[] { lblInfo, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ResumeLayout(false);
        }

        /// <summary>
        /// Picks the bill (the operator chooses when the table holds more than one) and fills the
        /// form with its data. Returns null when there is no bill or the choice was left.
        /// </summary>
        public DbSuspendedTable SetupForm()
        {
            if (_data.SuspendedData == null || _data.SuspendedData.Count == 0) return null;

            DbSuspendedTable bill = _data.SuspendedData[0];
            if (_data.SuspendedData.Count > 1)
            {
                ChoiceGridParameters choice = new ChoiceGridParameters(Trl.T("Select the bill"), true, false);
                foreach (DbSuspendedTable st in _data.SuspendedData)
                    choice.AddItem(Trl.T("Bill {0}  {1:N}", st.BillNum, st.Subtotal), st);
                bill = _bl.ChoiceGrid(choice) as DbSuspendedTable;
                if (bill == null) return null;
            }

            DbOperator op = _bl.DB.GetOperatorByID(bill.LastOperationOperatorID);
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Trl.T("Table: {0}", _data.TableData != null ? _data.TableData.Description : bill.TableID.ToString()));
            sb.AppendLine(Trl.T("Bill: {0}", bill.BillNum));
            if (!string.IsNullOrEmpty(bill.TemporaryDescription)) sb.AppendLine(bill.TemporaryDescription);
            sb.AppendLine(Trl.T("Guests: {0}", bill.GuestsNum));
            sb.AppendLine(Trl.T("Articles: {0}", bill.ArticlesCount));
            sb.AppendLine(Trl.T("Subtotal: {0}", bill.Subtotal.ToString(Trl.CurrencyFormatString, Trl.LocalFormat)));
            sb.AppendLine(Trl.T("Opened: {0:g}", bill.CreationTimestamp));
            sb.AppendLine(Trl.T("Last operation: {0:g} {1}", bill.LastOperationTimestamp, op != null ? op.Description : ""));
            sb.AppendLine(Trl.T("Preprints: {0}", bill.PreprintCount));
            lblInfo.Text = sb.ToString();
            Text = Trl.T("Table information");
            btnOK.Text = Trl.T("Open");
            btnCancel.Text = Trl.T("Cancel");
            return bill;
        }
    }
}
