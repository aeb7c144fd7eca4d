/*
 * Supplies translated captions for DevExpress editors. GetLocalizedString maps each listed
 * StringId to an English phrase and passes it through Trl.T, so the translation is looked up on
 * every request, while unlisted ids go to the base Localizer.
 */
using QUAVORIX.Translation;
using DevExpress.XtraEditors.Controls;

namespace QUAVORIX.Admin
{
    public class DevExpressLocalizer : Localizer
    {
        /// <summary>
        /// Passes the color-editor labels (model names, channel captions, opacity, web-safe)
        /// through Trl.T and drops every result, so calling it changes no editor text.
        /// </summary>
        protected void NotLocalizedStrings()
        {
            Trl.T("RGB Model");
            Trl.T("HSB Model");
            Trl.T("&Hue");
            Trl.T("&Sat");
            Trl.T("&Bright");
            Trl.T("Opacity");
            Trl.T("&Opacity:");
            Trl.T("Make &Web-Safe");
            Trl.T("&Red");
            Trl.T("&Green");
            Trl.T("&Blue");
        }

        /// <summary>
        /// Each case returns at once. The English phrase given to Trl.T serves as the lookup key,
        /// so a translation has to be stored under exactly that text, including any punctuation.
        /// </summary>
        public override string GetLocalizedString(DevExpress.XtraEditors.Controls.StringId id)
        {
            switch (id)
            {
                // The twelve filter-operator captions. Each key is the whole phrase, so "Is
                // greater than or equal to" is looked up as one unit and is not built from shorter
                // phrases.
                case StringId.FilterClauseDoesNotEqual: return Trl.T("Does not equal"); // Does not equal
                case StringId.FilterClauseDoesNotContain: return Trl.T("Does not contain"); // Does not contain
                case StringId.FilterClauseBeginsWith: return Trl.T("Begins with"); // Begins with
                case StringId.FilterClauseEndsWith: return Trl.T("Ends with"); // Ends with
                case StringId.FilterClauseContains: return Trl.T("Contains"); // Contains
                case StringId.FilterClauseEquals: return Trl.T("Equals"); // Equals
                case StringId.FilterClauseLike: return Trl.T("Is like"); // Is like
                case StringId.FilterClauseNotLike: return Trl.T("Is not like"); // Is not like
                case StringId.FilterClauseGreater: return Trl.T("Is greater than"); // Is greater than
                case StringId.FilterClauseLess: return Trl.T("Is less than"); // Is less than
                case StringId.FilterClauseGreaterOrEqual: return Trl.T("Is greater than or equal to"); // Is greater than or equal to
                case StringId.FilterClauseLessOrEqual: return Trl.T("Is less than or equal to"); // Is less than or equal to
                case StringId.CheckChecked: return Trl.T("Checked"); // Checked
                case StringId.CheckUnchecked: return Trl.T("Unchecked"); // Unchecked
                // The ellipsis in "More Colors.." is part of its key, so changing it here means
                // the existing translation is no longer found.
                case StringId.ColorPickAutomaticText: return Trl.T("Automatic"); // Automatic
                case StringId.ColorPickCustomText: return Trl.T("More Colors.."); // More Colors..
                case StringId.ColorPickRecentColorsText: return Trl.T("Recent Colors"); // Recent Colors
                case StringId.ColorPickStandardColorsText: return Trl.T("Standard Colors"); // Standard Colors
                case StringId.ColorPickThemeColorsText: return Trl.T("Theme Colors"); // Theme Colors
                case StringId.ColorTabCustom: return Trl.T("Custom"); // Custom
                case StringId.ColorTabSystem: return Trl.T("System"); // System
                case StringId.ColorTabWeb: return Trl.T("Web"); // Web
                case StringId.ColorTabWebSafeText: return Trl.T("Web Safe"); // Web Safe
                case StringId.DateEditClear: return Trl.T("Clear"); // Clear
                case StringId.DateEditToday: return Trl.T("Today"); // Today
                case StringId.HtmlCEInvalidImageData: return Trl.T("No image data"); // No image data
                // This text is used as a format string, so a translation must keep {0} and {1}. An
                // unbalanced brace would make formatting throw a FormatException.
                case StringId.NavigatorTextStringFormat: return Trl.T("Record {0} of {1}"); // Record {0} of {1}
                case StringId.PictureEditMenuCopy: return Trl.T("Copy"); // Copy
                case StringId.PictureEditMenuCut: return Trl.T("Cut"); // Cut
                case StringId.PictureEditMenuDelete: return Trl.T("Delete"); // Delete
                case StringId.PictureEditMenuLoad: return Trl.T("Load"); // Load
                case StringId.PictureEditMenuPaste: return Trl.T("Paste"); // Paste
                case StringId.PictureEditMenuSave: return Trl.T("Save"); // Save
                // The text-editor menu reuses the picture-editor phrases Copy, Cut, Delete and
                // Paste, so each pair shares one Trl.T key and one translation.
                case StringId.TextEditMenuCopy: return Trl.T("Copy"); // Copy
                case StringId.TextEditMenuCut: return Trl.T("Cut"); // Cut
                case StringId.TextEditMenuDelete: return Trl.T("Delete"); // Delete
                case StringId.TextEditMenuPaste: return Trl.T("Paste"); // Paste
                case StringId.TextEditMenuSelectAll: return Trl.T("Select All"); // Select All
                case StringId.TextEditMenuUndo: return Trl.T("Undo"); // Undo
                case StringId.XtraMessageBoxAbortButtonText: return Trl.T("Abort"); // Abort
                case StringId.XtraMessageBoxCancelButtonText: return Trl.T("Cancel"); // Cancel
                case StringId.XtraMessageBoxIgnoreButtonText: return Trl.T("Ignore"); // Ignore
                case StringId.XtraMessageBoxNoButtonText: return Trl.T("No"); // No
                case StringId.XtraMessageBoxOkButtonText: return Trl.T("OK"); // OK
                case StringId.XtraMessageBoxRetryButtonText: return Trl.T("Retry"); // Retry
                case StringId.XtraMessageBoxYesButtonText: return Trl.T("Yes"); // Yes
                // Any id without a case here gets the base Localizer's text unchanged.
                default: return base.GetLocalizedString(id);
            }
        }
    }
}
