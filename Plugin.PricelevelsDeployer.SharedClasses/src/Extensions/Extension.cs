/*
 * Extension helpers. One shows a key-press result as a dialog through the business logic. The
 * others read or write price level columns by name through the indexer, returning fixed values
 * when the price level is null.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Utilities;
using Plugin.PricelevelsDeployer.SharedClasses.DataClasses;
using Plugin.PricelevelsDeployer.SharedClasses.Enums;

namespace Plugin.PricelevelsDeployer.SharedClasses.Extensions
{
    public static class Extension
    {
        /// <summary>
        /// Displays message dialog for BeforeKeyPress result
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="result"></param>
        public static void ShowResultMessage(this BLogic bl, BeforeKeyPressResult result)
        {
            if (bl == null)
            {
                return;
            }

            // A result with no message shows nothing, whatever its status. Only bl is
            // null-checked, so result must not be null.
            if (string.IsNullOrEmpty(result.Message))
            {
                return;
            }
            // Ok, Error and Warning all open the same info dialog with the result's timeout, and
            // Undefined opens none.
            switch (result.Status)
            {
                case BeforeKeyPressResultStatus.Ok:
                    bl.MsgInfo(result.Message, result.TimeOut);
                    break;
                case BeforeKeyPressResultStatus.Error:
                    bl.MsgInfo(result.Message, result.TimeOut);
                    break;
                case BeforeKeyPressResultStatus.Warning:
                    bl.MsgInfo(result.Message, result.TimeOut);
                    break;
            }
        }

        /// <summary>
        /// Returns 0 for a null price level; otherwise converts the next_pricelevel_id column with
        /// SafeConvert.
        /// </summary>
        public static int NextPriceLevelID(this DbPricelevel pricelevel)
        {
            if (pricelevel == null)
            {
                return 0;
            }

            return SafeConvert.ToInt32(pricelevel["next_pricelevel_id"]);
        }
        /// <summary>
        /// A null price level reports true; otherwise the is_totally_deployed column is converted
        /// to a bool.
        /// </summary>
        public static bool IsTotallyDeployed(this DbPricelevel pricelevel)
        {
            if (pricelevel == null)
            {
                return true;
            }

            return SafeConvert.ToBoolean(pricelevel["is_totally_deployed"]);
        }
        /// <summary>
        /// Setter overload of the same name that writes is_totally_deployed, and does nothing for a
        /// null price level.
        /// </summary>
        public static void IsTotallyDeployed(this DbPricelevel pricelevel, bool value)
        {
            if (pricelevel == null)
            {
                return;
            }

            pricelevel["is_totally_deployed"] = value;
        }
    }
}
