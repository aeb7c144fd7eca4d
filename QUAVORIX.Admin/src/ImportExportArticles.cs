using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using ClosedXML.Excel;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Reads and writes articles from and to an Excel sheet after an import/export configuration
    /// (articles_impexp_map and its fields): each field names the sheet column (1 is A), the table
    /// and field it goes to, a default, and optionally a reference table and field whose id is
    /// stored (the cell, or else the fixed reference value, names the referenced row).
    /// </summary>
    public static class ImportExportArticles
    {
        private class MapField
        {
            public int? Column;
            public string Table, Field, ReferenceTable, ReferenceField, Default, ReferenceValue;
        }

        private static List<MapField> LoadMap(int configurationId, out bool hasHeader)
        {
            DbDataRecord map = Globals.SelectRecord("SELECT * FROM articles_impexp_map WHERE id = " + configurationId);
            hasHeader = map != null && SafeConvert.ToBoolean(map["has_header"]);
            var fields = new List<MapField>();
            foreach (DbDataRecord r in Globals.SelectTable("SELECT * FROM articles_impexp_map_fields WHERE articles_mapping_id = " + configurationId))
                fields.Add(new MapField
                {
                    Column = r["src_column"] == DBNull.Value ? null : SafeConvert.ToInt32(r["src_column"]),
                    Table = SafeConvert.ToString(r["dest_table_name"]).ToLower(),
                    Field = SafeConvert.ToString(r["dest_field_name"]).ToLower(),
                    ReferenceTable = SafeConvert.ToString(r["reference_table"]).ToLower(),
                    ReferenceField = SafeConvert.ToString(r["reference_field"]).ToLower(),
                    Default = r["default_value"] == DBNull.Value ? null : SafeConvert.ToString(r["default_value"]),
                    ReferenceValue = r["reference_value"] == DBNull.Value ? null : SafeConvert.ToString(r["reference_value"])
                });
            if (fields.Any(f => !Identifier(f.Table) || !Identifier(f.Field) || f.ReferenceTable != "" && (!Identifier(f.ReferenceTable) || !Identifier(f.ReferenceField))))
                throw new ArgumentException(Trl.T("Invalid table or field name in the configuration"));
            return fields;
        }

        private static bool Identifier(string name) => Regex.IsMatch(name ?? "", "^[a-z_][a-z0-9_]*$");

        /// <summary>The ids of a reference table by the text of its reference field (and back).</summary>
        private static Dictionary<string, int> References(Dictionary<string, Dictionary<string, int>> cache, MapField field)
        {
            string key = field.ReferenceTable + "." + field.ReferenceField;
            if (!cache.TryGetValue(key, out var ids))
            {
                ids = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                foreach (DbDataRecord r in Globals.SelectTable(string.Format("SELECT id, {0} FROM {1}", field.ReferenceField, field.ReferenceTable)))
                    ids[SafeConvert.ToString(r[field.ReferenceField])] = r.ID;
                cache[key] = ids;
            }
            return ids;
        }

        public static bool DoImport(string filename, int configurationId, BackgroundWorker worker, ref List<string> statusList)
        {
            try
            {
                List<MapField> fields = LoadMap(configurationId, out bool hasHeader);
                var cache = new Dictionary<string, Dictionary<string, int>>();
                using (var workbook = new XLWorkbook(filename))
                {
                    IXLWorksheet sheet = workbook.Worksheets.First();
                    List<IXLRow> rows = sheet.RowsUsed().Skip(hasHeader ? 1 : 0).ToList();
                    int done = 0, imported = 0, articleId = 0;
                    foreach (IXLRow row in rows)
                    {
                        try
                        {
                            var records = new Dictionary<string, DbDataRecord>();
                            var given = new HashSet<MapField>(); // the fields of the row's own cells
                            foreach (MapField field in fields)
                            {
                                if (!records.TryGetValue(field.Table, out DbDataRecord record))
                                    records[field.Table] = record = new DbDataRecord(field.Table) { ID = 0 };
                                string text = field.Column.HasValue ? row.Cell(field.Column.Value).GetString() : null;
                                if (!string.IsNullOrEmpty(text))
                                    given.Add(field);
                                else
                                    text = field.ReferenceTable != "" && field.ReferenceValue != null ? field.ReferenceValue : field.Default;
                                if (field.ReferenceTable != "" && text != null)
                                {
                                    if (!References(cache, field).TryGetValue(text, out int id))
                                        throw new ArgumentException(Trl.T("{0} '{1}' not found in {2}", field.ReferenceField, text, field.ReferenceTable));
                                    record[field.Field] = id;
                                }
                                else
                                    record[field.Field] = (object)text ?? DBNull.Value;
                            }
                            if (!records.TryGetValue("articles", out DbDataRecord article))
                                throw new ArgumentException(Trl.T("The configuration has no field of the articles table"));
                            // An article found by its code, and its detail rows, take the row's own cells; the
                            // defaults are for new records only.
                            Dictionary<string, int> codes = References(cache, new MapField { ReferenceTable = "articles", ReferenceField = "code" });
                            bool found = article.FieldPresent("code") && codes.TryGetValue(SafeConvert.ToString(article["code"]), out articleId);
                            foreach (KeyValuePair<string, DbDataRecord> pair in records.OrderBy(p => p.Key != "articles"))
                            {
                                DbDataRecord detail = pair.Value;
                                bool linked = pair.Key != "articles" && Globals.GetTableStructure(pair.Key).IndexOf("ARTICLE_ID") >= 0;
                                if (linked)
                                    detail["article_id"] = found ? articleId : article.ID;
                                DbDataRecord stored = !found ? null : pair.Key == "articles" ? Globals.SelectRecord("articles", articleId)
                                    : linked ? Globals.SelectRecord(string.Format("SELECT * FROM {0} WHERE article_id = {1}", pair.Key, articleId) // and the row's references (a price's level)
                                        + string.Concat(fields.Where(f => f.Table == pair.Key && detail[f.Field] is int && f.ReferenceTable != "").Select(f => " AND " + f.Field + " = " + detail[f.Field]))) : null;
                                if (stored == null && found && !given.Any(f => f.Table == pair.Key))
                                    continue; // an existing article's detail that the row leaves empty (a supplement's price) is not added
                                if (stored == null)
                                    Globals.InsertRecord(ref detail, true);
                                else
                                {
                                    foreach (MapField field in given.Where(f => f.Table == pair.Key))
                                        stored[field.Field] = detail[field.Field];
                                    Globals.UpdateRecord(ref stored);
                                }
                            }
                            if (!found && article.FieldPresent("code"))
                                codes[SafeConvert.ToString(article["code"])] = article.ID; // a code twice in the file is updated the second time
                            imported++;
                        }
                        catch (Exception ex)
                        {
                            statusList.Add(Trl.T("Row {0}: {1}", row.RowNumber(), ex.Message));
                        }
                        worker?.ReportProgress(rows.Count == 0 ? 100 : ++done * 100 / rows.Count);
                    }
                    statusList.Add(Trl.T("{0} of {1} rows imported", imported, rows.Count));
                    return imported == rows.Count;
                }
            }
            catch (Exception ex)
            {
                statusList.Add(ex.Message);
                return false;
            }
        }

        public static bool DoExport(string filename, int configurationId, string sqlArticles, BackgroundWorker worker, ref List<string> statusList)
        {
            try
            {
                List<MapField> columns = LoadMap(configurationId, out bool hasHeader).Where(f => f.Column.HasValue).ToList();
                var cache = new Dictionary<string, Dictionary<string, int>>();
                DbDataTable articles = Globals.SelectTable(sqlArticles);
                using (var workbook = new XLWorkbook())
                {
                    IXLWorksheet sheet = workbook.Worksheets.Add("Articles");
                    int line = 1;
                    if (hasHeader)
                    {
                        foreach (MapField field in columns)
                            sheet.Cell(line, field.Column.Value).Value = field.Field;
                        line++;
                    }
                    for (int i = 0; i < articles.RecordCount; i++, line++)
                    {
                        DbDataRecord article = articles.GetRecord(i);
                        var details = new Dictionary<string, DbDataRecord> { { "articles", article } };
                        foreach (MapField field in columns)
                        {
                            if (!details.TryGetValue(field.Table, out DbDataRecord record))
                                details[field.Table] = record = Globals.SelectRecord(string.Format("SELECT * FROM {0} WHERE article_id = {1}", field.Table, article.ID));
                            object value = record == null || !record.FieldPresent(field.Field) ? null : record[field.Field];
                            if (value != null && value != DBNull.Value && field.ReferenceTable != "")
                                value = References(cache, field).FirstOrDefault(p => p.Value == SafeConvert.ToInt32(value)).Key;
                            sheet.Cell(line, field.Column.Value).Value = value == null || value == DBNull.Value ? "" : SafeConvert.ToString(value);
                        }
                        worker?.ReportProgress((i + 1) * 100 / articles.RecordCount);
                    }
                    workbook.SaveAs(filename);
                }
                statusList.Add(Trl.T("{0} articles exported", articles.RecordCount));
                return true;
            }
            catch (Exception ex)
            {
                statusList.Add(ex.Message);
                return false;
            }
        }
    }
}
