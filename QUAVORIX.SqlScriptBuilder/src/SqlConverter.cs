/*
 * Reads a SQL script line by line and turns each recognized statement into an object appended to
 * an ordered piece list, then writes that list as an XML database description. ParseSqlFile must
 * run before CreateXmlFile, because it resets and fills the two shared collections: the pieces and
 * the sequence cache sizes. Each statement is gathered by ExtractStatement, classified by
 * CheckStatement on its first line, split into tokens and handed to a parser for tables, fields,
 * constraints, ALTER TABLE, indexes or column comments. Other known statements are kept as raw SQL
 * text. Later statements can change earlier pieces, because indexes and comments are attached to
 * tables parsed before them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using QUAVORIX.SqlScriptBuilder.XmlDataClasses;

namespace QUAVORIX.SqlScriptBuilder
{
    public class SqlConverter
    {
        /// <summary>
        /// Output in file order. It holds Table, AlterTable, Index, SqlStatement and CommentLine
        /// objects, and CreateXmlFile skips any other type.
        /// </summary>
        private List<object> _pieces;
        /// <summary>
        /// Maps a lower-case sequence name to its CACHE value; ParseTable reads it to find a
        /// table's sequence cache.
        /// </summary>
        private Dictionary<string, int> _sequences;

        /// <summary>
        /// Parses the file at path source and replaces any earlier result; statements the parser
        /// does not recognize are only traced, not stored.
        /// </summary>
        public void ParseSqlFile(string source)
        {
            // Both collections are reset on every call, so a second parse discards the previous
            // pieces and sequences.
            _pieces = new List<object>();
            _sequences = new Dictionary<string, int>();

            // The script is decoded with code page 1252, the same encoding CreateXmlFile uses for
            // its output.
            using (var r = new StreamReader(source, Encoding.GetEncoding(1252)))
            {
                string firstLine;
                while ((firstLine = r.ReadLine()) != null)
                {
                    string line = firstLine.TrimEnd();

                    string uline = line.TrimStart().ToUpper();
                    // The prefix test runs on the upper-cased, left-trimmed line, so any line that
                    // begins with SET, SHOW or SPOOL, in any letter case, is dropped along with
                    // blank lines.
                    if ((uline == "") || uline.StartsWith("SET") || uline.StartsWith("SHOW") || uline.StartsWith("SPOOL")) continue;
                    if (uline.StartsWith("/*"))
                    {   // MULTI LINE COMMENT
                        string theComment = line + "\n";
                        // Reads further lines until one contains the closing marker; a comment
                        // closed on its first line is stored at once as a single CommentLine.
                        while (!line.Contains("*/"))
                        {
                            line = r.ReadLine();
                            theComment += line + "\n";
                            if (line == null) break;
                        }
                        theComment = theComment.Trim();
                        _pieces.Add(new QUAVORIX.SqlScriptBuilder.XmlDataClasses.CommentLine(theComment));
                        continue;
                    }
                    else if (uline.StartsWith("--"))
                    {   // SINGLE LINE COMMENT
                        // Only single-line comments starting with '-- 4' are kept, from the '4'
                        // onward, in upper case and padded with one space on each side; all other
                        // '--' lines are dropped.
                        if (uline.StartsWith("-- 4"))
                            _pieces.Add(new QUAVORIX.SqlScriptBuilder.XmlDataClasses.CommentLine(" " + uline.Substring(3) + " "));
                        continue;
                    }

                    // Reads on until the statement terminator; stmt keeps the raw lines, while the
                    // tokens below are built from those lines joined by spaces.
                    List<string> stmt = ExtractStatement(line, r);

                    // The capturing group keeps commas, parentheses and spaces as separate tokens;
                    // for example 'x NUMBER(10,2),' splits into x, NUMBER, (, 10, ',', 2, ), ','.
                    // Spaces trim to empty strings, which the loop removes.
                    var reg = new Regex(@"([\,\(\)\ ])");
                    // split statement into tokens
                    var tokens = new List<string>(reg.Split(String.Join(" ", stmt.ToArray())));
                    // remove empty entries
                    for (int i = tokens.Count - 1; i >= 0; i--)
                    {
                        tokens[i] = tokens[i].Trim();
                        if (tokens[i] == "") tokens.RemoveAt(i);
                    }

                    // A line holding only ';' gives an empty statement, which is skipped here.
                    if (stmt.Count == 0) continue;

                    // Branches are tried in this order, and CheckStatement only tests that each
                    // keyword appears as a word somewhere on the first line, so the earliest
                    // matching branch wins.
                    if (CheckStatement(stmt, "CREATE", "SEQUENCE"))
                    {
                        // A sequence without a CACHE clause is recorded with cache size 1;
                        // tokens[2] is the sequence name.
                        int cache = 1;
                        for (int i = 3; i < tokens.Count; i++)
                        {
                            if (tokens[i].ToUpper() == "CACHE") cache = int.Parse(tokens[i + 1]);
                        }
                        // Dictionary.Add throws if the same sequence name is declared twice.
                        _sequences.Add(tokens[2].ToLower(), cache);
                    }
                    else if (CheckStatement(stmt, "CREATE", "TABLE"))
                    {
                        ParseTable(tokens);
                    }
                    else if (CheckStatement(stmt, "ALTER", "TABLE", "ADD"))
                    {
                        // After ALTER, TABLE, the name and ADD, a fifth token CONSTRAINT selects
                        // the constraint form; anything else is treated as an added column.
                        if ((tokens.Count > 4) && (tokens[4].ToUpper() == "CONSTRAINT"))
                            ParseAlterTable(tokens, AlterTable.AlterTableTypes.AddConstraint);
                        else
                            ParseAlterTable(tokens, AlterTable.AlterTableTypes.Add);
                    }
                    else if (CheckStatement(stmt, "ALTER", "TABLE", "MODIFY"))
                    {
                        ParseAlterTable(tokens, AlterTable.AlterTableTypes.Modify);
                    }
                    else if (CheckStatement(stmt, "ALTER", "TABLE", "DROP", "CONSTRAINT"))
                    {
                        ParseAlterTable(tokens, AlterTable.AlterTableTypes.DropConstraint);
                    }
                    else if (CheckStatement(stmt, "CREATE", "INDEX"))
                    {
                        ParseIndex(tokens); // create an index statement
                    }
                    else if (CheckStatement(stmt, "COMMENT", "ON"))
                    {
                        ParseCommentOn(stmt);
                    }
                    else if (CheckStatement(stmt, "CREATE", "TRIGGER"))
                    {
                        // Passing true marks the statement as Oracle-only, while the INSERT and
                        // UPDATE branches below keep their statements for every database type.
                        AddSimpleStatement(stmt, true);
                    }
                    else if (CheckStatement(stmt, "CREATE", "PROCEDURE"))
                    {
                        AddSimpleStatement(stmt, true);
                    }
                    else if (CheckStatement(stmt, "CREATE", "FUNCTION"))
                    {
                        AddSimpleStatement(stmt, true);
                    }
                    else if (CheckStatement(stmt, "INSERT", "INTO"))
                    {
                        AddSimpleStatement(stmt, false);
                    }
                    else if (CheckStatement(stmt, "UPDATE", "SET"))
                    {
                        AddSimpleStatement(stmt, false);
                    }
                    else if (CheckStatement(stmt, "DECLARE"))
                    {
                        AddSimpleStatement(stmt, true);
                    }
                    else if (CheckStatement(stmt, "COMMIT"))
                    {
                        AddSimpleStatement(stmt, true);
                    }
                    else
                    {
                        // An unmatched statement produces no piece, so it does not appear in the
                        // XML output.
                        Trace.TraceLine("Unknown statement: {0}", String.Join("\n", stmt.ToArray()));
                    }
                }
            }
        }

        /// <summary>
        /// Stores the statement lines joined by newlines as raw SQL; AllowedDatabases stays unset
        /// unless onlyOracle is true.
        /// </summary>
        private void AddSimpleStatement(List<string> stmt, bool onlyOracle)
        {
            var st = new QUAVORIX.SqlScriptBuilder.XmlDataClasses.SqlStatement();
            st.SqlText = String.Join("\n", stmt.ToArray());
            if (onlyOracle)
                st.AllowedDatabases = QUAVORIX.SqlScriptBuilder.XmlDataClasses.DbTypes.Oracle.ToString();
            _pieces.Add(st);
        }

        /// <summary>
        /// Expects tokens in the form 'CREATE TABLE name ( ... ) trailing', so the column list
        /// starts at index 4, and adds one Table piece. Every branch of the loop advances i,
        /// including the one that calls ExtractConstraint.
        /// </summary>
        private void ParseTable(List<string> tableTokens)
        {
            var table = new QUAVORIX.SqlScriptBuilder.XmlDataClasses.Table();
            table.Name = tableTokens[2].ToLower();
            // TryGetValue leaves 0 when no 'seq_<table>' sequence was declared earlier in the
            // script, and CreateXmlFile writes sequence-cache only for values above 0.
            _sequences.TryGetValue("seq_" + table.Name, out table.SequenceCache);

            // parse lines
            int i = 4;
            while (i < tableTokens.Count)
            {
                switch (tableTokens[i].ToUpper())
                {
                    // ExtractConstraint moves i past the constraint and stops at the next
                    // top-level ',' or ')'.
                    case "CONSTRAINT":
                        table.Constraints.Add(ExtractConstraint(table, null, tableTokens, ref i));
                        break;
                    case ",":
                        i++;
                        break;
                    // This is the closing parenthesis of the column list: every token after it is
                    // joined into one Oracle-only extra.
                    case ")":
                        {
                            i++;
                            if (i >= tableTokens.Count) break;
                            string extra = "";
                            while (i < tableTokens.Count)
                            {
                                string xtoken = tableTokens[i++];
                                extra += xtoken + " ";
                            }
                            table.Extras.Add(new QUAVORIX.SqlScriptBuilder.XmlDataClasses.Extra
                            {
                                AllowedDatabases = QUAVORIX.SqlScriptBuilder.XmlDataClasses.DbTypes.Oracle.ToString(),
                                ExtraText = extra.Trim()
                            });
                            break;
                        }
                    default:
                        {
                            var fieldTokens = new List<string>();
                            int balance = 0;
                            // Collects one column definition up to a top-level ',' or ')'; balance
                            // counts open parentheses, so 'NUMBER ( 10 , 2 )' stays inside the
                            // field.
                            while ((i < tableTokens.Count) && ((balance > 0) || (tableTokens[i] != ",") && (tableTokens[i] != ")")))
                            {
                                string fieldToken = tableTokens[i++];
                                fieldTokens.Add(fieldToken);

                                if (fieldToken == "(")
                                    balance++;
                                else if (fieldToken == ")")
                                    balance--;
                            }
                            ParseField(table, fieldTokens);
                            break;
                        }
                }
            }

            // primary key constraint may have no name, but at issues if there is more than one constraint
            bool unitqueConstraintFound = false;
            // The flag is shared by both loops, so only the first unique constraint found
            // (table-level before column-level) loses its name, while every primary key constraint
            // does.
            foreach (var c in table.Constraints)
            {
                if (c.IsUnique && !unitqueConstraintFound)
                {
                    c.Name = "";
                    unitqueConstraintFound = true;
                }
                if (c.IsPrimaryKey)
                    c.Name = "";
            }
            foreach (var f in table.Fields)
            {
                foreach (var c in f.Constraints)
                {
                    if (c.IsUnique && !unitqueConstraintFound)
                    {
                        c.Name = "";
                        unitqueConstraintFound = true;
                    }
                    if (c.IsPrimaryKey)
                        c.Name = "";
                }
            }
            _pieces.Add(table);
        }

        /// <summary>
        /// Builds a Field from the tokens of one column definition in this order: name, type,
        /// optional size, DEFAULT, NULL or NOT NULL, then constraints. It consumes tokens from the
        /// front of the list as it goes and traces any leftovers.
        /// </summary>
        private void ParseField(QUAVORIX.SqlScriptBuilder.XmlDataClasses.Table table, List<string> tokens)
        {
            var field = new QUAVORIX.SqlScriptBuilder.XmlDataClasses.Field(table);

            int i = 0;
            field.Name = tokens[i++].ToLower();
            field.Type = tokens[i++].ToUpper();
            field.Size = "";
            // The size tokens are joined without separators, so '( 10 , 2 )' gives '10,2', the
            // form the mappings below compare against.
            if (tokens.Count > i && tokens[i] == "(")
            {
                i++;
                while (tokens[i] != ")")
                {
                    field.Size += tokens[i++];
                }
                i++;
            }

            // mapping type
            if (field.Type == "NUMBER" && field.Size == "9")
            {
                // NUMBER ( 9 ) arrives here with Size "9" and is written as INTEGER with no size.
                field.Type = "INTEGER";
                field.Size = "";
            }
            if (field.Type == "NUMBER" && field.Size == "18")
            {
                field.Type = "BIGINT";
                field.Size = "";
            }
            // Only NUMERIC with one of these three precisions becomes MONEY; NUMBER with the same
            // precision keeps its type.
            if (field.Type == "NUMERIC" && (field.Size == "10,2"
                || field.Size == "12,2" || field.Size == "15,3"))
            {
                field.Type = "MONEY";
                field.Size = "";
            }

            // Drops the name, type and size tokens so that each following clause can be tested at
            // tokens[0].
            tokens.RemoveRange(0, i);

            // The default runs until NOT or CONSTRAINT. A '(' attaches to the previous token, and
            // a ',' or ')' attaches and adds a space, so 'nvl ( a , b )' becomes 'nvl(a, b)'.
            if (tokens.Count > 0 && tokens[0].ToUpper() == "DEFAULT")
            {
                field.Default = "";
                int j = 1;
                while (j < tokens.Count && tokens[j].ToUpper() != "NOT" && tokens[j].ToUpper() != "CONSTRAINT")
                {
                    var s = tokens[j++];
                    switch (s)
                    {
                        case "(":
                            field.Default = field.Default.TrimEnd() + s;
                            break;
                        case ",":
                        case ")":
                            field.Default = field.Default.TrimEnd() + s + " ";
                            break;
                        default:
                            // Only the exact lower-case spelling to_date is upper-cased.
                            if (s == "to_date")
                                s = s.ToUpper();
                            field.Default += s + " ";
                            break;
                    }
                }
                field.Default = field.Default.TrimEnd();
                tokens.RemoveRange(0, j);
            }

            if (tokens.Count > 0)
            {
                // NOT NULL sets both flags; a plain NULL only marks nullability as given and
                // leaves NotNull false.
                if (tokens[0].ToUpper() == "NOT" && tokens[1].ToUpper() == "NULL")
                {
                    field.NotNullSpecified = true;
                    field.NotNull = true;
                    tokens.RemoveRange(0, 2);
                }
                else if (tokens[0].ToUpper() == "NULL")
                {
                    field.NotNullSpecified = true;
                    tokens.RemoveRange(0, 1);
                }
            }

            // consumedCount starts at 0, the index of CONSTRAINT, and on return equals the number
            // of tokens that constraint used.
            while (tokens.Count > 0 && tokens[0].ToUpper() == "CONSTRAINT")
            {
                int consumedCount = 0;

                var constraint = ExtractConstraint(null, field, tokens, ref consumedCount);
                field.Constraints.Add(constraint);

                tokens.RemoveRange(0, consumedCount);
            }

            // This runs before the loop below, so a DATE column becomes DATETIME unless a 'dat_'
            // constraint turns it back into DATE.
            if (field.Type == "DATE")
                field.Type = "DATETIME";

            if (field.Type == "TIMESTAMP")
                field.Size = "";

            // date constrainst and boolean converter
            for (int i2 = field.Constraints.Count - 1; i2 >= 0; i2--)
            {
                // Constraints whose names start with 'dat_' or 'bit_' only carry the column type
                // and are removed; the reverse loop keeps RemoveAt from skipping entries.
                var cname = field.Constraints[i2].Name.ToLower();
                if (cname.StartsWith("dat_"))
                {
                    field.Type = "DATE";
                    field.Size = "";
                    field.Constraints.RemoveAt(i2);
                }
                else if (cname.StartsWith("bit_"))
                {
                    field.Type = "BOOL";
                    field.Size = "";
                    field.Constraints.RemoveAt(i2);
                }
            }

            // The field is added even when some tokens were not processed.
            table.Fields.Add(field);

            if (tokens.Count > 0)
                Trace.TraceLine("table " + table.Name + ", field " + field.Name + ", not processed tokens '" + String.Join(" ", tokens.ToArray()) + "'");
        }

        /// <summary>
        /// Reads one 'CONSTRAINT name type conditions [USING ...]', starting with ct at the
        /// CONSTRAINT token, and leaves ct at the first token it did not use. ownerTable is used
        /// when it is not null; otherwise ownerField is used.
        /// </summary>
        private QUAVORIX.SqlScriptBuilder.XmlDataClasses.Constraint ExtractConstraint(QUAVORIX.SqlScriptBuilder.XmlDataClasses.Table ownerTable, QUAVORIX.SqlScriptBuilder.XmlDataClasses.Field ownerField, List<string> tokens, ref int ct)
        {
            ct++;

            var constraint = ownerTable != null ? new Constraint(ownerTable) : new Constraint(ownerField);
            constraint.Name = tokens[ct++].ToLower();
            // The test counts the whole list, not the tokens left after ct; a list of just
            // 'CONSTRAINT name', as in DROP CONSTRAINT, yields a constraint with only a name.
            if (tokens.Count > 2)
            {
                // map constraint type
                constraint.Type = tokens[ct++].ToUpper();
                // PRIMARY takes the next token as well, giving for example 'PRIMARY KEY'.
                if (constraint.Type == "PRIMARY")
                    constraint.Type = constraint.Type + " " + tokens[ct++];

                constraint.Conditions = "";
                string lastsym = "";
                int balance = 0;
                // Conditions end at a top-level ')', the next CONSTRAINT or USING. Tokens are
                // rejoined with spacing rules, so 'CHECK ( a IN ( 1 , 2 ) )' gives type CHECK and
                // conditions '(a IN (1, 2))'.
                while ((ct < tokens.Count) && ((balance > 0) || (tokens[ct] != ")") && (tokens[ct].ToUpper() != "CONSTRAINT") && (tokens[ct].ToUpper() != "USING")))
                {
                    string s = tokens[ct++];
                    string sLower = s.ToLower();
                    if (sLower == "or" || sLower == "and" || sLower == "in")
                        s = s.ToUpper();

                    switch (s)
                    {
                        case "(":
                            // After OR, AND or IN the space before '(' is kept; anywhere else '('
                            // is attached to the preceding text.
                            if (lastsym == "OR" || lastsym == "AND" || lastsym == "IN")
                                constraint.Conditions += s;
                            else
                                constraint.Conditions = constraint.Conditions.TrimEnd() + s;
                            balance++;
                            break;
                        case ")":
                            balance--;
                            constraint.Conditions = constraint.Conditions.TrimEnd() + s + " ";
                            break;
                        case ",":
                            constraint.Conditions = constraint.Conditions.TrimEnd() + s + " ";
                            break;
                        default:
                            constraint.Conditions += s + " ";
                            break;
                    }
                    lastsym = s;
                }
                constraint.Conditions = constraint.Conditions.Trim();

                // trailing list of extras
                if ((ct < tokens.Count) && (tokens[ct].ToUpper() == "USING"))
                {
                    // Everything from USING up to a top-level ')' or the next CONSTRAINT is stored
                    // as written, as one Oracle-only extra.
                    string extra = "";
                    balance = 0;
                    while ((ct < tokens.Count) && ((balance > 0) || (tokens[ct] != ")") && (tokens[ct].ToUpper() != "CONSTRAINT")))
                    {
                        var s = tokens[ct++];
                        extra += s + " ";
                        if (s == "(") balance++;
                        else if (s == ")") balance--;
                    }
                    constraint.Extras.Add(
                        new QUAVORIX.SqlScriptBuilder.XmlDataClasses.Extra()
                        {
                            AllowedDatabases = QUAVORIX.SqlScriptBuilder.XmlDataClasses.DbTypes.Oracle.ToString(),
                            ExtraText = extra.Trim()
                        });
                }

                // primary key constraint may have no name
                if (constraint.IsPrimaryKey)
                    constraint.Name = "";
            }
            // When called from ParseTable, ct now points at the ',' or ')' that follows the
            // constraint.
            return constraint;
        }
        
        /// <summary>
        /// Expects 'ALTER TABLE name ADD|MODIFY|DROP ...' and adds one AlterTable piece; unlike
        /// ParseTable, the table name is kept as written, without lower-casing.
        /// </summary>
        private void ParseAlterTable(List<string> tokens, AlterTable.AlterTableTypes alterType)
        {
            var newTable = new AlterTable(alterType);
            newTable.Table = new Table();
            newTable.Table.Name = tokens[2];
            // Removes the four leading tokens, leaving either 'CONSTRAINT name ...' or a column
            // definition for ParseField.
            tokens.RemoveRange(0, 4);

            if (alterType == AlterTable.AlterTableTypes.DropConstraint || alterType == AlterTable.AlterTableTypes.AddConstraint)
            {
                int i = 0;
                newTable.Table.Constraints.Add(ExtractConstraint(newTable.Table, null, tokens, ref i));
            }
            else
            {
                ParseField(newTable.Table, tokens);
            }
            _pieces.Add(newTable);
        }

        /// <summary>
        /// Expects 'CREATE [UNIQUE] INDEX name ON table ( columns ) trailing'. Removing UNIQUE lets
        /// both forms share the same positions: name at 2, table at 4 and the first column at 6.
        /// </summary>
        private void ParseIndex(List<string> tokens)
        {
            var newIndex = new Index();
            if ((tokens[1].ToUpper() == "UNIQUE"))
            {
                newIndex.Unique = true;
                tokens.RemoveAt(1);
            }
            string newIndex_TableName = tokens[4].ToLower();
            newIndex.Name = tokens[2].ToLower();

            // index fields
            int i = 6;
            newIndex.Fields = "";
            // Column tokens are joined with ', ' between them, so 'a , b' becomes 'a, b'; the loop
            // ends at the first ')'.
            while (tokens[i] != ")")
            {
                string stmtPart = tokens[i++];
                if (stmtPart == ",")
                    newIndex.Fields += stmtPart + " ";
                else
                    newIndex.Fields += stmtPart;
            }

            //and on trailing part
            i++;
            // Tokens after the column list become one Oracle-only extra.
            if (i < tokens.Count)
            {
                string extra = "";
                while (i < tokens.Count)
                {
                    string stmtPart = tokens[i++];
                    extra += stmtPart + " ";
                }
                newIndex.Extras.Add(new QUAVORIX.SqlScriptBuilder.XmlDataClasses.Extra()
                {
                    AllowedDatabases = QUAVORIX.SqlScriptBuilder.XmlDataClasses.DbTypes.Oracle.ToString(),
                    ExtraText = extra.Trim()
                });
            }

            // place to correect table
            bool placed = false;
            // The index is attached to the first earlier Table with the same lower-case name; if
            // there is none, it is kept as a standalone piece that names its table.
            foreach (var p in _pieces)
            {
                var x = p as Table;
                if (x != null && x.Name == newIndex_TableName)
                {
                    newIndex.TableName = x.Name;
                    x.Indexes.Add(newIndex);
                    placed = true;
                    break;
                }
            }
            if (!placed)
            {
                newIndex.TableName = newIndex_TableName;
                _pieces.Add(newIndex);
            }
        }

        /// <summary>
        /// Handles 'COMMENT ON TABLE t' or 'COMMENT ON COLUMN t.c', with the comment text on the
        /// following lines, and sets the comment on every matching Table or AlterTable piece
        /// already parsed.
        /// </summary>
        private void ParseCommentOn(List<string> stmt)
        {
            // The fourth word of the first line is the target, split at '.' into a table and an
            // optional column.
            var fields = stmt[0].Split(new[] {' ' }, StringSplitOptions.RemoveEmptyEntries)[3].ToLower().Split('.');
            stmt.RemoveAt(0);
            var comment = String.Join("\n", stmt.ToArray());
            comment = comment.Trim();
            // Drops the first and last character of the trimmed text, the characters enclosing the
            // literal; the statement's first line is not part of the text.
            comment = comment.Substring(1, comment.Length - 2);
            // comment
            foreach (var p in _pieces)
            {
                Table t = p as Table;
                if (t == null)
                {
                    AlterTable a = p as AlterTable;
                    if (a != null)
                        t = a.Table;
                }
                if (t != null)
                {
                    // A table comment applies when no column part was given; for a column, only
                    // the first field with that name in each matching piece is set.
                    if (t.Name == fields[0])
                    {
                        if (fields.Length == 1)
                        {
                            t.Comment = comment;
                        }
                        else
                        {
                            foreach (var f in t.Fields)
                            {
                                if (f.Name == fields[1])
                                {
                                    f.Comment = comment;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Collects the lines of one statement, starting with line, and removes trailing semicolons
        /// from the last line. Procedures, functions, triggers and DECLARE blocks end at a line
        /// reading '/', and all other statements end at a line ending with ';'.
        /// </summary>
        private List<string> ExtractStatement(string line, StreamReader r)
        {
            var stmt = new List<string>();

            // PROCEDURE, FUNCTION and TRIGGER count at any word position after the first; DECLARE
            // counts only as the first word.
            var words = line.ToUpper().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // procedure, function and triggers are multiline and ends with "/"
            bool multiline = Array.IndexOf(words, "PROCEDURE") > 0 || Array.IndexOf(words, "FUNCTION") > 0 ||
                          Array.IndexOf(words, "TRIGGER") > 0 || Array.IndexOf(words, "DECLARE") == 0;
            while (((multiline == false) && (!line.TrimEnd().EndsWith(";"))) || ((multiline == true) && (line.Trim() != "/")))
            {
                stmt.Add(line);
                line = r.ReadLine();
                // At end of file the ';' sentinel stops the loop and keeps the sentinel from being
                // added as a line.
                if (line == null)
                {
                    line = ";";
                    break;
                }
            }
            if (line != ";") stmt.Add(line.TrimEnd(';'));
            // A block closed by a line that is exactly '/' keeps that '/' and gets a SHOW ERRORS
            // line after it.
            if (line == "/") stmt.Add("SHOW ERRORS");
            return stmt;
        }

        /// <summary>
        /// Returns true when every keyword is a whole space-separated word of the upper-cased first
        /// line, in any order and position; stmt must not be empty.
        /// </summary>
        private bool CheckStatement(List<string> stmt, params string[] keywords)
        {
            var words = stmt[0].ToUpper().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var k in keywords)
            {
                if (Array.IndexOf(words, k) < 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Save result to XML file
        /// </summary>
        public void CreateXmlFile(string fileName)
        {
            // The writer is closed both on success and when an exception occurs.
            var w = new XmlTextWriter(fileName, Encoding.GetEncoding(1252));
            // Writes the root 'database' element, then one element per piece in parse order;
            // sequence caches, comments, conditions and extras are written only when present.
            try
            {
            w.Formatting = Formatting.Indented;
            w.Indentation = 2;
            w.WriteStartElement("database");
            foreach (var i in _pieces)
            {
                var t = i as Table;
                if (t != null)
                {
                    w.WriteStartElement("table");
                    w.WriteAttributeString("name", t.Name);
                    if (t.SequenceCache > 0)
                        w.WriteAttributeString("sequence-cache", t.SequenceCache.ToString());
                    if(!String.IsNullOrEmpty(t.Comment))
                    {
                        w.WriteStartElement("comment");
                        w.WriteString(t.Comment);
                        w.WriteEndElement();
                    }
                    // fields
                    foreach (var f in t.Fields)
                    {
                        WriteFieldDefinition(w, f);
                    }

                    // table constraints
                    foreach (var c in t.Constraints)
                    {
                        w.WriteStartElement("constraint");
                        w.WriteAttributeString("type", c.Type);
                        w.WriteAttributeString("name", c.Name);
                        if (!String.IsNullOrEmpty(c.Conditions))
                            w.WriteAttributeString("conditions", c.Conditions);

                        // constraint extras
                        foreach (var x in c.Extras)
                        {
                            w.WriteStartElement("extra");
                            w.WriteAttributeString("db-type", x.AllowedDatabases);
                            w.WriteString(x.ExtraText);
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }

                    // indexes
                    foreach (var ind in t.Indexes)
                    {
                        w.WriteStartElement("index");
                        w.WriteAttributeString("name", ind.Name);
                        if (ind.Unique)
                            w.WriteAttributeString("unique", "true");
                        w.WriteAttributeString("fields", ind.Fields);
                        // index extras
                        foreach (var x in ind.Extras)
                        {
                            w.WriteStartElement("extra");
                            w.WriteAttributeString("db-type", x.AllowedDatabases);
                            w.WriteString(x.ExtraText);
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }

                    // table extras
                    foreach (var x in t.Extras)
                    {
                        w.WriteStartElement("extra");
                        w.WriteAttributeString("db-type", x.AllowedDatabases);
                        w.WriteString(x.ExtraText);
                        w.WriteEndElement();
                    }

                    w.WriteEndElement();
                }
                else 
                {
                    var a = i as AlterTable;
                    if (a != null)
                    {
                        // Each AlterTableTypes value gets its own element name, and the element
                        // body lists the parsed fields and constraints.
                        switch (a.AlterType)
                        {
                            case AlterTable.AlterTableTypes.Add:
                                w.WriteStartElement("alter-table-add");
                                break;
                            case AlterTable.AlterTableTypes.Modify:
                                w.WriteStartElement("alter-table-modify");
                                break;
                            case AlterTable.AlterTableTypes.DropConstraint:
                                w.WriteStartElement("alter-table-dropconstraint");
                                break;
                            case AlterTable.AlterTableTypes.AddConstraint:
                                w.WriteStartElement("alter-table-addconstraint");
                                break;
                        }
                        w.WriteAttributeString("name", a.Table.Name);

                        // fields
                        foreach (var f in a.Table.Fields)
                        {
                            WriteFieldDefinition(w, f);
                        }

                        // table constraints
                        foreach (var c in a.Table.Constraints)
                        {
                            w.WriteStartElement("constraint");
                            w.WriteAttributeString("name", c.Name);
                            // A dropped constraint is written by name only; type and conditions
                            // are written only for an added constraint.
                            if (a.AlterType == AlterTable.AlterTableTypes.AddConstraint)
                            {
                                w.WriteAttributeString("type", c.Type);
                                if (!String.IsNullOrEmpty(c.Conditions))
                                    w.WriteAttributeString("conditions", c.Conditions);
                            }
                            w.WriteEndElement();
                        }

                        w.WriteEndElement();
                    }
                    else 
                    {
                        var ind = i as Index;
                        if (ind != null)
                        {
                            // Only indexes that found no earlier table reach this point, and their
                            // table is given in table-name.
                            w.WriteStartElement("index");
                            w.WriteAttributeString("table-name", ind.TableName);
                            w.WriteAttributeString("name", ind.Name);
                            if (ind.Unique)
                                w.WriteAttributeString("unique", "true");
                            w.WriteAttributeString("fields", ind.Fields);

                            // index extras
                            foreach (var x in ind.Extras)
                            {
                                w.WriteStartElement("extra");
                                w.WriteAttributeString("db-type", x.AllowedDatabases);
                                w.WriteString(x.ExtraText);
                                w.WriteEndElement();
                            }
                            w.WriteEndElement();
                        }
                        else 
                        {
                            var st = i as SqlStatement;
                            if (st != null)
                            {
                                w.WriteStartElement("sql-statement");
                                if (!String.IsNullOrEmpty(st.AllowedDatabases))
                                    w.WriteAttributeString("db-type", st.AllowedDatabases);
                                w.WriteString("\n");
                                // The SQL text goes into a CDATA section framed by newlines, so
                                // characters such as '<' are kept as written.
                                w.WriteCData("\n" + st.SqlText + "\n");
                                w.WriteString("\n");
                                w.WriteEndElement();
                            }
                            else
                            {
                                var cl = i as CommentLine;
                                if (cl != null)
                                {
                                    // XML comments may not contain '--' or end with '-', so a
                                    // space is inserted after every '-' that is followed by '-' or
                                    // ends the text; for example 'a--' becomes 'a- - '. The
                                    // unchanged text is also written as a comment element.
                                    w.WriteComment(Regex.Replace(cl.Comment, "-(?=-|$)", "- "));
                                    w.WriteStartElement("comment");
                                    w.WriteString(cl.Comment);
                                    w.WriteEndElement();
                                }
                            }
                        }
                    }
                }
            }
            w.WriteEndElement();
            }
            finally
            {
                w.Close();
            }
        }

        /// <summary>
        /// Writes one field element; size and default are omitted when empty, and notnull is
        /// omitted when nullability was not given.
        /// </summary>
        private void WriteFieldDefinition(XmlTextWriter w, QUAVORIX.SqlScriptBuilder.XmlDataClasses.Field field)
        {
            w.WriteStartElement("field");

            w.WriteAttributeString("type", field.Type);
            w.WriteAttributeString("name", field.Name);

            if (!String.IsNullOrEmpty(field.Size))
                w.WriteAttributeString("size", field.Size);

            // Primary key fields never get a notnull attribute.
            if ((!field.IsPrimaryKey) && field.NotNullSpecified)
                w.WriteAttributeString("notnull", field.NotNull ? "true" : "false");
            if (!String.IsNullOrEmpty(field.Default)) // Add Default to XML
                w.WriteAttributeString("default", field.Default);

            foreach (var c in field.Constraints)
            {
                // The conditions are compared in the form ExtractConstraint builds, so a column
                // check written 'CHECK ( id > 0 )' is stored as '(id > 0)' and skipped on a
                // primary key field.
                if ((field.IsPrimaryKey) && (c.Type == "CHECK") && (c.Conditions.ToUpper() == @"(ID > 0)"))
                    continue; // skip automatic generated constraint for primary key
                w.WriteStartElement("constraint");
                w.WriteAttributeString("type", c.Type);
                w.WriteAttributeString("name", c.Name);
                if (!String.IsNullOrEmpty(c.Conditions))
                    w.WriteAttributeString("conditions", c.Conditions);

                // constraint extras
                foreach (var x in c.Extras)
                {
                    w.WriteStartElement("extra");
                    w.WriteAttributeString("db-type", x.AllowedDatabases);
                    w.WriteString(x.ExtraText);
                    w.WriteEndElement();
                }

                w.WriteEndElement();
            }

            if (!String.IsNullOrEmpty(field.Comment))
            {
                w.WriteStartElement("comment");
                // Each line of the comment is written as text, with an empty BR element between
                // lines.
                var limes = field.Comment.Split('\n');
                for (int i = 0; i < limes.Length; i++)
                {
                    w.WriteString(limes[i]);
                    if (i < limes.Length - 1)
                    {
                        w.WriteStartElement("BR");
                        w.WriteEndElement();
                    }
                }
                w.WriteEndElement();
            }

            w.WriteEndElement();
        }
    }
}
