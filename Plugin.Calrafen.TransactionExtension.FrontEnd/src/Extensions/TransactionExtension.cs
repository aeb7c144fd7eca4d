/*
 * Keeps Calrafen state on a Transaction. A boolean custom field marks the item as added, and the
 * profit center is read from a custom field. The business channel comes from the type of the
 * transaction's order. TransCalrafenTransactions items can also be looked up and removed.
 */
using System.Linq;
using Plugin.Calrafen.TransactionExtension.FrontEnd.TransItems;
using Plugin.OrderAndDelivery.SharedClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Utilities;

namespace Plugin.Calrafen.TransactionExtension.FrontEnd.Extensions
{
    public static class TransactionExtension
    {
        /// <summary>
        /// Given a transaction and a value, this method stores the value as custom field
        /// </summary>
        /// <param name="transaction"> transaction object </param>
        /// <param name="value">value</param>
        public static void CalrafenTransactionItemAdded(this Transaction transaction, bool value = true)
        {
            transaction.DeleteCustomField("force_raise_event");
            transaction.SetCustomField("force_raise_event", value);
        }

        /// <summary>
        /// Passes false as the default, so a transaction without the field counts as not yet having
        /// the item.
        /// </summary>
        public static bool CalrafenTransactionItemAdded(this Transaction transaction)
        {
            return SafeConvert.ToBoolean(transaction.GetCustomField("force_raise_event"), false);
        }

        /// <summary>
        /// Treats a converted value of 0 as no profit center, letting the plugin fall back to the
        /// hall.
        /// </summary>
        public static int? ProfitCenterId(this Transaction transaction)
        {
            if (SafeConvert.ToInt32(transaction.GetCustomField("profit_center_id")) != 0)
                return SafeConvert.ToInt32(transaction.GetCustomField("profit_center_id"));

            return null;
        }

        /// <summary>
        /// Null when the transaction has no order, which lets the plugin fall back to hall and
        /// till.
        /// </summary>
        public static int? BusinessChannel(this Transaction transaction)
        {
            TransOrder order = OnDUtils.GetTransOrder(transaction);

            if (order == null)
                return null;

            return  SafeConvert.ToInt32(order.OrderType);
        }
        
        /// <summary>
        /// Given a transaction, this method retrieve the TransCalrafenTransactions object
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        internal static TransCalrafenTransactions TransCalrafenTransactions(this Transaction transaction)
        {
            if (transaction == null)
                return null;

            return transaction.GetTransactionItems<TransCalrafenTransactions>()?.FirstOrDefault();
        }

        internal static void ClearTransCalrafenExtension(this Transaction transaction)
        {
            // ToList copies the items before RemoveItem runs, so removal does not change the
            // sequence being enumerated.
            if (transaction != null)
                transaction.GetTransactionItems<TransCalrafenTransactions>()?.ToList().ForEach(transaction.RemoveItem);
        }
    }
}
