/*
 * Lists three detail levels, from one global total down to customer.
 */
using System.Windows.Forms;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace Report.MoneyOnTheFly
{
    internal enum DetailLevel
    {
        /// <summary>
        /// Explicit values keep integer casts stable if members are reordered.
        /// </summary>
        GlobalTotal = 0,
        Company = 1,
        Customer = 2,
    }
}
