/*
 * Builds SQL text for customer searches and checks customer validity against a date.
 * GetSQLStatementSearchByPattern assembles one query that matches a pattern against card numbers,
 * names, fiscal identifiers and additional cards. It splices in the conditions from the two
 * GetSQLConditionValidity overloads: the nullable-date one checks is_valid, valid_from and
 * valid_to on customers, and the DateTime one checks only valid_to on customer_additional_cards.
 * IsCustomerValid applies the same date rules in memory to a loaded DbCustomer.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.DbHelper
{
    public static partial class DbExtensions
    {
        #region SPECIAL EXTENSION METHODS for CUSTOMER COMPONENT

        /// <summary>
        /// Get SQL statement to select multi customer info by pattern, for card number, descripton, first name and company name
        /// </summary>
        /// <param name="searchPattern">Search pattern</param>
        /// <param name="includeNoManualInput">If true, cards with NoManualInput = 1 will be included</param>
        /// <param name="maxRecords">Max records to show</param>
        /// <returns>SQL statement</returns>

        [Obsolete("Please use overloaded method", true)]
        public static string GetSQLStatementSearchByPattern(string searchPattern, bool includeNoManualInput, int maxRecords, string visibilityList)
            => GetSQLStatementSearchByPattern(searchPattern, includeNoManualInput, maxRecords, visibilityList, string.Empty, DateTime.Now);

        /// <summary>
        /// Returns SQL text only and executes nothing. Rows are capped with ROWNUM, and
        /// additionalConditions and visibilityList are appended as given after that cap.
        /// </summary>
        public static string GetSQLStatementSearchByPattern(string searchPattern, bool includeNoManualInput, int maxRecords, string visibilityList, string additionalConditions, DateTime? cardValidityDate)
        {
            string searchByPattern = searchPattern;

            // The leading % is stripped only for the fiscal VAT number and fiscal code
            // comparisons. With "%123%", the fiscal values must start with 123, while card
            // numbers, names and additional cards may contain it anywhere.
            if (searchByPattern.StartsWith("%"))
            {
                searchByPattern = searchByPattern.Substring(1);
            }

            // The outer validity condition uses the nullable overload with a null alias, so it
            // targets "customers.". The additional-card subquery gets a valid_to check only when a
            // date is given. Card numbers containing ? or * are always excluded. Unless
            // includeNoManualInput is set, rows must also have no_manual_input and balance_on_card
            // equal to 0.
            string sql =
                  "SELECT card_num code, description || CASE WHEN first_name IS NULL THEN '' ELSE ' ' || first_name END AS description FROM customers WHERE " +
                $"(UPPER(card_num) LIKE {SqlHelper.Quote(searchPattern.ToUpper())} OR " +
                     $"UPPER(description || CASE WHEN first_name IS NULL THEN '' ELSE ' ' || first_name END) LIKE {SqlHelper.Quote(searchPattern.ToUpper())} OR " +
                     $"UPPER(fiscal_vat_number) LIKE {SqlHelper.Quote(searchByPattern.ToUpper())} OR UPPER(fiscal_code) LIKE {SqlHelper.Quote(searchByPattern.ToUpper())} OR " +
                     $"id in (SELECT customer_id FROM customer_additional_cards WHERE UPPER(card_num) LIKE {SqlHelper.Quote(searchPattern.ToUpper())} {(cardValidityDate.HasValue ? GetSQLConditionValidity(cardValidityDate.Value) : "")})) " +
                $"AND card_num NOT LIKE '%?%' AND card_num NOT LIKE '%*%' {(!includeNoManualInput ? "AND no_manual_input=0 AND balance_on_card=0 " : "")} {GetSQLConditionValidity(cardValidityDate, null)} " +
                $"AND ROWNUM <= {maxRecords} {(string.IsNullOrEmpty(additionalConditions) ? "" : additionalConditions)}";

            if (!string.IsNullOrEmpty(visibilityList))
            {
                sql += $" AND visibility_criteria_id IN ({visibilityList})";
            }
            sql += "ORDER BY description";
            return sql;
        }

        #region FUNCTIONS FOR CUSTOMER

        /// <summary>
        /// A customer whose IsValid is false is never valid. With no date, IsValid alone decides.
        /// With a date, a standard-null ValidFrom or ValidTo leaves that side open. ValidFrom is
        /// compared with the full time, but ValidTo only with the date part, so a ValidTo at
        /// midnight still passes later that same day.
        /// </summary>
        public static bool IsCustomerValid(this DbCustomer source, DateTime? when)
        {
            if (source.IsValid)
            {
                if (when.HasValue)
                {
                    return (DataMgr.IsStandardDbNullValue(source.ValidFrom) || source.ValidFrom <= when)
                        && (DataMgr.IsStandardDbNullValue(source.ValidTo) || source.ValidTo >= when.Value.Date);
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Get condition statement for SQL, validity on date table customers
        /// </summary>
        /// <param name="when">Date to test is valid</param>
        /// <param name="tableAlias">alias for 'customers' table</param>
        /// <returns>SQL condition statement of validity</returns>
        public static string GetSQLConditionValidity(DateTime? when = null, string tableAlias = null)
        {
            // The alias defaults to the customers table. Spaces are trimmed and a missing trailing
            // dot is added, so "c" and "c." both produce "c.valid_from".
            if (string.IsNullOrEmpty(tableAlias))
            {
                tableAlias = "customers";
            }
            tableAlias = tableAlias.Trim(new char[] { ' ' });

            if (tableAlias[tableAlias.Length - 1] != '.')
            {
                tableAlias += ".";
            }

            // Without a date, only is_valid is tested. With a date, the checks mirror
            // IsCustomerValid: valid_from against the full time, and valid_to against the date
            // part.
            string notValidSql = !when.HasValue
                ? "" :
                    $"AND ({tableAlias}valid_from IS NULL OR {tableAlias}valid_from <= {SqlHelper.TO_DATE(when.Value, false)}) " +
                    $"AND ({tableAlias}valid_to IS NULL OR {tableAlias}valid_to >= {SqlHelper.TO_DATE(when.Value.Date, false)})";

            // The leading " AND" lets callers append the result directly after an existing WHERE
            // clause.
            return $" AND ({tableAlias}is_valid = 1 {notValidSql})";
        }
        #endregion
        #endregion

        /// <summary>
        /// Used for additional cards: it checks neither is_valid nor valid_from, only valid_to. The
        /// value passed in is used as is, without truncating it to its date. The default alias is
        /// customer_additional_cards.
        /// </summary>
        public static string GetSQLConditionValidity(DateTime when, string tableAlias = null)
        {
            if (string.IsNullOrEmpty(tableAlias))
            {
                tableAlias = "customer_additional_cards";
            }
            tableAlias = tableAlias.Trim(new char[] { ' ' });

            if (tableAlias[tableAlias.Length - 1] != '.')
            {
                tableAlias += ".";
            }

            return $" AND ({tableAlias}valid_to IS NULL OR {tableAlias}valid_to >= {SqlHelper.TO_DATE(when, false)})";
        }
    }
}
