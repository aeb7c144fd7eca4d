using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Record of menus, unique on Code together with VisibilityCriteriaID, so one code may exist
    /// once per visibility criterion.
    /// </summary>
    [DbTable("menus")]
    [SerializationMap("DbMenu-84e271a9-1775-45bb-8709-c5b9e5de6f48")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenu")]
    public class DbMenu : LocalDBClassBase
    {
        /// <summary>
        /// Database ID; this is the value matched against ArticleIDsABCs in the ABC group filters.
        /// </summary>
        [DbField("id")]
        public int ID;

        /// <summary>
        /// Unique code of the menu (screen)
        /// </summary>
        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;

        /// <summary>
        /// Description of the depicted screen.
        /// </summary>
        [DbField("description")]
        public string Description;

        /// <summary>
        /// How are items calculated to sell (Manual = 0, pricelevel = 1, article = 2)
        /// FromMenuPrice implementation differs if its not converted to FromMenuPriceAlways.
        ///
        /// FromMenuPrice: MSRP (Manufacturer Suggested Retail Price) not applied that means prices per menu items aren’t used until there is a special value set in the menu_prices table.
        ///                If no price is defined in the menu_items and even in the menu_prices then the article price is applied
        /// FromMenuPriceAlways:     MSRP is applied and takes priority over menu_prices And article_prices.
        ///
        /// </summary>
        [DbField("menu_type")]
        public Prices PriceType;
        /// <summary>
        /// True for FromMenuPrice (1) and FromMenuPriceAlways (3), false for FromArticlePrice (2)
        /// and for 0 or any unmapped value.
        /// </summary>
        public bool MayApplyMenuPriceToArticles => PriceType == Prices.FromMenuPrice ||
                                                   PriceType == Prices.FromMenuPriceAlways;

        /// <summary>
        /// Special validity (e.g. 'weekend only')
        /// </summary>
        [DbField("visibility_criteria_id", IsUniqueKeyMember = true)]
        public int VisibilityCriteriaID;

        /// <summary>
        /// Deprecated.
        /// </summary>
        [DbField("print_details")]
        public bool PrintDetails;

        /// <summary>
        /// Used if menu_type is set to "Pricelevel" (1) to pull the this value
        /// </summary>
        [DbField("pricelevel_id", Nullable = true, NullValue = 0)]
        public int PricelevelID;

        /// <summary>
        /// This parameter deprecated.
        ///  If a menu is replacing can not execute the Articles, which contains this eg. snacks or accompaniment
        /// </summary>
        [DbField("no_service")]
        public bool ExcludedFromService;

        /// <summary>
        /// Prohibits to return a sale with the menu article (a sale that was done by this menu)
        /// </summary>
        [DbField("not_returnable")]
        public bool NotReturnable;

        /// <summary>
        /// Automatically makes new deconstructed menus (from pressing a menu)
        /// </summary>
        [DbField("auto_menu_generation")]
        public bool AutoMenuGeneration;

        /// <summary>
        /// Group A ID is a foreign key. There is only a mechanism to assign a gourmet ID to a menu.
        /// </summary>
        [DbField("group_a_id", Nullable = true, NullValue = 0)]
        public int GroupAID;

        /// <summary>
        /// (See GroupAId)
        /// </summary>
        [DbField("group_b_id", Nullable = true, NullValue = 0)]
        public int GroupBID;

        /// <summary>
        /// (See GroupAId)
        /// </summary>
        [DbField("group_c_id", Nullable = true, NullValue = 0)]
        public int GroupCID;
        /// <summary>
        /// (See GroupAId)
        /// </summary>
        [DbField("group_d_id", Nullable = true, NullValue = 0)]
        public int GroupDID;

        /// <summary>
        /// Deprecated.
        /// </summary>
        [DbField("subsidy_group_id", Nullable = true, NullValue = 0)]
        public int SubsidyGroupID;

        /// <summary>
        /// Deprecated.
        /// </summary>
        [DbField("lunch_value")]
        public decimal LunchValue;
        /// <summary>
        /// Connects to the tax key of the article after deconstruction
        /// </summary>
        [DbField("vat_id", Nullable = true, NullValue = 0)]
        public int VatID;

        /// <summary>
        /// Used by the automatic generations function. Order on the wish list (0 without any order)
        /// </summary>
        [DbField("menu_generation_order")]
        public int? MenuGenerationOrder;

        /// <summary>
        /// Prompt the user to enter a price
        /// </summary>
        [DbField("prompt_price")]
        public bool PromptPrice;
        /// <summary>
        /// Behaviour when adding discounts or supplements
        /// Options: Allowed, No Discounts, No Discounts and no supplements, No supplements
        /// </summary>
        [DbField("discount_supplement_behaviour")]
        [FieldValueConversionMapping(typeof(DiscountsSupplementsBehaviour), typeof(DiscountsSupplementsBehaviour),
            DiscountsSupplementsBehaviour.Allowed, DiscountsSupplementsBehaviour.Allowed)]
        [FieldValueConversionMapping(typeof(DiscountsSupplementsBehaviour), typeof(DiscountsSupplementsBehaviour),
            DiscountsSupplementsBehaviour.NoDiscounts, DiscountsSupplementsBehaviour.NoDiscounts)]
        [FieldValueConversionMapping(typeof(DiscountsSupplementsBehaviour), typeof(DiscountsSupplementsBehaviour),
            DiscountsSupplementsBehaviour.NoDiscountsNoSupplements, DiscountsSupplementsBehaviour.NoDiscountsNoSupplements)]
        [FieldValueConversionMapping(typeof(DiscountsSupplementsBehaviour), typeof(DiscountsSupplementsBehaviour),
            DiscountsSupplementsBehaviour.NoSupplements, DiscountsSupplementsBehaviour.NoSupplements)]
        private DiscountsSupplementsBehaviour discountSupplementBehaviour;

        /// <summary>
        /// Exclude the article from being to an invoice auto-completion,
        /// from accumulation and from  the origin for promotions (no-regards, countings, items related)
        /// </summary>
        [DbField("promotions_behaviour")]
        public bool ExcludeFromPromotions;

        /// <summary>
        /// Parameter do not use.
        /// </summary>
        [DbField("show_image_in_keys")]
        public bool ShowImageInArticleKeys;

        /// <summary>
        /// If the menu is part of an ABC area, its complete description will not be shown in the area (for smaller devices)
        /// </summary>
        [DbField("hide_desc_in_abc_area")]
        public bool HideDescInABCArea;

        /// <summary>
        /// Assigns an image to a menu button.
        /// </summary>
        [DbField("image_position")]
        public int ImagePosition;

        /// <summary>
        /// This property to attribute BlockMenuDeconstruction is used to block menu when we press the menu key.
        /// Also it is used to block menu in discounts.
        /// </summary>
        [DbField("block_menu_deconstruction")]
        public DeconstructionMenuBlockType BlockMenuDeconstructionType;

        /// <summary>
        /// Indicates if a menu is valid.
        /// </summary>
        [DbField("is_valid")]
        public bool IsValid = true;

        /// <summary>
        /// Valid from parameter for the menu.
        /// </summary>
        [DbField("valid_from", Nullable = true)]
        public DateTime ValidFrom = DateTime.MinValue;

        /// <summary>
        /// Valid to parameter for the menu.
        /// </summary>
        [DbField("valid_to", Nullable = true)]
        public DateTime ValidTo = DateTime.MaxValue;
        /// <summary>
        /// No comment text available beyond the column; kept as a plain flag alongside SwappingSet.
        /// </summary>
        [DbField("can_swap")]
        public bool CanSwap;
        /// <summary>
        /// Converts between the old DicountsSupplementsBehaviour enum and the stored
        /// DiscountsSupplementsBehaviour on every get and set, so both properties read and write
        /// the same backing field.
        /// </summary>
        [System.Obsolete("Please use CanApplyDiscountOrSupplement")]
        public DicountsSupplementsBehaviour DiscountSupplementBehaviour
        {
            // The conversion happens on each read; the stored value is never the old enum type.
            get
            {
                return DiscountSupplementsBehaviorConverter.ToMenuBehavior(discountSupplementBehaviour);
            }
            set
            {
                discountSupplementBehaviour = DiscountSupplementsBehaviorConverter.ToDiscountSupplementBehavior(value);
            }
        }

        /// <summary>
        /// Direct access to the stored behaviour with no conversion.
        /// </summary>
        public DiscountsSupplementsBehaviour CanApplyDiscountOrSupplement
        {
            get
            {
                return discountSupplementBehaviour;
            }
            set
            {
                discountSupplementBehaviour = value;
            }
        }

        /// <summary>
        /// False only for NoDiscounts and NoDiscountsNoSupplements; any other value, including one
        /// outside the enum, allows discounts.
        /// </summary>
        public bool DiscountsAllowed
        {
            get
            {
                if (discountSupplementBehaviour == DiscountsSupplementsBehaviour.NoDiscounts || discountSupplementBehaviour == DiscountsSupplementsBehaviour.NoDiscountsNoSupplements)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// False only for NoSupplements and NoDiscountsNoSupplements; any other value allows
        /// supplements.
        /// </summary>
        public bool SupplementsAllowed
        {
            get
            {
                if (discountSupplementBehaviour == DiscountsSupplementsBehaviour.NoSupplements || discountSupplementBehaviour == DiscountsSupplementsBehaviour.NoDiscountsNoSupplements)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// This field determines whether the menu has any swapping set or not.
        /// it is used to prevent unnecessary 'swapping' database calls when you press menu.
        /// </summary>
        public bool HasSwappingSet()
        {
            // A null SwappingSet gives null > 0, which is false, so an unloaded set and an empty
            // one both report no swapping.
            return SwappingSet?.Count > 0;
        }

        /// <summary>
        /// Not mapped to a column; filled by whoever loads the menu and null until then.
        /// </summary>
        public List<DbMenu> SwappingSet { get; set; }

        /// <summary>
        /// Returns false for a null filter and for any filter type other than ArticleGroups or
        /// AbcGroups.
        /// </summary>
        public bool CheckComplexFilter(PromotionItem.ItemComplexFilterClass itemComplexFilter)
        {
            bool retVal = false;
            if (itemComplexFilter == null)
                return retVal;

            // All four group IDs must match exactly; a menu with GroupBID 0 only matches a filter
            // whose GroupBID is also 0.
            if (itemComplexFilter.FilterType == DbPromoItemsComplexFilter.ComplexFilterType.ArticleGroups)
            {
                retVal = GroupAID == itemComplexFilter.GroupAID && GroupBID == itemComplexFilter.GroupBID &&
                         GroupCID == itemComplexFilter.GroupCID && GroupDID == itemComplexFilter.GroupDID;
            }
            else if (itemComplexFilter.FilterType == DbPromoItemsComplexFilter.ComplexFilterType.AbcGroups)
            {
                retVal = MatchMenuABCGroup(itemComplexFilter.ABCs);
            }

            return retVal;
        }

        /// <summary>
        /// Same rules as the overload above, for the stored filter record.
        /// </summary>
        public bool CheckComplexFilter(DbPromoItemsComplexFilter itemComplexFilter)
        {
            bool retVal = false;
            if (itemComplexFilter == null)
                return retVal;

            if (itemComplexFilter.FilterType == DbPromoItemsComplexFilter.ComplexFilterType.ArticleGroups)
            {
                retVal = GroupAID == itemComplexFilter.GroupAID && GroupBID == itemComplexFilter.GroupBID &&
                         GroupCID == itemComplexFilter.GroupCID && GroupDID == itemComplexFilter.GroupDID;
            }
            else if (itemComplexFilter.FilterType == DbPromoItemsComplexFilter.ComplexFilterType.AbcGroups)
            {
                retVal = MatchMenuABCGroup(itemComplexFilter.PromoItemsComplexFilterGroups);
            }

            return retVal;
        }

        /// <summary>
        /// Uses only the first filter whose ID equals itemComplexFilterIndexID; returns false for a
        /// null array or when no ID matches.
        /// </summary>
        public bool CheckComplexFilters(int itemComplexFilterIndexID, DbPromoItemsComplexFilter[] itemComplexFilters)
        {
            bool retVal = false;
            if (itemComplexFilters == null)
                return retVal;

            // A null element in the array would throw here when its ID is read.
            foreach (var itemComplexFilter in itemComplexFilters)
            {
                if (itemComplexFilterIndexID == itemComplexFilter.ID)
                {
                    retVal = CheckComplexFilter(itemComplexFilter);
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// The menu must be listed in every group; an empty array gives true because nothing fails
        /// the check.
        /// </summary>
        private bool MatchMenuABCGroup(DbPromoItemsComplexFilterAbcGroups[] abcGroups)
        {
            bool result = true;

            foreach (var promoItemsComplexFilter in abcGroups)
            {
                if (!promoItemsComplexFilter.ArticleIDsABCs.Contains(ID))
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Same all-groups rule as the overload above, for the promotion item filter's groups.
        /// </summary>
        private bool MatchMenuABCGroup(ItemComplexFilterAttributesAbcClass[] abcGroups)
        {
            bool result = true;

            foreach (var promoItemsComplexFilter in abcGroups)
            {
                if (!promoItemsComplexFilter.ArticleIDsABCs.Contains(ID))
                {
                    result = false;
                    break;
                }
            }

            return result;
        }
        /// <summary>
        /// Members are numbered implicitly from 0, so adding one anywhere but the end renumbers the
        /// rest.
        /// </summary>
        [SerializationMap("DbMenu+DeconstructionContext-68e94c72-853e-4f64-97ea-75bf2c025ec5")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenu+DeconstructionContext")]
        public enum DeconstructionContext
        {
            NotSpecified,
            FunctionKeys,
            PromotionEngine,
            TransactionRemove,
            Normal,
            ArticleAdded,
            ChangeOfQuantity,
            ComplexMenu,
            ManuallyInvoked,
            NewTransaction,
            PromotionReset,
            RecalcAll,
            SuspendTransaction,
            TableTransferOrLogout,
            Unspecified = NotSpecified,
        }

        /// <summary>
        /// Stored in block_menu_deconstruction as 0 to 3; the member order is the stored value.
        /// </summary>
        [SerializationMap("DbMenu+DeconstructionMenuBlockType-15bda924-6acb-4c3b-ae43-eb25a36692f2")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenu+DeconstructionMenuBlockType")]
        public enum DeconstructionMenuBlockType
        {
            NoBlocks,
            BlockByFunctionsOnly,
            BlockByPromotionsOnly,
            BlockByFunctionsAndPromotions,
            BlockDeconstructionByMevis,
            Default = NoBlocks,
            BlockDeconstructionboth = BlockByFunctionsAndPromotions
        }

        /// <summary>
        /// Kept only for the obsolete DiscountSupplementBehaviour property; NoSupplemets is spelt
        /// as stored and must keep its name and position (value 2).
        /// </summary>
        [System.Obsolete("Please use DataClasses.DiscountsSupplementsBehaviour")]
        [SerializationMap("DbMenu+DicountsSupplementsBehaviour-6144089f-6262-4eb7-ab5f-224f8b0e2a93")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenu+DicountsSupplementsBehaviour")]
        public enum DicountsSupplementsBehaviour
        {
            Allowed,
            NoDiscounts,
            NoSupplemets,
            NoDiscountsNoSupplements
        }

        /// <summary>
        /// Stored in menu_type as 1 to 3; 0 belongs to no member and makes
        /// MayApplyMenuPriceToArticles false.
        /// </summary>
        [SerializationMap("DbMenu+Prices-b386a521-189c-4c89-b930-692582ed8caa")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenu+Prices")]
        public enum Prices
        {
            FromMenuPrice = 1,
            FromArticlePrice = 2,
            FromMenuPriceAlways = 3,
            Additive = 4,
            ArticlePriceWithManualMenuPriceAndAutomaticCalculation = 5,
            ArticlesSum = 6,
            Calculated = 7,
            Crossed = 8,
            Default = 9,
            Fixed = 10,
            Group = 11,
            MinPrice = 12,
            NoExtrasSum = 13,
            Open = 14,
            Optimized = 15,
            Percent = 16,
            PricePerMeasure = 17,
            PricePerPiece = 18,
            UnitMenuPriceAndArticlePrice = 19,
            UnitMenuPriceAndAutomaticCalculation = 20,
            UnitaryPrice = 21,
            FromArticles = FromArticlePrice,
            MenuModifiers1 = 22,
            MenuModifiers2 = 23
        }

        /// <summary>
        /// Not mapped to a column; starts empty, never null, unless a caller replaces it.
        /// </summary>
        public List<DbCustomAttribute> CustomAttributes = new List<DbCustomAttribute>();
    }
}
