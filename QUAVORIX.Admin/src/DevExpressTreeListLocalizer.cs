/*
 * Gives the tree list's empty search box a translated prompt through Trl.T and leaves every other
 * tree list string to the base localizer.
 */
using DevExpress.XtraTreeList.Localization;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    public class DevExpressTreeListLocalizer : TreeListLocalizer
    {
        public override string GetLocalizedString(TreeListStringId id)
        {
            if (id == TreeListStringId.EmptyTextEditValue)
                return Trl.T("Enter text to search...");
            return base.GetLocalizedString(id);
        }
    }
}
