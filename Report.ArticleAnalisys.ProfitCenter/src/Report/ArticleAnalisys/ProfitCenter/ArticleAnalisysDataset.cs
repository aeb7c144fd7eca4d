using System;
using System.Collections.Generic;
using System.Data;
using QUAVORIX.Utilities.VatCalculators;

namespace Report.ArticleAnalisys.ProfitCenter
{
    /// <summary>
    /// Data of the article analysis by profit centre: articles_data, one row per article, unit of
    /// measure, VAT rate, causal type and profit activity sold, and uom_units, the units of measure
    /// with their factors. The query fills the average and percent columns with plain sums; the
    /// methods below turn the sums into what the report prints.
    /// </summary>
    public class ArticleAnalisysDataset : DataSet
    {
        /// <summary>The amount columns of articles_data, all VAT-inclusive as the query gives them.</summary>
        private static readonly string[] AmountColumns = { "amount_sold", "amount_net", "average_price", "amount_discounted", "average_discount", "reference_price", "reference_price_percent" };

        public ArticleAnalisysDataset()
        {
            DataSetName = "ArticleAnalisysDataset";
            Tables.Add("articles_data").Columns.Add("amount_percent", typeof(decimal));
            Tables.Add("uom_units");
        }

        private DataTable Articles
        {
            get { return Tables["articles_data"]; }
        }

        /// <summary>
        /// Takes the VAT out of every amount of every row, at the row's VAT rate, as the system
        /// parameters' country calculates it: 12.20 at 22 % becomes 10.00.
        /// </summary>
        public void RemoveVatFromAmounts()
        {
            int country = (int)QUAVORIX.Admin.Admin.SystemParameters.Country;
            VatCalculator vatCalculator = new VatCalculator();
            foreach (DataRow row in Articles.Rows)
            {
                decimal vatPercent = ToDecimal(row["vat_percent"]);
                foreach (string column in AmountColumns)
                {
                    if (row[column] != DBNull.Value)
                    {
                        decimal gross = ToDecimal(row[column]);
                        row[column] = gross - vatCalculator.Calculate(country, gross, vatPercent, 0m);
                    }
                }
            }
        }

        /// <summary>
        /// Converts the quantities of every row into the default unit of its unit group
        /// (quantity * factor / default factor) and joins the rows of one article and activity
        /// that then stand in the same unit.
        /// </summary>
        public void ConvertAllInDefaultUOMs()
        {
            DataTable units = Tables["uom_units"];
            foreach (DataRow row in Articles.Rows)
            {
                if (row["UOM_id"] == DBNull.Value)
                {
                    continue;
                }
                DataRow unit = FindUnit(units, "id", row["UOM_id"]);
                if (unit == null || Convert.ToBoolean(unit["is_default"]))
                {
                    continue;
                }
                DataRow defaultUnit = null;
                foreach (DataRow candidate in units.Rows)
                {
                    if (Equals(candidate["uom_group_id"], unit["uom_group_id"]) && Convert.ToBoolean(candidate["is_default"]))
                    {
                        defaultUnit = candidate;
                        break;
                    }
                }
                if (defaultUnit == null || ToDecimal(defaultUnit["factor"]) == 0)
                {
                    continue;
                }
                decimal ratio = ToDecimal(unit["factor"]) / ToDecimal(defaultUnit["factor"]);
                if (row["quantity_sold"] != DBNull.Value)
                {
                    row["quantity_sold"] = ToDecimal(row["quantity_sold"]) * ratio;
                }
                row["UOM_id"] = defaultUnit["id"];
                row["UOM_display_description"] = defaultUnit["display_description"];
            }

            // Rows that now differ in nothing but their sums are joined into the first of them.
            Dictionary<string, DataRow> firstRows = new Dictionary<string, DataRow>();
            List<DataRow> joined = new List<DataRow>();
            foreach (DataRow row in Articles.Rows)
            {
                string key = string.Join("|", row["group_code"], row["article_code"], row["causal_type"], row["vat_percent"], row["activity_code"], row["UOM_id"]);
                DataRow first;
                if (!firstRows.TryGetValue(key, out first))
                {
                    firstRows.Add(key, row);
                    continue;
                }
                foreach (string column in new[] { "amount_sold", "amount_net", "pieces_sold", "quantity_sold", "average_price", "amount_discounted", "average_discount", "reference_price", "reference_price_percent" })
                {
                    if (row[column] != DBNull.Value)
                    {
                        first[column] = ToDecimal(first[column]) + ToDecimal(row[column]);
                    }
                }
                joined.Add(row);
            }
            foreach (DataRow row in joined)
            {
                Articles.Rows.Remove(row);
            }
        }

        /// <summary>
        /// Turns the sums of the query into averages per unit sold (quantity for weighed
        /// articles, pieces for the others) and the reference sum into the sold amount in percent
        /// of the reference amount.
        /// </summary>
        public void CalculateAverages()
        {
            foreach (DataRow row in Articles.Rows)
            {
                decimal units = row["quantity_sold"] != DBNull.Value && ToDecimal(row["quantity_sold"]) != 0 ? ToDecimal(row["quantity_sold"]) : ToDecimal(row["pieces_sold"]);
                row["average_price"] = units == 0 ? 0m : ToDecimal(row["average_price"]) / units;
                row["average_discount"] = units == 0 ? 0m : ToDecimal(row["average_discount"]) / units;
                decimal reference = ToDecimal(row["reference_price_percent"]);
                row["reference_price_percent"] = reference == 0 ? 0m : ToDecimal(row["amount_sold"]) * 100 / reference;
            }
        }

        /// <summary>
        /// Gives the report the net totals of the sales without causal, of the offered (causal
        /// type 1) and of the discarded (type 2) articles, and each row its net amount in percent
        /// of the total of its kind.
        /// </summary>
        public void CalculateGroupPercents(ArticleAnalisysReport report)
        {
            report.NoCausalNetTotal = 0;
            report.OfferedNetTotal = 0;
            report.DiscardedNetTotal = 0;
            foreach (DataRow row in Articles.Rows)
            {
                decimal net = ToDecimal(row["amount_net"]);
                switch (CausalType(row))
                {
                    case 1: report.OfferedNetTotal += net; break;
                    case 2: report.DiscardedNetTotal += net; break;
                    default: report.NoCausalNetTotal += net; break;
                }
            }
            foreach (DataRow row in Articles.Rows)
            {
                decimal total = report.NetTotalOfCausalType(CausalType(row));
                row["amount_percent"] = total == 0 ? 0m : ToDecimal(row["amount_net"]) * 100 / total;
            }
        }

        private static int CausalType(DataRow row)
        {
            return row["causal_type"] == DBNull.Value ? 0 : Convert.ToInt32(row["causal_type"]);
        }

        private static DataRow FindUnit(DataTable units, string column, object value)
        {
            foreach (DataRow unit in units.Rows)
            {
                if (Convert.ToString(unit[column]) == Convert.ToString(value))
                {
                    return unit;
                }
            }
            return null;
        }

        private static decimal ToDecimal(object value)
        {
            return value == null || value == DBNull.Value ? 0m : Convert.ToDecimal(value);
        }
    }
}
