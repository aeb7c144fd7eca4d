/*
 * Writes the payment, tax and sales-summary sections of a report as XML, each method reading named
 * tables from the supplied DataSet and emitting one wrapper element into the shared
 * XmlStringWriter. Most grouped sections walk rows in table order and open a new child element
 * whenever a key changes, closing the previous one, so they depend on rows with the same key being
 * adjacent. The VAT and service sections accumulate amounts per group and pass them to
 * WriteVatAmountElements or WriteServiceAmountElements, which derive net, gross, tax or service
 * figures. WriteServiceAmountElements also closes the service element its caller opened, so the
 * two must stay paired.
 */
using System;
using System.Data;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.VatCalculators;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class ReportGenerator
    {
        #region AddDiscounts

        private void AddDiscounts(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddDiscounts");
            // The loop below opens a new group whenever group_code differs from the previous row,
            // so rows with equal codes must be adjacent in the table returned here; that returned
            // table, not the original one, is what gets iterated.
            DataTable discountsTable = QUAVORIX.Utilities.DataHelper.AlphanumSortDataTable(dataset.Tables["StatDiscounts"],"group_code");
            
            writer.WriteStartElement("discounts");
            // null means no group element is open yet. It is kept distinct from the empty string
            // so that rows with a missing code still get their own group instead of being mistaken
            // for "nothing open".
            string currentGroupCode = null;

            foreach (DataRow row in discountsTable.Rows)
            {
                string groupCode;
                // A DBNull code becomes the empty string, which stays the comparison key while
                // being displayed as the translated "N/A" text.
                if (row["group_code"] is System.DBNull) groupCode = string.Empty; else groupCode = row["group_code"].ToString();

                // Example: codes A, A, B produce two group elements, the first holding two
                // discounts; if A appeared again after B, a second, separate A group would be
                // opened.
                if (groupCode != currentGroupCode)
                {
                    // Group has changed
                    if (currentGroupCode != null)
                    {
                        // End previous group
                        writer.WriteEndElement();
                    }
                    // Start new group
                    writer.WriteStartElement("group");
                    writer.WriteElement("code", string.IsNullOrEmpty(groupCode) ? Trl.T("N/A") : groupCode);
                    // The group description is taken from the first row of each group only; later
                    // rows of the same group are not consulted for it.
                    string groupDescription = row["group_description"].ToString();
                    if (groupDescription == string.Empty)
                        groupDescription = Trl.T("No group defined");
                    writer.WriteElement("description", groupDescription);

                    currentGroupCode = groupCode;
                }

                // Add discount element to group
                writer.WriteStartElement("discount");
                writer.WriteElement("code", row["discount_code"]);
                writer.WriteElement("description", row["discount_description"]);
                // Convert.ToInt32 throws on DBNull, and on a fractional value it rounds to the
                // nearest integer with ties to even, so 2.5 would be written as 2.
                writer.WriteElement("qty", Convert.ToInt32(row["sum_qty"]));
                writer.WriteElement("amount", row["sum_amounts"]);
                writer.WriteEndElement();
            }

            // Closes the last open group; with an empty table no group was ever opened and only an
            // empty discounts element is written.
            if (currentGroupCode != null)
            {
                // End last group
                writer.WriteEndElement();
            }
            
            writer.WriteEndElement();
        }

        #endregion AddDiscounts

        #region AddPromotions

        private void AddPromotions(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddPromotions");
            // Promotions are written flat, one element per row in table order, with no grouping or
            // totals.
            DataTable promotionsTable = dataset.Tables["StatPromotions"];

            writer.WriteStartElement("promotions");
            

            foreach (DataRow row in promotionsTable.Rows)
            {
                writer.WriteStartElement("promotion");
                writer.WriteElement("code", row["promotion_code"]);
                writer.WriteElement("description", row["promotion_description"]);
                writer.WriteElement("qty", Convert.ToInt32(row["sum_qty"]));
                writer.WriteElement("amount", row["sum_amounts"]);
                writer.WriteElement("article-amount", row["sum_articles_amount"]);
                writer.WriteElement("discount", row["sum_discounts"]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion AddPromotions

        #region AddPayments

        private void AddPayments(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddPayments");
            DataTable paymentsTable = dataset.Tables["StatPayments"];

            writer.WriteStartElement("payments");
            // The empty string marks "no payment element open". A row whose payment_code is itself
            // empty therefore matches it, opens no payment element, and its sub-element is written
            // directly inside payments.
            string currentPaymentCode = String.Empty;

            foreach (DataRow row in paymentsTable.Rows)
            {
                string paymentCode = SafeConvert.ToString(row["payment_code"]);

                DbPayment.PaymentType paymentType;
                try
                {
                    // The case-insensitive parse accepts an enum name or a numeric string; an
                    // empty value, which is what DBNull gives through ToString, or an unrecognised
                    // name throws ArgumentException and routes the row to the Unknown branch.
                    paymentType = (DbPayment.PaymentType)Enum.Parse(typeof(DbPayment.PaymentType), row["payment_type"].ToString(), true);
                }
                catch (ArgumentException)
                {
                    // Rows of unknown type still group by payment code, but only the first row of
                    // a code writes counts and amounts; later rows with the same code hit continue
                    // without writing anything, and no currency or card sub-elements are produced
                    // for any of them.
                    if (paymentCode != currentPaymentCode)
                    {
                        if (currentPaymentCode != string.Empty)
                        {
                            writer.WriteEndElement();
                        }
                        writer.WriteStartElement("payment");
                        writer.WriteAttribute("type", "Unknown");
                        writer.WriteElement("code", paymentCode);
                        writer.WriteElement("description", row["payment_description"].ToString());
                        writer.WriteElement("num-operations", Convert.ToInt32(row["num_ops"]));
                        writer.WriteElement("amount", row["sum_amounts"]);
                        writer.WriteElement("currency-amount", row["curr_amount"]);

                        currentPaymentCode = paymentCode;
                    }
                    continue;
                }

                // Payment element
                if (paymentCode != currentPaymentCode)
                {
                    if (currentPaymentCode != string.Empty)
                    {
                        writer.WriteEndElement();
                    }
                    writer.WriteStartElement("payment");
                    writer.WriteAttribute("type", paymentType.ToString());
                    writer.WriteElement("code", paymentCode);
                    writer.WriteElement("description", row["payment_description"].ToString());
                    // For card payments the header totals are summed over every row in this table
                    // with the card type and the same code, because those rows are split per card
                    // and each one is written below as a creditcard sub-element. Example: rows
                    // with num_ops 3 and 5 for one code give num-operations 8 in the header.
                    if (paymentType == DbPayment.PaymentType.CreditCard)
                    {
                        // SqlHelper.Quote prepares the code for the DataTable filter expression.
                        // Compute returns DBNull when no row matches the filter, and
                        // Convert.ToInt32 throws on DBNull.
                        int qty = Convert.ToInt32(paymentsTable.Compute("SUM(num_ops)",
                            string.Format("payment_type = {0} AND payment_code = {1}", (int)DbPayment.PaymentType.CreditCard, SqlHelper.Quote(paymentCode))));
                        decimal amount = Convert.ToDecimal(paymentsTable.Compute("SUM(sum_amounts)",
                            string.Format("payment_type = {0} AND payment_code = {1}", (int)DbPayment.PaymentType.CreditCard, SqlHelper.Quote(paymentCode))));
                        writer.WriteElement("num-operations", qty);
                        writer.WriteElement("amount", amount);
                    }
                    else if (paymentType != DbPayment.PaymentType.Voucher && paymentType != DbPayment.PaymentType.Credit && (row["curr_code"] is System.DBNull))
                    {
                        writer.WriteElement("num-operations", Convert.ToInt32(row["num_ops"]));
                        writer.WriteElement("amount", row["sum_amounts"]);
                    }

                    currentPaymentCode = paymentCode;
                }

                // Add payment subelement
                if (row["curr_code"] != System.DBNull.Value)
                {
                    writer.WriteStartElement("currency");
                    writer.WriteElement("currency-code", row["curr_code"].ToString());
                    writer.WriteElement("currency-desc", row["curr_description"].ToString());
                    writer.WriteElement("amount", row["sum_amounts"]);
                    writer.WriteElement("currency-amount", row["curr_amount"]);
                    writer.WriteElement("num-operations", Convert.ToInt32(row["num_ops"]));
                    writer.WriteEndElement();
                }
                else if (paymentType == DbPayment.PaymentType.CreditCard)
                {
                    writer.WriteStartElement("creditcard");
                    writer.WriteElement("code", row["credit_card_code"].ToString());
                    writer.WriteElement("desc", row["credit_card_description"].ToString());
                    writer.WriteElement("creditcard-num-operations", Convert.ToInt32(row["num_ops"]));
                    writer.WriteElement("creditcard-amount", row["sum_amounts"]);
                    writer.WriteEndElement();
                }
                else if (paymentType == DbPayment.PaymentType.Voucher)
                {
                    writer.WriteStartElement("voucher");
                    writer.WriteElement("code", row["voucher_code"].ToString());
                    writer.WriteElement("desc", row["voucher_description"].ToString());
                    writer.WriteElement("qty", Convert.ToInt32(row["i_voucher_qty"]));
                    writer.WriteElement("amount", row["sum_amounts"]);
                    writer.WriteEndElement();
                }
                else if (paymentType == DbPayment.PaymentType.Credit)
                {
                    // Credit rows are split by card_type: Prepayment becomes prepay, any other
                    // parsable customer type becomes credit, and an empty or unrecognised value
                    // falls through to other; all three carry the same two fields.
                    try
                    {
                        if (paymentType == DbPayment.PaymentType.Credit && DbCustomer.Types.Prepayment == (DbCustomer.Types)Enum.Parse(typeof(DbCustomer.Types), row["card_type"].ToString(), true))
                        {
                            writer.WriteStartElement("prepay");
                        }
                        else
                        {
                            writer.WriteStartElement("credit");
                        }
                    }
                    catch (ArgumentException)
                    {
                        writer.WriteStartElement("other");
                    }

                    writer.WriteElement("num-operations", Convert.ToInt32(row["num_ops"]));
                    writer.WriteElement("amount", row["sum_amounts"]);
                    writer.WriteEndElement();
                }


               
            }

            // Closes the last payment element if any row opened one.
            if (currentPaymentCode != string.Empty)
            {
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        #endregion AddPayments

        #region AddPricelevels

        private void AddPricelevels(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddPricelevels");
            DataTable pricelevelsTable = dataset.Tables["StatPricelevels"];
            DataTable articlesTable = dataset.Tables["StatArticlesPerPricelevel"];
            DataTable statMenusTable = dataset.Tables["StatMenus"];

            writer.WriteStartElement("pricelevels");

            // For each price level the whole articles table is scanned, so work grows with levels
            // times articles; articles keep the order they have in that table.
            foreach (DataRow pricelevel in pricelevelsTable.Rows)
            {
                writer.WriteStartElement("pricelevel");

                int pricelevelId = SafeConvert.ToInt32(pricelevel["pricelevel_id"]);

                // Articles element
                writer.WriteStartElement("articles");
                
                // Add all articles in this pricelevel
                foreach (DataRow articleRow in articlesTable.Rows)
                {
                    if (SafeConvert.ToInt32(articleRow["pricelevel_id"]) == pricelevelId)
                    {
                        // Rows are matched on pricelevel_id only; the full menus table is passed
                        // along unchanged for every article.
                        AddArticle(writer, statMenusTable, articleRow);
                    }
                }

                // Close articles element
                writer.WriteEndElement();

                // Write remaining fields
                writer.WriteElement("code", pricelevel["pricelevel_code"].ToString());
                writer.WriteElement("description", pricelevel["pricelevel_description"].ToString());
                writer.WriteElement("articles-amount", pricelevel["sum_articles"]);
                writer.WriteElement("discount-amount", pricelevel["sum_discounts"]);
                writer.WriteElement("promotions-discounts-amount", pricelevel["sum_promotion_discounts"]);
                
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion AddPricelevels

        #region AddPrepayments

        private void AddPrepayments(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddPrepayments");
            DataTable prepaymentsTable = dataset.Tables["StatPrepayments"];

            writer.WriteStartElement("prepayments");
            string currentPaymentCode = String.Empty;

            foreach (DataRow row in prepaymentsTable.Rows)
            {
                string paymentCode = SafeConvert.ToString(row["payment_code"]);
                // Unlike AddPayments, an unparsable payment_type is not caught here, so it aborts
                // the whole section and leaves the writer inside the prepayments element.
                DbPayment.PaymentType paymentType = (DbPayment.PaymentType)Enum.Parse(typeof(DbPayment.PaymentType), row["payment_type"].ToString(), true);

                // Payment element
                if (paymentCode != currentPaymentCode)
                {
                    if (currentPaymentCode != string.Empty)
                    {
                        writer.WriteEndElement();
                    }
                    writer.WriteStartElement("prepayment");
                    writer.WriteAttribute("type", paymentType.ToString());
                    writer.WriteElement("code", paymentCode);
                    writer.WriteElement("description", row["payment_description"].ToString());
                    // Same per-code summing as for card payments, with card loads added; example:
                    // two rows of one card code with sum_card_loads 20 and 30 give card-loads 50.
                    if (paymentType == DbPayment.PaymentType.CreditCard)
                    {
                        int qty = Convert.ToInt32(prepaymentsTable.Compute("SUM(num_ops)",
                            string.Format("payment_type = {0} AND payment_code = {1}", (int)DbPayment.PaymentType.CreditCard, SqlHelper.Quote(paymentCode))));
                        decimal amount = Convert.ToDecimal(prepaymentsTable.Compute("SUM(sum_amounts)",
                            string.Format("payment_type = {0} AND payment_code = {1}", (int)DbPayment.PaymentType.CreditCard, SqlHelper.Quote(paymentCode))));
                        decimal cardLoads = Convert.ToDecimal(prepaymentsTable.Compute("SUM(sum_card_loads)",
                            string.Format("payment_type = {0} AND payment_code = {1}", (int)DbPayment.PaymentType.CreditCard, SqlHelper.Quote(paymentCode))));
                        writer.WriteElement("num-operations", qty);
                        writer.WriteElement("amount", amount);
                        writer.WriteElement("card-loads", cardLoads);
                    }
                    else if (paymentType != DbPayment.PaymentType.Voucher && row["curr_code"] == System.DBNull.Value)
                    {
                        writer.WriteElement("num-operations", Convert.ToInt32(row["num_ops"]));
                        writer.WriteElement("amount", row["sum_amounts"]);
                        writer.WriteElement("card-loads", row["sum_card_loads"]);
                        if (paymentType == DbPayment.PaymentType.Cash)
                            writer.WriteElement("card-unloads", row["sum_card_unloads"]);
                    }
                   
                    // bonus-loads is written for every header regardless of type, taken from the
                    // first row of the code.
                    writer.WriteElement("bonus-loads", row["sum_card_bonus_loads"]);

                    currentPaymentCode = paymentCode;
                }

                // Add payment subelement
                if (row["curr_code"] != System.DBNull.Value)
                {
                    writer.WriteStartElement("currency");
                    writer.WriteElement("currency-code", row["curr_code"].ToString());
                    writer.WriteElement("currency-desc", row["curr_description"].ToString());
                    writer.WriteElement("amount", row["sum_amounts"]);
                    writer.WriteElement("currency-amount", row["curr_amount"]);
                    writer.WriteElement("num-operations", Convert.ToInt32(row["num_ops"]));
                    writer.WriteEndElement();
                }
                else if (paymentType == DbPayment.PaymentType.CreditCard)
                {
                    writer.WriteStartElement("creditcard");
                    writer.WriteElement("code", row["credit_card_code"].ToString());
                    writer.WriteElement("desc", row["credit_card_description"].ToString());
                    writer.WriteElement("creditcard-num-operations", Convert.ToInt32(row["num_ops"]));
                    writer.WriteElement("creditcard-amount", row["sum_amounts"]);
                    writer.WriteEndElement();
                }
                else if (paymentType == DbPayment.PaymentType.Voucher)
                {
                    writer.WriteStartElement("voucher");
                    writer.WriteElement("code", row["voucher_code"].ToString());
                    writer.WriteElement("desc", row["voucher_description"].ToString());
                    writer.WriteElement("qty", Convert.ToInt32(row["i_voucher_qty"]));
                    writer.WriteElement("amount", row["sum_amounts"]);
                    // Vouchers here also report their card loads, which the payment section does
                    // not.
                    writer.WriteElement("card-loads", row["sum_card_loads"]);
                    writer.WriteEndElement();
                }
            }

            if (currentPaymentCode != string.Empty)
            {
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        #endregion AddPrepayments

        #region AddSubsidies

        private void AddSubsidies(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddSubsidies");
            DataTable subsidiesTable = dataset.Tables["StatSubsidies"];

            
            writer.WriteStartElement("subsidies");

            // Subsidies are written flat, one element per row, with the passage count converted to
            // an integer.
            foreach (DataRow row in subsidiesTable.Rows)
            {
                writer.WriteStartElement("subsidy");
                writer.WriteElement("code", row["subsidy_code"].ToString());
                writer.WriteElement("description", row["subsidy_desc"].ToString());
                writer.WriteElement("num-passages", Convert.ToInt32(row["num_pass"]));
                writer.WriteElement("amount", row["sum_amounts"]);
                writer.WriteElement("fixed-share", row["f_fixed_share"]);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        #endregion AddSubsidies

        #region AddCreditCards

        private void AddCreditCards(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddCreditCards");
            DataTable creditCardsTable = dataset.Tables["StatCreditCards"];

            
            writer.WriteStartElement("creditcards");

            // Flat list of cards with totals, independent of the terminal breakdown written by
            // AddCreditCardsTerminals.
            foreach (DataRow row in creditCardsTable.Rows)
            {
                writer.WriteStartElement("creditcard");
                writer.WriteElement("code", row["creditcard_code"].ToString());
                writer.WriteElement("description", row["creditcard_description"].ToString());
                writer.WriteElement("num-operations", Convert.ToInt32(row["num_ops"]));
                writer.WriteElement("amount", row["sum_amounts"]);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes nothing at all, not even a wrapper element, unless at least one row has a
        /// non-empty terminal id; a DBNull id reads as empty through ToString. Once any terminal
        /// exists, every row is written, including rows with an empty id.
        /// </summary>
        private void AddCreditCardsTerminals(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddCreditCardTerminals");
            DataTable creditCardsTable = dataset.Tables["StatCreditCardsTerminals"];

            bool hasCreditCardTerminals = false;
            foreach (DataRow row in creditCardsTable.Rows)
            {
                if (row["pay_at_table_terminal_id"].ToString() != "")
                {
                    hasCreditCardTerminals = true;
                    break;
                }
            }

            if (!hasCreditCardTerminals)
                return;

            //Statistik nach Terminal 
            int iRow = 0;
            // Rows are grouped into consecutive runs sharing a terminal id, so equal ids must be
            // adjacent. Example: ids T1, T1, T2 give two creditcards-terminal elements holding two
            // and one cards.
            while (iRow < creditCardsTable.Rows.Count) { 
                string terminalNoID = creditCardsTable.Rows[iRow]["pay_at_table_terminal_id"].ToString();                
                writer.WriteStartElement("creditcards-terminal");
                writer.WriteAttribute("pay_at_table_terminal_id", terminalNoID);
                // The inner loop always consumes at least the row that started the run, because
                // that row matches terminalNoID, so the outer while always advances and ends.
                for (; iRow < creditCardsTable.Rows.Count && creditCardsTable.Rows[iRow]["pay_at_table_terminal_id"].ToString() == terminalNoID; iRow++)
                {
                    DataRow row = creditCardsTable.Rows[iRow];
                    writer.WriteStartElement("creditcard");
                    writer.WriteElement("code", row["creditcard_code"].ToString());
                    writer.WriteElement("description", row["creditcard_description"].ToString());
                    writer.WriteElement("num-operations", Convert.ToInt32(row["num_ops"]));
                    writer.WriteElement("amount", row["sum_amounts"]);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        #endregion AddCreditCards

        #region AddVats

        private void AddVats(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddVats");
            DataTable vatsTable = dataset.Tables["StatVats"];

            writer.WriteStartElement("vats");
            // The MinValue sentinels mean no vat group is open yet; vatPercent lives outside the
            // loop because the final flush reads the percent of the last row.
            int currentVatId = Int32.MinValue;
            decimal vatPercent = decimal.MinusOne;
            decimal currentVatPecent = decimal.MinValue;
            decimal currentNonFiscalGrossAmount = decimal.Zero;
            decimal currentNonFiscalNegativeGrossAmount = decimal.Zero;

            bool currentTaxesIncluded = true;
            foreach (DataRow row in vatsTable.Rows)
            {
                int vatId = Convert.ToInt32(row["vat_id"]);
                vatPercent = Convert.ToDecimal(row["f_vat_percent"]);
                bool taxesIncluded = Convert.ToBoolean(row["i_taxes_included"]);
                // A new vat element starts whenever vat id, percent or tax inclusion differs from
                // the previous row, so row order decides the grouping and a repeated key that is
                // not adjacent produces a second group.
                if (vatId != currentVatId || vatPercent != currentVatPecent || taxesIncluded != currentTaxesIncluded)
                {
                    // Vat percent has changed
                    if (currentVatId != Int32.MinValue)
                    {
                        // End previous vat group

                        // Add elements for non-fiscal records
                        if (decimal.Zero != currentNonFiscalGrossAmount)
                        {
                            WriteVatAmountElements(writer, currentVatPecent, currentNonFiscalGrossAmount, "np-gross-amount", "np-net-amount", "np-amount", currentTaxesIncluded, currentNonFiscalNegativeGrossAmount);
                        }
                        writer.WriteEndElement();
                    }
                    // Start new vat group
                    writer.WriteStartElement("vat");
                    // A vat_id of -1 is written as the literal no-vat for code, description and
                    // percent instead of the row values.
                    if (-1 != vatId)
                    {
                        writer.WriteElement("code", row["vat_code"]);
                        writer.WriteElement("description", row["vat_description"]);
                        writer.WriteElement("percent", vatPercent);
                    }
                    else
                    {
                        writer.WriteElement("code", "no-vat");
                        writer.WriteElement("description", "no-vat");
                        writer.WriteElement("percent", "no-vat");
                    }
                    writer.WriteElement("taxes-included", Convert.ToBoolean(row["i_taxes_included"]).ToString().ToLower());

                    currentVatId = vatId;
                    currentVatPecent = vatPercent;
                    currentTaxesIncluded = taxesIncluded;
                    // Accumulators restart for each group so non-fiscal totals never spill from
                    // one vat element into the next.
                    currentNonFiscalGrossAmount = decimal.Zero;
                    currentNonFiscalNegativeGrossAmount = decimal.Zero;
                }

                decimal grossAmount = SafeConvert.ToDecimal(row["gross_amount"]);
                decimal negativeGrossAmount = SafeConvert.ToDecimal(row["gross_negative_amount"]);

                //#bug 61215
                //Beim Pressreport ein schönes Nullenanzeigen.
                if (grossAmount == decimal.Zero && (int)BL.DB.SystemParameters.Country != (int)QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes.SE)
                    continue;
                // If row is fiscal, write vat amounts, otherwise just accumulate gross amount
                if ("yes"/*no translation*/ == row["printed"].ToString() && "yes" == row["transaction_printed"].ToString())
                {
                    writer.WriteStartElement("vat-details");
                    WriteVatAmountElements(writer, vatPercent, grossAmount, "gross-amount", "net-amount", "amount", taxesIncluded, negativeGrossAmount);
                    writer.WriteEndElement();
                }
                else
                {
                    currentNonFiscalGrossAmount += grossAmount;
                    currentNonFiscalNegativeGrossAmount += negativeGrossAmount;
                }
            }
            // Flushes the last group, testing the percent sentinel; vatPercent here is the last
            // row's percent, which is the percent of that last group.
            if (currentVatPecent != decimal.MinValue)
            {
                if (decimal.Zero != currentNonFiscalGrossAmount)
                {
                    WriteVatAmountElements(writer, vatPercent, currentNonFiscalGrossAmount, "np-gross-amount", "np-net-amount", "np-amount", currentTaxesIncluded, currentNonFiscalNegativeGrossAmount);
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Prepares the data according to the currect tax settings 
        /// </summary>
        private void WriteVatAmountElements(XmlStringWriter writer, decimal vatPercent, decimal amount, string grossElemName, string netElemName, string vatElemName, bool taxesIncluded, decimal negativeAmount)
        {
            // A percent of -1 skips computation: gross values are written as given, while net and
            // vat elements are written empty, for both the positive and the negative amounts.
            if (decimal.MinusOne != vatPercent)
            {
                
                decimal vatAmount;
                decimal grossAmount;
                decimal negativeVatAmount;
                decimal negativeGrossAmount;
                decimal netAmount;
                decimal negativeNetAmount;
                //Depending on whether the prices include taxes or not,
                //the tax element must be calculated differently
                if (taxesIncluded)
                {
                    // With taxes included the amount is gross: vatCalculator derives the vat part
                    // from the country, amount, percent and cent factor, and net is the gross
                    // minus that vat.
                    vatAmount = vatCalculator.Calculate((int)BL.DB.SystemParameters.Country,amount, vatPercent, BL.CentFactor);
                    netAmount = amount - vatAmount;
                    grossAmount = amount;
                    negativeVatAmount = vatCalculator.Calculate((int)BL.DB.SystemParameters.Country, negativeAmount, vatPercent, BL.CentFactor);
                    negativeNetAmount = negativeAmount - negativeVatAmount;
                    negativeGrossAmount = negativeAmount;
                }
                else
                {
                    //Tax element = (amont * vatPercent) / 100
                    vatAmount = (amount * vatPercent) / 100;
                    // With taxes excluded the amount is net. Example: 100 at 19 percent gives vat
                    // 19, gross 119, with vat rounded by CentFactor before gross is added.
                    vatAmount = Utilities.Util.Round(vatAmount, BL.CentFactor);
                    netAmount = amount;
                    grossAmount = amount + vatAmount;
                    negativeVatAmount = (negativeAmount * vatPercent) / 100;
                    negativeVatAmount = Utilities.Util.Round(negativeVatAmount, BL.CentFactor);
                    negativeNetAmount = negativeAmount;
                    negativeGrossAmount = negativeAmount + negativeVatAmount;

                }
                // Both branches produce the same six elements; the negative ones append -negative
                // to the caller's names, e.g. np-gross-amount-negative.
                writer.WriteElement(netElemName, netAmount);
                writer.WriteElement(grossElemName, grossAmount);
                writer.WriteElement(vatElemName, vatAmount);
                writer.WriteElement(netElemName + "-negative", negativeNetAmount);
                writer.WriteElement(grossElemName + "-negative", negativeGrossAmount);
                writer.WriteElement(vatElemName + "-negative", negativeVatAmount);
            }
            else
            {
                writer.WriteElement(netElemName,"");
                writer.WriteElement(grossElemName, amount);
                writer.WriteElement(vatElemName, "");
                writer.WriteElement(netElemName + "-negative", "");
                writer.WriteElement(grossElemName + "-negative", negativeAmount);
                writer.WriteElement(vatElemName + "-negative", "");
            }
        }

        #endregion AddVats

        #region AddResumedVats

        private void AddResumedVats(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddResumedVats");
            DataTable vatsTable = dataset.Tables["StatResumedVats"];

            writer.WriteStartElement("resumed-vats");
            int currentVatId = Int32.MinValue;
            decimal currentVatPecent = decimal.MinValue;
            foreach (DataRow row in vatsTable.Rows)
            {
                int vatId = Convert.ToInt32(row["vat_id"]);
                decimal vatPercent = Convert.ToDecimal(row["f_vat_percent"]);
                // Resumed groups change on vat id or percent only, so taxes-included is taken from
                // the first row of each group and later rows with a different flag do not start a
                // new group.
                if (vatId != currentVatId || vatPercent != currentVatPecent)
                {
                    // Vat percent has changed
                    if (currentVatId != Int32.MinValue)
                    {
                        // End previous vat group
                        writer.WriteEndElement();
                    }
                    // Start new vat group
                    writer.WriteStartElement("vat");
                    if (-1 != vatId)
                    {
                        writer.WriteElement("code", row["vat_code"]);
                        writer.WriteElement("description", row["vat_description"]);
                        writer.WriteElement("percent", vatPercent);
                    }
                    else
                    {
                        writer.WriteElement("code", "no-vat");
                        writer.WriteElement("description", "no-vat");
                        writer.WriteElement("percent", "no-vat");
                    }
                    writer.WriteElement("taxes-included", Convert.ToBoolean(row["i_taxes_included"]).ToString().ToLower());

                    currentVatId = vatId;
                    currentVatPecent = vatPercent;
                }

                // Convert.ToDecimal throws InvalidCastException if any of these columns holds
                // DBNull.
                decimal grossAmount = Convert.ToDecimal(row["gross_amount"]);
                decimal netAmount = Convert.ToDecimal(row["net_amount"]);
                decimal vatAmount = Convert.ToDecimal(row["vat_amount"]);

                //No translation for non fiscal bills
                if (grossAmount != decimal.Zero)
                {
                    writer.WriteStartElement("non-fiscal-bills");
                    writer.WriteElement("gross-amount", grossAmount);
                    // For vat_id -1 net and vat amounts are written empty, matching the no-vat
                    // header.
                    if (vatId != -1)
                    {
                        writer.WriteElement("net-amount", netAmount);
                        writer.WriteElement("amount", vatAmount);
                    }
                    else
                    {
                        writer.WriteElement("net-amount", "");
                        writer.WriteElement("amount", "");
                    }
                    writer.WriteEndElement();

                }
            }
            // Closes the last vat element; the percent sentinel stays MinValue only when the table
            // had no rows.
            if (currentVatPecent != decimal.MinValue)
            {
                //End previous element
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion AddResumedVats

        #region AddTaxes

        private void AddTaxes(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddTaxes");
            DataTable taxesTable = dataset.Tables["StatTaxes"];

            writer.WriteStartElement("taxes");

            //General statistics
            DataRow billTotalsRow = dataset.Tables["StatNumBills"].Rows[0];
            writer.WriteElement("taxable-sales", Convert.ToDecimal(billTotalsRow["amount_taxable_sales"]));
            writer.WriteElement("non-taxable-sales", Convert.ToDecimal(billTotalsRow["amount_non_taxable_sales"]));
            writer.WriteElement("taxes", Convert.ToDecimal(billTotalsRow["amount_taxes"]));
            //Tax statistics
            foreach (DataRow row in taxesTable.Rows)
            {
                writer.WriteStartElement("tax");
                writer.WriteElement("code", row["tax_code"]);
                writer.WriteElement("description", row["tax_description"]);
                writer.WriteElement("percent", row["tax_percent"]);
                writer.WriteElement("taxable_amount", row["taxable_amount"]);
                //Calculate the value of the tax:
                //taxable_amount * tax_percent / 100;
                decimal tax_amount = SafeConvert.ToDecimal(row["taxable_amount"]) * SafeConvert.ToDecimal(row["tax_percent"]) / 100;
                if (BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.CA)
                {
                    tax_amount = Utilities.Util.Round(tax_amount,BL.DB.SystemParameters.RoundFactor);
                    
                }
                writer.WriteElement("tax_amount", tax_amount);
                writer.WriteElement("manual_tax_amount", row["manual_tax_amount"]);
                writer.WriteElement("manual_tax_quantity", row["manual_tax_quantity"]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            
        }
        #endregion AddTaxes

        #region AddServices

        private void AddServices(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddServices");
            DataTable serviceTable = dataset.Tables["StatService"];

            writer.WriteStartElement("services");

            // A missing service table yields an empty services element instead of an exception,
            // unlike the other sections.
            if (serviceTable == null)
            {
                writer.WriteEndElement();
                return;
            }

            // The -1 sentinels mean no service group is open; a group is flushed only when both
            // type and percent differ from -1.
            int currentServiceType = -1;
            bool currentTaxesIncluded = true;
            decimal currentServicePercent = -1;
            decimal currentHTSC = 0;
            decimal currentGrossAmount = 0;
            decimal currentServiceAmount = 0;

            foreach (DataRow statServiceRow in serviceTable.Rows)
            {
                int serviceType = Convert.ToInt32(statServiceRow["service_type"]);
                decimal servicePercent = Convert.ToDecimal(statServiceRow["service_percent"]);
                bool taxesIncluded = Convert.ToBoolean(statServiceRow["i_taxes_included"]);
                // A new group starts when percent, type or tax inclusion changes between
                // consecutive rows, so equal keys must be adjacent.
                if (servicePercent != currentServicePercent || serviceType != currentServiceType || taxesIncluded != currentTaxesIncluded)
                {
                    // Service percent has changed
                    if (currentServiceType != -1 && currentServicePercent != -1)
                    {
                        // End previous service group
                        WriteServiceAmountElements(writer, currentServiceType, currentServicePercent, currentHTSC, currentGrossAmount, currentServiceAmount);
                    }
                    // Start new service group
                    writer.WriteStartElement("service");
                    // Converts the numeric service type to the enum value before writing it.
                    writer.WriteElement("service-type", Enum.Parse(typeof(DbShop.ServiceTypes), serviceType.ToString(), true));
                    writer.WriteElement("service-percent", servicePercent);
                    writer.WriteElement("taxes-included", taxesIncluded.ToString().ToLower());
                    currentHTSC = 0;
                    currentGrossAmount = 0;
                    currentServiceAmount = 0;
                    
                    currentServiceType = serviceType;
                    currentServicePercent = servicePercent;
                    currentTaxesIncluded = taxesIncluded;
                }

                decimal grossAmount = Convert.ToDecimal(statServiceRow["gross_amount"]);
                decimal serviceAmount = Convert.ToDecimal(statServiceRow["service_amount"]);

                decimal taxAmount = 0;
                // The vat is extracted from the gross as an included share whatever taxesIncluded
                // says. Example: gross 110 at 10 percent gives 110 × 10 / 110 = 10, then rounded
                // with CentFactor; it only reduces the total when taxes are included.
                if (statServiceRow["f_vat_percent"] != DBNull.Value)
                {
                    decimal taxPercent = Convert.ToDecimal(statServiceRow["f_vat_percent"]);
                    // Calculate VAT included
                    // VAT = Gross * VatPercent / (100 + VatPercent)
                    taxAmount = grossAmount * taxPercent / (100 + taxPercent);
                    // Round
                    taxAmount = Utilities.Util.Round(taxAmount, BL.CentFactor);
                }

                // Calculate NET
                if (taxesIncluded)
                {
                    // NET = Gross - VAT
                    currentHTSC += grossAmount - taxAmount;
                    // currentHTSC accumulates the net, gross minus extracted vat when included and
                    // plain gross otherwise, while currentGrossAmount always takes the full gross.
                    currentGrossAmount += grossAmount;
                }
                else
                {
                    // NET = Gross
                    currentHTSC += grossAmount;
                    currentGrossAmount += grossAmount;
                }
                
                // The stored service amounts are summed for every row but only used for service
                // types other than Service and Tip.
                currentServiceAmount += serviceAmount;
            }
            // Flushes and closes the last group; an empty table writes no service element.
            if (currentServiceType != -1 && currentServicePercent != -1)
            {
                // End element
                WriteServiceAmountElements(writer, currentServiceType, currentServicePercent, currentHTSC, currentGrossAmount, currentServiceAmount);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the totals of one service group and then closes the service element its caller
        /// opened. Service and Tip types recompute the service amount from the accumulated sums;
        /// every other type writes the summed stored gross and service amounts.
        /// </summary>
        private void WriteServiceAmountElements(XmlStringWriter writer, int serviceType, decimal servicePercent, decimal currentHTSC, decimal currentGrossAmount, decimal currentServiceAmount)
        {
            decimal calculatedServiceAmount;
            // For Service the share is extracted from the summed gross, e.g. gross 110 at 10
            // percent gives 110 × 10 / 110 = 10.00, while total-with-service shows the summed net.
            if (serviceType == Convert.ToInt32(DbShop.ServiceTypes.Service)) // Service (奉仕料)
            {
                // (Service / (100% + Service)
                calculatedServiceAmount = currentGrossAmount * servicePercent / (new decimal(100) + servicePercent);
                // Round, the Internal Revenue Code requires a half-up rule at the 2nd decimal place for this calculation
                calculatedServiceAmount = Utilities.Util.Round(calculatedServiceAmount, (decimal)0.01);
                writer.WriteElement("total-with-service", currentHTSC);
                writer.WriteElement("service-amount", calculatedServiceAmount);
            }
            else if (serviceType == Convert.ToInt32(DbShop.ServiceTypes.Tip)) // Tip (花插)
            {
                // TC-3444 On the receipt, Tip is displayed as tax-exclusive amount
                
                // NET calculation (NET = Gross / (100% + Service)
                decimal net = currentHTSC / (decimal.One + servicePercent / 100);
                // TIP = Gross - NET
                calculatedServiceAmount = currentHTSC - net;
                //Round
                calculatedServiceAmount = Utilities.Util.Round(calculatedServiceAmount, (decimal)0.01);
                writer.WriteElement("total-with-service", currentHTSC);
                writer.WriteElement("service-amount", calculatedServiceAmount);
            }
            else
            {
                writer.WriteElement("total-with-service", currentGrossAmount);
                writer.WriteElement("service-amount", currentServiceAmount);
            }
            // This closes the service element started in AddServices; calling this method without
            // a matching open element would unbalance the XML.
            writer.WriteEndElement();
        }
        #endregion

        #region AddAdditionalInfo

        private void AddAdditionalInfo(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddAdditionalInfo");
            DataTable additionalInfoTable = dataset.Tables["StatAdditionaInfo"];

            // Only the first row is read, and an empty StatAdditionaInfo table makes this indexer
            // throw.
            DataRow row = additionalInfoTable.Rows[0];

            writer.WriteStartElement("additional-infos");
            // Counts go through Convert.ToInt32 and amounts through Convert.ToDecimal; a DBNull in
            // any of these columns throws.
            writer.WriteElement("cash-drawer-openings", Convert.ToInt32(row["cash_drawer_openings"]));
            writer.WriteElement("with_dep_drawer_openings", Convert.ToInt32(row["with_drawer_openings"]));
            writer.WriteElement("receipt-count", Convert.ToInt32(row["receipt_count"]));
            writer.WriteElement("reprint-receipt-count", Convert.ToInt32(row["reprint_receipt_count"]));
            // The reprint amount is converted to decimal, so its fractional part is kept.
            writer.WriteElement("reprint-receipt-amount", Convert.ToDecimal(row["reprint_receipt_amount"]));
            writer.WriteElement("receipt-amount", Convert.ToDecimal(row["receipt_amount"]));
            writer.WriteElement("training-receipt-count", Convert.ToInt32(row["training_receipt_count"]));
            writer.WriteElement("training-receipt-amount", Convert.ToDecimal(row["training_receipt_amount"]));
            writer.WriteElement("reduction-count", Convert.ToInt32(row["reduction_count"]));
            writer.WriteElement("reduction-amount", Convert.ToDecimal(row["reduction_amount"]));
            writer.WriteElement("incomplete-transactions", Convert.ToInt32(row["incomplete_transactions"]));
            writer.WriteEndElement();
        }

        #endregion AddAdditionalInfo
    }
}
