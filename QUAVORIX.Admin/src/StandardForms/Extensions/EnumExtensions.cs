using System;
using System.Linq;
using System.Reflection;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.StandardForms.Extensions;

/// <summary>
/// Responsible for enumerations extensions.
/// </summary>
public static class EnumExtensions
{
    /// <summary>
    /// Get translated description for the enum.
    /// </summary>
    /// <param name="enumType"></param>
    /// <returns>Description of the enum or enum's name if description does not exists.</returns>
    public static string GetDescription(this Enum enumType)
    {
        // Names from combined flag values match no single member, so those fall back to ToString.
        var memInfo = enumType.GetType().GetMember(enumType.ToString());
        if (memInfo?.Length > 0)
        {
            var attributes = memInfo[0].GetCustomAttributes(typeof(Trl_TAttribute), false);
            if (attributes != null && attributes.Count() > 0)
            {
                // Only the first Trl_T attribute is used.
                return ((Trl_TAttribute)attributes.ElementAt(0)).Translation;
            }
        }

        // The member name is used when there is no attribute.
        return enumType.ToString();
    }
}
