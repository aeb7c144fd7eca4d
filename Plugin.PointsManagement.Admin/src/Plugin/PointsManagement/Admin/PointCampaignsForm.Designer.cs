namespace Plugin.PointsManagement.Admin
{
    
    
    public partial class PointCampaignsForm : QUAVORIX.Admin.Components.FormBase
    {
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointCampaignsForm));
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
            this.chkIsValid = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.edPointValidityDays = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblPointValidityDays = new System.Windows.Forms.Label();
            this.lblPointUsageTo = new System.Windows.Forms.Label();
            this.edPointUsageTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblPointUsageFrom = new System.Windows.Forms.Label();
            this.edPointUsageFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new System.Windows.Forms.Label();
            this.lblPointAcquisitionTo = new System.Windows.Forms.Label();
            this.edPointAcquisitionTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblPointAcquisitionFrom = new System.Windows.Forms.Label();
            this.edPointAcquisitionFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblPrintoutNotes = new System.Windows.Forms.Label();
            this.edPrintoutNotes = new QUAVORIX.Admin.Components.DbMemoEdit();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new System.Windows.Forms.Label();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new System.Windows.Forms.Label();
            this.tabPrizes = new DevExpress.XtraTab.XtraTabPage();
            this.grdPrizes = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPrizes = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainDefinitions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsValid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointValidityDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointUsageTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointUsageTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointUsageFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointUsageFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointAcquisitionTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointAcquisitionTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointAcquisitionFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointAcquisitionFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrintoutNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            this.tabPrizes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPrizes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPrizes)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(687, 562);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "POINT_CAMPAIGNS";
            this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description, ",
        "!!ReadOnlyVisibility",
        "FROM point_campaigns ",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainDefinitions;
            this.tabControl.Size = new System.Drawing.Size(687, 565);
            this.tabControl.TabIndex = 18;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainDefinitions,
            this.tabPrizes});
            // 
            // tabMainDefinitions
            // 
            this.tabMainDefinitions.Controls.Add(this.chkIsValid);
            this.tabMainDefinitions.Controls.Add(this.edPointValidityDays);
            this.tabMainDefinitions.Controls.Add(this.lblPointValidityDays);
            this.tabMainDefinitions.Controls.Add(this.lblPointUsageTo);
            this.tabMainDefinitions.Controls.Add(this.edPointUsageTo);
            this.tabMainDefinitions.Controls.Add(this.lblPointUsageFrom);
            this.tabMainDefinitions.Controls.Add(this.edPointUsageFrom);
            this.tabMainDefinitions.Controls.Add(this.cbVisibilityCriteria);
            this.tabMainDefinitions.Controls.Add(this.lblVisibilityCriteria);
            this.tabMainDefinitions.Controls.Add(this.lblPointAcquisitionTo);
            this.tabMainDefinitions.Controls.Add(this.edPointAcquisitionTo);
            this.tabMainDefinitions.Controls.Add(this.lblPointAcquisitionFrom);
            this.tabMainDefinitions.Controls.Add(this.edPointAcquisitionFrom);
            this.tabMainDefinitions.Controls.Add(this.lblPrintoutNotes);
            this.tabMainDefinitions.Controls.Add(this.edPrintoutNotes);
            this.tabMainDefinitions.Controls.Add(this.edDescription);
            this.tabMainDefinitions.Controls.Add(this.edCode);
            this.tabMainDefinitions.Controls.Add(this.lblCode);
            this.tabMainDefinitions.Controls.Add(this.lblDescription);
            this.tabMainDefinitions.Name = "tabMainDefinitions";
            this.tabMainDefinitions.Size = new System.Drawing.Size(681, 537);
            this.tabMainDefinitions.Text = "Main definitions";
            // 
            // chkIsValid
            // 
            this.chkIsValid.DbController = this.dbController;
            this.chkIsValid.DbFieldName = "IS_VALID";
            this.chkIsValid.DefaultValue = true;
            this.chkIsValid.Location = new System.Drawing.Point(339, 15);
            this.chkIsValid.Name = "chkIsValid";
            this.chkIsValid.Properties.Caption = "Valid";
            this.chkIsValid.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.chkIsValid.Size = new System.Drawing.Size(137, 19);
            this.chkIsValid.TabIndex = 36;
            // 
            // edPointValidityDays
            // 
            this.edPointValidityDays.DbController = this.dbController;
            this.edPointValidityDays.DbFieldName = "POINT_VALIDITY_DAYS";
            this.edPointValidityDays.DefaultValue = "9999";
            this.edPointValidityDays.Label = this.lblPointValidityDays;
            this.edPointValidityDays.Location = new System.Drawing.Point(153, 194);
            this.edPointValidityDays.Name = "edPointValidityDays";
            this.edPointValidityDays.Size = new System.Drawing.Size(88, 20);
            this.edPointValidityDays.TabIndex = 33;
            // 
            // lblPointValidityDays
            // 
            this.lblPointValidityDays.BackColor = System.Drawing.Color.Transparent;
            this.lblPointValidityDays.Location = new System.Drawing.Point(9, 191);
            this.lblPointValidityDays.Name = "lblPointValidityDays";
            this.lblPointValidityDays.Size = new System.Drawing.Size(138, 26);
            this.lblPointValidityDays.TabIndex = 32;
            this.lblPointValidityDays.Text = "Point validity days";
            this.lblPointValidityDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPointUsageTo
            // 
            this.lblPointUsageTo.BackColor = System.Drawing.Color.Transparent;
            this.lblPointUsageTo.Location = new System.Drawing.Point(255, 161);
            this.lblPointUsageTo.Name = "lblPointUsageTo";
            this.lblPointUsageTo.Size = new System.Drawing.Size(80, 26);
            this.lblPointUsageTo.TabIndex = 30;
            this.lblPointUsageTo.Text = "up to";
            this.lblPointUsageTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPointUsageTo
            // 
            this.edPointUsageTo.DbController = this.dbController;
            this.edPointUsageTo.DbFieldName = "POINT_USAGE_TO";
            this.edPointUsageTo.DbValue = new System.DateTime(2014, 1, 16, 11, 50, 0, 0);
            this.edPointUsageTo.EditValue = new System.DateTime(2014, 1, 16, 11, 50, 0, 0);
            this.edPointUsageTo.Label = this.lblPointUsageTo;
            this.edPointUsageTo.Location = new System.Drawing.Point(341, 164);
            this.edPointUsageTo.Name = "edPointUsageTo";
            this.edPointUsageTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edPointUsageTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edPointUsageTo.Properties.Mask.BeepOnError = true;
            this.edPointUsageTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edPointUsageTo.Size = new System.Drawing.Size(88, 20);
            this.edPointUsageTo.TabIndex = 31;
            // 
            // lblPointUsageFrom
            // 
            this.lblPointUsageFrom.BackColor = System.Drawing.Color.Transparent;
            this.lblPointUsageFrom.Location = new System.Drawing.Point(9, 161);
            this.lblPointUsageFrom.Name = "lblPointUsageFrom";
            this.lblPointUsageFrom.Size = new System.Drawing.Size(138, 26);
            this.lblPointUsageFrom.TabIndex = 28;
            this.lblPointUsageFrom.Text = "Point usage period";
            this.lblPointUsageFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPointUsageFrom
            // 
            this.edPointUsageFrom.DbController = this.dbController;
            this.edPointUsageFrom.DbFieldName = "POINT_USAGE_FROM";
            this.edPointUsageFrom.DbValue = new System.DateTime(2014, 1, 16, 11, 49, 0, 0);
            this.edPointUsageFrom.EditValue = new System.DateTime(2014, 1, 16, 11, 49, 0, 0);
            this.edPointUsageFrom.Label = this.lblPointUsageFrom;
            this.edPointUsageFrom.Location = new System.Drawing.Point(153, 164);
            this.edPointUsageFrom.Name = "edPointUsageFrom";
            this.edPointUsageFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edPointUsageFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edPointUsageFrom.Properties.Mask.BeepOnError = true;
            this.edPointUsageFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edPointUsageFrom.Size = new System.Drawing.Size(88, 20);
            this.edPointUsageFrom.TabIndex = 29;
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "id, code, description, ",
        "!!ReadOnlyVisibilityTable",
        "FROM visibility_criteria ",
        "!!VisibilityTableFilter"};
            this.cbVisibilityCriteria.DbController = this.dbController;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.Label = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(153, 74);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.Properties.PopupSizeable = true;
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(276, 20);
            this.cbVisibilityCriteria.TabIndex = 23;
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(9, 71);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(138, 26);
            this.lblVisibilityCriteria.TabIndex = 22;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPointAcquisitionTo
            // 
            this.lblPointAcquisitionTo.BackColor = System.Drawing.Color.Transparent;
            this.lblPointAcquisitionTo.Location = new System.Drawing.Point(255, 131);
            this.lblPointAcquisitionTo.Name = "lblPointAcquisitionTo";
            this.lblPointAcquisitionTo.Size = new System.Drawing.Size(80, 26);
            this.lblPointAcquisitionTo.TabIndex = 26;
            this.lblPointAcquisitionTo.Text = "up to";
            this.lblPointAcquisitionTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPointAcquisitionTo
            // 
            this.edPointAcquisitionTo.DbController = this.dbController;
            this.edPointAcquisitionTo.DbFieldName = "POINT_ACQUISITION_TO";
            this.edPointAcquisitionTo.DbValue = new System.DateTime(2014, 1, 16, 11, 49, 0, 0);
            this.edPointAcquisitionTo.EditValue = new System.DateTime(2014, 1, 16, 11, 49, 0, 0);
            this.edPointAcquisitionTo.Label = this.lblPointAcquisitionTo;
            this.edPointAcquisitionTo.Location = new System.Drawing.Point(341, 134);
            this.edPointAcquisitionTo.Name = "edPointAcquisitionTo";
            this.edPointAcquisitionTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edPointAcquisitionTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edPointAcquisitionTo.Properties.Mask.BeepOnError = true;
            this.edPointAcquisitionTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edPointAcquisitionTo.Size = new System.Drawing.Size(88, 20);
            this.edPointAcquisitionTo.TabIndex = 27;
            // 
            // lblPointAcquisitionFrom
            // 
            this.lblPointAcquisitionFrom.BackColor = System.Drawing.Color.Transparent;
            this.lblPointAcquisitionFrom.Location = new System.Drawing.Point(9, 131);
            this.lblPointAcquisitionFrom.Name = "lblPointAcquisitionFrom";
            this.lblPointAcquisitionFrom.Size = new System.Drawing.Size(138, 26);
            this.lblPointAcquisitionFrom.TabIndex = 24;
            this.lblPointAcquisitionFrom.Text = "Point acquisition period";
            this.lblPointAcquisitionFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPointAcquisitionFrom
            // 
            this.edPointAcquisitionFrom.DbController = this.dbController;
            this.edPointAcquisitionFrom.DbFieldName = "POINT_ACQUISITION_FROM";
            this.edPointAcquisitionFrom.DbValue = new System.DateTime(2014, 1, 16, 11, 46, 0, 0);
            this.edPointAcquisitionFrom.EditValue = new System.DateTime(2014, 1, 16, 11, 46, 0, 0);
            this.edPointAcquisitionFrom.Label = this.lblPointAcquisitionFrom;
            this.edPointAcquisitionFrom.Location = new System.Drawing.Point(153, 134);
            this.edPointAcquisitionFrom.Name = "edPointAcquisitionFrom";
            this.edPointAcquisitionFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edPointAcquisitionFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edPointAcquisitionFrom.Properties.Mask.BeepOnError = true;
            this.edPointAcquisitionFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edPointAcquisitionFrom.Size = new System.Drawing.Size(88, 20);
            this.edPointAcquisitionFrom.TabIndex = 25;
            // 
            // lblPrintoutNotes
            // 
            this.lblPrintoutNotes.BackColor = System.Drawing.Color.Transparent;
            this.lblPrintoutNotes.Location = new System.Drawing.Point(9, 254);
            this.lblPrintoutNotes.Name = "lblPrintoutNotes";
            this.lblPrintoutNotes.Size = new System.Drawing.Size(138, 26);
            this.lblPrintoutNotes.TabIndex = 34;
            this.lblPrintoutNotes.Text = "Printout notes";
            // 
            // edPrintoutNotes
            // 
            this.edPrintoutNotes.DbController = this.dbController;
            this.edPrintoutNotes.DbFieldName = "PRINTOUT_NOTES";
            this.edPrintoutNotes.EditValue = "";
            this.edPrintoutNotes.Location = new System.Drawing.Point(153, 254);
            this.edPrintoutNotes.MaxLineLength = null;
            this.edPrintoutNotes.Name = "edPrintoutNotes";
            this.edPrintoutNotes.Properties.Appearance.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edPrintoutNotes.Properties.Appearance.Options.UseFont = true;
            this.edPrintoutNotes.Size = new System.Drawing.Size(485, 98);
            this.edPrintoutNotes.TabIndex = 35;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.EditValue = "";
            this.edDescription.Label = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(153, 44);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(276, 20);
            this.edDescription.TabIndex = 21;
            // 
            // lblDescription
            // 
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Location = new System.Drawing.Point(9, 41);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(138, 26);
            this.lblDescription.TabIndex = 20;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.Label = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(153, 14);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(88, 20);
            this.edCode.TabIndex = 19;
            // 
            // lblCode
            // 
            this.lblCode.BackColor = System.Drawing.Color.Transparent;
            this.lblCode.Location = new System.Drawing.Point(9, 11);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(138, 26);
            this.lblCode.TabIndex = 18;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPrizes
            // 
            this.tabPrizes.Controls.Add(this.grdPrizes);
            this.tabPrizes.Name = "tabPrizes";
            this.tabPrizes.Size = new System.Drawing.Size(681, 537);
            this.tabPrizes.Text = "Campaign prizes";
            // 
            // grdPrizes
            // 
            this.grdPrizes.CanMerge = false;
            this.grdPrizes.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdPrizes.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("ARTICLE_ID", "Article", new string[] {
                        "SELECT articles.id, articles.code, articles.description",
                        "FROM articles",
                        "WHERE articles.is_valid=1",
                        "ORDER BY articles.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null),
            new QUAVORIX.Admin.Components.GridColumnData("POINTS_PRICE", "Points"),
            new QUAVORIX.Admin.Components.GridColumnData("PRICE", "Amount to pay")});
            this.grdPrizes.DbController = this.dbController;
            this.grdPrizes.DbTableName = "POINT_CAMPAIGN_PRIZES";
            this.grdPrizes.ForeignKeyField = "POINT_CAMPAIGN_ID";
            this.grdPrizes.Location = new System.Drawing.Point(12, 15);
            this.grdPrizes.MainView = this.vwPrizes;
            this.grdPrizes.Name = "grdPrizes";
            this.grdPrizes.OrderBy = "articles.code";
            this.grdPrizes.Size = new System.Drawing.Size(662, 512);
            this.grdPrizes.TabIndex = 11;
            this.grdPrizes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPrizes});
            this.grdPrizes.ExtraFilter = new string[] { };
            // 
            // vwPrizes
            // 
            this.vwPrizes.GridControl = this.grdPrizes;
            this.vwPrizes.Name = "vwPrizes";
            this.vwPrizes.OptionsCustomization.AllowFilter = false;
            this.vwPrizes.OptionsCustomization.AllowGroup = false;
            this.vwPrizes.OptionsDetail.AllowExpandEmptyDetails = true;
            this.vwPrizes.OptionsDetail.AllowZoomDetail = false;
            this.vwPrizes.OptionsMenu.EnableColumnMenu = false;
            this.vwPrizes.OptionsMenu.EnableFooterMenu = false;
            this.vwPrizes.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwPrizes.OptionsPrint.ExpandAllDetails = true;
            this.vwPrizes.OptionsView.EnableAppearanceEvenRow = true;
            this.vwPrizes.OptionsView.EnableAppearanceOddRow = true;
            this.vwPrizes.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwPrizes.OptionsView.ShowGroupPanel = false;
            // 
            // PointCampaignsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 562);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Point Campaigns";
            this.Name = "PointCampaignsForm";
            this.RelativeItemTypeName = "PromotionsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Settlements";
            this.RibbonPageName = "Sale items";
            this.Text = "Point campaigns definition";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainDefinitions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkIsValid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointValidityDays.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointUsageTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointUsageTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointUsageFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointUsageFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointAcquisitionTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointAcquisitionTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointAcquisitionFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPointAcquisitionFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrintoutNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            this.tabPrizes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPrizes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPrizes)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        protected QUAVORIX.Admin.Components.DbTextEdit edPointValidityDays;
        protected System.Windows.Forms.Label lblPointValidityDays;
        protected System.Windows.Forms.Label lblPointUsageTo;
        protected QUAVORIX.Admin.Components.DbDateEdit edPointUsageTo;
        protected System.Windows.Forms.Label lblPointUsageFrom;
        protected QUAVORIX.Admin.Components.DbDateEdit edPointUsageFrom;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
        protected System.Windows.Forms.Label lblVisibilityCriteria;
        protected System.Windows.Forms.Label lblPointAcquisitionTo;
        protected QUAVORIX.Admin.Components.DbDateEdit edPointAcquisitionTo;
        protected System.Windows.Forms.Label lblPointAcquisitionFrom;
        protected QUAVORIX.Admin.Components.DbDateEdit edPointAcquisitionFrom;
        protected System.Windows.Forms.Label lblPrintoutNotes;
        protected QUAVORIX.Admin.Components.DbMemoEdit edPrintoutNotes;
        protected QUAVORIX.Admin.Components.DbTextEdit edDescription;
        protected System.Windows.Forms.Label lblDescription;
        protected QUAVORIX.Admin.Components.DbTextEdit edCode;
        protected System.Windows.Forms.Label lblCode;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabMainDefinitions;
        private DevExpress.XtraTab.XtraTabPage tabPrizes;
        protected QUAVORIX.Admin.Components.DbGrid grdPrizes;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwPrizes;
        private QUAVORIX.Admin.Components.DbCheckEdit chkIsValid;
    }
}
