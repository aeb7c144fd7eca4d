/*
 * Replaces a chosen set of DevExpress utility UI strings, mainly field-list menu items, a filter
 * error message and format type names, with text from the application's translation layer. Each
 * handled id maps to a fixed English phrase, which QUAVORIX.Translation.Trl.T turns into the
 * displayed string. Every other id keeps the library's default text.
 */
using System;
using DevExpress.Utils.UI.Localization;

namespace QUAVORIX.Admin.Components
{
    public class MyUtilsUILocalizer : UtilsUILocalizer
    {
        /// <summary>
        /// Each id runs through one switch lookup, and a matched case returns at once. So the
        /// English phrase in that case is the key handed to Trl.T, and changing it changes which
        /// translation entry is used.
        /// </summary>
        public override string GetLocalizedString(UtilsUIStringId id)
        {
            switch (id)
            {
                case UtilsUIStringId.FieldListMenuAddCalculatedField:
                    return QUAVORIX.Translation.Trl.T("Add Calculated Field");
                case UtilsUIStringId.FieldListMenuEditCalculatedField:
                    return QUAVORIX.Translation.Trl.T("Edit Calculated Fields...");
                case UtilsUIStringId.FieldListMenuRemoveAllCalculatedFields:
                    return QUAVORIX.Translation.Trl.T("Remove All Calculated Fields");
                case UtilsUIStringId.FieldListMenuAddParameter:
                    return QUAVORIX.Translation.Trl.T("Add Parameter");
                case UtilsUIStringId.FieldListMenuEditParameter:
                    return QUAVORIX.Translation.Trl.T("Edit Parameters...");
                case UtilsUIStringId.FieldListMenuRemoveAllParameters:
                    return QUAVORIX.Translation.Trl.T("Remove All Parameters");
                // Both delete ids pass the same key, "Delete", so the parameter and
                // calculated-field menus always show identical text.
                case UtilsUIStringId.FieldListMenuDeleteParameter:
                    return QUAVORIX.Translation.Trl.T("Delete");
                case UtilsUIStringId.FieldListMenuDeleteCalculatedField:
                    return QUAVORIX.Translation.Trl.T("Delete");
                case UtilsUIStringId.FieldListMenuEditExpression:
                    return QUAVORIX.Translation.Trl.T("Edit Expression...");
                case UtilsUIStringId.FilterCriteriaToStringCorrectIsIllegalSymbol:
                    return QUAVORIX.Translation.Trl.T("Error: Illegal symbol(s)");
                case UtilsUIStringId.FormatTypeNoneTypeName:
                    return QUAVORIX.Translation.Trl.T("DateTime");
                case UtilsUIStringId.FormatTypeNumericInt:
                    return QUAVORIX.Translation.Trl.T("Int32");
                case UtilsUIStringId.FormatTypeNumericCommon:
                    return QUAVORIX.Translation.Trl.T("Number");
                case UtilsUIStringId.FormatTypeNumericPercent:
                    return QUAVORIX.Translation.Trl.T("Percent");
                case UtilsUIStringId.FormatTypeNumericCurrency:
                    return QUAVORIX.Translation.Trl.T("Currency");
                case UtilsUIStringId.FormatTypeNumericCustom:
                    return QUAVORIX.Translation.Trl.T("Special");
                case UtilsUIStringId.FormatTypeDateTime:
                    return QUAVORIX.Translation.Trl.T("General");
            }
            // Ids with no case here, including any enum values the switch does not list, fall
            // through to the base localizer's built-in string.
            return base.GetLocalizedString(id);
        }
    }
}
