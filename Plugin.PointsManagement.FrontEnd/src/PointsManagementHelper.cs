/*
 * Checks whether taking back a transaction's gained points, while adding back its used points,
 * would leave a campaign balance negative, and returns true when it would or when other conditions
 * block it.
 */
using System;

using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Translation;
using QUAVORIX.DbHelper;

namespace Plugin.PointsManagement.FrontEnd
{
    public static class PointsManagementHelper
    {
        #region Public Methods

        /// <summary>
        /// Determines whether the campaign have enough balance of points for the operation that is going to be executed.
        /// </summary>
        public static bool BalanceNotAllowingDeletion(Boolean isStornoOrChange, int campaignBalance, int pointsGained, int pointsSpent, int pointsUsed)
        {
            if (isStornoOrChange)
            {
                // Example: balance 10, gained 15, used 3 gives -2, so this falls through to true;
                // pointsSpent is ignored here.
                if (campaignBalance - pointsGained + pointsUsed >= 0)
                    return false;
            }
            else
            {
                // Even a nonnegative result returns true if nothing was gained or anything was
                // spent.
                if (campaignBalance - pointsGained + pointsUsed >= 0 && (pointsGained != 0 && pointsSpent == 0))
                    return false;
            }

            return true;
        }
        #endregion
    }
}
