/*
 * Maintains the article editing form's price grids and nearby controls. It normalises custom
 * attribute values when a record loads and sets tare and UOM controls from the chosen measure unit
 * and behavior. It validates an article before insert and builds one price grid tab per unit of
 * the selected UOM group, cloned from grdPrices. A price cell edit goes from view_CellValueChanged
 * through formula clearing and recalculation to UpdatePriceRecord. UpdatePriceRecord writes the
 * row into every selected record's PRICES table and into grdPrices' data source. InitPriceGrids
 * must run again whenever cbUOMGroup changes; it reuses existing tabs and drops the extra ones.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms.Extensions;
using QUAVORIX.Admin.StandardForms.SwapManager;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.DbUpdate;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using QUAVORIX.Messaging;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using static QUAVORIX.Admin.Admin;

namespace QUAVORIX.Admin
{
    public partial class ArticlesForm : FormBase
    {
        /// <summary>
        /// Compares the behavior chosen in cbArticleBehavior with the IS_* flags read through the
        /// SelectedRecords indexer. For Addition, Container or Supplement it is modified when that
        /// behavior's own flag is not set. Any other behavior counts as modified when any of the
        /// three flags is set. Example: stored IS_CONTAINER true with Normal chosen gives true. It
        /// returns false when nothing is selected or the combo's selected item is not an
        /// ImageComboBoxItem.
        /// </summary>
        private bool IsBehaviorModified()
        {
            if (dbController.SelectedRecords.RecordCount > 0)
            {
                if (cbArticleBehavior.SelectedItem is ImageComboBoxItem selectedBehavior)
                {
                    var behavior = (ArticleBehaviors)selectedBehavior.Value;
                    if (behavior == ArticleBehaviors.Addition)
                    {
                        return !SafeConvert.ToBoolean(dbController.SelectedRecords["IS_ADDITION"]);
                    }

                    if (behavior == ArticleBehaviors.Container)
                    {
                        return !SafeConvert.ToBoolean(dbController.SelectedRecords["IS_CONTAINER"]);
                    }

                    if (behavior == ArticleBehaviors.Supplement)
                    {
                        return !SafeConvert.ToBoolean(dbController.SelectedRecords["IS_SUPPLEMENT"]);
                    }

                    // Reached by every behavior other than the three special ones, so any stored
                    // special flag means the behavior was changed.
                    return SafeConvert.ToBoolean(dbController.SelectedRecords["IS_ADDITION"])
                           || SafeConvert.ToBoolean(dbController.SelectedRecords["IS_CONTAINER"])
                           || SafeConvert.ToBoolean(dbController.SelectedRecords["IS_SUPPLEMENT"]);
                }
            }

            return false;
        }

        /// <summary>
        /// Runs for each loaded record. It rewrites every row of the "custom_attr_data" table to a
        /// string by its attribute type, then refreshes the tare editor from the record's unit and
        /// container flag. Rows of a type not handled by the switch keep their value.
        /// </summary>
        private void dbController_LoadExtraRecordData(DbDataRecord record)
        {
            DbDataTable table = record.GetTable("custom_attr_data");
            if (table != null)
                foreach (DbDataRecord r in table)
                {
                    switch ((GridColumnFieldTypes)SafeConvert.ToInt32(r["attribute_type"]))
                    {
                        case GridColumnFieldTypes.Float:
                            if (r["CUSTOM_ATTRIBUTE_VALUE"] != DBNull.Value)
                            {
                                // The stored number is read with the invariant culture and written
                                // back with the current culture. Example: "1.5" becomes 1.5m and
                                // then "1,5" under a culture that uses a comma separator.
                                var s = Convert.ToDecimal(r["CUSTOM_ATTRIBUTE_VALUE"], CultureInfo.InvariantCulture);
                                r["CUSTOM_ATTRIBUTE_VALUE"] = s.ToString();
                            }

                            break;
                        case GridColumnFieldTypes.Date:
                            string dt = Convert.ToString(r["CUSTOM_ATTRIBUTE_VALUE"]);
                            // DateTime.MinValue is passed as the fallback, so text that cannot be
                            // read is still written back as a date string. Date and DateTime
                            // values are handled the same way.
                            DateTime dta = SafeConvert.ToDate(dt, DateTime.MinValue);
                            r["CUSTOM_ATTRIBUTE_VALUE"] = dta.ToString();
                            break;
                        case GridColumnFieldTypes.DateTime:
                            dt = Convert.ToString(r["CUSTOM_ATTRIBUTE_VALUE"]);
                            dta = SafeConvert.ToDate(dt, DateTime.MinValue);
                            r["CUSTOM_ATTRIBUTE_VALUE"] = dta.ToString();
                            break;
                        case GridColumnFieldTypes.String:
                            dt = SafeConvert.ToString(r["CUSTOM_ATTRIBUTE_VALUE"]);
                            r["CUSTOM_ATTRIBUTE_VALUE"] = dt;
                            break;
                    }

                    // Original and current value are made equal after the rewrite, so the
                    // normalised text is not seen as a user edit.
                    r.GetField("CUSTOM_ATTRIBUTE_VALUE").OriginalValue = r["CUSTOM_ATTRIBUTE_VALUE"];
                }

            bool isContainer = SafeConvert.ToBoolean(record["IS_CONTAINER"]);
            UpdateTareField(SafeConvert.ToInt32(record["MEASURE_UNIT_ID"]), isContainer);
        }

        /// <summary>
        /// Labels the tare field with the unit's INPUTDESC. It switches the editor to three
        /// decimals when the unit uses a decimal separator or the article is a container, and to
        /// whole numbers otherwise. Example: a counted unit without a decimal separator on a
        /// container article still gets "0.000". When GetMeasureUnitData returns null, the label
        /// and editor keep their previous state.
        /// </summary>
        private void UpdateTareField(int measureUnitId, bool isContainer)
        {
            DbDataRecord r = GetMeasureUnitData(measureUnitId);
            if (r != null)
            {
                lblTare.Text = string.Format("{0} {1}", Trl.T("Tare"), SafeConvert.ToString(r["INPUTDESC"]));
                if (SafeConvert.ToBoolean(r["useDecimalSeparator"]) | isContainer)
                {
                    edTare.EditType = TextEditEditTypes.Float;
                    edTare.Properties.EditFormat.FormatString = "0.000";
                    edTare.Properties.DisplayFormat.FormatString = "0.000";
                }
                else
                {
                    edTare.EditType = TextEditEditTypes.Integer;
                    edTare.Properties.EditFormat.FormatString = "0";
                    edTare.Properties.DisplayFormat.FormatString = "0";
                }
            }
        }

        /// <summary>
        /// ORDER_NUM is hidden in both grids, yet popup layers stay sorted by it. COUNTRY is shown
        /// only when its combo has items, and STATE only when comboStateEmpty exists. Both are
        /// shown read-only.
        /// </summary>
        private void dbController_AfterSetupControls()
        {
            vwPopupLayers.Columns["ORDER_NUM"].VisibleIndex = -1;
            vwPopupLayers.Columns["ORDER_NUM"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            vwAutomaticAdditions.Columns["ORDER_NUM"].VisibleIndex = -1;
            vwVatOverrides.Columns["COUNTRY"].Visible = grdVatOverrides.DbColumns["COUNTRY"].ComboItems.Count > 0;
            vwVatOverrides.Columns["COUNTRY"].OptionsColumn.AllowEdit = false;
            vwVatOverrides.Columns["STATE"].Visible = comboStateEmpty != null;
            vwVatOverrides.Columns["STATE"].OptionsColumn.AllowEdit = false;
            gvPriceApprovals.Columns[ColNameApprovalTimestamp].OptionsColumn.AllowEdit = false;
            if (grdBarcodes.RepositoryItems["UOM_UNIT_ID"] is GridComboBox uomCombo)
            {
                // Only the first captured SQL is kept, so later setups cannot replace the UOM
                // combo's original query with a changed one.
                if (string.IsNullOrEmpty(_uomComboOriginalSql))
                {
                    _uomComboOriginalSql = uomCombo.ComboFillSql.OriginalSql;
                }
            }
        }

        /// <summary>
        /// Derives control visibility from the unit type and the current behavior. Example: a
        /// weighted unit with Normal behavior shows tare, barcode tare and the containers tab and
        /// hides the UOM group. A counted unit with Container behavior shows tare and the UOM group
        /// and hides barcode tare and the containers tab. With no unit chosen (DBNull), both
        /// tarable and counted are false.
        /// </summary>
        private void cbMeasureUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            var m = Globals.SelectRecord("measure_units", SafeConvert.ToInt32(cbMeasureUnit.DbValue));
            bool tarable = !(cbMeasureUnit.DbValue is DBNull) && MatchMeasureUnitType(m, DbMeasureUnit.MeasureUnitTypes.Weighted, DbMeasureUnit.MeasureUnitTypes.Volume);
            bool counted = !(cbMeasureUnit.DbValue is DBNull) && MatchMeasureUnitType(m, DbMeasureUnit.MeasureUnitTypes.Counted);
            var articleBehaviors = ArticleBehaviors.Normal;
            if (cbArticleBehavior.EditValue is ArticleBehaviors b)
            {
                articleBehaviors = b;
            }

            cbUOMGroup.Visible = counted;
            lblUomGroup.Visible = counted;
            edTare.Visible = tarable || articleBehaviors == ArticleBehaviors.Container;
            lblTare.Visible = tarable || articleBehaviors == ArticleBehaviors.Container;
            chkBarcodeTare.Visible = tarable && articleBehaviors != ArticleBehaviors.Container;
            tabContainers.PageVisible = tarable && articleBehaviors == ArticleBehaviors.Normal;

            // Weighted and volume articles do not use UOM groups, so any group already chosen is
            // cleared.
            if (tarable)
            {
                cbUOMGroup.DbValue = DBNull.Value;
            }

            if (cbMeasureUnit.DbValue != null)
            {
                UpdateTareField(SafeConvert.ToInt32(cbMeasureUnit.DbValue), articleBehaviors == ArticleBehaviors.Container);
            }
        }

        /// <summary>
        /// Checks every selected article against every production center row in the grid. The
        /// center's VISIBILITY_CRITERIA_ID is loaded from production_centers. The first
        /// incompatible pair shows one warning and returns false. An empty grid, or centers that
        /// cannot be found, let the check pass.
        /// </summary>
        private bool CheckProductionCenterVisibility()
        {
            foreach (DbDataRecord r in dbController.SelectedRecords)
            {
                int v = Convert.ToInt32(r["VISIBILITY_CRITERIA_ID"]);
                foreach (DbDataRecord productionCenterRecord in grdArticleProductionCenters.DataSource)
                {
                    var pcr = Globals.SelectRecord("SELECT * FROM production_centers WHERE id = " + SafeConvert.ToInt32(productionCenterRecord["PRODUCTION_CENTER_ID"]));
                    if (pcr != null)
                    {
                        int pcv = Convert.ToInt32(pcr["VISIBILITY_CRITERIA_ID"]);
                        if (!VisibilityAnalyser.VisibilityCompatibilityCheck(pcv, v))
                        {
                            QUAVORIXMessageBox.Show(Trl.T("Production center visibility criteria is not compatible\nwith article visibility criteria"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// True when any checkbox outside the prepay mode set (matched by Name) is disabled but
        /// still checked.
        /// </summary>
        private bool AnySwitchableControlsDisabledWithValue(List<DbCheckEdit> dbCheckEdits)
        {
            return dbCheckEdits
                   .Where(c => PrepayModeControls.All(p => p.Name != c.Name))
                   .Any(c => !c.Enabled && c.Checked);
        }

        /// <summary>
        /// Runs the pre-insert checks and defaults in order, returning false when a check fails.
        /// Outside Italy an undecided first prepay control defaults to SVT. Empty combos fall back
        /// to their first item, and a Supplement article has its switchable controls toggled off.
        /// </summary>
        private bool dbController_BeforeInsert()
        {
            if (Admin.SystemParameters.Country != DbSystemParameters.CountryCodes.IT
                && PrepayModeControls[0].CheckState == CheckState.Indeterminate)
            {
                dbfrPrepaymentModes.DbValue = PrepayMode.SVT;
            }

            SetPrepayModeInDbFieldRepository();

            if (cbMeasureUnit.SelectedIndex < 0)
            {
                cbMeasureUnit.SelectedIndex = 0;
            }

            if (cbArticleType.SelectedIndex < 0)
            {
                cbArticleType.SelectedIndex = 0;
            }

            if (cbNoDiscSupp.SelectedIndex < 0)
            {
                cbNoDiscSupp.SelectedIndex = 0;
            }

            if (cbArticleBehavior.SelectedIndex == (int)ArticleBehaviors.Supplement)
            {
                ToggleControls(_switchableControls, false, false);
            }

            // The price error is shown here, yet the production center check still runs, so both
            // warnings can appear for one insert.
            bool res = CheckArticlePrices(out string errorMessage);
            if (!res)
            {
                QUAVORIXMessageBox.Show(errorMessage, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            res &= CheckProductionCenterVisibility();

            // An article code is assigned only when all checks passed, the code box is empty and
            // automatic numbering is set up. The code's group is taken from cbGroupA.
            if (res & (edCode.Text == "") & (autoNumbering != null))
            {
                string s = autoNumbering.AssignArticleCode(SafeConvert.ToInt32(cbGroupA.DbValue));
                if (string.IsNullOrEmpty(s))
                {
                    QUAVORIXMessageBox.Show(this, Trl.T("Automatic numbering was not able to find\na valid code for this article"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                edCode.Text = s;
            }

            for (int i = 0; i < dbController.SelectedRecords.RecordCount; i++)
            {
                DbDataRecord record = dbController.SelectedRecords.GetRecord(i);
                // Italy only: each of the four VAT ids (NewValue) is looked up in
                // shops.PREPAY_ARTICLE_VAT_ID, and every match adds a part to the message.
                if (Admin.SystemParameters.Country == DbSystemParameters.CountryCodes.IT)
                {
                    string error = "";
                    if (Globals.Server.HasDataDefined(Globals.DbAlias,
                            $"SELECT * FROM shops WHERE PREPAY_ARTICLE_VAT_ID = {SafeConvert.ToInt32(record.GetField("vat1_id").NewValue)} "))
                    {
                        error += Trl.T("Vat 1 value");
                    }

                    if (Globals.Server.HasDataDefined(Globals.DbAlias,
                            $"SELECT * FROM shops WHERE PREPAY_ARTICLE_VAT_ID = {SafeConvert.ToInt32(record.GetField("vat2_id").NewValue)} "))
                    {
                        error += Trl.T(", Vat 2 value");
                    }

                    if (Globals.Server.HasDataDefined(Globals.DbAlias,
                            $"SELECT * FROM shops WHERE PREPAY_ARTICLE_VAT_ID = {SafeConvert.ToInt32(record.GetField("vat3_id").NewValue)} "))
                    {
                        error += Trl.T(", Vat 3 value");
                    }

                    if (Globals.Server.HasDataDefined(Globals.DbAlias,
                            $"SELECT * FROM shops WHERE PREPAY_ARTICLE_VAT_ID = {SafeConvert.ToInt32(record.GetField("vat4_id").NewValue)} "))
                    {
                        error += Trl.T(", Vat 4 value");
                    }

                    if (error != "")
                    {
                        error += Trl.T("\nalready used in shop for prepay article\nChoose another VAT");
                        // Drops the leading ", " when VAT 1 did not match. Example: matches on VAT
                        // 2 and VAT 4 give ", Vat 2 value, Vat 4 value…", which is cut to "Vat 2
                        // value, Vat 4 value…".
                        if (error.StartsWith(", "))
                        {
                            error = error.Substring(2, error.Length - 2);
                        }

                        QUAVORIXMessageBox.Show(this, error, Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }

            return res;
        }

        private void ResetControls(List<DbCheckEdit> controls)
        {
            foreach (var control in controls)
            {
                control.Checked = false;
            }
        }

        private void DbController_AfterInsert(DbDataRecord record)
        {
            SwapManager.MirrorItem(record, SwapType.Article);
        }

        /// <summary>
        /// The behavior's description is lowercased into the {0} placeholder of the translated
        /// message.
        /// </summary>
        private void ShowMeasureUnitChangingError(ArticleBehaviors articleBehaviors)
        {
            QUAVORIXMessageBox.Show(this, Trl.T("It is not possible to set a not counted measure unit for {0} articles", articleBehaviors.GetDescription().ToLower()), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// A different UOM group means a different set of units, so the price tabs are rebuilt.
        /// </summary>
        protected void cbUOMGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitPriceGrids();
        }

        /// <summary>
        /// Builds or refreshes one price tab per unit. With no group a single row from dual is
        /// used, with a null id and the translated "Prices" title. With a group its units are
        /// listed, the default first and then by factor, largest first. MainUOMView is reset first
        /// and ends as the first tab's view, or stays null when the group has no units.
        /// </summary>
        protected virtual void InitPriceGrids(bool fillGrids = true)
        {
            MainUOMView = null;
            DbDataTable uomGroupRecords;
            if (cbUOMGroup.DbValue is DBNull)
            {
                uomGroupRecords = Globals.SelectTable("SELECT CAST(NULL AS INTEGER) id," + SqlHelper.Quote(Trl.T("Prices")) + " AS description FROM dual");
            }
            else
            {
                uomGroupRecords = Globals.SelectTable(string.Format(
                    "SELECT * FROM uom_units WHERE uom_group_id={0} ORDER BY is_default DESC, factor DESC",
                    SafeConvert.ToInt32(cbUOMGroup.DbValue)));
            }

            // Removes tabs from the end until their count matches the unit count. Example: 4 tabs
            // and 2 units removes indexes 3 and 2. Zero units removes all tabs.
            for (int i = tabPriceGrids.TabPages.Count - 1; i > uomGroupRecords.RecordCount - 1; i--)
            {
                tabPriceGrids.TabPages.RemoveAt(i);
            }

            for (int i = 0; i < uomGroupRecords.RecordCount; i++)
            {
                var uomRecord = uomGroupRecords.GetRecord(i);
                DbGrid newGrid = null;
                GridView view = null;
                // New tabs get a fresh grid. Event handlers are attached only here, so reused tabs
                // are not subscribed twice.
                if (i >= tabPriceGrids.TabPages.Count)
                {
                    tabPriceGrids.TabPages.Add((uomRecord["DESCRIPTION"]).ToString());
                    newGrid = new DbGrid();

                    // clone all the parameters of the original grid
                    newGrid.Name = grdPrices.Name + "_new";
                    tabPriceGrids.TabPages[i].Controls.Add(newGrid);
                    newGrid.CanMerge = grdPrices.CanMerge;
                    newGrid.DbTableName = grdPrices.DbTableName;
                    newGrid.ForeignKeyField = grdPrices.ForeignKeyField;
                    for (int j = 0; j < grdPrices.DbColumns.Count; j++)
                    {
                        GridColumnData c = grdPrices.DbColumns[j];
                        newGrid.DbColumns.Add(c);
                        if (c.ColumnMode == ColumnModes.Normal
                            || c.ColumnMode == ColumnModes.Normal)
                        {
                            newGrid.SetCellStyle(c);
                        }
                    }

                    newGrid.ForeignKeyField = grdPrices.ForeignKeyField;
                    newGrid.OrderBy = grdPrices.OrderBy;
                    newGrid.Dock = DockStyle.Fill;
                    view = new GridView();
                    newGrid.MainView = view;

                    view.OptionsCustomization.AllowFilter = false;
                    view.OptionsCustomization.AllowGroup = false;
                    view.OptionsCustomization.AllowSort = false;
                    view.OptionsMenu.EnableColumnMenu = false;
                    view.OptionsMenu.EnableFooterMenu = false;
                    view.OptionsMenu.EnableGroupPanelMenu = false;
                    view.OptionsView.ShowGroupPanel = false;
                    view.OptionsView.EnableAppearanceEvenRow = true;
                    view.OptionsView.EnableAppearanceOddRow = true;
                    view.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;

                    // The view's Tag holds the unit record from the time the view is created. Only
                    // the tab page's Tag is refreshed on each run.
                    view.Tag = uomRecord;
                    view.ShowingEditor += vwPrices_ShowingEditor;
                    newGrid.Setup();
                    // Its empty rows read as grdPrices' are, with the columns computed by SQL (READONLY).
                    newGrid.DataSource = newGrid.SelectData();
                    foreach (GridColumn gridColumn in newGrid.MainView.Columns)
                    {
                        gridColumn.Caption = Trl.T(gridColumn.Caption);
                    }

                    view.CellValueChanged += view_CellValueChanged;
                    view.ShowingEditor += view_ShowingEditor;
                    view.CustomDrawCell += view_CustomDrawCell;
                    // Price level rows are fixed and the unit is given by the tab, so
                    // PRICELEVEL_ID is read-only and UOM_UNIT_ID is hidden.
                    view.Columns["PRICELEVEL_ID"].OptionsColumn.ReadOnly = true;
                    view.Columns["UOM_UNIT_ID"].VisibleIndex = -1;
                    CustomizeNewGrid(newGrid);
                }
                else
                {
                    // An existing tab keeps its grid. Only its title is updated, and the first
                    // DbGrid among its controls is reused.
                    tabPriceGrids.TabPages[i].Text = (uomRecord["DESCRIPTION"]).ToString();
                    foreach (var c in tabPriceGrids.TabPages[i].Controls)
                    {
                        if (c is DbGrid grid)
                        {
                            newGrid = grid;
                            view = newGrid.MainView;
                            break;
                        }
                    }
                }

                if (i == 0)
                {
                    MainUOMView = view;
                }

                tabPriceGrids.TabPages[i].Tag = uomRecord;
                if (fillGrids)
                {
                    // Price level rows are filled only when fillGrids is true. They are filtered
                    // to the levels allowed for the current visibility criteria.
                    SetPricelevels(view, uomRecord["ID"], GetAllowedPricelevelsFilter(cbVisibilityCriteria.DbValue));
                }

                if ((newGrid != null) && (view != null))
                {
                    // With a group that is not in the list, the grid is emptied and made read-only
                    // so no price can be entered without a unit; no group (a new article's combo
                    // holds its default 0, read as none) takes the prices of the tab above.
                    if (cbUOMGroup.SelectedIndex < 0 && !(cbUOMGroup.DbValue is DBNull))
                    {
                        newGrid.Clear();
                        view.OptionsBehavior.Editable = false;
                    }
                    else
                    {
                        view.OptionsBehavior.Editable = true;
                    }
                }
            }

            // The first tab (the default unit, or the single "Prices" tab) is always selected at
            // the end.
            tabPriceGrids.SelectedTabPageIndex = 0;
        }

        /// <summary>
        /// Data row 0 serves as the base price row; when the grid has none, the handler does
        /// nothing. A PRICE that does not match the round factor only brings a warning and is kept.
        /// Example: when rounding gives 1.23 for an entered 1.234, the gap of 0.004 exceeds 0.0001.
        /// </summary>
        public virtual void view_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var sndView = (GridView)sender;
            DataRow d = sndView.GetDataRow(0);
            if (d == null)
            {
                return;
            }

            if (e.Column.FieldName == "PRICE" && e.Value.ToString() != "")
            {
                var price = Convert.ToDecimal(e.Value);
                if (Math.Abs(Util.Round(price, Admin.RoundFactor) - price) > 0.0001m)
                {
                    QUAVORIXMessageBox.Show(this, Trl.T("The entered price is not correct in relation with the current round factor!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Checks the FORMULA of row 0 rather than the edited row. A real formula there is
            // cleared and written back. Neither empty nor "!" counts as a formula.
            if ((d["FORMULA"].ToString() != "!") && (!string.IsNullOrEmpty(d["FORMULA"].ToString())))
            {
                d["FORMULA"] = "";
                UpdatePriceRecord(d);
            }

            RecalculatePriceFormulas(sndView);

            // A negative row handle, such as the new item row's, is replaced by the focused row
            // before the edited row is written.
            int rowHandle = e.RowHandle;
            if (e.RowHandle < 0)
            {
                rowHandle = sndView.FocusedRowHandle;
            }

            UpdatePriceRecord(sndView.GetDataRow(rowHandle));
        }

        /// <summary>
        /// Starts at row 1 because row 0 is the base price. Only rows whose formula recalculation
        /// reports a change are written back.
        /// </summary>
        protected void RecalculatePriceFormulas(GridView view)
        {
            for (int i = 1; i < view.DataRowCount; i++)
            {
                var d = view.GetDataRow(i);
                if (pricelevelHelper.RecalculatePriceFormula(d, view))
                {
                    UpdatePriceRecord(d);
                }
            }
        }

        /// <summary>
        /// A PRICE cell below the first row cannot be edited while that row has any FORMULA text,
        /// "!" included. Row 0 is always editable.
        /// </summary>
        public virtual void view_ShowingEditor(object sender, CancelEventArgs e)
        {
            var view = (GridView)sender;
            if (((view.FocusedRowHandle > 0) && (view.FocusedColumn.FieldName == "PRICE"))
                && (view.GetRowCellValue(view.FocusedRowHandle, view.Columns["FORMULA"]).ToString() != ""))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Finds the record matching newData on PRICELEVEL_ID and UOM_UNIT_ID. When both PRICE and
        /// FORMULA are empty (DBNull formats as ""), the fields are nulled and that record is
        /// deleted after the loop. Otherwise its PRICE and FORMULA are overwritten. Only the last
        /// such match is remembered for deletion.
        /// </summary>
        protected virtual void UpdatePriceTable(int articleID, DbDataTable table, DataRow newData)
        {
            bool updated = false;
            int minIndex = 0;
            int deleteRecordIndex = int.MaxValue;
            for (int i = 0; i < table.RecordCount; i++)
            {
                DbDataRecord rec = table.GetRecord(i);
                if (DbDataField.EqualValues(rec["PRICELEVEL_ID"], newData["PRICELEVEL_ID"])
                    && DbDataField.EqualValues(rec["UOM_UNIT_ID"], newData["UOM_UNIT_ID"]))
                {
                    if ($"{newData["PRICE"]}{newData["FORMULA"]}" == "")
                    {
                        deleteRecordIndex = rec.ID;
                        rec["PRICE"] = DBNull.Value;
                        rec["FORMULA"] = DBNull.Value;
                    }
                    else
                    {
                        if (newData["PRICE"] is DBNull)
                        {
                            rec["PRICE"] = DBNull.Value;
                        }
                        else
                        {
                            rec["PRICE"] = Convert.ToDecimal(newData["PRICE"]);
                        }

                        rec["FORMULA"] = newData["FORMULA"];
                    }

                    UpdateExtraPriceFields(newData, rec);

                    updated = true;
                }

                // minIndex starts at 0 and keeps the lowest ID, so added rows get negative IDs.
                // Example: IDs 5, -1 and -2 give a new ID of -3.
                minIndex = Math.Min(minIndex, rec.ID);
            }

            if (deleteRecordIndex != int.MaxValue)
            {
                table.DeleteRecord(deleteRecordIndex);
            }

            // A new record is added only when nothing matched and a PRICE is given. A formula
            // without a price adds nothing.
            if (!updated & !(newData["PRICE"] is DBNull))
            {
                var rec = new DbDataRecord(table.DbTableName);
                rec["ID"] = minIndex - 1;
                rec["ARTICLE_ID"] = articleID;
                rec["PRICELEVEL_ID"] = newData["PRICELEVEL_ID"];
                rec["UOM_UNIT_ID"] = newData["UOM_UNIT_ID"];
                rec["PRICE"] = Convert.ToDecimal(newData["PRICE"]);
                rec["FORMULA"] = newData["FORMULA"];

                UpdateExtraPriceFields(newData, rec);

                table.AddRecord(rec);
            }
        }

        /// <summary>
        /// Pushes one grid row into the PRICES table (name compared exactly) of every selected
        /// record, using each record's ID. It then pushes the same row into grdPrices' own data
        /// source with article id 0.
        /// </summary>
        private void UpdatePriceRecord(DataRow newData)
        {
            for (int i = 0; i < dbController.SelectedRecords.RecordCount; i++)
            {
                DbDataRecord rec = dbController.SelectedRecords.GetRecord(i);
                for (int j = 0; j < rec.TablesCount; j++)
                {
                    DbDataTable table = rec.GetTable(j);
                    if (table.DbTableName == "PRICES")
                    {
                        UpdatePriceTable(rec.ID, table, newData);
                    }
                }
            }

            UpdatePriceTable(0, grdPrices.DataSource, newData);
        }
    }
}
