// Stand-in helper for the DevExpress report data layer: row lists from data sources, field values, filters, expressions and formatting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace DevExpress.XtraReports.UI
{
    internal static class DataHelper
    {
        /// <summary>The value of a field or property of one row (DataRowView, DataRow or object).</summary>
        public static object GetPropertyValue(object row, string name)
        {
            if (row == null || string.IsNullOrEmpty(name)) return null;
            if (row is DataRowView drv) row = drv.Row;
            if (row is DataRow dr)
            {
                if (dr.Table.Columns.Contains(name)) return dr.RowState == DataRowState.Detached && !dr.HasVersion(DataRowVersion.Default) ? null : dr[name];
                // "relation.field" walks to the parent row through the named relation.
                int dot = name.IndexOf('.');
                if (dot > 0)
                {
                    string rel = name.Substring(0, dot);
                    if (dr.Table.ParentRelations.Contains(rel)) return GetPropertyValue(dr.GetParentRow(rel), name.Substring(dot + 1));
                    return GetPropertyValue(dr, name.Substring(dot + 1));
                }
                return null;
            }
            PropertyDescriptor pd = TypeDescriptor.GetProperties(row).Find(name, true);
            if (pd != null) return pd.GetValue(row);
            int d = name.IndexOf('.');
            if (d > 0)
            {
                pd = TypeDescriptor.GetProperties(row).Find(name.Substring(0, d), true);
                return pd == null ? null : GetPropertyValue(pd.GetValue(row), name.Substring(d + 1));
            }
            return null;
        }

        public static bool HasField(object row, string name)
        {
            if (row is DataRowView drv) return drv.Row.Table.Columns.Contains(name);
            if (row is DataRow dr) return dr.Table.Columns.Contains(name);
            return row != null && TypeDescriptor.GetProperties(row).Find(name, true) != null;
        }

        /// <summary>Turns a value into text with a .NET composite format such as "{0:N2}" or a plain one such as "N2".</summary>
        public static string FormatValue(object value, string format)
        {
            if (value == null || value == DBNull.Value) value = null;
            if (string.IsNullOrEmpty(format)) return value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
            try
            {
                if (format.Contains("{")) return string.Format(CultureInfo.CurrentCulture, format, value);
                return value is IFormattable f ? f.ToString(format, CultureInfo.CurrentCulture) : Convert.ToString(value, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                return value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        public static bool TryDecimal(object v, out decimal d)
        {
            d = 0;
            if (v == null || v == DBNull.Value) return false;
            if (v is string s) return decimal.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out d);
            if (v is bool || v is DateTime || v is char) return false;
            if (v is IConvertible)
            {
                try { d = Convert.ToDecimal(v, CultureInfo.InvariantCulture); return true; }
                catch (Exception) { return false; }
            }
            return false;
        }

        public static int Compare(object a, object b)
        {
            bool an = a == null || a == DBNull.Value, bn = b == null || b == DBNull.Value;
            if (an || bn) return an == bn ? 0 : (an ? -1 : 1);
            decimal da, db;
            if (!(a is string) && !(b is string) && TryDecimal(a, out da) && TryDecimal(b, out db)) return da.CompareTo(db);
            if (a.GetType() == b.GetType() && a is IComparable c) return c.CompareTo(b);
            return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }

        /// <summary>The rows of a data source at a data member, the child rows of a parent row for a relation path, filtered by a criteria string.</summary>
        public static List<object> GetRows(object dataSource, string dataMember, object parentRow, string parentMember, string filter)
        {
            var result = new List<object>();
            if (dataSource == null) return result;
            if (dataSource is IListSource ls && !(dataSource is DataSet)) dataSource = ls.GetList();
            DataView view = null;
            if (dataSource is DataSet ds)
            {
                string[] parts = string.IsNullOrEmpty(dataMember) ? new string[0] : dataMember.Split('.');
                DataRowView prv = parentRow as DataRowView;
                // A member below the enclosing band's member names relations from the parent row.
                if (prv != null && !string.IsNullOrEmpty(parentMember) && dataMember != null && dataMember.StartsWith(parentMember + ".", StringComparison.Ordinal))
                {
                    view = ChildView(prv, dataMember.Substring(parentMember.Length + 1).Split('.'));
                }
                else if (prv != null && parts.Length == 1 && ds.Relations.Contains(parts[0]))
                {
                    view = prv.CreateChildView(parts[0]);
                }
                else if (parts.Length > 0 && ds.Tables.Contains(parts[0]))
                {
                    if (parts.Length > 1 && prv != null && prv.Row.Table.TableName == parts[0])
                        view = ChildView(prv, SubArray(parts, 1));
                    else if (parts.Length > 1)
                    {
                        DataTable t = ds.Tables[parts[0]];
                        for (int i = 1; i < parts.Length && t.ChildRelations.Contains(parts[i]); i++) t = t.ChildRelations[parts[i]].ChildTable;
                        view = new DataView(t);
                    }
                    else view = new DataView(ds.Tables[parts[0]]);
                }
                else if (ds.Tables.Count > 0 && string.IsNullOrEmpty(dataMember)) view = new DataView(ds.Tables[0]);
            }
            else if (dataSource is DataTable dt) view = new DataView(dt);
            else if (dataSource is DataView dv) view = new DataView(dv.Table, dv.RowFilter, dv.Sort, dv.RowStateFilter);
            if (view != null)
            {
                string f = TranslateCriteria(filter);
                if (!string.IsNullOrEmpty(f))
                    view.RowFilter = string.IsNullOrEmpty(view.RowFilter) ? f : "(" + view.RowFilter + ") AND (" + f + ")";
                foreach (DataRowView r in view) result.Add(r);
                return result;
            }
            if (dataSource is IEnumerable en && !(dataSource is string))
            {
                IEnumerable items = en;
                if (!string.IsNullOrEmpty(dataMember))
                {
                    foreach (object first in en) { items = GetPropertyValue(first, dataMember) as IEnumerable ?? en; break; }
                }
                foreach (object o in items) result.Add(o);
            }
            else result.Add(dataSource);
            return result;
        }

        static DataView ChildView(DataRowView row, string[] relations)
        {
            DataView v = null;
            foreach (string rel in relations)
            {
                v = row.CreateChildView(rel);
                if (v.Count == 0) break;
                row = v[0];
            }
            return v;
        }

        static string[] SubArray(string[] a, int from)
        {
            var r = new string[a.Length - from];
            Array.Copy(a, from, r, 0, r.Length);
            return r;
        }

        /// <summary>Rewrites a report criteria or expression into the syntax of DataView.RowFilter and DataColumn.Expression.</summary>
        public static string TranslateCriteria(string criteria)
        {
            if (string.IsNullOrWhiteSpace(criteria)) return criteria;
            string s = criteria;
            s = Regex.Replace(s, @"(?<![\w\]\.])(\d+(?:\.\d+)?)[mMdDfF]\b", "$1");
            s = Regex.Replace(s, @"\bIs\s+Not\s+Null\b", "IS NOT NULL", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\bIs\s+Null\b", "IS NULL", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\bIsNull\(\s*(\[[^\]]+\])\s*\)", "$1 IS NULL", RegexOptions.IgnoreCase);
            s = s.Replace("==", "=").Replace("!=", "<>").Replace("&&", " AND ").Replace("||", " OR ");
            s = Regex.Replace(s, @"\bIif\(", "IIF(", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\bToStr\(", "CONVERT(", RegexOptions.IgnoreCase);
            // Concat(a, b, ...) becomes a chain of string conversions joined by +.
            Match m;
            while ((m = Regex.Match(s, @"\bConcat\(([^()]*)\)", RegexOptions.IgnoreCase)).Success)
            {
                var args = SplitArgs(m.Groups[1].Value);
                var sb = new StringBuilder("(");
                for (int i = 0; i < args.Count; i++)
                {
                    if (i > 0) sb.Append(" + ");
                    sb.Append("ISNULL(CONVERT(").Append(args[i].Trim()).Append(", 'System.String'), '')");
                }
                s = s.Substring(0, m.Index) + sb.Append(")") + s.Substring(m.Index + m.Length);
            }
            s = Regex.Replace(s, @"CONVERT\(([^,()]+)\)", "CONVERT($1, 'System.String')");
            return s;
        }

        static List<string> SplitArgs(string s)
        {
            var r = new List<string>();
            bool quoted = false;
            int start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\'') quoted = !quoted;
                else if (s[i] == ',' && !quoted) { r.Add(s.Substring(start, i - start)); start = i + 1; }
            }
            r.Add(s.Substring(start));
            return r;
        }

        public static Type TypeOf(FieldType t)
        {
            switch (t)
            {
                case FieldType.DateTime: return typeof(DateTime);
                case FieldType.TimeSpan: return typeof(TimeSpan);
                case FieldType.Byte: return typeof(byte);
                case FieldType.Int16: return typeof(short);
                case FieldType.Int32: return typeof(int);
                case FieldType.Float: return typeof(float);
                case FieldType.Double: return typeof(double);
                case FieldType.Decimal: return typeof(decimal);
                case FieldType.Boolean: return typeof(bool);
                case FieldType.Guid: return typeof(Guid);
                default: return typeof(string);
            }
        }
    }
}
