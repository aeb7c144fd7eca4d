using System;
using System.Collections.Generic;
using System.Data;

namespace Report.GroupAnalisys.ProfitCenter
{
    /// <summary>
    /// Data of the group analysis: ArticlesData, one row per profit center, profit activity,
    /// group, article and unit of measure (key UniqueKey, so the base, current and previous
    /// queries fill the same rows), and UOMUnitsData, the units of measure with their factors.
    /// </summary>
    public class GroupAnalisysDataset : DataSet
    {
        private static readonly string[] Amounts = { "SoldAmount", "SoldPieces", "DiscountedAmount", "DiscountedAmountPercent", "TotalAmountPercent", "GroupAmountPercent", "PrevSoldAmount", "DiffGroupAmountPercent", "DiffTotalAmountPercent" };

        public GroupAnalisysDataset()
        {
            DataSetName = "GroupAnalisysDataset";
            ArticlesDataDataTable articles = new ArticlesDataDataTable();
            Tables.Add(articles);
            Tables.Add("UOMUnitsData");
        }

        /// <summary>
        /// Converts the pieces of every row into the default unit of its unit group and joins
        /// the rows of one article that then stand in the same unit. False when a unit has no
        /// default unit in its group to convert into.
        /// </summary>
        public bool ConvertAllInDefaultUOMs()
        {
            DataTable articles = Tables["ArticlesData"];
            DataTable units = Tables["UOMUnitsData"];
            foreach (DataRow row in articles.Rows)
            {
                if (row["UOMId"] == DBNull.Value)
                {
                    continue;
                }
                DataRow unit = null;
                foreach (DataRow candidate in units.Rows)
                {
                    if (Convert.ToString(candidate["Id"]) == Convert.ToString(row["UOMId"]))
                    {
                        unit = candidate;
                    }
                }
                if (unit == null || Convert.ToBoolean(unit["IsDefault"]))
                {
                    continue;
                }
                DataRow defaultUnit = null;
                foreach (DataRow candidate in units.Rows)
                {
                    if (Equals(candidate["UOMGroupId"], unit["UOMGroupId"]) && Convert.ToBoolean(candidate["IsDefault"]))
                    {
                        defaultUnit = candidate;
                    }
                }
                if (defaultUnit == null || Convert.ToDecimal(defaultUnit["Factor"]) == 0)
                {
                    return false;
                }
                row["SoldPieces"] = ToDecimal(row["SoldPieces"]) * Convert.ToDecimal(unit["Factor"]) / Convert.ToDecimal(defaultUnit["Factor"]);
                row["UOMId"] = defaultUnit["Id"];
                row["UOMDisplayDescription"] = defaultUnit["DisplayDescription"];
            }

            Dictionary<string, DataRow> firstRows = new Dictionary<string, DataRow>();
            List<DataRow> joined = new List<DataRow>();
            foreach (DataRow row in articles.Rows)
            {
                string key = string.Join("|", row["ProfitCenterID"], row["ProfitActivityID"], row["GroupCode"], row["ArticleCode"], row["UOMId"]);
                DataRow first;
                if (!firstRows.TryGetValue(key, out first))
                {
                    firstRows.Add(key, row);
                    continue;
                }
                foreach (string column in new[] { "SoldAmount", "SoldPieces", "DiscountedAmount", "PrevSoldAmount" })
                {
                    first[column] = ToDecimal(first[column]) + ToDecimal(row[column]);
                }
                joined.Add(row);
            }
            foreach (DataRow row in joined)
            {
                articles.Rows.Remove(row);
            }
            return true;
        }

        private static decimal ToDecimal(object value)
        {
            return value == null || value == DBNull.Value ? 0m : Convert.ToDecimal(value);
        }

        public class ArticlesDataDataTable : DataTable
        {
            public ArticlesDataDataTable() : base("ArticlesData")
            {
                DataColumn key = Columns.Add("UniqueKey", typeof(string));
                PrimaryKey = new[] { key };
                foreach (string column in new[] { "GroupCode", "GroupDesc", "ArticleCode", "ArticleDesc", "UOMDisplayDescription", "ProfitCenterCode", "ProfitCenterDesc", "ProfitActivityCode", "ProfitActivityDescr" })
                {
                    Columns.Add(column, typeof(string));
                }
                foreach (string column in new[] { "UOMId", "ProfitCenterID", "ProfitActivityID" })
                {
                    Columns.Add(column, typeof(long));
                }
                foreach (string column in Amounts)
                {
                    Columns.Add(column, typeof(decimal));
                }
            }

            protected override Type GetRowType()
            {
                return typeof(ArticlesDataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ArticlesDataRow(builder);
            }
        }

        public class ArticlesDataRow : DataRow
        {
            internal ArticlesDataRow(DataRowBuilder builder) : base(builder)
            {
            }
        }
    }
}
