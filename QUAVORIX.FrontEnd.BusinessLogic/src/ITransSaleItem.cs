/*
 * Contract for a saleable transaction item. It covers code and description, quantity, pricelevel,
 * VAT, price, discounts and promotions, and the offered, discarded, deleted and excluded states.
 * It also covers the causal, the supervisor, concept store compatibility and government subsidies.
 * Most computed values are methods that take the BLogic instance, while stored flags and values
 * are plain properties.
 */
using System.Collections.Generic;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.Promotion.Interop;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public interface ITransSaleItem
    {
        #region Code / Description
        string Code { get; }

        string GetDescription(BLogic bl);
        #endregion

        #region Quantity

        decimal OriginalQuantity { get; set; }          // converting articles case      

        decimal GetQuantity(BLogic bl);

        void SetQuantity(BLogic bl, decimal value);

        string GetQuantityDescriptionNoUnitPrice(BLogic bl);
        #endregion

        #region Price and VAT / Pricelevel

        DbPricelevel GetPricelevel(BLogic bl);

        /// <summary>
        /// Read-only here; it changes only through SetForcedPricelevelID, which needs the BLogic.
        /// </summary>
        int ForcedPricelevelID { get; } 

        void SetForcedPricelevelID(BLogic bl, int value);                // forced pricelevel of the item

        /// <summary>
        /// When the new pricelevel is not compliant, the reason comes back through errMessage.
        /// </summary>
        bool IsCompliantPricelevel(BLogic bl, DbPricelevel newPricelevel, out string errMessage);

        void MutableDropPrice(int pricelevelId);

        #endregion

        #region Vat
        decimal GetVatPercent(BLogic bl);

        int GetVatID(BLogic bl);

        /// <summary>
        /// In vada, it is possible to force some articles (normally deposit articles) to a status in which
        /// their VAT is not determined by their article group, which may also combine different VATs.
        /// </summary>
        int ForcedVATIndex { get; set; }

        #endregion

        #region Price
        bool GetIsPriceValid(BLogic bl);

        decimal GetUnitPrice(BLogic bl);

        decimal GetTotalPrice(BLogic bl);

        void SetTotalPrice(decimal value);

        bool ManualPrice { get; }

        decimal GetMenuPrice(BLogic bl);

        void SetMenuPrice(decimal value);

        /// <summary>
        /// Like MutableDropPrice, this acts on the price of one pricelevel ID.
        /// </summary>
        void MutableSetPrice(BLogic bl, int pricelevelId, decimal price);

        bool RefreshPrices(BLogic bl, bool forceRefresh);

        /// <summary>
        /// This overload takes explicit pricelevel and shop IDs.
        /// </summary>
        bool RefreshPrices(BLogic bl, int pricelevelId, int shopId, bool forceRefresh);

        decimal CalculateUnitPrice(BLogic bl);

        decimal GetTotalDiscountedPrice(BLogic bl);
        #endregion

        #region Discount
        bool DiscountsAllowed { get; }

        decimal Discount { get; }

        decimal GetPromotionDiscount(BLogic bl);

        DiscountsSupplementsBehaviour DiscountSupplementBehaviour { get; set; }

        List<DiscountValue> DiscountValues { get; set; }

        /// <summary>
        /// keepFirstLevelPromotions defaults to false.
        /// </summary>
        void ClearDiscountValues(bool onlyPromotions, bool keepFirstLevelPromotions = false);

        List<PromotionValue> PromotionValues { get; set; }
        #endregion

        #region Offered / Discarded
        bool Discarded { get; }

        bool Offered { get; }

        decimal GetOfferedAmount(BLogic bl);
        #endregion

        #region Causal
        
        ArticleCausalData ArticleCausal { get; }

        /// <summary>
        /// ArticleCausal is read-only, so the causal changes only through this method with the
        /// BLogic.
        /// </summary>
        void SetArticleCausal(BLogic bl, ArticleCausalData value);

        #endregion

        #region Deleted
        bool Deleted { get; }

        int DeleteOperatorID { get; }

        /// <summary>
        /// DeleteOperatorID is read-only, so it is set only through this method with the BLogic.
        /// </summary>
        void SetDeleteOperatorID(BLogic bl, int value);

        bool DeletedInThisSession { get; }

        #endregion

        #region Excluded
        bool Excluded { get; }

        /// <summary>
        /// Unlike Excluded, this flag is settable.
        /// </summary>
        bool ExcludedFromPromotions { get; set; }
        #endregion

        /// <summary>
        /// Both readable and settable, unlike DeleteOperatorID.
        /// </summary>
        int SupervisorID
        {
            get; set;
        }

        #region ConceptStore
        /// <param name="conceptStoreId">ID del concept store della transazione. NULL se non applicabile.</param>
        bool HasCompatibleConceptStore(int? conceptStoreId);
        #endregion

        #region Govern subsidies
        bool Subsidized { get; set; }

        /// <summary>
        /// The subsidizable amount is computed through the BLogic, while the Subsidized flag and
        /// SubsidizedAmount are stored settable values.
        /// </summary>
        decimal GetSubsidizableAmount(BLogic bl);

        decimal SubsidizedAmount { get; set; }
        #endregion
    }
}
