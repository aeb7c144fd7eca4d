/*
 * Checks and applies a price-level change, either for the whole transaction or for one article or
 * menu. CanChangePricelevel is the gate: it needs a transaction and a target level, and only when
 * the level really changes does it check permissions, the transaction's compliance rule and the
 * customer's own level. ChangePriceLevel runs that gate, may ask the user, resets a pending VAT
 * recalculation through ResetRecalcVAT, applies the level, and then recalculates the total and
 * refreshes the item list. Any refusal comes back as an error result, and the transaction is left
 * without the level change.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.PricelevelManager
{
    public class PricelevelManager : QUAVORIX.FrontEnd.BusinessLogic.Managers.PricelevelManager.IPricelevelManager
    {
        /// <summary>
        /// Returns an Error result without a message on missing input or a missing permission, an
        /// error carrying the compliance text when the transaction rejects the level, and success
        /// otherwise.
        /// </summary>
        public QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<bool> CanChangePricelevel(BLogic bl, Transaction transaction, TransItem item, QUAVORIX.Core.DataClasses.DbPricelevel pricelevel, bool skipConversion)
        {
            if ((transaction == null) || (pricelevel == null))
            {
                return new QUAVORIX.FrontEnd.BusinessLogic.Result.ErrorResult<bool>(QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes.Error);
            }
            // Setting the same level again, or changing a transaction that has no level yet, skips
            // every check below and succeeds.
            if ((transaction.Pricelevel != null) && (transaction.Pricelevel.ID != pricelevel.ID))
            {
                if (!bl.CheckPermission("ChangePricelevel"))
                {
                    return new QUAVORIX.FrontEnd.BusinessLogic.Result.ErrorResult<bool>(QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes.Error);
                }
                string error;
                // IsCompliantPricelevel supplies the text that the returned error carries.
                if (!transaction.IsCompliantPricelevel(bl, pricelevel, out error))
                {
                    return new QUAVORIX.FrontEnd.BusinessLogic.Result.ErrorResult<bool>(error, true);
                }
                // Finds the customer's own level: the subsidy's level first, otherwise the one
                // stored for the card type; other card types leave 0, which means no customer
                // level here.
                if (transaction.Customer != null)
                {
                    TransCustomer tCustomer = transaction.Customer;
                    int pmId = 0;
                    if (tCustomer.Subsidy != null)
                    {
                        pmId = tCustomer.Subsidy.GetData(bl).PricelevelID;
                    }
                    if (pmId == 0)
                    {
                        switch (tCustomer.CardType)
                        {
                            case QUAVORIX.Core.DataClasses.DbCustomer.Types.Credit:
                                {
                                    pmId = tCustomer.Data.CreditPricelevelID;
                                    break;
                                }
                            case QUAVORIX.Core.DataClasses.DbCustomer.Types.Prepayment:
                                {
                                    pmId = tCustomer.Data.PrepayPricelevelID;
                                    break;
                                }
                            case QUAVORIX.Core.DataClasses.DbCustomer.Types.Identification:
                                {
                                    pmId = tCustomer.Data.IdentificationPricelevelID;
                                    break;
                                }
                        }
                    }
                    // Only moving away from the customer's own level needs the extra permission.
                    // Example: customer level 5, transaction on 5, target 7 needs
                    // ChangeCustomerPricelevel; with the transaction on 3 and target 7, it does
                    // not.
                    if ((pmId != 0) && (transaction.Pricelevel.ID == pmId) && (pricelevel.ID != pmId))
                    {
                        if (!bl.CheckPermission("ChangeCustomerPricelevel"))
                        {
                            return new QUAVORIX.FrontEnd.BusinessLogic.Result.ErrorResult<bool>(QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes.Error);
                        }
                    }
                }
            }
            return new QUAVORIX.FrontEnd.BusinessLogic.Result.SuccessResult<bool>(true);
        }

        /// <summary>
        /// Returns the gate's failure unchanged, an Error result when the user declines or
        /// BeforePricelevelChangeOnItem refuses, or a success that may carry the VAT reset warning.
        /// </summary>
        public QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<bool> ChangePriceLevel(BLogic bl, Transaction transaction, TransItem item, QUAVORIX.Core.DataClasses.DbPricelevel pricelevel, bool skipConversion, bool showConfirmationMessage)
        {
            // The gate runs before anything else, so a refused change leaves the pending VAT
            // recalculation and all prices as they were.
            QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<bool> canChangePricelevelstatus = CanChangePricelevel(bl, transaction, item, pricelevel, skipConversion);
            if (!canChangePricelevelstatus.IsSuccessful)
            {
                return canChangePricelevelstatus;
            }
            QUAVORIX.FrontEnd.BusinessLogic.Result.SuccessResult<bool> result = new QUAVORIX.FrontEnd.BusinessLogic.Result.SuccessResult<bool>(true);
            // A pending change-VAT-with-recalculation is undone once the change goes ahead: the
            // original VAT index is forced back and the success result carries a warning.
            if (transaction.RecalcOriginalVATIndex != 0)
            {
                result.MessageType = QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes.Warning;
                result.ResultMessage = QUAVORIX.Translation.Trl.T("Changing the pricelevel will force the change VAT with recalculation to be resetted.");
            }
            // A null item means a change of the whole transaction.
            if (item == null)
            {
                if (showConfirmationMessage)
                {
                    string currentPricelevelDescription = (transaction.Pricelevel != null) ? transaction.Pricelevel.Description : QUAVORIX.Translation.Trl.T("None");
                    // Declining returns an Error with no message, before anything has been
                    // changed.
                    if (!bl.MsgQuestion(QUAVORIX.Translation.Trl.T("Do you want to change the transaction pricelevel\nfrom {0} to {1}?", new object[] { currentPricelevelDescription, pricelevel.Description }), int.MaxValue))
                    {
                        return new QUAVORIX.FrontEnd.BusinessLogic.Result.ErrorResult<bool>(QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes.Error);
                    }
                }
                // The VAT reset happens only after confirmation, so a cancelled change keeps the
                // pending recalculation.
                ResetRecalcVAT(transaction);
                // On failure the VAT reset already done stays in place, and the warning result is
                // merged into the returned failure.
                QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<bool> status = transaction.InternalSetPricelevelRemovingNotCompliantItems(bl, pricelevel);
                if (!status.IsSuccessful)
                {
                    return status.Merge(result);
                }
                // The display update happens only in the confirming mode and needs a level on the
                // transaction.
                if (showConfirmationMessage && (transaction.Pricelevel != null))
                {
                    bl.UpdateDisplays((PosDisplay display) => display.Pricelevel(transaction.Pricelevel));
                }
                // The returned articles get their total price set to decimal.MinValue, the value
                // built here, before CalculateTransTotal runs.
                foreach (TransArticle art in transaction.GetTransactionItems<TransArticle>(true, null))
                {
                    art.SetTotalPrice(new decimal(-1, -1, -1, isNegative: true, 0));
                }
                transaction.CalculateTransTotal(bl);
                bl.RefreshTransactionItems(false);
            }
            else
            {
                // Climbs to the outermost owner that is an article, menu or menu item, selecting
                // each one on the way. Example: a menu item inside a menu ends on the menu.
                while ((item.Owner != null) && ((item.Owner.ItemType == TransItem.ItemTypes.TransMenu) || (item.Owner.ItemType == TransItem.ItemTypes.TransMenuItem) || (item.Owner.ItemType == TransItem.ItemTypes.TransArticle)))
                {
                    item = item.Owner;
                    item.Select(bl, item, true);
                }
                // When BeforePricelevelChangeOnItem returns true, the change stops with an Error
                // result, before any question or VAT reset.
                if (bl.PM.BeforePricelevelChangeOnItem(item, pricelevel))
                {
                    return new QUAVORIX.FrontEnd.BusinessLogic.Result.ErrorResult<bool>(QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes.Error);
                }
                TransArticle article = item as TransArticle;
                TransMenu menu = item as TransMenu;
                ITransSaleItem saleItem = item as ITransSaleItem;
                // An item that is neither article nor menu gets level 0 here and is skipped by the
                // check below.
                int ppId = ((article != null) ? article.GetPricelevelID(bl) : ((menu != null) ? menu.GetPricelevelID(bl) : 0));
                // Only articles and menus are changed; other items go straight to the total
                // recalculation.
                if ((article != null) || (menu != null))
                {
                    if (showConfirmationMessage)
                    {
                        string msg = null;
                        // ppId, the item's current level, chooses the question: a different target
                        // asks to change; the same target asks to reset only when it is also the
                        // forced level; otherwise no question is asked.
                        if (ppId != pricelevel.ID)
                        {
                            msg = QUAVORIX.Translation.Trl.T("Do you want to change the pricelevel of {2}\nfrom {0} to {1}?", new object[] { saleItem.GetPricelevel(bl)?.Description, pricelevel.Description, item.GetDescription(bl) });
                        }
                        else if (saleItem.ForcedPricelevelID == pricelevel.ID)
                        {
                            msg = QUAVORIX.Translation.Trl.T("Do you want to reset the pricelevel of {2}\nfrom {0} to pricelevel of transaction ({1})?", new object[] { saleItem.GetPricelevel(bl)?.Description, item.OwnerTransaction.Pricelevel?.Description, item.GetDescription(bl) });
                        }
                        // Declining returns an error carrying the question text, merged with the
                        // pending warning result.
                        if ((msg != null) && (!bl.MsgQuestion(msg, int.MaxValue)))
                        {
                            return new QUAVORIX.FrontEnd.BusinessLogic.Result.ErrorResult<bool>(msg, true).Merge(result);
                        }
                    }
                    ResetRecalcVAT(transaction);
                    // Choosing a level other than the current one forces it; choosing the current
                    // one stores 0. Example: ppId 3, target 5 forces 5; ppId 5, target 5 stores 0.
                    saleItem.SetForcedPricelevelID(bl, (ppId != pricelevel.ID) ? pricelevel.ID : 0);
                    if (showConfirmationMessage)
                    {
                        if (article != null)
                        {
                            bl.UpdateDisplays((PosDisplay display) => display.ArticlePrice(article));
                        }
                        else if (menu != null)
                        {
                            bl.UpdateDisplays((PosDisplay display) => display.Menu(menu));
                        }
                    }
                }
                // Runs on every item path, including owners that are neither article nor menu.
                transaction.CalculateTransTotal(bl);
                bl.RefreshTransactionItems(false);
            }
            return result;
        }

        /// <summary>
        /// Moves the saved original VAT index into ForceVATIndex and clears the saved one; when it
        /// is already 0 nothing happens, so a second call does nothing.
        /// </summary>
        private static void ResetRecalcVAT(Transaction transaction)
        {
            if (transaction.RecalcOriginalVATIndex != 0)
            {
                transaction.ForceVATIndex = transaction.RecalcOriginalVATIndex;
                transaction.RecalcOriginalVATIndex = 0;
            }
        }
    }
}
