/*
 * Sends locally queued data to the central server and handles several background commands for the
 * till. XML files that were queued while offline are read from folders under
 * _dbm.DataToSendBaseDir. Each is deserialized and inserted, and it is deleted once the server
 * accepts it. Unreadable files are moved to _dbm.XmlErrorsDir, and server failures are passed to
 * _dbm.GoOffline. Log, trace and journal files are gzipped and uploaded one date at a time when
 * the server copy is missing or smaller. Print jobs, failed card loads, support data zips and
 * touch keyboard layouts are handled through the same shared _dbm connection state. Most methods
 * check _dbm.Online or _dbm.OnlineSend before calling _dbm.Server.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Threading;
using System.Xml.Serialization;
using System.Xml.XPath;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager;
using QUAVORIX.FrontEnd.BusinessLogic.Repositories;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.Server.Authentication;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;
using QUAVORIX.Compression;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.SharedLogic;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    /// <summary>
    ///	LocalDB
    /// </summary>
    public partial class LocalDB : IDisposable, IArticleRepository, IDiscountRepository, IPaymentRepository, IPricelevelRepository, IPriceRepository, IShopRepository, IVisibilityRepository,
        ICustomerRepository, ICurrencyRepository, IVoucherRepository, IDigitalPaymentRepository, ICreditCardRepository, IOperatorsRepository, ICausalRepository

    {
        /// <summary>
        /// Inserts each queued customer file from the Customers folder, retrying under a new card
        /// number until the server accepts the record. Every original card number that had to be
        /// changed is added to duplicatedCustomersCardnum, or overwritten there, with its final
        /// value. Callers can then use that map to redirect references to the renamed customer.
        /// </summary>
        private void SendOfflineCustomersInserted(ref Dictionary<string, string> duplicatedCustomersCardnum)
        {
            // Runs when the server can be used either fully or only for sending; otherwise the
            // queued files stay untouched.
            if (_dbm.Online || _dbm.OnlineSend)
            {
                string sendingDir = _dbm.DataToSendBaseDir + "Customers/";
                if (!Directory.Exists(sendingDir))
                    return;

                // Only top-level .xml files are taken, in the order the file system returns them.
                string[] files = Directory.GetFiles(sendingDir, "*.xml");

                foreach (string fileFullName in files)
                {
                    DbCustomer record;
                    try
                    {
                        record = Serializator.DeserializeFile<DbCustomer>(fileFullName);
                    }
                    catch (Exception exc)
                    {
                        // An unreadable file is moved aside so that it is not tried again on every
                        // pass; the loop goes on with the next file.
                        FileHelper.MoveCorruptedFile(_mbm, _dbm.DataToSendBaseDir, _dbm.XmlErrorsDir, exc, fileFullName);
                        continue;
                    }
                    // A null result is skipped without deleting or moving the file, so the same
                    // file is read again on the next run.
                    if (record == null)
                        continue;

                    try
                    {
                        bool insertResult;
                        // The card number is captured before any renaming, so the dictionary key
                        // stays the original number even after several retries.
                        String oldCardnum = record.CardNum;
                        do
                        {
                            int id;
                            // A false result is handled as a duplicate card number: the number is
                            // rewritten and the insert is tried again.
                            insertResult = _dbm.Server.InsertRecordCheckDuplicated(_dbm.DbAlias, record, out id);
                            if (!insertResult)
                            {
                                String tmpCardnum = record.CardNum;
                                int tmpCardnumCounter = 1;
                                // Any card number that starts with "XX" is handled as already
                                // prefixed: the digits between "XX" and the first "_" are the
                                // counter, and the rest is the base number.
                                if (tmpCardnum.StartsWith("XX"))
                                {
                                    int indexOfSeparator = tmpCardnum.IndexOf("_");
                                    // Example: "XX1_123" gives the counter "1" from Substring(2, 3
                                    // - 2), the base "123", and then the counter 2.
                                    tmpCardnumCounter = Convert.ToInt32(tmpCardnum.Substring(2, indexOfSeparator - 2));
                                    tmpCardnum = tmpCardnum.Substring(indexOfSeparator + 1);
                                    tmpCardnumCounter++;
                                }
                                // Example: the base number "123" becomes "XX1_123" on the first
                                // duplicate and "XX2_123" on the second.
                                tmpCardnum = String.Format("XX{0}_{1}", tmpCardnumCounter, tmpCardnum);
                                record.CardNum = tmpCardnum;
                                // Each further rename overwrites the entry, so the map always
                                // holds the latest number tried for that customer.
                                if (duplicatedCustomersCardnum.Keys.Contains(oldCardnum))
                                    duplicatedCustomersCardnum[oldCardnum] = tmpCardnum;
                                else
                                    duplicatedCustomersCardnum.Add(oldCardnum, tmpCardnum);
                            }
                        } while (!insertResult);

                        // The file is deleted only after the server has accepted the record.
                        File.Delete(fileFullName);
                    }
                    catch (Exception exc)
                    {
                        // Any exception from the server or the delete stops the whole pass; the
                        // current file and the remaining files stay queued for a later run.
                        _dbm.GoOffline(BL, exc, true);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sends every queued XML file of one folder under DataToSendBaseDir and picks the server
        /// call from the runtime type of the deserialized record. Each file gets up to three
        /// attempts. A file that keeps failing has its failure counter increased and is moved to
        /// FailedToSendNotResend once the counter passes 3. Before that point, an exception takes
        /// the connection offline and ends the method.
        /// </summary>
        private void SendOfflineRecord(string dataDirname, bool ignoreDuplicated)
        {
            if (_dbm.Online || _dbm.OnlineSend)
            {
                // The trailing separator is removed so that dataDirname can be compared below with
                // _complexRecordsDir and _updateComplexRecordsDir without their last character.
                // The same form is also passed to MoveToFailedToSendNotResend.
                if (dataDirname.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    dataDirname = dataDirname.Substring(0, dataDirname.Length - 1);

                string sendingDir = _dbm.DataToSendBaseDir + dataDirname;

                if (!Directory.Exists(sendingDir))
                    return;

                // The folder path is rebuilt from the stripped name, so the separator is added
                // back here.
                if (!sendingDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    sendingDir += Path.DirectorySeparatorChar.ToString();

                String[] files = Directory.GetFiles(sendingDir, "*.xml");
                int filesToCheck = files.Length;

                foreach (String fileFullName in files)
                {
                    // The counter is shown before it is decremented, so with 5 files the status
                    // reads 5, 4, 3, 2 and 1.
                    _dbm.SetConnectSendStatus(BL, String.Format(Trl.T("Remaining activities: {0}"), filesToCheck--));

                    object record;
                    try
                    {
                        // The record is read as a plain object, and the type checks below decide
                        // which server call receives it.
                        record = Serializator.DeserializeFile<object>(fileFullName);
                        if (record == null)
                        {
                            // Unlike the customer sender, a null record here counts as corrupted
                            // and is moved aside.
                            FileHelper.MoveCorruptedFile(_mbm, _dbm.DataToSendBaseDir, _dbm.XmlErrorsDir, null, fileFullName);
                            continue;
                        }
                    }
                    catch (Exception exc)
                    {
                        FileHelper.MoveCorruptedFile(_mbm, _dbm.DataToSendBaseDir, _dbm.XmlErrorsDir, exc, fileFullName);
                        continue;
                    }

                    bool hasBeenRecorded = false;
                    Exception lastException = null;
                    // Only exceptions cause another attempt, after a 200 ms pause. A normal
                    // result, whether an insert or a duplicate, leaves the loop through the break
                    // after the try block.
                    for (int retry = 0; retry < 3; retry++)
                    {
                        try
                        {
                            bool insertResult;
                            if (record is DbComplexRecord)
                            {
                                // For complex records the folder decides the call: the
                                // complex-records folder inserts, the update folder updates, and
                                // any other folder sets insertResult to false. That false value is
                                // then handled as a duplicate.
                                if (dataDirname == _complexRecordsDir.Substring(0, _complexRecordsDir.Length - 1))
                                {
                                    _dbm.Server.InsertComplexRecord(_dbm.DbAlias, (DbComplexRecord)record, true);
                                    insertResult = true;

                                }
                                else if (dataDirname == _updateComplexRecordsDir.Substring(0, _updateComplexRecordsDir.Length - 1))
                                {

                                    _dbm.Server.UpdateComplexRecord(_dbm.DbAlias, (DbComplexRecord)record, true);
                                    insertResult = true;
                                }
                                else
                                {
                                    insertResult = false;
                                }
                            }
                            else
                            if (record is DbPresenceOperation)
                            {
                                int count;
                                insertResult = _dbm.Server.InsertPresenceOperation(_dbm.DbAlias, (DbPresenceOperation)record, out count);
                            }
                            else
                            {
                                int count;
                                insertResult = _dbm.Server.InsertRecordCheckDuplicated(_dbm.DbAlias, (LocalDBClassBase)record, out count);
                            }

                            // When duplicates are not ignored, the connection goes offline and the
                            // retry loop ends with hasBeenRecorded false and lastException null.
                            // The file is kept, and its failure counter is still increased below.
                            if (!insertResult)
                            {
                                if (!ignoreDuplicated)
                                {
                                    DbException e = new DbException("Record duplicated");
                                    _dbm.GoOffline(BL, e, true);
                                    break;
                                }
                                else
                                {
                                    Trace.Trc("Duplicated record while invoking server.InsertRecordCheckDuplicated. Deleting file {0} from {1}.",
                                            Path.GetFileName(fileFullName),
                                            Path.GetDirectoryName(fileFullName));
                                }
                            }
                            // Reached both after a successful insert and after an ignored
                            // duplicate, so the file is deleted in both cases.
                            hasBeenRecorded = true;
                            File.Delete(fileFullName);
                        }
                        catch (Exception e)
                        {
                            Thread.Sleep(200);
                            Trace.LogException(e);
                            lastException = e;
                            continue;
                        }
                        break;
                    }
                    if (!hasBeenRecorded)
                    {
                        var failedFile = fileFullName;
                        // The helper returns this file's failure count and, through failedFile,
                        // the path to use for any later move.
                        var failedCount = IncFailedTransmissionCounter(fileFullName, out failedFile);
                        // The file is moved once the counter exceeds 3; at lower counts it stays
                        // in the folder for the next run.
                        if (failedCount > 3)
                        {
                            Trace.Log("*** Failed to send complex record file {0}. File moved to {1}/FailedToSendNotResend directory.", fileFullName, dataDirname);
                            _dbm.MoveToFailedToSendNotResend(dataDirname, failedFile);
                        }
                        else if (lastException != null)
                        {
                            // Returning here leaves all remaining files of the folder for a later
                            // run.
                            _dbm.GoOffline(this.BL, lastException, true);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes an operator's temporary table-group assignments in three places: on the server
        /// (unless deleteOnlyLocal is set or the till is offline), in the local
        /// operator_tablegroups table, and in queued upload files. A server error only takes the
        /// connection offline; the local deletion still runs. Removing the queued files stops those
        /// assignments from being uploaded later.
        /// </summary>
        public void DeleteTemporaryOperatorTableGroup(int operatorID, bool deleteOnlyLocal)
        {
            // Delete from DB
            if (!deleteOnlyLocal && _dbm.Online)
            {
                try
                {
                    _dbm.Server.DeleteTemporaryOperatorTableGroup(_dbm.DbAlias, operatorID);
                }
                catch (Exception exc)
                {
                    _dbm.GoOffline(this.BL, exc, true);
                }
            }
            // Delete from local DB (faster)
            string sql = "DELETE FROM operator_tablegroups WHERE operator_id=" + operatorID + " AND temporary_opergroup = 1";
            // operatorID is an int, so the concatenated SQL contains only its digits.
            ExecuteNonQuery(sql);

            // Delete local unsent files
            string sendingDir = _dbm.DataToSendBaseDir + _operatorTableGroupsDir;

            if (!Directory.Exists(sendingDir))
                return;

            // Example: operator 12 gives the pattern "12-*.xml", which matches "12-a.xml" but not
            // "112-a.xml".
            string filter = string.Format("{0}-*.xml", operatorID);
            foreach (string file in Directory.GetFiles(sendingDir, filter))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Uploads one log file for a date when the server has none, or a smaller copy. Returns
        /// whether the till is still online, which callers use as the success flag; a file that
        /// cannot be read returns false.
        /// </summary>
        private Boolean SendSingleFileToDB(String tableName, string fileName, DateTime fileDate)
        {
            if (!_dbm.Online)
                return false;

            // The Local or Utc kind is removed, so the date goes to the server calls as a plain
            // date-time value.
            fileDate = DateTime.SpecifyKind(fileDate, DateTimeKind.Unspecified);

            Int32 remoteLogFileSize;
            bool sendFile = false;
            FileInfo fileInfo = new FileInfo(fileName);
            // A false return means the server has no log for this date, so the file is sent.
            if (_dbm.Server.GetLogSize(_dbm.DbAlias, Till.ID, tableName, fileDate, out remoteLogFileSize))
            {
                // A server copy of equal or larger size is kept, and nothing is uploaded.
                if (remoteLogFileSize < fileInfo.Length)
                    sendFile = true;
            }
            else
                sendFile = true;

            if (_dbm.Online && sendFile)
            {
                Byte[] file;
                try
                {
                    // The file is gzipped into memory from offset 0 with a length limit of
                    // Int32.MaxValue bytes.
                    file = CompressionHelper.GZipFileToArray(fileName, 0, Int32.MaxValue);
                }
                catch
                {
                    // A file that cannot be read or compressed is skipped and reported as not
                    // sent.
                    return false;
                }
                if (file != null)
                {
                    try
                    {
                        // The uncompressed local length is stored with the upload; GetLogSize
                        // compares against that value on the next call.
                        _dbm.Server.AddLogFile(_dbm.DbAlias, Till.ID, tableName, fileDate, fileInfo.Length, file);
                    }
                    catch (Exception exc)
                    {
                        _dbm.GoOffline(BL, exc, true);
                    }
                }
            }

            // This is also true when nothing was uploaded because the server copy was already
            // large enough.
            return _dbm.Online;
        }

        private String ReadAllText(String fileName)
        {
            // FileShare.ReadWrite lets the file be read while another stream still has it open for
            // writing.
            using (StreamReader sr = new StreamReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return sr.ReadToEnd();
        }

        /// <summary>
        /// Send files of a directory to DB. This methond works also with umatched (longer) file contents.
        /// This could generally happen when sending trace files.
        /// <br />
        /// It assumes each files contains the date, in a silly or non sense manner.
        /// </summary>
        /// <param name="tableName">Table name on DB</param>
        /// <param name="path">Path where files are</param>
        /// <param name="searchPattern">File patter to search for file into path</param>
        /// <param name="logDays">Number of past days whose files are sent on DB</param>
        /// <param name="deleteOldFiles">If true mark the file as deleted on DB</param>
        /// <param name="extractDatePredicate">Function to extractDate from received file.</param>
        public void SendFilesToDB(string tableName, string path, string searchPattern, int logDays,
            bool deleteOldFiles, Func<FileInfo, DateTime> extractDatePredicate)
        {
            if (string.IsNullOrWhiteSpace(tableName))
                throw new ArgumentNullException(nameof(tableName));
            if (string.IsNullOrWhiteSpace(path))
                throw new ArgumentNullException("filePath");

            // Without a predicate every file gets today's date from BL.SystemTime, so all matching
            // files are merged under one date.
            Func<FileInfo, DateTime> extractDate = extractDatePredicate ?? delegate (FileInfo f)
            {
                return BL.SystemTime.Date;
            };

            if (_dbm.Online)
            {
                try
                {
                    // The returned table supplies the file_date and file_size columns used below
                    // to skip dates that are already on the server.
                    DataTable logInfoTable = _dbm.Server.GetLogInfo(_dbm.DbAlias, Till.ID, tableName,
                        logDays, deleteOldFiles);

                    var trcDir = new DirectoryInfo(path);
                    var files = trcDir.GetFiles(searchPattern);
                    var fileContents = new Dictionary<DateTime, string>();

                    foreach (var fileInfo in files)
                    {
                        DateTime fileDate = extractDate(fileInfo).Date;
                        // Example: with logDays 7, files dated from seven days back up to today
                        // are sent, and older ones are ignored.
                        bool isValide = fileDate >= DateTime.Now.AddDays(-logDays).Date;
                        if (isValide)
                        {
                            Int32 remoteLogFileSize = 0;

                            bool checkContinue = true;

                            // Only the first file for a date is compared with the server size.
                            // Later files for the same date append their text, and checkContinue
                            // stays true for them.
                            if (!fileContents.ContainsKey(fileDate))
                            {
                                fileContents.Add(fileDate, ReadAllText(fileInfo.FullName));

                                // The round-trip "o" format builds a filter string that matches
                                // the server's file_date value for that exact date.
                                DataRow[] drs = logInfoTable.Select(String.Format(logInfoTable.Locale,
                                    "file_date = '{0:o}'", fileDate));
                                if (drs.Length > 0)
                                {
                                    remoteLogFileSize = Convert.ToInt32(drs[0]["file_size"]);
                                    if (fileInfo.Length <= remoteLogFileSize)
                                        checkContinue = false;
                                }
                            }
                            else
                            {
                                fileContents[fileDate] = fileContents[fileDate] + ReadAllText(fileInfo.FullName);
                            }

                            if (checkContinue && fileContents.TryGetValue(fileDate, out string filecontent))
                            {
                                if (!String.IsNullOrEmpty(filecontent))
                                {
                                    try
                                    {
                                        // The upload holds all text gathered so far for this date,
                                        // so when several files share a date, each upload repeats
                                        // the earlier ones' contents.
                                        byte[] zippedFilecontentArray =
                                            CompressionHelper.GZipStringToArray(filecontent);

                                        _dbm.Server.AddLogFile(_dbm.DbAlias, Till.ID,
                                            tableName, fileDate, fileInfo.Length, zippedFilecontentArray);
                                    }
                                    catch (Exception exc)
                                    {
                                        // The rethrow passes through the outer catch, which logs
                                        // it and rethrows again; no further files are processed.
                                        _dbm.GoOffline(BL, exc, true);
                                        throw;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Trace.LogException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Wrapper of SendFilesToDB that reads the date of each file from its file name.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="filePath"></param>
        /// <param name="filePattern"></param>
        /// <param name="logDays"></param>
        /// <param name="deleteOldFiles"></param>
        /// <returns>
        /// True if no exception occurrs otherwise false
        /// </returns>
        public bool SendFilesToDB(string tableName, string filePath, string filePattern, int logDays,
            bool deleteOldFiles)
        {
            // Returns false on any exception. It returns true when offline, because the inner
            // method then does nothing.
            bool result = false;
            try
            {
                // GetTraceFileDate returns an empty string when no date is found. DateTime.Parse
                // then throws, so one such file name makes this call return false.
                SendFilesToDB(tableName, filePath, filePattern, logDays, deleteOldFiles,
                    f => DateTime.Parse(GetTraceFileDate(f.FullName)));
                result = true;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }
            return result;
        }

        /// <summary>
        /// For a given ad hoc trace file, extract the date that is earlier
        /// represented and return it.
        /// </summary>
        /// <param name="file">Path file</param>
        /// <returns>the date represented by the given trace file</returns>
        private string GetTraceFileDate(string file)
        {
            // An empty string is returned when neither pattern matches or when an exception is
            // logged.
            string date = "";
            string filenameNoExtension = null;
            try
            {
                filenameNoExtension = Path.GetFileNameWithoutExtension(file);
                if (!string.IsNullOrEmpty(filenameNoExtension))
                {
                    // The first regex match is used as it stands. Only when that gives nothing is
                    // the second regex tried, and its eight-digit yyyyMMdd match is reformatted as
                    // yyyy-MM-dd.
                    var match = _traceDatePartRegex.Matches(filenameNoExtension);
                    if (match.Count > 0)
                        date = match[0].Value;

                    if (string.IsNullOrWhiteSpace(date))
                    {
                        match = _traceNotInitializedDatePartRegex.Matches(filenameNoExtension);
                        if (match.Count > 0)
                            date = DateTime.ParseExact(match[0].Value, "yyyyMMdd",
                                CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                    }
                }
            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }
            return date;
        }

        /// <summary>
        /// Finds a stored transaction by number and date, loads it, turns it into printer output
        /// through BL and uploads that as the print job. Each missing piece is traced, and the
        /// method returns without sending.
        /// </summary>
        private void SendTransactionXML(DateTime transactionDate, int transNum)
        {
            Trace.Trc(String.Format("Execfunction - SendTransactionXML for date: {0}, number: {1}", transactionDate.ToString("ddMMyyyy"), transNum));

            if (BL == null)
            {
                Trace.Trc("SendTransactionXML: BL object not assigned, operation aborted");
                return;
            }

            string transactionFileName = FindTransaction(transNum, false, 30, 0, transactionDate, false, DateTime.MinValue);
            if (transactionFileName == null)
            {
                Trace.Trc("SendTransactionXML: Transaction {0} not found", transNum);
                return;
            }

            var transaction = _dbm.Suspensions.RetrieveTransaction(transactionFileName, false);
            if (transaction == null)
            {
                Trace.Trc("SendTransactionXML: Unable to retrieve transaction");
                return;
            }

            var printJob = BL.SerializeToPrinter(transaction);
            InsertUpdateTransactionXML(transaction, printJob);
        }

        public void InsertUpdateTransactionXML(Transaction transaction, string job)
        {
            // Does nothing offline or without a job; server exceptions are not caught here and
            // pass to the caller.
            if (!_dbm.Online || job == null) return;

            _dbm.Server.InsertUpdatePrintJob(_dbm.DbAlias, job, transaction.GetTransDate(BL), Till.ID, transaction.TransNum, transaction.BookkeepingDate);
        }

        public void InsertUpdateTransactionSerializedData(Transaction transaction, string data)
        {
            if (!_dbm.Online)
                return;

            if (data == null)
                return;
            // Unlike the other senders, a server exception here is only logged and does not take
            // the connection offline.
            try
            {
                _dbm.Server.InsertUpdateSerializedData(_dbm.DbAlias, data, transaction.GetTransDate(BL),
                    transaction.TillID, transaction.TransNum);
            }
            catch (Exception exception)
            {
                Trace.LogException(exception);
            }
        }

        /// <summary>
        /// Cancels a transaction on request by passing it to BL.DeleteTransaction, using the
        /// current system time and the background storno delete type.
        /// </summary>
        private void StornoTransactionBackground(DateTime transactionDate, int transNum, int stornoOperatorID)
        {
            Trace.Trc(String.Format("Execfunction - StornoTransactionBackground for date: {0}, number: {1}", transactionDate.ToString("ddMMyyyy"), transNum));

            if (BL == null)
            {
                Trace.Trc("StornoTransactionBackground: BL object not assigned, operation aborted");
                return;
            }

            BL.DeleteTransaction(transactionDate, transNum, stornoOperatorID, BL.SystemTime, TransactionResumeData.DeleteTypes.StornoTransactionBackground, false);
        }

        /// <summary>
        /// Changes the invoice number and date of a locally stored transaction and saves it again.
        /// There is no Online check, so it works offline as well.
        /// </summary>
        public void ModifyInvoiceNumBackground(int transNum, int invoiceNum, DateTime invoiceDate, DateTime transDate)
        {
            string transactionFileName = FindTransaction(transNum, false, 30, 0, transDate, false, DateTime.MinValue);
            if (transactionFileName == null)
            {
                Trace.Log("Transaction {0} not found. Unable to modify the local invoice num by P2P", transNum);
                return;
            }

            var transaction = _dbm.Suspensions.RetrieveTransaction(transactionFileName, false);
            if (transaction == null)
            {
                Trace.Log("Unable to retrieve transaction {0} not found. Unable to modify the local invoice num by P2P", transNum);
                return;
            }

            transaction.InvoiceNum = invoiceNum;
            transaction.InvoiceDate = invoiceDate;

            SaveTransaction(transaction, true, false);
        }

        /// <summary>
        /// Retrieve keyboard layout data.
        /// </summary>
        /// <param name="countryCode"></param>
        /// <returns>Touch keyboard layout</returns>
        public TouchkeyboardLayoutData GetKeyboardLayout(string countryCode = null)
        {
            // Without a country code, "CH" is used unless system parameters are loaded, in which
            // case their country is used.
            if (countryCode == null)
            {
                countryCode = "CH";

                if (BL.DB.SystemParameters != null)
                {
                    countryCode = BL.DB.SystemParameters.Country.ToString();
                }
            }

            // A configured KeyboardLayoutId wins. Otherwise the first layout by code is taken
            // whose code equals the country or starts with it followed by "-". Because of the
            // ORDER BY, "DE" sorts before "DE-CH" and is chosen.
            int id = SystemParameters.KeyboardLayoutId > 0 ? SystemParameters.KeyboardLayoutId : SafeConvert.ToInt32(ExecuteScalar(
                String.Format(@"SELECT id FROM keyboard_layouts2 kl WHERE UPPER(kl.code) = {0} OR UPPER(kl.code) LIKE {1} ORDER BY kl.code",
                              SqlHelper.Quote(countryCode.ToUpper()),
                              SqlHelper.Quote(countryCode.ToUpper() + "-%"))));

            // When no positive id is found, the method returns null instead of a layout.
            if (id > 0)
            {
                string layoutCode = SafeConvert.ToString(ExecuteScalar(string.Format("SELECT code FROM keyboard_layouts2 WHERE id = {0}", id)));
                // Keys are ordered by layer and then position. Diacritics are ordered only by
                // their own position across all keys of the layout.
                DataTable keysData = this.ExecuteDataTable(string.Format(
                        @"SELECT kk.* " +
                        @"FROM   keyboard_layouts2 kl " +
                        @"  INNER JOIN keyboard_keys2 kk ON kk.keyboard_layout_id = kl.id " +
                        @"WHERE kl.id = {0} " +
                        @"ORDER BY kk.layer, kk.position ", id));

                DataTable diacriticsData = this.ExecuteDataTable(string.Format(
                        @"SELECT kkd.* " +
                        @"FROM keyboard_layouts2 kl " +
                        @"  INNER JOIN keyboard_keys2 kk ON kk.keyboard_layout_id = kl.id " +
                        @"  INNER JOIN keyboard_key_diacritics2 kkd ON kkd.keyboard_key_id = kk.id " +
                        @"WHERE kl.id = {0} " +
                        @"ORDER BY kkd.position", id));

                return new TouchkeyboardLayoutData(layoutCode, keysData, diacriticsData);
            }

            return null;
        }

        /// <summary>
        /// Uploads the journal files of a date range on request and writes an audit entry first.
        /// After a send that leaves the till online, a file older than JournalDays is deleted.
        /// </summary>
        public void SendJournalsToDb(DateTime startDate, DateTime endDate)
        {
            if (!_dbm.Online)
                return;

            BL.AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd, LogActivity.DataExport,
                                        String.Format("Sending journals from {0} to {1} [requested by QUAVORIX.Admin]", startDate, endDate),
                                        null, BL.GetProductVersion());

            // The end date is included. Each day's file name uses only the date part, even if
            // startDate carries a time.
            for (DateTime d = startDate; d <= endDate; d = d.AddDays(1))
            {
                string fileName = _dbm.JournalsBaseDir + d.ToString("yyyy-MM-dd") + ".journal";
                if (File.Exists(fileName))
                {
                    if (SendSingleFileToDB("electronic_journals", fileName, d))
                    {
                        // d is compared with the current time minus JournalDays, so a day exactly
                        // at that limit counts as old only once its midnight lies earlier.
                        if (d < DateTime.Now.AddDays(-SystemParameters.JournalDays))
                            File.Delete(fileName);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the transactions and withdrawals of those days to the database again: their local
        /// database files are copied to the offline folder, which the maintenance sends (the server
        /// skips those it already has).
        /// </summary>
        private void ResendTransactionsToDatabase(DateTime startDate, DateTime endDate)
        {
            // The start is cut to midnight, so every day up to and including endDate's date is
            // copied for both file patterns.
            for (DateTime d = startDate.Date; d <= endDate; d = d.AddDays(1))
                foreach (string pattern in new[] { "TrnDb *.xml", "Withdrawal *.xml" })
                    DataCollectorHelper.CopyDirectory(DbTransactionsBaseDir + d.ToString("yyyy-MM-dd") + "/", _dbm.OfflineTransactionsBaseDir + d.ToString("yyyy-MM-dd") + "/", false, pattern);
        }

        /// <summary>
        /// Zips the support data the Admin asked for (a DataCollectorHelperRequest in parameters) of
        /// those days and stores the zip on the server.
        /// </summary>
        private void SendSupportDataToServer(string parameters, DateTime startDate, DateTime endDate)
        {
            // The request is built from the parameters string and, together with all local data
            // folders, drives which files the helper collects.
            DataCollectorHelperRequest request = new DataCollectorHelperRequest();
            request.Init(parameters);
            DataCollectorHelper helper = new DataCollectorHelper(new DataCollectorHelperParam((string)BL.CoordinEvent(BLogic.BLogicEvents.GetIniFileName, null), _dbm.FilesPath,
                AuditLogBaseDir, _dbm.DataToSendBaseDir, DbTransactionsBaseDir, _dbm.JournalsBaseDir, TransactionsBaseDir, _dbm.OfflineTransactionsBaseDir,
                TransactionsDir, DbTransactionsDir, OfflineTransactionsDir, _jm.JournalDir, _dbm.LocalDbDirectory, ".journal"), request, startDate, endDate);
            // The temporary zip name and folder come from the shop and till codes; the helper then
            // may split the data into several zip files.
            DataCollectorHelper.GetTempZipFileAndFolder(_dbm.FilesPath, _dbm.ShopCode, _dbm.TillCode, out string zipFileName, out string temporaryDirectory);
            List<string> zipFiles = helper.CreateZipFilesList(zipFileName, temporaryDirectory);
            bool sent = false;
            try
            {
                // Each zip is read fully into memory and stored on the server under its file name.
                foreach (string zipFile in zipFiles)
                    _dbm.Server.SaveAndSendSupportData(_dbm.DbAlias, _dbm.ShopCode, _dbm.TillCode, Path.GetFileName(zipFile), File.ReadAllBytes(zipFile));
                sent = true;
            }
            finally
            {
                // The cleanup runs even when an upload throws, and the sent flag tells it whether
                // all uploads finished; the exception still reaches the caller.
                helper.DeleteZipFilesList(sent, zipFiles, temporaryDirectory);
            }
        }

        /// <summary>
        /// Takes an object so it can serve as a callback; the argument is not read. Traces are sent
        /// first, and their result does not stop the journal upload.
        /// </summary>
        public void SendJournalsTracesToDb(object o)
        {
            SendFilesToDB("ad_till_traces", Trace.Configuration.Path, "*" + Trace.Configuration.Extension, SystemParameters.TraceDays, true);
            SendJournalsToDb();
        }

        public void SendJournalsToDb()
        {
            // Old local journals are deleted only when this returns true, which also happens when
            // offline.
            if (SendFilesToDB("electronic_journals", _dbm.JournalsBaseDir, "*.journal", SystemParameters.JournalDays, false))
            {
                // Remove old local journals
                _jm.DeleteJournalFiles(_dbm.JournalsBaseDir, SystemParameters.JournalDays);

                // Remove old local backup journals
                if (_jm.BackupJournals)
                    _jm.DeleteJournalFiles(_dbm.BackupDir + _jm.JournalDir, SystemParameters.JournalDays);

                // Log send event
                BL.AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd, LogActivity.DataExport,
                            "Sending journals",
                            (BL.CurrentOperator != null ? BL.CurrentOperator.ID : null),
                            BL.GetProductVersion());
            }
        }

        /// <summary>
        /// Closes at once when there is no transaction or it has no sale items. Otherwise the
        /// closing id is queued in ClosingsToBeForced, so an open sale is not interrupted.
        /// </summary>
        private void ForceClosing(Transaction transaction, int closingID)
        {
            if (transaction == null || !transaction.GetHasSaleItemsDefined(BL))
                BL.CoordinEvent(BLogic.BLogicEvents.ForceClosing, closingID);
            else
            {
                BL.ClosingsToBeForced.Add(closingID);
            }
        }

        private void ForceUnlockTillUpdate()
        {
            // Without an updater component nothing happens.
            Updater updater = BL.CoordinEvent(BLogic.BLogicEvents.GetAutoUpdateComponent) as Updater;
            if (updater != null)
            {
                updater.ForceUnlockTillUpdate();

                // Reset persistent stop update flags
                IStopUpdateManager updateManager = new QUAVORIX.FrontEnd.BusinessLogic.StopUpdateManager(BL, updater);
                updateManager.Save();
            }
        }

        /// <summary>
        /// Reads the local failed-card-load list, or an empty one. When online, it first pushes
        /// offline changes through SaveFailedCardLoads, which also rewrites the local file, and
        /// then replaces the result with the server's list. If the server call fails, the
        /// connection goes offline and the local list is returned.
        /// </summary>
        public DbFailedCardLoads GetFailedCardLoads()
        {
            Serializator s = new Serializator();

            DbFailedCardLoads result = Serializator.DeserializeFile<DbFailedCardLoads>(failedCardLoadsFile) ?? new DbFailedCardLoads();

            if (_dbm.Online)
                SaveFailedCardLoads(result);

            if (_dbm.Online)
            {
                try
                {
                    result = _dbm.Server.GetFailedCardLoads(_dbm.DbAlias, Till.ID);
                }
                catch (Exception exception)
                {
                    _dbm.GoOffline(BL, exception, true);
                }
            }

            return result;
        }

        /// <summary>
        /// Sends each entry marked ModifiedOffline: an ID of 0 is inserted and takes the new server
        /// ID, and any other ID is updated. The flag is cleared only on success. The whole list is
        /// written to the local file afterwards, so entries that were not sent keep their flag for
        /// the next try.
        /// </summary>
        public void SaveFailedCardLoads(DbFailedCardLoads failedLoads)
        {
            for (int i = 0; i < failedLoads.Count; i++)
            {
                DbFailedCardLoad l = failedLoads[i];

                // Online is checked for every entry, so once a failure takes the connection
                // offline, the remaining entries are skipped.
                if (_dbm.Online && l.ModifiedOffline)
                {
                    try
                    {
                        if (l.ID == 0)
                        {
                            Trace.Trc("Inserting failed card load: CardNum={0}, amount={1}, FailureTransNum={2}", l.CardNum, l.NoteValue, l.FailureTransNum);
                            l.ID = _dbm.Server.InsertRecord(_dbm.DbAlias, l, true);
                        }
                        else
                        {
                            Trace.Trc("Updating failed card load: CardNum={0}, amount={1}, FailureTransNum={2}, RecoveryTransNum={3}", l.CardNum, l.NoteValue, l.FailureTransNum, l.RecoveryTransNum);
                            _dbm.Server.UpdateRecord(_dbm.DbAlias, l, true);
                        }

                        l.ModifiedOffline = false;
                    }
                    catch (Exception exception)
                    {
                        _dbm.GoOffline(BL, exception, true);
                    }
                }
            }

            Serializator.SerializeFile(failedCardLoadsFile, failedLoads);
        }

        /// <summary>
        /// Sends queued master-detail files from a folder and its direct subfolders, except those
        /// whose name ends in "failedtosend", compared case-insensitively. Each file is sent as raw
        /// bytes to SaveMasterDetail and deleted when the result counts as inserted. Errors take
        /// the connection offline and are handed to ManageDBException with the transaction guid.
        /// </summary>
        private void SendMasterDetails(string transactionGuid, string dataDirname, bool ignoreDuplicated)
        {
            if (_dbm.Online || _dbm.OnlineSend)
            {
                if (dataDirname.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    dataDirname = dataDirname.Substring(0, dataDirname.Length - 1);

                string sendingDir = _dbm.DataToSendBaseDir + dataDirname;

                if (!Directory.Exists(sendingDir))
                    return;

                if (!sendingDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    sendingDir += Path.DirectorySeparatorChar.ToString();

                // Example: a subfolder "FailedToSend" or "failedtosend\" is left out, because the
                // comparison is lower-cased and trailing separators are trimmed.
                List<string> subDirs = Directory.GetDirectories(sendingDir)
                    .Where(x => !x.ToLower().TrimEnd(Path.DirectorySeparatorChar).EndsWith("failedtosend")).ToList();

                // The top folder is processed first, then each subfolder.
                List<string> tobecheckDirs = new List<string> { sendingDir };
                tobecheckDirs.AddRange(subDirs);

                foreach (string dirToCheck in tobecheckDirs)
                {
                    // The state is checked again for every folder and every file, since a failure
                    // during the loop can take the connection offline.
                    if (!_dbm.Online && !_dbm.OnlineSend)
                    {
                        return;
                    }
                    string[] files = Directory.GetFiles(dirToCheck, "*.xml");
                    int filesToCheck = files.Length;

                    foreach (String fileFullName in files)
                    {
                        if (!_dbm.Online && !_dbm.OnlineSend)
                        {
                            break;
                        }
                        _dbm.SetConnectSendStatus(BL, String.Format(Trl.T("Remaining activities: {0}"), filesToCheck--));
                        try
                        {
                            // A file that disappeared after the folder listing is skipped
                            // silently.
                            if (File.Exists(fileFullName))
                            {
                                byte[] record = _dbm.ReadFileData(fileFullName, true);
                            
                                try
                                {
                                    var insertResult = _dbm.Server.SaveMasterDetail(_dbm.DbAlias, record);
                                    // Any result other than a duplicate, NOT_INSERTED or
                                    // DB_EXCEPTION counts as inserted.
                                    switch (insertResult)
                                    {
                                        // Duplicated
                                        case InsertResult.SKIPPED_DUPLICATED_RECORDS:
                                            if (ignoreDuplicated)
                                            {
                                                Trace.Trc("Duplicated record while invoking SaveMasterDetail. Deleting file {0} from {1}.",
                                                    Path.GetFileName(fileFullName),
                                                    Path.GetDirectoryName(fileFullName));
                                                    File.Delete(fileFullName);
                                            }
                                            else
                                            {
                                                throw new DbException("Record duplicated");
                                            }
                                            break;

                                        // Not inserted (db exception)
                                        case InsertResult.NOT_INSERTED:
                                        case InsertResult.DB_EXCEPTION:
                                            throw new DbException("Error inserting record");

                                        // Inserted
                                        default:
                                            File.Delete(fileFullName);
                                            break;
                                    }

                                }
                                catch (Exception e)
                                {
                                    // Authentication failures only take the connection offline;
                                    // the file stays where it is.
                                    if (e is JWTRequestException)
                                    {
                                        _dbm.GoOffline(BL, e, true);
                                    }
                                    else
                                    {
                                        // An exception that is not a DbException is replaced by a
                                        // generic DbException before it is passed on, so its own
                                        // message does not reach ManageDBException.
                                        DbException ex = e as DbException ?? new DbException("Error inserting record");

                                        _dbm.GoOffline(BL, ex, true);

                                        ManageDBException(transactionGuid, dirToCheck, fileFullName, ex);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Exceptions from reading the file, or from the handling above, move
                            // the file to the XML errors folder.
                            FileHelper.MoveCorruptedFile(_mbm, _dbm.DataToSendBaseDir, _dbm.XmlErrorsDir, e,
                                fileFullName);
                        }
                    }
                }
            }
        }
    }
}
