using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class TransMenu
    {
        /// <summary>
        /// Rounding rest added to the menu price when the articles' menu prices do not sum up exactly.
        /// </summary>
        public decimal OverpriceCorrection;

        int forcedVATID;
        decimal? originalVatPercent;

        public int ForcedVATID
        {
            get { return forcedVATID; }
            set
            {
                forcedVATID = value;
                foreach (TransArticle article in Articles)
                {
                    article.ForceVatID(value);
                }
            }
        }

        public decimal OriginalVatPercent
        {
            get { return originalVatPercent ?? decimal.Zero; }
            set { originalVatPercent = value; }
        }

        /// <summary>
        /// All articles held by the menu's slots, additions included.
        /// </summary>
        public IEnumerable<TransArticle> Articles => GetTransactionItems<TransArticle>(true);

        /// <summary>
        /// Menus priced by the menu spread their price over the articles.
        /// </summary>
        public bool MayModifyArticlePrices => Data != null && Data.MayApplyMenuPriceToArticles;

        public void SetArticlesPrice(BLogic bl) => DistributeMenuPrice(bl);

        public decimal GetRegularArticlesFullPrice(BLogic bl) => GetTransactionItems<TransMenuItem>(false).Sum(slot => slot.GetRegularArticlesFullPrice(bl));

        /// <summary>
        /// Sets the menu quantity alone, without scaling the articles or asking the plug-ins (the
        /// articles are already set by the caller).
        /// </summary>
        public void ForceQuantity(BLogic bl, decimal value)
        {
            quantity = value;
        }

        /// <summary>
        /// Only a complete menu moves part of its quantity: a whole quantity, every article with the
        /// menu's quantity, no additions.
        /// </summary>
        public bool CanBePartiallySplitted(BLogic bl, decimal quantityToMove) => quantityToMove == decimal.Truncate(quantityToMove)
            && Articles.All(a => !a.IsAddition && a.GetQuantity(bl) == quantity);

        /// <summary>
        /// Gives a complete menu and each of its articles the same whole quantity.
        /// </summary>
        public void ForceIntegerQuantity(BLogic bl, decimal value)
        {
            foreach (TransMenuItem slot in GetTransactionItems<TransMenuItem>(false))
            {
                foreach (TransArticle article in slot.GetTransactionItems<TransArticle>(false))
                {
                    article.SetQuantity(bl, value);
                }
            }
            quantity = value;
        }

        public decimal GetDiscountExcept(TransDiscount excluded) => this.GetDiscountedAmountExcept(excluded);

        /// <summary>
        /// Asks every slot for its articles still to choose; false when the operator left some open.
        /// </summary>
        public bool SpecifyLaterItems(BLogic bl, bool onlyFixed, bool firstSpecify, bool interactive = true)
        {
            foreach (TransMenuItem slot in GetTransactionItems<TransMenuItem>(false))
            {
                slot.SpecifyLaterItems(bl, onlyFixed, firstSpecify, interactive);
            }
            DistributeMenuPrice(bl);
            return onlyFixed || GetFullySpecified(bl);
        }

        /// <summary>
        /// True when the menu's articles are only the filler article of incomplete menus.
        /// </summary>
        public bool GetFullyFillerSpecified(int fillerArticleID)
        {
            List<TransArticle> articles = Articles.Where(a => !a.Deleted && a.Data != null).ToList();
            return fillerArticleID != 0 && articles.Count > 0 && articles.All(a => a.Data.ID == fillerArticleID);
        }

        /// <summary>
        /// Checks the customer's age for every article of the menu.
        /// </summary>
        public bool InspectMenuForCheckAge(BLogic bl, Transaction transaction)
        {
            foreach (TransArticle article in Articles)
            {
                if (article.Data != null && !bl.IsCustomerAgeValid(article.Data, ref transaction.CurrentCustomerAge, ref transaction.MaxCheckAgeResult, transaction.GetCurrentCustomerBirthDate(bl)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The menu's block type says in which contexts it must stay whole.
        /// </summary>
        public bool CanDeconstruct(DbMenu.DeconstructionContext context, DbMenu.DeconstructionMenuBlockType blockType)
        {
            bool byFunctions = context == DbMenu.DeconstructionContext.FunctionKeys;
            bool byPromotions = context == DbMenu.DeconstructionContext.PromotionEngine;
            switch (blockType)
            {
                case DbMenu.DeconstructionMenuBlockType.BlockByFunctionsOnly:
                    return !byFunctions;
                case DbMenu.DeconstructionMenuBlockType.BlockByPromotionsOnly:
                    return !byPromotions;
                case DbMenu.DeconstructionMenuBlockType.BlockByFunctionsAndPromotions:
                    return !byFunctions && !byPromotions;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Takes the articles out of the menu, each keeping the price it had in it, and removes the
        /// menu from its owner. The caller places the returned articles.
        /// </summary>
        public List<TransArticle> Deconstruct(BLogic bl)
        {
            List<TransArticle> result = new List<TransArticle>();
            foreach (TransMenuItem slot in GetTransactionItems<TransMenuItem>(false))
            {
                foreach (TransArticle article in slot.GetTransactionItems<TransArticle>(false))
                {
                    if (article.Deleted)
                    {
                        continue;
                    }
                    bool menuPriced = article.ShouldDelegateUnitPriceCalculationToMenu;
                    decimal unitPrice = article.GetUnitPrice(bl);
                    slot.RemoveItem(article);
                    article.Owner = null;
                    if (menuPriced)
                    {
                        article.SetUnitPrice(unitPrice);
                    }
                    if (articleCausal != null)
                    {
                        article.SetArticleCausal(bl, articleCausal);
                    }
                    article.GeneratedByMenuDeconstruction = true;
                    result.Add(article);
                }
            }
            Owner?.DeleteItem(bl, this, false);
            return result;
        }
    }
}
