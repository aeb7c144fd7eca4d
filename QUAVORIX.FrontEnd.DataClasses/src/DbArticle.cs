/*
 * Maps an articles row to an object through DbField attributes and adds derived rules on top of
 * the stored columns: whether discounts, supplements and service apply, and which prepay modes are
 * accepted. After the core row is loaded with its ID, LoadAdditionalData runs more queries on a
 * caller-supplied command. These fill the VAT overrides, production centers, custom attributes and
 * the swap set, and a single regional VAT override also replaces the article's own VAT ids. Until
 * that call the lists hold only what the constructor and field initializers put there. GetACopy
 * deep-copies three of the related lists on top of the base copy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using QUAVORIX.DbHelper;
using QUAVORIX.Debug;
using QUAVORIX.Serialization;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.DataClasses
{    
    [Serializable()]
    [DbTable("articles")]
    [QUAVORIX.Serialization.FieldNameConversionMapping("MeasureUnit", "MeasureUnitID")]
    public class DbArticle : LocalDBClassBase
    {
        [DbField("id")]
        public Int32 ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public String Code;
        [DbField("fastcode")]
        public String Fastcode;
        [DbField("description")]
        public String Description;     

        /// <summary>
        /// The raw column value is kept here, so the 20-character fallback in the property getter
        /// is never written back to the database.
        /// </summary>
        [DbField("short_description")]
        string shortDescription;

        /// <summary>
        /// used for presentation purpose
        /// </summary>
        public string ShortDescription
        {
            // Falls back to the start of Description when no short description is stored. A
            // 35-character description yields its first 20 characters, a 12-character one yields
            // all 12, and a null or empty Description yields "".
            get
            {
                if (string.IsNullOrEmpty(shortDescription))
                {
                    if (string.IsNullOrEmpty(Description))
                        return "";
                    return Description.Substring(0, Math.Min(Description.Length, 20));
                }
                else
                    return shortDescription;
            }
            set
            {
                shortDescription = value;
            }
        }

        [DbField("notes1")]
        public String Notes1;
        [DbField("notes2")]
        public String Notes2;
        [DbField("notes3")]
        public String Notes3;
        [DbField("group_a_id", Nullable = true, NullValue = 0)]
        public Int32 GroupAID;
        [DbField("group_b_id", Nullable = true, NullValue = 0)]
        public Int32 GroupBID;
        [DbField("group_c_id", Nullable = true, NullValue = 0)]
        public Int32 GroupCID;
        [DbField("group_d_id", Nullable = true, NullValue = 0)]
        public Int32 GroupDID;
        [DbField("subsidy_group_id", Nullable = true, NullValue = 0)]
        public Int32 SubsidyGroupID;
        /// <summary>
        /// VisibilityCriteriaID forms the unique key together with Code, so the same code can exist
        /// once per visibility criteria.
        /// </summary>
        [DbField("visibility_criteria_id", IsUniqueKeyMember = true)]
        public Int32 VisibilityCriteriaID;
        [DbField("is_valid")]
        protected Boolean IsValid = true;
        /// <summary>
        /// ValidFrom and ValidTo default to the widest DateTime range when no value is loaded for
        /// them.
        /// </summary>
        [DbField("valid_from", Nullable = true)]
        public DateTime ValidFrom = DateTime.MinValue;
        [DbField("valid_to", Nullable = true)]
        public DateTime ValidTo = DateTime.MaxValue;
        /// <summary>
        /// The three mappings turn the stored strings "Pieces", "Kg" and "Liter" into the
        /// StdMeasureUnitIds numbers 1, 2 and 3. Any other string has no mapping here.
        /// </summary>
        [DbField("measure_unit_id")]
        // Backwards compatability conversions
        [FieldValueConversionMapping(typeof(string), typeof(int), "Pieces",     (int)StdMeasureUnitIds.Pieces)]
        [FieldValueConversionMapping(typeof(string), typeof(int), "Kg",         (int)StdMeasureUnitIds.Kilogram)]
        [FieldValueConversionMapping(typeof(string), typeof(int), "Liter",      (int)StdMeasureUnitIds.Liter)]
        public Int32 MeasureUnitID;
        [DbField("tare")]
        public Decimal Tare;
        [DbField("barcode_tare")]
        public Boolean BarcodeTare;
        [DbField("print_coupon")]
        public Boolean PrintCoupon;
        /// <summary>
        /// Vat1ID to Vat4ID store null as 0. LoadAdditionalData overwrites all four when exactly
        /// one regional override is found.
        /// </summary>
        [DbField("vat1_id", Nullable = true, NullValue = 0)]
        public Int32 Vat1ID;
        [DbField("vat2_id", Nullable = true, NullValue = 0)]
        public Int32 Vat2ID;
        [DbField("vat3_id", Nullable = true, NullValue = 0)]
        public Int32 Vat3ID;
        [DbField("vat4_id", Nullable = true, NullValue = 0)]
        public Int32 Vat4ID;
        /// <summary>
        /// The constructor creates this list, and LoadAdditionalData clears and refills it. The
        /// public setter can replace it with null, and GetACopy tolerates that.
        /// </summary>
        private List<DbArticleVatOverride> vatOverrides;

        public List<DbArticleVatOverride> VatOverrides
        {
            get { return vatOverrides; }
            set { vatOverrides = value; }
        }

        [DbField("uom_group_id", Nullable = true, NullValue = 0)]
        public Int32 UOMGroupID;
        [DbField("reference_price")]
        public Decimal? ReferencePrice;
        [DbField("reference_formula")]
        public String ReferenceFormula;
        /// <summary>
        /// This backing field is the only input of SupplementsAllowed and one of the inputs of
        /// DiscountsAllowed.
        /// </summary>
        [DbField("discount_supplement_behaviour")]
        DiscountsSupplementsBehaviour discountSupplementBehaviour;
        public DiscountsSupplementsBehaviour DiscountSupplementBehaviour
        {
            get { return discountSupplementBehaviour; }
            set { discountSupplementBehaviour = value; }
        }
        [DbField("promotions_behaviour")]
        public Boolean ExcludeFromPromotions;
        /// <summary>
        /// Holds the stored flag only. The ExcludedFromService getter can report true even when
        /// this is false.
        /// </summary>
        [DbField("no_service")]
        bool excludedFromService;
        [DbField("not_returnable")]
        public Boolean NotReturnable;
        [DbField("non_food")]
        public Boolean NotFood;
        [DbField("lunch_value")]
        public Decimal LunchValue;
        [DbField("article_type")]
        public ArticleTypes Type;
        [DbField("not_printed")]
        public Boolean DoNotPrint;
        [DbField("printout_notes")]
        public String PrintoutNotes;
        [DbField("prompt_price")]
        public Boolean PromptPrice;
        [DbField("no_price_change")]
        public Boolean NoPriceChange;
        [DbField("approve_price_change")]
        public Boolean ApprovePriceChange;
        [DbField("course_id", Nullable = true, NullValue = 0)]
        public Int32 CourseID;
        [DbField("is_addition")]
        public Boolean IsAddition;
        [DbField("is_container")]
        public Boolean IsContainer;
        [DbField("link_uom_to_owner")]
        public Boolean LlinkUomToOwner;

        /// <summary>
        /// Numbering starts at 1, so 0 matches no member. The constructor sets DrawerAndTurnover as
        /// the default.
        /// </summary>
        public enum ArticleTypes
        {
            DrawerAndTurnover = 1,
            NoDrawerNoTurnover,
            DrawerNoTurnover,
            Service
        }

        /// <summary>
        /// False when any one of these holds: the type is NoDrawerNoTurnover, DoNotPrint is set, or
        /// the behaviour is NoDiscounts (1) or NoDiscountsNoSupplements (3). For example, a
        /// printable DrawerAndTurnover article with behaviour Allowed gives true.
        /// </summary>
        public bool DiscountsAllowed
        {
            get
            {
                if ((Type == ArticleTypes.NoDrawerNoTurnover) ||
                    (DoNotPrint == true) ||
                    ((discountSupplementBehaviour == DiscountsSupplementsBehaviour.NoDiscounts) ||
                    (discountSupplementBehaviour == DiscountsSupplementsBehaviour.NoDiscountsNoSupplements)))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Depends only on the behaviour value. NoSupplemets (2) and NoDiscountsNoSupplements (3)
        /// give false, while Allowed (0) and NoDiscounts (1) give true.
        /// </summary>
        public bool SupplementsAllowed
        {
            get
            {
                if ((discountSupplementBehaviour == DiscountsSupplementsBehaviour.NoSupplemets) ||
                    (discountSupplementBehaviour == DiscountsSupplementsBehaviour.NoDiscountsNoSupplements))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// A NoDrawerNoTurnover article always reports true. The setter changes only the stored
        /// flag, so setting false on such an article has no visible effect.
        /// </summary>
        public bool ExcludedFromService
        {
            get
            {
                if (Type == ArticleTypes.NoDrawerNoTurnover)
                    return true;
                return excludedFromService;
            }
            set { excludedFromService = value; }
        }

        /// <summary>
        /// Carries no DbField attribute, so this flag is runtime state only and is not mapped to a
        /// column.
        /// </summary>
        private bool isAutomaticAddition = false;

        public bool IsAutomaticAddition
        {
            get { return isAutomaticAddition; }
            set { isAutomaticAddition = value; }
        }

        /// <summary>
        /// A set of prepay modes that is only written and tested through DbCustomer.SetPrepayMode
        /// and CheckPrepayMode. The constructor enables both PreCollectedVAT and PostCollectedVAT.
        /// </summary>
        [DbField("prepay_mode")]
        protected PrepayMode allowedPrepayModes;

        public bool IsPreCollectedPayable
        {
            get
            {
                return DbCustomer.CheckPrepayMode(this.allowedPrepayModes, PrepayMode.PreCollectedVAT);
            }
        }

        public bool IsPostCollectedPayable
        {
            get
            {
                return DbCustomer.CheckPrepayMode(this.allowedPrepayModes, PrepayMode.PostCollectedVAT);
            }
        }

        /// <summary>
        /// The same test as the two properties above, but for any mode the caller passes.
        /// </summary>
        public bool IsPayable(PrepayMode checkMode)
        {
            return DbCustomer.CheckPrepayMode(this.allowedPrepayModes, checkMode);
        }

        [DbField("show_image_in_keys")]
        public Boolean ShowImageInArticleKeys;
        [DbField("hide_desc_in_abc_area")]
        public Boolean HideDescInABCArea;
        [DbField("image_position")]
        public int ImagePosition;

        [DbField("can_swap")]
        public int CanSwap;
        /// <summary>
        /// Not mapped to a column. It starts empty, so HasSwappingSet is false until
        /// LoadAdditionalData finds swap articles.
        /// </summary>
        List<DbArticle> _articleSwaps = new List<DbArticle>();
        /// <summary>
        /// ProductionCenters and CustomAttributes start empty and are cleared and refilled by
        /// LoadAdditionalData.
        /// </summary>
        public List<DbProductionCenter> ProductionCenters = new List<DbProductionCenter>();
        public List<DbCustomAttribute> CustomAttributes = new List<DbCustomAttribute>();

        /// <summary>
        /// Both prepay modes are set here, so a freshly built article is payable in either mode
        /// unless a loaded value replaces the field.
        /// </summary>
        public DbArticle()
        {
            Type = ArticleTypes.DrawerAndTurnover;
            vatOverrides = new List<DbArticleVatOverride>();
            DbCustomer.SetPrepayMode(ref this.allowedPrepayModes, PrepayMode.PreCollectedVAT);
            DbCustomer.SetPrepayMode(ref this.allowedPrepayModes, PrepayMode.PostCollectedVAT);
        }

        public bool HasSwappingSet()
        {
            return _articleSwaps.Count > 0;
        }

        /// <summary>
        /// Returns the internal list itself, not a copy, so a caller that changes it changes the
        /// article.
        /// </summary>
        public List<DbArticle> SwappingSet()
        {
            return _articleSwaps;
        }

        /// <summary>
        /// Reuses the one command for every query by resetting CommandText before each, and needs
        /// ID to be set first. Every exception is logged and swallowed, so after a failure the
        /// remaining lists keep whatever they held before.
        /// </summary>
        public void LoadAdditionalData(GenericDbCommand cmd, string regionsList, int shopID)
        {
            try
            {
                Stopwatch sw = Stopwatch.StartNew();

                // Cleans the region list: it splits on commas, trims spaces and single quotes, and
                // keeps only entries that parse as integers. For example, "'3', 7,abc" becomes
                // "3,7".
                string safeRegionsList = string.Join(",", (regionsList ?? string.Empty).Split(',')
                    .Select(r => r.Trim().Trim('\''))
                    .Where(r => { int v; return int.TryParse(r, out v); })
                    .ToArray());
                // An empty result becomes NULL, so the IN clause stays valid SQL and matches no
                // region.
                if (safeRegionsList.Length == 0)
                    safeRegionsList = "NULL";
                cmd.CommandText = String.Format("SELECT * FROM article_vat_overrides WHERE article_id={0} AND region_id IN ({1}) ORDER BY state DESC", ID, safeRegionsList);
                DbArticleVatOverride[] vatOverridesRecords = SelectRecordArray<DbArticleVatOverride>(cmd);
                VatOverrides.Clear();               
                // With exactly one override, its four VAT ids replace the article's own. With
                // several, they are only listed and the article's ids stay as loaded. With none,
                // the list stays empty.
                if (vatOverridesRecords.Length == 1)
                {
                    DbArticleVatOverride ovr = vatOverridesRecords[0];
                    Vat1ID = ovr.Vat1ID; Vat2ID = ovr.Vat2ID; Vat3ID = ovr.Vat3ID; Vat4ID = ovr.Vat4ID;
                    VatOverrides.Add(ovr);                    
                }
                else if (vatOverridesRecords.Length > 0)
                {
                    VatOverrides.AddRange(vatOverridesRecords);
                }
                // For each production center linked to the article, the query takes the center
                // that this shop's override redirects it to, or the original center when no
                // override exists. The union adds the centers that shop overrides assign without a
                // source center.
                cmd.CommandText = string.Format(@"SELECT * FROM 
                        production_centers WHERE 
                        id IN(
                        SELECT DISTINCT COALESCE(apco.production_center_id, apc.production_center_id) 
                        FROM articles_prod_centers apc
                        LEFT JOIN art_prodcenter_overrides apco ON
                          apco.article_id=apc.article_id 
                        AND (apc.production_center_id=apco.from_prod_center_id)
                         AND apco.shop_id={0}
                        WHERE apc.article_id={1}
                       UNION 
                       SELECT apco.production_center_id
                        FROM art_prodcenter_overrides  apco
                        WHERE apco.article_id={1} AND apco.shop_id={0} AND apco.from_prod_center_id IS NULL )
                        ", shopID, ID);
                DbProductionCenter[] prodCentersRecords = SelectRecordArray<DbProductionCenter>(cmd);
                ProductionCenters.Clear();
                ProductionCenters.AddRange(prodCentersRecords);

                CustomAttributes.Clear();
               
                // Reads this article's attribute values together with each attribute's definition
                // and category, ordered by category code.
                cmd.CommandText = string.Format(@"SELECT cc.id category_id,
                                                cc.code category_code,
                                                cc.description category_desc,
                                                ca.attribute_type,
                                                ca.attribute_name,
                                                cd.custom_attribute_value attribute_value 
                                                FROM custom_attributes ca
                                                LEFT JOIN custom_attr_data cd ON  cd.custom_attribute_id = ca.id
                                                LEFT JOIN custom_attr_categories cc ON  cc.id = ca.category_id 
                                                WHERE cd.article_id = {0} 
                                                ORDER BY cc.code", ID);
                
                foreach (DbCustomAttribute record in SelectRecordArray<DbCustomAttribute>(cmd))
                {
                    // For list-type attributes the stored value is an id into
                    // custom_attr_data_lists. It is replaced by the matching item values joined
                    // with ", ", so items Red and Blue give "Red, Blue".
                    if (record.Type == DbCustomAttribute.CustomAttributeTypes.List)
                    {
                        cmd.CommandText = String.Format("SELECT value list_item_value FROM custom_attr_data_lists WHERE id={0}", SafeConvert.ToInt32(record.Value));

                        record.Value=string.Empty;

                        foreach (DbCustomAttributeListItem valueRecord in SelectRecordArray<DbCustomAttributeListItem>(cmd))
                        {
                            record.Value += valueRecord.ListValue+", ";
                        }
                        // The trailing ", " is removed only when at least one item was appended.
                        // With no items the value stays empty.
                        if (record.Value.Length >= 2)
                        {
                            record.Value = record.Value.Remove(record.Value.Length - 2, 2);
                        }

                    }
                    CustomAttributes.Add(record);
                }

                // The swap set holds only valid articles that article_swaps lists as swap targets
                // for this article.
                cmd.CommandText = @"SELECT * FROM articles " +
                string.Format(@"WHERE id IN (SELECT swap_article_id FROM article_swaps WHERE article_id = {0}) " +
                @"AND is_valid = 1", ID);

                // Assigns a new list instead of refilling the old one, so a list obtained earlier
                // from SwappingSet keeps its old content.
                this._articleSwaps = SelectRecordArray<DbArticle>(cmd).ToList();

                QUAVORIX.Debug.Trace.TrcFull("Load Additional Data in {0} ms", sw.ElapsedMilliseconds);

            }
            catch (Exception e)
            {
                QUAVORIX.Debug.Trace.LogException(e, false);
            }
        }

        /// <summary>
        /// Replaces the three related lists with new lists of per-element copies, so the copy
        /// shares no override, center or attribute objects with this article. A null list is left
        /// as the base copy produced it, and the swap set is not handled here.
        /// </summary>
        public override LocalDBClassBase GetACopy()
        {
            DbArticle result = (DbArticle)base.GetACopy();

            if (this.VatOverrides != null)
            {
                result.VatOverrides = new List<DbArticleVatOverride>();
                foreach (DbArticleVatOverride vatCountryOverride in this.VatOverrides)
                {
                    result.VatOverrides.Add((DbArticleVatOverride)vatCountryOverride.GetACopy());
                }
            }
            if (this.ProductionCenters != null)
            {
                result.ProductionCenters = new List<DbProductionCenter>();
                foreach (DbProductionCenter productionCenter in this.ProductionCenters)
                {
                    result.ProductionCenters.Add((DbProductionCenter)productionCenter.GetACopy());
                }
            }
            if (this.CustomAttributes != null)
            {
                result.CustomAttributes = new List<DbCustomAttribute>();
                foreach (DbCustomAttribute customAttribute in this.CustomAttributes)
                {
                    result.CustomAttributes.Add((DbCustomAttribute)customAttribute.GetACopy());
                }
            }
           
            return result;
        }

        /// <summary>
        /// The properties above compare these values for equality, so 3 is treated as its own case
        /// rather than as 1 and 2 combined.
        /// </summary>
        public enum DiscountsSupplementsBehaviour
        {
            Allowed = 0,
            NoDiscounts = 1,
            NoSupplemets = 2,
            NoDiscountsNoSupplements = 3
        }

        /// <summary>
        /// The fixed unit numbers 1 to 7. The measure unit conversions above produce only 1, 2 and
        /// 3.
        /// </summary>
        public enum StdMeasureUnitIds
        {
            [Trl_T("Pieces")]
            Pieces = 1,
            [Trl_T("Kilogram")]
            Kilogram = 2,
            [Trl_T("Liter")]
            Liter = 3,
            [Trl_T("Pound")]
            Pound = 4,
            [Trl_T("Meter")]
            Meter = 5,
            [Trl_T("SquareMeter")]
            SquareMeter = 6,
            [Trl_T("Hour")]
            Hour = 7
        }
    }
}
