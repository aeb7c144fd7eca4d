using QUAVORIX.Admin.Components;
using DevExpress.XtraGrid;
using System.Drawing;

namespace QUAVORIX.Admin
{
    public partial class ShopsForm : FormBase
    {
        private void InitializeComponentPart2()
        {
            // 
            // edMinInterval
            // 
            this.lblMinInterval.Text = "Minimum closing interval";
            this.lblMinInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.edMinInterval.DbController = this.dbController;
            this.edMinInterval.DbFieldName = "INTERVAL_24HOURS_CLOSING";
            this.edMinInterval.DbValue = 0;
            this.edMinInterval.DefaultValue = 720;
            this.edMinInterval.EditValue = new System.DateTime(2004, 4, 4, 0, 0, 0, 0);
            this.edMinInterval.LabelControl = this.lblMinInterval;
            this.edMinInterval.Location = new System.Drawing.Point(113, 30);
            this.edMinInterval.Name = "edMinInterval";
            this.edMinInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),});
            this.edMinInterval.Properties.Mask.EditMask = "HH:mm";
            this.edMinInterval.Size = new System.Drawing.Size(54, 20);
            var toolTipTitleItem36 = new DevExpress.Utils.ToolTipTitleItem();
            var toolTipItem36 = new DevExpress.Utils.ToolTipItem();
            var superToolTip36 = new DevExpress.Utils.SuperToolTip();
            toolTipTitleItem36.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem36.Text = "Minimum closing interval:";
            toolTipItem36.LeftIndent = 6;
            toolTipItem36.Text = "This field contains the number of minutes after the end-of-day time before a closings can be done.";
            superToolTip36.Items.Add(toolTipTitleItem36);
            superToolTip36.Items.Add(toolTipItem36);
            this.edMinInterval.SuperTip = superToolTip36;
            this.edMinInterval.TabIndex = 18;
            this.edMinInterval.EditValueChanged += edMinInterval_EditValueChanged;
            // 
            // lblWarningTime
            // 
            this.lblWarningTime.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblWarningTime.Appearance.Options.UseBackColor = true;
            this.lblWarningTime.Appearance.Options.UseTextOptions = true;
            this.lblWarningTime.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblWarningTime.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblWarningTime.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblWarningTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWarningTime.Location = new System.Drawing.Point(3, 57);
            this.lblWarningTime.Name = "lblWarningTime";
            this.lblWarningTime.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWarningTime.Size = new System.Drawing.Size(104, 21);
            this.lblWarningTime.TabIndex = 19;
            this.lblWarningTime.Text = "Closing warning time";
            this.lblWarningTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edWarningTime
            // 
            this.edWarningTime.DbController = this.dbController;
            this.edWarningTime.DbFieldName = "ALERT_24HOURS_CLOSING";
            this.edWarningTime.DbValue = 0;
            this.edWarningTime.EditValue = new System.DateTime(2004, 4, 4, 0, 0, 0, 0);
            this.edWarningTime.LabelControl = this.lblWarningTime;
            this.edWarningTime.Location = new System.Drawing.Point(113, 57);
            this.edWarningTime.Name = "edWarningTime";
            this.edWarningTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),});
            this.edWarningTime.Properties.Mask.EditMask = "HH:mm";
            this.edWarningTime.Size = new System.Drawing.Size(54, 20);
            var toolTipTitleItem37 = new DevExpress.Utils.ToolTipTitleItem();
            var toolTipItem37 = new DevExpress.Utils.ToolTipItem();
            var superToolTip37 = new DevExpress.Utils.SuperToolTip();
            toolTipTitleItem37.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem37.Text = "Closing warning time:";
            toolTipItem37.LeftIndent = 6;
            toolTipItem37.Text = "This field contains the number of minutes before expected end of day since the system starts warning the operator that it is time to close the till.";
            superToolTip37.Items.Add(toolTipTitleItem37);
            superToolTip37.Items.Add(toolTipItem37);
            this.edWarningTime.SuperTip = superToolTip37;
            this.edWarningTime.TabIndex = 20;
            this.edWarningTime.EditValueChanged += edWarningTime_EditValueChanged;
            // 
            // lblForcedClosingTime
            // 
            this.lblForcedClosingTime.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblForcedClosingTime.Appearance.Options.UseBackColor = true;
            this.lblForcedClosingTime.Appearance.Options.UseTextOptions = true;
            this.lblForcedClosingTime.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblForcedClosingTime.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblForcedClosingTime.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblForcedClosingTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblForcedClosingTime.Location = new System.Drawing.Point(3, 84);
            this.lblForcedClosingTime.Name = "lblForcedClosingTime";
            this.lblForcedClosingTime.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblForcedClosingTime.Size = new System.Drawing.Size(104, 21);
            this.lblForcedClosingTime.TabIndex = 21;
            this.lblForcedClosingTime.Text = "Forced closing time";
            this.lblForcedClosingTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edForcedClosingTime
            // 
            this.edForcedClosingTime.DbController = this.dbController;
            this.edForcedClosingTime.DbFieldName = "FORCE_24HOURS_CLOSING";
            this.edForcedClosingTime.DbValue = 0;
            this.edForcedClosingTime.EditValue = new System.DateTime(2004, 4, 4, 0, 0, 0, 0);
            this.edForcedClosingTime.LabelControl = this.lblForcedClosingTime;
            this.edForcedClosingTime.Location = new System.Drawing.Point(113, 84);
            this.edForcedClosingTime.Name = "edForcedClosingTime";
            this.edForcedClosingTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),});
            this.edForcedClosingTime.Properties.Mask.EditMask = "HH:mm";
            this.edForcedClosingTime.Size = new System.Drawing.Size(54, 20);
            var toolTipTitleItem38 = new DevExpress.Utils.ToolTipTitleItem();
            var toolTipItem38 = new DevExpress.Utils.ToolTipItem();
            var superToolTip38 = new DevExpress.Utils.SuperToolTip();
            toolTipTitleItem38.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem38.Text = "Forced closing time:";
            toolTipItem38.LeftIndent = 6;
            toolTipItem38.Text = "This field contains the number of minutes an operator can work after expected end of day before a daily closing is forced.";
            superToolTip38.Items.Add(toolTipTitleItem38);
            superToolTip38.Items.Add(toolTipItem38);
            this.edForcedClosingTime.SuperTip = superToolTip38;
            this.edForcedClosingTime.TabIndex = 22;
            this.edForcedClosingTime.EditValueChanged += edForcedClosingTime_EditValueChanged;
            // 
            // lblReopenTime
            // 
            this.lblReopenTime.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReopenTime.Appearance.Options.UseBackColor = true;
            this.lblReopenTime.Appearance.Options.UseTextOptions = true;
            this.lblReopenTime.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReopenTime.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReopenTime.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblReopenTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblReopenTime.Location = new System.Drawing.Point(3, priorityStep);
            this.lblReopenTime.Name = "lblReopenTime";
            this.lblReopenTime.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblReopenTime.Size = new System.Drawing.Size(104, 21);
            this.lblReopenTime.TabIndex = 23;
            this.lblReopenTime.Text = "Current day reopen time";
            this.lblReopenTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edReopenTime
            // 
            this.edReopenTime.DbController = this.dbController;
            this.edReopenTime.DbFieldName = "REOPEN_24HOURS_CLOSING";
            this.edReopenTime.DbValue = 0;
            this.edReopenTime.EditValue = new System.DateTime(2004, 4, 4, 0, 0, 0, 0);
            this.edReopenTime.LabelControl = this.lblReopenTime;
            this.edReopenTime.Location = new System.Drawing.Point(113, priorityStep);
            this.edReopenTime.Name = "edReopenTime";
            this.edReopenTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),});
            this.edReopenTime.Properties.Mask.EditMask = "HH:mm";
            this.edReopenTime.Size = new System.Drawing.Size(54, 20);
            var toolTipTitleItem39 = new DevExpress.Utils.ToolTipTitleItem();
            var toolTipItem39 = new DevExpress.Utils.ToolTipItem();
            var superToolTip39 = new DevExpress.Utils.SuperToolTip();
            toolTipTitleItem39.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem39.Text = "Current day reopen time:";
            toolTipItem39.LeftIndent = 6;
            toolTipItem39.Text = "This field contains the number of minutes before expected end of day used by the system to give you a chance to reopen the till using the current bookkeeping date and not the next.";
            superToolTip39.Items.Add(toolTipTitleItem39);
            superToolTip39.Items.Add(toolTipItem39);
            this.edReopenTime.SuperTip = superToolTip39;
            this.edReopenTime.TabIndex = 24;
            this.edReopenTime.EditValueChanged += edReopenTime_EditValueChanged;
            // 
            // meClosingEstimation
            // 
            this.meClosingEstimation.Location = new System.Drawing.Point(193, 3);
            this.meClosingEstimation.Name = "meClosingEstimation";
            this.meClosingEstimation.Properties.ReadOnly = true;
            this.tableLayoutPanel1.SetRowSpan(this.meClosingEstimation, 5);
            this.meClosingEstimation.Size = new System.Drawing.Size(408, 99);
            this.meClosingEstimation.TabIndex = 25;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Appearance.Options.UseBackColor = true;
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(6, 34);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(107, 21);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(122, 32);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(222, 20);
            this.edDescription.TabIndex = 3;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCode.Appearance.Options.UseBackColor = true;
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(6, 11);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(107, 21);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(122, 9);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = DbSearchMode.Equal;
            this.edCode.Size = new System.Drawing.Size(134, 20);
            this.edCode.TabIndex = 1;
            // 
            // cbVisibilityCriteriaSearch
            // 
            this.cbVisibilityCriteriaSearch.AlphanumericSort = true;
            this.cbVisibilityCriteriaSearch.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "visibility_criteria.code,",
        "visibility_criteria.description,",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id",
        "WHERE",
        "  COALESCE (vc.apply_shoptills, 1) = 1",
        "!!FullAccessVisibilityTableFilter",
        ""};
            this.cbVisibilityCriteriaSearch.DbController = null;
            this.cbVisibilityCriteriaSearch.DbFieldName = null;
            this.cbVisibilityCriteriaSearch.EditWidth = 100;
            this.cbVisibilityCriteriaSearch.LabelControl = this.lblVisibilityCriteriaSearch;
            this.cbVisibilityCriteriaSearch.Location = new System.Drawing.Point(388, 12);
            this.cbVisibilityCriteriaSearch.Name = "cbVisibilityCriteriaSearch";
            this.cbVisibilityCriteriaSearch.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteriaSearch.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteriaSearch.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbVisibilityCriteriaSearch.Size = new System.Drawing.Size(206, 20);
            this.cbVisibilityCriteriaSearch.TabIndex = 27;
            this.cbVisibilityCriteriaSearch.ToOpenFormName = null;
            // 
            // lblVisibilityCriteriaSearch
            // 
            this.lblVisibilityCriteriaSearch.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteriaSearch.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteriaSearch.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteriaSearch.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblVisibilityCriteriaSearch.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteriaSearch.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblVisibilityCriteriaSearch.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteriaSearch.Location = new System.Drawing.Point(292, 9);
            this.lblVisibilityCriteriaSearch.Name = "lblVisibilityCriteriaSearch";
            this.lblVisibilityCriteriaSearch.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteriaSearch.Size = new System.Drawing.Size(91, 23);
            this.lblVisibilityCriteriaSearch.TabIndex = 26;
            this.lblVisibilityCriteriaSearch.Text = "Visibility criteria (search)";
            this.lblVisibilityCriteriaSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblNotes
            // 
            this.lblNotes.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblNotes.Appearance.Options.UseBackColor = true;
            this.lblNotes.Appearance.Options.UseTextOptions = true;
            this.lblNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNotes.Location = new System.Drawing.Point(6, 58);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNotes.Size = new System.Drawing.Size(107, 21);
            this.lblNotes.TabIndex = 4;
            this.lblNotes.Text = "Notes";
            this.lblNotes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edNotes
            // 
            this.edNotes.DbController = this.dbController;
            this.edNotes.DbFieldName = "NOTES1";
            this.edNotes.LabelControl = this.lblNotes;
            this.edNotes.Location = new System.Drawing.Point(122, 56);
            this.edNotes.Name = "edNotes";
            this.edNotes.SearchMode = DbSearchMode.Like;
            this.edNotes.Size = new System.Drawing.Size(222, 20);
            this.edNotes.TabIndex = 5;
            //
            // edNotes2
            //
            this.edNotes2.DbController = this.dbController;
            this.edNotes2.DbFieldName = "NOTES2";
            this.edNotes2.LabelControl = this.lblNotes;
            this.edNotes2.Location = new System.Drawing.Point(122, 79);
            this.edNotes2.Name = "edNotes2";
            this.edNotes2.SearchMode = DbSearchMode.Like;
            this.edNotes2.Size = new System.Drawing.Size(222, 20);
            this.edNotes2.TabIndex = 6;
            // 
            // frEndOfDay
            // 
            this.frEndOfDay.BackColor = Color.Red;
            this.frEndOfDay.DbController = this.dbController;
            this.frEndOfDay.DbFieldName = "END_OF_DAY_OFFSET";
            this.frEndOfDay.LabelControl = this.lblEndOfDay;
            this.frEndOfDay.Location = new System.Drawing.Point(388, 59);
            this.frEndOfDay.Name = "frEndOfDay";
            this.frEndOfDay.Size = new System.Drawing.Size(96, 21);
            this.frEndOfDay.TabIndex = 7;
            this.frEndOfDay.OnFieldChanged += this.frEndOfDay_OnFieldChanged;
            // 
            // tabVisibility
            // 
            this.tabVisibility.Controls.Add(this.lcShopTypes);
            this.tabVisibility.Name = "tabVisibility";
            this.tabVisibility.Size = new System.Drawing.Size(676, 418);
            this.tabVisibility.Text = "Shop types";
            // 
            // lcShopTypes
            // 
            this.lcShopTypes.Controls.Add(this.lblLocations);
            this.lcShopTypes.Controls.Add(this.cbLocation);
            this.lcShopTypes.Controls.Add(this.grdShopOwners);
            this.lcShopTypes.Controls.Add(this.grdShopTypes);
            this.lcShopTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcShopTypes.Location = new System.Drawing.Point(0, 0);
            this.lcShopTypes.Name = "lcShopTypes";
            this.lcShopTypes.Root = this.lcgShopTypes;
            this.lcShopTypes.Size = new System.Drawing.Size(676, 418);
            this.lcShopTypes.TabIndex = 0;
            // 
            // lblLocations
            // 
            this.lblLocations.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblLocations.Appearance.Options.UseBackColor = true;
            this.lblLocations.Appearance.Options.UseTextOptions = true;
            this.lblLocations.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLocations.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLocations.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblLocations.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLocations.Location = new System.Drawing.Point(10, 10);
            this.lblLocations.Name = "lblLocations";
            this.lblLocations.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLocations.Size = new System.Drawing.Size(76, 13);
            this.lblLocations.StyleController = this.lcShopTypes;
            this.lblLocations.TabIndex = 0;
            this.lblLocations.Text = "Location";
            this.lblLocations.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbLocation
            // 
            this.cbLocation.AlphanumericSort = true;
            this.cbLocation.ComboFillSql = new string[] {
        "SELECT id, code, description ",
        "FROM locations ",
        "!!LocationsFilter"};
            this.cbLocation.DbController = this.dbController;
            this.cbLocation.DbFieldName = "LOCATION_ID";
            this.cbLocation.EditWidth = 80;
            this.cbLocation.LabelControl = this.lblLocations;
            this.cbLocation.Location = new System.Drawing.Point(95, 5);
            this.cbLocation.Name = "cbLocation";
            this.cbLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbLocation.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbLocation.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbLocation.Size = new System.Drawing.Size(576, 20);
            this.cbLocation.StyleController = this.lcShopTypes;
            this.cbLocation.TabIndex = 1;
            this.cbLocation.ToOpenFormName = null;
            this.cbLocation.OnFieldChanged += this.cbLocation_OnFieldChanged;
            // 
            // grdShopOwners
            // 
            this.grdShopOwners.CanMerge = false;
            this.grdShopOwners.ChildGrids = new DbGrid[0];
            this.grdShopOwners.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("SHOP_OWNER_ID", "Shop owners", new string[] {
            "SELECT id,CAST(shop_owners.code AS VARCHAR(30))||' '||description",
            "FROM shop_owners",
            "ORDER BY code"}, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.grdShopOwners.DbController = this.dbController;
            this.grdShopOwners.DbTableName = "SHOPS_SHOP_OWNERS";
            this.grdShopOwners.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdShopOwners.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdShopOwners.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdShopOwners.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdShopOwners.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdShopOwners.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdShopOwners.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdShopOwners.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdShopOwners.ForeignKeyField = "SHOP_ID";
            this.grdShopOwners.Location = new System.Drawing.Point(5, 198);
            this.grdShopOwners.MainView = this.vwShopOwners;
            this.grdShopOwners.Name = "grdShopOwners";
            this.grdShopOwners.OrderBy = "shop_owners.code";
            this.grdShopOwners.Size = new System.Drawing.Size(666, 215);
            this.grdShopOwners.TabIndex = 3;
            this.grdShopOwners.UseEmbeddedNavigator = true;
            this.grdShopOwners.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwShopOwners});
            this.grdShopOwners.Leave += new System.EventHandler(this.grdShopOwners_Leave);
            // 
            // vwShopOwners
            // 
            this.vwShopOwners.GridControl = this.grdShopOwners;
            this.vwShopOwners.Name = "vwShopOwners";
            this.vwShopOwners.OptionsCustomization.AllowFilter = false;
            this.vwShopOwners.OptionsCustomization.AllowGroup = false;
            this.vwShopOwners.OptionsMenu.EnableColumnMenu = false;
            this.vwShopOwners.OptionsMenu.EnableFooterMenu = false;
            this.vwShopOwners.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwShopOwners.OptionsView.EnableAppearanceEvenRow = true;
            this.vwShopOwners.OptionsView.EnableAppearanceOddRow = true;
            this.vwShopOwners.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwShopOwners.OptionsView.ShowGroupPanel = false;
            // 
            // grdShopTypes
            // 
            this.grdShopTypes.CanMerge = false;
            this.grdShopTypes.ChildGrids = new DbGrid[0];
            this.grdShopTypes.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("SHOP_TYPE_ID", "Shop types", new string[] {
            "SELECT id, CAST(shop_types.code AS VARCHAR(30))||' '||description",
            "FROM shop_types"}, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.grdShopTypes.DbController = this.dbController;
            this.grdShopTypes.DbTableName = "SHOPS_SHOP_TYPES";
            this.grdShopTypes.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdShopTypes.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdShopTypes.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdShopTypes.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdShopTypes.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdShopTypes.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdShopTypes.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdShopTypes.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdShopTypes.ForeignKeyField = "SHOP_ID";
            this.grdShopTypes.Location = new System.Drawing.Point(5, 32);
            this.grdShopTypes.MainView = this.vwShopTypes;
            this.grdShopTypes.Name = "grdShopTypes";
            this.grdShopTypes.OrderBy = "shop_types.code";
            this.grdShopTypes.Size = new System.Drawing.Size(666, 156);
            this.grdShopTypes.TabIndex = 2;
            this.grdShopTypes.UseEmbeddedNavigator = true;
            this.grdShopTypes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwShopTypes});
            this.grdShopTypes.Leave += new System.EventHandler(this.grdShopTypes_Leave);
            // 
            // vwShopTypes
            // 
            this.vwShopTypes.GridControl = this.grdShopTypes;
            this.vwShopTypes.Name = "vwShopTypes";
            this.vwShopTypes.OptionsCustomization.AllowFilter = false;
            this.vwShopTypes.OptionsCustomization.AllowGroup = false;
            this.vwShopTypes.OptionsMenu.EnableColumnMenu = false;
            this.vwShopTypes.OptionsMenu.EnableFooterMenu = false;
            this.vwShopTypes.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwShopTypes.OptionsView.EnableAppearanceEvenRow = true;
            this.vwShopTypes.OptionsView.EnableAppearanceOddRow = true;
            this.vwShopTypes.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwShopTypes.OptionsView.ShowGroupPanel = false;
            // 
            // lcgShopTypes
            // 
            this.lcgShopTypes.CustomizationFormText = "Shop Types";
            this.lcgShopTypes.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgShopTypes.GroupBordersVisible = false;
            this.lcgShopTypes.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciShopTypes,
            this.lciShopOwners,
            this.lciLocation,
            this.lciLocationLabel});
            this.lcgShopTypes.Name = "lcgShopTypes";
            this.lcgShopTypes.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.lcgShopTypes.Size = new System.Drawing.Size(676, 418);
            this.lcgShopTypes.Text = "Shop Types";
            this.lcgShopTypes.TextVisible = false;
            // 
            // lciShopTypes
            // 
            this.lciShopTypes.Control = this.grdShopTypes;
            this.lciShopTypes.CustomizationFormText = "Shop types";
            this.lciShopTypes.Location = new System.Drawing.Point(0, 27);
            this.lciShopTypes.Name = "lciShopTypes";
            this.lciShopTypes.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            this.lciShopTypes.Size = new System.Drawing.Size(670, 166);
            this.lciShopTypes.Text = "Shop types";
            this.lciShopTypes.TextSize = new System.Drawing.Size(0, 0);
            this.lciShopTypes.TextVisible = false;
            // 
            // lciShopOwners
            // 
            this.lciShopOwners.Control = this.grdShopOwners;
            this.lciShopOwners.CustomizationFormText = "Shop Owners";
            this.lciShopOwners.Location = new System.Drawing.Point(0, 193);
            this.lciShopOwners.Name = "lciShopOwners";
            this.lciShopOwners.Size = new System.Drawing.Size(670, 219);
            this.lciShopOwners.Text = "Shop Owners";
            this.lciShopOwners.TextSize = new System.Drawing.Size(0, 0);
            this.lciShopOwners.TextVisible = false;
            // 
            // lciLocation
            // 
            this.lciLocation.Control = this.cbLocation;
            this.lciLocation.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.lciLocation.CustomizationFormText = "Location";
            this.lciLocation.FillControlToClientArea = false;
            this.lciLocation.Location = new System.Drawing.Point(90, 0);
            this.lciLocation.Name = "lciLocation";
            this.lciLocation.Size = new System.Drawing.Size(580, 27);
            this.lciLocation.Text = "Location";
            this.lciLocation.TextSize = new System.Drawing.Size(0, 0);
            this.lciLocation.TextVisible = false;
            // 
            // lciLocationLabel
            // 
            this.lciLocationLabel.Control = this.lblLocations;
            this.lciLocationLabel.CustomizationFormText = "Location";
            this.lciLocationLabel.Location = new System.Drawing.Point(0, 0);
            this.lciLocationLabel.Name = "lciLocationLabel";
            this.lciLocationLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(7, 7, 7, 7);
            this.lciLocationLabel.Size = new System.Drawing.Size(90, 27);
            this.lciLocationLabel.Text = "Location";
            this.lciLocationLabel.TextSize = new System.Drawing.Size(0, 0);
            this.lciLocationLabel.TextVisible = false;
            // 
            // tabScheduledConversions
            // 
            this.tabScheduledConversions.Controls.Add(this.lcScheduledConversions);
            this.tabScheduledConversions.Name = "tabScheduledConversions";
            this.tabScheduledConversions.Size = new System.Drawing.Size(676, 418);
            this.tabScheduledConversions.Text = "Scheduled conversions";
            // 
            // lcScheduledConversions
            // 
            this.lcScheduledConversions.Controls.Add(this.grdAbcConversions);
            this.lcScheduledConversions.Controls.Add(this.grdPricelevelConversions);
            this.lcScheduledConversions.Controls.Add(this.grdSubsidyConversions);
            this.lcScheduledConversions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcScheduledConversions.Location = new System.Drawing.Point(0, 0);
            this.lcScheduledConversions.Name = "lcScheduledConversions";
            this.lcScheduledConversions.Root = this.lcgScheduledConversions;
            this.lcScheduledConversions.Size = new System.Drawing.Size(676, 418);
            this.lcScheduledConversions.TabIndex = 0;
            // 
            // grdAbcConversions
            // 
            this.grdAbcConversions.CanMerge = true;
            this.grdAbcConversions.ChildGrids = new DbGrid[0];
            this.grdAbcConversions.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("DAY_OF_WEEK", "Day of week", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, new QUAVORIX.Admin.Components.ComboItem[] {
                    new QUAVORIX.Admin.Components.ComboItem(10, "Everyday"),
                    new QUAVORIX.Admin.Components.ComboItem(1, "Monday"),
                    new QUAVORIX.Admin.Components.ComboItem(2, "Tuesday"),
                    new QUAVORIX.Admin.Components.ComboItem(3, "Wednesday"),
                    new QUAVORIX.Admin.Components.ComboItem(4, "Thursday"),
                    new QUAVORIX.Admin.Components.ComboItem(5, "Friday"),
                    new QUAVORIX.Admin.Components.ComboItem(6, "Saturday"),
                    new QUAVORIX.Admin.Components.ComboItem(7, "Sunday"),
                    new QUAVORIX.Admin.Components.ComboItem(8, "Monday/Friday"),
                    new QUAVORIX.Admin.Components.ComboItem(9, "Weekend")}, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new GridColumnData("START_TIME", "From time", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("END_TIME", "To time", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("FROM_ABC_ID", "From abc", new string[] {
                "SELECT ",
                "abc_fr.id,",
                "CAST(abc_fr.code AS VARCHAR(30))||' '||abc_fr.description",
                "FROM abc abc_fr",
                "WHERE 1=1",
                "!!ShopAbcAreasFilter",
                "ORDER BY abc_fr.code"}, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("TO_ABC_ID", "To abc", new string[] {
                "SELECT ",
                "abc_to.id,",
                "CAST(abc_to.code AS VARCHAR(30))||' '||abc_to.description",
                "FROM abc abc_to",
                "WHERE 1 = 1 ",
                "!!ShopAbcAreasFilter",
                "ORDER BY abc_to.code"}, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.grdAbcConversions.DbController = this.dbController;
            this.grdAbcConversions.DbTableName = "ABC_CONVERSIONS";
            this.grdAbcConversions.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdAbcConversions.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdAbcConversions.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdAbcConversions.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdAbcConversions.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdAbcConversions.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdAbcConversions.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdAbcConversions.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdAbcConversions.ForeignKeyField = "SHOP_ID";
            this.grdAbcConversions.Location = new System.Drawing.Point(5, 280);
            this.grdAbcConversions.MainView = this.vwAbcConversions;
            this.grdAbcConversions.Name = "grdAbcConversions";
            this.grdAbcConversions.OrderBy = "day_of_week,start_time,abc_fr.code";
            this.grdAbcConversions.Size = new System.Drawing.Size(666, 133);
            this.grdAbcConversions.TabIndex = 2;
            this.grdAbcConversions.UseEmbeddedNavigator = true;
            this.grdAbcConversions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwAbcConversions});
            // 
            // vwAbcConversions
            // 
            this.vwAbcConversions.GridControl = this.grdAbcConversions;
            this.vwAbcConversions.Name = "vwAbcConversions";
            this.vwAbcConversions.OptionsCustomization.AllowFilter = false;
            this.vwAbcConversions.OptionsCustomization.AllowGroup = false;
            this.vwAbcConversions.OptionsMenu.EnableColumnMenu = false;
            this.vwAbcConversions.OptionsMenu.EnableFooterMenu = false;
            this.vwAbcConversions.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwAbcConversions.OptionsView.EnableAppearanceEvenRow = true;
            this.vwAbcConversions.OptionsView.EnableAppearanceOddRow = true;
            this.vwAbcConversions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwAbcConversions.OptionsView.ShowGroupPanel = false;
            // 
            // grdPricelevelConversions
            // 
            this.grdPricelevelConversions.CanMerge = true;
            this.grdPricelevelConversions.ChildGrids = new DbGrid[0];
            this.grdPricelevelConversions.DbColumns.AddRange(new GridColumnData[] {
                new GridColumnData("DAY_OF_WEEK", "Day of week", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(10, "Everyday"),
                        new QUAVORIX.Admin.Components.ComboItem(1, "Monday"),
                        new QUAVORIX.Admin.Components.ComboItem(2, "Tuesday"),
                        new QUAVORIX.Admin.Components.ComboItem(3, "Wednesday"),
                        new QUAVORIX.Admin.Components.ComboItem(4, "Thursday"),
                        new QUAVORIX.Admin.Components.ComboItem(5, "Friday"),
                        new QUAVORIX.Admin.Components.ComboItem(6, "Saturday"),
                        new QUAVORIX.Admin.Components.ComboItem(7, "Sunday"),
                        new QUAVORIX.Admin.Components.ComboItem(8, "Monday/Friday"),
                        new QUAVORIX.Admin.Components.ComboItem(9, "Weekend")}, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
                new GridColumnData("START_TIME", "From time", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("END_TIME", "To time", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("FROM_PRICELEVEL_ID", "From pricelevel", new string[] {
                    "SELECT ",
                    "pricelevel_fr.id,",
                    "pricelevel_fr.code,",
                    "COALESCE(lolfr1.description, lslfr1.description, pricelevel_fr.description)",
                    "FROM pricelevels pricelevel_fr",
                    "LEFT JOIN lan_pricelevels lolfr1 ON (lolfr1.field_name = 'DESCRIPTION' AND lolfr1.language_id = !!CurrentLanguageID AND lolfr1.parent_id = pricelevel_fr.id)",
                    "LEFT JOIN lan_pricelevels lslfr1 ON (lslfr1.field_name = 'DESCRIPTION' AND lslfr1.language_id = !!MainLanguageID AND lslfr1.parent_id = pricelevel_fr.id)",
                    "WHERE 1=1",
                    "!!ShopPricelevelFilter"}, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("TO_PRICELEVEL_ID", "To pricelevel", new string[] {
                    "SELECT ",
                    "pricelevel_to.id,",
                    "pricelevel_to.code,",
                    "COALESCE(lolto1.description, lslto1.description, pricelevel_to.description)",
                    "FROM pricelevels pricelevel_to",
                    "LEFT JOIN lan_pricelevels lolto1 ON (lolto1.field_name = 'DESCRIPTION' AND lolto1.language_id = !!CurrentLanguageID AND lolto1.parent_id = pricelevel_to.id)",
                    "LEFT JOIN lan_pricelevels lslto1 ON (lslto1.field_name = 'DESCRIPTION' AND lslto1.language_id = !!MainLanguageID AND lslto1.parent_id = pricelevel_to.id)",
                    "WHERE 1 = 1 ",
                    "!!ShopPricelevelFilter",
                    "ORDER BY pricelevel_to.code"}, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.grdPricelevelConversions.DbController = this.dbController;
            this.grdPricelevelConversions.DbTableName = "PRICELEVEL_CONVERSIONS";
            this.grdPricelevelConversions.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdPricelevelConversions.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdPricelevelConversions.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdPricelevelConversions.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdPricelevelConversions.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdPricelevelConversions.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdPricelevelConversions.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdPricelevelConversions.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPricelevelConversions.ForeignKeyField = "SHOP_ID";
            this.grdPricelevelConversions.Location = new System.Drawing.Point(5, 5);
            this.grdPricelevelConversions.MainView = this.vwPricelevelConversions;
            this.grdPricelevelConversions.Name = "grdPricelevelConversions";
            this.grdPricelevelConversions.OrderBy = "day_of_week,start_time,pricelevel_fr.code";
            this.grdPricelevelConversions.Size = new System.Drawing.Size(666, 134);
            this.grdPricelevelConversions.TabIndex = 0;
            this.grdPricelevelConversions.UseEmbeddedNavigator = true;
            this.grdPricelevelConversions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPricelevelConversions});
            // 
            // vwPricelevelConversions
            // 
            this.vwPricelevelConversions.GridControl = this.grdPricelevelConversions;
            this.vwPricelevelConversions.Name = "vwPricelevelConversions";
            this.vwPricelevelConversions.OptionsCustomization.AllowFilter = false;
            this.vwPricelevelConversions.OptionsCustomization.AllowGroup = false;
            this.vwPricelevelConversions.OptionsMenu.EnableColumnMenu = false;
            this.vwPricelevelConversions.OptionsMenu.EnableFooterMenu = false;
            this.vwPricelevelConversions.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwPricelevelConversions.OptionsView.EnableAppearanceEvenRow = true;
            this.vwPricelevelConversions.OptionsView.EnableAppearanceOddRow = true;
        }
    }
}
