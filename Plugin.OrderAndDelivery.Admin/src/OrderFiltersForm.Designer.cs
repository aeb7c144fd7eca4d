namespace Plugin.OrderAndDelivery.Admin {
    partial class OrderFiltersForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderFiltersForm));
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSortNumber = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSortNumber = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbSortByField = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblSortBy = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edNumberOfDays = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblNumberOfDays = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSortNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSortByField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNumberOfDays.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.edNumberOfDays);
            this.pnlControls.Controls.Add(this.lblNumberOfDays);
            this.pnlControls.Controls.Add(this.lblSortBy);
            this.pnlControls.Controls.Add(this.cbSortByField);
            this.pnlControls.Controls.Add(this.edSortNumber);
            this.pnlControls.Controls.Add(this.lblSortNumber);
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "OND_ORDER_FILTERS";
            this.dbController.MultipleSelection = false;
            this.dbController.SearchStatement = new string[] {
        "select id, code, description ",
        "from ond_order_filters",
        "order by code"};
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(157, 83);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(544, 20);
            this.edDescription.TabIndex = 2;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDescription.Location = new System.Drawing.Point(27, 80);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(124, 26);
            this.lblDescription.TabIndex = 6;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(157, 23);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(129, 20);
            this.edCode.TabIndex = 0;
            // 
            // lblCode
            // 
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblCode.Location = new System.Drawing.Point(27, 20);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(124, 26);
            this.lblCode.TabIndex = 5;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edSortNumber
            // 
            this.edSortNumber.DbController = this.dbController;
            this.edSortNumber.DbFieldName = "SORT_NUMBER";
            this.edSortNumber.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.edSortNumber.LabelControl = this.lblSortNumber;
            this.edSortNumber.Location = new System.Drawing.Point(157, 53);
            this.edSortNumber.Name = "edSortNumber";
            this.edSortNumber.Properties.Appearance.Options.UseTextOptions = true;
            this.edSortNumber.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edSortNumber.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edSortNumber.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edSortNumber.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edSortNumber.Size = new System.Drawing.Size(129, 20);
            this.edSortNumber.TabIndex = 1;
            // 
            // lblSortNumber
            // 
            this.lblSortNumber.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblSortNumber.Location = new System.Drawing.Point(27, 50);
            this.lblSortNumber.Name = "lblSortNumber";
            this.lblSortNumber.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSortNumber.Size = new System.Drawing.Size(124, 26);
            this.lblSortNumber.TabIndex = 9;
            this.lblSortNumber.Text = "Sort number";
            this.lblSortNumber.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // cbSortByField
            // 
            this.cbSortByField.ComboFillSql = null;
            this.cbSortByField.DbController = this.dbController;
            this.cbSortByField.DbFieldName = "SORT_BY_FIELD";
            this.cbSortByField.LabelControl = this.lblSortBy;
            this.cbSortByField.Location = new System.Drawing.Point(157, 113);
            this.cbSortByField.Name = "cbSortByField";
            this.cbSortByField.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSortByField.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("date of withdrawal asc", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("date of withdrawal desc", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("date of order asc", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("date of order desc", 4, -1)});
            this.cbSortByField.Properties.PopupSizeable = true;
            this.cbSortByField.Size = new System.Drawing.Size(221, 20);
            this.cbSortByField.TabIndex = 3;
            // 
            // lblSortBy
            // 
            this.lblSortBy.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblSortBy.Location = new System.Drawing.Point(27, 110);
            this.lblSortBy.Name = "lblSortBy";
            this.lblSortBy.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSortBy.Size = new System.Drawing.Size(124, 26);
            this.lblSortBy.TabIndex = 12;
            this.lblSortBy.Text = "Sort by";
            this.lblSortBy.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edNumberOfDays
            // 
            this.edNumberOfDays.DbController = this.dbController;
            this.edNumberOfDays.DbFieldName = "NUMBER_OF_DAYS";
            this.edNumberOfDays.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.edNumberOfDays.LabelControl = this.lblNumberOfDays;
            this.edNumberOfDays.Location = new System.Drawing.Point(157, 143);
            this.edNumberOfDays.Name = "edNumberOfDays";
            this.edNumberOfDays.Properties.Appearance.Options.UseTextOptions = true;
            this.edNumberOfDays.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edNumberOfDays.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edNumberOfDays.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edNumberOfDays.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edNumberOfDays.Size = new System.Drawing.Size(129, 20);
            this.edNumberOfDays.TabIndex = 4;
            // 
            // lblNumberOfDays
            // 
            this.lblNumberOfDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblNumberOfDays.Location = new System.Drawing.Point(27, 140);
            this.lblNumberOfDays.Name = "lblNumberOfDays";
            this.lblNumberOfDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNumberOfDays.Size = new System.Drawing.Size(124, 26);
            this.lblNumberOfDays.TabIndex = 13;
            this.lblNumberOfDays.Text = "Number of days";
            this.lblNumberOfDays.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // OrderFiltersForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Order Filters";
            this.Name = "OrderFiltersForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Main";
            this.RibbonPageName = "Order And Delivery";
            this.Text = "Order Filters Definition";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSortNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSortByField.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNumberOfDays.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected QUAVORIX.Admin.Components.DbTextEdit edDescription;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
        protected QUAVORIX.Admin.Components.DbTextEdit edCode;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
        protected QUAVORIX.Admin.Components.DbTextEdit edSortNumber;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSortNumber;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSortBy;
        private QUAVORIX.Admin.Components.DbComboBox cbSortByField;
        protected QUAVORIX.Admin.Components.DbTextEdit edNumberOfDays;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblNumberOfDays;
    }
}
