using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.Translation;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Lists the shared printers with their state. Tapping a printer that has a backup switches it
    /// between active and not active (its centers then print on the backup) and tells the caller.
    /// </summary>
    internal class ViewSharedPrintersForm : Form
    {
        public delegate void PrinterActiveChangeDelegate(RFSharedPrinter sharedPrinter);

        public event PrinterActiveChangeDelegate OnPrinterActiveChange;

        /// <summary>
        /// This is the caller's list. Toggling Active changes the caller's RFSharedPrinter objects
        /// directly.
        /// </summary>
        private SortedList<int, RFSharedPrinter> sharedPrinters;
        private ListView lvPrinters;
        private Button btCancel;

        public ViewSharedPrintersForm(SortedList<int, RFSharedPrinter> printers)
        {
            InitializeComponent();
            sharedPrinters = printers;
            SkinHelper.ApplySkinToForm(this);
            UserInterfaceHelper.TranslateForm(this);
            UserInterfaceHelper.CenterWindow(this);
        }

        private void InitializeComponent()
        {
            lvPrinters = new ListView();
            btCancel = new Button();
            SuspendLayout();
            lvPrinters.View = View.Details;
            lvPrinters.FullRowSelect = true;
            lvPrinters.HeaderStyle = ColumnHeaderStyle.None;
            lvPrinters.Columns.Add("", 300);
            lvPrinters.Columns.Add("", 150);
            lvPrinters.Font = new Font(FontFamily.GenericSansSerif, 14f);
            lvPrinters.Location = new Point(10, 10);
            lvPrinters.Size = new Size(480, 330);
            lvPrinters.SelectedIndexChanged += lvPrinters_SelectedIndexChanged;
            btCancel.Location = new Point(340, 350);
            btCancel.Size = new Size(150, 50);
            btCancel.Text = "Close";
            btCancel.Click += btCancel_Click;
            ClientSize = new Size(500, 410);
            Controls.Add(lvPrinters);
            Controls.Add(btCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            Text = "Shared printers";
            Shown += ViewSharedPrintersForm_Shown;
            ResumeLayout(false);
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void ViewSharedPrintersForm_Shown(object sender, EventArgs e)
        {
            lvPrinters.Items.Clear();
            foreach (RFSharedPrinter printer in sharedPrinters.Values)
            {
                ListViewItem item = new ListViewItem(new string[] { printer.SourcePrinter.Description, printer.Active ? Trl.T("Active") : Trl.T("Not Active") });
                item.UseItemStyleForSubItems = false;
                item.SubItems[1].ForeColor = !printer.Active ? Color.Red : (printer.BackupPrinter == null ? Color.Black : Color.ForestGreen);
                item.Tag = printer;
                lvPrinters.Items.Add(item);
            }
        }

        private void lvPrinters_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvPrinters.SelectedItems.Count == 0) return;
            ListViewItem item = lvPrinters.SelectedItems[0];
            RFSharedPrinter printer = item.Tag as RFSharedPrinter;
            // Printers without a backup cannot be toggled; the state changes only while a handler
            // is subscribed, so the row never shows a state the caller was not told about.
            if (printer != null && printer.BackupPrinter != null && OnPrinterActiveChange != null)
            {
                printer.Active = !printer.Active;
                item.SubItems[1].Text = printer.Active ? Trl.T("Active") : Trl.T("Not Active");
                item.SubItems[1].ForeColor = printer.Active ? Color.ForestGreen : Color.Red;
                OnPrinterActiveChange(printer);
            }
            item.Selected = false;
        }
    }
}
