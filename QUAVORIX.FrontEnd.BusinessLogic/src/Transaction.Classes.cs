/*
 * Adds articles to an open transaction and builds transaction articles from an article ID, a code
 * or an already loaded article record. InternalAddArticle runs a chain of checks, creates the
 * item, and then applies any information-only mode, the age check, the price-change approval, the
 * price prompt and VAT overrides. It may split a counted quantity into single units, adds the
 * items with promotions suppressed, runs the after-add hooks and finally recalculates promotions
 * and the total. The public CreateTransArticle overloads go from ID to code to loaded article
 * through the InternalCreateTransArticle chain, and unwrap the result through the result manager.
 * Every refusal is returned as an ErrorResult instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class Transaction : TransItem, ITransaction
    {
        /// <summary>
        /// Runs the full add sequence for one scanned or keyed article and returns the article that
        /// ended up in the transaction. The sequence is checks, creation, dialogs, insertion,
        /// after-add hooks, then promotions and total. Every early return happens before anything
        /// is added, except the after-add rejections near the end.
        /// </summary>
        private IResult<TransArticle> InternalAddArticle(
            BLogic bl,
            TransItem forcedOwner,
            DbArticle article,
            DbPrice[] prices,
            BarcodeInfo info,
            EnterMode enterMode,
            bool interactive)
        {
            // Only manual entry triggers the guest count, clearing of the selection, the
            // information modes, the age check and the popup layers.
            bool manualEnter = enterMode == EnterMode.Manually;
            if (bl.DEM.IsDisabledArticle(article))
                return new ErrorResult<TransArticle>(Trl.T("Article has been disabled\n by function enabled-disabled articles"), true);
            // A hook can veto the article here; its message becomes the error text.
            BeforeAddArticleArgs beforeAddArticleArgs = bl.PM.BeforeAddArticle(article, enterMode, info, this, forcedOwner);
            if (beforeAddArticleArgs.DiscardArticle)
                return new ErrorResult<TransArticle>(beforeAddArticleArgs.FullMessage, false);
            // Validity is judged against the bookkeeping date, not the clock, so a transaction
            // booked on another day uses that day's range.
            if (article.ValidFrom > this.BookkeepingDate)
                return new ErrorResult<TransArticle>(Trl.T("This article will be valid starting from {0:d}!", article.ValidFrom), interactive);
            if (article.ValidTo < this.BookkeepingDate)
                return new ErrorResult<TransArticle>(Trl.T("This article could be sold until {0:d}!", article.ValidTo), interactive);
            // Skipped while an article price is only to be shown, because that entry never adds a
            // real item.
            if (manualEnter && bl.ShowArticlePrice != BLogic.ShowArticlePriceStatus.ToShow)
                this.ProcessAutomaticGuestsNum(bl);
            // When the till forces table usage, a manual entry without a table is refused, and a
            // running macro is flagged to abort so it does not keep entering articles.
            if (bl.DB.Till.ForceTableUsage && (this.Table == null) && manualEnter)
            {
                string str = "";
                if (bl.MacroRunning)
                {
                    str = Trl.T(".\nMacro aborted.");
                    bl.AbortMacro = true;
                }
                return new ErrorResult<TransArticle>(Trl.T("You must specify a table before entering the articles") + str, interactive);
            }
            // A forced owner always wins; otherwise additions look for their own owner and other
            // articles attach to the transaction itself.
            TransItem owner = this;
            if (forcedOwner != null)
                owner = forcedOwner;
            TransArticle mainArticle = null;
            if (article.IsAddition)
            {
                if (forcedOwner == null)
                {
                    // A null owner means there is nowhere to attach the addition, so the method
                    // returns an empty error.
                    owner = this.GetAdditionOwner(bl);
                    if (owner == null)
                        return new ErrorResult<TransArticle>();
                }
                if (owner.ItemType == ItemTypes.TransArticle)
                {
                    mainArticle = (TransArticle)owner;
                    TransCourseCaller courseCaller = mainArticle.GetCourseCaller(bl);
                    // An addition is refused once its main article has been analyzed and its
                    // course caller reports the production center as analyzed, and also when the
                    // main article is a subsidy item.
                    if (mainArticle.PrintedStatus == TransArticle.PrintedStatuses.Analyzed && courseCaller != null && courseCaller.ProductionCenterAnalized)
                        return new ErrorResult<TransArticle>(Trl.T("Cannot add an article addition on an article which course has already been called"), interactive);
                    if (mainArticle.Entered == EnterMode.Subsidy)
                        return new ErrorResult<TransArticle>(Trl.T("Cannot add an article addition on a subsidy item"), interactive);
                }
            }
            else if (!article.IsAddition && manualEnter)
                this.ClearSelection(bl);
            // The validation hook may replace the price array, so the replaced prices are the ones
            // passed on to creation.
            ValidateArticleArgs validateArticleArgs = bl.PM.ValidateArticle(this, article, prices);
            prices = validateArticleArgs.Prices;
            if (validateArticleArgs.DiscardArticle)
                return new ErrorResult<TransArticle>(validateArticleArgs.FullMessage, false);
            string resultMessage;
            // decimal.MinValue is passed where no manual price is given, as the overloads without
            // a price also do.
            IResult<TransArticle> result = this.InternalCreateTransArticle(bl, owner, article, prices, decimal.MinValue, info, interactive, out resultMessage);
            if (!result.IsSuccessful || result.ResultObject == null)
                return result;
            TransArticle createdArticle = result.ResultObject;
            createdArticle.Entered = enterMode;
            // An addition follows a counted main article whose quantity is not 1. For example,
            // with a main quantity of 3 a counted addition gets quantity 3. With a main quantity
            // of -2, a non-counted addition of 0.5 becomes -0.5, taking only the sign.
            if (article.IsAddition && mainArticle != null && (mainArticle.GetIsCountedArticle(bl) && mainArticle.GetQuantity(bl) != 1M))
            {
                if (!createdArticle.GetIsCountedArticle(bl))
                    createdArticle.SetNotCountedQty(bl, createdArticle.GetNotCountedQty(bl) * Math.Sign(mainArticle.GetQuantity(bl)));
                else
                    createdArticle.SetQuantity(bl, mainArticle.GetQuantity(bl));
            }
            // A null result means an information mode consumed the entry, so nothing is added.
            TransArticle art = this.HandleShowArticleInformation(bl, interactive, manualEnter, createdArticle);
            if (art == null)
                return new ErrorResult<TransArticle>();
            // The computed age and the highest checked age are stored back on the transaction, so
            // later articles reuse them instead of asking again.
            if (manualEnter && (art.GetSafeQuantity(bl) > 0M) && interactive)
            {
                Managers.CustomerAgeManager.AgeValidityResult validityResult = bl.IsCustomerAgeValid(art.Data, GetCurrentCustomerBirthDate(bl),
                    CurrentCustomerAge, MaxCheckAgeResult);
                CurrentCustomerAge = validityResult.CurrentCustomerAge;
                MaxCheckAgeResult = validityResult.MaxCheckAge;
                if (!validityResult.AgeIsValid)
                    return new ErrorResult<TransArticle>(Trl.T("Age is not valid"), false);
            }
            // The approval dialog appears only when the hook does not handle approval itself, the
            // call is interactive, and there are both prices and pending approvals.
            DbNewPriceApproval[] newPriceApprovals = bl.DB.GetNewPriceApprovals(art.Data, this.BookkeepingDate);
            if (!bl.PM.BeforeApproveArticlePrices(art, newPriceApprovals, false) && interactive &&
                ((art.Prices.Length > 0) && (newPriceApprovals != null) && (newPriceApprovals.Length > 0)))
            {
                // The current unit price is taken as the new price and compared with each
                // approval's old price.
                decimal now = art.CalculateUnitPrice(bl, true);
                foreach (DbNewPriceApproval newPriceApproval in newPriceApprovals)
                {
                    // Only the approval for the price level in use is examined. An already stamped
                    // approval, or a price equal to the old one, ends the loop without asking.
                    if (newPriceApproval.PricelevelID == art.GetUsedPricelevelID(bl))
                    {
                        if (newPriceApproval.ApprovalTimestamp.HasValue || now == newPriceApproval.OldPrice)
                            break;
                        MessageBoxParameters parameters = new MessageBoxParameters(Trl.T(
                            "The price of the article {0} is going to change\nChoose the price to apply to it.", art.Data.Description),
                            MessageBoxParameters.Icons.Question);
                        // Integer scaling, so a width of 100 becomes 135 and a height of 100
                        // becomes 130, making room for the two-line button texts.
                        parameters.ButtonsWidth = parameters.ButtonsWidth * 135 / 100;
                        parameters.ButtonsHeight = parameters.ButtonsHeight * 130 / 100;
                        parameters.ButtonsText.Clear();
                        parameters.ButtonsText.Add(Trl.T("Use the new price:\n{0:N}", now));
                        parameters.ButtonsText.Add(Trl.T("Use the OLD price:\n{0:N}", newPriceApproval.OldPrice));
                        int key;
                        // The third option, which approves permanently, is offered only to
                        // operators with the ApproveNewPrice permission.
                        if (bl.CheckPermission("ApproveNewPrice", true))
                            parameters.ButtonsText.Add(Trl.T("Confirm the new price:\n{0:N}\nand don't ask again", now));
                        try
                        {
                            // The barcode reader is reset while the modal dialog is open, and the
                            // finally block re-enables it even if the dialog throws.
                            bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Reset);
                            key = SafeConvert.ToInt32(bl.MessageBox(parameters));
                        }
                        finally
                        {
                            bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
                        }
                        // Key 1 puts the old price back on every price level of the article that
                        // has an approval row, and clears OriginalPrice. Any key other than 1 or 2
                        // keeps the new price.
                        if (key == 1)
                        {
                            foreach (DbPrice price in art.Prices)
                            {
                                foreach (DbNewPriceApproval priceApproval in newPriceApprovals)
                                {
                                    if (price.PricelevelID == priceApproval.PricelevelID)
                                    {
                                        price.Price = priceApproval.OldPrice;
                                        price.OriginalPrice = new decimal?();
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                        // Key 2 stamps the pending approval rows for this shop, article and price
                        // level, so the question is not asked again.
                        if (key == 2)
                        {
                            string cmd = string.Format("UPDATE " + "price_change_approvals" + " SET " + "approval_timestamp" +
                                                       " = {0}" + "WHERE " + "approval_timestamp" + " IS NULL AND " + "shop_id" +
                                                       "={1} AND " + "article_id" + "={2} AND " + "pricelevel_id" + "={3}", SqlHelper.TO_DATE(bl.SystemTime),
                                bl.DB.Shop.ID, art.Data.ID, newPriceApproval.PricelevelID);
                            // The central database is updated only while online; a failure there
                            // switches to offline instead of aborting, and the local database and
                            // the statement list are still updated.
                            if (bl.DBM.Online)
                            {
                                try
                                {
                                    bl.DB.CentralDbExecuteNonQuery(cmd);
                                }
                                catch (Exception ex)
                                {
                                    bl.DBM.GoOffline(bl, ex, false);
                                }
                            }
                            bl.DB.ExecuteNonQuery(cmd);
                            bl.MSP.ExecuteSqlStatements(new string[] { cmd });
                            break;
                        }
                        break;
                    }
                }
            }
            // A price-prompt article asks for its unit price unless a manual price is already set.
            // Cancelling the input drops the article before it is added.
            if (art.Data.PromptPrice && art.GetIsPriceValid(bl) && (!art.ManualPrice & interactive))
            {
                try
                {
                    bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Reset);
                    decimal unitPrice;
                    if (bl.AmountInput(Trl.T("{0}\nUnit price", art.Data.Description), out unitPrice, art.GetUnitPrice(bl), false))
                        art.SetUnitPrice(unitPrice);
                    else
                        return new ErrorResult<TransArticle>();
                }
                finally
                {
                    bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
                }
            }
            // An addition inherits the main article's causal and, if the main article is deleted,
            // its delete operator, so it stays consistent with its owner.
            if (article.IsAddition && mainArticle != null)
            {
                if (mainArticle.ArticleCausal != null)
                    art.SetArticleCausal(bl, mainArticle.ArticleCausal);
                if (mainArticle.Deleted)
                    art.SetDeleteOperatorID(bl, mainArticle.DeleteOperatorID);
            }
            // A non-zero transaction-level forced VAT index is copied onto every new article.
            if (NewArticlesForcedVATIndex != 0)
                art.ForcedVATIndex = NewArticlesForcedVATIndex;
            // The VAT recalculation override applies only outside menus, or inside menus priced as
            // a group.
            if (art.OwnerMenu == null || art.OwnerMenu.Data.PriceType == DbMenu.Prices.Group)
            {
                if (NewArticlesRecalcOriginalVATIndex != 0)
                {
                    art.RecalcOriginalVATIndex = NewArticlesRecalcOriginalVATIndex;
                    art.ForceVatID(NewArticlesForcedVATID);
                }
            }
            // An addition whose chosen owner is itself an addition is refused, and the selection
            // is cleared so the next attempt starts clean.
            if (owner.ItemType == ItemTypes.TransArticle && ((TransArticle)owner).Data.IsAddition)
            {
                ClearSelection(bl);
                return new ErrorResult<TransArticle>(Trl.T("The item selected is not an article.\nSelect an article before select an addition."),
                    MessageTypes.Warning, interactive);
            }
            // The allergen check applies only outside menus; a false first tuple item stops the
            // add.
            if (!art.BelongsToMenu && !art.CheckAllergensUsed(bl, art, this, false, false, interactive).Item1)
            {
                return new ErrorResult<TransArticle>();
            }
            List<TransArticle> transArticleList = new List<TransArticle>();
            transArticleList.Add(art);
            // In multiple-item mode a counted quantity other than ±1 is split into single units.
            // Quantity 4 becomes four items of 1 and quantity -3 becomes three of -1. The cast
            // truncates, so 2.5 yields two items.
            if (bl.DB.Till.MultipleItemQuantityMode && !art.Data.IsAddition && (art.GetIsCountedArticle(bl) && Math.Abs(art.GetSafeQuantity(bl)) != 1M))
            {
                int safeQuantity = (int)art.GetSafeQuantity(bl);
                art.SetQuantity(bl, Math.Sign(safeQuantity));
                for (int index = 1; index < Math.Abs(safeQuantity); ++index)
                {
                    TransArticle copy = (TransArticle)art.GetACopy(bl, true, true, true);
                    transArticleList.Add(copy);
                }
            }
            // Promotions are suppressed while items are inserted one by one, and the previous flag
            // is restored in finally even on an exception. Promotions are then calculated once
            // below.
            bool inhibitAllPromotions = this.InhibitAllPromotions;
            this.InhibitAllPromotions = true;
            try
            {
                foreach (TransArticle articleToAdd in transArticleList)
                {
                    // After the loop art is the last inserted unit, which becomes the last entered
                    // article unless it is an addition or a cover.
                    owner.AddItem(bl, articleToAdd);
                    art = articleToAdd;
                }
                if (!art.Data.IsAddition && !art.IsCoverArticle)
                    this.LastArticleEntered = art;
                if (manualEnter & interactive)
                    this.ProcessArticlePopupLayers(bl, transArticleList, this, true);
            }
            finally
            {
                this.InhibitAllPromotions = inhibitAllPromotions;
            }
            // Subsidized flags are refreshed after insertion because the new items can change
            // which lines are subsidized.
            Subsidy?.RefreshSubsidizedFlags(bl);
            TransArticle latestArticle = null;
            foreach (TransArticle addedArticle in transArticleList)
            {
                // A false after-add hook removes that unit again. The last entered article falls
                // back to the most recent unit that was kept, but only if one exists.
                if (!bl.PM.AfterAddArticle(addedArticle, info))
                {
                    owner.DeleteItem(bl, addedArticle);
                    if ((this.LastArticleEntered == addedArticle) && latestArticle != null)
                        this.LastArticleEntered = latestArticle;
                }
                else
                    latestArticle = addedArticle;
            }
            // If every unit was rejected art is null, so promotions, tracing and displays are
            // skipped, but the total is still recalculated.
            art = latestArticle;
            if (art != null)
            {
                if (calculateAllPromotions)
                {
                    // Either the whole transaction is recalculated, or only the newly added units
                    // are.
                    bl.PRM.CalculatePromotions(this);
                }
                else
                {
                    foreach (TransArticle addedArticle in transArticleList)
                        bl.PRM.CalculateArticlePromotion(addedArticle);
                }
                // Non-counted articles give one trace line with their quantity description;
                // counted ones give one line per unit.
                if (!art.GetIsCountedArticle(bl))
                {
                    Trace.Trc("Added article: '{0}' with Code '{1}'. {2}", art.GetDescription(bl), art.Data.Code, art.GetQuantityDescription(bl));
                }
                else
                {
                    foreach (TransArticle addedArticle in transArticleList)
                        Trace.Trc("Added article: '{0}' with Code '{1}' and Quantity '{2}'", addedArticle.Data.Description, addedArticle.Data.Code,
                            addedArticle.GetSafeQuantity(bl));
                }
                bl.UpdateDisplays(display => display.Article(art));
            }
            this.CalculateTransTotal(bl);
            // Success can carry a null article when all units were rejected by the after-add hook.
            return new SuccessResult<TransArticle>(art);
        }

        /// <summary>
        /// Picks at most one information mode for manual entries, in the order price, notes,
        /// attributes. Each mode returns null so the caller does not add the article; otherwise the
        /// article passes through unchanged.
        /// </summary>
        private TransArticle HandleShowArticleInformation(BLogic bl, bool interactive, bool manualEnter, TransArticle art)
        {
            if (bl.ShowArticlePrice == BLogic.ShowArticlePriceStatus.ToShow && manualEnter)
                return this.ShowArticlePrice(bl, interactive, art);
            if (bl.ShowArticleNotes && manualEnter)
                return this.ShowArticleNotes(bl, art);
            if (bl.ShowArticleAttributes && manualEnter)
                return this.ShowArticleAttributes(bl, art);
            return art;
        }

        /// <summary>
        /// Shows the custom attributes using category and template IDs held in transaction custom
        /// fields. The fields are deleted afterwards so the next entry does not reuse them.
        /// </summary>
        private TransArticle ShowArticleAttributes(BLogic bl, TransArticle art)
        {
            bl.ShowArticleCustomAttributes(art.Data,
                SafeConvert.ToInt32(this.GetCustomField("custom-attribute-category-id")),
                SafeConvert.ToInt32(this.GetCustomField("custom-attribute-template-id")));
            this.DeleteCustomField("custom-attribute-category-id");
            this.DeleteCustomField("custom-attribute-template-id");

            return null;
        }

        private TransArticle ShowArticleNotes(BLogic bl, TransArticle art)
        {
            bl.ShowArticlePrintoutNotes(art);
            return null;
        }

        /// <summary>
        /// Inserts the article briefly without checks so its promotion can be calculated, shows the
        /// price, logs the total price and removes it again. An invalid price only produces a
        /// warning or a trace line.
        /// </summary>
        private TransArticle ShowArticlePrice(BLogic bl, bool interactive, TransArticle art)
        {
            if (art.GetIsPriceValid(bl))
            {
                // The status moves from ToShow to Shown, so the next entry is not treated as a
                // price query again.
                bl.ShowArticlePrice = BLogic.ShowArticlePriceStatus.Shown;
                this.AddItemNoCheck(bl, art);
                bl.PRM.CalculateArticlePromotion(art);
                bl.UpdateDisplays(display => display.ArticlePrice(art));
                DbActivityLog log = new DbActivityLog(bl.DB.Till.ID, bl.CurrentOperator);
                log.SetDataArticlePriceInformation(art.Data.ID, art.GetTotalPrice(bl));
                bl.DB.InsertActivityLog(this.GUID, log);
                this.RemoveItem(art);
            }
            else
            {
                string text = Trl.T("Price cannot be shown because pricelevel is not defined.");
                if (interactive)
                {
                    bl.MsgWarning(text, int.MaxValue);
                }
                else
                {
                    Trace.Trc(text);
                }
            }
            return null;
        }



        /// <summary>
        /// The CreateTransArticle overloads fill in defaults (no manual price, no barcode,
        /// interactive) and unwrap the internal result through the result manager, returning its
        /// ResultObject.
        /// </summary>
        public TransArticle CreateTransArticle
            (BLogic bl, TransItem owner, int articleID)
        {
            return this.CreateTransArticle(bl, owner, articleID, decimal.MinValue);
        }

        public TransArticle CreateTransArticle
            (BLogic bl, TransItem owner, int articleID, decimal manualPrice)
        {
            // This overload and the one taking interactive pass showError as false.
            IResult<TransArticle> result = this.InternalCreateTransArticle(bl, owner, articleID, manualPrice, false);
            return bl.Services.ResultManager.Manage(result).ResultObject;
        }

        public TransArticle CreateTransArticle
            (BLogic bl, TransItem owner, int articleID, decimal manualPrice, bool interactive)
        {
            IResult<TransArticle> result = this.InternalCreateTransArticle(bl, owner, articleID, manualPrice, false, interactive);
            return bl.Services.ResultManager.Manage(result).ResultObject;
        }

        public TransArticle CreateTransArticle
            (BLogic bl, TransItem owner, string articleCode)
        {
            return this.CreateTransArticle(bl, owner, articleCode, decimal.MinValue);
        }

        public TransArticle CreateTransArticle
            (BLogic bl, TransItem owner, string articleCode, decimal manualPrice, bool showError = true)
        {
            IResult<TransArticle> result = this.InternalCreateTransArticle(bl, owner, articleCode, manualPrice, showError);
            return bl.Services.ResultManager.Manage(result).ResultObject;
        }

        public TransArticle CreateTransArticle
            (BLogic bl, TransItem owner, DbArticle article, DbPrice[] prices)
        {
            string resultMessage;
            return this.CreateTransArticle(bl, owner, article, prices, decimal.MinValue, null, true, out resultMessage);
        }

        public TransArticle CreateTransArticle
            (BLogic bl, TransItem owner, DbArticle article, DbPrice[] prices, decimal manualPrice, BarcodeInfo barcodeInfo)
        {
            string resultMessage;
            return this.CreateTransArticle(bl, owner, article, prices, manualPrice, barcodeInfo, true, out resultMessage);
        }

        public TransArticle CreateTransArticle
            (BLogic bl, TransItem owner, DbArticle article, DbPrice[] prices, decimal manualPrice,
                BarcodeInfo barcodeInfo, bool interactive, out string resultMessage)
        {
            IResult<TransArticle>
                result = this.InternalCreateTransArticle(bl, owner, article, prices, manualPrice, barcodeInfo, interactive, out resultMessage);
            return bl.Services.ResultManager.Manage(result).ResultObject;
        }

        /// <summary>
        /// Resolves the ID to a code and delegates; an unknown ID gives an error naming the ID.
        /// </summary>
        private IResult<TransArticle> InternalCreateTransArticle(BLogic bl, TransItem owner, int articleID, decimal manualPrice,
            bool showError,
            bool interactive = true)
        {
            string articleCodeById = bl.DB.GetArticleCodeByID(articleID);
            if (string.IsNullOrEmpty(articleCodeById))
                return new ErrorResult<TransArticle>(Trl.T("Article with ID={0} not found", articleID), true);
            return this.InternalCreateTransArticle(bl, owner, articleCodeById, manualPrice, showError, interactive);
        }


        /// <summary>
        /// Loads the article and its prices by code for the owner, or for the transaction when
        /// there is no owner. It then runs the same disabled, before-add and validation checks as a
        /// manual entry, with no barcode.
        /// </summary>
        private IResult<TransArticle> InternalCreateTransArticle
            (BLogic bl, TransItem owner, string articleCode, decimal manualPrice, bool showError, bool interactive = true)
        {
            if (string.IsNullOrEmpty(articleCode))
                return new ErrorResult<TransArticle>();
            DbArticle article;
            DbPrice[] prices;
            // The price date is the bookkeeping date when the system parameter says so; otherwise
            // it is the transaction date with the time dropped.
            bool articleAndPricesByCode = bl.DB.GetArticleAndPricesByCode(articleCode, owner ?? this, out article, out prices
                , bl.DB.SystemParameters.PriceChangeByBookkeepingDate ? this.BookkeepingDate : this.GetTransDate(bl).Date);

            if (articleAndPricesByCode)
            {
                if (bl.DEM.IsDisabledArticle(article))
                    return new ErrorResult<TransArticle>(Trl.T("Article has been disabled\n by function enabled-disabled articles"), true);
                BeforeAddArticleArgs beforeAddArticleArgs = bl.PM.BeforeAddArticle(article, EnterMode.Manually, null, this, owner);
                if (beforeAddArticleArgs.DiscardArticle)
                    return new ErrorResult<TransArticle>(beforeAddArticleArgs.FullMessage, false);
                ValidateArticleArgs validateArticleArgs = bl.PM.ValidateArticle(this, article, prices);
                prices = validateArticleArgs.Prices;
                if (validateArticleArgs.DiscardArticle)
                    return new ErrorResult<TransArticle>(validateArticleArgs.FullMessage, false);
                string resultMessage;
                var resultx =                 this.InternalCreateTransArticle(bl, owner, article, prices, manualPrice, null, interactive, out resultMessage);
                // Any failure of the final creation is reported as "not found" for this code, and
                // showError is passed along with that error.
                if (resultx.IsSuccessful)
                    return resultx;
                return new ErrorResult<TransArticle>(Trl.T("Article with Code={0} not found", articleCode), showError);
            }
            // A code that cannot be loaded returns an empty error with no message.
            return new ErrorResult<TransArticle>();
        }

    }
}
