/*
 * Turns an XML schema description, rooted at a database element, into SQL script text for Oracle,
 * SQL Server, Postgres, DB2 and SqLite. XmlToSql and XmlToListOfSql first store the target engine
 * and reset the generated constraint-name list in static fields. XmlToStatements then parses each
 * child element into Statement objects in document order, and each statement's WriteStatement
 * produces the text. The internal Write methods render fields, constraints, comments and
 * terminators, and they read the same static engine value, so their output follows whichever entry
 * call ran last. Name length checks may prompt on the console and can switch checking off through
 * a ref flag passed down the parse.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using QUAVORIX.SqlScriptBuilder.XmlDataClasses;

namespace QUAVORIX.SqlScriptBuilder
{
    public static class XmlParser
    {
        /// <summary>
        /// When true, an over-long table or field name only writes a trace warning. When false, the
        /// parser asks on the console and throws XmlParserException unless the user presses Y.
        /// </summary>
        public static bool SkipUserInteraction;

        /// <summary>
        /// Target engine for the current run. It is set at the start of XmlToSql and XmlToListOfSql
        /// and read by every type mapping, length limit and terminator choice below.
        /// </summary>
        private static DbTypes _dbType;
        /// <summary>
        /// Constraint names produced by GenerateConstraintName during one run, used to keep each
        /// generated name distinct. Each entry call replaces it with an empty list, so uniqueness
        /// holds only within one conversion.
        /// </summary>
        private static List<string> _constraintNames;

        /// <summary>
        /// Column widths for PadRight. Field names are padded to Tab1 before the type, and the
        /// default, null and constraint parts start at Tab2; a continuation line with nothing
        /// before it becomes Tab2 spaces.
        /// </summary>
        private const int Tab1 = 24;
        private const int Tab2 = 40;

        /// <summary>
        /// Builds one script string by appending every parsed statement's text in document order.
        /// No separator is added here, so each statement's text must carry its own line ends and
        /// terminators. The ref flag can come back true if the user chose to disable length checks
        /// during parsing.
        /// </summary>
        public static string XmlToSql(string xmlString, DbTypes dbType, ref bool disableLengthChecks,
            bool isUpdate = false, bool writeSqlComments = true, bool isBatchFile = true)
        {
            _dbType = dbType;
            _constraintNames = new List<string>();
            List<Statement> statements = XmlToStatements(xmlString, ref disableLengthChecks);
            StringBuilder sb = new StringBuilder();
            // Oracle and DB2 scripts start with SET ECHO ON; other engines get no preamble.
            if (dbType == DbTypes.Oracle || dbType == DbTypes.DB2)
            {
                sb.AppendLine("SET ECHO ON");
            }
            foreach (Statement statement in statements)
            {
                foreach (string sqlStatement in statement.WriteStatement(dbType, writeSqlComments, isBatchFile))
                {
                    sb.Append(sqlStatement);
                }
            }
            // Update scripts end with a call to sync_sequences in each engine's calling syntax,
            // followed by GO for SQL Server. DB2 and SqLite get nothing here.
            if (isUpdate)
            {
                switch (dbType)
                {
                    case DbTypes.Oracle:
                        sb.AppendLine("EXEC sync_sequences();");
                        break;
                    case DbTypes.SqlServer:
                        sb.AppendLine("EXECUTE sync_sequences");
                        sb.AppendLine("GO");
                        break;
                    case DbTypes.Postgres:
                        sb.AppendLine("SELECT sync_sequences();");
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Runs the same parse as XmlToSql but returns the statement texts as separate strings,
        /// with neither the echo preamble nor the sync_sequences call.
        /// </summary>
        public static List<string> XmlToListOfSql(string xmlString, DbTypes dbType, ref bool disableLengthChecks, bool writeSqlComments = true, bool isBatchFile = true)
        {
            _dbType = dbType;
            _constraintNames = new List<string>();
            var statements = XmlToStatements(xmlString, ref disableLengthChecks);
            var statementList = new List<string>();
            foreach (Statement statement in statements)
            {
                statementList.AddRange(statement.WriteStatement(dbType, writeSqlComments, isBatchFile));
            }
            // Null and empty pieces returned by WriteStatement are dropped, so every returned
            // string has text.
            return statementList.Where(s => !string.IsNullOrEmpty(s)).ToList();
        }

        /// <summary>
        /// Loads the XML and maps each child of the root database element to a Statement by element
        /// name; element names other than the nine handled below are skipped without error. LoadXml
        /// throws XmlException on malformed input. The ref flag is passed into table and alter
        /// parsing, so one user answer affects every later name check in the run.
        /// </summary>
        private static List<Statement> XmlToStatements(string xmlString, ref bool disableLengthChecks)
        {
            List<Statement> statements = new List<Statement>();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlString);
            // The XPath only matches a root element named database; any other root gives an empty
            // list and so no statements.
            XmlNodeList list = xmlDoc.SelectNodes("database/*");
            if (list != null)
                foreach (XmlNode node in list)
                {
                    // Tables and alter statements are filtered by db-type and may add nothing,
                    // while trigger, index, SQL and comment elements are added without any db-type
                    // filtering here.
                    if (node.Name == "table")
                    {
                        var table = ParseTable(node, ref disableLengthChecks);
                        if (table != null)
                            statements.Add(table);
                    }
                    else if (node.Name == "alter-table-add")
                    {
                        ProcessAlterTable(node, AlterTable.AlterTableTypes.Add, ref disableLengthChecks, statements);
                    }
                    else if (node.Name == "alter-table-modify")
                    {
                        ProcessAlterTable(node, AlterTable.AlterTableTypes.Modify, ref disableLengthChecks, statements);
                    }
                    else if (node.Name == "alter-table-dropconstraint")
                    {
                        ProcessAlterTable(node, AlterTable.AlterTableTypes.DropConstraint, ref disableLengthChecks, statements);
                    }
                    else if (node.Name == "alter-table-addconstraint")
                    {
                        ProcessAlterTable(node, AlterTable.AlterTableTypes.AddConstraint, ref disableLengthChecks, statements);
                    }
                    else if (node.Name == "modify-triggers")
                    {
                        var triggerCommand = ParseTriggerCommand(node);
                        statements.Add(triggerCommand);
                    }
                    else if (node.Name == "index")
                    {
                        // A top-level index takes its table from the table-name attribute, whereas
                        // an index nested in a table element uses that table's name.
                        Index index = ParseIndex(node);
                        statements.Add(index);
                    }
                    else if (node.Name == "sql-statement")
                    {
                        SqlStatement stmt = ParseSqlStatement(node);
                        statements.Add(stmt);
                    }
                    else if (node.Name == "comment")
                    {
                        // The statement is built from the element's inner text, so any markup
                        // inside the comment is reduced to plain text.
                        var stmt = new CommentLine(node.InnerText);
                        statements.Add(stmt);
                    }
                }
            return statements;
        }

        /// <summary>
        /// Adds every AlterTable that ParseAlterTable returns. A null result, meaning the element's
        /// db-type excludes the current engine, adds nothing.
        /// </summary>
        private static void ProcessAlterTable(
            XmlNode node,
            AlterTable.AlterTableTypes type,
            ref bool lengthCheckDisabled,
            List<Statement> statements)
        {
            var alterTableLines = ParseAlterTable(node, type, ref lengthCheckDisabled);
            if (alterTableLines != null)
            {
                foreach (AlterTable alterTable in alterTableLines)
                {
                    statements.Add(alterTable);
                }
            }
        }

        /// <summary>
        /// Maximum identifier length for the current engine: 30 for Oracle, 60 for Postgres, 128
        /// for SQL Server and DB2, and 30 for any other value such as SqLite.
        /// GenerateConstraintName and CheckDbIdentifierName shorten names to this length.
        /// </summary>
        private static int IdentifierLength
        {
            get
            {
                int length = 30;
                switch (_dbType)
                {
                    case DbTypes.Oracle:
                        length = 30;
                        break;
                    case DbTypes.Postgres:
                        length = 60;
                        break;
                    case DbTypes.SqlServer:
                        length = 128;
                        break;
                    case DbTypes.DB2:
                        length = 128;
                        break;
                }
                return length;
            }
        }

        /// <summary>
        /// The db-type list is kept as lowercased raw text in AllowedDatabases rather than filtered
        /// here, and the SQL text is trimmed. A node without attributes yields a statement with
        /// neither value set.
        /// </summary>
        private static SqlStatement ParseSqlStatement(XmlNode node)
        {
            SqlStatement stmt = new SqlStatement();
            if (node.Attributes != null)
            {
                XmlAttribute multDatabaseAttr = node.Attributes["db-type"];
                if (multDatabaseAttr != null)
                    stmt.AllowedDatabases = multDatabaseAttr.InnerText.ToLower();
                stmt.SqlText = node.InnerText.Trim();
            }
            return stmt;
        }

        /// <summary>
        /// Splits a comma-separated engine list, trims each entry and parses it case-insensitively;
        /// entries that match no DbTypes name are dropped. Null, empty or blank text gives an empty
        /// set, which callers treat as allowed on every engine. Example: "oracle, Postgres, foo"
        /// yields Oracle and Postgres.
        /// </summary>
        private static HashSet<DbTypes> ParseDbTypes(string text)
        {
            var dbTypes = new HashSet<DbTypes>();
            if (!string.IsNullOrWhiteSpace(text))
            {
                foreach (string s in text.Split(','))
                {
                    if (Enum.TryParse(s.Trim(), true, out DbTypes dbType))
                    {
                        dbTypes.Add(dbType);
                    }
                }
            }
            return dbTypes;
        }

        /// <summary>
        /// Builds a Table from a table element in this order: db-type filter, name and sequence
        /// cache, length checks, comment, fields, table-level constraints, nested indexes and
        /// extras. Returns null when the element is excluded for the current engine. A missing name
        /// attribute makes the InnerText access throw.
        /// </summary>
        private static Table ParseTable(XmlNode node, ref bool disableLengthChecks)
        {
            if (node.Attributes == null)
                return null;
            var dbTypes = ParseDbTypes(node.Attributes["db-type"]?.InnerText);
            // An element whose db-type list does not name the current engine is skipped; a missing
            // or empty list keeps it for all engines.
            if (dbTypes.Count > 0 && !dbTypes.Contains(_dbType))
            {
                return null;
            }
            Table table = new Table();
            table.Name = node.Attributes["name"].InnerText;
            table.SequenceCache = 1;
            XmlAttribute sn = node.Attributes["sequence-cache"];
            // A missing sequence-cache means 0, and non-numeric text makes int.Parse throw
            // FormatException. The value decides the name limit below and later the IDENTITY
            // clause and the ck_ check on primary keys.
            table.SequenceCache = sn == null ? 0 : int.Parse(sn.InnerText);
            // Names are limited to 26 characters when a sequence cache is set and to 30 otherwise,
            // whatever the target engine. Example: a 28-character name passes with no cache but
            // fails with sequence-cache="20".
            if (!disableLengthChecks)
            {
                if ((table.SequenceCache > 0 && table.Name.Length > 26)
                    || (table.SequenceCache == 0 && table.Name.Length > 30))
                {
                    // With interaction skipped only a trace is written. Otherwise pressing Y sets
                    // the ref flag so no later table or field name in the run is checked, and any
                    // other key aborts the parse with XmlParserException.
                    if (SkipUserInteraction)
                    {
                        Trace.TraceLine("WARNING!!! Table name {0} is too long", table.Name);
                    }
                    else
                    {
                        Console.WriteLine("Table name " + table.Name
                            + " is too long, Would you like to disable the length check? (Y/N)");
                        ConsoleKeyInfo l = Console.ReadKey();
                        if (l.Key == ConsoleKey.Y)
                        {
                            disableLengthChecks = true;
                        }
                        else
                        {
                            throw new XmlParserException(EntityType.Table, table.Name,
                                "Identifier too long: " + table.Name.Length + " chars");
                        }
                    }
                }
                // A further, non-blocking warning covers names over 22 characters with a sequence
                // cache that do not contain LAN_ in any letter case.
                if (!table.Name.ToUpper().Contains("LAN_") && table.SequenceCache > 0 && table.Name.Length > 22)
                {
                    Trace.TraceLine("Warning! In case of a future lan table, the name {0} is too long.", table.Name);
                }
            }
            // The comment's inner XML is used so that BR tags, in either spelling, can become CRLF
            // line breaks. Entities are then decoded and the whitespace tidied by CleanComment; a
            // missing comment gives an empty string.
            XmlNode comment = node.SelectSingleNode("comment");
            table.Comment = comment == null
                                ? ""
                                : comment.InnerXml.Replace("<BR/>", "\r\n").Replace("<BR />", "\r\n");
            table.Comment = CleanComment(WebUtility.HtmlDecode(table.Comment));
            XmlNodeList fields = node.SelectNodes("field");
            if (fields != null)
                foreach (XmlNode fNode in fields)
                    ParseField(fNode, table, ref disableLengthChecks);
            // Passing a null field attaches the constraint children of the table element to the
            // table itself.
            FillConstraintList(table, null, node);
            XmlNodeList indexes = node.SelectNodes("index");
            if (indexes != null)
                foreach (XmlNode fNode in indexes)
                {
                    // Nested indexes take the enclosing table's name, so they need no table-name
                    // attribute.
                    Index index = ParseIndex(fNode, table.Name);
                    if (index != null)
                        table.Indexes.Add(index);
                }
            ExtractExtra(node, table.Extras);
            return table;
        }

        /// <summary>
        /// Adds one Field to the table unless the element's db-type excludes the current engine.
        /// The name check uses a fixed 30-character limit and the same trace, prompt and exception
        /// path as table names, and it also honours and can set the shared ref flag.
        /// </summary>
        private static void ParseField(XmlNode fNode, Table table, ref bool disableLengthChecks)
        {
            if (fNode.Attributes == null)
                return;
            var dbTypes = ParseDbTypes(fNode.Attributes["db-type"]?.InnerText);
            if (dbTypes.Count > 0)
            {
                if (!dbTypes.Contains(_dbType))
                {
                    return;
                }
            }
            Field field = new Field(table);
            field.Name = fNode.Attributes["name"].InnerText;
            if (!disableLengthChecks && field.Name.Length > 30)
            {
                if (SkipUserInteraction)
                {
                    Trace.TraceLine("WARNING!! Table name {0} is too long", table.Name);
                }
                else
                {
                    Console.WriteLine("Table name " + table.Name + " is too long, Would you like to disable the length check? (Y/N)");
                    ConsoleKeyInfo l = Console.ReadKey();
                    if (l.Key == ConsoleKey.Y)
                    {
                        disableLengthChecks = true;
                    }
                    else
                    {
                        throw new XmlParserException(EntityType.Field, field.Name,
                            "Identifier too long: " + field.Name.Length + " chars");
                    }
                }
            }
            XmlAttribute t = fNode.Attributes["type"];
            // A missing type or size becomes an empty string. WriteField treats an empty size as
            // having no size clause, and its type switch throws ArgumentException for an empty
            // type unless it skips the type entirely.
            field.Type = t == null ? "" : fNode.Attributes["type"].InnerText;
            t = fNode.Attributes["size"];
            field.Size = t == null ? "" : t.InnerText;
            t = fNode.Attributes["default"];
            field.Default = t == null ? "" : t.InnerText;
            // NotNullSpecified records whether notnull appears at all, and NotNull is true only
            // for the text true in any case. So notnull="false" or any other value leads
            // WriteField to emit an explicit NULL, while an absent attribute emits no null clause.
            field.NotNullSpecified = fNode.Attributes["notnull"] != null;
            if (field.NotNullSpecified)
            {
                field.NotNull = fNode.Attributes["notnull"].InnerText.ToLower() == "true";
            }
            XmlNode comment = fNode.SelectSingleNode("comment");
            field.Comment = comment == null
                                ? ""
                                : comment.InnerXml.Replace("<BR/>", "\r\n").Replace("<BR />", "\r\n");
            field.Comment = CleanComment(WebUtility.HtmlDecode(field.Comment));
            // Constraints nested in the field element are attached to the field before the field
            // is added to the table.
            FillConstraintList(null, field, fNode);
            table.Fields.Add(field);
        }

        /// <summary>
        /// Trims the comment and removes spaces that follow a line break. For Oracle it also turns
        /// semicolons into periods.
        /// </summary>
        private static string CleanComment(string comment)
        {
            comment = comment.Trim();
            int l;
            // One pass of Replace removes only one space after each newline, so a newline followed
            // by two spaces needs two passes; the loop repeats until the length stops shrinking.
            do
            {
                l = comment.Length;
                comment = comment.Replace("\n ", "\n");
                comment = comment.Replace(" \r ", "\r");
            }
            while (l > comment.Length);
            if (comment.Contains(";") && _dbType == DbTypes.Oracle)
            {
                comment = comment.Replace(";", ".");
            }
            return comment;
        }

        /// <summary>
        /// Builds a TriggerCommand from table-name, action and an optional trigger-name, which is
        /// kept only when it is not blank.
        /// </summary>
        private static TriggerCommand ParseTriggerCommand(XmlNode fNode)
        {
            if (fNode.Attributes == null)
                return null;
            TriggerCommand cmd = new TriggerCommand();
            cmd.TableName = fNode.Attributes["table-name"].InnerText;
            if (fNode.Attributes["trigger-name"] != null
                && !string.IsNullOrWhiteSpace(fNode.Attributes["trigger-name"].InnerText))
                cmd.TriggerName = fNode.Attributes["trigger-name"].InnerText;
            // The action text must match a TriggerAction name, in any letter case; otherwise
            // Enum.Parse throws ArgumentException.
            cmd.Action =
                (TriggerCommand.TriggerAction)
                Enum.Parse(typeof(TriggerCommand.TriggerAction), fNode.Attributes["action"].InnerText, true);
            return cmd;
        }

        /// <summary>
        /// Overload for top-level index elements, which must name their table in table-name.
        /// </summary>
        private static Index ParseIndex(XmlNode fNode)
        {
            if (fNode.Attributes == null)
                return null;
            string tableName = fNode.Attributes["table-name"].InnerText;
            return ParseIndex(fNode, tableName);
        }

        /// <summary>
        /// Copies the name and the fields text as given; the field list is passed on without being
        /// parsed.
        /// </summary>
        private static Index ParseIndex(XmlNode fNode, string tableName)
        {
            if (fNode.Attributes == null)
                return null;
            Index index = new Index();
            index.TableName = tableName;
            index.Name = fNode.Attributes["name"].InnerText;
            // The mere presence of the unique attribute makes the index unique, so unique="false"
            // still counts as unique.
            index.Unique = fNode.Attributes["unique"] != null;
            index.Fields = fNode.Attributes["fields"].InnerText;
            ExtractExtra(fNode, index.Extras);
            return index;
        }

        /// <summary>
        /// Appends one Extra per extra child element, holding its inner text and, if given, its
        /// lowercased db-type text. The constraint writers below include an extra only when that
        /// text contains the engine's lowercase name.
        /// </summary>
        private static void ExtractExtra(XmlNode node, List<Extra> list)
        {
            XmlNodeList extraNodes = node.SelectNodes("extra");
            if (extraNodes != null)
                foreach (XmlNode eNode in extraNodes)
                {
                    if (eNode.Attributes != null)
                    {
                        Extra extra = new Extra();
                        XmlAttribute attr = eNode.Attributes["db-type"];
                        if (attr != null)
                            extra.AllowedDatabases = attr.InnerText.ToLower();
                        extra.ExtraText = eNode.InnerText;
                        list.Add(extra);
                    }
                }
        }

        /// <summary>
        /// Reads the constraint children of a table or field element and attaches each one to the
        /// field when ownerField is given, else to the table. Conditions are normalised first: runs
        /// of spaces are collapsed, IN is spelled uppercase with one space before its parenthesis,
        /// HTML entities are decoded, and for foreign keys a trailing ON DELETE clause is moved
        /// into a flag.
        /// </summary>
        private static void FillConstraintList(Table ownerTable, Field ownerField, XmlNode node)
        {
            XmlNodeList constraintNodes = node.SelectNodes("constraint");
            if (constraintNodes != null)
                foreach (XmlNode cNode in constraintNodes)
                {
                    if (cNode.Attributes != null)
                    {
                        Constraint constraint = ownerField != null ? new Constraint(ownerField) : new Constraint(ownerTable);
                        XmlAttribute attr = cNode.Attributes["type"];
                        constraint.Type = attr == null ? "" : cNode.Attributes["type"].InnerText;
                        attr = cNode.Attributes["conditions"];
                        constraint.Conditions = attr == null ? "" : attr.InnerText;
                        string conds;
                        // Collapses double spaces repeatedly until the length stops shrinking; on
                        // exit conds equals the collapsed text, which the next line works on.
                        // Example: four spaces become two on the first pass, then one.
                        do
                        {
                            conds = constraint.Conditions;
                            constraint.Conditions = constraint.Conditions.Replace("  ", " ");
                        }
                        while (conds.Length > constraint.Conditions.Length);
                        // Example: "x in(1,2)" becomes "x IN (1,2)". Only the spellings " in (", "
                        // IN(" and " in(" are matched, so a mixed-case form or one without a
                        // leading space is left as it is.
                        conds = conds.Replace(" in (", " IN (").Replace(" IN(", " IN (").Replace(" in(", " IN (");
                        constraint.Conditions = WebUtility.HtmlDecode(conds);
                        // The suffix match ignores case, and the text before it is trimmed at its
                        // end. Example: "REFERENCES T(ID) on delete cascade" leaves "REFERENCES
                        // T(ID)" with OnDeleteCascade set. For field constraints,
                        // WriteFieldConstraints writes the flag back out as a separate line.
                        if (constraint.IsForeignKey)
                        {
                            conds = "ON DELETE CASCADE";
                            if (constraint.Conditions.ToUpper().EndsWith(conds))
                            {
                                constraint.Conditions =
                                    constraint.Conditions.Substring(0, constraint.Conditions.Length - conds.Length).
                                        TrimEnd();
                                constraint.OnDeleteCascade = true;
                            }
                            conds = "ON DELETE SET NULL";
                            if (constraint.Conditions.ToUpper().EndsWith(conds))
                            {
                                constraint.Conditions =
                                    constraint.Conditions.Substring(0, constraint.Conditions.Length - conds.Length).
                                        TrimEnd();
                                constraint.OnDeleteSetNull = true;
                            }
                        }
                        // A missing name gives an empty string, which the writers pass through
                        // CheckDbIdentifierName unchanged.
                        attr = cNode.Attributes["name"];
                        constraint.Name = attr == null ? "" : attr.InnerText;
                        if (ownerField != null)
                            ownerField.Constraints.Add(constraint);
                        else
                            ownerTable.Constraints.Add(constraint);
                        ExtractExtra(cNode, constraint.Extras);
                    }
                }
        }

        #region Statement Producing

        /// <summary>
        /// Writes a field for a CREATE TABLE body, with no alter-column or add-column handling.
        /// </summary>
        internal static void WriteField(
            Table table,
            int fieldNum,
            List<string> tableLines)
        {
            WriteField(table, fieldNum, false, false, tableLines);
        }

        /// <summary>
        /// Appends the definition of table.Fields[fieldNum] to tableLines as one or more lines.
        /// Name and type come first; an optional IDENTITY part, a DEFAULT part, a null part and the
        /// field's constraints each start a new line at Tab2. For a Postgres alter-column call on a
        /// field with NotNullSpecified, the type part is skipped so that only the null change is
        /// written.
        /// </summary>
        internal static void WriteField(
            Table table,
            int fieldNum,
            bool isAlterColumnStatement,
            bool isAddColumnStatement,
            List<string> tableLines)
        {
            Field field = table.Fields[fieldNum];
            // The leading space indents the name. The result is padded to Tab1 so the types line
            // up, or keeps its length plus one trailing space if the name is already too long.
            string line = PadRight(" " + field.Name, Tab1);
            if (!(field.NotNullSpecified
                  && isAlterColumnStatement
                  && _dbType == DbTypes.Postgres))
            {
                // The mapping rewrites Type, and sometimes Size, on the Field object itself, so a
                // field must pass through here only once. For example, a second call on an Oracle
                // INTEGER field sees NUMBER, which reaches the default case and throws.
                switch (field.Type)
                {
                    case "INTEGER":
                        if (_dbType == DbTypes.Oracle)
                        {
                            field.Type = "NUMBER";
                            field.Size = "9";
                        }
                        break;

                    case "BIGINT":
                        if (_dbType == DbTypes.Oracle)
                        {
                            field.Type = "NUMBER";
                            field.Size = "18";
                        }
                        else if (_dbType == DbTypes.SqlServer)
                        {
                            field.Type = "INT";
                        }
                        break;

                    // MONEY becomes NUMERIC(15,3) on every engine.
                    case "MONEY":
                        field.Type = "NUMERIC";
                        field.Size = "15,3";
                        break;

                    case "FLOAT":
                        switch (_dbType)
                        {
                            case DbTypes.Oracle:
                                field.Type = "NUMBER";
                                break;

                            case DbTypes.DB2:
                            case DbTypes.Postgres:
                            case DbTypes.SqLite:
                                field.Type = "DOUBLE PRECISION";
                                break;
                        }
                        break;

                    // BOOL becomes NUMERIC(1) on every engine. Outside alter-column calls it also
                    // gets a CHECK that the value is 0 or 1, named by GenerateConstraintName with
                    // the bit_ prefix and written later with the field's other constraints.
                    case "BOOL":
                        field.Type = "NUMERIC";
                        field.Size = "1";
                        if (!isAlterColumnStatement)
                        {
                            Constraint constraint = new Constraint(field);
                            constraint.Name = GenerateConstraintName("bit_", table.Name, field.Name);
                            constraint.Type = "CHECK";
                            constraint.Conditions = String.Format("({0} IN (0,1))", field.Name);
                            field.Constraints.Add(constraint);
                        }
                        break;

                    case "NVARCHAR":
                        if (_dbType != DbTypes.SqlServer)
                        {
                            field.Type = "VARCHAR";
                        }
                        break;

                    // DATE gains a CHECK that the value has no time part on Oracle (TRUNC) and on
                    // SQL Server (TRUNCDATE, where the type becomes DATETIME). DB2, Postgres and
                    // other engines get no condition, so the empty-conditions test below drops the
                    // constraint, although its generated name has already been recorded.
                    case "DATE":
                        Constraint datConstraint = new Constraint(field);
                        datConstraint.Name = GenerateConstraintName("dat_", table.Name, field.Name);
                        datConstraint.Type = "CHECK";
                        switch (_dbType)
                        {
                            case DbTypes.Oracle:
                                datConstraint.Conditions = String.Format("({0} = TRUNC({0}))", field.Name);
                                break;

                            case DbTypes.SqlServer:
                                field.Type = "DATETIME";
                                datConstraint.Conditions = String.Format("({0} = TRUNCDATE({0}))", field.Name);
                                break;

                            case DbTypes.DB2:
                            case DbTypes.Postgres:
                                //intentionally left blank
                                break;
                        }
                        if (!String.IsNullOrEmpty(datConstraint.Conditions))
                            field.Constraints.Add(datConstraint);
                        break;

                    case "DATETIME":
                        switch (_dbType)
                        {
                            case DbTypes.Oracle:
                                field.Type = "DATE";
                                break;

                            case DbTypes.SqlServer:
                                field.Type = "DATETIME";
                                break;
                            case DbTypes.DB2:
                                field.Type = "TIMESTAMP";
                                break;
                            case DbTypes.Postgres:
                                field.Type = "TIMESTAMP";
                                break;
                        }
                        break;

                    case "TIMESTAMP":
                        switch (_dbType)
                        {
                            case DbTypes.Oracle:
                                field.Size = "3";
                                break;

                            case DbTypes.SqlServer:
                                field.Type = "DATETIME";
                                break;
                            case DbTypes.DB2:
                                field.Type = "TIMESTAMP";
                                field.Size = "3";
                                break;
                            case DbTypes.Postgres:
                                field.Type = "TIMESTAMP";
                                break;
                        }
                        break;

                    case "CLOB":
                        switch (_dbType)
                        {
                            case DbTypes.Oracle:
                                //nothing to do here
                                break;

                            case DbTypes.SqlServer:
                                field.Type = "VARCHAR(MAX)";
                                break;
                            case DbTypes.Postgres:
                                field.Type = "TEXT";
                                break;
                        }
                        break;

                    case "BLOB":
                        switch (_dbType)
                        {
                            case DbTypes.Oracle:
                                //nothing to do here
                                break;

                            case DbTypes.SqlServer:
                                field.Type = "VARBINARY(MAX)";
                                break;
                            case DbTypes.Postgres:
                                field.Type = "BYTEA";
                                break;
                        }
                        break;

                    case "NUMERIC":
                    case "VARCHAR":
                        //nothing to do here...
                        break;

                    default:
                        throw new ArgumentException("Invalid field type '" + field.Type
                                                     + "' of table " + table.Name);
                }

                // Postgres alter-column syntax needs the keyword TYPE before the new type.
                if (!String.IsNullOrEmpty(field.Type)
                     & isAlterColumnStatement
                     && _dbType == DbTypes.Postgres)
                    line += "TYPE ";
                line += field.Type;
                if (field.Size != "")
                {
                    // Oracle VARCHAR sizes are written in characters, so size 50 gives VARCHAR(50
                    // CHAR); NVARCHAR also ends up here on Oracle, because it was mapped to
                    // VARCHAR above. Other types get a plain size, e.g. NUMERIC(15,3).
                    if (field.Type == "VARCHAR" && _dbType == DbTypes.Oracle)
                    {
                        line = line + "(" + field.Size + " CHAR)";
                    }
                    else
                    {
                        line = line + "(" + field.Size + ")";
                    }
                }
            }
            // SQL Server primary keys on tables with a sequence cache above 1 become identity
            // columns. The line is closed here so that the following parts start on new lines.
            if (_dbType == DbTypes.SqlServer && field.IsPrimaryKey
                && field.Table.SequenceCache > 1)
            {
                line = PadRight(line, Tab2) + "IDENTITY(1,1)";
                tableLines.Add(line);
                line = "";
            }
            // Translates Oracle-style default text. A TO_DATE call keeps only its first argument,
            // in each engine's date form; GETDATE() becomes SYSDATE on Oracle and
            // CURRENT_TIMESTAMP on SqLite; anything else is copied unchanged.
            if (field.Default != "")
            {
                string dflt = field.Default;
                // The capturing group keeps the delimiters in the split result, so
                // TO_DATE('a','b') splits into TO_DATE, (, 'a', comma, 'b', ) and an empty string.
                // tokens[2] is therefore the first argument, and Oracle keeps the whole call
                // unchanged.
                var r = new Regex("([\\,\\(\\)])");
                List<string> tokens = new List<string>(r.Split(dflt));
                if (tokens[0].ToUpper() == "TO_DATE")
                {
                    switch (_dbType)
                    {
                        case DbTypes.SqlServer:
                            dflt = "{d " + tokens[2] + "}";
                            break;
                        case DbTypes.DB2:
                        case DbTypes.Postgres:
                            dflt = "DATE(" + tokens[2] + ")";
                            break;
                        case DbTypes.SqLite:
                            dflt = tokens[2];
                            break;
                    }
                }
                else if (dflt.ToUpper() == "GETDATE()"
                         && _dbType == DbTypes.Oracle)
                {
                    dflt = "SYSDATE";
                }
                else if (dflt.ToUpper() == "GETDATE()"
                         && _dbType == DbTypes.SqLite)
                {
                    dflt = "CURRENT_TIMESTAMP";
                }
                
                // This check runs after the translation, so any non-empty default in a SQL Server
                // alter-column call throws.
                if (isAlterColumnStatement && _dbType == DbTypes.SqlServer)
                {
                    throw new Exception("SQL server does not accept default values on modify column statments.");
                }

                line = PadRight(line, Tab2) + "DEFAULT " + dflt;
                // On SQL Server, WITH VALUES makes an added column's default fill the existing
                // rows.
                if (isAddColumnStatement && _dbType == DbTypes.SqlServer)
                    line += " WITH VALUES";
                tableLines.Add(line);
                line = "";
            }
            // Postgres alter-column calls use SET NOT NULL or DROP NOT NULL. Elsewhere NOT NULL or
            // NULL is written, except that SqLite omits NOT NULL.
            if (field.NotNullSpecified)
            {
                if (field.NotNull)
                {
                    if (isAlterColumnStatement
                        && _dbType == DbTypes.Postgres)
                        line = PadRight(line, Tab2) + "SET NOT NULL";
                    else if (_dbType != DbTypes.SqLite)
                        line = PadRight(line, Tab2) + "NOT NULL";
                }
                else
                {
                    if (isAlterColumnStatement
                        && _dbType == DbTypes.Postgres)
                        line = PadRight(line, Tab2) + "DROP NOT NULL";
                    else
                        line = PadRight(line, Tab2) + "NULL";
                }
                tableLines.Add(line);
                line = "";
            }
            // Constraint lines continue from the current line text, which is empty whenever an
            // earlier part has already been added.
            WriteFieldConstraints(field, tableLines, ref line);

            if (line != "")
            {
                tableLines.Add(line);
            }

            // A comma ends the field's last line when another field follows or table-level
            // constraints come after the fields. Example: with three fields and no table
            // constraints, fields 0 and 1 get a comma and field 2 does not. The line is trimmed
            // first so the comma sits right after its text.
            if (table.Constraints.Count > 0 || fieldNum < table.Fields.Count - 1)
                tableLines[tableLines.Count - 1] = tableLines[tableLines.Count - 1].TrimEnd() + ",";
        }

        /// <summary>
        /// Writes each of the field's constraints as a CONSTRAINT name line followed by body lines
        /// indented to Tab2. Names pass through CheckDbIdentifierName, and extras are added only
        /// when their lowercase db-type text contains the engine name.
        /// </summary>
        private static void WriteFieldConstraints(Field field, List<string> tableLines, ref string line)
        {
            string b = new string(' ', Tab2);
            foreach (Constraint constraint in field.Constraints)
            {
                if (constraint.IsPrimaryKey)
                {
                    // DB2 gets an explicit NOT NULL line before a primary key.
                    if (_dbType == DbTypes.DB2)
                    {
                        line = PadRight(line, Tab2) + "NOT NULL";
                        tableLines.Add(line);
                        line = "";
                    }
                    line = PadRight(line, Tab2) + "CONSTRAINT " + CheckDbIdentifierName(constraint.Name);
                    tableLines.Add(line);
                    line = "";
                    tableLines.Add(b + "PRIMARY KEY");
                    foreach (var extra in constraint.Extras)
                    {
                        if (extra.AllowedDatabases.Contains(_dbType.ToString().ToLower()))
                        {
                            tableLines.Add(b + extra.ExtraText);
                        }
                    }
                    // When the table has a sequence cache, the key also gets a CHECK that its
                    // value is above 0, under a ck_ name from GenerateConstraintName.
                    if (constraint.Field.Table.SequenceCache > 0)
                    {
                        tableLines.Add(b + "CONSTRAINT "
                                        + GenerateConstraintName("ck_",
                                                                 constraint.Table.Name, constraint.Field.Name));
                        tableLines.Add(b + "CHECK (" +
                            constraint.Field.Name + " > 0)");
                    }
                }
                else
                {
                    // On SQL Server and DB2, a unique field constraint is left out, with a trace,
                    // when the field is not marked NOT NULL, which includes fields where notnull
                    // was absent.
                    if (_dbType == DbTypes.SqlServer || _dbType == DbTypes.DB2)
                    {
                        if (constraint.IsUnique && !constraint.Field.NotNull)
                        {
                            Trace.TraceLine("Constraint {0} removed on table {1}", constraint.Name, constraint.Table.Name);
                            continue;
                        }
                    }
                    //HACK - Npgsql might have an issue parsing constrains without a space between them
                    if (_dbType == DbTypes.Postgres
                        && constraint.IsUnique
                        && !string.IsNullOrWhiteSpace(constraint.Conditions)
                        && tableLines.Count > 0)
                    {
                        tableLines[tableLines.Count - 1] = tableLines[tableLines.Count - 1] + ",";
                    }
                    // The body line below joins Type and Conditions with a space, so an empty
                    // Conditions leaves a trailing space.
                    line = PadRight(line, Tab2) + "CONSTRAINT " + CheckDbIdentifierName(constraint.Name);
                    tableLines.Add(line);
                    line = "";
                    tableLines.Add(b + constraint.Type + " " + constraint.Conditions);
                    // On SQL Server, ON DELETE CASCADE is written only for the first field, in
                    // table order, whose foreign key has these exact conditions and the cascade
                    // flag; cascadeExists turns false when such a field appears earlier. Other
                    // engines always write it. Example: two fields with identical cascading
                    // conditions get the clause once, on the first field.
                    if (constraint.OnDeleteCascade)
                    {
                        bool cascadeExists = true;
                        if (_dbType == DbTypes.SqlServer)
                        {
                            List<Field> ff = field.Table.Fields;
                            foreach (Field f in ff)
                            {
                                if (f == field)
                                    break;
                                if (f.IsForeignKey)
                                {
                                    foreach (Constraint c in f.Constraints)
                                    {
                                        if (c.IsForeignKey
                                            && c.OnDeleteCascade
                                            && constraint.Conditions == c.Conditions)
                                        {
                                            cascadeExists = false;
                                            break;
                                        }
                                    }
                                }
                                if (!cascadeExists)
                                    break;
                            }
                        }
                        if (cascadeExists)
                            tableLines.Add(b + "ON DELETE CASCADE");
                    }
                    // The same first-occurrence rule applies to ON DELETE SET NULL on SQL Server.
                    if (constraint.OnDeleteSetNull)
                    {
                        bool cascadeExists = true;
                        if (_dbType == DbTypes.SqlServer)
                        {
                            List<Field> ff = field.Table.Fields;
                            foreach (Field f in ff)
                            {
                                if (f == field)
                                    break;
                                if (f.IsForeignKey)
                                {
                                    foreach (Constraint c in f.Constraints)
                                    {
                                        if (c.IsForeignKey
                                            && c.OnDeleteSetNull
                                            && constraint.Conditions == c.Conditions)
                                        {
                                            cascadeExists = false;
                                            break;
                                        }
                                    }
                                }
                                if (!cascadeExists)
                                    break;
                            }
                        }
                        if (cascadeExists)
                            tableLines.Add(b + "ON DELETE SET NULL");
                    }
                    foreach (var extra in constraint.Extras)
                    {
                        if (extra.AllowedDatabases.Contains(_dbType.ToString().ToLower()))
                        {
                            tableLines.Add(b + extra.ExtraText);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a comment statement for the field on Oracle, Postgres and SQL Server, and an
        /// empty string on other engines or when the comment is empty. Single quotes are doubled so
        /// the text stays one string literal, and WriteStmt adds the engine's terminator.
        /// </summary>
        internal static string WriteFieldComment(Field field, bool isBatchFile)
        {
            StringBuilder sb = new StringBuilder();
            if (!String.IsNullOrEmpty(field.Comment))
            {
                string comment = field.Comment.Replace("'", "''");
                switch (_dbType)
                {
                    case DbTypes.Oracle:
                    case DbTypes.Postgres:
                        sb.AppendLine("COMMENT ON COLUMN " + field.Table.Name + "."
                                      + field.Name + " IS");
                        sb.Append(XmlParser.WriteStmt("'" + comment + "'", isBatchFile));
                        sb.AppendLine();
                        break;

                    // SQL Server uses an EXEC of comment_on, with the qualified column name and
                    // the comment text as its two arguments.
                    case DbTypes.SqlServer:
                        sb.AppendLine("EXEC comment_on '" + field.Table.Name + "."
                                      + field.Name + "',");
                        sb.Append(XmlParser.WriteStmt("'" + comment + "'", isBatchFile));
                        sb.AppendLine();
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes the table-level constraints one per line after the fields, with commas between
        /// them but none after the last. On SQL Server, when the table has no PrimaryKeyName and no
        /// table-level primary key, the first unique constraint is made CLUSTERED; isClustered is
        /// cleared once used, so only one constraint gets it.
        /// </summary>
        internal static void WriteTableConstraints(Table table, List<string> tableLines)
        {
            bool isClustered = false;
            if (_dbType == DbTypes.SqlServer
                && String.IsNullOrEmpty(table.PrimaryKeyName))
            {
                isClustered = true;
                foreach (Constraint constraint in table.Constraints)
                {
                    if (constraint.IsPrimaryKey)
                    {
                        isClustered = false;
                        break;
                    }
                }
            }
            for (int i = 0; i < table.Constraints.Count; i++)
            {
                Constraint constraint = table.Constraints[i];
                string clustered = "";
                if (constraint.IsUnique)
                {
                    if (isClustered)
                    {
                        clustered = "CLUSTERED ";
                        isClustered = false;
                    }
                }
                string line = " CONSTRAINT " + CheckDbIdentifierName(constraint.Name)
                               + " " + constraint.Type + " "
                               + clustered + constraint.Conditions;
                tableLines.Add(line);
                // Extras are written on their own lines without indentation, so the comma below
                // goes after the last extra line rather than after the constraint line.
                foreach (var extra in constraint.Extras)
                {
                    if (extra.AllowedDatabases.Contains(_dbType.ToString().ToLower()))
                    {
                        tableLines.Add(extra.ExtraText);
                    }
                }
                if (i < table.Constraints.Count - 1)
                    tableLines[tableLines.Count - 1] = tableLines[tableLines.Count - 1].TrimEnd() + ",";
            }
        }
        #endregion Statement Producing
        /// <summary>
        /// Builds a constraint name of the form prefix + table + "_" + field, unique within the run
        /// and within the engine's length limit, and records it. Underscores are removed from both
        /// parts first. Example: bit_, ORDER_ITEM and IS_ACTIVE give bit_ORDERITEM_ISACTIVE; a
        /// second request finds no lowercase vowel to drop, so it returns bit_ORDERITEM_ISACTIVE1.
        /// </summary>
        private static string GenerateConstraintName(string prefix, string tableName, string fieldName)
        {
            tableName = tableName.Replace("_", "");
            fieldName = fieldName.Replace("_", "");
            string name;
            int i = 0;
            int n = 0;
            string previous = null;
            for (;;)
            {
                StringBuilder tablePart = new StringBuilder(tableName);
                StringBuilder fieldPart = new StringBuilder(fieldName);
                // Each retry level i repeats the removal i times on a fresh copy, scanning
                // backwards from the third-last character, so the last two characters are never
                // removed and only lowercase vowels match. Example: isactive at i=1 loses the i at
                // index 5 and becomes isactve.
                for (int j = 0; j < i; j++)
                {
                    // If no vowel is left to remove, a retry produces the same name, and a
                    // numeric suffix is then appended to make it differ.
                    for (int k = fieldPart.Length - 3; k >= 0; k--)
                    {
                        if ("aeiou".Contains(fieldPart[k].ToString()))
                        {
                            fieldPart.Remove(k, 1);
                            break;
                        }
                    }
                }
                string suffix = n > 0 ? n.ToString() : "";
                name = prefix + tablePart + "_" + fieldPart + suffix;
                // Truncation first cuts the table part down to half the limit and then shortens
                // the field part; with Oracle's 30 the table part stops at 15 characters before
                // the field part shrinks. The prefix and suffix count toward the limit.
                while (name.Length > IdentifierLength)
                {
                    if (tablePart.Length > IdentifierLength / 2)
                        tablePart.Length--;
                    else
                        fieldPart.Length--;
                    name = prefix + tablePart + "_" + fieldPart + suffix;
                }
                // Uniqueness is checked only against names generated in this run, not against
                // constraint names given in the XML.
                if (!_constraintNames.Contains(name))
                    break;
                // An unchanged name means vowel removal had no effect, so the numeric suffix is
                // raised; a changed name means another removal level is tried first.
                if (name == previous)
                    n++;
                else
                    i++;
                previous = name;
            }
            _constraintNames.Add(name);
            return name;
        }

        /// <summary>
        /// Shortens a name that is longer than the engine limit by deleting lowercase vowels from
        /// the end backwards until it fits; if too few vowels exist, the name comes back still over
        /// the limit. Names within the limit are returned unchanged, and the result is not added to
        /// the constraint-name list.
        /// </summary>
        internal static string CheckDbIdentifierName(string identifierName)
        {
            if (identifierName.Length > IdentifierLength)
            {
                Trace.TraceLine("WARNING! object name " + identifierName +
                                " is not long and will be converted");
                StringBuilder sb = new StringBuilder(identifierName);
                for (int k = sb.Length - 1; k >= 0 && sb.Length > IdentifierLength; k--)
                {
                    if ("aeiou".Contains(sb[k].ToString()))
                    {
                        sb.Remove(k, 1);
                    }
                }
                identifierName = sb.ToString();
            }
            return identifierName;
        }

        /// <summary>
        /// Appends one space before padding, so the result is at least len characters long and ends
        /// in a space even when line is already longer. Example: PadRight("", 40) gives 40 spaces.
        /// </summary>
        private static string PadRight(string line, int len)
        {
            line = (line + " ").PadRight(len);
            return line;
        }

        /// <summary>
        /// Adapts Oracle-style SQL text to the current engine and adds its terminator. SQL Server
        /// and SqLite get operator, function and date-literal rewrites, and Postgres gets
        /// date-literal rewrites. Oracle and DB2 text passes through with only the line-ending and
        /// terminator handling.
        /// </summary>
        internal static string WriteStmt(string sql, bool isBatchFile)
        {
            StringBuilder sb = new StringBuilder();
            sql = sql.TrimEnd();
            int i;
            switch (_dbType)
            {
                case DbTypes.SqlServer:
                case DbTypes.SqLite:
                    // These replacements are plain text and case-sensitive, and they apply
                    // anywhere in the statement, string literals included.
                    sql = sql.Replace("||", "+");
                    sql = sql.Replace("SUBSTR(", "SUBSTRING(");
                    sql = sql.Replace("TRUNCDATE(", "DBO.TRUNCDATE(");
                    sql = sql.Replace("ADD_DAYS(", "DBO.ADD_DAYS(");
                    sql = sql.Replace("DATE_MINUTES(", "DBO.DATE_MINUTES(");
                    sql = sql.Replace("DIFF_DAYS(", "DBO.DIFF_DAYS(");
                    // Collapses a doubled prefix, so text that already used a name such as
                    // DBO.TRUNCDATE( stays single-prefixed.
                    sql = sql.Replace("DBO.DBO.", "DBO.");
                    // Each TO_DATE call, up to its first closing parenthesis, becomes an ODBC
                    // literal built from its first quoted argument; the closing quote is searched
                    // from the third character of that quoted text. Replace swaps every identical
                    // call at once.
                    while ((i = sql.IndexOf("TO_DATE(", StringComparison.OrdinalIgnoreCase)) > 0)
                    {
                        int l = sql.IndexOf(")", i, StringComparison.Ordinal);
                        string x = sql.Substring(i, l - i + 1);
                        string v = x.Substring(x.IndexOf("'", StringComparison.Ordinal));
                        v = v.Substring(0, v.IndexOf("'", 2, StringComparison.Ordinal) + 1);
                        // A quoted value longer than 12 characters, quotes included, becomes {ts
                        // ...}, and otherwise {d ...}. Example: a 10-character value plus its two
                        // quotes is 12 long and gives {d ...}.
                        if (v.Length > 12)
                            sql = sql.Replace(x, "{ts " + v + "}");
                        else
                            sql = sql.Replace(x, "{d " + v + "}");
                    }
                    if (!isBatchFile)
                    {
                        // Outside batch files every "GO" word is removed, including one in text.
                        sql = Regex.Replace(sql, @"\bGO\b", "");
                    }
                    break;

                case DbTypes.Postgres:
                    // Postgres gets typed literals instead, TIMESTAMP '...' or DATE '...', chosen
                    // by the same 12-character rule and followed by a space.
                    while ((i = sql.IndexOf("TO_DATE(", StringComparison.OrdinalIgnoreCase)) > 0)
                    {
                        int l = sql.IndexOf(")", i, StringComparison.Ordinal);
                        string x = sql.Substring(i, l - i + 1);
                        string v = x.Substring(x.IndexOf("'", StringComparison.Ordinal));
                        v = v.Substring(0, v.IndexOf("'", 2, StringComparison.Ordinal) + 1);
                        if (v.Length > 12)
                            sql = sql.Replace(x, "TIMESTAMP " + v + " ");
                        else
                            sql = sql.Replace(x, "DATE " + v + " ");
                    }
                    break;
            }
            // Converting CRLF to LF first and then every LF to CRLF leaves all line breaks as CRLF
            // without doubling the ones that already were.
            sql = sql.Replace("\r\n", "\n");
            sql = sql.Replace("\n", "\r\n");
            sb.Append(sql);
            // Text ending in a comment close only gets a line break and never a terminator, even
            // in batch files.
            if (sql.EndsWith("*/"))
            {
                sb.AppendLine();
            }
            else if (isBatchFile)
            {
                // In SQL Server batch files each statement ends with a line break and a GO line,
                // unless it already ends with GO.
                if (_dbType == DbTypes.SqlServer)
                {
                    sb.AppendLine();
                    if (!sql.EndsWith("GO"))
                        sb.AppendLine("GO");
                }
                else
                {
                    // Other engines get a semicolon unless the text already ends with /, ERRORS or
                    // ;, then a line break, plus a blank line after an ERRORS ending. Outside
                    // batch files no terminator or line break is added at all.
                    if (!sql.EndsWith("/") && !sql.EndsWith("ERRORS") && !sql.EndsWith(";"))
                        sb.Append(";");
                    sb.AppendLine();
                    if (sql.EndsWith("ERRORS"))
                        sb.AppendLine();
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds the AlterTable statements for one alter element, or returns null when db-type
        /// excludes the engine. Fields and table-level constraints are parsed into a fresh Table
        /// named by the name attribute. For a Postgres modify, that Table is split into
        /// single-change statements; otherwise it is returned as one statement.
        /// </summary>
        private static List<AlterTable> ParseAlterTable(XmlNode node, AlterTable.AlterTableTypes alterType, ref bool disableLengthChecks)
        {
            if (node.Attributes == null)
                return null;
            var dbTypes = ParseDbTypes(node.Attributes["db-type"]?.InnerText);
            if (dbTypes.Count > 0 && !dbTypes.Contains(_dbType))
            {
                return null;
            }
            var alterTableLines = new List<AlterTable>();
            var alterTable = new AlterTable(alterType);
            alterTable.Table = new Table();
            alterTable.Table.Name = node.Attributes["name"].InnerText;
            XmlNodeList fields = node.SelectNodes("field");
            if (fields != null)
                foreach (XmlNode fNode in fields)
                    ParseField(fNode, alterTable.Table, ref disableLengthChecks);
            FillConstraintList(alterTable.Table, null, node);

            //postgres imposes too many restrictions on the alter column statement
            if (_dbType == DbTypes.Postgres
                && alterType == AlterTable.AlterTableTypes.Modify)
            {
                // Each field can give up to two statements: one with its type, size and default
                // when it has a type, and one with only its null setting when notnull was given.
                // In a Postgres alter-column call WriteField skips the type whenever
                // NotNullSpecified is set, so the type copy leaves it false. Table-level
                // constraints parsed above are not carried over, and a field with neither type nor
                // notnull yields no statement.
                foreach (var field in alterTable.Table.Fields)
                {
                    if (!string.IsNullOrEmpty(field.Type))
                    {
                        //type
                        var alterField = new AlterTable(AlterTable.AlterTableTypes.Modify);
                        alterField.Table = new Table { Name = alterTable.Table.Name };
                        alterField.Table.Fields.Add(new Field(alterField.Table)
                        {
                            Name = field.Name,
                            Type = field.Type,
                            Size = field.Size,
                            Default = field.Default,
                            Comment = ""
                            //dont add constraints to non-primary alter columns, these are added elsewhere
                        });
                        alterTableLines.Add(alterField);
                    }
                    if (field.NotNullSpecified)
                    {
                        //not null
                        var alterField = new AlterTable(AlterTable.AlterTableTypes.Modify);
                        alterField.Table = new Table { Name = alterTable.Table.Name };
                        alterField.Table.Fields.Add(new Field(alterField.Table)
                        {
                            Name = field.Name,
                            //dont add constraints to non-primary alter columns, these are added elsewhere
                            NotNullSpecified = true,
                            NotNull = field.NotNull,
                            Type = field.Type,
                            Size = "",
                            Default = "",
                            Comment = ""
                        });
                        alterTableLines.Add(alterField);
                    }
                }
            }
            else
            {
                // Every other engine and alter type keeps the single statement with all its fields
                // and constraints.
                alterTableLines.Add(alterTable);
            }
            return alterTableLines;
        }
    }
}
