/*
 * Describes one sellable article as public fields tagged with DbField column names, plus computed
 * properties and matching helpers that read those fields. Several getters combine fields. The
 * article Type overrides the stored discount and service answers, and ShortDescription falls back
 * to Description. The VatOverrides setter writes into the four VAT ID fields, and GetACopy
 * rebuilds the override, production center and custom attribute lists. The CheckComplexFilter
 * overloads, CheckComplexFilters and MatchCustomAttributes compare the article's group IDs, ID and
 * CustomAttributes against promotion filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;

namespace QUAVORIX.Core.DataClasses
{
    ///<summary> 
    /// QUAVORIX article data class.
    ///</summary>
    [Serializable]
    [SerializationMap("DbArticle-db709ab2-6383-4f5a-b96d-bc7338239f55")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbArticle")]
    [DbTable("articles")]
    [FieldNameConversionMapping("MeasureUnit", "MeasureUnitID")]
    public class DbArticle: LocalDBClassBase
    {
        /// <summary>
        /// Standard is an alias with the same value 1 as DrawerAndTurnover, which is also the
        /// default for Type; DiscountsAllowed and ExcludedFromService give NoDrawerNoTurnover
        /// special treatment.
        /// </summary>
        [SerializationMap("DbArticle+ArticleTypes-ac918241-c18c-4d57-a2ac-6033c444efed")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbArticle+ArticleTypes")]
        public enum ArticleTypes
        {
            DrawerAndTurnover = 1,
            NoDrawerNoTurnover = 2,
            DrawerNoTurnover = 3,
            Service = 4,
            Standard = DrawerAndTurnover
        }

        /// <summary>
        /// Backs the obsolete DiscountSupplementBehaviour property; No is an alias of
        /// NoDiscountsNoSupplements (3), and the member NoSupplemets is paired with the other
        /// enum's NoSupplements in the conversion attributes on discountSupplementBehaviour.
        /// </summary>
        [SerializationMap("DbArticle+DiscountsSupplementsBehaviour-a6b85fb3-a525-4b71-9283-e65bce7599d7")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbArticle+DiscountsSupplementsBehaviour")]
        [Obsolete("Please use DataClasses.DiscountsSupplementsBehaviour")]
        public enum DiscountsSupplementsBehaviour
        {
            Allowed = 0,
            NoDiscounts = 1,
            NoSupplemets = 2,
            NoDiscountsNoSupplements = 3,
            ApplyImmediately = 4,
            ApplyAtTransactionTotalCalc = 5,
            No = NoDiscountsNoSupplements
        }

        /// <summary>
        /// Values held in MeasureUnitID; each member carries a Trl_T attribute with its own name,
        /// and the first three are also targets of the string conversion attributes on that field.
        /// </summary>
        [SerializationMap("DbArticle+StdMeasureUnitIds-42585173-f64b-499f-9dff-f40a4fe82f38")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbArticle+StdMeasureUnitIds")]
        public enum StdMeasureUnitIds
        {
            [Trl_T("Pieces")]Pieces = 1,
            [Trl_T("Kilogram")]Kilogram = 2,
            [Trl_T("Liter")]Liter = 3,
            [Trl_T("Pound")]Pound = 4,
            [Trl_T("Meter")]Meter = 5,
            [Trl_T("SquareMeter")]SquareMeter = 6,
            [Trl_T("Hour")]Hour = 7
        }

        [DbField("id")]
        public int ID = 0;
        /// <summary>
        /// Code and VisibilityCriteriaID are the two fields of this class marked as unique key
        /// members.
        /// </summary>
        [DbField("code", IsUniqueKeyMember = true)]
        public string Code = null;
        [DbField("fastcode")]
        public string Fastcode = null;
        [DbField("description")]
        public string Description = null;

        [DbField("short_description")]
        string shortDescription=null;
        /// <summary>
        /// Returns the stored short description when it is non-empty; otherwise the first 20
        /// characters of Description, or an empty string when Description is null or empty. For
        /// example, a 35-character Description with no stored short text yields its first 20
        /// characters, while a 12-character one comes back whole because of Math.Min.
        /// </summary>
        public string ShortDescription
        {
            get {
                if(String.IsNullOrEmpty(shortDescription)) {
                    if(String.IsNullOrEmpty(Description))
                        return "";
                    else
                        return Description.Substring(0, Math.Min(Description.Length, 20));
                }
                else
                    return shortDescription;
                
            }
            // The setter stores the raw value, so assigning null or an empty string brings back
            // the fallback to Description.
            set {shortDescription = value;}
        }

        [DbField("notes1")]
        public string Notes1 = null;

        [DbField("notes2")]
        public string Notes2 = null;
        [DbField("notes3")]
        public string Notes3 = null;

        /// <summary>
        /// The four group IDs are compared together, all or nothing, by the ArticleGroups case of
        /// CheckComplexFilter.
        /// </summary>
        [DbField("group_a_id", Nullable = true, NullValue = 0)]
        public int GroupAID = 0;

        [DbField("group_b_id", Nullable = true, NullValue = 0)]
        public int GroupBID = 0;

        [DbField("group_c_id", Nullable = true, NullValue = 0)]
        public int GroupCID = 0;

        [DbField("group_d_id", Nullable = true, NullValue = 0)]
        public int GroupDID = 0;

        [DbField("subsidy_group_id", Nullable = true, NullValue = 0)]
        public int SubsidyGroupID = 0;

        [DbField("visibility_criteria_id", IsUniqueKeyMember = true)]
        public int VisibilityCriteriaID = 0;

        /// <summary>
        /// The conversion attributes map the strings Pieces, Kg and Liter to the StdMeasureUnitIds
        /// values 1, 2 and 3; the class-level FieldNameConversionMapping pairs the name MeasureUnit
        /// with this field.
        /// </summary>
        [DbField("measure_unit_id")]
        [FieldValueConversionMapping(typeof(string), typeof(int), "Pieces", (int)StdMeasureUnitIds.Pieces)]
        [FieldValueConversionMapping(typeof(string), typeof(int), "Kg", (int)StdMeasureUnitIds.Kilogram)]
        [FieldValueConversionMapping(typeof(string), typeof(int), "Liter", (int)StdMeasureUnitIds.Liter)]
        public int MeasureUnitID = 0;

        [DbField("tare")]
        public decimal Tare = 0;

        [DbField("barcode_tare")]
        public bool BarcodeTare = false;

        [DbField("print_coupon")]
        public bool PrintCoupon = false;

        [DbField("vat1_id", Nullable = true, NullValue = 0)]
        public int Vat1ID = 0;

        [DbField("vat2_id", Nullable = true, NullValue = 0)]
        public int Vat2ID = 0;

        [DbField("vat3_id", Nullable = true, NullValue = 0)]
        public int Vat3ID = 0;

        [DbField("vat4_id", Nullable = true, NullValue = 0)]
        public int Vat4ID = 0;

        /// <summary>
        /// Picks one of the four VAT IDs by position; only 2, 3 and 4 select their own field, and
        /// any other index, such as 0, 1, 5 or -1, falls through to Vat1ID.
        /// </summary>
        public int GetVAT(int vatIndex)
        {
            switch(vatIndex)
            {
                case 2: return Vat2ID;
                case 3: return Vat3ID;
                case 4: return Vat4ID;
                default: return Vat1ID;
            }
        }

        /// <summary>
        /// Set to an empty list in the constructor.
        /// </summary>
        List<DbArticleVatOverride> vatOverrides;
        public List<DbArticleVatOverride> VatOverrides
        {
            get {return vatOverrides;}
            // Stores the list and, only when it holds exactly one override, copies that override's
            // four VAT IDs onto this article, zeros included. With zero or several overrides the
            // article's own VAT IDs stay as they were. Adding items to the list afterwards does
            // not pass through this setter.
            set
            {
                vatOverrides = value;
                if(value.Count == 1)
                {
                    DbArticleVatOverride vo = value.First();
                    Vat1ID = vo.Vat1ID;
                    Vat2ID = vo.Vat2ID;
                    Vat3ID = vo.Vat3ID;
                    Vat4ID = vo.Vat4ID;
                }
            }
        }

        [DbField("uom_group_id", Nullable = true, NullValue = 0)]
        public int UOMGroupID = 0;

        /// <summary>
        /// Nullable, so null stays distinct from a price of 0.
        /// </summary>
        [DbField("reference_price")]
        public decimal? ReferencePrice = null;

        ///<summary>
        /// This stores the formula for calculating the price of the article from the reference price.
        ///</summary>
        [DbField("reference_formula")]
        public string ReferenceFormula = null;

        /// <summary>
        /// The stored behaviour uses the newer DiscountsSupplementsBehaviour type. These attributes
        /// pair it with Allowed, NoDiscounts, NoSupplemets and NoDiscountsNoSupplements of the
        /// nested obsolete enum.
        /// </summary>
        [FieldValueConversionMapping(typeof(DbArticle.DiscountsSupplementsBehaviour), typeof(QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour), DbArticle.DiscountsSupplementsBehaviour.Allowed, QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour.Allowed)]
        [FieldValueConversionMapping(typeof(DbArticle.DiscountsSupplementsBehaviour), typeof(QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour), DbArticle.DiscountsSupplementsBehaviour.NoDiscounts, QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour.NoDiscounts)]
        [FieldValueConversionMapping(typeof(DbArticle.DiscountsSupplementsBehaviour), typeof(QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour), DbArticle.DiscountsSupplementsBehaviour.NoDiscountsNoSupplements, QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour.NoDiscountsNoSupplements)]
        [FieldValueConversionMapping(typeof(DbArticle.DiscountsSupplementsBehaviour), typeof(QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour), DbArticle.DiscountsSupplementsBehaviour.NoSupplemets, QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour.NoSupplements)]
        [DbField("discount_supplement_behaviour")]
        private QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour discountSupplementBehaviour = QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour.Allowed;

        /// <summary>
        /// Both accessors go through DiscountSupplementsBehaviorConverter, so reading and writing
        /// here touch the same backing field as CanApplyDiscountOrSupplement.
        /// </summary>
        [Obsolete("Please use CanApplyDiscountOrSupplement")]
        public DiscountsSupplementsBehaviour DiscountSupplementBehaviour
        {
            get { return DiscountSupplementsBehaviorConverter.ToArticleBehavior(discountSupplementBehaviour); }
            set { discountSupplementBehaviour = DiscountSupplementsBehaviorConverter.ToDiscountSupplementBehavior(value); }
        }

        /// <summary>
        /// Exposes the backing field directly, with no conversion.
        /// </summary>
        public QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour CanApplyDiscountOrSupplement
        {
            get { return discountSupplementBehaviour; }
            set { discountSupplementBehaviour = value; }
        }

        /// <summary>
        /// Checks run in order. A NoDrawerNoTurnover type or a set DoNotPrint flag forbids
        /// discounts whatever the stored behaviour is; otherwise NoDiscounts or
        /// NoDiscountsNoSupplements forbids them. For example, Type Service, DoNotPrint false and
        /// behaviour NoSupplements give true.
        /// </summary>
        public bool DiscountsAllowed
        {
            get
            {
                if (this.Type == ArticleTypes.NoDrawerNoTurnover)
                    return false;

                if (this.DoNotPrint)
                    return false;

                if (discountSupplementBehaviour == QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour.NoDiscounts ||
                    discountSupplementBehaviour == QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour.NoDiscountsNoSupplements)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Unlike DiscountsAllowed, this looks only at the stored behaviour and ignores Type and
        /// DoNotPrint; NoSupplements or NoDiscountsNoSupplements gives false.
        /// </summary>
        public bool SupplementsAllowed
        {
            get
            {
                if (discountSupplementBehaviour == QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour.NoSupplements ||
                    discountSupplementBehaviour == QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour.NoDiscountsNoSupplements)
                    return false;

                return true;
            }
        }

        [DbField("promotions_behaviour")]
        public bool ExcludeFromPromotions = false;

        [DbField("no_service")]
        bool excludedFromService = false;
        /// <summary>
        /// A NoDrawerNoTurnover article always reads as excluded, and the stored flag decides only
        /// for other types. Setting false on such an article has no visible effect until Type
        /// changes.
        /// </summary>
        public bool ExcludedFromService
        {
            get
            {
                if (this.Type == ArticleTypes.NoDrawerNoTurnover)
                    return true;
                return excludedFromService;
            }
            set { excludedFromService = value; }
        }

        [DbField("not_returnable")]
        public bool NotReturnable = false;

        [DbField("non_food")]
        public bool NotFood = false;

        [DbField("lunch_value")]
        public decimal LunchValue = 0;

        [DbField("article_type")]
        public ArticleTypes Type = ArticleTypes.DrawerAndTurnover;

        [DbField("not_printed")]
        public bool DoNotPrint = false;

        [DbField("printout_notes")]
        public string PrintoutNotes = null;

        [DbField("prompt_price")]
        public bool PromptPrice = false;

        [DbField("no_price_change")]
        public bool NoPriceChange = false;

        [DbField("approve_price_change")]
        public bool ApprovePriceChange = false;

        [DbField("course_id", Nullable = true, NullValue = 0)]
        public int CourseID = 0;

        [DbField("is_addition")]
        public bool IsAddition = false;

        [DbField("is_container")]
        public bool IsContainer = false;

        [DbField("link_uom_to_owner")]
        public bool LlinkUomToOwner = false;

        /// <summary>
        /// Has no DbField attribute, unlike the fields around it.
        /// </summary>
        private bool isAutomaticAddition = false;
        public bool IsAutomaticAddition
        {
            get
            {
                return isAutomaticAddition;
            }
            set
            {
                isAutomaticAddition = value;
            }
        }

        /// <summary>
        /// Starts at 0 here. The constructor then passes PreCollectedVAT and PostCollectedVAT to
        /// DbCustomer.SetPrepayMode on it, and the payable members below read it through
        /// DbCustomer.CheckPrepayMode.
        /// </summary>
        [DbField("prepay_mode")]
        protected PrepayMode allowedPrepayModes = 0;

        [DbField("show_image_in_keys")]
        public bool ShowImageInArticleKeys = false;

        [DbField("hide_desc_in_abc_area")]
        public bool HideDescInABCArea = false;

        /// <summary>
        /// Has no initializer, so it starts at the language default of 0.
        /// </summary>
        [DbField("image_position")]
        public int ImagePosition;

        [DbField("can_swap")]
        public bool CanSwap = false;

        [DbField("enable_barcode_price_qty")]
        public bool EnableBarcodePriceQuantity = false;

        [DbField("is_valid")]
        protected bool IsValid = true;

        public bool IsPreCollectedPayable
        {
            get
            {
                return DbCustomer.CheckPrepayMode(allowedPrepayModes, PrepayMode.PreCollectedVAT);
            }
        }

        public bool IsPostCollectedPayable
        {
            get
            {
                return DbCustomer.CheckPrepayMode(allowedPrepayModes, PrepayMode.PostCollectedVAT);
            }
        }

        /// <summary>
        /// General form of the two properties above, checking any PrepayMode against the stored
        /// modes.
        /// </summary>
        public bool IsPayable(PrepayMode checkMode)
        {
            return DbCustomer.CheckPrepayMode(allowedPrepayModes, checkMode);
        }

        /// <summary>
        /// The defaults DateTime.MinValue and DateTime.MaxValue give a new article a validity
        /// window spanning the whole DateTime range.
        /// </summary>
        [DbField("valid_from", Nullable = true)]
        public DateTime ValidFrom = DateTime.MinValue;

        [DbField("valid_to", Nullable = true)]
        public DateTime ValidTo = DateTime.MaxValue;

        /// <summary>
        /// These lists start empty on every new instance. GetACopy gives ProductionCenters and
        /// CustomAttributes per-item copies but does not rebuild ArticleSwaps.
        /// </summary>
        public List<DbProductionCenter> ProductionCenters = new List<DbProductionCenter>();

        public List<DbArticle> ArticleSwaps = new List<DbArticle>();

        public List<DbCustomAttribute> CustomAttributes = new List<DbCustomAttribute>();

        public bool HasSwappingSet()
        {
            return this.ArticleSwaps.Count > 0;
        }

        /// <summary>
        /// Returns the ArticleSwaps list itself, not a copy, so changes made by the caller change
        /// this article.
        /// </summary>
        public List<DbArticle> SwappingSet()
        {
            return this.ArticleSwaps;
        }

        /// <summary>
        /// Sets vatOverrides to an empty list, so VatOverrides is not null on a fresh instance, and
        /// passes both VAT prepay modes to DbCustomer.SetPrepayMode.
        /// </summary>
        public DbArticle()
        {
            Type = ArticleTypes.DrawerAndTurnover;
            vatOverrides = new List<DbArticleVatOverride>();
            DbCustomer.SetPrepayMode(ref allowedPrepayModes, PrepayMode.PreCollectedVAT);
            DbCustomer.SetPrepayMode(ref allowedPrepayModes, PrepayMode.PostCollectedVAT);
        }

        /// <summary>
        /// Starts from the base copy, then replaces each non-null list among VatOverrides,
        /// ProductionCenters and CustomAttributes with a new list of per-item GetACopy results, so
        /// the copy does not share those lists with this article.
        /// </summary>
        public override LocalDBClassBase GetACopy()
        {
            DbArticle result = (DbArticle)base.GetACopy();

            if (VatOverrides != null)
            {
                // Assigning an empty list goes through the VatOverrides setter with Count 0, so
                // the copy's Vat1ID to Vat4ID stay as the base copy left them; the Add calls that
                // follow bypass the setter.
                result.VatOverrides = new List<DbArticleVatOverride>();
                foreach (DbArticleVatOverride vo in VatOverrides)
                    result.VatOverrides.Add((DbArticleVatOverride)vo.GetACopy());
            }
            if (ProductionCenters != null)
            {
                result.ProductionCenters = new List<DbProductionCenter>();
                foreach (DbProductionCenter pc in ProductionCenters)
                    result.ProductionCenters.Add((DbProductionCenter)pc.GetACopy());
            }
            if (CustomAttributes != null)
            {
                result.CustomAttributes = new List<DbCustomAttribute>();
                foreach (DbCustomAttribute ca in CustomAttributes)
                    result.CustomAttributes.Add((DbCustomAttribute)ca.GetACopy());
            }
            return result;
        }

        /// <summary>
        /// Every pair of an article attribute and a given attribute must match, and the loop stops
        /// at the first failure. An article with no custom attributes, or an empty
        /// matchingAttributes array, returns true. With two article attributes and three given
        /// ones, all six Match calls must succeed.
        /// </summary>
        public bool MatchCustomAttributes(DbCustomAttribute[] matchingAttributes)
        {
            bool result = true;
            foreach (DbCustomAttribute at in this.CustomAttributes)
            {
                foreach (DbCustomAttribute m_at in matchingAttributes)
                {
                    if (!at.Match(m_at))
                    {
                        result = false;
                        return result;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Evaluates one promotion filter against this article; a null filter, or a filter type
        /// other than ArticleGroups, CustomAttributes and AbcGroups, gives false.
        /// </summary>
        public bool CheckComplexFilter(PromotionItem.ItemComplexFilterClass itemComplexFilter)
        {
            bool result = false;
            if (itemComplexFilter == null)
            {
                return result;
            }
            if (itemComplexFilter.FilterType == DbPromoItemsComplexFilter.ComplexFilterType.ArticleGroups)
            {
                // All four group IDs must be equal, zeros included: an article with GroupAID 3 and
                // GroupBID 0 fails a filter with GroupAID 3 and GroupBID 5.
                result = this.GroupAID == itemComplexFilter.GroupAID && this.GroupBID == itemComplexFilter.GroupBID && this.GroupCID == itemComplexFilter.GroupCID && this.GroupDID == itemComplexFilter.GroupDID;
                return result;
            }
            else if (itemComplexFilter.FilterType == DbPromoItemsComplexFilter.ComplexFilterType.CustomAttributes)
            {
                int custAttrMatched = 0;
                int custAttrToCheck = 0;
                // Attributes from all cases are pooled, not judged case by case. Two cases holding
                // two attributes and one attribute give three to check, and the filter passes only
                // if all three find a match among this article's CustomAttributes.
                foreach (ItemComplexFilterAttributesCasesClass ipic in itemComplexFilter.AttributesCases)
                {
                    foreach (DbCustomAttribute ca in ipic.CustomAttributes)
                    {
                        custAttrToCheck++;
                        foreach (DbCustomAttribute a_ca in this.CustomAttributes)
                        {
                            if (a_ca.Match(ca))
                            {
                                custAttrMatched++;
                                break;
                            }
                        }
                    }
                }
                // Counts each filter attribute once when any article attribute matches it; with
                // no attributes to check the result is true.
                result = custAttrMatched == custAttrToCheck;
                return result;
            }
            else if (itemComplexFilter.FilterType == DbPromoItemsComplexFilter.ComplexFilterType.AbcGroups)
            {
                // Passes only when this article's ID is listed in every ABC group of the filter.
                result = this.MatchArticleABCGroup(itemComplexFilter.ABCs);
                return result;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Applies the same rules as the overload above, but reads the filter's
        /// PromoItemsComplexFilterCases and PromoItemsComplexFilterGroups instead of
        /// AttributesCases and ABCs.
        /// </summary>
        public bool CheckComplexFilter(DbPromoItemsComplexFilter itemComplexFilter)
        {
            bool result = false;
            if (itemComplexFilter == null)
            {
                return result;
            }
            if (itemComplexFilter.FilterType == DbPromoItemsComplexFilter.ComplexFilterType.ArticleGroups)
            {
                result = this.GroupAID == itemComplexFilter.GroupAID && this.GroupBID == itemComplexFilter.GroupBID && this.GroupCID == itemComplexFilter.GroupCID && this.GroupDID == itemComplexFilter.GroupDID;
                return result;
            }
            else if(itemComplexFilter.FilterType == DbPromoItemsComplexFilter.ComplexFilterType.CustomAttributes)
            {
                int custAttrMatched = 0;
                int custAttrToCheck = 0;
                foreach (DbPromoItemsComplexFilterCases ipic in itemComplexFilter.PromoItemsComplexFilterCases)
                {
                    foreach (DbCustomAttribute ca in ipic.CustomAttributes)
                    {
                        custAttrToCheck++;
                        foreach (DbCustomAttribute a_ca in this.CustomAttributes)
                        {
                            if (a_ca.Match(ca))
                            {
                                custAttrMatched++;
                                break;
                            }
                        }
                    }
                }
                // Example: if one of three pooled attributes finds no match, the counts are 2 and
                // 3 and the filter fails.
                result = custAttrMatched == custAttrToCheck;
                return result;
            }
            else if(itemComplexFilter.FilterType == DbPromoItemsComplexFilter.ComplexFilterType.AbcGroups)
            {
                result = this.MatchArticleABCGroup(itemComplexFilter.PromoItemsComplexFilterGroups);
                return result;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Evaluates only the first filter whose ID equals itemComplexFilterIndexID; a null array
        /// or no matching ID gives false.
        /// </summary>
        public bool CheckComplexFilters(int itemComplexFilterIndexID, DbPromoItemsComplexFilter[] itemComplexFilters)
        {
            bool result = false;
            if (itemComplexFilters == null)
            {
                return result;
            }
            foreach (DbPromoItemsComplexFilter tempICF in itemComplexFilters)
            {
                if (itemComplexFilterIndexID == tempICF.ID)
                {
                    result = this.CheckComplexFilter(tempICF);
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true only if each group's ArticleIDsABCs contains this article's ID, stopping at
        /// the first miss; an empty array of groups returns true.
        /// </summary>
        private bool MatchArticleABCGroup(DbPromoItemsComplexFilterAbcGroups[] abcGroups)
        {
            bool result = true;
            foreach (DbPromoItemsComplexFilterAbcGroups abcg in abcGroups)
            {
                if (!abcg.ArticleIDsABCs.Contains(this.ID))
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Same test for the ItemComplexFilterAttributesAbcClass groups used by the PromotionItem
        /// overload.
        /// </summary>
        private bool MatchArticleABCGroup(ItemComplexFilterAttributesAbcClass[] abcGroups)
        {
            bool result = true;
            foreach (ItemComplexFilterAttributesAbcClass abcg in abcGroups)
            {
                if (!abcg.ArticleIDsABCs.Contains(this.ID))
                {
                    result = false;
                    break;
                }
            }
            return result;
        }
    }
}
