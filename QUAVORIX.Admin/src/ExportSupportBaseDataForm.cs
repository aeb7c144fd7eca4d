/*
 * A WinForms admin dialog that asks the server to export database data, writes the returned bytes
 * to a local file, and can also edit the server's export parameter text. Load translates the form,
 * restores the last browsed path from the shared config dictionary, fills the shop list with every
 * shop checked and syncs the enabled state of the transaction controls. Export checks the file
 * name and, when transactions are included, the date range and shop choice, then calls one of two
 * server methods and reports the table count, elapsed time and any server message in meDetails.
 * Browse and Export share the path text box, and only a path picked through Browse is saved back
 * to the config.
 */
using System;
using DevExpress.XtraEditors;
using System.IO;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using System.Collections.Generic;
using static QUAVORIX.Admin.Admin;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// The designer code sets the menu text, the Support ribbon page and group and the big ribbon
    /// button, which are properties inherited from GenericAdminForm.
    /// </summary>
    public class ExportSupportBaseDataForm : GenericAdminForm
    {
        /// <summary>
        /// Key in ConfigParameters.config.MainFormMiscellaneousProperties under which the last
        /// browsed export path is kept between loads.
        /// </summary>
        const String miscPropertyKeyName = "exportsupportbasedata_filename"; 
        private SimpleButton btnExport;
        private DevExpress.XtraEditors.MemoEdit meDetails;
        private DevExpress.XtraEditors.GroupControl grpExportToFile;
        private SimpleButton btnBrowse;
        private DevExpress.XtraEditors.TextEdit edExportToFile;
        private System.Windows.Forms.SaveFileDialog saveDialog;
        private CheckEdit chkSendEmail;
        private GroupControl grpAdvancedOptions;
        private QUAVORIXLabelControl lblWarning;
        private SimpleButton btnModifyParameters;
        private GroupControl grpExportTransactions;
        private SimpleButton btnClose;
        private CheckEdit chkExportTransactions;
        private DevExpress.XtraEditors.LabelControl lblShops;
        /// <summary>
        /// Its items come from the ListFillSql query set in InitializeComponent, which selects each
        /// shop id with a code-plus-description caption, ordered by code.
        /// </summary>
        private DbCheckedListBox chlShops;
        private DevExpress.XtraEditors.DateEdit edToDate;
        private DevExpress.XtraEditors.DateEdit edFromDate;
        private DevExpress.XtraEditors.LabelControl lblToDate;
        private DevExpress.XtraEditors.LabelControl lblFromDate;

        private System.ComponentModel.IContainer components;

        public ExportSupportBaseDataForm()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }
        /// <summary>
        /// Declared protected virtual, so a derived form can replace the whole flow. Every
        /// validation failure returns before any server call, which leaves meDetails empty.
        /// </summary>
        protected virtual void btnExport_Click(object sender, System.EventArgs e)
        {
            // Cleared first so output from an earlier export or parameter edit does not stay on
            // screen after an early return.
            meDetails.Text = "";
            // Trim makes a name of only spaces count as empty, but the untrimmed text is what
            // later opens the FileStream.
            if (edExportToFile.Text.Trim() == "")
            {
                QUAVORIXMessageBox.Show(
                    Trl.T("Please specify a file name."),
                    Trl.T("Warning"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            // Declared before the try so the reporting after the finally block can read them; both
            // server methods assign them as out parameters.
            String result;
            Boolean retVal;
            int numExpTables;
            // Taken before the server call, so the reported seconds include the server work and
            // the file write.
            DateTime startTime = DateTime.Now;
            try
            {
                // Set inside the try so the finally restores the cursor, including when the server
                // call or the file write throws and the exception goes on to the caller.
                Cursor = System.Windows.Forms.Cursors.WaitCursor;
                Byte[] data;
                if (chkExportTransactions.Checked)
                {
                    // DateTime.MinValue is what the date editors report when no date has been
                    // picked, since both start with a null EditValue.
                    if (edFromDate.DateTime == DateTime.MinValue || edToDate.DateTime == DateTime.MinValue)
                    {
                        // The cursor is reset before the message box so the warning is not shown
                        // under a wait cursor; the finally block resets it again on return.
                        Cursor = System.Windows.Forms.Cursors.Default;
                        QUAVORIXMessageBox.Show(
                            Trl.T("It is necessary to select the date range"),
                            Trl.T("Warning"),
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Warning);
                        return;
                    }
                    String shopIdList = "";
                    // An empty shop list is sent when every shop is checked, so the server
                    // receives no shop filter in that case rather than the full list of ids.
                    if (chlShops.CheckedItems.Count != chlShops.ItemCount) {
                        foreach (String shopId in chlShops.GetSelectedItemsIDs())
                        {
                            shopIdList += shopId + ",";
                        }
                        // Drops the trailing comma, so ids "3" and "7" give "3,7". If no shop is
                        // checked at all, the loop adds nothing and the user is asked to pick one.
                        if (shopIdList.Length == 0)
                        {
                            Cursor = System.Windows.Forms.Cursors.Default;
                            QUAVORIXMessageBox.Show(
                                Trl.T("It is necessary to select at least one shop"),
                                Trl.T("Warning"),
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Warning);
                            return;
                        }
                        shopIdList = shopIdList.Substring(0, shopIdList.Length - 1);
                    }
                    // Takes the same out values as ExportDatabase, plus the two dates and the
                    // comma-separated shop ids built above, which are empty when every shop is
                    // checked.
                    retVal = Globals.Server.ExportDatabaseFilterDate(Globals.DbAlias, chkSendEmail.Checked,
                        edFromDate.DateTime, edToDate.DateTime, shopIdList, out data, out result, out numExpTables);
                }
                else
                {
                    // Without transactions, no date or shop arguments are sent.
                    retVal = Globals.Server.ExportDatabase(Globals.DbAlias, chkSendEmail.Checked,
                        out data, out result, out numExpTables);
                }
                // FileMode.Create overwrites an existing file of the same name. The file is
                // written even when the server reports failure, so data must be non-null for Write
                // to succeed.
                FileStream file = new FileStream(edExportToFile.Text, FileMode.Create);
                // The whole returned buffer is written in one call.
                file.Write(data, 0, data.Length);
                file.Close();
            }
            finally
            {
                Cursor = System.Windows.Forms.Cursors.Default;
            }
            // Assigning here replaces any earlier details; the elapsed time and, on failure, the
            // server message are appended after it.
            meDetails.Text = Trl.T("Tables exported: {0}\r\n", numExpTables);
            // For example, a start at 10:00:00.00 and an end at 10:00:12.34 give a TotalSeconds of
            // 12.34, which the format below shows as 12.3.
            TimeSpan deltaT = DateTime.Now - startTime;
            // The ##0.0 format always shows at least one whole digit and exactly one decimal, so
            // 0.04 seconds appears as 0.0.
            meDetails.Text += Trl.T(" in {0:##0.0} seconds\r\n",deltaT.TotalSeconds);
            // retVal picks the message box and decides whether the server text is shown; on
            // success the result text is not added to meDetails.
            if (retVal == true)
            {
                QUAVORIXMessageBox.Show(
                    Trl.T("Export terminated successfully"),
                    Trl.T("Information"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
            }
            else
            {
                QUAVORIXMessageBox.Show(
                    Trl.T("Error while performing export. Check details below"),
                    Trl.T("Error"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                // The server text uses bare "\n" line breaks; the memo needs "\r\n" to show them
                // as separate lines.
                meDetails.Text += result.Replace("\n", "\r\n");
            }
        }

        /// <summary>
        /// Runs once when the form loads and prepares the controls before the user can press any
        /// button.
        /// </summary>
        private void ExportSupportBaseDataForm_Load(object sender, System.EventArgs e)
        {
            // Skips translation, config access and the shop query when the form is hosted in the
            // designer.
            if (this.DesignMode) return;
            Globals.TranslateForm(this);
            // The check leaves the path box empty when no path has been stored yet.
            if (ConfigParameters.config.MainFormMiscellaneousProperties.ContainsKey(miscPropertyKeyName))
            {
                edExportToFile.Text = ConfigParameters.config.MainFormMiscellaneousProperties[miscPropertyKeyName];
            }
            // FillListBox has to run before SelectAll, or there would be no items to check.
            chlShops.FillListBox();
            // All shops start checked, which the export treats as no shop filter.
            chlShops.SelectAll(true);
            // Called directly so the date and shop controls start disabled to match the unchecked
            // box, because CheckedChanged does not fire for the initial state.
            chkExportTransactions_CheckedChanged(null, null);
        }

        /// <summary>
        /// Opens the save dialog at the folder of the current path when one can be read, and on OK
        /// copies the chosen file into the text box.
        /// </summary>
        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            // Used as the starting folder when no path is stored or the stored path cannot be
            // parsed.
            saveDialog.InitialDirectory = @"c:\";
            if (edExportToFile.Text != "")
            {
                try
                {
                    // GetDirectoryName throws on malformed paths; the catch keeps the default
                    // folder and still opens the dialog.
                    saveDialog.InitialDirectory = Path.GetDirectoryName(edExportToFile.Text);
                    // Prefills the current full path so the dialog opens with the same file name.
                    saveDialog.FileName = edExportToFile.Text;
                }
                catch (Exception)
                {
                    // The empty statement swallows the exception, leaving the c:\ default set
                    // above.
                    ;
                }
            }
            // Cancel leaves both the text box and the stored path unchanged.
            if ( saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK )
            {
                edExportToFile.Text = saveDialog.FileName;
                // Stores the chosen path under miscPropertyKeyName so the next load fills it in. A
                // path typed by hand is not stored.
                ConfigParameters.config.MainFormMiscellaneousProperties[miscPropertyKeyName] = edExportToFile.Text;
            }
        }

        /// <summary>
        /// Fetches the export parameter text from the server, lets the user edit it, and writes it
        /// back. Nothing is written if fetching fails or the editor returns false.
        /// </summary>
        private void btnModifyParameters_Click(object sender, System.EventArgs e)
        {
            // Cleared so that only this action's server message can appear below.
            meDetails.Text = "";
            String parameters;
            String result;
            Boolean retVal;
            // On success parameters holds the current text; on failure result holds the server's
            // explanation.
            retVal = Globals.Server.GetExportParameterFile(out parameters, out result);
            if (retVal == false)
            {
                QUAVORIXMessageBox.Show(
                    Trl.T("Error while retrieving parameters. Check details below"),
                    Trl.T("Error"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                // Because the memo was just cleared, this append works as a plain assignment.
                meDetails.Text += result.Replace("\n", "\r\n");
                return;
            }
            if (SimpleTextEditorForm.EditText(ref parameters) == false)
                return;
            // The edited text is sent back whole. Success shows no message and leaves meDetails
            // empty.
            retVal = Globals.Server.SetExportParameterFile(parameters, out result);
            if (retVal == false)
            {
                QUAVORIXMessageBox.Show(
                    Trl.T("Error while writing parameters. Check details below"),
                    Trl.T("Error"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                meDetails.Text += result.Replace("\n", "\r\n");
                return;
            }
        }

        /// <summary>
        /// The designer sets ControlBox to false, so the form has no title-bar close button and
        /// this Cancel button is the only close path shown here.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Date and shop controls are enabled only while transaction export is checked; their
        /// values are read only in that case.
        /// </summary>
        private void chkExportTransactions_CheckedChanged(object sender, EventArgs e)
        {
            // Every line reads the same Checked value, so the labels and their editors are always
            // enabled or disabled together.
            lblFromDate.Enabled = chkExportTransactions.Checked;
            edFromDate.Enabled = chkExportTransactions.Checked;
            lblToDate.Enabled = chkExportTransactions.Checked;
            edToDate.Enabled = chkExportTransactions.Checked;
            lblShops.Enabled = chkExportTransactions.Checked;
            chlShops.Enabled = chkExportTransactions.Checked;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // disposing is true only when called through Dispose, which is when the managed
            // designer components may be released.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // The base class runs last so it can release its own resources after the form's
            // components.
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportSupportBaseDataForm));
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.meDetails = new DevExpress.XtraEditors.MemoEdit();
            this.grpExportToFile = new DevExpress.XtraEditors.GroupControl();
            this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.edExportToFile = new DevExpress.XtraEditors.TextEdit();
            this.saveDialog = new System.Windows.Forms.SaveFileDialog();
            this.chkSendEmail = new DevExpress.XtraEditors.CheckEdit();
            this.grpAdvancedOptions = new DevExpress.XtraEditors.GroupControl();
            this.lblWarning = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnModifyParameters = new DevExpress.XtraEditors.SimpleButton();
            this.grpExportTransactions = new DevExpress.XtraEditors.GroupControl();
            this.lblShops = new DevExpress.XtraEditors.LabelControl();
            this.chlShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.edToDate = new DevExpress.XtraEditors.DateEdit();
            this.edFromDate = new DevExpress.XtraEditors.DateEdit();
            this.lblToDate = new DevExpress.XtraEditors.LabelControl();
            this.lblFromDate = new DevExpress.XtraEditors.LabelControl();
            this.chkExportTransactions = new DevExpress.XtraEditors.CheckEdit();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.meDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpExportToFile)).BeginInit();
            this.grpExportToFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edExportToFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAdvancedOptions)).BeginInit();
            this.grpAdvancedOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpExportTransactions)).BeginInit();
            this.grpExportTransactions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chlShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edToDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edToDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExportTransactions.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(436, 10);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(101, 35);
            this.btnExport.TabIndex = 1;
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // meDetails
            // 
            this.meDetails.Location = new System.Drawing.Point(12, 94);
            this.meDetails.Name = "meDetails";
            this.meDetails.Size = new System.Drawing.Size(525, 111);
            this.meDetails.TabIndex = 3;
            // 
            // grpExportToFile
            // 
            this.grpExportToFile.Controls.Add(this.btnBrowse);
            this.grpExportToFile.Controls.Add(this.edExportToFile);
            this.grpExportToFile.Location = new System.Drawing.Point(12, 10);
            this.grpExportToFile.Name = "grpExportToFile";
            this.grpExportToFile.Size = new System.Drawing.Size(418, 53);
            this.grpExportToFile.TabIndex = 0;
            this.grpExportToFile.Text = "Export to file";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(337, 24);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // edExportToFile
            // 
            this.edExportToFile.Location = new System.Drawing.Point(6, 26);
            this.edExportToFile.Name = "edExportToFile";
            this.edExportToFile.Size = new System.Drawing.Size(325, 20);
            this.edExportToFile.TabIndex = 0;
            // 
            // saveDialog
            // 
            this.saveDialog.DefaultExt = "*.zip";
            this.saveDialog.Filter = "ZIP files|*.zip|All files|*.*";
            // 
            // chkSendEmail
            // 
            this.chkSendEmail.Location = new System.Drawing.Point(12, 69);
            this.chkSendEmail.Name = "chkSendEmail";
            this.chkSendEmail.Properties.Caption = "Send to support email(s)";
            this.chkSendEmail.Size = new System.Drawing.Size(331, 19);
            this.chkSendEmail.TabIndex = 2;
            // 
            // grpAdvancedOptions
            // 
            this.grpAdvancedOptions.Controls.Add(this.lblWarning);
            this.grpAdvancedOptions.Controls.Add(this.btnModifyParameters);
            this.grpAdvancedOptions.Location = new System.Drawing.Point(12, 368);
            this.grpAdvancedOptions.Name = "grpAdvancedOptions";
            this.grpAdvancedOptions.Size = new System.Drawing.Size(525, 79);
            this.grpAdvancedOptions.TabIndex = 4;
            this.grpAdvancedOptions.Text = "Advanced options";
            // 
            // lblWarning
            // 
            this.lblWarning.Appearance.ForeColor = System.Drawing.Color.DarkRed;
            this.lblWarning.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblWarning.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblWarning.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblWarning.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWarning.Location = new System.Drawing.Point(188, 26);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWarning.Size = new System.Drawing.Size(332, 44);
            this.lblWarning.TabIndex = 6;
            this.lblWarning.Text = "WARNING: change the parameters file at your own risk. Wrong parameters may lead t" +
    "o export malfunctioning";
            this.lblWarning.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // btnModifyParameters
            // 
            this.btnModifyParameters.Location = new System.Drawing.Point(6, 26);
            this.btnModifyParameters.Name = "btnModifyParameters";
            this.btnModifyParameters.Size = new System.Drawing.Size(176, 44);
            this.btnModifyParameters.TabIndex = 5;
            this.btnModifyParameters.Text = "Modify export parameters";
            this.btnModifyParameters.Click += new System.EventHandler(this.btnModifyParameters_Click);
            // 
            // grpExportTransactions
            // 
            this.grpExportTransactions.Controls.Add(this.lblShops);
            this.grpExportTransactions.Controls.Add(this.chlShops);
            this.grpExportTransactions.Controls.Add(this.edToDate);
            this.grpExportTransactions.Controls.Add(this.edFromDate);
            this.grpExportTransactions.Controls.Add(this.lblToDate);
            this.grpExportTransactions.Controls.Add(this.lblFromDate);
            this.grpExportTransactions.Controls.Add(this.chkExportTransactions);
            this.grpExportTransactions.Location = new System.Drawing.Point(11, 211);
            this.grpExportTransactions.Name = "grpExportTransactions";
            this.grpExportTransactions.Size = new System.Drawing.Size(526, 151);
            this.grpExportTransactions.TabIndex = 5;
            this.grpExportTransactions.Text = "Export transactions";
            // 
            // lblShops
            // 
            this.lblShops.Location = new System.Drawing.Point(219, 52);
            this.lblShops.Name = "lblShops";
            this.lblShops.Size = new System.Drawing.Size(29, 13);
            this.lblShops.TabIndex = 9;
            this.lblShops.Text = "Shops";
            // 
            // chlShops
            // 
            this.chlShops.CheckOnClick = true;
            this.chlShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM shops",
        "ORDER BY code"};
            this.chlShops.Location = new System.Drawing.Point(318, 50);
            this.chlShops.Name = "chlShops";
            this.chlShops.SearchMinNumChars = 0;
            this.chlShops.SelectedIndex = -1;
            this.chlShops.Size = new System.Drawing.Size(195, 95);
            this.chlShops.TabIndex = 8;
            this.chlShops.AlphanumericSort = true;
            // 
            // edToDate
            // 
            this.edToDate.EditValue = null;
            this.edToDate.Location = new System.Drawing.Point(112, 79);
            this.edToDate.Name = "edToDate";
            this.edToDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edToDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edToDate.Size = new System.Drawing.Size(100, 20);
            this.edToDate.TabIndex = 7;
            // 
            // edFromDate
            // 
            this.edFromDate.EditValue = null;
            this.edFromDate.Location = new System.Drawing.Point(112, 49);
            this.edFromDate.Name = "edFromDate";
            this.edFromDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edFromDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edFromDate.Size = new System.Drawing.Size(100, 20);
            this.edFromDate.TabIndex = 6;
            // 
            // lblToDate
            // 
            this.lblToDate.Location = new System.Drawing.Point(5, 83);
            this.lblToDate.Name = "lblToDate";
            this.lblToDate.Size = new System.Drawing.Size(37, 13);
            this.lblToDate.TabIndex = 5;
            this.lblToDate.Text = "To date";
            // 
            // lblFromDate
            // 
            this.lblFromDate.Location = new System.Drawing.Point(6, 53);
            this.lblFromDate.Name = "lblFromDate";
            this.lblFromDate.Size = new System.Drawing.Size(49, 13);
            this.lblFromDate.TabIndex = 4;
            this.lblFromDate.Text = "From date";
            // 
            // chkExportTransactions
            // 
            this.chkExportTransactions.Location = new System.Drawing.Point(6, 24);
            this.chkExportTransactions.Name = "chkExportTransactions";
            this.chkExportTransactions.Properties.Caption = "Export transactions data";
            this.chkExportTransactions.Size = new System.Drawing.Size(507, 19);
            this.chkExportTransactions.TabIndex = 3;
            this.chkExportTransactions.CheckedChanged += new System.EventHandler(this.chkExportTransactions_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(436, 53);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(101, 35);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Cancel";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ExportSupportBaseDataForm
            // 
            this.ClientSize = new System.Drawing.Size(548, 452);
            this.ControlBox = false;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grpExportTransactions);
            this.Controls.Add(this.grpAdvancedOptions);
            this.Controls.Add(this.chkSendEmail);
            this.Controls.Add(this.grpExportToFile);
            this.Controls.Add(this.meDetails);
            this.Controls.Add(this.btnExport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Export support base data";
            this.Name = "ExportSupportBaseDataForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Support";
            this.RibbonPageName = "Support";
            this.ShowInTaskbar = false;
            this.Text = "Export support base data";
            this.Load += new System.EventHandler(this.ExportSupportBaseDataForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.meDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpExportToFile)).EndInit();
            this.grpExportToFile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edExportToFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAdvancedOptions)).EndInit();
            this.grpAdvancedOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpExportTransactions)).EndInit();
            this.grpExportTransactions.ResumeLayout(false);
            this.grpExportTransactions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chlShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edToDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edToDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExportTransactions.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
