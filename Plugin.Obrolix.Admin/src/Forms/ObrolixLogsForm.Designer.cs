namespace Plugin.Obrolix.Admin.Forms
{
    partial class ObrolixLogsForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObrolixLogsForm));
            this.quavorixGroupControlFilter_CslSendEvents = new QUAVORIX.Admin.Components.QUAVORIXGroupControl();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.lblStatus_ObrolixSendEvents = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbComboBoxStatus_ObrolixSendEvents = new QUAVORIX.Admin.Components.DbComboBox();
            this.dbDateEditTo_ObrolixSendEvents = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblToDate_ObrolixSendEvents = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbDateEditFrom_ObrolixSendEvents = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblFromDate_ObrolixSendEvents = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gridControl_ObrolixSendEvents = new QUAVORIX.Admin.Components.QUAVORIXGridControl();
            this.gridView_ObrolixSendEvents = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcTransactionId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTransNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTransDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLastSendAttempt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcErrorMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAttempts = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.quavorixGroupControlFilter_CslSendEvents)).BeginInit();
            this.quavorixGroupControlFilter_CslSendEvents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbComboBoxStatus_ObrolixSendEvents.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbDateEditTo_ObrolixSendEvents.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbDateEditTo_ObrolixSendEvents.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbDateEditFrom_ObrolixSendEvents.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbDateEditFrom_ObrolixSendEvents.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_ObrolixSendEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_ObrolixSendEvents)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.gridControl_ObrolixSendEvents);
            this.pnlControls.Controls.Add(this.quavorixGroupControlFilter_CslSendEvents);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(884, 561);
            // 
            // quavorixGroupControlFilter_CslSendEvents
            // 
            this.quavorixGroupControlFilter_CslSendEvents.Controls.Add(this.btnSearch);
            this.quavorixGroupControlFilter_CslSendEvents.Controls.Add(this.lblStatus_ObrolixSendEvents);
            this.quavorixGroupControlFilter_CslSendEvents.Controls.Add(this.dbComboBoxStatus_ObrolixSendEvents);
            this.quavorixGroupControlFilter_CslSendEvents.Controls.Add(this.dbDateEditTo_ObrolixSendEvents);
            this.quavorixGroupControlFilter_CslSendEvents.Controls.Add(this.dbDateEditFrom_ObrolixSendEvents);
            this.quavorixGroupControlFilter_CslSendEvents.Controls.Add(this.lblToDate_ObrolixSendEvents);
            this.quavorixGroupControlFilter_CslSendEvents.Controls.Add(this.lblFromDate_ObrolixSendEvents);
            this.quavorixGroupControlFilter_CslSendEvents.Location = new System.Drawing.Point(13, 13);
            this.quavorixGroupControlFilter_CslSendEvents.Name = "quavorixGroupControlFilter_CslSendEvents";
            this.quavorixGroupControlFilter_CslSendEvents.Size = new System.Drawing.Size(857, 103);
            this.quavorixGroupControlFilter_CslSendEvents.TabIndex = 0;
            this.quavorixGroupControlFilter_CslSendEvents.Text = "Filter";
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(758, 57);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(94, 30);
            this.btnSearch.TabIndex = 10;
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_ObrolixSendEvents_Click);
            // 
            // lblStatus_ObrolixSendEvents
            // 
            this.lblStatus_ObrolixSendEvents.Appearance.Options.UseTextOptions = true;
            this.lblStatus_ObrolixSendEvents.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblStatus_ObrolixSendEvents.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblStatus_ObrolixSendEvents.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblStatus_ObrolixSendEvents.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblStatus_ObrolixSendEvents.Location = new System.Drawing.Point(383, 43);
            this.lblStatus_ObrolixSendEvents.Name = "lblStatus_ObrolixSendEvents";
            this.lblStatus_ObrolixSendEvents.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblStatus_ObrolixSendEvents.Size = new System.Drawing.Size(94, 17);
            this.lblStatus_ObrolixSendEvents.TabIndex = 5;
            this.lblStatus_ObrolixSendEvents.Text = "Status";
            this.lblStatus_ObrolixSendEvents.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // dbComboBoxStatus_ObrolixSendEvents
            // 
            this.dbComboBoxStatus_ObrolixSendEvents.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM tablename",
        "ORDER BY code"};
            this.dbComboBoxStatus_ObrolixSendEvents.DbController = null;
            this.dbComboBoxStatus_ObrolixSendEvents.DbFieldName = null;
            this.dbComboBoxStatus_ObrolixSendEvents.Location = new System.Drawing.Point(383, 66);
            this.dbComboBoxStatus_ObrolixSendEvents.Name = "dbComboBoxStatus_ObrolixSendEvents";
            this.dbComboBoxStatus_ObrolixSendEvents.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbComboBoxStatus_ObrolixSendEvents.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("All", "-1", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Not Send", "0", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Sent", ((short)(1)), -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("To Send", "2", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Aborted", "3", -1)});
            this.dbComboBoxStatus_ObrolixSendEvents.Properties.PopupSizeable = true;
            this.dbComboBoxStatus_ObrolixSendEvents.Size = new System.Drawing.Size(160, 20);
            this.dbComboBoxStatus_ObrolixSendEvents.TabIndex = 4;
            // 
            // dbDateEditTo_ObrolixSendEvents
            // 
            this.dbDateEditTo_ObrolixSendEvents.DbController = null;
            this.dbDateEditTo_ObrolixSendEvents.DbFieldName = null;
            this.dbDateEditTo_ObrolixSendEvents.DbValue = resources.GetObject("dbDateEditTo_ObrolixSendEvents.DbValue");
            this.dbDateEditTo_ObrolixSendEvents.EditValue = null;
            this.dbDateEditTo_ObrolixSendEvents.LabelControl = this.lblToDate_ObrolixSendEvents;
            this.dbDateEditTo_ObrolixSendEvents.Location = new System.Drawing.Point(202, 67);
            this.dbDateEditTo_ObrolixSendEvents.Name = "dbDateEditTo_ObrolixSendEvents";
            this.dbDateEditTo_ObrolixSendEvents.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbDateEditTo_ObrolixSendEvents.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbDateEditTo_ObrolixSendEvents.Properties.Mask.BeepOnError = true;
            this.dbDateEditTo_ObrolixSendEvents.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.dbDateEditTo_ObrolixSendEvents.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dbDateEditTo_ObrolixSendEvents.Properties.NullDate = "";
            this.dbDateEditTo_ObrolixSendEvents.Size = new System.Drawing.Size(160, 20);
            this.dbDateEditTo_ObrolixSendEvents.TabIndex = 3;
            // 
            // lblToDate_ObrolixSendEvents
            // 
            this.lblToDate_ObrolixSendEvents.Appearance.Options.UseTextOptions = true;
            this.lblToDate_ObrolixSendEvents.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblToDate_ObrolixSendEvents.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblToDate_ObrolixSendEvents.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblToDate_ObrolixSendEvents.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblToDate_ObrolixSendEvents.Location = new System.Drawing.Point(202, 43);
            this.lblToDate_ObrolixSendEvents.Name = "lblToDate_ObrolixSendEvents";
            this.lblToDate_ObrolixSendEvents.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblToDate_ObrolixSendEvents.Size = new System.Drawing.Size(94, 17);
            this.lblToDate_ObrolixSendEvents.TabIndex = 1;
            this.lblToDate_ObrolixSendEvents.Text = "To Date";
            this.lblToDate_ObrolixSendEvents.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // dbDateEditFrom_ObrolixSendEvents
            // 
            this.dbDateEditFrom_ObrolixSendEvents.DbController = null;
            this.dbDateEditFrom_ObrolixSendEvents.DbFieldName = null;
            this.dbDateEditFrom_ObrolixSendEvents.DbValue = resources.GetObject("dbDateEditFrom_ObrolixSendEvents.DbValue");
            this.dbDateEditFrom_ObrolixSendEvents.EditValue = null;
            this.dbDateEditFrom_ObrolixSendEvents.LabelControl = this.lblFromDate_ObrolixSendEvents;
            this.dbDateEditFrom_ObrolixSendEvents.Location = new System.Drawing.Point(21, 67);
            this.dbDateEditFrom_ObrolixSendEvents.Name = "dbDateEditFrom_ObrolixSendEvents";
            this.dbDateEditFrom_ObrolixSendEvents.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbDateEditFrom_ObrolixSendEvents.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbDateEditFrom_ObrolixSendEvents.Properties.Mask.BeepOnError = true;
            this.dbDateEditFrom_ObrolixSendEvents.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.dbDateEditFrom_ObrolixSendEvents.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dbDateEditFrom_ObrolixSendEvents.Properties.NullDate = "";
            this.dbDateEditFrom_ObrolixSendEvents.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.dbDateEditFrom_ObrolixSendEvents.Size = new System.Drawing.Size(160, 20);
            this.dbDateEditFrom_ObrolixSendEvents.TabIndex = 2;
            // 
            // lblFromDate_ObrolixSendEvents
            // 
            this.lblFromDate_ObrolixSendEvents.Appearance.Options.UseTextOptions = true;
            this.lblFromDate_ObrolixSendEvents.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFromDate_ObrolixSendEvents.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblFromDate_ObrolixSendEvents.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblFromDate_ObrolixSendEvents.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFromDate_ObrolixSendEvents.Location = new System.Drawing.Point(21, 43);
            this.lblFromDate_ObrolixSendEvents.Name = "lblFromDate_ObrolixSendEvents";
            this.lblFromDate_ObrolixSendEvents.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFromDate_ObrolixSendEvents.Size = new System.Drawing.Size(94, 17);
            this.lblFromDate_ObrolixSendEvents.TabIndex = 0;
            this.lblFromDate_ObrolixSendEvents.Text = "From Date";
            this.lblFromDate_ObrolixSendEvents.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // gridControl_ObrolixSendEvents
            // 
            this.gridControl_ObrolixSendEvents.Location = new System.Drawing.Point(13, 122);
            this.gridControl_ObrolixSendEvents.MainView = this.gridView_ObrolixSendEvents;
            this.gridControl_ObrolixSendEvents.Name = "gridControl_ObrolixSendEvents";
            this.gridControl_ObrolixSendEvents.Size = new System.Drawing.Size(857, 410);
            this.gridControl_ObrolixSendEvents.TabIndex = 1;
            this.gridControl_ObrolixSendEvents.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView_ObrolixSendEvents});
            // 
            // gridView_ObrolixSendEvents
            // 
            this.gridView_ObrolixSendEvents.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcTransactionId,
            this.gcTransNum,
            this.gcTransDate,
            this.gcLastSendAttempt,
            this.gcAttempts,
            this.gcStatus,
            this.gcErrorMessage});
            this.gridView_ObrolixSendEvents.GridControl = this.gridControl_ObrolixSendEvents;
            this.gridView_ObrolixSendEvents.Name = "gridView_ObrolixSendEvents";
            this.gridView_ObrolixSendEvents.OptionsBehavior.Editable = false;
            this.gridView_ObrolixSendEvents.OptionsBehavior.ReadOnly = true;
            this.gridView_ObrolixSendEvents.OptionsView.ShowGroupPanel = false;
            this.gridView_ObrolixSendEvents.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView_ObrolixSendEvents_RowCellStyle);
            // 
            // gcTransactionId
            // 
            this.gcTransactionId.Caption = "Transaction ID";
            this.gcTransactionId.FieldName = "TRANSACTION_ID";
            this.gcTransactionId.Name = "gcTransactionId";
            this.gcTransactionId.Visible = true;
            this.gcTransactionId.VisibleIndex = 0;
            // 
            // gcTransNum
            // 
            this.gcTransNum.Caption = "Transaction Num";
            this.gcTransNum.FieldName = "TRANS_NUM";
            this.gcTransNum.Name = "gcTransNum";
            this.gcTransNum.Visible = true;
            this.gcTransNum.VisibleIndex = 1;
            // 
            // gcTransDate
            // 
            this.gcTransDate.Caption = "Transaction Date";
            this.gcTransDate.DisplayFormat.FormatString = "G";
            this.gcTransDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gcTransDate.FieldName = "TRANS_DATE";
            this.gcTransDate.Name = "gcTransDate";
            this.gcTransDate.Visible = true;
            this.gcTransDate.VisibleIndex = 2;
            // 
            // gcLastSendAttempt
            // 
            this.gcLastSendAttempt.Caption = "Processing date";
            this.gcLastSendAttempt.DisplayFormat.FormatString = "G";
            this.gcLastSendAttempt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gcLastSendAttempt.FieldName = "PROCESSING_DATE";
            this.gcLastSendAttempt.Name = "gcLastSendAttempt";
            this.gcLastSendAttempt.Visible = true;
            this.gcLastSendAttempt.VisibleIndex = 3;
            // 
            // gcStatus
            // 
            this.gcStatus.Caption = "Send status";
            this.gcStatus.FieldName = "SENDING_STATUS";
            this.gcStatus.Name = "gcStatus";
            this.gcStatus.Visible = true;
            this.gcStatus.VisibleIndex = 4;
            // 
            // gcErrorMessage
            // 
            this.gcErrorMessage.Caption = "Error message";
            this.gcErrorMessage.FieldName = "WEBSERVICE_RESPONSE";
            this.gcErrorMessage.Name = "gcErrorMessage";
            this.gcErrorMessage.Visible = true;
            this.gcErrorMessage.VisibleIndex = 5;
            // 
            // gcAttempts
            // 
            this.gcAttempts.Caption = "Attempts";
            this.gcAttempts.FieldName = "RESIDUAL_ATT";
            this.gcAttempts.Name = "gcAttempts";
            this.gcAttempts.Visible = true;
            this.gcAttempts.VisibleIndex = 4;
            // 
            // ObrolixLogsForm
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
            this.MenuText = "Send Events";
            this.Name = "ObrolixLogsForm";
            this.RelativeRibbonPageGroupName = "Settings";
            this.RelativeRibbonPageGroupPosition = QUAVORIX.Admin.Components.RelativeItemPositionStyle.After;
            this.RibbonPageGroupName = "Logs";
            this.RibbonPageName = "Obrolix";
            this.Text = "Send Events";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.quavorixGroupControlFilter_CslSendEvents)).EndInit();
            this.quavorixGroupControlFilter_CslSendEvents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbComboBoxStatus_ObrolixSendEvents.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbDateEditTo_ObrolixSendEvents.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbDateEditTo_ObrolixSendEvents.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbDateEditFrom_ObrolixSendEvents.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbDateEditFrom_ObrolixSendEvents.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_ObrolixSendEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_ObrolixSendEvents)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private QUAVORIX.Admin.Components.QUAVORIXGroupControl quavorixGroupControlFilter_CslSendEvents;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblStatus_ObrolixSendEvents;
        private QUAVORIX.Admin.Components.DbComboBox dbComboBoxStatus_ObrolixSendEvents;
        private QUAVORIX.Admin.Components.DbDateEdit dbDateEditTo_ObrolixSendEvents;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblToDate_ObrolixSendEvents;
        private QUAVORIX.Admin.Components.DbDateEdit dbDateEditFrom_ObrolixSendEvents;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblFromDate_ObrolixSendEvents;
        private QUAVORIX.Admin.Components.QUAVORIXGridControl gridControl_ObrolixSendEvents;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView_ObrolixSendEvents;
        private DevExpress.XtraGrid.Columns.GridColumn gcTransactionId;
        private DevExpress.XtraGrid.Columns.GridColumn gcLastSendAttempt;
        private DevExpress.XtraGrid.Columns.GridColumn gcStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcErrorMessage;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        private DevExpress.XtraGrid.Columns.GridColumn gcTransNum;
        private DevExpress.XtraGrid.Columns.GridColumn gcTransDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcAttempts;
    }
}
