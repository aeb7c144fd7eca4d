/*
 * Exports stored electronic journals to disk as one text file per till per day, plus a checksum
 * file beside each. The user picks a base folder, a filename pattern in which {0} is the journal
 * date, {1} the shop code and {2} the till code, and a date range. TestFilenamePattern checks the
 * pattern when the form loads, whenever the pattern box loses focus, and again before each export.
 * The export then queries each day in turn, turns every row's compressed bytes into text and
 * writes it under the base folder, all on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.Compression;
using QUAVORIX.Compression.Checksums;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Summary description for ExportJournalsForm.
    /// </summary>
    public class ExportJournalsForm : GenericAdminForm
    {
        private SimpleButton btnClose;
        private SimpleButton btnExport;
        private QUAVORIXLabelControl lblCurrentFileName;
        private GroupControl pnlExportPath;
        private SimpleButton btnBrowse;
        private TextEdit edDirectory;
        private FolderBrowserDialog folderBrowserDialog;
        private GroupControl pnlJournalFilename;
        private QUAVORIXLabelControl lblFilenameExample;
        private TextEdit edFilenamePattern;
        private QUAVORIXLabelControl label1;
        /// <summary>
        /// Both date editors are read twice: DbValue to detect an empty field, DateTime to drive
        /// the day loop.
        /// </summary>
        private DbDateEdit edDateTo;
        private DbDateEdit edDateFrom;
        private QUAVORIXLabelControl lblDateFrom;
        private QUAVORIXLabelControl label2;
        /// <summary>
        /// Stays null unless something assigns it, which Dispose checks before disposing it.
        /// </summary>
        private IContainer components = null;

        public ExportJournalsForm()
        {
            // Sets the defaults the rest of the form relies on: base folder c:\temp and the
            // year\Shop\Till\Journal date pattern.
            InitializeComponent();
        }

        /// <summary>
        /// The pattern is checked on load so the example label shows the resulting path before the
        /// user edits anything.
        /// </summary>
        private void ImportJournalsForm_Load(object sender, EventArgs e)
        {
            Globals.TranslateForm(this);
            TestFilenamePattern();
            // The default range covers the last month up to today, both ends included.
            edDateFrom.DateTime = DateTime.Today.AddMonths(-1);
            edDateTo.DateTime = DateTime.Today;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The browser starts at the folder currently typed in, so the default c:\temp is
            // preselected on first use.
            folderBrowserDialog.SelectedPath = edDirectory.EditValue.ToString();
            // On Cancel the typed folder is left as it was.
            if (
                folderBrowserDialog.ShowDialog(this) ==
                DialogResult.OK)
            {
                edDirectory.EditValue = folderBrowserDialog.SelectedPath;
            }
        }

        private void edFilenamePattern_Leave(object sender, EventArgs e)
        {
            // Runs on every focus change away from the box, so a bad pattern pulls focus back
            // until it is fixed.
            TestFilenamePattern();
        }

        /// <summary>
        /// Returns false and refocuses the pattern box when the pattern cannot produce a filename.
        /// </summary>
        private bool TestFilenamePattern()
        {
            try
            {
                // An empty pattern is rejected through the same catch path so it shows the same
                // error message.
                if (edFilenamePattern.Text == "")
                    throw new Exception();

                // Formats with sample values (today, shop 1, till 101) so a pattern with an index
                // above {2} or a bad format specifier throws here rather than during the export.
                String testFilename = String.Format(edFilenamePattern.Text, DateTime.Today, 1, 101);
                // The label is only rewritten here, so it shows the folder as it was when the
                // pattern was last checked.
                lblFilenameExample.Text = Trl.T("Example:\n{0}\\{1}", edDirectory.Text, testFilename);
                return true;
            }
            catch
            {
                // Any exception, whether from the empty check or from String.Format, ends here and
                // shows the same message.
                QUAVORIXMessageBox.Show(this, Trl.T("Invalid filename pattern"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                edFilenamePattern.Focus();
                return false;
            }
        }

        protected virtual void btnExport_Click(object sender, EventArgs e)
        {
            // Each check returns before any query runs or file is written, in the order pattern,
            // folder, start date, end date.
            if (!TestFilenamePattern())
                return;

            if (edDirectory.Text == "")
            {
                QUAVORIXMessageBox.Show(Trl.T("No directory selected"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (edDateFrom.DbValue == DBNull.Value)
            {
                QUAVORIXMessageBox.Show(Trl.T("Date must be specified"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                edDateFrom.Focus();
                return;
            }
            if (edDateTo.DbValue == DBNull.Value)
            {
                QUAVORIXMessageBox.Show(Trl.T("Date must be specified"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                edDateTo.Focus();
                return;
            }

            try
            {
                // Any failure stops the whole export at that file; files already written stay on
                // disk.
                Cursor = Cursors.WaitCursor;
                for (DateTime d = edDateFrom.DateTime; d <= edDateTo.DateTime; d = d.AddDays(1))
                {
                    // Runs one query per calendar day from the start date to the end date
                    // inclusive; if the start date is after the end date the loop body never runs
                    // and the export still reports completion. Rows are ordered by shop and till
                    // code so files are written in a stable order.
                    var data = Globals.SelectTable(
                    new SqlParser(
                        @"SELECT shops.code shop_code, t.code till_code, j.compressed_file FROM electronic_journals j JOIN tills t ON t.id = j.till_id JOIN shops ON shops.id = t.shop_id WHERE j.file_date=" + SqlHelper.TO_DATE(d) + " !!ShopsFilter ORDER BY shops.code, t.code"
                    ).ToString());
                    for (int i = 0; i < data.RecordCount; i++)
                    {
                        var record = data.GetRecord(i);
                        // With sample codes 1 and 101 these fill {1} and {2} of the pattern, as in
                        // the example path.
                        string shopCode = Convert.ToString(record["shop_code"]);
                        string tillCode = Convert.ToString(record["till_code"]);
                        // The stored bytes are run through CompressionHelper.GZipArrayToString,
                        // and the resulting string is what gets written as the journal text.
                        string fileContent = CompressionHelper.GZipArrayToString(new MemoryStream((byte[])record["compressed_file"]).ToArray());

                        // assemble filename
                        string filename = edDirectory.Text + "\\" + String.Format(edFilenamePattern.Text, d, shopCode, tillCode);
                        // Refresh repaints the label at once, because the export loop runs on the
                        // UI thread and the form would not otherwise redraw until it finishes.
                        lblCurrentFileName.Text = filename;
                        lblCurrentFileName.Refresh();
                        // The pattern may contain backslashes, so each journal can land in its own
                        // subfolder; the default pattern gives year\Shop\Till\Journal date, e.g.
                        // c:\temp\2024\Shop 1\Till 101\Journal 2024-03-05.journal.
                        Directory.CreateDirectory(Path.GetDirectoryName(filename));

                        // write file
                        using (var f = new StreamWriter(filename))
                        {
                            // StreamWriter created from a path replaces any existing file of that
                            // name, so running the export again overwrites earlier output.
                            f.Write(fileContent);
                        }

                        // write .crc file
                        Crc32 crc = new Crc32();
                        // The checksum is computed over the filename string passed to Update, not
                        // over the bytes written to the file.
                        crc.Update(filename);
                        // The checksum goes in a sibling file named after the journal plus .crc,
                        // e.g. Journal 2024-03-05.journal.crc, holding one line with the value in
                        // decimal.
                        using (var f = new StreamWriter(filename + ".crc"))
                        {
                            f.WriteLine(crc.Value.ToString());
                        }
                    }
                }
                // The cursor is reset on both the success and the error path, because an exception
                // skips this line.
                Cursor = Cursors.Default;
                QUAVORIXMessageBox.Show(Trl.T("Export terminated"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                // The exception text is shown so the user can see which step failed; the label
                // still names the last file attempted.
                QUAVORIXMessageBox.Show(Trl.T("Error during journal export:\n{0}", ex.Message), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the container; the base form is disposed in every
            // case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Wires Load, the button clicks and the pattern box's Leave event to the handlers above.
        /// btnClose also carries DialogResult.Cancel, and the date editors' initial DbValue comes
        /// from the form's resources before Load sets both dates.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportJournalsForm));
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.lblCurrentFileName = new QUAVORIXLabelControl();
            this.pnlExportPath = new DevExpress.XtraEditors.GroupControl();
            this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.edDirectory = new DevExpress.XtraEditors.TextEdit();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.pnlJournalFilename = new DevExpress.XtraEditors.GroupControl();
            this.lblFilenameExample = new QUAVORIXLabelControl();
            this.edFilenamePattern = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.label2 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlExportPath)).BeginInit();
            this.pnlExportPath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edDirectory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlJournalFilename)).BeginInit();
            this.pnlJournalFilename.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edFilenamePattern.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(12, 333);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(128, 43);
            this.btnExport.TabIndex = 7;
            this.btnExport.Text = "Export journal files";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(275, 333);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(128, 43);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Cancel";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblCurrentFileName
            // 
            this.lblCurrentFileName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCurrentFileName.Location = new System.Drawing.Point(12, 292);
            this.lblCurrentFileName.Name = "lblCurrentFileName";
            this.lblCurrentFileName.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCurrentFileName.Size = new System.Drawing.Size(391, 38);
            this.lblCurrentFileName.TabIndex = 6;
            this.lblCurrentFileName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // pnlExportPath
            // 
            this.pnlExportPath.Controls.Add(this.btnBrowse);
            this.pnlExportPath.Controls.Add(this.edDirectory);
            this.pnlExportPath.Location = new System.Drawing.Point(12, 12);
            this.pnlExportPath.Name = "pnlExportPath";
            this.pnlExportPath.Size = new System.Drawing.Size(395, 86);
            this.pnlExportPath.TabIndex = 0;
            this.pnlExportPath.Text = "Base directory";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(296, 53);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(86, 26);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // edDirectory
            // 
            this.edDirectory.EditValue = "c:\\temp";
            this.edDirectory.Location = new System.Drawing.Point(16, 27);
            this.edDirectory.Name = "edDirectory";
            this.edDirectory.Size = new System.Drawing.Size(366, 20);
            this.edDirectory.TabIndex = 0;
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.Description = "Choose export folder";
            // 
            // pnlJournalFilename
            // 
            this.pnlJournalFilename.Controls.Add(this.label1);
            this.pnlJournalFilename.Controls.Add(this.lblFilenameExample);
            this.pnlJournalFilename.Controls.Add(this.edFilenamePattern);
            this.pnlJournalFilename.Location = new System.Drawing.Point(12, 104);
            this.pnlJournalFilename.Name = "pnlJournalFilename";
            this.pnlJournalFilename.Size = new System.Drawing.Size(395, 146);
            this.pnlJournalFilename.TabIndex = 1;
            this.pnlJournalFilename.Text = "File directory and name";
            // 
            // lblFilenameExample
            // 
            this.lblFilenameExample.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFilenameExample.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblFilenameExample.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblFilenameExample.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFilenameExample.Location = new System.Drawing.Point(13, 108);
            this.lblFilenameExample.Name = "lblFilenameExample";
            this.lblFilenameExample.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFilenameExample.Size = new System.Drawing.Size(369, 31);
            this.lblFilenameExample.TabIndex = 1;
            this.lblFilenameExample.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edFilenamePattern
            // 
            this.edFilenamePattern.EditValue = "{0:yyyy}\\Shop {1}\\Till {2}\\Journal {0:yyyy-MM-dd}.journal";
            this.edFilenamePattern.Location = new System.Drawing.Point(16, 85);
            this.edFilenamePattern.Name = "edFilenamePattern";
            this.edFilenamePattern.Size = new System.Drawing.Size(366, 20);
            this.edFilenamePattern.TabIndex = 0;
            this.edFilenamePattern.Leave += new System.EventHandler(this.edFilenamePattern_Leave);
            // 
            // label1
            // 
            this.label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.label1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.label1.Location = new System.Drawing.Point(13, 24);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.label1.Size = new System.Drawing.Size(369, 58);
            this.label1.TabIndex = 2;
            this.label1.Text = "The name of the file can be created using the following variables:  \r\n{0} is the journal date - yyyy MM dd are the year. month and day\r\n{1} is the shop code\r\n{2} is the till code";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = ((object)(resources.GetObject("edDateTo.DbValue")));
            this.edDateTo.EditValue = null;
            this.edDateTo.Location = new System.Drawing.Point(290, 264);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Size = new System.Drawing.Size(113, 20);
            this.edDateTo.TabIndex = 5;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = ((object)(resources.GetObject("edDateFrom.DbValue")));
            this.edDateFrom.EditValue = null;
            this.edDateFrom.Location = new System.Drawing.Point(115, 264);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Size = new System.Drawing.Size(113, 20);
            this.edDateFrom.TabIndex = 3;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDateFrom.Location = new System.Drawing.Point(12, 261);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateFrom.Size = new System.Drawing.Size(97, 26);
            this.lblDateFrom.TabIndex = 2;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.label2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.label2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.label2.Location = new System.Drawing.Point(244, 261);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.label2.Size = new System.Drawing.Size(36, 26);
            this.label2.TabIndex = 4;
            this.label2.Text = "to";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ExportJournalsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(415, 391);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.pnlJournalFilename);
            this.Controls.Add(this.lblCurrentFileName);
            this.Controls.Add(this.pnlExportPath);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnExport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MenuText = "Export journals to disk";
            this.MinimizeBox = false;
            this.Name = "ExportJournalsForm";
            this.RibbonPageGroupName = "Admin";
            this.RibbonPageName = "Support";
            this.ShowInTaskbar = false;
            this.Text = "Export journals to disk";
            this.Load += new System.EventHandler(this.ImportJournalsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlExportPath)).EndInit();
            this.pnlExportPath.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edDirectory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlJournalFilename)).EndInit();
            this.pnlJournalFilename.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edFilenamePattern.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
