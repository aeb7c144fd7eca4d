/*
 * Splits a SELECT statement into its parts (the SELECT prefix, one entry per field, the tables,
 * the conditions, GROUP BY, ORDER BY and the UNION tail), so callers can edit single parts and
 * rebuild the query with ToString. The constructor strips the SELECT prefix with a regex. It then
 * calls GetClauseDefinition over and over; that method reads tokens from GetNextToken, which
 * treats a bracketed group or a quoted string as one token, until a keyword that starts the next
 * clause appears. ORDER BY, GROUP BY and UNION are cut off the tail with FindPosition. Macros
 * written as !!NAME or !!NAME(param) sit in a static dictionary shared by every instance, and
 * ReplaceMacros expands them when fields are tested and when the query is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;

namespace QUAVORIX.DbHelper
{
    public class SqlParser
    {

        /// <summary>
        /// Kept exactly as passed to the constructor; it is quoted in every parse error and
        /// compared by Equals.
        /// </summary>
        public string OriginalSql;

        /// <summary>
        /// Holds the matched prefix with its trailing whitespace, e.g. "SELECT DISTINCT ", so
        /// ToString can append the first field straight after it.
        /// </summary>
        public string Select;
        /// <summary>
        /// One trimmed entry per top-level select item. Commas inside brackets or quotes stay
        /// inside the entry. GetFieldNameOrAlias may rewrite entries in place to add an alias.
        /// </summary>
        public StringCollection Fields;
        public string Tables;
        public string Conditions;
        /// <summary>
        /// Parsing never fills this. Callers set it, and ToString joins it to the query with AND or
        /// WHERE.
        /// </summary>
        public string AdditionalConditions;
        public string GroupBy;
        public string OrderBy;
        /// <summary>
        /// Each entry is appended on its own line after ORDER BY in ToString.
        /// </summary>
        public List<String> AdditionalQueryClauses = new List<String>();
        public string Union;

        /// <summary>
        /// Static, so a macro added here is seen by every parser. The stored text is used as a
        /// string.Format pattern, with the macro parameter as {0}.
        /// </summary>
        public static StringDictionary Macros = new StringDictionary();
        /// <summary>
        /// Adding a name that already exists replaces the old text.
        /// </summary>
        public static void AddMacro(string macroName, string macroText)
        {
            Macros[macroName.ToUpper()] = macroText;
        }
        public static void RemoveMacro(string macroName)
        {
            Macros.Remove(macroName.ToUpper());
        }

        /// <summary>
        /// Selects which set of ending keywords GetClauseDefinition looks for.
        /// </summary>
        private enum SqlClauseDefinitions { Fields, Tables, Conditions };

        /// <summary>
        /// DISTINCT is tried first so that it ends up inside Select. Newlines are turned into
        /// spaces before matching, so ^ in practice matches only at the start of the text.
        /// </summary>
        static readonly Regex RegexSelectStatement = new Regex("^\\s*SELECT\\s+DISTINCT\\s+|^\\s*SELECT\\s+",
           RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Compiled | RegexOptions.Multiline);

        /// <summary>
        /// Takes the last space-separated word of Tables and drops everything from its last dot.
        /// For example "orders o" gives "o", and "dbo.orders" gives "dbo".
        /// </summary>
        public string TableName
        {
            get
            {
                string[] t = Tables.Split(' ');
                string lastTable = t[t.Length - 1];
                if (lastTable.LastIndexOf(".", StringComparison.Ordinal) > 0)
                    lastTable = lastTable.Substring(0, lastTable.LastIndexOf(".", StringComparison.Ordinal));
                return lastTable;
            }
        }

        /// <summary>
        /// Example: for "(SELECT a FROM t) x JOIN y" the bracketed part becomes "(…)", the split
        /// gives ["(…)", "x", "JOIN", "y"], and the result is "x". "Orders AS o" gives "o", and
        /// "Orders LEFT JOIN Items" gives "Orders".
        /// </summary>
        public string FirstTableNameOrAlias
        {
            get
            {
                // The alias is the word after the first table, or the word after AS. Join keywords
                // and commas mean there is no alias.
                // A derived table, (SELECT …) alias, counts as one word.
                string tables = Tables;
                int depth = 0, end = 0;
                if (tables.StartsWith("("))
                {
                    // The first character is '(', so depth starts at 1. The loop stops just after
                    // the matching ')' or at the end of the text.
                    do depth += tables[end] == '(' ? 1 : tables[end] == ')' ? -1 : 0; while (++end < tables.Length && depth > 0);
                    tables = "(…)" + tables.Substring(end);
                }
                string[] tableSplit = tables.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                if (tableSplit.Length == 1)
                    return tableSplit[0];

                string prospectAlias = tableSplit[1].ToLower();
                if (prospectAlias == "as" && tableSplit.Length > 2)
                    return tableSplit[2];

                // if this is just a table name followed by a keyword, or comma, then alias is empty (i.e. the as in alias functionality is not enabled)
                if (prospectAlias == "left" || prospectAlias == "right" || prospectAlias == "inner" || prospectAlias == "outer" || prospectAlias == "join" || prospectAlias == ",")
                    return tableSplit[0];

                return tableSplit[1];
            }


        }

        /// <summary>
        /// Counts the characters at or below ' ' (spaces, tabs, CR and other control characters)
        /// that sit directly before position.
        /// </summary>
        private static int NumSpacesBefore(string sql, int position)
        {
            int n = 0;
            position--;
            while (position >= 0 && sql[position] <= ' ')
            {
                position--;
                n++;
            }
            return n;
        }

        /// <summary>
        /// Counts whitespace starting at position itself.
        /// </summary>
        private static int NumSpacesAfter(string sql, int position)
        {
            int n = 0;
            while (position < sql.Length && sql[position] <= ' ')
            {
                position++;
                n++;
            }
            return n;
        }

        private static bool FindPosition(string sql, string word1, out int startPos, out int endPos)
        {
            return FindPosition(sql, word1, null, out startPos, out endPos);
        }

        /// <summary>
        /// Finds the first case-insensitive occurrence of word1 that stands alone, with whitespace
        /// or the start/end of the text on each side. startPos includes the whitespace before it
        /// and endPos the whitespace after. Worked example: for "a ORDER  BY x" with "ORDER","BY",
        /// ORDER sits at index 2, so startPos=1 and endPos=9. The rest "BY x" starts with BY, so
        /// endPos becomes 12 and the caller gets "x" as the tail and "a" before it.
        /// </summary>
        private static bool FindPosition(string sql, string word1, string word2, out int startPos, out int endPos)
        {
            startPos = 0;
            endPos = 0;

            for (int startIndex = sql.IndexOf(word1, StringComparison.OrdinalIgnoreCase); startIndex >= 0; startIndex = sql.IndexOf(word1, endPos, StringComparison.OrdinalIgnoreCase))
            {
                int numSpacesBefore = NumSpacesBefore(sql, startIndex);
                startPos = startIndex - numSpacesBefore;

                int numSpaces = NumSpacesAfter(sql, startIndex + word1.Length);
                endPos = startIndex + word1.Length + numSpaces;

                // Skips matches glued to a preceding word, such as "XORDER". The next check does
                // the same for a following word, as in "ORDERS".
                if (startPos != 0 && numSpacesBefore <= 0)
                    continue;
                if (endPos != sql.Length && numSpaces <= 0)
                    continue;
                if (word2 == null)
                    return true;
                // word2 is tested against the upper-cased rest, so callers pass it in upper case.
                sql = sql.Substring(endPos);
                if (!sql.ToUpper().StartsWith(word2))
                    continue;
                numSpaces = NumSpacesAfter(sql, word2.Length);
                endPos += word2.Length + numSpaces;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Counts the fields marked read-only, such as the "AS READONLY" columns built by
        /// SqlHelper.GetCaseFromIdList.
        /// </summary>
        public int GetReadOnlyFields()
        {
            int numReadOnlyFields = 0;
            for (int i = 0; i < Fields.Count; i++)
            {
                if (IsReadOnlyField(i))
                    numReadOnlyFields++;
            }
            return numReadOnlyFields;
        }
        public bool IsReadOnlyField(int fieldNum)
        {
            if (fieldNum < 0 || fieldNum >= Fields.Count)
                return false;
            string fld = ReplaceMacros(Fields[fieldNum]);
            // The test is ordinal and case-sensitive and needs a space before the word. Fields are
            // trimmed, so a field made of nothing but READONLY does not count.
            if (fld.IndexOf(" READONLY", StringComparison.Ordinal) > 0) // if has READONLY word in it
                return true;

            return false;
        }

        /// <summary>
        /// The parts are joined with newlines, and the main constructor then turns those into
        /// spaces.
        /// </summary>
        public SqlParser(params string[] sql) : this(string.Join("\n", sql))
        {
        }

        /// <summary>
        /// Used by GetACopy to get an empty instance without parsing. Select and Union stay null
        /// until they are assigned.
        /// </summary>
        protected SqlParser()
        {
            Fields = new StringCollection();
            Tables = "";
            Conditions = "";
            AdditionalConditions = "";
            GroupBy = "";
            OrderBy = "";
            OriginalSql = "";
        }

        public SqlParser(string sql)
        {
            Fields = new StringCollection();
            Tables = "";
            Conditions = "";
            AdditionalConditions = "";
            GroupBy = "";
            OrderBy = "";
            Union = "";
            OriginalSql = sql;

            // Turns the statement into a single line. A remaining '\r' still counts as whitespace
            // for the tokenizer and for FindPosition.
            sql = sql.Replace('\n', ' ');

            Match m = RegexSelectStatement.Match(sql);
            if (!m.Success)
                throw new ArgumentException("The SQL statement is not a SELECT:\n" + OriginalSql);

            try
            {
                // The rest of the parse works on the text after the prefix.
                Select = m.Value;
                sql = sql.Substring(m.Value.Length);

                string field;

                // Each call takes one select item and consumes its trailing comma. Once the next
                // token is FROM, the call returns "" and leaves FROM at the start of sql. For
                // example, "a FROM t" first yields "a", then "".
                do // collect fields until FROM statement is found
                {
                    field = GetClauseDefinition(ref sql, SqlClauseDefinitions.Fields);
                    if (field != "")
                        Fields.Add(field);
                } while (field != "");

                int startPos, endPos;
                // Only reached with sql starting at FROM, so a statement with no FROM throws here.
                if (FindPosition(sql, "FROM", out startPos, out endPos))
                {
                    sql = sql.Substring(endPos);
                    Tables = GetClauseDefinition(ref sql, SqlClauseDefinitions.Tables);

                    // Tables also stops in front of a !!macro token, so a condition macro placed
                    // straight after the tables, with no WHERE, becomes the start of Conditions.
                    if (sql.ToUpper().StartsWith("WHERE") || sql.StartsWith("!!"))
                    {
                        if (sql.ToUpper().StartsWith("WHERE"))
                            sql = sql.Substring(5);
                        Conditions = GetClauseDefinition(ref sql, SqlClauseDefinitions.Conditions);
                    }

                    // ORDER BY is cut first so that "GROUP BY a ORDER BY b" leaves "a" alone in
                    // GroupBy. A UNION tail keeps its trailing ORDER BY in OrderBy, and ToString
                    // applies that to the combined result.
                    if (FindPosition(sql, "ORDER", "BY", out startPos, out endPos))
                    {
                        OrderBy = sql.Substring(endPos);
                        sql = sql.Substring(0, startPos);
                    }
                    if (FindPosition(sql, "GROUP", "BY", out startPos, out endPos))
                    {
                        GroupBy = sql.Substring(endPos);
                        sql = sql.Substring(0, startPos);
                    }
                    // UNION is cut last, so Union holds whatever sits between UNION and any GROUP
                    // BY or ORDER BY already removed.
                    if (FindPosition(sql, "UNION", out startPos, out endPos))
                    {
                        Union = sql.Substring(endPos);
                        sql = sql.Substring(0, startPos);
                    }
                }
                else
                    throw new ArgumentException("The SQL statement must containt the FROM clause:\n" + OriginalSql);
            }
            catch (ArgumentException exp)
            {
                // ArgumentExceptions raised by the parse already quote the SQL, so they pass
                // through unwrapped.
                throw exp;
            }
            catch (Exception exp)
            {
                // Any other failure, such as an index error on odd input, is wrapped with the
                // original SQL for diagnosis.
                throw new Exception("Error " + exp.Message + " parsing SQL:\n" + OriginalSql, exp);
            }
        }

        /// <summary>
        /// Returns the text of the current clause, trimmed, and shortens sql through ref to what
        /// follows it. Each tuple is (regex on the upper-cased text before the token, regex the
        /// token must match, regex on the upper-cased text after the token, whether the token
        /// itself is consumed). An empty regex means that check is skipped.
        /// </summary>
        private string GetClauseDefinition(ref string sql, SqlClauseDefinitions statement)
        {
            if (string.IsNullOrEmpty(sql))
                return string.Empty;

            // remove all whitespace in the beginning
            sql = sql.TrimStart(null);

            // I. Setup clause definitions
            // As we go through each token in the "sql", test it against 
            // very common keywords to find out which part of the query 
            // statement we are in (e.g. fields, tables, conditions, etc.)
            List<Tuple<string, string, string, bool>> clauseDefinitions = new List<Tuple<string, string, string, bool>>();
            // Tokens are upper-cased by GetNextToken, so these upper-case patterns match keywords
            // written in any case.
            switch (statement)
            {
                case SqlClauseDefinitions.Fields:
                    clauseDefinitions.Add(Tuple.Create("", @"^FROM$", "", false));
                    clauseDefinitions.Add(Tuple.Create("", @"^,", "", true));
                    break;
                case SqlClauseDefinitions.Tables:
                    clauseDefinitions.Add(Tuple.Create("", @"^GROUP$", "^BY", false));
                    clauseDefinitions.Add(Tuple.Create("", @"^ORDER$", "^BY", false));
                    clauseDefinitions.Add(Tuple.Create("", @"^WHERE$", "", false));
                    clauseDefinitions.Add(Tuple.Create("", @"^UNION$", "", false));
                    // The !! rule applies only when the text before the macro does not end with
                    // '='. That way "x = !!VALUE" inside a join condition does not end the table
                    // list.
                    clauseDefinitions.Add(Tuple.Create(@"(?<!=)$", @"^!!(.*?)", "", false));
                    break;
                case SqlClauseDefinitions.Conditions:
                    clauseDefinitions.Add(Tuple.Create("", @"^GROUP$", "BY", false));
                    clauseDefinitions.Add(Tuple.Create("", @"^ORDER$", "BY", false));
                    clauseDefinitions.Add(Tuple.Create("", @"^UNION$", "", false));
                    break;
            }

            // II. Setup token tracking
            int position = 0; // current position, the position of the last token, incremential
            string clause;
            do
            {
                // Gets the current token, and updates the position (using the current variable)
                string token = GetNextToken(sql, ref position);
                
                // III. compare the token against our list of clause definitions
                // finds the first match for the token, based on the regex in the tuple.Item2
                Tuple<string, string, string, bool> clauseDef;
                // Find returns null when no rule matches. Bracketed groups are single tokens, so
                // keywords inside subqueries never match here.
                if ((clauseDef = clauseDefinitions.Find(t => Regex.IsMatch(token, t.Item2))) != null)
                {
                    // IV. Match keywords after the token starts, also using regex
                    if (string.IsNullOrEmpty(clauseDef.Item3) || Regex.IsMatch(sql.ToUpper().Substring(position).TrimStart(null), clauseDef.Item3))
                    {
                        // V. Check position before the token, also using regex
                        if (string.IsNullOrEmpty(clauseDef.Item1) || Regex.IsMatch(sql.ToUpper().Substring(0, position - token.Length).TrimEnd(null), clauseDef.Item1))
                        {
                            // VI. Everything matched, get the clause and set the SQL to remaining part of the SQL
                            position -= token.Length;

                            // this is the definition of the current SQL clause
                            clause = position > 0 ? sql.Substring(0, position).TrimEnd(null) : "";

                            // Only the comma rule consumes its token. That way the next field
                            // starts after the comma, while keywords such as FROM or WHERE stay
                            // for the caller to test.
                            if (clauseDef.Item4)
                                position += token.Length;

                            // Clause text is cut from sql and not from the token, so it keeps its
                            // original case.
                            sql = sql.Substring(position);

                            return clause.Trim();
                        }
                    }
                }

                // VII. we did not find anything in the clauses matching (not valid SQL clause), but we reacher the end of teh statement
                // this might happen for trailing keywords like GROUP, ORDER or UNION, so we treat it as valid SQL statement (unless it is Field or Table clauses
                if (position == sql.Length)
                {
                    // this is the definition of the current SQL clause
                    clause = sql.Substring(0, position);
                    // With no ending keyword, everything left in the text becomes the clause, and
                    // sql becomes empty.
                    sql = sql.Substring(position);

                    return clause.Trim();
                }
                
                // VIII. keep repeating while there are still characters left
            } while (position <= sql.Length);

            // Reached when an unterminated quote pushes position past the end of the text, so
            // position == sql.Length fails and the loop ends.
            throw new ArgumentException("The SQL statement is not valid! Invalid clause definition '" + sql + "':\n" + OriginalSql);
        }

        /// <summary>
        /// Also accepts '_', '.' and '!', so qualified names like t.col and macros like !!NAME read
        /// as single word tokens.
        /// </summary>
        static bool IsLetterOrDigit(char chr)
        {
            if (Char.IsLetterOrDigit(chr))
                return true;
            if ("_.!".IndexOf(chr) >= 0) // special characters allowed for macros
                return true;
            return false;
        }

        /// <summary>
        /// Skips whitespace and returns the next token in upper case, moving position past it. A
        /// token is a run of word characters, a quoted string with its doubled quotes, a whole
        /// bracketed group, or any other single character. "A+(B+(C+D))" yields "A", then "+", then
        /// "(B+(C+D))".
        /// </summary>
        private string GetNextToken(string sql, ref int position) // recursive function! // GetNextToken("A+(B+(C+D))", 0) = "A"
        {
            while (position < sql.Length && sql[position] <= ' ')   // remove blanks from the start
                position++;                                         // sql = " ABC"  =>  sql = "ABC"

            // if there are any chars left
            if (position >= sql.Length)
                return string.Empty;

            // split the text sql input into parts token from and return the next token
            // keep brackets, quotes etc from the split
            // for each part of sql determain the next token, to build the original sql input - the token return by the function
            var token = "";
            if (IsLetterOrDigit(sql[position]))
            {
                while (position < sql.Length && IsLetterOrDigit(sql[position]))
                    token += sql[position++];                       // sql = "The Promise Land" => token = "The", sql = " Promise..."
            }
            else if (sql[position] == '\'')
            {
                // The token starts with the opening quote and ends with the closing quote once the
                // loop is done.
                token += sql[position];        // sql = "'String 'quoted''z n'' bla]test'" => token = "'", sql = "String...."

                while (true)
                {
                    position++;
                    if (position >= sql.Length) break;
                    token += sql[position];
                    // A doubled '' inside a quote is an escaped quote. Both characters are kept
                    // and the scan goes on.
                    if (sql[position] != '\'') continue;        // his loop scans the contents of the quoet and searches for the end quote ignoring '' (it is the same as '+chr(146)+')
                    if (position + 1 >= sql.Length || sql[position + 1] != '\'') break;
                    token += '\'';
                    position++;
                }

                // Steps past the closing quote. When the quote is never closed, this leaves
                // position one past the end.
                position++;
            }
            else if (sql[position] == '(')
            {
                // this is the fix for cutting text like (.., (...)  )
                var start = position;
                position++;
                // Consumes tokens up to the matching ')'. Nested groups are swallowed whole by
                // GetNextToken's own '(' branch.
                FindMatch("(", ")", sql, ref position);
                token = sql.Substring(start, position - start);
            }
            else
            {
                token = sql[position].ToString();       // sql = ";SELECT..." => token = ";", sql = "SELECT"
                position++;
            }

            // Upper-casing affects only the token used for keyword matching. The clause text is
            // always cut from the original sql.
            return token.ToUpper();
        }

        /// <summary>
        /// Reads tokens until endToken appears. It throws if the text runs out first, so an
        /// unbalanced '(' makes the whole parse fail.
        /// </summary>
        private void FindMatch(string startToken, string endToken, string sql, ref int position) // recursive function!
        {
            string token;
            do
            {
                token = GetNextToken(sql, ref position);
                if (token == startToken) FindMatch(startToken, endToken, sql, ref position);
            } while (token != endToken && (token != "" || position < sql.Length));

            // An empty token with position at the end means the text ran out before the end token.
            if (token == "" && position >= sql.Length)
                throw new ArgumentException("The SQL statement is not valid! End token '" + endToken + "' not found!:\n" + OriginalSql);
        }

        /// <summary>
        /// Expands each !! macro in turn until none is left, so a macro whose text contains another
        /// macro is expanded as well. The name runs up to a space, comma, CR, LF or an unbalanced
        /// ')'. With Macros["VIS"] = "v IN ({0})", the text "!!VIS(5)" becomes "v IN (5) ".
        /// </summary>
        private static string ReplaceMacros(string sql)
        {
            int i;
            do
            {
                i = sql.IndexOf("!!", StringComparison.Ordinal);
                if (i >= 0)
                {
                    string text = "";
                    string param;
                    string macroName;

                    int brackNum = 0;
                    i += 2;

                    for (; i < sql.Length; i++)
                    {
                        // A comma always ends the name, even inside brackets. A parameter
                        // therefore cannot itself contain a comma.
                        if (!(sql[i] != ' ' && sql[i] != ',' && sql[i] != '\r' && sql[i] != '\n' && (brackNum != 0 || sql[i] != ')'))) break;
                        if (sql[i] == '(') brackNum++;
                        else if (sql[i] == ')') brackNum--;
                        text += sql[i];
                    }
                    int bracketPos = text.IndexOf("(", StringComparison.Ordinal);
                    if (bracketPos > 0 && text.EndsWith(")"))
                    {
                        macroName = text.Substring(0, bracketPos);
                        param = text.Substring(bracketPos + 1, text.Length - bracketPos - 2);
                    }
                    else
                    {
                        macroName = text;
                        param = "";
                    }
                    // An unknown name gives null. The concatenation below then turns the reference
                    // into a single space, which removes it.
                    var m = Macros[macroName.ToUpper()];
                    if (m != null)
                        m = string.Format(m, param);
                    // Replaces every occurrence of this exact reference at once. The do-loop then
                    // looks for the next "!!".
                    sql = sql.Replace("!!" + text, m + " ");
                    sql = sql.Replace("!!" + text + ",", m + " ");
                }
            } while (i >= 0);
            return sql;
        }


        /// <summary>
        /// Rebuilds the statement from its parts, one clause per line, and expands macros in the
        /// final text. Conditions and AdditionalConditions are expanded earlier as well, to test
        /// whether they are empty.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.Append(Select);
            foreach (string field in Fields)
            {
                // A field whose macro expands to nothing is left out together with its comma.
                if (ReplaceMacros(field).Trim() == "") continue;
                sb.Append(field);
                sb.Append(",\n");
            }
            // Removes the ",\n" after the last field written.
            sb.Length -= 2;
            sb.Append("\nFROM " + Tables);

            // A leading AND is stripped, so conditions built by appending " AND x" pieces still
            // produce a valid WHERE.
            string conditions = ReplaceMacros(Conditions).TrimStart(null);
            if (conditions != "")
            {
                sb.Append("\nWHERE ");
                string cond = ReplaceMacros(Conditions).TrimStart(null);
                // Each top-level " AND " is moved onto its own line.
                if (cond.StartsWith("AND"))
                    cond = cond.Substring(4);
                sb.Append(cond.Replace(" AND ", "\nAND "));
            }

            // The query built so far and the union tail become one derived table. conditions is
            // cleared so that AdditionalConditions filters the combined rows with a fresh WHERE.
            if (!String.IsNullOrEmpty(Union))
            {
                StringBuilder sbNew = sb;
                sb = new StringBuilder();
                sb.Append("SELECT * FROM (" + sbNew + " UNION " + Union + " )");
                conditions = "";
            }

            AdditionalConditions = AdditionalConditions.TrimStart(null);
            if (AdditionalConditions != "")
            {
                string cond = ReplaceMacros(AdditionalConditions).TrimStart(null);
                if (cond.ToUpper().StartsWith("AND "))
                    cond = cond.Substring(4);
                // Adds nothing if the extra conditions are blank. Otherwise it adds AND when a
                // WHERE has already been written, and WHERE when none has.
                sb.Append(cond.Trim() == "" ? "" : conditions != "" ? "\nAND " : "\nWHERE ");
                sb.Append(cond.Replace(" AND ", "\nAND "));
            }

            if (!String.IsNullOrEmpty(GroupBy))
            {
                sb.Append("\nGROUP BY " + GroupBy);
            }
            if (!String.IsNullOrEmpty(OrderBy))
            {
                sb.Append("\nORDER BY " + OrderBy);
            }
            if (AdditionalQueryClauses != null)
            {
                
                foreach (string addQueryClause in AdditionalQueryClauses)
                {
                    sb.Append("\n" + addQueryClause);
                }
            }
            // Fields, tables and the group/order parts are expanded only here, so they can hold
            // macros too.
            return ReplaceMacros(sb.ToString());
        }

        /// <summary>
        /// initialRow is the number of rows to skip. Example: initialRow 20 with a page size of 10
        /// asks for rows 21 to 30. A call with 0 and int.MaxValue returns the plain query.
        /// </summary>
        public string ConvertQueryToPaged(ProviderType dbProviderType, string serverVersion, int initialRow, int queryPageSize) // serverVersion - 1. for Oracle 10g, 2. for Oracle 11g, 0. for sql server
        {
            // if paging not needed return orginal Sql
            if (initialRow == 0 && queryPageSize == int.MaxValue)
                return ToString();
            if (dbProviderType == ProviderType.Postgres)
                return ToString() +
                    String.Format("\nOFFSET {0} LIMIT {1}", initialRow, queryPageSize);
            else if (dbProviderType == ProviderType.SQLite)
                return ToString() +
                    String.Format("\nLIMIT {0} OFFSET {1}", queryPageSize, initialRow);
            // Only the major version before the first dot is used. It is compared as an ordinal
            // string against "11" for SQL Server and "12" for Oracle.
            var vers = serverVersion.Split('.');
            var sb = new StringBuilder();
            if (((dbProviderType == ProviderType.SqlServer) && (String.Compare(vers[0], "11", StringComparison.Ordinal) >= 0)) || ((dbProviderType == ProviderType.Oracle) && (String.Compare(vers[0], "12", StringComparison.Ordinal) >= 0)))
                // if SQl Server 2012 or Oracle 12c or newer use this type of paging
                return ToString() +
                    String.Format("\nOFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY",
                                                    initialRow, queryPageSize);

            // Works on a re-parsed, macro-expanded copy, so adding the row-number field and
            // clearing OrderBy leaves this instance untouched.
            var parser = new SqlParser(ToString());
            sb.Append("SELECT ");
            for (int i = 0; i < parser.Fields.Count; i++)
                sb.Append(parser.GetFieldNameOrAlias(i) + ",");
            sb.Length--;
            sb.AppendLine();
            sb.AppendLine("FROM (");
            // With the example above this adds the Oracle optimizer hint first_rows(30), written
            // as a comment just after SELECT.
            parser.Select += String.Format("/*+ first_rows({0}) */\n", initialRow + queryPageSize);
            // ROW_NUMBER needs the ORDER BY text, so this path depends on OrderBy being set;
            // AssertPageStatement checks that. The outer select names the inner columns through
            // GetFieldNameOrAlias, which may add aliases to the copy's fields so that both levels
            // agree.
            parser.Fields.Add(String.Format("ROW_NUMBER() OVER (ORDER BY {0}) rownr_xxyy", parser.OrderBy));
            parser.OrderBy = "";
            sb.AppendLine(parser.ToString());
            sb.AppendLine(") tmp");
            // ROW_NUMBER counts from 1, so the range is initialRow+1 to initialRow+pageSize.
            sb.AppendLine(String.Format("WHERE rownr_xxyy BETWEEN {0} AND {1}", initialRow + 1,
                                        initialRow + queryPageSize));
            sb.AppendLine("ORDER BY rownr_xxyy");
            return sb.ToString();
        }

        /// <summary>
        /// Checks that the statement can be paged by the row-number wrapping. GetFieldNameOrAlias
        /// may add aliases to Fields along the way.
        /// </summary>
        public void AssertPageStatement()
        {
            if (OrderBy == "")
                throw new ArgumentException("The following SQL statement has to contain an ORDER BY\n" + OriginalSql);
            for (int i = 0; i < Fields.Count; i++)
                if (GetFieldNameOrAlias(i) == null)
                    throw new ArgumentException("The following SQL statement has a field '" + Fields[i] + "' without an alias\n" + OriginalSql);
        }

        /// <summary>
        /// Removes a trailing "AS name" when name is a valid identifier, so "a + b AS total" gives
        /// "a + b". Any other entry, including "price p", is returned as it stands.
        /// </summary>
        public string GetNotAliasedField(int fieldNum)
        {
            string[] splitter = Fields[fieldNum].Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            if (splitter.Length == 1)
                return splitter[0];
            int fieldIndex;
            // fieldIndex is the position of the AS word, so the join keeps only the words before
            // it.
            if (splitter.Length > 2 && splitter[(fieldIndex = splitter.Length - 2)].Equals("AS", StringComparison.OrdinalIgnoreCase) && IsValidFieldName(splitter[splitter.Length - 1]))
            {
                return String.Join(" ", splitter, 0, fieldIndex);
            }
            return Fields[fieldNum];
        }

        /// <summary>
        /// Accepts a double-quoted name, or a name whose first character is a letter or '_' and
        /// whose other characters are letters, digits or '_'.
        /// </summary>
        private bool IsValidFieldName(string name)
        {
            if (String.IsNullOrWhiteSpace(name))
                return false;
            if (name.StartsWith("\"") && name.EndsWith("\""))
                return true;
            for (var i = 0; i < name.Length; i++)
            {
                var chr = name[i];
                // The '_' exception applies at every position, including the first.
                if (!(i == 0 ? Char.IsLetter(chr) : Char.IsLetterOrDigit(chr)) && (chr != '_'))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// One word: returns the part after the first dot, so "t.col" gives "col". Two words:
        /// returns the second, so "price p" gives "p". Longer entries use an explicit AS alias, or
        /// take a trailing identifier as an alias and rewrite the field as "a + b AS total".
        /// Otherwise the field gets " AS COLUMN_n", where n is its index; "a + b" in field 3
        /// becomes "a + b AS COLUMN_3".
        /// </summary>
        public string GetFieldNameOrAlias(int fieldNum)
        {
            string f = Fields[fieldNum];
            // Empty entries are not removed, so runs of spaces give "" elements, which the loop
            // below skips.
            var fSplit = f.Trim().Split(new[] { ' ', '\n' });
            if (fSplit.Length == 1)
            {
                fSplit = fSplit[0].Split('.');
                if (fSplit.Length == 1)
                    return fSplit[0];

                return fSplit[1];
            }

            string fn = fSplit[fSplit.Length - 1];

            if (fSplit.Length > 2)
            {

                // n moves back to the last non-empty word before the final one.
                int n = fSplit.Length - 2;
                while (fSplit[n] == "")
                    n--;
                if (fSplit[n].Equals("AS", StringComparison.OrdinalIgnoreCase) && IsValidFieldName(fn))
                {
                    return fn;
                }
                // A name after an operator, or the END of a CASE, ends the expression itself and
                // is no alias.
                if (IsValidFieldName(fn) && !fn.Equals("END", StringComparison.OrdinalIgnoreCase) && "+-*/%|=<>".IndexOf(fSplit[n][fSplit[n].Length - 1]) < 0)
                {
                    // The last occurrence of the final word is the final word itself, so "AS " is
                    // inserted right before it.
                    var legth = f.LastIndexOf(fn);
                    if (legth >= 0)
                    {
                        Fields[fieldNum] = f.Substring(0, legth) + "AS " + fn;
                        return fn;
                    }
                }
                // Used when the entry ends in END (a CASE expression), in an operand of an
                // operator, or in a non-identifier.
                Fields[fieldNum] += " AS COLUMN_" + fieldNum;
                return "COLUMN_" + fieldNum;
            }

            if (fSplit.Length == 2) // sql is "CAST('5.0' AS NUMBER)"
            {
                return fn;
            }

            return f;
        }
        /// <summary>
        /// Searches Tables case-insensitively for tableName as a whole word. If whitespace and a
        /// word that is not a join keyword, ON or WHERE follow it directly, that word is returned
        /// in lower case. With "Orders o JOIN Items i ON ...", "Items" gives "i", while with
        /// "Orders JOIN Items" the name "Orders" is returned as passed.
        /// </summary>
        public string GetTableAlias(string tableName)
        {
            string sqlLower = Tables.ToLower();
            var orgName = tableName;
            // left as default behaviour is the current system  behaviour
            // check if name exists
            var existsExpr = new Regex("(?i)\\b" + tableName + "\\b");
            Match existsMatch = existsExpr.Match(sqlLower);
            if (existsMatch.Success)
            {
                var aliasExpr = new Regex(@"(?i)\s+(\w+)");
                var indexAfter = existsMatch.Index + existsMatch.Length;
                Match aliasMatch = aliasExpr.Match(sqlLower, indexAfter);
                // The alias must start right where the table name ends, so a word further along is
                // never taken.
                if (aliasMatch.Success && aliasMatch.Index == indexAfter
                    && aliasMatch.Groups.Count == 2)
                {
                    var match = aliasMatch.Groups[1].Value;
                    if (!match.Equals("left", StringComparison.OrdinalIgnoreCase)
                        && !match.Equals("right", StringComparison.OrdinalIgnoreCase)
                        && !match.Equals("inner", StringComparison.OrdinalIgnoreCase)
                        && !match.Equals("outer", StringComparison.OrdinalIgnoreCase)
                        && !match.Equals("join", StringComparison.OrdinalIgnoreCase)
                        && !match.Equals("on", StringComparison.OrdinalIgnoreCase)
                        && !match.Equals("where", StringComparison.OrdinalIgnoreCase)
                        )
                    {
                        orgName = match;
                    }
                }
            }
            return orgName;
        }
        

        /// <summary>
        /// Copies every part. Fields and AdditionalQueryClauses get new lists, so edits to the
        /// copy's lists do not touch this instance.
        /// </summary>
        public SqlParser GetACopy()
        {
            SqlParser ret = new SqlParser();
            ret.OriginalSql = OriginalSql;
            ret.Select = Select;
            foreach (string s in Fields)
                ret.Fields.Add(s);
            ret.Tables = Tables;
            ret.AdditionalConditions = AdditionalConditions;
            ret.Conditions = Conditions;
            ret.GroupBy = GroupBy;
            ret.OrderBy = OrderBy;
            ret.Union = Union;
            ret.AdditionalQueryClauses = new List<string>(this.AdditionalQueryClauses); 
            return ret;
        }
        /// <summary>
        /// Compares every part, OriginalSql included, so parsers built from differently formatted
        /// text are unequal even when all their parts match. This is an overload and does not
        /// replace object.Equals.
        /// </summary>
        public bool Equals(SqlParser p2)
        {
            if (p2 == null)
                return false;
            if (p2.OriginalSql != OriginalSql)
                return false;
            if (p2.Select != Select)
                return false;
            if (p2.Fields.Count != Fields.Count)
                return false;
            for (int i = 0; i < Fields.Count; i++)
            {
                if (p2.Fields[i] != Fields[i])
                    return false;
            }
            if (p2.Tables != Tables)
                return false;
            if (p2.AdditionalConditions != AdditionalConditions)
                return false;
            if (p2.Conditions != Conditions)
                return false;
            if (p2.GroupBy != GroupBy)
                return false;
            if (p2.OrderBy != OrderBy)
                return false;
            if (!p2.AdditionalQueryClauses.SequenceEqual(this.AdditionalQueryClauses))
                return false;
            if (p2.Union != Union)
                return false;
            return true;
        }
    }
}
