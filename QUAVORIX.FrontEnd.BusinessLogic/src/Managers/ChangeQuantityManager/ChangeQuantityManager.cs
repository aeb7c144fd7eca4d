/*
 * Decides whether a transaction line's quantity may be changed, then changes it either to an
 * entered or weighed value or by one step up or down. Both public checks start from a shared
 * private check (permission, frozen, operator, concept store) and add rules per item type, and
 * each change method reruns its check before touching anything. GetQuantity lets a plugin supply a
 * weight for a not-counted article before ChangeQuantity applies it. Changes branch on item type
 * and on partial reversal (storno) mode, write journal entries, trigger promotion rechecks, then
 * recalculate totals, refresh items and notify plugins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.ChangeQuantityManager
{
    /// <summary>
    /// Holds no per-call state besides the journal manager, so the same instance can serve every
    /// call; all other context (BLogic, Transaction, item) is passed in on each call.
    /// </summary>
    public class ChangeQuantityManager : IChangeQuantityManager
    {
        /// <summary>
        /// Receives the timestamped journal lines for manual and scale quantity changes of articles
        /// and menus; subsidy, voucher, comment, tax and table changes are not journaled here.
        /// </summary>
        private readonly IJournalManager _journalManager;

        /// <summary>
        /// Stores the journal manager as given; no null check is made, so a null argument only
        /// fails later at the first journal write.
        /// </summary>
        public ChangeQuantityManager(IJournalManager journalManager)
        {
            _journalManager = journalManager;
        }

        /// <summary>
        /// Checks if the quantity of a specific line can be changed 
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="item"></param>
        /// <returns>
        /// CanChangeQuantity, False if the quantity cannot be changed, True otherwise
        /// IsWeightManaged, True if the quantity of the item can be changed using a scale
        /// ResultMessage Message, if present
        /// </returns>
        public CanChangeQuantityResult CanChangeQuantity(BLogic bl, Transaction transaction, TransItem item)
        {
            // The shared check runs first; for a null item it answers true, every cast below then
            // yields null and the method returns that result unchanged.
            var result = CanChangeQuantity(bl, item);
            if (!result.CanChangeQuantity)
            {
                return result; //exit the function, we are not checking the whole list if the focus is on it
            }

            // Only one of the three branches below is taken, tested in the order article, menu,
            // service supplement; any other item type (subsidy, voucher, comment, tax) is accepted
            // with the shared check's result.
            TransArticle articleItem = item as TransArticle;
            TransMenu menuItem = item as TransMenu;
            TransServiceSupplement transServiceSupplement = item as TransServiceSupplement;
            WeightInfo wi = null;

            if (articleItem != null)
            {
                // The input factor converts the article's tare into the unit the WeightInfo works
                // in, for example a tare of 50 with a factor of 1000 becomes 0.05.
                decimal scaleFactor = articleItem.GetMeasureUnit(bl).InputFactor;
                // The checks run in a fixed order (deleted, payments-only resume mode, partially
                // split, partial reversal rules), so a deleted line always reports the deleted
                // message even when it is also split.
                if (articleItem.Deleted)
                {
                    return new CanChangeQuantityResult(false, Trl.T("Impossible change the quantity or weight of a deleted item."), MessageTypes.Info);
                }
                else if (transaction.ResumeType.IsAllowModifyOnlyPayments())
                {
                    return new CanChangeQuantityResult(false, Trl.T("You cannot change the quantity of an article of a transaction in '{0}' mode.", Trl.TrlEnum(transaction.ResumeType)), MessageTypes.Error);
                }
                else if (articleItem.PartiallySplitted)
                {
                    return new CanChangeQuantityResult(false, Trl.T("Cannot change the quantity of an article previously partially splitted"), MessageTypes.Error);
                }
                else if (transaction.ResumeType.IsPartialStorno())
                {
                    // In partial reversal a line whose original quantity is negative is already a
                    // return, and a line flagged not returnable may not be reversed at all; both
                    // refusals carry an Info message.
                    if (articleItem.OriginalQuantity < 0)
                    {
                        return new CanChangeQuantityResult(false, Trl.T("Impossible to make a partial reversal of a returned article.\nOperation aborted."), MessageTypes.Info);
                    }
                    if (articleItem.Data.NotReturnable)
                    {
                        return new CanChangeQuantityResult(false, Trl.T("This article can't be returned.\nOperation aborted."), MessageTypes.Info);
                    }
                }
                // Containers are refused silently; a cover article is also refused, but only after
                // ProcessGuestsNumKey has been called so its count is changed through the guests
                // flow instead.
                if (articleItem.Data.IsContainer)
                {
                    return new CanChangeQuantityResult(false);
                }
                else if (articleItem.IsCoverArticle)
                {
                    bl.ProcessGuestsNumKey();
                    return new CanChangeQuantityResult(false);
                }
                else if (!articleItem.GetIsCountedArticle(bl))
                {
                    //
                    //Weighted Article
                    //
                    wi = new WeightInfo(articleItem.Data.Tare / scaleFactor, articleItem.GetUnitPrice(bl))
                    {
                        BarcodeTare = articleItem.Data.BarcodeTare,
                        ArticleDescription = articleItem.GetDescription(bl)
                    };

                    // The WeightInfo, built with the converted tare, unit price, barcode tare and
                    // description, is raised through the EnableScale event, and whatever object
                    // the handler returns replaces wi, possibly null.
                    wi = (WeightInfo)bl.CoordinEvent(BLogic.BLogicEvents.EnableScale, wi);

                    // A returned WeightInfo with a non-zero State makes the manual change refuse
                    // with no message, because the weight is then expected to come from the
                    // device.
                    if (wi != null && wi.State != 0) //wi.State == scale enabled
                    {
                        // scale connected and available
                        return new CanChangeQuantityResult(false);
                    }
                    // With State 0 the change stays allowed and IsWeightManaged tells the caller
                    // whether a WeightInfo came back at all; a null return leaves it false.
                    result.IsWeightManaged = wi != null;
                }
                else
                {
                    //
                    //Counted Article
                    //
                    if (articleItem.Entered == TransItem.EnterMode.PartOfSet)
                    {
                        // Articles entered as part of a set keep the set's quantity and cannot be
                        // changed one by one.
                        return new CanChangeQuantityResult(false, Trl.T("You cannot change the quantity of an article\n that belongs to a set of articles."), MessageTypes.Error);
                    }
                    // Outside a partial reversal transaction, a counted article with any
                    // not-counted addition is refused; in partial reversal ChangeQuantity handles
                    // that case itself by forcing a full reversal.
                    if (transaction.ResumeType != TransactionResumeData.DeleteTypes.StornoPartialTransaction && articleItem.GetAdditions().Any(addition => !addition.GetIsCountedArticle(bl)))
                    {
                        return new CanChangeQuantityResult(false, Trl.T("Cannot change the quantity of an article\ncontaining not counted additions"), MessageTypes.Warning);
                    }

                    // The owner is only treated as a parent article when it really is a
                    // TransArticle; for any other owner the addition check below does nothing.
                    TransArticle articleParent = articleItem.Owner as TransArticle;
                    // An addition or automatic addition of a counted parent may only change while
                    // the parent's quantity is exactly 1, so a parent with quantity 2 refuses it
                    // with a Warning.
                    if (articleItem.Data.IsAddition || articleItem.Data.IsAutomaticAddition)
                    {
                        if (articleParent != null && articleParent.GetIsCountedArticle(bl) && ((TransArticle)articleItem.Owner).GetQuantity(bl) != 1)
                        {
                            return new CanChangeQuantityResult(false, Trl.T("Cannot change the quantity of an addition\nto an article which quantity\nis different than 1"), MessageTypes.Warning);
                        }
                    }
                    // Suspended articles outside partial reversal need the DeleteSuspendedItem
                    // permission; with it the change stays allowed and a Warning is attached only
                    // when the article has production centers.
                    if (articleItem.Suspended && transaction.ResumeType != TransactionResumeData.DeleteTypes.StornoPartialTransaction)
                    {
                        if (!bl.CheckPermission("DeleteSuspendedItem"))
                        {
                            return new CanChangeQuantityResult(false);
                        }
                        else if (articleItem.ProductionCenters.Count > 0)
                        {
                            result.ResultMessage = Trl.T("Warning. Changing the quantity of a suspended article will not send\nthe modification to the production center");
                            result.MessageType = MessageTypes.Warning;
                        }
                    }
                }

                // Showing the article on the displays is a side effect of a passing check, so
                // ChangeQuantity, which reruns this check, shows it again.
                bl.UpdateDisplays(display => display.Article(articleItem));
            }
            else if (menuItem != null)
            {
                // Menus get the deleted, payments-only and partial reversal rules of articles, but
                // none of the container, set, addition or suspended checks.
                if (menuItem.Deleted)
                {
                    return new CanChangeQuantityResult(false, Trl.T("Impossible change the quantity of a deleted item."), MessageTypes.Info);
                }
                else if (transaction.ResumeType.IsAllowModifyOnlyPayments())
                {
                    return new CanChangeQuantityResult(false, Trl.T("You cannot change the quantity of a menu of a transaction in '{0}' mode.", Trl.TrlEnum(transaction.ResumeType)), MessageTypes.Error);
                }
                else if (transaction.ResumeType.IsPartialStorno())
                {
                    if (menuItem.OriginalQuantity < 0)
                    {
                        return new CanChangeQuantityResult(false, Trl.T("Impossible to make a partial reversal of a returned menu.\nOperation aborted."), MessageTypes.Info);
                    }
                    if (menuItem.Data.NotReturnable)
                    {
                        return new CanChangeQuantityResult(false, Trl.T("This menu can't be returned.\nOperation aborted."), MessageTypes.Info);
                    }
                }

                bl.UpdateDisplays(display => display.Menu(menuItem));
            }
            else if (transServiceSupplement != null && transServiceSupplement.ServiceType != DbShop.ServiceTypes.percent)
            {
                // Only percentage service supplements pass, since for them the new quantity is
                // used as the percentage in ChangeQuantity; every other service type is refused
                // with an Error.
                return new CanChangeQuantityResult(false, Trl.T("Cannot change the quantity of the fixed service"), MessageTypes.Error);
            }

            // The returned result is the shared check's object, possibly extended with
            // IsWeightManaged or the suspended-article warning set above.
            return result;
        }
        /// <summary>
        /// Gets the quantity for a specific input item trough MiniKeypad/Scale
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="item"></param>
        /// <returns>
        /// AbortOperation
        /// QuantitySetByPlugin
        /// NewQuantity
        /// Weight Info
        /// </returns>
        public QuantityResult GetQuantity(BLogic bl, Transaction transaction, TransItem item)
        {
            // Only not-counted (weighed) articles ask the plugin manager; for every other item the
            // fresh QuantityResult is returned untouched.
            var quantityResult = new QuantityResult();
            TransArticle articleItem = item as TransArticle;
            if (articleItem != null && !articleItem.GetIsCountedArticle(bl))
            {
                // The plugin can abort the operation or supply the weight itself; AbortOperation
                // is copied whether or not a weight was set.
                BeforeGetArticleWeightArgs args = bl.PM.BeforeGetArticleWeight(articleItem);
                quantityResult.AbortOperation = args.AbortOperation;
                quantityResult.QuantitySetByPlugin = args.WeightSet;
                // When the plugin set the weight, the keypad's decimal becomes NewQuantity and its
                // object value becomes WeightInfo, which stays null when that object is not a
                // WeightInfo.
                if (quantityResult.QuantitySetByPlugin)
                {
                    quantityResult.NewQuantity = args.KeypadResult.DecimalValue;
                    quantityResult.WeightInfo = args.KeypadResult.ObjectValue as WeightInfo;
                }
            }
            return quantityResult;
        }
        /// <summary>
        /// Changes the quantity of an item to a specific value
        /// newQuantity, new quantity to set
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public ChangeQuantityResult ChangeQuantity(BLogic bl, Transaction transaction, TransItem item, QuantityResult quantityResult)
        {
            // The full check is repeated here, so a caller cannot skip it; on refusal only the
            // flag, message and message type are copied and IsWeightManaged is dropped.
            var result = CanChangeQuantity(bl, transaction, item);
            if (!result.CanChangeQuantity)
            {
                return new ChangeQuantityResult(result.CanChangeQuantity, result.ResultMessage, result.MessageType);
            }

            WeightInfo wi = quantityResult.WeightInfo;
            decimal newQuantity = quantityResult.NewQuantity;
            ChangeQuantityResult changeQuantityResult = new ChangeQuantityResult(true);
            // A zero quantity with no scale data is ignored outside partial reversal: the result
            // is true but nothing changes and totals are not recalculated; in partial reversal
            // zero means do not reverse this line.
            if (newQuantity != 0M || transaction.ResumeType == TransactionResumeData.DeleteTypes.StornoPartialTransaction || wi != null)
            {
                TransArticle articleItem = item as TransArticle;

                if (articleItem != null) //Article
                {
                    if (!articleItem.GetIsCountedArticle(bl))
                    {
                        //
                        //Weighted Article
                        //
                        decimal oldQuantity = articleItem.GetNotCountedQty(bl);
                        // The old weight and input mode are kept so both can be restored when the
                        // line amount check below fails.
                        TransArticle.WeightInputMode oldWeightInput = articleItem.WeightInput;
                        if (transaction.ResumeType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
                        {
                            // The entered value divided by the input factor must be either 0 or
                            // the original quantity; otherwise only an Info message is attached
                            // and the code below still runs.
                            if ((newQuantity / articleItem.GetMeasureUnit(bl).InputFactor != articleItem.OriginalQuantity) && newQuantity != 0M) // 0 is a valid value for a partial reversal
                            {
                                changeQuantityResult.ResultMessage = Trl.T("Impossible change the quantity of an item when making a partial reversal.\nValue can be 0 to not storno this item, or the original quantity.");
                                changeQuantityResult.MessageType = MessageTypes.Info;
                            }

                            // The entered gross value minus tare is converted to the measure unit,
                            // for example 1500 with tare 100 and factor 1000 gives 1.4; scale data
                            // replaces it with the net weight.
                            decimal weight = (newQuantity - articleItem.Data.Tare) / articleItem.GetMeasureUnit(bl).InputFactor;
                            if (wi != null)
                            {
                                weight = wi.NetWeight;
                            }
                            // Any positive weight reverses the full original quantity, and
                            // contained containers are set to -1. A zero or negative weight undoes
                            // the reversal and sets containers to 0.
                            if (weight > 0 && articleItem.OriginalQuantity != 0) //Storno storno of a  non counted article
                            {
                                articleItem.SetNotCountedQty(bl, -Math.Abs(articleItem.OriginalQuantity));
                                // Only sub items flagged as containers are touched; they go to -1
                                // together with the reversal and back to 0 when it is undone.
                                foreach (TransArticle subItem in articleItem.GetItems(typeof(TransArticle), true)) //update the container quantity
                                {
                                    if (subItem.Data.IsContainer)
                                    {
                                        subItem.SetQuantity(bl, -1);
                                    }
                                }
                            }
                            else if (weight <= 0 && articleItem.GetNotCountedQty(bl) != 0) //Storno storno of a  non counted article
                            {
                                articleItem.SetNotCountedQty(bl, 0M);
                                foreach (TransArticle subItem in articleItem.GetItems(typeof(TransArticle), true)) //update the container quantity
                                {
                                    if (subItem.Data.IsContainer)
                                    {
                                        subItem.SetQuantity(bl, 0M);
                                    }
                                }
                            }
                        }
                        //Normal operation
                        else if (wi != null)
                        {
                            // quantity comes from a scale
                            _journalManager.JournalTime(bl, Trl.TS("Quantity changed from scale for article {0} {1}. From quantity {2} to quantity {3}", articleItem.Data.Code, articleItem.Data.Description, Trl.TC(string.Format("{{0:0.{0}}}", new string('0', articleItem.GetMeasureUnit(bl).NumberOfDecimals)), articleItem.GetNotCountedQty(bl)), Trl.TC(string.Format("{{0:0.{0}}}", new string('0', articleItem.GetMeasureUnit(bl).NumberOfDecimals)), wi.NetWeight)));
                            // Scale weight is taken as net and stored without tare or factor
                            // conversion; the journal formats both values with the unit's
                            // NumberOfDecimals, for example 3 gives the format {0:0.000}.
                            articleItem.SetNotCountedQty(bl, wi.NetWeight);
                            articleItem.WeightInput = TransArticle.WeightInputMode.Scale;
                        }
                        else
                        {
                            // Manual weights use the same gross minus tare over factor conversion
                            // as the reversal branch, and the journal line is written before the
                            // weight is set.
                            decimal weight = (newQuantity - articleItem.Data.Tare) / articleItem.GetMeasureUnit(bl).InputFactor;
                            _journalManager.JournalTime(bl, Trl.TS("Quantity manually changed for article {0} {1}. From quantity {2} to quantity {3}", articleItem.Data.Code, articleItem.Data.Description, Trl.TC(string.Format("{{0:0.{0}}}", new string('0', articleItem.GetMeasureUnit(bl).NumberOfDecimals)), articleItem.GetNotCountedQty(bl)), Trl.TC(string.Format("{{0:0.{0}}}", new string('0', articleItem.GetMeasureUnit(bl).NumberOfDecimals)), weight)));
                            articleItem.SetNotCountedQty(bl, weight);
                            articleItem.WeightInput = TransArticle.WeightInputMode.Manual;
                        }

                        // When the line exceeds the allowed amount, weight and input mode are
                        // rolled back but the result stays true, with no message added.
                        if (!bl.CheckMaxLineAmount(articleItem))
                        {
                            articleItem.SetNotCountedQty(bl, oldQuantity);
                            articleItem.WeightInput = oldWeightInput;
                        }
                    }
                    else
                    {
                        //
                        //Counted Article
                        //
                        if (articleItem.OwnerMenu != null)
                        {
                            // Within a menu the slot's item total after the change must not exceed
                            // the menu quantity; with menu quantity 2, slot total 2 and this
                            // article at 1, entering 2 gives 2 - 1 + 2 = 3 and is refused.
                            if (newQuantity - articleItem.GetQuantity(bl) + articleItem.OwnerMenuItem.GetItemsQuantity(bl) > articleItem.OwnerMenu.GetQuantity(bl))
                            {
                                return new ChangeQuantityResult(false, Trl.T("The inserted quantity is greater of current menu quantity.\nOperation aborted."), MessageTypes.Info);
                            }
                        }

                        decimal oldQuantity = articleItem.GetQuantity(bl);
                        if (transaction.ResumeType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
                        {
                            // In partial reversal the old quantity is forced negative so the sign
                            // copied at the SetQuantity call below makes the new quantity a
                            // reversal.
                            oldQuantity = -Math.Abs(oldQuantity);
                            // The absolute new value is limited to the original quantity, so with
                            // an original of 3 entering 4 or -4 is refused.
                            if (Math.Abs(newQuantity) > articleItem.OriginalQuantity)
                            {
                                return new ChangeQuantityResult(false, Trl.T("Unable to set a quantity greater than the original quantity when processing a partial reversal.\nOperation aborted."), MessageTypes.Info);
                            }
                            // With a not-counted addition a partial reversal is not possible:
                            // entering 0 cancels silently, otherwise the operator is asked and on
                            // yes the whole original quantity is reversed.
                            if (articleItem.GetAdditions().Any(addition => !addition.GetIsCountedArticle(bl)) && Math.Abs(newQuantity) < articleItem.OriginalQuantity)
                            {
                                if (newQuantity == 0 || !bl.MsgQuestion(Trl.T("The main article contains at least one not-counted addition.\nThe whole article quantity must be reversed! Do you want continue?"), int.MaxValue))
                                {
                                    return new ChangeQuantityResult(false);
                                }
                                newQuantity = articleItem.OriginalQuantity;
                            }
                            // After the negation a non-negative value can only be 0, meaning the
                            // line is not yet reversed; -1 supplies the negative sign, so entering
                            // 2 stores -2.
                            if (oldQuantity >= 0)
                            {
                                oldQuantity = -1;
                            }
                        }

                        // The sign of the old quantity is kept and only the magnitude is taken
                        // from the input, so a return line at -3 given 5 becomes -5.
                        articleItem.SetQuantity(bl, Math.Abs(newQuantity) * Math.Sign(oldQuantity));

                        // Only a change that passes the line amount check is journaled; a failed
                        // one is rolled back to the old quantity without a message.
                        if (!bl.CheckMaxLineAmount(articleItem))
                        {
                            articleItem.SetQuantity(bl, oldQuantity);
                        }
                        else
                        {
                            _journalManager.JournalTime(bl, Trl.TS("Quantity manually changed for article {0} {1}. From quantity {2} to quantity {3}", articleItem.Data.Code, articleItem.Data.Description, oldQuantity, articleItem.GetQuantity(bl)));
                        }
                    }

                    // Promotions are rechecked for the article in every article branch, including
                    // after a rollback.
                    bl.PRM.CheckPromotionsToRecalculate(transaction, articleItem);

                    bl.UpdateDisplays(display => display.Article(articleItem));
                }
                else  //Menu
                {
                    //
                    //Generic Priceablet
                    //
                    TransMenu transMenu = item as TransMenu;
                    if (transMenu != null)
                    {
                        if (transaction.ResumeType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
                        {
                            // The requested change is journaled before any of the checks below,
                            // using the current and the requested menu quantity.
                            _journalManager.JournalTime(bl, Trl.TS("Quantity manually changed for menu {0} {1}. From quantity {2} to quantity {3}", transMenu.Data.Code, transMenu.Data.Description, transMenu.GetQuantity(bl), newQuantity));

                            // The proportional path is used only while every article in the menu
                            // has the same current and original quantity as the menu itself;
                            // otherwise the menu can only be fully reversed or restored.
                            bool allQuantitiesAreEqual = true;
                            foreach (TransArticle additionItem in transMenu.GetTransactionItems<TransArticle>(true))
                            {
                                if (additionItem.GetQuantity(bl) != transMenu.GetQuantity(bl) || additionItem.OriginalQuantity != transMenu.OriginalQuantity)
                                {
                                    allQuantitiesAreEqual = false;
                                    break;
                                }
                            }

                            if (allQuantitiesAreEqual)
                            {
                                // The amount already reversed, held as a negative number, is added
                                // back to OriginalQuantity so it holds the full reversible amount;
                                // for an original of 3 with 1 reversed (quantity -1,
                                // OriginalQuantity 2) it becomes 3.
                                decimal oldOriginalQuantity = -Math.Abs(transMenu.GetQuantity(bl));
                                transMenu.OriginalQuantity -= oldOriginalQuantity;
                                // On refusal the temporary addition is undone, so OriginalQuantity
                                // plus the absolute quantity keeps its value.
                                if (Math.Abs(newQuantity) > transMenu.OriginalQuantity)
                                {
                                    transMenu.OriginalQuantity += oldOriginalQuantity;
                                    return new ChangeQuantityResult(false, Trl.T("Unable to set a quantity greater than the original quantity when processing a partial reversal.\nOperation aborted."), MessageTypes.Info);
                                }
                                // When the reversal grows the menu is updated before its articles,
                                // and when it shrinks after them; in both cases a menu at 0 gets a
                                // negative sign. Entering 2 in the example gives quantity -2 and
                                // OriginalQuantity 1.
                                if (Math.Abs(newQuantity) >= Math.Abs(oldOriginalQuantity))
                                {
                                    transMenu.SetQuantity(bl, Math.Abs(newQuantity) * (oldOriginalQuantity == 0 ? -1 : Math.Sign(oldOriginalQuantity)));
                                    transMenu.OriginalQuantity -= Math.Abs(newQuantity);
                                }
                                foreach (TransArticle additionItem in transMenu.GetTransactionItems<TransArticle>(true))
                                {
                                    if (!additionItem.GetIsCountedArticle(bl))
                                    {
                                        additionItem.SetNotCountedQty(bl, Math.Abs(newQuantity) * (oldOriginalQuantity == 0 ? -1 : Math.Sign(oldOriginalQuantity)));
                                        // Each article's original quantity is lowered by the same
                                        // net amount as the menu's, for example 2 - (-1 + 2) = 1,
                                        // keeping articles and menu equal for the next call;
                                        // not-counted articles receive the value as weight.
                                        additionItem.OriginalQuantity -= oldOriginalQuantity + Math.Abs(newQuantity);
                                    }
                                    else
                                    {
                                        additionItem.SetQuantity(bl, Math.Abs(newQuantity) * (oldOriginalQuantity == 0 ? -1 : Math.Sign(oldOriginalQuantity)));
                                        additionItem.OriginalQuantity -= oldOriginalQuantity + Math.Abs(newQuantity);
                                    }
                                }
                                if (Math.Abs(newQuantity) < Math.Abs(oldOriginalQuantity))
                                {
                                    transMenu.SetQuantity(bl, Math.Abs(newQuantity) * (oldOriginalQuantity == 0 ? -1 : Math.Sign(oldOriginalQuantity)));
                                    transMenu.OriginalQuantity -= Math.Abs(newQuantity);
                                }
                            }
                            else
                            {
                                // Only two moves are allowed: 0 on a menu that still has a
                                // quantity, which reverses it fully, or a non-zero value on a menu
                                // at 0, which restores it; the other combinations are refused
                                // silently.
                                if ((newQuantity == 0 && transMenu.GetQuantity(bl) == 0) || (newQuantity != 0 && transMenu.GetQuantity(bl) != 0))
                                {
                                    return new ChangeQuantityResult(false);
                                }
                                // Restoring uses the negated stored original, so a menu reversed
                                // from -2 (stored as 2) comes back to -2 and its stored original
                                // is cleared.
                                if (newQuantity > 0) //Undo previous storno
                                {
                                    transMenu.SetQuantity(bl, -transMenu.OriginalQuantity);
                                    transMenu.OriginalQuantity = 0;
                                }
                                foreach (TransArticle additionItem in transMenu.Articles)
                                {
                                    if (!additionItem.GetIsCountedArticle(bl)) //Partial Storno Not countted article
                                    {
                                        if (newQuantity == 0) //Partial Storno Not countted article: store original number, set quantity to 0
                                        {
                                            // The current weight is stored negated so that the
                                            // restore branch, which negates again, gives back
                                            // exactly the value in place before.
                                            additionItem.OriginalQuantity = -additionItem.GetNotCountedQty(bl);
                                            additionItem.SetNotCountedQty(bl, 0);
                                        }
                                        else //Partial Storno Not countted article: restore original number, original quantity 0
                                        {
                                            additionItem.SetNotCountedQty(bl, -additionItem.OriginalQuantity);
                                            additionItem.OriginalQuantity = 0;
                                        }
                                    } //Partial Storno Article
                                    else if (newQuantity == 0) //Partial Storno Item: copy current quantity in original quantity 
                                    {
                                        // Counted articles follow the same negate-and-store rule
                                        // as weighed ones, using SetQuantity instead of the weight
                                        // setters.
                                        additionItem.OriginalQuantity = -additionItem.GetQuantity(bl);
                                        additionItem.SetQuantity(bl, 0);
                                    }
                                    else //Partial Storno Item: restitute original quantity, reset original quantity to 0
                                    {
                                        additionItem.SetQuantity(bl, -additionItem.OriginalQuantity);
                                        additionItem.OriginalQuantity = 0;
                                    }
                                }
                                if (newQuantity == 0)
                                {
                                    // The menu is cleared after its articles, storing its own
                                    // quantity negated in OriginalQuantity for a later restore.
                                    transMenu.OriginalQuantity = -transMenu.GetQuantity(bl);
                                    transMenu.SetQuantity(bl, 0);
                                }
                            }
                        }
                        else if (Math.Abs(transMenu.GetQuantity(bl)) != Math.Abs(newQuantity))
                        {
                            decimal oldQuantity = transMenu.GetQuantity(bl);
                            transMenu.SetQuantity(bl, Math.Abs(newQuantity) * Math.Sign(oldQuantity));

                            // The quantity is read back before journaling, so nothing is written
                            // when the stored value did not move, for example when the old
                            // quantity is 0 and Math.Sign gives 0.
                            if (transMenu.GetQuantity(bl) != oldQuantity)
                            {
                                _journalManager.JournalTime(bl, Trl.TS("Quantity manually changed for menu {0} {1}. From quantity {2} to quantity {3}", transMenu.Data.Code, transMenu.Data.Description, oldQuantity, transMenu.GetQuantity(bl)));
                            }
                        }

                        // Promotions are rechecked for the menu after both the reversal and the
                        // normal path.
                        bl.PRM.CheckPromotionsToRecalculate(transaction, transMenu);
                    }
                    else
                    {
                        TransSubsidy transSubsidy = item as TransSubsidy;
                        if (transSubsidy != null)
                        {
                            // Subsidies take the value as a number of passages; Convert.ToInt32
                            // rounds to the nearest integer, with halves going to the even one, so
                            // 2.5 becomes 2.
                            transSubsidy.UpdateNumPassages(bl, Convert.ToInt32(newQuantity), transaction, true);
                        }
                        else
                        {
                            TransPayment transVoucher = item as TransPayment;
                            if (transVoucher != null && transVoucher.IsVoucher)
                            {
                                // Vouchers are counted across the transaction by code, so the
                                // entered value is the wanted number of vouchers with that code,
                                // not a quantity on the selected line.
                                List<TransPayment> list = transaction.GetTransactionItems<TransPayment>(true);
                                int numberOfVouchers = 0;
                                foreach (TransPayment voucher in list)
                                {
                                    if (voucher.IsVoucher && voucher.Data.Code == transVoucher.Data.Code)
                                    {
                                        numberOfVouchers++;
                                    }
                                }
                                if (Convert.ToInt32(newQuantity) > numberOfVouchers)
                                {
                                    // Missing vouchers are added as copies of the selected voucher
                                    // until the count reaches the entered value, for example from
                                    // 2 to 5 adds three copies.
                                    for (int c = numberOfVouchers; c < Convert.ToInt32(newQuantity); c++)
                                    {
                                        TransPayment transPayment = (TransPayment)transVoucher.GetACopy(bl);
                                        transaction.AddItem(bl, transPayment);
                                    }
                                }
                                else if (Convert.ToInt32(newQuantity) < numberOfVouchers)
                                {
                                    // Surplus vouchers are taken in list order until the
                                    // difference is reached, for example 5 down to 2 removes the
                                    // first three found, which may include the selected one;
                                    // removal happens only after the scan ends.
                                    ArrayList toRemove = new ArrayList();
                                    int c = 0;
                                    foreach (TransPayment voucher in list)
                                    {
                                        if (voucher.IsVoucher && voucher.Data.Code == transVoucher.Data.Code)
                                        {
                                            toRemove.Add(voucher);
                                            c++;
                                            if (c >= numberOfVouchers - Convert.ToInt32(newQuantity))
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    foreach (TransPayment voucher in toRemove)
                                    {
                                        transaction.RemoveItem(voucher);
                                    }
                                }
                            }
                            else
                            {
                                TransArticleComment transArticleComment = item as TransArticleComment;
                                if (transArticleComment != null)
                                {
                                    // Comments and manual taxes take an integer quantity;
                                    // Decimal.ToInt32 truncates toward zero, so 2.9 becomes 2,
                                    // unlike the rounding used for subsidies and vouchers.
                                    transArticleComment.SetQuantity(bl, Decimal.ToInt32(newQuantity));
                                }
                                else
                                {
                                    TransManualTax transManualTax = item as TransManualTax;
                                    if (transManualTax != null)
                                    {
                                        transManualTax.SetQuantity(bl, Decimal.ToInt32(newQuantity));
                                    }
                                    else
                                    {
                                        TransServiceSupplement TransServiceSupplement = item as TransServiceSupplement;

                                        if (TransServiceSupplement != null)
                                        {
                                            // Only allowed for percentage
                                            decimal tmpSurchargeAmount = TransServiceSupplement.RecalculateAmount(bl);
                                            // For a percentage service the entered value is the
                                            // percentage: a recalculated base of 40 with 10 gives
                                            // a rounded amount of 4.
                                            TransServiceSupplement.ServiceAmount = bl.Round(tmpSurchargeAmount * newQuantity / 100);
                                        }
                                        else
                                        {
                                            // Any other item, including a null item, does not
                                            // change a line: the value is kept in the
                                            // transaction's QuantityBuffer and shown on the
                                            // displays.
                                            transaction.QuantityBuffer = newQuantity;

                                            bl.UpdateDisplays(display => display.Quantity(newQuantity));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Totals, item refresh and the plugin notification run after every change in this
                // block, while the returns inside it skip all three.
                transaction.CalculateTransTotal(bl);

                bl.RefreshTransactionItems();
                bl.PM.AfterManualChangeItemQuantityOrPrice(item);
            }
            // The result is true here, possibly carrying the Info message from a partial reversal
            // weight that did not match.
            return changeQuantityResult;
        }
        /// <summary>
        /// Checks if the quantity of the last inserted item can be increment/decremented
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="item"></param>
        /// <returns>
        /// CanChangeQuantity, False if the quantity cannot be changed, True otherwise
        /// ResultMessage Message, if present
        /// </returns>
        public CanChangeQuantityResult CanIncrementDecrementQuantity(BLogic bl, Transaction transaction, TransItem item)
        {
            // Uses the same shared check as CanChangeQuantity, so the ChangeQuantity permission
            // also governs stepping.
            var result = CanChangeQuantity(bl, item);
            if (!result.CanChangeQuantity)
            {
                return result; //exit the function, we are not checking the whole list if the focus is on it
            }

            // With no item given, a last entered line flagged not changeable blocks stepping
            // before any target is resolved.
            if (item == null && transaction.LastArticleEntered != null && transaction.LastArticleEntered.QuantityNotChangeable)
            {
                return new CanChangeQuantityResult(false);
            }
            // An empty transaction is refused here, which also keeps the last-line lookup in
            // GetItemForIncrementDecrement from indexing an empty transaction.
            if (transaction.SubItemsCount == 0)
            {
                return new CanChangeQuantityResult(false);
            }

            // The target is resolved from the given item or, failing that, from the last entered
            // or last line, and all checks below use that resolved item.
            item = GetItemForIncrementDecrement(transaction, item);

            TransArticle articleItem = item as TransArticle;
            if (articleItem != null)
            {
                // Articles entered through a subsidy and cover articles are refused silently;
                // their counts are changed through other operations.
                if (articleItem.Entered == TransItem.EnterMode.Subsidy || articleItem.IsCoverArticle)
                {
                    return new CanChangeQuantityResult(false);
                }
                if (articleItem.Deleted)
                {
                    return new CanChangeQuantityResult(false, Trl.T("Impossible change the quantity or weight of a deleted item."), MessageTypes.Info);
                }
                if (transaction.ResumeType.IsAllowModifyOnlyPayments())
                {
                    return new CanChangeQuantityResult(false, Trl.T("You cannot change the quantity of an article of a transaction in '{0}' mode.", Trl.TrlEnum(transaction.ResumeType)), MessageTypes.Error);
                }
                if (articleItem.PartiallySplitted)
                {
                    return new CanChangeQuantityResult(false, Trl.T("Cannot change the quantity of an article previously partially splitted"), MessageTypes.Error);
                }
                if (transaction.ResumeType.IsPartialStorno())
                {
                    if (articleItem.OriginalQuantity < 0)
                    {
                        return new CanChangeQuantityResult(false, Trl.T("Impossible to make a partial reversal of a returned article.\nOperation aborted."), MessageTypes.Info);
                    }
                    if (articleItem.Data.NotReturnable)
                    {
                        return new CanChangeQuantityResult(false, Trl.T("This article can't be returned.\nOperation aborted."), MessageTypes.Info);
                    }
                }
                // Weighed articles and containers can only be stepped during a partial reversal,
                // where a step reverses or restores the whole weight.
                if (!articleItem.GetIsCountedArticle(bl) || articleItem.Data.IsContainer)
                {
                    if (!transaction.ResumeType.IsPartialStorno())
                    {
                        return new CanChangeQuantityResult(false);
                    }
                }

                if (articleItem.Entered == TransItem.EnterMode.PartOfSet)
                {
                    return new CanChangeQuantityResult(false, Trl.T("You cannot change the quantity of an article\n that belongs to a set of articles."), MessageTypes.Error);
                }

                // Any container child blocks stepping outside partial reversal, and any
                // not-counted child blocks it in every mode; the message adds a hint to use
                // Quantity when in partial reversal.
                foreach (TransArticle additionItem in articleItem.GetItems(typeof(TransArticle), true))
                {
                    if (additionItem.Data.IsContainer && !transaction.ResumeType.IsPartialStorno())
                    {
                        return new CanChangeQuantityResult(false, Trl.T("This operation is not supported for items of type Container.\nOperation aborted."), MessageTypes.Info);
                    }
                    if (!additionItem.GetIsCountedArticle(bl))
                    {
                        string partial = transaction.ResumeType.IsPartialStorno() ? Trl.T("\nUse function Quantity instead.") : "";
                        return new CanChangeQuantityResult(false, Trl.T("This operation is not supported for additions of type Not Counted.{0}\nOperation aborted.", partial), MessageTypes.Info);
                    }
                }
                TransArticle articleParent = articleItem.Owner as TransArticle;
                if (articleItem.Data.IsAddition || articleItem.Data.IsAutomaticAddition)
                {
                    if (articleParent != null && articleParent.GetIsCountedArticle(bl) && ((TransArticle)articleItem.Owner).GetQuantity(bl) != 1)
                    {
                        return new CanChangeQuantityResult(false, Trl.T("Cannot change the quantity of an addition\nto an article which quantity\nis different than 1"), MessageTypes.Warning);
                    }
                }
                // Same suspended-article rule as CanChangeQuantity, but here it is skipped for
                // every partial reversal resume type tested by IsPartialStorno instead of only
                // StornoPartialTransaction.
                if (articleItem.Suspended && !transaction.ResumeType.IsPartialStorno())
                {
                    if (!bl.CheckPermission("DeleteSuspendedItem"))
                    {
                        return new CanChangeQuantityResult(false);
                    }
                    else if (articleItem.ProductionCenters.Count > 0)
                    {
                        result.ResultMessage = Trl.T("Warning. Changing the quantity of a suspended article will not send\nthe modification to the production center");
                        result.MessageType = MessageTypes.Warning;
                    }
                }

                bl.UpdateDisplays(display => display.Article(articleItem));
            }
            else
            {
                // Menus get the same deleted, payments-only and reversal checks as in
                // CanChangeQuantity; every other resolved type passes with the shared result.
                TransMenu menuItem = item as TransMenu;
                if (menuItem != null)
                {
                    if (menuItem.Deleted)
                    {
                        return new CanChangeQuantityResult(false, Trl.T("Impossible change the quantity of a deleted item."), MessageTypes.Info);
                    }
                    else if (transaction.ResumeType.IsAllowModifyOnlyPayments())
                    {
                        return new CanChangeQuantityResult(false, Trl.T("You cannot change the quantity of an menu of a transaction in '{0}' mode.", Trl.TrlEnum(transaction.ResumeType)), MessageTypes.Error);
                    }
                    else if (transaction.ResumeType.IsPartialStorno())
                    {
                        if (menuItem.OriginalQuantity < 0)
                        {
                            return new CanChangeQuantityResult(false, Trl.T("Impossible to make a partial reversal of a returned menu.\nOperation aborted."), MessageTypes.Info);
                        }
                        if (menuItem.Data.NotReturnable)
                        {
                            return new CanChangeQuantityResult(false, Trl.T("This menu can't be returned.\nOperation aborted."), MessageTypes.Info);
                        }
                    }

                    bl.UpdateDisplays(display => display.Menu(menuItem));
                }
            }

            if (result == null)
            {
                result = new CanChangeQuantityResult(true);
            }
            return result;
        }
        /// <summary>
        /// Changes the quantity of an item incrementing/decrementing its prvious value by 1
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="item"></param>
        /// <param name="isIncrement">If true, the quantity will be incremented by 1, if false, the quantity will be decremented by 1</param>
        /// <returns>
        /// ChangeQuantityResult
        /// AbortOperation
        /// Message
        /// </returns>
        public ChangeQuantityResult IncrementDecrementQuantity(BLogic bl, Transaction transaction, TransItem item, bool isIncrement)
        {
            // The check resolves the target and updates the displays but does not return the
            // target, so it is resolved again below.
            var result = CanIncrementDecrementQuantity(bl, transaction, item);
            if (!result.CanChangeQuantity)
            {
                return new ChangeQuantityResult(result.CanChangeQuantity, result.ResultMessage, result.MessageType);
            }

            // Stays 0 unless a subsidy was stepped, and after the changes decides whether the
            // passage count is shown.
            decimal subsidyNumberOfVouchers = 0;
            // The finally block recalculates totals, refreshes items and notifies plugins on every
            // exit, including early returns that report false.
            try
            {
                item = GetItemForIncrementDecrement(transaction, item);

                TransArticle articleItem = item as TransArticle;
                if (articleItem != null) //Article
                {
                    decimal oldQuantity;
                    if (!articleItem.GetIsCountedArticle(bl))
                    {
                        // For weighed articles the starting value is the weight, for counted ones
                        // the quantity; it is used for rollback and journaling.
                        oldQuantity = articleItem.GetNotCountedQty(bl);
                    }
                    else
                    {
                        oldQuantity = articleItem.GetQuantity(bl);
                    }
                    if (articleItem.OwnerMenu != null)
                    {
                        // Only increments are bounded by the menu: the slot's item total plus one
                        // must not exceed the menu quantity, while decrements are never blocked
                        // here.
                        if (isIncrement && articleItem.OwnerMenuItem.GetItemsQuantity(bl) + 1 > articleItem.OwnerMenu.GetQuantity(bl))
                        {
                            return new ChangeQuantityResult(false, Trl.T("The inserted quantity is greater of current menu quantity.\nOperation aborted."), MessageTypes.Info);
                        }
                    }
                    if (transaction.ResumeType.IsPartialStorno())
                    {

                        if (!articleItem.GetIsCountedArticle(bl))
                        {
                            // A step on a weighed article in reversal is all or nothing: increment
                            // sets the negated revertable quantity, decrement sets 0. The result
                            // is false even though the change is applied, and the finally block
                            // still runs.
                            articleItem.SetNotCountedQty(bl, isIncrement ? -Math.Abs(articleItem.RevertableQuantity) : 0);
                            bl.Display.Article(articleItem);
                            return new ChangeQuantityResult(false);
                        }

                        // Partial Reversal
                        oldQuantity = -Math.Abs(oldQuantity);
                        // Reversed quantities are negative, so an increment moves one more unit
                        // into the reversal (step -1) and a decrement gives one back (step 1).
                        decimal step = 1;
                        if (isIncrement)
                        {
                            step = -1;
                        }
                        // For an increment it refuses when OriginalQuantity is below 1; for a
                        // decrement it refuses when nothing is reversed, since 0 - 1 < 0. A line
                        // at -2 decremented becomes -1.
                        var len = -step > articleItem.OriginalQuantity || Math.Abs(oldQuantity) - step < 0;
                        if (len)
                        {
                            return new ChangeQuantityResult(false);
                        }
                        articleItem.SetQuantity(bl, articleItem.GetQuantity(bl) + step);
                    }
                    else
                    {
                        // With an ArticleCausal the quantity may not go below 1 by decrement.
                        if (articleItem.ArticleCausal != null && !isIncrement && articleItem.GetQuantity(bl) <= 1)
                        {
                            return new ChangeQuantityResult(false);
                        }
                        // An increment from -1 would reach 0 and is refused; a decrement works
                        // above 1 or below 0, so negative lines grow more negative (-2 becomes -3)
                        // and 1 cannot drop to 0.
                        if (isIncrement)
                        {
                            if (articleItem.GetQuantity(bl) == -1)
                            {
                                return new ChangeQuantityResult(false);
                            }
                            articleItem.SetQuantity(bl, articleItem.GetQuantity(bl) + 1);
                        }
                        else if (articleItem.GetQuantity(bl) > 1 || articleItem.GetQuantity(bl) < 0)
                        {
                            articleItem.SetQuantity(bl, articleItem.GetQuantity(bl) - 1);
                        }
                        else
                        {
                            return new ChangeQuantityResult(false);
                        }
                    }

                    // A change that breaks the line amount limit is rolled back silently; only a
                    // kept change is journaled.
                    if (!bl.CheckMaxLineAmount(articleItem))
                    {
                        articleItem.SetQuantity(bl, oldQuantity);
                    }
                    else
                    {
                        _journalManager.JournalTime(bl, Trl.TS("Quantity manually changed for article {0} {1}. From quantity {2} to quantity {3}", articleItem.Data.Code, articleItem.Data.Description, oldQuantity, articleItem.GetQuantity(bl)));
                        // Promotion recheck and article display are skipped only when the quantity
                        // is 1 both before and after.
                        if (oldQuantity != 1 || articleItem.GetQuantity(bl) != 1)
                        {
                            bl.PRM.CheckPromotionsToRecalculate(transaction, articleItem);
                            bl.Display.Article(articleItem);
                        }
                    }
                }
                else
                {
                    TransMenu transMenu = item as TransMenu;
                    if (transMenu != null) //Menu
                    {
                        if (transaction.ResumeType.IsPartialStorno())
                        {
                            bool allQuantitiesAreEqual = true;
                            foreach (TransArticle additionItem in transMenu.GetTransactionItems<TransArticle>(true))
                            {
                                // Unlike ChangeQuantity, the articles are compared by
                                // GetQuantityOfUnits against the menu quantity and original.
                                if (additionItem.GetQuantityOfUnits(bl) != transMenu.GetQuantity(bl) || additionItem.OriginalQuantity != transMenu.OriginalQuantity)
                                {
                                    allQuantitiesAreEqual = false;
                                    break;
                                }
                            }

                            if (allQuantitiesAreEqual)
                            {
                                decimal step = 1;
                                if (isIncrement)
                                {
                                    step = -1;
                                }
                                // Same bounds as for articles: an increment needs an original of
                                // at least 1, a decrement needs an existing reversal.
                                var len = -step > transMenu.OriginalQuantity || Math.Abs(transMenu.GetQuantity(bl)) - step < 0;
                                if (len)
                                {
                                    return new ChangeQuantityResult(false);
                                }
                                // On increment the menu is stepped before its articles and on
                                // decrement after them, and OriginalQuantity moves by the same
                                // step: a menu at 0 with original 3 becomes -1 with 2, which keeps
                                // their sum of absolutes.
                                if (isIncrement)
                                {
                                    transMenu.SetQuantity(bl, transMenu.GetQuantity(bl) + step);
                                    transMenu.OriginalQuantity += step;
                                }
                                foreach (TransArticle additionItem in transMenu.Articles)
                                {
                                    additionItem.SetQuantityOfUnits(bl, additionItem.GetQuantityOfUnits(bl) + step);
                                }
                                if (!isIncrement)
                                {
                                    transMenu.OriginalQuantity += step;
                                    transMenu.SetQuantity(bl, transMenu.GetQuantity(bl) + step);
                                }
                            }
                            else
                            {
                                // Without equal quantities only the full toggle is allowed: a
                                // decrement needs a non-zero menu and an increment needs a menu at
                                // 0.
                                if (!isIncrement && transMenu.GetQuantity(bl) == 0 || isIncrement && transMenu.GetQuantity(bl) != 0)
                                {
                                    return new ChangeQuantityResult(false);
                                }
                                if (isIncrement) //Undo previous storno
                                {
                                    transMenu.SetQuantity(bl, -transMenu.OriginalQuantity);
                                    transMenu.OriginalQuantity = 0;
                                }
                                foreach (TransArticle additionItem in transMenu.Articles)
                                {
                                    if (!isIncrement)
                                    {
                                        // Each article's units are stored negated and cleared, or
                                        // restored from the negated stored value, mirroring the
                                        // menu toggle below.
                                        additionItem.OriginalQuantity = -additionItem.GetQuantityOfUnits(bl);
                                        additionItem.SetQuantityOfUnits(bl, 0);
                                    }
                                    else
                                    {
                                        additionItem.SetQuantityOfUnits(bl, -additionItem.OriginalQuantity);
                                        additionItem.OriginalQuantity = 0;
                                    }
                                }
                                if (!isIncrement)
                                {
                                    transMenu.OriginalQuantity = -transMenu.GetQuantity(bl);
                                    transMenu.SetQuantity(bl, 0);
                                }
                            }
                        }
                        else
                        {
                            // Outside reversal menus follow the article stepping rules: causal
                            // floor of 1, no increment from -1, decrements only above 1 or below
                            // 0.
                            if (transMenu.ArticleCausal != null && !isIncrement && transMenu.GetQuantity(bl) <= 1)
                            {
                                return new ChangeQuantityResult(false);
                            }
                            decimal oldQuantity = transMenu.GetQuantity(bl);
                            if (isIncrement)
                            {
                                if (transMenu.GetQuantity(bl) == -1)
                                {
                                    return new ChangeQuantityResult(false);
                                }
                                transMenu.SetQuantity(bl, transMenu.GetQuantity(bl) + 1);
                            }
                            else if (transMenu.GetQuantity(bl) > 1 || transMenu.GetQuantity(bl) < 0)
                            {
                                transMenu.SetQuantity(bl, transMenu.GetQuantity(bl) - 1);
                            }
                            else
                            {
                                return new ChangeQuantityResult(false);
                            }
                            // Journaled only when the stored value really moved after the step.
                            if (transMenu.GetQuantity(bl) != oldQuantity)
                            {
                                _journalManager.JournalTime(bl, Trl.TS("Quantity manually changed for menu {0} {1}. From quantity {2} to quantity {3}", transMenu.Data.Code, transMenu.Data.Description, oldQuantity, transMenu.GetQuantity(bl)));
                            }
                        }

                        // Promotions and the menu display are updated after both the reversal and
                        // the normal path.
                        bl.PRM.CheckPromotionsToRecalculate(transaction, transMenu);
                        bl.Display.Menu(transMenu);
                    }
                    else
                    {
                        TransSubsidy transSubsidy = item as TransSubsidy;
                        if (transSubsidy != null)
                        {
                            // Passages step by one, and a decrement is allowed only while more
                            // than one passage remains.
                            int numberOfVouchers = transSubsidy.NumPassages;
                            if (isIncrement)
                            {
                                numberOfVouchers++;
                                transSubsidy.UpdateNumPassages(bl, numberOfVouchers, transaction, true);
                            }
                            else if (transSubsidy.NumPassages > 1)
                            {
                                numberOfVouchers--;
                                transSubsidy.UpdateNumPassages(bl, numberOfVouchers, transaction, true);
                            }
                            else
                            {
                                return new ChangeQuantityResult(false);
                            }

                            // The final count read back from the subsidy is what the displays show
                            // after the changes.
                            subsidyNumberOfVouchers = transSubsidy.NumPassages;
                        }
                        else
                        {
                            TransPayment transVoucher = item as TransPayment;
                            if (transVoucher != null && transVoucher.IsVoucher)
                            {
                                // An increment adds a copy of the selected voucher as a new line;
                                // a decrement removes the line only when its VoucherQuantity is 1,
                                // otherwise it is refused.
                                if (isIncrement)
                                {
                                    TransPayment transPayment = (TransPayment)transVoucher.GetACopy(bl);
                                    transaction.AddItem(bl, transPayment);
                                }
                                else if (transVoucher.VoucherQuantity == 1)
                                {
                                    transaction.RemoveItem(transVoucher);
                                }
                                else
                                {
                                    return new ChangeQuantityResult(false);
                                }
                            }
                            else
                            {
                                TransArticleComment transArticleComment = item as TransArticleComment;
                                if (transArticleComment != null)
                                {
                                    // Comments step by one and never go below 1.
                                    if (isIncrement)
                                    {
                                        transArticleComment.SetQuantity(bl, transArticleComment.Quantity + 1);
                                    }
                                    else if (transArticleComment.Quantity > 1)
                                    {
                                        transArticleComment.SetQuantity(bl, transArticleComment.Quantity - 1);
                                    }
                                    else
                                    {
                                        return new ChangeQuantityResult(false);
                                    }
                                }
                                else
                                {
                                    TransManualTax transManualTax = item as TransManualTax;
                                    if (transManualTax != null)
                                    {
                                        // Manual taxes follow the same step-by-one rule with a
                                        // floor of 1.
                                        if (isIncrement)
                                        {
                                            transManualTax.SetQuantity(bl, transManualTax.Quantity + 1);
                                        }
                                        else if (transManualTax.Quantity > 1)
                                        {
                                            transManualTax.SetQuantity(bl, transManualTax.Quantity - 1);
                                        }
                                        else
                                        {
                                            return new ChangeQuantityResult(false);
                                        }
                                    }
                                    else if (item is TransTable)
                                    {
                                        // A table line steps the transaction's guests number; an
                                        // unset value of -1 is first turned into 0, so the first
                                        // increment gives 1.
                                        if (isIncrement)
                                        {
                                            if (transaction.GuestsNum == -1) //Su una tavola non sono ancora stati chiesti i posti
                                            {
                                                transaction.SetGuestsNum(bl, 0);
                                            }
                                            transaction.SetGuestsNum(bl, transaction.GuestsNum + 1);
                                        }
                                        else if (transaction.GuestsNum > 0)
                                        {
                                            transaction.SetGuestsNum(bl, transaction.GuestsNum - 1);
                                        }
                                        else
                                        {
                                            return new ChangeQuantityResult(false);
                                        }

                                        if (transaction.GuestsNum > 0)
                                        {
                                            bl.UserDisplay.Guests(transaction.GuestsNum);
                                        }
                                        // A guests change turns on full promotion calculation when
                                        // it is off; otherwise promotions are rechecked with the
                                        // flag argument false.
                                        if (!transaction.CalculateAllPromotions)
                                        {
                                            transaction.SetCalculateAllPromotions(bl, true);
                                        }
                                        else
                                        {
                                            bl.PRM.CheckPromotionsToRecalculate(transaction, false);
                                        }
                                        bl.RefreshTransactionItems();
                                    }
                                }
                            }
                        }
                    }
                }

                // Only the subsidy path sets a positive count, so only subsidies show their
                // passage number here.
                if (subsidyNumberOfVouchers > 0)
                {
                    bl.UpdateDisplays(display => display.Quantity(subsidyNumberOfVouchers));
                }
            }
            finally
            {
                transaction.CalculateTransTotal(bl);

                bl.RefreshTransactionItems();
                bl.PM.AfterManualChangeItemQuantityOrPrice(item);
            }
            return new ChangeQuantityResult(true);
        }
        private CanChangeQuantityResult CanChangeQuantity(BLogic bl, TransItem item)
        {
            // The checks run in order: permission, null item, frozen, not changeable, other
            // operator, concept store. A null item is allowed right after the permission check, so
            // the item-based checks only apply to real items.
            if (!bl.CheckPermission("ChangeQuantity"))
            {
                return new CanChangeQuantityResult(false);
            }
            if (item == null)
            {
                return new CanChangeQuantityResult(true);
            }
            if (item.IsFrozen())
            {
                return new CanChangeQuantityResult(false, Trl.T("Cannot change quantity of a frozen item"), MessageTypes.Error);
            }
            if (item.QuantityNotChangeable)
            {
                return new CanChangeQuantityResult(false);
            }
            // Lines entered by another operator need DeleteChangeItemsOfOtherOp, and this check is
            // skipped entirely when no operator is logged in.
            if (bl.CurrentOperator != null && item.OperatorID != bl.CurrentOperator.ID && !bl.CheckPermission("DeleteChangeItemsOfOtherOp"))
            {
                return new CanChangeQuantityResult(false);
            }

            ITransSaleItem saleItem = item as ITransSaleItem;
            // Only sale items are compared with the till's concept store; other item types skip
            // this check.
            if (saleItem != null && !saleItem.HasCompatibleConceptStore(bl.DB.Till.ConceptStoreId))
            {
                return new CanChangeQuantityResult(false, Trl.T("You can't change quantity, this element has been inserted on a till with a different concept store"), MessageTypes.Info);
            }
            return new CanChangeQuantityResult(true);
        }
        /// <summary>
        /// Chooses the line a step acts on: a given item of one of the seven listed types is kept
        /// as it is.
        /// </summary>
        private TransItem GetItemForIncrementDecrement(Transaction transaction, TransItem item)
        {
            var transArticle = item as TransArticle;
            var transMenu = item as TransMenu;
            var transSubsidy = item as TransSubsidy;
            var transVoucher = item as TransPayment;
            var transArticleComment = item as TransArticleComment;
            var transTable = item as TransTable;
            var transManualTax = item as TransManualTax;

            // The empty block keeps supported items unchanged; a null item or any other type falls
            // through to the fallback lookup.
            if ((transSubsidy != null ||
               transVoucher != null ||
               transArticle != null ||
               transMenu != null ||
               transArticleComment != null ||
               transTable != null ||
               transManualTax != null) && item != null) { }
            else
            {
                // The last entered item is taken only when it is an article or a menu; any other
                // last entered type leaves item unchanged.
                if (transaction.LastArticleEntered is TransArticle)
                {
                    item = transaction.LastArticleEntered;
                }
                if (transaction.LastArticleEntered is TransMenu)
                {
                    item = transaction.LastArticleEntered;
                }
                // When nothing was entered last or that entry was deleted, the last line of the
                // transaction is used if it is an article or a menu; callers check first that the
                // transaction has at least one line, so the index is valid.
                if (transaction.LastArticleEntered == null || transaction.WasDeleted(transaction.LastArticleEntered))
                {
                    if (transaction[transaction.SubItemsCount - 1] is TransArticle || transaction[transaction.SubItemsCount - 1] is TransMenu)
                    {
                        item = transaction[transaction.SubItemsCount - 1];
                    }
                }
            }
            // The result can still be null or an unsupported type when no fallback applied, and
            // callers then take no type-specific branch.
            return item;
        }
    }
}
