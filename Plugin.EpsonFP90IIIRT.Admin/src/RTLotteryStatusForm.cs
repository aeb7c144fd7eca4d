/*
 * Shows the RT_STATUS records in a grid, with shop and till labels joined in and lottery file and
 * receipt counts per row. InitializeComponent builds the grid and buttons and wires the Load,
 * RowCellStyle and Click handlers. On Load the query result is bound to the grid as a DataTable.
 * While the grid paints, RowCellStyle colours rejected-file and rejected-receipt cells that hold a
 * positive count. Export writes the bound grid to an .xls file, and Print opens a preview of the
 * same grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Translation;
using Globals = QUAVORIX.Admin.Components.Globals;

namespace Plugin.EpsonFP90IIIRT.Admin
{
    /// <summary>
    /// Read-only view of RT_STATUS, one row per till status record. The toolbar editing actions are
    /// disabled and every shown column except Id is non-editable.
    /// </summary>
    public class RTLotteryStatusForm : FormBase
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Its MainView is gridView1, whose columns bind by FieldName to the columns that the Load
        /// query returns.
        /// </summary>
        private QUAVORIXGridControl quavorixGridControl1;
        private GridView gridView1;
        private GridColumn gcId;
        private GridColumn gcShopId;
        private GridColumn gcShopDescription;
        private Button btnExport;
        private Button btnPrint;
        private GridColumn gcTillId;
        private GridColumn gcTillDescription;
        private GridColumn gcZrepNum;
        private GridColumn gcOlFiles;
        private GridColumn gcReInTheFolderToSend;
        private GridColumn gcLotteryRequestDate;
        private GridColumn gcFilesToSend;
        /// <summary>
        /// Compared by reference in gridView1_RowCellStyle and, with gcRecKO, the only column
        /// painted when its value is above zero.
        /// </summary>
        private GridColumn gcRejFiles;
        private GridColumn gcRecInTheArray;
        private GridColumn gcRecOK;
        private GridColumn gcRecKO;

        /// <summary>
        /// No data is read here; the grid stays empty until the Load event that InitializeComponent
        /// subscribes.
        /// </summary>
        public RTLotteryStatusForm()
        {
            InitializeComponent();
        }

        private void RTLotteryStatusForm_Load(object sender, EventArgs e)
        {
            var sql = new StringBuilder();
            // The shop and till labels are built as code plus space plus description. With the
            // LEFT JOINs below, a status row whose shop or till is missing still appears, but its
            // label is null.
            sql.Append(" SELECT rt_status.id,  rt_status.shop_id, CAST(shops.code AS varchar(30)) || ' ' || shops.description shop_description ");
            sql.Append("        ,  rt_status.till_id, CAST(tills.code AS varchar(30)) || ' ' || tills.description till_description ");
            sql.Append("        ,  rt_status.Lottery_Request_Date ");
            sql.Append("        ,  rt_status.Lottery_Zrep_Num, rt_status.Lottery_Files_To_Send, rt_status.Lottery_Old_Files ");
            sql.Append("        ,  rt_status.Lottery_Rej_Files, rt_status.Lottery_Receipt_In_The_Array, rt_status.Lottery_Receipt_In_FolderToSnd, rt_status.Lottery_Receipt_OK, rt_status.Lottery_Receipt_Rej ");
            sql.Append(" FROM rt_status ");
            sql.Append(" LEFT JOIN shops ON  rt_status.shop_id = shops.id ");
            sql.Append(" LEFT JOIN tills ON  rt_status.till_id = tills.id ");
            // Newest status rows first, assuming ids grow over time; the grid shows this order
            // until the user sorts.
            sql.Append(" ORDER BY rt_status.id DESC ");
            // The query has no WHERE clause, so every rt_status row is loaded into the grid at
            // once.
            var data = Globals.SelectDataTable(sql.ToString());
            quavorixGridControl1.DataSource = data;

            // Fit after binding, so the widths follow the loaded values rather than the empty
            // grid.
            gridView1.BestFitColumns();
        }

        /// <summary>
        /// The grid raises this for each cell it draws, so the colour follows the current cell
        /// values on every repaint without a separate refresh.
        /// </summary>
        private void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Light red, shared by both count columns; any other column is left unstyled.
            var color = Color.FromArgb(0xFF, 128, 128);
            // A cell belongs to one column only, so at most one of the two branches runs for each
            // call.
            if (e.Column == gcRejFiles)
            {
                HighlightGreater0(e, color, gcRejFiles);
            }
            if (e.Column == gcRecKO)
            {
                HighlightGreater0(e, color, gcRecKO);
            }
        }

        /// <summary>
        /// The column is passed in even though it equals e.Column at both call sites, so the value
        /// is read from the column the caller names.
        /// </summary>
        private void HighlightGreater0(RowCellStyleEventArgs e, Color color, GridColumn gridColumn)
        {
            // Checks null and DBNull before converting, because Convert.ToInt32 throws
            // InvalidCastException on DBNull. The value is read up to three times per cell, so a
            // cell with 3 is highlighted and one with 0, null or DBNull keeps the default colour.
            if (gridView1.GetRowCellValue(e.RowHandle, gridColumn) != null &&
                gridView1.GetRowCellValue(e.RowHandle, gridColumn) != DBNull.Value &&
                Convert.ToInt32(gridView1.GetRowCellValue(e.RowHandle, gridColumn)) > 0)
                e.Appearance.BackColor = color;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Despite the variable name this is a save-file dialog, and OverwritePrompt makes the
            // user confirm an existing file before the delete below runs.
            using var folderBrowserDialog = new SaveFileDialog();

            folderBrowserDialog.OverwritePrompt = true;
            // Only *.xls files are listed, matching the format that ExportToXls writes.
            folderBrowserDialog.Filter = "File xls|*.xls";
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // An existing file is deleted before export, so a stale file is never left in
                // place. If the delete fails, the message is shown and nothing is exported.
                if (System.IO.File.Exists(folderBrowserDialog.FileName))
                {
                    try
                    {
                        System.IO.File.Delete(folderBrowserDialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format(Trl.T("Could not delete file {0}\r\n{1}"), folderBrowserDialog.FileName, ex.Message));
                        return;
                    }
                }
                // Reached only when the dialog returned OK and any existing file at that path was
                // deleted.
                quavorixGridControl1.ExportToXls(folderBrowserDialog.FileName);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Printing goes through the preview, so the user confirms before anything reaches the
            // printer.
            quavorixGridControl1.ShowPrintPreview();
        }

        /// <summary>
        /// Designer components are released only when disposing is true, meaning a Dispose call and
        /// not the finalizer; the base form then disposes its own resources.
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
        /// Lays out the grid above two bottom-left anchored buttons and turns off the FormBase
        /// toolbar actions. Visible columns are ordered by VisibleIndex 0 to 10, from Shop through
        /// ReceiptKO. The id columns get no VisibleIndex and are not set visible.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RTLotteryStatusForm));
            this.quavorixGridControl1 = new QUAVORIX.Admin.Components.QUAVORIXGridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcShopId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcShopDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTillId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTillDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLotteryRequestDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcZrepNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFilesToSend = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOlFiles = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRejFiles = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRecInTheArray = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReInTheFolderToSend = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRecOK = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRecKO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.quavorixGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.btnPrint);
            this.pnlControls.Controls.Add(this.btnExport);
            this.pnlControls.Controls.Add(this.quavorixGridControl1);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(884, 561);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "RT_STATUS";
            // 
            // quavorixGridControl1
            // 
            this.quavorixGridControl1.Location = new System.Drawing.Point(5, 0);
            this.quavorixGridControl1.MainView = this.gridView1;
            this.quavorixGridControl1.Name = "quavorixGridControl1";
            this.quavorixGridControl1.Size = new System.Drawing.Size(874, 510);
            this.quavorixGridControl1.TabIndex = 0;
            this.quavorixGridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gcId, this.gcShopId, this.gcShopDescription, this.gcTillId, this.gcTillDescription, this.gcLotteryRequestDate, this.gcZrepNum, this.gcFilesToSend, this.gcOlFiles, this.gcRejFiles, this.gcRecInTheArray, this.gcReInTheFolderToSend, this.gcRecOK, this.gcRecKO });
            this.gridView1.GridControl = this.quavorixGridControl1;
            this.gridView1.Name = "gridView1";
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
            // 
            // gcLotteryRequestDate
            // 
            this.gcLotteryRequestDate.Caption = "RequestDate";
            this.gcLotteryRequestDate.DisplayFormat.FormatString = "ddMMyy";
            this.gcLotteryRequestDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gcLotteryRequestDate.FieldName = "LOTTERY_REQUEST_DATE";
            this.gcLotteryRequestDate.Name = "gcLotteryRequestDate";
            this.gcLotteryRequestDate.OptionsColumn.AllowEdit = false;
            this.gcLotteryRequestDate.ToolTip = "Date of request";
            this.gcLotteryRequestDate.Visible = true;
            this.gcLotteryRequestDate.VisibleIndex = 2;
            // 
            // gcZrepNum
            // 
            this.gcZrepNum.Caption = "ZREP Num";
            this.gcZrepNum.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcZrepNum.FieldName = "LOTTERY_ZREP_NUM";
            this.gcZrepNum.Name = "gcZrepNum";
            this.gcZrepNum.OptionsColumn.AllowEdit = false;
            this.gcZrepNum.ToolTip = "Number of the Zrep in a specific date";
            this.gcZrepNum.Visible = true;
            this.gcZrepNum.VisibleIndex = 3;
            // 
            // gcFilesToSend
            // 
            this.gcFilesToSend.Caption = "FilesToSend";
            this.gcFilesToSend.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcFilesToSend.FieldName = "LOTTERY_FILES_TO_SEND";
            this.gcFilesToSend.Name = "gcFilesToSend";
            this.gcFilesToSend.OptionsColumn.AllowEdit = false;
            this.gcFilesToSend.ToolTip = "Number of daily files waiting to be sent to the tax authority";
            this.gcFilesToSend.Visible = true;
            this.gcFilesToSend.VisibleIndex = 4;
            // 
            // gcOlFiles
            // 
            this.gcOlFiles.Caption = "OldFiles";
            this.gcOlFiles.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcOlFiles.FieldName = "LOTTERY_OLD_FILES";
            this.gcOlFiles.Name = "gcOlFiles";
            this.gcOlFiles.OptionsColumn.AllowEdit = false;
            this.gcOlFiles.ToolTip = "Number of daily files waiting to be sent to the tax authority older than a config" +
    "urable number of days";
            this.gcOlFiles.Visible = true;
            this.gcOlFiles.VisibleIndex = 5;
            // 
            // gcRejFiles
            // 
            this.gcRejFiles.Caption = "RejFiles";
            this.gcRejFiles.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcRejFiles.FieldName = "LOTTERY_REJ_FILES";
            this.gcRejFiles.Name = "gcRejFiles";
            this.gcRejFiles.OptionsColumn.AllowEdit = false;
            this.gcRejFiles.ToolTip = resources.GetString("gcRejFiles.ToolTip");
            this.gcRejFiles.Visible = true;
            this.gcRejFiles.VisibleIndex = 6;
            // 
            // gcRecInTheArray
            // 
            this.gcRecInTheArray.Caption = "ReceiptInTheArray";
            this.gcRecInTheArray.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcRecInTheArray.FieldName = "LOTTERY_RECEIPT_IN_THE_ARRAY";
            this.gcRecInTheArray.Name = "gcRecInTheArray";
            this.gcRecInTheArray.OptionsColumn.AllowEdit = false;
            this.gcRecInTheArray.ToolTip = "Number of Lottery Receipt in the array of 100 files and to be sent. This represen" +
    "t the number of receipt in the array only if the Zrep_num is the current one";
            this.gcRecInTheArray.Visible = true;
            this.gcRecInTheArray.VisibleIndex = 7;
            // 
            // gcReInTheFolderToSend
            // 
            this.gcReInTheFolderToSend.Caption = "ReceiptInTheFolderToSend";
            this.gcReInTheFolderToSend.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcReInTheFolderToSend.FieldName = "LOTTERY_RECEIPT_IN_FOLDERTOSND";
            this.gcReInTheFolderToSend.Name = "gcReInTheFolderToSend";
            this.gcReInTheFolderToSend.OptionsColumn.AllowEdit = false;
            this.gcReInTheFolderToSend.ToolTip = "Number of Lottery receipt in the folder TO SEND relating the Zrep_num & Date";
            this.gcReInTheFolderToSend.Visible = true;
            this.gcReInTheFolderToSend.VisibleIndex = 8;
            // 
            // gcRecOK
            // 
            this.gcRecOK.Caption = "ReceiptOK";
            this.gcRecOK.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcRecOK.FieldName = "LOTTERY_RECEIPT_OK";
            this.gcRecOK.Name = "gcRecOK";
            this.gcRecOK.OptionsColumn.AllowEdit = false;
            this.gcRecOK.ToolTip = "Number of Lottery Receipt accepted from TA relating the Zrep_num & Date";
            this.gcRecOK.Visible = true;
            this.gcRecOK.VisibleIndex = 9;
            // 
            // gcRecKO
            // 
            this.gcRecKO.Caption = "ReceiptKO";
            this.gcRecKO.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcRecKO.FieldName = "LOTTERY_RECEIPT_REJ";
            this.gcRecKO.Name = "gcRecKO";
            this.gcRecKO.OptionsColumn.AllowEdit = false;
            this.gcRecKO.ToolTip = "Number of Lottery Receipt rejected from TA relating the Zrep_num & Date";
            this.gcRecKO.Visible = true;
            this.gcRecKO.VisibleIndex = 10;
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
            // RTLotteryStatusForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.EnableToolbarUndo = false;
            this.EnableToolbarUpdate = false;
            this.HideSearchGrid = true;
            this.MenuText = "RT Lottery Status";
            this.Name = "RTLotteryStatusForm";
            this.RelativeRibbonPageName = "RT Lottery Status";
            this.RibbonPageGroupName = "RT Lottery Status";
            this.RibbonPageName = "RT";
            this.Text = "RTLotteryStatusForm";
            this.Load += new System.EventHandler(this.RTLotteryStatusForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.quavorixGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
