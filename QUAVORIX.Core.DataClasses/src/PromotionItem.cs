/*
 * One entry of a promotion's item list: it points to an article, a menu, a group of family A to D
 * through GroupID, or a complex filter, and it carries the quantity factor and the weight flag
 * that PromotionItemGroup reports back on a match. Group converts to and from the int stored in
 * GroupLetter. Custom values live in CustomFields and are read through the indexer.
 */
using System;
using QUAVORIX.Utilities;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("PromotionItem-87b127e2-932f-4a63-af38-8b348ad1bd1d")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.PromotionItem")]
    public class PromotionItem
    {
        public decimal ItemFactor;

        public bool UseWeight;
    
        public int ArticleID;

        public int MenuID;

        public int UomUnitID;
    
        [Obsolete("Please, use Group")]
        public int GroupLetter;

        public int GroupID;

        public GroupFamily Group
        {
          get
          {
            // GroupLetter holds the enum's integer value, so both accessors are plain casts.
            return (GroupFamily)GroupLetter;
          }
          set
          {
            GroupLetter = (int)value;
          }
        }

        public ItemComplexFilterClass ItemComplexFilter;
        
        public object this[string fieldName]
        {
            get
            {
              // BinarySearch needs CustomFields sorted by ordinal uppercase Name; the indexer only
              // reads, so the list's owner has to keep it in that order.
              NonStandardField field = new NonStandardField(fieldName.ToUpper(), 0);
              int index = CustomFields.BinarySearch(field);
              if (index >= 0)
              {
                  return CustomFields[index].Value;
              }
              return null;
            }
        }

        /// <summary>
        /// Returns a (shallow) copy of the object
        /// </summary>
        public virtual PromotionItem GetACopy()
        {
          // The custom-field entries are copied, but ItemComplexFilter stays shared with the
          // source.
          PromotionItem copy = (PromotionItem)MemberwiseClone();
          copy.CustomFields = new System.Collections.Generic.List<NonStandardField>();
          foreach (NonStandardField otherField in this.CustomFields)
          {
              copy.CustomFields.Add(otherField.GetACopy());
          }
          return copy;
        }

        public System.Collections.Generic.List<NonStandardField> CustomFields = new System.Collections.Generic.List<NonStandardField>();

        public class ItemComplexFilterClass
        {
            public int ID;
            public string Code;
            public string Description;

            public int GroupAID;
            public int GroupBID;
            public int GroupCID;
            public int GroupDID;

            public DbPromoItemsComplexFilter.ComplexFilterType FilterType;

            public ItemComplexFilterAttributesAbcClass[] ABCs;
            public ItemComplexFilterAttributesCasesClass[] AttributesCases;
        }
    }
}
