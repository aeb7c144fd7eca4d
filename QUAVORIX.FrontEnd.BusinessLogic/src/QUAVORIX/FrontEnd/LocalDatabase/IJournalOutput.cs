namespace QUAVORIX.FrontEnd.LocalDatabase
{
    /// <summary>
    /// Journal outputs must implement this interface
    /// </summary>
    public interface IJournalOutput
    {
        /// <summary>
        /// Writes a single message line to the journal output.
        /// </summary>
        void JournalLine(string message);
    }
}
