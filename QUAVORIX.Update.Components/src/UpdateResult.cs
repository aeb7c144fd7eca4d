namespace QUAVORIX.Update.Components
{
    /// <summary>
    /// Outcome of an update. The values of RestartRequired and RebootRequired are the exit codes
    /// the program returns to the AppStarter: 1 applies the update and restarts, 2 hands over to a
    /// new AppStarter.
    /// </summary>
    public enum UpdateResult
    {
        UpToDate = 0,
        RestartRequired = 1,
        RebootRequired = 2,
        Failed = 3,
        OK = UpToDate,
        NoUpdateNeeded = UpToDate,
        OK_UpdateRequested = RestartRequired,
        RestartApplicationNeeded = RestartRequired,
        RestartWindowsNeeded = RebootRequired,
        Error = Failed
    }
}
