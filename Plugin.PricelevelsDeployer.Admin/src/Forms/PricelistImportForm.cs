/*
 * Lets the user pick spreadsheet files and imports each one through a PricelevelsHelper, showing
 * progress on two bars. The file dialog adds full paths to _filesSelected, and the import click
 * reads that list, which is the only state the two click handlers share. The import click builds a
 * helper, subscribes its two events, sizes the file bar to the list count, then calls
 * ImportFromExcel and UpdateStatus for each path. The helper's events drive the article bar: the
 * initialize event resets it and each update event steps it. The folder from
 * PricelistExportForm._getDestinationFolder is shown on load and used as the dialog's starting
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Plugin.PricelevelsDeployer.Admin.Helpers;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using Valnotia.Utility.Extensions;


namespace Plugin.PricelevelsDeployer.Admin.Forms
{
    public class PricelistImportForm : FormBase
    {
        /// <summary>
        /// Holds full paths in selection order and allows duplicates, since AddRange does not check
        /// them, so a file picked twice is imported twice. It is created in the constructor, so the
        /// handlers never see null.
        /// </summary>
        private List<string> _filesSelected;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton btnFilesSelect;
        private System.Windows.Forms.OpenFileDialog fdsExcelFiles;
        private DevExpress.XtraEditors.SimpleButton btnImportFiles;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSelectedFiles;
        private DevExpress.XtraEditors.ProgressBarControl pbcPricelevelsImport;
        private DevExpress.XtraEditors.LabelControl lblProcessStatus;
        private DevExpress.XtraEditors.LabelControl lblArticleImports;
        private DevExpress.XtraEditors.ProgressBarControl pbcArticlesImport;
        private DevExpress.XtraEditors.TextEdit txtDestinationFolder;
        private System.Windows.Forms.Label lblDestination;

        /// <summary>
        /// Read from the registry on every access, not cached, so the dialog always starts in the
        /// currently saved folder.
        /// </summary>
        public string DestinationFolder { get { return PricelistExportForm._getDestinationFolder(); } }
        /// <summary>
        /// InitializeComponent must run first, because it creates every control that OnLoad and the
        /// handlers use.
        /// </summary>
        public PricelistImportForm()
        {
            InitializeComponent();
            _filesSelected= new List<string>(); 
        }

        /// <summary>
        /// base.OnLoad runs before the text box is filled. The box is set only here, so a folder
        /// saved later shows only after the form is opened again.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            txtDestinationFolder.Text = DestinationFolder; 
        }

        private void btnFilesSelect_Click(object sender, EventArgs e)
        {
            // This is set before every ShowDialog, so each time the dialog opens in the folder
            // saved at that moment.
            fdsExcelFiles.InitialDirectory = DestinationFolder; 
            // Cancelling leaves both the list and the label unchanged.
            if (fdsExcelFiles.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                return;
            // Selections accumulate across clicks; every path added here is imported by the import
            // button.
            _filesSelected.AddRange(fdsExcelFiles.FileNames);
            // Only the file names, without folder or extension, are listed, so equal names from
            // different folders look alike.
            lblSelectedFiles.Text = Trl.T("Selected Files:\n{0}", string.Join("\n",_filesSelected.Select(x => Path.GetFileNameWithoutExtension(x)).ToArray()));
        }


        #region Process status

        /// <summary>
        /// Minimum and Step are set here, but Maximum and the bar value are left as they are.
        /// </summary>
        private void ResetStatus()
        {
            lblProcessStatus.Text = Trl.T("Pricelevels Imported: 0/0");
            lblProcessStatus.Refresh();
            pbcPricelevelsImport.Properties.Step = 1;
            pbcPricelevelsImport.Properties.Minimum = 0;
            lblProcessStatus.Text = Trl.T("Pricelevels Imported: 0/0");
            lblProcessStatus.Refresh();
        }

        /// <summary>
        /// The style settings are applied again on every call, and EditValue is set back to
        /// Minimum. For example, a maximum of 3 makes the label read 0/3.
        /// </summary>
        private void InitializeStatus(int maximum)
        {
            pbcPricelevelsImport.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;
            pbcPricelevelsImport.Properties.StartColor = Color.Transparent;
            pbcPricelevelsImport.Properties.EndColor = Color.Lime;
            pbcPricelevelsImport.Properties.ShowTitle = true;
            pbcPricelevelsImport.Properties.LookAndFeel.SetStyle(DevExpress.LookAndFeel.LookAndFeelStyle.Flat, false, false);
            // One step per file, so a bar showing 3/5 means three files have finished. With no
            // files selected, the maximum is 0 and the label reads 0/0.
            pbcPricelevelsImport.Properties.Maximum = maximum;
            pbcPricelevelsImport.Properties.Minimum = 0;
            pbcPricelevelsImport.Properties.Step = 1;
            pbcPricelevelsImport.EditValue = pbcPricelevelsImport.Properties.Minimum;
            // The import loop runs on the UI thread and blocks message processing. Update and
            // Refresh force the repaint so progress shows while the loop is running.
            pbcPricelevelsImport.Update();
            lblProcessStatus.Text = Trl.T("Pricelevels Imported: {0}/{1}", pbcPricelevelsImport.EditValue, pbcPricelevelsImport.Properties.Maximum);
            lblProcessStatus.Refresh();
        }

        private void UpdateStatus()
        {
            // PerformStep adds Step (1) to EditValue. With three files, the second call makes the
            // label read 2/3.
            pbcPricelevelsImport.PerformStep();
            pbcPricelevelsImport.Update();
            lblProcessStatus.Text = Trl.T("Pricelevels Imported: {0}/{1}", pbcPricelevelsImport.EditValue, pbcPricelevelsImport.Properties.Maximum);
            lblProcessStatus.Refresh();
        }

        #endregion

        private void btnImportFiles_Click(object sender, EventArgs e)
        {
            // A new helper is created on each click, so the handlers are attached once per helper
            // and never stack up.
            var helper = new PricelevelsHelper(Globals.Server, Globals.DbAlias);
            helper.OnInitializeArticlesProcess += Helper_OnInitializeArticlesProcess;
            helper.OnUpdatedArticlePrice += Helper_OnUpdatedArticlePrice;
            //InitializeStatus total count on _filesSelected.Count
            InitializeStatus(_filesSelected.Count());
            foreach (var file in _filesSelected)
            {
                // Files are imported one after another in the order they were selected. The file
                // bar advances only after ImportFromExcel returns.
                helper.ImportFromExcel(file);
                // If ImportFromExcel throws, the exception leaves this handler before UpdateStatus
                // runs, so the bar stays at the last finished file and the remaining files are not
                // imported.
                UpdateStatus();
            }
        }

        /// <summary>
        /// This steps the article bar once per event whether or not the price was updated, so the
        /// bar counts articles processed.
        /// </summary>
        private void Helper_OnUpdatedArticlePrice(string articleCode, string articleDescription, bool updated)
        {
            // The label reads EditValue over Maximum. For example, the third event after an
            // initialize with itemCount 10 shows "3 / 10".
            pbcArticlesImport.PerformStep();
            pbcArticlesImport.Refresh();
            lblArticleImports.Text = $"{pbcArticlesImport.EditValue} / {pbcArticlesImport.Properties.Maximum}";
            lblArticleImports.Refresh();
        }

        /// <summary>
        /// This resets the article bar to 0 of itemCount each time the helper raises the event. The
        /// article bar therefore tracks only the current batch, while the file bar tracks the whole
        /// run.
        /// </summary>
        private void Helper_OnInitializeArticlesProcess(int itemCount)
        {
            pbcArticlesImport.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;
            pbcArticlesImport.Properties.StartColor = Color.Transparent;
            pbcArticlesImport.Properties.EndColor = Color.Lime;
            pbcArticlesImport.Properties.ShowTitle = true;
            pbcArticlesImport.Properties.LookAndFeel.SetStyle(DevExpress.LookAndFeel.LookAndFeelStyle.Flat, false, false);
            // An itemCount of 0 gives a maximum of 0, so the label reads "0 / 0".
            pbcArticlesImport.Properties.Maximum = itemCount;
            pbcArticlesImport.Properties.Minimum = 0;
            pbcArticlesImport.Properties.Step = 1;
            pbcArticlesImport.EditValue = 0;
            lblArticleImports.Text = $"{pbcArticlesImport.EditValue} / {pbcArticlesImport.Properties.Maximum}";
            lblArticleImports.Refresh();

        }

        /// <summary>
        /// The components container is disposed only when disposing is true. base.Dispose then
        /// handles the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls and attaches the two click handlers. Multiselect lets
        /// FileNames return several paths in one pick. The label texts set here are replaced by
        /// InitializeStatus and Helper_OnInitializeArticlesProcess once an import starts. The
        /// toolbar, menu and ribbon values are settings of FormBase members.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PricelistImportForm));
            this.fdsExcelFiles = new System.Windows.Forms.OpenFileDialog();
            this.btnFilesSelect = new DevExpress.XtraEditors.SimpleButton();
            this.lblSelectedFiles = new QUAVORIXLabelControl();
            this.btnImportFiles = new DevExpress.XtraEditors.SimpleButton();
            this.pbcPricelevelsImport = new DevExpress.XtraEditors.ProgressBarControl();
            this.lblProcessStatus = new DevExpress.XtraEditors.LabelControl();
            this.pbcArticlesImport = new DevExpress.XtraEditors.ProgressBarControl();
            this.lblArticleImports = new DevExpress.XtraEditors.LabelControl();
            this.txtDestinationFolder = new DevExpress.XtraEditors.TextEdit();
            this.lblDestination = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbcPricelevelsImport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbcArticlesImport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDestinationFolder.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.txtDestinationFolder);
            this.pnlControls.Controls.Add(this.lblDestination);
            this.pnlControls.Controls.Add(this.lblArticleImports);
            this.pnlControls.Controls.Add(this.pbcArticlesImport);
            this.pnlControls.Controls.Add(this.lblProcessStatus);
            this.pnlControls.Controls.Add(this.pbcPricelevelsImport);
            this.pnlControls.Controls.Add(this.btnImportFiles);
            this.pnlControls.Controls.Add(this.lblSelectedFiles);
            this.pnlControls.Controls.Add(this.btnFilesSelect);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(884, 561);
            // 
            // fdsExcelFiles
            // 
            this.fdsExcelFiles.DefaultExt = "xlsx";
            this.fdsExcelFiles.Filter = "Excel|*.xlsx|Excel 97|*.xls|All files|*.*";
            this.fdsExcelFiles.Multiselect = true;
            // 
            // btnFilesSelect
            // 
            this.btnFilesSelect.Location = new System.Drawing.Point(12, 43);
            this.btnFilesSelect.Name = "btnFilesSelect";
            this.btnFilesSelect.Size = new System.Drawing.Size(393, 45);
            this.btnFilesSelect.TabIndex = 0;
            this.btnFilesSelect.Text = "Select Files to Import";
            this.btnFilesSelect.Click += new System.EventHandler(this.btnFilesSelect_Click);
            // 
            // lblSelectedFiles
            // 
            this.lblSelectedFiles.Appearance.Options.UseTextOptions = true;
            this.lblSelectedFiles.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSelectedFiles.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSelectedFiles.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSelectedFiles.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSelectedFiles.Location = new System.Drawing.Point(12, 94);
            this.lblSelectedFiles.Name = "lblSelectedFiles";
            this.lblSelectedFiles.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSelectedFiles.Size = new System.Drawing.Size(393, 486);
            this.lblSelectedFiles.TabIndex = 3;
            this.lblSelectedFiles.Text = "Selected files:";
            this.lblSelectedFiles.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // btnImportFiles
            // 
            this.btnImportFiles.Location = new System.Drawing.Point(430, 43);
            this.btnImportFiles.Name = "btnImportFiles";
            this.btnImportFiles.Size = new System.Drawing.Size(442, 45);
            this.btnImportFiles.TabIndex = 4;
            this.btnImportFiles.Text = "Import files";
            this.btnImportFiles.Click += new System.EventHandler(this.btnImportFiles_Click);
            // 
            // pbcPricelevelsImport
            // 
            this.pbcPricelevelsImport.Location = new System.Drawing.Point(430, 94);
            this.pbcPricelevelsImport.Name = "pbcPricelevelsImport";
            this.pbcPricelevelsImport.Properties.EndColor = System.Drawing.Color.Lime;
            this.pbcPricelevelsImport.Properties.StartColor = System.Drawing.Color.Transparent;
            this.pbcPricelevelsImport.Size = new System.Drawing.Size(442, 25);
            this.pbcPricelevelsImport.TabIndex = 5;
            // 
            // lblProcessStatus
            // 
            this.lblProcessStatus.Location = new System.Drawing.Point(430, 125);
            this.lblProcessStatus.Name = "lblProcessStatus";
            this.lblProcessStatus.Size = new System.Drawing.Size(89, 13);
            this.lblProcessStatus.TabIndex = 6;
            this.lblProcessStatus.Text = "Import Status: 0/0";
            // 
            // pbcArticlesImport
            // 
            this.pbcArticlesImport.Location = new System.Drawing.Point(430, 144);
            this.pbcArticlesImport.Name = "pbcArticlesImport";
            this.pbcArticlesImport.Properties.EndColor = System.Drawing.Color.Lime;
            this.pbcArticlesImport.Properties.StartColor = System.Drawing.Color.Transparent;
            this.pbcArticlesImport.Size = new System.Drawing.Size(442, 25);
            this.pbcArticlesImport.TabIndex = 7;
            // 
            // lblArticleImports
            // 
            this.lblArticleImports.Location = new System.Drawing.Point(430, 175);
            this.lblArticleImports.Name = "lblArticleImports";
            this.lblArticleImports.Size = new System.Drawing.Size(89, 13);
            this.lblArticleImports.TabIndex = 8;
            this.lblArticleImports.Text = "Import Status: 0/0";
            // 
            // txtDestinationFolder
            // 
            this.txtDestinationFolder.Location = new System.Drawing.Point(108, 12);
            this.txtDestinationFolder.Name = "txtDestinationFolder";
            this.txtDestinationFolder.Size = new System.Drawing.Size(297, 20);
            this.txtDestinationFolder.TabIndex = 13;
            // 
            // lblDestination
            // 
            this.lblDestination.AutoSize = true;
            this.lblDestination.Location = new System.Drawing.Point(16, 16);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Size = new System.Drawing.Size(86, 13);
            this.lblDestination.TabIndex = 12;
            this.lblDestination.Text = "Destination path";
            // 
            // PricelistImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.EnableToolbarUndo = false;
            this.EnableToolbarUpdate = false;
            this.HideSearchGrid = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Import";
            this.Name = "PricelistImportForm";
            this.RelativeItemTypeName = "PricelistForm";
            this.RibbonBigButton = true;
            this.RibbonButtonGroupName = "";
            this.RibbonPageGroupName = "Pricelists";
            this.RibbonPageName = "Sale items";
            this.Text = "Pricelevel Import";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            this.pnlControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbcPricelevelsImport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbcArticlesImport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDestinationFolder.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
