/*
 * Shows one row per till with its configuration, compares each setting across tills, and exports
 * the result to Excel files, an FTP server or email. Load counts tills, may ask for a narrower
 * shop selection, loads and parses each till's XML configuration, and builds one wide DataTable,
 * either at once or in chunks on a background task. The shared table sits behind the locked
 * DataTableTillsConfigurationData property. SetupGrid filters a copy of it through
 * AdaptDataTableToSelection and binds the copy to the grid, colouring each column header by how
 * far the tills agree. The filter handlers do nothing until Shown has run, and nothing while a
 * clear is in progress.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using ClosedXML.Excel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using FluentFTP;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Control = System.Windows.Forms.Control;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MethodInvoker = System.Windows.Forms.MethodInvoker;
using NetworkCredential = System.Net.NetworkCredential;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace QUAVORIX.Admin
{
    public partial class TillsConfigurationOverviewForm : FormBase
    {
        /// <summary>
        /// Set once in Load, either to the sorted list from LoadTillsConfiguration or to an empty
        /// list when the setup dialog is cancelled. It seeds the date filter, and it is searched by
        /// shop and till code to find a till's details for the details form and the details
        /// workbook.
        /// </summary>
        private IEnumerable<TillConfigurationData> _tillsConfigurationData;
        /// <summary>
        /// The numeric values are compared with the start of each dynamic column name in
        /// AdaptDataTableToSelection, so changing a value changes which columns an option keeps.
        /// The declaration order also sets the order of the sheets in the overview workbook, and
        /// Enum.GetName supplies the sheet names.
        /// </summary>
        private enum SelectOptions
        {
            [Trl_T("System")]
            System = 1,
            Assemblies = 3,
            Plugins = 4,
            [Trl_T("Dictionaries")]
            Dictionaries = 5,
            Ini = 9
        }

        /// <summary>
        /// The values 1 and 2 match the "_1" and "_2" suffixes of each pair of dynamic columns.
        /// Information1 picks the columns built from Detail.Information1, and Information2 picks
        /// those built from Detail.Information2.
        /// </summary>
        private enum ShowOptions
        {
            Information1 = 1,
            Information2 = 2
        }

        /// <summary>
        /// Backing field for DataTableTillsConfigurationData. Lazy loading replaces it from a
        /// background task, so it should be read and written only through that locked property.
        /// </summary>
        private DataTable _dataTableTillsConfigurationData;
        /// <summary>
        /// Set at the end of Shown and cleared on FormClosed. Every filter handler returns while it
        /// is false, so the initial values set by the designer and by RestoreInitialSelection do
        /// not rebuild the grid before the form is up.
        /// </summary>
        private bool _formAlreadyShown;
        /// <summary>
        /// True only inside dbController_ClearExtraControls. The filter handlers fired by its
        /// control resets return at once, so the grid is rebuilt a single time at the end of the
        /// clear.
        /// </summary>
        private bool _formClearInProgress;

        /// <summary>
        /// Read afresh on each access, so the save-dialog default, the FTP remote name and the
        /// attachment name each carry the time they are read, down to the second.
        /// </summary>
        private string TillsConfigurationOverviewExcelFileName => $"TillsConfigurationOverview_{DateTime.Now:yyyyMMdd_HHmmss}.xlsx";
        /// <summary>
        /// Same pattern as the overview name. The details file gets its own timestamp when it is
        /// read, which can differ from the overview's by a second or more.
        /// </summary>
        private string TillsConfigurationDetailsExcelFileName => $"TillsConfigurationDetails_{DateTime.Now:yyyyMMdd_HHmmss}.xlsx";

        /// <summary>
        /// Name of the column that SetupGrid inserts at position 0. CustomRowCellEdit recognises it
        /// and shows a details button in its cells, and the same text serves as the button tooltip.
        /// </summary>
        private const string DetailsButtonColumnName = "DETAILS";

        /// <summary>
        /// Content type given to both Excel attachments in SendExcelFilesByEmail.
        /// </summary>
        private const string AttachmentMimeType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
        /// <summary>
        /// Used twice. First, if the tills table holds more rows than this, Load opens the setup
        /// dialog so the user can narrow the shops. Second, if the loaded data still has more
        /// entries than this, the grid is filled by LazyLoading instead of in one pass.
        /// </summary>
        private const int TillsDataMaximumThreshold = 300;
        /// <summary>
        /// Chunk size for LazyLoading and the progress bar step. For example, 350 loaded tills give
        /// chunks of 100, 100, 100 and 50, so the grid is rebuilt four times.
        /// </summary>
        private const int MaxTillsDataPerLoad = 100;
        /// <summary>
        /// Excel limits sheet names to 31 characters. GetTillsConfigurationDetailsExcelAsByteArray
        /// shortens its sheet titles to fit this limit.
        /// </summary>
        private const int MaxSheetNameLength = 31;

        /// <summary>
        /// Built once and shared, because a serializer created with a root attribute is not cached
        /// by the framework.
        /// </summary>
        private static readonly XmlSerializer DetailsSerializer = new XmlSerializer(typeof(List<Detail>), new XmlRootAttribute
        {
            ElementName = "TillConfiguration",
            IsNullable = true
        });

        public TillsConfigurationOverviewForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the shop combo from the shops that pass the same visibility and shop-id filters
        /// used for loading. The SQL is kept as four lines so the count query can reuse the FROM
        /// and WHERE lines by position. If the count query returns null or no rows, the method
        /// returns before filling the combo.
        /// </summary>
        private void AdaptCbShop(StringCollection selectedShopsIds, int selectedVisibilityCriteriaId)
        {
            // The items read "code description". SetupGrid later takes the text before the first
            // space as the shop code, so the code must stay first and be followed by a space.
            string[] sql = {
              "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
              "FROM shops",
              "WHERE 1=1 " + VisibilityAnalyser.GetShopIDMacroFromVisibility(selectedVisibilityCriteriaId.ToString()) + " " + SqlHelper.GetIdListSqlFilter("id", selectedShopsIds),
              "ORDER BY code"
            };

            // Skip(1) drops the SELECT line. Reverse().Skip(1).Reverse() then drops the final
            // ORDER BY line, leaving "SELECT COUNT(*) shops_count FROM shops WHERE 1=1 ...", since
            // an ORDER BY is not needed for a count.
            var countData = Globals.SelectDataTable($"SELECT COUNT(*) shops_count {String.Join(" ", sql.Skip(1).Reverse().Skip(1).Reverse())}");

            if (countData == null || countData.Rows.Count == 0)
                return;

            cbShop.ComboFillSql = sql;
            cbShop.FillComboBox();
            // The "All" entry is added only when there are at least two shops. With exactly one
            // shop, index 0 in RestoreInitialSelection selects that shop itself, so SetupGrid
            // filters by its code.
            int shopsCount = SafeConvert.ToInt32(countData.Rows[0]["shops_count"]);
            if (shopsCount > 1)
            {
                var allItem = new ImageComboBoxItem(Trl.T("All"), null);
                cbShop.Properties.Items.Insert(0, allItem);

            }
        }

        /// <summary>
        /// Loads the data and builds the first grid before the form is shown. The order is: count,
        /// then the optional setup dialog, then the combo, then the load, then either a direct
        /// build or lazy loading. The DesignMode guard keeps the designer from running these
        /// database queries.
        /// </summary>
        private void TillsConfigurationOverviewForm_Load(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            // GetTillsConfigurationsCount returns -1 when the query fails, which is not above the
            // threshold, so no setup dialog is shown in that case.
            int totalCount = GetTillsConfigurationsCount();
            bool initialFormCanceled = false;

            StringCollection selectedShopsIds = new StringCollection();
            // These defaults, an empty shop-id collection and the operator's own visibility
            // criteria, are used unless the setup dialog returns other values.
            int selectedVisibilityId = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
            if (totalCount > TillsDataMaximumThreshold)
            {
                using (var tillsConfigurationOverviewSetupForm = new TillsConfigurationOverviewSetupForm(totalCount))
                {

                    tillsConfigurationOverviewSetupForm.TopMost = true;
                    var setupFormResult = tillsConfigurationOverviewSetupForm.ShowDialog();
                    // Both Abort and Cancel count as cancelling. Any other result takes the
                    // dialog's chosen shop ids and visibility criteria.
                    if (setupFormResult == DialogResult.Abort || setupFormResult == DialogResult.Cancel)
                    {
                        initialFormCanceled = true;
                    }
                    else
                    {
                        selectedShopsIds = tillsConfigurationOverviewSetupForm.SelectedShopsIds;
                        selectedVisibilityId = tillsConfigurationOverviewSetupForm.SelectedVisibilityCriteriaId;
                    }
                }
            }

            if (initialFormCanceled)
            {
                // With an empty list the combo is not filled and no query is run. The count below
                // is then 0, so an empty grid is built and RestoreInitialSelection sets the date
                // filter to now.
                _tillsConfigurationData = new List<TillConfigurationData>();
            }
            else
            {
                AdaptCbShop(selectedShopsIds, selectedVisibilityId);
                _tillsConfigurationData = LoadTillsConfiguration(selectedShopsIds, selectedVisibilityId);
            }
            // This tests the number of loaded entries, not the tills-table count. The data can
            // still exceed the threshold after the setup dialog has narrowed the shops, and then
            // the chunked path is taken.
            if (_tillsConfigurationData.Count() <= TillsDataMaximumThreshold)
            {
                // The full table is published through the locked property first, because SetupGrid
                // reads it from there. SetupGrid then posts the binding to the UI thread.
                DataTableTillsConfigurationData = GetOverviewSourceDataTableFromTillsConfigurationData(_tillsConfigurationData);
                SetupGrid();
            }
            else
            {
                // Returns at once. The grid fills chunk by chunk from a background task while the
                // form is shown.
                LazyLoading();
            }
            
        }

        /// <summary>
        /// Runs when the controller clears its controls. It puts every filter back to its initial
        /// value and rebuilds the grid once. It does nothing before Shown, and it does not re-enter
        /// while a clear is already running.
        /// </summary>
        private void dbController_ClearExtraControls()
        {
            if (!_formAlreadyShown || _formClearInProgress)
                return;

            // The flag is raised before the resets, so each filter handler they trigger returns
            // without calling SetupGrid. It is lowered only after the single rebuild.
            _formClearInProgress = true;

            RestoreInitialSelection();
            SetupGrid();
            
            _formClearInProgress = false;
        }

        /// <summary>
        /// The grid was already built in Load. The selection is reset here while _formAlreadyShown
        /// is still false, so these control changes trigger no rebuild. Only after that are the
        /// handlers enabled.
        /// </summary>
        private void TillsConfigurationOverviewForm_Shown(object sender, EventArgs e)
        {

            RestoreInitialSelection();




            _formAlreadyShown = true;
        }

        /// <summary>
        /// Selects the first combo item, which is "All" when there are several shops. It also
        /// checks System and Version and turns on the enabled-only filter. The date filter is set
        /// to the earliest update date in the data, so initially it hides nothing.
        /// </summary>
        private void RestoreInitialSelection()
        {
            cbShop.SelectedIndex = 0;
            
            rbSystem.Checked = true;
            rbVersion.Checked = true;
            // rbSystem was just checked, so this always disables both Show options. System has
            // only one information value per setting.
            rbVersion.Enabled = rbDate.Enabled = !rbSystem.Checked;
            chkShowOnlyEnabledTills.Checked = true;

            if (_tillsConfigurationData.Count() > 0)
            {
                // AdaptDataTableToSelection compares dates only. Using the earliest timestamp
                // therefore keeps every row, including ones updated later on that same day.
                edLastUpdatedFrom.DateTime = _tillsConfigurationData.Min(x => x.LastUpdateTimestamp);
            }
            else
            {
                // Without data there are no rows to filter, so the current time is only a visible
                // default.
                edLastUpdatedFrom.DateTime = DateTime.Now;
            }
        }

        private void TillsConfigurationOverviewForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the flag makes the filter handlers ignore control events raised while the
            // form is closing.
            _formAlreadyShown = false;
        }

        private void rbSystem_CheckedChanged(object sender, EventArgs e)
        {
            // Each select handler acts only when its own option becomes checked. The option that
            // is being unchecked also fires, but it returns, so one switch causes one rebuild.
            if (!_formAlreadyShown || _formClearInProgress || !rbSystem.Checked)
                return;

            rbVersion.Enabled = rbDate.Enabled = !rbSystem.Checked;
            SetupGrid();
        }

        private void rbDictionaries_CheckedChanged(object sender, EventArgs e)
        {
            if (!_formAlreadyShown || _formClearInProgress || !rbDictionaries.Checked)
                return;

            // Dictionaries disables the Show options because GetOptionsSelected always uses
            // Information2 for Dictionaries, whatever Show says.
            rbVersion.Enabled = rbDate.Enabled = !rbDictionaries.Checked;
            SetupGrid();
        }
        private void rbINI_CheckedChanged(object sender, EventArgs e)
        {
            if (!_formAlreadyShown || _formClearInProgress || !rbINI.Checked)
                return;

            // INI disables the Show options because GetOptionsSelected always uses Information1
            // for Ini.
            rbVersion.Enabled = rbDate.Enabled = !rbINI.Checked;
            SetupGrid();
        }
        private void rbPlugins_CheckedChanged(object sender, EventArgs e)
        {
            if (!_formAlreadyShown || _formClearInProgress || !rbPlugins.Checked)
                return;

            // Here the Show options are enabled, since the value is rbPlugins.Checked and not its
            // negation. GetOptionsSelected reads rbDate when Plugins is selected.
            rbVersion.Enabled = rbDate.Enabled = rbPlugins.Checked;
            SetupGrid();
        }

        private void rbAssemblies_CheckedChanged(object sender, EventArgs e)
        {
            if (!_formAlreadyShown || _formClearInProgress || !rbAssemblies.Checked)
                return;

            // Assemblies also enables the Show options, because GetOptionsSelected switches to
            // Information2 when Date is checked.
            rbVersion.Enabled = rbDate.Enabled = rbAssemblies.Checked;
            SetupGrid();
        }

        private void rbVersion_CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilds only when Version becomes checked. The change is visible only for Plugins
            // and Assemblies, because the other options ignore the Show choice.
            if (!_formAlreadyShown || _formClearInProgress || !rbVersion.Checked)
                return;

            SetupGrid();
        }

        private void rbDate_CheckedChanged(object sender, EventArgs e)
        {
            // Like the Version handler, this changes the grid only for Plugins and Assemblies.
            if (!_formAlreadyShown || _formClearInProgress || !rbDate.Checked)
                return;

            SetupGrid();
        }

        private void chkShowOnlyEnabledTills_CheckedChanged(object sender, EventArgs e)
        {
            // Any change of the box, in either direction, rebuilds the grid with the new
            // enabled-only filter.
            if (!_formAlreadyShown || _formClearInProgress)
                return;

            SetupGrid();
        }

        private void edLastUpdatedFrom_EditValueChanged(object sender, EventArgs e)
        {
            // Each edit of the date rebuilds the grid, because SetupGrid reads
            // edLastUpdatedFrom.DateTime on every call.
            if (!_formAlreadyShown || _formClearInProgress)
                return;

            SetupGrid();
        }

        private void cbShops_SelectedValueChanged(object sender, EventArgs e)
        {
            // SetupGrid reads the shop code from the combo's selected text on each call.
            if (!_formAlreadyShown || _formClearInProgress)
                return;

            SetupGrid();
        }

        /// <summary>
        /// Exports the overview to a file the user picks, and then, if rows are checked in the
        /// grid, the details to a second file. The buttons are disabled when the overview export
        /// starts. They are re-enabled after the details task, or after the overview task when no
        /// details export runs.
        /// </summary>
        private void btnExportExcel_Click(object sender, EventArgs e)
        {
            // Snapshots a copy of the shared table and the checked rows before any task starts.
            // Later lazy-loading merges therefore do not change what is exported. The result is
            // null only when no table exists yet.
            var exportParameters = GetExportParameters();
            if (!exportParameters.HasValue)
            {
                QUAVORIXMessageBox.Show(this,
                    Trl.T("Nothing to be exported!"),
                    Trl.T("Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }
            Task tillsConfigurationOverviewExportTask = null;
            using (SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                FileName = TillsConfigurationOverviewExcelFileName,
                Filter = ".xlsx Files (*.xlsx)|*.xlsx"
            })
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    EnableDisableButtons(false);

                    // The export runs on the thread pool. Its continuation posts the result
                    // message to the UI thread with BeginInvoke, and IsFaulted chooses between the
                    // failure and the success texts.
                    tillsConfigurationOverviewExportTask = Task.Run(() => ExportTilsConfigurationOverviewAsExcelFile(exportParameters.Value, saveFileDialog.FileName));
                    tillsConfigurationOverviewExportTask.ContinueWith(task => this.BeginInvoke(new MethodInvoker(() =>
                        QUAVORIXMessageBox.Show(
                            this,
                            task.IsFaulted ? Trl.T("Tills configuration overview export failed!") : Trl.T("Tills configuration overview exported successfully!"),
                            task.IsFaulted ? Trl.T("Error") : Trl.T("Information"),
                            MessageBoxButtons.OK,
                            task.IsFaulted ? MessageBoxIcon.Error : MessageBoxIcon.Information))));

                }
            }
            // The details workbook holds one sheet per checked grid row, so it is offered only
            // when at least one row is checked.
            if (exportParameters.Value.SelectedRows.Count() > 0)
            {
                using (SaveFileDialog saveFileDialog = new SaveFileDialog
                {
                    FileName = TillsConfigurationDetailsExcelFileName,
                    Filter = ".xlsx Files (*.xlsx)|*.xlsx"
                })
                {
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The "started" message is modal and shown while the details export
                        // already runs. Its continuation posts the result message and then
                        // re-enables the buttons.
                        Task tillsConfigurationDetailsExportTask = Task.Run(() => ExportTiilsConfigurationDetailsAsExcelFile(exportParameters.Value, saveFileDialog.FileName));
                        QUAVORIXMessageBox.Show(
                            this,
                            Trl.T("Tills configuration details export started!"),
                            Trl.T("Information"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);

                        tillsConfigurationDetailsExportTask.ContinueWith(task =>
                        {
                            this.BeginInvoke(new MethodInvoker(() =>
                                QUAVORIXMessageBox.Show(
                                    this,
                                    task.IsFaulted ? Trl.T("Tills configuration details export failed!") : Trl.T("Tills configuration details exported successfully!"),
                                    task.IsFaulted ? Trl.T("Error") : Trl.T("Information"),
                                    MessageBoxButtons.OK,
                                    task.IsFaulted ? MessageBoxIcon.Error : MessageBoxIcon.Information)));

                            // This runs on a pool thread. EnableDisableButtons marshals each
                            // button change to the UI thread itself.
                            EnableDisableButtons(true);
                        });
                    }
                    else if (tillsConfigurationOverviewExportTask != null)
                    {
                        // The details dialog was cancelled, so the buttons come back once the
                        // overview export ends.
                        tillsConfigurationOverviewExportTask.ContinueWith(task => EnableDisableButtons(true));
                    }
                }
            }
            else
            {
                if (tillsConfigurationOverviewExportTask != null)
                {
                    // No checked rows means no details export, so the overview task alone decides
                    // when the buttons return.
                    tillsConfigurationOverviewExportTask.ContinueWith(task => EnableDisableButtons(true));
                }
            }
        }

        /// <summary>
        /// All checks and the upload run on a background task. Messages go through
        /// QUAVORIXMessageBoxExt, and every early return still reaches the ContinueWith that
        /// re-enables the buttons.
        /// </summary>
        private void btnUploadOnFTP_Click(object sender, EventArgs e)
        {
            Task.Run(() =>
            {
                // Called from the pool thread. EnableDisableButtons uses Invoke, so the buttons
                // are disabled before any check runs.
                EnableDisableButtons(false);

                var exportParameters = GetExportParameters();
                if (!exportParameters.HasValue)
                {
                    QUAVORIXMessageBoxExt.Show(this,
                        Trl.T("Nothing to be exported!"),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                //Check if FTP parameter exists
                string cmdText = "SELECT * FROM support_ftp";
                // Only the first row of support_ftp is used, and a missing table or no rows stops
                // the upload.
                var dataTableFTPParameters = Globals.Server.SelectDataTable(Globals.DbAlias, cmdText);
                if (dataTableFTPParameters == null || dataTableFTPParameters.Rows.Count == 0)
                {
                    QUAVORIXMessageBoxExt.Show(this,
                        Trl.T("FTP support parameters are missing! Check the Support Parameters form, under the tab System"),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                //Get FTP parameters
                string ftpServer = SafeConvert.ToString(dataTableFTPParameters.Rows[0]["ftp_server"]);
                // An empty server name stops the upload before any connection is tried.
                if (ftpServer == "")
                {
                    QUAVORIXMessageBoxExt.Show(this,
                        Trl.T("FTP server is missing! Check the Support Parameters form, under the tab System"),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                int ftpPort = SafeConvert.ToInt32(dataTableFTPParameters.Rows[0]["ftp_port"]);
                // A port of 0 is treated as missing, which covers a null or unconvertible value
                // converted by SafeConvert.
                if (ftpPort == 0)
                {
                    QUAVORIXMessageBoxExt.Show(this,
                        Trl.T("FTP port is missing! Check the Support Parameters form, under the tab System"),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                string ftpUsername = SafeConvert.ToString(dataTableFTPParameters.Rows[0]["ftp_username"]);
                string ftpPasswdEncrypted = SafeConvert.ToString(dataTableFTPParameters.Rows[0]["ftp_passwd"]);
                string ftpPasswd;
                // The stored value selects how the password is read. "*" means the plain
                // ftp_password column is used instead. Empty means no password. Anything else is
                // decrypted, and a decryption error stops the upload.
                if (ftpPasswdEncrypted == "*")
                {
                    ftpPasswd = SafeConvert.ToString(dataTableFTPParameters.Rows[0]["ftp_password"]);
                }
                else if (ftpPasswdEncrypted == "")
                {
                    ftpPasswd = ftpPasswdEncrypted;
                }
                else
                {
                    ftpPasswd = Utilities.Encryption.DecryptString(ftpPasswdEncrypted, out Exception exception);
                    if (exception != null)
                    {
                        QUAVORIXMessageBoxExt.Show(this,
                            Trl.T("Error during decrypting FTP password from the DB! Check the Support Parameters form, under the tab System"),
                            Trl.T("Error"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }
                }
                // A password without a username is rejected. A username without a password, or
                // neither of the two, is passed on as it is.
                if (ftpPasswd != "" && ftpUsername == "")
                {
                    QUAVORIXMessageBoxExt.Show(this,
                        Trl.T("FTP username is missing! Check the Support Parameters form, under the tab System"),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                //All ok
                var serverParam = new ServerParameters
                {
                    Server = ftpServer,
                    Port = ftpPort,
                    Username = ftpUsername,
                    Password = ftpPasswd
                };
                // UploadExcelFilesOnFTP reports its own success or failure messages, so nothing
                // more is shown here.
                UploadExcelFilesOnFTP(serverParam, exportParameters.Value);


            }).ContinueWith(task => EnableDisableButtons(true));

        }

        /// <summary>
        /// Like the FTP handler, all checks and the sending run on a background task and end in the
        /// continuation that re-enables the buttons. The settings come from a chain of lookups:
        /// support_params gives an id, the id gives a smtp_settings row, and support_mail_receivers
        /// gives the recipients. If sending fails, the backup settings on the same row may be tried
        /// after asking the user.
        /// </summary>
        private void btnSendByEmail_Click(object sender, EventArgs e)
        {
            Task.Run(() =>
            {
                EnableDisableButtons(false);

                var exportParameters = GetExportParameters();
                if (!exportParameters.HasValue)
                {
                    QUAVORIXMessageBoxExt.Show(this,
                        Trl.T("Nothing to be exported!"),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                //Check if SMTP settings parameter exists
                DataTable dataTableSmtpSettingsParameters = Globals.SelectDataTable("SELECT smtp_settings_id FROM support_params");
                if (dataTableSmtpSettingsParameters == null || dataTableSmtpSettingsParameters.Rows.Count == 0)
                {
                    QUAVORIXMessageBoxExt.Show(this,
                        Trl.T("SMTP settings are missing! Check the Support Parameters form, under the tab System"),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                // The -1 passed as fallback is then treated the same as a missing setting.
                int smtpSettingsId = SafeConvert.ToInt32(dataTableSmtpSettingsParameters.Rows[0]["smtp_settings_id"], -1);
                if (smtpSettingsId == -1)
                {
                    QUAVORIXMessageBoxExt.Show(this,
                        Trl.T("SMTP settings are missing! Check the Support Parameters form, under the tab System"),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                // The id is an int, so only a number can be placed in the query text.
                string cmdText = $"SELECT * FROM smtp_settings WHERE id = {smtpSettingsId}";
                var dataTableSmtpSettingsParameter = Globals.Server.SelectDataTable(Globals.DbAlias, cmdText);
                if (dataTableSmtpSettingsParameter == null || dataTableSmtpSettingsParameter.Rows.Count == 0)
                {
                    QUAVORIXMessageBoxExt.Show(this,
                        Trl.T("SMTP settings are missing! Check the SMTP Settings form, under the tab System"),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                //Get SMTP settings parameters
                string mailSender = SafeConvert.ToString(dataTableSmtpSettingsParameter.Rows[0]["mail_sender"]);
                if (mailSender == "")
                {
                    QUAVORIXMessageBoxExt.Show(this,
                        Trl.T("SMTP mail sender is missing! Check the SMTP Settings form, under the tab System"),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                string smtpServer = SafeConvert.ToString(dataTableSmtpSettingsParameter.Rows[0]["smtp_server"]);
                if (smtpServer == "")
                {
                    QUAVORIXMessageBoxExt.Show(this,
                        Trl.T("SMTP server is missing! Check the SMTP Settings form, under the tab System"),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                string smtpUsername = SafeConvert.ToString(dataTableSmtpSettingsParameter.Rows[0]["smtp_username"]);
                string smtpPasswd = SafeConvert.ToString(dataTableSmtpSettingsParameter.Rows[0]["smtp_password"]);
                int smtpPort = SafeConvert.ToInt32(dataTableSmtpSettingsParameter.Rows[0]["smtp_port"]);
                if (smtpPort == 0)
                {
                    QUAVORIXMessageBoxExt.Show(this,
                        Trl.T("SMTP port is missing! Check the SMTP Settings form, under the tab System"),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                bool enableSSl = SafeConvert.ToBoolean(dataTableSmtpSettingsParameter.Rows[0]["enable_ssl"]);
                //Get SMTP support mail receivers
                DataTable smtpSupportMailReceivers = Globals.SelectDataTable("SELECT * FROM support_mail_receivers");
                if (smtpSupportMailReceivers == null || smtpSupportMailReceivers.Rows.Count == 0)
                {
                    QUAVORIXMessageBoxExt.Show(this,
                        Trl.T("SMTP support mail receivers are missing! Check the Support Parameters form, under the tab System"),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                // Invalid addresses are reported one by one and left out. The list can therefore
                // end up smaller than the table, or even empty.
                var smtpReceivers = new List<string>();
                foreach (DataRow receiverDataRow in smtpSupportMailReceivers.Rows)
                {
                    var receiverEmailAddress = SafeConvert.ToString(receiverDataRow["mail_address"]);
                    if (IsValidEmail(receiverEmailAddress))
                    {
                        smtpReceivers.Add(receiverEmailAddress);
                    }
                    else
                    {
                        QUAVORIXMessageBoxExt.Show(this,
                            string.Format(Trl.T("The mail address {0} is not well formed and will be discarded! Check the Support Parameters form, under the tab System"), receiverEmailAddress),
                            Trl.T("Error"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }
                //All ok
                var smtpParameter = new SMTPParameters
                {
                    ServerParam = new ServerParameters
                    {
                        Server = smtpServer,
                        Port = smtpPort,
                        Username = smtpUsername,
                        Password = smtpPasswd
                    },
                    EnableSSL = enableSSl,
                    SenderEmail = mailSender,
                    Recipients = smtpReceivers
                };
                // On success the task ends here. On failure the error is shown, and the code goes
                // on to look for backup settings.
                if (SendExcelFilesByEmail(smtpParameter, exportParameters.Value))
                {
                    QUAVORIXMessageBoxExt.Show(this,
                        Trl.T("Mail has been sent successfully!"),
                        Trl.T("Information"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }
                QUAVORIXMessageBoxExt.Show(this,
                    Trl.T("Error during sending email!"),
                    Trl.T("Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                //Check whether there is the backup settings parameter
                string smtpServerBackup = SafeConvert.ToString(dataTableSmtpSettingsParameter.Rows[0]["smtp_server_backup"]);
                // Every backup field is required, and unlike the primary settings that includes
                // the username and password. The first empty value or zero port ends the task
                // quietly, after the failure message already shown.
                if (smtpServerBackup == "") return;
                string smtpUsernameBackup = SafeConvert.ToString(dataTableSmtpSettingsParameter.Rows[0]["smtp_username_backup"]);
                if (smtpUsernameBackup == "") return;
                string smtpPasswdBackup = SafeConvert.ToString(dataTableSmtpSettingsParameter.Rows[0]["smtp_password_backup"]);
                if (smtpPasswdBackup == "") return;
                int smtpPortBackup = SafeConvert.ToInt32(dataTableSmtpSettingsParameter.Rows[0]["smtp_port_backup"]);
                if (smtpPortBackup == 0) return;
                bool enableSSlBackup = SafeConvert.ToBoolean(dataTableSmtpSettingsParameter.Rows[0]["enable_ssl_backup"]);
                //Found backup settings so ask the user if he wants to use it
                if (QUAVORIXMessageBox.Show(this,
                    Trl.T("SMTP backup settings found! Do you want to try sending email using backup settings?"),
                    Trl.T("Question"),
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    //All ok
                    var smtpBackupParameter = new SMTPParameters
                    {
                        ServerParam = new ServerParameters
                        {
                            Server = smtpServerBackup,
                            Port = smtpPortBackup,
                            Username = smtpUsernameBackup,
                            Password = smtpPasswdBackup
                        },
                        EnableSSL = enableSSlBackup,
                        SenderEmail = mailSender,
                        Recipients = smtpReceivers
                    };
                    if (SendExcelFilesByEmail(smtpBackupParameter, exportParameters.Value))
                    {
                        QUAVORIXMessageBoxExt.Show(this,
                            Trl.T("Mail has been sent successfully!"),
                            Trl.T("Information"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        return;
                    }
                    QUAVORIXMessageBoxExt.Show(this,
                        Trl.T("Error during sending email!"),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                }
            }).ContinueWith(task => EnableDisableButtons(true));
        }

        /// <summary>
        /// Called for each cell the grid needs an editor for. For cells of the DETAILS column it
        /// builds a new button-only repository item. The button's Tag carries that row's shop and
        /// till codes, so EbDetails_Click knows which till was clicked.
        /// </summary>
        private void gvTillsConfigurationOverview_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            DataRow row = gvTillsConfigurationOverview.GetDataRow(e.RowHandle);
            // DataTable column lookup by name falls back to a case-insensitive match, so "Shop"
            // and "Till" find the SHOP and TILL columns.
            var shopCode = SafeConvert.ToString(row["Shop"]);
            var tillCode = SafeConvert.ToString(row["Till"]);

            if (e.Column.FieldName == DetailsButtonColumnName)
            {
                var bt = new EditorButton
                {
                    Kind = ButtonPredefines.Ellipsis,
                    Tag = new ButtonData { Shop = shopCode, Till = tillCode },
                    ToolTip = DetailsButtonColumnName
                };
                // Each call creates a new button and attaches the handler to it, so every handler
                // belongs to exactly one button instance.
                bt.Click += EbDetails_Click;
                var buttonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit
                {
                    AutoHeight = false,
                    TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor,
                    Name = "repKeyProperties"
                };
                buttonEdit.Buttons.Clear();
                buttonEdit.Buttons.AddRange(new[] { bt });
                e.RepositoryItem = buttonEdit;
            }
        }

        /// <summary>
        /// Payload kept on each details button's Tag, holding the shop and till codes of that grid
        /// row.
        /// </summary>
        private class ButtonData
        {
            internal string Shop { get; set; }
            internal string Till { get; set; }
        }

        private void EbDetails_Click(object sender, EventArgs e)
        {
            if (sender is EditorButton eb && eb.Tag is ButtonData data)
            {
                // Takes the first loaded till whose till and shop codes equal the codes
                // stored on the clicked button. First throws if none matches.
                IEnumerable<Detail> details = _tillsConfigurationData.Where(x => data.Till == x.TillCode && data.Shop == x.ShopCode).Select(x => x.Details).First();
                // Builds the four-column details table and shows it in a modal form, which is
                // disposed when it closes.
                var tillDetailDataTable = GetDetailsSourceDataTableFromConfigurationsData(details);
                using (TillsConfigurationOverviewDetailsForm tillsConfigurationOverviewDetailsForm = new TillsConfigurationOverviewDetailsForm())
                {
                    tillsConfigurationOverviewDetailsForm.SetupGrid(tillDetailDataTable);
                    tillsConfigurationOverviewDetailsForm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Can be called from the UI thread or from pool threads. Off the UI thread, each button
        /// change goes through Invoke, which waits until the change is applied.
        /// </summary>
        private void EnableDisableButtons(bool enable)
        {
            if (btnExportExcel.InvokeRequired)
            {
                btnExportExcel.Invoke(new Action(() => btnExportExcel.Enabled = enable));
            }
            else
            {
                btnExportExcel.Enabled = enable;
            }

            if (btnUploadOnFTP.InvokeRequired)
            {
                btnUploadOnFTP.Invoke(new Action(() => btnUploadOnFTP.Enabled = enable));
            }
            else
            {
                btnUploadOnFTP.Enabled = enable;
            }

            if (btnSendByEmail.InvokeRequired)
            {
                btnSendByEmail.Invoke(new Action(() => btnSendByEmail.Enabled = enable));
            }
            else
            {
                btnSendByEmail.Enabled = enable;
            }

        }

        /// <summary>
        /// Turns the radio buttons into the selection used by AdaptDataTableToSelection. The Show
        /// value starts as Information1. Plugins and Assemblies switch to Information2 when Date is
        /// checked. Dictionaries always uses Information2, and System and Ini always use
        /// Information1. Ini is the fallback when none of the other four is checked.
        /// </summary>
        private OptionsSelected GetOptionsSelected()
        {
            SelectOptions option;
            ShowOptions additional = ShowOptions.Information1;
            if (rbSystem.Checked)
            {
                option = SelectOptions.System;
            }
            else if (rbPlugins.Checked)
            {
                option = SelectOptions.Plugins;

                if (rbDate.Checked)
                {
                    additional = ShowOptions.Information2;
                }
            }
            else if (rbAssemblies.Checked)
            {
                option = SelectOptions.Assemblies;
                if (rbDate.Checked)
                {
                    additional = ShowOptions.Information2;
                }
            }
            else if (rbDictionaries.Checked)
            {
                option = SelectOptions.Dictionaries;
                additional = ShowOptions.Information2;
            }
            else
            {
                option = SelectOptions.Ini;
            }

            return new OptionsSelected
            {
                SelectOption = option,
                ShowOption = additional
            };
        }

        /// <summary>
        /// Pair of options passed to AdaptDataTableToSelection, built either from the radios or,
        /// for exports, from each valid enum pair.
        /// </summary>
        private struct OptionsSelected
        {
            internal SelectOptions SelectOption { get; set; }
            internal ShowOptions ShowOption { get; set; }
        }

        /// <summary>
        /// Counts every row of the tills table, with no visibility or shop filter. It returns -1
        /// when the query gives null or no rows.
        /// </summary>
        private int GetTillsConfigurationsCount()
        {
            DataTable dataTable = Globals.SelectDataTable(
            $"SELECT COUNT(*) tills_count " +
            "FROM tills");
            if (dataTable == null || dataTable.Rows.Count == 0)
                return -1;
            return SafeConvert.ToInt32(dataTable.Rows[0]["tills_count"]);
        }
        /// <summary>
        /// One entry per row of the loading query. It holds the fixed till and shop values, and the
        /// parsed configuration list in Details.
        /// </summary>
        public class TillConfigurationData
        {
            public int ShopId { get; set; }
            public string ShopCode { get; set; }
            public string ShopDescription { get; set; }
            public int TillId { get; set; }
            public string TillCode { get; set; }
            public string TillDescription { get; set; }
            public bool TillEnabled { get; set; }

            public DateTime LastUpdateTimestamp { get; set; }
            public string P2PIpAddress { get; set; }
            public int TcpConnectionTimeout { get; set; }
            public string Version { get; set; }

            public IEnumerable<Detail> Details { get; set; }
        }

        /// <summary>
        /// One element of a till's stored configuration list. The first two characters of Grouping
        /// and the upper-cased Type together form the name of a dynamic overview column.
        /// </summary>
        public class Detail
        {
            public string Grouping { get; set; }
            public string Type { get; set; }
            public string Information1 { get; set; }
            public string Information2 { get; set; }
        }

        /// <summary>
        /// Joins configurations, tills, shops and versions, filtered by visibility and shop ids.
        /// Because the joins are inner, a till appears once for each matching configuration and
        /// version pair, and only when both exist. In the visibility macro "SHOPS" is replaced with
        /// the alias "s". Rows are parsed in parallel and sorted by shop and till code at the end.
        /// </summary>
        protected virtual IEnumerable<TillConfigurationData> LoadTillsConfiguration(StringCollection selectedShopsIds, int selectedVisibilityCriteriaId)
        {
            DataTable dataTable = Globals.SelectDataTable(
                $"SELECT " +
                $"  t.id                     till_id, " +
                $"  t.code                   till_code, " +
                $"  t.description            till_description, " +
                $"  t.enabled                till_enabled, " +
                $"  av.version               version, " +
                $"  tc.last_update_timestamp last_update_timestamp, " +
                $"  tc.configuration_data    configuration_data, " +
                $"  s.id                     shop_id, " +
                $"  s.code                   shop_code, " +
                $"  s.description            shop_description, " +
                $"  t.p2p_ip_address         p2p_ip_address, " +
                $"  s.tcp_connection_timeout tcp_connection_timeout " +
                $"FROM ad_till_configurations tc " +
                $"INNER JOIN tills t " +
                $"    ON ( t.id = tc.till_id ) " +
                $"INNER JOIN shops s " +
                $"    ON ( s.id = t.shop_id ) " +
                $"INNER JOIN ad_versions av " +
                $"    ON (av.till_id = t.id) " +
                $"WHERE 1=1 " + VisibilityAnalyser.GetShopIDMacroFromVisibility(selectedVisibilityCriteriaId.ToString()).Replace("SHOPS", "s") + " " +
                SqlHelper.GetIdListSqlFilter("s.id", selectedShopsIds) + " " +
                $"ORDER  BY s.code, t.code ");
            var tillsConfiguration = new ConcurrentBag<TillConfigurationData>();
            if (dataTable == null || dataTable.Rows.Count == 0)
                return tillsConfiguration;

            // Each iteration builds its own object and writes only to the concurrent bag. The
            // shared serializer relies on XmlSerializer being usable from several threads for
            // Deserialize.
            Parallel.ForEach(dataTable.AsEnumerable(), new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount }, row =>
            {
                TillConfigurationData tc = new TillConfigurationData
                {
                    TillId = SafeConvert.ToInt32(row["till_id"]),
                    TillCode = SafeConvert.ToString(row["till_code"]),
                    TillDescription = SafeConvert.ToString(row["till_description"]),
                    TillEnabled = SafeConvert.ToBoolean(row["till_enabled"]),
                    Version = SafeConvert.ToString(row["version"]),
                    ShopId = SafeConvert.ToInt32(row["shop_id"]),
                    ShopCode = SafeConvert.ToString(row["shop_code"]),
                    ShopDescription = SafeConvert.ToString(row["shop_description"]),
                    LastUpdateTimestamp = SafeConvert.ToDate(row["last_update_timestamp"]),
                    P2PIpAddress = SafeConvert.ToString(row["p2p_ip_address"]),
                    TcpConnectionTimeout = SafeConvert.ToInt32(row["tcp_connection_timeout"])
                };

                // Malformed XML makes Deserialize throw. Parallel.ForEach then rethrows the error
                // wrapped in an AggregateException, which ends Load.
                var configuration = SafeConvert.ToString(row["configuration_data"]);
                var serializer = DetailsSerializer;
                using (TextReader reader = new StringReader(configuration))
                {
                    // OrderBy is deferred, so the sort by grouping and then type runs again each
                    // time Details is enumerated.
                    tc.Details = ((List<Detail>)serializer.Deserialize(reader))
                        .OrderBy(x => x.Grouping)
                        .ThenBy(x => x.Type);
                }

                tillsConfiguration.Add(tc);
            });



            // ConcurrentBag keeps no insertion order, so the result is sorted again here and
            // turned into a list.
            return tillsConfiguration
                .OrderBy(x => x.ShopCode)
                .ThenBy(x => x.TillCode)
                .ToList();
        }

        /// <summary>
        /// Splits the loaded data into chunks of MaxTillsDataPerLoad. A background task builds a
        /// table for each chunk, merges it into the shared table, steps the progress bar and
        /// rebuilds the grid, so the grid grows as chunks arrive. The continuation hides the bar,
        /// whether the task succeeded or not.
        /// </summary>
        private void LazyLoading()
        {
            //Configure progress bar
            progressBarControlGridLoad.Visible = true;
            progressBarControlGridLoad.Properties.Step = MaxTillsDataPerLoad;
            // The maximum is the total number of entries, and each chunk advances the bar by
            // MaxTillsDataPerLoad.
            progressBarControlGridLoad.Properties.Maximum = _tillsConfigurationData.Count();

            //Split data 
            var tempList = _tillsConfigurationData.ToList();
            var lazyTillsConfigurationData = new List<List<TillConfigurationData>>();
            while (tempList.Any())
            {
                // Takes up to 100 entries and then removes the same number from the front. For 350
                // entries the loop produces chunks of 100, 100, 100 and 50 before the list is
                // empty.
                lazyTillsConfigurationData.Add(tempList.Take(Math.Min(tempList.Count, MaxTillsDataPerLoad)).ToList());
                tempList.RemoveRange(0, Math.Min(tempList.Count, MaxTillsDataPerLoad));
            }
            int lazyLoadCount = lazyTillsConfigurationData.Count;

            Task.Run(() =>
            {
                for (int i = 0; i < lazyLoadCount; i++)
                {
                    // Each chunk's table holds only the dynamic columns that occur in that chunk.
                    // Columns first seen in later chunks are added by the merge.
                    var lazyTillsConfiguration = GetOverviewSourceDataTableFromTillsConfigurationData(lazyTillsConfigurationData[i]);

                    // Invoke waits for the UI thread, so the bar is stepped and redrawn before the
                    // next chunk is built.
                    progressBarControlGridLoad.Invoke(new Action(() => progressBarControlGridLoad.PerformStep()));
                    progressBarControlGridLoad.Invoke(new Action(() => progressBarControlGridLoad.Update()));


                    // The first chunk's table becomes the shared table. Later chunks are merged
                    // into a copy of it, adding any new columns, and the copy replaces the shared
                    // table.
                    if (i == 0)
                    {
                        DataTableTillsConfigurationData = lazyTillsConfiguration;
                    }
                    else
                    {
                        var mergedTable = DataTableTillsConfigurationData.Copy();
                        mergedTable.Merge(lazyTillsConfiguration, false, MissingSchemaAction.Add);
                        // Merge appends new columns after LAST_UPDATE. Moving it back to the end
                        // keeps it last, which AdaptDataTableToSelection and SetupGrid expect when
                        // they leave the last column out of their dynamic-column loops.
                        mergedTable.Columns["LAST_UPDATE"].SetOrdinal(mergedTable.Columns.Count - 1);
                        DataTableTillsConfigurationData = mergedTable;
                    }

                    // Rebuilds from the shared table as it now stands. SetupGrid posts the binding
                    // itself with BeginInvoke.
                    SetupGrid();
                }
            }).ContinueWith(task => progressBarControlGridLoad.Invoke(new Action(() => progressBarControlGridLoad.Visible = false)));
        }
        /// <summary>
        /// Snapshot taken before an export: a copy of the full table and the rows checked in the
        /// grid.
        /// </summary>
        private struct ExportParameters
        {
            internal DataTable TillsConfigurationData { get; set; }
            internal IEnumerable<DataRow> SelectedRows { get; set; }
        }

        /// <summary>
        /// The lock guards only the swap of the table reference. Readers get the current table, but
        /// the table itself is not locked while it is copied or filtered.
        /// </summary>
        private readonly object _lockObj = new object();
        private DataTable DataTableTillsConfigurationData
        {
            get
            {
                lock (_lockObj)
                {
                    return _dataTableTillsConfigurationData;
                }
            }
            set
            {
                lock (_lockObj)
                {
                    _dataTableTillsConfigurationData = value;
                }
            }
        }
        private ExportParameters? GetExportParameters()
        {
            // Null only before any table has been built, which every export caller reports as
            // nothing to export.
            if (DataTableTillsConfigurationData == null)
            {
                return null;
            }

            return new ExportParameters
            {
                TillsConfigurationData = DataTableTillsConfigurationData.Copy(),
                SelectedRows = GetSelectedRows(),
            };
        }

        /// <summary>
        /// Maps the handles of the checked rows to DataRows of the grid's current data source,
        /// which is the filtered table from SetupGrid. The export code reads these rows only for
        /// their SHOP and TILL values.
        /// </summary>
        private IEnumerable<DataRow> GetSelectedRows()
        {
            int[] selectedRowHandles = gvTillsConfigurationOverview.GetSelectedRows();
            var selectedRows = new List<DataRow>();
            foreach (var selectedRowHandle in selectedRowHandles)
            {
                selectedRows.Add(gvTillsConfigurationOverview.GetDataRow(selectedRowHandle));
            }
            return selectedRows;
        }

        /// <summary>
        /// Builds the wide overview table. The columns are SHOP, TILL and ENABLED, then VERSION,
        /// P2P_STATIC_ADDRESS and TCP_CONNECTION_TIMEOUT, then a "_1" and "_2" pair for each
        /// dynamic key, and finally LAST_UPDATE. A key is the first two characters of Grouping, an
        /// underscore, and the Type in upper case with spaces turned into underscores. Rows are
        /// built in parallel, sorted by shop and till, and the middle columns are then sorted by
        /// name.
        /// </summary>
        private DataTable GetOverviewSourceDataTableFromTillsConfigurationData(IEnumerable<TillConfigurationData> tillsConfigurationData)
        {
            // Built as a deferred chain of Union calls, one per till, which removes duplicate
            // keys. The chain is evaluated again on every enumeration, including once for each
            // till in the parallel loop below.
            IEnumerable<string> dynamicsColumns = new List<string>();
            foreach (var configuration in tillsConfigurationData)
            {
                // Substring(0, 2) needs a Grouping of at least two characters, and ToUpper needs a
                // non-null Type. Otherwise the call throws and the table is not built.
                dynamicsColumns = dynamicsColumns
                    .Union(configuration.Details
                    .Distinct()
                    .Select(x => x.Grouping.Substring(0, 2) + "_" + GetStringToUpperUnderscoreSeparated(x.Type)));
            }

            DataTable overviewSourceDataTable = new DataTable();
            DataColumn shopColumn = new DataColumn("SHOP", typeof(string))
            {
                Caption = Trl.T("Shop")
            };
            DataColumn tillColumn = new DataColumn("TILL", typeof(string))
            {
                Caption = Trl.T("Till")
            };
            DataColumn enabledColumn = new DataColumn("ENABLED", typeof(string))
            {
                Caption = Trl.T("Enabled")
            };
            overviewSourceDataTable.Columns.Add(shopColumn);
            overviewSourceDataTable.Columns.Add(tillColumn);
            overviewSourceDataTable.Columns.Add(enabledColumn);

            DataColumn versionColumn = new DataColumn("VERSION", typeof(string))
            {
                Caption = Trl.T("Version")
            };
            DataColumn p2pStaticAddressColumn = new DataColumn("P2P_STATIC_ADDRESS", typeof(string))
            {
                Caption = Trl.T("P2P Static Address")
            };
            DataColumn tcpConnectionTimeoutColumn = new DataColumn("TCP_CONNECTION_TIMEOUT", typeof(string))
            {
                Caption = Trl.T("TCP Connection Timeout")
            };
            overviewSourceDataTable.Columns.Add(versionColumn);
            overviewSourceDataTable.Columns.Add(p2pStaticAddressColumn);
            overviewSourceDataTable.Columns.Add(tcpConnectionTimeoutColumn);

            foreach (var dynamicColumn in dynamicsColumns)
            {
                if (!overviewSourceDataTable.Columns.Contains(dynamicColumn.Substring(3)))
                {
                    // Both columns of a pair get the same caption, made from the key. For example,
                    // "AB_FILE_NAME" gets the caption "Ab File Name".
                    DataColumn columnInformation1 = new DataColumn(dynamicColumn + "_1", typeof(string))
                    {
                        Caption = GetStringToTileCaseSpaceSeparated(dynamicColumn)
                    };
                    overviewSourceDataTable.Columns.Add(columnInformation1);


                    DataColumn columnInformation2 = new DataColumn(dynamicColumn + "_2", typeof(string))
                    {
                        Caption = GetStringToTileCaseSpaceSeparated(dynamicColumn)
                    };
                    overviewSourceDataTable.Columns.Add(columnInformation2);
                }
            }

            // The column is typed DateTime, but the row builder stores the timestamp as a string.
            // Assigning that string to the DataRow converts it back to a DateTime.
            DataColumn lastUpdateColumn = new DataColumn("LAST_UPDATE", typeof(DateTime))
            {
                Caption = Trl.T("Last update")
            };
            overviewSourceDataTable.Columns.Add(lastUpdateColumn);


            var tillsConfigurationGrouped = new ConcurrentBag<Dictionary<string, string>>();
            // Each till builds its own dictionary keyed by column name, so the threads share only
            // the concurrent bag.
            Parallel.ForEach(tillsConfigurationData, tc =>
            {
                var row = new Dictionary<string, string>
                {
                    { shopColumn.ColumnName, tc.ShopCode ?? "" },
                    { tillColumn.ColumnName, tc.TillCode ?? "" },
                    { enabledColumn.ColumnName, tc.TillEnabled ? Trl.T("Yes") : Trl.T("No") },
                    { versionColumn.ColumnName, tc.Version },
                    { p2pStaticAddressColumn.ColumnName, tc.P2PIpAddress },
                    { tcpConnectionTimeoutColumn.ColumnName, SafeConvert.ToString(tc.TcpConnectionTimeout) }
                };
                foreach (var col in dynamicsColumns)
                {
                    // All details of the till with this key are joined with ", ". Two details with
                    // Information1 values "1.0" and "2.0" give "1.0, 2.0", and a till without the
                    // key gets an empty string.
                    var detailGrouped = tc.Details.Where(
                        x => col == x.Grouping.Substring(0, 2) + "_" + GetStringToUpperUnderscoreSeparated(x.Type)
                        );
                    if (detailGrouped != null)
                    {
                        row.Add(col + "_1", string.Join(", ", detailGrouped.Select(x => x.Information1)));
                        row.Add(col + "_2", string.Join(", ", detailGrouped.Select(x => x.Information2)));
                    }
                    else
                    {
                        row.Add(col, string.Empty);
                    }
                }
                row.Add(lastUpdateColumn.ColumnName, SafeConvert.ToString(tc.LastUpdateTimestamp));

                tillsConfigurationGrouped.Add(row);
            });

            // Bag order is arbitrary, so rows are sorted here by shop and then till before they
            // are added.
            foreach (var gr in tillsConfigurationGrouped
                .OrderBy(x => x["SHOP"])
                .ThenBy(x => x["TILL"]))
            {
                var dataRow = overviewSourceDataTable.NewRow();
                foreach (var item in gr)
                {
                    // Keys that do not match a column are skipped instead of throwing.
                    if (dataRow.Table.Columns.Contains(item.Key))
                    {
                        dataRow[item.Key] = item.Value;
                    }
                }
                overviewSourceDataTable.Rows.Add(dataRow);
            }

            //Move dynamics columns to the right place

            //Sort columns
            var sortedDynamicsColumns = overviewSourceDataTable.Columns
                .Cast<DataColumn>()
                .Select(x => x.ColumnName)
                .Skip(3)
                .Reverse().Skip(1)
                .Reverse()
                .ToList();
            sortedDynamicsColumns.Sort();

            //Reorder columns in the DataTable
            for (int i = 0; i < sortedDynamicsColumns.Count(); i++)
            {
                // Position 0 in the sorted list goes to ordinal 3, right after ENABLED, and so on,
                // which leaves LAST_UPDATE last.
                overviewSourceDataTable.Columns[sortedDynamicsColumns.ElementAt(i)].SetOrdinal(i + 3);
            }

            return overviewSourceDataTable;
        }

        /// <summary>
        /// Never changes the table passed in: it works on copies. It drops the three System columns
        /// unless System is chosen, keeps the dynamic columns matching the option's prefix and the
        /// Show suffix, and strips their prefix and suffix. Then it removes rows by the enabled,
        /// shop and date filters. The first three columns and the last column are outside every
        /// column loop.
        /// </summary>
        private DataTable AdaptDataTableToSelection(DataTable dataTable, OptionsSelected options, bool onlyEnabledTills, string shopCode, DateTime lastUpdatedFrom)
        {
            dataTable = dataTable.Copy();
            // SHOP, TILL and ENABLED are the first three columns in both the built and the merged
            // tables, so the column loops start after them.
            var additionalColumns = 3;
            if (options.SelectOption != SelectOptions.System)
            {
                dataTable.Columns.Remove("VERSION");
                dataTable.Columns.Remove("P2P_STATIC_ADDRESS");
                dataTable.Columns.Remove("TCP_CONNECTION_TIMEOUT");

            }
            // The loop below reads column names from the unchanged dataTable while removing
            // columns from this second copy, so removals do not shift the indexes being read.
            var newDataTable = dataTable.Copy();

            for (int i = additionalColumns; i < dataTable.Columns.Count - 1; i++)
            {
                // The System columns kept above are not dynamic and are left as they are.
                if (IsSystemFixedColumn(dataTable.Columns[i].ColumnName))
                    continue;
                // A dynamic column survives only if its name begins with the decimal value of the
                // selected option, e.g. "3" for Assemblies or "9" for Ini. Every other dynamic
                // column in the middle range is dropped here.
                if (!dataTable.Columns[i].ColumnName.StartsWith(((int)options.SelectOption).ToString()))
                {
                    newDataTable.Columns.Remove(dataTable.Columns[i].ColumnName);
                    continue;
                }
                // For example, Plugins with Date selected gives ShowOption 2, so only names ending
                // in "_2" stay.
                if (!dataTable.Columns[i].ColumnName.EndsWith("_" + (int)options.ShowOption))
                {
                    newDataTable.Columns.Remove(dataTable.Columns[i].ColumnName);
                    continue;
                }
            }

            // The remaining dynamic middle columns lose their 3-character grouping prefix and their
            // 2-character "_n" suffix. For example, "AB_FILE_NAME_1" (length 14) becomes
            // Substring(3, 9), which is "FILE_NAME". The caption loses only the prefix, because
            // captions carry no suffix.
            for (int i = additionalColumns; i < newDataTable.Columns.Count - 1; i++)
            {
                if (IsSystemFixedColumn(newDataTable.Columns[i].ColumnName))
                    continue;
                newDataTable.Columns[i].ColumnName = newDataTable.Columns[i].ColumnName.Substring(3, newDataTable.Columns[i].ColumnName.Length - 5);
                newDataTable.Columns[i].Caption = newDataTable.Columns[i].Caption.Substring(3);
            }

            // Rows are removed from this copy while newDataTable is read. currentIndex subtracts
            // the rows already removed. For rows 0 to 3 where rows 1 and 2 fail, the loop removes
            // index 1 twice and keeps the copy's index 2, which holds the original row 3.
            var filteredDataTable = newDataTable.Copy();

            int numberOfItemsRemoved = 0;
            for (int i = 0; i < newDataTable.Rows.Count; i++)
            {
                var currentIndex = i - numberOfItemsRemoved;
                // Compares with the same translated "No" that the table builder wrote, so the
                // filter works in any language.
                if (onlyEnabledTills && SafeConvert.ToString(newDataTable.Rows[i]["ENABLED"]) == Trl.T("No"))
                {
                    filteredDataTable.Rows.RemoveAt(currentIndex);
                    numberOfItemsRemoved++;
                    continue;
                }

                // A null shop code means all shops. Otherwise only exact matches of the SHOP value
                // stay.
                if (shopCode != null && SafeConvert.ToString(newDataTable.Rows[i]["SHOP"]) != shopCode)
                {
                    filteredDataTable.Rows.RemoveAt(currentIndex);
                    numberOfItemsRemoved++;
                    continue;
                }

                // DateTime.MinValue turns the date filter off, which is how the exports keep every
                // row. Only calendar dates are compared, so an update at 08:00 passes a filter set
                // to 10:00 on the same day.
                if (lastUpdatedFrom != DateTime.MinValue)
                {
                    if (SafeConvert.ToDate(newDataTable.Rows[i]["LAST_UPDATE"]).Date < lastUpdatedFrom.Date)
                    {
                        filteredDataTable.Rows.RemoveAt(currentIndex);
                        numberOfItemsRemoved++;
                        continue;
                    };
                }
            }

            return filteredDataTable;
        }

        private string GetStringToUpperUnderscoreSeparated(string str)
        {
            // Turns a Type into its key form. For example, "File Name" becomes "FILE_NAME".
            return str.ToUpper().Replace(' ', '_');
        }

        /// <summary>
        /// Names of the three System columns, which are kept by name because the column sort can
        /// place them anywhere in the middle range.
        /// </summary>
        private static bool IsSystemFixedColumn(string columnName)
        {
            return columnName == "VERSION" || columnName == "P2P_STATIC_ADDRESS" || columnName == "TCP_CONNECTION_TIMEOUT";
        }

        private string GetStringToTileCaseSpaceSeparated(string str)
        {
            // The text is lowercased first because ToTitleCase leaves words that are all upper
            // case unchanged. The fixed en-US culture makes the captions the same on every
            // machine.
            return new System.Globalization.CultureInfo("en-US", false).TextInfo.ToTitleCase(str.Replace('_', ' ').ToLower());
        }

        /// <summary>
        /// Builds a four-column table with one row per detail, in the order Details yields them,
        /// which is by grouping and then type.
        /// </summary>
        private DataTable GetDetailsSourceDataTableFromConfigurationsData(IEnumerable<Detail> details)
        {
            DataTable detailsSourceDataTable = new DataTable();

            DataColumn groupingColumn = new DataColumn("GROUPING", typeof(string))
            {
                Caption = Trl.T("Grouping")
            };
            DataColumn typeColumn = new DataColumn("TYPE", typeof(string))
            {
                Caption = Trl.T("Type")
            };
            DataColumn information1Column = new DataColumn("INFORMATION1", typeof(string))
            {
                Caption = Trl.T("Information 1")
            };
            DataColumn information2Column = new DataColumn("INFORMATION2", typeof(string))
            {
                Caption = Trl.T("Information 2")
            };
            detailsSourceDataTable.Columns.Add(groupingColumn);
            detailsSourceDataTable.Columns.Add(typeColumn);
            detailsSourceDataTable.Columns.Add(information1Column);
            detailsSourceDataTable.Columns.Add(information2Column);

            foreach (var detail in details)
            {
                DataRow dataRow = detailsSourceDataTable.NewRow();
                dataRow["GROUPING"] = detail.Grouping;
                dataRow["TYPE"] = detail.Type;
                dataRow["INFORMATION1"] = detail.Information1;
                dataRow["INFORMATION2"] = detail.Information2;
                detailsSourceDataTable.Rows.Add(dataRow);
            }
            return detailsSourceDataTable;
        }
        /// <summary>
        /// Sheet-name suffix for Plugins and Assemblies in the overview workbook, matching the
        /// Version and Date / Time radio captions.
        /// </summary>
        private string GetSubOptionName(ShowOptions showOption)
        {
            if (showOption == ShowOptions.Information1)
                return "Version";

            return "DateTime";
        }
        /// <summary>
        /// Reads the filters from the controls, filters a copy of the shared table, and adds the
        /// DETAILS column. It then posts the binding and styling to the UI thread. The fixed
        /// columns are pinned left with black headers, LAST_UPDATE is pinned right, and every
        /// comparison column gets a header colour from GetColumnHeaderColor.
        /// </summary>
        private void SetupGrid()
        {
            string shopCode = null;
            // Shop codes are taken from the item text before the first space. No selection, or the
            // translated "All" item, leaves the code null, which disables the shop filter.
            if (cbShop.SelectedItem != null && SafeConvert.ToString(cbShop.SelectedItem) != Trl.T("All"))
            {
                shopCode = SafeConvert.ToString(cbShop.SelectedItem).Split(' ')[0];
            }

            DataTable copiedDataTable = DataTableTillsConfigurationData;



            DataTable dataTable = AdaptDataTableToSelection(
                copiedDataTable,
                GetOptionsSelected(),
                chkShowOnlyEnabledTills.Checked,
                shopCode,
                edLastUpdatedFrom.DateTime);
            // The table is local to this call, so each posted update binds the table that was
            // built for it, even when several calls overlap during lazy loading.
            dataTable.Columns.Add(DetailsButtonColumnName).SetOrdinal(0);

            BeginInvoke((MethodInvoker)(() =>
            {
                // Clearing the columns makes the grid create new columns from the new table,
                // because the set of dynamic columns changes with every selection.
                gvTillsConfigurationOverview.Columns.Clear();
                gcTillsConfigurationOverview.DataSource = dataTable;

                //Fix columns
                GridColumn colSHOP = gvTillsConfigurationOverview.Columns["SHOP"];
                GridColumn colENABLED = gvTillsConfigurationOverview.Columns["ENABLED"];
                GridColumn colDETAILS = gvTillsConfigurationOverview.Columns[DetailsButtonColumnName];
                GridColumn colTILL = gvTillsConfigurationOverview.Columns["TILL"];
                // Left-fixed columns stay in view during the live horizontal scrolling set up in
                // the designer.
                colTILL.Fixed = colDETAILS.Fixed = FixedStyle.Left;
                colSHOP.Fixed = colENABLED.Fixed = FixedStyle.Left;

                AppearanceObject aoENABLED = gvTillsConfigurationOverview.Columns["ENABLED"].AppearanceHeader;
                AppearanceObject aoSHOP = gvTillsConfigurationOverview.Columns["SHOP"].AppearanceHeader;
                Color bgColor = Color.Black;
                // Despite its name, bgColor sets the header text colour. Black marks the fixed
                // columns apart from the coloured comparison headers.
                gvTillsConfigurationOverview.Columns["TILL"].AppearanceHeader.ForeColor = gvTillsConfigurationOverview.Columns[DetailsButtonColumnName].AppearanceHeader.ForeColor = aoSHOP.ForeColor = aoENABLED.ForeColor = bgColor;

                //Fit columns
                gvTillsConfigurationOverview.Columns["ENABLED"].BestFit();
                gvTillsConfigurationOverview.Columns["SHOP"].BestFit();
                gvTillsConfigurationOverview.Columns["TILL"].BestFit();
                gvTillsConfigurationOverview.Columns[DetailsButtonColumnName].BestFit();

                //Set column order
                gvTillsConfigurationOverview.Columns["SHOP"].VisibleIndex = 1;
                gvTillsConfigurationOverview.Columns["TILL"].VisibleIndex = 2;
                gvTillsConfigurationOverview.Columns["ENABLED"].VisibleIndex = 3;
                gvTillsConfigurationOverview.Columns[DetailsButtonColumnName].VisibleIndex = 4;

                gvTillsConfigurationOverview.Columns[DetailsButtonColumnName].Caption = Trl.T("Details");

                //Disable edit
                gvTillsConfigurationOverview.Columns["SHOP"].OptionsColumn.AllowEdit =
                    gvTillsConfigurationOverview.Columns["TILL"].OptionsColumn.AllowEdit =
                    gvTillsConfigurationOverview.Columns["ENABLED"].OptionsColumn.AllowEdit =
                    false;

                //Colour columns
                for (int i = 4; i < gvTillsConfigurationOverview.Columns.Count - 1; i++)
                {
                    gvTillsConfigurationOverview.Columns[i].BestFit();
                    var column = dataTable
                        .AsEnumerable()
                        .Select(x => x.Field<string>(i)).ToList();
                    gvTillsConfigurationOverview.Columns[i].AppearanceHeader.ForeColor = GetColumnHeaderColor(column);

                    gvTillsConfigurationOverview.Columns[i].OptionsColumn.AllowEdit = false;
                }


                //Fix last update column
                gvTillsConfigurationOverview.Columns["LAST_UPDATE"].Fixed = FixedStyle.Right;

                gvTillsConfigurationOverview.Columns["LAST_UPDATE"].AppearanceHeader.ForeColor = bgColor;

                //Fit columns
                gvTillsConfigurationOverview.Columns["LAST_UPDATE"].BestFit();


                //Disable edit
                gvTillsConfigurationOverview.Columns["LAST_UPDATE"].OptionsColumn.AllowEdit = false;
            }));
        }

        /// <summary>
        /// Chooses the header colour that the legend labels explain. No values, or all values equal
        /// and empty, give gray. All values equal and not empty give green. Values that agree once
        /// the blank ones are ignored give orange. Anything else gives red. For example, "1.0", ""
        /// and "1.0" give orange, and "1.0" and "2.0" give red.
        /// </summary>
        private Color GetColumnHeaderColor(IEnumerable<string> rows)
        {
            if (!rows.Any())
                return Color.Gray;

            if (rows.All(x => x == rows.First()))
            {
                if (string.IsNullOrEmpty(rows.First()))
                    return Color.Gray;
                return Color.Green;
            }

            IEnumerable<string> rowsWithoutNullEmptySpace = rows.Where(x => !string.IsNullOrWhiteSpace(x));
            // When every value is blank but they are not equal, for example "" and " ", the
            // filtered set is empty and All returns true, so the colour is orange.
            if (rowsWithoutNullEmptySpace.All(x => x == rowsWithoutNullEmptySpace.First()))
            {
                return Color.Orange;
            }
            return Color.Red;
        }

        


        /// <summary>
        /// Builds the overview workbook with one sheet for each valid option and Show pair, in enum
        /// order, which gives seven sheets: System, two for Assemblies, two for Plugins,
        /// Dictionaries and Ini. Each sheet is filtered from the snapshot with no enabled, shop or
        /// date filter, so every till in the snapshot appears.
        /// </summary>
        private byte[] GetTillsConfigurationOverviewExcelAsByteArray(ExportParameters exportParameters)
        {
            using (var stream = new MemoryStream())
            using (var workbook = new XLWorkbook())
            {
                foreach (SelectOptions option in Enum.GetValues(typeof(SelectOptions)))
                {
                    foreach (ShowOptions additional in Enum.GetValues(typeof(ShowOptions)))
                    {
                        // System and Ini are shown only with Information1, matching
                        // GetOptionsSelected.
                        if ((option == SelectOptions.System || option == SelectOptions.Ini) && additional == ShowOptions.Information2)
                            continue;

                        // Dictionaries is shown only with Information2, again matching
                        // GetOptionsSelected.
                        if (option == SelectOptions.Dictionaries && additional == ShowOptions.Information1)
                            continue;

                        OptionsSelected options = new OptionsSelected
                        {
                            SelectOption = option,
                            ShowOption = additional
                        };
                        DataTable copiedDataTable = exportParameters.TillsConfigurationData;
                        DataTable exportTilsConfigurationData = AdaptDataTableToSelection(copiedDataTable, options, false, null, DateTime.MinValue);

                        IXLWorksheet worksheet;
                        switch (option)
                        {
                            case SelectOptions.System:
                            case SelectOptions.Ini:
                            case SelectOptions.Dictionaries:
                                // Sheet names are translated enum names, so each translation must
                                // be unique in the workbook and fit Excel's 31-character limit.
                                worksheet = workbook.AddWorksheet(Trl.T(Enum.GetName(typeof(SelectOptions), option)));
                                break;
                            default:
                                worksheet = workbook.AddWorksheet(Trl.T(Enum.GetName(typeof(SelectOptions), option)) + " - " + Trl.T(GetSubOptionName(additional)));
                                break;
                        }
                        worksheet.Cell(1, 1).InsertTable(exportTilsConfigurationData);

                        worksheet.Columns().AdjustToContents();

                        //Colour columns
                        for (int i = 3; i < exportTilsConfigurationData.Columns.Count - 1; i++)
                        {
                            var column = exportTilsConfigurationData
                                .AsEnumerable()
                                .Select(x => x.Field<string>(i)).ToList();
                            worksheet.Column(i + 1).Cell(1).Style.Fill.BackgroundColor = XLColor.FromColor(GetColumnHeaderColor(column));
                        }
                    }
                }

                workbook.SaveAs(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Builds one sheet per checked row, with the details of the till whose shop and till codes
        /// match that row. First throws if no loaded till matches. Sheet titles must be unique, so
        /// two checked rows that produce the same title make AddWorksheet throw.
        /// </summary>
        private byte[] GetTillsConfigurationDetailsExcelAsByteArray(ExportParameters exportParameters)
        {
            using (var stream = new MemoryStream())
            using (var workbook = new XLWorkbook())
            {
                foreach (DataRow row in exportParameters.SelectedRows)
                {
                    var details = _tillsConfigurationData.Where(
                        x => SafeConvert.ToString(row["TILL"]) == x.TillCode &&
                        SafeConvert.ToString(row["SHOP"]) == x.ShopCode
                        ).Select(x => x.Details).First();

                    var tillDetailDataTable = GetDetailsSourceDataTableFromConfigurationsData(details);
                    string title = Trl.T("Shop") + " " + SafeConvert.ToString(row["SHOP"]) + " - " + Trl.T("Till") + " " + SafeConvert.ToString(row["TILL"]);
                    // Titles are shortened in steps to stay within 31 characters. For example,
                    // "Shop SHOP-CENTRAL-0001 - Till T01" has 33 characters, so it becomes
                    // "SHOP-CENTRAL-0001 - T01" with 23. If that is still too long, only "Till"
                    // and the till code are used.
                    if (title.Length > MaxSheetNameLength)
                    {
                        title = SafeConvert.ToString(row["SHOP"]) + " - " + SafeConvert.ToString(row["TILL"]);
                        if (title.Length > MaxSheetNameLength)
                        {
                            title = Trl.T("Till") + " " + SafeConvert.ToString(row["TILL"]);
                        }
                    }
                    IXLWorksheet worksheet = workbook.AddWorksheet(title);
                    worksheet.Cell(1, 1).InsertTable(tillDetailDataTable);
                    worksheet.Columns().AdjustToContents();

                }
                workbook.SaveAs(stream);
                return stream.ToArray();
            }
        }

        private void ExportTilsConfigurationOverviewAsExcelFile(ExportParameters exportParameters, string filePath)
        {
            // The workbook is first built in memory, the same way as for FTP and email, and then
            // written to the chosen path.
            var tilsConfigurationDetailsByteArray = GetTillsConfigurationOverviewExcelAsByteArray(exportParameters);

            ExportExcelFilesLocally(filePath, tilsConfigurationDetailsByteArray);
        }
        private void ExportTiilsConfigurationDetailsAsExcelFile(ExportParameters exportParameters, string filePath)
        {
            var tilsConfigurationDetailsByteArray = GetTillsConfigurationDetailsExcelAsByteArray(exportParameters);

            ExportExcelFilesLocally(filePath, tilsConfigurationDetailsByteArray);
        }

        private void ExportExcelFilesLocally(string filePath, byte[] bytes)
        {
            // The bytes are loaded into a new workbook and saved to the path, so the file matches
            // exactly what the FTP and email paths would send.
            using (var stream = new MemoryStream(bytes))
            {
                using var workbook = new XLWorkbook(stream);
                workbook.SaveAs(filePath);
            }
        }

        /// <summary>
        /// Connection settings shared by the FTP upload and, inside SMTPParameters, by the email
        /// send.
        /// </summary>
        private struct ServerParameters
        {
            internal string Server { get; set; }
            internal int Port { get; set; }
            internal string Username { get; set; }
            internal string Password { get; set; }
        }

        /// <summary>
        /// Connects, uploads the overview workbook under a timestamped name, and, when rows are
        /// checked, uploads the details workbook too. An authentication error shows its message
        /// through the translator, and any other connection error shows its raw message; both end
        /// the method. All messages go through QUAVORIXMessageBoxExt, because this runs on a
        /// background task.
        /// </summary>
        private void UploadExcelFilesOnFTP(ServerParameters parameters, ExportParameters exportParameters)
        {
            //Connect
            using var client = new FtpClient(parameters.Server, parameters.Port, parameters.Username, parameters.Password);

            try
            {
                client.Connect();
            }
            catch (FtpAuthenticationException ftpException)
            {
                QUAVORIXMessageBoxExt.Show(this, Trl.T(ftpException.Message),
                    Trl.T("Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                // Returning here skips Disconnect, but the using declaration still disposes the
                // client.
                return;
            }
            catch (Exception ex)
            {
                QUAVORIXMessageBoxExt.Show(this, ex.Message,
                    Trl.T("Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;

            }

            var overviewByteArray = GetTillsConfigurationOverviewExcelAsByteArray(exportParameters);
            // status starts as Failed, so an exception during upload reports failure. When details
            // are also uploaded, status reports failure if either upload failed.
            var status = global::FluentFTP.FtpStatus.Failed;
            try
            {
                // The remote name is read at upload time, so it carries the time of the upload
                // itself.
                status = client.Upload(overviewByteArray, TillsConfigurationOverviewExcelFileName);
                if (exportParameters.SelectedRows.Count() > 0)
                {
                    var detailsByteArray = GetTillsConfigurationDetailsExcelAsByteArray(exportParameters);
                    var detailsStatus = client.Upload(detailsByteArray, TillsConfigurationDetailsExcelFileName);
                    if (status == global::FluentFTP.FtpStatus.Success)
                        status = detailsStatus;
                }
            }
            catch (Exception exception)
            {
                // Only this inner-exception text gets its own message. The general result message
                // below is still shown.
                if (exception.InnerException?.Message == "Permission denied")
                {
                    QUAVORIXMessageBoxExt.Show(this, Trl.T("Upload on FTP Server failed! Permission denied!"),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }

            if (status == global::FluentFTP.FtpStatus.Success)
            {
                QUAVORIXMessageBoxExt.Show(this, Trl.T("Upload on FTP Server completed successfully!"),
                    Trl.T("Information"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else
            {
                QUAVORIXMessageBoxExt.Show(this, Trl.T("Upload on FTP Server failed!"),
                    Trl.T("Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }

            //Disconnect
            client.Disconnect();




        }

        /// <summary>
        /// BeginInvoke returns at once, so Show always returns DialogResult.None without waiting
        /// for the user. It exists only so the background tasks can put a message box on the UI
        /// thread. Any place that needs the user's answer, such as the backup SMTP question, calls
        /// QUAVORIXMessageBox.Show directly.
        /// </summary>
        private static class QUAVORIXMessageBoxExt
        {
            internal static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
            {
                DialogResult dr = DialogResult.None;
                (owner as Control).BeginInvoke((MethodInvoker)(() =>
                    dr = QUAVORIXMessageBox.Show(owner, text, caption, buttons, icon)));
                // The caller receives None at once, because the box is shown later by the posted
                // delegate.
                return dr;
            }
        }

        /// <summary>
        /// Everything SendExcelFilesByEmail needs: the server settings, the SSL flag, the sender
        /// and the already validated recipients.
        /// </summary>
        private struct SMTPParameters
        {
            internal ServerParameters ServerParam { get; set; }
            internal bool EnableSSL { get; set; }
            internal string SenderEmail { get; set; }
            internal IEnumerable<string> Recipients { get; set; }
        }

        /// <summary>
        /// Builds a UTF-8 message from the sender to every recipient and attaches the overview
        /// workbook, plus the details workbook when rows are checked. It sets credentials only when
        /// a username is given. Any exception is traced and turned into false, which lets the
        /// caller decide whether to try the backup settings.
        /// </summary>
        private bool SendExcelFilesByEmail(SMTPParameters parameters, ExportParameters exportParameters)
        {
            //Create email
            try
            {
                using (var mailMessage = new MailMessage())
                {
                    // The sender address is used as its own display name as well.
                    mailMessage.From = new MailAddress(parameters.SenderEmail, parameters.SenderEmail);
                    foreach (var recipient in parameters.Recipients)
                    {
                        // Each recipient string is parsed again by the collection, and one that
                        // does not parse throws, which ends in the catch and returns false.
                        mailMessage.To.Add(recipient);
                    }
                    mailMessage.Subject = Trl.T("Tills Configuration Overview");
                    mailMessage.Body = Trl.T("This email was automatically generated by QUAVORIX Admin.");
                    mailMessage.BodyEncoding = mailMessage.SubjectEncoding = System.Text.Encoding.UTF8;

                    //Configure SMTP
                    var smtp = new SmtpClient(parameters.ServerParam.Server, parameters.ServerParam.Port);
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(parameters.ServerParam.Username))
                        {
                            smtp.Credentials = new NetworkCredential(parameters.ServerParam.Username, parameters.ServerParam.Password);
                        }
                        smtp.EnableSsl = parameters.EnableSSL;
                        //Attach Overview file
                        using (var streamOverview = new MemoryStream(GetTillsConfigurationOverviewExcelAsByteArray(exportParameters)))
                        {
                            using (Attachment attachmentOverview = new Attachment(streamOverview, TillsConfigurationOverviewExcelFileName, AttachmentMimeType))
                            {
                                mailMessage.Attachments.Add(attachmentOverview);

                                //Attach Details file
                                if (exportParameters.SelectedRows.Count() > 0)
                                {
                                    using (var streamDetails = new MemoryStream(GetTillsConfigurationDetailsExcelAsByteArray(exportParameters)))
                                    {
                                        using (Attachment attachmentDetails = new Attachment(streamDetails, TillsConfigurationDetailsExcelFileName, AttachmentMimeType))
                                        {
                                            mailMessage.Attachments.Add(attachmentDetails);

                                            //Send the email
                                            smtp.Send(mailMessage);
                                            return true;
                                        }
                                    }
                                }

                                //Send the email
                                smtp.Send(mailMessage);
                                return true;
                            }
                        }
                    }
                    finally
                    {
                        smtp?.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.Trc("Error during send email - " + ex.Message);
                return false;
            }
        }

        private bool IsValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }
    }
}
