/*
 * Keeps suspended transactions as files under a Suspensions folder, in Operators, Customers and
 * Tables subfolders, with Deleted and Locks folders under Tables; customer suspensions go to the
 * database instead while the card service is online. A table file's name holds its table code,
 * bill number, table ID, CRCs, optional delete date and GUID, so lookups match wildcard patterns
 * and parse names without opening files. ReadFile is the shared reader: it retries, drops leading
 * bytes before the payload, and the retrieval and cleanup code deserializes what it returns.
 * Cleanup methods remove stale lock files, aged files and reservation-only tables. Lock/Release
 * expose the same instance monitor that CopySuspendCustomer takes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;

using QUAVORIX.Compression.Checksums;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;

using Timer = System.Threading.Timer;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class SuspensionsManager
    {
        private readonly LocalDB DB;
        private readonly BLogic BL;

        /// <summary>
        /// Each root is rebuilt from BL.DBM.FilesPath on every access, so a change to that path
        /// takes effect at once.
        /// </summary>
        private string operatorsRoot => BL.DBM.FilesPath + "Suspensions" + Path.DirectorySeparatorChar + "Operators" + Path.DirectorySeparatorChar;
        private string operatorFileName(int operatorID)
            =>
            operatorsRoot + $"Operator_{operatorID}.xml";


        private string customersRoot => BL.DBM.FilesPath + "Suspensions" + Path.DirectorySeparatorChar + "Customers" + Path.DirectorySeparatorChar;
        /// <summary>
        /// Callers replace "/" with "-" in the card number before passing it here, so the number
        /// forms a single file name.
        /// </summary>
        private string customerFileName(string cardNum) => customersRoot + $"Card_{cardNum}.xml" ;
        private string customerFilePattern => "Card_*.xml";
        private const string tablesLockPattern = "Lock {*}.xml";


        internal string tablesRoot => BL.DBM.FilesPath + "Suspensions" + Path.DirectorySeparatorChar + "Tables" + Path.DirectorySeparatorChar;
        internal string tablesDeletedRoot => tablesRoot + "Deleted" + Path.DirectorySeparatorChar;
        internal string tablesLockedRoot => tablesRoot + "Locks" + Path.DirectorySeparatorChar;

        public SuspensionsManager(BLogic bl)
        {
            BL = bl;
            DB = bl.DB;
            CreateDefaultDirectories();
            // The rebounds map is created before the timer starts, so the first ClearRebounds
            // callback finds it.
            rebounds = new Dictionary<TableReboundKey, TableReboundData>(new TableReboundKey.EqualityComparer());
            // First fires 20 seconds after construction, then every 20 seconds, on a thread-pool
            // thread.
            reboundsTimer = new Timer(ClearRebounds, null, 20000, 20000);
        }

        /// <summary>
        /// Builds the name from the live transaction, e.g. code 7, bill 2, table ID 31, online CRC
        /// 123, no offline change, no delete date, GUID g gives "Table7 Bill2 ID31 OnCrc123
        /// {g}.xml". Every field ends with a space so ExtractFieldFromFilename can find where it
        /// stops.
        /// </summary>
        private string tablesFileName(TransTable table)
        {
            string offCrc = "";
            if (table.Data.ModifiedOffline)
                offCrc = $" OffCrc{table.Data.OfflineCrc}";
            var fileName = tablesRoot +
                    $"Table{table.Table.Code} Bill{table.Data.BillNum} ID{table.Data.TableID} " +
                    $"OnCrc{table.Data.OnlineCrc}{offCrc} ";

            // The date uses the invariant culture so the name parses back with ParseExact in the
            // same format.
            if (table.Data.DeleteDate != null)
                fileName += string.Format(CultureInfo.InvariantCulture, "Deleted{0:yyyy-MM-dd} ", table.Data.DeleteDate);

            fileName += '{' + table.Data.GUID + "}.xml";
            return fileName;
        }
        /// <summary>
        /// Gives the same layout as the TransTable overload, but reads the table code from the
        /// database by ID.
        /// </summary>
        private string tablesFileName(DbSuspendedTable table)
        {
            DbTable tableObj = DB.GetTableByID(table.TableID);
            if (tableObj == null)
            {
                // With the table unknown, an empty DbTable supplies its default Code, so a name
                // can still be built and the file found through its ID and GUID.
                tableObj = new DbTable();
                Trace.Trc("Warning: table data of table with ID : {0} was not found. Probably has been removed from the hall or data is being uploaded or the table hall is not managed by this till.", table.TableID);
            }

            string offCrc = "";
            if (table.ModifiedOffline)
                offCrc = $" OffCrc{table.OfflineCrc}";

            var fileName = tablesRoot +
                    $"Table{tableObj.Code} Bill{table.BillNum} ID{table.TableID} " +
                    $"OnCrc{table.OnlineCrc}{offCrc} ";

            if (table.DeleteDate.HasValue)
                fileName += string.Format(CultureInfo.InvariantCulture, "Deleted{0:yyyy-MM-dd} ", table.DeleteDate);

            fileName += '{' + table.GUID + "}.xml";
            return fileName;
        }

        /// <summary>
        /// A null Till makes the comparison false, so the card counts as offline.
        /// </summary>
        public bool CardOnline => BL.DBM.Online && DB.Till?.LocalDbCard == false;

        /// <summary>
        /// Patterns end each ID with a space, so ID31 does not also match a file for ID310.
        /// </summary>
        internal static string TablesFilePattern(int tableID, int billNum)
        {
            return $"Table*Bill{billNum} ID{tableID} *.xml";
        }
        internal static string TablesFilePattern(int tableID)
        {
            return $"Table*Bill* ID{tableID} *.xml";
        }
        internal static string TablesFilePattern(string GUID)
        {
            return "Table*{" + GUID + "}*.xml";
        }

        public virtual string TablesLockFileName(string GUID)
        {
            return tablesLockedRoot + "Lock {" + GUID + "}.xml";
        }

        /// <summary>
        /// Finds the field by a leading space plus its name and returns the text up to the next
        /// space, or up to "}" for the GUID. E.g. "ID" in "Table7 Bill2 ID31 OnCrc123 {g}" yields
        /// "31". Returns "" when the field is missing.
        /// </summary>
        private static string ExtractFieldFromFilename(string fileName, string fieldName)
        {
            // The leading space keeps "ID" from matching inside other text and makes "{" match
            // only the GUID field.
            fieldName = " " + fieldName;
            int fieldPos = fileName.IndexOf(fieldName, StringComparison.Ordinal);
            if (fieldPos >= 0)
            {
                fieldPos += fieldName.Length;
                int fieldPosEnd;
                if (fieldName == " {")
                    fieldPosEnd = fileName.IndexOf("}", fieldPos, StringComparison.Ordinal);
                else
                    fieldPosEnd = fileName.IndexOf(" ", fieldPos, StringComparison.Ordinal);
                return fileName.Substring(fieldPos, fieldPosEnd - fieldPos);
            }
            return "";
        }

        /// <summary>
        /// Reverses tablesFileName so a table's suspension data can be read from its name alone;
        /// parse errors are logged with the name and then rethrown.
        /// </summary>
        public virtual DbSuspendedTable ConvertFileNameToSuspendedTable(string fileName)
        {
            DbSuspendedTable suspendedTable = new DbSuspendedTable();
            try
            {
                // Removing the extension leaves "}" as the GUID terminator and the last field
                // followed by its space.
                fileName = Path.GetFileNameWithoutExtension(fileName);
                suspendedTable.TableID = Convert.ToInt32(ExtractFieldFromFilename(fileName, "ID"));
                suspendedTable.BillNum =  Convert.ToInt32(ExtractFieldFromFilename(fileName, "Bill"));
                suspendedTable.OnlineCrc =  Convert.ToInt64(ExtractFieldFromFilename(fileName, "OnCrc"));
                string offCrc = ExtractFieldFromFilename(fileName, "OffCrc");
                // An offline CRC appears only when the table was changed offline; -1 marks its
                // absence.
                if (offCrc == "")
                    suspendedTable.OfflineCrc = -1;
                else
                    suspendedTable.OfflineCrc = Convert.ToInt64(offCrc);
                suspendedTable.GUID = ExtractFieldFromFilename(fileName, "{");

                string deleteDate = ExtractFieldFromFilename(fileName, "Deleted");
                if (deleteDate != "")
                    suspendedTable.DeleteDate = DateTime.ParseExact(deleteDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                return suspendedTable;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, fileName, false);
                throw;
            }
        }

        /// <summary>
        /// Deletes suspension files whose table ID no longer resolves in the local database. Mobile
        /// devices skip this.
        /// </summary>
        public void CleanupUnusedTables()
        {
            if (BL.NodeType == MSPNodeType.MobileDevice)
                return;
            
            if (BL.DBM.Suspensions.GetSuspendedTables(false, out var suspendedTables))
                foreach (var susTable in suspendedTables)
                {
                    if (DB.GetTableByID(susTable.TableID) != null)
                        continue;
                    Trace.Trc($"Table with ID {susTable.TableID} no more accessible, deleting suspended transaction on bill {susTable.BillNum}");
                    foreach (var fileName in BL.DBM.Suspensions.GetSuspensionFiles(
                        tablesRoot, TablesFilePattern(susTable.TableID, susTable.BillNum)))
                        FileHelper.DeleteWithRetry(BL.MSG, fileName, "CleanupUnusedTables");
                }
        }

        /// <summary>
        /// Returns an empty array when the folder is missing, so callers can loop without checking.
        /// Only top-level files are listed, so the Deleted and Locks subfolders are not included.
        /// </summary>
        internal virtual string[] GetSuspensionFiles(string path, string pattern = "")
        {
            if (!Directory.Exists(path)) return new string[] {};
            return string.IsNullOrWhiteSpace(pattern) ? Directory.GetFiles(path) : Directory.GetFiles(path, pattern);
        }

        internal int numberOfDaysTablesMaintained = 5;
        internal ConcurrentDictionary<int, DateTime> HallsCleanedList = new ConcurrentDictionary<int, DateTime>();

        /// <summary>
        /// Directory.CreateDirectory does nothing for a folder that exists, so this is safe to
        /// repeat.
        /// </summary>
        public void CreateDefaultDirectories()
        {
            Directory.CreateDirectory(operatorsRoot);
            Directory.CreateDirectory(customersRoot);
            Directory.CreateDirectory(tablesRoot);
            Directory.CreateDirectory(tablesDeletedRoot);
            if (!Directory.Exists(tablesLockedRoot))
                Directory.CreateDirectory(tablesLockedRoot);
        }

        /// <summary>
        /// Removes lock files owned by this till, and any lock taken before today, so tables are
        /// not left locked after a restart or a day change.
        /// </summary>
        public virtual void CleanLocalLockFiles()
        {
            if (Directory.Exists(tablesLockedRoot))
            {
                foreach (var fileName in Directory.GetFiles(tablesLockedRoot))
                {
                    // Each file is handled on its own, so one unreadable lock file is logged and
                    // the rest are still processed.
                    try
                    {
                        var doc = new XmlDocument();
                        doc.Load(fileName);
                        var root = doc.DocumentElement;
                        // The timestamp uses the compact form yyyyMMddTHHmmss, and only its date
                        // part is compared with today.
                        if ((DB.Till != null && Convert.ToInt32(root.SelectSingleNode("till-id").InnerText) == DB.Till.ID) ||
                            XmlConvert.ToDateTime(root.SelectSingleNode("lock-timestamp").InnerText, "yyyyMMddTHHmmss").Date < DateTime.Today)
                            FileHelper.DeleteWithRetry(BL.MSG, fileName, "SuspensionsManager");
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex);
                    }
                }
            }
            else
            {
                Directory.CreateDirectory(tablesLockedRoot);
            }
        }

        public int NumberOfDaysTablesMaintained
        {
            get
            {
                return this.numberOfDaysTablesMaintained;
            }
            set
            {
                this.numberOfDaysTablesMaintained = value;
            }
        }

        /// <summary>
        /// Removes aged files in two passes: deleted tables by the date in their name, and active
        /// table files by last write time. Files whose age is above the limit, not equal to it, are
        /// removed.
        /// </summary>
        internal virtual void ClearOldTables()
        {
            if (!Directory.Exists(tablesDeletedRoot))
                return;

            Trace.Trc("Clearing the tables older then {0} days!", numberOfDaysTablesMaintained);
            foreach (var filePath in Directory.GetFiles(tablesDeletedRoot))
            {
                DateTime dateTime;
                // E.g. with the limit at 5, a table deleted six days ago is removed and one
                // deleted five days ago is kept, since 5 is not greater than 5.
                string dt = ExtractFieldFromFilename(filePath, "Deleted");
                if (dt != "")
                {
                    dateTime = DateTime.ParseExact(dt, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                else
                {
                    // With no Deleted field in the name, the file's last write date stands in as
                    // the delete date.
                    var fileInfo = new FileInfo(filePath);
                    dateTime = fileInfo.LastWriteTime.Date;
                }
                if ((DateTime.Today - dateTime).TotalDays > numberOfDaysTablesMaintained)
                    FileHelper.DeleteWithRetry(BL.MSG, filePath, "ClearOldTables 1");
            }

            // GetSuspensionFiles lists only files in tablesRoot itself, so this pass leaves the
            // Deleted and Locks subfolders alone.
            foreach (var filePath in BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot))
            {
                var fileInfo = new FileInfo(filePath);
                DateTime dateTime = fileInfo.LastWriteTime.Date;
                if ((DateTime.Today - dateTime).TotalDays > numberOfDaysTablesMaintained)
                    FileHelper.DeleteWithRetry(BL.MSG, filePath, "ClearOldTables 2");
            }
        }
        /// <summary>
        /// Guards CleanEmptyTables so only one run at a time scans the table files.
        /// </summary>
        private readonly object _lockDeleteEmptyTable = new object();
        /// <summary>
        /// Clears tables whose suspended transaction holds only an explicit reservation, once a day
        /// per hall, inside a window that starts at the hall's CleanEmptyTablesHour. Listeners are
        /// told about the change once the scan ends.
        /// </summary>
        internal virtual void CleanEmptyTables()
        {
            if (BL.DB == null || BL.NodeType == MSPNodeType.MobileDevice || BL.InitializeApplicationInProgress || !BL.DB.TablesDefined)
                return;
            // A concurrent caller returns at once instead of waiting, so overlapping scans are
            // dropped rather than queued.
            if (!Monitor.TryEnter(_lockDeleteEmptyTable))
                return;
            bool found = false;
            try
            {
                foreach (var hall in DB.GetHalls())
                {
                    // Halls with the CleanEmptyTables flag set, or with CleanEmptyTablesHour at
                    // zero, are skipped.
                    if (hall.CleanEmptyTables || hall.CleanEmptyTablesHour == 0)
                        continue;
                    HallsCleanedList.TryGetValue(hall.Code, out DateTime val);
                    // HallsCleanedList holds the last run time per hall code, so a hall already
                    // handled today is skipped.
                    if (val != DateTime.MinValue && val.Date >= DateTime.Now.Date)
                        continue;

                    // CleanEmptyTablesHour is compared with minutes since midnight, and the window
                    // runs for showMsgProblemTimerPeriodSec (60) more units. E.g. a value of 600
                    // lets the scan run while minutes are between 600 and 660.
                    if (DateTime.Now.TimeOfDay.TotalMinutes > hall.CleanEmptyTablesHour)
                    {
                        if (DateTime.Now.TimeOfDay.TotalMinutes < hall.CleanEmptyTablesHour + showMsgProblemTimerPeriodSec)
                        {
                            // The hall is marked as done before its tables are scanned, so a
                            // failure part way through is not retried on the same day.
                            HallsCleanedList.AddOrUpdate(hall.Code, DateTime.Now, (key, oldValue) => DateTime.Now);

                            foreach (var table in DB.RestaurantTables)
                            {
                                if (table.HallID == hall.ID)
                                {
                                    var fileNames = Directory.GetFiles(BL.DBM.Suspensions.tablesRoot, TablesFilePattern(table.ID));
                                    if (fileNames.Length != 0)
                                    {
                                        foreach (var filename in fileNames)
                                        {
                                            try
                                            {
                                                var bb = BL.DBM.Suspensions.ReadFile(filename);
                                                if (bb == null)
                                                    continue;
                                                // ReadFile has already removed the bytes before the
                                                // payload, so the rest decodes as UTF-8 text.
                                                var trans = new Serializator().DeserializeFromString<Transaction>(
                                                    System.Text.Encoding.UTF8.GetString(bb, 0, bb.Length), out var _);
                                                if (trans != null)
                                                {

                                                    var tableReservation = trans.Table.GetFirstItemOf<TransTableReservation>();

                                                    // A table is cleared only when its single sub-item
                                                    // is an explicit reservation, so tables with any
                                                    // other items stay.
                                                    if (tableReservation != null && tableReservation.ExplicitReservation && trans.SubItemsCount == 1)
                                                    {
                                                        var dbSuspendedTable = BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(filename);
                                                        BL.DBM.Suspensions.ClearSuspendTable(dbSuspendedTable, false, "CleanEmptyTables");
                                                        found = true;
                                                    }

                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Errors are logged per file so the remaining tables
                                                // are still checked.
                                                Trace.LogException(ex, filename, false);
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                // One SuspendedTablesChanged event covers all tables cleared in this run.
                if (found)
                    BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, true, null);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                // Tables cleared before the failure are still reported.
                if (found)
                    BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, true, null);
            }
            finally
            {
                Monitor.Exit(_lockDeleteEmptyTable);
            }
        }

        private readonly object instanceLocker = new object();
        /// <summary>
        /// Waits up to 5 seconds for the instance monitor and reports whether it was taken. A
        /// caller must call Release only after a true result, since Monitor.Exit from a thread that
        /// does not own the monitor throws.
        /// </summary>
        public bool Lock(string callingProcedure)
        {
            var tid = Thread.CurrentThread.ManagedThreadId;
            
            var lockObtained = Monitor.TryEnter(instanceLocker, 5000);
            if (lockObtained)
            {
                Trace.TrcFull("Entering Lock() from thread {0}-{1}, proc {2}", tid, Thread.CurrentThread.Name, callingProcedure );
            } else
            {
                Trace.Trc("Failed entering Lock() from thread thread {0}-{1}, proc {2}", tid, Thread.CurrentThread.Name, callingProcedure);
            }
            return lockObtained;
        }

        /// <summary>
        /// The monitor is released in finally, so a tracing failure cannot leave it held.
        /// </summary>
        public void Release(string callingProcedure)
        {
            try
            {
                var tid = Thread.CurrentThread.ManagedThreadId;
                var name = Thread.CurrentThread.Name;
                Trace.TrcFull("Releasing Lock() from thread thread {0}-{1}, proc {2}", tid, name, callingProcedure);
            }
            finally
            {
                Monitor.Exit(instanceLocker);
            }
        }

        private object lockFindTable = new object();
        internal Dictionary<string, DbSuspendedTable> ExtendedTableInformationFromDictionary = new Dictionary<string, DbSuspendedTable>();
        private DateTime showMsgProblemLastExecution = DateTime.MinValue;

        /// <summary>
        /// Reads a file's payload, dropping every byte before the first byte with value 60. Returns
        /// null when the file is missing, disappears between retries, or has no such byte. Other
        /// failures are retried with a 150 ms pause, and the tenth failure is rethrown.
        /// </summary>
        internal virtual byte[] ReadFile(string fileName)
        {
            byte[] fileData = null;
            if (File.Exists(fileName))
            {
                for (int iRetry = 0; ; iRetry++)
                {
                    try
                    {
                        // FileShare.Read lets other readers open the file at the same time, but
                        // not writers.
                        using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            int b;
                            int prefixLen = 0;
                            while ((b = stream.ReadByte()) != -1)
                                if (b != 60)
                                    prefixLen++;
                                else
                                    break;
                            if (b == -1)
                                return fileData;

                            // The stream is rewound to the payload start and the rest is read into
                            // a buffer sized from the stream length.
                            stream.Seek(prefixLen, SeekOrigin.Begin);
                            fileData = new byte[stream.Length - prefixLen];
                            stream.Read(fileData, 0, fileData.Length);
                        }
                    }
                    catch (Exception exception)
                    {
                        // A missing file ends the retries at once, since waiting would not bring
                        // it back.
                        if (exception is IOException && !File.Exists(fileName))
                        {
                            Trace.Trc("File {0} not found.Exception messages {1}", fileName, exception.Message);
                            return null;
                        }
                        Thread.Sleep(150);
                        if (iRetry == 9)
                            throw;
                        // no hang up do retry again
                        continue;
                    }
                    break;
                }
            }
            return fileData;
        }

        /// <summary>
        /// Merges the new transaction into any suspension already stored for the card, then writes
        /// the result to the database when the card service is online, or to a card file when it is
        /// not. The shop ID is 0 unless the current shop is asked for.
        /// </summary>
        public virtual void SuspendCustomer(string cardNum, Transaction trans, bool suspendCurrentShop)
        {
            Trace.Assert(!string.IsNullOrEmpty(cardNum), "Suspension not possible, card number defined");
            trans.SetModifiedTimestamp();

            var shopIDToSave = suspendCurrentShop ? BL.DB.Shop.ID : 0;

            // The shop ID is passed by reference, so the lookup may replace it with the shop of
            // the stored suspension.
            var ba = DB.GetCustomerSuspendedTransaction(cardNum, ref shopIDToSave);

            if (ba != null)
                MergeTransactions(ref trans, ba);

            trans.GetTransDate(BL);
            // A shop ID stored on the transaction takes precedence; otherwise the chosen ID is
            // stored there, so later merges keep the same shop.
            if (trans.GetCustomField("suspension-shop-id") != null)
                shopIDToSave = Convert.ToInt32(trans.GetCustomField("suspension-shop-id"));
            else
                trans.SetCustomField("suspension-shop-id", shopIDToSave);

            byte[] b = Serializator.SerializeData(trans);

            // Counters are saved before the suspension is written.
            BL.DB.Counters.Save();
            if (CardOnline)
                DB.SuspendCustomerTransaction(cardNum, b, shopIDToSave);
            if (!CardOnline)
                BL.DBM.WriteFile(customerFileName(cardNum.Replace("/", "-")), b);
        }

        [Obsolete("This should be made private, please use new method ClearSuspendedCustomer")]
        private void ClearSuspendCustomer(Transaction transaction)
        {
            var fileName = customerFileName(transaction.SuspendedCardNum.Replace("/", "-"));
            if (File.Exists(fileName))
                FileHelper.DeleteWithRetry(BL.MSG, fileName, "ClearSuspendCustomer");

            DB.ClearSuspendCustomer(transaction.SuspendedCardNum, transaction.SuspendedCardShopID);
        }

        /// <summary>
        /// Returns true whenever the operator has the CancelSuspended permission, whatever the
        /// answer to the prompt. The local card file and database entry are removed only while the
        /// card service is offline.
        /// </summary>
        public virtual bool ClearSuspendedCustomer(Transaction myTransaction, bool inUserMode = false)
        {
            bool retVal = false;
            if (myTransaction != null && myTransaction.SuspendedCardNum != null)
            {
                if (BL.CheckPermission("CancelSuspended"))
                {
                    if (!inUserMode || BL.MsgQuestion(Trl.T("Do you want to cancel the transaction suspended on customer?")))
                    {
                        if (!CardOnline)
                            ClearSuspendCustomer(myTransaction);
                    }
                    else if (CardOnline)
                        BL.DBM.Suspensions.SuspendCustomer(myTransaction.SuspendedCardNum, myTransaction, myTransaction.SuspendedCardShopID > 0);

                    retVal = true;
                }
                else if (inUserMode)
                    BL.MsgWarning(Trl.T("The transaction suspended on customer was not deleted\nbecause you don't have the permission."));
            }
            return retVal;
        }

        /// <summary>
        /// Moves card files written offline into the database once the card service is online,
        /// merging each with any suspension already stored for that card. Each file is deleted
        /// after it is copied.
        /// </summary>
        public virtual void CopySuspendCustomer()
        {
            if (CardOnline)
            {
                // Holds the same monitor as Lock/Release so other users of that lock do not run
                // during the copy.
                lock (this.instanceLocker)
                {
                    foreach (var fileName in Directory.GetFiles(customersRoot, customerFilePattern))
                    { 
                        var shopIDToSave = BL.DB.Shop.ID;
                        var filenName = Path.GetFileName(fileName);
                        if (filenName != null)
                        {
                            // Removes the five-character "Card_" prefix and four-character ".xml"
                            // suffix, e.g. "Card_1234.xml" (13 characters) gives Substring(5, 4) =
                            // "1234".
                            var cardNum = filenName.Substring(5, filenName.Length - 9);

                            var ba = BL.DBM.Suspensions.ReadFile(fileName);
                            var s = new Serializator();
                            var trans = s.DeserializeFromData<Transaction>(ba);
                            if (trans.GetCustomField("suspension-shop-id") != null)
                                shopIDToSave = Convert.ToInt32(trans.GetCustomField("suspension-shop-id"));

                            var suspData = DB.GetCustomerSuspendedTransaction(cardNum, ref shopIDToSave);

                            if (suspData != null)
                            {
                                // The file copy is prepared after deserialization before it is
                                // merged with the database copy, and the merged result is
                                // serialized again.
                                trans.AfterDeserialization(BL, true);
                                MergeTransactions(ref trans, suspData);
                                ba = s.SerializeToData(trans);
                            }

                            if (CardOnline)
                            {
                                DB.SuspendCustomerTransaction(cardNum, ba, shopIDToSave);
                            }
                            if (CardOnline)
                                FileHelper.DeleteWithRetry(BL.MSG, fileName, "CopySuspendCustomer");
                        }
                    }
                }
            }
        }

        public byte[] RetrieveCustomer(string cardNum)
        {
            return BL.DBM.Suspensions.ReadFile(customerFileName(cardNum.Replace("/", "-")));
        }

        public virtual void ClearSuspendOperator(int operatorID)
        {
            var fileName = operatorFileName(operatorID);
            if (File.Exists(fileName))
                FileHelper.DeleteWithRetry(BL.MSG, fileName, "ClearSuspendOperator");
        }

        public virtual void SuspendOperator(int operatorID, Transaction trans)
        {
            var transBlob = Serializator.SerializeData(trans);
            BL.DBM.WriteFile(operatorFileName(operatorID), transBlob);
            BL.DB.Counters.Save();
        }

        /// <summary>
        /// Loads and then removes an operator's suspended transaction. On a mobile device, a
        /// transaction tied to a table is dropped unless the server still has that table and bill.
        /// Notifications skip this check.
        /// </summary>
        public virtual Transaction RetrieveOperator(int operatorID, bool isNotification)
        {
            Transaction retTransaction = null;
            var fileName = operatorFileName(operatorID);
            if (File.Exists(fileName))
            {
                retTransaction = RetrieveTransaction(fileName, false);
            }

            if (retTransaction != null)
            {
                if (retTransaction.Table != null && BL.NodeType == MSPNodeType.MobileDevice && !isNotification)
                {
                    if (!BL.DBM.Suspensions.GetSuspendedTable(retTransaction.Table.Data.TableID, 
                        retTransaction.Table.Data.BillNum, true, out var suspTable))
                    {
                        Trace.Trc("Error retrieving table transaction from server till while loading operator suspension");
                        retTransaction = null;
                    }
                    else if (suspTable == null)
                    {
                        Trace.Trc("The table is no more present on the server while loading operator suspension");
                        retTransaction = null;
                    }
                }
                // The operator file is removed once it has been read, even when the server check
                // dropped the transaction.
                BL.DBM.Suspensions.ClearSuspendOperator(operatorID);
            }
            return retTransaction;
        }

        /// <summary>
        /// Serializes the transaction with its table data emptied, then stores the payload (from
        /// the first byte with value 60 on) back as the table's text and its Adler-32 as the online
        /// CRC.
        /// </summary>
        private static byte[] SerializeTransactionTableData(Transaction transaction)
        {
            // Clearing this first keeps the previous stored copy out of the new payload and out of
            // the CRC.
            transaction.Table.Data.TransactionData = null;
            var ba = Serializator.SerializeData(transaction);

            int i = 0;
            for (; ba[i] != 60; i++)
            { }
            transaction.Table.Data.TransactionData = System.Text.Encoding.UTF8.GetString(ba, i, ba.Length - i);
            var crc32 = new Adler32();
            // The CRC covers only the payload bytes, matching what ReadFile returns for the saved
            // file.
            crc32.Update(ba, i, ba.Length - i);
            transaction.Table.Data.OnlineCrc = crc32.Value;
            return ba;
        }
        
        /// <summary>
        /// Tries SuspendTable up to retryCount times and stops at the first success; a retryCount
        /// of 0 or less returns false without trying.
        /// </summary>
        public virtual bool SuspendTableRetry(Transaction transaction, bool showMessages, int retryCount = 3)
        {
            var suspendResult = false;
            for (int i = 0; (!suspendResult) && (i < retryCount); i++)
            {
                suspendResult = BL.DBM.Suspensions.SuspendTable(transaction, showMessages);
            }

            return suspendResult;
        }

        public virtual bool SuspendTable(Transaction transaction, bool showMessages, bool forceSetLastOperation)
        {
            return BL.DBM.Suspensions.SuspendTable(transaction, showMessages, false, forceSetLastOperation, false, null, null);
        }

        public virtual bool SuspendTable(Transaction transaction, bool showMessages)
        {
            return BL.DBM.Suspensions.SuspendTable(transaction, showMessages, false);
        }
        /// <summary>
        /// Keeps a clone of the table data in the SUSP_BACKUP_TABLEDATA custom field before
        /// changing it. With forceSet the lock is cleared and this till, the current time and the
        /// current operator are stamped as the last operation; otherwise only fields still at their
        /// defaults are filled.
        /// </summary>
        public void SaveTransactionLastOperationData(Transaction transaction, bool forceSet = false)
        {
            if (transaction?.Table?.Data == null)
                return;
            transaction.SetCustomField("SUSP_BACKUP_TABLEDATA", transaction.Table.Data.Clone());
            if (forceSet)
            {
                transaction.Table.Data.LockOperatorID = 0;
                transaction.Table.Data.LockTillID = 0;
                transaction.Table.Data.LockTimestamp = DateTime.MinValue;

                transaction.Table.Data.LastOperationTillID  = DB.Till.ID;
                transaction.Table.Data.LastOperationTimestamp = BL.SystemTime;
                if (BL.CurrentOperator != null)
                    transaction.Table.Data.LastOperationOperatorID =  BL.CurrentOperator.ID;

                // A forced save also clears any recorded sync error.
                transaction.Table.Data.SyncError = DbSuspendedTable.SyncErrors.None;
            }
            else
            {
                if (transaction.Table.Data.LastOperationTimestamp == DateTime.MinValue)
                    transaction.Table.Data.LastOperationTimestamp = BL.SystemTime;
                if (transaction.Table.Data.LastOperationTillID == 0)
                    transaction.Table.Data.LastOperationTillID = DB.Till.ID;
                if (transaction.Table.Data.LastOperationOperatorID == 0 && BL.CurrentOperator != null)
                    transaction.Table.Data.LastOperationOperatorID = BL.CurrentOperator.ID;
            }
        }

        private readonly object lock1 = new Object();
        /// <summary>
        /// Calls ClearRebounds every 20 seconds for the life of the instance.
        /// </summary>
        private readonly Timer reboundsTimer;
        /// <summary>
        /// Also bounds the daily window in CleanEmptyTables, where it is added to a hall's
        /// CleanEmptyTablesHour.
        /// </summary>
        private const int showMsgProblemTimerPeriodSec = 60;

        /// <summary>
        /// Uses TableReboundKey's own equality comparer, so keys match by value rather than by
        /// reference.
        /// </summary>
        private readonly Dictionary<TableReboundKey, TableReboundData> rebounds;
        private bool p2pSupportDataSent;
        private volatile string synchronizingTillDescription = null;
        private Thread syncCheckThread = null;
        private DateTime synchronizationStart = DateTime.MinValue;
        private DateTime synchronizationLastSyncMessage = DateTime.MinValue;
        private ConcurrentDictionary<string, string> currentGUIDAnalysed;
        public string LastTableUnlockedGUID { get; set; }
        private List<TableJoin> joinedTablesList;
    }
}
