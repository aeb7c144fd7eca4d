/*
 * Fills the detail panes of the order transactions form: the status and order-type combo boxes,
 * the transaction header fields, and the payments, deposits, discounts, promotions and articles
 * grids. Each Assign method takes two possible sources: a stored transaction record, which wins
 * when both are given, or an in-memory Transaction object. Each method clears its own form-level
 * DataTable (_paymentsTable, _depositsTable, _discountsTable, _promotionsTable, _itemsTransaction)
 * before refilling it. So calling a method again for another order replaces that grid's rows
 * instead of adding to them. The database paths join the lan_* tables so that descriptions come
 * from the current language first, then the main language, then the base table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.SharedData;
using DbData = QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Plugin.OrderAndDelivery.SharedClasses;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.Admin
{
    public partial class OrderTransactionsForm : FormBase
    {
        #region Init methods
        /// <summary>
        /// Initialization of the status combobox 
        /// </summary>
        private void InitStatusComboBox()
        {
            // Enum.GetValues returns every member of OrderStatuses, including members that share a
            // numeric value.
            var values = Enum.GetValues(typeof(OrderStatuses));
            var comboValues = new Dictionary<int, string>();
            // The loop variable is declared as int, so each boxed enum value is unboxed straight
            // to its underlying integer and becomes the combo item's value.
            foreach (int enumValue in values)
            {
                // Dictionary.Add throws if two enum members share a number, so each OrderStatuses
                // value must be distinct for this loop to finish.
                comboValues.Add(enumValue, OrderStatusString.GetStatusDescription((OrderStatuses)enumValue));
            }
            FillComboBoxOrderAndDelivery(cbStatus, comboValues);
        }

        /// <summary>
        /// Initialization of the ordertype combobox 
        /// </summary>
        private void InitOrderTypeComboBox()
        {
            // Builds the order-type combo the same way as the status combo, keyed by the integer
            // value of each OrderTypes member.
            var values = Enum.GetValues(typeof(OrderTypes));
            var comboValues = new Dictionary<int, string>();
            foreach (int enumValue in values)
            {
                // The second argument to GetTypeDescription is passed as false here; the text it
                // returns becomes the visible item label.
                comboValues.Add(enumValue, OrderTypeString.GetTypeDescription((OrderTypes)enumValue, false));
            }
            FillComboBoxOrderAndDelivery(cbOrderType, comboValues);
        }

        /// <summary>
        /// Fills a combobox with the given values
        /// </summary>
        /// <param name="combo">Combobox to fill</param>
        /// <param name="values">Values to display</param>
        private void FillComboBoxOrderAndDelivery(DbComboBox combo, Dictionary<int, string> values)
        {
            // Sized to the dictionary count, so every key/value pair gets exactly one slot and
            // currIndex never runs past the end.
            var comboItem = new DevExpress.XtraEditors.Controls.ImageComboBoxItem[values.Count];
            int currIndex = 0;
            foreach (var item in values)
            {
                // Each item shows the description text and stores the integer key as its value, so
                // setting EditValue to that integer selects it; -1 is the image index, meaning no
                // image.
                comboItem[currIndex++] = new DevExpress.XtraEditors.Controls.ImageComboBoxItem(item.Value, item.Key, -1);
            }

            // AddRange appends to the items the combo already holds, so this helper adds to the
            // list rather than replacing it.
            combo.Properties.Items.AddRange(comboItem);
        }
        #endregion

        #region Transaction details
        /// <summary>
        /// Shows the transaction details of the given order
        /// </summary>
        /// <param name="orderGuid">GUID of the order</param>
        /// <param name="trs">Current transaction</param>
        /// <param name="trsRecord">Record with the transaction data</param>
        private void AssignTransactionDetails(string orderGuid, Transaction trs, DbData.DbDataRecord trsRecord)
        {
            // The stored record takes priority over the in-memory transaction; if both are null,
            // only the deposit total below is updated.
            if (trsRecord != null)
            {
                // The transaction number is only shown for stored records; the in-memory branch
                // blanks it, because that transaction has no stored number yet.
                edTransNum.Text = SafeConvert.ToInt32(trsRecord["trans_num"]).ToString();

                // Till and price level are selected by id, so each combo shows the matching entry
                // only if it was loaded with an item of that value.
                cbTill.EditValue = SafeConvert.ToInt32(trsRecord["till_id"]);
                cbPricelevel.EditValue = SafeConvert.ToInt32(trsRecord["pricelevel_id"]);

                // The delete operator and timestamp are written only when a delete operator id is
                // set. With an id of 0, neither control is touched.
                if (SafeConvert.ToInt32(trsRecord["delete_operator_id"]) != 0)
                {
                    cbDeleteOperator.EditValue = SafeConvert.ToInt32(trsRecord["delete_operator_id"]);
                    edDeleteTimestamp.DateTime = Convert.ToDateTime(trsRecord["delete_timestamp"]);
                }

                // Selects the transaction causal by the id stored on the record.
                cbTransactionCausal.EditValue = SafeConvert.ToInt32(trsRecord["transaction_causal_id"]);

                // A zero tax amount leaves the tax field untouched, so only non-zero taxes are
                // formatted with the local number format.
                if (SafeConvert.ToDecimal(trsRecord["tax_amount"]) != decimal.Zero)
                {
                    edTaxAmount.Text = SafeConvert.ToDecimal(trsRecord["tax_amount"]).ToString("N", Trl.LocalFormat);
                }

                // The currency on a stored record comes from its own currency column.
                frCurrency.DbValue = SafeConvert.ToString(trsRecord["currency"]);
            }
            else if (trs != null)
            {
                // In-memory path: the same controls are filled from Transaction properties instead
                // of record columns.
                edTransNum.Text = string.Empty;

                cbTill.EditValue = trs.TillID;
                cbPricelevel.EditValue = trs.Pricelevel.ID;

                if (trs.DeleteCashierID != 0)
                {
                    cbDeleteOperator.EditValue = trs.DeleteCashierID;
                    edDeleteTimestamp.DateTime = trs.TransDeleteTimestamp;
                }

                // The null-conditional gives null when the transaction has no causal, which clears
                // the combo's selection.
                cbTransactionCausal.EditValue = trs.TransactionCausal?.Data.ID;

                if (trs.TaxTotal != null)
                {
                    // Unlike the record path, the tax here is converted with SafeConvert.ToString,
                    // not formatted with the local "N" format.
                    edTaxAmount.Text = SafeConvert.ToString(trs.TaxTotal);
                }

                // For an in-memory transaction, the currency is read from a custom field on the
                // transaction rather than a column.
                frCurrency.DbValue = SafeConvert.ToString(trs.GetCustomField(DbOrderAndDeliveryParameters.OrderDeliveryTransactionCurrencyCustomField));
            }

            // This runs for both sources and sums total_amount over every transaction that carries
            // this order GUID and has ond_deposit = 1. For example, two deposit transactions of 20
            // and 30 give a total of 50.
            var row = Globals.SelectRecord("SELECT SUM(total_amount) AS total FROM transactions" +
                                                  " WHERE ond_guid = " + SqlHelper.Quote(orderGuid) +
                                                  " AND ond_deposit = 1 ");

            // With no row returned, the deposit total field keeps its previous text.
            if (row != null)
            {
                edTotalDeposit.Text = SafeConvert.ToDecimal(row["total"]).ToString("N", Trl.LocalFormat);
            }
        }
        #endregion

        #region Payments
        /// <summary>
        /// Generates the payment data for the given order
        /// </summary>
        /// <param name="orderGuid">GUID of the order</param>
        /// <param name="trs">Transaction to show</param>
        /// <param name="trsRecord">Record with the transaction information</param>
        private void AssignPaymentDetails(string orderGuid, Transaction trs, DbData.DbDataRecord trsRecord)
        {
            // Both grids are cleared first, because the loop below splits one query result between
            // payments and deposits.
            _paymentsTable.Rows.Clear();

            _depositsTable.Rows.Clear();

            // The order GUID is resolved in this order: the orderGuid argument when it is
            // non-empty, otherwise the record's ond_guid column when there is no transaction,
            // otherwise the GUID of the order that OnDUtils.GetTransOrder returns for the
            // transaction.
            object guid =
                !string.IsNullOrEmpty(orderGuid) ? orderGuid :
                    (trs == null ? trsRecord["ond_guid"] : OnDUtils.GetTransOrder(trs).Guid);

            // Reads the payments of every transaction belonging to the order, not just the current
            // one. The !! language tokens are in the text passed to SqlParser, whose ToString
            // result is what gets executed. Each description falls back from the current-language
            // translation to the main-language one, then to the base description.
            DataTable paymentsTable = Globals.SelectDataTable(new SqlParser(
                "SELECT COALESCE(lols.description, lsls.description, pay.description) AS paymentDescr, " +
                    "tp.amount, tp.voucher_id, COALESCE(lolv.description, lslv.description, voc.description) AS voucherDescr, " +
                    "tp.credit_card_id, tp.is_prepayment, c.description AS creditCardDescr, tp.credit_card_authorization_num, tp.currency_id, cu.description AS currencyDescr, " +
                    "t.ond_deposit AS is_deposit " +
                    "FROM trans_payments tp " +
                    "INNER JOIN transactions t ON tp.transaction_id = t.id " +
                    "LEFT JOIN payments pay ON (pay.Id = tp.payment_id) " +
                    "LEFT JOIN lan_payments lols ON (lols.field_name = 'DESCRIPTION' AND lols.language_id = !!CurrentLanguageID AND lols.parent_id = pay.Id) " +
                    "LEFT JOIN lan_payments lsls ON (lsls.field_name = 'DESCRIPTION' AND lsls.language_id = !!MainLanguageID AND lsls.parent_id = pay.Id)" +
                    "LEFT JOIN vouchers voc ON (voc.Id = tp.voucher_id) " +
                    "LEFT JOIN lan_vouchers lolv ON (lolv.field_name = 'DESCRIPTION' AND lolv.language_id = !!CurrentLanguageID AND lolv.parent_id = voc.Id) " +
                    "LEFT JOIN lan_vouchers lslv ON (lslv.field_name = 'DESCRIPTION' AND lslv.language_id = !!MainLanguageID AND lslv.parent_id = voc.Id)" +
                    "LEFT JOIN credit_cards c ON(c.Id = tp.credit_card_id) LEFT JOIN currencies cu ON(cu.ID = tp.currency_id) " +
                    "WHERE t.ond_guid = " + SqlHelper.Quote(guid.ToString()))
                    .ToString());

            // A null or empty result skips straight to the in-memory payments below.
            if (paymentsTable != null && paymentsTable.Rows.Count > 0)
            {
                foreach (DataRow row in paymentsTable.Rows)
                {
                    if (row != null)
                    {
                        // The ond_deposit flag of the owning transaction decides the target grid:
                        // rows from deposit transactions go to the deposits table, and all other
                        // rows go to the payments table.
                        if (SafeConvert.ToBoolean(row["is_deposit"]))
                        {
                            DataRow depositsRow = _depositsTable.NewRow();
                            depositsRow["PAYMENT"] = SafeConvert.ToString(row["paymentDescr"]);
                            depositsRow["AMOUNT"] = SafeConvert.ToDecimal(row["amount"]);

                            // The voucher, credit card and currency columns are only filled when
                            // the matching id is positive; otherwise those cells stay at the new
                            // row's default.
                            if (SafeConvert.ToInt32(row["voucher_id"]) > 0)
                            {
                                depositsRow["VOUCHER"] = SafeConvert.ToString(row["voucherDescr"]);
                            }

                            // The card description and authorization number are set together, both
                            // gated on the credit card id.
                            if (SafeConvert.ToInt32(row["credit_card_id"]) > 0)
                            {
                                depositsRow["CREDIT_CARD"] = SafeConvert.ToString(row["creditCardDescr"]);
                                depositsRow["CREDIT_CARD_AUTHORIZATION_NUM"] = SafeConvert.ToString(
                                    row["credit_card_authorization_num"]);
                            }

                            if (SafeConvert.ToInt32(row["voucher_id"]) > 0)
                            {
                                depositsRow["VOUCHER"] = SafeConvert.ToString(row["voucherDescr"]);
                            }

                            if (SafeConvert.ToInt32(row["currency_id"]) > 0)
                            {
                                depositsRow["CURRENCY"] = SafeConvert.ToString(row["currencyDescr"]);
                            }

                            // The prepayment flag is always set, whether or not the optional
                            // columns above were filled.
                            depositsRow["IS_PREPAYMENT"] = SafeConvert.ToBoolean(row["is_prepayment"]);

                            _depositsTable.Rows.Add(depositsRow);
                        }
                        else
                        {
                            // Non-deposit rows fill the same columns with the same rules as the
                            // deposit branch.
                            DataRow paymentRow = _paymentsTable.NewRow();
                            paymentRow["PAYMENT"] = SafeConvert.ToString(row["paymentDescr"]);
                            paymentRow["AMOUNT"] = SafeConvert.ToDecimal(row["amount"]);

                            if (SafeConvert.ToInt32(row["voucher_id"]) > 0)
                            {
                                paymentRow["VOUCHER"] = SafeConvert.ToString(row["voucherDescr"]);
                            }

                            if (SafeConvert.ToInt32(row["credit_card_id"]) > 0)
                            {
                                paymentRow["CREDIT_CARD"] = SafeConvert.ToString(row["creditCardDescr"]);
                                paymentRow["CREDIT_CARD_AUTHORIZATION_NUM"] = SafeConvert.ToString(
                                    row["credit_card_authorization_num"]);
                            }

                            if (SafeConvert.ToInt32(row["voucher_id"]) > 0)
                            {
                                paymentRow["VOUCHER"] = SafeConvert.ToString(row["voucherDescr"]);
                            }

                            if (SafeConvert.ToInt32(row["currency_id"]) > 0)
                            {
                                paymentRow["CURRENCY"] = SafeConvert.ToString(row["currencyDescr"]);
                            }

                            paymentRow["IS_PREPAYMENT"] = SafeConvert.ToBoolean(row["is_prepayment"]);

                            _paymentsTable.Rows.Add(paymentRow);
                        }
                    }
                }
            }

            // When an in-memory transaction is given, its payments are appended after the database
            // rows. This does not replace them, so stored payments and live payments appear
            // together.
            if (trs != null)
            {
                // DepositPayment instances are filtered out, so only ordinary payments of the live
                // transaction reach the payments grid; nothing is added to the deposits grid here.
                foreach (TransPayment payment in trs.GetPayments(null).Where(t => !(t is DepositPayment)))
                {
                    DataRow newRow = _paymentsTable.NewRow();
                    newRow["PAYMENT"] = payment.GetDescription(null);
                    // A payment without a specified amount is shown as 0 instead of leaving the
                    // cell empty.
                    newRow["AMOUNT"] = payment.IsAmountSpecified ? payment.Amount : decimal.Zero;

                    // Unlike the database path, the in-memory path writes string.Empty into
                    // columns that do not apply, rather than leaving them unset.
                    newRow["VOUCHER"] = payment.IsVoucher ? payment.VoucherData.Description : string.Empty;

                    // The card description and authorization number are both read from
                    // CreditCardAuthorization, and only when IsCreditCard is true.
                    newRow["CREDIT_CARD"] = payment.IsCreditCard ?
                        payment.CreditCardAuthorization.CreditCardDescription : string.Empty;

                    newRow["CURRENCY"] = payment.IsCurrency ? payment.CurrencyData.Description : string.Empty;
                    newRow["IS_PREPAYMENT"] = payment.IsPrepayment;
                    newRow["CREDIT_CARD_AUTHORIZATION_NUM"] = payment.IsCreditCard ?
                        payment.CreditCardAuthorization.AuthorizationNumber : string.Empty;

                    _paymentsTable.Rows.Add(newRow);
                }
            }
        }
        #endregion

        #region Discounts
        /// <summary>
        /// Generates the discount data for the given order
        /// </summary>
        /// <param name="trs">Transaction to show</param>
        /// <param name="trsRecord">Record with the transaction information</param>
        private void AssignDiscountDetails(Transaction trs, DbData.DbDataRecord trsRecord)
        {
            // The discount grid is rebuilt from scratch on each call.
            _discountsTable.Rows.Clear();

            // A stored record wins over the in-memory transaction; the query is filtered by the
            // record's id column, so only this transaction's discounts are listed.
            if (trsRecord != null)
            {
                // Discount and promotion descriptions use the same current-language,
                // main-language, base-description fallback as the payments query.
                DataTable discountsTable = Globals.SelectDataTable(new SqlParser(
                    "SELECT COALESCE(lold.description, lsld.description, d.description) AS discountDescr, " +
                        "td.amount, td.promotion_id, COALESCE(lolp.description, lslp.description, p.description) AS promotionDescr " +
                        "FROM trans_discounts td LEFT JOIN discounts d ON (d.Id = td.discount_id) " +
                        "LEFT JOIN lan_discounts lold ON (lold.field_name = 'DESCRIPTION' AND lold.language_id = !!CurrentLanguageID AND lold.parent_id = d.Id) " +
                        "LEFT JOIN lan_discounts lsld ON (lsld.field_name = 'DESCRIPTION' AND lsld.language_id = !!MainLanguageID AND lsld.parent_id = d.Id)" +
                        "LEFT JOIN promotions p ON (p.Id = td.promotion_id) " +
                        "LEFT JOIN lan_promotions lolp ON (lolp.field_name = 'DESCRIPTION' AND lolp.language_id = !!CurrentLanguageID AND lolp.parent_id = p.Id) " +
                        "LEFT JOIN lan_promotions lslp ON (lslp.field_name = 'DESCRIPTION' AND lslp.language_id = !!MainLanguageID AND lslp.parent_id = p.Id)" +
                        string.Format("WHERE td.transaction_id = {0}", trsRecord["id"]))
                    .ToString());

                if (discountsTable != null && discountsTable.Rows.Count > 0)
                {
                    foreach (DataRow row in discountsTable.Rows)
                    {
                        if (row != null)
                        {
                            DataRow newRow = _discountsTable.NewRow();
                            newRow["DISCOUNT"] = SafeConvert.ToString(row["discountDescr"]);
                            newRow["AMOUNT"] = SafeConvert.ToDecimal(row["amount"]);

                            // The promotion column is filled only for discounts linked to a
                            // promotion, meaning a positive promotion_id.
                            if (SafeConvert.ToInt32(row["promotion_id"]) > 0)
                            {
                                newRow["PROMOTION"] = SafeConvert.ToString(row["promotionDescr"]);
                            }

                            _discountsTable.Rows.Add(newRow);
                        }
                    }
                }
            }
            else if (trs != null)
            {
                // In-memory discounts are gathered in two passes: first the discounts nested under
                // each promotion, labelled with that promotion, then the discounts held directly
                // by the transaction.
                foreach (TransPromotion promotion in trs.GetTransactionItems<TransPromotion>(true))
                {
                    // GetTransactionItems is called with true here and for the promotions. The
                    // direct discounts below use false.
                    foreach (TransDiscount transDiscount in promotion.GetTransactionItems<TransDiscount>(true))
                    {
                        // Owner is set to the transaction before GetDescription and TotalDiscount
                        // are read, so these reads see the transaction as the owner.
                        transDiscount.Owner = trs;
                        DataRow newRow = _discountsTable.NewRow();
                        newRow["DISCOUNT"] = transDiscount.GetDescription(null);
                        newRow["AMOUNT"] = transDiscount.TotalDiscount;
                        newRow["PROMOTION"] = promotion.GetDescription(null);
                        _discountsTable.Rows.Add(newRow);
                    }
                }

                // Discounts held directly by the transaction get an empty promotion column, which
                // tells them apart from the promotion-linked rows added above.
                foreach (TransDiscount transDiscount in trs.GetTransactionItems<TransDiscount>(false))
                {
                    transDiscount.Owner = trs;
                    DataRow newRow = _discountsTable.NewRow();
                    newRow["DISCOUNT"] = transDiscount.GetDescription(null);
                    newRow["AMOUNT"] = transDiscount.TotalDiscount;
                    newRow["PROMOTION"] = string.Empty;
                    _discountsTable.Rows.Add(newRow);
                }
            }
        }
        #endregion

        #region Promotions
        /// <summary>
        /// Generates the promotion data for the given order
        /// </summary>
        /// <param name="trs">Transaction to show</param>
        /// <param name="trsRecord">Record with the transaction information</param>
        private void AssignPromotionsDetails(Transaction trs, DbData.DbDataRecord trsRecord)
        {
            // The promotion grid is cleared first and then filled from whichever source is
            // present.
            _promotionsTable.Rows.Clear();

            if (trsRecord != null)
            {
                // Lists the quantity, amount and activation barcode of every promotion row stored
                // for this transaction id, with a translated description.
                DataTable promotionsTable = Globals.SelectDataTable(new SqlParser(
                    "SELECT COALESCE(lolp.description, lslp.description, p.description) AS promotionDescr, " +
                        "tp.amount, tp.quantity, tp.activation_barcode " +
                        "FROM trans_promotions tp LEFT JOIN promotions p ON (p.Id = tp.promotion_id) " +
                        "LEFT JOIN lan_promotions lolp ON (lolp.field_name = 'DESCRIPTION' AND lolp.language_id = !!CurrentLanguageID AND lolp.parent_id = p.id) " +
                        "LEFT JOIN lan_promotions lslp ON (lslp.field_name = 'DESCRIPTION' AND lslp.language_id = !!MainLanguageID AND lslp.parent_id = p.id)" +
                        string.Format("WHERE tp.transaction_id = {0}", trsRecord["id"]))
                    .ToString());

                if (promotionsTable != null && promotionsTable.Rows.Count > 0)
                {
                    foreach (DataRow row in promotionsTable.Rows)
                    {
                        if (row != null)
                        {
                            DataRow newRow = _promotionsTable.NewRow();
                            newRow["PROMOTION"] = SafeConvert.ToString(row["promotionDescr"]);
                            newRow["QUANTITY"] = SafeConvert.ToDecimal(row["quantity"]);
                            newRow["AMOUNT"] = SafeConvert.ToDecimal(row["amount"]);
                            newRow["ACTIVATION_BARCODE"] = SafeConvert.ToString(row["activation_barcode"]);
                            _promotionsTable.Rows.Add(newRow);
                        }
                    }
                }
            }
            else if (trs != null)
            {
                // In-memory promotions map one-to-one onto grid rows, using the same four columns
                // as the database path.
                foreach (TransPromotion promotion in trs.GetTransactionItems<TransPromotion>(true))
                {
                    DataRow newRow = _promotionsTable.NewRow();
                    newRow["PROMOTION"] = promotion.GetDescription(null);
                    newRow["QUANTITY"] = promotion.Quantity;
                    newRow["AMOUNT"] = promotion.Amount;
                    newRow["ACTIVATION_BARCODE"] = promotion.ActivationBarcode;
                    _promotionsTable.Rows.Add(newRow);
                }
            }
        }
        #endregion

        #region Articles
        /// <summary>
        /// Generates the article data for the given order
        /// </summary>
        /// <param name="trs">Transaction to show</param>
        /// <param name="trsRecord">Record with the transaction information</param>
        private void AssignArticlesDetails(Transaction trs, DbData.DbDataRecord trsRecord)
        {
            // The article grid is cleared first; the VAT column's visibility is then set by
            // whichever branch runs.
            _itemsTransaction.Rows.Clear();

            if (trsRecord != null)
            {
                // Each branch sets the visibility of the VAT percent column, so it does not carry
                // over from earlier calls on the same form.
                vwArticles.Columns["VAT_PERCENT"].Visible = true;

                // An article description falls back through six sources in this order:
                // current-language description, current-language short description, main-language
                // description, main-language short description, base description, then base short
                // description. Menu and price-level descriptions use the usual three-step
                // fallback.
                DataTable articlesTable = Globals.SelectDataTable(new SqlParser(
                    "SELECT COALESCE(lolart.description, losart.description, lslart.description, lssart.description, art1.description, art1.short_description) AS articleDescr, " +
                        "ta.qty_weight, ta.price, ta.menu_id, COALESCE(lolm.description, lslm.description, m.description) AS menuDescr, " +
                        "ta.uom_id, um.description AS uomDescr, " +
                        "COALESCE(lolpl.description, lslpl.description, pl.description) AS priceLevelDescr, ta.delete_operator_id, ta.vat_percent " +
                        "FROM trans_articles ta LEFT JOIN articles art1 ON (art1.id = ta.article_id) " +
                        "LEFT JOIN lan_articles lolart ON (lolart.field_name = 'DESCRIPTION' AND lolart.language_id = !!CurrentLanguageID AND lolart.parent_id = art1.id) " +
                        "LEFT JOIN lan_articles losart ON (losart.field_name = 'SHORT_DESCRIPTION' AND losart.language_id = !!CurrentLanguageID AND losart.parent_id = art1.id) " +
                        "LEFT JOIN lan_articles lslart ON (lslart.field_name = 'DESCRIPTION' AND lslart.language_id = !!MainLanguageID AND lslart.parent_id = art1.id) " +
                        "LEFT JOIN lan_articles lssart ON (lssart.field_name = 'SHORT_DESCRIPTION' AND lssart.language_id = !!MainLanguageID AND lssart.parent_id = art1.id)" +
                        "LEFT JOIN menus m ON (m.Id = ta.menu_id) " +
                        "LEFT JOIN lan_menus lolm ON (lolm.field_name = 'DESCRIPTION' AND lolm.language_id = !!CurrentLanguageID AND lolm.parent_id = m.Id) " +
                        "LEFT JOIN lan_menus lslm ON (lslm.field_name = 'DESCRIPTION' AND lslm.language_id = !!MainLanguageID AND lslm.parent_id = m.Id)" +
                        "LEFT JOIN uom_units um ON (um.id = ta.uom_id) LEFT JOIN pricelevels pl ON (pl.Id = ta.pricelevel_id) " +
                        "LEFT JOIN lan_pricelevels lolpl ON (lolpl.field_name = 'DESCRIPTION' AND lolpl.language_id = !!CurrentLanguageID AND lolpl.parent_id = pl.Id) " +
                        "LEFT JOIN lan_pricelevels lslpl ON (lslpl.field_name = 'DESCRIPTION' AND lslpl.language_id = !!MainLanguageID AND lslpl.parent_id = pl.Id)" +
                        string.Format("WHERE ta.transaction_id = {0}", trsRecord["id"]))
                    .ToString());


                if (articlesTable != null && articlesTable.Rows.Count > 0)
                {
                    foreach (DataRow row in articlesTable.Rows)
                    {
                        DataRow newRow = _itemsTransaction.NewRow();
                        newRow["ARTICLE"] = SafeConvert.ToString(row["articleDescr"]);
                        newRow["QTY_WEIGHT"] = SafeConvert.ToDecimal(row["qty_weight"]);
                        newRow["TOTAL_PRICE"] = SafeConvert.ToDecimal(row["price"]);

                        // Menu and unit-of-measure names are filled only when the matching id is
                        // positive; otherwise those cells stay at the new row's default.
                        if (SafeConvert.ToInt32(row["menu_id"]) > 0)
                        {
                            newRow["MENU"] = SafeConvert.ToString(row["menuDescr"]);
                        }

                        if (SafeConvert.ToInt32(row["uom_id"]) > 0)
                        {
                            newRow["UOM"] = SafeConvert.ToString(row["uomDescr"]);
                        }

                        newRow["PRICELEVEL"] = SafeConvert.ToString(row["priceLevelDescr"]);
                        // The delete operator is stored as its id, not as a name.
                        newRow["DELETEOPERATOR"] = SafeConvert.ToInt32(row["delete_operator_id"]);
                        newRow["VAT_PERCENT"] = SafeConvert.ToDecimal(row["vat_percent"]);
                        _itemsTransaction.Rows.Add(newRow);
                    }
                }
            }
            else if (trs != null)
            {
                // The in-memory path never sets VAT_PERCENT, so the column is hidden rather than
                // shown empty.
                vwArticles.Columns["VAT_PERCENT"].Visible = false;

                // Articles inside menus are added first, each with its menu set as Owner, so that
                // AddArticleToGrid can find OwnerMenu and fill the MENU column.
                foreach (TransMenu menu in trs.GetTransactionItems<TransMenu>(true))
                {
                    menu.Owner = trs;
                    // GetItems is called with true for a menu's articles and with false for the
                    // transaction-level articles below.
                    foreach (TransArticle article in menu.GetItems(typeof(TransArticle), true))
                    {
                        article.Owner = menu;
                        AddArticleToGrid(article);
                    }
                }

                // Articles held directly by the transaction are added next, with the transaction
                // as Owner.
                foreach (TransArticle article in trs.GetItems(typeof(TransArticle), false))
                {
                    article.Owner = trs;
                    AddArticleToGrid(article);
                }
            }
        }

        /// <summary>
        /// Adds an article including the sub articles to the table with the order items
        /// </summary>
        /// <param name="article">Article to add</param>
        private void AddArticleToGrid(TransArticle article)
        {
            // Builds one grid row for an article. Articles outside a menu also recurse into their
            // sub-articles.
            DataRow newRow = _itemsTransaction.NewRow();
            newRow["ARTICLE"] = article.GetDescription(null);

            // Queries the database once per article for the measure unit type. Only type 1 is
            // treated as countable.
            bool isCountable = SafeConvert.ToInt32(Globals.Server.ExecuteScalar(Globals.DbAlias,
                string.Format("SELECT measure_unit_type FROM measure_units WHERE id ={0}", article.Data.MeasureUnitID))) == 1;

            // Countable units show GetQuantity. Any other type shows GetNotCountedQty instead; for
            // example, a unit of type 2 takes the not-counted quantity.
            newRow["QTY_WEIGHT"] = isCountable ? article.GetQuantity(null) : article.GetNotCountedQty(null);
            // The MENU column is filled only when the article belongs to a menu.
            if (article.OwnerMenu != null)
            {
                newRow["MENU"] = article.OwnerMenu.GetDescription(null);
            }

            // The price comes from a custom field on the article; when that field is null,
            // TOTAL_PRICE stays at the new row's default.
            if (article.GetCustomField(DbOrderAndDeliveryParameters.OrderDeliveryArticlePriceCustomField) != null)
            {
                newRow["TOTAL_PRICE"] = SafeConvert.ToDecimal(
                    article.GetCustomField(DbOrderAndDeliveryParameters.OrderDeliveryArticlePriceCustomField));
            }

            newRow["UOM"] = article.UOM != null ? article.UOM.Description : string.Empty;

            // The price-level custom field holds an id, which is looked up in pricelevels to get
            // its base description. No translation fallback is applied here.
            if (article.GetCustomField(DbOrderAndDeliveryParameters.OrderDeliveryArticlePriceLevelCustomField) != null)
            {
                object priceLevel = article.GetCustomField(DbOrderAndDeliveryParameters.OrderDeliveryArticlePriceLevelCustomField);
                DataTable priceLevelTable = Globals.SelectDataTable(string.Format(
                    "SELECT description FROM pricelevels WHERE id = {0}", SafeConvert.ToInt32(priceLevel)));
                // The description is used only when the lookup returns exactly one row; with zero
                // or several rows, PRICELEVEL is left unset.
                if (priceLevelTable != null && priceLevelTable.Rows.Count == 1)
                {
                    newRow["PRICELEVEL"] = priceLevelTable.Rows[0]["description"];
                }
            }

            newRow["DELETEOPERATOR"] = article.DeleteOperatorID;

            // Sub-articles are walked only for articles outside a menu. For menu articles, the
            // caller in AssignArticlesDetails has already added all of the menu's articles with
            // GetItems(…, true).
            if (article.OwnerMenu == null)
            {
                // Each sub-article gets the parent as Owner and goes through this same method, so
                // nesting of any depth is flattened into the grid.
                foreach (TransArticle subArticle in article.GetItems(typeof(TransArticle), false))
                {
                    subArticle.Owner = article;
                    AddArticleToGrid(subArticle);
                }
            }

            // The parent row is added only after its sub-articles, so in the table every
            // sub-article row comes before its parent. For example, an article A with children B
            // and C is stored in the order B, C, A.
            _itemsTransaction.Rows.Add(newRow);
        }
        #endregion
    }
}
