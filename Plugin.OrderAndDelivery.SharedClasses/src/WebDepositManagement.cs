using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using QUAVORIX.Compression;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// Deposit handling for one order: reads per-shop deposit rules, keeps at most one pending
    /// deposit item in the order transaction, and turns it into receipts and deposit payments.
    /// </summary>
    public class WebDepositManagement
    {
        /// <summary>
        /// Not serialized, so after deserialization the owner must be set again; most members
        /// dereference it and fail while it is null.
        /// </summary>
        [NonSerialized] public TransOrder OwnerOrder;

        private WebDepositParameters _parameters;
        /// <summary>
        /// Loaded once and cached; a null result is not cached, so it is retried on every call.
        /// Shop id 0 or a null BLogic yields null parameters.
        /// </summary>
        public WebDepositParameters GetParameters(BLogic bl) => _parameters ?? (_parameters = GetDepositParameters(bl?.DB?.Shop?.ID ?? 0, bl));
        public void SetParameters(WebDepositParameters value) => _parameters = value;
        public bool GetIsEnabled(BLogic bl) => GetParameters(bl)?.IsEnabled ?? false;

        private string _customerEmail;

        /// <summary>
        /// Manage the CustomerEmail property
        /// </summary>
        public string CustomerEmail
        {
            get
            {
                // While no explicit value is set, the email falls back to the customer's email
                // each time it is read, so it follows a customer change on the order.
                if (_customerEmail == null)
                {
                    if (OwnerOrder?.Customer?.Data != null)
                        return OwnerOrder?.Customer?.Data.Email;
                }

                return _customerEmail;
            }
            set => _customerEmail = value;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public WebDepositManagement() { }

        /// <summary>
        /// Constructor with owner order parameter
        /// </summary>
        /// <param name="owner">Owner order</param>
        public WebDepositManagement(TransOrder owner)
        {
            OwnerOrder = owner;
        }

        /// <summary>
        /// Assign the current properties of the class to a new object of the same type
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <param name="other">Object to which the properties will be assigned</param>
        public void CopyTo(BLogic bl, WebDepositManagement other)
        {
            // Both objects end up sharing the same parameters instance rather than a copy.
            other.SetParameters(GetParameters(bl));
            other.CustomerEmail = CustomerEmail;

            // Only deposit payments are copied; the pending deposit item is not, so the target
            // starts with no pending deposit.
            foreach (var deposit in OwnerOrder.OwnerTransaction.GetTransactionItems<DepositPayment>(true, null))
            {
                other.OwnerOrder.OwnerTransaction.AddItem(bl, deposit);
            }

            // Totals are recomputed once after all payments are added so the target's amount to
            // pay reflects the copied deposits.
            other.OwnerOrder.OwnerTransaction.CalculateTransTotal(bl);
        }

        /// <summary>
        /// Parameters related to deposit management for a particular shop
        /// </summary>
        /// <param name="shopId">Shop id</param>
        /// <param name="bl">BLogic object</param>
        /// <returns>WebDepositParameters containing the deposit parameters</returns>
        public static WebDepositParameters GetDepositParameters(int shopId, BLogic bl)
        {
            // A null result means "unknown", which callers treat as an error; a disabled deposit
            // is a non-null object with IsEnabled false.
            if (bl == null || shopId == 0)
                return null;

            if (OnDUtils.Parameters == null)
                return null;

            if (!OnDUtils.Parameters.DepositIsEnabled)
                return new WebDepositParameters(false);

            try
            {
                DbOrderShopDepositParameters foundParameters = null;
                // The per-shop table may be absent; then the global parameters apply to every
                // shop.
                if (bl.DB.TableExists("order_shop_deposit"))
                {
                    // The shop id is an int, so the interpolated query can only contain digits.
                    var query = $"SELECT * FROM order_shop_deposit WHERE shop_id = {shopId} ";
                    foundParameters = bl.DB.SelectObject<DbOrderShopDepositParameters>(query);
                }

                if (foundParameters == null)
                {
                    return new WebDepositParameters(OnDUtils.Parameters.DepositIsEnabled,
                        OnDUtils.Parameters.DepositArticleId,
                        OnDUtils.Parameters.DepositPaymentId,
                        OnDUtils.Parameters.DepositPercentAmount,
                        OnDUtils.Parameters.DepositIsMandatory,
                        OnDUtils.Parameters.DepositIsModifiable,
                        OnDUtils.Parameters.DepositDeleteOrder);
                }
                else
                {
                    // The enabled flag always comes from the global setting; a shop row cannot
                    // enable deposits when they are globally off.
                    return new WebDepositParameters(OnDUtils.Parameters.DepositIsEnabled,
                        foundParameters.DepositArticleId,
                        foundParameters.DepositPaymentId,
                        foundParameters.DepositPercentAmount,
                        foundParameters.DepositIsMandatory,
                        foundParameters.DepositIsModifiable,
                        foundParameters.DepositDeleteOrderEnum);
                }
            }
            catch (Exception e)
            {
                // Any database error is logged and reported as null parameters instead of being
                // thrown.
                Trace.LogException(e);
            }

            return null;
        }

        public static void OnSerializeToDb(Transaction transaction, XmlStringWriter writer)
        {
            if (transaction == null || writer == null)
                return;

            var depositArticle = transaction.GetFirstItemOf<DepositArticle>();

            // The guid and flag are written only for transactions carrying a deposit article with
            // a non-empty order guid.
            if (!string.IsNullOrEmpty(SafeConvert.ToString(depositArticle?.GetCustomField("ond_guid"))))
            {
                // Checked against the whole serialized text so a second call does not write the
                // fields twice.
                if (!writer.ToString().Contains("ond_guid"))
                    writer.WriteField("ond_guid", depositArticle?.GetCustomField("ond_guid"));

                if (!writer.ToString().Contains("ond_deposit"))
                    writer.WriteField("ond_deposit", true);
            }
        }

        /// <summary>
        /// Adds a pending deposit item to the order
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <param name="amount">Amount to be added</param>
        /// <param name="errorMessage">Error message</param>
        /// <returns>True if the item was successfully added, false otherwise</returns>
        public bool AddPendingDepositItemToOrder(BLogic bl, decimal amount, out string errorMessage)
        {
            errorMessage = string.Empty;

            if (OwnerOrder?.OwnerTransaction == null)
            {
                errorMessage = Trl.T("Error retrieving the order");
                return false;
            }

            // Only one pending deposit per order; a further deposit must be made by changing the
            // existing one.
            if (HasPendingDepositItem(out errorMessage))
            {
                errorMessage = Trl.T("It is not possible to add new deposit in the transaction. \nPlease modify the existing one.");
                return false;
            }

            if (GetParameters(bl) == null)
            {
                errorMessage = Trl.T("Error retrieving deposit parameters");
                return false;
            }

            var depositPendingItem = new DepositPendingItem(OwnerOrder, GetParameters(bl).ArticleId, amount);

            OwnerOrder.OwnerTransaction.AddItem(bl, depositPendingItem);

            return true;
        }

        /// <summary>
        /// Modify a pending deposit item which already exists in the order by new amount given
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <param name="newAmount">New amount given</param>
        /// <param name="errorMessage">Error message</param>
        /// <returns>True if the item was successfully modified, false otherwise</returns>
        public bool ModifyPendingDepositItem(BLogic bl, decimal newAmount, out string errorMessage)
        {
            errorMessage = string.Empty;

            if (OwnerOrder == null)
            {
                errorMessage = Trl.T("Error retrieving the order");
                return false;
            }

            // Reuses the "no deposit article" message set by the check as the returned error.
            if (!HasPendingDepositItem(out errorMessage))
                return false;

            if (GetParameters(bl) == null)
            {
                errorMessage = Trl.T("Error retrieving deposit parameters");
                return false;
            }

            if (!GetParameters(bl).IsModifiable)
            {
                errorMessage = Trl.T("The deposit cannot be modified.");
                return false;
            }

            // The new amount is compared with the minimum still owed after existing deposit
            // payments, not with the full minimum.
            var minimumDeposit = CalculateMinimumDepositWithDeposits(bl);

            if (newAmount < minimumDeposit)
            {
                errorMessage = Trl.T("The new amount is lower than the minimum value allowed.");
                return false;
            }

            GetDepositPendingItem().Amount = newAmount;

            return true;
        }

        /// <summary>
        /// Delete a pending deposit item from the order
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <param name="errorMessage">Error message</param>
        /// <param name="forceDeleted">True to force the deposit deletion, false otherwise</param>
        /// <returns>True if the item was successfully deleted, false otherwise</returns>
        public bool DeletePendingDepositItem(BLogic bl, out string errorMessage, bool forceDeleted = false)
        {
            errorMessage = string.Empty;

            if (OwnerOrder == null)
            {
                errorMessage = Trl.T("Error retrieving the order");
                return false;
            }

            if (!HasPendingDepositItem(out errorMessage))
                return false;

            // A mandatory deposit may be removed only when existing payments already cover the
            // minimum, or when forced.
            if (!forceDeleted && GetParameters(bl).IsMandatory && !IsSpecified(bl))
            {
                errorMessage = Trl.T("Deposit is mandatory");
                return false;
            }

            // No parameters check is made before this point, so a null parameters object fails in
            // the condition above unless forceDeleted is true.
            OwnerOrder.OwnerTransaction.DeleteItem(bl, GetDepositPendingItem());

            return true;
        }

        /// <summary>
        /// Checks if the order has at least one pending deposit item
        /// </summary>
        /// <param name="errorMessage">Error message</param>
        /// <returns>True if the order has a pending deposit item, false otherwise</returns>
        public bool HasPendingDepositItem(out string errorMessage)
        {
            errorMessage = string.Empty;

            if (GetDepositPendingItem() == null)
            {
                errorMessage = Trl.T("No deposit article found within the order");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the pending deposit item of the order if exists
        /// </summary>
        /// <returns>DepositPendingItem if exists</returns>
        public DepositPendingItem GetDepositPendingItem() => OwnerOrder?.OwnerTransaction?.GetFirstItemOf<DepositPendingItem>();

        /// <summary>
        /// Calculates the transaction total excluding all the promotions applied
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <param name="transaction">Transaction to calculate the total</param>
        /// <returns>The transaction total without discounts</returns>
        private decimal GetTransactionTotalWithoutPromotionsDiscounts(BLogic bl, Transaction transaction)
        {
            if (transaction == null)
                return 0;

            // A zero total on a transaction that has sale items is treated as not yet calculated,
            // so totals are computed first.
            if (transaction.Total == 0 && transaction.GetHasSaleItemsDefined(bl))
                transaction.CalculateTransTotal(bl);

            // Without promotions or discounts the current total already is the wanted figure, and
            // the costly copy is skipped.
            if (transaction.GetTransactionItems<TransPromotion>(true).Count == 0 &&
                transaction.GetTransactionItems<TransDiscount>(true).Count == 0 &&
                transaction.GetTransactionItems<TransManualPromotion>(true).Count == 0)
                return transaction.Total;

            // Works on a copy so the real order keeps its promotions and discounts.
            var transCopy = (Transaction) transaction.GetACopy(bl, true, false, true);
            transCopy.InhibitAllPromotions = true;
            transCopy.ResetPromotions(bl, DbMenu.DeconstructionContext.PromotionReset);

            // Deleting from the end keeps the remaining indexes valid during the loop.
            for (int i = transCopy.SubItemsCount - 1; i >= 0; i--)
            {
                if (transCopy[i] is TransDiscount)
                    transCopy.DeleteItemAt(bl, i, false);
            }

            // Returns the gross amount, like the path above; the caller subtracts the tax.
            return transCopy.CalculateTransTotal(bl);
        }

        /// <summary>
        /// Calculates the minimum total deposit value exceeding the already existing deposits
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <param name="skipFlagIsMandatory">True to skip the verification of the IsMandatory deposit property</param>
        /// <returns>The minimum deposit value</returns>
        public decimal CalculateMinimumDepositWithDeposits(BLogic bl, bool skipFlagIsMandatory = false)
        {
            var minimumDeposit = CalculateMinimumDeposit(bl, skipFlagIsMandatory);

            if (minimumDeposit <= 0)
                return 0;

            // Every payment on the order counts toward the minimum here, not only deposit
            // payments.
            var totalDeposit =
                OwnerOrder.OwnerTransaction.GetTransactionItems<TransPayment>(true).Sum(t => t.Amount);

            var result = minimumDeposit - totalDeposit;

            // Example: minimum 30.00 with 12.00 already paid gives 18.00, rounded up to the round
            // factor; if payments exceed the minimum the result is 0.
            if (result >= 0)
                return Util.Round(result, bl.DB.SystemParameters.RoundFactor, Util.RoundingMethod.Ceiling);

            return 0;
        }

        /// <summary>
        /// Calculates the minimum deposit value for the order
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <param name="skipFlagIsMandatory">True to skip the verification of the IsMandatory deposit property</param>
        /// <returns>Minimum deposit value</returns>
        public decimal CalculateMinimumDeposit(BLogic bl, bool skipFlagIsMandatory = false)
        {
            if (OwnerOrder == null)
                return 0;

            if (GetParameters(bl) == null)
                return 0;

            // Only mandatory deposits have a minimum, unless the caller skips this flag to
            // validate optional deposits too.
            if (!skipFlagIsMandatory && !GetParameters(bl).IsMandatory)
                return 0;

            if (GetParameters(bl).PercentAmount <= 0)
                return 0;

            // The call above returns a gross total, and the order's tax total is subtracted here.
            var orderTotal = GetTransactionTotalWithoutPromotionsDiscounts(bl, OwnerOrder.OwnerTransaction) -
                             (OwnerOrder.OwnerTransaction.TaxTotal ?? 0);

            // Example: 20 percent of an order total of 150.00 gives 30.00.
            var result = GetParameters(bl).PercentAmount / 100 * orderTotal;

            // The minimum never exceeds the current order total.
            if (result > OwnerOrder.OwnerTransaction.Total)
                result = OwnerOrder.OwnerTransaction.Total;

            // Rounded up, so the stated minimum is never below the exact percentage.
            if (result >= 0)
                return Util.Round(result, bl.DB.SystemParameters.RoundFactor, Util.RoundingMethod.Ceiling);

            return 0;
        }

        /// <summary>
        /// Adds a new DepositArticle to the transaction passed as parameter
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <param name="newTransaction">Transaction to which deposit aticle will be added</param>
        /// <param name="errorMessage">Error message</param>
        /// <returns>True if the deposit is successfully added, false otherwise</returns>
        public bool AddDepositArticleToTransaction(BLogic bl, Transaction newTransaction, out string errorMessage)
        {
            errorMessage = string.Empty;

            if (OwnerOrder == null)
            {
                errorMessage = Trl.T("Error retrieving the order");
                return false;
            }

            if (!HasPendingDepositItem(out errorMessage))
            {
                errorMessage = Trl.T("There is no a pending deposit item in the transaction");
                return false;
            }

            // With no transaction supplied, a new one is built here, but it is a local variable
            // and the caller does not receive it.
            if (newTransaction == null)
            {
                newTransaction = new Transaction(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID,
                    bl.CurrentOperator,
                    bl.DB.Till.ID, bl);
            }

            // The receipt is sent to the order's customer email, taken from the order's Deposit
            // object rather than this instance.
            newTransaction.SetCustomField("send-ticket-email-address", OwnerOrder.Deposit.CustomerEmail);
            newTransaction.AddItem(bl, GetDepositPendingItem().ConvertToDepositArticle(bl));
            newTransaction.CalculateTransTotal(bl);

            return true;
        }

        /// <summary>
        /// Receives a transaction and adds a new void deposit article
        /// that represents the void of the previously paid deposit
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <param name="newTransaction">New transaction to add the void deposit</param>
        /// <param name="voidAmount">Amount to be void</param>
        /// <param name="errorMessage">Error message</param>
        /// <returns>True if the void deposit is sucessfully added to the transaction, false otherwise</returns>
        public bool AddVoidDepositArticleToTransaction(BLogic bl, Transaction newTransaction, decimal voidAmount,
            out string errorMessage)
        {
            errorMessage = string.Empty;

            if (OwnerOrder == null)
            {
                errorMessage = Trl.T("Error retrieving the order");
                return false;
            }

            if (GetParameters(bl) == null)
            {
                errorMessage = Trl.T("Error retrieving deposit parameters");
                return false;
            }

            // A temporary pending item is built only to produce the void article; it is never
            // added to the order.
            var depositPendingItem = new DepositPendingItem(OwnerOrder, GetParameters(bl).ArticleId, voidAmount);

            // This method dereferences newTransaction without a null check, unlike
            // AddDepositArticleToTransaction.
            newTransaction.SetCustomField("send-ticket-email-address", OwnerOrder.Deposit.CustomerEmail);
            newTransaction.AddItem(bl, depositPendingItem.ConvertToVoidDepositArticle(bl));
            newTransaction.CalculateTransTotal(bl);

            return true;
        }

        /// <summary>
        /// Updates the order with the transaction which contains the deposit
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <param name="depositTransaction">The transaction which was paid and contains the deposit</param>
        /// <param name="dbConn">DBConnection object to save the order</param>
        /// <param name="ondTransactionId">Order id stores in the OrderAndDelivery table</param>
        /// <param name="errorCode">Error code</param>
        /// <param name="suspendOrder">Previous estate of the order</param>
        /// <returns>True if the order list was updated correctly, false otherwise</returns>
        public bool UpdateOrderAfterDepositTransaction(BLogic bl, Transaction depositTransaction, DBConnection dbConn,
            int ondTransactionId, out ErrorCode errorCode, out bool suspendOrder)
        {
            errorCode = ErrorCode.Init();
            // The order stays suspended except in the cases below that clear this flag: no order,
            // no pending deposit, or no deposit article.
            suspendOrder = true;

            if (OwnerOrder?.OwnerTransaction == null)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositErrorRetrieveOrder);
                suspendOrder = false;
                return false;
            }

            // The pending item's error message is discarded and the error code stays at its
            // initial value.
            if (!HasPendingDepositItem(out var psErrorMessage))
            {
                suspendOrder = false;
                return false;
            }

            if (depositTransaction.GetFirstItemOf<DepositArticle>() == null)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositTransNotContainDepositArticle);
                suspendOrder = false;
                return false;
            }

            // A deposit article deleted by an operator counts as an unpaid deposit.
            if (depositTransaction.GetFirstItemOf<DepositArticle>().DeleteOperatorID != 0)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositTransactionNotPaid);
                return false;
            }

            if (!depositTransaction.Closed)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositUnableCloseTransaction);
                return false;
            }

            if (GetParameters(bl) == null)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositParametersError);
                return false;
            }

            var depositPendingItem = OwnerOrder.OwnerTransaction.GetFirstItemOf<DepositPendingItem>();

            var guidInNewTransaction =
                SafeConvert.ToString(depositTransaction.GetFirstItemOf<DepositArticle>().GetCustomField("ond_guid"));

            // The deposit receipt must carry this order's guid, so a receipt for another order
            // cannot settle this one.
            if (guidInNewTransaction != OwnerOrder.Guid)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositTransactionDifferentGuid);
                return false;
            }

            // The pending item is replaced by a real deposit payment of the same amount; the
            // amount is read from the item before removal.
            OwnerOrder.OwnerTransaction.DeleteItem(bl, depositPendingItem);

            var depositPayment = new DepositPayment(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID,
                bl.CurrentOperator,
                bl.DB.Till.ID, OwnerOrder.OwnerTransaction, bl.DB.GetPaymentByID(GetParameters(bl).PaymentId))
            {
                Amount = depositPendingItem.Amount
            };

            OwnerOrder.OwnerTransaction.AddItem(bl, depositPayment);

            // Without a connection or with id -1 the order changes only in memory and nothing is
            // saved.
            if (dbConn == null || ondTransactionId == -1)
                return true;

            // The timestamp is local time moved by the shop's time zone offset in hours.
            var shopDateTime = DateTime.Now.AddHours(OnDUtils.GetShopTimeZoneOffset(bl.DB, bl.DB.Shop.ID));

            // The whole order transaction is serialized, compressed and Base64-encoded into one
            // text field.
            var serializedTransaction = Convert.ToBase64String(CompressionHelper.CompressObject(
                new Serializator().SerializeToString(OwnerOrder.OwnerTransaction), CompressionLevel.Optimal));

            if (!dbConn.UpdateTableFieldDatabase("ond_transactions",
                new Dictionary<string, object>()
                {
                    {"transaction_data", serializedTransaction},
                    {"last_update_timestamp", shopDateTime}
                },
                ondTransactionId, bl, false, out var upTableError))
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.OrderUpdateError).Concat(upTableError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if a new deposit is valid compared with some rules
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <param name="paymentsToAdd">Payment to be added</param>
        /// <param name="errorCode">Error code</param>
        /// <returns>True if the new deposit is valid, false otherwise</returns>
        public bool IsNewDepositValid(BLogic bl, decimal paymentsToAdd, out ErrorCode errorCode)
        {
            errorCode = ErrorCode.Init();

            if (!GetIsEnabled(bl))
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositNotEnabledShop).Params(bl.DB.Shop.Code);
                return false;
            }

            // A zero amount is always valid when the deposit is optional.
            if (paymentsToAdd == 0 && !GetParameters(bl).IsMandatory)
                return true;

            // Orders with no status yet skip all amount checks.
            if (OwnerOrder.OrderStatus == OrderStatuses.Draft)
                return true;

            var totalDeposit = TotalDepositPayments(bl);

            if (totalDeposit > OwnerOrder.OwnerTransaction.Total)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositGreaterThanTotal).Params(
                    totalDeposit.ToString("##,##0.#######", Trl.LocalFormat),
                    OwnerOrder.OwnerTransaction.Total.ToString("##,##0.#######", Trl.LocalFormat));
                return false;
            }

            // Once nothing is left to pay, only a zero deposit is allowed.
            if (OwnerOrder.OwnerTransaction.AmountToPay() == 0 && paymentsToAdd != 0)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositNotAllowTransactionAlreadyPaid);
                return false;
            }

            if (totalDeposit + paymentsToAdd > OwnerOrder.OwnerTransaction.Total)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositAmountNotAllowed).Params(
                    paymentsToAdd.ToString("##,##0.#######", Trl.LocalFormat),
                    totalDeposit.ToString("##,##0.#######", Trl.LocalFormat),
                    OwnerOrder.OwnerTransaction.Total.ToString("##,##0.#######", Trl.LocalFormat));
                return false;
            }

            // The minimum is computed even for optional deposits so any deposit given must reach
            // the percentage.
            var minimumDeposit = CalculateMinimumDepositWithDeposits(bl, true);

            // On a mandatory-amount order with no deposit yet, an empty deposit reports the
            // required amount rather than "minimum not reached".
            if (totalDeposit == 0 && paymentsToAdd == 0 && minimumDeposit > 0)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositRequired).Params(
                    minimumDeposit.ToString("##,##0.#######", Trl.LocalFormat));
                return false;
            }

            // Example: minimum 18.00 and 10.00 offered fails; offering 0 fails too whenever a
            // minimum is still due.
            if (minimumDeposit > paymentsToAdd)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositMinimumNotReach).Params(
                    paymentsToAdd.ToString("##,##0.#######", Trl.LocalFormat),
                    minimumDeposit.ToString("##,##0.#######", Trl.LocalFormat));
                return false;
            }

            if (OwnerOrder.OwnerTransaction.AmountToPay() < paymentsToAdd)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositMaximumExceed).Params(
                    paymentsToAdd.ToString("##,##0.#######", Trl.LocalFormat),
                    OwnerOrder.OwnerTransaction.AmountToPay().ToString("##,##0.#######", Trl.LocalFormat));
                return false;
            }

            // A deposit needs an email to send the receipt, either set directly or taken from the
            // customer.
            if (string.IsNullOrEmpty(CustomerEmail))
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositNotCustomer);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the deposit rules are already fulfilled for the order
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <returns>True if the order is specified, false otherwise</returns>
        public bool IsSpecified(BLogic bl)
        {
            // With deposits disabled the rules always count as met.
            if (!GetIsEnabled(bl))
                return true;

            return CalculateMinimumDepositWithDeposits(bl) <= 0;
        }

        /// <summary>
        /// Checks if the deposit rules are already fulfilled for the order and the status selected
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <param name="newStatus">New status of the order</param>
        /// <returns>True if the order is specified, false otherwise</returns>
        public bool IsSpecified(BLogic bl, OrderStatuses newStatus)
        {
            // Statuses at or below None, and New, never need a deposit; other statuses need the
            // mandatory minimum to be covered.
            if (newStatus <= OrderStatuses.Draft || newStatus == OrderStatuses.New)
                return true;

            // This overload does not check whether deposits are enabled.
            return CalculateMinimumDepositWithDeposits(bl) <= 0;
        }

        /// <summary>
        /// Checks if the order already has deposit payments associated
        /// </summary>
        /// <param name="bl">Blogic object</param>
        /// <returns>True if the transaction has at least one deposit payment, false otherwise</returns>
        public bool HasDepositPayments(BLogic bl) =>
            OwnerOrder.OwnerTransaction.GetPayments(bl).Count(t => t is DepositPayment) > 0;

        /// <summary>
        /// Calculates the total deposit payments associated to the order
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <returns>The total deposit payments of the associated transaction</returns>
        public decimal TotalDepositPayments(BLogic bl) =>
            OwnerOrder.OwnerTransaction.GetPayments(bl).Where(t => t is DepositPayment).Sum(t => t.Amount);

        /// <summary>
        /// Process to validate the pending deposit or to add, modify or delete a pending deposit item from the order
        /// </summary>
        /// <param name="bl">BLogic object</param>
        public void OnAfterModifyItem(BLogic bl)
        {
            if (!GetIsEnabled(bl))
                return;

            // With an optional deposit and no pending item there is nothing to keep in step.
            if (!GetParameters(bl).IsMandatory && !HasPendingDepositItem(out var errorMessage))
                return;

            // Totals must be current before the minimum is worked out from them.
            OwnerOrder.OwnerTransaction.CalculateTransTotal(bl);

            var minimumDeposit = CalculateMinimumDepositWithDeposits(bl, true);

            // A mandatory deposit with no pending item gets one at the minimum, unless nothing is
            // owed or the order is already fully paid.
            if (GetParameters(bl).IsMandatory && !HasPendingDepositItem(out errorMessage))
            {
                if (minimumDeposit == 0)
                    return;

                if (OwnerOrder.OwnerTransaction.AmountToPay() == 0)
                    return;

                var depositPendingItem = new DepositPendingItem(OwnerOrder, GetParameters(bl).ArticleId, minimumDeposit);

                OwnerOrder.OwnerTransaction.AddItem(bl, depositPendingItem);
                bl.RefreshTransactionItems(false);
                return;
            }

            // The pending amount is reset to the minimum when it may not be changed, is below the
            // minimum, or is more than is left to pay.
            if (!GetParameters(bl).IsModifiable || GetDepositPendingItem().Amount < minimumDeposit || GetDepositPendingItem().Amount > OwnerOrder.OwnerTransaction.AmountToPay())
                GetDepositPendingItem().Amount = minimumDeposit;

            // A zero pending deposit is removed instead of kept as an empty item.
            if (GetDepositPendingItem().Amount == 0)
                OwnerOrder.OwnerTransaction.DeleteItem(bl, GetDepositPendingItem());

            bl.RefreshTransactionItems(false);
        }

        /// <summary>
        /// Creates a deposit transaction associated to the order
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <param name="dbConn">DBConnection object</param>
        /// <param name="payment">WebPayments received in order to calculate the deposit amount</param>
        /// <param name="ondTransactionId">Order id stores in the OrderAndDelivery table</param>
        /// <param name="errorCode">Error code</param>
        /// <returns>True if the deposit trnasaction is sucessfullty created, false otherwise</returns>
        public bool CreateWebDepositTransaction(BLogic bl, DBConnection dbConn, WebPayments payment, int ondTransactionId, out ErrorCode errorCode)
        {
            errorCode = ErrorCode.Init();

            if (!GetIsEnabled(bl))
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositNotEnabledShop).Params(bl.DB.Shop.Code);
                return false;
            }

            if (string.IsNullOrEmpty(CustomerEmail))
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositNotCustomer);
                return false;
            }

            // Any existing pending item is replaced by one for the amount actually paid.
            if (OwnerOrder.Deposit.HasPendingDepositItem(out var depositErrorMessage))
                OwnerOrder.OwnerTransaction.DeleteItem(bl, GetDepositPendingItem());

            var depositPendingItem = new DepositPendingItem(OwnerOrder, GetParameters(bl).ArticleId, payment.PaymentAmount);
            OwnerOrder.OwnerTransaction.AddItem(bl, depositPendingItem);

            using (var transaction = new WebTransaction(bl, dbConn, false, false))
            {
                transaction.Init(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator,
                    bl.DB.Till.ID, ManageOrderType.CreateDeposit);

                transaction.Trans.SetPricelevel(bl, OwnerOrder.OwnerTransaction.Pricelevel);
                transaction.Trans.AddItem(bl, GetDepositPendingItem().ConvertToDepositArticle(bl));
                transaction.Trans.CalculateTransTotal(bl);

                // The receipt customer is the payer if one is given and differs from the order
                // customer; otherwise the order customer.
                if (payment.CustomerId != 0 && payment.CustomerId != OwnerOrder.OwnerTransaction.Customer.Data.ID)
                    transaction.Trans.AddCustomer(bl, bl.DB.GetCustomerByID(payment.CustomerId), null, false);
                else
                    transaction.Trans.AddCustomer(bl, OwnerOrder.OwnerTransaction.Customer.Data, null, false);

                // The receipt is booked under the order's operator, which is also set as cashier.
                transaction.Trans.OperatorID = OwnerOrder.OwnerTransaction.OperatorID;
                transaction.Trans.CashierID = OwnerOrder.OwnerTransaction.OperatorID;

                if (!OnDUtils.OrderAddPayments(bl, transaction.Trans, new List<WebPayments>() {payment}, out errorCode))
                    return false;

                if (!bl.CloseTransaction(transaction.Trans))
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositUnableCloseTransaction);
                    return false;
                }
                
                // The status whether to suspend the order is dropped; only success and the error
                // code reach the caller.
                return OwnerOrder.Deposit.UpdateOrderAfterDepositTransaction(bl, transaction.Trans, dbConn, ondTransactionId, out errorCode, out var suspendOrderStatus);
            }
        }

        /// <summary>
        /// Deletes a web deposit associated to the order
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <param name="webPayments">WebPayments list with payments to void</param>
        /// <param name="dbConn">DBConnection object</param>
        /// <param name="ondTransactionId">Order id stores in the OrderAndDelivery table</param>
        /// <param name="errorCode">Error code</param>
        /// <returns>True if the deposit is sucessfullty deleted, false otherwise</returns>
        public bool DeleteWebDeposit(BLogic bl, List<WebPayments> webPayments, DBConnection dbConn, int ondTransactionId, out ErrorCode errorCode)
        {
            errorCode = ErrorCode.Init();

            if (OwnerOrder?.OwnerTransaction == null)
                return true;

            if (TotalDepositPayments(bl) == 0)
                return true;

            // Void payments are negative, so their sum must exactly cancel all deposit payments.
            // Example: deposits of 20.00 and 10.00 need voids summing to -30.00.
            if (webPayments.Sum(t => t.PaymentAmount) != -TotalDepositPayments(bl))
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositVoidAmountError).Params(webPayments.Sum(t => t.PaymentAmount), TotalDepositPayments(bl));
                return false;
            }

            var isVoided = true;

            foreach (var voidPayment in webPayments)
            {
                // Every void is tried even after one fails; errorCode keeps the first failure.
                var voided = DeleteWebDeposit(bl, voidPayment, dbConn, ondTransactionId, out var voidErrorCode);
                if (!voided && isVoided)
                    errorCode = voidErrorCode;
                isVoided &= voided;
            }

            return isVoided;
        }

        /// <summary>
        /// Receives one WebPayment and proceeds to void a deposit
        /// </summary>
        /// <param name="bl">BLogic object</param>
        /// <param name="voidPayment">WebPayment to void</param>
        /// <param name="dbConn">DBConnection object</param>
        /// <param name="ondTransactionId">Order id stores in the OrderAndDelivery table</param>
        /// <param name="errorCode">Error code</param>
        /// <returns>True if the deposit is successfully deleted, false otherwise</returns>
        private bool DeleteWebDeposit(BLogic bl, WebPayments voidPayment, DBConnection dbConn, int ondTransactionId, out ErrorCode errorCode)
        {
            using (var transaction = new WebTransaction(bl, dbConn, false, false))
            {
                transaction.Init(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator,
                    bl.DB.Till.ID, ManageOrderType.VoidDeposit);

                transaction.Trans.AddItem(bl, OwnerOrder.OwnerTransaction.Customer);
                transaction.Trans.SetPricelevel(bl, OwnerOrder.OwnerTransaction.Pricelevel);
                transaction.Trans.OperatorID = OwnerOrder.OwnerTransaction.OperatorID;
                transaction.Trans.CashierID = OwnerOrder.OwnerTransaction.OperatorID;

                // The void article must be added before payments are applied.
                if (!AddVoidDepositArticleToTransaction(bl, transaction.Trans, voidPayment.PaymentAmount, out var depositErrorMessage))
                {
                    errorCode = ErrorCode.Init();
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositParametersError);
                    return false;
                }

                if (!OnDUtils.OrderAddPayments(bl, transaction.Trans, new List<WebPayments>() { voidPayment }, out errorCode))
                    return false;

                // Closing the void receipt does not change the order itself; its deposit payments
                // stay on the order here.
                if (!bl.CloseTransaction(transaction.Trans))
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.DepositUnableCloseVoidTransaction);
                    return false;
                }
                
                return true;
            }
        }
    }
}
