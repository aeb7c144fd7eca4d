using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace QUAVORIX.DbHelper
{
    public static class SqlHelper
    {
        /// <summary>
        /// Quotes a string, to be used in SQL statements
        /// </summary>
        /// <param name="str">A string to be quoted</param>
        /// <returns>The quoted string</returns>
        public static string Quote(string str)
        {
            // A null value becomes an empty SQL string literal, not NULL; callers that need NULL
            // use ToCharNull instead.
            if (str == null) return "''";
            // Doubling each single quote keeps the value inside one literal, so O'Brien becomes
            // 'O''Brien'.
            return "'" + str.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Quotes a string, converting the wildcards from '*' and '?' to '%' and '_' and adding the escape character to any existing '%' or '_' characters
        /// Example of usage QuoteConvertWildcards("20*05") => "'20%05'", QuoteConvertWildcards("20%05") => "'20#%05'"
        /// </summary>
        /// <param name="wildcard">The string to be converted and quoted</param>
        /// <returns>The converted and quoted string</returns>
        public static string QuoteConvertWildcards(string wildcard)
        {
            // We can't pick up a character that is in the SQL expression
            char[] choicesOfEscapeChar = new[] { '#', '@', '/', '$' };
            // The escape character stays null when the input holds all four candidates. In that
            // case any literal % or _ passes through unescaped and acts as a wildcard.
            char? escapeChar = null;

            // The first candidate absent from the input is chosen, so an escape character can
            // never be confused with a character the caller actually typed.
            for (var i = 0; i < choicesOfEscapeChar.Length; i++)
                if (wildcard.IndexOf(choicesOfEscapeChar[i]) < 0)
                {
                    escapeChar = choicesOfEscapeChar[i];
                    break;
                }

            // Escaping has to happen before * and ? are turned into % and _, or the converted
            // wildcards would be escaped as well.
            if (escapeChar.HasValue)
            {
                // Handle existing % and _ characters by escaping them and setting the escape character as first the first character in the choices array
                wildcard = wildcard.Replace("%", string.Format("{0}%", escapeChar.Value)).Replace("_", string.Format("{0}_", escapeChar.Value));
            }

            // The input "a*b?" becomes a%b_, giving a multi-character and a single-character LIKE
            // wildcard.
            wildcard = wildcard.Replace('*', '%').Replace('?', '_');

            // The ESCAPE clause is added only when the escape character actually appears after
            // conversion, so plain patterns such as '20%05' carry no clause.
            wildcard = string.Format("{0}{1}", Quote(wildcard), (escapeChar.HasValue && wildcard.IndexOf(escapeChar.Value) >= 0) ? string.Format(" ESCAPE '{0}'", escapeChar) : "");

            return wildcard;
        }

        /// <summary>
        /// Converts a date to a string compatible with SQL standart TO_DATE as per ISO 8601 (uses invariant culture)
        /// </summary>
        /// <param name="date">A date</param>
        /// <param name="includeMilliseconds">Include milliseconds</param>
        /// <returns>An string in the ISO format: YYYY-MM-dd hh:mm:ss[.mmm]</returns>
        public static string TO_DATE(DateTime date, bool includeMilliseconds = false)
        {
            // The millisecond form is wrapped in ### markers instead of real SQL. Something
            // downstream must rewrite it for each server before execution.
            if (!includeMilliseconds)
            {
                // A value with no time part is written as a date only, for example
                // TO_DATE('2020-05-01','yyyy-mm-dd').
                if (date == date.Date)
                    return "TO_DATE('" + date.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo) + "','yyyy-mm-dd')";

                // HH gives a 24-hour clock, which matches the hh24 format mask in the SQL text.
                return "TO_DATE('" + date.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo) + "','yyyy-mm-dd hh24:mi:ss')";
            }
            else
                return "###TO_DATE_MILLISEC('" + date.ToString("yyyy-MM-dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo) + "')###";
        }

        /// <summary>
        /// Converts a decimal number to a string compatible with SQL standart TO_NUMBER (uses invariant culture)
        /// </summary>
        /// <param name="number">A number</param>
        /// <returns>An string in the ISO format: 999999.99999</returns>
        public static string TO_NUMBER(decimal number)
        {
            // The invariant culture always uses '.' as the decimal separator, whatever culture the
            // cashier machine runs under.
            return number.ToString(NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Converts an object to its string representation suitable for SQL queries (null-safe, advanced)
        /// </summary>
        public static string ToCharNull(object o)
        {
            return ToCharNull(o, 0);
        }

        /// <summary>
        /// Converts an object to its string representation suitable for SQL queries (null-safe, advanced)
        /// </summary>
        public static string ToCharNull(object o, int maxStringLength)
        {
            // An empty string is treated like null, so ToCharNull("") yields NULL rather than ''.
            if (o == null || o.ToString() == "")
                return "NULL";

            if (o is DateTime)
            {
                var date = (DateTime)o;
                // MinValue and MaxValue act as "no date" markers and become SQL NULL.
                if (date == DateTime.MinValue || date == DateTime.MaxValue)
                    return "NULL";

                return SqlHelper.TO_DATE(date);
            }

            return ToChar(o, maxStringLength);
        }

        /// <summary>
        /// Converts an object to its string representation suitable for SQL queries 
        /// (advanced, doesn't return 'NULL' anymore, but empty string "")
        /// </summary>
        public static string ToChar(object o)
        {
            return ToChar(o, 0);
        }

        /// <summary>
        /// Converts an object to its string representation suitable for SQL queries 
        /// (advanced, doesn't return 'NULL' anymore, but empty string "")
        /// </summary>
        public static string ToChar(object o, int maxStringLength)
        {
            // Null gives an empty string here, unlike ToCharNull. The caller must not splice the
            // result in where a value is required.
            if (o == null) return "";
            if (o is String)
            {
                var ss = (String)o;
                // A maxStringLength of zero or less means no truncation. Truncation happens before
                // quoting, so doubled quotes do not count toward the limit.
                if (maxStringLength > 0 && ss.Length > maxStringLength) ss = ss.Substring(0, maxStringLength);
                return Quote(ss);
            }

            if (o is DateTime)
            {
                var d = (DateTime)o;
                // DateTime.MinValue is not filtered here and is emitted as an ordinary date.
                return SqlHelper.TO_DATE(d);
            }

            if (o is decimal)
            {
                var d = (decimal)o;
                return d.ToString(NumberFormatInfo.InvariantInfo);
            }

            if (o is double)
            {
                var d = (double)o;
                return d.ToString(NumberFormatInfo.InvariantInfo);
            }

            if (o is float)
            {
                var f = (float)o;
                return f.ToString(NumberFormatInfo.InvariantInfo);
            }
            // Enums are written as their underlying integer, so enum members map directly to
            // numeric columns.
            if(o is Enum)
            {
                return ((int)o).ToString();
            }
            // Every other type relies on its own ToString, which may depend on the current
            // culture.
            return o.ToString();
        }

        /// <summary>
        /// Group all lists and build an IN list usable for SQL queries, e.g.
        /// GetIdListSqlFilter("PriceId", storesPrices, groupsPrices, articlesPrices) -> "AND ( PriceId IN ('12.0','23.0') OR PriceId IN ('32.0','54.0') OR PriceId IN ('-23.0','24.0') )"
        /// </summary>
        /// <param name="idFieldName">Name of ID field, e.g. PriceId</param>
        /// <param name="lists">Array of lists</param>
        /// <returns>An SQL filter to be included in the AND condition of the query</returns>
        public static string GetIdListSqlFilter(string idFieldName, params StringCollection[] lists)
        {
            // Copy all in one list
            StringCollection allItems = new StringCollection();

            // All lists are merged before building the filter, so duplicates across lists are kept
            // and all of them go into one IN group.
            foreach (var list in lists)
                foreach (var item in list)
                    allItems.Add(item);

            // When every list is empty, no filter is produced at all; this differs from
            // GetFilterList, which gives IN (-1).
            if (allItems.Count == 0)
                return "";

            return GetFilterList(allItems, idFieldName);
        }

        /// <summary>
        /// Returns an IN filter wit even when lenght is over 1000 strings, ', ' is still used as separator, since it works for MSSQL, Oracle and PostGres
        /// </summary>
        /// <param name="analyzedList">The values of the IN list</param>
        /// <param name="filterField">The column/field name to be used in the comparations</param>
        /// <returns>e.g. AND ( VisibilityId IN ('-10','-11','-12','.) OR VisibilityId IN ('-22','-23','') )</returns>
        public static string GetFilterList(StringCollection analyzedList, string filterField)
        {
            // Values are not quoted by default, so they must already be valid SQL literals.
            return GetFilterList(analyzedList, filterField, false);
        }

        /// <summary>
        /// Returns an IN filter wit even when lenght is over 1000 strings, ', ' is still used as separator, since it works for MSSQL, Oracle and PostGres
        /// </summary>
        /// <param name="analyzedList">The values of the IN list</param>
        /// <param name="filterField">The column/field name to be used in the comparations</param>
        /// <param name="addQuotes">Set to true to wrap the values of the IN list with quotes (<code>Quote</code>)</param>
        /// <returns>e.g. AND ( VisibilityId IN ('-10','-11','-12','.) OR VisibilityId IN ('-22','-23','') )</returns>
        public static string GetFilterList(StringCollection analyzedList, string filterField, bool addQuotes)
        {
            return GetFilterList(analyzedList, filterField, addQuotes, true);
        }


        /// <summary>
        /// Returns an IN filter with even when lenght is over 1000 strings, ', ' is still used as separator, since it works for MSSQL, Oracle and PostGres
        /// </summary>
        /// <param name="analyzedList">The values of the IN list</param>
        /// <param name="filterField">The column/field name to be used in the comparations</param>
        /// <param name="addQuotes">Set to true to wrap the values of the IN list with quotes (<code>Quote</code>)</param>
        /// <param name="includeHeaderAnd">Set to false to exclude the 'AND' from the beginning of the filter</param>
        /// <returns>e.g. AND ( VisibilityId IN ('-10','-11','-12','.) OR VisibilityId IN ('-22','-23','') )</returns>
        public static string GetFilterList(StringCollection analyzedList, string filterField, bool addQuotes, bool includeHeaderAnd)
        {
            // A null or empty list gives IN (-1). That matches no row, assuming -1 is never a real
            // id, so the query returns nothing instead of everything.
            if (analyzedList == null || analyzedList.Count == 0)
            {
                // With an empty list, filter on the -1 id only
                if (includeHeaderAnd)
                    return " AND " + filterField + " IN (-1) ";
                else
                    return " " + filterField + " IN (-1) ";
            }

            var txt = new StringBuilder();
            if (includeHeaderAnd)
                txt.Append(string.Format("AND ( {0} IN (", filterField));
            else
                txt.Append(string.Format(" ( {0} IN (", filterField));
            // The outer loop does not advance i; the inner loop moves it forward.
            for (int i = 0; i < analyzedList.Count;)
            {
                // Each IN group holds at most 1000 values, a limit some servers impose. For
                // example, 2500 values give groups of 1000, 1000 and 500 joined by OR.
                for (int j = 0; i < analyzedList.Count && j < 1000; i++, j++)
                {
                    if (addQuotes)
                        txt.Append(SqlHelper.Quote(analyzedList[i]));
                    else
                        txt.Append(analyzedList[i]);

                    // Every value is followed by a comma. The trailing comma is removed once the
                    // group is full.
                    txt.Append(",");
                }
                // Remove the last unnecessary comma
                txt.Length--;

                txt.Append(")");
                // An OR IN clause is opened only when values remain, so no empty IN () is ever
                // produced.
                if (i < analyzedList.Count) // if there is anything else in the list
                    txt.Append(string.Format(" OR {0} IN (", filterField));
            }

            // This closes the outer parenthesis opened together with the first IN.
            txt.Append(")");

            return txt.ToString();
        }

        /// <summary>
        /// Builds a SQL CASE of the IsNew flag depending on the  
        /// Useful in Postgres where queries use DISTINCT (a table from a subquery) and only specified fields can be used in the CASE statements 
        /// </summary>
        /// <param name="idFieldName">the id field used in the CASE statement</param>
        /// <param name="list">the list of valid ids</param>
        /// <returns>A CASEWHEN THEN 1 ELSE 0 of the IsNew flag depending on the CASE statement being true or false</returns>
        public static string GetCaseFromIdList(string idFieldName, StringCollection list)
        {
            // An empty list marks every row with '0' instead of emitting a CASE that contains IN
            // (-1).
            if (list.Count == 0) return " CAST('0' AS VARCHAR(1)) AS READONLY ";
            // The CASE result is cast to VARCHAR(1) so every row gets the same column type. The
            // READONLY alias is the one IsReadOnlyField looks for.
            return " CAST(" +
                @"CASE WHEN "+GetFilterList(list, idFieldName, false, false) +
                @" THEN '1' ELSE '0' END AS VARCHAR(1)) AS READONLY ";
        }

        /// <summary>
        /// Macro to substitute the list of visibility IDs in a query
        /// </summary>
        /// <param name="sql">the query to substitute visibilities in</param>
        /// <param name="visibilityList">the visibility list</param>
        public static void SubstituteVisibilityList(ref string sql, string visibilityList)
        {
            SubstituteList(ref sql, ":VisibilityList", visibilityList);
        }
        
        /// <summary>
        /// Substitutes a string containing list in SQL query for the actual list that is passed separated by ','
        /// The list in the query must use the following format "NAME_OF_FIELD IN(:StringToReplace)    // NOTE: There must be a space between 'In' and '(') otherwise it will not work  
        /// </summary>
        /// <param name="sql">the query in which the substitution should be done</param>
        /// <param name="listToReplace">the string to be replaced in the query set in upper case, no need to include %%</param>
        /// <param name="substitutionList">the string with which the list to be replaced should be substituted</param>
        public static void SubstituteList(ref string sql, string listToReplace, string substitutionList)
        {
            bool isOk = false;
            try
            {
                // The search is repeated until no placeholder followed by ')' remains, so every
                // occurrence in the query is replaced.
                while (sql.IndexOf(listToReplace + ")") >= 0)
                {
                    int posEndPartToReplace = sql.IndexOf(listToReplace + ")");
                    if (posEndPartToReplace < 0)
                    {
                        isOk = true;
                        return;
                    }
                    int posstartindex = posEndPartToReplace + (listToReplace + ")").Length;
                    if (posstartindex > sql.Length)
                        posstartindex = -1;
                    // The field name is taken as the text after the last space before the
                    // placeholder. Because of this, the query needs "IN (" with a space, as the
                    // summary says.
                    int posStartFieldName = sql.Substring(0, posEndPartToReplace).LastIndexOf(' ');
                    if (posStartFieldName < 0)
                        return;
                    int posStartTableName = sql.Substring(0, posStartFieldName).LastIndexOf(' ');
                    if (posStartTableName < 0)
                        return;
                    // When the token before the field is WHERE or AND, the field has no table
                    // prefix, so the start moves to the field name itself.
                    if (sql.Substring(0, posStartTableName).ToUpper().EndsWith("WHERE") || sql.Substring(0, posStartTableName).ToUpper().EndsWith("AND"))
                        posStartTableName = posStartFieldName;

                    string beforeString = sql.Substring(0, posStartTableName);

                    posStartTableName = beforeString.LastIndexOf(' ');
                    int posStartMaybeKeyWord = beforeString.LastIndexOf('(');
                    if (posStartTableName < 0 && posStartMaybeKeyWord < 0)
                        return;
                    // The expression begins after the later of the last space or the last '('
                    // before it, so both "t.Id IN" and "(Id IN" are handled.
                    int expressionStart = Math.Max(posStartMaybeKeyWord, posStartTableName) + 1;
                    beforeString = beforeString.Substring(expressionStart);
                    StringCollection list = new StringCollection();
                    // The substitution list is split on commas without trimming, so the values are
                    // inserted exactly as given.
                    string[] stringArray = substitutionList.Split(new char[] { ',' });
                    list.AddRange(stringArray);
                    string listString = GetFilterList(list, beforeString, false, false);
                    // The whole "field IN (:list)" text is replaced by the grouped filter, which
                    // allows more than 1000 values.
                    string newSql = sql.Substring(0, expressionStart) + listString;
                    if (posstartindex >= 0)
                        newSql += sql.Substring(posstartindex);

                    sql = newSql;

                    isOk = true;
                }
            }
            catch
            {
                isOk = false;
            }
            finally
            {
                // If the structure is not recognized, or anything throws, the code falls back to a
                // plain text replacement of the placeholder.
                if (!isOk)
                    sql = sql.Replace(listToReplace, substitutionList);
            }
        }

        public enum ListConditionOperator
        {
            None,
            And,
            Or
        }

        /// <summary>
        /// Returns an IN condition for integers that has an- or-operator and returns "" when list is empty.
        /// When ListConditionOperator is None, no operator is attached. When that happens, parameter 'fieldName' should start with "AND" or "OR".
        /// </summary>
        public static string ListCondition<T>(string fieldName, List<T> items)
        {
            return ListCondition<T>(fieldName, items, ListConditionOperator.And);
        }

        public static string ListCondition<T>(string fieldName, List<T> items, ListConditionOperator oper)
        {
            return ListCondition<T>(fieldName, items, oper, true);
        }

        /// <summary>
        /// The include flag selects between IN and NOT IN. A null or empty list always gives "", so
        /// no condition is added.
        /// </summary>
        public static string ListCondition<T>(string fieldName, List<T> items, ListConditionOperator oper, bool include)
        {
            if (items == null || items.Count == 0)
                return "";
            string s = "";
            foreach (T item in items)
            {
                T innerVariableForFixingCompiler = item; 
                // Items are joined with their ToString and are not quoted, which suits numeric
                // ids.
                s += innerVariableForFixingCompiler + ", ";
            }
            s = s.Substring(0, s.Length - 2);
            string withOperator = "";
            if (oper != ListConditionOperator.None)
                withOperator = Enum.GetName(oper.GetType(), oper).ToUpper() + " ";
            string inOrNot = (include) ? "IN" : "NOT IN";
            withOperator += fieldName + " " + inOrNot + " (" + s + ") ";
            return withOperator;
        }
    }
}
