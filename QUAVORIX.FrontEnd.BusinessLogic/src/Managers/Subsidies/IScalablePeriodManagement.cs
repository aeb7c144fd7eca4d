/*
 * Declares passage counting for subsidies over a scaling period: the passage count and subsidized
 * amount read for a card number feed SetNumPassages and GetRemainingPassages.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.Subsidies
{
    /// <summary>
    /// Handles subsidies that have a scalable validity period.
    /// </summary>
    public interface IScalablePeriodManagement
    {
        #region Methods
        void GetSubsidyScalingPeriodValues(string customerCardNumber, DbSubsidy mySubsidy,
            out int numPassagesDoneInScalingPeriod, out decimal subsidizedAmountInScalingPeriod);

        /// <summary>
        /// numPassages is passed by ref so the call can change the caller's count, and failure text
        /// comes back through errorMessage.
        /// </summary>
        bool SetNumPassages(DbSubsidy mySubsidy,
            ref int numPassages,
            int numPassagesToSet,
            int numPassagesDoneInScalingPeriod,
            TransItem itemsContainer,
            bool doPassagesCheck,
            out string errorMessage);

        int GetRemainingPassages(DbSubsidy mySubsidy, int numPassagesDoneInScalingPeriod);
        #endregion
    }
}
