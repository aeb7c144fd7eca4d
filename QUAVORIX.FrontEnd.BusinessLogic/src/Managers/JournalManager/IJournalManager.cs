using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager
{
    /// <summary>
    /// Inteface IJournalManager
    /// </summary>
    public interface IJournalManager
    {
        /// <summary>
        /// Journals the specified data.
        /// </summary>
        /// <param name="bl">The bl.</param>
        /// <param name="data">The data.</param>
        void Journal(BLogic bl, string data);
        /// <summary>
        /// Journals the specified data.
        /// </summary>
        /// <param name="bl">The bl.</param>
        /// <param name="data">The data.</param>
        void Journal(BLogic bl, string data, bool writeTime);
        /// <summary>
        /// Write the data in the journal.
        /// The journal file is defined by the given bookkeepingDate.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="data"></param>
        /// <param name="writeTime"></param>
        /// <param name="bookkeepingDate"></param>
        void Journal(BLogic bl, string data, bool writeTime, DateTime bookkeepingDate);
        /// <summary>
        /// Journals the time.
        /// </summary>
        /// <param name="bl">The bl.</param>
        void JournalTime(BLogic bl);
        /// <summary>
        /// Journals the time.
        /// </summary>
        /// <param name="bl">The bl.</param>
        /// <param name="data">The data.</param>
        void JournalTime(BLogic bl, string data);
        /// <summary>
        /// Gets the journal directory.
        /// </summary>
        string JournalDir { get; }
        /// <summary>
        /// Gets or sets a value indicating whether [backup journals].
        /// </summary>
        /// <value><c>true</c> if [backup journals]; otherwise, <c>false</c>.</value>
        bool BackupJournals { get; set; }
        /// <summary>
        /// Gets the name of the journal file by date.
        /// </summary>
        /// <returns></returns>
        string GetJournalFileNameByDate(BLogic bl, DateTime date);
        /// <summary>
        /// Deletes the journal files.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="journalDays">The journal days.</param>
        void DeleteJournalFiles(string path, int journalDays);

        /// <summary>
        /// Get or set the implementation of a journal output
        /// </summary>
        /// <value>The jurnal output.</value>
        IJournalOutput JournalOutput { get; set; }
    }

    /// <summary>
    /// Destination that receives formatted journal lines.
    /// </summary>
    public interface IJournalOutput
    {
        /// <summary>
        /// Writes the received message in a srandard format.
        /// </summary>
        /// <param name="message">The message.</param>
        void JournalLine(string message);
    }
}
