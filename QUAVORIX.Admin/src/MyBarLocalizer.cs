/*
 * Returns text from Trl.T for three ribbon Quick Access Toolbar strings and leaves every other bar
 * string to the base DevExpress localizer.
 */
using DevExpress.XtraBars.Localization;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    public class MyBarLocalizer : BarLocalizer
    {
        public override string GetLocalizedString(BarString id)
        {
            switch (id)
            {
                case BarString.RibbonToolbarAddItem:
                    return Trl.T("Add to Quick Access Toolbar.");

                case BarString.RibbonToolbarRemoveItem:
                    return Trl.T("Remove from Quick Access Toolbar.");

                case BarString.RibbonToolbarMinimizeRibbon:
                    return Trl.T("Minimize the ribbon");
            }

            // Any other id falls through here, so its stock text stays.
            return base.GetLocalizedString(id);
        }
    }
}
