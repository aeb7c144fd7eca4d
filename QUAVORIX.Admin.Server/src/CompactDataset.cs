/*
 * QueryCollection writes an XML request: a root "sql" element holding "table" entries with a name
 * and query, plus "data-defined" entries. CompactDataset parses a returned XML document in which
 * each table element carries comma-separated field names and type names, with every row packed
 * into one delimited attribute. It rebuilds these as DbDataTable objects, including tables nested
 * under rows. Both classes match table names in upper case, so lookups do not depend on the case
 * the caller uses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Server
{
    public class QueryCollection
    {
        private readonly StringWriter writer;
        private readonly XmlTextWriter xml;

        /// <summary>
        /// The root element is opened here and stays open until GetXml closes it.
        /// </summary>
        public QueryCollection()
        {
            writer = new StringWriter();
            xml = new XmlTextWriter(writer);
            xml.WriteStartElement("sql");
        }

        /// <summary>
        /// Call this once, after all queries have been added, because it closes the root element.
        /// </summary>
        public string GetXml()
        {
            xml.WriteEndElement();
            xml.Flush();
            return writer.ToString();
        }

        /// <summary>
        /// The table name is taken from the SQL by SqlParser.
        /// </summary>
        public void AddQuery(string sql)
        {
            SqlParser sqlParser = new SqlParser(sql);
            StartQuery(sqlParser.TableName, sql);
            EndQuery();
        }

        public void AddQuery(string tableName, string sql)
        {
            StartQuery(tableName, sql);
            EndQuery();
        }

        /// <summary>
        /// The table element is left open so that content can be written inside it; each StartQuery
        /// needs a matching EndQuery.
        /// </summary>
        public void StartQuery(string tableName, string sql)
        {
            xml.WriteStartElement("table");
            xml.WriteAttributeString("name", tableName);
            xml.WriteAttributeString("query", sql);
        }

        public void EndQuery()
        {
            xml.WriteEndElement();
        }

        /// <summary>
        /// For example, ("ITEMS", 5) gives "SELECT * FROM ITEMS WHERE id=5".
        /// </summary>
        public void AddRecordQuery(string tableName, int recordID)
        {
            string sql = string.Format("SELECT * FROM {0} WHERE id={1}", tableName, recordID);
            AddQuery(tableName, sql);
        }

        /// <summary>
        /// The query is rewritten to return at most one row, using ROWNUM and no ORDER BY. When
        /// there are no conditions, "AND 1=1" is added first so that the ROWNUM clause has a
        /// condition to follow.
        /// </summary>
        public void AddDataDefined(string sql)
        {
            SqlParser doc = new SqlParser(sql);
            if (doc.Conditions == "") doc.AdditionalConditions = "AND 1=1 ";
            doc.AdditionalConditions += "AND ROWNUM <= 1 ";
            doc.OrderBy = "";
            AddDataDefined(doc.TableName, doc.ToString());
        }

        /// <summary>
        /// The name is upper-cased so that DataDefined finds it.
        /// </summary>
        public void AddDataDefined(string tableName, string sql)
        {
            xml.WriteStartElement("data-defined");
            xml.WriteAttributeString("name", tableName.ToUpper());
            xml.WriteAttributeString("query", sql);
            xml.WriteEndElement();
        }
    }

    public class CompactDataset
    {
        private readonly XmlDocument doc;
        /// <summary>
        /// This character separates the column values inside a row's "d" attribute.
        /// </summary>
        public const char CompactDatasetDelimiter = '߿';

        /// <summary>
        /// The whole payload is parsed at construction, so malformed XML throws here.
        /// </summary>
        public CompactDataset(byte[] data)
        {
            doc = new XmlDocument();
            doc.Load(new MemoryStream(data));
        }

        /// <summary>
        /// Returns the first record, or null when the table is missing or has no rows.
        /// </summary>
        public DbDataRecord GetDbDataRecord(string tableName)
        {
            DbDataTable table = GetDbDataTable(tableName);
            if (table == null || table.RecordCount == 0) return null;
            return table.GetRecord(0);
        }

        public DbDataTable GetDbDataTable(string tableName)
        {
            // The path looks only at direct children of the root, so tables nested under rows are
            // not found by name.
            XmlNode xml = doc.SelectSingleNode("*/table[@name='" + tableName.ToUpper() + "']");
            if (xml == null) return null;
            return DeserializeTable(xml);
        }

        /// <summary>
        /// Splits on commas outside parentheses, so "id,NVL(a,b),name" gives ["id", "NVL(a,b)",
        /// "name"]. An empty text gives no fields, and the last field is always added.
        /// </summary>
        static string[] SplitFields(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new string[0];
            }
            var colonRows = new List<string>();
            int parenthesesCount = 0;
            string readingRow = "";
            for (int cnt = 0; cnt < text.Length; cnt++)
            {
                if ((text[cnt] == ',') && (parenthesesCount == 0))
                {
                    colonRows.Add(readingRow);
                    readingRow = "";
                }
                else
                {
                    if (text[cnt] == '(') parenthesesCount++;
                    if (text[cnt] == ')') parenthesesCount--;
                    readingRow += text[cnt];
                }
            }
            colonRows.Add(readingRow);
            return colonRows.ToArray();
        }

        static DbDataTable DeserializeTable(XmlNode xml)
        {
            // Fields are split with parentheses taken into account, but types are split on every
            // comma, so the two lists must line up position by position.
            string[] fields = SplitFields(xml.Attributes["fields"].InnerText);
            string[] types = xml.Attributes["types"].InnerText.Split(',');
            string tableName = xml.Attributes["name"].InnerText;
            DbDataTable table = new DbDataTable(tableName);
            for (int cnt = 0; cnt < fields.Length; cnt++)
            {
                // Names are resolved in the System namespace, so "Int32" becomes System.Int32; an
                // unknown name gives null, which falls through to the base64 branch.
                System.Type type = System.Type.GetType("System." + types[cnt]);
                table.AddFieldType(fields[cnt], type);
            }
            XmlNodeList records = xml.SelectNodes("r");
            if (records != null)
            {
                foreach (XmlNode rece in records)
                {
                    DbDataRecord record = new DbDataRecord(tableName);
                    // Values are taken by field position, so a row with fewer values than fields
                    // throws.
                    string[] values = rece.Attributes["d"].InnerText.Split(CompactDatasetDelimiter);
                    for (int cnt = 0; cnt < fields.Length; cnt++)
                    {
                        System.Type type = table.FieldType(cnt);
                        string value = values[cnt];
                        object newValue = DBNull.Value;
                        // An empty value becomes DBNull for every type, so an empty string column
                        // reads back as null.
                        if (value == "")
                        {
                            newValue = DBNull.Value;
                        }
                        else if (type == typeof(string))
                        {
                            newValue = value;
                        }
                        else if (type == typeof(decimal))
                        {
                            // Floating and decimal types are parsed with the invariant culture,
                            // while the integer types use the current culture.
                            newValue = decimal.Parse(value, NumberFormatInfo.InvariantInfo);
                        }
                        else if (type == typeof(double))
                        {
                            newValue = double.Parse(value, NumberFormatInfo.InvariantInfo);
                        }
                        else if (type == typeof(float))
                        {
                            newValue = float.Parse(value, NumberFormatInfo.InvariantInfo);
                        }
                        else if (type == typeof(int))
                        {
                            newValue = int.Parse(value);
                        }
                        else if (type == typeof(short))
                        {
                            newValue = short.Parse(value);
                        }
                        else if (type == typeof(long))
                        {
                            newValue = long.Parse(value);
                        }
                        else if (type == typeof(byte))
                        {
                            newValue = byte.Parse(value);
                        }
                        else if (type == typeof(bool))
                        {
                            // Booleans are stored as numbers, and any nonzero value is true.
                            newValue = byte.Parse(value) != 0;
                        }
                        else if (type == typeof(DateTime))
                        {
                            // The length picks the format: 8 characters is a date only, 14 adds
                            // the time to the second, and any other length is parsed with
                            // milliseconds.
                            if (value.Length == 8)
                            {
                                newValue = DateTime.ParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture);
                            }
                            else if (value.Length == 14)
                            {
                                newValue = DateTime.ParseExact(value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                newValue = DateTime.ParseExact(value, "yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
                            }
                        }
                        else // binary data (base64 encoded)
                        {
                            newValue = Convert.FromBase64String(value);
                        }
                        record[fields[cnt]] = newValue;
                    }
                    table.AddRecord(record);
                    // here is nested tables
                    XmlNodeList subTables = rece.SelectNodes("table");
                    if (subTables != null)
                    {
                        foreach (XmlNode subTable in subTables)
                        {
                            record.AddTable(DeserializeTable(subTable));
                        }
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// Returns true when the request declared a data-defined entry under this name.
        /// </summary>
        public bool DataDefined(string tableName)
        {
            return doc.SelectSingleNode(string.Format("*/data-defined[@name='{0}']", tableName.ToUpper())) != null;
        }
    }
}
