using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.Messaging;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Reprints a receipt without the central database: the till (one of the message service's
    /// active queues), the date and the transaction and split numbers are asked, the till sends the
    /// print job, and PrintReceiptForm prints it.
    /// </summary>
    public class PrintReceiptOfflineForm : GenericAdminForm
    {
        private readonly ComboBoxEdit cbTill;
        private readonly DateEdit edDate;
        private readonly SpinEdit edTransNum;
        private readonly SpinEdit edSplitNum;

        public PrintReceiptOfflineForm()
        {
            this.cbTill = new ComboBoxEdit { Name = "cbTill", Location = new Point(150, 15), Size = new Size(220, 20) };
            this.cbTill.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.edDate = new DateEdit { Name = "edDate", Location = new Point(150, 45), Size = new Size(120, 20), EditValue = DateTime.Today };
            this.edTransNum = new SpinEdit { Name = "edTransNum", Location = new Point(150, 75), Size = new Size(120, 20) };
            this.edSplitNum = new SpinEdit { Name = "edSplitNum", Location = new Point(150, 105), Size = new Size(120, 20) };
            var btnPrint = new SimpleButton { Name = "btnPrint", Text = "Print", Location = new Point(214, 145), Size = new Size(75, 25) };
            var btnClose = new SimpleButton { Name = "btnClose", Text = "Close", Location = new Point(295, 145), Size = new Size(75, 25) };
            btnPrint.Click += this.btnPrint_Click;
            btnClose.Click += (sender, e) => this.Close();
            this.Controls.AddRange(new Control[]
            {
                new LabelControl { Name = "lblTill", Text = "Till", Location = new Point(12, 18) }, this.cbTill,
                new LabelControl { Name = "lblDate", Text = "Transaction date", Location = new Point(12, 48) }, this.edDate,
                new LabelControl { Name = "lblTransNum", Text = "Transaction number", Location = new Point(12, 78) }, this.edTransNum,
                new LabelControl { Name = "lblSplitNum", Text = "Split number", Location = new Point(12, 108) }, this.edSplitNum,
                btnPrint, btnClose
            });
            this.ClientSize = new Size(385, 185);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = this.MaximizeBox = false;
            this.Name = "PrintReceiptOfflineForm";
            this.MenuText = "Print receipt (offline)";
            this.Text = "Print receipt from the till";
            this.RibbonPageName = "Bookkeeping";
            this.RibbonPageGroupName = "Sales";
            this.Load += this.PrintReceiptOfflineForm_Load;
        }

        private void PrintReceiptOfflineForm_Load(object sender, EventArgs e)
        {
            Globals.TranslateForm(this);
            this.cbTill.Properties.Items.Clear();
            if (Admin.MS == null)
                return;
            foreach (MessageQueueManager queue in Admin.MS.ActiveQueues)
                this.cbTill.Properties.Items.Add(new TillItem(queue));
            if (this.cbTill.Properties.Items.Count > 0)
                this.cbTill.SelectedIndex = 0;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            var till = this.cbTill.SelectedItem as TillItem;
            if (till == null)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("No till selected"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string job = ReceiptPrinter.GetJobData(till.TillID, Convert.ToDateTime(this.edDate.EditValue), Convert.ToInt32(this.edTransNum.Value), Convert.ToInt32(this.edSplitNum.Value));
            if (job == null)
                return;
            using (var printReceiptForm = new PrintReceiptForm())
            {
                printReceiptForm.Setup(job, Admin.DefaultInvoiceCopies);
                printReceiptForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// A till of the list: its ID and, as text, its code and description.
        /// </summary>
        private class TillItem
        {
            public readonly int TillID;
            private readonly string text;

            public TillItem(MessageQueueManager queue)
            {
                this.TillID = queue.TillID;
                this.text = queue.TillCode + " " + queue.TillDescription;
            }

            public override string ToString()
            {
                return this.text;
            }
        }
    }
}
