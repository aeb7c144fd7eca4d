namespace Plugin.InteractiveQSR.SharedClasses
{
    /// <summary>
    /// Kind of a custom order footer field shown on the monitor.
    /// </summary>
    public enum CustomOrderFieldType
    {
    }
}
