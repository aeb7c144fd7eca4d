// Stand-in for DevExpress.XtraEditors.Controls.Localizer and StringId: texts of the editors' own captions and menus.
namespace DevExpress.XtraEditors.Controls
{
    public enum StringId
    {
        CheckChecked, CheckUnchecked, CheckIndeterminate, ColorPickAutomaticText, ColorPickCustomText, ColorPickRecentColorsText, ColorPickStandardColorsText, ColorPickThemeColorsText,
        ColorTabCustom, ColorTabSystem, ColorTabWeb, ColorTabWebSafeText, DateEditClear, DateEditToday, FilterClauseBeginsWith, FilterClauseContains, FilterClauseDoesNotContain,
        FilterClauseDoesNotEqual, FilterClauseEndsWith, FilterClauseEquals, FilterClauseGreater, FilterClauseGreaterOrEqual, FilterClauseLess, FilterClauseLessOrEqual,
        FilterClauseLike, FilterClauseNotLike, HtmlCEInvalidImageData, NavigatorTextStringFormat, PictureEditMenuCopy, PictureEditMenuCut, PictureEditMenuDelete,
        PictureEditMenuLoad, PictureEditMenuPaste, PictureEditMenuSave, TextEditMenuCopy, TextEditMenuCut, TextEditMenuDelete, TextEditMenuPaste, TextEditMenuSelectAll,
        TextEditMenuUndo, XtraMessageBoxAbortButtonText, XtraMessageBoxCancelButtonText, XtraMessageBoxIgnoreButtonText, XtraMessageBoxNoButtonText,
        XtraMessageBoxOkButtonText, XtraMessageBoxRetryButtonText, XtraMessageBoxYesButtonText
    }

    public class Localizer : DevExpress.Utils.Localization.XtraLocalizer<StringId>
    {
        protected override string GetDefaultString(StringId id)
        {
            switch (id)
            {
                case StringId.NavigatorTextStringFormat: return "Record {0} of {1}";
                case StringId.TextEditMenuSelectAll: return "Select All";
                case StringId.PictureEditMenuLoad: return "Load...";
                case StringId.PictureEditMenuSave: return "Save As...";
                default: return base.GetDefaultString(id).Replace("Text Edit Menu ", "").Replace("Picture Edit Menu ", "").Replace("Xtra Message Box ", "").Replace(" Button Text", "");
            }
        }
    }
}
