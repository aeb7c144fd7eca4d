namespace QUAVORIX.Admin
{
    partial class DietaryInfoForm
    {
        private static System.Collections.Generic.Dictionary<QUAVORIX.Core.DataClasses.ImageType, string> ColumnInfo = new System.Collections.Generic.Dictionary<QUAVORIX.Core.DataClasses.ImageType, string> { { QUAVORIX.Core.DataClasses.ImageType.ICON, "SMALLIMAGE" }, { QUAVORIX.Core.DataClasses.ImageType.POSImage, "MEDIMAGE" }, { QUAVORIX.Core.DataClasses.ImageType.Image, "BIGIMAGE" } };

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DietaryInfoForm));
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabDietary = new DevExpress.XtraTab.XtraTabPage();
            this.chkAllergensIsPrintable = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.grdDietary = new QUAVORIX.Admin.Components.DbGrid();
            this.vwDietary = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ttcImagesController = new DevExpress.Utils.ToolTipController(this.components);
            this.lblDescriptionAllergens = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCodeAllergens = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.medDescriptionAllergens = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.edCodeAllergens = new QUAVORIX.Admin.Components.DbTextEdit();
            this.repPicture = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.openFileDialog = new DevExpress.XtraEditors.XtraOpenFileDialog(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabDietary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllergensIsPrintable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDietary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDietary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescriptionAllergens.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCodeAllergens.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(766, 524);
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_CUSTOM_ATTR_CATEGORIES";
            this.dbController.DbTableName = "CUSTOM_ATTR_CATEGORIES";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT ",
        "c.id,",
        "c.code,",
        "COALESCE(lol.description, lsl.description, c.description)",
        "FROM custom_attr_categories c",
        "LEFT JOIN lan_custom_attr_categories lol ON (lol.field_name = \'DESCRIPTION\'  AN" +
            "D lol.language_id = !!CurrentLanguageID AND lol.parent_id = c.id)",
        "LEFT JOIN lan_custom_attr_categories lsl ON (lsl.field_name = \'DESCRIPTION\'  AN" +
            "D lsl.language_id = !!MainLanguageID AND lsl.parent_id = c.id)",
        "WHERE EXISTS (SELECT id FROM system_parameters WHERE (dietary_allergens_id = c.i" +
            "d OR dietary_properties_id = c.id OR dietary_nutr_values_id = c.id OR dietary_ot" +
            "her_info_id = c.id)) ORDER BY c.code"};
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabDietary;
            this.tabControl.Size = new System.Drawing.Size(762, 520);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabDietary});
            // 
            // tabDietary
            // 
            this.tabDietary.AutoScroll = true;
            this.tabDietary.Controls.Add(this.chkAllergensIsPrintable);
            this.tabDietary.Controls.Add(this.grdDietary);
            this.tabDietary.Controls.Add(this.lblDescriptionAllergens);
            this.tabDietary.Controls.Add(this.lblCodeAllergens);
            this.tabDietary.Controls.Add(this.medDescriptionAllergens);
            this.tabDietary.Controls.Add(this.edCodeAllergens);
            this.tabDietary.Name = "tabDietary";
            this.tabDietary.Size = new System.Drawing.Size(756, 492);
            this.tabDietary.Text = "Properties";
            // 
            // chkAllergensIsPrintable
            // 
            this.chkAllergensIsPrintable.DbController = this.dbController;
            this.chkAllergensIsPrintable.DbFieldName = "IS_PRINTABLE";
            this.chkAllergensIsPrintable.Location = new System.Drawing.Point(485, 25);
            this.chkAllergensIsPrintable.Name = "chkAllergensIsPrintable";
            this.chkAllergensIsPrintable.Properties.Caption = "Custom attributes printable";
            this.chkAllergensIsPrintable.Size = new System.Drawing.Size(207, 19);
            this.chkAllergensIsPrintable.TabIndex = 8;
            // 
            // grdDietary
            // 
            this.grdDietary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdDietary.CanMerge = false;
            this.grdDietary.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdDietary.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("ATTRIBUTE_NAME", "Attribute name", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("SMALLIMAGE", "Small Image", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "null SMALLIMAGE"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Image, true, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("MEDIMAGE", "Medium Image", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "null MEDIMAGE"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Image, true, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("BIGIMAGE", "Big Image", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "null BIGIMAGE"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Image, true, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdDietary.DbController = this.dbController;
            this.grdDietary.DbLanguageTableName = "LAN_CUSTOM_ATTRIBUTES";
            this.grdDietary.DbTableName = "CUSTOM_ATTRIBUTES";
            this.grdDietary.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdDietary.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdDietary.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdDietary.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdDietary.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdDietary.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdDietary.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdDietary.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdDietary.ForeignKeyField = "CATEGORY_ID";
            this.grdDietary.Location = new System.Drawing.Point(11, 108);
            this.grdDietary.MainView = this.vwDietary;
            this.grdDietary.Name = "grdDietary";
            this.grdDietary.OrderBy = "attribute_name";
            this.grdDietary.Size = new System.Drawing.Size(727, 377);
            this.grdDietary.TabIndex = 0;
            this.grdDietary.ToolTipController = this.ttcImagesController;
            this.grdDietary.UseEmbeddedNavigator = true;
            this.grdDietary.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwDietary});
            // 
            // vwDietary
            // 
            this.vwDietary.GridControl = this.grdDietary;
            this.vwDietary.Name = "vwDietary";
            this.vwDietary.OptionsCustomization.AllowFilter = false;
            this.vwDietary.OptionsCustomization.AllowGroup = false;
            this.vwDietary.OptionsMenu.EnableColumnMenu = false;
            this.vwDietary.OptionsMenu.EnableFooterMenu = false;
            this.vwDietary.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwDietary.OptionsView.EnableAppearanceEvenRow = true;
            this.vwDietary.OptionsView.EnableAppearanceOddRow = true;
            this.vwDietary.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwDietary.OptionsView.ShowGroupPanel = false;
            // 
            // lblDescriptionAllergens
            // 
            this.lblDescriptionAllergens.Appearance.Options.UseTextOptions = true;
            this.lblDescriptionAllergens.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescriptionAllergens.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescriptionAllergens.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescriptionAllergens.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescriptionAllergens.Location = new System.Drawing.Point(22, 57);
            this.lblDescriptionAllergens.Name = "lblDescriptionAllergens";
            this.lblDescriptionAllergens.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescriptionAllergens.Size = new System.Drawing.Size(96, 26);
            this.lblDescriptionAllergens.TabIndex = 6;
            this.lblDescriptionAllergens.Text = "Description";
            this.lblDescriptionAllergens.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCodeAllergens
            // 
            this.lblCodeAllergens.Appearance.Options.UseTextOptions = true;
            this.lblCodeAllergens.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCodeAllergens.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCodeAllergens.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCodeAllergens.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCodeAllergens.Location = new System.Drawing.Point(22, 28);
            this.lblCodeAllergens.Name = "lblCodeAllergens";
            this.lblCodeAllergens.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCodeAllergens.Size = new System.Drawing.Size(96, 26);
            this.lblCodeAllergens.TabIndex = 4;
            this.lblCodeAllergens.Text = "Code";
            this.lblCodeAllergens.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // medDescriptionAllergens
            // 
            this.medDescriptionAllergens.DbController = this.dbController;
            this.medDescriptionAllergens.DbFieldName = "DESCRIPTION";
            this.medDescriptionAllergens.LabelControl = this.lblDescriptionAllergens;
            this.medDescriptionAllergens.Location = new System.Drawing.Point(126, 60);
            this.medDescriptionAllergens.Name = "medDescriptionAllergens";
            this.medDescriptionAllergens.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.medDescriptionAllergens.Size = new System.Drawing.Size(566, 20);
            this.medDescriptionAllergens.TabIndex = 7;
            // 
            // edCodeAllergens
            // 
            this.edCodeAllergens.DbController = this.dbController;
            this.edCodeAllergens.DbFieldName = "CODE";
            this.edCodeAllergens.Enabled = false;
            this.edCodeAllergens.LabelControl = this.lblCodeAllergens;
            this.edCodeAllergens.Location = new System.Drawing.Point(126, 31);
            this.edCodeAllergens.Name = "edCodeAllergens";
            this.edCodeAllergens.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCodeAllergens.Size = new System.Drawing.Size(248, 20);
            this.edCodeAllergens.TabIndex = 5;
            // 
            // repPicture
            // 
            this.repPicture.Name = "repPicture";
            this.repPicture.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            // 
            // repComboBox
            // 
            this.repComboBox.AutoHeight = false;
            this.repComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repComboBox.Name = "repComboBox";
            this.repComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = null;
            this.openFileDialog.Filter = "Image files|*.bmp;*.tif;*.jpg;*.gif;*.png";
            this.openFileDialog.Title = "Choose a bitmap file";
            // 
            // DietaryInfoForm
            // 
            this.AutoResize = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(963, 524);
            this.EnableToolbarClean = true;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Dietary \nInfo";
            this.MinimumSize = new System.Drawing.Size(640, 516);
            this.Name = "DietaryInfoForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Sale items";
            this.RibbonPageName = "Sale items";
            this.Text = "Dietary Info";
            this.BeforeLeaveRow += new QUAVORIX.Admin.Components.FormBase.BeforeLeaveRowEvent(this.DietaryForm_BeforeLeaveRow);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabDietary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkAllergensIsPrintable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDietary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDietary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescriptionAllergens.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCodeAllergens.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repComboBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        protected DevExpress.XtraTab.XtraTabControl tabControl;
        protected DevExpress.XtraTab.XtraTabPage tabDietary;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repPicture;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repComboBox;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescriptionAllergens;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCodeAllergens;
        protected QUAVORIX.Admin.Components.DbMultiLanguageEdit medDescriptionAllergens;
        protected QUAVORIX.Admin.Components.DbTextEdit edCodeAllergens;
        protected QUAVORIX.Admin.Components.DbGrid grdDietary;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwDietary;
        protected DevExpress.XtraEditors.XtraOpenFileDialog openFileDialog;
        protected DevExpress.Utils.ToolTipController ttcImagesController;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkAllergensIsPrintable;
    }
}
