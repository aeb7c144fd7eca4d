/*
 * Sorts the rows of a DataTable by several columns into a new table. SortDataTable walks the names
 * in order; the first one found in the table starts the ordering and each later one adds a
 * tie-break through ApplyOrdering, which takes comparers from GetComparer's per-type cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace QUAVORIX.Utilities
{
    public class SortHelper
    {
        /// <summary>
        /// Comparers keyed by key type, stored as object because each holds a different
        /// IComparer&lt;T&gt;.
        /// </summary>
        private Dictionary<Type, object> _comparers;

        public SortHelper()
        {
            _comparers = new Dictionary<Type, object>();
        }

        public DataTable SortDataTable(DataTable myTable, params string[] columnNames)
        {
            // Null table, no rows or null names: the input table itself is returned, not a copy.
            DataTable result = myTable;

            if (myTable != null && myTable.Rows.Count > 0 && columnNames != null)
            {
                OrderedEnumerableRowCollection<DataRow> orderedRows = null;

                for (int i = 0; i < columnNames.Length; i++)
                {
                    string colName = columnNames[i];
                    if (myTable.Columns.Contains(colName))
                    {
                        // Only the first row's value picks how the whole column is compared:
                        // decimal, date or text.
                        if (myTable.Rows[0][colName].IsNumeric())
                        {
                            ApplyOrdering(myTable, ref orderedRows, row => SafeConvert.ToNullableDecimal(row[colName]));
                        }
                        else if (myTable.Rows[0][colName].IsDateTime())
                        {
                            ApplyOrdering(myTable, ref orderedRows, row => SafeConvert.ToNullableDate(row[colName]));
                        }
                        else
                        {
                            ApplyOrdering(myTable, ref orderedRows, row => row[colName]?.ToString());
                        }
                    }
                }

                if (orderedRows == null)
                {
                    // No listed column exists: a constant key keeps the rows in their order, as
                    // OrderBy is stable, and gives CopyToDataTable its ordered collection.
                    orderedRows = myTable.AsEnumerable().OrderBy(dr => 1);
                }

                result = orderedRows.CopyToDataTable();
                // CopyToDataTable builds a new table, so the name is carried over.
                result.TableName = myTable.TableName;

            }
            return result;
        }

        private void ApplyOrdering<T>(DataTable myTable, ref OrderedEnumerableRowCollection<DataRow> myOrderedRows, Func<DataRow, T> keySelector)
        {
            // The first column starts with OrderBy; later ones chain ThenBy, so earlier columns
            // keep priority.
            myOrderedRows = myOrderedRows == null ? myTable.AsEnumerable().OrderBy(keySelector, GetComparer<T>()) : myOrderedRows.ThenBy(keySelector, GetComparer<T>());
        }

        private IComparer<T> GetComparer<T>()
        {
            Type t = typeof(T);
            if (!_comparers.ContainsKey(t))
            {
                // The cast goes through object because AlphanumComparer cannot be converted to
                // IComparer<T> directly for an open T.
                _comparers.Add(t, t == typeof(string) ? (IComparer<T>)(object)new AlphanumComparer() : Comparer<T>.Default);
            }

            return (IComparer<T>)_comparers[t];
        }
    }
}
