/*
 * Configures the shop form's grids, address, VAT, cash-flow and customer fields, mostly bound
 * through dbController.
 */
using System;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin
{
    public partial class ShopsForm : QUAVORIX.Admin.Components.FormBase
    {
        /// <summary>
        /// Needs the controls already constructed, since it only sets properties on existing
        /// fields.
        /// </summary>
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShopsForm));
            this.gvwPLChain.Appearance.Preview.BackColor = System.Drawing.Color.White;
            this.gvwPLChain.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
            this.gvwPLChain.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
            this.gvwPLChain.Appearance.Preview.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.Preview.Options.UseForeColor = true;
            this.gvwPLChain.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.gvwPLChain.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.gvwPLChain.Appearance.Row.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.Row.Options.UseFont = true;
            this.gvwPLChain.Appearance.Row.Options.UseForeColor = true;
            this.gvwPLChain.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
            this.gvwPLChain.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.gvwPLChain.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
            this.gvwPLChain.Appearance.RowSeparator.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.RowSeparator.Options.UseFont = true;
            this.gvwPLChain.Appearance.RowSeparator.Options.UseForeColor = true;
            this.gvwPLChain.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
            this.gvwPLChain.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.gvwPLChain.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.SelectedRow.Options.UseFont = true;
            this.gvwPLChain.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gvwPLChain.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
            this.gvwPLChain.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
            this.gvwPLChain.Appearance.VertLine.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.VertLine.Options.UseForeColor = true;
            this.gvwPLChain.GridControl = this.grdPLChain;
            this.gvwPLChain.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Count, "", null, "(Alternative pricelevels: {0})")});
            this.gvwPLChain.Name = "gvwPLChain";
            this.gvwPLChain.OptionsBehavior.AutoExpandAllGroups = true;
            this.gvwPLChain.OptionsBehavior.Editable = false;
            this.gvwPLChain.OptionsCustomization.AllowColumnMoving = false;
            this.gvwPLChain.OptionsCustomization.AllowFilter = false;
            this.gvwPLChain.OptionsCustomization.AllowGroup = false;
            this.gvwPLChain.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvwPLChain.OptionsCustomization.AllowSort = false;
            this.gvwPLChain.OptionsMenu.EnableColumnMenu = false;
            this.gvwPLChain.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvwPLChain.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvwPLChain.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gvwPLChain.OptionsView.ShowGroupPanel = false;
            this.tabAbcItemsOverrides.Controls.Add(this.grdAbcItemsOverrides);
            this.tabAbcItemsOverrides.Name = "tabAbcItemsOverrides";
            this.tabAbcItemsOverrides.Size = new System.Drawing.Size(676, 418);
            this.tabAbcItemsOverrides.Text = "Abc items overrides";
            // 
            // grdAbcItemsOverrides
            // 
            this.grdAbcItemsOverrides.CanMerge = false;
            this.grdAbcItemsOverrides.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdAbcItemsOverrides.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("ABC_DESC", "Abc", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "\'\' AS ABC_DESC"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("FUNCTION_DESC", "Function", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "\'\' AS FUNCTION_DESC"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ITEM_DESC", "Item", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "\'\' AS ITEM_DESC"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("GROUP_DESC", "Group", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "\'\' AS GROUP_DESC"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("BASE_ITEM_ORDER", "Base order", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "NULL AS BASE_ITEM_ORDER"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, true, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ITEM_ORDER", "Order", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DEFAULT_ORDER", "Default order", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "0 AS DEFAULT_ORDER"}, System.Drawing.Color.Gold, QUAVORIX.Admin.Components.GridColumnFieldTypes.Bool, true, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdAbcItemsOverrides.DbController = this.dbController;
            this.grdAbcItemsOverrides.DbTableName = "ABC_ITEM_OVERRIDES";
            this.grdAbcItemsOverrides.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdAbcItemsOverrides.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdAbcItemsOverrides.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdAbcItemsOverrides.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdAbcItemsOverrides.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdAbcItemsOverrides.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdAbcItemsOverrides.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdAbcItemsOverrides.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdAbcItemsOverrides.ForeignKeyField = "SHOP_ID";
            this.grdAbcItemsOverrides.Location = new System.Drawing.Point(4, 2);
            this.grdAbcItemsOverrides.MainView = this.vwAbcItemsOverrides;
            this.grdAbcItemsOverrides.Name = "grdAbcItemsOverrides";
            this.grdAbcItemsOverrides.Size = new System.Drawing.Size(669, 413);
            this.grdAbcItemsOverrides.TabIndex = 0;
            this.grdAbcItemsOverrides.UseEmbeddedNavigator = true;
            this.grdAbcItemsOverrides.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwAbcItemsOverrides});
            // 
            // vwAbcItemsOverrides
            // 
            this.vwAbcItemsOverrides.GridControl = this.grdAbcItemsOverrides;
            this.vwAbcItemsOverrides.Name = "vwAbcItemsOverrides";
            this.vwAbcItemsOverrides.OptionsBehavior.AutoExpandAllGroups = true;
            this.vwAbcItemsOverrides.OptionsView.ShowGroupPanel = false;
            this.vwAbcItemsOverrides.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.vwAbcItemsOverrides_ShowingEditor);
            this.vwAbcItemsOverrides.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwAbcItemsOverrides_CellValueChanged);
            this.tabAdditionalDefinitions.Controls.Add(this.lblDefaultVat);
            this.tabAdditionalDefinitions.Controls.Add(this.cbDefaultVat);
            this.tabAdditionalDefinitions.Controls.Add(this.grpCashFlows);
            this.tabAdditionalDefinitions.Controls.Add(this.lblNAFNumber);
            this.tabAdditionalDefinitions.Controls.Add(this.edNAFNumber);
            this.tabAdditionalDefinitions.Controls.Add(this.lblTVANumber);
            this.tabAdditionalDefinitions.Controls.Add(this.lblSiretNumber);
            this.tabAdditionalDefinitions.Controls.Add(this.lblCompany);
            this.tabAdditionalDefinitions.Controls.Add(this.edTVANumber);
            this.tabAdditionalDefinitions.Controls.Add(this.edSiretNumber);
            this.tabAdditionalDefinitions.Controls.Add(this.edCompany);
            this.tabAdditionalDefinitions.Controls.Add(this.lblCountry);
            this.tabAdditionalDefinitions.Controls.Add(this.edCountry);
            this.tabAdditionalDefinitions.Controls.Add(this.lblZipCode);
            this.tabAdditionalDefinitions.Controls.Add(this.edZipCode);
            this.tabAdditionalDefinitions.Controls.Add(this.lblCity);
            this.tabAdditionalDefinitions.Controls.Add(this.edCity);
            this.tabAdditionalDefinitions.Controls.Add(this.lblAddress);
            this.tabAdditionalDefinitions.Controls.Add(this.edAddress);
            this.tabAdditionalDefinitions.Name = "tabAdditionalDefinitions";
            this.tabAdditionalDefinitions.Size = new System.Drawing.Size(676, 418);
            this.tabAdditionalDefinitions.Text = "Additional definitions";
            // 
            // lblDefaultVat
            // 
            this.lblDefaultVat.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDefaultVat.Appearance.Options.UseBackColor = true;
            this.lblDefaultVat.Appearance.Options.UseTextOptions = true;
            this.lblDefaultVat.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDefaultVat.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDefaultVat.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDefaultVat.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDefaultVat.Location = new System.Drawing.Point(8, 221);
            this.lblDefaultVat.Name = "lblDefaultVat";
            this.lblDefaultVat.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDefaultVat.Size = new System.Drawing.Size(96, 21);
            this.lblDefaultVat.TabIndex = 18;
            this.lblDefaultVat.Text = "Default VAT";
            this.lblDefaultVat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbDefaultVat
            // 
            this.cbDefaultVat.ComboFillSql = new string[] {
        "SELECT ",
        "v.id,",
        "CAST(v.code AS VARCHAR(30))||\' \'||COALESCE(lol.description, lsl.description, v.de" +
            "scription, CAST(v.vat_percent AS VARCHAR(20)))",
        "FROM vats v",
        "LEFT JOIN lan_vats lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !" +
            "!CurrentLanguageID AND lol.parent_id = v.id)",
        "LEFT JOIN lan_vats lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!" +
            "MainLanguageID AND lsl.parent_id = v.id)",
        "WHERE 1=1",
        "!!VisibilityChildFilter ",
        "!!ShopVatFilter ",
        "ORDER BY v.code"};
            this.cbDefaultVat.DbController = this.dbController;
            this.cbDefaultVat.DbFieldName = "DEFAULT_VAT_ID";
            this.cbDefaultVat.LabelControl = this.lblDefaultVat;
            this.cbDefaultVat.Location = new System.Drawing.Point(110, 222);
            this.cbDefaultVat.Name = "cbDefaultVat";
            this.cbDefaultVat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDefaultVat.Properties.PopupSizeable = true;
            this.cbDefaultVat.Size = new System.Drawing.Size(236, 20);
            this.cbDefaultVat.TabIndex = 7;

            // 
            // grpCashFlows
            // 
            this.grpCashFlows.Controls.Add(this.edtCashFlowEnabled);
            this.grpCashFlows.Controls.Add(this.chkCashFlowsEnabled);
            this.grpCashFlows.Controls.Add(this.edtCashFlowScheduledTime);
            this.grpCashFlows.Controls.Add(this.lblCashFlowMonthDay);
            this.grpCashFlows.Controls.Add(this.cbCashFlowMonthDay);
            this.grpCashFlows.Controls.Add(this.lblCashFlowScheduledTime);
            this.grpCashFlows.Controls.Add(this.lblCashFlowWeekDay);
            this.grpCashFlows.Controls.Add(this.cbCashFlowWeekDay);
            this.grpCashFlows.Controls.Add(this.lblCashFlowYearDay);
            this.grpCashFlows.Controls.Add(this.edtCashFlowYearDay);
            this.grpCashFlows.Controls.Add(this.frCashFlowYearDay);
            this.grpCashFlows.Location = new System.Drawing.Point(363, 10);
            this.grpCashFlows.MaximumSize = new System.Drawing.Size(249, 160);
            this.grpCashFlows.MinimumSize = new System.Drawing.Size(249, 160);
            this.grpCashFlows.Name = "grpCashFlows";
            this.grpCashFlows.Size = new System.Drawing.Size(249, 160);
            this.grpCashFlows.TabIndex = 16;
            this.grpCashFlows.Text = "Cash flows";
            // 
            // edtCashFlowEnabled
            // 
            this.edtCashFlowEnabled.DbController = this.dbController;
            this.edtCashFlowEnabled.DbFieldName = "CASHFLOW_ENABLE_TIME";
            this.edtCashFlowEnabled.DbValue = ((object)(resources.GetObject("edtCashFlowEnabled.DbValue")));
            this.edtCashFlowEnabled.EditValue = null;
            this.edtCashFlowEnabled.Enabled = false;
            this.edtCashFlowEnabled.Location = new System.Drawing.Point(140, 24);
            this.edtCashFlowEnabled.Name = "edtCashFlowEnabled";
            this.edtCashFlowEnabled.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edtCashFlowEnabled.Properties.DisplayFormat.FormatString = "G";
            this.edtCashFlowEnabled.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edtCashFlowEnabled.Properties.Mask.BeepOnError = true;
            this.edtCashFlowEnabled.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edtCashFlowEnabled.Properties.NullDate = "";
            this.edtCashFlowEnabled.Properties.ReadOnly = true;
            this.edtCashFlowEnabled.Size = new System.Drawing.Size(100, 20);
            this.edtCashFlowEnabled.TabIndex = 10;
            // 
            // chkCashFlowsEnabled
            // 
            this.chkCashFlowsEnabled.DbController = this.dbController;
            this.chkCashFlowsEnabled.DbFieldName = "CASHFLOW_ENABLED";
            this.chkCashFlowsEnabled.Location = new System.Drawing.Point(9, 26);
            this.chkCashFlowsEnabled.Name = "chkCashFlowsEnabled";
            this.chkCashFlowsEnabled.Properties.Caption = "Enabled";
            this.chkCashFlowsEnabled.Size = new System.Drawing.Size(116, 20);
            this.chkCashFlowsEnabled.TabIndex = 0;
            this.chkCashFlowsEnabled.CheckedChanged += new System.EventHandler(this.chkCashFlowsEnabled_CheckedChanged);
            // 
            // edtCashFlowScheduledTime
            // 
            this.edtCashFlowScheduledTime.DbController = this.dbController;
            this.edtCashFlowScheduledTime.DbFieldName = "CASHFLOW_TIME";
            this.edtCashFlowScheduledTime.DbValue = 0;
            this.edtCashFlowScheduledTime.EditValue = new System.DateTime(2016, 9, 28, 0, 0, 0, 0);
            this.edtCashFlowScheduledTime.Enabled = false;
            this.edtCashFlowScheduledTime.LabelControl = this.lblCashFlowScheduledTime;
            this.edtCashFlowScheduledTime.Location = new System.Drawing.Point(140, 50);
            this.edtCashFlowScheduledTime.Name = "edtCashFlowScheduledTime";
            this.edtCashFlowScheduledTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edtCashFlowScheduledTime.Properties.Mask.EditMask = "HH:mm";
            this.edtCashFlowScheduledTime.Size = new System.Drawing.Size(52, 20);
            this.edtCashFlowScheduledTime.TabIndex = 11;
            // 
            // lblCashFlowScheduledTime
            // 
            this.lblCashFlowScheduledTime.Appearance.Options.UseTextOptions = true;
            this.lblCashFlowScheduledTime.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCashFlowScheduledTime.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCashFlowScheduledTime.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCashFlowScheduledTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCashFlowScheduledTime.Location = new System.Drawing.Point(9, 47);
            this.lblCashFlowScheduledTime.Name = "lblCashFlowScheduledTime";
            this.lblCashFlowScheduledTime.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCashFlowScheduledTime.Size = new System.Drawing.Size(125, 26);
            this.lblCashFlowScheduledTime.TabIndex = 2;
            this.lblCashFlowScheduledTime.Text = "Closing time";
            this.lblCashFlowScheduledTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCashFlowMonthDay
            // 
            this.lblCashFlowMonthDay.Appearance.Options.UseTextOptions = true;
            this.lblCashFlowMonthDay.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCashFlowMonthDay.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCashFlowMonthDay.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCashFlowMonthDay.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCashFlowMonthDay.Location = new System.Drawing.Point(9, 99);
            this.lblCashFlowMonthDay.Name = "lblCashFlowMonthDay";
            this.lblCashFlowMonthDay.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCashFlowMonthDay.Size = new System.Drawing.Size(125, 26);
            this.lblCashFlowMonthDay.TabIndex = 6;
            this.lblCashFlowMonthDay.Text = "Monthly closing day";
            this.lblCashFlowMonthDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbCashFlowMonthDay
            // 
            this.cbCashFlowMonthDay.ComboFillSql = null;
            this.cbCashFlowMonthDay.DbController = this.dbController;
            this.cbCashFlowMonthDay.DbFieldName = "CASHFLOW_MONTHLY_DAY";
            this.cbCashFlowMonthDay.Enabled = false;
            this.cbCashFlowMonthDay.LabelControl = this.lblCashFlowMonthDay;
            this.cbCashFlowMonthDay.Location = new System.Drawing.Point(140, 102);
            this.cbCashFlowMonthDay.Name = "cbCashFlowMonthDay";
            this.cbCashFlowMonthDay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCashFlowMonthDay.Properties.PopupSizeable = true;
            this.cbCashFlowMonthDay.Size = new System.Drawing.Size(52, 20);
            this.cbCashFlowMonthDay.TabIndex = 13;
            // 
            // lblCashFlowWeekDay
            // 
            this.lblCashFlowWeekDay.Appearance.Options.UseTextOptions = true;
            this.lblCashFlowWeekDay.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCashFlowWeekDay.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCashFlowWeekDay.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCashFlowWeekDay.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCashFlowWeekDay.Location = new System.Drawing.Point(9, 73);
            this.lblCashFlowWeekDay.Name = "lblCashFlowWeekDay";
            this.lblCashFlowWeekDay.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCashFlowWeekDay.Size = new System.Drawing.Size(125, 26);
            this.lblCashFlowWeekDay.TabIndex = 4;
            this.lblCashFlowWeekDay.Text = "Weekly closing day";
            this.lblCashFlowWeekDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbCashFlowWeekDay
            // 
            this.cbCashFlowWeekDay.ComboFillSql = null;
            this.cbCashFlowWeekDay.DbController = this.dbController;
            this.cbCashFlowWeekDay.DbFieldName = "CASHFLOW_WEEKLY_DAY";
            this.cbCashFlowWeekDay.Enabled = false;
            this.cbCashFlowWeekDay.LabelControl = this.lblCashFlowWeekDay;
            this.cbCashFlowWeekDay.Location = new System.Drawing.Point(140, 76);
            this.cbCashFlowWeekDay.Name = "cbCashFlowWeekDay";
            this.cbCashFlowWeekDay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCashFlowWeekDay.Properties.PopupSizeable = true;
            this.cbCashFlowWeekDay.Size = new System.Drawing.Size(100, 20);
            this.cbCashFlowWeekDay.TabIndex = 12;
            // 
            // lblCashFlowYearDay
            // 
            this.lblCashFlowYearDay.Appearance.Options.UseTextOptions = true;
            this.lblCashFlowYearDay.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCashFlowYearDay.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCashFlowYearDay.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCashFlowYearDay.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCashFlowYearDay.Location = new System.Drawing.Point(9, 125);
            this.lblCashFlowYearDay.Name = "lblCashFlowYearDay";
            this.lblCashFlowYearDay.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCashFlowYearDay.Size = new System.Drawing.Size(125, 26);
            this.lblCashFlowYearDay.TabIndex = 8;
            this.lblCashFlowYearDay.Text = "Yearly closing day";
            this.lblCashFlowYearDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edtCashFlowYearDay
            // 
            this.edtCashFlowYearDay.DbController = null;
            this.edtCashFlowYearDay.DbFieldName = "";
            this.edtCashFlowYearDay.DbValue = ((object)(resources.GetObject("edtCashFlowYearDay.DbValue")));
            this.edtCashFlowYearDay.EditValue = null;
            this.edtCashFlowYearDay.Enabled = false;
            this.edtCashFlowYearDay.LabelControl = this.lblCashFlowYearDay;
            this.edtCashFlowYearDay.Location = new System.Drawing.Point(140, 128);
            this.edtCashFlowYearDay.Name = "edtCashFlowYearDay";
            this.edtCashFlowYearDay.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edtCashFlowYearDay.Properties.DisplayFormat.FormatString = "dd.MM";
            this.edtCashFlowYearDay.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edtCashFlowYearDay.Properties.Mask.BeepOnError = true;
            this.edtCashFlowYearDay.Properties.Mask.EditMask = "dd.MM";
            this.edtCashFlowYearDay.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edtCashFlowYearDay.Properties.NullDate = "";
            this.edtCashFlowYearDay.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.edtCashFlowYearDay.Size = new System.Drawing.Size(52, 20);
            this.edtCashFlowYearDay.TabIndex = 14;
            this.edtCashFlowYearDay.EditValueChanged += new System.EventHandler(this.edtCashFlowYearDay_EditValueChanged);
            this.edtCashFlowYearDay.Validating += new System.ComponentModel.CancelEventHandler(this.edtCashFlowYearDay_Validating);
            // 
            // frCashFlowYearDay
            // 
            this.frCashFlowYearDay.BackColor = System.Drawing.Color.Red;
            this.frCashFlowYearDay.DbController = this.dbController;
            this.frCashFlowYearDay.DbFieldName = "CASHFLOW_ANNUAL_DAY";
            this.frCashFlowYearDay.LabelControl = this.lblCashFlowYearDay;
            this.frCashFlowYearDay.Location = new System.Drawing.Point(196, 129);
            this.frCashFlowYearDay.Name = "frCashFlowYearDay";
            this.frCashFlowYearDay.Size = new System.Drawing.Size(44, 19);
            this.frCashFlowYearDay.TabIndex = 10;
            this.frCashFlowYearDay.OnFieldChanged += new QUAVORIX.Admin.Components.FieldChanged(this.frCashFlowYearDay_OnFieldChanged);
            // 
            // lblNAFNumber
            // 
            this.lblNAFNumber.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblNAFNumber.Appearance.Options.UseBackColor = true;
            this.lblNAFNumber.Appearance.Options.UseTextOptions = true;
            this.lblNAFNumber.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNAFNumber.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNAFNumber.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblNAFNumber.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblNAFNumber.Location = new System.Drawing.Point(8, 291);
            this.lblNAFNumber.Name = "lblNAFNumber";
            this.lblNAFNumber.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNAFNumber.Size = new System.Drawing.Size(96, 21);
            this.lblNAFNumber.TabIndex = 6;
            this.lblNAFNumber.Text = "NAF code";
            this.lblNAFNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edNAFNumber
            // 
            this.edNAFNumber.DbController = this.dbController;
            this.edNAFNumber.DbFieldName = "NAF_CODE";
            this.edNAFNumber.LabelControl = this.lblNAFNumber;
            this.edNAFNumber.Location = new System.Drawing.Point(110, 292);
            this.edNAFNumber.Name = "edNAFNumber";
            this.edNAFNumber.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edNAFNumber.Size = new System.Drawing.Size(83, 20);
            this.edNAFNumber.TabIndex = 9;
            // 
            // lblTVANumber
            // 
            this.lblTVANumber.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTVANumber.Appearance.Options.UseBackColor = true;
            this.lblTVANumber.Appearance.Options.UseTextOptions = true;
            this.lblTVANumber.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTVANumber.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTVANumber.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTVANumber.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTVANumber.Location = new System.Drawing.Point(8, 47);
            this.lblTVANumber.Name = "lblTVANumber";
            this.lblTVANumber.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTVANumber.Size = new System.Drawing.Size(96, 21);
            this.lblTVANumber.TabIndex = 4;
            this.lblTVANumber.Text = "TVA number";
            this.lblTVANumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSiretNumber
            // 
            this.lblSiretNumber.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSiretNumber.Appearance.Options.UseBackColor = true;
            this.lblSiretNumber.Appearance.Options.UseTextOptions = true;
            this.lblSiretNumber.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSiretNumber.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSiretNumber.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSiretNumber.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSiretNumber.Location = new System.Drawing.Point(8, 256);
            this.lblSiretNumber.Name = "lblSiretNumber";
            this.lblSiretNumber.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSiretNumber.Size = new System.Drawing.Size(96, 21);
            this.lblSiretNumber.TabIndex = 2;
            this.lblSiretNumber.Text = "Siret number";
            this.lblSiretNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCompany
            // 
            this.lblCompany.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCompany.Appearance.Options.UseBackColor = true;
            this.lblCompany.Appearance.Options.UseTextOptions = true;
            this.lblCompany.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCompany.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCompany.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCompany.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCompany.Location = new System.Drawing.Point(8, 10);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCompany.Size = new System.Drawing.Size(96, 21);
            this.lblCompany.TabIndex = 0;
            this.lblCompany.Text = "Company";
            this.lblCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTVANumber
            // 
            this.edTVANumber.DbController = this.dbController;
            this.edTVANumber.DbFieldName = "TVA_NUMBER";
            this.edTVANumber.LabelControl = this.lblTVANumber;
            this.edTVANumber.Location = new System.Drawing.Point(109, 47);
            this.edTVANumber.Name = "edTVANumber";
            this.edTVANumber.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edTVANumber.Size = new System.Drawing.Size(237, 20);
            this.edTVANumber.TabIndex = 2;
            // 
            // edSiretNumber
            // 
            this.edSiretNumber.DbController = this.dbController;
            this.edSiretNumber.DbFieldName = "SIRET_NUMBER";
            this.edSiretNumber.LabelControl = this.lblSiretNumber;
            this.edSiretNumber.Location = new System.Drawing.Point(110, 257);
            this.edSiretNumber.Name = "edSiretNumber";
            this.edSiretNumber.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edSiretNumber.Size = new System.Drawing.Size(236, 20);
            this.edSiretNumber.TabIndex = 8;
            // 
            // edCompany
            // 
            this.edCompany.DbController = this.dbController;
            this.edCompany.DbFieldName = "COMPANY_NAME";
            this.edCompany.LabelControl = this.lblCompany;
            this.edCompany.Location = new System.Drawing.Point(109, 12);
            this.edCompany.Name = "edCompany";
            this.edCompany.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCompany.Size = new System.Drawing.Size(237, 20);
            this.edCompany.TabIndex = 1;
            // 
            // lblCountry
            // 
            this.lblCountry.Appearance.Options.UseTextOptions = true;
            this.lblCountry.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCountry.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCountry.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCountry.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCountry.Location = new System.Drawing.Point(8, 186);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCountry.Size = new System.Drawing.Size(96, 21);
            this.lblCountry.TabIndex = 14;
            this.lblCountry.Text = "Country";
            this.lblCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCountry
            // 
            this.edCountry.DbController = this.dbController;
            this.edCountry.DbFieldName = "COUNTRY";
            this.edCountry.LabelControl = this.lblCountry;
            this.edCountry.Location = new System.Drawing.Point(110, 187);
            this.edCountry.Name = "edCountry";
            this.edCountry.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCountry.Size = new System.Drawing.Size(236, 20);
            this.edCountry.TabIndex = 6;
            // 
            // lblZipCode
            // 
            this.lblZipCode.Appearance.Options.UseTextOptions = true;
            this.lblZipCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblZipCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblZipCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblZipCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblZipCode.Location = new System.Drawing.Point(8, 151);
            this.lblZipCode.Name = "lblZipCode";
            this.lblZipCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblZipCode.Size = new System.Drawing.Size(96, 21);
            this.lblZipCode.TabIndex = 12;
            this.lblZipCode.Text = "ZIP code";
            this.lblZipCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edZipCode
            // 
            this.edZipCode.DbController = this.dbController;
            this.edZipCode.DbFieldName = "ZIP_CODE";
            this.edZipCode.LabelControl = this.lblZipCode;
            this.edZipCode.Location = new System.Drawing.Point(110, 152);
            this.edZipCode.Name = "edZipCode";
            this.edZipCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edZipCode.Size = new System.Drawing.Size(83, 20);
            this.edZipCode.TabIndex = 5;
            // 
            // lblCity
            // 
            this.lblCity.Appearance.Options.UseTextOptions = true;
            this.lblCity.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCity.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCity.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCity.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCity.Location = new System.Drawing.Point(8, 116);
            this.lblCity.Name = "lblCity";
            this.lblCity.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCity.Size = new System.Drawing.Size(96, 21);
            this.lblCity.TabIndex = 10;
            this.lblCity.Text = "City";
            this.lblCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCity
            // 
            this.edCity.DbController = this.dbController;
            this.edCity.DbFieldName = "CITY";
            this.edCity.LabelControl = this.lblCity;
            this.edCity.Location = new System.Drawing.Point(110, 117);
            this.edCity.Name = "edCity";
            this.edCity.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCity.Size = new System.Drawing.Size(236, 20);
            this.edCity.TabIndex = 4;
            // 
            // lblAddress
            // 
            this.lblAddress.Appearance.Options.UseTextOptions = true;
            this.lblAddress.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAddress.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAddress.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblAddress.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblAddress.Location = new System.Drawing.Point(8, 81);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAddress.Size = new System.Drawing.Size(96, 21);
            this.lblAddress.TabIndex = 8;
            this.lblAddress.Text = "Address";
            this.lblAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edAddress
            // 
            this.edAddress.DbController = this.dbController;
            this.edAddress.DbFieldName = "ADDRESS";
            this.edAddress.LabelControl = this.lblAddress;
            this.edAddress.Location = new System.Drawing.Point(109, 82);
            this.edAddress.Name = "edAddress";
            this.edAddress.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edAddress.Size = new System.Drawing.Size(237, 20);
            this.edAddress.TabIndex = 3;
            // 
            // tabCustomers
            // 
            this.tabCustomers.Controls.Add(this.grpPrepayParameters);
            this.tabCustomers.Name = "tabCustomers";
            this.tabCustomers.Size = new System.Drawing.Size(676, 418);
            this.tabCustomers.Text = "Customers";
            // 
            // grpPrepayParameters
            // 
            this.grpPrepayParameters.Controls.Add(this.lblVocherDiffRecharge);
            this.grpPrepayParameters.Controls.Add(this.cbVocherDiffRecharge);
            this.grpPrepayParameters.Controls.Add(this.cbVoucherPrepayBalanceVat);
            this.grpPrepayParameters.Controls.Add(this.lblVoucherPrepayBalanceVat);
            this.grpPrepayParameters.Controls.Add(this.lVATExemptionPriority);
            this.grpPrepayParameters.Controls.Add(this.cbVATExemptionPriority);
            this.grpPrepayParameters.Controls.Add(this.chkDenyModification);
            this.grpPrepayParameters.Controls.Add(this.chkAdvancedGeneration);
            this.grpPrepayParameters.Controls.Add(this.cbPrepayPrecollectVATArticle);
            this.grpPrepayParameters.Controls.Add(this.lblPrepayPrecollectVATArticle);
            this.grpPrepayParameters.Controls.Add(this.cbVoucherInvoiceVat);
            this.grpPrepayParameters.Controls.Add(this.lblVoucherInvoiceVAT);
            this.grpPrepayParameters.Controls.Add(this.cbPrepayArticleVAT);
            this.grpPrepayParameters.Controls.Add(this.cbPrepayRechargeVAT);
            this.grpPrepayParameters.Controls.Add(this.cbPrepayArticleMode);
            this.grpPrepayParameters.Controls.Add(this.lblPrepayArticleMode);
            this.grpPrepayParameters.Controls.Add(this.lblPrepayArticleVAT);
            this.grpPrepayParameters.Controls.Add(this.lblPrepayRechargeVAT);
            this.grpPrepayParameters.Controls.Add(this.lblPrepaymentVat);
            this.grpPrepayParameters.Controls.Add(this.cbPrepaymentVat);
            this.grpPrepayParameters.Controls.Add(this.cbVoucherPrepayRevaluation);
            this.grpPrepayParameters.Controls.Add(this.lblVoucherPrepayRevaluation);
            this.grpPrepayParameters.Controls.Add(this.cbCreditCardPrepayRevaluantion);
            this.grpPrepayParameters.Controls.Add(this.lblCreditCardPrepalRevaluation);
            this.grpPrepayParameters.Controls.Add(this.cbCashPrepayRevaluation);
            this.grpPrepayParameters.Controls.Add(this.lblCashPrepayRevaluation);
            this.grpPrepayParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpPrepayParameters.Location = new System.Drawing.Point(0, 0);
            this.grpPrepayParameters.Name = "grpPrepayParameters";
            this.grpPrepayParameters.Size = new System.Drawing.Size(676, 418);
            this.grpPrepayParameters.TabIndex = 1;
            this.grpPrepayParameters.Text = "Customers parameters";
            // 
            // lblVocherDiffRecharge
            // 
            this.lblVocherDiffRecharge.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVocherDiffRecharge.Appearance.Options.UseBackColor = true;
            this.lblVocherDiffRecharge.Appearance.Options.UseTextOptions = true;
            this.lblVocherDiffRecharge.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVocherDiffRecharge.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVocherDiffRecharge.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVocherDiffRecharge.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblVocherDiffRecharge.Location = new System.Drawing.Point(7, 398);
            this.lblVocherDiffRecharge.Name = "lblVocherDiffRecharge";
            this.lblVocherDiffRecharge.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVocherDiffRecharge.Size = new System.Drawing.Size(188, 26);
            this.lblVocherDiffRecharge.TabIndex = 27;
            this.lblVocherDiffRecharge.Text = "Voucher difference recharge";
            this.lblVocherDiffRecharge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbVocherDiffRecharge
            // 
            this.cbVocherDiffRecharge.ComboFillSql = null;
            this.cbVocherDiffRecharge.DbController = this.dbController;
            this.cbVocherDiffRecharge.DbFieldName = "VOUCHER_DIFF_RECHARGE";
            this.cbVocherDiffRecharge.LabelControl = this.lblVocherDiffRecharge;
            this.cbVocherDiffRecharge.Location = new System.Drawing.Point(201, 401);
            this.cbVocherDiffRecharge.Name = "cbVocherDiffRecharge";
            this.cbVocherDiffRecharge.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVocherDiffRecharge.Properties.PopupSizeable = true;
            this.cbVocherDiffRecharge.Size = new System.Drawing.Size(212, 20);
        }
    }
}
