namespace QUAVORIX.SharedData
{
    /// <summary>
    /// Ids of the core till tasks that can be scheduled (see TillTask.GetSchedulableCoreTasks).
    /// The numbers are stored in the database and match DbSchedulableTillTask.TaskType.
    /// </summary>
    public enum TillTaskID
    {
        DbDisconnect = 1,
        DbConnect = 2,
        Shutdown = 3,
        Reboot = 4,
        ReloadLocalDb = 5,
        CopyJournalsToDb = 6,
        SendTransactionToDb = 7,
        ForceDailyClosing = 8,
        CopyTracesToDb = 9,
        ForceDailyClosingWithCurrentShift = 10,
    }
}
