using System.Collections.Generic;
using System.Data;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Lists the sublicenses of a licence module: item, validity and quantity (read only).
    /// </summary>
    public class SubLicensesDetailsForm : GenericGridForm
    {
        public static void Show(string title, IEnumerable<SubLicenseItem> subLicenses)
        {
            var table = new DataTable("sublicenses");
            table.Columns.Add("item_code", typeof(string)).Caption = Trl.T("Item");
            table.Columns.Add("valid_from", typeof(System.DateTime)).Caption = Trl.T("Valid from");
            table.Columns.Add("valid_to", typeof(System.DateTime)).Caption = Trl.T("Valid to");
            table.Columns.Add("quantity", typeof(int)).Caption = Trl.T("Quantity");
            foreach (SubLicenseItem item in subLicenses ?? new SubLicenseItem[0])
                table.Rows.Add(item.ItemCode, item.ValidityDateFrom, item.ValidityDateTo, item.Quantity);
            using (var form = new SubLicensesDetailsForm { Text = title })
            {
                form.SetupDetailsGrid(table, false);
                form.ShowDialog();
            }
        }
    }
}
