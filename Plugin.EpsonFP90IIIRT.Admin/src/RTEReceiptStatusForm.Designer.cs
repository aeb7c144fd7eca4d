namespace Plugin.EpsonFP90IIIRT.Admin
{
    partial class RTEReceiptStatusForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.quavorixGridControl1 = new QUAVORIX.Admin.Components.QUAVORIXGridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcShopId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcShopDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTillId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTillDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEReceiptRequestDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEReceiptZrepNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEReceiptFilesToSend = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEReceiptFilesSent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEReceiptRejFiles = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEReceiptKind = new DevExpress.XtraGrid.Columns.GridColumn();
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
            this.quavorixGridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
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
            this.gcEReceiptRequestDate,
            this.gcEReceiptZrepNum,
            this.gcEReceiptFilesToSend,
            this.gcEReceiptFilesSent,
            this.gcEReceiptRejFiles,
            this.gcEReceiptKind});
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
            // gcEReceiptRequestDate
            // 
            this.gcEReceiptRequestDate.Caption = "RequestDate";
            this.gcEReceiptRequestDate.DisplayFormat.FormatString = "ddMMyy";
            this.gcEReceiptRequestDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gcEReceiptRequestDate.FieldName = "RT_ERECEIPT_DATE";
            this.gcEReceiptRequestDate.Name = "gcEReceiptRequestDate";
            this.gcEReceiptRequestDate.OptionsColumn.AllowEdit = false;
            this.gcEReceiptRequestDate.ToolTip = "Date of request";
            this.gcEReceiptRequestDate.Visible = true;
            this.gcEReceiptRequestDate.VisibleIndex = 2;
            // 
            // gcEReceiptZrepNum
            // 
            this.gcEReceiptZrepNum.Caption = "ZREP Num";
            this.gcEReceiptZrepNum.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcEReceiptZrepNum.FieldName = "RT_ERECEIPT_ZREP_NUM";
            this.gcEReceiptZrepNum.Name = "gcEReceiptZrepNum";
            this.gcEReceiptZrepNum.OptionsColumn.AllowEdit = false;
            this.gcEReceiptZrepNum.ToolTip = "Number of the Zrep in a specific date";
            this.gcEReceiptZrepNum.Visible = true;
            this.gcEReceiptZrepNum.VisibleIndex = 3;
            // 
            // gcEReceiptFilesToSend
            // 
            this.gcEReceiptFilesToSend.Caption = "FilesToSend";
            this.gcEReceiptFilesToSend.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcEReceiptFilesToSend.FieldName = "RT_ERECEIPT_FILES_TO_SEND";
            this.gcEReceiptFilesToSend.Name = "gcEReceiptFilesToSend";
            this.gcEReceiptFilesToSend.OptionsColumn.AllowEdit = false;
            this.gcEReceiptFilesToSend.ToolTip = "Number of daily files waiting to be sent to the tax authority";
            this.gcEReceiptFilesToSend.Visible = true;
            this.gcEReceiptFilesToSend.VisibleIndex = 4;
            // 
            // gcEReceiptFilesSent
            // 
            this.gcEReceiptFilesSent.Caption = "FilesSent";
            this.gcEReceiptFilesSent.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcEReceiptFilesSent.FieldName = "RT_ERECEIPT_SENT";
            this.gcEReceiptFilesSent.Name = "gcEReceiptFilesSent";
            this.gcEReceiptFilesSent.OptionsColumn.AllowEdit = false;
            this.gcEReceiptFilesSent.ToolTip = "Number of daily files sent.urable number of days";
            this.gcEReceiptFilesSent.Visible = true;
            this.gcEReceiptFilesSent.VisibleIndex = 5;
            // 
            // gcEReceiptRejFiles
            // 
            this.gcEReceiptRejFiles.Caption = "RejFiles";
            this.gcEReceiptRejFiles.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcEReceiptRejFiles.FieldName = "RT_ERECEIPT_REJ_FILES";
            this.gcEReceiptRejFiles.Name = "gcEReceiptRejFiles";
            this.gcEReceiptRejFiles.OptionsColumn.AllowEdit = false;
            this.gcEReceiptRejFiles.ToolTip = "Number of files rejected by the tax authority.";
            this.gcEReceiptRejFiles.Visible = true;
            this.gcEReceiptRejFiles.VisibleIndex = 6;
            // 
            // gcEReceiptKind
            // 
            this.gcEReceiptKind.Caption = "Kind";
            this.gcEReceiptKind.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcEReceiptKind.FieldName = "RT_ERECEIPT_KIND";
            this.gcEReceiptKind.Name = "gcEReceiptKind";
            this.gcEReceiptKind.OptionsColumn.AllowEdit = false;
            this.gcEReceiptKind.ToolTip = "Only Paper/only Digital.";
            this.gcEReceiptKind.Visible = true;
            this.gcEReceiptKind.VisibleIndex = 7;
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
            // RTEReceiptStatusForm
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
            this.MenuText = "RT E-Receipt Status";
            this.Name = "RTEReceiptStatusForm";
            this.RelativeRibbonPageName = "RT E-Receipt Status";
            this.RibbonPageGroupName = "RT E-Receipt Status";
            this.RibbonPageName = "RT";
            this.Text = "RTEReceiptStatusForm";
            this.Load += new System.EventHandler(this.RTEReceiptStatusForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.quavorixGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
        }

        private QUAVORIX.Admin.Components.QUAVORIXGridControl quavorixGridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gcId;
        private DevExpress.XtraGrid.Columns.GridColumn gcShopId;
        private DevExpress.XtraGrid.Columns.GridColumn gcShopDescription;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnPrint;
        private DevExpress.XtraGrid.Columns.GridColumn gcTillId;
        private DevExpress.XtraGrid.Columns.GridColumn gcTillDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcEReceiptZrepNum;
        private DevExpress.XtraGrid.Columns.GridColumn gcEReceiptFilesSent;
        private DevExpress.XtraGrid.Columns.GridColumn gcEReceiptRequestDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcEReceiptFilesToSend;
        private DevExpress.XtraGrid.Columns.GridColumn gcEReceiptRejFiles;
        private DevExpress.XtraGrid.Columns.GridColumn gcEReceiptKind;
    }
}
