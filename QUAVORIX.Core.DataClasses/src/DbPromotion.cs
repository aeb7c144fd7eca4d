/*
 * Describes one promotion row: validity window, activation mode, customer and article eligibility
 * flags, count and amount limits, and variable-barcode settings, each bound to a column by
 * DbField. The arrays of actions, item groups, cost centers, companies, subsidies and concept
 * stores have no DbField and are set on the object apart from the row. SingleItem, ContainsMenus
 * and IsGenerateMenuPromotion read ItemGroups and Actions once and cache the answer in private
 * nullable fields. Those arrays must therefore be set before the first read, and later changes to
 * them are not seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("promotions")]
    [FieldNameConversionMapping("MaxPromotionsPerTransaction", "MaxPromotionsPerTransaction")]
    [SerializationMap("DbPromotion-771ac0d4-8894-4973-9813-20b945f10dba")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotion")]
    public class DbPromotion : LocalDBClassBase
    {
        /// <summary>
        /// Stored in activation_mode as its integer value; in MaxPromotionsPerTransaction,
        /// Automatic selects a different limit field from the other modes.
        /// </summary>
        [SerializationMap("DbPromotion+ActivationModes-ea280523-76bf-48e5-a592-9d5ce8e30c13")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotion+ActivationModes")]
        public enum ActivationModes
        {
            Automatic = 1,
            Manual = 2,
            Barcode = 3,
            OnlineMode = 4,
            VariableBarcode = 5,
            WithForce = 6
        }

        [SerializationMap("DbPromotion+BarcodeDiscountTypes-a65d88c7-25e9-4600-a749-c2d97d684f84")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotion+BarcodeDiscountTypes")]
        public enum BarcodeDiscountTypes
        {
            PercentOnPromotedItems = 1,
            PercentOnTransaction = 2,
            Amount = 3,
            TresholdAmount = 4
        }

        /// <summary>
        /// Value type of BlockedPromotions, saying how each blocked entry acts.
        /// </summary>
        [SerializationMap("DbPromotion+ExclusionBehavior-4c4b4fb8-be30-4126-b649-7fb378a8dc70")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotion+ExclusionBehavior")]
        public enum ExclusionBehavior
        {
            ExcludeArticles = 1,    // Articoli esclusi
            BlockPromotion = 2      // Promozioni bloccate
        }

        /// <summary>
        /// Stored in variable_bdc_promo_type; in IsVariableBarcodeWithWhitelist, only EAN13, ITF14
        /// and CODE39 count.
        /// </summary>
        [SerializationMap("DbPromotion+VariableBarcodeType-854a89a2-a280-4c5e-bec9-595d27d22351")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotion+VariableBarcodeType")]
        public enum VariableBarcodeType
        {
            NoCode = 0,
            QRcode = 1,
            EAN13 = 2,
            ITF14 = 3,
            CODE39 = 4,
            CASH = 5,
            GS1 = 6,
            PERCENTAGE = 7,
            STANDARD = 8,
            VOUCHER = 9,
            WHITELIST = 10,
            /// <summary>
            /// An alias declared as NoCode, so both names share the value 0 and compare equal;
            /// ToString on a 0 value may give either name.
            /// </summary>
            None = NoCode
        }

        [DbField("id")]
        /// <summary>
        /// Get the promotion ID
        /// </summary>
        public int ID;

        [DbField("code")]
        /// <summary>
        /// Get the promotion code
        /// </summary>
        public string Code;

        [DbField("description")]
        /// <summary>
        /// Get the promotion description
        /// </summary>
        public string Description;

        [DbField("visibility_criteria_id")]
        public int VisibilityCriteriaID;

        /// <summary>
        /// With these defaults, an object that has not been loaded is valid from DateTime.MinValue
        /// to DateTime.MaxValue, a window open at both ends.
        /// </summary>
        [DbField("valid_from")]
        /// <summary>
        /// Get the DateTime from which the promotion is valid
        /// </summary>
        public DateTime ValidFrom = DateTime.MinValue;

        [DbField("valid_to")]
        /// <summary>
        /// Get the DateTime to which the promotion is valid
        /// </summary>
        public DateTime ValidTo = DateTime.MaxValue;

        [DbField("notes1", Nullable = true)]
        /// <summary>
        /// Get the user notes 1
        /// </summary>
        public string Notes1;

        [DbField("notes2", Nullable = true)]
        /// <summary>
        /// Get the user notes 2
        /// </summary>
        public string Notes2;

        [DbField("notes3", Nullable = true)]
        /// <summary>
        /// Get the user notes 3
        /// </summary>
        public string Notes3;

        [DbField("printout_notes", Nullable = true)]
        public string PrintoutNotes;

        [DbField("display_message", Nullable = true)]
        /// <summary>
        /// Get the display message
        /// </summary>
        public string DisplayMessage;

        [DbField("is_valid")]
        /// <summary>
        /// Flag true if the promotion can be applied
        /// </summary>
        public bool IsValid;

        [DbField("activation_mode")]
        /// <summary>
        /// Mode of activation of the promotion
        /// </summary>
        public ActivationModes ActivationMode;

        [DbField("apply_to_cheaper_articles")]
        /// <summary>
        /// Flag true if the promotion have to be applied to the cheaper articles
        /// </summary>
        public bool ApplyToCheaperArticles;

        [DbField("apply_to_promoted_articles")]
        /// <summary>
        /// Flag true if the promotion have to be applied to promoted articles
        /// </summary>
        public bool ApplyToPromotedArticles;

        [DbField("apply_to_discounted_articles")]
        /// <summary>
        /// Flag true if the promotion have to be applied to the discounted articles
        /// </summary>
        public bool ApplyToDiscountedArticles;

        [DbField("apply_to_generic_customers")]
        /// <summary>
        /// Flag true if the promotion can be applied to generic customers
        /// </summary>
        public bool ApplyToGenericCustomers;

        [DbField("apply_to_registered_customers")]
        /// <summary>
        /// Flag true if the promotion can be applied to registered customers
        /// </summary>
        public bool ApplyToRegisteredCustomers;

        [DbField("apply_to_subsidized_customers")]
        /// <summary>
        /// Flag true if the promotion can be applied to subsidized customers
        /// </summary>
        public bool ApplyToSubsidizedCustomers;

        [DbField("apply_to_marked_articles")]
        public bool ApplyToMarkedArticles;

        /// <summary>
        /// A null from_guests reads as Int32.MinValue and a null to_guests as Int32.MaxValue, so a
        /// missing bound leaves the guest range open on that side.
        /// </summary>
        [DbField("from_guests", NullValue = Int32.MinValue)]
        public int FromGuests;

        [DbField("to_guests", NullValue = Int32.MaxValue)]
        public int ToGuests;

        /// <summary>
        /// Read through MaxPromotionsPerTransaction only for non-Automatic promotions; its
        /// initializer and its null mapping both give Int32.MaxValue.
        /// </summary>
        [DbField("max_promos_per_transaction", Nullable = true, NullValue = Int32.MaxValue)]
        public int MaxPromotionsPerTransactionInternal = Int32.MaxValue;

        /// <summary>
        /// Returned by MaxPromotionsPerTransaction for Automatic promotions. A null column reads as
        /// Int32.MaxValue, but an object not loaded from the database keeps 0, since there is no
        /// initializer.
        /// </summary>
        [DbField("max_promotions", Nullable = true, NullValue = Int32.MaxValue)]
        public int MaxPromotions;

        [DbField("max_promotion_amount")]
        /// <summary>
        /// Restituisce un decimale con il valore massimo di promozioni applicabili
        /// </summary>
        public decimal MaxPromotionAmount = decimal.MaxValue;

        /// <summary>
        /// Nullable, unlike the other amounts. SingleItem can be true only when this is null.
        /// </summary>
        [DbField("min_transaction_amount")]
        /// <summary>
        /// Restituisce il valore del tot minimo delle somme degli articoli della transazione tale da renderla promozionabile
        /// </summary>
        public decimal? MinTransactionAmount;

        /// <summary>
        /// Not nullable; when not loaded it holds decimal.MinValue from its initializer.
        /// </summary>
        [DbField("min_articles_amount")]
        /// <summary>
        /// Restituisce il valore minimo di prezzo degli articoli da includere nel calcolo della transazione
        /// </summary>
        public decimal MinPromotedArticlesAmount = decimal.MinValue;

        [DbField("is_composite")]
        /// <summary>
        /// Flag true se la promozione è composta da combinazioni di articoli
        /// </summary>
        public bool IsComposite;

        [DbField("suggested_sale_remaining_art")]
        public int SuggestedSaleRemainingArticles;

        /// <summary>
        /// Picks the per-transaction cap by mode. Automatic uses MaxPromotions, and every other
        /// mode uses MaxPromotionsPerTransactionInternal. Example: a Manual promotion with
        /// max_promos_per_transaction null and max_promotions 3 returns Int32.MaxValue, not 3.
        /// </summary>
        public int MaxPromotionsPerTransaction
        {
            get
            {
                if(ActivationMode == ActivationModes.Automatic)
                {
                    return MaxPromotions;
                }
                else
                {
                    return MaxPromotionsPerTransactionInternal; 
                    
                }

            }
        }

        /// <summary>
        /// This and the other NonSerialized arrays below have no DbField. Of them, ItemGroups and
        /// Actions feed the cached properties further down.
        /// </summary>
        [NonSerialized]
        public int[] PricelevelIDs;

        [NonSerialized]
        public DbPromotionShopValidity[] PromotionValiditiesOverride;

        [NonSerialized]
        public DbDayTimeValidity[] DayTimeValidities;

        /// <summary>
        /// When set and MinTransactionAmount is null, SingleItem returns true without looking at
        /// ItemGroups or Actions.
        /// </summary>
        [DbField("use_simple_actions")]
        public bool UseSimpleActions;

        [DbField("activation_order")]
        public int ActivationOrder;

        [NonSerialized]
        public PromotionItemGroup[] ItemGroups;

        /// <summary>
        /// Supplies the lower 32 bits of CombinationID.
        /// </summary>
        [NonSerialized]
        public int NoMixCombinationNumber;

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

        [DbField("variable_bcd_fixedpart", Nullable = true)]
        public string VariableBarcodeFixedPart;

        [DbField("barcode_start_validity")]
        public bool IncludeBarcodeStartValidity;

        [DbField("barcode_starting_date", Nullable = true)]
        public DateTime BarcodeStartingDate = DateTime.MinValue;

        /// <summary>
        /// A null barcode_starting_days reads as 0, the same as an explicit zero;
        /// barcode_expiration_days below is mapped the same way.
        /// </summary>
        [DbField("barcode_starting_days", Nullable = true, NullValue = 0)]
        public int BarcodeStartingDays;

        [DbField("barcode_expiration")]
        public bool IncludeBarcodeExpiration;

        [DbField("barcode_expiration_date", Nullable = true)]
        public DateTime BarcodeExpirationDate = DateTime.MinValue;

        [DbField("barcode_expiration_days", Nullable = true, NullValue = 0)]
        public int BarcodeExpirationDays;

        [DbField("discount_in_barcode")]
        public bool DiscountInBarcode;

        [DbField("barcode_discount_type")]
        public BarcodeDiscountTypes BarcodeDiscountType;

        [DbField("barcode_discount_value")]
        public decimal BarcodeDiscountValue;

        /// <summary>
        /// The column is nullable but declares no NullValue; the enum's 0 member is NoCode.
        /// </summary>
        [DbField("variable_bdc_promo_type", Nullable = true)]
        public VariableBarcodeType VariableBarcodePromoType;

        /// <summary>
        /// An auto-property with no DbField, so it is bound to no column of promotions.
        /// </summary>
        public bool SecondLevelPromotion {get;set;}

        [DbField("barcode_discount_treshold")]
        public decimal? BarcodeDiscountThreshold;

        [DbField("barcode_discount_repetition")]
        public int? BarcodeDiscountRepetition;

        public bool IsVariableBarcodeWithWhitelist
        {
            get
            {
                // True only when GenerateVariableBarcode is set and the type is EAN13, ITF14 or
                // CODE39; any other type, WHITELIST included, gives false.
                return GenerateVariableBarcode && (
                    VariableBarcodePromoType == VariableBarcodeType.EAN13 || 
                    VariableBarcodePromoType == VariableBarcodeType.ITF14 ||
                    VariableBarcodePromoType == VariableBarcodeType.CODE39
                );
            }
        }

        [DbField("use_net_amount")]
        public bool UseNetAmount;

        public long CombinationID
        {
            get
            {
                // Packs ID into the upper 32 bits and NoMixCombinationNumber into the lower ones.
                // Example: ID 5 and number 3 give 5 × 4294967296 + 3 = 21474836483. ID is widened
                // to long before the shift, because shifting an int by 32 leaves it unchanged. For
                // a non-negative number, both parts come back through >> 32 and by masking the low
                // 32 bits.
                return (Convert.ToInt64(ID) << 32) + NoMixCombinationNumber;
            }
        }

        [NonSerialized]
        public DbPromotionAction[] Actions;

        [NonSerialized]
        public DbPromotionSimpleAction[] SimpleActions;

        [NonSerialized]
        public DbPromotionCostCenter[] CostCenters;
        
        [NonSerialized]
        public DbPromotionCompany[] Companies;

        [NonSerialized]
        /// <summary>
        /// Selected subsidies for the promotion
        /// </summary>
        public DbPromotionSubsidy[] Subsidies;

        [NonSerialized]
        /// <summary>
        /// Selected conceptstores for the promotion
        /// </summary>
        public DbPromotionConceptStore[] ConceptStores;

        /// <summary>
        /// Caches for SingleItem, ContainsMenus and IsGenerateMenuPromotion. Null means not yet
        /// computed, and nothing in this class resets them.
        /// </summary>
        private bool? singleItem = null;
        private bool? containsMenus = null;
        private bool? isGenerateMenuPromotion = null;

        /// <summary>
        /// Not bound by DbField; maps an int key to an ExclusionBehavior.
        /// </summary>
        [NonSerialized]
        public Dictionary<int, ExclusionBehavior> BlockedPromotions;

        /// <summary>
        /// True only when MinTransactionAmount is null and either UseSimpleActions is set, or there
        /// is exactly one item group with FromQuantity and ToQuantity both 1, where every valid
        /// item has ItemFactor 1 and no action is DiscountAllArticles.
        /// </summary>
        public bool SingleItem
        {
            get
            {
                if (singleItem != null)
                    return singleItem.Value;

                // Set to false first, so every path that does not reach a true assignment caches
                // false.
                singleItem = false;

                // On the group path, ItemGroups and, once the item check passes, Actions are read
                // directly, so both must be set before the first read.
                if (MinTransactionAmount == null)
                {
                    if (UseSimpleActions)
                        singleItem = true;
                    else if (ItemGroups.Length == 1)
                    {
                        PromotionItemGroup group = ItemGroups[0];

                        if (group.FromQuantity == 1 && group.ToQuantity == 1)
                        {
                            singleItem = true;
                            foreach (PromotionItem item in ItemGroups[0].ValidItems)
                            {
                                // A single item whose factor is not 1 makes the result false; the
                                // loop stops there.
                                if (item.ItemFactor != 1)
                                {
                                    singleItem = false;
                                    break;
                                }
                            }

                            if (singleItem.Value)
                            {
                                // Actions is scanned only after every item passed, and the first
                                // DiscountAllArticles action ends the scan.
                                foreach (DbPromotionAction action in Actions)
                                {
                                    if (action.Action == DbPromotionAction.ActivationActions.DiscountAllArticles)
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

        /// <summary>
        /// True when the only item group has no valid items, or when any valid item in any group
        /// has a nonzero MenuID. The answer is cached on first read.
        /// </summary>
        public bool ContainsMenus
        {
            get
            {
                if (containsMenus != null)
                    return containsMenus.Value;

                if (this.ItemGroups.Length == 1 && this.ItemGroups[0].ValidItems.Count == 0)
                {
                    this.containsMenus = true;
                    return true;
                }

                // Caches false before the scan; a hit overwrites it with true and returns at once.
                this.containsMenus = false;
                foreach (PromotionItemGroup group in this.ItemGroups)
                {
                    foreach (PromotionItem item in group.ValidItems)
                    {
                        if (item.MenuID != 0)
                        {
                            this.containsMenus = true;
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        public bool HasConceptStores
        {
            get
            {
                // The null-conditional makes a null array give false, the same as an empty one.
                return this.ConceptStores?.Any() == true;
            }
        }

        public bool IsGenerateMenuPromotion
        {
            get
            {
                if (this.isGenerateMenuPromotion != null)
                    return isGenerateMenuPromotion.Value;


                // A null Actions array falls through to false, and that false is cached as well.
                if (this.Actions != null)
                {
                    foreach (var action in this.Actions)
                    {
                        if (action.Action == DbPromotionAction.ActivationActions.CreateMenu)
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

    }
}
