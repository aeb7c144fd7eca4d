/*
 * Keeps loyalty-points data consistent inside the till's transactions and moves a card's history
 * to another card. The PM_ handlers react to transaction events: they guard deletes and reversals
 * of transactions that hold points, flip point counts when an item's sign changes, and turn a
 * newly added points-to-discount manual promotion into a number of points stored on the customer.
 * TransferCardTransactions drives an operator dialog that picks a source and a destination
 * customer, rewrites card numbers in the central database and refreshes both balances locally.
 * TransferCardAndPoints wraps it, adds a balance transfer and fires before/after events around the
 * whole run.
 */
using Plugin.PointsManagement.SharedClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.BusinessLogic;
using static QUAVORIX.FrontEnd.BusinessLogic.TransactionResumeData;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.PointsManagement.FrontEnd
{
    public partial class PointsManagementPlugin : IPlugin, ILicensedFrontEndPlugin, IDeactivablePlugin
    {
        /// <summary>
        /// Once a customer line is removed, the articles paid with that customer's points are
        /// removed too, after the operator confirms. Answering no sets abortOperation, so the
        /// customer stays.
        /// </summary>
        private void PM_OnBeforeDeleteItem(TransItem item, ref bool abortOperation)
        {
            // Another handler has already cancelled the delete, so nothing is asked or removed.
            if (abortOperation)
                return;
            if (!(item is TransCustomer))
                return;
            IEnumerable<TransArticle> articlesList = GetArticlePurchasedWithPoints(item.OwnerTransaction);
            if (!articlesList.Any())
                return;
            if (!BL.MsgQuestion(Trl.T("By removing customer, articles purchased with points will be also removed.\nDo you want to proceed?")))
            {
                abortOperation = true;
                return;
            }
            foreach (TransArticle transArticle in articlesList)
                item.OwnerTransaction.RemoveItem(transArticle);
        }

        /// <summary>
        /// Returns the articles that carry a "POINTS-USED" custom field, or an empty array when
        /// none do. Each match is appended by building a new array, so the original item order is
        /// kept.
        /// </summary>
        private IEnumerable<TransArticle> GetArticlePurchasedWithPoints(Transaction transaction)
        {
            TransArticle[] array = new TransArticle[0];
            foreach (TransArticle item in transaction.GetTransactionItems<TransArticle>().ToArray())
                if (item.GetCustomFieldNames().Contains("POINTS-USED"))
                    array = array.Concat(new TransArticle[] { item }).ToArray();
            return array;
        }

        /// <summary>
        /// Vetoes changes to a transaction that recorded points unless the till is online, the
        /// delete type is allowed, and none of its point campaigns is marked completely used.
        /// </summary>
        private void PM_OnBeforeDeleteModifyTransaction(Transaction transaction, DeleteTypes deleteType, bool interactive, ref bool abortOperation)
        {
            if (abortOperation)
                return;
            // Transactions with no point records pass through untouched, even offline.
            if ( GetTransactionPoints(transaction).Count == 0)
                return;
            if (!BL.DBM.Online)
            {
                Trace.Trc("It's not possible to reverse a transaction which is managing points in offline mode!");
                if (interactive)
                {
                    // The offline message only appears when the caller is interactive, but the
                    // abort is applied either way.
                    BL.MsgError(Trl.T("It's not possible to reverse a transaction which is managing points in offline mode!"));
                }
                abortOperation = true;
                return;
            }
            // Allowed types are ResumedAndDeleted, ReverseTransaction, ModifyTransaction, EditItem
            // and ReopenTransaction; any other type aborts with an error message, which is shown
            // whatever the interactive flag says.
            switch (deleteType)
            {
                case DeleteTypes.ResumedAndDeleted:
                    break;
                case DeleteTypes.ReverseTransaction:
                    break;
                default:
                    if (deleteType != DeleteTypes.ModifyTransaction && deleteType != DeleteTypes.EditItem && deleteType != DeleteTypes.ReopenTransaction)
                    {
                        Trace.Trc("Only reversal or resume can be performed on transaction with points");
                        BL.MsgError(Trl.T("Only reversal or resume can be performed on transaction with points"));
                        abortOperation = true;
                        return;
                    }
                    break;
            }
            // Looks the transaction up by GUID in the central database and aborts if any of its
            // trans_point_campaigns rows has completely_used = 1.
            if (SafeConvert.ToBoolean( BL.DB.CentralDbExecuteScalar("SELECT DISTINCT tpc.completely_used FROM trans_point_campaigns tpc INNER JOIN transactions t ON tpc.transaction_id = t.id WHERE t.guid = " + SqlHelper.Quote(transaction.GUID) + " AND tpc.completely_used = 1")))
            {
                Trace.Trc("It is not possible to reverse this transaction because will cause the balance go below 0 or its points are already used");
                BL.MsgError(Trl.T("It is not possible to reverse this transaction because will cause the balance go below 0 or its points are already used"));
                abortOperation = true;
            }
        }


        /// <summary>
        /// Items linked to a campaign get their point fields negated so that a returned line
        /// carries the opposite points. For example, 50 gained points become -50. For a promotion
        /// that carries an unused-discount value, that value is reset to the promotion's Amount
        /// after the sign change.
        /// </summary>
        private void PM_OnAfterChangeItemSign(TransItem item)
        {
            if (SafeConvert.ToInt32(item.GetCustomField(CampaignIDField)) == 0)
                return;
            int? amountPointsGained = SafeConvert.ToNullableInt32(item.GetCustomField(amountPointsGainedField));
            if (amountPointsGained.HasValue)
                item.SetCustomField(amountPointsGainedField, -amountPointsGained);
            int? articlePointsGained = SafeConvert.ToNullableInt32(item.GetCustomField(articlePointsGainedField));
            if (articlePointsGained.HasValue)
                item.SetCustomField(articlePointsGainedField, -articlePointsGained);
            int? usedPoints = SafeConvert.ToNullableInt32(item.GetCustomField(UsedPointsField));
            if (usedPoints.HasValue)
                item.SetCustomField(UsedPointsField, -usedPoints);
            // Stops unless the unused-discount field holds a decimal and the item is a promotion.
            if (!SafeConvert.ToNullableDecimal(item.GetCustomField(unusedPointDiscountField)).HasValue || !(item is TransPromotion transPromotion))
                return;
            item.SetCustomField(unusedPointDiscountField, transPromotion.Amount);
        }

        /// <summary>
        /// Deletes every other manual promotion with the same code (the one just added is kept by
        /// comparing IDs), zeroes the customer's specified points for the promo's use campaign,
        /// then recalculates promotions so the removed discounts disappear.
        /// </summary>
        private void ClearManualPromoFromTransaction(Transaction transaction, TransManualPromotion promo)
        {
            if (transaction != null)
            {
                foreach (TransManualPromotion transManualPromotion in transaction.GetTransactionItems<TransManualPromotion>())
                {
                    if (transManualPromotion.Data.Code == promo.Data.Code && transManualPromotion.ID != promo.ID)
                        transaction.DeleteItem(BL, transManualPromotion);
                }
                if (transaction.Customer != null)
                {
                    DbPointCampaign useCampaign = GetUseCampaign(promo.Data);
                    transaction.Customer.SetCustomField(pointsSpecifiedPointsCampaignField + useCampaign.ID.ToString(), 0);
                }
                BL.PRM.CalculatePromotions(transaction);
            }
        }

        /// <summary>
        /// Returns false only when the promotion's actions cannot be found, the customer has no
        /// points and no remaining discount, or the points prompt is cancelled. Promotions without
        /// the give-amount-from-points action, or a null customer, return true without changes.
        /// </summary>
        private bool ManageDiscountFromSpecifiedPoints(TransManualPromotion promo, TransCustomer customer)
        {
            PointPromotionTypes promotionTypes = PointPromotionTypes.NoPoints;
            DbPromotionAction promotionAction = null;
            DbPromotionAction[] promotionActions = null;
            // Actions missing on the promotion data are reloaded from the database by promotion
            // ID.
            if (promo.Data.Actions == null)
            {
                DbPromotion promotionByID = BL.DB.GetPromotionByID(promo.Data.ID);
                if (promotionByID != null)
                    promotionActions = promotionByID.Actions;
            }
            else
                promotionActions = promo.Data.Actions;
            if (promotionActions == null)
                return false;
            for (int index = 0; index < promotionActions.Length; ++index)
            {
                DbPromotionAction.ActivationActions action = promotionActions[index].Action;
                // promotionAction is set on every pass, so if no action matches it holds the last
                // one. The check below therefore also relies on promotionTypes.
                promotionAction = promotionActions[index];
                if (action == (DbPromotionAction.ActivationActions)actionGiveAmountFromPoints)
                {
                    promotionTypes = PointPromotionTypes.GiveDiscountFromPoints;
                    break;
                }
            }
            if (promotionTypes == PointPromotionTypes.GiveDiscountFromPoints && promotionAction != null && customer != null)
            {
                DbPointCampaign useCampaign = GetUseCampaign(promo.Data);
                decimal sum = 0.0M;
                // Any discount left over from earlier use of this promo is read from the customer
                // data under a key built from the promo ID.
                decimal remainingDiscount = SafeConvert.ToDecimal(customer.Data[remainingDiscountPromoIDField + promo.Data.ID.ToString()]);
                if (customer.OwnerTransaction != null)
                {
                    customer.OwnerTransaction.SetCalculateAllPromotions(BL, true);
                    if (remainingDiscount > 0.0M)
                    {
                        // The transaction field lists the IDs of point-use promotions as
                        // comma-separated item IDs. Their unused discounts are summed, and a
                        // non-zero sum means no new points are converted.
                        string usedPromoIDs = (string)customer.OwnerTransaction.GetCustomField(pointUsePromoIDField);
                        if (usedPromoIDs != null)
                        {
                            foreach (string promoID in usedPromoIDs.Split(','))
                            {
                                TransPromotion transPromotion = (TransPromotion)customer.OwnerTransaction.GetItem(long.Parse(promoID));
                                sum += SafeConvert.ToDecimal(transPromotion.GetCustomField(unusedPointDiscountField));
                            }
                        }
                    }
                }
                int pointsToUse = 0;
                // Worked example: a point balance of 120 with 20 already specified proposes 100
                // points. When reached through PM_OnAfterAddItem the specified value has just been
                // zeroed, so the proposal is the whole balance.
                if (sum == 0.0M)
                {
                    int specifiedPoints = SafeConvert.ToInt32(customer.GetCustomField(pointsSpecifiedPointsCampaignField + useCampaign.ID.ToString()));
                    int pointCampaign = GetPointCampaign(customer.Data, useCampaign.ID, customer.OwnerTransaction);
                    if (pointCampaign <= 0 && remainingDiscount == 0.0M)
                    {
                        BL.MsgInfo(Trl.T("The customer '{0}' has not enough points to activate the promo.", customer.GetDescription(BL)));
                        return false;
                    }
                    pointsToUse = pointCampaign - specifiedPoints;
                    // The delegate can change the proposed number of points or return false to
                    // cancel.
                    var defineAmount = HowManyPointsToConvert(promo, remainingDiscount, pointCampaign, pointsToUse);
                    if (!defineAmount.Item1)
                    {
                        return false;
                    }
                    pointsToUse = defineAmount.Item2;
                }
                // Also written when sum is non-zero, which stores 0 specified points for the
                // campaign.
                customer.SetCustomField(pointsSpecifiedPointsCampaignField + useCampaign.ID.ToString(), pointsToUse);
            }
            return true;
        }

        /// <summary>
        /// Decides how many points to convert. It receives the promo, the remaining discount, the
        /// point balance and the proposed points, and returns whether to proceed plus the chosen
        /// count. AskHowManyPointsToConvertToUser has this signature.
        /// </summary>
        public Func<TransManualPromotion, decimal, int, int, (bool, int)> HowManyPointsToConvert { get; set; }

        /// <summary>
        /// Shows a numeric keypad prefilled with the proposed points and repeats it until the entry
        /// does not exceed pointsBalance. Cancelling returns (false, 0). A proposal of zero or less
        /// is accepted without asking.
        /// </summary>
        private (bool, int) AskHowManyPointsToConvertToUser(TransManualPromotion promo, decimal remainingDiscount, int pointsBalance, int neededPoints)
        {
            KeypadParameters parameters = new KeypadParameters(Trl.T("Points to transform in discount for '{0}'", promo.Data.Description));
            // When a leftover discount exists, the prompt text mentions it and asks for additional
            // points instead.
            if (remainingDiscount > 0.0M)
                parameters = new KeypadParameters(Trl.T("There is a remaining discount of {0:N}\nAdditional points to transform in discount for '{1}'", remainingDiscount, promo.Data.Description));
            parameters.DefaultValue = neededPoints.ToString("n0", Trl.LocalFormat);
            if (neededPoints <= 0)
                return (true, neededPoints);

            KeypadResult result;
            do
            {
                if (neededPoints > 0 && BL.NumericKeypad(parameters, out result))
                {
                    neededPoints = result.IntValue;
                }
                else
                {
                    return (false, 0);
                }
            }
            while (neededPoints > pointsBalance);
            return (true, neededPoints);
        }

        /// <summary>
        /// Handles two kinds of added items: return articles (negative quantity) and manual points
        /// promotions.
        /// </summary>
        private void PM_OnAfterAddItem(TransItem item)
        {
            if (item is TransArticle)
            {
                if (!(item is TransArticle transArticle) || transArticle.GetSafeQuantity(BL) >= 0.0M)
                    return;
                Transaction ownerTransaction = item.OwnerTransaction;
                // Articles added while a transaction is being reopened are skipped, so its
                // promotions are not recalculated.
                if (ownerTransaction == null || ownerTransaction.DeleteType == DeleteTypes.ReopenTransaction)
                    return;
                // Promotion, total and display are refreshed in this order so the total and the
                // screen reflect the new article discount.
                BL.PRM.CalculateArticlePromotion(transArticle);
                ownerTransaction.CalculateTransTotal(BL);
                BL.RefreshTransactionItems(false);
            }
            else
            {
                if (!(item is TransManualPromotion))
                    return;
                TransManualPromotion transManualPromotion = item as TransManualPromotion;
                // Only manual promotions whose actions include give-amount-from-points are handled
                // here.
                if (transManualPromotion.Data.Actions == null || (!transManualPromotion.Data.Actions.Any(a => a.Action == (DbPromotionAction.ActivationActions)actionGiveAmountFromPoints)))
                    return;
                Transaction ownerTransaction = transManualPromotion.OwnerTransaction;
                if (ownerTransaction == null)
                    return;
                ClearManualPromoFromTransaction(ownerTransaction, transManualPromotion);
                // If the points could not be assigned, the promotion that was just added is
                // deleted again.
                if (ManageDiscountFromSpecifiedPoints(transManualPromotion, ownerTransaction.Customer))
                    return;
                ownerTransaction.DeleteItem(BL, transManualPromotion);
            }
        }

        /// <summary>
        /// Runs the transfer dialog in card-number-change mode and discards its outputs.
        /// </summary>
        private bool ChangeCardNumber(int functionParameter)
        {
            return this.TransferCardTransactions(functionParameter, true, out CardInfo _, out DbCustomer _, out CardInfo _, out DbCustomer _);
        }

        /// <summary>
        /// functionParameter is the transfer type passed on to TransferCardTransactions (1 or 3
        /// move points, 2 or 3 invalidate the source card). secondaryFunctionParameter is parsed as
        /// a TransferBalanceMode. The after event always fires, with false if anything threw or was
        /// cancelled.
        /// </summary>
        private bool TransferCardAndPoints(int functionParameter, int secondaryFunctionParameter)
        {
            OnBeforeTransferCardAndPointsEvent?.Invoke(functionParameter, secondaryFunctionParameter);
            bool result = false;
            try
            {
                KeyData.TransferBalanceMode transferBalanceMode = (KeyData.TransferBalanceMode)Enum.Parse(typeof(KeyData.TransferBalanceMode), secondaryFunctionParameter.ToString(), false);
                // skipOriginalCardLock keeps the source card valid during the move so the balance
                // transfer below can still read it. The card is invalidated afterwards.
                if (TransferCardTransactions(functionParameter, false, out var infoFrom, out var dbCustomerFrom, out var infoTo, out var dbCustomerTo, skipOriginalCardLock: true))
                {
                    // BL.CurrentTransaction is passed by ref, so the balance processing can
                    // replace the current transaction.
                    BL.PPM.ProcessTransferBalance(transferBalanceMode, infoFrom, dbCustomerFrom, infoTo, dbCustomerTo, ref BL.CurrentTransaction);
                    if (functionParameter == 2 || functionParameter == 3)
                    {
                        string text = string.Concat("UPDATE customers SET is_valid=0 WHERE card_num=", SqlHelper.Quote(dbCustomerFrom.CardNum));
                        BL.DB.CentralDbExecuteNonQuery(text);
                    }

                    result = true;
                }
            }
            finally
            {
                OnAfterTransferCardAndPointsEvent?.Invoke(result);
            }
            return result;
        }

        private bool TransferCardTransactions(int transferType)
        {
            return TransferCardTransactions(transferType, onlyChangeCardNum: false, out var _, out var _, out var _, out var _);
        }

        /// <summary>
        /// transferType 1 or 3 only changes the first prompt text, and 2 or 3 invalidates the
        /// source card. In onlyChangeCardNum mode the destination must be a newly read card, and
        /// the customer record keeps its identity under the new number.
        /// </summary>
        protected bool TransferCardTransactions(int transferType, bool onlyChangeCardNum, out CardInfo infoFrom, out DbCustomer dbCustomerFrom, out CardInfo infoTo, out DbCustomer dbCustomerTo, bool skipOriginalCardLock = false)
        {
            bool transfersPoints = transferType == 1 || transferType == 3;
            bool invalidateSourceCard = transferType == 2 || transferType == 3;
            // Invalidation is turned off for card-number changes and when the caller invalidates
            // the card itself.
            if (onlyChangeCardNum || skipOriginalCardLock)
                invalidateSourceCard = false;
            infoFrom = null;
            infoTo = null;
            dbCustomerFrom = null;
            dbCustomerTo = null;
            try
            {
                if (!BL.CheckPermission("TransferBalance"))
                    return false;
                if (!BL.DBM.Online)
                {
                    BL.MsgError(Trl.T("This function is not available when the till is offline"));
                    return false;
                }
                // Refuses to run while a transaction is open, because the transfer works on
                // central data outside any sale.
                if (BL.CurrentTransaction.HasDataDefined)
                {
                    BL.MsgError(Trl.T("In is not possible to use this function with an outstanding transaction"));
                    return false;
                }
                if (transfersPoints)
                {
                    if (!ShowCustomerSelector(Trl.T("Read the card that contains the points or enter the customer name"), ref infoFrom, ref dbCustomerFrom))
                        return false;
                }
                else if (!ShowCustomerSelector(Trl.T("Transfer card transactions: Read card or enter name."), ref infoFrom, ref dbCustomerFrom))
                {
                    return false;
                }
                if (dbCustomerFrom == null)
                {
                    BL.MsgError(Trl.T("Customer not found"));
                    return false;
                }
                // Reloads the source customer with current balances before the totals are shown
                // for confirmation.
                dbCustomerFrom = SelectCardBalances(dbCustomerFrom.CardNum, dbCustomerFrom.Wildcard, null, null);
                string message = Trl.T("Source card {0} - {1}\nTotal number of points: {2}, remaning discount: {3:N}\nDo you want to continue?", dbCustomerFrom.CardNum, dbCustomerFrom.Description, GetPointSum(dbCustomerFrom), GetDiscountSum(dbCustomerFrom));
                if (!BL.MsgQuestion(message))
                {
                    return false;
                }

                if (!ShowCustomerSelector(Trl.T("Read the destination card or enter the customer name"), ref infoTo, ref dbCustomerTo))
                {
                    return false;
                }
                // A destination that resolves to an existing customer cannot take a new number. A
                // typed name that matches no one leaves infoTo null and fails below, so only a
                // read card with an unknown number passes.
                if (onlyChangeCardNum && dbCustomerTo != null)
                {
                    BL.MsgError(Trl.T("Card already exists. \nAborting operation."));
                    return false;
                }
                // Kept before the change below because in card-number-change mode dbCustomerFrom
                // and dbCustomerTo are the same object, and its CardNum gets overwritten.
                string cardNumFrom = dbCustomerFrom.CardNum;
                if (onlyChangeCardNum)
                {
                    if (infoTo == null)
                    {
                        BL.MsgError(Trl.T("Customer not found"));
                        return false;
                    }
                    dbCustomerTo = dbCustomerFrom;

                    string sql = $"UPDATE customers SET card_num={SqlHelper.Quote(infoTo.CardNum)} WHERE card_num={SqlHelper.Quote(dbCustomerFrom.CardNum)}";
                    BL.DB.CentralDbExecuteNonQuery(sql);
                    dbCustomerTo.CardNum = infoTo.CardNum;
                }
                else if (dbCustomerTo == null)
                {
                    BL.MsgError(Trl.T("Customer not found"));
                    return false;
                }

                // In change mode the balances are not reloaded here, since the object is the
                // source customer already loaded above.
                if (!onlyChangeCardNum)
                    dbCustomerTo = SelectCardBalances(dbCustomerTo.CardNum, dbCustomerTo.Wildcard, null, null);

                message = Trl.T("Destination card {0} - {1}\nTotal number of points: {2}, remaining discount {3:N}\nDo you want to continue?", dbCustomerTo.CardNum, dbCustomerTo.Description, GetPointSum(dbCustomerTo), GetDiscountSum(dbCustomerTo));
                if (!BL.MsgQuestion(message))
                {
                    return false;
                }

                try
                {
                    // Logs one transfer row per transaction of the source card. It must run before
                    // the UPDATE below, which moves those transactions and would leave this SELECT
                    // with nothing to match.
                    string sql = $"INSERT INTO trans_card_transfers(transaction_id,card_num_from,card_num_to,transfer_timestamp,operator_id,till_id)SELECT id, {SqlHelper.Quote(cardNumFrom)}, {SqlHelper.Quote(dbCustomerTo.CardNum)}, {SqlHelper.TO_DATE(DateTime.Now, false)}, {BL.CurrentOperator.ID}, {BL.DB.Till.ID} FROM transactions WHERE card_num={SqlHelper.Quote(cardNumFrom)}";
                    BL.DB.CentralDbExecuteNonQuery(sql);

                    sql = $"UPDATE transactions SET card_num={SqlHelper.Quote(dbCustomerTo.CardNum)} WHERE card_num={SqlHelper.Quote(cardNumFrom)}";
                    // movedCount is the number of transactions moved and is shown to the operator. It is
                    // 0 when the source card had no transactions.
                    int movedCount = BL.DB.CentralDbExecuteNonQuery(sql);

                    if (invalidateSourceCard)
                    {
                        sql = "UPDATE customers SET is_valid=0 WHERE card_num=" + SqlHelper.Quote(dbCustomerFrom.CardNum);
                        BL.DB.CentralDbExecuteNonQuery(sql);
                    }

                    // Both cards are reread from the central database and copied into the local
                    // database so the till shows the new balances. In change mode both reads use
                    // the new card number.
                    dbCustomerFrom = SelectCardBalances(dbCustomerFrom.CardNum, dbCustomerFrom.Wildcard, null, null);
                    UpdateBalanceOnLocalDB(dbCustomerFrom);
                    dbCustomerTo = SelectCardBalances(dbCustomerTo.CardNum, dbCustomerTo.Wildcard, null, null);
                    UpdateBalanceOnLocalDB(dbCustomerTo);
                    BL.MsgInfo(Trl.T("{0} transactions have just been moved from card {1} to card {2}\nNew total points balance is {3}, remaining discount is {4:N}", movedCount, dbCustomerFrom.CardNum, dbCustomerTo.CardNum, GetPointSum(dbCustomerTo), GetDiscountSum(dbCustomerTo)));

                    return true;
                }
                catch (Exception ex)
                {
                    // Database errors are traced and shown to the operator, and the dialog reports
                    // failure.
                    Trace.Trc("{0}", ex);
                    BL.MsgError(ex.Message);
                    return false;
                }
            }
            finally
            {
                // Runs on every exit, including the early returns, and resets the current
                // transaction only if it holds data at that point.
                if (BL.CurrentTransaction.HasDataDefined)
                    BL.InitTransaction(false, true, true, nameof(TransferCardTransactions));
            }
        }

        /// <summary>
        /// Returns false only when the keypad or the choice list is cancelled. A name matching no
        /// customer returns true with dbCustomerFrom unchanged, so callers must check it for null.
        /// </summary>
        private bool ShowCustomerSelector(string selectorTitle, ref CardInfo infoFrom, ref DbCustomer dbCustomerFrom)
        {
            var parameters = new KeypadParameters(selectorTitle, 40);
            // Lets a card read close the keypad, delivering the card as result.ObjectValue instead
            // of typed text.
            parameters.CloseEventObjectTypes.AddType(typeof(CardInfo));
            if (!BL.AlphaKeypad(parameters, out KeypadResult result))
            {
                return false;
            }
            infoFrom = result.ObjectValue as CardInfo;
            if (infoFrom != null)
            {
                dbCustomerFrom = BL.DB.GetCustomerByCardNum(infoFrom.CardNum);
            }
            else
            {
                // user entered a text that is stored in StringValue
                DbCodeDescription[] customersByDescription = BL.DB.GetCustomersByDescription(result.StringValue, false, StringMatchingMode.Any);
                // One match is loaded directly by its code. Several matches go to a choice list,
                // each line showing the code padded to ten characters and then the description.
                switch (customersByDescription.Length)
                {
                    case 0:
                        break;
                    case 1:
                        dbCustomerFrom = BL.DB.GetCustomerByCardNum(customersByDescription[0].Code);
                        break;
                    default:
                        {
                            var choiceListParameters = new ChoiceListParameters(Trl.T("Choose customer"));
                            choiceListParameters.HeightPercent = 250f;
                            for (int i = 0; i < customersByDescription.Length; i++)
                            {
                                string text = $"{customersByDescription[i].Code,-10} {customersByDescription[i].Description}";
                                choiceListParameters.AddItem(text, customersByDescription[i].Code);
                            }

                            object obj = BL.ChoiceList(choiceListParameters);
                            if (obj == null)
                                return false;
                            dbCustomerFrom = BL.DB.GetCustomerByCardNum(obj.ToString());
                            break;
                        }
                }
            }

            return true;
        }

        /// <summary>
        /// Filters the given articles down to those the current operator may delete. Without the
        /// DeleteItem permission the list is empty.
        /// </summary>
        private List<TransArticle> CheckPermissionsAndGetArticlesToDelete(List<TransArticle> articlesList)
        {
            var result = new List<TransArticle>();
            if (!BL.CheckPermission("DeleteItem"))
            {
                Trace.Trc("Permission denied. Function={0}", "DeleteItem");
                return result;
            }

            // The suspended-item permission is checked once, without messages, and then applied to
            // every article.
            bool flag = !BL.CheckPermission("DeleteSuspendedItem", skipMessages: true);
            foreach (var transArt in articlesList)
            {
                var loopArticle = transArt;
                if (flag && loopArticle.Suspended)
                {
                    loopArticle = null;
                    Trace.Trc("Permission denied. Function={0}", "DeleteSuspendedItem");
                }

                // The other-operator permission is only checked for articles owned by someone
                // else, and is skipped when no operator is logged in.
                if (loopArticle != null && BL.CurrentOperator != null && loopArticle.OperatorID != BL.CurrentOperator.ID && !BL.CheckPermission("DeleteChangeItemsOfOtherOp"))
                {
                    loopArticle = null;
                }

                if (loopArticle != null)
                {
                    result.Add(loopArticle);
                }
            }

            return result;
        }

        public string ModuleDescription 
            => "Points management";

        public string ModuleID 
            => "loyaltybundle";

        public bool IsForciblyDisabled
            => false;
        public IEnumerable<KeyData> DisabledKeys { get; }

        /// <summary>
        /// Builds campaign information for the customer found by card number.
        /// </summary>
        protected List<CampaignInformation> GetCampaignsByCustomerCardNumber(string cardNumber)
        {
            return CampaignsByCustomer(BL.DB.GetCustomerByCardNum(cardNumber, false));
        }

        /// <summary>
        /// Keeps only the customer's campaigns whose Id appears among the IDs in validUseCampaigns.
        /// </summary>
        public IEnumerable<CampaignInformation> GetUsableCustomerCampaigns(int customerId)
        {
            return GetCampaignsByCustomerId(customerId).Where(campaign => validUseCampaigns.Select(c => c.ID).Contains(campaign.Id));
        }

        /// <summary>
        /// Builds campaign information for the customer found by database ID.
        /// </summary>
        public List<CampaignInformation> GetCampaignsByCustomerId(int customerId)
        {
            return CampaignsByCustomer(BL.DB.GetCustomerByID(customerId));
        }
    }
}
