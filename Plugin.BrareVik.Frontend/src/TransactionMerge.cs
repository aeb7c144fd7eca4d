/*
 * Aggregates transaction articles into two summary DataTables. The first has one row per
 * combination of group, VAT and tax inclusion. The second has one row per article, keyed by its
 * group, menu, VAT and print flag. Each Append call finds the matching row or creates and fills
 * one, then adds the article's amounts to it. Positive quantities feed the plain columns, and zero
 * or negative quantities feed the columns ending in _negative. Group and VAT details come from
 * lists that Init loads once, so Init must run before either Append method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;

namespace Plugin.BrareVik.Frontend
{
    internal class TransactionMerge : ITransactionMerge
    {
        private BLogic BL;

        //caching to not query the DB over and over
        private List<DbVat> vats;
        /// <summary>
        /// Like vats, this list is filled by Init and extended with ID-only placeholder entries, so
        /// each unknown ID is added once and then reused.
        /// </summary>
        private List<DbGroup> groups;

        public TransactionMerge(BLogic BL)
        {
            this.BL = BL;
        }

        /// <summary>
        /// Replaces both caches with fresh copies of the vats and groups tables and returns true
        /// once both queries complete.
        /// </summary>
        public bool Init()
        {
            vats = BL.DB.SelectObjectArray<DbVat>("SELECT * FROM vats", int.MaxValue, false).ToList();
            groups = BL.DB.SelectObjectArray<DbGroup>("SELECT * FROM groups", int.MaxValue, false).ToList();
            return true;
        }

        /// <summary>
        /// Adds one article to the VAT summary table, keyed by article group, VAT ID, VAT percent
        /// and whether the transaction's taxes are included.
        /// </summary>
        public void AppendTransArticleToVat(DataTable dataTable, Transaction transaction, TransArticle transArticle)
        {
            // DataRow lookups by column name are case-insensitive, so these upper-case names match
            // the lower-case columns written below; the first matching row is used.
            DataRow dataRow = dataTable.AsDataRowList()
                .Where(x => x["GROUP_ID"].SafeConvert<int>() == transArticle.Data.GroupAID
                    && x["VAT_ID"].SafeConvert<int>() == transArticle.VatID
                    && x["VAT_PERCENT"].SafeConvert<decimal>() == transArticle.GetVatPercent(BL)
                    && x["TAXES_INCLUDED"].SafeConvert<bool>() == transaction.Taxes_included())
                .FirstOrDefault();

            if (dataRow == null)
            {
                DbVat vat = vats.Where(x => x.ID == transArticle.VatID).FirstOrDefault();
                
                if (vat == null)
                {
                    vats.Add(new DbVat { ID = transArticle.VatID }); //add a placeholder if vat cannot be found in cache
                    // Re-reading finds the placeholder just added, so vat is never null below; the
                    // placeholder carries only the ID, so code and description stay unset.
                    vat = vats.Where(x => x.ID == transArticle.VatID).FirstOrDefault();
                }

                DbGroup group = groups.Where(x => x.ID == transArticle.Data.GroupAID).FirstOrDefault();

                if(group == null)
                {
                    groups.Add(new DbGroup { ID = transArticle.Data.GroupAID }); //add a placeholder if group cannot be found in cache
                    group = groups.Where(x=>x.ID == transArticle.Data.GroupAID).FirstOrDefault();
                }

                // A new row receives only key and descriptive columns; the amount columns are
                // accumulated below for new and existing rows alike.
                dataRow = dataTable.NewRow();
                dataRow["group_id"] = group.ID;
                dataRow["group_code"] = group.Code;
                dataRow["group_description"] = group.Description;
                dataRow["vat_id"] = vat.ID;
                dataRow["vat_code"] = vat.Code;
                dataRow["vat_description"] = vat.Description;
                // The percent comes from the article, not the cached VAT entry, so it equals the
                // value the search above compares against.
                dataRow["vat_percent"] = transArticle.GetVatPercent(BL);
                dataRow["taxes_included"] = transaction.Taxes_included();

                dataTable.Rows.Add(dataRow);
            }

            // Gross is the total price less the manual and promotion discounts, and VAT is
            // extracted from it as in VatAmout, e.g. gross 122 at 22% gives VAT 22 and net 100.
            decimal grsAmount = transArticle.GetTotalPrice(BL) - transArticle.Discount - transArticle.GetPromotionDiscount(BL);
            decimal vatAmount = grsAmount * (transArticle.GetVatPercent(BL) / (100M + transArticle.GetVatPercent(BL)));
            decimal netAmount = grsAmount - vatAmount;

            // Zero quantity takes the else branch into the _negative columns; each branch adds to
            // the row's running total, so repeated articles accumulate.
            if (transArticle.GetQuantity(BL) > 0)
            { //positive quantity
                dataRow["gross_amount"]         = dataRow["gross_amount"]       .SafeConvert<decimal>()+grsAmount;
                dataRow["vat_amount"]           = dataRow["vat_amount"]         .SafeConvert<decimal>()+vatAmount;
                dataRow["net_amount"]           = dataRow["net_amount"]         .SafeConvert<decimal>()+netAmount;
            }
            else
            {
                dataRow["gross_amount_negative"]= dataRow["gross_amount_negative"]  .SafeConvert<decimal>()+grsAmount;
                dataRow["vat_amount_negative"]  = dataRow["vat_amount_negative"]    .SafeConvert<decimal>()+vatAmount;
                dataRow["net_amount_negative"]  = dataRow["net_amount_negative"]    .SafeConvert<decimal>()+netAmount;
            }
        }

        /// <summary>
        /// Adds one article to the article summary table, so the same article sold inside and
        /// outside a menu, or with a different print flag, lands in separate rows.
        /// </summary>
        public void AppendTransArticleToArt(DataTable dataTable, Transaction transaction, TransArticle transArticle)
        {
            TransMenu menu;
            // A standalone article gets a blank menu, so the menu key and columns below can be
            // read without null checks.
            if (transArticle.OwnerMenu == null)
            {
                menu = new TransMenu();
                menu.Data = new DbMenu(); //create empty menu
            }
            else
            {
                menu = transArticle.OwnerMenu;
            }

            // A standalone article is always counted as printed, whatever its own DoNotPrint
            // value.
            bool notPrinted = transArticle.OwnerMenu!=null && transArticle.Data.DoNotPrint; //TORE-295; a menu's article has its own DO_NOT_PRINT property

            DataRow dataRow = dataTable.AsDataRowList()
                .Where(x => x["GROUP_ID"].SafeConvert<int>() == transArticle.Data.GroupAID
                    && x["ARTICLE_ID"].SafeConvert<int>() == transArticle.Data.ID
                    && x["NOT_PRINTED"].SafeConvert<bool>() == notPrinted
                    && x["VAT_ID"].SafeConvert<int>() == transArticle.VatID
                    && x["MENU_ID"].SafeConvert<int>() == menu.ID
                    && x["VAT_PERCENT"].SafeConvert<decimal>() == transArticle.GetVatPercent(BL)
                    && x["TAXES_INCLUDED"].SafeConvert<bool>() == transaction.Taxes_included())
                .FirstOrDefault();

            if (dataRow == null)
            {
                // VAT code and description are not written in this table, so only the group cache
                // is consulted.
                DbGroup group = groups.Where(x => x.ID == transArticle.Data.GroupAID).FirstOrDefault();

                if (group == null)
                {
                    groups.Add(new DbGroup { ID = transArticle.Data.GroupAID }); //add a placeholder if group cannot be found in cache
                    group = groups.Where(x => x.ID == transArticle.Data.GroupAID).FirstOrDefault();
                }

                dataRow = dataTable.NewRow();
                dataRow["group_id"] = group.ID;
                dataRow["group_code"] = group.Code;
                dataRow["group_description"] = group.Description;
                dataRow["article_id"] = transArticle.Data.ID;
                dataRow["article_code"] = transArticle.Data.Code;
                dataRow["article_description"] = transArticle.Data.Description;
                dataRow["article_type"] = transArticle.Data.Type;
                dataRow["measure_unit_id"] = transArticle.GetMeasureUnit(BL).ID;
                dataRow["measure_unit_type"] = transArticle.GetMeasureUnit(BL).Type;
                dataRow["measure_unit_description"] = transArticle.GetMeasureUnit(BL).Description;
                dataRow["menu_id"] = menu.Data.ID;
                dataRow["menu_code"] = menu.Data.Code;
                dataRow["menu_description"] = menu.Data.Description;
                dataRow["vat_id"] = transArticle.VatID;
                dataRow["vat_percent"] = transArticle.GetVatPercent(BL);
                dataRow["not_printed"] = notPrinted;
                dataRow["taxes_included"] = transaction.Taxes_included();

                dataTable.Rows.Add(dataRow);
            }

            decimal grsAmount = transArticle.GetTotalPrice(BL) - transArticle.Discount - transArticle.GetPromotionDiscount(BL);
            decimal vatAmount = grsAmount * (transArticle.GetVatPercent(BL) / (100M + transArticle.GetVatPercent(BL)));
            decimal netAmount = grsAmount - vatAmount;

            if (transArticle.GetQuantity(BL) > 0)
            { //positive quantity
                // Weight quantities are summed only for units other than pieces, while qty below
                // is summed for every unit.
                if (transArticle.GetMeasureUnit(BL).Type != DbMeasureUnit.MeasureUnitTypes.Pieces)
                {
                    dataRow["qty_weight"] = dataRow["qty_weight"].SafeConvert<decimal>() + transArticle.GetQuantity(BL);
                }
                dataRow["amount"] = dataRow["amount"].SafeConvert<decimal>() + grsAmount;
            }
            else
            { //zero or negative quantity
                if(transArticle.GetMeasureUnit(BL).Type != DbMeasureUnit.MeasureUnitTypes.Pieces)
                {
                    dataRow["qty_weight_negative"] = dataRow["qty_weight_negative"].SafeConvert<decimal>() + transArticle.GetQuantity(BL);
                }
                dataRow["amount_negative"] = dataRow["amount_negative"].SafeConvert<decimal>() + grsAmount;
            }
            // These columns accumulate for every quantity sign; qty adds GetSafeQuantity while the
            // weight columns add GetQuantity.
            dataRow["qty"] = dataRow["qty"].SafeConvert<decimal>() + transArticle.GetSafeQuantity(BL);
            dataRow["discount"] = dataRow["discount"].SafeConvert<decimal>() + transArticle.Discount;
            dataRow["promotion_discount"] = dataRow["promotion_discount"].SafeConvert<decimal>() + transArticle.GetPromotionDiscount(BL);
            dataRow["net_amount"] = dataRow["net_amount"].SafeConvert<decimal>() + netAmount;
            // decimal.MinValue marks an unset taxable or service amount and contributes 0, so such
            // an article leaves these totals unchanged.
            dataRow["taxable_amount"] = dataRow["taxable_amount"].SafeConvert<decimal>() + (transArticle.GetTaxableAmount(BL) != decimal.MinValue ? transArticle.GetTaxableAmount(BL) : 0M);
            dataRow["service_amount"] = dataRow["service_amount"].SafeConvert<decimal>() + (transArticle.ServiceAmount != decimal.MinValue ? transArticle.ServiceAmount : 0M);
        }
    }
}
