namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
    /// <summary>
    /// Event data of the business logic's AfterSubsidyApplyDelegate (raised after a subsidy is applied).
    /// </summary>
    public class SubsidyEventArgs : System.EventArgs
    {
    }
}
