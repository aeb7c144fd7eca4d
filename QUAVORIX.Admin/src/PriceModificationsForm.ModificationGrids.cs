/*
 * Computes proposed prices in the article and menu wizard grids from a typed formula, validates
 * edited rows of the article and menu modification grids before they are saved, and configures
 * both pairs of grids once the controller has set up its controls. btnCalculatePrice_Click parses
 * the formula once, reads a base price for each editable wizard row (from the database when the
 * formula names a price level code, otherwise from the row itself), and writes new_price back.
 * btnApplyModifications_Click first saves through dbController.Update, which is where
 * dbController_CheckUserInput runs CheckVisibility and the formula checks. It then asks the server
 * to apply the modifications and resets the controller. The CellValueChanged handlers keep the
 * read-only CURRPRICE column in step with the article or menu, price level and unit chosen in the
 * focused row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using QUAVORIX.DbHelper;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using QUAVORIX.Core.Debug;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class PriceModificationsForm : FormBase
    {
        #region Compute history prices methods

        /// <summary>
        /// Fills new_price in every non-READONLY row of both wizard grids from the formula in
        /// edPriceFormula. The formula is parsed once into an amount, a percentage flag and an
        /// optional price level code. With a code, the base price is looked up at that price level;
        /// without one, the row's own current_price is used. Rows without a base price are logged
        /// and skipped, and each grid then shows at most one warning after its loop.
        /// </summary>
        private void btnCalculatePrice_Click(object sender, EventArgs e)
        {
            string formula = edPriceFormula.Text.Trim();
            // A blank formula returns without a message and changes no row.
            if (string.IsNullOrEmpty(formula))
            {
                return;
            }
            decimal priceModification;
            bool isPercentageModification;
            string plCode;
            // A formula that fails to parse stops here, before any row of either grid has been
            // modified.
            if(!QUAVORIX.Core.DataClasses.DbPrice.ParsePriceFormula(formula, out priceModification, out isPercentageModification, out plCode))
            {
                QUAVORIXMessageBox.Show(Trl.T("Invalid formula: '{0}'", formula), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            decimal roundFactor;
            // Only a value that cannot be converted reaches the catch; a null DbValue converts to
            // 0 without an error.
            try
            {
                roundFactor = Convert.ToDecimal(this.edRoundFactor.DbValue);
            }
            catch
            {
                QUAVORIXMessageBox.Show(this, Trl.T("Invalid round factor specified"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return; 
            }
            // The outer finally restores the cursor even if one of the inner loops throws.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // The modification view is locked here while UpdateArticleGrid runs once per row.
                // The finally keeps BeginUpdate and EndUpdate paired when a row throws.
                try
                {
                    // compute article prices
                    this.vwArticlePriceModifications.BeginUpdate();
                    // Collects the missing-price state across all rows so the warning appears once
                    // per grid rather than once per row.
                    bool allPricesFound = true;
                    for (int i = 0; i < this.vwArticlePriceWizard.RowCount; i++)
                    {
                        DataRow row = this.vwArticlePriceWizard.GetDataRow(i);
                        // READONLY rows are left untouched and never count as missing a price.
                        if (!SafeConvert.ToBoolean(row["READONLY"]))
                        {
                            // A null unit is passed on as null so that GetArticlePrice matches
                            // prices stored without a unit instead of prices for some unit.
                            int? UOMId = null;
                            if (row["UOM_UNIT_ID"] != DBNull.Value)
                            {
                                UOMId = SafeConvert.ToInt32(row["UOM_UNIT_ID"]);
                            }
                            decimal? basePrice = null;
                            // A price level code in the formula takes priority; the row's
                            // current_price is then ignored even when it is set.
                            if (plCode != null)
                            {
                                basePrice = GetArticlePrice(SafeConvert.ToInt32(row["ARTICLE_ID"]), plCode, UOMId);
                            }
                            else
                            {
                                if (row["current_price"] != DBNull.Value)
                                {
                                    basePrice = Convert.ToDecimal(row["current_price"]);
                                }
                            }
                            if (basePrice.HasValue)
                            {
                                // new_formula is cleared so the row carries a fixed price only,
                                // matching the rule that dbController_CheckUserInput enforces: a
                                // record may not hold both a new price and a new formula.
                                row["new_price"] = QUAVORIX.Core.DataClasses.DbPrice.GetPriceFromFormula(basePrice.Value, priceModification, isPercentageModification, roundFactor);
                                row["new_formula"] = DBNull.Value;
                                UpdateArticleGrid(row);
                            }
                            else
                            {
                                // The placeholders are out of order on purpose: {1} is the formula
                                // and {0} is the article lookup text.
                                Trace.Log("Base price not found: could not calculate price formula '{1}' on article {0}", row["ARTICLE_ID_LOOKUP"], formula);
                                allPricesFound = false;
                            }
                        }
                    }
                    if (!allPricesFound)
                    {
                        QUAVORIXMessageBox.Show(Trl.T("Could not compute prices for all selected articles, because some base price is missing"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
                finally
                {
                    this.vwArticlePriceModifications.EndUpdate();
                }
            

                // compute menu prices
                try
                {
                    this.vwMenuPriceModifications.BeginUpdate();
                    bool allPricesFound = true;
                    for (int i = 0; i < this.vwMenuPriceWizard.RowCount; i++)
                    {
                        DataRow row = this.vwMenuPriceWizard.GetDataRow(i);
                        if (!SafeConvert.ToBoolean(row["READONLY"]))
                        {
                            if (row["current_price"] != DBNull.Value)
                            {
                                decimal? basePrice = null;
                                if (plCode != null)
                                {
                                    basePrice = GetMenuPrice(SafeConvert.ToInt32(row["MENU_ID"]), plCode);
                                }
                                else
                                {
                                    // current_price is known to be non-null here because of the
                                    // check above.
                                    basePrice = SafeConvert.ToDecimal(row["current_price"]);
                                }
                                if (basePrice.HasValue)
                                {
                                    row["new_price"] = QUAVORIX.Core.DataClasses.DbPrice.GetPriceFromFormula(basePrice.Value, priceModification, isPercentageModification, roundFactor);
                                    UpdateMenuGrid(row);
                                }
                                else
                                {
                                    Trace.Log("Base price not found: could not calculate formula '{0}' on menu '{1}'", formula, row["MENU_ID_LOOKUP"]);
                                    allPricesFound = false;
                                }
                            }
                            else
                            {
                                allPricesFound = false;
                            }
                        }
                    }
                    if (!allPricesFound)
                    {
                        QUAVORIXMessageBox.Show(Trl.T("Could not compute prices for all selected menus, because some base price is missing"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                finally
                {
                    this.vwMenuPriceModifications.EndUpdate();
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Reads the price of one article at the price level whose code matches PLCode, and returns
        /// null when no record comes back. The code is compared after a CAST to VARCHAR(20) and is
        /// quoted through SqlHelper.Quote. The unit condition is built as text: UOMId 5 gives
        /// "p.uom_unit_id = 5", and null gives "p.uom_unit_id IS NULL", because "= NULL" never
        /// matches in SQL.
        /// </summary>
        private decimal? GetArticlePrice(int articleId, string PLCode, int? UOMId)
        {
            decimal? price = null;
            string sql = string.Format(
                @"
SELECT 
  p.price 
FROM prices p
  INNER JOIN pricelevels pl ON pl.id = p.pricelevel_id
WHERE
  article_id = {0}
  AND CAST(pl.code AS VARCHAR(20)) = {1} 
  AND p.uom_unit_id {2}
", articleId, DbHelper.SqlHelper.Quote(PLCode), (UOMId.HasValue ? string.Format("= {0}",UOMId.Value) : "IS NULL"));
            DbDataRecord resultRecord = Components.Globals.SelectRecord(sql);
            if (resultRecord != null)
            {
                price = SafeConvert.ToDecimal(resultRecord["price"]);
            }
            return price;
        }
        /// <summary>
        /// Same lookup as GetArticlePrice, but against menu_prices, which has no unit column in the
        /// query. It returns null when no record is found for the menu and price level code.
        /// </summary>
        private decimal? GetMenuPrice(int menuId, string plCode)
        {
            decimal? price = null;
            string sql = string.Format(
                @"
SELECT
  p.price
FROM
  menu_prices p
  INNER JOIN pricelevels pl ON pl.id = p.pricelevel_id
WHERE
  p.menu_id = {0}
  AND CAST(pl.code AS VARCHAR(20)) = {1}
", menuId, DbHelper.SqlHelper.Quote(plCode));
            DbDataRecord resultRecord = Components.Globals.SelectRecord(sql);
            if (resultRecord != null)
            {
                price = SafeConvert.ToDecimal(resultRecord["price"]);
            }
            return price;
        }
        #endregion

        #region Grids actions methods

        /// <summary>
        /// Asks for confirmation, then saves pending edits through dbController.Update, which is
        /// where the user-input check runs. An empty result from Update ends the method, so the
        /// server never applies anything in that case. Otherwise the server applies the
        /// modifications using the current time, operator id, machine name and user name, and the
        /// controller is emptied and given a fresh record.
        /// </summary>
        private void btnApplyModifications_Click(object sender, EventArgs e)
        {
            if (QUAVORIXMessageBox.Show(this, Trl.T("Do you want to update the selected records and apply the new prices on the articles and menus?"), Trl.T("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (dbController.Update().Length == 0)
                {
                    return;
                }
                try
                {
                    Cursor = Cursors.WaitCursor;
                    // Takes the local clock time but resets its Kind to Unspecified, so the value
                    // sent to the server is marked as neither local nor UTC.
                    DateTime appliedDateTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                    Components.Globals.Server.ApplyPriceModifications(Components.Globals.DbAlias, appliedDateTime, Convert.ToInt32(Components.Globals.Operator["ID"]), Environment.MachineName, QUAVORIX.Admin.Components.Globals.AuthenticatedUserUsername);
                    // Clear and AddRecord run only after the server call returns. If that call
                    // throws, the finally still resets the cursor and the controller keeps its
                    // data.
                    dbController.Clear();
                    dbController.AddRecord(0);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Changing the filter does not reload anything; it only shows the panel telling the user a
        /// reload is needed.
        /// </summary>
        private void cbsFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnlReloadWarning.Visible = true;
        }

        private void chkSelectOnlyWithPrice_CheckedChanged(object sender, EventArgs e)
        {
            pnlReloadWarning.Visible = true;
        }


        /// <summary>
        /// Decides whether the current user may change one modified price record, answering in
        /// order. An empty id passes. A READONLY record passes. A record passes when the article or
        /// menu is visible under the full-access macro, otherwise when its price level is. Example:
        /// menu true and id 12 parses "SELECT id FROM menus WHERE id = 12
        /// !!FullAccessVisibilityChildFilter". When every test fails, both cells are marked, a
        /// message is shown and false is returned.
        /// </summary>
        private bool CheckVisibility(DbGrid grid, DbDataRecord item, bool menu)
        {
            string artOrMenu = "ARTICLE_ID";
            if (menu)
            {
                artOrMenu = "MENU_ID";
            }
            // A record without an article or menu passes this check and is left to other
            // validation.
            if (item[artOrMenu] == DBNull.Value)
            {
                return true;
            }
            if (IsReadOnly(item)) { return true; } //Do not check if we can modify a readonly pricemodification because we cannot.
            int id = Convert.ToInt32(item[artOrMenu]);
            DbDataRecord record = Components.Globals.SelectRecord(new DbHelper.SqlParser(string.Format("SELECT id FROM {0} WHERE id = {1} !!FullAccessVisibilityChildFilter", menu ? "menus" : "articles", id)).ToString());
            if (record != null)
            {
                return true;
            }

            // Full access to the price level alone is enough, even when the article or menu itself
            // is not fully accessible.
            if (item["PRICELEVEL_ID"] != DBNull.Value)
            {
                int pricelevelId = Convert.ToInt32(item["PRICELEVEL_ID"]);
                record = Components.Globals.SelectRecord(new DbHelper.SqlParser(string.Format("SELECT id FROM pricelevels WHERE id = {0} !!FullAccessVisibilityChildFilter", pricelevelId)).ToString());
                if (record != null)
                {
                    return true;
                }
            }
            string message;

            if (menu)
            {
                message = Trl.T("You need full access to the menu or to\nthe pricelevel for modifying a price.");
            }
            else
            {
                message = Trl.T("You need full access to the article or to\nthe pricelevel for modifying a price.");
            }
            // The cell markers carry a generic text, while the message box explains which access
            // is missing.
            DisplayCellError(grid, item.ID, artOrMenu, Trl.T("You are not granted to modify this price."));
            DisplayCellError(grid, item.ID, "PRICELEVEL_ID", Trl.T("You are not granted to modify this price."));
            QUAVORIXMessageBox.Show(this, message, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Validates modified records before saving, articles first and then menus, and stops at
        /// the first failure. For articles it checks access, that NEW_PRICE and NEW_FORMULA are not
        /// both set, and that the article's formulas are well defined. For menus it checks access
        /// only. Earlier column errors are cleared first so that stale markers from a previous
        /// attempt disappear.
        /// </summary>
        private bool dbController_CheckUserInput()
        {
            bool allowed = true;

            //Articles
            vwArticlePriceModifications.ClearColumnErrors();
            // Several modified rows can share one article (for example, different price levels),
            // so AreFormulasWellDefined runs once per article id.
            List<int> alreadyCheckedIds = new List<int>();
            DbDataTable table = grdArticlePriceModifications.DataSource;
            for (int i = 0; i < table.RecordCount; i++)
            {
                var record = table.GetRecord(i);
                if (record.IsDataModified(null))
                {
                    allowed = CheckVisibility(grdArticlePriceModifications, record, false);
                    if (!allowed)
                    {
                        break;
                    }

                    // An error is raised only when NEW_PRICE is non-null and NEW_FORMULA is a
                    // non-empty string. A DBNull formula turns into an empty string through
                    // ToString, so it counts as unset.
                    if (record["NEW_PRICE"] != Convert.DBNull || !string.IsNullOrEmpty((record["NEW_FORMULA"]).ToString()))
                    {
                        if (record["NEW_PRICE"] != Convert.DBNull && !string.IsNullOrEmpty((record["NEW_FORMULA"]).ToString()))
                        {
                            // not allowed
                            DisplayCellError(grdArticlePriceModifications, record.ID, "NEW_PRICE", Trl.T("Only one of the fields 'new price' and 'new formula' can be assigned"));
                            DisplayCellError(grdArticlePriceModifications, record.ID, "NEW_FORMULA", Trl.T("Only one of the fields 'new price' and 'new formula' can be assigned"));
                            QUAVORIXMessageBox.Show(this, Trl.T("Only one of the fields 'new price' and 'new formula' can be assigned"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            allowed = false;
                            break;
                        }
                    }
                    int articleId = SafeConvert.ToInt32(record["ARTICLE_ID"]);
                    if (!alreadyCheckedIds.Contains(articleId))
                    {
                        string wizardErrorsList;
                        if (!AreFormulasWellDefined(articleId, out wizardErrorsList))
                        {
                            QUAVORIXMessageBox.Show(this, Trl.T("Price formulas not well defined:\n{0}", wizardErrorsList), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            allowed = false;
                            break;
                        }
                        alreadyCheckedIds.Add(articleId);
                    }
                }
            }

            //Menus
            if (allowed)
            {
                // Menu records are checked, and their old column errors cleared, only when every
                // article record passed.
                vwMenuPriceModifications.ClearColumnErrors();
                table = grdMenuPriceModifications.DataSource;
                for (int i = 0; i < table.RecordCount; i++)
                {
                    DbDataRecord record = table.GetRecord(i);
                    if (record.IsDataModified(null))
                    {
                        allowed = CheckVisibility(grdMenuPriceModifications, record, true);
                        if (!allowed) { break; }
                    }
                }
            }
            return allowed;
        }

        /// <summary>
        /// Marks a cell by locating the grid row whose ID column equals recordID. DevExpress
        /// returns int.MinValue when no visible row matches, for example when the row is filtered
        /// out, and then no marker is set.
        /// </summary>
        private void DisplayCellError(DbGrid grid, int recordID, string fieldName, string message)
        {
            int visibleIndex = grid.MainView.LocateByValue("ID", recordID);
            if (visibleIndex != int.MinValue)
            {
                grid.SetCellError(visibleIndex, fieldName, message);
            }
        }

        /// <summary>
        /// Runs once the controller has built its controls. It initializes the search popups, makes
        /// CURRPRICE read-only in both modification views, and sets filter behaviour on the lookup
        /// columns. It then binds each wizard grid to its table queried with "id=0", so the wizard
        /// gets the table's columns and starts with no row unless a record has id 0. SetupCompleted
        /// is set last.
        /// </summary>
        private void dbController_AfterSetupControls()
        {
            InitGridPopups();

            //Articles
            vwArticlePriceModifications.Columns.ColumnByFieldName("CURRPRICE").OptionsColumn.ReadOnly = true;
            vwArticlePriceModifications.Columns.ColumnByFieldName("CURRPRICE").OptionsColumn.AllowEdit = false;
            // DisplayText makes the auto-filter row match the lookup text the user sees rather
            // than the stored id. Turning off ImmediateUpdateAutoFilter means the filter is
            // applied when the filter editor commits, not on every keystroke.
            vwArticlePriceModifications.Columns["ARTICLE_ID"].FilterMode = ColumnFilterMode.DisplayText;
            vwArticlePriceModifications.Columns["ARTICLE_ID"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwArticlePriceModifications.Columns["ARTICLE_ID"].OptionsFilter.ImmediateUpdateAutoFilter = false;
            vwArticlePriceModifications.Columns["PRICE_MOD_CAUSAL_ID"].FilterMode = ColumnFilterMode.DisplayText;
            vwArticlePriceModifications.Columns["PRICE_MOD_CAUSAL_ID"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwArticlePriceModifications.Columns["PRICE_MOD_CAUSAL_ID"].OptionsFilter.ImmediateUpdateAutoFilter = false;

            //Menus
            vwMenuPriceModifications.Columns.ColumnByFieldName("CURRPRICE").OptionsColumn.ReadOnly = true;
            vwMenuPriceModifications.Columns.ColumnByFieldName("CURRPRICE").OptionsColumn.AllowEdit = false;
            vwMenuPriceModifications.Columns["MENU_ID"].FilterMode = ColumnFilterMode.DisplayText;
            vwMenuPriceModifications.Columns["MENU_ID"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;

            // Setup runs before DataSource is assigned, and the column settings below need the
            // columns that the new data source provides.
            grdArticlePriceWizard.Setup();
            grdArticlePriceWizard.DataSource = Components.Globals.SelectTable("SELECT * FROM price_modifications WHERE id=0");
            vwArticlePriceWizard.Columns["ARTICLE_ID"].FilterMode = ColumnFilterMode.DisplayText;
            vwArticlePriceWizard.Columns["ARTICLE_ID"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwArticlePriceWizard.Columns["PRICELEVEL_ID"].FilterMode = ColumnFilterMode.DisplayText;
            vwArticlePriceWizard.Columns["PRICELEVEL_ID"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwArticlePriceWizard.Columns["CURRENT_PRICE"].FilterMode = ColumnFilterMode.DisplayText;
            vwArticlePriceWizard.Columns["CURRENT_PRICE"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwArticlePriceWizard.Columns["NEW_PRICE"].FilterMode = ColumnFilterMode.DisplayText;
            vwArticlePriceWizard.Columns["NEW_PRICE"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwArticlePriceWizard.Columns["NEW_FORMULA"].FilterMode = ColumnFilterMode.DisplayText;
            vwArticlePriceWizard.Columns["NEW_FORMULA"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwArticlePriceWizard.Columns["PRICE_MOD_CAUSAL_ID"].FilterMode = ColumnFilterMode.DisplayText;
            vwArticlePriceWizard.Columns["PRICE_MOD_CAUSAL_ID"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            // The article and current price are fixed in the wizard; the user edits the new values
            // beside them.
            vwArticlePriceWizard.Columns.ColumnByFieldName("ARTICLE_ID").OptionsColumn.ReadOnly = true;
            vwArticlePriceWizard.Columns.ColumnByFieldName("ARTICLE_ID").OptionsColumn.AllowEdit = false;
            vwArticlePriceWizard.Columns.ColumnByFieldName("CURRENT_PRICE").OptionsColumn.ReadOnly = true;
            vwArticlePriceWizard.Columns.ColumnByFieldName("CURRENT_PRICE").OptionsColumn.AllowEdit = false;
            vwArticlePriceWizard.OptionsFind.AllowFindPanel = false; //The find panel is useless in the wizard where we allow deletion and insertion
            vwArticlePriceWizard.OptionsFind.AlwaysVisible = false;

            grdMenuPriceWizard.Setup();
            grdMenuPriceWizard.DataSource = Components.Globals.SelectTable("SELECT * FROM menu_price_modifications WHERE id=0");
            vwMenuPriceWizard.Columns["MENU_ID"].FilterMode = ColumnFilterMode.DisplayText;
            vwMenuPriceWizard.Columns["MENU_ID"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwMenuPriceWizard.Columns["PRICELEVEL_ID"].FilterMode = ColumnFilterMode.DisplayText;
            vwMenuPriceWizard.Columns["PRICELEVEL_ID"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwMenuPriceWizard.Columns["CURRENT_PRICE"].FilterMode = ColumnFilterMode.DisplayText;
            vwMenuPriceWizard.Columns["CURRENT_PRICE"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwMenuPriceWizard.Columns["NEW_PRICE"].FilterMode = ColumnFilterMode.DisplayText;
            vwMenuPriceWizard.Columns["NEW_PRICE"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwMenuPriceWizard.Columns.ColumnByFieldName("MENU_ID").OptionsColumn.ReadOnly = true;
            vwMenuPriceWizard.Columns.ColumnByFieldName("MENU_ID").OptionsColumn.AllowEdit = false;
            vwMenuPriceWizard.Columns.ColumnByFieldName("CURRENT_PRICE").OptionsColumn.ReadOnly = true;
            vwMenuPriceWizard.Columns.ColumnByFieldName("CURRENT_PRICE").OptionsColumn.AllowEdit = false;
            vwMenuPriceWizard.OptionsFind.AllowFindPanel = false; //The find panel is useless in the wizard where we allow deletion and insertion
            vwMenuPriceWizard.OptionsFind.AlwaysVisible = false;
            // Set only after both wizard grids are bound and configured, so anything reading the
            // flag sees finished grids.
            this.SetupCompleted = true;
        }



        /// <summary>
        /// Initializes the popups of the article, causal and menu search combos in both the
        /// modification grid and the wizard grid of each kind. Each popup gets a copy of the
        /// combo's fill SQL, so changes the popup makes to its parser do not alter the combo's
        /// stored one. A combo that is missing or of another type comes back null from the as-cast
        /// and is skipped.
        /// </summary>
        private void InitGridPopups()
        {
            // article price modifications
            GridSearchComboBox searchComboArticleIdModif = grdArticlePriceModifications.RepositoryItems["ARTICLE_ID"] as GridSearchComboBox;
            GridSearchComboBox searchComboArticleIdWizard = grdArticlePriceWizard.RepositoryItems["ARTICLE_ID"] as GridSearchComboBox;
            foreach (GridSearchComboBox cbox in new GridSearchComboBox[] { searchComboArticleIdModif, searchComboArticleIdWizard })
            {
                if (cbox != null)
                {
                    DbHelper.SqlParser parser = cbox.ComboFillSql.GetACopy();
                    cbox.PopupControl.Initialize(parser, true, 0);
                }
            }

            GridSearchComboBox searchComboCausalModif = grdArticlePriceModifications.RepositoryItems["PRICE_MOD_CAUSAL_ID"] as GridSearchComboBox;
            GridSearchComboBox searchComboCausalWizard = grdArticlePriceWizard.RepositoryItems["PRICE_MOD_CAUSAL_ID"] as GridSearchComboBox;
            foreach (GridSearchComboBox cbox in new GridSearchComboBox[] { searchComboCausalModif, searchComboCausalWizard })
            {
                if (cbox != null)
                {
                    DbHelper.SqlParser parser = cbox.ComboFillSql.GetACopy();
                    cbox.PopupControl.Initialize(parser, true, 0);
                }
            }

            //menu price modifications
            GridSearchComboBox searchComboMenuIdModif = grdMenuPriceModifications.RepositoryItems["MENU_ID"] as GridSearchComboBox;
            GridSearchComboBox searchComboMenuIdWizard = grdMenuPriceWizard.RepositoryItems["MENU_ID"] as GridSearchComboBox;
            foreach (GridSearchComboBox cbox in new GridSearchComboBox[] { searchComboMenuIdModif, searchComboMenuIdWizard })
            {
                if (cbox != null)
                {
                    DbHelper.SqlParser parser = cbox.ComboFillSql.GetACopy();
                    cbox.PopupControl.Initialize(parser, true, 0);
                }
            }
        }




        /// <summary>
        /// Any cell change in the article modification view re-reads the focused row's current
        /// price for its article, price level and unit. The row comes from FocusedRowHandle, not
        /// from the event's row handle. Example: article 7, level 2 and no unit produce "SELECT
        /// price FROM prices WHERE article_id=7 AND pricelevel_id=2 AND uom_unit_id IS NULL"; a
        /// unit of 5 gives "uom_unit_id = 5" instead.
        /// </summary>
        private void vwArticlePriceModifications_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            DataRow article = this.vwArticlePriceModifications.GetDataRow(this.vwArticlePriceModifications.FocusedRowHandle);
            if (article == null)
            {
                return;
            }
            bool found = false;
            int articleId = SafeConvert.ToInt32(article["ARTICLE_ID"]);
            int pricelevelId = SafeConvert.ToInt32(article["PRICELEVEL_ID"]);
            int? UOMId = (article["UOM_UNIT_ID"] == DBNull.Value) ? null : article["UOM_UNIT_ID"].ToInt32();
            // Ids that are not above zero skip the query, and CURRPRICE is cleared below.
            if (articleId > 0 && pricelevelId > 0)
            {
                DbDataRecord resultRecord = Components.Globals.SelectRecord(String.Format("SELECT price FROM prices WHERE article_id={0} AND pricelevel_id={1}{2}", articleId, pricelevelId, string.Format(" AND uom_unit_id{0}", (UOMId.HasValue ? $" = {UOMId.Value}" : " IS NULL"))));
                if (resultRecord != null && resultRecord["PRICE"] != DBNull.Value)
                {
                    found = true;
                    article["CURRPRICE"] = resultRecord["PRICE"];
                }
            }
            // CURRPRICE is cleared when there is no match or a null price, so a value from an
            // earlier selection never lingers.
            if (!found)
            {
                article["CURRPRICE"] = DBNull.Value;
            }
        }

        /// <summary>
        /// Menu counterpart of the article handler: refreshes CURRPRICE of the focused row from
        /// menu_prices by menu and price level, without a unit condition, and clears it when no
        /// price is found.
        /// </summary>
        private void vwMenuPriceModifications_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            DataRow menu = this.vwMenuPriceModifications.GetDataRow(this.vwMenuPriceModifications.FocusedRowHandle);
            if (menu == null)
            {
                return;
            }
            bool found = false;
            int menuId = SafeConvert.ToInt32(menu["MENU_ID"]);
            int pricelevelId = SafeConvert.ToInt32(menu["PRICELEVEL_ID"]);
            if (menuId > 0 && pricelevelId > 0)
            {
                string sql = string.Format("SELECT price FROM menu_prices WHERE menu_id = {0} AND pricelevel_id = {1}", menuId, pricelevelId);
                DbDataRecord resultRecord = Components.Globals.SelectRecord(sql);
                if (resultRecord != null && resultRecord["PRICE"] != DBNull.Value)
                {
                    found = true;
                    menu["CURRPRICE"] = resultRecord["PRICE"];
                }
            }
            if (!found)
            {
                menu["CURRPRICE"] = DBNull.Value;
            }
        }

        /// <summary>
        /// Rewrites a search-grid parser in place. It picks a column alias prefix from the table
        /// text, adds a visibility condition for article queries, and replaces the READONLY and
        /// READONLY_PRICELEVEL field entries with macro expressions. "menus m" is tested before
        /// "menus" so the aliased form gets "m."; "articles" is tested only when no menus table
        /// matches. Example: tables "articles a ..." give "a.".
        /// </summary>
        private void CustomizeGridSearch(DbHelper.SqlParser parser)
        {
          string mainAlias = "";
          if(parser.Tables.ToLower().Contains("menus m"))
          {
            mainAlias = "m.";
          }
          else if (parser.Tables.ToLower().Contains("menus"))
          {
            mainAlias = "menus.";
          }
          else if (parser.Tables.ToLower().Contains("articles"))
          {
            mainAlias = parser.Tables.ToLower().Contains("articles a") ? "a." : "articles.";
            // The price level visibility condition is added only when the VisibilityChildFilter
            // macro is non-empty. The "pl.id IS NULL" branch keeps rows that have no joined price
            // level.
            if (DbHelper.SqlParser.Macros["VisibilityChildFilter"] != "")
            {
              parser.AdditionalConditions = "(pl.id IS NULL OR (1=1 !!VisibilityChildFilter(pl.) ))";
            }
          }


          for (int i = 0; i < parser.Fields.Count; i++)
          {
            if (parser.Fields[i].Equals("READONLY", StringComparison.CurrentCultureIgnoreCase))
            {
              string macro = DbHelper.SqlParser.Macros["ReadOnlyVisibility"].ToLower();
              // The lowered ReadOnlyVisibility macro is a format string whose {0} receives the
              // alias, for example "a." or "menus.".
              parser.Fields[i] = string.Format(macro, mainAlias);
            }
            else if (parser.Fields[i].Equals("READONLY_PRICELEVEL", StringComparison.CurrentCultureIgnoreCase))
            {
              string macro = DbHelper.SqlParser.Macros["ReadOnlyPricelevelChildFilter"].ToLower();
              // The whole macro is lowered first so both Replace calls match. The first renames
              // the result column to readonly_pricelevel, and the second points the table
              // references at the pl alias used in the query.
              macro = macro.Replace("readonly", "readonly_pricelevel");
              macro = macro.Replace("pricelevels", "pl");
              parser.Fields[i] = macro;
            }
          }
        }


        /// <summary>
        /// Cancels opening a cell editor whenever CancelPriceModificationCausal returns true for
        /// the sending view. A sender that is not a GridView is passed on as null by the as-cast.
        /// </summary>
        void ShowingGridEditor(object sender, CancelEventArgs e)
        {
          e.Cancel = this.CancelPriceModificationCausal(sender as DevExpress.XtraGrid.Views.Grid.GridView);
        }




        #endregion
    }
}
