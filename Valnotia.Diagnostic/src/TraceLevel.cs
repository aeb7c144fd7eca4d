namespace Valnotia.Diagnostic
{
    /// <summary>
    /// Values are cast directly to QUAVORIX.Core.Debug's TraceLevel, so the numbers must match that
    /// enum.
    /// </summary>
    public enum TraceLevel
    {
        None = 0,
        Standard = 1,
        Full = 2,
        Error = 3
    }
}
