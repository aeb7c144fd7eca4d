/*
 * Edits promo item complex filter records, each with a code, a multi-language description, a
 * filter type and that type's detail. Type 1 uses four group combos bound to GROUP_A_ID to
 * GROUP_D_ID, type 2 uses a grid of PROMO_COMPLEX_FILTER_CASES rows and type 3 a grid of
 * PROMO_COMPLEX_FILTER_ABC rows. Three events (type change, controller clear and selection change)
 * all call CheckFilterType. It picks the tab, enables that type's inputs and empties the others.
 * Before a save, the controller's CheckUserInput handler rejects a record with no detail for its
 * type. The preview button passes the selected record's child IDs to ShowFilterResults, which
 * fetches the matching items and shows them in a modal grid.
 */
namespace QUAVORIX.Admin
{
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using QUAVORIX.Admin.Components;
    using QUAVORIX.SharedData.DbData;
    using QUAVORIX.Translation;
    using QUAVORIX.Utilities;

    /// <summary>
    /// The form builds on FormBase, which supplies dbController, pnlControls and the
    /// SelectionChanged and FillingSearchGrid events that InitializeComponent wires to the handlers
    /// here.
    /// </summary>
    public class PromoItemsComplexFiltersForm : FormBase
    {
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components = null;
        protected DbTextEdit edCode;
        protected QUAVORIXLabelControl lblCode;
        protected DbMultiLanguageEdit edDescription;
        protected QUAVORIXLabelControl lblDescription;
        protected DevExpress.XtraTab.XtraTabControl tabControl;
        protected QUAVORIXLabelControl lblPromoItemComplexFilterType;
        /// <summary>
        /// Bound to COMPLEX_FILTER_TYPE; its value decides the layout in CheckFilterType, the rule
        /// applied in the input check and the child table read by the preview.
        /// </summary>
        protected DbComboBox cbPromoItemComplexFilterType;
        private Button btnPreview;
        /// <summary>
        /// Holds one page per filter type, in the order groups, attribute cases, ABC;
        /// CheckFilterType selects the page that matches the type value.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl tabFilterType;
        private DevExpress.XtraTab.XtraTabPage pgArticleGroups;
        private DevExpress.XtraEditors.GroupControl gcArticleGroups;
        protected QUAVORIXLabelControl lblAndGroupCD;
        protected QUAVORIXLabelControl lblAndGroupBC;
        protected QUAVORIXLabelControl lblAndGroupAB;
        protected DbSearchComboBox cbGroupD;
        protected QUAVORIXLabelControl lblGroupD;
        protected DbSearchComboBox cbGroupC;
        protected QUAVORIXLabelControl lblGroupC;
        protected DbSearchComboBox cbGroupB;
        protected QUAVORIXLabelControl lblGroupB;
        protected DbSearchComboBox cbGroupA;
        protected QUAVORIXLabelControl lblGroupA;
        private DevExpress.XtraTab.XtraTabPage pgAttributesCases;
        /// <summary>
        /// Child grid for type 2, bound to PROMO_COMPLEX_FILTER_CASES and linked to the parent
        /// record through PROMO_ITEMS_FILTER_ID.
        /// </summary>
        protected DbGrid grdItemFilterAttributes;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwItemFilterAttributes;
        private DevExpress.XtraTab.XtraTabPage pgAbcGroups;
        /// <summary>
        /// Child grid for type 3, bound to PROMO_COMPLEX_FILTER_ABC with the same
        /// PROMO_ITEMS_FILTER_ID link.
        /// </summary>
        protected DbGrid grdItemFilterAbc;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwItemFilterAbc;
        protected DevExpress.XtraTab.XtraTabPage tabPromoFilter;

        public PromoItemsComplexFiltersForm()
        {
            // InitializeComponent first sets the controller's table, search statement and event
            // handlers; the selection mode is fixed after that.
            this.InitializeComponent();
            // Only one record can be selected at a time. The preview and the input check both read
            // record 0.
            this.dbController.MultipleSelection = false;
        }

        /// <summary>
        /// Skipped in the designer, because the popup controls of the search combos may not be set
        /// up there.
        /// </summary>
        private void GroupsForm_Load(object sender, EventArgs e)
        {
            if (base.DesignMode)
            {
                return;
            }

            // Group codes sort alphanumerically in each group popup, the same way the search grid
            // does in FillingSearchGrid.
            this.cbGroupA.PopupControl.AlphanumSortedColumns = new string[] { "CODE" };
            this.cbGroupB.PopupControl.AlphanumSortedColumns = new string[] { "CODE" };
            this.cbGroupC.PopupControl.AlphanumSortedColumns = new string[] { "CODE" };
            this.cbGroupD.PopupControl.AlphanumSortedColumns = new string[] { "CODE" };
        }

        /// <summary>
        /// Both parameters go unused; the base helper applies the alphanumeric CODE sort to the
        /// form's own search grid.
        /// </summary>
        private void GroupsForm_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, GridView vwSearch)
        {
            base.ApplySpecialSortToSearchGrid("CODE", DbSortMode.Alphanumeric);
        }

        /// <summary>
        /// Handler for the controller's CheckUserInput event. Returning false stops the save. The
        /// allowed filter types are 1 = Groups, 2 = Custom attributes and 3 = Abc, matching the
        /// items in the type combo box.
        /// </summary>
        public bool dbController_CheckUserInput()
        {
            try
            {
                // The combo values are kept only when the controller has no selected record;
                // otherwise the record's values below replace them.
                string groupAId = this.cbGroupA.DbValue.ToString();
                string groupBId = this.cbGroupB.DbValue.ToString();
                string groupCId = this.cbGroupC.DbValue.ToString();
                string groupDId = this.cbGroupD.DbValue.ToString();
                if (this.dbController.SelectedRecords.RecordCount > 0)
                {
                    DbDataRecord record = this.dbController.SelectedRecords.GetRecord(0);
                    // Once a record is selected, the group IDs come from that record rather than
                    // the combo boxes. The group check therefore tests what the selected record
                    // holds, not what is currently typed on screen.
                    groupAId = record["GROUP_A_ID"].ToString();
                    groupBId = record["GROUP_B_ID"].ToString();
                    groupCId = record["GROUP_C_ID"].ToString();
                    groupDId = record["GROUP_D_ID"].ToString();
                }
                // Type 1 (Groups) needs at least one of the four group IDs to be non-empty. A
                // DBNull value turns into an empty string through ToString, so an unset combo
                // counts as empty.
                if ((((groupAId == "") && (groupBId == "")) && ((groupCId == "") && (groupDId == ""))) && (SafeConvert.ToInt32(this.cbPromoItemComplexFilterType.DbValue) == 1))
                {
                    QUAVORIXMessageBox.Show(Trl.T("Warning!\nPlease, select at least one group."), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                // Type 2 must have at least one attribute-case row, and type 3 (below) at least
                // one ABC row. The count is taken from the grid's default view.
                if ((SafeConvert.ToInt32(this.cbPromoItemComplexFilterType.DbValue) == 2) && (this.grdItemFilterAttributes.DefaultView.DataRowCount == 0))
                {
                    QUAVORIXMessageBox.Show(Trl.T("Warning!\nPlease, select at least one attributes cases."), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                // The type is converted again for each check, so all three checks test the same
                // combo value.
                if ((SafeConvert.ToInt32(this.cbPromoItemComplexFilterType.DbValue) == 3) && (this.grdItemFilterAbc.DefaultView.DataRowCount == 0))
                {
                    QUAVORIXMessageBox.Show(Trl.T("Warning!\nPlease, select at least one abc."), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            catch
            {
                // Any exception while reading the values or showing a message blocks the save
                // silently, with no message to the user.
                return false;
            }
            // A type outside 1 to 3 hits none of the checks above, so the record passes.
            return true;
        }

        private void cbPromoItemComplexFilterType_EditValueChanged(object sender, EventArgs e)
        {
            // Every change of type re-runs the layout, so the other types' inputs are emptied as
            // soon as the type is switched.
            this.CheckFilterType();
        }

        /// <summary>
        /// Keeps the editing area in step with the filter type. It shows the matching tab and
        /// enables only that type's inputs. It also clears the inputs of the other types, so a
        /// record never saves data for more than one type. A DBNull type leaves the controls
        /// unchanged.
        /// </summary>
        private void CheckFilterType()
        {
            if (this.cbPromoItemComplexFilterType.DbValue != DBNull.Value)
            {
                // A value outside 1 to 3 matches no case and also leaves the controls as they are.
                switch (SafeConvert.ToInt32(this.cbPromoItemComplexFilterType.DbValue))
                {
                    case 1:
                        this.tabFilterType.SelectedTabPage = this.pgArticleGroups;
                        // The preview button shows only for types 2 and 3, because
                        // ShowFilterResults has no branch for group filters.
                        this.btnPreview.Visible = false;
                        this.gcArticleGroups.Enabled = true;
                        this.grdItemFilterAbc.Enabled = false;
                        // The two grids are cleared here so that switching to Groups drops any
                        // attribute or ABC rows that are still pending.
                        this.grdItemFilterAbc.Clear();
                        this.grdItemFilterAttributes.Enabled = false;
                        this.grdItemFilterAttributes.Clear();
                        break;

                    // Type 2 keeps its attribute rows and empties the group combos and the ABC
                    // grid.
                    case 2:
                        this.tabFilterType.SelectedTabPage = this.pgAttributesCases;
                        this.btnPreview.Visible = true;
                        this.gcArticleGroups.Enabled = false;
                        // The group combos are reset to DBNull rather than an empty string, so a
                        // stored group ID reads as "" in the input check.
                        this.cbGroupA.DbValue = DBNull.Value;
                        this.cbGroupB.DbValue = DBNull.Value;
                        this.cbGroupC.DbValue = DBNull.Value;
                        this.cbGroupD.DbValue = DBNull.Value;
                        this.grdItemFilterAttributes.Enabled = true;
                        this.grdItemFilterAbc.Clear();
                        this.grdItemFilterAbc.Enabled = false;
                        break;

                    // Type 3 mirrors type 2: it keeps the ABC rows and empties the group combos
                    // and the attribute grid.
                    case 3:
                        this.tabFilterType.SelectedTabPage = this.pgAbcGroups;
                        this.btnPreview.Visible = true;
                        this.gcArticleGroups.Enabled = false;
                        this.cbGroupA.DbValue = DBNull.Value;
                        this.cbGroupB.DbValue = DBNull.Value;
                        this.cbGroupC.DbValue = DBNull.Value;
                        this.cbGroupD.DbValue = DBNull.Value;
                        this.grdItemFilterAbc.Enabled = true;
                        this.grdItemFilterAttributes.Enabled = false;
                        this.grdItemFilterAttributes.Clear();
                        break;
                }
            }
        }

        /// <summary>
        /// This runs after the controller clears the controls, so the tab and enabled state follow
        /// the type value that was reset.
        /// </summary>
        private void dbController_ClearExtraControls()
        {
            this.CheckFilterType();
        }

        /// <summary>
        /// Re-applies the layout for whatever type value the combo holds once the selection has
        /// changed.
        /// </summary>
        private void PromoItemsComplexFiltersForm_SelectionChanged()
        {
            this.CheckFilterType();
        }

        /// <summary>
        /// Previews the items matched by the selected record's child rows. That means the rows
        /// already held by the record are used, not rows still being edited in the grid. With
        /// nothing selected, the method does nothing.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            if (this.dbController.SelectedRecords.RecordCount == 0)
            {
                return;
            }
            // A DBNull type shows nothing; type 1 and unknown types also fall through the switch
            // below without a preview.
            if (this.cbPromoItemComplexFilterType.DbValue != DBNull.Value)
            {
                int filterType = SafeConvert.ToInt32(this.cbPromoItemComplexFilterType.DbValue);
                DbDataRecord record = this.dbController.SelectedRecords.GetRecord(0);
                switch (filterType)
                {
                    case 2:
                    {
                        // This name matches grdItemFilterAttributes.DbTableName, so the preview
                        // reads the same child rows that grid is bound to.
                        DbDataTable tableResults = record.GetTable("PROMO_COMPLEX_FILTER_CASES");
                        this.ShowFilterResults(filterType, tableResults);
                        break;
                    }
                    case 3:
                    {
                        // The same applies here: the name matches grdItemFilterAbc.DbTableName.
                        DbDataTable abcTable = record.GetTable("PROMO_COMPLEX_FILTER_ABC");
                        this.ShowFilterResults(filterType, abcTable);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Collects the ID column from each child row and asks the utilities for the matching
        /// items. A null result shows a "no articles" message in place of the grid. An empty child
        /// table still makes the call, now with an empty collection.
        /// </summary>
        private void ShowFilterResults(int filterType, DbDataTable tableResults)
        {
            // The default branch leaves this null, so an unexpected type ends in the "no articles"
            // message rather than an empty dialog.
            DataTable dataSource = null;
            string text = "";
            switch (filterType)
            {
                case 2:
                {
                    StringCollection attributes = new StringCollection();
                    // Example: child rows whose IDs are 5 and 9 produce the collection "5", "9",
                    // in row order.
                    for (int i = 0; i < tableResults.RecordCount; i++)
                    {
                        // The column names used here are lower case, while the grid DbColumns use
                        // upper case. This relies on the record indexer ignoring case.
                        attributes.Add(SafeConvert.ToString(tableResults.GetRecord(i)["custom_attr_cases_id"]));
                    }
                    // The second argument, 0, is passed through unchanged. Its meaning is set
                    // inside the utilities class.
                    dataSource = PromoItemsComplexFltersUtilities.GetAttributesResults(attributes, 0);
                    text = Trl.T("Articles selected by custom attributes filter");
                    break;
                }
                case 3:
                {
                    StringCollection abcIds = new StringCollection();
                    for (int j = 0; j < tableResults.RecordCount; j++)
                    {
                        // The ABC IDs are gathered the same way, one string per child row.
                        abcIds.Add(SafeConvert.ToString(tableResults.GetRecord(j)["abc_id"]));
                    }
                    dataSource = PromoItemsComplexFltersUtilities.GetAbcGroupsResults(abcIds);
                    text = Trl.T("Articles selected by abc filter");
                    break;
                }
                default:
                    text = "";
                    break;
            }
            // Only null counts as no result; an empty table that is not null still opens the
            // dialog, with no rows in it.
            if (dataSource != null)
            {
                // The using block disposes the dialog once ShowDialog returns.
                using (GenericGridForm form = new GenericGridForm())
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.Text = text;
                    if (filterType == 3)
                    {
                        // Only the ABC result has an ITEM_TYPE column. Setting its caption for
                        // type 2 would throw a NullReferenceException, because the column lookup
                        // returns null.
                        dataSource.Columns["ITEM_TYPE"].Caption = Trl.T("Type");
                    }
                    // Both result tables must have CODE and DESCRIPTION columns; the captions are
                    // set before SetupDetailsGrid binds the table.
                    dataSource.Columns["CODE"].Caption = Trl.T("Code");
                    dataSource.Columns["DESCRIPTION"].Caption = Trl.T("Description");
                    form.SetupDetailsGrid(dataSource, false);
                    if (filterType == 3)
                    {
                        // The ABC preview is grouped by item type, with every group expanded. The
                        // user cannot regroup it.
                        form.VwDetails.OptionsBehavior.AutoExpandAllGroups = true;
                        form.VwDetails.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.True;
                        form.VwDetails.OptionsCustomization.AllowGroup = false;
                        // The column is looked up after SetupDetailsGrid has bound the table, so
                        // the ITEM_TYPE column grouped below belongs to this view.
                        GridColumn column = form.VwDetails.Columns["ITEM_TYPE"];
                        // The BeginSort/EndSort pair, with the finally block, makes the grouping
                        // change rebuild the view only once. The finally block ensures EndSort
                        // still runs if the grouping throws, so the view is never left stuck in a
                        // sort update.
                        form.VwDetails.BeginSort();
                        try
                        {
                            form.VwDetails.ClearGrouping();
                            // Group index 0 makes ITEM_TYPE the only grouping level, because
                            // ClearGrouping removed any earlier levels.
                            column.GroupIndex = 0;
                        }
                        finally
                        {
                            form.VwDetails.EndSort();
                        }
                    }
                    // Opens the results modally, with this form as the owner; the method returns
                    // only after the dialog closes.
                    form.ShowDialog(this);
                }
            }
            else
            {
                QUAVORIXMessageBox.Show(Trl.T("No articles selected by this filter"), Trl.T("Promo Items Complex Filter Preview"));
            }
        }

        /// <summary>
        /// Disposes the designer container when it exists, then lets FormBase release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. Each control runs between BeginInit/SuspendLayout and
        /// EndInit/ResumeLayout. The search statement and all four group combos share one
        /// description rule: COALESCE takes the current-language text, then the main-language text,
        /// then the base description. The type combo's items carry the values 1, 2 and 3 that every
        /// switch in this form tests. Both child grids link to the parent through
        /// PROMO_ITEMS_FILTER_ID. This method also wires CheckUserInput, ClearExtraControls,
        /// EditValueChanged, the preview Click, SelectionChanged, FillingSearchGrid and Load to the
        /// handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PromoItemsComplexFiltersForm));
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabPromoFilter = new DevExpress.XtraTab.XtraTabPage();
            this.tabFilterType = new DevExpress.XtraTab.XtraTabControl();
            this.pgArticleGroups = new DevExpress.XtraTab.XtraTabPage();
            this.gcArticleGroups = new DevExpress.XtraEditors.GroupControl();
            this.lblAndGroupCD = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblAndGroupBC = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblAndGroupAB = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbGroupD = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblGroupD = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbGroupC = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblGroupC = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbGroupB = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblGroupB = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbGroupA = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblGroupA = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pgAttributesCases = new DevExpress.XtraTab.XtraTabPage();
            this.grdItemFilterAttributes = new QUAVORIX.Admin.Components.DbGrid();
            this.vwItemFilterAttributes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pgAbcGroups = new DevExpress.XtraTab.XtraTabPage();
            this.grdItemFilterAbc = new QUAVORIX.Admin.Components.DbGrid();
            this.vwItemFilterAbc = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnPreview = new System.Windows.Forms.Button();
            this.lblPromoItemComplexFilterType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbPromoItemComplexFilterType = new QUAVORIX.Admin.Components.DbComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPromoFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabFilterType)).BeginInit();
            this.tabFilterType.SuspendLayout();
            this.pgArticleGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcArticleGroups)).BeginInit();
            this.gcArticleGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupD.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupA.Properties)).BeginInit();
            this.pgAttributesCases.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdItemFilterAttributes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwItemFilterAttributes)).BeginInit();
            this.pgAbcGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdItemFilterAbc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwItemFilterAbc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPromoItemComplexFilterType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Location = new System.Drawing.Point(220, 0);
            this.pnlControls.Margin = new System.Windows.Forms.Padding(2);
            this.pnlControls.Size = new System.Drawing.Size(664, 562);
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_PROMO_COMPLEX_FILTER";
            this.dbController.DbSearchTableAlias = "F";
            this.dbController.DbTableName = "PROMO_ITEMS_COMPLEX_FILTER";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT ",
        "f.id,",
        "f.code,",
        "COALESCE(lpcf.description, lpcs.description, f.description) ",
        "FROM promo_items_complex_filter f ",
        "LEFT JOIN lan_promo_complex_filter lpcf ON (lpcf.field_name = \'DESCRIPTION\' AND lpcf.language" +
            "_id = !!CurrentLanguageID AND lpcf.parent_id = f.id)",
        "LEFT JOIN lan_promo_complex_filter lpcs ON (lpcs .field_name = \'DESCRIPTION\' AND lpcs .langu" +
            "age_id = !!MainLanguageID AND lpcs .parent_id = f.id)",
        "WHERE 1=1"};
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(142, 16);
            this.edCode.Margin = new System.Windows.Forms.Padding(2);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edCode.Size = new System.Drawing.Size(116, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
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
            this.edDescription.Location = new System.Drawing.Point(142, 43);
            this.edDescription.Margin = new System.Windows.Forms.Padding(2);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edDescription.Size = new System.Drawing.Size(330, 20);
            this.edDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDescription.Location = new System.Drawing.Point(26, 40);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(2);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDescription.Size = new System.Drawing.Size(110, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabPromoFilter;
            this.tabControl.Size = new System.Drawing.Size(664, 565);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPromoFilter});
            // 
            // tabPromoFilter
            // 
            this.tabPromoFilter.Controls.Add(this.tabFilterType);
            this.tabPromoFilter.Controls.Add(this.btnPreview);
            this.tabPromoFilter.Controls.Add(this.lblPromoItemComplexFilterType);
            this.tabPromoFilter.Controls.Add(this.cbPromoItemComplexFilterType);
            this.tabPromoFilter.Controls.Add(this.edDescription);
            this.tabPromoFilter.Controls.Add(this.edCode);
            this.tabPromoFilter.Controls.Add(this.lblCode);
            this.tabPromoFilter.Controls.Add(this.lblDescription);
            this.tabPromoFilter.Margin = new System.Windows.Forms.Padding(2);
            this.tabPromoFilter.Name = "tabPromoFilter";
            this.tabPromoFilter.Size = new System.Drawing.Size(658, 537);
            this.tabPromoFilter.Text = "Promo Filter";
            // 
            // tabFilterType
            // 
            this.tabFilterType.Location = new System.Drawing.Point(26, 108);
            this.tabFilterType.Name = "tabFilterType";
            this.tabFilterType.SelectedTabPage = this.pgArticleGroups;
            this.tabFilterType.Size = new System.Drawing.Size(613, 419);
            this.tabFilterType.TabIndex = 17;
            this.tabFilterType.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pgArticleGroups,
            this.pgAttributesCases,
            this.pgAbcGroups});
            // 
            // pgArticleGroups
            // 
            this.pgArticleGroups.Controls.Add(this.gcArticleGroups);
            this.pgArticleGroups.Name = "pgArticleGroups";
            this.pgArticleGroups.Size = new System.Drawing.Size(607, 391);
            this.pgArticleGroups.Text = "Groups Filter";
            // 
            // gcArticleGroups
            // 
            this.gcArticleGroups.Controls.Add(this.cbGroupA);
            this.gcArticleGroups.Controls.Add(this.lblGroupA);
            this.gcArticleGroups.Controls.Add(this.lblAndGroupAB);
            this.gcArticleGroups.Controls.Add(this.cbGroupB);
            this.gcArticleGroups.Controls.Add(this.lblGroupB);
            this.gcArticleGroups.Controls.Add(this.lblAndGroupBC);
            this.gcArticleGroups.Controls.Add(this.cbGroupC);
            this.gcArticleGroups.Controls.Add(this.lblGroupC);
            this.gcArticleGroups.Controls.Add(this.lblAndGroupCD);
            this.gcArticleGroups.Controls.Add(this.cbGroupD);
            this.gcArticleGroups.Controls.Add(this.lblGroupD);
            this.gcArticleGroups.Location = new System.Drawing.Point(9, 20);
            this.gcArticleGroups.Name = "gcArticleGroups";
            this.gcArticleGroups.Size = new System.Drawing.Size(578, 262);
            this.gcArticleGroups.TabIndex = 7;
            this.gcArticleGroups.Text = "Groups Filter";
            // 
            // lblAndGroupCD
            // 
            this.lblAndGroupCD.Appearance.Options.UseTextOptions = true;
            this.lblAndGroupCD.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAndGroupCD.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAndGroupCD.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblAndGroupCD.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblAndGroupCD.Location = new System.Drawing.Point(459, 84);
            this.lblAndGroupCD.Margin = new System.Windows.Forms.Padding(2);
            this.lblAndGroupCD.Name = "lblAndGroupCD";
            this.lblAndGroupCD.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblAndGroupCD.Size = new System.Drawing.Size(110, 26);
            this.lblAndGroupCD.TabIndex = 14;
            this.lblAndGroupCD.Text = "And";
            this.lblAndGroupCD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAndGroupBC
            // 
            this.lblAndGroupBC.Appearance.Options.UseTextOptions = true;
            this.lblAndGroupBC.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAndGroupBC.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAndGroupBC.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblAndGroupBC.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblAndGroupBC.Location = new System.Drawing.Point(459, 62);
            this.lblAndGroupBC.Margin = new System.Windows.Forms.Padding(2);
            this.lblAndGroupBC.Name = "lblAndGroupBC";
            this.lblAndGroupBC.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblAndGroupBC.Size = new System.Drawing.Size(110, 26);
            this.lblAndGroupBC.TabIndex = 13;
            this.lblAndGroupBC.Text = "And";
            this.lblAndGroupBC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAndGroupAB
            // 
            this.lblAndGroupAB.Appearance.Options.UseTextOptions = true;
            this.lblAndGroupAB.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAndGroupAB.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAndGroupAB.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblAndGroupAB.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblAndGroupAB.Location = new System.Drawing.Point(459, 38);
            this.lblAndGroupAB.Margin = new System.Windows.Forms.Padding(2);
            this.lblAndGroupAB.Name = "lblAndGroupAB";
            this.lblAndGroupAB.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblAndGroupAB.Size = new System.Drawing.Size(110, 26);
            this.lblAndGroupAB.TabIndex = 12;
            this.lblAndGroupAB.Text = "And";
            this.lblAndGroupAB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbGroupD
            // 
            this.cbGroupD.AlphanumericSort = true;
            this.cbGroupD.ComboFillSql = new string[] {
        "SELECT g.id, g.code, COALESCE(lol.description, lsl.description, g.description) ",
        "FROM groups g",
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!Current" +
            "LanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLang" +
            "uageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
            this.cbGroupD.DbController = this.dbController;
            this.cbGroupD.DbFieldName = "GROUP_D_ID";
            this.cbGroupD.EditWidth = 90;
            this.cbGroupD.LabelControl = this.lblGroupD;
            this.cbGroupD.Location = new System.Drawing.Point(130, 114);
            this.cbGroupD.Margin = new System.Windows.Forms.Padding(2);
            this.cbGroupD.Name = "cbGroupD";
            this.cbGroupD.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbGroupD.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbGroupD.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbGroupD.Size = new System.Drawing.Size(278, 20);
            this.cbGroupD.TabIndex = 11;
            this.cbGroupD.ToOpenFormName = null;
            // 
            // lblGroupD
            // 
            this.lblGroupD.Appearance.Options.UseTextOptions = true;
            this.lblGroupD.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblGroupD.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblGroupD.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblGroupD.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblGroupD.Location = new System.Drawing.Point(14, 110);
            this.lblGroupD.Margin = new System.Windows.Forms.Padding(2);
            this.lblGroupD.Name = "lblGroupD";
            this.lblGroupD.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblGroupD.Size = new System.Drawing.Size(110, 26);
            this.lblGroupD.TabIndex = 10;
            this.lblGroupD.Text = "Group D";
            this.lblGroupD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbGroupC
            // 
            this.cbGroupC.AlphanumericSort = true;
            this.cbGroupC.ComboFillSql = new string[] {
        "SELECT g.id, g.code, COALESCE(lol.description, lsl.description, g.description) ",
        "FROM groups g",
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!Current" +
            "LanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLang" +
            "uageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
            this.cbGroupC.DbController = this.dbController;
            this.cbGroupC.DbFieldName = "GROUP_C_ID";
            this.cbGroupC.EditWidth = 90;
            this.cbGroupC.LabelControl = this.lblGroupC;
            this.cbGroupC.Location = new System.Drawing.Point(130, 90);
            this.cbGroupC.Margin = new System.Windows.Forms.Padding(2);
            this.cbGroupC.Name = "cbGroupC";
            this.cbGroupC.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbGroupC.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbGroupC.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbGroupC.Size = new System.Drawing.Size(278, 20);
            this.cbGroupC.TabIndex = 9;
            this.cbGroupC.ToOpenFormName = null;
            // 
            // lblGroupC
            // 
            this.lblGroupC.Appearance.Options.UseTextOptions = true;
            this.lblGroupC.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblGroupC.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblGroupC.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblGroupC.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblGroupC.Location = new System.Drawing.Point(14, 86);
            this.lblGroupC.Margin = new System.Windows.Forms.Padding(2);
            this.lblGroupC.Name = "lblGroupC";
            this.lblGroupC.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblGroupC.Size = new System.Drawing.Size(110, 26);
            this.lblGroupC.TabIndex = 8;
            this.lblGroupC.Text = "Group C";
            this.lblGroupC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbGroupB
            // 
            this.cbGroupB.AlphanumericSort = true;
            this.cbGroupB.ComboFillSql = new string[] {
        "SELECT g.id, g.code, COALESCE(lol.description, lsl.description, g.description) ",
        "FROM groups g",
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!Current" +
            "LanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLang" +
            "uageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
            this.cbGroupB.DbController = this.dbController;
            this.cbGroupB.DbFieldName = "GROUP_B_ID";
            this.cbGroupB.EditWidth = 90;
            this.cbGroupB.LabelControl = this.lblGroupB;
            this.cbGroupB.Location = new System.Drawing.Point(130, 66);
            this.cbGroupB.Margin = new System.Windows.Forms.Padding(2);
            this.cbGroupB.Name = "cbGroupB";
            this.cbGroupB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbGroupB.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbGroupB.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbGroupB.Size = new System.Drawing.Size(278, 20);
            this.cbGroupB.TabIndex = 7;
            this.cbGroupB.ToOpenFormName = null;
            // 
            // lblGroupB
            // 
            this.lblGroupB.Appearance.Options.UseTextOptions = true;
            this.lblGroupB.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblGroupB.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblGroupB.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblGroupB.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblGroupB.Location = new System.Drawing.Point(14, 62);
            this.lblGroupB.Margin = new System.Windows.Forms.Padding(2);
            this.lblGroupB.Name = "lblGroupB";
            this.lblGroupB.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblGroupB.Size = new System.Drawing.Size(110, 26);
            this.lblGroupB.TabIndex = 6;
            this.lblGroupB.Text = "Group B";
            this.lblGroupB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbGroupA
            // 
            this.cbGroupA.AlphanumericSort = true;
            this.cbGroupA.ComboFillSql = new string[] {
        "SELECT g.id, g.code, COALESCE(lol.description, lsl.description, g.description) ",
        "FROM groups g",
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!Current" +
            "LanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLang" +
            "uageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
            this.cbGroupA.DbController = this.dbController;
            this.cbGroupA.DbFieldName = "GROUP_A_ID";
            this.cbGroupA.EditWidth = 90;
            this.cbGroupA.LabelControl = this.lblGroupA;
            this.cbGroupA.Location = new System.Drawing.Point(130, 42);
            this.cbGroupA.Margin = new System.Windows.Forms.Padding(2);
            this.cbGroupA.Name = "cbGroupA";
            this.cbGroupA.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbGroupA.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbGroupA.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbGroupA.Size = new System.Drawing.Size(278, 20);
            this.cbGroupA.TabIndex = 5;
            this.cbGroupA.ToOpenFormName = null;
            // 
            // lblGroupA
            // 
            this.lblGroupA.Appearance.Options.UseTextOptions = true;
            this.lblGroupA.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblGroupA.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblGroupA.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblGroupA.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblGroupA.Location = new System.Drawing.Point(14, 38);
            this.lblGroupA.Margin = new System.Windows.Forms.Padding(2);
            this.lblGroupA.Name = "lblGroupA";
            this.lblGroupA.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblGroupA.Size = new System.Drawing.Size(110, 26);
            this.lblGroupA.TabIndex = 4;
            this.lblGroupA.Text = "Group A";
            this.lblGroupA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pgAttributesCases
            // 
            this.pgAttributesCases.Controls.Add(this.grdItemFilterAttributes);
            this.pgAttributesCases.Name = "pgAttributesCases";
            this.pgAttributesCases.Size = new System.Drawing.Size(607, 391);
            this.pgAttributesCases.Text = "Custom attributes cases";
            // 
            // grdItemFilterAttributes
            // 
            this.grdItemFilterAttributes.CanMerge = false;
            this.grdItemFilterAttributes.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdItemFilterAttributes.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("CUSTOM_ATTR_CASES_ID", "Attribute Cases", new string[] {
                        "SELECT ",
                        "a.id,",
                        "a.code, ",
                        "a.description AS description",
                        "FROM custom_attr_cases a  ",
                        "ORDER BY a.code"}, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 10023, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Alphanumeric)});
            this.grdItemFilterAttributes.DbController = this.dbController;
            this.grdItemFilterAttributes.DbTableName = "PROMO_COMPLEX_FILTER_CASES";
            this.grdItemFilterAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdItemFilterAttributes.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdItemFilterAttributes.ForeignKeyField = "PROMO_ITEMS_FILTER_ID";
            this.grdItemFilterAttributes.Location = new System.Drawing.Point(0, 0);
            this.grdItemFilterAttributes.MainView = this.vwItemFilterAttributes;
            this.grdItemFilterAttributes.Name = "grdItemFilterAttributes";
            this.grdItemFilterAttributes.Size = new System.Drawing.Size(607, 391);
            this.grdItemFilterAttributes.TabIndex = 13;
            this.grdItemFilterAttributes.UseEmbeddedNavigator = true;
            this.grdItemFilterAttributes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwItemFilterAttributes});
            // 
            // vwItemFilterAttributes
            // 
            this.vwItemFilterAttributes.GridControl = this.grdItemFilterAttributes;
            this.vwItemFilterAttributes.Name = "vwItemFilterAttributes";
            this.vwItemFilterAttributes.OptionsCustomization.AllowFilter = false;
            this.vwItemFilterAttributes.OptionsCustomization.AllowGroup = false;
            this.vwItemFilterAttributes.OptionsMenu.EnableColumnMenu = false;
            this.vwItemFilterAttributes.OptionsMenu.EnableFooterMenu = false;
            this.vwItemFilterAttributes.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwItemFilterAttributes.OptionsView.EnableAppearanceEvenRow = true;
            this.vwItemFilterAttributes.OptionsView.EnableAppearanceOddRow = true;
            this.vwItemFilterAttributes.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwItemFilterAttributes.OptionsView.ShowGroupPanel = false;
            // 
            // pgAbcGroups
            // 
            this.pgAbcGroups.Controls.Add(this.grdItemFilterAbc);
            this.pgAbcGroups.Name = "pgAbcGroups";
            this.pgAbcGroups.Size = new System.Drawing.Size(607, 391);
            this.pgAbcGroups.Text = "AbcGroups";
            // 
            // grdItemFilterAbc
            // 
            this.grdItemFilterAbc.CanMerge = false;
            this.grdItemFilterAbc.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdItemFilterAbc.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("ABC_ID", "ABC", new string[] {
                        "SELECT ",
                        "abc.id,",
                        "abc.code,",
                        "abc.description from abc ",
                        "WHERE 1=1 ORDER BY abc.code"}, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 10023, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Alphanumeric)});
            this.grdItemFilterAbc.DbController = this.dbController;
            this.grdItemFilterAbc.DbTableName = "PROMO_COMPLEX_FILTER_ABC";
            this.grdItemFilterAbc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdItemFilterAbc.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdItemFilterAbc.ForeignKeyField = "PROMO_ITEMS_FILTER_ID";
            this.grdItemFilterAbc.Location = new System.Drawing.Point(0, 0);
            this.grdItemFilterAbc.MainView = this.vwItemFilterAbc;
            this.grdItemFilterAbc.Name = "grdItemFilterAbc";
            this.grdItemFilterAbc.Size = new System.Drawing.Size(607, 391);
            this.grdItemFilterAbc.TabIndex = 14;
            this.grdItemFilterAbc.UseEmbeddedNavigator = true;
            this.grdItemFilterAbc.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwItemFilterAbc});
            // 
            // vwItemFilterAbc
            // 
            this.vwItemFilterAbc.GridControl = this.grdItemFilterAbc;
            this.vwItemFilterAbc.Name = "vwItemFilterAbc";
            this.vwItemFilterAbc.OptionsCustomization.AllowFilter = false;
            this.vwItemFilterAbc.OptionsCustomization.AllowGroup = false;
            this.vwItemFilterAbc.OptionsMenu.EnableColumnMenu = false;
            this.vwItemFilterAbc.OptionsMenu.EnableFooterMenu = false;
            this.vwItemFilterAbc.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwItemFilterAbc.OptionsView.EnableAppearanceEvenRow = true;
            this.vwItemFilterAbc.OptionsView.EnableAppearanceOddRow = true;
            this.vwItemFilterAbc.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwItemFilterAbc.OptionsView.ShowGroupPanel = false;
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new System.Drawing.Point(511, 40);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(93, 50);
            this.btnPreview.TabIndex = 14;
            this.btnPreview.Text = "Apply filter and preview articles";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // lblPromoItemComplexFilterType
            // 
            this.lblPromoItemComplexFilterType.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPromoItemComplexFilterType.Appearance.Options.UseBackColor = true;
            this.lblPromoItemComplexFilterType.Appearance.Options.UseTextOptions = true;
            this.lblPromoItemComplexFilterType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPromoItemComplexFilterType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPromoItemComplexFilterType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPromoItemComplexFilterType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblPromoItemComplexFilterType.Location = new System.Drawing.Point(26, 66);
            this.lblPromoItemComplexFilterType.Name = "lblPromoItemComplexFilterType";
            this.lblPromoItemComplexFilterType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPromoItemComplexFilterType.Size = new System.Drawing.Size(92, 26);
            this.lblPromoItemComplexFilterType.TabIndex = 7;
            this.lblPromoItemComplexFilterType.Text = "Filter type";
            this.lblPromoItemComplexFilterType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPromoItemComplexFilterType
            // 
            this.cbPromoItemComplexFilterType.ComboFillSql = null;
            this.cbPromoItemComplexFilterType.DbController = this.dbController;
            this.cbPromoItemComplexFilterType.DbFieldName = "COMPLEX_FILTER_TYPE";
            this.cbPromoItemComplexFilterType.LabelControl = this.lblPromoItemComplexFilterType;
            this.cbPromoItemComplexFilterType.Location = new System.Drawing.Point(142, 70);
            this.cbPromoItemComplexFilterType.Name = "cbPromoItemComplexFilterType";
            this.cbPromoItemComplexFilterType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPromoItemComplexFilterType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Groups", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Custom attributes", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Abc", 3, -1)});
            this.cbPromoItemComplexFilterType.Properties.PopupSizeable = true;
            this.cbPromoItemComplexFilterType.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbPromoItemComplexFilterType.Size = new System.Drawing.Size(330, 20);
            this.cbPromoItemComplexFilterType.TabIndex = 8;
            this.cbPromoItemComplexFilterType.EditValueChanged += new System.EventHandler(this.cbPromoItemComplexFilterType_EditValueChanged);
            // 
            // PromoItemsComplexFiltersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(884, 562);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ListSize = 215;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MenuText = "Promo Items Comple&x Filters";
            this.MinimumSize = new System.Drawing.Size(640, 516);
            this.Name = "PromoItemsComplexFiltersForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Settlements";
            this.RibbonPageName = "Sale items";
            this.Text = "Promo Items Complex Filters Definition";
            this.SelectionChanged += new QUAVORIX.Admin.Components.FormBase.SelectionChangedEvent(this.PromoItemsComplexFiltersForm_SelectionChanged);
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.GroupsForm_FillingSearchGrid);
            this.Load += new System.EventHandler(this.GroupsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPromoFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabFilterType)).EndInit();
            this.tabFilterType.ResumeLayout(false);
            this.pgArticleGroups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcArticleGroups)).EndInit();
            this.gcArticleGroups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupD.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupA.Properties)).EndInit();
            this.pgAttributesCases.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdItemFilterAttributes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwItemFilterAttributes)).EndInit();
            this.pgAbcGroups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdItemFilterAbc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwItemFilterAbc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPromoItemComplexFilterType.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
