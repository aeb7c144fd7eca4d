/*
 * Attaches a single TransCalrafenTransactions item to a transaction, carrying its concept store,
 * profit center and business channel. Register keeps the business logic and plugin manager and
 * subscribes two handlers. Both the before-close event and a key press with function code
 * KEY_ISTOTAL call GetCalrafenTransaction. That method reuses the existing item, or goes through
 * AddCalrafenTransaction to clear old items and build a new one. Each value comes from a fallback
 * chain over the order or transaction, the hall, the till and, for profit center, the shop. A
 * custom flag on the transaction records that the item was added, and later calls return early
 * once it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Calrafen.TransactionExtension.FrontEnd.Extensions;
using Plugin.Calrafen.TransactionExtension.FrontEnd.TransItems;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.LocalDatabase;
using Trace = Valnotia.Diagnostic.Trace;

namespace Plugin.Calrafen.TransactionExtension.FrontEnd
{
    public class CalrafenTransactionExtensionPlugin : IPlugin, IDeactivablePlugin
    {
        /// <summary>
        /// The key-press handler compares against this function code; a match builds the item
        /// before the key press is handled further.
        /// </summary>
        private const int KEY_ISTOTAL = 13;
        /// <summary>
        /// The business channel _getBusinessChannel returns when neither the order, the hall nor
        /// the till supplies one.
        /// </summary>
        private const int ON_PREMISE = 1;

        #region IDeactivablePlugin implements

        public string DeactivablePluginName
        {
            get
            {
                return "CalrafenTransactionExtension";
            }
        }

        public bool IsForciblyDisabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// A new empty list on each read, so no keys are listed as disabled with this plugin.
        /// </summary>
        public IEnumerable<KeyData> DisabledKeys
        {
            get
            {
                return new List<KeyData>();
            }
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Must run before either event fires, since both handlers read _bl. A null BL throws
        /// before anything is stored, and a null PM throws before any handler is subscribed.
        /// </summary>
        public void Register(BLogic BL, PluginManager PM)
        {
            _bl = BL ?? throw new NullReferenceException($"The Business Logic is null. Unable to initialize the plugin");
            _pm = PM ?? throw new NullReferenceException($"The Plugin Manager is null. Unable to initialize the plugin");

            _pm.OnBeforeCloseTransaction += PM_OnBeforeCloseTransaction;
            _pm.OnBeforeKeyPress += _pm_OnBeforeKeyPress;
        }

        /// <summary>
        /// Gets the calrafen transaction.
        /// 
        /// The method get the TransCalrafenTransactions object or create a new one if it does not exist. The field <c>force</c> is mandatory to
        /// force to retrieve the TransCalrafenTransactions base on transaction parameter
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <param name="bl">The bl.</param>
        /// <param name="force"> is mandatory to force to retrieve the TransCalrafenTransactions base on transaction parameter </param>
        /// <returns></returns>
        public static TransCalrafenTransactions GetCalrafenTransaction(Transaction transaction, BLogic bl, bool force = false)
        {
            const string MethodName = nameof(GetCalrafenTransaction);
            Trace.TrcStartMethod(MethodName);
            TransCalrafenTransactions result = null;
            try
            {
                // The current item, if any; it stays the result when one of the early returns
                // below applies.
                result = transaction.TransCalrafenTransactions();
                
                //Force raise method OnBeforeCloseTransaction
                if (transaction.CalrafenTransactionItemAdded())
                    return result;

                // Without force an existing item is reused, while force or a missing item leads to
                // a rebuild. Once the added flag is set the check above returns first, so from
                // then on force has no effect.
                if (!force && result != null)
                    return result;

                // Exceptions thrown while building, such as a missing concept store or profit
                // center, are traced in the catch below and are not passed to the caller.
                result = AddCalrafenTransaction(transaction, bl);
            }
            catch (Exception ex)
            {
                Trace.TrcException(MethodName,ex);
            }
            finally
            {
                Trace.TrcEndMethod(MethodName);
            }
         
            return result;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Removes any earlier item, then returns null without adding one if the transaction has no
        /// sale items. Otherwise it resolves the three values, adds the item and sets the added
        /// flag. It throws when no concept store or profit center can be found.
        /// </summary>
        private static TransCalrafenTransactions AddCalrafenTransaction(Transaction transaction, BLogic bl)
        {
            TransCalrafenTransactions calrafenTransactions = null;

            // Clearing first keeps this path from stacking items, and it also means a transaction
            // without sale items ends up with none.
            transaction.ClearTransCalrafenExtension();

            if (!transaction.GetHasSaleItemsDefined(bl))
                return null;

            LocalDB dB = bl.DB;
            // A transaction with no table or hall looks up hall ID 0.
            DbHall dbHall = dB.GetHallByID(transaction.Table?.Hall?.ID ?? 0);
            DbTill dbTill = bl.DB.GetTillByID(transaction.TillID);

            // The first order item, if any, is both the first concept-store source and the order
            // whose CanBeModified flag is set below.
            var transOrder = transaction
                .GetTransactionItems<Plugin.OrderAndDelivery.SharedClasses.TransOrder>()
                ?.FirstOrDefault();

            // Order value wins, then hall, then till; a missing value throws and
            // GetCalrafenTransaction traces it and returns null.
            int? conceptStoreId = _getConceptStoreId(transOrder, dbHall, dbTill);
            if (conceptStoreId == null)
            {
                throw new NullReferenceException("unable to find a valid value for concept store. Verify if order " + transOrder?.ID + " has a valid value, if hall " + dbHall?.Description + " and till " + dbTill?.Description + " have a valid fallback value.");
            }

            int? currentProfitCenter = _getCurrentProfitCenter(transaction, dbHall, dbTill, bl);
            if (currentProfitCenter == null)
            {
                throw new Exception("unable to retrieve a valid value for profit center. Verify hall " + dbHall?.Description + ", till " + dbTill?.Description + " and shop " + bl.DB.Shop.Description + " configuration");
            }

            // Forced only after the profit-centre check, which does not need it, so a failed check
            // leaves the flag untouched.
            bool canBeModified = false;
            // The order's flag is saved and set to true while the item is added, then restored
            // once the item and the added flag are in place.
            if (transOrder != null)
            {
                canBeModified = transOrder.CanBeModified;
                transOrder.CanBeModified = true;
            }

            int businessChannel;
            businessChannel = _getBusinessChannel(transaction, dbHall, dbTill);

            calrafenTransactions = new TransCalrafenTransactions
            {
                TransactionId = transaction.ID,
                ConceptStoreId = conceptStoreId.Value,
                ProfitCenterId = currentProfitCenter.Value,
                BusinessChannel = businessChannel
            };

            transaction.AddItem(bl, calrafenTransactions);
            // Setting this flag makes later GetCalrafenTransaction calls return the existing item
            // early.
            transaction.CalrafenTransactionItemAdded(true);
            
            if (transOrder != null)
                transOrder.CanBeModified = canBeModified;
            
            return calrafenTransactions;
        }

        /// <summary>
        /// Tries the order type of the transaction's order first, then the hall's business_channel,
        /// then the till's, then ON_PREMISE. For example, with no order, no hall value and a till
        /// value of 3 the result is 3. With all three missing the result is 1.
        /// </summary>
        private static int _getBusinessChannel(Transaction transaction, DbHall hall, DbTill till)
        {
            var transactionBusinessChannel = transaction.BusinessChannel();

            if (transactionBusinessChannel == null)
            {
                var hallBusinessChannel = hall?.BusinessChannel() ?? null;

                if (hallBusinessChannel == null)
                {
                    var tillBusinessChannel = till?.BusinessChannel() ?? null;

                    if (tillBusinessChannel == null)
                        return ON_PREMISE;

                    return tillBusinessChannel.Value;
                }

                return hallBusinessChannel.Value;
            }

            return transactionBusinessChannel.Value;
        }

        /// <summary>
        /// Uses the order's ConceptStoreId, then the hall's nonzero concept_store_id, then the
        /// till's ConceptStoreId. It gives null only when the till also has no value or is null.
        /// </summary>
        private static int? _getConceptStoreId(Plugin.OrderAndDelivery.SharedClasses.TransOrder order, DbHall hall, DbTill till)
        {
            int? conceptStoreIdFallback = order?.ConceptStoreId;

            if (conceptStoreIdFallback == null)
            {
                var conceptStoreFromHall = hall?.ConceptStore() ?? null;

                if (conceptStoreFromHall == null)
                {
                    return till?.ConceptStoreId;
                }

                return conceptStoreFromHall;
            }

            return conceptStoreIdFallback;
        }

        /// <summary>
        /// Tries the transaction's profit_center_id field, then the hall, then the till default,
        /// then the shop default, each treating 0 as unset. For example, transaction 0, hall 0 and
        /// till 7 give 7. If the shop also has 0 the result is null, and AddCalrafenTransaction
        /// throws.
        /// </summary>
        private static int? _getCurrentProfitCenter(Transaction transaction, DbHall hall, DbTill till, BLogic bl)
        {
            var currentProfitCenter = transaction.ProfitCenterId();
            if (currentProfitCenter == null)
            {

                currentProfitCenter = hall?.ProfitCenter() ?? null;

                if (currentProfitCenter == null)
                {
                    currentProfitCenter = till?.DefaultProfitCenter() ?? null;

                    if (currentProfitCenter == null)
                    {
                         return bl.DB.Shop.DefaultProfitCenter();
                    }
                    return currentProfitCenter;
                }
                return currentProfitCenter;
            }

            return currentProfitCenter;
        }
        #endregion

        #region private event handlers
        /// <summary>
        /// Leaves processed untouched, so the key press carries on. The item is requested for the
        /// current transaction on every press of this function code.
        /// </summary>
        void _pm_OnBeforeKeyPress(KeyData key, ref bool processed)
        {
            if (key.FunctionCode == KEY_ISTOTAL)
            {
                GetCalrafenTransaction(_bl.CurrentTransaction, _bl);
            }
        }

        /// <summary>
        /// Never sets abort, so closing goes on even when building the item fails, because those
        /// exceptions are caught inside.
        /// </summary>
        void PM_OnBeforeCloseTransaction(Transaction transaction, ref bool abort)
        { 
            GetCalrafenTransaction(transaction, _bl);
        }
        #endregion

        /// <summary>
        /// Set by Register and read by both handlers.
        /// </summary>
        private BLogic _bl;
        private PluginManager _pm;
    }
}
