/*
 * Rewrites the description of each drawer count tolerance entry just before the drawer differences
 * are shown, but only when the shop setting show_drawer_count_diff converts to true. Register
 * keeps the business logic object and subscribes the handler, so the handler only works after
 * Register has run.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;

namespace Plugin.ShowDrawerCountDifferences.FrontEnd
{
    public class ShowDrawerCountDifferencesFrontEndPlugin : IPlugin
    {
        private BLogic BL;
        public void Register(BLogic bl, PluginManager PM)
        {
            BL = bl;

            PM.OnBeforeShowDrawerDifferences += PM_OnBeforeShowDrawerDifferences;

        }

        private void PM_OnBeforeShowDrawerDifferences(DrawerCountTolerance[] toleranceCheck)
        {
            // The handler reads BL, so a call before Register has stored it would fail here.
            if (!SafeConvert.ToBoolean(BL.DB.Shop["show_drawer_count_diff"]))
                return;
            //inject differences in description
            foreach (var tolerance in toleranceCheck)
            {
                switch (tolerance.ToleranceLevel)
                {
                    case DbDrawerCountTolerance.ToleranceLevel.Warning:
                        // The N format shows the difference with group separators and decimals.
                        tolerance.Description = Trl.T("Warning: {0:N}", tolerance.Difference);
                        break;
                    case DbDrawerCountTolerance.ToleranceLevel.Error:
                        tolerance.Description = Trl.T("Error: {0:N}", tolerance.Difference);
                        break;
                    // Entries at other levels keep their existing description.
                    default:
                        break;
                }
            }
        }
    }

}
