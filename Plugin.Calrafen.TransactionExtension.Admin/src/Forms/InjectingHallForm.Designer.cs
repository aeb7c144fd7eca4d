namespace Plugin.Calrafen.TransactionExtension.Admin.Forms
{
    public class InjectingHallForm : QUAVORIX.Admin.Components.FormBase
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.XtraTab.XtraTabPage HallsExtensions;
        private QUAVORIX.Admin.Components.DbSearchComboBox dbSearchCBConceptStore;
        private QUAVORIX.Admin.Components.DbComboBox cbBusinessChannel;
        private QUAVORIX.Admin.Components.DbSearchComboBox dbSearchCBProfitCenter;
        private System.Windows.Forms.Label labelProfitCenter;
        private System.Windows.Forms.Label labelBusinessChannel;
        private System.Windows.Forms.Label labelConceptStore;

        public InjectingHallForm() => InitializeComponent();
        public InjectingHallForm(QUAVORIX.Admin.Components.DbController dbController)
        {
            this.dbController = dbController;
            InitializeComponent();
        }

        public bool dbController_BeforeInsert()
        {
            if (MandatoryFieldsAreNotFilled())
            {
                System.Windows.Forms.MessageBox.Show("CALRAFEN - All fields are mandatory",
                    "Warning",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }
        public bool dbController_BeforeUpdate()
        {
            if (MandatoryFieldsAreNotFilled())
            {
                System.Windows.Forms.MessageBox.Show("CALRAFEN - All fields are mandatory",
                    "Warning",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        public bool MandatoryFieldsAreNotFilled()
        {
            return string.IsNullOrEmpty(dbSearchCBConceptStore.Text) ||
                string.IsNullOrEmpty(dbSearchCBProfitCenter.Text) ||
                string.IsNullOrEmpty(cbBusinessChannel.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.HallsExtensions = new DevExpress.XtraTab.XtraTabPage();
            this.cbBusinessChannel = new QUAVORIX.Admin.Components.DbComboBox();
            this.dbSearchCBProfitCenter = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.labelProfitCenter = new System.Windows.Forms.Label();
            this.labelBusinessChannel = new System.Windows.Forms.Label();
            this.labelConceptStore = new System.Windows.Forms.Label();
            this.dbSearchCBConceptStore = new QUAVORIX.Admin.Components.DbSearchComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.HallsExtensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbBusinessChannel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchCBProfitCenter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchCBConceptStore.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.xtraTabControl);
            this.pnlControls.Size = new System.Drawing.Size(682, 561);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "RESTAURANT_HALLS";
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Location = new System.Drawing.Point(2, 0);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.SelectedTabPage = this.HallsExtensions;
            this.xtraTabControl.Size = new System.Drawing.Size(685, 561);
            this.xtraTabControl.TabIndex = 0;
            this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.HallsExtensions});
            // 
            // HallsExtensions
            // 
            this.HallsExtensions.Controls.Add(this.cbBusinessChannel);
            this.HallsExtensions.Controls.Add(this.dbSearchCBProfitCenter);
            this.HallsExtensions.Controls.Add(this.labelProfitCenter);
            this.HallsExtensions.Controls.Add(this.labelBusinessChannel);
            this.HallsExtensions.Controls.Add(this.labelConceptStore);
            this.HallsExtensions.Controls.Add(this.dbSearchCBConceptStore);
            this.HallsExtensions.Name = "HallsExtensions";
            this.HallsExtensions.Size = new System.Drawing.Size(683, 536);
            this.HallsExtensions.Text = "CALRAFEN";
            // 
            // cbBusinessChannel
            // 
            this.cbBusinessChannel.ComboFillSql = null;
            this.cbBusinessChannel.DbController = dbController;
            this.cbBusinessChannel.DbFieldName = "BUSINESS_CHANNEL";
            this.cbBusinessChannel.Location = new System.Drawing.Point(180, 180);
            this.cbBusinessChannel.Name = "cbBusinessChannel";
            this.cbBusinessChannel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbBusinessChannel.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("In Store", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Take Away", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Delivery", 3, -1)});
            this.cbBusinessChannel.Properties.PopupSizeable = true;
            this.cbBusinessChannel.Size = new System.Drawing.Size(242, 20);
            this.cbBusinessChannel.TabIndex = 92;
            // 
            // dbSearchCBProfitCenter
            // 
            this.dbSearchCBProfitCenter.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "from profit_centers",
        "ORDER BY code"};
            this.dbSearchCBProfitCenter.DbController = dbController;
            this.dbSearchCBProfitCenter.DbFieldName = "PROFIT_CENTER_ID";
            this.dbSearchCBProfitCenter.EditWidth = 80;
            this.dbSearchCBProfitCenter.Location = new System.Drawing.Point(180, 120);
            this.dbSearchCBProfitCenter.Name = "dbSearchCBProfitCenter";
            this.dbSearchCBProfitCenter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbSearchCBProfitCenter.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbSearchCBProfitCenter.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbSearchCBProfitCenter.Size = new System.Drawing.Size(243, 20);
            this.dbSearchCBProfitCenter.TabIndex = 69;
            this.dbSearchCBProfitCenter.ToOpenFormName = null;
            // 
            // labelProfitCenter
            // 
            this.labelProfitCenter.AutoSize = true;
            this.labelProfitCenter.Location = new System.Drawing.Point(30, 121);
            this.labelProfitCenter.Name = "labelProfitCenter";
            this.labelProfitCenter.Size = new System.Drawing.Size(69, 13);
            this.labelProfitCenter.TabIndex = 68;
            this.labelProfitCenter.Text = "Profit Center";
            // 
            // labelBusinessChannel
            // 
            this.labelBusinessChannel.AutoSize = true;
            this.labelBusinessChannel.Location = new System.Drawing.Point(30, 181);
            this.labelBusinessChannel.Name = "labelBusinessChannel";
            this.labelBusinessChannel.Size = new System.Drawing.Size(90, 13);
            this.labelBusinessChannel.TabIndex = 67;
            this.labelBusinessChannel.Text = "Business Channel";
            // 
            // labelConceptStore
            // 
            this.labelConceptStore.AutoSize = true;
            this.labelConceptStore.Location = new System.Drawing.Point(30, 61);
            this.labelConceptStore.Name = "labelConceptStore";
            this.labelConceptStore.Size = new System.Drawing.Size(76, 13);
            this.labelConceptStore.TabIndex = 66;
            this.labelConceptStore.Text = "Concept Store";
            // 
            // dbSearchCBConceptStore
            // 
            this.dbSearchCBConceptStore.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM concept_stores",
        "ORDER BY code"};
            this.dbSearchCBConceptStore.DbController = dbController;
            this.dbSearchCBConceptStore.DbFieldName = "CONCEPT_STORE_ID";
            this.dbSearchCBConceptStore.EditWidth = 80;
            this.dbSearchCBConceptStore.Location = new System.Drawing.Point(180, 60);
            this.dbSearchCBConceptStore.Name = "dbSearchCBConceptStore";
            this.dbSearchCBConceptStore.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbSearchCBConceptStore.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbSearchCBConceptStore.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbSearchCBConceptStore.Size = new System.Drawing.Size(243, 20);
            this.dbSearchCBConceptStore.TabIndex = 65;
            this.dbSearchCBConceptStore.ToOpenFormName = null;
            // 
            // InjectingHallForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Name = "InjectingHallForm";
            this.Text = "RestaurantHallForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.HallsExtensions.ResumeLayout(false);
            this.HallsExtensions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbBusinessChannel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchCBProfitCenter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchCBConceptStore.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
