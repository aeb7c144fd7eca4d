/*
 * Loads an article record's extra state into the form, checks it before saving and finishes work
 * after saving, as handlers for the form's data controller. On assign, price records are matched
 * to the unit-of-measure tabs, each tab's price grid is rebuilt from grdPrices, and the behaviour,
 * VAT and barcode unit combos are refreshed. Empty price cells are custom painted with a derived
 * price found by walking a fallback chain of row handles, converting between unit factors and
 * applying a pricelevel percentage. Picking an article behaviour runs the actions registered for
 * it in _articleBehaviourFormActions, which show or hide prices, fix the measure unit and enable
 * or disable the switchable check boxes. The pre-save checks run in a fixed order and stop at the
 * first one that fails.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Admin.StandardForms.SwapManager;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.DeviceManager;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Extensions;
using static QUAVORIX.Admin.Admin;

namespace QUAVORIX.Admin
{
    public partial class ArticlesForm : FormBase
    {
        /// <summary>
        /// Runs after the controller fills the bound controls for a record. Stale prices are
        /// dropped first so that the per-tab grids are rebuilt only from prices whose unit still
        /// has a tab.
        /// </summary>
        protected virtual void dbController_AssignUnboundedControls(DbDataTable table)
        {
            vwBarcodes.ClearColumnErrors();

            // Keeps a price record only if its UOM_UNIT_ID equals the ID of a unit record held in
            // some tab page's Tag.
            for (int i = 0; i < grdPrices.DataSource.RecordCount; i++)
            {
                DbDataRecord r = grdPrices.DataSource.GetRecord(i);
                bool found = false;

                foreach (XtraTabPage tabPage in tabPriceGrids.TabPages)
                {
                    if (DbDataField.EqualValues(r["UOM_UNIT_ID"], ((DbDataRecord)tabPage.Tag)["ID"]))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    grdPrices.DataSource.DeleteRecord(r.ID);
                }
            }

            foreach (XtraTabPage tabPage in tabPriceGrids.TabPages)
            {
                foreach (Control c in tabPage.Controls)
                {
                    DbGrid grid = c as DbGrid;

                    if (grid != null)
                    {
                        // Copies the grdPrices values into each row of the tab grid, then
                        // recalculates formulas so derived prices reflect the copied values.
                        for (int rowHandle = 0; rowHandle < grid.MainView.DataRowCount; rowHandle++)
                        {
                            pricelevelHelper.InitPriceRowValuesFromGridPrices(grid.MainView.GetDataRow(rowHandle));
                        }

                        RecalculatePriceFormulas(grid.MainView);
                        // Clearing the focus matters for drawing: view_CustomDrawCell paints the
                        // focused row with the normal back colour and every other fallback cell in
                        // gold or salmon.
                        grid.MainView.FocusedRowHandle = DevExpress.XtraGrid.GridControl.InvalidRowHandle;
                    }
                }
            }

            // Called with null arguments so the controls that depend on the article type refresh
            // for the new record.
            cbArticleType_EditValueChanged(null, null);

            // The enum value is used directly as the combo index, so the ArticleBehaviors order
            // and the combo item order must agree; index 3 is handled as Supplement just below.
            if (table["IS_ADDITION"] != null && table["IS_CONTAINER"] != null)
            {
                cbArticleBehavior.SelectedIndex = (int)this.GetArticleBehaviors(table);
            }
            else
            {
                cbArticleBehavior.DbValue = DBNull.Value;
            }

            if (cbArticleBehavior.SelectedIndex == 3)
            {
                this.ExecuteArticleBehaviorAction(ArticleBehaviors.Supplement);
            }

            UpdateVatFilters(table);

            if (grdBarcodes.RepositoryItems["UOM_UNIT_ID"] is GridComboBox grdBarcodeGridComboBox)
            {
                // A missing or unconvertible UOM_GROUP_ID becomes -1, which goes into the filter
                // as is.
                int uomGroup = SafeConvert.ToInt32(table["UOM_GROUP_ID"], -1);
                // The filter is always built from _uomComboOriginalSql, so group conditions from
                // earlier records never pile up on the combo's SQL.
                var uomUnitsMainSql = new SqlParser(_uomComboOriginalSql)
                {
                    AdditionalConditions = string.Format($" AND uom_groups.id = {uomGroup}")
                };
                grdBarcodeGridComboBox.ComboFillSql = new SqlParser(uomUnitsMainSql.ToString());

                grdBarcodeGridComboBox.FillComboBox();
            }

            EnableDisableControls();
        }

        /// <summary>
        /// Checks the flags in the order Addition, Container, Supplement and returns the first one
        /// that converts to true. For example, IS_ADDITION false and IS_CONTAINER true gives
        /// Container even if IS_SUPPLEMENT is also true.
        /// </summary>
        private ArticleBehaviors GetArticleBehaviors(DbDataTable table)
        {
            var dict = new List<KeyValuePair<object, ArticleBehaviors>>() {
                    new KeyValuePair<object, ArticleBehaviors>(table["IS_ADDITION"], ArticleBehaviors.Addition),
                    new KeyValuePair<object, ArticleBehaviors>(table["IS_CONTAINER"], ArticleBehaviors.Container),
                    new KeyValuePair<object, ArticleBehaviors>(table["IS_SUPPLEMENT"], ArticleBehaviors.Supplement)
                    };

            var res = dict.FirstOrDefault(x => Convert.ToBoolean(x.Key));
            // FirstOrDefault returns a default pair with a null Key when no flag is true, which
            // maps to Normal.
            if (res.Key == null)
            {
                return ArticleBehaviors.Normal;
            }

            return res.Value;
        }

        /// <summary>
        /// The macro has to be set before the VAT combos and the override grid refill, so that
        /// their queries see the filter for this record.
        /// </summary>
        private void UpdateVatFilters(DbDataTable table)
        {
            this.ApplyVisibilityFilter(table, "ArticleVatFilter");
            grdVatOverrides.RefreshComboValues();
            edVat1.FillComboBox();
            edVat2.FillComboBox();
            edVat3.FillComboBox();
            edVat4.FillComboBox();
        }

        /// <summary>
        /// The macro is removed first so a filter from the previous record cannot linger. For an
        /// empty table it stays removed and the combos become unfiltered.
        /// </summary>
        protected void ApplyVisibilityFilter(DbDataTable table, string visibilityMacro)
        {
            SqlParser.RemoveMacro(visibilityMacro);

            if (table.RecordCount == 0)
            {
                return;
            }

            var compatibleVisibilities = Array.Empty<string>();
            foreach (DbDataRecord r in table)
            {
                // Gathers the VISIBILITY_CRITERIA_ID of every record as a string, one entry per
                // record in table order.
                compatibleVisibilities = compatibleVisibilities.Concat(new[] { SafeConvert.ToString(r["VISIBILITY_CRITERIA_ID"]) }).ToArray();
            }

            // The analyser turns the collected IDs into the compatible criteria list that becomes
            // the macro's value.
            string visibilityCriteriaIds = VisibilityAnalyser.GetCompatibleVisibilitiesByIds(compatibleVisibilities);
            SqlParser.AddMacro(visibilityMacro, visibilityCriteriaIds);
        }

        /// <summary>
        /// Returns the main view of the first DbGrid on the first price tab, or null when there are
        /// no tabs or that tab holds no grid.
        /// </summary>
        private GridView PriceGridAnyView
        {
            get
            {
                GridView gv = null;
                if (tabPriceGrids.TabPages.Count > 0)
                {
                    foreach (Control c in tabPriceGrids.TabPages[0].Controls)
                    {
                        DbGrid grid = c as DbGrid;
                        if (grid != null)
                        {
                            gv = grid.MainView;
                            break;
                        }
                    }
                }

                return gv;
            }
        }

        /// <summary>
        /// Paints a cell only when the row has neither a PRICE nor a FORMULA of its own. It shows
        /// the price the row would inherit, and in all other cases leaves drawing to the grid.
        /// </summary>
        public virtual void view_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            GridView view = (GridView)sender;

            var row = view.GetDataRow(e.RowHandle);
            int pricelevelId = SafeConvert.ToInt32(row?["PRICELEVEL_ID"]);
            if (row == null)
            {
                return;
            }

            // DBNull and null both format as empty text, so this returns as soon as either field
            // holds any value.
            if ($"{row["PRICE"]}{row["FORMULA"]}" != "")
            {
                return;
            }

            string priceStr;
            StringFormat textAlign = new StringFormat();

            switch (e.Column.FieldName)
            {
                case "PRICE":
                    {
                        decimal mainPrice = decimal.MinValue;
                        GetMainUOMPriceResults result = GetMainUOMPriceResults.NoPriceFound;
                        bool isSecondaryUOM = false;

                        // The chain gives the row handles to look in, in order, for the reference
                        // shop and this row's pricelevel.
                        var rhAccessList = GetFallbackRowHandlesChain(SafeConvert.ToInt32(cbReferenceShop.DbValue), pricelevelId);

                        if (view.Tag != null)
                        {
                            DbDataRecord record = view.Tag as DbDataRecord;

                            // A tab whose unit record is not IS_DEFAULT is a secondary unit, so
                            // its price is derived from the main unit grid instead of from this
                            // view.
                            if (record != null && record.DbTableName == "UOM_UNITS" && !SafeConvert.ToBoolean(record["IS_DEFAULT"]))
                            {
                                isSecondaryUOM = true;
                                decimal baseMainUOMPrice = decimal.MinValue;
                                result = getMainUOMPrice(pricelevelId, ref baseMainUOMPrice, rhAccessList);
                                if (result != GetMainUOMPriceResults.NoPriceFound)
                                {
                                    mainPrice = baseMainUOMPrice;

                                    // Converts from the main unit to this tab's unit: divide by
                                    // the first tab's FACTOR, then multiply by this tab's rate.
                                    // For example, main price 10, first factor 1 and a percent
                                    // formula parsing to 20 give a rate of 1.2 and a price of 12;
                                    // a non-percent formula parsing to 6 gives 60.
                                    decimal defaultMainRate = Convert.ToDecimal(((DbDataRecord)tabPriceGrids.TabPages[0].Tag)["FACTOR"]);
                                    decimal rate = Convert.ToDecimal(((DbDataRecord)((DbGrid)view.GridControl).Parent.Tag)["FACTOR"]);
                                    string rateFormula = Convert.ToString(((DbDataRecord)((DbGrid)view.GridControl).Parent.Tag)["FORMULA"]);

                                    if (rateFormula.Length > 0 && DbPrice.ParsePriceFormula(rateFormula, out decimal price, out bool isPercent, out string error))
                                    {
                                        if (isPercent)
                                        {
                                            rate = 1M + (0.01M * price);
                                        }
                                        else
                                        {
                                            rate = price;
                                        }
                                    }

                                    mainPrice /= defaultMainRate;
                                    mainPrice *= rate;
                                }
                            }
                        }

                        // For the main unit, or when the secondary lookup found nothing that set
                        // isSecondaryUOM, this view's own chain is tried. If that fails and other
                        // tabs exist, the first tab's grid is used with the same factor
                        // conversion.
                        if (!isSecondaryUOM && !pricelevelHelper.GetMainPrice(view, ref mainPrice, rhAccessList))
                        {
                            if (tabPriceGrids.TabPages.Count > 1)
                            {
                                DbGrid grid = null;
                                foreach (Control c in tabPriceGrids.TabPages[0].Controls)
                                {
                                    if (c is DbGrid dbgrid)
                                    {
                                        grid = dbgrid;
                                        break;
                                    }
                                }

                                if (grid != null && pricelevelHelper.GetMainPrice(grid.MainView, ref mainPrice, rhAccessList))
                                {
                                    decimal defaultMainRate = Convert.ToDecimal(((DbDataRecord)tabPriceGrids.TabPages[0].Tag)["FACTOR"]);
                                    decimal rate = Convert.ToDecimal(((DbDataRecord)((DbGrid)view.GridControl).Parent.Tag)["FACTOR"]);
                                    string rateFormula = Convert.ToString(((DbDataRecord)((DbGrid)view.GridControl).Parent.Tag)["FORMULA"]);

                                    if (rateFormula.Length > 0 && DbPrice.ParsePriceFormula(rateFormula, out decimal price, out bool isPercent, out string error))
                                    {
                                        if (isPercent)
                                        {
                                            rate = 1M + (0.01M * price);
                                        }
                                        else
                                        {
                                            rate = price;
                                        }
                                    }

                                    mainPrice /= defaultMainRate;
                                    mainPrice *= rate;
                                }
                            }
                        }

                        //calculate PricelevelPrice
                        if (mainPrice == decimal.MinValue)
                        {
                            priceStr = "";
                        }
                        else
                        {
                            // The pricelevel percentage is added only when the price was not found
                            // for this exact pricelevel. On the non-secondary path result stays
                            // NoPriceFound, so the percentage always applies there when the
                            // pricelevel is non-zero. For example, 10 with
                            // CALCULATED_PRICE_PERCENT 15 becomes 10 × 115 / 100 = 11.5.
                            if (result != GetMainUOMPriceResults.PricelevelFound && pricelevelId != 0)
                            {
                                var record = pricelevels.GetRecordByID(pricelevelId);
                                object obj = record["CALCULATED_PRICE_PERCENT"];
                                if (!(obj is DBNull))
                                {
                                    mainPrice = (mainPrice * (100 + Convert.ToDecimal(obj))) / 100;
                                }
                            }

                            priceStr = mainPrice.ToString(Trl.AmountFormatString);
                        }

                        textAlign.Alignment = StringAlignment.Far;

                        break;
                    }

                case "PRICELEVEL_ID":
                    {
                        // Shows the pricelevel's looked-up name, left aligned, in place of its raw
                        // ID.
                        priceStr = row["PRICELEVEL_ID_LOOKUP"].ToString();
                        textAlign.Alignment = StringAlignment.Near;
                        break;
                    }

                default:
                    // Other columns get no text but still get the background fill below.
                    priceStr = "";
                    break;
            }

            // --- Do the drawing
            if (e.RowHandle == view.FocusedRowHandle)
            {
                using (var backBrush = new SolidBrush(e.Appearance.BackColor))
                {
                    e.Graphics.FillRectangle(backBrush, e.Bounds);
                }
            }
            else
            {
                Color fillColor = Color.Gold;
                object readonlyValue = row["READONLY"];
                // Read-only rows are told apart by a salmon fill instead of gold.
                if (!(readonlyValue is DBNull) && Convert.ToBoolean(readonlyValue))
                {
                    fillColor = Color.LightSalmon;
                }

                using (var fillBrush = new SolidBrush(fillColor))
                {
                    e.Graphics.FillRectangle(fillBrush, e.Bounds);
                }
            }

            using (var textBrush = new SolidBrush(e.Appearance.ForeColor))
            {
                e.Graphics.DrawString(priceStr, e.Appearance.Font, textBrush, e.Bounds, textAlign);
            }

            textAlign.Dispose();

            // Marks the cell as drawn so the grid does not paint its default content over it.
            e.Handled = true;
        }

        private void cbReferenceShop_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cached fallback chains depend on the reference shop, so they are cleared before
            // the grids are rebuilt.
            pricelevelHelper.FallbackRowHandlesChains.Clear();
            InitPriceGrids(true);
        }

        private bool AreArticlesSold()
        {
            // Builds an IN list from the IDs of the selected records and cuts off the last
            // character to drop the trailing comma before closing the bracket.
            var sb = new System.Text.StringBuilder("SELECT * FROM trans_articles WHERE article_id IN (");
            for (int i = 0; i < dbController.SelectedRecords.RecordCount; i++)
            {
                sb.AppendFormat("{0},", dbController.SelectedRecords.GetRecord(i).ID);
            }

            string sql = sb.ToString().Substring(0, sb.Length - 1) + ")";
            return Globals.Server.HasDataDefined(Globals.DbAlias, sql);
        }

        protected virtual bool dbController_BeforeUpdate()
        {
            this.SetPrepayModeInDbFieldRepository();
            // The sold-articles query runs only when a unit field has changed, because the &&
            // short-circuits.
            bool articlesAreSold = (dbController.SelectedRecords.FieldModified("MEASURE_UNIT_ID") || dbController.SelectedRecords.FieldModified("UOM_GROUP_ID")) && AreArticlesSold();

            // For Supplement (index 3), switchable check boxes that are disabled but still hold a
            // value would not be saved. The user must confirm, and the boxes are then reset.
            if (cbArticleBehavior.SelectedIndex == 3 && AnySwitchableControlsDisabledWithValue(_switchableControls))
            {
                if (QUAVORIXMessageBox.Show(Trl.T("Some configuration will not be saved for this behaviour article. Do you want to proceed anyway?"), Trl.T("Warning"), MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return false;
                }

                ResetControls(_switchableControls);
            }

            if (articlesAreSold && dbController.SelectedRecords.FieldModified("MEASURE_UNIT_ID"))
            {
                QUAVORIXMessageBox.Show(this, Trl.T("It is not possible to modify the unit of measure!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (articlesAreSold && dbController.SelectedRecords.FieldModified("UOM_GROUP_ID"))
            {
                QUAVORIXMessageBox.Show(this, Trl.T("It is not possible to modify the unit of measure group!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // For Italy, each selected article's new VAT IDs are compared with the prepay article
            // VAT of every shop. Any match blocks the save.
            if ((Admin.SystemParameters.Country == DbSystemParameters.CountryCodes.IT))
            {
                for (int i = 0; i < dbController.SelectedRecords.RecordCount; i++)
                {
                    var article = dbController.SelectedRecords.GetRecord(i);
                    var msg = "";
                    if (Globals.Server.HasDataDefined(Globals.DbAlias, String.Format("SELECT * FROM shops WHERE PREPAY_ARTICLE_VAT_ID = {0} ",
                                            SafeConvert.ToInt32(article.GetField("vat1_id").NewValue))))
                        msg += Trl.T("Vat 1 value");
                    if (Globals.Server.HasDataDefined(Globals.DbAlias, String.Format("SELECT * FROM shops WHERE PREPAY_ARTICLE_VAT_ID = {0} ",
                                            SafeConvert.ToInt32(article.GetField("vat2_id").NewValue))))
                        msg += Trl.T(", Vat 2 value");
                    if (Globals.Server.HasDataDefined(Globals.DbAlias, String.Format("SELECT * FROM shops WHERE PREPAY_ARTICLE_VAT_ID = {0} ",
                                            SafeConvert.ToInt32(article.GetField("vat3_id").NewValue))))
                        msg += Trl.T(", Vat 3 value");
                    if (Globals.Server.HasDataDefined(Globals.DbAlias, String.Format("SELECT * FROM shops WHERE PREPAY_ARTICLE_VAT_ID = {0} ",
                                            SafeConvert.ToInt32(article.GetField("vat4_id").NewValue))))
                        msg += Trl.T(", Vat 4 value");


                    if (msg != "")
                    {
                        msg += Trl.T("\nalready used in shop for prepay article\nChoose another VAT");
                        // When Vat 1 did not match, the message starts with the ", " of a later
                        // part, and that prefix is cut off.
                        if (msg.StartsWith(", "))
                        {
                            msg = msg.Substring(2, msg.Length - 2);
                        }
                        QUAVORIXMessageBox.Show(this, msg, Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                }
            }

            bool success = CheckArticlePrices(out string message);
            if (!success)
            {
                QUAVORIXMessageBox.Show(message, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Production-centre visibility is checked only when the price check passes. When it
            // fails, its message has already been shown.
            return success && CheckProductionCenterVisibility();
        }

        private void dbController_OnRefreshControls(string tableName)
        {
            if (tableName == "PRICELEVELS")
            {
                // Drops the cached pricelevels table before ShowPricelevels runs, when the
                // controller refreshes PRICELEVELS.
                pricelevels = null;
                ShowPricelevels();
            }
        }

        private void dbController_ClearExtraControls()
        {
            // The reference shop is cleared only when no admin shop is set.
            if (Admin.AdminShop == null)
            {
                cbReferenceShop.DbValue = DBNull.Value;
            }

            // The price tabs show copies of grdPrices' rows, which Clear does not empty.
            foreach (XtraTabPage tabPage in tabPriceGrids.TabPages)
            {
                foreach (Control c in tabPage.Controls)
                {
                    DbGrid grid = c as DbGrid;

                    if (grid != null)
                    {
                        grid.Clear();

                        ShowPricelevels();
                    }
                }
            }

            if (!Admin.LoyaltyBundleActive)
            {
                chkPromoBehaviour.Enabled = false;
            }

            cbArticleType_EditValueChanged(null, null);
            // Index 4 is the behaviour shown for a cleared form, unlike the flag-derived index
            // used on assign.
            cbArticleBehavior.SelectedIndex = 4;

            cbNoDiscSupp.DbValue = DBNull.Value;

            clearPrepayModeControls();
        }

        /// <summary>
        /// Runs the validators in order and returns false at the first one that fails, so later
        /// validators do not run.
        /// </summary>
        private bool dbController_CheckUserInput()
        {
            if (!this.ValidatePopupLayers())
            {
                return false;
            }

            if (!this.ValidateBarcodes())
            {
                return false;
            }

            if (!this.ValidateArticleSwaps())
            {
                return false;
            }

            if (!this.ValidateAdditions())
            {
                return false;
            }

            return true;
        }

        private void dbController_AfterUpdate(DbDataRecord record)
        {
            // Swap upkeep runs only when the swaps tab is the selected tab at save time.
            if (tabControl.SelectedTabPage == tabArticleSwaps)
            {
                SwapManager.DeleteOrphanRecords(SwapType.Article, record);
                // When swapping is turned off, the user chooses whether the existing swap items
                // for the article are deleted as well.
                if (edCanSwap.Checked == false)
                {
                    if (QUAVORIXMessageBox.Show(Trl.T("Do you want to delete the already associated swap items ?"), Trl.T("Deleting..."),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        SwapManager.DeleteDisabledRecords(SwapType.Article, record);
                    }
                }
                SwapManager.MirrorItem(record, SwapType.Article);
            }
        }

        /// <summary>
        /// Walks the chain over the main unit view. It remembers the first priced row as a fallback
        /// and stops at a priced row for the asked pricelevel. For example, chain [2, 0] with row 2
        /// at pricelevel 5 priced 8 and row 0 at pricelevel 0 priced 10 gives 10 and
        /// PricelevelFound for pricelevel 0. For pricelevel 7 it gives 8 and
        /// DefaultPricelevelFound.
        /// </summary>
        private GetMainUOMPriceResults getMainUOMPrice(int pricelevelID, ref decimal mainUOMPrice, List<int> rhAccessList)
        {
            if (MainUOMView == null)
            {
                return GetMainUOMPriceResults.NoPriceFound;
            }

            decimal tempPrice = decimal.MinValue;
            // The out value is reset to decimal.MinValue, which callers read as "no price".
            mainUOMPrice = decimal.MinValue;

            foreach (int rh in rhAccessList)
            {
                DataRow row = MainUOMView.GetDataRow(rh);

                if (tempPrice == decimal.MinValue && row != null && !(row["PRICE"] is DBNull))
                {
                    tempPrice = Convert.ToDecimal(row["PRICE"]);
                }

                if (row != null && SafeConvert.ToInt32(row["PRICELEVEL_ID"]) == pricelevelID && !(row["PRICE"] is DBNull))
                {
                    mainUOMPrice = Convert.ToDecimal(row["PRICE"]);
                    break;
                }
            }

            if (mainUOMPrice == decimal.MinValue)
            {
                if (tempPrice == decimal.MinValue)
                {
                    return GetMainUOMPriceResults.NoPriceFound;
                }
                else
                {
                    mainUOMPrice = tempPrice;
                    return GetMainUOMPriceResults.DefaultPricelevelFound;
                }
            }

            return GetMainUOMPriceResults.PricelevelFound;
        }

        protected void cbArticleBehavior_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cbArticleBehavior.SelectedItem is DevExpress.XtraEditors.Controls.ImageComboBoxItem selectedItem)
            {
                var selectedBehavior = (ArticleBehaviors)selectedItem.Value;
                this.ExecuteArticleBehaviorAction(selectedBehavior);

                // Production centres and automatic additions can be edited only for Normal
                // articles, and only while the popup layers grid is enabled.
                grdArticleProductionCenters.Enabled = selectedBehavior == ArticleBehaviors.Normal && grdPopuplayers.Enabled;
                grdAutomaticAdditions.Enabled = selectedBehavior == ArticleBehaviors.Normal && grdPopuplayers.Enabled;

                if (selectedBehavior == ArticleBehaviors.Container)
                {
                    // A container needs a count-type measure unit. An empty or other type is
                    // replaced with unit 1. Otherwise the unit handler is rerun so dependent
                    // controls follow the current unit.
                    if (cbMeasureUnit.DbValue == DBNull.Value || !this.MatchMeasureUnitType(cbMeasureUnit.DbValue, DbMeasureUnit.MeasureUnitTypes.Count))
                    {
                        cbMeasureUnit.DbValue = 1;
                    }
                    else
                    {
                        cbMeasureUnit_SelectedIndexChanged(cbMeasureUnit, new EventArgs());
                    }
                }
                else
                {
                    cbMeasureUnit_SelectedIndexChanged(cbMeasureUnit, new EventArgs());
                }

                if (selectedBehavior == ArticleBehaviors.Addition)
                {
                    // The link of the unit to its owner is shown only for Addition articles.
                    dbLinkUOMToOwner.Visible = true;
                }
                else
                {
                    dbLinkUOMToOwner.Visible = false;
                }
            }
        }

        /// <summary>
        /// Runs every action registered for the behaviour, in list order, so one behaviour can have
        /// several actions.
        /// </summary>
        private void ExecuteArticleBehaviorAction(ArticleBehaviors behavior)
        {
            if (_articleBehaviourFormActions.Count > 0)
            {
                foreach (var action in _articleBehaviourFormActions.Where(a => a.Key == behavior).Select(a => a.Value))
                {
                    action();
                }
            }
        }

        private void SetUnitMeasureToPieces()
        {
            // MeasureUnit control of type PIECES
            bool mUnitMatchPiece = cbMeasureUnit.DbValue != DBNull.Value && this.MatchMeasureUnitType(cbMeasureUnit.DbValue, DbMeasureUnit.MeasureUnitTypes.Count);

            // A unit that is not of count type is set to the Count type. A matching unit reruns
            // the unit handler so its dependent controls are still refreshed.
            if (!mUnitMatchPiece)
            {
                cbMeasureUnit.DbValue = DbMeasureUnit.MeasureUnitTypes.Count;
            }
            else
            {
                cbMeasureUnit_SelectedIndexChanged(cbMeasureUnit, new EventArgs());
            }
        }

        private void SetArticleTypeToStandard()
        {
            cbArticleType.DbValue = DbArticle.ArticleTypes.Standard;
            SetEnabledArticleType(false);
        }

        private void ResetArticleType()
        {
            SetEnabledArticleType(true);
        }

        private void SetEnabledArticleType(bool enabled)
        {
            // A read-only selection keeps the type combo disabled whatever is asked.
            cbArticleType.Enabled = enabled && !IsSelectionReadOnly();
        }

        private void SetHiddenPrices()
        {
            // Hides the price controls and rebuilds the price grids with InitPriceGrids(false)
            // before the tab loop.
            SetVisibilityPrice(false);

            this.InitPriceGrids(false);

            for (int i = tabPriceGrids.TabPages.Count - 1; i < tabPriceGrids.TabPages.Count - 1; i++)
            {
                tabPriceGrids.TabPages.RemoveAt(i);
            }
        }

        private void SetVisiblePrices()
        {
            SetVisibilityPrice(true);
        }

        private void SetVisibilityPrice(bool value)
        {
            edReferencePrice.Visible = value;
            edReferenceFormula.Visible = value;
            tabPriceGrids.Visible = value;
            lblReferencePrice.Visible = value;
            // The approvals tab is hidden through PageVisible, while the other four controls use
            // Visible.
            tabPriceApprovals.PageVisible = value;
        }

        private void ConfigureSwitchableControlsForSupplementArticleBehaviour()
        {
            // Disables every switchable check box. Unlike ToggleControls, no read-only check is
            // needed because nothing is being enabled.
            this.ExecuteActionOnControls(
                this.ToggleControl,
                _switchableControls,
                false);
        }

        private void ToggleControl(DbCheckEdit controlObj, bool isEnable)
        {
            controlObj.Enabled = isEnable;
        }

        private void TickControl(DbCheckEdit controlObj, bool isChecked)
        {
            controlObj.Checked = isChecked;
        }

        private void ExecuteActionOnControls(Action<DbCheckEdit, bool> action, List<DbCheckEdit> controls, bool value)
        {
            foreach (var control in controls)
            {
                action(control, value);
            }
        }

        private void ToggleControls(List<DbCheckEdit> controls, bool isEnable)
        {
            // A read-only selection forces the boxes disabled, so enabling here never overrides
            // read-only state.
            isEnable = isEnable && !IsSelectionReadOnly();
            this.ExecuteActionOnControls(this.ToggleControl, controls, isEnable);
        }

        /// <summary>
        /// Sets the checked state before the enabled state, and does not apply the read-only check.
        /// </summary>
        private void ToggleControls(List<DbCheckEdit> controls, bool isEnable, bool isChecked)
        {
            this.ExecuteActionOnControls(this.TickControl, controls, isChecked);
            this.ExecuteActionOnControls(this.ToggleControl, controls, isEnable);
        }

        /// <summary>
        /// A supplement is counted in pieces, shows no prices, is locked to the Standard type and
        /// has its switchable options disabled.
        /// </summary>
        private void SupplementArticleBehaviourFormActions()
        {
            SetUnitMeasureToPieces();
            SetHiddenPrices();
            SetArticleTypeToStandard();
            ConfigureSwitchableControlsForSupplementArticleBehaviour();
        }

        private void ContainerArticleBehaviourFormActions()
        {
            // A container is also forced to a count unit. Otherwise it restores the same visible
            // prices, editable type and enabled switches as Normal.
            SetUnitMeasureToPieces();
            SetVisiblePrices();
            ResetArticleType();
            this.ToggleControls(controls: _switchableControls, isEnable: true);
        }

        /// <summary>
        /// Undoes what the Supplement actions set: prices shown, article type editable, switchable
        /// boxes enabled subject to read-only.
        /// </summary>
        private void NormalArticleBehaviourFormActions()
        {
            SetVisiblePrices();
            ResetArticleType();
            this.ToggleControls(controls: _switchableControls, isEnable: true);
        }

        /// <summary>
        /// Same steps as Normal; the owner-link control for additions is shown in
        /// cbArticleBehavior_SelectedIndexChanged.
        /// </summary>
        private void AdditionArticleBehaviourFormActions()
        {
            SetVisiblePrices();
            ResetArticleType();
            this.ToggleControls(controls: _switchableControls, isEnable: true);
        }
    }
}
