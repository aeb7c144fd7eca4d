namespace Plugin.WebOrderAndDelivery.Admin
{
    partial class TcAppPushNotificationForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabPushNotificationParam;
        private DevExpress.XtraTab.XtraTabPage tabPushNotificationOverview;
        private DevExpress.XtraEditors.GroupControl pnlParamSeviceConnection;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblServiceAddress;
        private DevExpress.XtraEditors.GroupControl pnlParamFirebaseConnection;
        protected QUAVORIX.Admin.Components.DbTextEdit edFMCServer;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblServerToken;
        protected QUAVORIX.Admin.Components.DbTextEdit edPollingTime;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPollingTime;
        private DevExpress.XtraGrid.GridControl grdPushNotificationOverview;
        private DevExpress.XtraGrid.Views.Grid.GridView vwData;
        private QUAVORIX.Admin.Components.GridDateTimeEditor datetimeEditor;
        private DevExpress.XtraEditors.GroupControl gcPushToBeNotified;
        private QUAVORIX.Admin.Components.DbGrid grdPushToBeNotified;
        private QUAVORIX.Admin.Components.QUAVORIXGridView gvPushToBeNotified;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPushConfiguration;
        protected DevExpress.XtraEditors.SimpleButton btnRefreshOverview;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TcAppPushNotificationForm));
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabPushNotificationParam = new DevExpress.XtraTab.XtraTabPage();
            this.gcPushToBeNotified = new DevExpress.XtraEditors.GroupControl();
            this.grdPushToBeNotified = new QUAVORIX.Admin.Components.DbGrid();
            this.gvPushToBeNotified = new QUAVORIX.Admin.Components.QUAVORIXGridView();
            this.lblPushConfiguration = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pnlParamFirebaseConnection = new DevExpress.XtraEditors.GroupControl();
            this.edFMCServer = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblServerToken = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pnlParamSeviceConnection = new DevExpress.XtraEditors.GroupControl();
            this.edPollingTime = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblPollingTime = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblServiceAddress = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabPushNotificationOverview = new DevExpress.XtraTab.XtraTabPage();
            this.btnRefreshOverview = new DevExpress.XtraEditors.SimpleButton();
            this.grdPushNotificationOverview = new DevExpress.XtraGrid.GridControl();
            this.vwData = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPushNotificationParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcPushToBeNotified)).BeginInit();
            this.gcPushToBeNotified.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPushToBeNotified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPushToBeNotified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlParamFirebaseConnection)).BeginInit();
            this.pnlParamFirebaseConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edFMCServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlParamSeviceConnection)).BeginInit();
            this.pnlParamSeviceConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edPollingTime.Properties)).BeginInit();
            this.tabPushNotificationOverview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPushNotificationOverview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwData)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(938, 558);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "ZENSARO_PUSH_NOTIF_PARAM";
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabPushNotificationParam;
            this.tabControl.Size = new System.Drawing.Size(934, 554);
            this.tabControl.TabIndex = 42;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPushNotificationParam,
            this.tabPushNotificationOverview});
            // 
            // tabPushNotificationParam
            // 
            this.tabPushNotificationParam.Controls.Add(this.gcPushToBeNotified);
            this.tabPushNotificationParam.Controls.Add(this.pnlParamFirebaseConnection);
            this.tabPushNotificationParam.Controls.Add(this.pnlParamSeviceConnection);
            this.tabPushNotificationParam.Name = "tabPushNotificationParam";
            this.tabPushNotificationParam.Size = new System.Drawing.Size(928, 526);
            this.tabPushNotificationParam.Text = "Parameters";
            // 
            // gcPushToBeNotified
            // 
            this.gcPushToBeNotified.AutoSize = true;
            this.gcPushToBeNotified.Controls.Add(this.grdPushToBeNotified);
            this.gcPushToBeNotified.Controls.Add(this.lblPushConfiguration);
            this.gcPushToBeNotified.Location = new System.Drawing.Point(8, 164);
            this.gcPushToBeNotified.Name = "gcPushToBeNotified";
            this.gcPushToBeNotified.Size = new System.Drawing.Size(915, 357);
            this.gcPushToBeNotified.TabIndex = 46;
            this.gcPushToBeNotified.Text = "Push notifications to be notified";
            // 
            // grdPushToBeNotified
            // 
            this.grdPushToBeNotified.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdPushToBeNotified.CanMerge = false;
            this.grdPushToBeNotified.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdPushToBeNotified.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("EVENT_TYPE", "Event type", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ITEM_STATUS", " ", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ENABLED", "Enabled", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TITLE", "Title", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("MESSAGE", "Message", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("SEND_TYPE", "Receivers", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PUSH_VLDTY", "Validity", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdPushToBeNotified.DbController = this.dbController;
            this.grdPushToBeNotified.DbLanguageTableName = "LAN_ZENSARO_PUSH_CONFIG";
            this.grdPushToBeNotified.DbTableName = "ZENSARO_PUSH_CONFIG";
            this.grdPushToBeNotified.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdPushToBeNotified.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdPushToBeNotified.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdPushToBeNotified.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdPushToBeNotified.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdPushToBeNotified.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdPushToBeNotified.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdPushToBeNotified.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPushToBeNotified.ForeignKeyField = "PUSH_NOTIF_PARAM_ID";
            this.grdPushToBeNotified.Location = new System.Drawing.Point(7, 50);
            this.grdPushToBeNotified.MainView = this.gvPushToBeNotified;
            this.grdPushToBeNotified.Name = "grdPushToBeNotified";
            this.grdPushToBeNotified.OrderBy = "ITEM_STATUS";
            this.grdPushToBeNotified.Size = new System.Drawing.Size(903, 292);
            this.grdPushToBeNotified.TabIndex = 15;
            this.grdPushToBeNotified.UseEmbeddedNavigator = true;
            this.grdPushToBeNotified.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvPushToBeNotified});
            this.grdPushToBeNotified.DataSourceChanged += new System.EventHandler(this.grdPushNotif_DataSourceChanged);
            // 
            // gvPushToBeNotified
            // 
            this.gvPushToBeNotified.BestFitEnabled = true;
            this.gvPushToBeNotified.GridControl = this.grdPushToBeNotified;
            this.gvPushToBeNotified.Name = "gvPushToBeNotified";
            this.gvPushToBeNotified.OptionsCustomization.AllowColumnMoving = false;
            this.gvPushToBeNotified.OptionsCustomization.AllowFilter = false;
            this.gvPushToBeNotified.OptionsCustomization.AllowGroup = false;
            this.gvPushToBeNotified.OptionsMenu.EnableColumnMenu = false;
            this.gvPushToBeNotified.OptionsMenu.EnableFooterMenu = false;
            this.gvPushToBeNotified.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvPushToBeNotified.OptionsView.EnableAppearanceEvenRow = true;
            this.gvPushToBeNotified.OptionsView.EnableAppearanceOddRow = true;
            this.gvPushToBeNotified.OptionsView.ShowGroupPanel = false;
            // 
            // lblPushConfiguration
            // 
            this.lblPushConfiguration.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPushConfiguration.Appearance.Options.UseBackColor = true;
            this.lblPushConfiguration.Appearance.Options.UseTextOptions = true;
            this.lblPushConfiguration.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPushConfiguration.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPushConfiguration.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPushConfiguration.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPushConfiguration.Location = new System.Drawing.Point(7, 23);
            this.lblPushConfiguration.Name = "lblPushConfiguration";
            this.lblPushConfiguration.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPushConfiguration.Size = new System.Drawing.Size(421, 26);
            this.lblPushConfiguration.TabIndex = 14;
            this.lblPushConfiguration.Text = "Defines if the new event has to be notified";
            this.lblPushConfiguration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlParamFirebaseConnection
            // 
            this.pnlParamFirebaseConnection.Controls.Add(this.edFMCServer);
            this.pnlParamFirebaseConnection.Controls.Add(this.lblServerToken);
            this.pnlParamFirebaseConnection.Location = new System.Drawing.Point(8, 90);
            this.pnlParamFirebaseConnection.Margin = new System.Windows.Forms.Padding(2);
            this.pnlParamFirebaseConnection.Name = "pnlParamFirebaseConnection";
            this.pnlParamFirebaseConnection.Size = new System.Drawing.Size(916, 69);
            this.pnlParamFirebaseConnection.TabIndex = 45;
            this.pnlParamFirebaseConnection.Text = "Firebase Connection";
            // 
            // edFMCServer
            // 
            this.edFMCServer.DbController = this.dbController;
            this.edFMCServer.DbFieldName = "FMC_AUTH_TOKEN";
            this.edFMCServer.LabelControl = this.lblServerToken;
            this.edFMCServer.Location = new System.Drawing.Point(132, 31);
            this.edFMCServer.Name = "edFMCServer";
            this.edFMCServer.Properties.MaxLength = 0;
            this.edFMCServer.Size = new System.Drawing.Size(482, 20);
            this.edFMCServer.TabIndex = 21;
            // 
            // lblServerToken
            // 
            this.lblServerToken.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblServerToken.Appearance.Options.UseBackColor = true;
            this.lblServerToken.Appearance.Options.UseTextOptions = true;
            this.lblServerToken.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblServerToken.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblServerToken.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblServerToken.Location = new System.Drawing.Point(7, 30);
            this.lblServerToken.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblServerToken.Name = "lblServerToken";
            this.lblServerToken.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblServerToken.Size = new System.Drawing.Size(138, 21);
            this.lblServerToken.TabIndex = 4;
            this.lblServerToken.Text = "FMC token";
            this.lblServerToken.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlParamSeviceConnection
            // 
            this.pnlParamSeviceConnection.Controls.Add(this.edPollingTime);
            this.pnlParamSeviceConnection.Controls.Add(this.lblPollingTime);
            this.pnlParamSeviceConnection.Controls.Add(this.lblServiceAddress);
            this.pnlParamSeviceConnection.Location = new System.Drawing.Point(8, 14);
            this.pnlParamSeviceConnection.Margin = new System.Windows.Forms.Padding(2);
            this.pnlParamSeviceConnection.Name = "pnlParamSeviceConnection";
            this.pnlParamSeviceConnection.Size = new System.Drawing.Size(916, 70);
            this.pnlParamSeviceConnection.TabIndex = 42;
            this.pnlParamSeviceConnection.Text = "Service Connection";
            // 
            // edPollingTime
            // 
            this.edPollingTime.DbController = this.dbController;
            this.edPollingTime.DbFieldName = "POLLING_SECONDS";
            this.edPollingTime.LabelControl = this.lblPollingTime;
            this.edPollingTime.Location = new System.Drawing.Point(132, 33);
            this.edPollingTime.Name = "edPollingTime";
            this.edPollingTime.Properties.MaxLength = 30;
            this.edPollingTime.Size = new System.Drawing.Size(173, 20);
            this.edPollingTime.TabIndex = 44;
            // 
            // lblPollingTime
            // 
            this.lblPollingTime.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPollingTime.Appearance.Options.UseBackColor = true;
            this.lblPollingTime.Appearance.Options.UseTextOptions = true;
            this.lblPollingTime.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPollingTime.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPollingTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPollingTime.Location = new System.Drawing.Point(7, 32);
            this.lblPollingTime.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPollingTime.Name = "lblPollingTime";
            this.lblPollingTime.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPollingTime.Size = new System.Drawing.Size(138, 21);
            this.lblPollingTime.TabIndex = 43;
            this.lblPollingTime.Text = "Polling time (sec)";
            this.lblPollingTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblServiceAddress
            // 
            this.lblServiceAddress.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblServiceAddress.Appearance.Options.UseBackColor = true;
            this.lblServiceAddress.Appearance.Options.UseTextOptions = true;
            this.lblServiceAddress.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblServiceAddress.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblServiceAddress.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblServiceAddress.Location = new System.Drawing.Point(7, 30);
            this.lblServiceAddress.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblServiceAddress.Name = "lblServiceAddress";
            this.lblServiceAddress.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblServiceAddress.Size = new System.Drawing.Size(138, 21);
            this.lblServiceAddress.TabIndex = 4;
            this.lblServiceAddress.Text = "Service address";
            this.lblServiceAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPushNotificationOverview
            // 
            this.tabPushNotificationOverview.Controls.Add(this.btnRefreshOverview);
            this.tabPushNotificationOverview.Controls.Add(this.grdPushNotificationOverview);
            this.tabPushNotificationOverview.Name = "tabPushNotificationOverview";
            this.tabPushNotificationOverview.Size = new System.Drawing.Size(767, 569);
            this.tabPushNotificationOverview.Text = "Overview";
            // 
            // btnRefreshOverview
            // 
            this.btnRefreshOverview.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnRefreshOverview.Location = new System.Drawing.Point(0, 534);
            this.btnRefreshOverview.Name = "btnRefreshOverview";
            this.btnRefreshOverview.Size = new System.Drawing.Size(767, 35);
            this.btnRefreshOverview.TabIndex = 4;
            this.btnRefreshOverview.Text = "Refresh";
            this.btnRefreshOverview.Click += new System.EventHandler(this.btnRefreshOverview_Click);
            // 
            // grdPushNotificationOverview
            // 
            this.grdPushNotificationOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdPushNotificationOverview.Location = new System.Drawing.Point(0, 0);
            this.grdPushNotificationOverview.MainView = this.vwData;
            this.grdPushNotificationOverview.Name = "grdPushNotificationOverview";
            this.grdPushNotificationOverview.Size = new System.Drawing.Size(767, 569);
            this.grdPushNotificationOverview.TabIndex = 2;
            this.grdPushNotificationOverview.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwData});
            // 
            // vwData
            // 
            this.vwData.ColumnPanelRowHeight = 35;
            this.vwData.GridControl = this.grdPushNotificationOverview;
            this.vwData.Name = "vwData";
            this.vwData.OptionsBehavior.Editable = false;
            this.vwData.OptionsDetail.EnableDetailToolTip = true;
            this.vwData.OptionsView.ColumnAutoWidth = false;
            this.vwData.OptionsView.ShowAutoFilterRow = true;
            this.vwData.OptionsView.ShowGroupPanel = false;
            // 
            // TcAppPushNotificationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(938, 558);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Push Notifications";
            this.MinimumSize = new System.Drawing.Size(898, 597);
            this.Name = "TcAppPushNotificationForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Web Order And Delivery";
            this.RibbonPageName = "Order And Delivery";
            this.Text = "Push Notifications";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPushNotificationParam.ResumeLayout(false);
            this.tabPushNotificationParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcPushToBeNotified)).EndInit();
            this.gcPushToBeNotified.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPushToBeNotified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPushToBeNotified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlParamFirebaseConnection)).EndInit();
            this.pnlParamFirebaseConnection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edFMCServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlParamSeviceConnection)).EndInit();
            this.pnlParamSeviceConnection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edPollingTime.Properties)).EndInit();
            this.tabPushNotificationOverview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPushNotificationOverview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwData)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
