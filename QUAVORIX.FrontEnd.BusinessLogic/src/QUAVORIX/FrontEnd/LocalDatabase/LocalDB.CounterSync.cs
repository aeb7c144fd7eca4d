/*
 * Extends the local database layer with shared-counter synchronization against a central server,
 * thin wrappers that forward record and SQL calls to that server, and several stores kept as files
 * on the local disk. Every central-database wrapper calls _dbm.GoOffline on failure before
 * rethrowing, so callers see the exception and the manager's Online flag changes in the same step.
 * Counter resync runs on thread-pool threads once Counters.CountersFileRecreated is set, first
 * from the server and, if that throws, from local transactions. Operator messages live as .tcm
 * files whose names carry timestamp, operator ID and hash. Spooled print jobs persist in
 * PrintJobs.xml and are retried by DespoolJobs, which admits one run at a time through a
 * lock-guarded flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.Server.FileDistributionManager;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Identity;

namespace QUAVORIX.FrontEnd.LocalDatabase;

public partial class LocalDB
{
    /// <summary>
    /// Fills counter and returns true only when the work finished in one connectivity state; it
    /// returns false when Online changes partway, when a server call fails, or when wasOnline is
    /// false but the manager is now online. Online with a locally stored value, that value is first
    /// written to the local table and the server; online, the server row is then fetched; offline,
    /// the local row is used with local counters and the cyclic reset applied.
    /// </summary>
    bool SelectCounter(int counterID, ref DbSharedCounter counter, bool wasOnline)
    {
        int lastUsedValue;
        // GetSharedCounterValue reports whether the local counters file holds a value for this ID;
        // only then is that value reconciled to the local table and the server before the server
        // row is read below.
        if (_dbm.Online && Counters.GetSharedCounterValue(counterID, out lastUsedValue))
        {
            counter = SelectObject<DbSharedCounter>("SELECT * FROM shared_counters WHERE id=" + counterID, false);
            // With ConfirmOfflineValues the operator must confirm or correct the locally held last
            // number; the keypad reopens with the same default until it returns true, so this
            // blocks until a value is entered.
            if (counter.ConfirmOfflineValues)
            {
                KeypadResult newValue;
                KeypadParameters pars = new KeypadParameters(Trl.T("Enter last number used:\n{0}", lastUsedValue));
                pars.MaxLength = 6;
                do
                {
                    pars.DefaultValue = lastUsedValue.ToString();
                }
                while (!BL.NumericKeypad(pars, out newValue));
                lastUsedValue = newValue.IntValue;
            }
            // The local table is updated first, so the value is kept locally even if the following
            // server call fails and the manager goes offline.
            UpdateSharedCounterValue(counterID, lastUsedValue);
            // A connection lost since the check above ends the method with false instead of
            // calling the server.
            if (!_dbm.Online) { return false; }
            try
            {
                _dbm.Server.UpdateSharedCounterValue(_dbm.DbAlias, counterID, lastUsedValue);
                Trace.Log("Update shared counter with ID = {0}, Last Value = {1}", counterID, lastUsedValue);
            }
            catch (Exception ex) { _dbm.GoOffline(BL, ex); return false; }
        }
        if (_dbm.Online)
        {
            // When wasOnline is false but the manager is now online, false is returned without
            // fetching from the server.
            if (!wasOnline) return false;
            try
            {
                // On success this replaces the local row read earlier with the server's row, which
                // falls through to return true because the offline block is skipped.
                counter = _dbm.Server.GetSharedCounterByID(_dbm.DbAlias, counterID);
                Trace.Log("Get shared counter with ID = {0} from server", counterID);
            }
            catch (Exception ex) { _dbm.GoOffline(BL, ex); return false; }
        }
        if (!_dbm.Online)
        {
            // Offline path: the local row is the base, and a nonzero value from the local counters
            // file overrides its LastValue; zero is treated as the file holding nothing for this
            // counter.
            counter = SelectObject<DbSharedCounter>("SELECT * FROM shared_counters WHERE id=" + counterID, false);
            int localConunterValue = 0;
            Counters.GetSharedCounterValue(counterID, out localConunterValue);
            if (localConunterValue == 0)
            {
                Trace.Log("Use as last shared counter value the one coming from the local db. Last Value = {0}", counter.LastValue);
            }
            else
            {
                Trace.Log("Use as last shared counter value the one coming from the local conunters. Last Value = {0}", localConunterValue);
                counter.LastValue = localConunterValue;
            }

            // Wraps the counter: with MaxValue 999 and LastValue 999 or higher, LastValue becomes
            // CyclicResetValue before the operator is asked.
            if (counter.LastValue >= counter.MaxValue)
            {
                counter.LastValue = counter.CyclicResetValue;
                Trace.Trc("Reset share counter Code : {0} to Value {1}", counter.Code, counter.CyclicResetValue);
            }

            // If the connection returned while the offline value was being prepared, that value is
            // not used and false is returned.
            if (_dbm.Online) return false;
            if (counter.ConfirmOfflineValues)
            {
                KeypadResult newValue;
                KeypadParameters pars = new KeypadParameters(Trl.T("Enter new number to use:\n{0}", counter.Description));
                pars.MaxLength = 6;
                do
                {
                    // The keypad default is counter.CounterValue, read after LastValue was
                    // adjusted above.
                    pars.DefaultValue = counter.CounterValue.ToString();
                }
                while (!BL.NumericKeypad(pars, out newValue));
                // LastValue is stored one below the entered number, matching the prompt for the
                // new number to use: entering 150 stores 149.
                counter.LastValue = newValue.IntValue - 1;
            }
            // Checked again because the keypad can stay open for a long time, during which the
            // connection may return.
            if (_dbm.Online) return false;
        }
        return true;
    }
   
    /// <summary>
    /// Writes only the local table; the server copy is updated separately in SelectCounter.
    /// </summary>
    void UpdateSharedCounterValue(int counterID, int lastUsedValue)
    {
        BL.DB.ExecuteNonQuery(string.Format("UPDATE shared_counters SET last_value={0} WHERE id={1}" ,lastUsedValue , counterID));
    }

    /// <summary>
    /// Each central-database wrapper below forwards to the server under the current DbAlias; on any
    /// exception it switches the manager offline and rethrows, so the failure reaches the caller
    /// and is reflected in Online.
    /// </summary>
    public bool UpdateRecord(LocalDBClassBase record, bool nonStandardFields)
    {
        try { return _dbm.Server.UpdateRecord(_dbm.DbAlias, record, nonStandardFields); }
        catch (Exception ex) { _dbm.GoOffline(BL, ex); throw; }
    }
    public bool DeleteRecord(LocalDBClassBase record)
    {
        try { return _dbm.Server.DeleteRecord(_dbm.DbAlias, record); }
        catch (Exception ex) { _dbm.GoOffline(BL, ex); throw; }
    }
    public DataTable CentralDbSelectDataTable(string sql)
    {
        try { return _dbm.Server.SelectDataTable(_dbm.DbAlias, sql); }
        catch (Exception ex) { _dbm.GoOffline(BL, ex); throw; }
    }
    public DataSet CentralDbSelectDataSet(string[] queries)
    {
        try { return _dbm.Server.SelectDataSet(_dbm.DbAlias, queries); }
        catch (Exception ex) { _dbm.GoOffline(BL, ex); throw; }
    }

    public DataSet CentralDbSelectDataSet(List<KeyValuePair<string, string>> queries)
    {
        try { return _dbm.Server.SelectDataSetWithNames(_dbm.DbAlias, queries); }
        catch (Exception ex) { _dbm.GoOffline(BL, ex); throw; }
    }

    public int CentralDbExecuteNonQuery(string sql)
    {
        try { return _dbm.Server.ExecuteNonQuery(_dbm.DbAlias, sql); }
        catch (Exception ex) { _dbm.GoOffline(BL, ex); throw; }
    }
    public object CentralDbExecuteScalar(string sql)
    {
        try { return _dbm.Server.ExecuteScalar(_dbm.DbAlias, sql); }
        catch (Exception ex) { _dbm.GoOffline(BL, ex); throw; }
    }
    public int CentralDbGetNextVal(string tableName)
    {
        try { return _dbm.Server.GetNextVal(_dbm.DbAlias, tableName); }
        catch (Exception ex) { _dbm.GoOffline(BL, ex); throw; }
    }

    /// <summary>
    /// Loads this shop's tolerances ordered by count type and adds each one's currency code;
    /// entries with CurrencyID 0, or whose currency is not found, keep whatever CurrencyCode they
    /// already had.
    /// </summary>
    public DbDrawerCountTolerance[] GetDrawerCountTolerances()
    {
        string query = string.Format("SELECT * FROM drawer_count_tolerances WHERE shop_id = {0} ORDER BY count_type", Shop.ID);
        DbDrawerCountTolerance[] tolerances = SelectObjectArray<DbDrawerCountTolerance>(query, int.MaxValue, false);

        for (int i = 0; i < tolerances.Length; i ++)
        {
            if (tolerances[i].CurrencyID == 0)
                continue;
                
            DbCurrency currency = GetCurrencyByID(tolerances[i].CurrencyID);
            if (currency == null)
                continue;
            tolerances[i].CurrencyCode = currency.Code;
        }

        return tolerances;
    }

    /// <summary>
    /// Returns the till template ID and layer to use now: the first scheduling entry in array order
    /// whose weekday and time window contain the present moment and whose date range contains the
    /// bookkeeping date wins. Both date bounds are inclusive, since only a FromDate after or a
    /// ToDate before the bookkeeping date is rejected. With no schedulings, or a till template ID
    /// of 0 or less, the till's own template and default layer are returned.
    /// </summary>
    public Tuple<int, int> GetScheduledTillTemplateIDAndLayerNumber()
    {
        if (tillTemplateSchedulings == null || tillTemplateSchedulings.Length == 0 || Till.TillTemplateID <= 0)
            return new Tuple<int, int>(Till.TillTemplateID, Till.DefaultLayer);

        foreach (var tillTemplateScheduling in tillTemplateSchedulings)
        {
            if(BL.IsNowInPeriod(tillTemplateScheduling.DayOfWeek, tillTemplateScheduling.StartTime, tillTemplateScheduling.EndTime)
                && !(tillTemplateScheduling.FromDate > BL.BookkeepingDate)
                && !(tillTemplateScheduling.ToDate < BL.BookkeepingDate))
                return new Tuple<int, int>(tillTemplateScheduling.TillTemplateID, tillTemplateScheduling.TillLayerNum ?? Till.DefaultLayer);
        }

        return new Tuple<int, int>(Till.TillTemplateID, Till.DefaultLayer);
    }

    /// <summary>
    /// Each of these two getters evaluates the schedule again; call
    /// GetScheduledTillTemplateIDAndLayerNumber once when both values must come from the same
    /// entry.
    /// </summary>
    public int GetConvertedTillTemplateID()
    {
        return GetScheduledTillTemplateIDAndLayerNumber().Item1;
    }

    public int GetConvertedLayerNumber()
    {
        return GetScheduledTillTemplateIDAndLayerNumber().Item2;
    }
        
    /// <summary>
    /// On read, a nonzero shop-level VAT ID takes precedence over the system parameter.
    /// </summary>
    public int VoucherInvoiceVatId
    {
        get
        {
            if (Shop.VoucherInvoiceVatId != 0)
                return Shop.VoucherInvoiceVatId;

            return SystemParameters.VoucherInvoiceVatID;
        }
        set
        {
            // The shop-level value is written only when the prepay country rules are active and
            // the shop already has a nonzero ID; in every other case the system parameter is
            // written.
            if (BL.PPM.UsePrepayCountrySpecialRules && Shop.VoucherInvoiceVatId != 0)
            {
                Shop.VoucherInvoiceVatId = value;
            }
            else
            {
                SystemParameters.VoucherInvoiceVatID = value;
            }
        }
    }

    /// <summary>
    /// The file name is a 14-digit timestamp, the operator ID and the hash code joined by hyphens
    /// with a .tcm extension; GetMessages parses this layout and DeleteMessage matches on the hash.
    /// Returns true whenever WriteFile returns.
    /// </summary>
    public bool SaveMessage(int operatorID, DateTime dateTime, string hashCode, string message)
    {
        string fileName = _dbm.LocalDbDirectory + string.Format("{0}-{1}-{2}.tcm", dateTime.ToString("yyyyMMddHHmmss"), operatorID, hashCode);
        _dbm.WriteFile(fileName, message);
        return true;
    }

    /// <summary>
    /// Returns messages keyed by short file name, for the current operator plus those saved with
    /// operator ID 0. It returns null when no operator is logged in, when no file matches, or on
    /// any exception, so callers must handle null rather than an empty dictionary.
    /// </summary>
    public Dictionary<string, string> GetMessages()
    {
        try
        {
            if (BL.CurrentOperator == null) return null;

            string[] files = Directory.GetFiles(_dbm.LocalDbDirectory, "*.tcm");
            Dictionary<string, string> lst = new Dictionary<string, string>();
            foreach (string fileName in files)
            {
                string shortName = Path.GetFileName(fileName);
                if (shortName == null)
                    continue;
                // The operator ID starts at index 15, just after the 14-character timestamp and
                // its hyphen, and runs to the next hyphen: a name of the form
                // timestamp-42-hash.tcm yields 42.
                int operatorID = SafeConvert.ToInt32(shortName.Substring(15, shortName.IndexOf("-", 15) - 15));
                if (operatorID == BL.CurrentOperator.ID)
                    lst.Add(shortName, File.ReadAllText(fileName, Encoding.UTF8));
                else if (operatorID == 0)
                    lst.Add(shortName, File.ReadAllText(fileName, Encoding.UTF8));
            }

            if (lst.Count > 0)
                return lst;

            return null;
        }
        catch (Exception ex)
        {
            Trace.LogException(ex);
            return null;
        }
    }

    /// <summary>
    /// Deletes the first .tcm file whose full path contains the hash code. Returns true both after
    /// a deletion and when nothing matched; false only when an exception is logged.
    /// </summary>
    public bool DeleteMessage(string messageHashCode)
    {
        try
        {
            string[] files = Directory.GetFiles(_dbm.LocalDbDirectory, "*.tcm");
            foreach (string file in files)
                if (file.IndexOf(messageHashCode) >= 0)
                {
                    if (File.Exists(file))
                        File.Delete(file);
                    return true;
                }
            return true;
        }
        catch (Exception ex)
        {
            Trace.LogException(ex);
            return false;
        }
    }

    /// <summary>
    /// Acts only when the counters file was recreated; the resync then runs on a thread-pool thread
    /// so the caller does not wait for the server round trips.
    /// </summary>
    public void CheckLocalCounters(Transaction transaction)
    {
        if (Counters.CountersFileRecreated)
            ThreadPool.QueueUserWorkItem(_ => ResyncLocalCounters(_, transaction));
    }

    /// <summary>
    /// Restores local counters after the counters file was recreated: pending offline transactions
    /// are sent first, then the server's last counters for this till overwrite the local ones.
    /// </summary>
    private void ResyncLocalCounters(object state, Transaction transaction)
    {
        DateTime start = DateTime.Now;
        // Polls every 100 ms for a running offline send to finish; after 60 seconds it gives up
        // without resyncing, and CountersFileRecreated stays set.
        while (sendofflineInProgress) 
        {
                   System.Threading.Thread.Sleep(100);
            if ((DateTime.Now - start).TotalSeconds > 60)
            {
                Trace.TrcFull("Unable to resynchronize the counters from the central database (timeout while waiting for offline transaction to be sent)");
                return;
            }
        }
        // LastTransactionTransmission is reset to DateTime.MinValue before the send; the
        // transaction's GUID is passed, or null when transaction is null.
        _dbm.LastTransactionTransmission = DateTime.MinValue;
        SendOfflineTransactions(transaction?.GUID);
        // When BL.DSM exists and reports its digital signature as not initialized, it and the
        // audit log manager are initialized before any counters or signatures are written.
        if ((BL.DSM != null) && (!BL.DSM.IsDigitalSignatureInitialized()))
        {
            BL.DSM.Init();
            BL.AuditLogManager.Init(BL.DSM);
        }

        // The flag is cleared before the server call, so a failed resync does not start another
        // one through CheckLocalCounters; the catch block turns to local sources instead.
        Counters.CountersFileRecreated = false;
        try
        {
            LocalCountersData lcd = new LocalCountersData();
            // BL.PM.ResyncCountersOnline receives lcd by reference before the server call fills it
            // for this till.
            BL.PM.ResyncCountersOnline(ref lcd);
            if (_dbm.Server.GetLastCountersForTill(_dbm.DbAlias, this.Till.ID, ref lcd))
            {
                Trace.TrcFull("Counters resynchronized from central database. TransNum: {0}, ReceiptNum: {1}, InvoiceNum: {2}, WithdrawalNum: {3}, CreditNoteNum: {4}, PrePrintNum: {5}, ExpNoteNum: {6}, LastBookkeepingDate: {7}, LastProgressiveAmount: {8} , LastPrimaryClosingNum: {9}, LastSecondaryClosingNum: {10}", 
                    lcd.LastTransNum, lcd.LastReceiptNum, lcd.LastInvoiceNum, lcd.LastWithdrawalNum, lcd.LastSignatureCreditNoteNum, lcd.LastPrePrintNum, lcd.LastExpNoteNum, lcd.LastBookkeepingDate, lcd.LastProgressiveAmount, lcd.LastPrimaryClosingNum, lcd.LastSecondaryClosingNum);

                // Most numeric counters are copied only when positive, and signatures only when
                // nonempty and not "0", so an unset server value never overwrites a local one; the
                // bookkeeping date and progressive amount are always taken from the server.
                if (lcd.LastTransNum > 0)
                {
                    Counters.LastTransNum = lcd.LastTransNum;
                }
                Counters.LastBookkeepingDate = lcd.LastBookkeepingDate;
                Counters.LastProgressiveAmount = lcd.LastProgressiveAmount;
                LocalCountersDataDTO lcdDTO;
                // The receipt number comes from the DTO and is applied only when AssignCounterDTO
                // returns true.
                if(BL.MC.AssignCounterDTO(lcd.LocalCountersDataDTO, out lcdDTO)){
                    Counters.LastReceiptNum = lcdDTO.LastReceiptNum;
                }

                if (lcd.LastInvoiceNum > 0)
                {
                    Counters.LastInvoiceNum = lcd.LastInvoiceNum;
                }

                if (lcd.LastSaleTicketNum > 0)
                {
                    Counters.LastSaleTicketNum = lcd.LastSaleTicketNum;
                }

                if (lcd.LastTreasuryTicketNum > 0)
                    Counters.LastTreasuryTicketNum = lcd.LastTreasuryTicketNum;

                if (lcd.LastWithdrawalNum > 0)
                {
                    Counters.LastWithdrawalNum = lcd.LastWithdrawalNum;
                }

                if (!string.IsNullOrEmpty(lcd.LastTransactionSignature) && lcd.LastTransactionSignature != "0")
                {
                    // The last transaction signature is stored three times: with 1 for the
                    // transaction number, -1 for the credit note number, and 1 with the extra flag
                    // for the external transaction number.
                    Counters.SetLastSignature(lcd.LastTransactionSignature, 1, lcd.LastSignatureTransNum);
                    Counters.SetLastSignature(lcd.LastTransactionSignature, -1, lcd.LastSignatureCreditNoteNum);
                    Counters.SetLastSignature(lcd.LastTransactionSignature, 1, lcd.LastSignatureExtTransNum, true);
                }

                if (!string.IsNullOrEmpty(lcd.LastTotalSignature) && lcd.LastTotalSignature != "0")
                {
                    Counters.LastTotalSignature = lcd.LastTotalSignature;
                }

                if (!string.IsNullOrEmpty(lcd.LastPrePrintSignature) && lcd.LastPrePrintSignature != "0")
                {
                    Counters.LastPrePrintSignature = lcd.LastPrePrintSignature;
                }

                if (lcd.LastPrePrintNum > 0)
                {
                    Counters.LastPrePrintNum = lcd.LastPrePrintNum;
                }

                if (!string.IsNullOrEmpty(lcd.LastRePrintSignature) && lcd.LastRePrintSignature != "0")
                {
                    Counters.LastRePrintSignature = lcd.LastRePrintSignature;
                }

                if (!string.IsNullOrEmpty(lcd.LastExpNoteSignature) && lcd.LastExpNoteSignature != "0")
                {
                    Counters.LastExpNoteSignature = lcd.LastExpNoteSignature;
                }

                if (lcd.LastExpNoteNum > 0)
                {
                    Counters.LastExpNoteNum = lcd.LastExpNoteNum;
                }

                // External counters are addressed by XML node name in the counters file; an empty
                // server value is replaced by the counter's default value.
                foreach (ExternalCountersData ecd in lcd.ExternalCounters)
                {
                    Trace.TrcFull("External counter resynchronized from central database. '{0}': {1}", ecd.CounterNodeName, ecd.CounterValue);
                    System.Xml.XmlNode node = Counters.GetNode(ecd.CounterNodeName);
                    Counters.SetNodeValue<string>(node, string.IsNullOrEmpty(ecd.CounterValue) ? SafeConvert.ToString(ecd.DefaultValue) : ecd.CounterValue);
                }
                // Called after the other counters are set and before the closing numbers, with the
                // last transaction number from the server.
                BL.MC.ResetCountersOnFirstTillStart(BL, lcd.LastTransNum, this.Shop.PrimaryShiftType);

                if (lcd.LastPrimaryClosingNum > 0)
                    Counters.LastPrimaryClosingNum = lcd.LastPrimaryClosingNum;

                if (lcd.LastSecondaryClosingNum > 0)
                    Counters.LastSecondaryClosingNum = lcd.LastSecondaryClosingNum;
            }
            else
            {
                Trace.TrcFull("Unable to resynchronize local counters from central database");
            }
        }
        catch (Exception ex)
        {
            // On failure, BL.MC.RecreateCountersFromLocalTransactions and then
            // BL.PM.ResyncCountersOffline are called, in that order.
            Trace.LogException(ex, "Unable to resynchronize local counters from central database", false);
            //Try to recreate from local transactions and try to get counters from files
            BL.MC.RecreateCountersFromLocalTransactions(BL);
            BL.PM.ResyncCountersOffline(ref Counters);
        }
    }

    /// <summary>
    /// Local-only counterpart of CheckLocalCounters, gated by the same flag; unlike the server
    /// path, this path never clears CountersFileRecreated.
    /// </summary>
    public void CheckLocalCountersFromLocal()
    {
        if (Counters.CountersFileRecreated)
            ThreadPool.QueueUserWorkItem(ResyncLocalCountersFromLocal);
    }

    /// <summary>
    /// Recovers the last primary and secondary closing numbers from local shift records. Closed
    /// shifts are sorted by closing date newest first, so the first closed shift matching each
    /// level and the shop's shift type gives the number; a result of 0 leaves that counter
    /// unchanged.
    /// </summary>
    private void ResyncLocalCountersFromLocal(object state)
    {
        try
        {
            DbShift[] closedShifts;
            DbShift openShift;
            GetShifts(out closedShifts, out openShift);
            var shifts = new List<DbShift>(closedShifts);

            shifts.Sort(delegate (DbShift x, DbShift y) { return -x.ClosingDate.CompareTo(y.ClosingDate); });
            int lastPrimaryClosingNum = 0;
            int lastSecondaryClosingNum = 0;

            foreach (DbShift shift in shifts)
            {
                if (lastPrimaryClosingNum == 0 && !shift.Open && shift.Level == DbShift.ShiftLevel.Primaria && shift.Type == this.Shop.PrimaryShiftType)
                    lastPrimaryClosingNum = shift.ClosingNum;
                if (lastSecondaryClosingNum == 0 && !shift.Open && shift.Level == DbShift.ShiftLevel.Secondaria && shift.Type == this.Shop.SecondaryShiftType)
                    lastSecondaryClosingNum = shift.ClosingNum;
            }

            if (lastPrimaryClosingNum > 0)
                Counters.LastPrimaryClosingNum = lastPrimaryClosingNum;

            if (lastSecondaryClosingNum > 0)
                Counters.LastSecondaryClosingNum = lastSecondaryClosingNum;

        }
        catch (Exception ex)
        {
            Trace.LogException(ex, "Unable to resynchronize local counters from local data", false);
            BL.PM.ResyncCountersOffline(ref Counters);
        }
    }


    /// <summary>
    /// Downloads each file of a distribution set into its subdirectory, returning false when the
    /// set or its items are not found, the connection is lost, or a file still fails after four
    /// attempts. fadingDisabled is taken from the set even when no items are found.
    /// </summary>
    public bool DownloadDistributionSet(int distributionSetID, out bool fadingDisabled)
    {
        fadingDisabled = false;
        string sql = "SELECT * FROM distribution_sets WHERE id = " + distributionSetID;
        DbDistributionSet dset = SelectObject<DbDistributionSet>(sql, false);
        if (dset == null)
        {
            Trace.Trc("Unable to get data for distribution set with ID {0}. Download aborted.", distributionSetID);
            return false;
        }
        fadingDisabled = dset.FadingDisabled;
        DbDistributionItem[] ddis = GetDistributionItemsBySetID(distributionSetID);
        if (ddis == null || ddis.Length == 0)
        {
            Trace.Trc("No details found for distribution set with ID {0}. Download aborted.", distributionSetID);
            return false;
        }
        string subDir = GetDistributionSubdirectory(dset.Subdirectory);
        if (!Directory.Exists(subDir)) Directory.CreateDirectory(subDir);

        foreach (DbDistributionItem ddi in ddis)
        {
            int attempt = 0;
            for (; attempt < 4; attempt++)
            {
                // The CRC check comes first in each attempt, so an already correct local file
                // costs no download, and a file completed by an earlier attempt ends the loop.
                if (DistributionClient.FileCRCOK(subDir + ddi.AssignedFilename, ddi.FileCRC))
                    break; // file CRC OK - no need to download 
                // Leaves at once when offline and no connect-send is active; files downloaded so
                // far stay on disk.
                if (!_dbm.Online && !_dbm.ConnectSendActive) return false;

                DistributionClient.GetFileResults res = DistributionClient.GetFile(_dbm.Server, subDir + ddi.AssignedFilename,
                    dset.Subdirectory, ddi.AssignedFilename, ddi.FileCRC, ddi.FileSizeNum);
                if (res == DistributionClient.GetFileResults.Ok)
                    break; // download succesful
                // A remote file that is not found is logged and ends this item's loop with attempt
                // below 4, so the set continues with the next item and can still return true.
                if (res == DistributionClient.GetFileResults.NotFound)
                {
                    Trace.Trc("Unable to download file for distribution detail with ID {0}\n  Remote filename: {1}\n  The remote file is missing", ddi.ID, ddi.AssignedFilename);
                    break;
                }
            }

            // Only other results repeat the loop, so attempt reaches 4 only when all four attempts
            // failed.
            if (attempt == 4)
            {
                Trace.Trc("Unable to download file for distribution detail with ID {0}\n  Remote filename: {1}", ddi.ID, ddi.AssignedFilename);
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Builds FilesPath + FileRepositoryDir + set subdirectory and ensures a trailing separator;
    /// either slash counts, so a path ending in "/" stays as is and one without gets the platform
    /// separator.
    /// </summary>
    public string GetDistributionSubdirectory(string setSubDirectory)
    {
        string dir = _dbm.FilesPath + FileRepositoryDir + setSubDirectory;
        if (!dir.EndsWith("\\") && !dir.EndsWith("/"))
            dir += Path.DirectorySeparatorChar;
        return dir;
    }
    /// <summary>
    /// Returns an empty string when no set has this ID.
    /// </summary>
    public string GetDistributionSubdirectory(int setID)
    {
        string sql = "SELECT * FROM distribution_sets WHERE id = " + setID;
        DbDistributionSet dset = SelectObject<DbDistributionSet>(sql, false);
        if (dset == null)
            return "";
        return GetDistributionSubdirectory(dset.Subdirectory);
    }

    /// <summary>
    /// Items come back in order_num order, which is the order DownloadDistributionSet processes
    /// them.
    /// </summary>
    public DbDistributionItem[] GetDistributionItemsBySetID(int setID)
    {
        string sql = "SELECT * FROM distribution_items WHERE distribution_set_id = " + setID + " ORDER BY order_num";
        return SelectObjectArray<DbDistributionItem>(sql, int.MaxValue, false);
    }
    public DistributionClient.GetFileResults GetFile(string localFileName, string remoteDirectory, string remoteFileName, int fileCRC, long fileSize)
    {
        return DistributionClient.GetFile(_dbm.Server, localFileName, remoteDirectory, remoteFileName, fileCRC, fileSize);
    }
    /// <summary>
    /// Joins the local database directory and PrintJobs.xml with the platform separator.
    /// </summary>
    private string jobsFileName { get { return _dbm.LocalDbDirectory + Path.DirectorySeparatorChar + "PrintJobs.xml"; } }

    /// <summary>
    /// Appends the job to the shared list and rewrites the whole list to PrintJobs.xml under the
    /// list's lock. While the list is not loaded (null), the job is returned without being queued
    /// or saved. A serialization error is logged and the job then stays queued only in memory.
    /// </summary>
    internal PrintJob StorePrintJob(DbSharedPrinter printer, string jobName, string job)
    {
        var printJob = new PrintJob(printer, jobName, job);
        if (printJobs == null)
        {
            Trace.Trc("StorePrintJob printJobs null");
            return printJob;
        }

        lock (printJobs)
        {
            printJobs.Add(printJob);
            try { Serializator.SerializeFile(jobsFileName, printJobs); }
            catch (Exception x) { Trace.LogException(x); }
        }
        return printJob;
    }
    internal FrontEndIdentity ClientIdentity
    {
        get;
        private set;
    }
    /// <summary>
    /// Runs DespoolJobs on a thread-pool thread; forced travels as the work item's state object and
    /// is cast back to bool there.
    /// </summary>
    private void DespoolJobsAsync(bool forced)
    {
        ThreadPool.QueueUserWorkItem(DespoolJobs, forced);
    }

    /// <summary>
    /// Guards the check-and-set of DespoolJobsInProgress.
    /// </summary>
    private readonly object despoolJobsStartLock = new object();

    /// <summary>
    /// trying to despooling printing jobs of desactivated printers by puter
    /// </summary>
    internal void DespoolJobs(object forced)
    {
        // The in-progress flag is checked and set under a lock, so only one thread can pass this
        // check.
        lock (despoolJobsStartLock)
        {
            if (DespoolJobsInProgress || BL.InitializeApplicationInProgress)
                return;
            DespoolJobsInProgress = true;
        }
        // The finally block resets the in-progress flag on every exit, including the return inside
        // the lock below.
        try
        {
            // The job list is loaded lazily from PrintJobs.xml on the first run; an unreadable
            // file is logged and replaced by an empty list.
            if (printJobs == null)
            {
                try
                {
                    if (File.Exists(jobsFileName))
                        printJobs = Serializator.DeserializeFile<List<PrintJob>>(jobsFileName);
                }
                catch (Exception ex) { Trace.LogException(ex, false); }

                if (printJobs == null)
                {
                    printJobs = new List<PrintJob>();
                }
            }

            int jobscount;
            int oldjobscount;
            lock (printJobs)
            {
                oldjobscount = printJobs.Count;
                if (oldjobscount > 0)
                {
                    // BeforeDespoolingPrintJobs returning false ends this run; the count is read
                    // again afterwards because the call receives the list itself.
                    if (!BL.PM.BeforeDespoolingPrintJobs(printJobs))
                        return;
                }
                jobscount = printJobs.Count;
            }

            // If the list became empty after holding jobs, its file is deleted.
            if (jobscount == 0)
            {
                if (oldjobscount > 0)
                    FileHelper.DeleteWithRetry(_mbm, jobsFileName, "DespoolJobs");
                return;
            }
            // Only TryToPrint receives printersinuse, so any entries in it come from that call.
            var printersinuse = new Dictionary<DbSharedPrinter, int>();
            List<PrintJob> prLst;
            // Iterates a snapshot so jobs can be removed from printJobs inside the loop without
            // shifting the index.
            lock (printJobs) { prLst = new List<PrintJob>(printJobs); }
            for (int i = 0; i < prLst.Count; i++)
            {
                PrintJob printJob = prLst[i];

                // try to despool jobs only at intervals specified in the printer's configuration parameters
                // - unless printer is already known to be available)
                // - or despooling is being done on user request
                if ((!printersinuse.ContainsKey(printJob.Printer)) && (!((bool)forced)) && 
                    (((DateTime.Now - printJob.LastTry).TotalSeconds) < printJob.Printer.JobDespoolInterval))
                {
                    continue; // den Despoolversuch für diesen Job überspringen
                }


                try
                {
                    bool jobFinished = false;
                    // A job older than the printer's JobDespoolTimeout in seconds is renewed or
                    // discarded instead of simply tried again.
                    if ((DateTime.Now - printJob.SubmitTimestamp).TotalSeconds > printJob.Printer.JobDespoolTimeout)
                    {
                        if (!string.IsNullOrEmpty(printJob.JobName))
                        {
                            MessageBoxParameters pars = new MessageBoxParameters(Trl.T("The timeout for job '{0}' on printer {1}-{2} elapsed.\nDo you want to retry or discard this printout?", printJob.JobName, printJob.Printer.Code, printJob.Printer.Description),
                                MessageBoxParameters.Icons.Warning);
                            pars.ButtonsText.Clear();
                            pars.ButtonsText.Add(Trl.T("Retry"));
                            pars.ButtonsText.Add(Trl.T("Discard"));
                            pars.AutoCloseTimeout = 30;
                            // Button index 0 is Retry; Discard or any other result, including
                            // whatever the 30-second auto-close returns, discards the job.
                            object res = BL.MessageBox(pars);
                            if (res is int && (int)res == 0)
                            {
                                Trace.Trc("Lifetime of spooled printjob '{0}' was renewed.", printJob.JobName);
                                printJob.RenewPrintjob();
                                jobFinished = TryToPrint(printersinuse, printJob);
                            }
                            else
                                jobFinished = true;
                        }
                        else
                        {
                            // A job without a name is discarded without asking, after a warning
                            // that shows its retry count.
                            BL.MsgWarning(Trl.T("A job to the the printer {0}-{1}\nhas been discarded after {2} retries", printJob.Printer.Code, printJob.Printer.Description, printJob.Retries), offlineFilesSearchInterval);
                            jobFinished = true;
                        }
                    }
                    else
                        jobFinished = TryToPrint(printersinuse, printJob);

                    int newjobscount;
                    lock (printJobs)
                    {
                        // Removal and count share the lock; after every job the file is rewritten
                        // with the remaining jobs, or deleted when none remain.
                        if (jobFinished) printJobs.Remove(printJob);
                        newjobscount = printJobs.Count;
                    }
                    if (newjobscount > 0)
                    {
                        lock (printJobs) { Serializator.SerializeFile(jobsFileName, printJobs); }
                    }
                    else
                        FileHelper.DeleteWithRetry(_mbm, jobsFileName, "DespoolJobs");
                }
                catch (Exception ex)
                {
                    // On an exception the job stays queued, and LastTry and Retries are updated so
                    // the interval check above delays its next attempt.
                    Trace.LogException(ex, "Sending job " + printJob.JobName + " to " + printJob.Printer, false);
                    printJob.LastTry = DateTime.Now;
                    printJob.Retries += 1;
                }
            }

            // One notice per printer in printersinuse, with the count stored for it, each followed
            // by a refresh event for suspended tables.
            foreach (DbSharedPrinter prt in printersinuse.Keys)
            {
                int printcount = printersinuse[prt];
                BL.MsgInfo(Trl.T("The printer {0}-{1} was available again\nand {2} jobs have been sent to it", prt.Code, prt.Description, printcount), offlineFilesSearchInterval);
                // refresh interface - suspended tables appear/disappear from the visible list
                BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, false, null);
            }
        }
        finally
        {
            // Clearing the flag here lets a later call start a new run.
            DespoolJobsInProgress = false;
        }
    }
}
