/*
 * Reads the Category attribute placed on an enum member and returns its text, or the member's own
 * name when there is none. The translated variant passes that text through the translation lookup.
 */
using System;
using System.ComponentModel;
using QUAVORIX.Translation;

namespace Plugin.CALRAFEN.App.SharedClasses.Extensions
{
    static class EnumExtensions
    {
        public static string GetTranslatedEnumCategory(this Enum value)
        {
            return Trl.T( value.GetEnumCategory());
        }
        public static string GetEnumCategory(this Enum value)
        {
            CategoryAttribute[] attributes = (CategoryAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(CategoryAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                return attributes[0].Category;
            }
            return value.ToString();
        }
    }
}
