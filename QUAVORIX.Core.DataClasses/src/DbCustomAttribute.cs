/*
 * Holds one custom attribute row whose raw value is kept as an object and read according to the
 * attribute's Type. Reading Value runs GetFinalValue, which turns the raw value into display text
 * for that type. Match compares the raw values of two attributes, using the same SafeConvert
 * conversions chosen by Type. A second record class pairs an ID with a single list value text.
 */
namespace QUAVORIX.Core.DataClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.Translation;
    using QUAVORIX.Utilities;

    [Serializable()]
    public class DbCustomAttribute : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("category_id")]
        public int CategoryID;
        [DbField("category_code")]
        public string CategoryCode;
        [DbField("category_desc")]
        public string CategoryDescription;
        [DbField("attribute_name")]
        public string Name;
        [DbField("attribute_type")]
        public CustomAttributeTypes Type;
        /// <summary>
        /// Raw stored value. Assignments through Value keep the string unchanged, and every type
        /// conversion happens later, in GetFinalValue or Match.
        /// </summary>
        [DbField("attribute_value")]
        private object _value;
        /// <summary>
        /// Not a round trip: the getter rebuilds the text from the raw value on each read. A Bool
        /// attribute therefore reads back as the translated Yes or No, and a Date in the current
        /// culture's short date form, rather than as the text that was set.
        /// </summary>
        public string Value 
        {
            get {
                return GetFinalValue();
            }
            set {
                this._value = value;
            }
        }

        //777b - Se non è di tipo string, lo converte nel formato corretto
        private string GetFinalValue()
        {
            // Float, List, IMAGE, URL and String have no branch of their own here and are returned
            // as plain text. Aliases such as Whole_number share their target's value and take the
            // same branch.
            switch (Type)
            {
                case CustomAttributeTypes.Int:
                    return SafeConvert.ToInt32(_value).ToString();
                case CustomAttributeTypes.Currency:
                    return SafeConvert.ToDecimal(_value, null).ToString(Trl.LocalFormat);
                case CustomAttributeTypes.Bool:
                    return SafeConvert.ToBoolean(_value) ? Trl.T("Yes") : Trl.T("No");
                case CustomAttributeTypes.Date:
                    // When SafeConvert.ToDate yields its DateTime.MinValue fallback, that value is
                    // formatted as it is rather than left blank.
                    return SafeConvert.ToDate(_value, DateTime.MinValue).ToShortDateString();
                case CustomAttributeTypes.DateTime:
                    // Uses a fixed day.month.year pattern with 24-hour time, independent of the
                    // culture, unlike the Date branch.
                    return SafeConvert.ToDate(_value, DateTime.MinValue).ToString("dd.MM.yyyy HH:mm:ss");
                default:
                    return SafeConvert.ToString(_value);
            }
        }

        /// <summary>
        /// True when other is the same attribute with an equal value, compared by Type; a list
        /// value matches when the two comma-separated lists share an element.
        /// </summary>
        public bool Match(DbCustomAttribute other)
        {
            // Attributes with different IDs never match, whatever their values. Only this
            // instance's Type chooses the comparison; other.Type is not looked at.
            if (other == null || other.ID != ID)
                return false;
            switch (Type)
            {
                case CustomAttributeTypes.Int:
                    return SafeConvert.ToInt32(_value) == SafeConvert.ToInt32(other._value);
                case CustomAttributeTypes.Currency:
                case CustomAttributeTypes.Float:
                    return SafeConvert.ToDecimal(_value, null) == SafeConvert.ToDecimal(other._value, null);
                case CustomAttributeTypes.Bool:
                    return SafeConvert.ToBoolean(_value) == SafeConvert.ToBoolean(other._value);
                case CustomAttributeTypes.Date:
                case CustomAttributeTypes.DateTime:
                    // A date equal to DateTime.MinValue never matches, not even another such date.
                    // This includes the fallback for an unreadable value.
                    DateTime date = SafeConvert.ToDate(_value, DateTime.MinValue);
                    return date != DateTime.MinValue && date == SafeConvert.ToDate(other._value, DateTime.MinValue);
                case CustomAttributeTypes.List:
                    // Elements are compared exactly, with no trimming or case folding: "a,b"
                    // matches "b,c" through "b", but "a, b" yields " b", which does not match "b".
                    return SafeConvert.ToString(_value).Split(',').Intersect(SafeConvert.ToString(other._value).Split(',')).Any();
                default:
                    // String, IMAGE, URL and their aliases compare as exact ordinal text.
                    return SafeConvert.ToString(_value) == SafeConvert.ToString(other._value);
            }
        }

        public enum CustomAttributeTypes
        {
            String,
            Int,
            Currency,
            Bool,
            Date,
            DateTime,
            Float,
            List,
            IMAGE,
            URL,
            /// <summary>
            /// Aliases add no new values: TEXT and Text equal String, Boolean equals Bool, and so
            /// on. Code that switches on the main names covers them, and Enum.ToString on such a
            /// value may return either name.
            /// </summary>
            TEXT = String,
            Text = String,
            Boolean = Bool,
            Whole_number = Int,
            Decimal_number = Float,
            Multiple_make_sense_in_articles_c_kitchen = List
        }

        /// <summary>
        /// The kind of an attribute category: user defined, or one of the dietary categories
        /// named in the system parameters.
        /// </summary>
        public enum CustomAttributeCategoryTypes
        {
            UserTypeToArticle,
            Allergens,
            DietaryProperties,
            NutritiveValues,
            OtherDietaryInformation
        }
    }

    public class DbCustomAttributeListItem : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("list_item_value")]
        public string ListValue;
    }
}
