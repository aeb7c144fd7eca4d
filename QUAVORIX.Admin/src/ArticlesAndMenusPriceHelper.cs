/*
 * Fills a product price grid with one row per price level and works out formula prices from the
 * prices in that grid. SetPricelevels loads the price level table once and uses it to add, keep or
 * delete rows. It takes its list of allowed levels from GetAllowedPricelevelsFilter, which is
 * cached per visibility id and narrowed by the admin shop's visibility ids. New rows take their
 * values from the rows of grdPrices, and then RecalculatePriceFormula turns their formulas into
 * prices. Base prices come from fallback chains: ordered lists of row handles, cached per shop,
 * level and view. SetPricelevels clears that cache because it changes the rows, and so the
 * handles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Server;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using System.Windows.Forms;

namespace QUAVORIX.Admin
{
    public class ArticlesAndMenusPriceHelper
    {
        /// <summary>
        /// Key for FallbackRowHandlesChains. Struct equality compares all three fields, so the same
        /// shop and level shown in another view gets its own chain.
        /// </summary>
        public struct FallbackChainKey
        {
            public int ShopId;
            public int PricelevelId;
            public GridView TargetView;
        }
        /// <summary>
        /// Ids from AvailablePricelevels, kept for fast lookup. It is filled only by the property
        /// setter, and SetPricelevels reads it when it deletes rows.
        /// </summary>
        private HashSet<int> availablePricelevelIds;
        private DbDataTable valueOfAvailablePricelevels;
        /// <summary>
        /// Cached chains of row handles, in fallback order. They stay valid only while the rows of
        /// the view keep their handles, which is why SetPricelevels clears this dictionary.
        /// </summary>
        public Dictionary<FallbackChainKey, List<int>> FallbackRowHandlesChains = new Dictionary<FallbackChainKey, List<int>>();
        /// <summary>
        /// Backing field for AdminShopCompatibleVisibilityCriteria. It is static, so it is built
        /// once and shared by every instance.
        /// </summary>
        private static StringCollection _compatibleVisibilityCriteria;

        private QUAVORIX.Admin.Components.DbTextEdit edCode;
        private QUAVORIX.Admin.Components.DbMultiLanguageEdit medDescription;
        private QUAVORIX.Admin.Components.DbSearchComboBox cbReferenceShop;
        private QUAVORIX.Admin.Components.DbGrid grdPrices;
        private QUAVORIX.Admin.Components.FormBase containingForm;
        public ArticlesAndMenusPriceHelper(QUAVORIX.Admin.Components.FormBase mainForm,
                                           QUAVORIX.Admin.Components.DbGrid mainGrdPrices,
                                           QUAVORIX.Admin.Components.DbTextEdit edItemCode,
                                           QUAVORIX.Admin.Components.DbMultiLanguageEdit medItemDescription,
                                           QUAVORIX.Admin.Components.DbSearchComboBox cbReferenceShop)
        {
            containingForm = mainForm;
            grdPrices = mainGrdPrices;
            this.edCode = edItemCode;
            this.medDescription = medItemDescription;
            this.cbReferenceShop = cbReferenceShop;
        }

        /// <summary>
        /// Cache from visibility id to allowed price level ids. A null array is cached as well, and
        /// a cache hit returns it without querying again.
        /// </summary>
        readonly ListDictionary pricelevelFilters = new ListDictionary();
        
        /// <param name="visibilityId">Pass in the Core Visibility ID (ID from the Core table "pricelevels"), or 'null'/'DBNull' for a visibility of '-1'.</param>
        public int[] GetAllowedPricelevelsFilter(object visibilityId)
        {
            // Stays null for a null or DBNull visibility, and for a visibility that has no
            // compatible ids. Callers such as SetPricelevels read null as "allow every level".
            int[] pricelevelIds = null;
            if (visibilityId != null && visibilityId != DBNull.Value)
            {                                
                if (pricelevelFilters.Contains(visibilityId))
                    pricelevelIds = (int[])pricelevelFilters[visibilityId];
                else
                {
                    StringCollection compatibleVisibilities = new StringCollection();
                    // The compatible visibilities come back as SQL constraint text, and this loop
                    // splits that text into bare ids.
                    foreach (string id in GetVisibilityIdsFromConstraint(VisibilityAnalyser.GetCompatibleVisibilities(visibilityId.ToString())))
                        compatibleVisibilities.Add(id);

                    // With an admin shop in use, only ids that the shop also allows are kept. For
                    // example, compatible {1,2,3} and shop {2,4} leave {2}. Shop {4} leaves
                    // nothing, and the code then adds "-1".
                    if ((AdminShopCompatibleVisibilityCriteria != null) && (AdminShopCompatibleVisibilityCriteria.Count > 0))
                    {
                        // When the visibility yields no ids of its own, the shop's own list is
                        // used as it is.
                        if (compatibleVisibilities.Count == 0)
                            compatibleVisibilities = AdminShopCompatibleVisibilityCriteria;
                        else
                        {
                            // Unwanted ids are collected first and removed afterwards, because a
                            // collection can't be changed while foreach walks it.
                            StringCollection diff = new StringCollection();
                            foreach (string f in compatibleVisibilities)
                            {
                                if (!AdminShopCompatibleVisibilityCriteria.Contains(f))
                                    diff.Add(f);
                            }
                            foreach (string s in diff)
                                compatibleVisibilities.Remove(s);
                            // Adding "-1" keeps the query below running with a filter rather than
                            // falling back to null, which means "allow all".
                            if (compatibleVisibilities.Count == 0)
                                compatibleVisibilities.Add("-1");
                        }
                    }

                    // Zero here can happen only without an admin shop filter. pricelevelIds then
                    // stays null and every level is allowed.
                    if (compatibleVisibilities.Count != 0)
                    {
                        SqlParser pricelevelsSql = new SqlParser(
                                "SELECT id FROM pricelevels !!VisibilityChildFilter " +
                                (compatibleVisibilities.Count > 0 ? SqlHelper.GetFilterList(compatibleVisibilities, "visibility_criteria_id") : "") 
                                ); 
                       
                        DbDataTable pl = Components.Globals.SelectTable(pricelevelsSql.ToString());
                        ArrayList al = new ArrayList();
                        foreach (DbDataRecord r in pl)
                            al.Add(Convert.ToInt32(r["ID"]));
                        // Turns the untyped list into an int[] so that callers can use
                        // Array.IndexOf on it.
                        pricelevelIds = (int[])(al.ToArray(typeof(int)));
                    }

                    // store in cache, also if empty (meaning none of the shop visibilities are compatible)
                    pricelevelFilters.Add(visibilityId, pricelevelIds);
                }
            }
            return pricelevelIds;
        }
        
        /// <param name="allowedPricelevels">array with allowed pricelevel ids, or null to allow all</param>        
        public void SetPricelevels(GridView view, int[] allowedPricelevels, object uomId)
        {
            // Global levels sort first and the rest by code. The description query below relies on
            // the same order.
            string sortOrder = "ORDER BY pricelevels.global_pricelevel desc, pricelevels.code";
            SqlParser pricelevelsSql = 
                new SqlParser(      "SELECT * FROM pricelevels WHERE 1 = 1 !!VisibilityChildFilter " + sortOrder);
            // The level table is loaded on the first call only. Assigning it through the property
            // also fills availablePricelevelIds.
            if (AvailablePricelevels == null)
            {
                AvailablePricelevels = Components.Globals.SelectTable(pricelevelsSql.ToString());
                if (AvailablePricelevels != null)
                {
                    // Resolves each description in the current language, then the main language,
                    // then the base column.
                    SqlParser sqlPlLang = new SqlParser("SELECT COALESCE(lol.description, lsl.description, pricelevels.description) description FROM pricelevels" +
                        " LEFT JOIN lan_pricelevels lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pricelevels.id)" +
                        " LEFT JOIN lan_pricelevels lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pricelevels.id)" +
                        " WHERE 1 = 1 !!VisibilityChildFilter " + sortOrder);
                    DbDataTable plWithLang = Components.Globals.SelectTable(sqlPlLang.ToString());
                    // Copies the descriptions across by position. This works only because both
                    // queries use the same filter and sort, so record i is the same level in both.
                    for (var i = 0; i < AvailablePricelevels.RecordCount; i++)
                        AvailablePricelevels.GetRecord(i)["description"] = plWithLang.GetRecord(i)["description"];
                }
            }
                
            // BeginUpdate and EndUpdate group all row changes into one repaint.
            view.BeginUpdate();

            // delete not allowed/existing pricelevels
            for (int i = view.DataRowCount - 1; i >= 0; i--)
            {
                int pricelevelID = Convert.ToInt32(view.GetDataRow(i)["PRICELEVEL_ID"]);
                // delete price row completly if pricelevel is not existing in database anymore
                if(!availablePricelevelIds.Contains(pricelevelID) || (allowedPricelevels != null && Array.IndexOf(allowedPricelevels, pricelevelID) < 0))
                {
                    view.DeleteRow(i);
                }
            }
            
            // add new pricelevels ...
            List<GridColumnSortInfo> sortStack = new List<GridColumnSortInfo>();
            // The sort is saved and cleared so that a new row lands at DataRowCount - 1 and the
            // handles stay in data order. It is restored once all rows are added.
            foreach (GridColumnSortInfo item in view.SortInfo)
            {
                sortStack.Add(item);
            }

            view.SortInfo.Clear();

            // Built after the deletions, so the handles match the rows that remain.
            Dictionary<int, int> existingPricelevels = GetRowhandlesByPricelevelIdMap(view);

            for (int ci = 0; ci < AvailablePricelevels.RecordCount; ci++)
            {
                DbDataRecord curPricelevelRecord = AvailablePricelevels.GetRecord(ci);
                // A null allowed list lets every available level through.
                if (allowedPricelevels == null || Array.IndexOf(allowedPricelevels, curPricelevelRecord.ID) >= 0)
                {
                    bool pricelevelExists = existingPricelevels.ContainsKey(curPricelevelRecord.ID);
                    DataRow priceRow;
                    if (!pricelevelExists)
                    {
                        // A DbGrid builds the row through its own AddRowByCode. Any other grid
                        // appends a row and reads back the last data row.
                        if (view.GridControl is DbGrid)
                        {
                            priceRow = (view.GridControl as DbGrid).AddRowByCode();
                        }
                        else
                        {
                            view.AddNewRow();
                            view.UpdateCurrentRow();
                            priceRow = view.GetDataRow(view.DataRowCount - 1);
                        }
                    }
                    else
                        priceRow = view.GetDataRow(existingPricelevels[curPricelevelRecord.ID]);

                    // id/lookup is not updated after insert, so we do it here explicitly
                    priceRow["PRICELEVEL_ID"] = curPricelevelRecord.ID;
                    // The lookup text shows the level's code and its translated description,
                    // separated by a space.
                    priceRow["PRICELEVEL_ID_LOOKUP"] = curPricelevelRecord["CODE"] + " " + curPricelevelRecord["DESCRIPTION"];

                    if (priceRow.Table.Columns.Contains("UOM_UNIT_ID"))
                    {
                        // The unit of measure is set only when the table has that column. Rows
                        // that already existed also get it.
                        priceRow["UOM_UNIT_ID"] = uomId;
                    }

                    // set price value for new row
                    if (!pricelevelExists)
                    {
                        // set price value for new row with grid prices, if any
                        InitPriceRowValuesFromGridPrices(priceRow);
                        // New rows only: the copied formula is evaluated now. Rows that already
                        // existed keep the price they hold.
                        RecalculatePriceFormula(priceRow, view);
                    }
                }
            }

            foreach (GridColumnSortInfo sortInfo in sortStack)
            {
                view.SortInfo.Add(sortInfo);
            }

            view.EndUpdate();
            // After the rows are rebuilt, the top row is scrolled into view and no row is left
            // focused.
            view.MakeRowVisible(0, false);
            view.FocusedRowHandle = GridControl.InvalidRowHandle;
            // Clears the cached chains, because their row handles may now point at other rows.
            FallbackRowHandlesChains.Clear();
        }

        /// <summary>
        /// Gives the first non-empty price along the chain of the reference shop, with the level's
        /// own row left out. It returns 0 if no price is found. The view must hold a row for
        /// pricelevelId, or the dictionary indexer throws.
        /// </summary>
        public decimal GetPriceExcludingPricelevel(int pricelevelId, GridView view)
        {
            decimal mainPrice = 0;
            Dictionary<int, int> existingPricelevels = GetRowhandlesByPricelevelIdMap(view);
            // Copies the chain so that the Remove below doesn't change the cached list.
            List<int> rhXList = new List<int>(GetFallbackRowHandlesChain(SafeConvert.ToInt32(cbReferenceShop.DbValue), pricelevelId, view));
            rhXList.Remove(existingPricelevels[pricelevelId]);
            GetMainPrice(view, ref mainPrice, rhXList);
            return mainPrice;
        }

        /// <summary>
        /// Copies PRICE, FORMULA, READONLY and any form-specific fields from the first grdPrices
        /// record with the same level, and the same unit when the row has one. It returns whether
        /// such a record was found.
        /// </summary>
        public bool InitPriceRowValuesFromGridPrices(DataRow priceRow)
        {
            bool found = false;
            if (priceRow != null)
            {
                // The null checks sit in the loop condition, so a missing grid or data source
                // simply gives "not found".
                for (int i = 0; grdPrices != null && grdPrices.DataSource != null && i < grdPrices.DataSource.RecordCount; i++)
                {
                    DbDataRecord priceGridRecord = grdPrices.DataSource.GetRecord(i);
                    if (DbDataField.EqualValues(priceRow["PRICELEVEL_ID"], priceGridRecord["PRICELEVEL_ID"])
                        && (!priceRow.Table.Columns.Contains("UOM_UNIT_ID") || DbDataField.EqualValues(priceRow["UOM_UNIT_ID"], priceGridRecord["UOM_UNIT_ID"])))
                    {
                        object val = priceGridRecord["PRICE"];
                        priceRow["PRICE"] = val ?? DBNull.Value;

                        val = priceGridRecord["FORMULA"];
                        priceRow["FORMULA"] = val ?? DBNull.Value;

                        // READONLY is taken from the grid record only when the form's selection is
                        // read-only. Otherwise the row can always be edited.
                        if (containingForm.IsSelectionReadOnly())
                        {
                            val = priceGridRecord["READONLY"];
                            if (val == null)
                                priceRow["READONLY"] = DBNull.Value;
                            else
                        {
                                // The stored flag is numeric, so it is turned into an int before
                                // it becomes a bool.
                                val = Convert.ToBoolean(Convert.ToInt32(val));
                            priceRow["READONLY"] = val;
                        }
                        }
                        else
                            priceRow["READONLY"] = false;


                        // Each form copies its own extra price columns.
                        if (containingForm is ArticlesForm)
                            ((ArticlesForm)containingForm).AssignExtraPriceFields(priceGridRecord, priceRow);
                        else if (containingForm is MenusForm)
                            ((MenusForm)containingForm).AssignExtraPriceFields(priceGridRecord, priceRow);

                        found = true;
                        break;
                    }
                }
                // With no source record, price and formula are cleared. Read-only then depends on
                // whether the level is in Admin.ReadOnlyPricelevelIDs.
                if (!found)
                {
                    priceRow["PRICE"] = DBNull.Value;
                    priceRow["FORMULA"] = DBNull.Value;
                    if (containingForm.IsSelectionReadOnly())
                        priceRow["READONLY"] = Admin.ReadOnlyPricelevelIDs.Contains(priceRow["PRICELEVEL_ID"].ToString());
                    else
                        priceRow["READONLY"] = false;
                }

                // With an admin shop set, a row on a global level is forced to read-only even when
                // the steps above left it editable.
                if (Admin.AdminShop != null && !SafeConvert.ToBoolean(priceRow["READONLY"]) //for Admin shop cannot modify prices at global level 
                    && SafeConvert.ToBoolean(AvailablePricelevels.GetRecordByID(SafeConvert.ToInt32(priceRow["PRICELEVEL_ID"]))?["GLOBAL_PRICELEVEL"]))
                    priceRow["READONLY"] = true;
            }
            return found;
        }

        /// <summary>
        /// An empty formula, or one that fails to parse, leaves the row unchanged. "!" takes the
        /// fallback price without a markup. Any other formula applies a fixed or percent amount to
        /// a base price. Returns true only on the markup path.
        /// </summary>
        public bool RecalculatePriceFormula(DataRow row, GridView view)
        {
            bool recalculated = false;
            // A null row counts as an empty formula, so nothing changes and false is returned.
            string formula = row != null ? row["FORMULA"].ToString().Trim() : "";
            if (formula != "")
            {
                int ownPricelevelId = SafeConvert.ToInt32(row["PRICELEVEL_ID"]);
                if (formula == "!")
                    row["PRICE"] = GetPriceExcludingPricelevel(ownPricelevelId, view);
                else
                {
                    string otherPricelevelCode;
                    decimal addAmount;
                    bool addAmountPercent;
                    // The parse gives an amount, whether it is a percent, and an optional code of
                    // another level. Without that code, the base is the fallback price of this
                    // row's own level.
                    if (!DbPrice.ParsePriceFormula(formula, out addAmount, out addAmountPercent, out otherPricelevelCode))
                        return recalculated;
                    decimal? mainPrice = null;
                    if (otherPricelevelCode != null)
                    {
                        decimal basePrice = 0;
                        try
                        {
                            // Turns the code into a level id. A failure here or in the lookup is
                            // caught below, logged, and leaves mainPrice null.
                            int basePricelevelId = ArticlesForm.ArticlePrice.GetPricelevelID(otherPricelevelCode);

                            int referenceShopId = SafeConvert.ToInt32(cbReferenceShop.DbValue);
                            // Walks the reference shop's chain for the base level. GetPLPrice
                            // accepts only rows of that level, so only the base level's own price
                            // is used.
                            if (GetPLPrice(view, ref basePrice, basePricelevelId, GetFallbackRowHandlesChain(referenceShopId, basePricelevelId, view)))
                                mainPrice = basePrice;
                        }
                        catch
                        {
                            Trace.Log("Could not calculate price formula '{0}' on pricelevel id '{1}'", formula, row["PRICELEVEL_ID"]);
                        }
                    }
                    else
                    {
                        mainPrice = GetPriceExcludingPricelevel(ownPricelevelId, view);
                    }
                    // Only the other-level path can leave this null, because
                    // GetPriceExcludingPricelevel always returns a number. The warning names the
                    // base level's code.
                    if (mainPrice != null)
                    {
                        // Applies the amount or percent to the base price, rounded with
                        // Admin.RoundFactor.
                        row["PRICE"] = DbPrice.GetPriceFromFormula((decimal)mainPrice, addAmount, addAmountPercent, Admin.RoundFactor);
                        recalculated = true;
                    }
                    else
                        QUAVORIXMessageBox.Show(Trl.T("Could not compute new price, since no price id found on pricelevel '{0}'", otherPricelevelCode),
                            Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            return recalculated;
        }

        /// <summary>
        /// Walks the row handles in order and takes the first row whose PRICE isn't DBNull and
        /// whose level matches PLId. A null PLId accepts any level. If nothing matches, mainPrice
        /// keeps the caller's value and the result is false.
        /// </summary>
        public bool GetPLPrice(GridView view, ref decimal mainPrice, int? PLId, List<int> rhAccessList)
        {
            bool found = false;

            // Without a list of handles, the chain of the reference shop for PLId is used.
            if (rhAccessList == null)
                rhAccessList = GetFallbackRowHandlesChain(SafeConvert.ToInt32(cbReferenceShop.DbValue), SafeConvert.ToInt32(PLId), view);
            foreach (int rh in rhAccessList)
            {
                DataRow row = view.GetDataRow(rh);
                // A handle that doesn't resolve to a row is skipped.
                if (row != null)
                {
                    if (!(row["PRICE"] is DBNull))
                    {
                        if (!PLId.HasValue || SafeConvert.ToInt32(row["PRICELEVEL_ID"]) == PLId.Value)
                        {
                            mainPrice = Convert.ToDecimal(row["PRICE"]);
                            found = true;
                            break;
                        }
                    }
                }
            }

            return found;
        }

        /// <returns>false if main price not found</returns> 
        public bool GetMainPrice(GridView view, ref decimal mainPrice, List<int> rhAccessList)
        {
            // A null PLId makes this the first price found anywhere along the given chain.
            return GetPLPrice(view, ref mainPrice, null, rhAccessList);
        }

        #region Helper Methods

        public DbDataTable AvailablePricelevels
        {
            get
            {
                return valueOfAvailablePricelevels;
            }
            set
            {
                // Setting the table also rebuilds the id set from its records. A null value leaves
                // the set as it was.
                valueOfAvailablePricelevels = value;
                if (value != null)
                {
                    if (availablePricelevelIds == null)
                        availablePricelevelIds = new HashSet<int>();
                    else
                        availablePricelevelIds.Clear();

                    for (int i = 0; i < value.RecordCount; i++)
                        availablePricelevelIds.Add(Convert.ToInt32(value.GetRecord(i).ID));
                }
            }
        }


        /// <summary>
        /// Visibility ids that the admin shop allows. This is built lazily on the first read with
        /// an admin shop set, and stays null while there is none.
        /// </summary>
        public static StringCollection AdminShopCompatibleVisibilityCriteria
        {
            get
            {
                if (_compatibleVisibilityCriteria == null && Admin.AdminShop != null)
                {
                    _compatibleVisibilityCriteria = new StringCollection();

                    // determine visibility constraint for the 'Admin_Shop'
                    string visibilityConstraint = "";
                    // Offline, the constraint text is read from the local database. Online, it is
                    // built from the shop's id.
                    if (Admin.LocalDB != null && Components.Globals.Offline)
                    {
                        DbDataRecord shopVisibilityData = Admin.LocalDB.SelectRecord("SELECT * FROM SHOP_VISIBILITY_FILTER");
                        if (shopVisibilityData != null)
                            visibilityConstraint = SafeConvert.ToString(shopVisibilityData["CHILDFILTER"]);
                    }
                    else
                    {
                        string dummy;
                        int shopId = Admin.AdminShop.ID;
                        VisibilityAnalyser.PrepareVisibilityMacrosFromShopId(shopId.ToString(), out dummy, out visibilityConstraint, out dummy);
                    }

                    // Removes the "{0}" placeholders so the patterns without placeholders can
                    // match.
                    visibilityConstraint = visibilityConstraint.Replace("{0}", "");

                    // parse visibility constraint
                    foreach (string value in GetVisibilityIdsFromConstraint(visibilityConstraint))
                        _compatibleVisibilityCriteria.Add(value);
                }
                return _compatibleVisibilityCriteria;
            }
        }

        /// <summary>
        /// Extracts the visibility ids from a visibility constraint (SHOP_VISIBILITY_FILTER->CHILDFILTER or DbHelper.VisibilityAnalyser.GetCompatibleVisibilities())
        /// </summary>
        private static string[] GetVisibilityIdsFromConstraint(string visibilityConstraint)
        {
            // Strips the known SQL wrappers from the constraint, leaving a comma-separated id
            // list. For example, "AND ( visibility_criteria_id IN (1,2) OR visibility_criteria_id
            // IN (3))" goes through the first syntax as "1,2) OR …", then "1,2,3))", then "1,2,3",
            // and splits into {"1","2","3"}. Empty input gives an empty array.
            const string compat = "visibility_criteria_id";
            // Each row is one syntax: the opening text, the OR joiner and the closing text. Rows 2
            // and 4 carry the "{0}" placeholder.
            string[,] oldStxChildFilter = new string[,] { { "AND ( " + compat + " IN (", ") OR " + compat + " IN (", "))" },
                    { "AND ( {0}" + compat + " IN (", ") OR {0}" + compat + " IN (", "))" },
                    { "AND " + compat + " IN (", ") OR " + compat + " IN (", ")" },
                    { "AND {0}" + compat + " IN (", ") OR {0}" + compat + " IN (", ")" },
                };
            // The replacements for each syntax: the opening and closing become empty, and the
            // joiner becomes a comma.
            string[,] newStxGetIDs = new string[,] { { "", ",", "" }, { "", ",", "" }, { "", ",", "" }, { "", ",", "" } };
            string visibilityIDsFromChildFlt = visibilityConstraint;
            bool syntaxNotFound = string.IsNullOrEmpty(visibilityIDsFromChildFlt);
            for (int i = 0; !syntaxNotFound && i < oldStxChildFilter.GetLength(0); ++i)
            {
                for (int j = 0; j < oldStxChildFilter.GetLength(1); ++j)
                {
                    visibilityIDsFromChildFlt = visibilityConstraint.Replace(oldStxChildFilter[i, j], newStxGetIDs[i, j]);
                    // An unchanged string means this part didn't match. A missing joiner is fine,
                    // since a single IN list has none. A missing opening or closing moves on to
                    // the next syntax, or throws after the last one.
                    if (!string.IsNullOrEmpty(visibilityIDsFromChildFlt) && visibilityIDsFromChildFlt == visibilityConstraint)
                    {
                        if (j == 0 || j == oldStxChildFilter.GetLength(1) - 1)
                        { // no oldStxChildFilter found at 1st try and 1st syntax, switch to 2nd syntax
                            if (i < oldStxChildFilter.GetLength(0) - 1)
                                break;
                            else
                                throw new ApplicationException("getVisibilityIdsFromConstraint: could not get visibility ids [invalid visibility constraint syntax].\r\n" +
                                    "Please contact technical support.");
                        }
                    }
                    // 1 or more oldStxChildFilter found and correctly replaced with blanks and commas
                    visibilityConstraint = visibilityIDsFromChildFlt;
                    // Once the closing part of a syntax has been replaced, the outer loop stops.
                    if (j == oldStxChildFilter.GetLength(1) - 1)
                        syntaxNotFound = true;
                }
            }
            if (!string.IsNullOrEmpty(visibilityIDsFromChildFlt))
            {
                return visibilityIDsFromChildFlt.Split(',');
            }
            return new string[0];
        }


        #endregion Helper Methods

        /// <summary>
        /// Gives row handles in fallback order for a level under a shop, and caches the list per
        /// key. An empty cached list is built again rather than reused.
        /// </summary>
        public List<int> GetFallbackRowHandlesChain(int shopId, int pricelevelId, GridView gView)
        {
            List<int> rowhandlesChain = null;
            FallbackChainKey sourceKey = new FallbackChainKey() { ShopId = shopId, PricelevelId = pricelevelId, TargetView = gView };
            if (FallbackRowHandlesChains.ContainsKey(sourceKey))
            {
                rowhandlesChain = FallbackRowHandlesChains[sourceKey];
            }
            if (rowhandlesChain == null || rowhandlesChain.Count == 0)
            {
                rowhandlesChain = new List<int>();
                // Rows with no priority sort as int.MinValue, so they come last. Ties put global
                // levels first and then sort by code.
                DataTable existingFallbacks = Components.Globals.SelectDataTable(
                    "\r\n" + 
                    /*Select all pricelevel ids supported by the given shop visibility and give them a weight based*/
                    /*on their taxing mode being compatible with the given pricelevel or not*/
                    @"            SELECT 
	            pricelevels.id, pricelevels.code, pricelevels.description
            FROM 
	            pricelevels 
	            INNER JOIN (" + DbExtensions.GetSqlStatSelectFallbacks(PricelevelsForm.Country,
                PricelevelsForm.GetPricelevelTaxingMode(pricelevelId), pricelevelId, shopId) + @") plf ON 
		            plf.id = pricelevels.id 
            ORDER BY 
	            COALESCE(plf.priority, " + int.MinValue + @") DESC, pricelevels.global_pricelevel DESC, pricelevels.code");

                Dictionary<int, int> existingPricelevels = GetRowhandlesByPricelevelIdMap(gView);
                foreach (DataRow row in existingFallbacks.Rows)
                {
                    // select existing/filtered (on current visibility) pricelevels only
                    int currentPricelevelId = SafeConvert.ToInt32(row["ID"]);
                    // Levels without a row in this view are skipped and traced, so every handle in
                    // the chain points at a real row.
                    if (existingPricelevels.ContainsKey(currentPricelevelId))
                    {
                        rowhandlesChain.Add(existingPricelevels[currentPricelevelId]);
                    }
                    else
                    {
                        Trace.TrcFull("Pricelevel {0} is not available for visibility of article {1}, excluding it from fallback chain",
                            string.Format("'{0} {1}'", row["CODE"], row["DESCRIPTION"]),
                            string.Format("'{0} {1}'", edCode.DbValue, medDescription.DbValue));
                    }
                }

                FallbackRowHandlesChains[sourceKey] = rowhandlesChain;
            }
            return rowhandlesChain;
        }

        /// <summary>
        /// Maps each level id to its data row index. If a level has two rows, the later one wins. A
        /// null view gives an empty map.
        /// </summary>
        public Dictionary<int, int> GetRowhandlesByPricelevelIdMap(GridView gView)
        {
            Dictionary<int, int> pricelevelIdRowhandleMap = new Dictionary<int, int>();
            if (gView != null)
            {
                for (int i = 0; i < gView.DataRowCount; i++)
                    pricelevelIdRowhandleMap[SafeConvert.ToInt32(gView.GetDataRow(i)["PRICELEVEL_ID"])] = i;
            }
            return pricelevelIdRowhandleMap;
        }
    }
}
