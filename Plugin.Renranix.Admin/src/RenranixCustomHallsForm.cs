/*
 * Extends the inherited halls form with a "Renranix Integration" tab of database-bound checkboxes
 * and combos, and adjusts the appearance of some inherited controls. All layout runs in
 * InitializeComponent, which brackets its changes between BeginInit/SuspendLayout and
 * EndInit/ResumeLayout.
 */
using System.Windows.Forms;
using QUAVORIX.Admin.Components;

namespace Plugin.Renranix.Admin
{
    /// <summary>
    /// Adds a tab to the inherited halls form; each Db control is bound through dbController to the
    /// hall column named in its DbFieldName, so renaming a field name changes which column is read
    /// and saved.
    /// </summary>
    public class RenranixCustomHallsForm : QUAVORIX.Admin.HallsForm
    {
        private System.ComponentModel.IContainer components = null;
        DevExpress.XtraTab.XtraTabPage pageRenranix;
        DbCheckEdit chkSuppressPromotions;
        QUAVORIXLabelControl lblRenranixDelieryType;
        /// <summary>
        /// Fills its list from ComboFillSql (id, description, ordered by id).
        /// </summary>
        DbComboBox cbRenranixDeliveryType;
        protected DbCheckEdit dbCheckEdit_PermitAutoClose;
        private QUAVORIXLabelControl lblGuestManage;
        /// <summary>
        /// Its fixed items store values 0, 1 and 2, and it defaults to 0.
        /// </summary>
        private DbComboBox cmbRenranixGuestManage;
        protected DbCheckEdit chkNotifySeparateThread;

        /// <summary>
        /// The designer-generated layout runs in InitializeComponent after the base halls form has
        /// built its own tabs and controls.
        /// </summary>
        public RenranixCustomHallsForm()
        {
            this.InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Edits inherited base-form controls, so it must run after the base constructor has
        /// created them.
        /// </summary>
        private void InitializeComponent()
        {
            this.pageRenranix = new DevExpress.XtraTab.XtraTabPage();
            this.chkNotifySeparateThread = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblGuestManage = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cmbRenranixGuestManage = new QUAVORIX.Admin.Components.DbComboBox();
            this.dbCheckEdit_PermitAutoClose = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkSuppressPromotions = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblRenranixDelieryType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbRenranixDeliveryType = new QUAVORIX.Admin.Components.DbComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainDefinitions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbConfirmTableClosing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbColors)).BeginInit();
            this.gbColors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edTableNotServedTimeout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTableNotServed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOccupiedTableCannotWork.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOccupiedTableCanWork.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFreeTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckFillOccupiedTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckShowFreetableBorders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExtendedSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowMonitorMessages.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTableLocked.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPricelevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCleanEmptyTables.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCleanEmptyTablesHour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            this.pageRenranix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkNotifySeparateThread.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbRenranixGuestManage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEdit_PermitAutoClose.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSuppressPromotions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRenranixDeliveryType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.SelectedTabPage = this.tabMainDefinitions;
            this.tabControl.Size = new System.Drawing.Size(599, 474);
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageRenranix});
            this.tabControl.Controls.SetChildIndex(this.pageRenranix, 0);
            this.tabControl.Controls.SetChildIndex(this.tabOtherParameters, 0);
            this.tabControl.Controls.SetChildIndex(this.tabMainDefinitions, 0);
            // 
            // tabMainDefinitions
            // 
            this.tabMainDefinitions.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Control;
            this.tabMainDefinitions.Appearance.PageClient.Options.UseBackColor = true;
            this.tabMainDefinitions.Size = new System.Drawing.Size(593, 446);
            // 
            // cbConfirmTableClosing
            // 
            this.cbConfirmTableClosing.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.cbConfirmTableClosing.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.cbConfirmTableClosing.Properties.Appearance.Options.UseBackColor = true;
            this.cbConfirmTableClosing.Properties.Appearance.Options.UseFont = true;
            // 
            // gbColors
            // 
            this.gbColors.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gbColors.Appearance.Options.UseBackColor = true;
            // 
            // edTableNotServedTimeout
            // 
            this.edTableNotServedTimeout.EditValue = new System.DateTime(2004, 5, 31, 0, 0, 0, 0);
            this.edTableNotServedTimeout.Properties.Mask.EditMask = "HH:mm";
            // 
            // lbTableNotServedTimeout
            // 
            this.lbTableNotServedTimeout.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lbTableNotServedTimeout.Appearance.Options.UseBackColor = true;
            this.lbTableNotServedTimeout.Appearance.Options.UseTextOptions = true;
            this.lbTableNotServedTimeout.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lbTableNotServedTimeout.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbTableNotServedTimeout.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // lblTableNotServed
            // 
            this.lblTableNotServed.Appearance.Options.UseTextOptions = true;
            this.lblTableNotServed.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTableNotServed.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTableNotServed.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // lblOccupiedTableCannotWork
            // 
            this.lblOccupiedTableCannotWork.Appearance.Options.UseTextOptions = true;
            this.lblOccupiedTableCannotWork.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOccupiedTableCannotWork.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOccupiedTableCannotWork.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // lblOccupiedTableCanWork
            // 
            this.lblOccupiedTableCanWork.Appearance.Options.UseTextOptions = true;
            this.lblOccupiedTableCanWork.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOccupiedTableCanWork.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOccupiedTableCanWork.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // lblFreeTableColor
            // 
            this.lblFreeTableColor.Appearance.Options.UseTextOptions = true;
            this.lblFreeTableColor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFreeTableColor.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFreeTableColor.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // ckFillOccupiedTable
            // 
            this.ckFillOccupiedTable.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ckFillOccupiedTable.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckFillOccupiedTable.Properties.Appearance.Options.UseBackColor = true;
            this.ckFillOccupiedTable.Properties.Appearance.Options.UseFont = true;
            // 
            // ckShowFreetableBorders
            // 
            this.ckShowFreetableBorders.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ckShowFreetableBorders.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckShowFreetableBorders.Properties.Appearance.Options.UseBackColor = true;
            this.ckShowFreetableBorders.Properties.Appearance.Options.UseFont = true;
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // edCode
            // 
            this.edCode.Properties.Appearance.Options.UseTextOptions = true;
            this.edCode.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCode.Appearance.Options.UseBackColor = true;
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // edDescription
            // 
            this.edDescription.Properties.Appearance.Options.UseTextOptions = true;
            this.edDescription.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Appearance.Options.UseBackColor = true;
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // tabOtherParameters
            // 
            this.tabOtherParameters.Size = new System.Drawing.Size(593, 446);
            // 
            // chkExtendedSearch
            // 
            this.chkExtendedSearch.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkExtendedSearch.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkExtendedSearch.Properties.Appearance.Options.UseBackColor = true;
            this.chkExtendedSearch.Properties.Appearance.Options.UseFont = true;
            // 
            // chkShowMonitorMessages
            // 
            this.chkShowMonitorMessages.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkShowMonitorMessages.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkShowMonitorMessages.Properties.Appearance.Options.UseBackColor = true;
            this.chkShowMonitorMessages.Properties.Appearance.Options.UseFont = true;
            // 
            // lblTableLocked
            // 
            this.lblTableLocked.Appearance.Options.UseTextOptions = true;
            this.lblTableLocked.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTableLocked.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTableLocked.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // lblPricelevel
            // 
            this.lblPricelevel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPricelevel.Appearance.Options.UseBackColor = true;
            this.lblPricelevel.Appearance.Options.UseTextOptions = true;
            this.lblPricelevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPricelevel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPricelevel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // lblCleanEmptyTablesHour
            // 
            this.lblCleanEmptyTablesHour.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCleanEmptyTablesHour.Appearance.Options.UseBackColor = true;
            this.lblCleanEmptyTablesHour.Appearance.Options.UseTextOptions = true;
            this.lblCleanEmptyTablesHour.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCleanEmptyTablesHour.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCleanEmptyTablesHour.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // edCleanEmptyTablesHour
            // 
            this.edCleanEmptyTablesHour.EditValue = new System.DateTime(2004, 5, 31, 0, 0, 0, 0);
            this.edCleanEmptyTablesHour.Properties.Mask.EditMask = "HH:mm";
            // 
            // pnlControls
            // 
            this.pnlControls.Size = new System.Drawing.Size(603, 478);
            // 
            // pageRenranix
            // 
            this.pageRenranix.Controls.Add(this.chkNotifySeparateThread);
            this.pageRenranix.Controls.Add(this.lblGuestManage);
            this.pageRenranix.Controls.Add(this.cmbRenranixGuestManage);
            this.pageRenranix.Controls.Add(this.dbCheckEdit_PermitAutoClose);
            this.pageRenranix.Controls.Add(this.chkSuppressPromotions);
            this.pageRenranix.Controls.Add(this.lblRenranixDelieryType);
            this.pageRenranix.Controls.Add(this.cbRenranixDeliveryType);
            this.pageRenranix.Name = "pageRenranix";
            this.pageRenranix.Size = new System.Drawing.Size(593, 446);
            this.pageRenranix.Text = "Renranix Integration";
            // 
            // chkNotifySeparateThread
            // 
            this.chkNotifySeparateThread.DbController = this.dbController;
            this.chkNotifySeparateThread.DbFieldName = "RENRANIX_NOTIFY_SEP_THREAD";
            this.chkNotifySeparateThread.DefaultValue = true;
            this.chkNotifySeparateThread.Location = new System.Drawing.Point(9, 193);
            this.chkNotifySeparateThread.Name = "chkNotifySeparateThread";
            this.chkNotifySeparateThread.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkNotifySeparateThread.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkNotifySeparateThread.Properties.Appearance.Options.UseBackColor = true;
            this.chkNotifySeparateThread.Properties.Appearance.Options.UseFont = true;
            this.chkNotifySeparateThread.Properties.AutoWidth = true;
            this.chkNotifySeparateThread.Properties.Caption = "Send notify in separate thread";
            this.chkNotifySeparateThread.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.chkNotifySeparateThread.Size = new System.Drawing.Size(169, 19);
            this.chkNotifySeparateThread.TabIndex = 101;
            // 
            // lblGuestManage
            // 
            this.lblGuestManage.Appearance.Options.UseTextOptions = true;
            this.lblGuestManage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblGuestManage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblGuestManage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblGuestManage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblGuestManage.Location = new System.Drawing.Point(9, 127);
            this.lblGuestManage.Name = "lblGuestManage";
            this.lblGuestManage.Padding = new Padding(3, 0, 3, 0);
            this.lblGuestManage.Size = new System.Drawing.Size(166, 17);
            this.lblGuestManage.TabIndex = 100;
            this.lblGuestManage.Text = "GuestNum Manage";
            this.lblGuestManage.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // cmbRenranixGuestManage
            // 
            this.cmbRenranixGuestManage.ComboFillSql = null;
            this.cmbRenranixGuestManage.DbController = this.dbController;
            this.cmbRenranixGuestManage.DbFieldName = "USE_ZERO_GUEST_NUM";
            this.cmbRenranixGuestManage.DefaultValue = 0;
            this.cmbRenranixGuestManage.Location = new System.Drawing.Point(9, 150);
            this.cmbRenranixGuestManage.Name = "cmbRenranixGuestManage";
            this.cmbRenranixGuestManage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbRenranixGuestManage.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Ospiti standard (minimo un ospite)", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Consentito utilizzo zero ospiti su tavoli", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Gestione ospiti disabilita", 2, -1)});
            this.cmbRenranixGuestManage.Properties.PopupSizeable = true;
            this.cmbRenranixGuestManage.Size = new System.Drawing.Size(166, 20);
            this.cmbRenranixGuestManage.TabIndex = 99;
            // 
            // dbCheckEdit_PermitAutoClose
            // 
            this.dbCheckEdit_PermitAutoClose.DbController = this.dbController;
            this.dbCheckEdit_PermitAutoClose.DbFieldName = "RENRANIX_PERMIT_AUTO_CLOSE";
            this.dbCheckEdit_PermitAutoClose.DefaultValue = true;
            this.dbCheckEdit_PermitAutoClose.Location = new System.Drawing.Point(9, 91);
            this.dbCheckEdit_PermitAutoClose.Name = "dbCheckEdit_PermitAutoClose";
            this.dbCheckEdit_PermitAutoClose.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.dbCheckEdit_PermitAutoClose.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.dbCheckEdit_PermitAutoClose.Properties.Appearance.Options.UseBackColor = true;
            this.dbCheckEdit_PermitAutoClose.Properties.Appearance.Options.UseFont = true;
            this.dbCheckEdit_PermitAutoClose.Properties.AutoWidth = true;
            this.dbCheckEdit_PermitAutoClose.Properties.Caption = "Allow automatic closing of orders already paid";
            this.dbCheckEdit_PermitAutoClose.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbCheckEdit_PermitAutoClose.Size = new System.Drawing.Size(241, 19);
            this.dbCheckEdit_PermitAutoClose.TabIndex = 86;
            // 
            // chkSuppressPromotions
            // 
            this.chkSuppressPromotions.DbController = this.dbController;
            this.chkSuppressPromotions.DbFieldName = "SUPPRESS_PROMOTIONS";
            this.chkSuppressPromotions.Location = new System.Drawing.Point(9, 8);
            this.chkSuppressPromotions.Name = "chkSuppressPromotions";
            this.chkSuppressPromotions.Properties.Caption = "Suppress promotions";
            this.chkSuppressPromotions.Size = new System.Drawing.Size(166, 19);
            this.chkSuppressPromotions.TabIndex = 19;
            // 
            // lblRenranixDelieryType
            // 
            this.lblRenranixDelieryType.Appearance.Options.UseTextOptions = true;
            this.lblRenranixDelieryType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRenranixDelieryType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblRenranixDelieryType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRenranixDelieryType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRenranixDelieryType.Location = new System.Drawing.Point(9, 39);
            this.lblRenranixDelieryType.Name = "lblRenranixDelieryType";
            this.lblRenranixDelieryType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRenranixDelieryType.Size = new System.Drawing.Size(75, 14);
            this.lblRenranixDelieryType.TabIndex = 18;
            this.lblRenranixDelieryType.Text = "Service Type";
            this.lblRenranixDelieryType.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // cbRenranixDeliveryType
            // 
            this.cbRenranixDeliveryType.ComboFillSql = new string[] {
        "SELECT id,description",
        "FROM renranix_hall_delivery_type",
        "ORDER BY id"};
            this.cbRenranixDeliveryType.DbController = this.dbController;
            this.cbRenranixDeliveryType.DbFieldName = "DELIVERY_TYPE";
            this.cbRenranixDeliveryType.Location = new System.Drawing.Point(9, 59);
            this.cbRenranixDeliveryType.Name = "cbRenranixDeliveryType";
            this.cbRenranixDeliveryType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbRenranixDeliveryType.Properties.PopupSizeable = true;
            this.cbRenranixDeliveryType.Size = new System.Drawing.Size(166, 20);
            this.cbRenranixDeliveryType.TabIndex = 17;
            // 
            // RenranixCustomHallsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 478);
            this.Name = "RenranixCustomHallsForm";
            this.RelativeItemPosition =  QUAVORIX.Admin.Components.RelativeItemPositionStyle.After;
            this.RelativeItemTypeName = "HallsForm";
            this.Text = "Halls";
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainDefinitions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbConfirmTableClosing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbColors)).EndInit();
            this.gbColors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edTableNotServedTimeout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTableNotServed.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOccupiedTableCannotWork.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOccupiedTableCanWork.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFreeTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckFillOccupiedTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckShowFreetableBorders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExtendedSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowMonitorMessages.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTableLocked.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPricelevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCleanEmptyTables.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCleanEmptyTablesHour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            this.pageRenranix.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkNotifySeparateThread.Properties)).EndInit();
            this.pageRenranix.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbRenranixGuestManage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEdit_PermitAutoClose.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSuppressPromotions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRenranixDeliveryType.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
