/*
 * Defines an admin form that edits rows of the GROUPS table through the dbController inherited
 * from FormBase. Each editor binds to one column through DbFieldName. Localized descriptions are
 * read from LAN_GROUPS. InitializeComponent sets up the controls, the search query and the event
 * handlers. The controller's ClearExtraControls and AssignUnboundedControls events then show the
 * Image tab only while a record is loaded, and FillingSearchGrid orders the search list by CODE.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin
{
    public class GroupsForm : QUAVORIX.Admin.Components.FormBase
    {
        #region Controls definition
        protected QUAVORIX.Admin.Components.DbTextEdit edCode;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
        protected QUAVORIX.Admin.Components.DbMultiLanguageEdit edDescription;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbOwnerGroup;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblOwnerGroup;
        protected QUAVORIX.Admin.Components.DbMultiLanguageEdit edNotes1;
        protected QUAVORIX.Admin.Components.DbMultiLanguageEdit edNotes2;
        protected QUAVORIX.Admin.Components.DbMultiLanguageEdit edNotes3;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMinimumAge;
        protected QUAVORIX.Admin.Components.DbTextEdit edMinimumAge;
        protected DevExpress.XtraTab.XtraTabControl tabControl;
        protected DevExpress.XtraTab.XtraTabPage tabMainParameters;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbGroupCategory;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblGroupCategory;
        protected DevExpress.XtraTab.XtraTabPage tabImage;
        protected QUAVORIX.Admin.Components.QUAVORIXImagesGridControl grdImages;
        protected QUAVORIX.Admin.Components.QUAVORIXGridView gvImages;
        protected QUAVORIX.Admin.Components.QUAVORIXLayoutControl tlcImages;
        protected DevExpress.XtraLayout.LayoutControlGroup Root;
        protected DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblNotes;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructor
        public GroupsForm() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs on FillingSearchGrid, which InitializeComponent subscribes. The grid and view
        /// arguments are not used; only the CODE column's sort mode is changed.
        /// </summary>
        private void GroupsForm_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
        {
            this.ApplySpecialSortToSearchGrid("CODE", QUAVORIX.Admin.Components.DbSortMode.Alphanumeric);
        }
        #endregion

        /// <summary>
        /// Replaces the ComboFillSql that InitializeComponent assigned to cbVisibilityCriteria, so
        /// calling it before InitializeComponent would fail on a null control.
        /// </summary>
        public void LoadUiControls()
        {
            // The COALESCE keeps criteria that have no category: the left join gives a null
            // apply_articles, which counts as 1.
            cbVisibilityCriteria.ComboFillSql = new string[] {
                "SELECT visibility_criteria.id,",
                "  visibility_criteria.code,",
                "  visibility_criteria.description,",
                "  !!ReadOnlyVisibilityTable",
                "FROM visibility_criteria",
                "LEFT OUTER JOIN visibility_categories vc ON ",
                "  visibility_criteria.visibility_category_id = vc.id",
                "WHERE COALESCE (vc.apply_articles, 1) = 1 ",
                "!!VisibilityTableFilter"};
            this.cbVisibilityCriteria.PopupControl.AlphanumSortedColumns = new string[] { "CODE" };
        }

        #region Event handling
        /// <summary>
        /// Hides the Image tab whenever the controller clears the form, so images can't be edited
        /// without a current group row.
        /// </summary>
        private void dbController_ClearExtraControls() {
            this.tabImage.PageVisible = false;
        }

        /// <summary>
        /// Shows the Image tab again once a record's values have been assigned to the controls.
        /// </summary>
        private void dbController_AssignUnboundedControls(DbDataTable table) {
            this.tabImage.PageVisible = true;
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The search and owner-group queries take the description from the current language row,
        /// then the main language row, then groups.description. The CODE mask accepts only letters,
        /// digits, underscore, slash and hyphen, so "A_1/x-2" is allowed and a space is not.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupsForm));
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edNotes1 = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblNotes = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbOwnerGroup = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblOwnerGroup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edNotes2 = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.edNotes3 = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblMinimumAge = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edMinimumAge = new QUAVORIX.Admin.Components.DbTextEdit();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainParameters = new DevExpress.XtraTab.XtraTabPage();
            this.cbGroupCategory = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblGroupCategory = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabImage = new DevExpress.XtraTab.XtraTabPage();
            this.tlcImages = new QUAVORIX.Admin.Components.QUAVORIXLayoutControl();
            this.grdImages = new QUAVORIX.Admin.Components.QUAVORIXImagesGridControl();
            this.gvImages = new QUAVORIX.Admin.Components.QUAVORIXGridView();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOwnerGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinimumAge.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupCategory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            this.tabImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlcImages)).BeginInit();
            this.tlcImages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Location = new System.Drawing.Point(225, 0);
            this.pnlControls.Margin = new System.Windows.Forms.Padding(2);
            this.pnlControls.Size = new System.Drawing.Size(675, 575);
            // 
            // dbController
            // 
            dbController.DbLanguageTableName = "LAN_GROUPS";
            dbController.DbSearchTableAlias = "G";
            dbController.DbTableName = "GROUPS";
            dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            dbController.SearchStatement = new string[] {
        "SELECT ",
        "g.id,",
        "g.code,",
        "COALESCE(lol.description, lsl.description, g.description),",
        "!!ReadOnlyVisibility",
        "FROM groups g ",
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_" +
            "id = !!CurrentLanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_" +
            "id = !!MainLanguageID AND lsl.parent_id = g.id)",
        "WHERE 1=1",
        "!!VisibilityChildFilter"};
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(183, 16);
            this.edCode.Margin = new System.Windows.Forms.Padding(2);
            this.edCode.Name = "edCode";
            this.edCode.Properties.Mask.EditMask = "[a-zA-Z0-9_/-]*";
            this.edCode.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(116, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(26, 12);
            this.lblCode.Margin = new System.Windows.Forms.Padding(2);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCode.Size = new System.Drawing.Size(110, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(183, 44);
            this.edDescription.Margin = new System.Windows.Forms.Padding(2);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(330, 20);
            this.edDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(26, 40);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(2);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDescription.Size = new System.Drawing.Size(110, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edNotes1
            // 
            this.edNotes1.DbController = this.dbController;
            this.edNotes1.DbFieldName = "NOTES1";
            this.edNotes1.LabelControl = this.lblNotes;
            this.edNotes1.Location = new System.Drawing.Point(183, 100);
            this.edNotes1.Margin = new System.Windows.Forms.Padding(2);
            this.edNotes1.Name = "edNotes1";
            this.edNotes1.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edNotes1.Size = new System.Drawing.Size(330, 20);
            this.edNotes1.TabIndex = 7;
            // 
            // lblNotes
            // 
            this.lblNotes.Appearance.Options.UseTextOptions = true;
            this.lblNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNotes.Location = new System.Drawing.Point(26, 96);
            this.lblNotes.Margin = new System.Windows.Forms.Padding(2);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblNotes.Size = new System.Drawing.Size(110, 26);
            this.lblNotes.TabIndex = 6;
            this.lblNotes.Text = "Notes";
            this.lblNotes.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // cbOwnerGroup
            // 
            this.cbOwnerGroup.AlphanumericSort = true;
            this.cbOwnerGroup.ComboFillSql = new string[] {
        "SELECT g.id, g.code, COALESCE(lol.description, lsl.description, g.description) ",
        "FROM groups g",
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_" +
            "id = !!CurrentLanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_" +
            "id = !!MainLanguageID AND lsl.parent_id = g.id)",
        "WHERE 1=1",
        "!!VisibilityChildFilter"};
            this.cbOwnerGroup.DbController = this.dbController;
            this.cbOwnerGroup.DbFieldName = "OWNER_GROUP_ID";
            this.cbOwnerGroup.EditWidth = 90;
            this.cbOwnerGroup.LabelControl = this.lblOwnerGroup;
            this.cbOwnerGroup.Location = new System.Drawing.Point(183, 72);
            this.cbOwnerGroup.Margin = new System.Windows.Forms.Padding(2);
            this.cbOwnerGroup.Name = "cbOwnerGroup";
            this.cbOwnerGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOwnerGroup.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbOwnerGroup.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbOwnerGroup.Size = new System.Drawing.Size(330, 20);
            this.cbOwnerGroup.TabIndex = 5;
            this.cbOwnerGroup.ToOpenFormName = null;
            // 
            // lblOwnerGroup
            // 
            this.lblOwnerGroup.Appearance.Options.UseTextOptions = true;
            this.lblOwnerGroup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOwnerGroup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOwnerGroup.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOwnerGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOwnerGroup.Location = new System.Drawing.Point(26, 68);
            this.lblOwnerGroup.Margin = new System.Windows.Forms.Padding(2);
            this.lblOwnerGroup.Name = "lblOwnerGroup";
            this.lblOwnerGroup.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblOwnerGroup.Size = new System.Drawing.Size(110, 26);
            this.lblOwnerGroup.TabIndex = 4;
            this.lblOwnerGroup.Text = "Supergroup";
            this.lblOwnerGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edNotes2
            // 
            this.edNotes2.DbController = this.dbController;
            this.edNotes2.DbFieldName = "NOTES2";
            this.edNotes2.LabelControl = this.lblNotes;
            this.edNotes2.Location = new System.Drawing.Point(183, 124);
            this.edNotes2.Margin = new System.Windows.Forms.Padding(2);
            this.edNotes2.Name = "edNotes2";
            this.edNotes2.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edNotes2.Size = new System.Drawing.Size(330, 20);
            this.edNotes2.TabIndex = 8;
            // 
            // edNotes3
            // 
            this.edNotes3.DbController = this.dbController;
            this.edNotes3.DbFieldName = "NOTES3";
            this.edNotes3.LabelControl = this.lblNotes;
            this.edNotes3.Location = new System.Drawing.Point(183, 148);
            this.edNotes3.Margin = new System.Windows.Forms.Padding(2);
            this.edNotes3.Name = "edNotes3";
            this.edNotes3.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edNotes3.Size = new System.Drawing.Size(330, 20);
            this.edNotes3.TabIndex = 9;
            // 
            // lblMinimumAge
            // 
            this.lblMinimumAge.Appearance.Options.UseTextOptions = true;
            this.lblMinimumAge.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMinimumAge.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMinimumAge.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMinimumAge.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMinimumAge.Location = new System.Drawing.Point(26, 173);
            this.lblMinimumAge.Margin = new System.Windows.Forms.Padding(2);
            this.lblMinimumAge.Name = "lblMinimumAge";
            this.lblMinimumAge.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblMinimumAge.Size = new System.Drawing.Size(136, 26);
            this.lblMinimumAge.TabIndex = 10;
            this.lblMinimumAge.Text = "Minimum customer age";
            this.lblMinimumAge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edMinimumAge
            // 
            this.edMinimumAge.DbController = this.dbController;
            this.edMinimumAge.DbFieldName = "MINIMUM_CUSTOMER_AGE";
            this.edMinimumAge.LabelControl = this.lblMinimumAge;
            this.edMinimumAge.Location = new System.Drawing.Point(183, 176);
            this.edMinimumAge.Margin = new System.Windows.Forms.Padding(2);
            this.edMinimumAge.Name = "edMinimumAge";
            this.edMinimumAge.Size = new System.Drawing.Size(116, 20);
            this.edMinimumAge.TabIndex = 11;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainParameters;
            this.tabControl.Size = new System.Drawing.Size(675, 571);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainParameters,
            this.tabImage});
            // 
            // tabMainParameters
            // 
            this.tabMainParameters.Controls.Add(this.cbGroupCategory);
            this.tabMainParameters.Controls.Add(this.lblGroupCategory);
            this.tabMainParameters.Controls.Add(this.cbVisibilityCriteria);
            this.tabMainParameters.Controls.Add(this.lblVisibilityCriteria);
            this.tabMainParameters.Controls.Add(this.edDescription);
            this.tabMainParameters.Controls.Add(this.lblMinimumAge);
            this.tabMainParameters.Controls.Add(this.edCode);
            this.tabMainParameters.Controls.Add(this.edMinimumAge);
            this.tabMainParameters.Controls.Add(this.edNotes1);
            this.tabMainParameters.Controls.Add(this.edNotes3);
            this.tabMainParameters.Controls.Add(this.cbOwnerGroup);
            this.tabMainParameters.Controls.Add(this.edNotes2);
            this.tabMainParameters.Controls.Add(this.lblCode);
            this.tabMainParameters.Controls.Add(this.lblOwnerGroup);
            this.tabMainParameters.Controls.Add(this.lblDescription);
            this.tabMainParameters.Controls.Add(this.lblNotes);
            this.tabMainParameters.Margin = new System.Windows.Forms.Padding(2);
            this.tabMainParameters.Name = "tabMainParameters";
            this.tabMainParameters.Size = new System.Drawing.Size(673, 546);
            this.tabMainParameters.Text = "Main parameters";
            // 
            // cbGroupCategory
            // 
            this.cbGroupCategory.AlphanumericSort = true;
            this.cbGroupCategory.ComboFillSql = new string[] {
        "SELECT   id,  code,  description",
        "FROM group_categories"};
            this.cbGroupCategory.DbController = this.dbController;
            this.cbGroupCategory.DbFieldName = "GROUP_CATEGORY_ID";
            this.cbGroupCategory.EditValue = "";
            this.cbGroupCategory.EditWidth = 80;
            this.cbGroupCategory.LabelControl = this.lblGroupCategory;
            this.cbGroupCategory.Location = new System.Drawing.Point(183, 231);
            this.cbGroupCategory.Name = "cbGroupCategory";
            this.cbGroupCategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbGroupCategory.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbGroupCategory.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbGroupCategory.Size = new System.Drawing.Size(330, 20);
            this.cbGroupCategory.TabIndex = 16;
            this.cbGroupCategory.ToOpenFormName = null;
            // 
            // lblGroupCategory
            // 
            this.lblGroupCategory.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblGroupCategory.Appearance.Options.UseBackColor = true;
            this.lblGroupCategory.Appearance.Options.UseTextOptions = true;
            this.lblGroupCategory.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblGroupCategory.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblGroupCategory.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblGroupCategory.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblGroupCategory.Location = new System.Drawing.Point(26, 228);
            this.lblGroupCategory.Name = "lblGroupCategory";
            this.lblGroupCategory.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblGroupCategory.Size = new System.Drawing.Size(106, 26);
            this.lblGroupCategory.TabIndex = 15;
            this.lblGroupCategory.Text = "Group category";
            this.lblGroupCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "  visibility_criteria.code,",
        "  visibility_criteria.description,",
        "  !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id",
        "WHERE",
        "  COALESCE (vc.apply_articles, 1) = 1",
        "!!VisibilityTableFilter"};
            this.cbVisibilityCriteria.DbController = this.dbController;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(183, 205);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(330, 20);
            this.cbVisibilityCriteria.TabIndex = 13;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(26, 202);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(106, 26);
            this.lblVisibilityCriteria.TabIndex = 12;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabImage
            // 
            this.tabImage.Controls.Add(this.tlcImages);
            this.tabImage.Name = "tabImage";
            this.tabImage.Size = new System.Drawing.Size(770, 572);
            this.tabImage.Text = "Image";
            // 
            // tlcImages
            // 
            this.tlcImages.Controls.Add(this.grdImages);
            this.tlcImages.Location = new System.Drawing.Point(5, 3);
            this.tlcImages.Name = "tlcImages";
            this.tlcImages.Root = this.Root;
            this.tlcImages.Size = new System.Drawing.Size(672, 171);
            this.tlcImages.TabIndex = 14;
            this.tlcImages.Text = "tlcImages";
            // 
            // grdImages
            // 
            this.grdImages.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grdImages.DbController = this.dbController;
            this.grdImages.DbImagesTableName = "GROUP_IMAGES";
            // 
            // grdImages.EmbeddedNavigator
            // 
            this.grdImages.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdImages.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdImages.ForeignKeyImageField = "GROUP_ID";
            this.grdImages.Location = new System.Drawing.Point(12, 12);
            this.grdImages.MainView = this.gvImages;
            this.grdImages.Name = "grdImages";
            this.grdImages.NullDescription = "No image data";
            this.grdImages.Size = new System.Drawing.Size(648, 147);
            this.grdImages.TabIndex = 13;
            this.grdImages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvImages});
            // 
            // gvImages
            // 
            this.gvImages.BestFitEnabled = true;
            this.gvImages.GridControl = this.grdImages;
            this.gvImages.Name = "gvImages";
            this.gvImages.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvImages.OptionsCustomization.AllowFilter = false;
            this.gvImages.OptionsCustomization.AllowGroup = false;
            this.gvImages.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvImages.OptionsView.ShowGroupPanel = false;
            this.gvImages.RowHeight = 127;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(672, 171);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.grdImages;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(652, 151);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // GroupsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(900, 575);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ListSize = 215;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MenuText = "Groups";
            this.MinimumSize = new System.Drawing.Size(720, 510);
            this.Name = "GroupsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Sale items";
            this.RibbonPageName = "Sale items";
            this.Text = "Groups definition";
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.GroupsForm_FillingSearchGrid);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOwnerGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinimumAge.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupCategory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            this.tabImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlcImages)).EndInit();
            this.tlcImages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
