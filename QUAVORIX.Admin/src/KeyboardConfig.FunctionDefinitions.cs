/*
 * Builds the catalogue of till key functions offered when configuring a keyboard, and prunes key
 * parameters whose selectable values turn out to be empty. Each catalogue entry pairs a category,
 * a numeric function code and a translated label, and may also carry either a fixed list of
 * sub-choices or an SQL query that fills a combo, optionally with a label for the "nothing chosen"
 * case. Which entries appear depends on the feature flags passed in and on the configured country.
 * DeleteUnusedKeys works on the shared KeyParameters collection and its Categories: it first
 * batches one single-row probe query per SQL-backed key into a single server call, then walks the
 * same indices backwards to remove keys that have no data and no null description.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using QUAVORIX.Admin.Server;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.DbHelper;

namespace QUAVORIX.Admin
{
    public partial class KeyboardConfig: IDisposable
    {
        /// <summary>
        /// Returns a new list on every call, filled in a fixed order that mostly follows the
        /// function codes; 300 is added between 83 and 90, so the list is not strictly sorted. The
        /// seven flags only add or omit whole groups of entries. Code 51 depends on the country
        /// instead, so the same flags can give lists of different length.
        /// </summary>
        internal CodeDescriptionList DefineFunctions(bool customersPresent, bool primaryClosingPresent, bool secondaryClosingPresent, bool creditCardsPresent, bool tipArticlesPresent, bool withdrawalsPresent, bool tablesPresent)
        {
            // Code 0 in the generic category comes first and acts as the plain "Generic function"
            // entry ahead of every numbered function.
            CodeDescriptionList ret = new CodeDescriptionList();
            ret.Add(new CodeDescription(this.catGeneric, 0, QUAVORIX.Translation.Trl.T("Generic function")));

            // This one list object is passed to both the first-drawer entry (1) and the
            // second-drawer entry (11). A change to its items shows up under both keys.
            CodeDescriptionList secondChoice = new CodeDescriptionList();
            secondChoice.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("Check open drawer")));
            secondChoice.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Don’t check open drawer")));

            ret.Add(new CodeDescription(this.catGeneric, 1, QUAVORIX.Translation.Trl.T("1 Open drawer"), secondChoice));
            ret.Add(new CodeDescription(this.catGeneric, 11, QUAVORIX.Translation.Trl.T("11 Open second drawer"), secondChoice));

            ret.Add(new CodeDescription(this.catOperator, 2, QUAVORIX.Translation.Trl.T("2 Logout")));
            ret.Add(new CodeDescription(this.catOperator, 3, QUAVORIX.Translation.Trl.T("3 Pause")));

            // Shared by 5 (operator permissions) and 8 (merge operator permissions), so both offer
            // the same three reset points with values 0 to 2.
            CodeDescriptionList thirdChoice = new CodeDescriptionList();
            thirdChoice.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("Reset on new transaction")));
            thirdChoice.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Reset on next key press")));
            thirdChoice.Add(new CodeDescription(2, QUAVORIX.Translation.Trl.T("Reset on logout")));

            ret.Add(new CodeDescription(this.catOperator, 5, QUAVORIX.Translation.Trl.T("5 Operator permissions"), thirdChoice));

            CodeDescriptionList secondChoice2 = new CodeDescriptionList();
            secondChoice2.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("Choose with code/password")));
            secondChoice2.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Choose from list of active operators (access level < current)")));
            secondChoice2.Add(new CodeDescription(2, QUAVORIX.Translation.Trl.T("Choose from list of active operators (access level <= current)")));
            // Options 3 and 4 are the only items in this list built with an extra false argument.
            // Values stay contiguous from 0 to 5, so a stored sub-choice number keeps pointing at
            // the same option as long as entries are not renumbered.
            secondChoice2.Add(new CodeDescription(3, QUAVORIX.Translation.Trl.T("Choose with code/any part of description"), false));
            secondChoice2.Add(new CodeDescription(4, QUAVORIX.Translation.Trl.T("Choose with code/begin of description"), false));
            secondChoice2.Add(new CodeDescription(5, QUAVORIX.Translation.Trl.T("Choose with code/exact description")));

            ret.Add(new CodeDescription(this.catOperator, 6, QUAVORIX.Translation.Trl.T("6 Change operator"), secondChoice2));

            CodeDescriptionList secondChoice3 = new CodeDescriptionList();
            secondChoice3.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("Change the current operator password")));
            secondChoice3.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Change the password for another operator")));

            ret.Add(new CodeDescription(this.catOperator, 7, QUAVORIX.Translation.Trl.T("7 Change login password"), secondChoice3));

            ret.Add(new CodeDescription(this.catOperator, 8, QUAVORIX.Translation.Trl.T("8 Merge operator permissions"), thirdChoice));
            ret.Add(new CodeDescription(this.catOperator, 9, QUAVORIX.Translation.Trl.T("9 Reset operator permissions")));

            // Entries 12 to 16 exist only when customers are present. With the flag off, a key
            // holding one of these codes finds no matching catalogue entry.
            if (customersPresent)
            {
                CodeDescriptionList secondChoice4 = new CodeDescriptionList();
                secondChoice4.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("Exclude voucher balance")));
                secondChoice4.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Include voucher balance")));
                secondChoice4.Add(new CodeDescription(2, QUAVORIX.Translation.Trl.T("On credit balance")));

                // All three reset variants (numeric keypad, alphanumeric keypad, by customer)
                // share secondChoice4, so their sub-choice values 0 to 2 mean the same thing.
                ret.Add(new CodeDescription(this.catCustomer, 12, QUAVORIX.Translation.Trl.T("12 Reset prepayment card balance - Numeric Keypad"), secondChoice4));
                ret.Add(new CodeDescription(this.catCustomer, 13, QUAVORIX.Translation.Trl.T("13 Reset prepayment card balance - Alphanumeric Keypad"), secondChoice4));
                ret.Add(new CodeDescription(this.catCustomer, 14, QUAVORIX.Translation.Trl.T("14 Reset prepayment card balance - By Customer"), secondChoice4));

                // The combo lists customers that have a card number, whose card number contains no
                // '?' character, and whose valid_to is either in the future or null, ordered by
                // card number. "Empty template" is the label offered for choosing no customer.
                ret.Add(new CodeDescription(this.catCustomer, 15, QUAVORIX.Translation.Trl.T("15 Customer insert"), "SELECT id, card_num||' '||description FROM customers WHERE card_num IS NOT NULL AND card_num NOT LIKE '%?%' AND (valid_to > GETDATE() OR valid_to IS NULL) ORDER BY card_num", QUAVORIX.Translation.Trl.T("Empty template")));
                ret.Add(new CodeDescription(this.catCustomer, 16, QUAVORIX.Translation.Trl.T("16 Customer update")));
            }

            ret.Add(new CodeDescription(this.catItemSale, 19, QUAVORIX.Translation.Trl.T("19 Assign barcode")));

            // The table group (20 to 29) is gated here. The same flag gates 134 further down, so
            // switching it off removes both places.
            if (tablesPresent)
            {
                ret.Add(new CodeDescription(this.catTable, 20, QUAVORIX.Translation.Trl.T("20 Assign table group to operators")));
                ret.Add(new CodeDescription(this.catTable, 21, QUAVORIX.Translation.Trl.T("21 Assign operator to table groups")));
                ret.Add(new CodeDescription(this.catTable, 22, QUAVORIX.Translation.Trl.T("22 Assign own tables to operators")));
                ret.Add(new CodeDescription(this.catTable, 23, QUAVORIX.Translation.Trl.T("23 Assign own tables to table groups")));

                CodeDescriptionList secondChoice5 = new CodeDescriptionList();
                secondChoice5.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("Transfer all own tables tables")));
                secondChoice5.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Ask for specific own tables")));

                ret.Add(new CodeDescription(this.catTable, 24, QUAVORIX.Translation.Trl.T("24 Transfer own tables ownership to operator"), secondChoice5));

                CodeDescriptionList secondChoice6 = new CodeDescriptionList();
                secondChoice6.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("Do not ask for hall or bill")));
                secondChoice6.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Ask for hall")));
                secondChoice6.Add(new CodeDescription(2, QUAVORIX.Translation.Trl.T("Ask for bill number")));
                secondChoice6.Add(new CodeDescription(3, QUAVORIX.Translation.Trl.T("Ask for both hall and bill")));

                // secondChoice6 is reused by 26, so moving a bill and assigning single table
                // ownership read the same values: 0 asks for nothing, 1 for hall, 2 for bill
                // number, 3 for both.
                ret.Add(new CodeDescription(this.catTable, 25, QUAVORIX.Translation.Trl.T("25 Move bill"), secondChoice6));

                ret.Add(new CodeDescription(this.catTable, 26, QUAVORIX.Translation.Trl.T("26 Assign single table ownership to operator"), secondChoice6));
                ret.Add(new CodeDescription(this.catTable, 27, QUAVORIX.Translation.Trl.T("27 Resume deleted table")));

                ret.Add(new CodeDescription(this.catTable, 28, QUAVORIX.Translation.Trl.T("28 Get table ownership")));
                ret.Add(new CodeDescription(this.catTable, 29, QUAVORIX.Translation.Trl.T("29 Get all tables ownerships of operators")));
            }

            // !!TillKeysFilter is a literal placeholder token inside the SQL text and has to be
            // substituted before the query can run. Entries 30, 35, 38 and 55 list template_type
            // 1, while 31, 32, 39 and 56 list template_type 4. "Use default template" is the label
            // for leaving the choice empty.
            ret.Add(new CodeDescription(this.catPrint, 30, QUAVORIX.Translation.Trl.T("30 Print bill by transaction number"), "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates WHERE template_type = 1 !!TillKeysFilter ORDER BY code", QUAVORIX.Translation.Trl.T("Use default template")));
            ret.Add(new CodeDescription(this.catPrint, 31, QUAVORIX.Translation.Trl.T("31 Print receipt by transaction number"), "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates WHERE template_type = 4 !!TillKeysFilter ORDER BY code", QUAVORIX.Translation.Trl.T("Use default template")));
            ret.Add(new CodeDescription(this.catPrint, 32, QUAVORIX.Translation.Trl.T("32 Print invoice by transaction number"), "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates WHERE template_type = 4 !!TillKeysFilter ORDER BY code", QUAVORIX.Translation.Trl.T("Use default template")));
            ret.Add(new CodeDescription(this.catPrint, 33, QUAVORIX.Translation.Trl.T("33 Reprint invoice by transaction number")));

            ret.Add(new CodeDescription(this.catPrint, 35, QUAVORIX.Translation.Trl.T("35 Print customer daily bills"), "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates WHERE template_type = 1 !!TillKeysFilter ORDER BY code", QUAVORIX.Translation.Trl.T("Use default template")));

            // Unlike its neighbours, this query has no !!TillKeysFilter token, so reprinting the
            // last bill lists every type 1 template regardless of till filtering.
            ret.Add(new CodeDescription(this.catPrint, 37, QUAVORIX.Translation.Trl.T("37 Print again last bill"), "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates WHERE template_type = 1 ORDER BY code", QUAVORIX.Translation.Trl.T("Use default template")));
            ret.Add(new CodeDescription(this.catPrint, 38, QUAVORIX.Translation.Trl.T("38 Pre-print (bill printer)"), "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates WHERE template_type = 1 !!TillKeysFilter ORDER BY code", QUAVORIX.Translation.Trl.T("Use default template")));
            ret.Add(new CodeDescription(this.catPrint, 39, QUAVORIX.Translation.Trl.T("39 Pre-print (slip printer)"), "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates WHERE template_type = 4 !!TillKeysFilter ORDER BY code", QUAVORIX.Translation.Trl.T("Use default template")));

            // The only sub-choice here has value 1, and no value 0 item is defined.
            CodeDescriptionList firstChoice7 = new CodeDescriptionList();
            firstChoice7.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Reverse transaction")));

            // Only 42 uses firstChoice7.
            ret.Add(new CodeDescription(this.catModifyTransaction, 42, QUAVORIX.Translation.Trl.T("42 Change transaction payments"), firstChoice7));
            ret.Add(new CodeDescription(this.catModifyTransaction, 43, QUAVORIX.Translation.Trl.T("43 Resume transaction")));

            CodeDescriptionList firstChoice8 = new CodeDescriptionList();
            firstChoice8.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("All shops")));
            firstChoice8.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Current location")));

            // firstChoice8 is used only by the storno transaction entry: value 0 covers all shops,
            // value 1 only the current location.
            ret.Add(new CodeDescription(this.catModifyTransaction, 44, QUAVORIX.Translation.Trl.T("44 Storno transaction"), firstChoice8));

            // Code 45 needs tip articles. Its query lists valid articles of article_type 2. The
            // description falls back through COALESCE from the till's current language, to the
            // main language, to the article's own description. For example, with no translation in
            // the current language but one in the main language, the main-language text is shown.
            // This entry passes no null description.
            if (tipArticlesPresent)
                ret.Add(new CodeDescription(this.catModifyTransaction, 45, QUAVORIX.Translation.Trl.T("45 Change payment and add tip"), "SELECT id, CAST(code AS VARCHAR(30))||' '|| COALESCE(  (SELECT description FROM lan_articles WHERE parent_id = articles.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ),  (SELECT description FROM lan_articles WHERE parent_id = articles.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ),  articles.description) AS description FROM articles WHERE is_valid=1 AND article_type=2 !!TillKeysFilter ORDER BY code"));

            CodeDescriptionList firstChoice9 = new CodeDescriptionList();
            firstChoice9.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("Manual management")));
            firstChoice9.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Storno all remaining")));

            // firstChoice9 offers manual handling (0) or storno of everything remaining (1) for
            // partial storno.
            ret.Add(new CodeDescription(this.catModifyTransaction, 46, QUAVORIX.Translation.Trl.T("46 Storno partial transaction"), firstChoice9));

            CodeDescriptionList secondChoice10 = new CodeDescriptionList();
            secondChoice10.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("Show print button")));
            secondChoice10.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Visualization only")));

            // Show journal sits in the print category even though it is defined after the
            // transaction-modifying entries.
            ret.Add(new CodeDescription(this.catPrint, 50, QUAVORIX.Translation.Trl.T("50 Show journal"), secondChoice10));

            // Code 51 gets a fixed, untranslated label that depends on the country: one text for
            // DE, another for FR. For any other country no entry 51 is added at all.
            if (Admin.SystemParameters.Country == DbSystemParameters.CountryCodes.DE)
                ret.Add(new CodeDescription(this.catGeneric, 51, "51 Waage treiber CRC test"));
            else if (Admin.SystemParameters.Country == DbSystemParameters.CountryCodes.FR)
                ret.Add(new CodeDescription(this.catGeneric, 51, "51 Vérification CRC driver balance"));

            // 55 and 56 reuse the same template queries as the bill (type 1) and receipt/invoice
            // (type 4) print entries, including the till filter placeholder.
            ret.Add(new CodeDescription(this.catPrint, 55, QUAVORIX.Translation.Trl.T("55 Use template for next bill"), "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates WHERE template_type = 1 !!TillKeysFilter ORDER BY code", QUAVORIX.Translation.Trl.T("Use default template")));
            ret.Add(new CodeDescription(this.catPrint, 56, QUAVORIX.Translation.Trl.T("56 Use template for next receipt/invoice"), "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates WHERE template_type = 4 !!TillKeysFilter ORDER BY code", QUAVORIX.Translation.Trl.T("Use default template")));

            // Withdrawal (60) lists withdrawal_type 1 and 2, and deposit (61) lists types 1 and 3.
            // A type 1 record therefore appears in both combos. Both use the same three-step
            // language fallback as the article queries.
            if (withdrawalsPresent)
            {
                ret.Add(new CodeDescription(this.catPayment, 60, QUAVORIX.Translation.Trl.T("60 Withdrawal"), "SELECT id, CAST(code AS VARCHAR(30))||' '||COALESCE(  (SELECT description FROM lan_withdrawals WHERE parent_id = withdrawals.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ),  (SELECT description FROM lan_withdrawals WHERE parent_id = withdrawals.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ),  withdrawals.description) AS description FROM withdrawals WHERE withdrawal_type IN (1,2) ORDER BY code", QUAVORIX.Translation.Trl.T("Choose from list")));
                ret.Add(new CodeDescription(this.catPayment, 61, QUAVORIX.Translation.Trl.T("61 Deposit"), "SELECT id, CAST(code AS VARCHAR(30))||' '||COALESCE(  (SELECT description FROM lan_withdrawals WHERE parent_id = withdrawals.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ),  (SELECT description FROM lan_withdrawals WHERE parent_id = withdrawals.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ),  withdrawals.description) AS description FROM withdrawals WHERE withdrawal_type IN (1,3) ORDER BY code", QUAVORIX.Translation.Trl.T("Choose from list")));
            }

            // Drawer count entries 62 to 65 are added unconditionally, under the operator
            // category.
            ret.Add(new CodeDescription(this.catOperator, 62, QUAVORIX.Translation.Trl.T("62 Initial drawer count")));
            ret.Add(new CodeDescription(this.catOperator, 63, QUAVORIX.Translation.Trl.T("63 Final drawer count")));

            CodeDescriptionList secondChoice11 = new CodeDescriptionList();
            secondChoice11.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("Don't show drawer differences")));
            secondChoice11.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Show drawer differences")));

            // secondChoice11 lets the print-only drawer count either hide (0) or show (1) drawer
            // differences.
            ret.Add(new CodeDescription(this.catOperator, 64, QUAVORIX.Translation.Trl.T("64 Drawer count only print"), secondChoice11));

            // Values start at 1 rather than 0: 1 is the primary shift and 2 the secondary shift.
            CodeDescriptionList secondChoice12 = new CodeDescriptionList();
            secondChoice12.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Primary shift")));
            secondChoice12.Add(new CodeDescription(2, QUAVORIX.Translation.Trl.T("Secondary shift")));

            ret.Add(new CodeDescription(this.catOperator, 65, QUAVORIX.Translation.Trl.T("65 Final drawer count for another shift"), secondChoice12));

            // The EFT reader functions need credit cards. Tip on credit card (73) also needs tip
            // articles, so both flags must be true for it to appear.
            if (creditCardsPresent)
            {
                ret.Add(new CodeDescription(this.catGeneric, 70, QUAVORIX.Translation.Trl.T("70 EFT reader balance")));
                ret.Add(new CodeDescription(this.catGeneric, 71, QUAVORIX.Translation.Trl.T("71 EFT reader login")));
                ret.Add(new CodeDescription(this.catGeneric, 72, QUAVORIX.Translation.Trl.T("72 EFT reader logout")));

                if (tipArticlesPresent)
                    ret.Add(new CodeDescription(this.catPayment, 73, QUAVORIX.Translation.Trl.T("73 Tip on credit card"), "SELECT id, CAST(code AS VARCHAR(30))||' '|| COALESCE(  (SELECT description FROM lan_articles WHERE parent_id = articles.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ),  (SELECT description FROM lan_articles WHERE parent_id = articles.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ),  articles.description) AS description FROM articles WHERE is_valid=1 AND article_type=2 !!TillKeysFilter ORDER BY code"));

                ret.Add(new CodeDescription(this.catGeneric, 75, QUAVORIX.Translation.Trl.T("75 EFT reader initialization")));
                ret.Add(new CodeDescription(this.catGeneric, 76, QUAVORIX.Translation.Trl.T("76 Resume background EFT transaction")));
                ret.Add(new CodeDescription(this.catGeneric, 79, QUAVORIX.Translation.Trl.T("79 Abort credit card operation")));
            }

            // Primary closing gates 80 and 82, and secondary closing gates 81 and 83. The four
            // separate blocks keep the entries in numeric order 80, 81, 82, 83 instead of grouping
            // them by flag.
            if (primaryClosingPresent)
            {
                // The report template query joins the translation table twice, once for the till's
                // current language and once for the main language. COALESCE picks the first
                // non-null of the two before falling back to the base description. WHERE 1=1
                // leaves room for further conditions to begin with AND.
                ret.Add(new CodeDescription(this.catOperator, 80, QUAVORIX.Translation.Trl.T("80 Primary till closing"), "SELECT rt.id, CAST(rt.code AS VARCHAR(30)) || ' ' || COALESCE(lrt1.description, lrt2.description, rt.description) FROM report_templates rt   LEFT OUTER JOIN lan_report_templates lrt1 ON lrt1.parent_id = rt.id AND lrt1.field_name = 'DESCRIPTION' AND lrt1.language_id = !!TillKeysCurrentLanguageID   LEFT OUTER JOIN lan_report_templates lrt2 ON lrt2.parent_id = rt.id AND lrt2.field_name = 'DESCRIPTION' AND lrt2.language_id = !!MainLanguageID WHERE 1=1 ORDER BY code", QUAVORIX.Translation.Trl.T("No report printout")));
            }

            if (secondaryClosingPresent)
            {
                ret.Add(new CodeDescription(this.catOperator, 81, QUAVORIX.Translation.Trl.T("81 Secondary till closing"), "SELECT rt.id, CAST(rt.code AS VARCHAR(30)) || ' ' || COALESCE(lrt1.description, lrt2.description, rt.description) FROM report_templates rt   LEFT OUTER JOIN lan_report_templates lrt1 ON lrt1.parent_id = rt.id AND lrt1.field_name = 'DESCRIPTION' AND lrt1.language_id = !!TillKeysCurrentLanguageID   LEFT OUTER JOIN lan_report_templates lrt2 ON lrt2.parent_id = rt.id AND lrt2.field_name = 'DESCRIPTION' AND lrt2.language_id = !!MainLanguageID WHERE 1=1 ORDER BY code", QUAVORIX.Translation.Trl.T("No report printout")));
            }

            if (primaryClosingPresent)
            {
                ret.Add(new CodeDescription(this.catOperator, 82, QUAVORIX.Translation.Trl.T("82 Reprint Primary till shift"), "SELECT rt.id, CAST(rt.code AS VARCHAR(30)) || ' ' || COALESCE(lrt1.description, lrt2.description, rt.description) FROM report_templates rt   LEFT OUTER JOIN lan_report_templates lrt1 ON lrt1.parent_id = rt.id AND lrt1.field_name = 'DESCRIPTION' AND lrt1.language_id = !!TillKeysCurrentLanguageID   LEFT OUTER JOIN lan_report_templates lrt2 ON lrt2.parent_id = rt.id AND lrt2.field_name = 'DESCRIPTION' AND lrt2.language_id = !!MainLanguageID WHERE 1=1 ORDER BY code", QUAVORIX.Translation.Trl.T("No report printout")));
            }

            if (secondaryClosingPresent)
            {
                ret.Add(new CodeDescription(this.catOperator, 83, QUAVORIX.Translation.Trl.T("83 Reprint Secondary till shift"), "SELECT rt.id, CAST(rt.code AS VARCHAR(30)) || ' ' || COALESCE(lrt1.description, lrt2.description, rt.description) FROM report_templates rt   LEFT OUTER JOIN lan_report_templates lrt1 ON lrt1.parent_id = rt.id AND lrt1.field_name = 'DESCRIPTION' AND lrt1.language_id = !!TillKeysCurrentLanguageID   LEFT OUTER JOIN lan_report_templates lrt2 ON lrt2.parent_id = rt.id AND lrt2.field_name = 'DESCRIPTION' AND lrt2.language_id = !!MainLanguageID WHERE 1=1 ORDER BY code", QUAVORIX.Translation.Trl.T("No report printout")));
            }

            // The till report uses the same report template query but is added whatever the
            // closing flags are, and it passes no null description.
            ret.Add(new CodeDescription(this.catPrint, 300, QUAVORIX.Translation.Trl.T("300 Till report"), "SELECT rt.id, CAST(rt.code AS VARCHAR(30)) || ' ' || COALESCE(lrt1.description, lrt2.description, rt.description) FROM report_templates rt   LEFT OUTER JOIN lan_report_templates lrt1 ON lrt1.parent_id = rt.id AND lrt1.field_name = 'DESCRIPTION' AND lrt1.language_id = !!TillKeysCurrentLanguageID   LEFT OUTER JOIN lan_report_templates lrt2 ON lrt2.parent_id = rt.id AND lrt2.field_name = 'DESCRIPTION' AND lrt2.language_id = !!MainLanguageID WHERE 1=1 ORDER BY code"));

            // Presence control lists printout templates of template_type 8. "No printout" is the
            // label for choosing none.
            ret.Add(new CodeDescription(this.catOperator, 90, QUAVORIX.Translation.Trl.T("90 Presence control"), "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates WHERE template_type = 8 !!TillKeysFilter ORDER BY code", QUAVORIX.Translation.Trl.T("No printout")));

            ret.Add(new CodeDescription(this.catPrint, 100, QUAVORIX.Translation.Trl.T("100 Set ticket number")));
            ret.Add(new CodeDescription(this.catPrint, 101, QUAVORIX.Translation.Trl.T("101 Set receipt number")));
            ret.Add(new CodeDescription(this.catPrint, 102, QUAVORIX.Translation.Trl.T("102 Set invoice number")));

            ret.Add(new CodeDescription(this.catPrint, 110, QUAVORIX.Translation.Trl.T("110 Next fiscal bill VAT ID")));

            // firstChoice13 keeps 0 as "Keep default", so a stored 0 leaves the printout type
            // unchanged. Values 1 to 4 choose no print, bill, receipt or invoice.
            CodeDescriptionList firstChoice13 = new CodeDescriptionList();
            firstChoice13.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("Keep default")));
            firstChoice13.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Don't print")));
            firstChoice13.Add(new CodeDescription(2, QUAVORIX.Translation.Trl.T("Print bill")));
            firstChoice13.Add(new CodeDescription(3, QUAVORIX.Translation.Trl.T("Print receipt")));
            firstChoice13.Add(new CodeDescription(4, QUAVORIX.Translation.Trl.T("Print invoice")));

            ret.Add(new CodeDescription(this.catPrint, 120, QUAVORIX.Translation.Trl.T("120 Set printout type"), firstChoice13));

            // The price level combo casts code to VARCHAR(20), where the other queries use
            // VARCHAR(30). WHERE 1=1 lets the !!TillKeysFilter placeholder be followed by
            // conditions that begin with AND.
            ret.Add(new CodeDescription(this.catGeneric, 130, QUAVORIX.Translation.Trl.T("130 Change default pricelevel until logout"), "SELECT id, CAST(code AS VARCHAR(20))||' '||COALESCE(  (SELECT description FROM lan_pricelevels WHERE parent_id = pricelevels.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ),  (SELECT description FROM lan_pricelevels WHERE parent_id = pricelevels.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ),  pricelevels.description) AS description FROM pricelevels WHERE 1=1 !!TillKeysFilter ORDER BY code"));

            CodeDescriptionList firstChoice14 = new CodeDescriptionList();
            firstChoice14.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("Local database only")));
            firstChoice14.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Local and central database")));

            // firstChoice14 selects whether a price change applies to the local database only (0)
            // or also to the central one (1).
            ret.Add(new CodeDescription(this.catGeneric, 131, QUAVORIX.Translation.Trl.T("131 Modify article price"), firstChoice14));

            CodeDescriptionList firstChoice15 = new CodeDescriptionList();
            firstChoice15.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("No validity override")));
            firstChoice15.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Lock source card after trasfer")));
            firstChoice15.Add(new CodeDescription(2, QUAVORIX.Translation.Trl.T("Work also on read/write cards and lock")));

            ret.Add(new CodeDescription(this.catCustomer, 132, QUAVORIX.Translation.Trl.T("132 Transfer card balance"), firstChoice15));
            // The IN list comes from string.Format, which writes the short integer values of the
            // Bill and Receipt template types into the SQL text. This avoids hard-coded numbers
            // for this entry.
            ret.Add(new CodeDescription(this.catGeneric, 133, QUAVORIX.Translation.Trl.T("133 Print meal receipt"), string.Format("SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates WHERE template_type IN ({0}, {1}) !!TillKeysFilter ORDER BY code", Convert.ToInt16(DbPrintoutTemplate.TemplateType.Bill), Convert.ToInt16(DbPrintoutTemplate.TemplateType.Receipt)), QUAVORIX.Translation.Trl.T("Use default template")));

            if (tablesPresent)
            {
                // Only added with tables present. It chooses whether recent table transactions are
                // shown for the bookkeeping date (0) or the last week (1).
                CodeDescriptionList firstchoice16 = new CodeDescriptionList();
                firstchoice16.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("Bookkeeping date")));
                firstchoice16.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Last week")));

                ret.Add(new CodeDescription(this.catGeneric, 134, QUAVORIX.Translation.Trl.T("134 Show last transactions from table"), firstchoice16));
            }

            ret.Add(new CodeDescription(this.catPrint, 135, QUAVORIX.Translation.Trl.T("135 Set order number (production centers)")));

            // Items are listed in descending value order, so the displayed order (Deposit,
            // Withdrawal, Both) does not match the numeric order 3, 2, 1.
            CodeDescriptionList firstchoice17 = new CodeDescriptionList();
            firstchoice17.Add(new CodeDescription(3, QUAVORIX.Translation.Trl.T("Deposit")));
            firstchoice17.Add(new CodeDescription(2, QUAVORIX.Translation.Trl.T("Withdrawal")));
            firstchoice17.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Both")));

            // From here on the code number is passed as a format argument for the {0} placeholder
            // instead of being written into the translatable text.
            ret.Add(new CodeDescription(this.catGeneric, 136, QUAVORIX.Translation.Trl.T("{0} Deposit/withdrawal storno", 136), firstchoice17));
            ret.Add(new CodeDescription(this.catOperator, 137, QUAVORIX.Translation.Trl.T("{0} Unlock login for another operator", 137)));

            ret.Add(new CodeDescription(this.catGeneric, 144, QUAVORIX.Translation.Trl.T("{0} Choose version to run", 144)));

            // Entries 390 to 395 cover fiscal journal, fiscal report and fiscal printer operations
            // and are added unconditionally.
            ret.Add(new CodeDescription(this.catPrint, 390, QUAVORIX.Translation.Trl.T("390 Print Electronic Journal By Date")));
            ret.Add(new CodeDescription(this.catPrint, 391, QUAVORIX.Translation.Trl.T("391 Print Electronic Journal By Number")));
            ret.Add(new CodeDescription(this.catPrint, 392, QUAVORIX.Translation.Trl.T("392 Print Fiscal Report By Date")));
            ret.Add(new CodeDescription(this.catPrint, 393, QUAVORIX.Translation.Trl.T("393 Print Fiscal Report By Number")));
            ret.Add(new CodeDescription(this.catPrint, 394, QUAVORIX.Translation.Trl.T("394 Close Fiscal Printer")));
            ret.Add(new CodeDescription(this.catPrint, 395, QUAVORIX.Translation.Trl.T("395 Set invoice number of fiscal printer")));

            // Generating and removing the till key pair are separate functions, 396 and 397.
            ret.Add(new CodeDescription(this.catGeneric, 396, QUAVORIX.Translation.Trl.T("396 Generate Till RSA Key Pair")));
            ret.Add(new CodeDescription(this.catGeneric, 397, QUAVORIX.Translation.Trl.T("397 Remove Till RSA Key Pair")));

            // Entries 800 to 803 control the program and the operating system.
            ret.Add(new CodeDescription(this.catGeneric, 800, QUAVORIX.Translation.Trl.T("800 Close program")));
            ret.Add(new CodeDescription(this.catGeneric, 801, QUAVORIX.Translation.Trl.T("801 System shutdown")));
            ret.Add(new CodeDescription(this.catGeneric, 802, QUAVORIX.Translation.Trl.T("802 System reboot")));
            ret.Add(new CodeDescription(this.catGeneric, 803, QUAVORIX.Translation.Trl.T("803 Minimize program")));

            ret.Add(new CodeDescription(this.catGeneric, 901, QUAVORIX.Translation.Trl.T("901 Get configuration")));
            ret.Add(new CodeDescription(this.catGeneric, 902, QUAVORIX.Translation.Trl.T("902 Reload base data from DB")));

            ret.Add(new CodeDescription(this.catGeneric, 903, QUAVORIX.Translation.Trl.T("903 Connect to DB server")));
            ret.Add(new CodeDescription(this.catGeneric, 904, QUAVORIX.Translation.Trl.T("904 Disconnection from DB server")));

            ret.Add(new CodeDescription(this.catGeneric, 905, QUAVORIX.Translation.Trl.T("905 Copy journal files to drive")));
            ret.Add(new CodeDescription(this.catGeneric, 906, QUAVORIX.Translation.Trl.T("906 Copy journal files to DB")));

            // The labels for values 2 and 3 join two translated strings with " + ", marking them
            // as the P2P variants of options 0 and 1.
            CodeDescriptionList firstchoice18 = new CodeDescriptionList();
            firstchoice18.Add(new CodeDescription(0, QUAVORIX.Translation.Trl.T("Check for new program version")));
            firstchoice18.Add(new CodeDescription(1, QUAVORIX.Translation.Trl.T("Don't check for new program version")));
            firstchoice18.Add(new CodeDescription(2, QUAVORIX.Translation.Trl.T("On all tills via P2P") + " + " + QUAVORIX.Translation.Trl.T("Check for new program version")));
            firstchoice18.Add(new CodeDescription(3, QUAVORIX.Translation.Trl.T("On all tills via P2P") + " + " + QUAVORIX.Translation.Trl.T("Don't check for new program version")));

            ret.Add(new CodeDescription(this.catGeneric, 907, QUAVORIX.Translation.Trl.T("907 Connect to DB and send transactions"), firstchoice18));

            // Plain export entries 908 and 909 pair with their P2P counterparts 913 and 914 below.
            ret.Add(new CodeDescription(this.catGeneric, 908, QUAVORIX.Translation.Trl.T("908 Export all transactions")));
            ret.Add(new CodeDescription(this.catGeneric, 909, QUAVORIX.Translation.Trl.T("909 Export and remove offline transactions")));

            ret.Add(new CodeDescription(this.catGeneric, 910, QUAVORIX.Translation.Trl.T("910 Training mode activate")));
            ret.Add(new CodeDescription(this.catGeneric, 911, QUAVORIX.Translation.Trl.T("911 Training mode deactivate")));

            ret.Add(new CodeDescription(this.catGeneric, 913, QUAVORIX.Translation.Trl.T("913 P2P export all transactions")));
            ret.Add(new CodeDescription(this.catGeneric, 914, QUAVORIX.Translation.Trl.T("914 P2P export and remove offline transactions")));
            ret.Add(new CodeDescription(this.catGeneric, 915, QUAVORIX.Translation.Trl.T("915 P2P Force disconnection")));
            ret.Add(new CodeDescription(this.catGeneric, 916, QUAVORIX.Translation.Trl.T("916 P2P Force connection")));
            ret.Add(new CodeDescription(this.catGeneric, 917, QUAVORIX.Translation.Trl.T("917 List devices in P2P")));

            // The caller receives the complete list. Shared sub-choice lists stay referenced by
            // several entries.
            return ret;
        }
        /// <summary>
        /// Removes every key parameter whose combo query returns no row and which has no null
        /// description to fall back on. Each removal happens in both KeyParameters and its
        /// Categories.
        /// </summary>
        private void DeleteUnusedKeys()
        {
            // Queries are collected first, so all probes travel to the server in one request
            // instead of one request per key.
            QueryCollection queries = new QueryCollection();

            // Each probe is named "key" plus the list index. The second loop looks results up by
            // the same names, which works because nothing is removed from the list during this
            // first pass.
            for (int i = this.KeyParameters.Count - 1; i >= 0; i--)
            {
                KeyType key = this.KeyParameters[i];
                if (!String.IsNullOrEmpty(key.ComboFillSql))
                {
                    SqlParser sql = new SqlParser(key.ComboFillSql);
                    // Only existence matters, so the query is cut to at most one row and its ORDER
                    // BY is dropped. Sorting would add cost without changing whether a row exists.
                    sql.AdditionalConditions += "AND ROWNUM <= 1 ";
                    sql.OrderBy = "";
                    queries.AddDataDefined("key" + i.ToString(), sql.ToString());
                }
            }

            // A single server call runs every probe against Globals.DbAlias. The compact dataset
            // then answers per query name whether any data came back.
            CompactDataset dataset = new CompactDataset(Globals.Server.SelectCompactDataset(Globals.DbAlias, queries.GetXml()));

            // The walk goes backwards so that RemoveAt(i) only shifts entries with higher indices,
            // which have already been checked. Each remaining index therefore still matches the
            // "key" + i name its probe was given.
            for (int i = this.KeyParameters.Count - 1; i >= 0; i--)
            {
                KeyType key = this.KeyParameters[i];
                // A key is removed only when all three hold: it has combo SQL, it has no null
                // description, and its probe returned no data. For example, a key at index 4 whose
                // template query finds no rows is removed when NullDescription is empty. The same
                // key with "Use default template" as its null description is kept, because that
                // empty choice is still selectable.
                if (!String.IsNullOrEmpty(key.ComboFillSql) && String.IsNullOrEmpty(key.NullDescription) && !dataset.DataDefined("key" + i.ToString()))
                {
                    // Removing the key from both the list and its category keeps the two
                    // collections consistent. Removing it from only one would leave a category
                    // entry pointing at a key that no longer exists.
                    this.KeyParameters.RemoveAt(i);
                    this.KeyParameters.Categories.RemoveKeyType(key);
                }
            }
        }
    }
}
