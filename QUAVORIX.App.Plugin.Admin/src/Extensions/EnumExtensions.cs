/*
 * Looks up the first Category attribute on an enum member's field, falling back to the member's
 * name, and can translate that text through T().
 */
using System;
using System.ComponentModel;
using QUAVORIX.Translation;

namespace QUAVORIX.App.Plugin.Admin.Extensions;

internal static class EnumExtensions
{
    public static string GetTranslatedEnumCategory(this Enum value)
    {
        return value.GetEnumCategory().T();
    }

    public static string GetEnumCategory(this Enum value)
    {
        CategoryAttribute[] attributes =
            (CategoryAttribute[])value.GetType().GetField(value.ToString())
                .GetCustomAttributes(typeof(CategoryAttribute), false);

        // Only the first attribute counts, and members without one return their own name.
        return attributes != null && attributes.Length > 0 ? attributes[0].Category : value.ToString();
    }
}
