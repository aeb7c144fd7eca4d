/*
 * Turns enum values into translated display text. Each T overload maps a few chosen values to a
 * fixed phrase passed through Trl.T, and any other value falls back to translating its enum name.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;

namespace Plugin.BrareVik.Frontend
{
    public static class TrlEnum
    {
        static public string T(AdjustementAccountingMode adjustementAccountingMode)
        {
            switch (adjustementAccountingMode)
            {
                case AdjustementAccountingMode.AdjustOnlyPositive:
                    return Trl.T("Generate adjustement article only when added/removed features balance is positive");
                case AdjustementAccountingMode.AccountOnlyPositive:
                    return Trl.T("Account only for added features");
                case AdjustementAccountingMode.All:
                    return Trl.T("Account for all added/removed features");
            }

            // For values outside the switch, the enum name from ToString becomes the translation
            // key.
            return Trl.T(adjustementAccountingMode.ToString());
        }

        static public string T(DbShift.ShiftLevel level)
        {
            switch (level)
            {
                case DbShift.ShiftLevel.Primary:
                    return Trl.T("Primary");
                case DbShift.ShiftLevel.Secondary:
                    return Trl.T("Secondary");
            }

            return Trl.T(level.ToString());
        }

        /// <summary>
        /// Only two key codes get their own phrase; all others fall back to the key code's name.
        /// </summary>
        static public string T(KeyCodes kc)
        {
            switch (kc)
            {
                case KeyCodes.KeyAssignTablesToLoggedOperator:
                    return Trl.T("Assign own tables to other logged operator");
                case KeyCodes.KeyPrintReportByShift:
                    return Trl.T("Print report by shift");
            }

            return Trl.T(kc.ToString());
        }

        static public string T(Permissions p)
        {
            // Only this one permission gets a custom phrase, so a single if stands in for a
            // switch; its wording differs from the matching KeyCodes text.
            if (p == Permissions.AssignOwnTablesToLoggedOperator)
                return Trl.T("Assign all owned tables to other logged operator");

            return Trl.T(p.ToString());
        }
    }
}
