/*
 * Declares, inside the partial form class, a nested enum of five named kinds with explicit integer
 * values one through five.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.OrderAndDelivery.Admin
{
    public partial class OrderTransactionsForm : FormBase
    {
        public enum QUAVORIXNodes
        {
            /// <summary>
            /// Numbering starts at 1, so the enum's default value 0 matches no named member.
            /// </summary>
            Order = 1,
            Transaction = 2,
            Tables = 3,
            Delivery = 4,
            Payments = 5
        }
    }
}
