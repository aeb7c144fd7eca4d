using System;
using System.Data;

namespace Report.DrawerCount
{
    /// <summary>
    /// Data of the drawer count reports, filled by the form from the shift: GeneralData (one row:
    /// shop, till, operator, dates, shift figures and sold amounts), the counted Cash (notes and
    /// coins), CreditCard, Cheques, Vouchers and Currencies with their CurrenciesDetails
    /// (denominations, related by CurrencyID through Currencies_CurrenciesDetails).
    /// </summary>
    public class DrawerCountDataSet : DataSet
    {
        public DrawerCountDataSet()
        {
            DataSetName = "DrawerCountDataSet";
            GeneralData = new GeneralDataDataTable();
            Tables.Add(GeneralData);
            Cash = Table("Cash", "MoneyValue", "MoneyQuantity", "Amount", "TotalAmountTill", "Difference");
            Cash.Columns.Add("IsCoin", typeof(bool));
            Table("CreditCard", "Amount", "TotalAmountTill", "Difference").Columns.Add("CreditCardDescription", typeof(string));
            Table("Cheques", "Amount", "TotalAmountTill", "Difference").Columns.Add("ChequeDescription", typeof(string));
            Table("Vouchers", "Amount", "TotalAmountTill", "Difference").Columns.Add("VoucherDescription", typeof(string));
            DataTable currencies = Table("Currencies", "Amount", "CurrencyQuantity", "LocalCurrencyAmount", "TotalAmountTill", "Difference");
            currencies.Columns.Add("CurrencyID", typeof(long));
            currencies.Columns.Add("CurrencyDescription", typeof(string));
            DataTable details = Table("CurrenciesDetails", "CurrencyQuantity", "CurrencyValue", "CurrencyAmount");
            details.Columns.Add("CurrencyID", typeof(long));
            details.Columns.Add("CurrencyDescription", typeof(string));
            Relations.Add("Currencies_CurrenciesDetails", currencies.Columns["CurrencyID"], details.Columns["CurrencyID"], false);
        }

        public GeneralDataDataTable GeneralData { get; private set; }

        public DataTable Cash { get; private set; }

        /// <summary>Adds a table with the given decimal columns.</summary>
        private DataTable Table(string name, params string[] decimalColumns)
        {
            DataTable table = Tables.Add(name);
            foreach (string column in decimalColumns)
            {
                table.Columns.Add(column, typeof(decimal));
            }
            return table;
        }

        public class GeneralDataDataTable : DataTable
        {
            public GeneralDataDataTable() : base("GeneralData")
            {
                Columns.Add("Operator", typeof(string));
                Columns.Add("Till", typeof(string));
                Columns.Add("Shop", typeof(string));
                Columns.Add("InitialCountDate", typeof(DateTime));
                Columns.Add("FinalCountDate", typeof(DateTime));
                Columns.Add("ClosingShift", typeof(DateTime));
                Columns.Add("ShiftDuration", typeof(decimal));
                Columns.Add("ShiftNrTickets", typeof(int));
                Columns.Add("TicketsHours", typeof(decimal));
                Columns.Add("InDrawerAmount", typeof(decimal));
                Columns.Add("InitialDrawerAmount", typeof(decimal));
                Columns.Add("SoldCashAmount", typeof(decimal));
                Columns.Add("SoldCurrencyAmount", typeof(decimal));
                Columns.Add("SoldCreditCardAmount", typeof(decimal));
                Columns.Add("SoldVoucherAmount", typeof(decimal));
                Columns.Add("SoldChequeAmount", typeof(decimal));
                Columns.Add("TotalPayments", typeof(decimal));
                Columns.Add("DepositsTotal", typeof(decimal));
                Columns.Add("WithdrawalsTotal", typeof(decimal));
                Columns.Add("EnvelopeNumber", typeof(string));
                Columns.Add("EnvelopeNumberForCoins", typeof(string));
                Columns.Add("GlobalTotalAmountTill", typeof(decimal));
                Columns.Add("GlobalDifference", typeof(decimal));
            }

            public GeneralDataRow this[int index]
            {
                get { return (GeneralDataRow)Rows[index]; }
            }

            public GeneralDataRow NewGeneralDataRow()
            {
                return (GeneralDataRow)NewRow();
            }

            protected override Type GetRowType()
            {
                return typeof(GeneralDataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new GeneralDataRow(builder);
            }
        }

        public class GeneralDataRow : DataRow
        {
            internal GeneralDataRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Operator
            {
                get { return this["Operator"] as string; }
                set { this["Operator"] = value; }
            }

            public string Till
            {
                get { return this["Till"] as string; }
                set { this["Till"] = value; }
            }

            public string Shop
            {
                get { return this["Shop"] as string; }
                set { this["Shop"] = value; }
            }

            public DateTime InitialCountDate
            {
                get { return IsNull("InitialCountDate") ? default(DateTime) : (DateTime)this["InitialCountDate"]; }
                set { this["InitialCountDate"] = value; }
            }

            public DateTime FinalCountDate
            {
                get { return IsNull("FinalCountDate") ? default(DateTime) : (DateTime)this["FinalCountDate"]; }
                set { this["FinalCountDate"] = value; }
            }

            public DateTime ClosingShift
            {
                get { return IsNull("ClosingShift") ? default(DateTime) : (DateTime)this["ClosingShift"]; }
                set { this["ClosingShift"] = value; }
            }

            public decimal ShiftDuration
            {
                get { return IsNull("ShiftDuration") ? default(decimal) : (decimal)this["ShiftDuration"]; }
                set { this["ShiftDuration"] = value; }
            }

            public int ShiftNrTickets
            {
                get { return IsNull("ShiftNrTickets") ? default(int) : (int)this["ShiftNrTickets"]; }
                set { this["ShiftNrTickets"] = value; }
            }

            public decimal TicketsHours
            {
                get { return IsNull("TicketsHours") ? default(decimal) : (decimal)this["TicketsHours"]; }
                set { this["TicketsHours"] = value; }
            }

            public decimal InDrawerAmount
            {
                get { return IsNull("InDrawerAmount") ? default(decimal) : (decimal)this["InDrawerAmount"]; }
                set { this["InDrawerAmount"] = value; }
            }

            public decimal InitialDrawerAmount
            {
                get { return IsNull("InitialDrawerAmount") ? default(decimal) : (decimal)this["InitialDrawerAmount"]; }
                set { this["InitialDrawerAmount"] = value; }
            }

            public decimal SoldCashAmount
            {
                get { return IsNull("SoldCashAmount") ? default(decimal) : (decimal)this["SoldCashAmount"]; }
                set { this["SoldCashAmount"] = value; }
            }

            public decimal SoldCurrencyAmount
            {
                get { return IsNull("SoldCurrencyAmount") ? default(decimal) : (decimal)this["SoldCurrencyAmount"]; }
                set { this["SoldCurrencyAmount"] = value; }
            }

            public decimal SoldCreditCardAmount
            {
                get { return IsNull("SoldCreditCardAmount") ? default(decimal) : (decimal)this["SoldCreditCardAmount"]; }
                set { this["SoldCreditCardAmount"] = value; }
            }

            public decimal SoldVoucherAmount
            {
                get { return IsNull("SoldVoucherAmount") ? default(decimal) : (decimal)this["SoldVoucherAmount"]; }
                set { this["SoldVoucherAmount"] = value; }
            }

            public decimal SoldChequeAmount
            {
                get { return IsNull("SoldChequeAmount") ? default(decimal) : (decimal)this["SoldChequeAmount"]; }
                set { this["SoldChequeAmount"] = value; }
            }

            public decimal TotalPayments
            {
                get { return IsNull("TotalPayments") ? default(decimal) : (decimal)this["TotalPayments"]; }
                set { this["TotalPayments"] = value; }
            }

            public decimal DepositsTotal
            {
                get { return IsNull("DepositsTotal") ? default(decimal) : (decimal)this["DepositsTotal"]; }
                set { this["DepositsTotal"] = value; }
            }

            public decimal WithdrawalsTotal
            {
                get { return IsNull("WithdrawalsTotal") ? default(decimal) : (decimal)this["WithdrawalsTotal"]; }
                set { this["WithdrawalsTotal"] = value; }
            }

            public string EnvelopeNumber
            {
                get { return this["EnvelopeNumber"] as string; }
                set { this["EnvelopeNumber"] = value; }
            }

            public string EnvelopeNumberForCoins
            {
                get { return this["EnvelopeNumberForCoins"] as string; }
                set { this["EnvelopeNumberForCoins"] = value; }
            }

            public decimal GlobalTotalAmountTill
            {
                get { return IsNull("GlobalTotalAmountTill") ? default(decimal) : (decimal)this["GlobalTotalAmountTill"]; }
                set { this["GlobalTotalAmountTill"] = value; }
            }

            public decimal GlobalDifference
            {
                get { return IsNull("GlobalDifference") ? default(decimal) : (decimal)this["GlobalDifference"]; }
                set { this["GlobalDifference"] = value; }
            }
        }
    }
}
