namespace Plugin.InteractiveQSR.SharedClasses
{
    /// <summary>
    /// Tells whether two copies of the same monitor order need reconciling, and combines them.
    /// </summary>
    public interface IMonitorTransactionComparer
    {
        bool NeedMerge(MonitorTransaction monitorTransaction, MonitorTransaction otherMonitorTransaction);
        void Merge(MonitorTransaction monitorTransaction, MonitorTransaction otherMonitorTransaction);
    }
}
