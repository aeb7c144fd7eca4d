/*
 * Describes a promotion: its persisted settings, related rows and the in-memory item groups used
 * to match articles and menus. The related arrays on DbPromotion (ItemGroups, Actions and the
 * rest) carry no DbField mapping and must be assigned separately. SingleItem, ContainsMenus and
 * IsGenerateMenuPromotion read them once and cache the result, so the arrays must be final before
 * the first read. PromotionItemGroup decides whether an article or menu falls in a group: it first
 * searches the valid items, then lets a match among the excluded items override that.
 * DbPromotionItem and DbPromotionAction are flat row types, and ItemFactor derives a factor from
 * two stored integers.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.DbHelper;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.DataClasses;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.DataClasses
{
    [DbTable("promotions")]
    public class DbPromotion : LocalDBClassBase
    {
        public enum ActivationModes
        {
            Automatic = 1,
            Manual = 2,
            Barcode = 3,
        }

        public enum VariableBarcodeType
        {
            NoCode = 0,
            QRcode = 1,
            EAN13 = 2,
            ITF14 = 3,
            CODE39 = 4,
        }

        public enum BarcodeDiscountTypes
        {
            PercentOnPromotedItems = 1,
            PercentOnTransaction = 2,
            Amount = 3,
            TresholdAmount = 4,
        }

        public enum ExclusionBehavior
        {
            ExcludeArticles=1,
            BlockPromotion=2,
        }

        [DbField("id")]
        public int ID;
        [DbField("code")]
        public string Code;
        [DbField("description")]
        public string Description;
        [DbField("valid_from")]
        public DateTime ValidFrom = DateTime.MinValue;
        [DbField("valid_to")]
        public DateTime ValidTo = DateTime.MaxValue;
        [DbField("visibility_criteria_id")]
        public int VisibilityCriteriaID;
        /// <summary>
        /// All three 32-bit parts are set, with sign false and scale 0, which gives
        /// decimal.MaxValue. The same call with the sign set, on the next field, gives
        /// decimal.MinValue.
        /// </summary>
        [DbField("max_promotion_amount")]
        public decimal MaxPromotionAmount = new decimal(-1, -1, -1, false, 0);
        [DbField("min_articles_amount")]
        public decimal MinPromotedArticlesAmount = new decimal(-1, -1, -1, true, 0);
        [DbField("notes1", true)]
        public string Notes1;
        [DbField("notes2", true)]
        public string Notes2;
        [DbField("notes3", true)]
        public string Notes3;
        [DbField("printout_notes", true)]
        public string PrintoutNotes;
        [DbField("is_valid")]
        public bool IsValid;
        [DbField("activation_mode")]
        public ActivationModes ActivationMode;
        [DbField("apply_to_cheaper_articles")]
        public bool ApplyToCheaperArticles;
        [DbField("apply_to_promoted_articles")]
        public bool ApplyToPromotedArticles;
        [DbField("apply_to_discounted_articles")]
        public bool ApplyToDiscountedArticles;
        [DbField("apply_to_generic_customers")]
        public bool ApplyToGenericCustomers;
        [DbField("apply_to_registered_customers")]
        public bool ApplyToRegisteredCustomers;
        [DbField("apply_to_subsidized_customers")]
        public bool ApplyToSubsidizedCustomers;
        [DbField("from_guests", false, int.MinValue)]
        public int FromGuests;
        [DbField("to_guests", false, int.MaxValue)]
        public int ToGuests;
        [DbField("max_promotions", true, int.MaxValue)]
        public int MaxPromotions;
        [DbField("min_transaction_amount")]
        public decimal? MinTransactionAmount;
        [DbField("suggested_sale_remaining_art")]
        public int SuggestedSaleRemainingArticles;
        [DbField("use_simple_actions")]
        public bool UseSimpleActions;
        [DbField("activation_order")]
        public int ActivationOrder;
        [DbField("companies_excluded")]
        public bool CompaniesExcluded;
        [DbField("cost_centers_excluded")]
        public bool CostCentersExcluded;
        [DbField("subsidies_excluded")]
        public bool SubsidiesExcluded;
        [DbField("generate_variable_barcode")]
        public bool GenerateVariableBarcode;
        [DbField("accept_variable_offline")]
        public bool AcceptVariableBarcodeInOffline;
        /// <summary>
        /// True only when GenerateVariableBarcode is on and the type is EAN13, ITF14 or CODE39.
        /// QRcode and NoCode give false.
        /// </summary>
        public bool IsVariableBarcodeWithWhitelist => GenerateVariableBarcode && (VariableBarcodePromoType == VariableBarcodeType.EAN13 || VariableBarcodePromoType == VariableBarcodeType.ITF14 || VariableBarcodePromoType == VariableBarcodeType.CODE39);
        [DbField("variable_bcd_fixedpart", true)]
        public string VariableBarcodeFixedPart;
        [DbField("barcode_expiration")]
        public bool IncludeBarcodeExpiration;
        [DbField("barcode_expiration_days", true, 0)]
        public int BarcodeExpirationDays;
        [DbField("barcode_expiration_date", true)]
        public DateTime BarcodeExpirationDate = DateTime.MinValue;
        [DbField("discount_in_barcode")]
        public bool DiscountInBarcode;
        [DbField("barcode_discount_type")]
        public BarcodeDiscountTypes BarcodeDiscountType;
        [DbField("barcode_discount_value")]
        public decimal BarcodeDiscountValue;
        [DbField("variable_bdc_promo_type", true)]
        public VariableBarcodeType VariableBarcodePromoType;
        [DbField("barcode_discount_treshold")]
        public decimal? BarcodeDiscountThreshold;
        [DbField("barcode_discount_repetition")]
        public int? BarcodeDiscountRepetition;
        /// <summary>
        /// This field and the other NonSerialized arrays below are filled apart from the promotions
        /// row. ItemGroups and Actions must be set before SingleItem is read, because it
        /// dereferences both.
        /// </summary>
        [NonSerialized()]
        public int[] PricelevelIDs;
        [NonSerialized()]
        public DbPromotionShopValidity[] PromotionValiditiesOverride;
        [NonSerialized()]
        public DbDayTimeValidity[] DayTimeValidities;
        [NonSerialized()]
        public PromotionItemGroup[] ItemGroups;
        [NonSerialized()]
        public int NoMixCombinationNumber;
        public bool SecondLevelPromotion { get; set; }

        /// <summary>
        /// Null means not yet computed. The getter fills it on first read and never clears it.
        /// </summary>
        private bool? singleItem;
        /// <summary>
        /// Puts ID in the upper 32 bits and adds NoMixCombinationNumber. For example, ID 5 with
        /// combination 3 gives 5 &lt;&lt; 32 + 3 = 21474836483.
        /// </summary>
        public long CombinationID { get => (Convert.ToInt64(this.ID) << 32) + this.NoMixCombinationNumber; }

        /// <summary>
        /// Any MinTransactionAmount gives false. UseSimpleActions gives true. Otherwise the result
        /// is true only when there is exactly one group with FromQuantity and ToQuantity both 1,
        /// every valid item has ItemFactor exactly 1, and no action is DiscountAllArticles.
        /// Example: one group 1..1 with factors 1 and 1 and a ForceAmount action gives true, while
        /// a factor of 0.5 gives false.
        /// </summary>
        public bool SingleItem
        {
            get
            {
                if(singleItem!=null)
                {
                    return singleItem.Value;
                }

                // Setting false first means every path that does not set true still caches a
                // result.
                singleItem = false;

                if (MinTransactionAmount == null)
                {
                    if(UseSimpleActions)
                    {
                        singleItem = true;
                        return true;
                    }
                    // ItemGroups must not be null here, because reading Length on null throws.
                    if (ItemGroups.Length == 1)
                    {
                        PromotionItemGroup groupA = ItemGroups[0];
                        if (groupA.FromQuantity == 1 && groupA.ToQuantity == 1)
                        {
                            singleItem = true;
                            // The loop does not stop at the first factor other than 1, but one
                            // such item is enough to leave singleItem false.
                            foreach (PromotionItem item in ItemGroups[0].ValidItems)
                            {
                                if (item.ItemFactor != decimal.One) { singleItem = false; }
                            }
                            if (singleItem.Value)
                            {
                                // Actions must also be set by now, because a null array throws on
                                // Length.
                                for (int i = 0; i < Actions.Length; i++)
                                {
                                    if (Actions[i].Action == DbPromotionAction.ActivationActions.DiscountAllArticles)
                                    {
                                        singleItem = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                return singleItem.Value;
            }
        }
        private bool? containsMenus;

        /// <summary>
        /// A single group with no valid items counts as containing menus, since an empty ValidItems
        /// list matches every menu in ContainsMenu. Otherwise the result is true as soon as any
        /// valid item in any group has a MenuID other than 0; excluded items are not looked at. The
        /// result is cached on first read.
        /// </summary>
        public bool ContainsMenus
        {
            get
            {
                if (containsMenus != null)
                {
                    return containsMenus.Value;
                }
                // ItemGroups must be non-null, and the group must have at least one element for
                // ItemGroups[0] to be reached.
                if(ItemGroups.Length==1 && ItemGroups[0].ValidItems.Count==0)
                {
                    containsMenus=true;
                    return true;
                }
                containsMenus = false;
                foreach (PromotionItemGroup itemGroup in ItemGroups)
                {
                    foreach (PromotionItem item in itemGroup.ValidItems)
                    {
                        if (item.MenuID != 0)
                        {
                            containsMenus= true;
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        private bool? isGenerateMenuPromotion;

        /// <summary>
        /// Looks for a CreateMenu action. A null Actions array gives false, and that false stays
        /// cached even if Actions is assigned later.
        /// </summary>
        public bool IsGenerateMenuPromotion
        {
            get
            {
                if (isGenerateMenuPromotion != null)
                {
                    return isGenerateMenuPromotion.Value;
                }
                if(Actions!=null)
                {
                    foreach (DbPromotionAction action in Actions)
                    {
                        if(action.Action==DbPromotionAction.ActivationActions.CreateMenu)
                        {
                            isGenerateMenuPromotion = true;
                            return true;
                        }
                    }
                }
                isGenerateMenuPromotion = false;
                return false;
            }
        }


        /// <summary>
        /// SingleItem checks these actions for DiscountAllArticles, and IsGenerateMenuPromotion
        /// checks them for CreateMenu.
        /// </summary>
        [NonSerialized()]
        public DbPromotionAction[] Actions;
        [NonSerialized()]
        public DbPromotionSimpleAction[] SimpleActions;
        [NonSerialized()]
        public DbPromotionCostCenter[] CostCenters;
        [NonSerialized()]
        public DbPromotionCompany[] Companies;
        [NonSerialized()]
        public DbPromotionSubsidy[] Subsidies;
        [NonSerialized()]
        public Dictionary<int, ExclusionBehavior> BlockedPromotions;
    }

    /// <summary>
    /// PromotionID and DayOfWeek are the fields marked as unique-key members, so each pair appears
    /// in one row.
    /// </summary>
    [DbTable("promotion_time_validities")]
    public class DbPromotionTimeValidity : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("promotion_id", IsUniqueKeyMember = true)]
        public int PromotionID;
        [DbField("day_of_week", IsUniqueKeyMember = true)]
        public Days DayOfWeek;
        [DbField("start_time")]
        public int StartTime;
        [DbField("end_time")]
        public int EndTime;
    }

    /// <summary>
    /// ValidFrom and ValidTo start at DateTime.MinValue and MaxValue unless values are loaded into
    /// them.
    /// </summary>
    [DbTable("promotion_shop_validities")]
    public class DbPromotionShopValidity : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("shop_id")]
        public int shopID;
        [DbField("promotion_id")]
        public int PromotionID;
        [DbField("day_of_week")]
        public Days DayOfWeek;
        [DbField("start_time", -1)]
        public int StartTime;
        [DbField("end_time")]
        public int EndTime;
        [DbField("valid_from")]
        public DateTime ValidFrom = DateTime.MinValue;
        [DbField("valid_to")]
        public DateTime ValidTo = DateTime.MaxValue;

    }


    /// <summary>
    /// A link row pairing a promotion with one cost center. Both ids are unique-key members; the
    /// company and subsidy types below follow the same pattern.
    /// </summary>
    [DbTable("promotion_cost_centers")]
    public class DbPromotionCostCenter : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("promotion_id", IsUniqueKeyMember = true)]
        public int PromotionID;
        [DbField("cost_center_id", true, 0, IsUniqueKeyMember = true)]
        public int CostCenterID;
    }

    [DbTable("promotion_companies")]
    public class DbPromotionCompany : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("promotion_id", IsUniqueKeyMember = true)]
        public int PromotionID;
        [DbField("company_id", true, 0, IsUniqueKeyMember = true)]
        public int CompanyID;
    }

    [DbTable("promotion_subsidies")]
    public class DbPromotionSubsidy : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("promotion_id", IsUniqueKeyMember = true)]
        public int PromotionID;
        [DbField("subsidy_id", true, 0, IsUniqueKeyMember = true)]
        public int SubsidyID;
    }

    [DbTable("promotion_pricelevels")]
    public class DbPromotionPricelevels : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("promotion_id", IsUniqueKeyMember = true)]
        public int PromotionID;
        [DbField("pricelevel_id", IsUniqueKeyMember = true)]
        public int PricelevelID;
    }

    /// <summary>
    /// Holds one group of a promotion in memory. Quantities, a no-mix flag and an optional minimum
    /// amount describe the group, and two item lists decide membership.
    /// </summary>
    public class PromotionItemGroup
    {
        public int ID;
        public string Code;
        public bool GroupNoItemMix;
        public int FromQuantity;
        public int ToQuantity;
        public decimal? MinGroupAmount;
        /// <summary>
        /// An empty ValidItems list means the group accepts every article and every menu.
        /// ExcludedItems is then the only filter.
        /// </summary>
        public List<PromotionItem> ValidItems = new List<PromotionItem>();
        public List<PromotionItem> ExcludedItems = new List<PromotionItem>();


        /// <summary>
        /// Sets the out values to 1, 0 and false, then matches against ValidItems unless that list
        /// is empty. If the article also matches ExcludedItems, the result turns false, and the out
        /// values then describe the excluded item. When the method returns true, they come from the
        /// valid match, or keep their defaults when ValidItems is empty.
        /// </summary>
        public bool ContainsArticle(DbArticle article, int uomID, out decimal itemFactor, out int itemIndex, out bool useWeight)
        {
            itemFactor = decimal.One;
            useWeight = false;
            itemIndex = 0;

            bool retVal = ValidItems.Count == 0 || ContainsArticle(ValidItems, article, uomID, ref itemFactor, ref itemIndex, ref useWeight);
            if (retVal && ExcludedItems.Count > 0)
            {
                retVal = !ContainsArticle(ExcludedItems, article, uomID, ref itemFactor, ref itemIndex, ref useWeight);
            }
            return retVal;
        }
        /// <summary>
        /// Checks items in order and stops at the first match, because the loop condition ends once
        /// retVal is true and the continue statements reach that check. Menu items are skipped, and
        /// items bound to a unit other than uomID are skipped. An item matches by article ID, by
        /// the group ID for its group letter, or by a complex filter whose four group IDs all equal
        /// the article's.
        /// </summary>
        private bool ContainsArticle(List<PromotionItem> items, DbArticle article, int uomID, ref decimal itemFactor, ref int itemIndex, ref bool useWeight)
        {
            bool retVal = false;

            for (int i = 0; i < items.Count && retVal == false; i++)
            {
                PromotionItem item = items[i];
                if (item.MenuID != 0)
                {
                    continue;
                }

                // A UomUnitID of 0 accepts any unit. For example, an item with unit 3 is skipped
                // when uomID is 2.
                if (item.UomUnitID != 0 && item.UomUnitID != uomID)
                {
                    continue;
                }

                if (item.ArticleID == article.ID)
                {
                    retVal = true;
                    itemIndex = i;
                    itemFactor = item.ItemFactor;
                    useWeight = item.UseWeight;
                    continue;
                }
                // Only the article group that matches GroupLetter is compared. For example, letter
                // GroupB with GroupID 7 matches only an article whose GroupBID is 7.
                if (item.GroupID != 0 &&
                    ((item.GroupLetter == (int)GroupFamily.GroupA && item.GroupID == article.GroupAID) ||
                    (item.GroupLetter == (int)GroupFamily.GroupB && item.GroupID == article.GroupBID) ||
                    (item.GroupLetter == (int)GroupFamily.GroupC && item.GroupID == article.GroupCID) ||
                    (item.GroupLetter == (int)GroupFamily.GroupD && item.GroupID == article.GroupDID)))
                {
                    retVal = true;
                    itemIndex = i;
                    itemFactor = item.ItemFactor;
                    useWeight = item.UseWeight;
                    continue;
                }

                // The complex filter applies only when GroupID is 0. All four group IDs must be
                // equal, including ones that are 0.
                if (item.GroupID == 0 && item.ItemComplexFilter != null && article.GroupAID == item.ItemComplexFilter.GroupAID && article.GroupBID == item.ItemComplexFilter.GroupBID && article.GroupCID == item.ItemComplexFilter.GroupCID && article.GroupDID == item.ItemComplexFilter.GroupDID)
				{
                    retVal = true;
                    itemIndex = i;
                    itemFactor = item.ItemFactor;
                    useWeight = item.UseWeight;
                    continue;
                }
            }
            return retVal;
        }


        /// <summary>
        /// Follows ContainsArticle but takes no unit and returns no weight flag. When the method
        /// returns true, the out values come from the valid match or stay 1 and 0.
        /// </summary>
        public bool ContainsMenu(DbMenu menu, out decimal itemFactor, out int itemIndex)
        {
            itemFactor = decimal.One;
            itemIndex = 0;

            bool retVal;
            if (ValidItems.Count == 0)
            {
                retVal = true;
            }
            else
            {
                retVal = ContainsMenu(ValidItems, menu, ref itemFactor, ref itemIndex);
            }

            if (retVal && ExcludedItems.Count>0)
            {
                retVal = !ContainsMenu(ExcludedItems, menu, ref itemFactor, ref itemIndex);
            }

            return retVal;
        }
        private bool ContainsMenu(List<PromotionItem> items, DbMenu menu, ref decimal itemFactor, ref int itemIndex)
        {
            bool retVal = false;

            for (int i = 0; i < items.Count && retVal == false; i++)
            {
                PromotionItem item = items[i];

                // Items that name an article never match a menu. This mirrors the MenuID skip used
                // for articles.
                if (item.ArticleID != 0)
                {
                    continue;
                }

                if (item.MenuID == menu.ID)
                {
                    retVal = true;
                    itemIndex = i;
                    itemFactor = item.ItemFactor;
                    continue;
                }
                if (item.GroupID != 0 &&
                    ((item.GroupLetter == (int)GroupFamily.GroupA && item.GroupID == menu.GroupAID) ||
                    (item.GroupLetter == (int)GroupFamily.GroupB && item.GroupID == menu.GroupBID) ||
                    (item.GroupLetter == (int)GroupFamily.GroupC && item.GroupID == menu.GroupCID) ||
                    (item.GroupLetter == (int)GroupFamily.GroupD && item.GroupID == menu.GroupDID)))
                {
                    retVal = true;
                    itemIndex = i;
                    itemFactor = item.ItemFactor;
                    continue;
                }
                if (item.GroupID == 0 && item.ItemComplexFilter != null && menu.GroupAID == item.ItemComplexFilter.GroupAID && menu.GroupBID == item.ItemComplexFilter.GroupBID && menu.GroupCID == item.ItemComplexFilter.GroupCID && menu.GroupDID == item.ItemComplexFilter.GroupDID)
                {
                    retVal = true;
                    itemIndex = i;
                    itemFactor = item.ItemFactor;
                    continue;
                }
            }
            return retVal;
        }

        /// <summary>
        /// MemberwiseClone copies the scalar fields. Both lists are then rebuilt from per-item
        /// copies, so changes to the copy's lists or items do not reach the original.
        /// </summary>
        public virtual PromotionItemGroup GetACopy()
        {
            PromotionItemGroup retVal = (PromotionItemGroup)this.MemberwiseClone();
            retVal.ValidItems = new List<PromotionItem>();
            retVal.ExcludedItems = new List<PromotionItem>();
            foreach (PromotionItem item in this.ValidItems)
            {
                retVal.ValidItems.Add(item.GetACopy());
            }
            foreach (PromotionItem item in this.ExcludedItems)
            {
                retVal.ExcludedItems.Add(item.GetACopy());
            }
            return retVal;
        }
    }

    public class PromotionItem
    {
        public decimal ItemFactor;
        public bool UseWeight;
        public int ArticleID;
        public int MenuID;
        public int UomUnitID;
        [Obsolete("Please, use Group")]
        public int GroupLetter;
        public List<NonStandardField> CustomFields = new List<NonStandardField>();
        public int GroupID;
        public ItemComplexFilterClass ItemComplexFilter;
		/// <summary>
		/// Reads and writes the same storage as the obsolete GroupLetter field, through a cast to
		/// and from GroupFamily.
		/// </summary>
		public GroupFamily Group { get => (GroupFamily)GroupLetter; set => GroupLetter = (int)value; }
        public class ItemComplexFilterClass
        {
            public int ID;
            public string Code;
            public string Description;
            public int GroupAID;
            public int GroupBID;
            public int GroupCID;
            public int GroupDID;
        }
        /// <summary>
        /// Upper-cases the name and looks it up with BinarySearch. That search is correct only if
        /// CustomFields is kept sorted by NonStandardField's own comparison. A name that is not
        /// found returns null, and a null name throws when ToUpper is called on it.
        /// </summary>
        public object this[string fieldName]
        {
            get
            {
                int retval = CustomFields.BinarySearch(new NonStandardField(fieldName.ToUpper(), 0));
                if (retval >= 0)//field found
                {
                    return CustomFields[retval].Value;
                }
                return null;
            }
        }
        /// <summary>
        /// CustomFields is copied entry by entry through NonStandardField.GetACopy.
        /// ItemComplexFilter is still copied by reference, so the copy and the original share one
        /// filter object.
        /// </summary>
        public virtual PromotionItem GetACopy()
        {
            PromotionItem retVal = (PromotionItem)this.MemberwiseClone();
            retVal.CustomFields = new List<NonStandardField>();
            foreach (NonStandardField item in this.CustomFields)
            {
                retVal.CustomFields.Add(item.GetACopy());
            }
            return retVal;
        }
    }

    /// <summary>
    /// A flat row for one promotion item. It repeats the group-level columns (code, quantities,
    /// no-mix, minimum amount) next to the item columns, and Excluded marks which list the item
    /// belongs to.
    /// </summary>
    [DbTable("promotion_items")]
    public class DbPromotionItem : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;
        [DbField("group_code")]
        public string GroupCode;
        [DbField("no_item_mix")]
        public bool GroupNoItemMix;
        [DbField("from_quantity")]
        public int FromQuantity;
        [DbField("to_quantity")]
        public int ToQuantity;
        [DbField("min_group_amount")]
        public decimal? MinGroupAmount;
        [DbField("promotion_id")]
        public int PromotionID;
        [DbField("promo_group_id")]
        public int PromotionItemGroupID;
        [DbField("excluded")]
        public bool Excluded;
        [DbField("multiplier")]
        public int Multiplier;
        /// <summary>
        /// This field is mapped to the quantity column.
        /// </summary>
        [DbField("quantity")]
        public int Divisor;
        /// <summary>
        /// Starts from Divisor when it is positive, otherwise 1, then divides by Multiplier when it
        /// is positive. Examples: Divisor 3 and Multiplier 2 give 1.5, Divisor 0 and Multiplier 4
        /// give 0.25, and both 0 give 1.
        /// </summary>
        public decimal ItemFactor
        {
            get
            {
                decimal retval = decimal.One;
                if (Divisor>0)
                {
                    retval = Divisor;
                }
                if (Multiplier > 0)
                {
                    retval /= Multiplier;
                }
                return retval;
            }
        }
        [DbField("use_weight")]
        public bool UseWeight;
        [DbField("article_id")]
        public int ArticleID;
        [DbField("menu_id")]
        public int MenuID;
        [DbField("uom_unit_id", true, 0)]
        public int UomUnitID;
        [Obsolete("Please, use Group")]
        [DbField("group_letter")]
        public int GroupLetter;
        [DbField("group_id", true, 0)]
        public int GroupID;
        /// <summary>
        /// Stores only the filter's id. PromotionItem instead holds the filter object itself.
        /// </summary>
        [DbField("item_complex_filter_id", true, 0)]
        public int ItemComplexFilterIndexID;
        public GroupFamily Group { get=> (GroupFamily)GroupLetter; set => GroupLetter = (int)value; }

    }

    [DbTable("promotion_actions")]
    public class DbPromotionAction : LocalDBClassBase
    {
        /// <summary>
        /// The values run from 1 to 10, with CreateMenu set to 999. Code in this file checks for
        /// DiscountAllArticles and CreateMenu.
        /// </summary>
        public enum ActivationActions
        {
            ForceAmount = 1,
            DiscountCheapest = 2,
            DiscountExpensive = 3,
            DiscountPromotedArticles = 4,
            DiscountAllArticles = 5,
            SellArticle = 6,
            OfferCheapest = 7,
            OfferExpensive = 8,
            PrintBarcodeVoucher = 9,
            PrintText = 10,
            CreateMenu = 999,
        }


        [DbField("ID")]
        public int ID;
        [DbField("promotion_id")]
        public int PromotionID;
        [DbField("activation_action")]
        public ActivationActions Action;
        [DbField("promoted_amount")]
        public decimal PromotedAmount;
        [DbField("free_articles")]
        public int FreeArticles;
        [DbField("discount_id")]
        public int DiscountID;
        [DbField("article_id")]
        public int ArticleID;
        [DbField("promotion_item_group_id")]
        public int PromotionItemGroupID;
        [DbField("article_causal_id")]
        public int ArticleCausalID;
        [DbField("voucher_promotion_id")]
        public int VoucherPromotionID;
        [DbField("promotion_text", true)]
        public string PromotionText;
        [DbField("promo_picture_id")]
        public int PromoPictureID;
    }
}
