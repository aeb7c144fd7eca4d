/*
 * Declares CheckPeriodReferenceData as a ScalingPeriodReferenceData subtype with no members of its
 * own.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events
{
    public class CheckPeriodReferenceData : ScalingPeriodReferenceData
    {
        /// <summary>
        /// Passes both arguments unchanged to the base constructor and keeps no extra state.
        /// </summary>
        public CheckPeriodReferenceData(QUAVORIX.Core.DataClasses.DbSubsidy subsidy, QUAVORIX.Core.DataClasses.DbCustomer customer)
            : base(subsidy, customer)
        {
        }
    }
}
