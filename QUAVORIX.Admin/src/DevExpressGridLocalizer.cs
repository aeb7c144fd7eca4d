/*
 * Replaces the grid filter popup's fixed entries and the group panel hint with text passed through
 * Trl.T, and leaves every other grid string to the base localizer.
 */
using DevExpress.XtraGrid.Localization;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    public class DevExpressGridLocalizer : GridLocalizer
    {
        public override string GetLocalizedString(GridStringId id)
        {
            switch (id)
            {
                case GridStringId.PopupFilterAll: return Trl.T("(All)");
                case GridStringId.PopupFilterCustom: return Trl.T("(Custom)");
                case GridStringId.PopupFilterBlanks: return Trl.T("(Blanks)");
                case GridStringId.PopupFilterNonBlanks: return Trl.T("(Non blanks)");
                case GridStringId.GridGroupPanelText: return Trl.T("Drag a column header here to group by that column");
                // Any id without a case here returns whatever the base GridLocalizer gives for it.
                default: return base.GetLocalizedString(id);
            }
        }
    }
}
