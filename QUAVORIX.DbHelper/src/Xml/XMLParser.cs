/*
 * Converts an XML schema description whose root element is named database into one SQL script for
 * the Oracle, SQL Server, Postgres or DB2 dialect held in dbType. XmlToSql works in two passes. It
 * first parses each child element, in document order, into an in-memory object: a table, an
 * alter-table change, an index, a trigger command, a raw statement or a comment line. It then
 * hands each object to the matching Write method and concatenates the results. Every helper reads
 * the static dbType and constraintNames fields, which only XmlToSql sets, so the helpers depend on
 * being reached from inside that call. WriteStmt is the shared finisher: it applies the dialect
 * rewrites and adds each statement's terminator.
 */
namespace QUAVORIX.DbHelper.Xml
{
    using System.Collections.Generic;
    using System.Data;  
    using System.Text;
    using System.Xml;
    using System.Text.RegularExpressions;

    public static class XmlParser
    {
        /// <summary>
        /// Target dialect for the current XmlToSql call. The parse helpers read it to filter
        /// db-type attributes and to split Postgres column changes, and nearly every writer reads
        /// it to pick syntax, so it must be assigned before either pass starts.
        /// </summary>
        static private DbTypes dbType;

        /// <summary>
        /// Names produced by GenerateConstraintName during the current call, kept so each generated
        /// name is unique within one script. Names given in the XML are never added here, so a
        /// generated name is checked only against other generated names.
        /// </summary>
        static List<string> constraintNames;

        /// <summary>
        /// Column at which a field's type starts: the field name, after a leading space, is padded
        /// to this width.
        /// </summary>
        const int tab1 = 24;
        /// <summary>
        /// Column at which follow-on clauses such as DEFAULT, NOT NULL and CONSTRAINT start, so the
        /// CREATE TABLE body lines up.
        /// </summary>
        const int tab2 = 40;

        /// <param name="isUpdate">pour forcer la synchronisation manuelle des séquences (suite à une modification de la base)</param>
        /// <param name="writeSqlComments">if true will write comment lines between every sql command.</param>
        static public string XmlToSql(string xmlString, DbTypes dbtype, bool isUpdate = false, bool writeSqlComments = true)
        {
            // Both statics are reset here because parsing already depends on the dialect:
            // ParseTable and ParseAlterTable compare db-type attributes against it. Clearing the
            // name list means constraint names left over from an earlier call cannot force number
            // suffixes in this script.
            dbType = dbtype;
            constraintNames = new List<string>();
            StringBuilder xml;
            // Holds the parsed objects of mixed types in document order, so the write pass emits
            // statements in the same order the XML lists them.
            List<object> dbObjectList = new List<object>();
            XmlDocument document = new XmlDocument();
            // LoadXml throws XmlException on malformed input, so no partial script is produced.
            document.LoadXml(xmlString);

            // The path selects only direct element children of a root named database. Elements
            // with any other name match no branch below and are dropped without notice.
            foreach (XmlNode tableNode in document.SelectNodes("database/*")) {
                if (tableNode.Name == "table") {
                    // ParseTable returns null when the table's db-type names another dialect. The
                    // null is still added, but a null never matches any of the is tests in the
                    // write loop, so it simply drops out.
                    Table table = ParseTable(tableNode);
                    dbObjectList.Add(table);
                }
                else if (tableNode.Name == "alter-table-add") {
                    // An alter element can yield several objects: for a Postgres modify, each
                    // column becomes a separate type change and a separate NOT NULL change. Each
                    // object is added in turn.
                    foreach (AlterTable alterTable in ParseAlterTable(tableNode, AlterTable.AlterTableTypes.Add)) {
                        dbObjectList.Add(alterTable);
                    }
                }
                else if (tableNode.Name == "alter-table-modify") {
                    foreach (AlterTable alterTable in ParseAlterTable(tableNode, AlterTable.AlterTableTypes.Modify)) {
                        dbObjectList.Add(alterTable);
                    }
                }
                else if (tableNode.Name == "alter-table-dropconstraint") {
                    foreach (AlterTable alterTable in ParseAlterTable(tableNode, AlterTable.AlterTableTypes.DropConstraint)) {
                        dbObjectList.Add(alterTable);
                    }
                }
                else if (tableNode.Name == "alter-table-addconstraint") {
                    foreach (AlterTable alterTable in ParseAlterTable(tableNode, AlterTable.AlterTableTypes.AddConstraint)) {
                        dbObjectList.Add(alterTable);
                    }
                }
                else if (tableNode.Name == "modify-triggers") {
                    TriggerCommand command = ParseTriggerCommand(tableNode);
                    dbObjectList.Add(command);
                }
                else if (tableNode.Name == "index") {
                    Index index = ParseIndex(tableNode);
                    dbObjectList.Add(index);
                }
                else if (tableNode.Name == "sql-statement") {
                    SqlStatement sql = ParseSqlStatement(tableNode);
                    dbObjectList.Add(sql);
                }
                else if (tableNode.Name == "comment") {
                    // The comment element's inner text is kept as it is. It is written out only
                    // when writeSqlComments is true.
                    CommentLine com = new CommentLine(tableNode.InnerText);
                    dbObjectList.Add(com);
                }
            }

            xml = new StringBuilder();

            // Only Oracle and DB2 scripts get the SET ECHO ON header; SQL Server and Postgres
            // scripts start directly with the first statement.
            switch (dbType) {
                case DbTypes.Oracle:
                    xml.AppendLine("SET ECHO ON");
                    break;
                case DbTypes.DB2:
                    xml.AppendLine("SET ECHO ON");
                    break;
            }

            // Dispatch goes by runtime type, so adding a new element kind needs a branch both in
            // the parse loop above and here.
            foreach (object dbObject in dbObjectList) {
                if (dbObject is Table) {
                    xml.Append(WriteTable((Table)dbObject, writeSqlComments));
                }
                else if (dbObject is AlterTable) {
                    xml.Append(WriteAlterTable((AlterTable)dbObject));
                }
                else if (dbObject is SqlStatement) {
                    xml.Append(WriteSqlStatement((SqlStatement)dbObject, writeSqlComments));
                }
                else if (dbObject is Index) {
                    xml.Append(WriteIndex((Index)dbObject));
                }
                else if (dbObject is TriggerCommand) {
                    xml.Append(WriteTriggerCommand((TriggerCommand)dbObject));
                }
                else if (dbObject is CommentLine) {
                    if (writeSqlComments) {
                        xml.Append(WriteCommentLine((CommentLine)dbObject, writeSqlComments));
                    }
                }
            }

            // With isUpdate set, the script ends with a call to a routine named sync_sequences, in
            // each dialect's call syntax. The script only calls that routine and never creates it,
            // and DB2 gets no call at all.
            if (isUpdate) {
                switch (dbType) {
                    case DbTypes.Oracle:
                        xml.AppendLine("EXEC sync_sequences();");
                        break;
                    case DbTypes.SqlServer:
                        xml.AppendLine("EXECUTE sync_sequences");
                        xml.AppendLine("GO");
                        break;
                    case DbTypes.Postgres:
                        xml.AppendLine("SELECT sync_sequences();");
                        break;
                }
            }

            return xml.ToString();
        }

        /// <summary>
        /// Maximum identifier length for the current dialect, used by CheckDbIdentifierName and
        /// GenerateConstraintName. Any dialect value not listed in the switch falls back to 30.
        /// </summary>
        static int identifierLength
        {
            get
            {
                int len = 30;
                switch (dbType)
                {
                    case DbTypes.Oracle:
                        len = 30;
                        break;
                    case DbTypes.Postgres:
                        len = 60;
                        break;
                    case DbTypes.SqlServer:
                        len = 128;
                        break;
                    case DbTypes.DB2:
                        len = 128;
                        break;
                }
                return len;
            }
        }


        /// <summary>
        /// Emits a raw statement only if its db-type list is empty or contains the dialect name in
        /// lower case. The test is a substring match, so a value such as "oracle,postgres" allows
        /// both dialects. The text still passes through WriteStmt, so the dialect rewrites and the
        /// terminator apply to it too.
        /// </summary>
        static private string WriteSqlStatement(SqlStatement sql, bool writeSqlComments)
        {
            StringBuilder xml = new StringBuilder();

            if (string.IsNullOrEmpty(sql.AllowedDatabases) || sql.AllowedDatabases.Contains(dbType.ToString().ToLower())) 
            {
                if (writeSqlComments)
                {
                    xml.AppendLine("--****************************************************************************");
                }
                xml.Append(WriteStmt(sql.SqlText));

                xml.AppendLine();
            }
            return xml.ToString();
        }

        /// <summary>
        /// The db-type value is lower-cased so the later Contains test against
        /// dbType.ToString().ToLower() ignores case. The statement text is trimmed so WriteStmt's
        /// checks on how the text ends see its real last characters.
        /// </summary>
        static private SqlStatement ParseSqlStatement(XmlNode node)
        {
            SqlStatement sql = new SqlStatement();
            if (node.Attributes!=null)
            {
                XmlAttribute attr = node.Attributes["db-type"];
                if (attr != null)
                {
                    sql.AllowedDatabases = attr.InnerText.ToLower();

                }
                // InnerText joins all text beneath the element, so markup nested inside a
                // statement is dropped and only its text is kept.
                sql.SqlText = node.InnerText.Trim();
            }
            return sql;
        }

        /// <summary>
        /// Reads a table definition from its XML node. 
        /// </summary>
        static private Table ParseTable(XmlNode node)
        {
            if (node.Attributes == null)
                return null;

            XmlAttribute attr = node.Attributes["db-type"];
            if (attr != null && attr.InnerText.ToLower() != dbType.ToString().ToLower()) {
                return null;
            }

            Table table = new Table();

            // The name attribute is required; when it is absent, the InnerText access throws
            // NullReferenceException.
            table.Name = node.Attributes["name"].InnerText;

            table.SequenceCache = 1;
            attr = node.Attributes["sequence-cache"];
            // A missing sequence-cache means 0, meaning no sequence and no identity column. A
            // non-numeric value makes int.Parse throw FormatException.
            table.SequenceCache = attr == null ? 0 : int.Parse(attr.InnerText);

            XmlNode commentNode = node.SelectSingleNode("comment");
            // InnerXml keeps the comment's markup so that BR tags can become CRLF line breaks.
            // HtmlDecode then turns the remaining entities back into characters, and CleanComment
            // removes the XML indentation left after each break.
            table.Comment = commentNode == null ? "" : commentNode.InnerXml.Replace("<BR/>", "\r\n").Replace("<BR />", "\r\n");
            table.Comment = CleanComment(System.Net.WebUtility.HtmlDecode(table.Comment));
            // Fields keep document order. WriteField's trailing-comma rule and the SQL Server
            // cascade check in WriteFieldConstraints both rely on a field's position in this list.
            foreach (XmlNode fNode in node.SelectNodes("field")) {
                ParseField(fNode, table);
            }

            // Passing a null field makes FillConstraintList attach the constraint child elements
            // of the table element to the table itself.
            FillConstraintList(table, null, node);

            foreach (XmlNode indexNode in node.SelectNodes("index")) {
                // Index elements nested in a table take the enclosing table's name instead of
                // reading a table-name attribute.
                Index index = ParseIndex(indexNode, table.Name);
                if (index != null) {
                    table.Indexes.Add(index);
                }
            }
            ExtractExtra(node, table.Extras);
            return table;
        }

        /// <summary>
        /// Attributes that are absent become empty strings, and the write side treats an empty
        /// string as not specified. The name attribute is required. WriteField rejects an empty
        /// type, except on the Postgres alter path that writes only the NOT NULL change.
        /// </summary>
        static private void ParseField(XmlNode fNode, Table table)
        {
            if (fNode.Attributes == null)
                return;
            Field field = new Field(table);
            field.Name = fNode.Attributes["name"].InnerText;
            XmlAttribute attr = fNode.Attributes["type"];
            field.Type = attr == null ? "" : fNode.Attributes["type"].InnerText;
            attr = fNode.Attributes["size"];
            field.Size = attr == null ? "" : attr.InnerText;
            attr = fNode.Attributes["default"];
            field.Default = attr == null ? "" : attr.InnerText;

            // Presence and value are kept apart. An absent notnull writes no nullability clause at
            // all, "true" (in any case) writes NOT NULL, and any other value writes NULL, or DROP
            // NOT NULL in a Postgres alter.
            field.NotNullSpecified = (fNode.Attributes["notnull"] != null);
            if (field.NotNullSpecified)
            {
                field.NotNull = (fNode.Attributes["notnull"].InnerText.ToLower() == "true");
            }
            XmlNode commentNode = fNode.SelectSingleNode("comment");

            field.Comment = commentNode == null ? "" : commentNode.InnerXml.Replace("<BR/>", "\r\n").Replace("<BR />", "\r\n");
            
            field.Comment = CleanComment(System.Net.WebUtility.HtmlDecode(field.Comment));

            // Field-level constraints are attached to the field before it joins the table.
            // Constraint(field) gets the owner so the writers can reach the field and its table
            // from the constraint.
            FillConstraintList(null, field, fNode);
            table.Fields.Add(field);
        }

        /// <summary>
        /// Trims the ends, then repeats the replacements until a pass no longer shortens the text.
        /// Each pass removes one space after every newline, so "a\n   b" needs three passes to
        /// become "a\nb". A space on each side of a carriage return is likewise collapsed to the
        /// carriage return alone.
        /// </summary>
        static string CleanComment(string comment)
        {
            comment = comment.Trim();
            int len;
            do
            {
                len = comment.Length;
                comment = comment.Replace("\n ", "\n");
                comment = comment.Replace(" \r ", "\r");
            } while (len > comment.Length);
            return comment;
        }

        /// <summary>
        /// The table-name, trigger-name and action attributes must all be present, or the InnerText
        /// access throws. A blank trigger-name leaves TriggerName unassigned, and
        /// WriteTriggerCommand then targets every trigger on the table. The action name is parsed
        /// into the enum ignoring case, and Enum.Parse throws ArgumentException for an unknown
        /// name.
        /// </summary>
        static private TriggerCommand ParseTriggerCommand(XmlNode fNode)
        {
            if (fNode.Attributes==null)
                return null;

            TriggerCommand command = new TriggerCommand();

            command.TableName = fNode.Attributes["table-name"].InnerText;

            if (!string.IsNullOrWhiteSpace(fNode.Attributes["trigger-name"].InnerText))
            {
                command.TriggerName = fNode.Attributes["trigger-name"].InnerText;
            }
            command.Action = (TriggerCommand.TriggerAction)System.Enum.Parse(typeof(TriggerCommand.TriggerAction), fNode.Attributes["action"].InnerText, true);

            return command;
        }

        /// <summary>
        /// Top-level index elements name their table through the table-name attribute; the overload
        /// below then does the actual parsing.
        /// </summary>
        static private Index ParseIndex(XmlNode fNode)
        {
            if (fNode.Attributes == null)
                return null;
            string tableName = fNode.Attributes["table-name"].InnerText;
            return ParseIndex(fNode, tableName);
        }

        /// <summary>
        /// The name and fields attributes are required. Any unique attribute marks the index
        /// unique, whatever its value. The fields text is copied as it is into the parentheses of
        /// CREATE INDEX.
        /// </summary>
        static private Index ParseIndex(XmlNode fNode, string tableName)
        {
            if (fNode.Attributes == null)
                return null;

            Index index = new Index();
            index.TableName = tableName;

            index.Name = fNode.Attributes["name"].InnerText;
            index.Unique = (fNode.Attributes["unique"] != null);
            index.Fields = fNode.Attributes["fields"].InnerText;
            ExtractExtra(fNode, index.Extras);

            return index;
        }

        /// <summary>
        /// Collects extra child elements, whose text is appended verbatim to the owning statement
        /// or clause. Their db-type is lower-cased for the substring match the writers perform
        /// against the dialect name.
        /// </summary>
        static private void ExtractExtra(XmlNode node, List<Extra> list)
        {
            foreach (XmlNode xExtraNode in node.SelectNodes("extra")) {
                if (xExtraNode.Attributes == null)
                    continue;
                Extra extra = new Extra();
                XmlAttribute attr = xExtraNode.Attributes["db-type"];
                if (attr != null) {
                    extra.AllowedDatabases = attr.InnerText.ToLower();
                }
                extra.ExtraText = xExtraNode.InnerText;
                list.Add(extra);
            }
        }

        /// <summary>
        /// Builds constraints owned by either the field or the table, whichever is not null; the
        /// field wins when both are given. The type text is kept as written, and IsForeignKey on
        /// the new constraint decides whether ON DELETE suffixes are split off.
        /// </summary>
        static private void FillConstraintList(Table ownerTable, Field ownerField, XmlNode node)
        {
            foreach (XmlNode cNode in node.SelectNodes("constraint")) {
                if (cNode.Attributes == null)
                    continue;

                Constraint constraint;
                if (ownerField != null) {
                    constraint = new Constraint(ownerField);
                } else {
                    constraint = new Constraint(ownerTable);
                }
                XmlAttribute attr = cNode.Attributes["type"];
                constraint.Type = attr == null ? "" : cNode.Attributes["type"].InnerText;
                attr = cNode.Attributes["conditions"];
                constraint.Conditions = attr == null ? "" : attr.InnerText;
                {
                    string old;
                    // Repeats until a pass no longer shortens the text, so runs of spaces of any
                    // length collapse to one. For example, "(x   in(1,2))" becomes "(x in(1,2))",
                    // and the IN normalisation below then makes it "(x IN (1,2))".
                    do {
                        old = constraint.Conditions;
                        constraint.Conditions = constraint.Conditions.Replace("  ", " ");
                    } while (old.Length > constraint.Conditions.Length);
                    // The loop ends only when a pass changes nothing, so old already equals the
                    // fully collapsed text.
                    constraint.Conditions = old.Replace(" in (", " IN (").Replace(" IN(", " IN (").Replace(" in(", " IN (");
                }
                // A trailing ON DELETE CASCADE or ON DELETE SET NULL, matched ignoring case, is
                // cut off and stored as a flag, so WriteFieldConstraints can decide per dialect
                // whether to write it. For example, "REFERENCES client(id) on delete cascade"
                // leaves "REFERENCES client(id)" with OnDeleteCascade set.
                if (constraint.IsForeignKey) {
                    {
                        string OnDeleteCascade = "ON DELETE CASCADE";
                        if (constraint.Conditions.ToUpper().EndsWith(OnDeleteCascade)) {
                            constraint.Conditions = constraint.Conditions.Substring(0, constraint.Conditions.Length - OnDeleteCascade.Length).TrimEnd();
                            constraint.OnDeleteCascade = true;
                        }
                    }
                    {
                        string OnDeleteSetNull = "ON DELETE SET NULL";
                        if (constraint.Conditions.ToUpper().EndsWith(OnDeleteSetNull)) {
                            constraint.Conditions = constraint.Conditions.Substring(0, constraint.Conditions.Length - OnDeleteSetNull.Length).TrimEnd();
                            constraint.OnDeleteSetNull = true;
                        }
                    }
                }
                attr = cNode.Attributes["name"];
                // A constraint without a name attribute gets an empty name; CheckDbIdentifierName
                // returns an empty name unchanged.
                constraint.Name = attr == null ? "" : attr.InnerText;

                if (ownerField != null) {
                    ownerField.Constraints.Add(constraint);
                } else {
                    ownerTable.Constraints.Add(constraint);
                }
                ExtractExtra(cNode, constraint.Extras);
            }
        }

        /// <summary>
        /// Converts the table in a list of SQL instructions.
        /// </summary>
        static private string WriteTable(Table table, bool writeSqlComments)
        {
            StringBuilder xml = new StringBuilder();

            if (writeSqlComments)
            {
                xml.AppendLine("--****************************************************************************");
            }
            // A positive cache size creates seq_<table>, shortened to the dialect's limit; SQL
            // Server gets an IDENTITY column from WriteField instead. A size of 1 adds NOCACHE on
            // Oracle and DB2 and nothing on Postgres; larger sizes add CACHE n. For example, a
            // cache of 20 on Postgres gives "CREATE SEQUENCE seq_orders CACHE 20;".
            if (table.SequenceCache > 0 && dbType != DbTypes.SqlServer) {
                string sql = "CREATE SEQUENCE " + CheckDbIdentifierName("seq_" + table.Name);
                if (table.SequenceCache == 1) {
                    if (dbType == DbTypes.Oracle || dbType == DbTypes.DB2) {
                        sql += " NOCACHE";
                    }
                } else {
                    sql += " CACHE " + table.SequenceCache;
                }
                xml.Append(WriteStmt(sql));
            }

            string unqIndexTrigger = "";
            // DB2 only: a unique table constraint that includes a nullable column is replaced by a
            // plain index plus a trigger. The loop walks backwards so that RemoveAt(k) cannot
            // shift constraints that have not been visited yet.
            for (int k = table.Constraints.Count - 1; k >= 0; k--) {
                Constraint constraint = table.Constraints[k];
                if (constraint.IsUnique && dbType == DbTypes.DB2) {
                    bool needTrigger = false;
                    string fields = "";
                    string triggerWhere = "";
                    // Splitting on a captured group keeps the delimiters as tokens. "(code, site)"
                    // yields "", "(", "code", ",", " site", ")", "", so the loop visits the tokens
                    // between the first "(" and the first ")" and skips the commas.
                    Regex valueRegex = new Regex(@"([\,\(\)])");
                    List<string> valueStrings = new List<string>(valueRegex.Split(constraint.Conditions));
                    for (int i = valueStrings.IndexOf("(") + 1; i < valueStrings.IndexOf(")"); i++) {
                        string f = valueStrings[i].Trim();
                        if (f == ",") {
                            continue;
                        }
                        foreach (Field field in table.Fields) {
                            // Column names must match exactly, case included. A name that matches
                            // no field is left out of both the index column list and the trigger
                            // condition.
                            if (field.Name == f) {
                                fields += field.Name + ",";
                                if (field.NotNull) {
                                    triggerWhere += string.Format(" {0} = new.{0} AND", field.Name);
                                } else {
                                    needTrigger = true;
                                    // A nullable column compares as equal when both the stored
                                    // value and the new value are NULL, so the trigger also
                                    // rejects duplicates that differ only by holding NULL. Each
                                    // term ends with " AND", and the Substring below removes the
                                    // last four characters of that final " AND".
                                    triggerWhere += string.Format(" ({0} = new.{0} OR ({0} IS NULL AND new.{0} IS NULL)) AND", field.Name);
                                }
                            }
                        }
                    }
                    if (needTrigger) {
                        Trace.TraceLine("Table constraint {0} removed from {1}, fields {2}", constraint.Name, table.Name, fields);
                        table.Constraints.RemoveAt(k);
                        unqIndexTrigger += string.Format("CREATE INDEX unqidx_{0} ON {0}({1});\r\n", table.Name, fields.TrimEnd(','));
                        // With no primary key, the trigger counts matching rows after the write
                        // and fails when more than one exists. With a primary key, it looks for
                        // any other row (by key) with the same values. Both end with a "/" line,
                        // which WriteStmt would treat as an already terminated block.
                        string pkey = table.PrimaryKeyName;
                        if (pkey == "") {
                            unqIndexTrigger += string.Format("CREATE OR REPLACE TRIGGER trg_unq_{0}\n" +
                                "AFTER INSERT OR UPDATE ON {0}\n" +
                                "REFERENCING NEW AS new\n" +
                                "FOR EACH ROW\n" +
                                "BEGIN\n" +
                                "  IF (SELECT COUNT(*) FROM {0} WHERE\n" +
                                "    {1}\n" +
                                "    ) > 1 THEN\n" +
                                "    SIGNAL SQLSTATE '23505' SET MESSAGE_TEXT = '23505 Duplicated key';\n" +
                                "  END IF;\n" +
                                "END;\n" +
                                "/\n" +
                                "\n", table.Name, triggerWhere.Substring(0, triggerWhere.Length - 4));
                        } else {
                            unqIndexTrigger += string.Format("CREATE OR REPLACE TRIGGER trg_unq_{0}\n" +
                                "AFTER INSERT OR UPDATE ON {0}\n" +
                                "REFERENCING NEW AS new\n" +
                                "FOR EACH ROW\n" +
                                "BEGIN\n" +
                                "  IF EXISTS (SELECT * FROM {0} WHERE {1} != new.{1} AND\n" +
                                "    {2}\n" +
                                "    ) THEN\n" +
                                "    SIGNAL SQLSTATE '23505' SET MESSAGE_TEXT = '23505 Duplicated key';\n" +
                                "  END IF;\n" +
                                "END;\n" +
                                "/\n" +
                                "\n", table.Name, pkey, triggerWhere.Substring(0, triggerWhere.Length - 4));
                        }
                    }
                }
            }

            // Each field clause and each constraint becomes its own line. The lines are joined
            // with "\n", WriteStmt later turns them into CRLF, and the ")" line is followed by any
            // extras that apply to the dialect, such as storage clauses.
            List<string> tableLines = new List<string>();
            xml.AppendFormat("CREATE TABLE {0} (\r\n", table.Name);
            for (int i = 0; i < table.Fields.Count; i++) {
                WriteField(table, i, tableLines);
            }
            WriteTableConstraints(table, tableLines);
            tableLines.Add(")");

            foreach (Extra extra in table.Extras) {
                if (extra.AllowedDatabases.Contains(dbType.ToString().ToLower())) {
                    tableLines.Add(extra.ExtraText);
                }
            }

            xml.Append(WriteStmt(string.Join("\n", tableLines.ToArray())));
            xml.AppendLine();

            // DB2 only: WriteFieldConstraints skips a column-level unique constraint on a nullable
            // column, so each such column gets an index plus a trigger here. The trigger ignores
            // NULL new values and looks up other rows through the table's primary key name. It is
            // appended directly, not passed through WriteStmt.
            if (dbType == DbTypes.DB2) {
                foreach (Field field in table.Fields) {
                    if (field.IsUnique && !field.NotNull) {
                        string sql;
                        sql = string.Format("CREATE INDEX unqidx_{0}_{1} ON {0}({1})"
                                , table.Name
                                , field.Name);
                        xml.Append(WriteStmt(sql));
                        sql = string.Format("CREATE OR REPLACE TRIGGER trg_unq_{0}_{1}\n" +
                            "AFTER INSERT OR UPDATE ON {0}\n" +
                            "REFERENCING NEW AS new\n" +
                            "FOR EACH ROW\n" +
                            "WHEN (new.{1} IS NOT NULL)\n" +
                            "BEGIN\n" +
                            "  IF EXISTS (SELECT {2} FROM {0} WHERE {2} != new.{2} AND {1}=new.{1}) THEN\n" +
                            "    SIGNAL SQLSTATE '23505' SET MESSAGE_TEXT = '23505 Duplicated key';\n" +
                            "  END IF;\n" +
                            "END;\n" +
                            "/\n" +
                            "\n", table.Name, field.Name, table.PrimaryKeyName);
                        xml.Append(sql);
                    }
                }
            }
            if (unqIndexTrigger != "") {
                xml.Append(unqIndexTrigger);
            }
            foreach (Index index in table.Indexes) {
                xml.Append(WriteIndex(index));
            }
            if (!string.IsNullOrEmpty(table.Comment)) {
                // Single quotes are doubled so the comment is a valid SQL string literal. Oracle
                // and Postgres use COMMENT ON TABLE, and SQL Server calls a procedure named
                // comment_on, which this script does not create. DB2 and any other dialect get no
                // table comment.
                string s = table.Comment.Replace("'", "''");
                switch (dbType) {
                    case DbTypes.Oracle:
                    case DbTypes.Postgres:
                        xml.AppendLine("COMMENT ON TABLE " + table.Name + " IS");
                        xml.Append(WriteStmt("'" + s + "'"));
                        xml.AppendLine();
                        break;
                    case DbTypes.SqlServer:
                        xml.AppendLine("EXEC comment_on '" + table.Name + "',");
                        xml.Append(WriteStmt("'" + s + "'"));
                        xml.AppendLine();
                        break;
                }
            }
            foreach (Field field in table.Fields) {
                xml.Append(WriteFieldComment(field));
            }
            return xml.ToString();
        }



        /// <summary>
        /// Builds, for example, "CREATE UNIQUE INDEX ix_a ON t(a,b)" from a unique index named ix_a
        /// on t with fields "a,b". Extras that apply to the dialect each go on their own line. The
        /// index name is used as written and not shortened.
        /// </summary>
        static private string WriteIndex(Index index)
        {
            StringBuilder xml = new StringBuilder();
            string sql = string.Format("CREATE {0}INDEX {1} ON {2}({3})"
                    , index.Unique ? "UNIQUE " : ""
                    , index.Name
                    , index.TableName
                    , index.Fields);
            foreach (Extra extra in index.Extras) {
                if (extra.AllowedDatabases.Contains(dbType.ToString().ToLower())) {
                    sql += "\n" + extra.ExtraText;
                }
            }

            xml.Append(WriteStmt(sql));
            xml.AppendLine();

            return xml.ToString();
        }

        /// <summary>
        /// Without a trigger name, every trigger on the table is targeted: Oracle gets "ALTER TABLE
        /// t &lt;ACTION&gt; ALL TRIGGERS" and the other dialects "ALTER TABLE t &lt;ACTION&gt;
        /// TRIGGER ALL". With a name, the syntax differs per dialect, and DB2 or any other value
        /// leaves the statement text empty. In both cases the enum name of the action, upper-cased,
        /// serves as the SQL keyword.
        /// </summary>
        static private string WriteTriggerCommand(TriggerCommand command)
        {
            StringBuilder xml = new StringBuilder();
            string sql;

            if (string.IsNullOrWhiteSpace(command.TriggerName))
            {
                sql = string.Format("ALTER TABLE {0} {1} "
                        , command.TableName
                        , command.Action.ToString().ToUpper());
                if (dbType == DbTypes.Oracle)
                {
                    sql += "ALL TRIGGERS ";
                }
                else
                {
                    sql += "TRIGGER ALL ";
                }
            }
            else
            {
                switch (dbType)
                {
                    case DbTypes.Oracle:
                        sql = string.Format("ALTER TRIGGER {0} {1} "
                            , command.TriggerName
                            , command.Action.ToString().ToUpper());
                        break;
                    case DbTypes.SqlServer:
                        sql = string.Format("{0} TRIGGER {1} ON {2} "
                            , command.Action.ToString().ToUpper()
                            , command.TriggerName
                            , command.TableName);
                        break;
                    case DbTypes.Postgres:
                        sql = string.Format("ALTER TABLE {0} {1} TRIGGER {2} "
                            , command.TableName
                            , command.Action.ToString().ToUpper()
                            , command.TriggerName);
                        break;
                    default:
                        sql = "";
                        break;
                }
            }

            foreach (Extra extra in command.Extras)
            {
                if (extra.AllowedDatabases.Contains(dbType.ToString().ToLower()))
                {
                    sql += "\n" + extra.ExtraText;
                }
            }
            xml.Append(WriteStmt(sql));
            xml.AppendLine();
            return xml.ToString();
        }
        
        /// <summary>
        /// Surrounds the "--" comment with blank lines so it stands apart from the statements
        /// around it. The caller already tests writeSqlComments, and this method tests it again.
        /// </summary>
        static private string WriteCommentLine(CommentLine comment, bool writeSqlComments)
        {
            StringBuilder xml = new StringBuilder();
            if (writeSqlComments)
            {
                xml.AppendLine();
                xml.AppendLine("--" + comment.Comment);
                xml.AppendLine();
            }

            return xml.ToString();
        }


        /// <summary>
        /// The CREATE TABLE form: the column is written with its full type, default and
        /// constraints.
        /// </summary>
        static private void WriteField(Table table, int fieldNum, List<string> tableLines)
        {
            WriteField(table, fieldNum, false, tableLines);
        }


        /// <summary>
        /// Appends the lines for one column to tableLines. Each clause is started on its own line,
        /// with line reset to "" and PadRight aligning the next clause at tab2. The type
        /// translation overwrites field.Type and field.Size, and BOOL or DATE add constraints to
        /// the field. A second call on the same field would therefore see the dialect's type, such
        /// as NUMBER, and throw in the default branch.
        /// </summary>
        static private void WriteField(Table table, int fieldNum, bool isAlterColumnStatement, List<string> tableLines)
        {
            Field field = table.Fields[fieldNum];
            // PadRight adds a space before padding, so a field name of 23 characters or more still
            // gets a separating space.
            string line = PadRight(" " + field.Name, tab1);

            bool notWriteIdentity = false;
            // ALTER TABLE BOUTIX ALTER uses the same code as the field on a create table IF the field specify a not null.
            // So there is two case to code
            if (field.NotNullSpecified & isAlterColumnStatement && dbType == DbTypes.Postgres)
            {
                notWriteIdentity = true;
            }
            if (!notWriteIdentity)
            {
                // Maps the generic type names to the dialect. The match is case-sensitive, so
                // "integer" reaches the default branch and throws. Dialects with no branch in a
                // nested switch keep the generic name and size.
                switch (field.Type)
                {
                    case "INTEGER":
                        if (dbType == DbTypes.Oracle)
                        {
                            field.Type = "NUMBER";
                            field.Size = "9";
                        }
                        break;
                    case "BIGINT":
                        if (dbType == DbTypes.Oracle)
                        {
                            field.Type = "NUMBER";
                            field.Size = "18";
                        }
                        else if (dbType == DbTypes.SqlServer)
                        {
                            field.Type = "INT";
                        }
                        break;
                    case "MONEY":
                        field.Type = "NUMERIC";
                        // MONEY becomes NUMERIC(15,3) for every dialect.
                        field.Size = "15,3";
                        break;
                    case "FLOAT":
                        switch (dbType)
                        {
                            case DbTypes.Oracle:
                                field.Type = "NUMBER";
                                break;
                            case DbTypes.SqlServer:
                            case DbTypes.DB2:
                            case DbTypes.Postgres:
                                field.Type = "DOUBLE PRECISION";
                                break;
                        }
                        break;
                    case "BOOL":
                        field.Type = "NUMERIC";
                        field.Size = "1";
                        // BOOL becomes NUMERIC(1) with a generated "bit_" CHECK limiting values to
                        // 0 and 1. The check is added only when the table is created, because an
                        // altered column's constraints are written through the same
                        // WriteFieldConstraints call.
                        if (!isAlterColumnStatement)
                        {
                            Constraint constraint = new Constraint(field);
                            constraint.Name = GenerateConstraintName("bit_", table.Name, field.Name);
                            constraint.Type = "CHECK";
                            constraint.Conditions = string.Format("({0} IN (0,1))", field.Name);
                            field.Constraints.Add(constraint);
                        }
                        break;
                    case "DATE":
                        {
                            Constraint constraint = new Constraint(field);
                            constraint.Name = GenerateConstraintName("dat_", table.Name, field.Name);
                            constraint.Type = "CHECK";
                            switch (dbType)
                            {
                                case DbTypes.Oracle:
                                    constraint.Conditions = string.Format("({0} = TRUNC({0}))", field.Name);
                                    break;
                                case DbTypes.SqlServer:
                                    field.Type = "DATETIME";
                                    constraint.Conditions = string.Format("({0} = TRUNCDATE({0}))", field.Name);
                                    break;
                                case DbTypes.DB2:
                                case DbTypes.Postgres:
                                    break;

                            }
                            if (!string.IsNullOrEmpty(constraint.Conditions))
                            {
                                field.Constraints.Add(constraint);
                            }
                        }
                        break;
                    case "DATETIME":
                        switch (dbType)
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
                        switch (dbType)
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
                        switch (dbType)
                        {
                            case DbTypes.Oracle:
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
                        switch (dbType)
                        {
                            case DbTypes.Oracle:
                                break;
                            case DbTypes.SqlServer:
                                field.Type = "IMAGE";
                                break;
                            case DbTypes.Postgres:
                                field.Type = "BYTEA";
                                break;
                        }
                        break;
                    case "NUMERIC":
                    case "VARCHAR":
                        break;
                    default:
                        // Any type not listed above throws ArgumentException, including an empty
                        // type coming from a field without a type attribute.
                        throw new System.ArgumentException("Invalid field type '" + field.Type + "' of table " + table.Name);
                }

                // Postgres ALTER COLUMN syntax needs the TYPE keyword before the new type.
                if (!string.IsNullOrEmpty(field.Type) & isAlterColumnStatement && dbType == DbTypes.Postgres)
                {
                    // ALTER TABLE BOUTIX ALTER NUMERO_PIECE TYPE INTEGER;
                    line += "TYPE ";
                }
                line += field.Type;
                if (field.Size != "")
                {
                    // On Oracle, VARCHAR sizes are written with character length semantics, for
                    // example "VARCHAR(50 CHAR)"; other dialects get "VARCHAR(50)".
                    if (field.Type == "VARCHAR" && dbType == DbTypes.Oracle)
                    {
                        line += "(" + field.Size + " CHAR)";
                    }
                    else
                    {
                        line += "(" + field.Size + ")";
                    }
                }
            }

            // SQL Server has no sequence in this script, so a primary-key column of a table whose
            // cache is above 1 becomes IDENTITY(1,1) instead. A cache of exactly 1 gives neither a
            // sequence nor an identity on SQL Server.
            if (dbType == DbTypes.SqlServer && field.IsPrimaryKey && field.Table.SequenceCache > 1)
            {
                line = PadRight(line, tab2) + "IDENTITY(1,1)";
                tableLines.Add(line);
                line = "";
            }
            if (field.Default != "")
            {
                string def = field.Default;
                // For a TO_DATE default, the split keeps delimiters: "TO_DATE('x','f')" yields
                // "TO_DATE", "(", "'x'", ",", ... so index 2 is the quoted first argument. SQL
                // Server turns it into "{d 'x'}", and DB2 and Postgres into "DATE('x')"; Oracle
                // keeps TO_DATE.
                Regex valueRegex = new Regex(@"([\,\(\)])");
                List<string> valueStrings = new List<string>(valueRegex.Split(def));
                if (valueStrings[0].ToUpper() == "TO_DATE")
                {
                    switch (dbType)
                    {
                        case DbTypes.SqlServer:
                            def = "{d " + valueStrings[2] + "}";
                            break;
                        case DbTypes.DB2:
                        case DbTypes.Postgres:
                            def = "DATE(" + valueStrings[2] + ")";
                            break;
                    }
                }
                else if (def.ToUpper() == "GETDATE()" && dbType == DbTypes.Oracle)
                {
                    def = "SYSDATE";
                }
                // A SQL Server column change that carries a default stops the whole conversion
                // with an exception instead of writing partial SQL.
                if (isAlterColumnStatement && dbType == DbTypes.SqlServer)
                {
                    throw new System.Exception("SQL server does not accept default values on modify column statments.");
                }
                line = PadRight(line, tab2) + "DEFAULT " + def;
                tableLines.Add(line);
                line = "";
            }
            if (field.NotNullSpecified)
            {
                if (field.NotNull)
                {
                    // Postgres alters nullability with SET NOT NULL or DROP NOT NULL; the CREATE
                    // form and the other dialects write NOT NULL or NULL.
                    if (isAlterColumnStatement && dbType == DbTypes.Postgres)
                    {
                        // ALTER TABLE BOUTIX ALTER NUMERO_PIECE SET NOT NULL;
                        line = PadRight(line, tab2) + "SET NOT NULL";
                    }
                    else
                    {
                        line = PadRight(line, tab2) + "NOT NULL";
                    }
                }
                else
                {
                    if (isAlterColumnStatement && dbType == DbTypes.Postgres)
                    {
                        line = PadRight(line, tab2) + "DROP NOT NULL";
                    }
                    else
                    {
                        line = PadRight(line, tab2) + "NULL";
                    }
                }
                tableLines.Add(line);
                line = "";
            }
            // Passed by reference so that the first constraint can continue the pending line
            // instead of starting a new one.
            WriteFieldConstraints(field, tableLines, ref line);
            if (line != "")
                tableLines.Add(line);

            // The last line of this field gets a comma when another field or any table constraint
            // follows. TrimEnd removes the padding so the comma sits right after the text.
            if (table.Constraints.Count > 0 || fieldNum < table.Fields.Count - 1)
            {
                tableLines[tableLines.Count - 1] = tableLines[tableLines.Count - 1].TrimEnd() + ",";
            }
        }

        /// <summary>
        /// Writes each column constraint as a CONSTRAINT name line followed by its clauses,
        /// indented to tab2. The first line continues whatever is left pending in line.
        /// </summary>
        static private void WriteFieldConstraints(Field field, List<string> tableLines, ref string line)
        {
            string margin = new string(' ', tab2);
            foreach (Constraint constraint in field.Constraints)
            {
                if (constraint.IsPrimaryKey)
                {
                    // DB2 gets an explicit NOT NULL before the primary key clause, whatever
                    // nullability the XML gave.
                    if (dbType == DbTypes.DB2)
                    {
                        line = PadRight(line, tab2) + "NOT NULL";
                        tableLines.Add(line);
                        line = "";
                    }
                    line = PadRight(line, tab2) + "CONSTRAINT " + CheckDbIdentifierName(constraint.Name);
                    tableLines.Add(line);

                    line = "";
                    tableLines.Add(margin + "PRIMARY KEY");
                    foreach (Extra extra in constraint.Extras)
                    {
                        if (extra.AllowedDatabases.Contains(dbType.ToString().ToLower()))
                        {
                            tableLines.Add(margin + extra.ExtraText);
                        }
                    }
                    // When the table has a sequence or identity, the key also gets a generated
                    // "ck_" check requiring values above zero.
                    if (constraint.Field.Table.SequenceCache > 0)
                    {
                        tableLines.Add(margin + "CONSTRAINT " + GenerateConstraintName("ck_", constraint.Table.Name, constraint.Field.Name));
                        tableLines.Add(margin + "CHECK (" + constraint.Field.Name + " > 0)");
                    }
                }
                else
                {
                    // On SQL Server and DB2, a unique constraint on a column not marked NOT NULL
                    // is left out of CREATE TABLE; an unspecified notnull counts as nullable. For
                    // DB2, WriteTable adds an index and trigger in its place.
                    if ((dbType == DbTypes.SqlServer || dbType == DbTypes.DB2) && constraint.IsUnique)
                    {
                        if (!constraint.Field.NotNull)
                        {
                            Trace.TraceLine("Constraint {0} removed on table {1}", constraint.Name, constraint.Table.Name);
                            continue;
                        }
                    }
                    line = PadRight(line, tab2) + "CONSTRAINT " + CheckDbIdentifierName(constraint.Name);
                    tableLines.Add(line);
                    line = "";
                    tableLines.Add(margin + constraint.Type + " " + constraint.Conditions);
                    // On SQL Server the cascade is written only if no earlier field, in list
                    // order, already has a cascading foreign key with identical condition text.
                    // For example, with two columns both "REFERENCES person(id)" and cascade, only
                    // the first gets ON DELETE CASCADE. The scan stops at the current field, so
                    // later fields are not considered.
                    if (constraint.OnDeleteCascade)
                    {
                        // sql server doesn't accept multiple cascade constraints
                        bool write = true;
                        if (dbType == DbTypes.SqlServer)
                        {
                            foreach (Field otherField in field.Table.Fields)
                            {
                                if (otherField == field)
                                {
                                    break;
                                }
                                if (otherField.IsForeignKey)
                                {
                                    foreach (Constraint otherConstraint in otherField.Constraints)
                                    {
                                        if (otherConstraint.IsForeignKey && otherConstraint.OnDeleteCascade &&
                                            constraint.Conditions == otherConstraint.Conditions)
                                        {
                                            // NO ONDELETE CASCADE
                                            write = false;
                                            break;
                                        }
                                    }
                                }

                                if (!write)
                                {
                                    break;
                                }
                            }
                        }
                        if (write)
                        {
                            tableLines.Add(margin + "ON DELETE CASCADE");
                        }
                    }
                    // The same first-one-wins rule applies to ON DELETE SET NULL. Set-null flags
                    // are compared only with other set-null flags, so a cascade on one column and
                    // a set-null on another with the same target are both written.
                    if (constraint.OnDeleteSetNull)
                    {
                        // sql server doesn't accept multiple cascade constraints
                        bool write = true;
                        if (dbType == DbTypes.SqlServer)
                        {
                            foreach (Field otherField in field.Table.Fields)
                            {
                                if (otherField == field)
                                {
                                    break;
                                }
                                if (otherField.IsForeignKey)
                                {
                                    foreach (Constraint otherConstraint in otherField.Constraints)
                                    {
                                        if (otherConstraint.IsForeignKey && otherConstraint.OnDeleteSetNull &&
                                            constraint.Conditions == otherConstraint.Conditions)
                                        {
                                            // NO ON DELETE SET NULL
                                            write = false;
                                            break;
                                        }
                                    }
                                }

                                if (!write)
                                {
                                    break;
                                }
                            }
                        }
                        if (write)
                        {
                            tableLines.Add(margin + "ON DELETE SET NULL");
                        }
                    }
                    foreach (Extra extra in constraint.Extras)
                    {
                        if (extra.AllowedDatabases.Contains(dbType.ToString().ToLower()))
                        {
                            tableLines.Add(margin + extra.ExtraText);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a column comment the same way as the table comment, with the column qualified as
        /// table.column. DB2 and any other dialect get nothing.
        /// </summary>
        static private string WriteFieldComment(Field field)
        {
            StringBuilder xml = new StringBuilder();
            if (!string.IsNullOrEmpty(field.Comment))
            {
                string comment = field.Comment.Replace("'", "''");
                switch (dbType)
                {
                    case DbTypes.Oracle:
                    case DbTypes.Postgres:
                        xml.AppendLine("COMMENT ON COLUMN " + field.Table.Name + "." + field.Name + " IS");
                        xml.Append(WriteStmt("'" + comment + "'"));
                        xml.AppendLine();
                        break;
                    case DbTypes.SqlServer:
                        xml.AppendLine("EXEC comment_on '" + field.Table.Name + "." + field.Name + "',");
                        xml.Append(WriteStmt("'" + comment + "'"));
                        xml.AppendLine();
                        break;
                }
            }
            return xml.ToString();
        }

        static private void WriteTableConstraints(Table table, List<string> tableLines)
        {
            // On SQL Server, when the table has no primary key name and no table-level primary key
            // constraint, the first unique table constraint is made CLUSTERED. Clearing the flag
            // after that first use keeps any later unique constraints nonclustered.
            bool clustered = false;
            if (dbType == DbTypes.SqlServer && string.IsNullOrEmpty(table.PrimaryKeyName))
            {
                clustered = true;
                foreach (Constraint constraint in table.Constraints)
                {
                    if (constraint.IsPrimaryKey)
                    {
                        clustered = false;
                        break;
                    }
                }
            }
            for (int i = 0; i < table.Constraints.Count; i++)
            {
                Constraint constraint = table.Constraints[i];

                string cl = "";
                if (constraint.IsUnique)
                {
                    if (clustered)
                    {
                        cl = "CLUSTERED ";
                        clustered = false;
                    }
                }
                // For example, " CONSTRAINT uq_t UNIQUE CLUSTERED (a,b)"; the name is shortened to
                // the dialect's limit, but the type and conditions are copied as parsed.
                string line = " CONSTRAINT " + CheckDbIdentifierName(constraint.Name) + " "
                    + constraint.Type + " " + cl + constraint.Conditions;
                tableLines.Add(line);

                foreach (Extra extra in constraint.Extras)
                {
                    if (extra.AllowedDatabases.Contains(dbType.ToString().ToLower()))
                    {
                        tableLines.Add(extra.ExtraText);
                    }
                }
                // Commas separate the constraints but never follow the last one, because the
                // closing ")" line comes next.
                if (i < table.Constraints.Count - 1)
                {
                    tableLines[tableLines.Count - 1] = tableLines[tableLines.Count - 1].TrimEnd() + ",";
                }
            }
        }

        /// <summary>
        /// Generates a constraint name concatenating prefix, tableName and fieldName,
        ///     short names are generated removing a vowel from the field and/or table name.
        /// </summary>
        static private string GenerateConstraintName(string prefix, string tableName, string fieldName)
        {
            tableName = tableName.Replace("_", "");
            fieldName = fieldName.Replace("_", "");
            string name;
            int rewrite = 0;
            int n = 0;
            string previous = null;
            while (true)
            {
                StringBuilder t = new StringBuilder(tableName);
                StringBuilder f = new StringBuilder(fieldName);
                // The field name is rebuilt from the original on every loop, and rewrite steps are
                // applied to it, so the count of removed vowels grows by one per retry.
                for (int i = 0; i < rewrite; i++)
                {
                    for (int k = f.Length - 3; k >= 0; k--)
                    {
                        if ("aeiouAEIOU".Contains(f[k].ToString()))
                        {
                            f.Remove(k, 1);
                            break;
                        }
                    }
                }
                
                string suffix = n > 0 ? n.ToString() : "";
                name = prefix + t + "_" + f + suffix;
                // Too long a name is cut first from the table part, down to half the limit, and
                // only then from the field part. With Oracle's 30, a table part longer than 15
                // characters loses its tail first.
                while (name.Length > identifierLength)
                {
                    if (t.Length > identifierLength/2)
                    {
                        t.Length--;
                    }
                    else
                    {
                        f.Length--;
                    }
                    name = prefix + t + "_" + f + suffix;
                }
                // When another vowel removal no longer changes the name, because no vowel is left
                // or truncation hides the change, the attempt equals the previous one. The number
                // suffix then grows instead, giving names such as ..._ISPEN1.
                if (constraintNames.Contains(name))
                {
                    // When no vowel is left to remove, the name repeats, and a number makes it differ.
                    if (name == previous)
                        n++;
                    else
                        rewrite++;
                    previous = name;
                }
                else
                {
                    break;
                }
            }
            // The chosen name is recorded so that later calls in the same script never produce it
            // again.
            constraintNames.Add(name);
            return name;

        }

        /// <summary>
        /// Shortens a sql identifier name to the limit allowed by the DBMS eliding vowels.
        /// </summary>
        /// <param name="identifierName">The identifier in a suitable case for the DBMS</param>
        /// <returns>The Shortened identifier</returns>
        static private string CheckDbIdentifierName(string identifierName)
        {
            // Walks from the end and removes lower-case vowels until the name fits. Upper-case
            // vowels are never removed, so an upper-case name over the limit is returned at its
            // full length. For example, on Oracle a 32-character "seq_" name loses its last two
            // lower-case vowels. These names are not added to constraintNames.
            if (identifierName.Length > identifierLength)
            {
                StringBuilder name = new StringBuilder(identifierName);
                for (int k = name.Length - 1; k >= 0 && name.Length > identifierLength; k--)
                {
                    if ("aeiou".Contains(name[k].ToString()))
                    {
                        name.Remove(k, 1);
                    }
                }
                identifierName = name.ToString();
            }
            return identifierName;
        }

        static private string PadRight(string line, int len)
        {
            // Appends a space before padding, so the result is always at least one character
            // longer than the input. "abc" padded to 6 gives "abc   ", while a 40-character line
            // comes back as 41 characters.
            line = (line + " ").PadRight(len);
            return line;
        }

        /// <summary>
        /// Finishes SQL instruction with a ';', and wraps long lines.
        /// </summary>
        static private string WriteStmt(string sql)
        {
            StringBuilder xml = new StringBuilder();
            sql = sql.TrimEnd();

            int pos;
            switch (dbType)
            {
                case DbTypes.SqlServer:
                    sql = sql.Replace("||", "+");
                    sql = sql.Replace("SUBSTR(", "SUBSTRING(");
                    sql = sql.Replace("TRUNCDATE(", "DBO.TRUNCDATE(");
                    sql = sql.Replace("ADD_DAYS(", "DBO.ADD_DAYS(");
                    sql = sql.Replace("DATE_MINUTES(", "DBO.DATE_MINUTES(");
                    sql = sql.Replace("DIFF_DAYS(", "DBO.DIFF_DAYS(");
                    sql = sql.Replace("DBO.DBO.", "DBO.");
                    // Each TO_DATE call found after the start of the text is replaced by a
                    // literal. The literal runs from the call's first quote to the next quote at
                    // index 2 or later. A literal of ten characters plus its two quotes is 12 long
                    // and becomes a date; anything longer, such as one that also carries a time,
                    // becomes a timestamp. Replace swaps every identical call at once.
                    while ((pos = sql.IndexOf("TO_DATE(")) > 0)
                    {
                        int end = sql.IndexOf(")", pos);
                        string sub = sql.Substring(pos, end - pos + 1);
                        string txt = sub.Substring(sub.IndexOf("'"));
                        txt = txt.Substring(0, txt.IndexOf("'", 2) + 1);
                        if (txt.Length > 12)
                        {
                            sql = sql.Replace(sub, "{ts " + txt + "}");
                        }
                        else
                        {
                            sql = sql.Replace(sub, "{d " + txt + "}");
                        }
                    }
                    break;
                case DbTypes.Postgres:
                    // Postgres uses typed literals instead: TIMESTAMP '...' or DATE '...', chosen
                    // by the same 12-character rule.
                    while ((pos = sql.IndexOf("TO_DATE(")) > 0)
                    {
                        int end = sql.IndexOf(")", pos);
                        string sub = sql.Substring(pos, end - pos + 1);
                        string txt = sub.Substring(sub.IndexOf("'"));
                        txt = txt.Substring(0, txt.IndexOf("'", 2) + 1);
                        if (txt.Length > 12)
                        {
                            sql = sql.Replace(sub, "TIMESTAMP " + txt + " ");
                        }
                        else
                        {
                            sql = sql.Replace(sub, "DATE " + txt + " ");
                        }
                    }
                    break;
            }
            // CRLF is first reduced to LF so the second replacement cannot turn an existing CRLF
            // into CR CR LF; every line then ends with CRLF.
            sql = sql.Replace("\r\n", "\n");
            sql = sql.Replace("\n", "\r\n");
            xml.Append(sql);
            // Text ending with a block comment gets no terminator. On SQL Server each statement is
            // followed by GO on its own line unless it already ends with GO. Elsewhere a ";" is
            // added unless the text already ends with "/", "ERRORS" or ";", and an ERRORS ending
            // gets an extra blank line.
            if (sql.EndsWith("*/"))
            {
                xml.AppendLine();
            }
            else
            {
                if (dbType == DbTypes.SqlServer)
                {
                    xml.AppendLine();
                    if (!sql.EndsWith("GO"))
                    {
                        xml.AppendLine("GO");
                    }
                }
                else
                {
                    if (!sql.EndsWith("/") && !sql.EndsWith("ERRORS") && !sql.EndsWith(";"))
                    {
                        xml.Append(";");
                    }
                    xml.AppendLine();
                    if (sql.EndsWith("ERRORS"))
                    {
                        xml.AppendLine();
                    }
                }
            }
            return xml.ToString();
        }

        /// <summary>
        /// Reads the table name, the fields and the table-level constraints of an alter element
        /// into one AlterTable.
        /// </summary>
        static private List<AlterTable> ParseAlterTable(XmlNode node, AlterTable.AlterTableTypes alterType)
        {
            // A missing attribute list returns null, which the caller's foreach would throw on; a
            // non-matching db-type returns an empty list.
            if (node.Attributes == null)
                return null;

            XmlAttribute attr = node.Attributes["db-type"];
            if (attr != null && attr.InnerText.ToLower() != dbType.ToString().ToLower()) {
                return new List<AlterTable>();
            }
            List<AlterTable> alterTables = new List<AlterTable>();
            AlterTable alterTable = new AlterTable(alterType);
            alterTable.Table = new Table();
            alterTable.Table.Name = node.Attributes["name"].InnerText;

            foreach (XmlNode fNode in node.SelectNodes("field")) {
                ParseField(fNode, alterTable.Table);
            }

            FillConstraintList(alterTable.Table, null, node);

            // For a Postgres modify, each field is split into up to two single-column changes: one
            // carrying the type, size and default, and one carrying only nullability. A field with
            // neither a type nor notnull produces nothing. Table-level constraints parsed above
            // are not carried into the split objects.
            if (dbType == DbTypes.Postgres && alterType == AlterTable.AlterTableTypes.Modify)
            {
                // http://www.postgresql.org/docs/8.1/static/sql-altertable.html

                //ALTER TABLE table
                //  [ ALTER [ COLUMN ] column [ SET DATA ] TYPE type [ USING expression ] ]
                //  [ ALTER [ COLUMN ] column SET DEFAULT expression ]  
                //  [ ALTER [ COLUMN ] column DROP DEFAULT ]            
                //  [ ALTER [ COLUMN ] column { SET | DROP } NOT NULL ]

                //Thus, to change both the type and the default of a column, ALTER COLUMN would need to be executed twice.

                foreach (Field field in alterTable.Table.Fields) {
                    if (!string.IsNullOrEmpty(field.Type)) {
                        // Change type
                        AlterTable alt = new AlterTable(AlterTable.AlterTableTypes.Modify);
                        alt.Table = new Table() { Name = alterTable.Table.Name };
                        alt.Table.Fields.Add(new Field(alt.Table) {
                            Name = field.Name,
                            Type = field.Type,
                            Size = field.Size,
                            Default = field.Default,
                            Comment = ""
                        });
                        alterTables.Add(alt);
                    }
                    if (field.NotNullSpecified) {
                        // Change constraint
                        AlterTable alt = new AlterTable(AlterTable.AlterTableTypes.Modify);
                        alt.Table = new Table() { Name = alterTable.Table.Name };
                        alt.Table.Fields.Add(new Field(alt.Table) {
                            Name = field.Name,
                            NotNullSpecified = true,
                            NotNull = field.NotNull,
                            Type = field.Type,
                            Size = "",
                            Default = "",
                            Comment = ""
                        });
                        alterTables.Add(alt);
                    }
                }
            }
            else {
                alterTables.Add(alterTable);
            }
            return alterTables;
        }

        /// <summary>
        /// Constraint changes use only the first table-level constraint, so an element without one
        /// makes the [0] index throw. Add and modify write only Fields[0], which fits the
        /// single-field objects that the Postgres split produces.
        /// </summary>
        static private string WriteAlterTable(AlterTable at)
        {
            StringBuilder xml = new StringBuilder();

            List<string> tableLines = new List<string>();
            switch (at.AlterType)
            {
                case AlterTable.AlterTableTypes.DropConstraint:
                    xml.AppendFormat("ALTER TABLE {0} DROP CONSTRAINT {1}", at.Table.Name, CheckDbIdentifierName(at.Table.Constraints[0].Name));
                    break;
                case AlterTable.AlterTableTypes.AddConstraint:
                    xml.AppendFormat("ALTER TABLE {0} ADD CONSTRAINT {1} {2} {3}", at.Table.Name, CheckDbIdentifierName(at.Table.Constraints[0].Name), at.Table.Constraints[0].Type, at.Table.Constraints[0].Conditions);
                    break;
                default:
                    if (at.AlterType == AlterTable.AlterTableTypes.Add)
                    {
                        // The field line from WriteField starts with a space, so it follows the
                        // ADD keyword on the next line.
                        xml.AppendFormat("ALTER TABLE {0} ADD \r\n", at.Table.Name);
                    }
                    else if (at.AlterType == AlterTable.AlterTableTypes.Modify)
                    {
                        // DB2 has no branch here, so a DB2 modify gets no ALTER TABLE prefix in
                        // front of the column line.
                        switch (dbType)
                        {
                            case DbTypes.Oracle:
                                xml.AppendFormat("ALTER TABLE {0} MODIFY \r\n", at.Table.Name);
                                break;
                            case DbTypes.SqlServer:
                            case DbTypes.Postgres:// Causes an expection also!!! At least if no TYPE is specified
                                xml.AppendFormat("ALTER TABLE {0} ALTER COLUMN \r\n", at.Table.Name);
                                break;
                        }
                    }
                    WriteField(at.Table, 0, at.AlterType == AlterTable.AlterTableTypes.Modify, tableLines);
                    break;
            }


            // For constraint changes tableLines stays empty, so WriteStmt receives an empty string
            // and only adds the terminator after the text appended above. That text does not pass
            // through the dialect rewrites.
            xml.Append(WriteStmt(string.Join("\n", tableLines.ToArray())));
            xml.AppendLine();

            // After the statement, the changed column's comment, if any, is written in the same
            // form as in CREATE TABLE.
            if (at.Table.Fields != null && at.Table.Fields.Count > 0)
            {
                xml.Append(WriteFieldComment(at.Table.Fields[0]));
            }

            return xml.ToString();
        }
    }
}
