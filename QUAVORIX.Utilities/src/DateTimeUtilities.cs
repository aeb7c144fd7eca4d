namespace QUAVORIX.Utilities
{
    /// <summary>
    /// Date and time constants shared by the programs.
    /// </summary>
    public static class DateTimeUtilities
    {
        public const int SECONDS_IN_DAY = 24 * 60 * 60;
    }
}
