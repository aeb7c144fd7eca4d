// Stand-in for the DevExpress localizer base (DevExpress.Utils.Localization) and DevExpress.Utils.UI.Localization.
using System;
using System.Linq;
using System.Text;

namespace DevExpress.Utils.Localization
{
    /// <summary>
    /// Gives the text for each string id of a library piece. The default text is the id name split into words;
    /// a derived localizer set as Active overrides GetLocalizedString.
    /// </summary>
    public class XtraLocalizer<T> where T : struct
    {
        static XtraLocalizer<T> active;
        /// <summary>The localizer in use; by default the library's own localizer class for these ids.</summary>
        public static XtraLocalizer<T> Active { get => active ?? (active = CreateDefault()); set => active = value; }
        static XtraLocalizer<T> CreateDefault()
        {
            var t = typeof(XtraLocalizer<T>).Assembly.GetTypes().FirstOrDefault(x => x.BaseType == typeof(XtraLocalizer<T>) && x.GetConstructor(Type.EmptyTypes) != null);
            return t != null ? (XtraLocalizer<T>)Activator.CreateInstance(t) : new XtraLocalizer<T>();
        }
        public static string GetString(T id) => Active.GetLocalizedString(id) ?? Active.GetDefaultString(id);
        public virtual string Language => "English";
        public virtual string GetLocalizedString(T id) => GetDefaultString(id);

        protected virtual string GetDefaultString(T id)
        {
            string name = id.ToString();
            var sb = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1])) sb.Append(' ');
                sb.Append(name[i]);
            }
            return sb.ToString();
        }
    }
}

namespace DevExpress.Utils.UI.Localization
{
    public enum UtilsUIStringId
    {
        FieldListMenuAddCalculatedField, FieldListMenuAddParameter, FieldListMenuDeleteCalculatedField, FieldListMenuDeleteParameter,
        FieldListMenuEditCalculatedField, FieldListMenuEditExpression, FieldListMenuEditParameter, FieldListMenuRemoveAllCalculatedFields,
        FieldListMenuRemoveAllParameters, FilterCriteriaToStringCorrectIsIllegalSymbol, FormatTypeDateTime, FormatTypeNoneTypeName,
        FormatTypeNumericCommon, FormatTypeNumericCurrency, FormatTypeNumericCustom, FormatTypeNumericInt, FormatTypeNumericPercent
    }

    public class UtilsUILocalizer : DevExpress.Utils.Localization.XtraLocalizer<UtilsUIStringId> { }
}
