/*
 * Decides which price rows are read-only, blocks causal edits and deletions on them, and paints
 * them in the grid. It also checks an article's price formulas on each date where its prices in
 * force can change. AreFormulasWellDefined gets the article's changes and those dates from
 * GetArticlePriceModifications. For each date it rebuilds the price table in force with
 * GetPricesByArticleID and hands it to ArticlesForm.CheckFormulasCircularity. The read-only rule
 * is written out three times, in both IsReadOnly overloads and in SetRowCellStyle, so a change to
 * it must be made in all three.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using static QUAVORIX.Admin.Admin;

namespace QUAVORIX.Admin
{
    public partial class PriceModificationsForm : QUAVORIX.Admin.Components.FormBase
    {
        #region Methods

        /// <summary>
        /// Returns true, after showing a warning, when the focused cell of the given view must not
        /// be edited. With a null view both the row and the field name are null, so nothing is
        /// blocked.
        /// </summary>
        private bool CancelPriceModificationCausal(DevExpress.XtraGrid.Views.Grid.GridView senderView)
        {
            DataRow r = (senderView == null) ? null : senderView.GetDataRow(senderView.FocusedRowHandle);
            string columnFieldName = (senderView != null) ? senderView.FocusedColumn.FieldName : null;

            // The period counts as open by a different source per view: the row's own
            // modification_date_to for the modifications grid, but the shared edModificationDateTo
            // editor for the wizard grid. Any other view is never open.
            bool isOpen = r != null && ((senderView == this.vwArticlePriceModifications && r["modification_date_to"] == DBNull.Value) || (senderView == this.vwArticlePriceWizard && edModificationDateTo.DbValue == DBNull.Value));
            // Any focused column is blocked on a read-only row. The causal column is matched
            // case-insensitively and is blocked only while the period is open. Example: an
            // editable row in the modifications grid with a null modification_date_to and the
            // focus on price_mod_causal_id gives abort true.
            bool abort = columnFieldName != null && (this.IsReadOnly(r) || (columnFieldName.ToUpper() == "PRICE_MOD_CAUSAL_ID" && isOpen));

            if (abort)
            {
                // The message is chosen by isOpen alone, so an open row that is also read-only
                // gets the end-of-period warning.
                QUAVORIXMessageBox.Show(
                    isOpen ? Trl.T("Cannot set price modification causal if 'end-of-period' date is not defined!") :
                    Trl.T("Cannot set price modification causal on readonly rows!"),
                    Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return abort;
        }

        /// <summary>
        /// Null rows, and rows whose ID converts to zero or less, are never read-only. Otherwise
        /// READONLY decides, unless the table has a READONLY_PRICELEVEL column. Example: READONLY
        /// true, PRICELEVEL_ID 5 and READONLY_PRICELEVEL false returns false.
        /// </summary>
        public bool IsReadOnly(System.Data.DataRow row)
        {
            if (row == null || SafeConvert.ToInt32(row["ID"]) <= 0)
                return false;

            if (SafeConvert.ToBoolean(row["READONLY"]))
            {
                // With this column present, a READONLY row is still editable when it has a price
                // level whose own flag is off.
                if (row.Table.Columns.Contains("READONLY_PRICELEVEL"))
                {
                    if (row["PRICELEVEL_ID"] == DBNull.Value || SafeConvert.ToBoolean(row["READONLY_PRICELEVEL"]))
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same rule as the DataRow overload, applied to a DbDataRecord. The record must not be
        /// null, since it is indexed straight away.
        /// </summary>
        public bool IsReadOnly(QUAVORIX.SharedData.DbData.DbDataRecord record) // Overloaded for new DataRecord format
        {
            if (SafeConvert.ToInt32(record["ID"]) <= 0)
                return false;

            if (SafeConvert.ToBoolean(record["READONLY"]))
            {
                if (record.FieldPresent("READONLY_PRICELEVEL"))
                {
                    if (record["PRICELEVEL_ID"] == DBNull.Value || SafeConvert.ToBoolean(record["READONLY_PRICELEVEL"]))
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs before a grid row is deleted and vetoes the delete through the ref flag for
        /// read-only rows. It only ever sets abort to true, so a veto already set by the caller is
        /// kept.
        /// </summary>
        private void BeforeDeleteGridRow(DevExpress.XtraGrid.Views.Grid.GridView view, int focusedRowHandle, ref bool abort)
        {
            DataRow r = view.GetDataRow(focusedRowHandle);

            if (r == null)
                return;

            if (this.IsReadOnly(r))
            {
                QUAVORIXMessageBox.Show(this, Trl.T("It is not possible to delete read-only rows."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                abort = true;
            }
        }

        /// <summary>
        /// Paints read-only rows with a diagonal gradient from GhostWhite, using the same read-only
        /// test as IsReadOnly but on the DataRowView. Rows are left unstyled until SetupCompleted
        /// is set.
        /// </summary>
        private void SetRowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (view == null || view.GridControl == null || !SetupCompleted)
                return;

            DataRowView r = view.GetRow(e.RowHandle) as DataRowView;

            if (r == null)
                return;

            if (SafeConvert.ToInt32(r["ID"]) <= 0)
                return;

            if (SafeConvert.ToBoolean(r["READONLY"]))
            {
                bool Readonly = false;
                // The column check goes through the view's underlying table, because a DataRowView
                // has no Columns of its own.
                if (r.DataView.Table.Columns.Contains("READONLY_PRICELEVEL"))
                {
                    if (r["PRICELEVEL_ID"] == DBNull.Value || SafeConvert.ToBoolean(r["READONLY_PRICELEVEL"]))
                    {
                        Readonly = true;
                    }
                }
                else
                {
                    Readonly = true;
                }

                if (Readonly)
                {
                    int[] selectedRowHandles = view.GetSelectedRows();

                    // Selected read-only rows end their gradient in blue instead of ReadOnlyColor,
                    // so selection stays visible over the read-only shading.
                    if (selectedRowHandles != null && Array.IndexOf(selectedRowHandles, e.RowHandle) >= 0)
                    {
                        e.Appearance.BackColor2 = Color.Blue;
                    }
                    else
                    {
                        e.Appearance.BackColor2 = this.ReadOnlyColor;
                    }

                    e.Appearance.BackColor = Color.GhostWhite;
                    e.Appearance.GradientMode = LinearGradientMode.ForwardDiagonal;
                }
            }
        }

        /// <summary>
        /// Builds the sorted list of changes for one article from the grid, along with every date
        /// on which that article's set of prices in force can change. Those dates are each change's
        /// start and the day after each bounded end. Example: a change running from the 1st to the
        /// 10th adds the 1st and the 11th. Of two changes that compare as equal under the list's
        /// comparer, the later row is kept, as it is the one that wins when both are applied.
        /// </summary>
        private SortedList<ArticlePriceModification, ArticlePriceModification> GetArticlePriceModifications(int ArticleId, out List<DateTime> checkDates)
        {
            SortedList<ArticlePriceModification, ArticlePriceModification> articlePriceModifications = new SortedList<ArticlePriceModification, ArticlePriceModification>();
            checkDates = new List<DateTime>();

            for (int i = 0; i < this.vwArticlePriceModifications.RowCount; i++)
            {
                ArticlePriceModification apm = new ArticlePriceModification(this.vwArticlePriceModifications.GetDataRow(i));
                if (apm.ArticleId == ArticleId)
                {
                    // The indexer is used instead of Add, so a second change that compares as
                    // equal replaces the first and does not throw.
                    articlePriceModifications[apm] = apm;

                    if (!checkDates.Contains(apm.DtFrom))
                    {
                        checkDates.Add(apm.DtFrom);
                    }
                    // MinValue and MaxValue both mean the change has no end, so they add no date.
                    // This also keeps AddDays(1) from overflowing past MaxValue.
                    if (apm.DtTo != DateTime.MinValue && apm.DtTo != DateTime.MaxValue)
                    {
                        DateTime dtOld = apm.DtTo.AddDays(1);
                        if (!checkDates.Contains(dtOld))
                        {
                            checkDates.Add(dtOld);
                        }
                    }
                }
            }

            return articlePriceModifications;
        }

        /// <summary>
        /// Returns the article's stored prices as they would stand on bookkeepingDate once the
        /// changes are applied, or null for an empty list. The article comes from the first change,
        /// so every change in the list must belong to the same article, as
        /// GetArticlePriceModifications ensures.
        /// </summary>
        internal DataTable GetPricesByArticleID(SortedList<ArticlePriceModification, ArticlePriceModification> priceModifications, DateTime bookkeepingDate)
        {
            DataTable prices = null;
            if (priceModifications.Count > 0)
            {
                // The interpolated id is an int. The WHERE clause keeps a price row only when it
                // has a unit exactly when the article has a unit group. The ORDER BY is the order
                // that the insertion loop below reproduces.
                int articleId = priceModifications.Values.FirstOrDefault().ArticleId;
                // Select only these combinations apid/plid which have only one UOM UNIT (the default unit of measure)
                prices = Globals.SelectDataTable(string.Format(
                    "SELECT prices.*, pricelevels.global_pricelevel PLIsGlobal, CAST(pricelevels.code AS VARCHAR(20)) PLCode, uom_units.is_default UOMIsDef, uom_units.factor UOMFactor " +
                    " FROM prices " +
                    " JOIN pricelevels ON pricelevels.id=prices.pricelevel_id " +
                    " JOIN articles ON articles.id=prices.article_id " +
                    " LEFT OUTER join uom_units ON uom_units.id=prices.uom_unit_id " +
                    "WHERE article_id={0} AND (CASE WHEN articles.uom_group_id IS NULL THEN 0 ELSE 1 END) = (CASE WHEN prices.uom_unit_id IS NULL THEN 0 ELSE 1 END) " +
                    "ORDER BY pricelevels.global_pricelevel DESC, pricelevels.code, uom_units.is_default DESC, uom_units.factor DESC", articleId));

                if (priceModifications.Count > 0)
                {
                    Dictionary<PriceKey, DataRow> newPrices = new Dictionary<PriceKey, DataRow>();
                    foreach (var articlePriceModification in priceModifications.Values)
                    {
                        // A change is in force when it has started and has not ended; MinValue and
                        // MaxValue both count as open ends. Example: a change running from the 1st
                        // to the 10th applies on the 10th but not on the 11th.
                        if (articlePriceModification.DtFrom <= bookkeepingDate && (articlePriceModification.DtTo >= bookkeepingDate || articlePriceModification.DtTo == DateTime.MinValue)) 
                        {
                            bool match = false;
                            PriceKey fromPriceKey = new PriceKey(articlePriceModification);
                            for (int rowIndex = 0; rowIndex < prices.Rows.Count; rowIndex++)
                            {
                                DataRow pricesRow = prices.Rows[rowIndex];
                                PriceKey pricesPriceKey = new PriceKey(pricesRow);

                                if (fromPriceKey.Equals(pricesPriceKey))
                                {
                                    match = true;
                                    // A change with neither a price nor a formula deletes the
                                    // matched price for that date. One with only a formula stores
                                    // a price of 0, which the formula pass below recomputes.
                                    if (articlePriceModification.Price.HasValue || !string.IsNullOrEmpty(articlePriceModification.Formula))
                                    {
                                        pricesRow["price"] = articlePriceModification.Price ?? 0;
                                        pricesRow["formula"] = articlePriceModification.Formula;
                                    }
                                    else
                                    {
                                        // Removing while iterating by index is sound here only
                                        // because the loop breaks right after.
                                        prices.Rows.RemoveAt(rowIndex);
                                    }
                                    break;
                                }
                            }

                            if (!match)
                            {
                                if (articlePriceModification.Price.HasValue || !string.IsNullOrEmpty(articlePriceModification.Formula))
                                {
                                    // New prices are buffered by key, so a later change for the
                                    // same key rewrites the pending row and does not add a second
                                    // one.
                                    if (!newPrices.ContainsKey(fromPriceKey))
                                    {
                                        // NewRow only creates the row with the table's schema; it
                                        // is added to the table later by InsertAt.
                                        newPrices.Add(fromPriceKey, prices.NewRow());
                                    }

                                    DataRow newRow = newPrices[fromPriceKey];
                                    newRow["article_id"] = articlePriceModification.ArticleId;
                                    newRow["price"] = articlePriceModification.Price ?? 0;
                                    newRow["formula"] = articlePriceModification.Formula;
                                    newRow["pricelevel_id"] = articlePriceModification.PricelevelId;
                                    if (articlePriceModification.UOMId.HasValue)
                                        newRow["uom_unit_id"] = articlePriceModification.UOMId;
                                    newRow["PLIsGlobal"] = articlePriceModification.PlIsGlobal;
                                    newRow["plCode"] = articlePriceModification.PricelevelCode;
                                    if (articlePriceModification.UOMIsDef.HasValue)
                                        newRow["UOMIsDef"] = articlePriceModification.UOMIsDef.Value;
                                    if (articlePriceModification.UOMFactor.HasValue)
                                        newRow["UOMFactor"] = articlePriceModification.UOMFactor.Value;
                                }
                            }
                        }
                    }

                    foreach (var newRow in newPrices.Values)
                    {
                        int newRowPosition = 0;
                        // Advances past every row that sorts before the new row under the query's
                        // ORDER BY: PLIsGlobal descending, then PLCode ascending, then UOMIsDef
                        // descending, then UOMFactor descending. Example: a new row with
                        // PLIsGlobal 0 and code "B" skips all global rows and the "A" rows, then
                        // stops at the first "B" row whose unit does not sort ahead of it.
                        for (; newRowPosition < prices.Rows.Count &&
                            (
                                SafeConvert.ToInt32(prices.Rows[newRowPosition]["PLIsGlobal"]) > SafeConvert.ToInt32(newRow["PLIsGlobal"])
                                || (SafeConvert.ToInt32(prices.Rows[newRowPosition]["PLIsGlobal"]) == SafeConvert.ToInt32(newRow["PLIsGlobal"]) && SafeConvert.ToString(prices.Rows[newRowPosition]["PLCode"]).CompareTo(SafeConvert.ToString(newRow["PLCode"])) < 0)
                                || (SafeConvert.ToInt32(prices.Rows[newRowPosition]["PLIsGlobal"]) == SafeConvert.ToInt32(newRow["PLIsGlobal"]) && (SafeConvert.ToString(prices.Rows[newRowPosition]["PLCode"]) == SafeConvert.ToString(newRow["PLCode"]) && SafeConvert.ToInt32(prices.Rows[newRowPosition]["UOMIsDef"]) > SafeConvert.ToInt32(newRow["UOMIsDef"])))
                                || (SafeConvert.ToInt32(prices.Rows[newRowPosition]["PLIsGlobal"]) == SafeConvert.ToInt32(newRow["PLIsGlobal"]) &&
                                    (SafeConvert.ToString(prices.Rows[newRowPosition]["PLCode"]) == SafeConvert.ToString(newRow["PLCode"]) &&
                                    (SafeConvert.ToInt32(prices.Rows[newRowPosition]["UOMIsDef"]) == SafeConvert.ToInt32(newRow["UOMIsDef"]) && SafeConvert.ToDecimal(prices.Rows[newRowPosition]["UOMFactor"]) > SafeConvert.ToDecimal(newRow["UOMFactor"])))
                                    )
                                ); newRowPosition++)
                        {
                            ;
                        }
                        prices.Rows.InsertAt(newRow, newRowPosition);
                    }

                    // Calculation of bi-/multiple references
                    for (var rowIndex = 0; rowIndex < prices.Rows.Count; rowIndex++)
                    {
                        // Rows are handled once each in table order, so a formula that points at a
                        // later formula row uses that row's price as it was before it is
                        // recalculated.
                        var priceRow = prices.Rows[rowIndex];
                        string formula = SafeConvert.ToString(priceRow["formula"]);

                        if (string.IsNullOrEmpty(formula)) continue;

                        decimal formulaPrice;
                        bool formulaGross;
                        string formulaPricelevelCode;
                        // Rows whose formula fails to parse keep their current price.
                        if (!QUAVORIX.Core.DataClasses.DbPrice.ParsePriceFormula(formula, out formulaPrice, out formulaGross, out formulaPricelevelCode)) continue;

                        foreach (DataRow pricesRow in prices.Rows)
                        {
                            // object.Equals treats two DBNull values as equal, so rows without a
                            // unit can reference each other.
                            if (!object.Equals(pricesRow["uom_unit_id"], priceRow["uom_unit_id"])) continue;

                            // With no price level named in the formula, the first row with the
                            // same unit is used, and this can be the row itself.
                            if (formulaPricelevelCode == null || SafeConvert.ToString(pricesRow["plCode"]) == formulaPricelevelCode)
                            {
                                try
                                {
                                    // If the calculation throws, the price is left as it was, and
                                    // the search still stops at this row.
                                    priceRow["price"] = QUAVORIX.Core.DataClasses.DbPrice.GetPriceFromFormula(SafeConvert.ToDecimal(pricesRow["price"]), formulaPrice, formulaGross, SystemParameters.RoundFactor);
                                }
                                catch {}
                                break;
                            }
                        }
                    }
                }
            }

            return prices;
        }

        /// <summary>
        /// Returns true with errDesc null when no checked date fails. With no changes for the
        /// article there are no dates to check, so the result is true. Dates are checked in the
        /// order they were collected, not in date order, and the first failure stops the loop and
        /// is reported.
        /// </summary>
        public bool AreFormulasWellDefined(int ArticleId, out string errDesc)
        {
            errDesc = null;
            bool areFormulasWellDefined = true;
            List<DateTime> checkDates;
            SortedList<ArticlePriceModification, ArticlePriceModification> articlePriceModifications = this.GetArticlePriceModifications(ArticleId, out checkDates);

            foreach (DateTime checkModificationDate in checkDates)
            {
                // prices is never null here, because a date is only collected alongside a change,
                // so the list passed in is not empty.
                DataTable prices = this.GetPricesByArticleID(articlePriceModifications, checkModificationDate);
                var articlePrices = new List<ArticlesForm.ArticlePrice>();
                foreach (DataRow r in prices.Rows)
                {
                    articlePrices.Add(new ArticlesForm.ArticlePrice(r));
                }

                if (!ArticlesForm.CheckFormulasCircularity(articlePrices, out errDesc))
                {
                    // Wraps the text that CheckFormulasCircularity returned, adding the failing
                    // date in front of it.
                    errDesc = String.Format("This configuration would lead to mutual reference issues in formulas on date {0}: {1}", checkModificationDate.ToShortDateString(), errDesc);
                    areFormulasWellDefined = false;
                    break;
                }
            }

            return areFormulasWellDefined;
        }

        #endregion
        #region Dispose

        /// <summary>
        /// The components container is disposed only on an explicit dispose (disposing is true),
        /// never from the finalizer path, before the base class releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
