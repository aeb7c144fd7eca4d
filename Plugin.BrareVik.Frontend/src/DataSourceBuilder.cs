using System.Data;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Builds the empty VAT and article tables. Rows are added by the caller, and the report
    /// parameters are not used by these table methods.
    /// </summary>
    internal class DataSourceBuilder : IDataSourceBuilder
    {
        /// <summary>
        /// instanza la classe "DomainLogic" che contiente tutte le utilities per costruire i dataTable
        /// </summary>
        protected IDomainLogic dl;

        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="BL">passa il riferimento agli oggetti di businessLogic</param>
        /// <param name="cmd">passa il riferimento agli oggetti per la gestione delle query</param>
        public DataSourceBuilder(BLogic BL, GenericDbCommand cmd)
        {
            dl = new DomainLogic(BL, cmd);
        }

        /// <summary>
        /// Restituisce un datatable vuoto con questi campi:<br/>
        /// group_id, group_code, group_description, vat_id, vat_code, vat_description, vat_percent, taxes_included, gross_amount, vat_amount, net_amount, gross_amount_negative, vat_amount_negative, net_amount_negative
        /// </summary>
        /// <param name="reportParameters">parametri di input mandati dal report</param>
        /// <returns>DataTable</returns>
        public DataTable GetTransactionVatDataTable( ReportInputParameters reportParameters)
        {
            // Only the column layout is defined here. Column names must match what
            // TransactionMerge fills and the field maps used when serializing.
            return new DataTable
            {
                Columns =
                {
                    {"group_id", typeof (int)},
                    {"group_code", typeof (string)},
                    {"group_description", typeof (string)},
                    {"vat_id", typeof (int)},
                    {"vat_code", typeof (string)},
                    {"vat_description", typeof (string)},
                    {"vat_percent", typeof (decimal)},
                    {"taxes_included", typeof (int)},
                    {"gross_amount", typeof (decimal)},
                    {"vat_amount", typeof (decimal)},
                    {"net_amount", typeof (decimal)},
                    {"gross_amount_negative", typeof (decimal)},
                    {"vat_amount_negative", typeof (decimal)},
                    {"net_amount_negative", typeof (decimal)}
                }
            };
        }

        /// <summary>
        /// Restituisce un datatable vuoto con i campi:<br/>
        /// group_id, group_code, group_description, article_id, article_code, article_description, article_type, measure_unit_id, measure_unit_type, measure_unit_description, menu_id, menu_code, menu_description, vat_id, vat_percent, not_printed, taxes_included, qty_weight, amount, qty_weight_negative, amount_negative, qty, discount, promotion_discount, net_amount, taxable_amount, service_amount
        /// </summary>
        /// <param name="reportParameters">parametri di input mandati dal report</param>
        /// <returns>DataTable</returns>
        public DataTable GetTransactionArtDataTable( ReportInputParameters reportParameters)
        {
            // Holds one row per article line. group_id must be set, because rows are grouped by
            // that column.
            return new DataTable
            {
                Columns =
                {
                    {"group_id", typeof (int)},
                    {"group_code", typeof (string)},
                    {"group_description", typeof (string)},
                    {"article_id", typeof (int)},
                    {"article_code", typeof (string)},
                    {"article_description", typeof (string)},
                    {"article_type", typeof (int)},
                    {"measure_unit_id", typeof (int)},
                    {"measure_unit_type", typeof (int)},
                    {"measure_unit_description", typeof (string)},
                    {"menu_id", typeof (int)},
                    {"menu_code", typeof (string)},
                    {"menu_description", typeof (string)},
                    {"vat_id", typeof (int)},
                    {"vat_percent", typeof (decimal)},
                    {"not_printed", typeof (int)},
                    {"taxes_included", typeof (int)},
                    {"qty_weight", typeof (decimal)},
                    {"amount", typeof (decimal)},
                    {"qty_weight_negative", typeof (decimal)},
                    {"amount_negative", typeof (decimal)},
                    {"qty", typeof (decimal)},
                    {"discount", typeof (decimal)},
                    {"promotion_discount", typeof (decimal)},
                    {"net_amount", typeof (decimal)},
                    {"taxable_amount", typeof (decimal)},
                    {"service_amount", typeof (decimal)}
                }
            };
        }

        /// <summary>
        /// Input Parameters
        /// </summary>
        protected virtual string GetTillClause(ReportInputParameters reportParameters)
        {
            // A till ID of zero or less means no till filter. The returned "1=1" keeps the SQL
            // valid when it is joined with AND.
            if (reportParameters.TillID <= 0)
            {
                return "1=1";
            }

            // The clause uses the alias t, so the query that uses it must name its transaction
            // table t.
            return $"t.till_id = {reportParameters.TillID}";
        }

        /// <summary>
        /// Input Parameters
        /// </summary>
        /// <param name="reportParameters">Classe contenitore dei parametri di input</param>
        /// <returns>Clausula del parametro di input "ShopID"</returns>
        protected virtual string GetShopClause(ReportInputParameters reportParameters)
        {
            // A shop ID of zero or less means the query covers all shops.
            if (reportParameters.ShopID <= 0)
            {
                return "1=1";
            }

            return $"t.shop_id = {reportParameters.ShopID}";
        }

        /// <summary>
        /// Input Parameters
        /// </summary>
        /// <param name="reportParameters">Classe contenitore dei parametri di input</param>
        /// <returns>Clausula del parametro di input date "StartDate" "EndDate"</returns>
        protected virtual string GetDateClause(ReportInputParameters reportParameters)
        {
            // Both ends of BETWEEN are included, so bookkeeping dates equal to the start or end
            // date are counted.
            return $"t.bookkeeping_date between {SqlHelper.TO_DATE(reportParameters.StartDate)} and {SqlHelper.TO_DATE(reportParameters.EndDate)}";
        }
    }
}
