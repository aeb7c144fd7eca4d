/*
 * Splits one long "INSERT INTO t(a,b) VALUES (x,y)" statement into a shorter INSERT plus UPDATE
 * statements that append the excluded long values in pieces. The input is parsed into the table
 * name, the ordered column names and a value for each column. It is then rebuilt and compared with
 * the original, and splitting goes ahead only if the rebuild matches exactly. The table name is
 * kept in an instance field that each call overwrites, and it must be parsed before any statement
 * is built. Every failure ends with a null result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Debug;

namespace QUAVORIX.DbHelper
{
    //La classe è pensata per gestire sql chiaramente INSERT INTO... VALUES..., non posso prevedere cosa verrà passato se sql-text sbagliate
    public class SqlInsertSplitter
    {
        /// <summary>
        /// Written by ParseTableName and read by both builders, so it only holds a valid name
        /// during a GetMultipleSqls call.
        /// </summary>
        private string _tableName;

        public SqlInsertSplitter() {
        }

        /// <summary>
        /// Input shorter than maxLenght comes back as a one-element array. At exactly maxLenght it
        /// is parsed, and GenerateSqlStatements then excludes nothing, so only one INSERT comes
        /// back. Exceptions are logged and give null, like a failed round trip.
        /// </summary>
        public string[] GetMultipleSqls(string sql, int maxLenght=4000) {
            if (sql.Length < maxLenght) {
                Trace.Log($"WARNING SqlInsertSplitter: the input sql lenght={sql.Length} is minor than maxLenght={maxLenght}. It is returned back without any handling");
                return new string[] { sql };
            }

            List<string> paramNameList = new List<string>();
            Dictionary<string, string> paramValueDict = new Dictionary<string, string>();
            string[] strings = null;
            try {
                ParseParams(sql, maxLenght, paramNameList, paramValueDict);
                // The round-trip check rebuilds with no exclusions in the exact form "INSERT INTO
                // " + table + "(" + names joined by "," + ") VALUES (" + values + ")". Any other
                // spacing, such as a space before the first bracket or after a comma in the column
                // list, or a lower-case "insert into", makes the texts differ and the result null.
                string result = BuildInsertString(paramNameList, paramValueDict, new List<string>());
                if (sql != result) {
                    Trace.Log($"ERROR SqlInsertSplitter: the original string has not been parsed successfully original={sql} generated={result} ");
                    return null;
                }
                strings = GenerateSqlStatements(sql, paramNameList, paramValueDict, maxLenght);
                Trace.TrcFull("SqlInsertSplitter: these are the sqls obatined\n-------------\n" + String.Join("\n",strings) + "\n-------------\nfrom the sql\n-------------\n" + sql);
            }
            catch (Exception ex) {
                Trace.LogException(ex);
            }
            return strings;
        }

        /// <summary>
        /// The counts can differ only through duplicate column names, because the dictionary is
        /// seeded from the name list and the value parser never adds keys. For example, (a,b,a)
        /// gives three names but two keys.
        /// </summary>
        private void ParseParams(string sql, int maxLenght, List<string> paramNameList, Dictionary<string, string> paramValueDict) {
            ParseTableName(sql);
            int valuesBracketOpen, valuesBracketClose;
            ParseParamNames(sql, paramNameList, paramValueDict, out valuesBracketOpen, out valuesBracketClose);
            ParseParamsValues(sql, valuesBracketOpen, valuesBracketClose, paramNameList, paramValueDict);
            if (paramNameList.Count != paramValueDict.Count) {
                string names = String.Join("\n", paramNameList);
                string values = String.Join("\n", paramValueDict.Keys);
                throw new Exception($"ERROR SqlInsertSplitter.ParseParams: the number of parameterNames={paramNameList.Count} is not the same of the number of parameterValues={paramValueDict.Count} names=\n{names}\nvalues=\n{values}\n sql={sql}");
            }
        }

        private void ParseTableName(string sql) {
            const string tokenInsert = "INSERT INTO ";
            if (!sql.ToUpper().StartsWith(tokenInsert)) {
                throw new Exception("ERROR SqlInsertSplitter.ParseParams: this splitter can handle only INSERT INTO <TABLE_NAME> (<PARAM_1>,...,<PARAM_N>) VALUES (<VALUE_1>,...,<VALUE_N>) statements. The input sql does not start with '"
                                       + tokenInsert + "' sql=" + sql);

            }
            // The table name is the text between the prefix and the first "(", trimmed.
            int firstBracketIdx = sql.IndexOf('(', tokenInsert.Length);
            if (firstBracketIdx == -1) {
                throw new Exception("ERROR SqlInsertSplitter.ParseParams: this splitter can handle only INSERT INTO <TABLE_NAME> (<PARAM_1>,...,<PARAM_N>) VALUES (<VALUE_1>,...,<VALUE_N>) statements. Unable to find the first round bracket in sql=" + sql);
            }
            string tableName = sql.Substring(tokenInsert.Length, firstBracketIdx - tokenInsert.Length).Trim();
            if (String.IsNullOrEmpty(tableName)) {
                throw new Exception("ERROR SqlInsertSplitter.ParseParams: this splitter can handle only INSERT INTO <TABLE_NAME> (<PARAM_1>,...,<PARAM_N>) VALUES (<VALUE_1>,...,<VALUE_N>) statements. The table name is empty in sql=" + sql);
            }
            this._tableName = tableName;
        }

        /// <summary>
        /// The column names are the text between the first "(" and the first ")", split on commas
        /// and trimmed. The values span runs from just after the first "(" following a
        /// case-sensitive "VALUES" to the last ")" in the string. Every name is seeded with an
        /// empty value, so a column with no parsed value ends up as "".
        /// </summary>
        private void ParseParamNames(string sql, List<string> paramNameList, Dictionary<string, string> paramValueDict, out int valuesBracketOpen, out int valuesBracketClose) {
            valuesBracketOpen = 0;
            valuesBracketClose = 0;
            sql = sql.TrimEnd();
            int firstBracketOpen = sql.IndexOf('(');
            if (firstBracketOpen == -1) {
                throw new Exception("ERROR SqlInsertSplitter.ParseParamNames: sql syntax error, unable to find the first open bracket sql=" + sql);
            }
            int firstBracketClose = sql.IndexOf(')');
            if (firstBracketClose == -1) {
                throw new Exception("ERROR SqlInsertSplitter.ParseParamNames: sql syntax error, unable to find the first close bracket sql=" + sql);
            }
            int lastBracketClose = sql.LastIndexOf(')');
            if (lastBracketClose == -1) {
                throw new Exception("ERROR SqlInsertSplitter.ParseParamNames: sql syntax error,  unable to find the last close bracket sql=" + sql);
            }
            int tokenValuesIdx = sql.IndexOf("VALUES");
            if (tokenValuesIdx == -1) {
                throw new Exception("ERROR SqlInsertSplitter.ParseParamNames: sql syntax error,  unable to find the keyword VALUES sql=" + sql);
            }
            tokenValuesIdx += 6;
            int secondBracketOpen = sql.IndexOf('(', tokenValuesIdx);
            if (secondBracketOpen == -1) {
                throw new Exception("ERROR SqlInsertSplitter.ParseParamNames: sql syntax error,  unable to find the second open bracket sql=" + sql);
            }
            secondBracketOpen++;
            int startParentesi = firstBracketOpen + 1;
            int length = firstBracketClose - firstBracketOpen - 1;
            if (startParentesi + length > sql.Length) {
                throw new Exception("ERROR SqlInsertSplitter.ParseParamNames: sql syntax error,  unable to parse the param names sql=" + sql);
            }
            string[] chunks = sql.Substring(startParentesi, length).Split(',');
            if (chunks == null || chunks.Length == 0) {
                throw new Exception("ERROR SqlInsertSplitter.ParseParamNames: sql syntax error,  param names not found sql=" + sql);
            }
            paramNameList.AddRange(chunks.Select(a => a.Trim()));
            paramNameList.ForEach(key => paramValueDict[key] = "");
            valuesBracketOpen = secondBracketOpen;
            valuesBracketClose = lastBracketClose;
        }

        /// <summary>
        /// Walks the values span character by character and stores each finished token under the
        /// column at the same position. A comma or the final ")" ends a value, and leading spaces
        /// are dropped. A quote copies a whole string literal, embedded commas included, and a
        /// token that has become exactly "TO_DATE" copies through its closing bracket. Spaces
        /// inside a value after its first character are kept.
        /// </summary>
        private void ParseParamsValues(string sql, int valuesBracketOpen, int valuesBracketClose, List<string> paramNameList, Dictionary<string, string> paramValueDict) {
            bool canWriteChars = false;
            string token = "";
            int paramCounter = 0;
            for (int i = valuesBracketOpen; i < sql.Length; i++) {
                char c = sql[i];
                // This checks the position before the character, so the closing bracket itself
                // never becomes part of the last value.
                if (i == valuesBracketClose) {
                    //parametro finito in corrispondenza di )
                    paramValueDict[paramNameList[paramCounter]] = token;
                    paramCounter++;
                    continue;
                }
                if (c == ',') {
                    //parametro finito in corrispondenza della virgola
                    paramValueDict[paramNameList[paramCounter]] = token;
                    paramCounter++;
                    canWriteChars = false;
                    token = "";
                    continue;
                }
                if (!canWriteChars && c == ' ') {
                    //ho trovato uno spazio all'inizio di un parametro, salto
                    continue;
                }
                if (c == '\'') {
                    //apice fa entrare in loop che carica qualsiasi stringa anche con virgole!
                    ParseString(sql, ref c, ref i, ref token);
                    canWriteChars = false;
                    continue;
                }
                // Reached on the character after the E, normally "(", so
                // "TO_DATE('01/02/2020','DD/MM/YYYY')" is copied whole and its inner comma does
                // not end the value.
                if (token == "TO_DATE") {
                    // se è una data vado avanti finchè non trovo la parentesi che chiude
                    ParseDate(sql, ref i, ref token);
                    canWriteChars = false;
                    continue;
                }
                //ho trovato un carattere diverso da apici e scrivo 
                canWriteChars = true;
                token += c;
            }
        }

        /// <summary>
        /// Appends characters from position i up to and including the first ")". It then steps i
        /// back one so the caller's loop increment lands just past that bracket.
        /// </summary>
        private void ParseDate(string sql, ref int i, ref string token) {
            char c;
            do {
                if (i > sql.Length - 1) {
                    throw new Exception("ERROR SqlInsertSplitter.ParseDate: reached the end of the string sql=" + sql);
                }
                c = sql[i];
                token += c;
                i++;
            } while (c != ')');
            i--;
        }

        /// <summary>
        /// Starts on an opening quote and copies up to the quote that closes the literal. A quote
        /// followed by another quote is kept as an escaped pair, so 'it''s' is copied whole. On
        /// return c and i are on the closing quote.
        /// </summary>
        private void ParseString(string sql, ref char c, ref int i, ref string token) {
            token += c;
            bool conditionToPreventTermination = false;
            int apiciCounter = 0;
            do {
                conditionToPreventTermination = false;
                i++;
                c = sql[i];
                token += c;
                if (c == '\'') {
                    if (sql[i + 1] == '\'') {
                        //doppio apice
                        apiciCounter++;
                        conditionToPreventTermination = true;
                    }
                    else if (apiciCounter % 2 != 0) {
                        apiciCounter++;
                        conditionToPreventTermination = true;
                    }
                }
            } while (c != '\'' || conditionToPreventTermination);
        }

        /// <summary>
        /// The excluded columns are dropped from both lists, so the names and values stay paired in
        /// their original order.
        /// </summary>
        private string BuildInsertString(List<string> paramNameList, Dictionary<string, string> paramValueDict, List<string> paramsToExclude) {
            string parameterNames = WriteParamNames(paramNameList, paramValueDict, paramsToExclude);
            string parameterValues = WriteParamValues(paramNameList, paramValueDict, paramsToExclude);
            string sqlOut = "INSERT INTO " + this._tableName + "(" + parameterNames + ") VALUES (" + parameterValues + ")";
            return sqlOut;
        }

        //update idx set fulltext = fulltext || 'aggiunta' where id=26410898
        private List<string> BuildUpdateStrings(List<string> paramNameList, Dictionary<string, string> paramValueDict, List<string> longestParamNameList, int maxLength) {
            // Only the length of this template string is used. It reserves room for the UPDATE
            // wrapper around each appended piece.
            string pseudoSql = "UPDATE {_tableName} SET X012345678901234567890X = X012345678901234567890X || 'VALUETOCONCAT' WHERE ID = 987654321";
            int maxValueLenght = maxLength - pseudoSql.Length * 2;

            List<string> sqlList = new List<string>();
            foreach (string longParameter in longestParamNameList) {
                foreach (var singleUpdateValue in SplitParam(paramValueDict[longParameter], maxValueLenght)) {
                    // Each piece is appended with the || operator to the column's current content.
                    // The row is matched through the value parsed for a column named exactly "id";
                    // without one the lookup throws and GetMultipleSqls returns null.
                    sqlList.Add("UPDATE " + this._tableName + " SET " + longParameter + " = " + longParameter + " || " + singleUpdateValue + " WHERE ID = " + paramValueDict["id"]);
                }
            }

            return sqlList;
        }

        /// <summary>
        /// Drops the longest values first until the estimate fits. Ties in length go to the key
        /// that sorts last, because the ascending order is reversed. For example, with a
        /// 5000-character statement, a limit of 4000 and values of 1500 and 300 characters, only
        /// the 1500 one is excluded, leaving an estimate of 3500. The estimate subtracts only the
        /// value lengths, not the column names or commas.
        /// </summary>
        private string[] GenerateSqlStatements(string sql, List<string> paramNameList, Dictionary<string, string> paramValueDict, int maxLength = 4000) {
            int sqlLenght = sql.Length;
            var paramOrdered = paramValueDict.OrderBy(i => i.Value.Length).ThenBy(i => i.Key).Reverse();

            List<string> paramsToExclude = new List<string>();
            foreach (KeyValuePair<string, string> keyValue in paramOrdered) {
                if (sqlLenght <= maxLength) {
                    break;
                }
                paramsToExclude.Add(keyValue.Key);
                sqlLenght = sqlLenght - keyValue.Value.Length;
            }
            List<string> sqlList = new List<string>();
            sqlList.Add(BuildInsertString(paramNameList, paramValueDict, paramsToExclude));
            sqlList.AddRange(BuildUpdateStrings(paramNameList, paramValueDict, paramsToExclude, maxLength));
            return sqlList.ToArray();
        }

        /// <summary>
        /// Cuts one quoted literal into pieces that are each valid quoted literals. For the value
        /// 'abcdefgh' (10 characters with quotes) and a limit of 4, the cut starts at index 3 and
        /// the pieces are 'ab', 'cdef' and 'gh'. The first piece keeps the original opening quote
        /// and gets a closing one. Middle pieces get both quotes, and the last keeps the original
        /// closing quote. Pieces can therefore be up to two characters longer than the limit.
        /// </summary>
        private string[] SplitParam(string paramValue, int maxSplitLenght) {
            //limite massimo di ogni stringa
            if (paramValue.Length <= maxSplitLenght) {
                return new string[] { paramValue };
            }
            List<string> myList = new List<string>();
            bool endOfString = true;
            int startSplit = 0;
            int i = maxSplitLenght - 1; // cerca a partire dal maxlenght
            while (true) {
                if (i > paramValue.Length - 1) {
                    throw new Exception("ERROR SqlInsertSplitter.SplitParam: sql syntax error, reached max lenght longParamValue=" + paramValue);
                }
                char c = paramValue[i];
                i++;
                // A cut position on a quote is moved forward, so an escaped '' pair is never split
                // apart.
                if (c == '\'') {
                    // non si spezza in corrispondenza di un apice
                    continue;
                }
                i--;
                string subString = "";
                if (startSplit == 0) {
                    subString = paramValue.Substring(startSplit, i - startSplit);
                    subString += "'";
                }
                else {
                    subString = "'";
                    subString += paramValue.Substring(startSplit, i - startSplit);
                    subString += "'";
                }
                myList.Add(subString);
                //rimpostazioni per metterle nella lista
                startSplit = i;
                i += maxSplitLenght;
                // Once the next cut would reach the last character or beyond, the remainder
                // becomes the final piece and the loop ends.
                if (i >= paramValue.Length - 1) {
                    i = paramValue.Length;
                    subString = "'";
                    subString += paramValue.Substring(startSplit, i - startSplit);
                    myList.Add(subString);
                    endOfString = false;
                }
                if (!endOfString) {
                    break;
                }
            }
            string[] resStrings = myList.ToArray();
            return resStrings;
        }

        private string WriteParamNames(List<string> paramNameList, Dictionary<string, string> paramValueDict, List<string> paramsToExclude) {
            //conidizione di paramNames, non li voglio tutti quindi non lo ciclo
            List<string> result = paramNameList.Except(paramsToExclude).ToList();
            return string.Join(",", result.ToList());
        }

        private string WriteParamValues(List<string> paramNameList, Dictionary<string, string> paramValueDict, List<string> paramsToExclude) {
            List<string> paramValues = new List<string>();
            // Uses the same exclusion as WriteParamNames, so the value list stays aligned with the
            // name list.
            List<string> paramNamesAfterExclusion = paramNameList.Except(paramsToExclude).ToList();
            foreach (string paramName in paramNamesAfterExclusion) {
                string paramValue = paramValueDict[paramName];
                paramValues.Add(paramValue);
            }
            return string.Join(",", paramValues.ToList());
        }

    }

}
