/*
 * Models one course slot of a menu inside a transaction, which is filled either with a fixed
 * article or with articles the operator picks from popup layers, and exposes it to the promotion
 * engine. The interop region only forwards the Promotion.Interop.IItem and IMenuItem members to
 * the inherited TransItem members. SpecifyLaterItems is the entry point: it creates the fixed
 * article, or opens popups through ProcessPopup until the slot's quantity is reached. Chosen
 * articles go through AddArticle, which copies the owning menu's causal, selection and VAT
 * settings and lets plug-ins veto them; ProcessSecondaryItems then attaches each article's
 * additions. GetUnspecifiedQuantity and GetItemsQuantity drive those loops, and the price methods
 * and DistributeAmount split the menu price over the chosen articles.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using System.Linq;
using QUAVORIX.Promotion.Interop;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Depends on being owned by a TransMenu (see OwnerMenu) and on Data being set, because almost
    /// every method reads the owner's quantity and the slot's configuration.
    /// </summary>
    public class TransMenuItem : TransItem, Promotion.Interop.IMenuItem
    {
        /// <summary>
        /// Slot configuration read throughout: a non-zero ArticleID makes the slot fixed, otherwise
        /// PopupID, PopupMinQuantity and PopupMaxQuantity drive the popup selection; UomUnitID,
        /// CourseID, PriceType and Price are applied to the articles chosen.
        /// </summary>
        public DbMenuItem Data;


        #region IMenuItem

        /// <summary>
        /// The members in this region are explicit interface implementations that forward to the
        /// TransItem members; every object source argument is cast directly to BLogic and every
        /// IItem to TransItem, so passing another type throws InvalidCastException.
        /// </summary>
        long Promotion.Interop.IItem.ID
        {
            get { return ID; }
        }
        string Promotion.Interop.IItem.GetDescription(object source)
        {
            return GetDescription((BLogic)source);
        }
        int Promotion.Interop.IItem.ItemType
        {
            get { return (int)ItemType; }
        }
        int Promotion.Interop.IItem.Entered
        {
            get { return (int)Entered; }
            set { Entered = (EnterMode)value; }
        }
        int Promotion.Interop.IItem.Positioning
        {
            get { return (int)Positioning; }
        }
        Promotion.Interop.IItem Promotion.Interop.IItem.Owner
        {
            get { return Owner; }
            set { Owner = (TransItem)value; }
        }
        string Promotion.Interop.IItem.SeatNumber
        {
            get { return SeatNumber; }
            set { SeatNumber = value; }
        }
        Promotion.Interop.ITransaction Promotion.Interop.IItem.OwnerTransaction
        {
            get { return OwnerTransaction; }
        }
        int Promotion.Interop.IItem.SubItemsCount
        {
            get { return SubItemsCount; }
        }
        string Promotion.Interop.IItem.GetQuantityDescription(object source)
        {
            return GetQuantityDescription((BLogic)source);
        }

        DbMenuItem Promotion.Interop.IMenuItem.Data
        {
            get { return Data; }
        }
        List<Promotion.Interop.IItem> Promotion.Interop.IItem.GetItems()
        {
            // Returns every item from GetTransactionItems with the flag set to true, cast to the
            // interop type and copied into a new list.
            return GetTransactionItems<TransItem>(true).Cast<Promotion.Interop.IItem>().ToList();
        }
        List<Promotion.Interop.IArticle> Promotion.Interop.IItem.GetArticles(bool recursive)
        {
            return GetItems(TransItem.ItemTypes.TransArticle, recursive).Cast<Promotion.Interop.IArticle>().ToList();
        }
        List<Promotion.Interop.IArticleComment> Promotion.Interop.IItem.GetArticleComments(bool recursive)
        {
            return GetItems(TransItem.ItemTypes.TransArticleComment, recursive).Cast<Promotion.Interop.IArticleComment>().ToList();
        }
        List<Promotion.Interop.IPromotion> Promotion.Interop.IItem.GetPromotions(bool recursive)
        {
            return GetItems(TransItem.ItemTypes.TransPromotion, recursive).Cast<Promotion.Interop.IPromotion>().ToList();
        }
        List<Promotion.Interop.IMenu> Promotion.Interop.IItem.GetMenus(bool recursive)
        {
            return GetItems(TransItem.ItemTypes.TransMenu, recursive).Cast<Promotion.Interop.IMenu>().ToList();
        }
        List<Promotion.Interop.IMenuItem> Promotion.Interop.IItem.GetMenuItems(bool recursive)
        {
            return GetItems(TransItem.ItemTypes.TransMenuItem, recursive).Cast<Promotion.Interop.IMenuItem>().ToList();
        }
        int Promotion.Interop.IItem.GetIndexOf(Promotion.Interop.IItem item)
        {
            return IndexOf((TransItem)item);
        }
        bool Promotion.Interop.IItem.DeleteItem(object source, Promotion.Interop.IItem item, bool insertInDeletedItems)
        {
            return DeleteItem((BLogic)source, (TransItem)item, insertInDeletedItems);
        }
        bool Promotion.Interop.IItem.DeleteItemAt(object source, int index, bool insertInDeletedItems)
        {
            return DeleteItemAt((BLogic)source, index, insertInDeletedItems);
        }
        void Promotion.Interop.IItem.RemoveItem(Promotion.Interop.IItem item)
        {
            RemoveItem((TransItem)item);
        }
        void Promotion.Interop.IItem.InsertItem(object source, int index, Promotion.Interop.IItem item)
        {
            InsertItem((BLogic)source, index, (TransItem)item);
        }
        Promotion.Interop.IItem Promotion.Interop.IItem.GetItemAt(int index)
        {
            // Uses the inherited indexer, so an index outside 0..SubItemsCount-1 is handled by the
            // base class.
            return this[index];
        }
        Promotion.Interop.IDiscount Promotion.Interop.IItem.GetDiscount(long id)
        {
            // Yields null when the item with that id is not a discount, because of the as cast.
            return GetItem(id) as Promotion.Interop.IDiscount;
        }
        void Promotion.Interop.IItem.AddItem(object source, Promotion.Interop.IItem item)
        {
            AddItem((BLogic)source, (TransItem)item);
        }
        Promotion.Interop.IItem Promotion.Interop.IItem.GetACopy(object source, bool getSubItems)
        {
            return GetACopy((BLogic)source, getSubItems);
        }
        Promotion.Interop.IItem Promotion.Interop.IItem.GetACopy(object source, bool getSubItems, bool overwriteIDs, bool copyDependantItems)
        {
            return GetACopy((BLogic)source, getSubItems, overwriteIDs, copyDependantItems);
        }
        void Promotion.Interop.IItem.AddItemNoCheck(object source, Promotion.Interop.IItem item)
        {
            AddItemNoCheck((BLogic)source, (TransItem)item);
        }

        #endregion






        /// <summary>
        /// Always adds with the base's third argument set to false, then puts a newly added article
        /// on the slot's course when one is configured (CourseID greater than zero); other item
        /// types and CourseID zero or less leave the course untouched.
        /// </summary>
        public override void AddItem(BLogic bl, TransItem item)
        {
            base.AddItem(bl, item, false);
            if (Data.CourseID > 0 && item.ItemType == ItemTypes.TransArticle)
            {
                ((TransArticle)item).Course = bl.DB.GetCourseByID(Data.CourseID);
            }
        }

        /// <summary>
        /// A direct cast, so it throws if the owner is not a TransMenu and returns null when there
        /// is no owner.
        /// </summary>
        internal TransMenu OwnerMenu
        {
            get { return (TransMenu)Owner; }
        }

        /// <summary>
        /// Reports how many articles are still missing, with a separate singular text for exactly
        /// one; GetUnspecifiedQuantity is evaluated again for the plural text.
        /// </summary>
        public override string GetDescription(BLogic bl)
        {
            if (GetUnspecifiedQuantity(bl) == 1)
            {
                return Trl.T("1 article not yet specified");
            }
            else
            {
                return Trl.T("{0} articles not yet specified", GetUnspecifiedQuantity(bl));
            }
        }


        /// <summary>
        /// Every instance is tagged as a menu item here, so the instance constructor below inherits
        /// the tag through this().
        /// </summary>
        public TransMenuItem()
            : base()
        {
            ItemType = ItemTypes.TransMenuItem;
        }

        /// <summary>
        /// Init runs before Owner and Data are assigned, so code reached from Init cannot rely on
        /// either.
        /// </summary>
        public TransMenuItem(int itemID, int tillID, DbOperator dbOperator, int creationTillID, TransItem ownerMenu, DbMenuItem data)
            : this()
        {
            Init(itemID, tillID, dbOperator, creationTillID);
            Owner = ownerMenu;
            Data = data;
        }

        /// <summary>
        /// Forwards to the four-argument overload with firstSpecify false.
        /// </summary>
        public int SpecifyLaterItems(BLogic bl, bool onlyFixed, bool interactive = true)
        {
            return SpecifyLaterItems(bl, onlyFixed, false, interactive);
        }

        /// <summary>
        /// Forwards with forcingCompletition false.
        /// </summary>
        public int SpecifyLaterItems(BLogic bl, bool onlyFixed, bool firstSpecify, bool interactive = true)
        {
            return SpecifyLaterItems(bl, onlyFixed, false, firstSpecify, interactive);
        }

        /// <summary>
        /// Attaches the secondary items configured for the slot to an article just chosen: a fixed
        /// secondary article is added directly, while a secondary popup is shown once per whole
        /// unit of the article's quantity.
        /// </summary>
        internal void ProcessSecondaryItems(BLogic bl, TransArticle article, bool interactive = true)
        {
            foreach (DbMenuSecondaryItem item in bl.DB.GetMenuSecondaryItems(Data.ID))
            {
                if (item.ArticleID != 0)
                {
                    DbArticle secondaryArticle = bl.DB.GetArticleByID(item.ArticleID);
                    // A configured secondary article that is not an addition is reported (a
                    // warning when interactive, a trace otherwise) and skipped, and the remaining
                    // secondary items are still processed.
                    if (secondaryArticle != null && !secondaryArticle.IsAddition)
                    {
                        var errorMessage = Trl.T("Article {0} cannot be added as addition\nof article {1}", secondaryArticle.Description, article.GetDescription(bl));
                        if (interactive)
                        {
                            bl.MsgWarning(errorMessage);
                        }
                        else
                        {
                            Trace.Trc(errorMessage);
                        }
                        continue;
                    }
                    CreateArticleForMenu(bl, item.ArticleID, article);
                }
                else
                {
                    // Example: an article with quantity -3 opens the additions popup three times;
                    // a fractional quantity such as 2.5 opens it twice, because the loop stops
                    // after i reaches 2.
                    decimal popupCount = Math.Abs(article.GetSafeQuantity(bl));
                    for (int i = 1; i <= popupCount; i++)
                    {
                        bool breakSignal = false;
                        // Find if popup has auto close
                        DbPopupLayer popupLayer = bl.DB.GetPopupLayerByID(item.PopupID);

                        int returnValue;
                        // ProcessPopup returns -1 when the popup must be shown again (keys passed
                        // to BLogic, rejected articles, and so on), so it is reopened until a
                        // different code comes back.
                        do
                        {
                            // Called as an internal call with the article's ID as the key item, so
                            // additions and comments picked here are moved under that article.
                            returnValue = ProcessPopup(bl, item.PopupID, ref breakSignal, PopupContentsType.AdditionsAndComments, popupLayer.AutoClose, article.ID, true, interactive);
                        }
                        while (returnValue == -1);

                        // breakSignal is set, for example, when an addition takes over a counted
                        // article's whole quantity, which makes the remaining rounds unnecessary.
                        if (breakSignal)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a secondary article with the given owner article as parent and attaches it; it
        /// returns silently when there is no owner, when creation fails, or when an addition fails
        /// the allergen check.
        /// </summary>
        private void CreateArticleForMenu(BLogic bl, int articleID, TransArticle owner, bool interactive = true)
        {
            if (owner == null)
            {
                return;
            }
            TransArticle ta = OwnerTransaction.CreateTransArticle(bl, owner, articleID);
            if (ta == null)
            {
                return;
            }
            { // validate allergens, since this operation is not affected by the menu skeleton
                if (ta.Data.IsAddition && !owner.CheckAllergensUsed(bl, ta, OwnerTransaction, true, true, interactive).Item1)
                {
                    return;
                }
            }

            // Counted articles take the owner's quantity so the addition matches it, for example 3
            // portions give the addition a quantity of 3.
            if (ta.GetIsCountedArticle(bl))
            {
                ta.SetQuantity(bl, owner.GetSafeQuantity(bl));
            }

            owner.AddItem(bl, ta);
            // Copied after AddItem, so the owner's notification flag wins over whatever the new
            // article had.
            ta.IsNotification = owner.IsNotification;

            OwnerTransaction.ProcessArticlePopupLayers(bl, ta, OwnerTransaction);

            // The plug-in manager may reject the article after it was added; it is then deleted
            // without being recorded among deleted items.
            if (!bl.PM.AfterAddArticle(ta))
            {
                DeleteItem(bl, ta, false);
            }
        }

        /// <summary>
        /// Returns 1 unless the popup path runs, in which case it returns the result of the last
        /// ProcessPopup call; the fixed-article path is taken whenever Data.ArticleID is non-zero,
        /// and the popup path only when onlyFixed is false.
        /// </summary>
        public int SpecifyLaterItems(BLogic bl, bool onlyFixed, bool forcingCompletition, bool firstSpecify, bool interactive = true)
        {
            int returnValue = 1;
            if (Data.ArticleID != 0)
            {
                TransArticle article;
                // The fixed article is only created when something is still missing, so calling
                // this again on a complete slot does nothing.
                if (GetUnspecifiedQuantity(bl) != decimal.Zero)
                {
                    // The unit of measure is only meant for this one creation, and the finally
                    // block clears it even if CreateTransArticle throws, so it cannot leak into
                    // the next article.
                    OwnerTransaction.NextArticleUOM = bl.DB.GetUOMByID(Data.UomUnitID);

                    try
                    {
                        // When completion is being forced, the article is created with a zero
                        // quantity instead of the default one.
                        if (forcingCompletition)
                        {
                            article = OwnerTransaction.CreateTransArticle(bl, this, Data.ArticleID, decimal.Zero);
                        }
                        else
                        {
                            article = OwnerTransaction.CreateTransArticle(bl, this, Data.ArticleID);
                        }
                    }
                    finally
                    {
                        OwnerTransaction.NextArticleUOM = null;
                    }
                    // Secondary items are only processed once the fixed article has actually been
                    // added.
                    if (article == null || !AddArticleLaterItem(bl, article, onlyFixed, interactive))
                    {
                        return returnValue;
                    }

                    ProcessSecondaryItems(bl, article, interactive);
                }
            }
            else if (!onlyFixed)
            {
                // Refreshes the displayed transaction items before the first popup opens.
                bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);

                // Target number of selections; example: a menu quantity of -2 with
                // PopupMinQuantity 1 and PopupMaxQuantity 3 gives 2, or 6 on the first
                // specification.
                decimal maxIterationsItems = System.Math.Abs(OwnerMenu.GetQuantity(bl)) * Data.PopupMinQuantity;

                if (firstSpecify)
                {
                    maxIterationsItems = System.Math.Abs(OwnerMenu.GetQuantity(bl)) * Data.PopupMaxQuantity;
                }

                // The loop starts from the quantity already chosen, so a partly filled slot only
                // asks for the rest; the counter increments once per accepted popup result,
                // whatever quantity that popup added.
                for (decimal i = System.Math.Abs(GetItemsQuantity(bl)); i < maxIterationsItems; i++)
                {
                    bool breakSignal = false;
                    do
                    {
                        // Top-level popup call (internalCall false), so a plain close returns 1
                        // rather than -1.
                        returnValue = ProcessPopup(bl, Data.PopupID, ref breakSignal, PopupContentsType.OnlyArticles, false, 0, false, interactive);

                    }
                    while (returnValue == -1);

                    // On the first specification the operator may keep choosing up to the maximum,
                    // stopping early only through the break signal or when the maximum is reached
                    // exactly.
                    if (firstSpecify)
                    {
                        if (breakSignal)
                        {
                            break;
                        }

                        if (GetItemsQuantity(bl) == OwnerMenu.GetQuantity(bl) * Data.PopupMaxQuantity)
                        {
                            break;
                        }

                        continue;
                    }

                    // Outside the first specification the loop stops as soon as the minimum is
                    // covered.
                    if (breakSignal || GetUnspecifiedQuantity(bl) == decimal.Zero)
                    {
                        break;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Shows one popup layer and acts on the key pressed. It returns -1 when the caller should
        /// show the popup again, 4 when the popup cannot continue or should close (no visible keys,
        /// failed age check, auto close), 1 or 3 for later-item keys, or the value of a nested
        /// call; internalCall makes the default result -1 instead of 1, so plain keys keep an
        /// internal caller's loop going.
        /// </summary>
        public int ProcessPopup(BLogic bl, int popupID, ref bool doBreak, PopupContentsType popupContents, bool autoClose, long keyItemID, bool internalCall, bool interactive = true)
        {
            int returnValue = -1;

            if (!internalCall)
            {
                returnValue = 1;
            }

            PopupLayerParameters parameters = new PopupLayerParameters(popupID);
            parameters.KeyItemID = keyItemID;
            parameters.Modal = true;

            // The menu's description is shown in the popup header, replaced by the first
            // translation whose language hash matches the operator's language.
            parameters.AdditionaloptionalDescription = OwnerMenu.GetDescription(bl);
            if (OwnerMenu.Data != null && OwnerMenu.Data.Translations != null)
            {
                foreach (DbLanItem nameItem in OwnerMenu.Data.Translations)
                {
                    string OperatorTrl = Trl.GetOperatorLanguage();
                    if (nameItem.LanguageID == Trl.LanguageCodeToHash(OperatorTrl))
                    {
                        parameters.AdditionaloptionalDescription = nameItem.Description;

                        break;
                    }
                }
            }



            // Selects which key groups the popup shows for each content type; a value outside the
            // three cases leaves ShownKeys at its default.
            switch (popupContents)
            {
                case PopupContentsType.OnlyArticles:
                    parameters.ShownKeys = new PopupLayerKeyFilter[]{
                        new PopupLayerKeyFilter(
                            2, 0, bl.DB.CheckArticleAddition, PopupLayerKeyFilter.KeyRelevance.OnlyInUse),
                        new PopupLayerKeyFilter(
                            99,
                            PopupLayerKeyFilter.KeyRelevance.OnlyInUse),
                        new PopupLayerKeyFilter(
                            30, PopupLayerKeyFilter.KeyRelevance.OnlyInTransWithParameter),
                        new PopupLayerKeyFilter(
                            31, PopupLayerKeyFilter.KeyRelevance.IfAlsoDefinedPrecedentlyInRecursiveLayer),
                        new PopupLayerKeyFilter(
                            32, PopupLayerKeyFilter.KeyRelevance.IfAlsoDefinedPrecedentlyInRecursiveLayer),
                        new PopupLayerKeyFilter(
                            9, PopupLayerKeyFilter.KeyRelevance.IfAlsoDefinedPrecedentlyInRecursiveLayer),
                        new PopupLayerKeyFilter(
                            1, PopupLayerKeyFilter.KeyRelevance.IfAlsoDefinedPrecedentlyInRecursiveLayer),
                        new PopupLayerKeyFilter(
                            Utilities.Constants.FKeyBarcode, PopupLayerKeyFilter.KeyRelevance.OnlyInUse),
                        new PopupLayerKeyFilter(
                            126, PopupLayerKeyFilter.KeyRelevance.OnlyInTransWithParameter)};
                    break;
                case PopupContentsType.OnlyComments:
                    parameters.ShownKeys = new PopupLayerKeyFilter[]{
                        new PopupLayerKeyFilter(
                            29, PopupLayerKeyFilter.KeyRelevance.OnlyInUse),
                        new PopupLayerKeyFilter(
                            31, PopupLayerKeyFilter.KeyRelevance.IfAlsoDefinedPrecedentlyInRecursiveLayer),
                        new PopupLayerKeyFilter(
                            32, PopupLayerKeyFilter.KeyRelevance.IfAlsoDefinedPrecedentlyInRecursiveLayer),
                        new PopupLayerKeyFilter(
                            9, PopupLayerKeyFilter.KeyRelevance.IfAlsoDefinedPrecedentlyInRecursiveLayer),
                        new PopupLayerKeyFilter(
                            1, PopupLayerKeyFilter.KeyRelevance.IfAlsoDefinedPrecedentlyInRecursiveLayer)};
                    break;
                case PopupContentsType.AdditionsAndComments:
                    parameters.ShownKeys = new PopupLayerKeyFilter[]{
                        new PopupLayerKeyFilter(
                            2, 1, bl.DB.CheckArticleAddition, PopupLayerKeyFilter.KeyRelevance.OnlyInUse),
                        new PopupLayerKeyFilter(
                            31, PopupLayerKeyFilter.KeyRelevance.IfAlsoDefinedPrecedentlyInRecursiveLayer),
                        new PopupLayerKeyFilter(
                            32, PopupLayerKeyFilter.KeyRelevance.IfAlsoDefinedPrecedentlyInRecursiveLayer),
                        new PopupLayerKeyFilter(
                            29, PopupLayerKeyFilter.KeyRelevance.OnlyInUse),
                        new PopupLayerKeyFilter(
                            9, PopupLayerKeyFilter.KeyRelevance.IfAlsoDefinedPrecedentlyInRecursiveLayer),
                        new PopupLayerKeyFilter(
                            1, PopupLayerKeyFilter.KeyRelevance.IfAlsoDefinedPrecedentlyInRecursiveLayer),
                        new PopupLayerKeyFilter(
                            Utilities.Constants.FKeyBarcode, PopupLayerKeyFilter.KeyRelevance.OnlyInUse),
                        new PopupLayerKeyFilter(
                            126, PopupLayerKeyFilter.KeyRelevance.OnlyInTransWithParameter)};
                    break;
            }

            parameters.ObjectResultImplementation = BusinessLogic.AcceptArticlesInPopupImplementation.GetInstance(bl, popupID);
            KeyData pk;
            // The popup is reopened while it returns a key whose function code is zero; a null
            // result ends the loop.
            do
            {
                pk = (KeyData)bl.CoordinEvent(BLogic.BLogicEvents.OpenPopupLayer, parameters, null);
            }
            while (pk != null && pk.FunctionCode == 0);

            // A null key means the layer had no visible keys, so 4 is returned.
            if (pk == null)
            {
                var errorMessage = Trl.T("The key opened a popup layer with no visible keys inside.");
                if (interactive)
                {
                    bl.MsgWarning(errorMessage);
                }
                else
                {
                    Trace.Trc(errorMessage);
                }
                return 4;
            }

            // A scanned barcode that cannot be resolved inside the menu popup makes the caller
            // reopen the popup.
            if (pk.FunctionCode == Utilities.Constants.FKeyBarcode && !OwnerTransaction.AnalyzesBarcodeIntoMenuPopup(bl, ref pk, parameters))
            {
                return -1;
            }


            // In this branch every return path after the unit of measure is applied calls
            // ProcessUOMKey(0), so the slot's unit does not stay active for later keys.
            if (pk.FunctionCode == Constants.FKeyArticle)
            {
                // A plug-in that handles the key itself stops processing here and the popup is
                // shown again.
                if (bl.PM.BeforeKeyPress(pk))
                {
                    return -1;
                }

                if (Data.UomUnitID != 0)
                {
                    bl.ProcessUOMKey(Data.UomUnitID);
                }

                // Validate if we accept the article into the popup before entering in the create article method to record all inserted values in the popup
                DbArticle articleKey;
                DbPrice[] prices;
                // The article is looked up by code and priced at the bookkeeping date or the
                // transaction date, according to the system parameter, before anything is created,
                // so the quantity can be checked first.
                string artCode = bl.DB.GetArticleCodeByID(pk.FunctionParameter);
                bl.DB.GetArticleAndPricesByCode(artCode, this,
                    out articleKey, out prices, bl.DB.SystemParameters.PriceChangeByBookkeepingDate
                        ? OwnerTransaction.BookkeepingDate
                        : OwnerTransaction.GetTransDate(bl).Date);
                // Additions, and quantities not typed by the operator, are always accepted.
                var forceAdd = false;
                if (articleKey != null && articleKey.IsAddition)
                {
                    forceAdd = true;
                }
                else
                {
                    decimal bufferQty = 1;
                    if (bl.IsCurrentTransaction_NotNull() &&
                        bl.GetCurrentTransactionQuantityBuffer(out bufferQty, false) ==
                        Transaction.QuantityBufferStatus.NotSpecified)
                        forceAdd = true;
                    // Otherwise the typed quantity must fit either the unspecified quantity or the
                    // room left up to the maximum, with signs mirrored for negative menus;
                    // example: menu quantity 2, PopupMaxQuantity 3, 5 already chosen, typed 1,
                    // gives 3*2-5 = 1, which is at least 1, so it is accepted.
                    if (!forceAdd)
                        if (Math.Sign(OwnerMenu.GetQuantity(bl)) == 1 && GetUnspecifiedQuantity(bl) >= bufferQty ||
                            Math.Sign(OwnerMenu.GetQuantity(bl)) == -1 && GetUnspecifiedQuantity(bl) <= -bufferQty)
                        {
                            forceAdd = true;
                        }
                        else if (Math.Sign(OwnerMenu.GetQuantity(bl)) == 1 &&
                                    Data.PopupMaxQuantity * OwnerMenu.GetQuantity(bl) - GetItemsQuantity(bl) >=
                                    bufferQty ||
                                Math.Sign(OwnerMenu.GetQuantity(bl)) == -1 &&
                                Data.PopupMaxQuantity * OwnerMenu.GetQuantity(bl) - GetItemsQuantity(bl) <=
                                -bufferQty)
                        {
                            forceAdd = true;
                        }
                }

                if (forceAdd)
                {
                    TransArticle article = OwnerTransaction.CreateTransArticle(bl, this, pk.FunctionParameter);
                    if (article == null)
                    {
                        if (Data.UomUnitID != 0) bl.ProcessUOMKey(0);
                        return -1;
                    }
                    // An addition cannot be the first thing in the slot because there is no
                    // article for it to belong to.
                    if (article.Data.IsAddition && article.Owner.SubItemsCount == 0)
                    {
                        var errorMessage = Trl.T("The item selected is not an article.\nSelect an article before select an addition.");
                        bl.MsgWarning(errorMessage, !interactive);
                        if (Data.UomUnitID != 0) bl.ProcessUOMKey(0);
                        return -1;
                    }
                    // For a negative menu whose transaction does not keep negative quantities, the
                    // article's quantity is negated so its sign follows the menu.
                    if (OwnerMenu.GetQuantity(bl) < 0 && !OwnerTransaction.PersistentNegativeQuantity)
                    {
                        if (!article.GetIsCountedArticle(bl))
                        {
                            article.SetNotCountedQty(bl, -article.GetNotCountedQty(bl));
                        }
                        else
                        {
                            article.SetQuantity(bl, -article.GetQuantity(bl));
                        }
                    }

                    // When the customer's age check fails, a popup that has a close key is shown
                    // again (-1); one without such a key ends with 4.
                    if (article.GetSafeQuantity(bl) > 0 && bl.IsCurrentTransaction_NotNull() && !bl.IsCurrentTransactionCustomerAgeValid(article.Data))
                    {
                        if (Data.UomUnitID != 0) bl.ProcessUOMKey(0);
                        foreach (DbEnhancedKey key in bl.DB.GetEnhancedPopupLayerKeys(popupID))
                        {
                            if (key.FunctionNum == Constants.FKeyCloseItem || key.FunctionNum == Constants.FKeyCloseAll)
                            {
                                return -1;
                            }
                        }
                        return 4;
                    }
                    // When AddArticlePopup fails, the default result is returned: -1 for internal
                    // calls, 1 otherwise.
                    if (!AddArticlePopup(bl, article))
                    {
                        if (Data.UomUnitID != 0) bl.ProcessUOMKey(0);
                        return returnValue;
                    }
                    bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);
                    // An addition picked for a key item is copied under that item and the original
                    // is deleted from this slot and recorded among deleted items, so it ends up
                    // attached to the article rather than to the menu.
                    if (article.Data.IsAddition && keyItemID != 0)
                    {
                        var item = (TransArticle)GetItem(keyItemID);
                        var tmpArt = (TransArticle)article.GetACopy(bl, true);

                        // A counted key item with a quantity other than ±1 gives the addition its
                        // full quantity and sets doBreak, so ProcessSecondaryItems stops repeating
                        // the popup; example: a key item with quantity 3 gets one addition of 3
                        // instead of three popups.
                        if (item.GetIsCountedArticle(bl) && Math.Abs(item.GetQuantity(bl)) != 1)
                        {
                            tmpArt.SetQuantity(bl, item.GetQuantity(bl));
                            doBreak = true;
                        }

                        tmpArt.IsNotification = item.IsNotification;

                        item.AddItem(bl, tmpArt);
                        this.DeleteItem(bl, article, true);
                        article = tmpArt;
                        bl.RefreshTransactionItems();

                        if (autoClose)
                        {
                            returnValue = 4;
                        }
                    }

                    if (Data.UomUnitID != 0)
                    {
                        bl.ProcessUOMKey(0);
                    }
                    // Only non-additions get their own secondary items, which keeps additions from
                    // adding further additions.
                    if (!article.Data.IsAddition)
                    {
                        ProcessSecondaryItems(bl, article, interactive);
                    }
                }
                else
                {
                    // The quantity did not fit: status variables are cleared and -1 makes the
                    // popup reappear.
                    bl.ClearStatusVariables(OwnerTransaction);
                    var errorMessage = Trl.T("The inserted quantity is greater of not specify quantity.\nPlease insert a valid quantity.");
                    bl.MsgWarning(errorMessage, !interactive);
                    if (Data.UomUnitID != 0) bl.ProcessUOMKey(0);
                    returnValue = -1;
                }
            }
            else if (pk.FunctionCode == Constants.FKeySelectItem)
            {
                if (bl.PM.BeforeKeyPress(pk))
                {
                    return -1;
                }
                switch (pk.FunctionParameter)
                {
                    // Later item and later all return the parameter itself and set doBreak; later
                    // popup leaves the default result, which reopens the popup for internal
                    // callers.
                    case Constants.FKeyLaterItemParameter:      // 1
                        returnValue = pk.FunctionParameter;
                        doBreak = true;
                        Trace.Trc("Menu key : Later Item pressed");
                        break;
                    case Constants.FKeyLaterPopupParameter:     // 2
                        Trace.Trc("Menu key : Later Popup pressed");
                        break;
                    case Constants.FKeyLaterAllParameter:       // 3
                        returnValue = pk.FunctionParameter;
                        doBreak = true;
                        Trace.Trc("Menu Key : Later all - Skip menu pressed");
                        break;
                }
            }
            else if (pk.FunctionCode == Constants.FKeyCloseItem || pk.FunctionCode == Constants.FKeyCloseAll)
            {
                if (bl.PM.BeforeKeyPress(pk))
                {
                    return -1;
                }
                if (pk.FunctionCode == Constants.FKeyCloseItem)
                {
                    Trace.Trc("Menu Key : Close Popup pressed");
                }
                else if (pk.FunctionCode == Constants.FKeyCloseAll)
                {
                    Trace.Trc("Menu Key : Close all Popup pressed");
                }
                returnValue = 1;
            }
            else if (pk.FunctionCode == Constants.FKeyPopup)
            {
                if (bl.PM.BeforeKeyPress(pk))
                {
                    return -1;
                }
                // A nested popup is shown as a top-level call and its result is passed back
                // unchanged.
                returnValue = ProcessPopup(bl, pk.FunctionParameter, ref doBreak, PopupContentsType.OnlyArticles, false, 0, false, interactive);
            }
            else if (pk.FunctionCode == Constants.FKeyArticleComment)
            {
                // The comment goes onto the key item; without auto close the same popup is shown
                // again as an internal call, offering only comments for an addition and additions
                // and comments otherwise.
                OwnerMenu.ClearSelection(bl);
                OwnerTransaction.AddArticleComment(bl, pk.FunctionParameter, keyItemID);
                bl.RefreshTransactionItems();

                if (!autoClose)
                {
                    // GetItem is cast directly to TransArticle, so this branch expects keyItemID
                    // to name an article in this slot.
                    if (((TransArticle)GetItem(keyItemID)).Data.IsAddition)
                    {
                        returnValue = ProcessPopup(bl, popupID, ref doBreak, PopupContentsType.OnlyComments, false, keyItemID, true, interactive);
                    }
                    else
                    {
                        returnValue = ProcessPopup(bl, popupID, ref doBreak, PopupContentsType.AdditionsAndComments, false, keyItemID, true, interactive);
                    }
                }
                else
                {
                    returnValue = 4;
                }
            }
            else if (pk.FunctionCode == 9 || pk.FunctionCode == 1 || pk.FunctionCode == 126)
            {
                bl.ProcessKey(pk);
                returnValue = -1;
            }
            else
            {
                bl.ProcessKey(pk);
            }

            return returnValue;
        }

        /// <summary>
        /// Sums the total prices of direct child articles that count toward the price, through
        /// GetItemsPrice.
        /// </summary>
        public decimal GetRegularArticlesMenuPrice(BLogic bl) => GetItemsPrice(bl, OwnerMenu != null && OwnerMenu.Offered);

        /// <summary>
        /// Sums the total prices of the articles nested under the child articles, skipping deleted
        /// ones and ones that do not count toward the price.
        /// </summary>
        public decimal GetAdditionsContainersMenuPrice(BLogic bl)
        {
            decimal result = decimal.Zero;
            foreach (var parentArticle in AdditionsContainerArticles)
            {
                if (parentArticle.Deleted || !ConcursInPrice(parentArticle)) continue;
                result += parentArticle.GetTotalPrice(bl);
            }
            return result;
        }

        /// <summary>
        /// Full price of the direct child articles, using the slot's fixed price when configured.
        /// </summary>
        public decimal GetRegularArticlesFullPrice(BLogic bl) => GetFullPrice(bl, ChildrenArticles);

        /// <summary>
        /// Full price of the nested articles, always at their own calculated unit price, because
        /// useInLinePrices is false.
        /// </summary>
        public decimal GetAdditionsContainersFullPrice(BLogic bl) => GetFullPrice(bl, AdditionsContainerArticles, false);

        /// <summary>
        /// Spreads menuPrice over the slot's non-deleted, non-excluded articles in proportion to
        /// each line's calculated price. Both running totals are reduced after each line, so later
        /// lines are scaled against what is left; example: menuPrice 10, calculatedPrice 15, a line
        /// worth 5 gets 5*10/15 = 3.33 before rounding to the cent factor, then calculatedPrice
        /// becomes 10.
        /// </summary>
        internal void DistributeAmount(BLogic bl, ref decimal menuPrice, ref decimal calculatedPrice)
        {
            for (var iCounter = 0; iCounter < SubItemsCount; iCounter++)
            {
                var article = (TransArticle)this[iCounter];
                if (article.Deleted || article.Excluded) continue;

                decimal unitPrice;
                if (Data.PriceType == DbMenuItem.Prices.Fixed)
                {
                    unitPrice = Data.Price;
                }
                else
                {
                    unitPrice = article.CalculateUnitPrice(bl);
                }

                decimal lineCalculatedPrice;
                if (!article.GetIsCountedArticle(bl))
                {
                    lineCalculatedPrice = bl.Round(unitPrice * article.GetNotCountedQty(bl));
                }
                else
                {
                    lineCalculatedPrice = unitPrice * article.GetQuantity(bl);
                }

                // A zero line or a zero remaining total gives the article a zero menu price, which
                // also avoids dividing by zero.
                if (lineCalculatedPrice == 0 || calculatedPrice == 0)
                {
                    article.SetMenuPrice(0);
                }
                else
                {
                    var lineMenuPrice = Util.Round(lineCalculatedPrice * menuPrice / calculatedPrice, bl.CentFactor);
                    if (!article.GetIsCountedArticle(bl))
                    {
                        // The line amount is turned back into a unit price by dividing by the
                        // weight or the count.
                        article.SetMenuPrice(Util.Round(lineMenuPrice / article.GetNotCountedQty(bl), bl.CentFactor));
                    }
                    else
                    {
                        article.SetMenuPrice(Util.Round(lineMenuPrice / article.GetQuantity(bl), bl.CentFactor));
                    }
                }
                calculatedPrice = calculatedPrice - lineCalculatedPrice;
                menuPrice = menuPrice - article.GetTotalPrice(bl);
            }
        }

        [Obsolete("Please, use RegularArticlesPrice")]
        public decimal GetItemsPrice(BLogic bl, bool includeOfferedItems)
        {
            decimal result = decimal.Zero;
            foreach (var item in ChildrenArticles) 
            { 
                if (item.Deleted || !ConcursInPrice(item)) continue; 
                result += item.GetTotalPrice(bl); 
            }
            return result;
        }

        [Obsolete("Please, use RegularArticlesFullPrice")]
        public decimal GetItemsFullPrice(BLogic bl) => GetFullPrice(bl, ChildrenArticles);

        /// <summary>
        /// Unit price times quantity for each article that counts; weighed lines are rounded one by
        /// one with bl.Round, while counted lines are added without rounding.
        /// </summary>
        private decimal GetFullPrice(BLogic bl, IEnumerable<TransArticle> articles, bool useInLinePrices = true)
        {
            decimal result = decimal.Zero;
            foreach (var item in articles)
            {
                if (item.Deleted || !ConcursInPrice(item)) continue;
                decimal unitPrice;
                if (Data.PriceType == DbMenuItem.Prices.Fixed && useInLinePrices)
                {
                    unitPrice = Data.Price;
                }
                else
                {
                    unitPrice = item.CalculateUnitPrice(bl);
                }
                if (!item.GetIsCountedArticle(bl))
                {
                    result += bl.Round(unitPrice * item.GetNotCountedQty(bl));
                }
                else
                {
                    result += unitPrice * item.GetQuantity(bl);
                }
            }
            return result;
        }

        /// <summary>
        /// An excluded article still counts when both it and its owning menu are offered.
        /// </summary>
        private bool ConcursInPrice(TransArticle article) => article != null && (!article.Excluded || (article.Offered && OwnerMenu != null && OwnerMenu.Offered));

        [Obsolete("Why did we need this? I would ditch it, and use RegularArticlesPrice")]
        public decimal GetItemsPrice(BLogic bl) => GetItemsPrice(bl, false);

        /// <summary>
        /// Direct child articles, read with the flag set to false.
        /// </summary>
        private IEnumerable<TransArticle> ChildrenArticles => GetTransactionItems<TransArticle>(false);

        /// <summary>
        /// Articles found under each direct child article, read with the flag set to true.
        /// </summary>
        private IEnumerable<TransArticle> NephewsArticles => ChildrenArticles.SelectMany(
            parentArticle => parentArticle.GetTransactionItems<TransArticle>(true).Cast<TransArticle>());

        public IEnumerable<TransArticle> AdditionsContainerArticles => NephewsArticles; // Kept for retro-compatibility

        /// <summary>
        /// Quantity chosen so far, in the slot's units: weighed articles count their forced weight
        /// factor, or the absolute quantity when that factor is zero, added or subtracted according
        /// to the menu's sign, while counted articles add their units. Discarded articles are
        /// skipped when neither the transaction nor the article's menu has a causal.
        /// </summary>
        public decimal GetItemsQuantity(BLogic bl)
        {
            decimal result = decimal.Zero;

            foreach (TransArticle item in GetItems(ItemTypes.TransArticle, false))
            {
                bool deleteAndDiscard = false;
                if (item.Discarded && item.OwnerTransaction.ArticleCausal == null && item.OwnerMenu.ArticleCausal == null)
                {
                    deleteAndDiscard = true;
                }
                if (!item.Deleted && !deleteAndDiscard)
                {
                    // With a menu quantity of zero, weighed articles fall through to
                    // GetQuantityOfUnits as well.
                    if (!item.GetIsCountedArticle(bl) && OwnerMenu.GetQuantity(bl) > 0)
                    {
                        result += item.GetForcedWeightFactor(bl) != 0 ? item.GetForcedWeightFactor(bl) : Math.Abs(item.GetSafeQuantity(bl));
                    }
                    else if (!item.GetIsCountedArticle(bl) && OwnerMenu.GetQuantity(bl) < 0)
                    {
                        result -= item.GetForcedWeightFactor(bl) != 0 ? item.GetForcedWeightFactor(bl) : Math.Abs(item.GetSafeQuantity(bl));
                    }
                    else
                    {
                        result += item.GetQuantityOfUnits(bl);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sums only counted articles with their signed quantities; here a discarded article is
        /// skipped when the transaction has no causal, whatever the menu's causal.
        /// </summary>
        public decimal GetItemsQuantityNoWeight(BLogic bl)
        {
            decimal result = decimal.Zero;

            foreach (TransArticle item in GetItems(ItemTypes.TransArticle, false))
            {
                bool deleteAndDiscard = false;
                if (item.Discarded && item.OwnerTransaction.ArticleCausal == null)
                {
                    deleteAndDiscard = true;
                }
                if (!item.Deleted && !deleteAndDiscard)
                {
                    if (item.GetIsCountedArticle(bl))
                    {
                        result += item.GetQuantity(bl);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A deleted menu counts as fully specified, so it is not asked for further choices.
        /// </summary>
        public bool GetFullySpecified(BLogic bl) => OwnerMenu.Deleted || GetUnspecifiedQuantity(bl) == 0;

        /// <summary>
        /// How many units are still to be chosen, with the menu's sign. A fractional menu quantity
        /// such as 1.5 always gives zero. A fixed article needs one unit per menu unit: menu 3,
        /// chosen 1, gives 2.
        /// </summary>
        public decimal GetUnspecifiedQuantity(BLogic bl)
        {
            decimal checkFloat = Math.Abs(OwnerMenu.GetQuantity(bl));

            if (checkFloat - Math.Floor(checkFloat) > 0)
                return decimal.Zero;

            if (Data.ArticleID != 0 && Data.ArticleID != bl.DB.SystemParameters.IncompleteMenuArticleID)
            {
                return OwnerMenu.GetQuantity(bl) - GetItemsQuantity(bl);
            }

            // Popup slots need PopupMinQuantity per menu unit; overshooting the minimum still
            // gives zero while staying under the maximum. Example: menu 2, minimum 1, maximum 3,
            // chosen 4: result -2, and 2 < 6, so 0; with 9 chosen the -7 is returned.
            decimal result = OwnerMenu.GetQuantity(bl) * Data.PopupMinQuantity - GetItemsQuantity(bl);
            if (Math.Sign(OwnerMenu.GetQuantity(bl)) * result < 0 && Math.Abs(result) < Math.Abs(OwnerMenu.GetQuantity(bl) * Data.PopupMaxQuantity))
            {
                return decimal.Zero;
            }
            return result;
        }

        /// <summary>
        /// Popup choices keep the quantity the operator typed.
        /// </summary>
        private bool AddArticlePopup(BLogic bl, TransArticle article)
        {
            return AddArticle(bl, article, true, false);
        }

        /// <summary>
        /// Later items take the unspecified quantity when counted.
        /// </summary>
        private bool AddArticleLaterItem(BLogic bl, TransArticle article, bool onlyFixed, bool interactive)
        {
            return AddArticle(bl, article, false, onlyFixed, interactive);
        }

        /// <summary>
        /// Validates allergens, then copies the owning menu's causal, selection and VAT rules onto
        /// the article, adds it, lets the plug-in manager veto it (the article is then deleted and
        /// false returned), and for weighed articles asks again for the slot's remaining items.
        /// </summary>
        private bool AddArticle(BLogic bl, TransArticle article, bool fromPopup, bool onlyFixed, bool interactive = true)
        {
            if (article == null)
            {
                return false;
            }

            var wasAllergenicError = !article.CheckAllergensUsed(bl, article, OwnerTransaction, false, true, interactive).Item1;
            if (wasAllergenicError) // Then, we know there is an error (allergens not allowed, pick not the right menu category, or missing from recipe)
            {
                return false;
            }

            if (!fromPopup && article.GetIsCountedArticle(bl))
            {
                article.SetQuantity(bl, GetUnspecifiedQuantity(bl));
            }

            if (OwnerMenu.ArticleCausal != null)
            {
                article.SetArticleCausal(bl, OwnerMenu.ArticleCausal);
            }
            if (OwnerMenu.Selected)
                article.Selected = true;

            // The menu's forced VAT index takes priority over the transaction's default for new
            // articles.
            if (OwnerMenu.ForcedVATIndex != 0)
            {
                article.ForcedVATIndex = OwnerMenu.ForcedVATIndex;
            }
            else if (OwnerTransaction.NewArticlesForcedVATIndex != 0)
            {
                article.ForcedVATIndex = OwnerTransaction.NewArticlesForcedVATIndex;
            }
            // For additive menus, the transaction's VAT recalculation settings are also applied to
            // the article.
            if (OwnerMenu.Data.PriceType == DbMenu.Prices.Additive && OwnerTransaction.NewArticlesRecalcOriginalVATIndex != 0)
            {
                article.RecalcOriginalVATIndex = OwnerTransaction.NewArticlesRecalcOriginalVATIndex;
                article.ForceVatID(OwnerTransaction.NewArticlesForcedVATID);
            }

            // Goes through the AddItem override, so the slot's course is applied to the article.
            AddItem(bl, article);

            OwnerTransaction.ProcessArticlePopupLayers(bl, article, OwnerTransaction);

            if (!bl.PM.AfterAddArticle(article))
            {
                DeleteItem(bl, article, false);
                return false;
            }

            // A weighed article may not cover the whole slot, so the remaining choices are asked
            // for straight away.
            if (!article.GetIsCountedArticle(bl))
            {
                SpecifyLaterItems(bl, onlyFixed, false, interactive);
            }

            if (!article.GetIsCountedArticle(bl))
            {
                Trace.Trc("Added menu article: '{0}' with Code '{1}'. {2}", article.GetDescription(bl), article.Data.Code, article.GetQuantityDescription(bl));
            }
            else
            {
                Trace.Trc("Added menu article: '{0}' with Code '{1}' and Quantity '{2}'", article.Data.Description, article.Data.Code, article.GetSafeQuantity(bl));
            }
            return true;
        }

        /// <summary>
        /// The plug-in manager decides first; when it gives no answer, the basic check must pass
        /// and both slots must share the same configuration ID, be fully specified, have no
        /// unspecified quantity and have sub-articles that can be joined.
        /// </summary>
        public override bool IsPrintJoinable(BLogic bl, TransItem otherItem)
        {
            var check = bl.PM.BeforeIsPrintJoinable(this, otherItem);
            if (!check.HasValue)
            {
                check = IsBasicallyPrintJoinable(bl, otherItem);
                if (check.Value)
                {
                    var other = (TransMenuItem)otherItem;
                    check = new[]
                        {
                            Data.ID == other.Data.ID,
                            GetFullySpecified(bl) && other.GetFullySpecified(bl),
                            GetUnspecifiedQuantity(bl) == 0 && other.GetUnspecifiedQuantity(bl) == 0,
                            AreSubArticlesPrintJoinable(bl, other)
                        }.All(x => x)
                            ? check
                            : new bool?(false);
                }
            }
            return check.Value;
        }

        /// <summary>
        /// Two menu items that are both not printable always join, without comparing their
        /// sub-articles.
        /// </summary>
        protected override bool AreSubArticlesPrintJoinable(BLogic bl, TransItem other) => ThisAndOtherAreNotPrintableMenuItems(other) || base.AreSubArticlesPrintJoinable(bl, other);

        /// <summary>
        /// A custom join by the plug-in manager replaces the standard join.
        /// </summary>
        public override void JoinForPrint(BLogic bl, TransItem otherItem)
        {
            if (bl.PM.PerformCustomJoinForPrint(this, otherItem)) return;

            JoinSubItemsForPrint(bl, otherItem);
        }

        /// <summary>
        /// When both menu items are not printable, every sub-item of the other is moved here;
        /// otherwise the generic article join is used.
        /// </summary>
        public override void JoinSubItemsForPrint(BLogic bl, TransItem otherMenuItem = null)
        {
            var check = bl.PM.PerformCustomJoinSubitemsForPrint(this, otherMenuItem);
            if (check) return;

            // Move everything in otherMenuItem to  the other parent
            if (ThisAndOtherAreNotPrintableMenuItems(otherMenuItem))
            {
                for (int i = 0; i < otherMenuItem.SubItemsCount; i++)
                {
                    AddItemNoCheck(bl, otherMenuItem[i]);
                    // After a successful delete the index is stepped back, so the item now at that
                    // position is moved too; example: moving index 0 brings i back to -1 and then
                    // to 0.
                    if (otherMenuItem.DeleteItemAt(bl, i, false)) i--;
                }
                return;
            }

            TransItem.JoinSubItemsForPrint<TransArticle>(bl, this, otherMenuItem);
        }

        /// <summary>
        /// True only when this item and the other are both menu items that are not printable.
        /// </summary>
        internal bool ThisAndOtherAreNotPrintableMenuItems(TransItem other)
        {
            if (!IsPrintable && other is TransMenuItem)
                return !((TransMenuItem)other).IsPrintable;
            return false;
        }

        /// <summary>
        /// Follows the owning menu's detailed-print flag.
        /// </summary>
        public bool IsPrintable => OwnerMenu.IsDetailedPrint;

        /// <summary>
        /// Chooses which key groups ProcessPopup shows: article keys for slot choices, comment
        /// keys, or additions and comments for a chosen article.
        /// </summary>
        public enum PopupContentsType
        {
            OnlyArticles,
            OnlyComments,
            AdditionsAndComments
        }
    }
}
