/*
 * A dialog runs an article import or export between an Excel (.xlsx) file and the database on a
 * BackgroundWorker, using a configuration picked in a combo box. Each start button checks its
 * inputs on the UI thread, packs the file name, configuration id and direction into an
 * ImportExportData, and starts the worker. DoWork passes the job to the overridable DoImport or
 * DoExport, together with the worker and the shared statusList. ProgressChanged drives the
 * progress bar text, and RunWorkerCompleted resets the cursor and bar, then copies statusList into
 * the log list. The browse buttons find their text boxes through a recursive search by control
 * name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Server;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    public class ImportExportArticlesLaunchForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Log buffer written on the worker thread and read on the UI thread once the job ends. It
        /// is passed by ref, so if a backend assigns a new list, this field points to that list
        /// when RunWorkerCompleted reads it.
        /// </summary>
        private List<string> statusList = new List<string>();
        /// <summary>
        /// Only the bool constructor can set this to false. Export has no permission check.
        /// </summary>
        private bool canImport = true;
        /// <summary>
        /// Job description passed to the background worker as its argument. It is built on the UI
        /// thread, so DoWork never reads the controls.
        /// </summary>
        private class ImportExportData
        {
            public bool IsImport;
            public string FileName;
            public Int32 IdConfiguration;
            public ImportExportData(string fileName, Int32 idConfig, bool isImport)
            {
                FileName = fileName;
                IdConfiguration = idConfig;
                IsImport = isImport;
            }
        }

        /// <summary>
        /// Set by the caller before starting an export; see the query built in DoWork.
        /// </summary>
        public string ArticlesFilter;
        public string ArticlesOrderBy;

        /// <summary>
        /// WorkerReportsProgress is set in InitializeComponent, so the backend's ReportProgress
        /// calls reach ProgressChanged on the UI thread. Only one job runs at a time because both
        /// start handlers check IsBusy.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        /// <summary>
        /// Its Tag holds the last UserState reported by the worker, which pgrBar_CustomDisplayText
        /// reads to build the bar text.
        /// </summary>
        private DevExpress.XtraEditors.ProgressBarControl pgrBar;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        protected DevExpress.XtraEditors.GroupControl gbImport;
        protected DevExpress.XtraEditors.SimpleButton btnDoImport;
        protected QUAVORIX.Admin.Components.DbTextEdit edImportFile;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblImportFile;
        protected DevExpress.XtraEditors.SimpleButton btnImportFile;
        protected DevExpress.XtraEditors.GroupControl gbExport;
        protected DevExpress.XtraEditors.SimpleButton btnDoExport;
        protected QUAVORIX.Admin.Components.DbTextEdit edExportFile;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblExportFile;
        protected DevExpress.XtraEditors.SimpleButton btnExportFile;
        /// <summary>
        /// The combo sits on the form itself, outside both group boxes, so import and export share
        /// the same selection. A null DbValue means nothing is selected.
        /// </summary>
        protected QUAVORIX.Admin.Components.DbComboBox cbImpExpConfiguration;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblExpConfiguration;
        protected System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupBox1;
        /// <summary>
        /// Cleared on Load and at each job start. It gets the start line at once and the worker's
        /// lines only when the job completes.
        /// </summary>
        public DevExpress.XtraEditors.ListBoxControl tvFilesStatus;

        public ImportExportArticlesLaunchForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Construct form with import-right
        /// </summary>
        /// <param name="canImport">Has the user permission to import.</param>
        public ImportExportArticlesLaunchForm(bool canImport) : this()
        {
            this.canImport = canImport;
        }

        /// <summary>
        /// The configuration list is queried from the database each time the form loads, not in the
        /// constructor.
        /// </summary>
        private void ImportExportArticlesLaunchForm_Load(object sender, EventArgs e)
        {
            cbImpExpConfiguration.FillComboBox();
            tvFilesStatus.Items.Clear();
            Globals.TranslateForm(this);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // btnClose also has DialogResult.Cancel, so a caller using ShowDialog receives Cancel.
            this.Close();
        }

        private void btnImportFile_Click(object sender, EventArgs e)
        {
            SimpleButton btn = sender as SimpleButton;
            if (btn != null)
            {
                // The browse button finds its text box by name: "btnImportFile" becomes
                // "edImportFile". Renaming either control breaks this pairing without any error,
                // and the click then does nothing.
                DbTextEdit edFile = GetControlByName(btn.Name.Replace("btn", "ed")) as DbTextEdit;
                if (edFile != null)
                {
                    // The current text becomes the dialog's starting file, so browsing opens at
                    // the typed path.
                    openFileDialog.FileName = edFile.Text;
                    // These repeat the designer settings, so the dialog only offers .xlsx files.
                    openFileDialog.DefaultExt = "*.xlsx";
                    openFileDialog.Filter = "Excel files|*.xlsx";
                    if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        edFile.Text = openFileDialog.FileName;
                    }
                }
            }
        }

        private void btnExportFile_Click(object sender, EventArgs e)
        {
            SimpleButton btn = sender as SimpleButton;
            if (btn != null)
            {
                // Same naming pairing as the import side: "btnExportFile" must match
                // "edExportFile".
                DbTextEdit edFile = GetControlByName(btn.Name.Replace("btn", "ed")) as DbTextEdit;
                if (edFile != null)
                {
                    // Filter and default extension come only from the designer settings; the typed
                    // path is proposed as the save name.
                    saveFileDialog.FileName = edFile.Text;
                    if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        edFile.Text = saveFileDialog.FileName;
                    }
                }
            }
        }

        /// <summary>
        /// Starts the search at the form. A null result makes the browse handlers do nothing.
        /// </summary>
        public Control GetControlByName(string controlName)
        {
            return GetControlByName(this, controlName);
        }

        /// <summary>
        /// Depth-first search that returns the first control with a matching name. Nested group
        /// boxes are searched, so names must be unique across the whole form.
        /// </summary>
        private Control GetControlByName(Control container, string controlName)
        {
            foreach (Control ctrl in container.Controls)
            {
                // A control's own name is checked before its children. For example, "edImportFile"
                // is found inside gbImport after gbImport's own name fails to match.
                if (ctrl.Name == controlName)
                    return ctrl;

                Control foundCtrl = GetControlByName(ctrl, controlName); // Search recursively into child controls of the container
                if (foundCtrl != null)
                    return foundCtrl;
            }

            return null;
        }

        private void btnDoImport_Click(object sender, EventArgs e)
        {
            // Permission is checked when the import is clicked, not when the form loads. The
            // parameterless constructor leaves canImport true.
            if (!canImport)
            {
                QUAVORIXMessageBox.Show(Trl.T("WARNING!\nYou do not have the permission to use this feature."), 
                                     Trl.T("QUAVORIX Articles Import"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Import needs a file that already exists. Export, below, only needs a non-empty path.
            // With no configuration selected, both buttons silently do nothing.
            if (File.Exists(edImportFile.Text))
            {
                if (cbImpExpConfiguration.DbValue != null && !backgroundWorker1.IsBusy)
                {
                    tvFilesStatus.Items.Clear();
                    Int32 configId = Utilities.SafeConvert.ToInt32(cbImpExpConfiguration.DbValue);
                    // This line survives the run because RunWorkerCompleted only appends to the
                    // log and does not clear it.
                    tvFilesStatus.Items.Add(Trl.T("Start import file {0} using '{1}' configuration.", edImportFile.Text, cbImpExpConfiguration.Text));
                    // The path and id are copied now, so editing the text box or combo during the
                    // run does not affect the job.
                    ImportExportData data = new ImportExportData(edImportFile.Text, configId, true);
                    // The wait cursor is reset only in RunWorkerCompleted.
                    this.Cursor = Cursors.WaitCursor;
                    // RunWorkerAsync throws if the worker is still busy. The buttons stay enabled
                    // during a run, so a second click while a job is running is ignored.
                    backgroundWorker1.RunWorkerAsync(data);
                }
            }
            else
            {
                QUAVORIXMessageBox.Show(Trl.T("No valid file specified. Impossible to proceed."),
                                     Trl.T("QUAVORIX Articles Import"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDoExport_Click(object sender, EventArgs e)
        {
            // Only emptiness is checked; the path is not examined before the job starts.
            if (edExportFile.Text.Length > 0)
            {
                if (cbImpExpConfiguration.DbValue != null && !backgroundWorker1.IsBusy)
                {
                    tvFilesStatus.Items.Clear();
                    Int32 configId = Utilities.SafeConvert.ToInt32(cbImpExpConfiguration.DbValue);
                    tvFilesStatus.Items.Add(Trl.T("Start EXPORT file {0} using '{1}' configuration.", edExportFile.Text, cbImpExpConfiguration.Text));
                    ImportExportData data = new ImportExportData(edExportFile.Text, configId, false);
                    this.Cursor = Cursors.WaitCursor;
                    backgroundWorker1.RunWorkerAsync(data);
                }
            }
            else
            {
                QUAVORIXMessageBox.Show(Trl.T("No file specified. Impossible to proceed."),
                                     Trl.T("QUAVORIX Articles Export"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The DoWork result is not set, so the bool returned by DoImport/DoExport is
            // discarded. Success or failure shows only through statusList.
            if (e.Argument != null)
            {
                // Both start handlers pass an ImportExportData, so this cast matches every
                // argument this class supplies.
                ImportExportData data = (ImportExportData)e.Argument;
                // statusList is shared with RunWorkerCompleted, which reads it on the UI thread.
                // It is cleared and filled here on the worker thread, so the UI must not touch it
                // while a job is running.
                statusList.Clear();
                if (data.IsImport)
                {
                    DoImport(data.FileName, data.IdConfiguration, backgroundWorker1, ref statusList);
                }
                else
                {
                    // Export always runs a query: an empty ArticlesFilter adds "AND 1=0", so the
                    // export gets no rows instead of every article. A non-empty filter is pasted
                    // in as-is after "AND", so it must be a valid SQL condition on alias "a".
                    // Order is always by a.code; ArticlesOrderBy is not used here.
                    string sqlArticles = string.Format("select * from articles a where 1=1 {0} {1}",
                                                        string.IsNullOrEmpty(this.ArticlesFilter) ? "AND 1=0" : string.Format("AND {0}", this.ArticlesFilter),
                                                        "ORDER BY a.code");
                    // Example: with ArticlesFilter "a.active = 1" the query is "select * from
                    // articles a where 1=1 AND a.active = 1 ORDER BY a.code".
                    DoExport(data.FileName, data.IdConfiguration, sqlArticles, backgroundWorker1, ref statusList);
                }
            }
        }

        /// <summary>
        /// Virtual so a subclass can replace the import backend. It runs on the worker thread, so
        /// it must not touch controls directly; progress should go through the passed worker's
        /// ReportProgress.
        /// </summary>
        protected virtual bool DoImport(string filename, Int32 configurationId, BackgroundWorker backgroundWorker1, ref List<string> statusList)
        {
            // Forwards the arguments unchanged to the static backend, including the live worker
            // for progress reports.
            return ImportExportArticles.DoImport(filename, configurationId, backgroundWorker1, ref statusList);
        }

        protected virtual bool DoExport(string filename, Int32 configurationId, string sqlArticles,
                                        BackgroundWorker backgroundWorker1, ref List<string> statusList)
        {
            // sqlArticles arrives already built by DoWork from ArticlesFilter.
            return ImportExportArticles.DoExport(filename, configurationId, sqlArticles, backgroundWorker1, ref statusList);
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted fires both after success and after an exception in DoWork, so the
            // wait cursor set by the start handlers is always cleared here.
            this.Cursor = Cursors.Default;
            // Reset both value and Tag so the bar text goes back to "Result 0: Percent 0" after a
            // job.
            pgrBar.EditValue = 0;
            pgrBar.Tag = 0;
            // Log lines from the worker are shown only after the job ends, not while it runs.
            // During the run, only the progress bar changes.
            foreach (string status in statusList)
            {
                tvFilesStatus.Items.Add(status);
            }
            // e.Error holds any exception thrown in DoWork or in the backend. Lines collected in
            // statusList before the throw are already in the log, and the message is added after
            // them.
            if (e.Error != null)
            {
                tvFilesStatus.Items.Add(e.Error.Message);
                QUAVORIXMessageBox.Show(e.Error.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage goes straight into EditValue, which the bar displays as its value.
            pgrBar.EditValue = e.ProgressPercentage;
            // Tag carries the worker's UserState so CustomDisplayText can show it next to the
            // percentage. For example, state "12/40" at 30 displays as "Result 12/40: Percent 30".
            pgrBar.Tag = e.UserState;
        }

        private void pgrBar_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            // Runs whenever the bar text is drawn. Tag fills the first placeholder and the bar
            // value fills the second. Before any job has run, Tag has not been set by this class.
            e.DisplayText = string.Format(Trl.T("Result {0}: Percent {1}", pgrBar.Tag, e.Value));
        }

        protected override void Dispose(bool disposing)
        {
            // components owns imageList, which was created with this.components. The child
            // controls are disposed by the base class through the form's Controls collection.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Control names set here must keep the "btn…"/"ed…" pairs that the browse handlers rely
        /// on. Event wiring for the buttons, the worker and the progress bar is also done here, so
        /// a handler renamed in code must be renamed here too.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportExportArticlesLaunchForm));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.gbImport = new DevExpress.XtraEditors.GroupControl();
            this.btnDoImport = new DevExpress.XtraEditors.SimpleButton();
            this.edImportFile = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblImportFile = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnImportFile = new DevExpress.XtraEditors.SimpleButton();
            this.gbExport = new DevExpress.XtraEditors.GroupControl();
            this.btnDoExport = new DevExpress.XtraEditors.SimpleButton();
            this.edExportFile = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblExportFile = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnExportFile = new DevExpress.XtraEditors.SimpleButton();
            this.cbImpExpConfiguration = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblExpConfiguration = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
            this.tvFilesStatus = new DevExpress.XtraEditors.ListBoxControl();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.pgrBar = new DevExpress.XtraEditors.ProgressBarControl();
            ((System.ComponentModel.ISupportInitialize)(this.gbImport)).BeginInit();
            this.gbImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edImportFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbExport)).BeginInit();
            this.gbExport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edExportFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbImpExpConfiguration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tvFilesStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgrBar.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            Properties.Resources.FillBlankImages(this.imageList, 4);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "*.xlsx";
            this.openFileDialog.Filter = "Excel files|*.xlsx";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(525, 523);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(128, 43);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // gbImport
            // 
            this.gbImport.Controls.Add(this.btnDoImport);
            this.gbImport.Controls.Add(this.edImportFile);
            this.gbImport.Controls.Add(this.lblImportFile);
            this.gbImport.Controls.Add(this.btnImportFile);
            this.gbImport.Location = new System.Drawing.Point(18, 57);
            this.gbImport.Name = "gbImport";
            this.gbImport.Size = new System.Drawing.Size(635, 123);
            this.gbImport.TabIndex = 76;
            this.gbImport.Text = "Import";
            // 
            // btnDoImport
            // 
            this.btnDoImport.Image = ((System.Drawing.Image)(resources.GetObject("btnDoImport.Image")));
            this.btnDoImport.Location = new System.Drawing.Point(10, 64);
            this.btnDoImport.Name = "btnDoImport";
            this.btnDoImport.Size = new System.Drawing.Size(144, 36);
            this.btnDoImport.TabIndex = 43;
            this.btnDoImport.Text = "Do import";
            this.btnDoImport.Click += new System.EventHandler(this.btnDoImport_Click);
            // 
            // edImportFile
            // 
            this.edImportFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edImportFile.DbController = null;
            this.edImportFile.DbFieldName = null;
            this.edImportFile.LabelControl = this.lblImportFile;
            this.edImportFile.Location = new System.Drawing.Point(159, 28);
            this.edImportFile.Name = "edImportFile";
            this.edImportFile.Size = new System.Drawing.Size(414, 20);
            this.edImportFile.TabIndex = 11;
            // 
            // lblImportFile
            // 
            this.lblImportFile.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblImportFile.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblImportFile.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblImportFile.Location = new System.Drawing.Point(7, 24);
            this.lblImportFile.Name = "lblImportFile";
            this.lblImportFile.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblImportFile.Size = new System.Drawing.Size(143, 26);
            this.lblImportFile.TabIndex = 10;
            this.lblImportFile.Text = "File name";
            this.lblImportFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnImportFile
            // 
            this.btnImportFile.Location = new System.Drawing.Point(589, 28);
            this.btnImportFile.Name = "btnImportFile";
            this.btnImportFile.Size = new System.Drawing.Size(20, 20);
            this.btnImportFile.TabIndex = 12;
            this.btnImportFile.Text = "...";
            this.btnImportFile.Click += new System.EventHandler(this.btnImportFile_Click);
            // 
            // gbExport
            // 
            this.gbExport.Controls.Add(this.btnDoExport);
            this.gbExport.Controls.Add(this.edExportFile);
            this.gbExport.Controls.Add(this.lblExportFile);
            this.gbExport.Controls.Add(this.btnExportFile);
            this.gbExport.Location = new System.Drawing.Point(18, 206);
            this.gbExport.Name = "gbExport";
            this.gbExport.Size = new System.Drawing.Size(635, 125);
            this.gbExport.TabIndex = 75;
            this.gbExport.Text = "Export";
            // 
            // btnDoExport
            // 
            this.btnDoExport.Image = ((System.Drawing.Image)(resources.GetObject("btnDoExport.Image")));
            this.btnDoExport.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnDoExport.Location = new System.Drawing.Point(10, 60);
            this.btnDoExport.Name = "btnDoExport";
            this.btnDoExport.Size = new System.Drawing.Size(144, 34);
            this.btnDoExport.TabIndex = 42;
            this.btnDoExport.Text = "Do export";
            this.btnDoExport.Click += new System.EventHandler(this.btnDoExport_Click);
            // 
            // edExportFile
            // 
            this.edExportFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edExportFile.DbController = null;
            this.edExportFile.DbFieldName = null;
            this.edExportFile.LabelControl = this.lblExportFile;
            this.edExportFile.Location = new System.Drawing.Point(159, 29);
            this.edExportFile.Name = "edExportFile";
            this.edExportFile.Size = new System.Drawing.Size(414, 20);
            this.edExportFile.TabIndex = 11;
            // 
            // lblExportFile
            // 
            this.lblExportFile.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblExportFile.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblExportFile.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblExportFile.Location = new System.Drawing.Point(7, 25);
            this.lblExportFile.Name = "lblExportFile";
            this.lblExportFile.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblExportFile.Size = new System.Drawing.Size(143, 26);
            this.lblExportFile.TabIndex = 10;
            this.lblExportFile.Text = "File name";
            this.lblExportFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnExportFile
            // 
            this.btnExportFile.Location = new System.Drawing.Point(589, 29);
            this.btnExportFile.Name = "btnExportFile";
            this.btnExportFile.Size = new System.Drawing.Size(20, 20);
            this.btnExportFile.TabIndex = 12;
            this.btnExportFile.Text = "...";
            this.btnExportFile.Click += new System.EventHandler(this.btnExportFile_Click);
            // 
            // cbImpExpConfiguration
            // 
            this.cbImpExpConfiguration.ComboFillSql = new string[] {
        "SELECT ",
        "articles_impexp_map.id,",
        "  CAST(articles_impexp_map.code AS VARCHAR(30))||\' \'||articles_impexp_map.description as description,",
        "FROM articles_impexp_map",
        "ORDER BY articles_impexp_map.code"};
            this.cbImpExpConfiguration.DbController = null;
            this.cbImpExpConfiguration.DbFieldName = "";
            this.cbImpExpConfiguration.EditValue = "";
            this.cbImpExpConfiguration.LabelControl = this.lblExpConfiguration;
            this.cbImpExpConfiguration.Location = new System.Drawing.Point(177, 22);
            this.cbImpExpConfiguration.Name = "cbImpExpConfiguration";
            this.cbImpExpConfiguration.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbImpExpConfiguration.Properties.PopupSizeable = true;
            this.cbImpExpConfiguration.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbImpExpConfiguration.Size = new System.Drawing.Size(414, 20);
            this.cbImpExpConfiguration.TabIndex = 73;
            // 
            // lblExpConfiguration
            // 
            this.lblExpConfiguration.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblExpConfiguration.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblExpConfiguration.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblExpConfiguration.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblExpConfiguration.Location = new System.Drawing.Point(25, 18);
            this.lblExpConfiguration.Name = "lblExpConfiguration";
            this.lblExpConfiguration.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblExpConfiguration.Size = new System.Drawing.Size(147, 26);
            this.lblExpConfiguration.TabIndex = 74;
            this.lblExpConfiguration.Text = "Configuration";
            this.lblExpConfiguration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "*.xlsx";
            this.saveFileDialog.Filter = "Excel files|*.xlsx";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tvFilesStatus);
            this.groupBox1.Location = new System.Drawing.Point(18, 355);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(635, 162);
            this.groupBox1.TabIndex = 79;
            this.groupBox1.Text = "Log";
            // 
            // tvFilesStatus
            // 
            this.tvFilesStatus.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tvFilesStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvFilesStatus.HorizontalScrollbar = true;
            this.tvFilesStatus.Location = new System.Drawing.Point(2, 21);
            this.tvFilesStatus.Name = "tvFilesStatus";
            this.tvFilesStatus.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.tvFilesStatus.Size = new System.Drawing.Size(631, 139);
            this.tvFilesStatus.TabIndex = 79;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // pgrBar
            // 
            this.pgrBar.Location = new System.Drawing.Point(18, 307);
            this.pgrBar.Name = "pgrBar";
            this.pgrBar.Properties.ShowTitle = true;
            this.pgrBar.Size = new System.Drawing.Size(635, 24);
            this.pgrBar.TabIndex = 80;
            this.pgrBar.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.pgrBar_CustomDisplayText);
            // 
            // ImportExportArticlesLaunchForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(674, 578);
            this.ControlBox = false;
            this.Controls.Add(this.pgrBar);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbImport);
            this.Controls.Add(this.gbExport);
            this.Controls.Add(this.cbImpExpConfiguration);
            this.Controls.Add(this.lblExpConfiguration);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportExportArticlesLaunchForm";
            this.ShowInTaskbar = false;
            this.Text = "Import/Export Articles";
            this.Load += new System.EventHandler(this.ImportExportArticlesLaunchForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gbImport)).EndInit();
            this.gbImport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edImportFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbExport)).EndInit();
            this.gbExport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edExportFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbImpExpConfiguration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tvFilesStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgrBar.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
