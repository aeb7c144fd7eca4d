namespace Plugin.EpsonFP90IIIRT.Admin 
{
    partial class RTUpdateTIllForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public DevExpress.XtraGrid.GridControl grdUpdateTill;
        public DevExpress.XtraGrid.Views.Grid.GridView vwUpdateTill;
        protected DevExpress.XtraGrid.Columns.GridColumn colShopCode;
        protected DevExpress.XtraGrid.Columns.GridColumn colShopDescription;
        protected DevExpress.XtraGrid.Columns.GridColumn colTillCode;
        protected DevExpress.XtraGrid.Columns.GridColumn colTillDescription;
        protected DevExpress.XtraGrid.Columns.GridColumn colTillType;
        protected DevExpress.XtraGrid.Columns.GridColumn colUpdStart;
        protected DevExpress.XtraGrid.Columns.GridColumn colUpdEnd;  
        protected DevExpress.XtraGrid.Columns.GridColumn colUpdNewVer;
        protected DevExpress.XtraGrid.Columns.GridColumn colUpdNewBuild;
        protected DevExpress.XtraGrid.Columns.GridColumn colSerialNumber;
        protected DevExpress.XtraGrid.Columns.GridColumn colSerialNumberToUpdate;

        protected DevExpress.XtraEditors.GroupControl grpApplyPluginSet;
        protected DevExpress.XtraEditors.SimpleButton btnApplyPluginSet; 
        protected DevExpress.XtraGrid.Columns.GridColumn colTillID;
        protected DevExpress.XtraEditors.PanelControl pnlBottom;
        protected DevExpress.XtraEditors.GroupControl grpExcelExport;
        protected DevExpress.XtraEditors.SimpleButton btnExcelExport;
        protected DevExpress.XtraEditors.CheckEdit chkIncludeTillsNoPset;
        protected DevExpress.XtraEditors.XtraSaveFileDialog sfdExcelExport;

        private DevExpress.XtraGrid.Columns.GridColumn colpdId;
        private DevExpress.XtraGrid.Columns.GridColumn colUpdDate;
        private QUAVORIX.Admin.Components.DbTimeEdit dbUpdEnd;
        private QUAVORIX.Admin.Components.DbTimeEdit dbUpdStart;
        private QUAVORIX.Admin.Components.DbDateEdit dbUpdDate;
        private QUAVORIX.Admin.Components.DbTextEdit cbUpdNewVersion;
        private QUAVORIX.Admin.Components.DbTextEdit cbUpdNewBuild;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblNewVersion;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblEndTime;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblStartTime;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblValidFrom;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeSpanEdit repositoryItemTimeSpanEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeSpanEdit repositoryItemTimeSpanEdit2;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblNewBuild;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RTUpdateTIllForm));
            this.grdUpdateTill = new DevExpress.XtraGrid.GridControl();
            this.vwUpdateTill = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colTillID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colShopCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colShopDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTillCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTillDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTillType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colpdId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUpdDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUpdStart = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeSpanEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeSpanEdit();
            this.colUpdEnd = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeSpanEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeSpanEdit();
            this.colUpdNewVer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUpdNewBuild = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSerialNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSerialNumberToUpdate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grpApplyPluginSet = new DevExpress.XtraEditors.GroupControl();
            this.lblNewVersion = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblEndTime = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblStartTime = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblValidFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbUpdNewVersion = new QUAVORIX.Admin.Components.DbTextEdit();
            this.cbUpdNewBuild = new QUAVORIX.Admin.Components.DbTextEdit();
            this.dbUpdDate = new QUAVORIX.Admin.Components.DbDateEdit();
            this.dbUpdEnd = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.dbUpdStart = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.btnApplyPluginSet = new DevExpress.XtraEditors.SimpleButton();
            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.grpExcelExport = new DevExpress.XtraEditors.GroupControl();
            this.chkIncludeTillsNoPset = new DevExpress.XtraEditors.CheckEdit();
            this.btnExcelExport = new DevExpress.XtraEditors.SimpleButton();
            this.sfdExcelExport = new DevExpress.XtraEditors.XtraSaveFileDialog(this.components);
            this.lblNewBuild = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdUpdateTill)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwUpdateTill)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpApplyPluginSet)).BeginInit();
            this.grpApplyPluginSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbUpdNewVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUpdNewBuild.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbUpdDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbUpdDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbUpdEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbUpdStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpExcelExport)).BeginInit();
            this.grpExcelExport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeTillsNoPset.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeSpanEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeSpanEdit2)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.pnlBottom);
            this.pnlControls.Controls.Add(this.grdUpdateTill);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(974,708);
            // 
            // grdUpdateTill
            // 
            this.grdUpdateTill.Dock = System.Windows.Forms.DockStyle.Top;
            this.grdUpdateTill.Location = new System.Drawing.Point(2, 2);
            this.grdUpdateTill.MainView = this.vwUpdateTill;
            this.grdUpdateTill.Name = "grdUpdateTill";
            this.grdUpdateTill.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTimeSpanEdit1,
            this.repositoryItemTimeSpanEdit2});
            this.grdUpdateTill.Size = new System.Drawing.Size(970,553);
            this.grdUpdateTill.TabIndex = 9;
            this.grdUpdateTill.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwUpdateTill});
            // 
            // vwUpdateTill
            // 
            this.vwUpdateTill.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTillID,
            this.colShopCode,
            this.colShopDescription,
            this.colTillCode,
            this.colTillDescription,
            this.colTillType,
            this.colpdId,
            this.colUpdDate,
            this.colUpdStart,
            this.colUpdEnd,
            this.colUpdNewVer,
            this.colUpdNewBuild,
            this.colSerialNumber,
            this.colSerialNumberToUpdate});
            this.vwUpdateTill.GridControl = this.grdUpdateTill;
            this.vwUpdateTill.Name = "vwUpdateTill";
            this.vwUpdateTill.OptionsMenu.EnableFooterMenu = false;
            this.vwUpdateTill.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwUpdateTill.OptionsView.EnableAppearanceEvenRow = true;
            this.vwUpdateTill.OptionsView.EnableAppearanceOddRow = true;
            this.vwUpdateTill.OptionsView.ShowAutoFilterRow = true;
            this.vwUpdateTill.OptionsView.ShowGroupPanel = false;
            this.vwUpdateTill.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.vwUpdateTill_RowCellStyle);
            // 
            // colTillID
            // 
            this.colTillID.Caption = "Till ID";
            this.colTillID.Name = "colTillID";
            this.colTillID.OptionsColumn.AllowEdit = false;
            // 
            // colShopCode
            // 
            this.colShopCode.Caption = "Shop code";
            this.colShopCode.FieldName = "shop_code";
            this.colShopCode.Name = "colShopCode";
            this.colShopCode.OptionsColumn.AllowEdit = false;
            this.colShopCode.Visible = true;
            this.colShopCode.VisibleIndex = 0;
            // 
            // colShopDescription
            // 
            this.colShopDescription.Caption = "Shop description";
            this.colShopDescription.FieldName = "shop_desc";
            this.colShopDescription.Name = "colShopDescription";
            this.colShopDescription.OptionsColumn.AllowEdit = false;
            this.colShopDescription.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            this.colShopDescription.Visible = true;
            this.colShopDescription.VisibleIndex = 1;
            // 
            // colTillCode
            // 
            this.colTillCode.Caption = "Till code";
            this.colTillCode.FieldName = "till_code";
            this.colTillCode.Name = "colTillCode";
            this.colTillCode.OptionsColumn.AllowEdit = false;
            this.colTillCode.Visible = true;
            this.colTillCode.VisibleIndex = 2;
            // 
            // colTillDescription
            // 
            this.colTillDescription.Caption = "Till description";
            this.colTillDescription.FieldName = "till_desc";
            this.colTillDescription.Name = "colTillDescription";
            this.colTillDescription.OptionsColumn.AllowEdit = false;
            this.colTillDescription.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            this.colTillDescription.Visible = true;
            this.colTillDescription.VisibleIndex = 3;
            // 
            // colTillType
            // 
            this.colTillType.Caption = "Till type";
            this.colTillType.FieldName = "till_type";
            this.colTillType.Name = "colTillType";
            this.colTillType.OptionsColumn.AllowEdit = false;
            this.colTillType.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.List;
            this.colTillType.Visible = true;
            this.colTillType.VisibleIndex = 4;
            // 
            // colpdId
            // 
            this.colpdId.Caption = "Upd Id";
            this.colpdId.Name = "colpdId";
            // 
            // colUpdDate
            // 
            this.colUpdDate.Caption = "Upd Date";
            this.colUpdDate.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.colUpdDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colUpdDate.FieldName = "rtu_date";
            this.colUpdDate.Name = "colUpdDate";
            this.colUpdDate.Visible = true;
            this.colUpdDate.VisibleIndex = 5;
            // 
            // colUpdStart
            // 
            this.colUpdStart.Caption = "Upd Start";
            this.colUpdStart.ColumnEdit = this.repositoryItemTimeSpanEdit1;
            this.colUpdStart.FieldName = "rtu_start";
            this.colUpdStart.Name = "colUpdStart";
            this.colUpdStart.Visible = true;
            this.colUpdStart.VisibleIndex = 6;
            // 
            // repositoryItemTimeSpanEdit1
            // 
            this.repositoryItemTimeSpanEdit1.AutoHeight = false;
            this.repositoryItemTimeSpanEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.repositoryItemTimeSpanEdit1.EditFormat.FormatString = "HH:mm";
            this.repositoryItemTimeSpanEdit1.DisplayFormat.FormatString = "HH:mm";
            this.repositoryItemTimeSpanEdit1.Mask.EditMask = "HH:mm";
            this.repositoryItemTimeSpanEdit1.Mask.UseMaskAsDisplayFormat = true;
            this.repositoryItemTimeSpanEdit1.Name = "repositoryItemTimeSpanEdit1";
            // 
            // colUpdEnd
            // 
            this.colUpdEnd.Caption = "Upd End";
            this.colUpdEnd.ColumnEdit = this.repositoryItemTimeSpanEdit2;
            this.colUpdEnd.FieldName = "rtu_end";
            this.colUpdEnd.Name = "colUpdEnd";
            this.colUpdEnd.Visible = true;
            this.colUpdEnd.VisibleIndex = 7;
            // 
            // repositoryItemTimeSpanEdit2
            // 
            this.repositoryItemTimeSpanEdit2.AutoHeight = false;
            this.repositoryItemTimeSpanEdit2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.repositoryItemTimeSpanEdit1.EditFormat.FormatString = "HH:mm";
            this.repositoryItemTimeSpanEdit2.DisplayFormat.FormatString = "HH:mm";
            this.repositoryItemTimeSpanEdit2.Mask.EditMask = "HH:mm";
            this.repositoryItemTimeSpanEdit2.Mask.UseMaskAsDisplayFormat = true;
            this.repositoryItemTimeSpanEdit2.Name = "repositoryItemTimeSpanEdit2";
            // 
            // colUpdNewVer
            // 
            this.colUpdNewVer.Caption = "Upd New Vers";
            this.colUpdNewVer.FieldName = "rtu_new_ver";
            this.colUpdNewVer.Name = "colUpdNewVer";
            this.colUpdNewVer.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            this.colUpdNewVer.Visible = true;
            this.colUpdNewVer.VisibleIndex = 8;
            // 
            // colUpdNewBuild
            // 
            this.colUpdNewBuild.Caption = "Upd New Build";
            this.colUpdNewBuild.FieldName = "rtu_new_build";
            this.colUpdNewBuild.Name = "colUpdNewBuild";
            this.colUpdNewBuild.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            this.colUpdNewBuild.Visible = true;
            this.colUpdNewBuild.VisibleIndex = 9;

            this.colSerialNumber.Caption = "Serial Number last closing";
            this.colSerialNumber.FieldName = "serial_number";
            this.colSerialNumber.Name = "colSerialNumber";
            this.colSerialNumber.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            this.colSerialNumber.Visible = true;
            this.colSerialNumber.VisibleIndex = 10;
            this.colSerialNumber.OptionsColumn.AllowEdit = false;

            this.colSerialNumberToUpdate.Caption = "Serial Number To Update";
            this.colSerialNumberToUpdate.FieldName = "rtu_serial_to_update";
            this.colSerialNumberToUpdate.Name = "colSerialNumberToUpdate";
            this.colSerialNumberToUpdate.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            this.colSerialNumberToUpdate.Visible = true;
            this.colSerialNumberToUpdate.VisibleIndex = 10;
            this.colSerialNumberToUpdate.OptionsColumn.AllowEdit = false;
            // 
            //grpApplyPluginSet
            // 
            this.grpApplyPluginSet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpApplyPluginSet.Controls.Add(this.lblNewBuild);
            this.grpApplyPluginSet.Controls.Add(this.lblNewVersion);
            this.grpApplyPluginSet.Controls.Add(this.lblEndTime);
            this.grpApplyPluginSet.Controls.Add(this.lblStartTime);
            this.grpApplyPluginSet.Controls.Add(this.lblValidFrom);
            this.grpApplyPluginSet.Controls.Add(this.cbUpdNewVersion);
            this.grpApplyPluginSet.Controls.Add(this.cbUpdNewBuild);
            this.grpApplyPluginSet.Controls.Add(this.dbUpdDate);
            this.grpApplyPluginSet.Controls.Add(this.dbUpdEnd);
            this.grpApplyPluginSet.Controls.Add(this.dbUpdStart);
            this.grpApplyPluginSet.Controls.Add(this.btnApplyPluginSet);
            this.grpApplyPluginSet.Location = new System.Drawing.Point(5, -17);
            this.grpApplyPluginSet.Name = "grpApplyPluginSet";
            this.grpApplyPluginSet.Size = new System.Drawing.Size(609, 156);
            this.grpApplyPluginSet.TabIndex = 34;
            this.grpApplyPluginSet.Text = "Apply Tills";

            // 
            // lblNewVersion
            // 
            this.lblNewVersion.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblNewVersion.Appearance.Options.UseBackColor = true;
            this.lblNewVersion.Appearance.Options.UseTextOptions = true;
            this.lblNewVersion.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNewVersion.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNewVersion.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblNewVersion.Location = new System.Drawing.Point(14, 98);
            this.lblNewVersion.Name = "lblNewVersion";
            this.lblNewVersion.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNewVersion.Size = new System.Drawing.Size(114, 26);
            this.lblNewVersion.TabIndex = 42;
            this.lblNewVersion.Text = "New Version";
            this.lblNewVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEndTime
            // 
            this.lblEndTime.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblEndTime.Appearance.Options.UseBackColor = true;
            this.lblEndTime.Appearance.Options.UseTextOptions = true;
            this.lblEndTime.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblEndTime.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblEndTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblEndTime.Location = new System.Drawing.Point(14, 72);
            this.lblEndTime.Name = "lblEndTime";
            this.lblEndTime.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblEndTime.Size = new System.Drawing.Size(114, 26);
            this.lblEndTime.TabIndex = 41;
            this.lblEndTime.Text = "End Time";
            this.lblEndTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStartTime
            // 
            this.lblStartTime.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblStartTime.Appearance.Options.UseBackColor = true;
            this.lblStartTime.Appearance.Options.UseTextOptions = true;
            this.lblStartTime.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblStartTime.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblStartTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblStartTime.Location = new System.Drawing.Point(14, 47);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblStartTime.Size = new System.Drawing.Size(114, 26);
            this.lblStartTime.TabIndex = 40;
            this.lblStartTime.Text = "Start Time";
            this.lblStartTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblValidFrom
            // 
            this.lblValidFrom.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblValidFrom.Appearance.Options.UseBackColor = true;
            this.lblValidFrom.Appearance.Options.UseTextOptions = true;
            this.lblValidFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblValidFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblValidFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblValidFrom.Location = new System.Drawing.Point(14, 21);
            this.lblValidFrom.Name = "lblValidFrom";
            this.lblValidFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblValidFrom.Size = new System.Drawing.Size(114, 26);
            this.lblValidFrom.TabIndex = 39;
            this.lblValidFrom.Text = "Valid From";
            this.lblValidFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbUpdNewVersion
            // 
            this.cbUpdNewVersion.DbController = null;
            this.cbUpdNewVersion.DbFieldName = null;
            this.cbUpdNewVersion.Location = new System.Drawing.Point(140, 102);
            this.cbUpdNewVersion.Name = "cbUpdNewVersion";
            this.cbUpdNewVersion.Size = new System.Drawing.Size(296, 20);
            this.cbUpdNewVersion.TabIndex = 38;
            // 
            // cbUpdNewBuild
            // 
            this.cbUpdNewBuild.DbController = null;
            this.cbUpdNewBuild.DbFieldName = null;
            this.cbUpdNewBuild.Location = new System.Drawing.Point(140, 128);
            this.cbUpdNewBuild.Name = "cbUpdNewBuild";
            this.cbUpdNewBuild.Size = new System.Drawing.Size(296, 20);
            this.cbUpdNewBuild.TabIndex = 38;
            // 
            // dbUpdDate
            // 
            this.dbUpdDate.DbController = null;
            this.dbUpdDate.DbFieldName = null;
            this.dbUpdDate.DbValue = ((object)(resources.GetObject("dbUpdDate.DbValue")));
            this.dbUpdDate.EditValue = null;
            this.dbUpdDate.Location = new System.Drawing.Point(140, 27);
            this.dbUpdDate.Name = "dbUpdDate";
            this.dbUpdDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.dbUpdDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.dbUpdDate.Properties.Mask.BeepOnError = true;
            this.dbUpdDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.dbUpdDate.Properties.NullDate = "";
            this.dbUpdDate.Size = new System.Drawing.Size(296, 20);
            this.dbUpdDate.TabIndex = 37;
            // 
            // dbUpdEnd
            // 
            this.dbUpdEnd.DbController = null;
            this.dbUpdEnd.DbFieldName = null;
            this.dbUpdEnd.DbValue = 0;
            this.dbUpdEnd.EditValue = new System.DateTime(2020, 9, 29, 0, 0, 0, 0);
            this.dbUpdEnd.Location = new System.Drawing.Point(140, 76);
            this.dbUpdEnd.Name = "dbUpdEnd";
            this.dbUpdEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.dbUpdEnd.Properties.Mask.EditMask = "HH:mm";
            this.dbUpdEnd.Size = new System.Drawing.Size(296, 20);
            this.dbUpdEnd.TabIndex = 36;
            // 
            // dbUpdStart
            // 
            this.dbUpdStart.DbController = null;
            this.dbUpdStart.DbFieldName = null;
            this.dbUpdStart.DbValue = 0;
            this.dbUpdStart.EditValue = new System.DateTime(2020, 9, 29, 0, 0, 0, 0);
            this.dbUpdStart.Location = new System.Drawing.Point(140, 51);
            this.dbUpdStart.Name = "dbUpdStart";
            this.dbUpdStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.dbUpdStart.Properties.Mask.EditMask = "HH:mm";
            this.dbUpdStart.Size = new System.Drawing.Size(296, 20);
            this.dbUpdStart.TabIndex = 35;
            // 
            // btnApplyPluginSet
            // 
            this.btnApplyPluginSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApplyPluginSet.Location = new System.Drawing.Point(442, 18);
            this.btnApplyPluginSet.Name = "btnApplyPluginSet";
            this.btnApplyPluginSet.Size = new System.Drawing.Size(161, 35);
            this.btnApplyPluginSet.TabIndex = 34;
            this.btnApplyPluginSet.Text = "Apply to visible rows";
            this.btnApplyPluginSet.Click += new System.EventHandler(this.btnApplyPluginSet_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.grpExcelExport);
            this.pnlBottom.Controls.Add(this.grpApplyPluginSet);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(2, 561);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(970, 145);
            this.pnlBottom.TabIndex = 35;
            // 
            // grpExcelExport
            // 
            this.grpExcelExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grpExcelExport.Controls.Add(this.chkIncludeTillsNoPset);
            this.grpExcelExport.Controls.Add(this.btnExcelExport);
            this.grpExcelExport.Enabled = false;
            this.grpExcelExport.Location = new System.Drawing.Point(620, -17);
            this.grpExcelExport.Name = "grpExcelExport";
            this.grpExcelExport.Size = new System.Drawing.Size(345, 156);
            this.grpExcelExport.TabIndex = 35;
            this.grpExcelExport.Text = "Export to excel";
            this.grpExcelExport.Visible = false;
            // 
            // chkIncludeTillsNoPset
            // 
            this.chkIncludeTillsNoPset.Location = new System.Drawing.Point(6, 26);
            this.chkIncludeTillsNoPset.Name = "chkIncludeTillsNoPset";
            this.chkIncludeTillsNoPset.Properties.AutoHeight = false;
            this.chkIncludeTillsNoPset.Properties.Caption = "Include tills with no plugin set";
            this.chkIncludeTillsNoPset.Size = new System.Drawing.Size(191, 19);
            this.chkIncludeTillsNoPset.TabIndex = 36;
            // 
            // btnExcelExport
            // 
            this.btnExcelExport.Location = new System.Drawing.Point(203, 17);
            this.btnExcelExport.Name = "btnExcelExport";
            this.btnExcelExport.Size = new System.Drawing.Size(126, 35);
            this.btnExcelExport.TabIndex = 35;
            this.btnExcelExport.Text = "Export all data";
            this.btnExcelExport.Click += new System.EventHandler(this.btnExcelExport_Click);
            // 
            // sfdExcelExport
            // 
            this.sfdExcelExport.DefaultExt = "*.xlsx";
            this.sfdExcelExport.FileName = null;
            this.sfdExcelExport.Filter = "Excel files|*.xlsx|All files|*.*";
            this.sfdExcelExport.Title = "Export to Excel";
            // 
            // lblNewBuild
            // 
            this.lblNewBuild.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblNewBuild.Appearance.Options.UseBackColor = true;
            this.lblNewBuild.Appearance.Options.UseTextOptions = true;
            this.lblNewBuild.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNewBuild.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNewBuild.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblNewBuild.Location = new System.Drawing.Point(14, 125);
            this.lblNewBuild.Name = "lblNewBuild";
            this.lblNewBuild.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNewBuild.Size = new System.Drawing.Size(114, 26);
            this.lblNewBuild.TabIndex = 43;
            this.lblNewBuild.Text = "New Build";
            this.lblNewBuild.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RTUpdateTIllForm
            // 
            this.AutoResize = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(974,708);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "RT Update TIll";
            this.Name = "RTUpdateTIllForm";
            this.RibbonPageGroupName = "RT Update Till";
            this.RibbonPageName = "RT";
            this.Text = "RTUpdateTIll";
            this.BeforeActionUndo += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.RTUpdateTIllForm_BeforeActionUndo);
            this.BeforeActionUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.RTUpdateTIllForm_BeforeActionUpdate);
            this.Load += new System.EventHandler(this.RTUpdateTIllForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdUpdateTill)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwUpdateTill)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpApplyPluginSet)).EndInit();
            this.grpApplyPluginSet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbUpdNewVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUpdNewBuild.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbUpdDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbUpdDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbUpdEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbUpdStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpExcelExport)).EndInit();
            this.grpExcelExport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeTillsNoPset.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeSpanEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeSpanEdit2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
