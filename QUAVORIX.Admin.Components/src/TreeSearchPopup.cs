using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// The drop-down of the tree search combo boxes: the query gives id, parent id, code and
    /// description; the rows are shown parents first, each followed by its children, and with the
    /// full description a row's description starts with those of its parents.
    /// </summary>
    public class TreeSearchPopup : SearchPopup
    {
        private string[] columnNames;
        private bool showFullDescription;

        public TreeSearchPopup() : base((object)null)
        {
        }

        protected override int CodeColumn => 2;

        protected override string[] ColumnNames => columnNames;

        /// <summary>
        /// Takes the query; with maxRecords above 0 (or reload) the rows are read now and the
        /// record preselected, a nullable combo getting a first row for no record.
        /// </summary>
        public void Initialize(SqlParser parser, string[] searchColumnNames, int maxRecords, bool nullable, string nullDescription, bool showFullDescription, int selectedID, bool reload)
        {
            columnNames = searchColumnNames;
            this.showFullDescription = showFullDescription;
            base.parser = parser;
            if (maxRecords > 0 || reload)
                Load(parser, nullable, nullDescription);
            Initialize(parser, false, selectedID);
        }

        public void Initialize(SqlParser parser, string[] searchColumnNames, int maxRecords, bool nullable, string nullDescription, bool showFullDescription, int selectedID)
        {
            Initialize(parser, searchColumnNames, maxRecords, nullable, nullDescription, showFullDescription, selectedID, true);
        }

        protected override DataTable Order(DataTable table)
        {
            if (table.Columns.Count < 4)
                return table;
            var children = table.Rows.Cast<DataRow>().ToLookup(r => SafeConvert.ToInt32(r[1]));
            var ids = new HashSet<int>(table.Rows.Cast<DataRow>().Select(r => SafeConvert.ToInt32(r[0])));
            var ordered = new List<object[]>();
            void Add(DataRow row, string path, int depth)
            {
                object[] values = row.ItemArray;
                string description = Convert.ToString(values[3]);
                if (showFullDescription && path != "")
                    values[3] = path + " / " + description;
                ordered.Add(values);
                int id = SafeConvert.ToInt32(row[0]);
                if (depth < 64)
                    foreach (DataRow child in children[id].Where(c => SafeConvert.ToInt32(c[0]) != id))
                        Add(child, path == "" ? description : path + " / " + description, depth + 1);
            }
            foreach (DataRow root in table.Rows.Cast<DataRow>().Where(r => !ids.Contains(SafeConvert.ToInt32(r[1])) || SafeConvert.ToInt32(r[1]) == SafeConvert.ToInt32(r[0])))
                Add(root, "", 0);
            DataTable result = table.Clone();
            foreach (object[] values in ordered)
                result.Rows.Add(values);
            return result;
        }
    }
}
