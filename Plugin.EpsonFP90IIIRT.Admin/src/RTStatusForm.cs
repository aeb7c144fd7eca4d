/*
 * Lists RT_STATUS records, joined to their shop, their till and any scheduled firmware update, in
 * a read-only DevExpress grid, and colours single cells that need attention. The constructor calls
 * InitializeComponent, which builds the columns and wires the Load, RowCellStyle and button Click
 * handlers. On Load one SQL query fills a DataTable that becomes the grid's data source. The grid
 * then raises RowCellStyle for each cell it draws, and the handler applies per-column threshold
 * rules through small helper methods. Export writes the grid to an .xls file the user chooses, and
 * Print opens a preview of the same grid.
 */
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;

namespace Plugin.EpsonFP90IIIRT.Admin
{
    /// <summary>
    /// Read-only status screen over the RT_STATUS table. Every column has AllowEdit off and the
    /// toolbar edit, search and undo buttons are disabled, so the grid can only be viewed, exported
    /// or printed.
    /// </summary>
    public class RTStatusForm : FormBase
    {
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null for the life of the
        /// form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Bound to the DataTable built in RTStatusForm_Load, and used by both the export and the
        /// print handlers.
        /// </summary>
        private DevExpress.XtraGrid.GridControl dbGrid1;
        /// <summary>
        /// The grid's only view. Its columns read values from the bound table by FieldName, and its
        /// RowCellStyle event drives all the highlighting.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        /// <summary>
        /// gcId, gcShopId and gcTillId are added to the view but never set Visible, so they hold
        /// the ids without showing them.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gcId;
        private DevExpress.XtraGrid.Columns.GridColumn gcShopId;
        private DevExpress.XtraGrid.Columns.GridColumn gcShopDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcSerialNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcMainStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcSubstatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyOpen;
        private DevExpress.XtraGrid.Columns.GridColumn gcNoWorkingPeriod;
        private DevExpress.XtraGrid.Columns.GridColumn gcFileToSend;
        private DevExpress.XtraGrid.Columns.GridColumn gcOldFileToSend;
        private DevExpress.XtraGrid.Columns.GridColumn gcExpiryCD;
        private DevExpress.XtraGrid.Columns.GridColumn gcExpiryCA;
        private DevExpress.XtraGrid.Columns.GridColumn gcTrainingMode;
        /// <summary>
        /// Besides being displayed, RTTIMESTAMP is read by the training mode rule in RowCellStyle.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gcTimestamp;
        /// <summary>
        /// Both check editors draw 1 as checked and 0 as unchecked, and draw a null value as
        /// unchecked.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnPrint;
        private DevExpress.XtraGrid.Columns.GridColumn gcFileRejected;
        private DevExpress.XtraGrid.Columns.GridColumn gcTillId;
        private DevExpress.XtraGrid.Columns.GridColumn gcTillDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcType;
        private DevExpress.XtraGrid.Columns.GridColumn gcIPAddress;
        private DevExpress.XtraGrid.Columns.GridColumn gcIPNetmask;
        private DevExpress.XtraGrid.Columns.GridColumn gcIPGateway;
        private DevExpress.XtraGrid.Columns.GridColumn gcIPProxy;
        private DevExpress.XtraGrid.Columns.GridColumn gcIPDns1;
        private DevExpress.XtraGrid.Columns.GridColumn gcIPDns2;
        private DevExpress.XtraGrid.Columns.GridColumn gcFirmware;
        private DevExpress.XtraGrid.Columns.GridColumn gcBuild;
        private DevExpress.XtraGrid.Columns.GridColumn gcDGFEFileSystem;
        private DevExpress.XtraGrid.Columns.GridColumn gcLastFWUp;
        private DevExpress.XtraGrid.Columns.GridColumn gcArchivedRejFiles;
        private DevExpress.XtraGrid.Columns.GridColumn gcOutOfService;
        private DevExpress.XtraGrid.Columns.GridColumn gcRecoveryCertificate;
        private DevExpress.XtraGrid.Columns.GridColumn gcUpdateDate;
        /// <summary>
        /// Bound to UPD_NEW_VERSION from RT_TILLS_UPD. Together with gcFirmware and gcUpdateDate,
        /// it feeds the firmware alert.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gcFirmwareRequired;
        private DevExpress.XtraGrid.Columns.GridColumn gcRTFirmwareAuth;
        private DevExpress.XtraGrid.Columns.GridColumn gcRTEJUsedPercent;
        private DevExpress.XtraGrid.Columns.GridColumn gcRTClosureRemain;

        /// <summary>
        /// InitializeComponent subscribes RTStatusForm_Load, so the query runs when the form loads
        /// and not here.
        /// </summary>
        public RTStatusForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The query runs only in this handler, so the grid shows a snapshot of the table taken
        /// when the form loaded.
        /// </summary>
        private void RTStatusForm_Load(object sender, EventArgs e)
        {
            StringBuilder sbQery = new StringBuilder();
            // Shop and till codes are cast to varchar so they can be joined to the description
            // with ||. The column aliases here must match the grid columns' FieldName values, such
            // as SHOP_DESCRIPTION, or those columns stay empty.
            sbQery.Append(" SELECT  rt_status.id,  rt_status.shop_id, CAST(shops.code AS varchar(30)) || ' ' || shops.description shop_description ");
            sbQery.Append("        ,  rt_status.till_id, CAST(tills.code AS varchar(30)) || ' ' || tills.description till_description ");
            sbQery.Append("        ,  rt_status.rttype, rt_status.serial_number, rt_status.firmware, rt_status.rt_build_number,  rt_status.rttimestamp,  rt_status.main_status,  rt_status.sub_status ");
            sbQery.Append("        ,  rt_status.daily_open,  rt_status.no_working_period ");
            sbQery.Append("        ,  rt_status.file_to_send,  rt_status.old_file_to_send ");
            sbQery.Append("        ,  rt_status.file_rejected  ");
            sbQery.Append("        ,  rt_status.expiry_cd,  rt_status.expiry_ca,  rt_status.training_mode ");
            sbQery.Append("        ,  rt_status.grand_total_amount, rt_status.cn_grand_total_amount, rt_status.number_fiscal_daily_closure ");
            sbQery.Append("        ,  rt_status.ip_address, rt_status.ip_netmask, rt_status.ip_gateway ,  rt_status.ip_proxy, rt_status.ip_dns1, rt_status.ip_dns2 ");
            sbQery.Append("        ,  rt_status.DGFE_File_System, rt_status.Last_FW_Update_Result, rt_status.Archived_Rej_Files ,  rt_status.Out_Of_Service, rt_status.Recovery_Certificate, RT_TILLS_UPD.upd_date, RT_TILLS_UPD.upd_new_version, rt_status.rt_firmware_authentication, rt_status.rt_ej_used_percent, rt_status.rt_number_closure_remain");
            sbQery.Append(" FROM rt_status ");
            sbQery.Append(" LEFT JOIN shops ON  rt_status.shop_id = shops.id ");
            sbQery.Append(" LEFT JOIN tills ON  rt_status.till_id = tills.id ");
            // LEFT JOIN keeps tills that have no scheduled update. For those tills UPD_DATE and
            // UPD_NEW_VERSION are null, and the firmware alert in RowCellStyle skips them. A till
            // with more than one RT_TILLS_UPD row gets one grid row per match.
            sbQery.Append(" LEFT JOIN RT_TILLS_UPD on RT_TILLS_UPD.till_id = tills.id ");
            // Rows are sorted by till code and then newest status first. Every rt_status row is
            // listed, so a till with several status records shows all of them, with the most
            // recent one at the top of its group.
            sbQery.Append(" ORDER BY tills.code, rttimestamp DESC ");
            // The statement takes no inputs, so the full SQL text is passed as built, with no
            // parameters.
            DataTable dtStatus = Globals.SelectDataTable(sbQery.ToString());

            // The columns defined in InitializeComponent pick their values from this table by
            // FieldName. A selected field with no matching column is simply not shown.
            dbGrid1.DataSource = dtStatus;
            // Widths are fitted after binding so they are sized to the loaded data rather than to
            // the designer defaults.
            gridView1.BestFitColumns();
        }

        /// <summary>
        /// Every rule is a separate if on e.Column, and no two rules test the same column, so at
        /// most one rule can style a given cell and the order of the blocks does not matter. The
        /// training mode rule needs three things: TRAINING_MODE converts to true, RTTIMESTAMP is
        /// present, and RTTIMESTAMP is on or after 2019-01-01. A row with TRAINING_MODE 1 and
        /// RTTIMESTAMP 2018-12-31 stays unstyled.
        /// </summary>
        private void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // This handler runs once per visible cell. Each check below tests e.Column first, so
            // only the cell of the checked column is coloured and not the whole row.
            Color colorYellow = Color.FromArgb(255, 128, 128);
            //Alert on training mode and Timestamp LastRTStatus receive after 2019-01-01
            if (e.Column == this.gcTrainingMode && Convert.ToBoolean(this.gridView1.GetRowCellValue(e.RowHandle, this.gcTrainingMode))
                && this.gridView1.GetRowCellValue(e.RowHandle, this.gcTimestamp) != null && this.gridView1.GetRowCellValue(e.RowHandle, this.gcTimestamp) != DBNull.Value
                && Convert.ToDateTime(this.gridView1.GetRowCellValue(e.RowHandle, this.gcTimestamp)) >= new DateTime(2019, 1, 1))
            {
                // Only the training mode cell is coloured. The timestamp cell used in the test
                // keeps its normal look.
                e.Appearance.BackColor = colorYellow;
            }
            //Alert on firmware update: Current Firmware version < New firmware version AND updateDate before actual date
            if (e.Column == this.gcUpdateDate && this.gridView1.GetRowCellValue(e.RowHandle, this.gcUpdateDate) != null && this.gridView1.GetRowCellValue(e.RowHandle, this.gcUpdateDate) != DBNull.Value
                && this.gridView1.GetRowCellValue(e.RowHandle, this.gcFirmware) != null && this.gridView1.GetRowCellValue(e.RowHandle, this.gcFirmware) != DBNull.Value
                && this.gridView1.GetRowCellValue(e.RowHandle, this.gcFirmwareRequired) != null && this.gridView1.GetRowCellValue(e.RowHandle, this.gcFirmwareRequired) != DBNull.Value)
            {
                // The null and DBNull checks above are required before these conversions. Rows
                // with no matching update record bring null here.
                DateTime _updateDate = Convert.ToDateTime(this.gridView1.GetRowCellValue(e.RowHandle, this.gcUpdateDate));
                double _Firmware = Convert.ToDouble(this.gridView1.GetRowCellValue(e.RowHandle, this.gcFirmware));
                double _FirmwareRequired = Convert.ToDouble(this.gridView1.GetRowCellValue(e.RowHandle, this.gcFirmwareRequired));
                // Firmware versions are compared as numbers. For example, with a current firmware
                // of 5.02, a required firmware of 5.1 and an update date already past, the cell is
                // highlighted.
                if (_updateDate < DateTime.Now && _Firmware < _FirmwareRequired)
                {
                    // Both conditions must hold. A newer required version with a future update
                    // date stays plain, and so does an overdue date with an equal version.
                    e.Appearance.BackColor = colorYellow;
                }
            }


            //Alert on expiry date <= 100 days
            if (e.Column == this.gcExpiryCA)
            {
                // Both certificate expiry columns use the same rule and the same highlight colour.
                HighlightDateIn100Days(e, colorYellow, gcExpiryCA);
            }

            if (e.Column == this.gcExpiryCD)
            {
                HighlightDateIn100Days(e, colorYellow, gcExpiryCD);
            }

            //Alert on file to send > 0
            if (e.Column == this.gcFileToSend)
            {
                // All seven count-style columns go through HighlightGreater0, so a change to that
                // helper changes every one of them.
                HighlightGreater0(e, colorYellow,gcFileToSend);
            }

            //Alert on old file to send > 0
            if (e.Column == this.gcOldFileToSend)
            {
                HighlightGreater0(e, colorYellow, gcOldFileToSend);
            }

            //Alert on file rejected > 0
            if (e.Column == this.gcFileRejected)
            {
                HighlightGreater0(e, colorYellow, gcFileRejected);
            }

            //Alert on no working period > 0
            if (e.Column == this.gcNoWorkingPeriod)
            {
                HighlightGreater0(e, colorYellow, gcNoWorkingPeriod);
            }

            //Alert on Last FW Update Result >0
            if (e.Column == this.gcLastFWUp)
            {
                // Any positive result code is highlighted, so codes 1, 2 and 3 from the column
                // tooltip all colour the cell and 0 does not.
                HighlightGreater0(e, colorYellow, gcLastFWUp);
            }

            //Alert on rtupdate out of services > 0
            if (e.Column == this.gcOutOfService)
            {
                HighlightGreater0(e, colorYellow, gcOutOfService);
            }

            //Alert on Recovery certificate > 0
            if (e.Column == this.gcRecoveryCertificate)
            {
                HighlightGreater0(e, colorYellow, gcRecoveryCertificate);
            }

            //Alert on EJ used percent > 90
            if (e.Column == this.gcRTEJUsedPercent)
            {
                // This is the only column using the above-90 threshold. The other numeric alerts
                // use above 0 or below 100.
                HighlightGreater90(e, colorYellow, gcRTEJUsedPercent);
            }

            //Alert on closures remaining < 100
            if (e.Column == this.gcRTClosureRemain)
            {
                // A low count of remaining closures is the alert condition here, the reverse
                // direction of the other numeric rules.
                HighlightLesser100(e, colorYellow, gcRTClosureRemain);
            }
        }

        /// <summary>
        /// Highlights the cell when the date is less than 100 whole days from now. A null or DBNull
        /// value leaves the cell unstyled.
        /// </summary>
        private void HighlightDateIn100Days(RowCellStyleEventArgs e, Color color , DevExpress.XtraGrid.Columns.GridColumn gridColumn)
        {
            // The value is read once into a local, while the other helpers call GetRowCellValue
            // again for each test.
            object _ExpiryValue = this.gridView1.GetRowCellValue(e.RowHandle, gridColumn);
            if (_ExpiryValue == null || _ExpiryValue == DBNull.Value)
            {
                return;
            }
            // A DateTime value passes through unchanged, and a string value is parsed with the
            // current culture.
            DateTime _Expiry = Convert.ToDateTime(_ExpiryValue);
            TimeSpan _ExpireIn = _Expiry.Subtract(DateTime.Now);
            // TimeSpan.Days truncates the fractional part. A date 99.9 days away gives 99 and is
            // highlighted. A date 100.5 days away gives 100 and is not highlighted. A date already
            // past gives a negative value, so it is always highlighted.
            if (_ExpireIn.Days < 100)
            {
                e.Appearance.BackColor = color;
            }
        }

        /// <summary>
        /// Highlights the cell when the integer value is strictly above 0. A null or DBNull value,
        /// or a value of 0, leaves the cell unstyled.
        /// </summary>
        private void HighlightGreater0(RowCellStyleEventArgs e, Color color, DevExpress.XtraGrid.Columns.GridColumn gridColumn)
        {
            // Convert.ToInt32 rounds a fractional value to the nearest integer, with halves going
            // to the even one. So 0.4 gives 0 and is not highlighted, while 0.6 gives 1 and is.
            if (this.gridView1.GetRowCellValue(e.RowHandle, gridColumn) != null &&
                this.gridView1.GetRowCellValue(e.RowHandle, gridColumn) != DBNull.Value &&
                Convert.ToInt32(this.gridView1.GetRowCellValue(e.RowHandle, gridColumn)) > 0)
            {
                e.Appearance.BackColor = color;
            }
        }

        /// <summary>
        /// Strictly above 90, so a value of 91 is highlighted and 90 is not. A null or DBNull value
        /// is not highlighted.
        /// </summary>
        private void HighlightGreater90(RowCellStyleEventArgs e, Color color, DevExpress.XtraGrid.Columns.GridColumn gridColumn)
        {
            // With that rounding, 90.5 becomes 90 and is not highlighted, while 90.6 becomes 91
            // and is.
            if (this.gridView1.GetRowCellValue(e.RowHandle, gridColumn) != null &&
                this.gridView1.GetRowCellValue(e.RowHandle, gridColumn) != DBNull.Value &&
                Convert.ToInt32(this.gridView1.GetRowCellValue(e.RowHandle, gridColumn)) > 90)
            {
                e.Appearance.BackColor = color;
            }
        }

        /// <summary>
        /// Strictly below 100, so a value of 99 is highlighted and 100 is not. Zero and negative
        /// values are highlighted too. A null or DBNull value is not highlighted.
        /// </summary>
        private void HighlightLesser100(RowCellStyleEventArgs e, Color color, DevExpress.XtraGrid.Columns.GridColumn gridColumn)
        {
            // With rounding to even, 99.5 becomes 100 and is not highlighted, while 99.4 becomes
            // 99 and is.
            if (this.gridView1.GetRowCellValue(e.RowHandle, gridColumn) != null &&
                this.gridView1.GetRowCellValue(e.RowHandle, gridColumn) != DBNull.Value &&
                Convert.ToInt32(this.gridView1.GetRowCellValue(e.RowHandle, gridColumn)) < 100)
            {
                e.Appearance.BackColor = color;
            }
        }

        /// <summary>
        /// Cancelling the dialog leaves everything unchanged. Only a confirmed path leads to a
        /// delete and an export.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            // The dialog has already asked the user to confirm replacing an existing file, so the
            // delete below does not ask again.
            saveFileDialog.OverwritePrompt = true;
            // Only .xls is offered, which matches the format ExportToXls writes below.
            saveFileDialog.Filter = "File xls|*.xls";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(saveFileDialog.FileName))
                {
                    try
                    {
                        // An existing file is removed before ExportToXls writes the new one.
                        File.Delete(saveFileDialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        // The message shows the chosen path and the exception text, so the user
                        // can see which file was locked or refused.
                        System.Windows.Forms.MessageBox.Show(string.Format(Trl.T("Could not delete file {0}\r\n{1}"), saveFileDialog.FileName, ex.Message));
                        // If the old file cannot be deleted, the export is abandoned and no file
                        // is written.
                        return;
                    }
                }
                // Runs only after any existing file at the path has been removed.
                dbGrid1.ExportToXls(saveFileDialog.FileName);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The preview is built from the grid's current view, including the cell colours set in
            // RowCellStyle.
            dbGrid1.ShowPrintPreview();
        }

        protected override void Dispose(bool disposing)
        {
            // components is null unless the designer has added container-owned components. The
            // grid and buttons are released through the panel's control collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose runs whether or not disposing is true, so FormBase also takes part in
            // cleanup on both paths.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every column, editor and button, then sets their properties between BeginInit
        /// and EndInit calls on the panel, the grid, the view and both check editors, with layout
        /// suspended, so the settings are applied together when EndInit and ResumeLayout run at the
        /// end. pnlControls and dbController are inherited from FormBase, and dbController is
        /// pointed at RT_STATUS. Every column has AllowEdit off except gcId, which is hidden. The
        /// toolbar insert, delete, update, search, undo and clean flags are all turned off. The
        /// Load, RowCellStyle and both Click handlers are subscribed here, so removing a
        /// subscription silently disables that behaviour.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RTStatusForm));
            this.dbGrid1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcShopId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcShopDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTillId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTillDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSerialNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFirmware = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBuild = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTimestamp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMainStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSubstatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyOpen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcNoWorkingPeriod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFileToSend = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOldFileToSend = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFileRejected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcExpiryCD = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcExpiryCA = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTrainingMode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcIPAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIPNetmask = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIPGateway = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIPProxy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIPDns1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIPDns2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDGFEFileSystem = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLastFWUp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcArchivedRejFiles = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOutOfService = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRecoveryCertificate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUpdateDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFirmwareRequired = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRTFirmwareAuth = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRTEJUsedPercent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRTClosureRemain = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.btnPrint);
            this.pnlControls.Controls.Add(this.btnExport);
            this.pnlControls.Controls.Add(this.dbGrid1);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(2002, 562);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "RT_STATUS";
            // 
            // dbGrid1
            // 
            this.dbGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dbGrid1.Location = new System.Drawing.Point(5, 5);
            this.dbGrid1.MainView = this.gridView1;
            this.dbGrid1.Name = "dbGrid1";
            this.dbGrid1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemCheckEdit2});
            this.dbGrid1.Size = new System.Drawing.Size(1992, 505);
            this.dbGrid1.TabIndex = 0;
            this.dbGrid1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcId,
            this.gcShopId,
            this.gcShopDescription,
            this.gcTillId,
            this.gcTillDescription,
            this.gcType,
            this.gcSerialNumber,
            this.gcFirmware,
            this.gcBuild,
            this.gcTimestamp,
            this.gcMainStatus,
            this.gcSubstatus,
            this.gcDailyOpen,
            this.gcNoWorkingPeriod,
            this.gcFileToSend,
            this.gcOldFileToSend,
            this.gcFileRejected,
            this.gcExpiryCD,
            this.gcExpiryCA,
            this.gcTrainingMode,
            this.gcIPAddress,
            this.gcIPNetmask,
            this.gcIPGateway,
            this.gcIPProxy,
            this.gcIPDns1,
            this.gcIPDns2,
            this.gcDGFEFileSystem,
            this.gcLastFWUp,
            this.gcArchivedRejFiles,
            this.gcOutOfService,
            this.gcRecoveryCertificate,
            this.gcUpdateDate,
            this.gcFirmwareRequired,
            this.gcRTFirmwareAuth,
            this.gcRTEJUsedPercent,
            this.gcRTClosureRemain});
            this.gridView1.GridControl = this.dbGrid1;
            this.gridView1.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView1_RowCellStyle);
            // 
            // gcId
            // 
            this.gcId.Caption = "Id";
            this.gcId.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcId.FieldName = "ID";
            this.gcId.Name = "gcId";
            // 
            // gcShopId
            // 
            this.gcShopId.Caption = "ShopId";
            this.gcShopId.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcShopId.FieldName = "SHOP_ID";
            this.gcShopId.Name = "gcShopId";
            this.gcShopId.OptionsColumn.AllowEdit = false;
            // 
            // gcShopDescription
            // 
            this.gcShopDescription.Caption = "Shop";
            this.gcShopDescription.FieldName = "SHOP_DESCRIPTION";
            this.gcShopDescription.Name = "gcShopDescription";
            this.gcShopDescription.OptionsColumn.AllowEdit = false;
            this.gcShopDescription.Visible = true;
            this.gcShopDescription.VisibleIndex = 0;
            this.gcShopDescription.Width = 72;
            // 
            // gcTillId
            // 
            this.gcTillId.Caption = "TillId";
            this.gcTillId.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcTillId.FieldName = "TILL_ID";
            this.gcTillId.Name = "gcTillId";
            this.gcTillId.OptionsColumn.AllowEdit = false;
            // 
            // gcTillDescription
            // 
            this.gcTillDescription.Caption = "Till";
            this.gcTillDescription.FieldName = "TILL_DESCRIPTION";
            this.gcTillDescription.Name = "gcTillDescription";
            this.gcTillDescription.OptionsColumn.AllowEdit = false;
            this.gcTillDescription.Visible = true;
            this.gcTillDescription.VisibleIndex = 1;
            this.gcTillDescription.Width = 72;
            // 
            // gcType
            // 
            this.gcType.Caption = "Type";
            this.gcType.FieldName = "RTTYPE";
            this.gcType.Name = "gcType";
            this.gcType.OptionsColumn.AllowEdit = false;
            this.gcType.ToolTip = "(1) I: interno(shops with fixed location) (2) E: esterno(market, street, door-to-door and seasonal traders) (3) P: palmtop (4) M: MF type non telematics fiscal printer converted to RT (5) S: RT server";
            this.gcType.Visible = true;
            this.gcType.VisibleIndex = 2;
            this.gcType.Width = 72;
            // 
            // gcSerialNumber
            // 
            this.gcSerialNumber.Caption = "Serial number";
            this.gcSerialNumber.FieldName = "SERIAL_NUMBER";
            this.gcSerialNumber.Name = "gcSerialNumber";
            this.gcSerialNumber.OptionsColumn.AllowEdit = false;
            this.gcSerialNumber.Visible = true;
            this.gcSerialNumber.VisibleIndex = 3;
            this.gcSerialNumber.Width = 72;
            // 
            // gcFirmware
            // 
            this.gcFirmware.Caption = "Firmware";
            this.gcFirmware.FieldName = "FIRMWARE";
            this.gcFirmware.Name = "gcFirmware";
            this.gcFirmware.OptionsColumn.AllowEdit = false;
            this.gcFirmware.ToolTip = "Current Firmware";
            this.gcFirmware.Visible = true;
            this.gcFirmware.VisibleIndex = 4;
            this.gcFirmware.Width = 72;
            // 
            // gcBuild
            // 
            this.gcBuild.Caption = "Build";
            this.gcBuild.FieldName = "RT_BUILD_NUMBER";
            this.gcBuild.Name = "gcBuild";
            this.gcBuild.OptionsColumn.AllowEdit = false;
            this.gcBuild.ToolTip = "Current Build Number";
            this.gcBuild.Visible = true;
            this.gcBuild.VisibleIndex = 5;
            this.gcBuild.Width = 72;
            // 
            // gcTimestamp
            // 
            this.gcTimestamp.Caption = "Timestamp";
            this.gcTimestamp.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm";
            this.gcTimestamp.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gcTimestamp.FieldName = "RTTIMESTAMP";
            this.gcTimestamp.Name = "gcTimestamp";
            this.gcTimestamp.OptionsColumn.AllowEdit = false;
            this.gcTimestamp.Visible = true;
            this.gcTimestamp.VisibleIndex = 6;
            this.gcTimestamp.Width = 72;
            // 
            // gcMainStatus
            // 
            this.gcMainStatus.Caption = "Main status";
            this.gcMainStatus.FieldName = "MAIN_STATUS";
            this.gcMainStatus.Name = "gcMainStatus";
            this.gcMainStatus.OptionsColumn.AllowEdit = false;
            this.gcMainStatus.ToolTip = "(1) NotInService (MF) (2) InService (RT)";
            this.gcMainStatus.Visible = true;
            this.gcMainStatus.VisibleIndex = 7;
            this.gcMainStatus.Width = 72;
            // 
            // gcSubstatus
            // 
            this.gcSubstatus.Caption = "Sub status";
            this.gcSubstatus.FieldName = "SUB_STATUS";
            this.gcSubstatus.Name = "gcSubstatus";
            this.gcSubstatus.OptionsColumn.AllowEdit = false;
            this.gcSubstatus.Visible = true;
            this.gcSubstatus.VisibleIndex = 8;
            this.gcSubstatus.Width = 72;
            // 
            // gcDailyOpen
            // 
            this.gcDailyOpen.Caption = "Daily open";
            this.gcDailyOpen.ColumnEdit = this.repositoryItemCheckEdit1;
            this.gcDailyOpen.FieldName = "DAILY_OPEN";
            this.gcDailyOpen.Name = "gcDailyOpen";
            this.gcDailyOpen.OptionsColumn.AllowEdit = false;
            this.gcDailyOpen.ToolTip = "false: the printer has not issued any receipt - true: the printer has issued at least one";
            this.gcDailyOpen.Visible = true;
            this.gcDailyOpen.VisibleIndex = 9;
            this.gcDailyOpen.Width = 84;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.repositoryItemCheckEdit1.ValueChecked = 1;
            this.repositoryItemCheckEdit1.ValueUnchecked = 0;
            // 
            // gcNoWorkingPeriod
            // 
            this.gcNoWorkingPeriod.Caption = "No working period";
            this.gcNoWorkingPeriod.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcNoWorkingPeriod.FieldName = "NO_WORKING_PERIOD";
            this.gcNoWorkingPeriod.Name = "gcNoWorkingPeriod";
            this.gcNoWorkingPeriod.OptionsColumn.AllowEdit = false;
            this.gcNoWorkingPeriod.ToolTip = "0 False: RT online (able to operate) - 1 True: Z report must be performed before";
            this.gcNoWorkingPeriod.Visible = true;
            this.gcNoWorkingPeriod.VisibleIndex = 10;
            this.gcNoWorkingPeriod.Width = 72;
            // 
            // gcFileToSend
            // 
            this.gcFileToSend.Caption = "File to send";
            this.gcFileToSend.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcFileToSend.FieldName = "FILE_TO_SEND";
            this.gcFileToSend.Name = "gcFileToSend";
            this.gcFileToSend.OptionsColumn.AllowEdit = false;
            this.gcFileToSend.ToolTip = "Number of XML files in the queue for sending to Tax authority";
            this.gcFileToSend.Visible = true;
            this.gcFileToSend.VisibleIndex = 11;
            this.gcFileToSend.Width = 72;
            // 
            // gcOldFileToSend
            // 
            this.gcOldFileToSend.Caption = "Old file to send";
            this.gcOldFileToSend.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcOldFileToSend.FieldName = "OLD_FILE_TO_SEND";
            this.gcOldFileToSend.Name = "gcOldFileToSend";
            this.gcOldFileToSend.OptionsColumn.AllowEdit = false;
            this.gcOldFileToSend.ToolTip = "Number of files in the queue for sending to the tax authority with a date older than the value expressed in days programmed in SET 15/25.";
            this.gcOldFileToSend.Visible = true;
            this.gcOldFileToSend.VisibleIndex = 12;
            this.gcOldFileToSend.Width = 72;
            // 
            // gcFileRejected
            // 
            this.gcFileRejected.Caption = "File rejected";
            this.gcFileRejected.FieldName = "FILE_REJECTED";
            this.gcFileRejected.Name = "gcFileRejected";
            this.gcFileRejected.OptionsColumn.AllowEdit = false;
            this.gcFileRejected.ToolTip = "Number of files in the rejected folder. Note that this is historical folder and";
            this.gcFileRejected.Visible = true;
            this.gcFileRejected.VisibleIndex = 13;
            this.gcFileRejected.Width = 72;
            // 
            // gcExpiryCD
            // 
            this.gcExpiryCD.Caption = "Expiry CD";
            this.gcExpiryCD.FieldName = "EXPIRY_CD";
            this.gcExpiryCD.Name = "gcExpiryCD";
            this.gcExpiryCD.OptionsColumn.AllowEdit = false;
            this.gcExpiryCD.ToolTip = "Expiry date of the current device certificate";
            this.gcExpiryCD.Visible = true;
            this.gcExpiryCD.VisibleIndex = 14;
            this.gcExpiryCD.Width = 72;
            // 
            // gcExpiryCA
            // 
            this.gcExpiryCA.Caption = "Expiry CA";
            this.gcExpiryCA.FieldName = "EXPIRY_CA";
            this.gcExpiryCA.Name = "gcExpiryCA";
            this.gcExpiryCA.OptionsColumn.AllowEdit = false;
            this.gcExpiryCA.ToolTip = "Expiry date of the CA certificate used for TLS1.2 communication with tax authority server";
            this.gcExpiryCA.Visible = true;
            this.gcExpiryCA.VisibleIndex = 15;
            this.gcExpiryCA.Width = 72;
            // 
            // gcTrainingMode
            // 
            this.gcTrainingMode.Caption = "Traning mode";
            this.gcTrainingMode.ColumnEdit = this.repositoryItemCheckEdit2;
            this.gcTrainingMode.FieldName = "TRAINING_MODE";
            this.gcTrainingMode.Name = "gcTrainingMode";
            this.gcTrainingMode.OptionsColumn.AllowEdit = false;
            this.gcTrainingMode.ToolTip = "0=DEACTIVATED or 1=ACTIVATED";
            this.gcTrainingMode.Visible = true;
            this.gcTrainingMode.VisibleIndex = 16;
            this.gcTrainingMode.Width = 84;
            // 
            // repositoryItemCheckEdit2
            // 
            this.repositoryItemCheckEdit2.AutoHeight = false;
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            this.repositoryItemCheckEdit2.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.repositoryItemCheckEdit2.ValueChecked = 1;
            this.repositoryItemCheckEdit2.ValueUnchecked = 0;
            // 
            // gcIPAddress
            // 
            this.gcIPAddress.Caption = "IP address";
            this.gcIPAddress.FieldName = "IP_ADDRESS";
            this.gcIPAddress.Name = "gcIPAddress";
            this.gcIPAddress.OptionsColumn.AllowEdit = false;
            this.gcIPAddress.Visible = true;
            this.gcIPAddress.VisibleIndex = 17;
            this.gcIPAddress.Width = 72;
            // 
            // gcIPNetmask
            // 
            this.gcIPNetmask.Caption = "IP netmask";
            this.gcIPNetmask.FieldName = "IP_NETMASK";
            this.gcIPNetmask.Name = "gcIPNetmask";
            this.gcIPNetmask.OptionsColumn.AllowEdit = false;
            this.gcIPNetmask.Visible = true;
            this.gcIPNetmask.VisibleIndex = 18;
            this.gcIPNetmask.Width = 72;
            // 
            // gcIPGateway
            // 
            this.gcIPGateway.Caption = "IP gateway";
            this.gcIPGateway.FieldName = "IP_GATEWAY";
            this.gcIPGateway.Name = "gcIPGateway";
            this.gcIPGateway.OptionsColumn.AllowEdit = false;
            this.gcIPGateway.Visible = true;
            this.gcIPGateway.VisibleIndex = 19;
            this.gcIPGateway.Width = 72;
            // 
            // gcIPProxy
            // 
            this.gcIPProxy.Caption = "IP proxy";
            this.gcIPProxy.FieldName = "IP_PROXY";
            this.gcIPProxy.Name = "gcIPProxy";
            this.gcIPProxy.OptionsColumn.AllowEdit = false;
            this.gcIPProxy.Visible = true;
            this.gcIPProxy.VisibleIndex = 20;
            this.gcIPProxy.Width = 72;
            // 
            // gcIPDns1
            // 
            this.gcIPDns1.Caption = "IP dns1";
            this.gcIPDns1.FieldName = "IP_DNS1";
            this.gcIPDns1.Name = "gcIPDns1";
            this.gcIPDns1.OptionsColumn.AllowEdit = false;
            this.gcIPDns1.Visible = true;
            this.gcIPDns1.VisibleIndex = 21;
            this.gcIPDns1.Width = 72;
            // 
            // gcIPDns2
            // 
            this.gcIPDns2.Caption = "IP dns2";
            this.gcIPDns2.FieldName = "IP_DNS2";
            this.gcIPDns2.Name = "gcIPDns2";
            this.gcIPDns2.OptionsColumn.AllowEdit = false;
            this.gcIPDns2.Visible = true;
            this.gcIPDns2.VisibleIndex = 22;
            this.gcIPDns2.Width = 72;
            // 
            // gcDGFEFileSystem
            // 
            this.gcDGFEFileSystem.Caption = "DGFE_FileSystem";
            this.gcDGFEFileSystem.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDGFEFileSystem.FieldName = "DGFE_FILE_SYSTEM";
            this.gcDGFEFileSystem.Name = "gcDGFEFileSystem";
            this.gcDGFEFileSystem.OptionsColumn.AllowEdit = false;
            this.gcDGFEFileSystem.ToolTip = "DGFE FILE SYSTEM. 0 = Non RT, 1 = RT Type A, 2 = RT Type B";
            this.gcDGFEFileSystem.Visible = true;
            this.gcDGFEFileSystem.VisibleIndex = 23;
            // 
            // gcLastFWUp
            // 
            this.gcLastFWUp.Caption = "LastFWUpdateResult";
            this.gcLastFWUp.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcLastFWUp.FieldName = "LAST_FW_UPDATE_RESULT";
            this.gcLastFWUp.Name = "gcLastFWUp";
            this.gcLastFWUp.OptionsColumn.AllowEdit = false;
            this.gcLastFWUp.ToolTip = "Result of last firmware update. 0=NO_ERROR, 1=ERR_DOWNLOAD, 2=ERR_SIGNATURE, 3=ERR_WRITING";
            this.gcLastFWUp.Visible = true;
            this.gcLastFWUp.VisibleIndex = 24;
            // 
            // gcArchivedRejFiles
            // 
            this.gcArchivedRejFiles.Caption = "ArchivedRejFiles";
            this.gcArchivedRejFiles.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcArchivedRejFiles.FieldName = "ARCHIVED_REJ_FILES";
            this.gcArchivedRejFiles.Name = "gcArchivedRejFiles";
            this.gcArchivedRejFiles.OptionsColumn.AllowEdit = false;
            this.gcArchivedRejFiles.ToolTip = "Total number of files in the rejected archive folder excluding the companion files.";
            this.gcArchivedRejFiles.Visible = true;
            this.gcArchivedRejFiles.VisibleIndex = 25;
            // 
            // gcOutOfService
            // 
            this.gcOutOfService.Caption = "OutOfService";
            this.gcOutOfService.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcOutOfService.FieldName = "OUT_OF_SERVICE";
            this.gcOutOfService.Name = "gcOutOfService";
            this.gcOutOfService.OptionsColumn.AllowEdit = false;
            this.gcOutOfService.ToolTip = "0=NO, 1=SI";
            this.gcOutOfService.Visible = true;
            this.gcOutOfService.VisibleIndex = 26;
            // 
            // gcRecoveryCertificate
            // 
            this.gcRecoveryCertificate.Caption = "RecoveryCertificate";
            this.gcRecoveryCertificate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcRecoveryCertificate.FieldName = "RECOVERY_CERTIFICATE";
            this.gcRecoveryCertificate.Name = "gcRecoveryCertificate";
            this.gcRecoveryCertificate.OptionsColumn.AllowEdit = false;
            this.gcRecoveryCertificate.ToolTip = "0=NO Ripristino, 1=Ripristino";
            this.gcRecoveryCertificate.Visible = true;
            this.gcRecoveryCertificate.VisibleIndex = 27;
            // 
            // gcUpdateDate
            // 
            this.gcUpdateDate.Caption = "Update Date";
            this.gcUpdateDate.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.gcUpdateDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gcUpdateDate.FieldName = "UPD_DATE";
            this.gcUpdateDate.Name = "gcUpdateDate";
            this.gcUpdateDate.OptionsColumn.AllowEdit = false;
            this.gcUpdateDate.ToolTip = "Firmware Update Date";
            this.gcUpdateDate.Visible = true;
            this.gcUpdateDate.VisibleIndex = 28;
            this.gcUpdateDate.Width = 72;
            // 
            // gcFirmwareRequired
            // 
            this.gcFirmwareRequired.Caption = "Firmware Required";
            this.gcFirmwareRequired.FieldName = "UPD_NEW_VERSION";
            this.gcFirmwareRequired.Name = "gcFirmwareRequired";
            this.gcFirmwareRequired.OptionsColumn.AllowEdit = false;
            this.gcFirmwareRequired.ToolTip = "Firmware Riquired";
            this.gcFirmwareRequired.Visible = true;
            this.gcFirmwareRequired.VisibleIndex = 29;
            this.gcFirmwareRequired.Width = 72;
            // 
            // gcRTFirmwareAuth
            // 
            this.gcRTFirmwareAuth.Caption = "RTFirmwareAuth";
            this.gcRTFirmwareAuth.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcRTFirmwareAuth.FieldName = "RT_FIRMWARE_AUTHENTICATION";
            this.gcRTFirmwareAuth.Name = "gcRTFirmwareAuth";
            this.gcRTFirmwareAuth.OptionsColumn.AllowEdit = false;
            this.gcRTFirmwareAuth.ToolTip = "RT firmware authenticated? 0: no, 1: si, NA: non disponibile";
            this.gcRTFirmwareAuth.Visible = true;
            this.gcRTFirmwareAuth.VisibleIndex = 30;
            // 
            // gcRTEJUsedPercent
            // 
            this.gcRTEJUsedPercent.Caption = "RT EJ Used Percent";
            this.gcRTEJUsedPercent.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcRTEJUsedPercent.FieldName = "RT_EJ_USED_PERCENT";
            this.gcRTEJUsedPercent.Name = "gcRTEJUsedPercent";
            this.gcRTEJUsedPercent.OptionsColumn.AllowEdit = false;
            this.gcRTEJUsedPercent.ToolTip = "RT EJ Used Percent";
            this.gcRTEJUsedPercent.Visible = true;
            this.gcRTEJUsedPercent.VisibleIndex = 30;
            // 
            // gcRTClosureRemain
            // 
            this.gcRTClosureRemain.Caption = "RT Closure Remain";
            this.gcRTClosureRemain.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcRTClosureRemain.FieldName = "RT_NUMBER_CLOSURE_REMAIN";
            this.gcRTClosureRemain.Name = "gcRTClosureRemain";
            this.gcRTClosureRemain.OptionsColumn.AllowEdit = false;
            this.gcRTClosureRemain.ToolTip = "RT Closure Remain";
            this.gcRTClosureRemain.Visible = true;
            this.gcRTClosureRemain.VisibleIndex = 30;
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExport.Location = new System.Drawing.Point(5, 516);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(144, 41);
            this.btnExport.TabIndex = 1;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPrint.Location = new System.Drawing.Point(155, 516);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(144, 41);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // RTStatusForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(2002, 562);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.EnableToolbarUndo = false;
            this.EnableToolbarUpdate = false;
            this.HideSearchGrid = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "RT status";
            this.Name = "RTStatusForm";
            this.RelativeRibbonPageName = "Status";
            this.RibbonButtonGroupName = "";
            this.RibbonPageGroupName = "Status";
            this.RibbonPageName = "RT";
            this.Text = "RT Status";
            this.Load += new System.EventHandler(this.RTStatusForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
