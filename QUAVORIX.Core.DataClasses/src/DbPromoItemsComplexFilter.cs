/*
 * Maps a row of promo_items_complex_filter and converts it into the filter a PromotionItem uses.
 * Apply replaces the item's ItemComplexFilter with a new one and copies in the id, code,
 * description and type. It then fills the one part selected by FilterType: either the four group
 * ids, one attribute case per DbPromoItemsComplexFilterCases entry, or one ABC entry per
 * DbPromoItemsComplexFilterAbcGroups entry. The two arrays have no DbField attribute, so they are
 * not loaded as columns of this table and need data before Apply runs for their types.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("promo_items_complex_filter")]
    [SerializationMap("DbPromoItemsComplexFilter-71afa3c0-3257-43da-97ee-1d6c385174c4")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromoItemsComplexFilter")]
    public class DbPromoItemsComplexFilter : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("code")]
        public string Code;

        [DbField("description")]
        public string Description;

        /// <summary>
        /// Each group id holds a null column as 0; the four ids reach the promotion item only in
        /// the ArticleGroups case.
        /// </summary>
        [DbField("group_a_id", Nullable = true, NullValue = 0)]
        public int GroupAID;

        [DbField("group_b_id", Nullable = true, NullValue = 0)]
        public int GroupBID;

        [DbField("group_c_id", Nullable = true, NullValue = 0)]
        public int GroupCID;

        [DbField("group_d_id", Nullable = true, NullValue = 0)]
        public int GroupDID;

        [DbField("complex_filter_type")]
        public ComplexFilterType FilterType;

        public DbPromoItemsComplexFilterCases[] PromoItemsComplexFilterCases;

        public DbPromoItemsComplexFilterAbcGroups[] PromoItemsComplexFilterGroups;

        /// <summary>
        /// When passed null, Apply returns without doing anything. For any other item it overwrites
        /// the existing ItemComplexFilter, so settings made earlier on that filter are lost.
        /// </summary>
        public void Apply(PromotionItem myPromotionItem)
        {
            if (myPromotionItem != null)
            {
                // The header fields are written before the switch. If the default case throws, the
                // item is left holding a new filter with ID, Code, Description and FilterType set
                // but no type-specific data.
                myPromotionItem.ItemComplexFilter = new PromotionItem.ItemComplexFilterClass();

                myPromotionItem.ItemComplexFilter.ID = this.ID;
                myPromotionItem.ItemComplexFilter.Code = this.Code;
                myPromotionItem.ItemComplexFilter.Description = this.Description;
                myPromotionItem.ItemComplexFilter.FilterType = this.FilterType;

                switch (this.FilterType)
                {
                    case DbPromoItemsComplexFilter.ComplexFilterType.ArticleGroups:
                        myPromotionItem.ItemComplexFilter.GroupAID = this.GroupAID;
                        myPromotionItem.ItemComplexFilter.GroupBID = this.GroupBID;
                        myPromotionItem.ItemComplexFilter.GroupCID = this.GroupCID;
                        myPromotionItem.ItemComplexFilter.GroupDID = this.GroupDID;
                        break;
                    case DbPromoItemsComplexFilter.ComplexFilterType.CustomAttributes:
                        {
                            // The target array has the same length as the source: with two cases,
                            // AttributesCases gets two entries, entry i built from case i. An
                            // empty source gives an empty array, and a null source throws
                            // NullReferenceException on Length.
                            myPromotionItem.ItemComplexFilter.AttributesCases = new ItemComplexFilterAttributesCasesClass[this.PromoItemsComplexFilterCases.Length];
                            for (int i = 0; i < this.PromoItemsComplexFilterCases.Length; i++)
                            {
                                ItemComplexFilterAttributesCasesClass itemComplexFilterAttributesCasesClass = new ItemComplexFilterAttributesCasesClass();
                                itemComplexFilterAttributesCasesClass.CustomAttrCasesID = this.PromoItemsComplexFilterCases[i].CustomAttrCasesID;
                                itemComplexFilterAttributesCasesClass.CustomAttributes = this.PromoItemsComplexFilterCases[i].CustomAttributes;

                                myPromotionItem.ItemComplexFilter.AttributesCases[i] = itemComplexFilterAttributesCasesClass;
                            }
                            break;
                        }
                    case DbPromoItemsComplexFilter.ComplexFilterType.AbcGroups:
                        {
                            // This case follows the same pattern as the attribute cases, creating
                            // one ABC entry per group row. The ArticleIDsABCs and MenuIDsABCs
                            // arrays are assigned rather than cloned, so the item and this row
                            // share the same arrays.
                            myPromotionItem.ItemComplexFilter.ABCs = new ItemComplexFilterAttributesAbcClass[this.PromoItemsComplexFilterGroups.Length];
                            for (int i = 0; i < this.PromoItemsComplexFilterGroups.Length; i++)
                            {
                                ItemComplexFilterAttributesAbcClass itemComplexFilterAttributesAbcClass = new ItemComplexFilterAttributesAbcClass();
                                itemComplexFilterAttributesAbcClass.ArticleIDsABCs = this.PromoItemsComplexFilterGroups[i].ArticleIDsABCs;
                                itemComplexFilterAttributesAbcClass.MenuIDsABCs = this.PromoItemsComplexFilterGroups[i].MenuIDsABCs;

                                myPromotionItem.ItemComplexFilter.ABCs[i] = itemComplexFilterAttributesAbcClass;
                            }
                            break;
                        }
                    // Reached for ABFullSelection (4) and for any value outside the enum,
                    // including 0. The message names the value, for example "Unexpected value:
                    // ABFullSelection".
                    default:
                        throw new NotImplementedException(string.Format("Unexpected value: {0}", this.FilterType));
                }
            }

        }
        /// <summary>
        /// ABGroupFilter is a second name for AbcGroups (3), so Apply handles it in the AbcGroups
        /// case. ABFullSelection has no case in Apply and throws there.
        /// </summary>
        [SerializationMap("DbPromoItemsComplexFilter+ComplexFilterType-bcbb394d-b420-4d8d-803f-662f8c7a54c1")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromoItemsComplexFilter+ComplexFilterType")]
        public enum ComplexFilterType
        {
            ArticleGroups = 0x1,
            CustomAttributes = 0x2,
            AbcGroups = 0x3,
            ABFullSelection = 4,
            ABGroupFilter = AbcGroups,
        }
    }
}
