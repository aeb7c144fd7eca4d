/*
 * Appends journal text to one file per bookkeeping day and can echo each entry to a JournalOutput
 * and a backup file. All Journal overloads end in the four-argument one, which serializes writers
 * on an instance lock, adds a time prefix when asked and reports write failures in a message box.
 * DeleteJournalFiles runs on its own and removes day files older than a retention period.
 */
using System;
using System.IO;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;

public class JournalManager : IJournalManager
{
    public const string JournalFileExtension = ".journal";

    private readonly IMsgBoxManager _mbm;
    private IJournalOutput journalOutput;
    private readonly object instanceLocker = new object();

    /// <summary>
    /// Gets the directory of the journal files.
    /// </summary>
    public string JournalDir => "Journals" + Path.DirectorySeparatorChar;

    public JournalManager(IMsgBoxManager mbm)
    {
        _mbm = mbm;
    }

    public IJournalOutput JournalOutput
    {
        get => journalOutput;
        set => journalOutput = value;
    }

    public bool BackupJournals { get; set; }

    /// <summary>
    /// Builds the same path that Journal writes to, so callers find the file that was actually
    /// written.
    /// </summary>
    public string GetJournalFileNameByDate(BLogic bl, DateTime date)
        => bl.DBM.JournalsBaseDir + date.ToString("yyyy-MM-dd") + JournalFileExtension;

    /// <summary>
    /// Forces the time prefix and adds a line break, so each call writes one timestamped line.
    /// </summary>
    public void JournalTime(BLogic bl, string data)
        => Journal(bl, data + "\r\n", true);

    public void JournalTime(BLogic bl)
        => Journal(bl, "\r\n", true);

    /// <summary>
    /// Writes data exactly as given, with no time and no added line break, into the file for the
    /// current bookkeeping date.
    /// </summary>
    public void Journal(BLogic bl, string data)
        => Journal(bl, data, false, bl.BookkeepingDate);

    public void Journal(BLogic bl, string data, bool writeTime)
        => Journal(bl, data, writeTime, bl.BookkeepingDate);

    public void Journal(BLogic bl, string data, bool writeTime, DateTime bookkeepingDate)
    {
        // Waits at most 5000 ms; if the lock is not obtained the write still goes ahead, and
        // finally releases the monitor only when it was entered.
        var hasLock = System.Threading.Monitor.TryEnter(instanceLocker, 5000);
        try
        {
            if (writeTime)
                data = bl.SystemTime.ToString("HH:mm:ss ") + data;

            // Send to journal output
            if (JournalOutput != null)
                JournalOutput.JournalLine(data);

            // Write the journal file
            string journalFileName = bl.DBM.JournalsBaseDir + bookkeepingDate.ToString("yyyy-MM-dd") + JournalFileExtension;

            // Passes false because any time prefix was already added to data above.
            if (!WriteJournalFile(bl, journalFileName, data, false))
            {
                // Error writing on journal file, display error
                _mbm.MsgError(Trl.T("Cannot write on journal file {0}", journalFileName), int.MaxValue);
            }

            // Send data to backup
            if (BackupJournals)
                bl.DBM.WriteBackupFile(JournalDir + bookkeepingDate.ToString("yyyy-MM-dd") + JournalFileExtension, data, true);
        }
        finally
        {
            if (hasLock)
                System.Threading.Monitor.Exit(instanceLocker);
        }
    }

    /// <summary>
    /// Opens the file in append mode for each entry, creating it if absent, and returns false on
    /// any exception instead of throwing.
    /// </summary>
    private bool WriteJournalFile(BLogic bl, string fileName, string data, bool writeTime)
    {
        try
        {
            using (var sw = File.AppendText(fileName))
            {
                if (writeTime)
                    sw.Write(bl.SystemTime.ToString("HH:mm:ss "));

                sw.Write(data);
                return true;
            }
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Deletes selected journal files.
    /// </summary>
    /// <param name="path">Folder path of journal files</param>
    /// <param name="journalDays">Number of days in queue</param>
    public void DeleteJournalFiles(string path, int journalDays)
    {
        string[] journalPaths = Directory.GetFiles(path, "*" + JournalFileExtension);
        foreach (string journalPath in journalPaths)
        {
            try
            {
                // A name that does not parse as a date throws, and the catch below then deletes
                // that file as well.
                var convertDate = DateTime.Parse(Path.GetFileNameWithoutExtension(journalPath));
                // Parsed dates fall at midnight, so with journalDays 7 the file from seven days
                // ago is already older than now minus seven days and gets deleted.
                if (convertDate < DateTime.Now.AddDays(-journalDays))
                {
                    Trace.Trc("Journal file {0} deleted", journalPath);
                    File.Delete(journalPath);
                }
            }
            catch
            {
                // not a journal, or its deletion failed; a failure here must not stop the loop
                try { File.Delete(journalPath); } catch { }
            }
        }
    }
}
