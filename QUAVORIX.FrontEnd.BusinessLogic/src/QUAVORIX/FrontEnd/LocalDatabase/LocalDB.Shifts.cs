using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    /// <summary>
    /// Shifts file, operator login, customer suspensions on the card server and small helpers.
    /// </summary>
    public partial class LocalDB
    {
        /// <summary>The suspensions manager of the database manager.</summary>
        public SuspensionsManager Suspensions
        {
            get { return _dbm.Suspensions; }
        }

        public string LocalDbDirectory
        {
            get { return _dbm.LocalDbDirectory; }
        }

        public string TemporaryObjectsDir
        {
            get { return _dbm.TemporaryObjectsDir; }
        }

        public string TillCode
        {
            get { return _dbm.TillCode; }
        }

        /// <summary>
        /// Days a closed end-of-day shift stays in the shifts file; read once from the shop
        /// parameters, otherwise the shift default.
        /// </summary>
        public int ClosedShiftsMaxDays
        {
            get
            {
                if (cachedValueClosedShiftMaxDays == null)
                    cachedValueClosedShiftMaxDays = DbShift.ClosedShiftsMaxDays;
                return cachedValueClosedShiftMaxDays.Value;
            }
        }

        /// <summary>True when the local table has that column.</summary>
        public bool FieldExists(string tableName, string fieldName)
        {
            return CachedFieldExists(tableName, fieldName, () =>
            {
                DataTableColumns(DataMgr.SelectDataTable(LocalDBAccess, "PRAGMA table_info(" + QuoteIdentifier(tableName) + ")"), out List<string> columns);
                return columns.Any(c => string.Equals(c, fieldName, StringComparison.OrdinalIgnoreCase));
            });
        }

        /// <summary>True when the central table has that column; false when the central database is unreachable.</summary>
        public bool CentralDbFieldExists(string tableName, string fieldName)
        {
            try
            {
                System.Data.DataTable dt = _dbm.Server.SelectDataTable(_dbm.DbAlias, "SELECT * FROM " + QuoteIdentifier(tableName) + " WHERE 1=0");
                return dt != null && dt.Columns.Contains(fieldName);
            }
            catch (Exception ex)
            {
                Trace.Trc("CentralDbFieldExists {0}.{1} failed: {2}", tableName, fieldName, ex.Message);
                return false;
            }
        }

        private static string QuoteIdentifier(string name)
        {
            return "\"" + (name ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        private static void DataTableColumns(System.Data.DataTable dt, out List<string> columns)
        {
            columns = new List<string>();
            if (dt == null)
                return;
            foreach (System.Data.DataRow row in dt.Rows)
                columns.Add(Convert.ToString(row["name"]));
        }

        /// <summary>Gives a connection back to the pool.</summary>
        public void CloseConnection(GenericDbConnection connection)
        {
            if (connection != null)
                _dbm.ConnectionPool.ReleaseConnection(connection);
        }

        /// <summary>
        /// The date a transaction file name carries (yyyyMMddHHmmss or yyyyMMdd); the file's
        /// last write time when the name has none.
        /// </summary>
        public DateTime GetDateFromFilename(string fileName)
        {
            string name = Path.GetFileNameWithoutExtension(fileName ?? string.Empty);
            DateTime date;
            Match m = Regex.Match(name, @"\d{14}");
            if (m.Success && DateTime.TryParseExact(m.Value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            m = Regex.Match(name, @"\d{8}");
            if (m.Success && DateTime.TryParseExact(m.Value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            return File.Exists(fileName) ? File.GetLastWriteTime(fileName) : DateTime.MinValue;
        }

        #region Shifts file

        private string CurrentShiftsFile
        {
            get { return BL.Training ? trainingShiftsFile : shiftsFile; }
        }

        /// <summary>
        /// The shifts of the shifts file (training file in training mode). Shifts of operators no
        /// longer in the local database are left out when asked.
        /// </summary>
        public ShiftInfos LoadShiftFile(bool excludeDeletedOperators)
        {
            lock (ShiftsLock)
            {
                string file = CurrentShiftsFile;
                ShiftInfos infos = null;
                if (File.Exists(file))
                {
                    try
                    {
                        infos = Serializator.DeserializeFile<ShiftInfos>(file);
                        _shiftsFileTimeLastModification = File.GetLastWriteTime(file);
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex, "Shifts file " + file, false);
                    }
                }
                infos = infos ?? new ShiftInfos();
                infos.Shifts = infos.Shifts ?? new DbShift[0];
                if (excludeDeletedOperators)
                    infos.Shifts = infos.Shifts.Where(s => s.OperatorID == 0 || GetOperatorByID(s.OperatorID) != null).ToArray();
                return infos;
            }
        }

        private void SaveShiftFile(ShiftInfos infos)
        {
            lock (ShiftsLock)
            {
                string file = CurrentShiftsFile;
                Serializator.SerializeFile(file, infos);
                _shiftsFileTimeLastModification = File.GetLastWriteTime(file);
            }
        }

        private static bool SameShift(DbShift a, DbShift b)
        {
            return a.TillID == b.TillID && a.ShopID == b.ShopID && a.OperatorID == b.OperatorID && a.Level == b.Level && a.OpeningDate == b.OpeningDate;
        }

        /// <summary>The shifts in the shifts file and the last primary till closing.</summary>
        public void GetShifts(out DbShift[] shifts, out DbShift lastPrimaryTillClosing)
        {
            ShiftInfos infos = LoadShiftFile(true);
            shifts = infos.Shifts;
            lastPrimaryTillClosing = infos.LastPrimaryTillClosing;
        }

        /// <summary>
        /// Adds the shifts to the shifts file, replacing those already there. A closed primary
        /// till closing becomes the last primary till closing when it is newer.
        /// </summary>
        public void AddShiftsToFile(List<DbShift> shifts)
        {
            if (shifts == null || shifts.Count == 0)
                return;
            lock (ShiftsLock)
            {
                ShiftInfos infos = LoadShiftFile(false);
                List<DbShift> list = infos.Shifts.ToList();
                foreach (DbShift shift in shifts.Where(s => s != null))
                {
                    list.RemoveAll(s => SameShift(s, shift));
                    list.Add(shift);
                    if (!shift.Open && shift.Level == DbShift.ShiftLevel.Primary && shift.TillID != 0
                        && (infos.LastPrimaryTillClosing == null || infos.LastPrimaryTillClosing.ClosingDate < shift.ClosingDate))
                        infos.LastPrimaryTillClosing = shift;
                }
                // Closed shifts older than ClosedShiftsMaxDays days leave the file.
                list.RemoveAll(s => !s.Open && (DateTime.Today - s.ClosingDate).TotalDays >= ClosedShiftsMaxDays);
                infos.Shifts = list.ToArray();
                SaveShiftFile(infos);
            }
        }

        /// <summary>Adds one shift received serialized from another till.</summary>
        public void AddShiftToFile(string serializedData)
        {
            if (string.IsNullOrWhiteSpace(serializedData))
                return;
            DbShift shift = new Serializator().DeserializeFromString<DbShift>(serializedData);
            if (shift != null)
                AddShiftsToFile(new List<DbShift> { shift });
        }

        /// <summary>
        /// The open shift of that type and level (of that operator when not 0), the newest one.
        /// </summary>
        public DbShift LookForShift(DbShift[] shifts, DbShift.ClosingType type, DbShift.ShiftLevel level, int operatorID)
        {
            if (shifts == null)
                return null;
            return shifts.Where(s => s.Open && s.Type == type && s.Level == level && s.Training == BL.Training
                                     && (operatorID == 0 || type != DbShift.ClosingType.ByOperator || s.OperatorID == operatorID)
                                     && (type == DbShift.ClosingType.ByOperator || s.TillID == 0 || s.TillID == Till.ID))
                         .OrderByDescending(s => s.OpeningDate).FirstOrDefault();
        }

        /// <summary>
        /// Opens the shift: on the central database when online, then in the shifts file, and
        /// tells the other tills.
        /// </summary>
        public void OpenShift(DbShift shift)
        {
            lock (ShiftsLock)
            {
                if (_dbm.Online && !shift.Training)
                {
                    try
                    {
                        bool openingDateUpdated;
                        _dbm.Server.InsertShift(_dbm.DbAlias, ref shift, out openingDateUpdated);
                    }
                    catch (Exception ex)
                    {
                        _dbm.GoOffline(BL, ex);
                    }
                }
                if (!_dbm.Online && !shift.Training)
                    File.WriteAllText(ShiftsOpenOfflineFile, shift.OpeningDate.ToString("yyyyMMddHHmmss"));
                AddShiftsToFile(new List<DbShift> { shift });
            }
            SendShiftToTills(shift);
        }

        /// <summary>
        /// Closes the shift: on the central database when online and no offline transactions
        /// wait, otherwise flagged for the next connection; then in the shifts file.
        /// </summary>
        public void CloseShift(ref DbShift shift, bool offlineTransactionsPresent)
        {
            if (shift.ClosingDate == DateTime.MinValue)
                shift.ClosingDate = BL.SystemTime;
            ChangeShiftAndSerialize(ref shift, true, offlineTransactionsPresent);
        }

        /// <summary>
        /// Writes the changed shift to the central database (when online and nothing waits
        /// offline) and to the shifts file, and tells the other tills.
        /// </summary>
        public void ChangeShiftAndSerialize(ref DbShift shift, bool closing, bool offlineTransactionsPresent)
        {
            lock (ShiftsLock)
            {
                bool sent = false;
                if (_dbm.Online && !offlineTransactionsPresent && !shift.Training)
                {
                    try
                    {
                        bool openingDateUpdated;
                        _dbm.Server.UpdateShift(_dbm.DbAlias, ref shift, out openingDateUpdated);
                        sent = true;
                    }
                    catch (Exception ex)
                    {
                        _dbm.GoOffline(BL, ex);
                    }
                }
                if (closing && !sent && !shift.Training)
                    File.WriteAllText(shiftsClosedOfflineFile, shift.OpeningDate.ToString("yyyyMMddHHmmss"));
                AddShiftsToFile(new List<DbShift> { shift });
            }
            SendShiftToTills(shift);
        }

        /// <summary>An XML message: root element and element name/value pairs.</summary>
        private static string XmlMessage(string rootName, params object[] namesAndValues)
        {
            var writer = new XmlStringWriter();
            writer.WriteStartElement(rootName);
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
                writer.WriteElement((string)namesAndValues[i], namesAndValues[i + 1]);
            writer.WriteEndElement();
            return writer.ToString();
        }

        /// <summary>Removes the shifts of that till from the shifts file (it deleted its own).</summary>
        public void RemoveTillShiftsFromFile(int tillID)
        {
            lock (ShiftsLock)
            {
                ShiftInfos infos = LoadShiftFile(false);
                infos.Shifts = infos.Shifts.Where(s => s.TillID != tillID).ToArray();
                SaveShiftFile(infos);
            }
        }

        private void SendShiftToTills(DbShift shift)
        {
            if (BL.MSP == null || !BL.MSP.Started || shift.Training)
                return;
            BL.MSP.SendBroadcast(XmlMessage("new-shift-data") + MessageServiceProcessor.XmlSplitter + new Serializator().SerializeToString(shift));
        }

        /// <summary>Sends all shifts of the shifts file to a till that just registered.</summary>
        public void NotifyShifts(string ipAddress)
        {
            if (BL.MSP == null || !BL.MSP.Started)
                return;
            ShiftInfos infos = LoadShiftFile(false);
            var writer = new XmlStringWriter();
            writer.WriteStartElement("all-shifts-data");
            writer.WriteAttribute(MessageServiceProcessor.XMLAttrDeleteLocalShiftsData, false);
            writer.WriteEndElement();
            string header = writer.ToString();
            BL.MSP.SendNotification(header + MessageServiceProcessor.XmlSplitter + new Serializator().SerializeToString(infos.Shifts.ToList()), "all-shifts-data", ipAddress);
        }

        /// <summary>
        /// Empties the local shifts file and tells the other tills to drop this till's shifts.
        /// </summary>
        public void PerformAndNotifyLocalShiftsDeletion()
        {
            lock (ShiftsLock)
            {
                ShiftInfos infos = LoadShiftFile(false);
                infos.Shifts = new DbShift[0];
                SaveShiftFile(infos);
            }
            if (BL.MSP == null || !BL.MSP.Started)
                return;
            BL.MSP.SendBroadcast(XmlMessage("local-shifts-deleted", "till-id", Till.ID));
        }

        /// <summary>The not yet counted shifts of that level (and operator) from the central database.</summary>
        public DbShift[] GetNonCountedShifs(DbShift.ShiftLevel level, int operatorID)
        {
            try
            {
                return _dbm.Server.GetNotCountedShifts(_dbm.DbAlias, level, operatorID, Till.ID) ?? new DbShift[0];
            }
            catch (Exception ex)
            {
                _dbm.GoOffline(BL, ex);
                return new DbShift[0];
            }
        }

        /// <summary>Number of other operators with transactions in the shift since its opening.</summary>
        public int CheckActiveOperatorsInShift(DateTime openingDate)
        {
            return _dbm.Server.CheckActiveOperatorsInShift(_dbm.DbAlias, openingDate, Till.ID, BL.CurrentOperator?.ID ?? 0);
        }

        #endregion

        #region Operators

        /// <summary>Registers the operator as logged in on this till (central database, and the other tills).</summary>
        public void LoginOperator(int operatorID)
        {
            if (_dbm.Online)
            {
                try
                {
                    _dbm.Server.LoginOperator(_dbm.DbAlias, operatorID, Till.ID, BL.SystemTime);
                }
                catch (Exception ex)
                {
                    _dbm.GoOffline(BL, ex);
                }
            }
            ProcessLoginNotification(operatorID, _dbm.TillCode, _dbm.ShopCode);
            if (BL.MSP != null && BL.MSP.Started)
                BL.MSP.SendBroadcast(XmlMessage("operator-login", "operator-id", operatorID, "till-code", _dbm.TillCode, "shop-code", _dbm.ShopCode));
        }

        /// <summary>Removes the login of this till's operator.</summary>
        public void LogoutOperator()
        {
            if (_dbm.Online)
            {
                try
                {
                    _dbm.Server.LogoutOperator(_dbm.DbAlias, Till.ID);
                }
                catch (Exception ex)
                {
                    _dbm.GoOffline(BL, ex);
                }
            }
            ProcessLogoutNotification(_dbm.TillCode, _dbm.ShopCode);
            if (BL.MSP != null && BL.MSP.Started)
                BL.MSP.SendBroadcast(XmlMessage("operator-logout", "till-code", _dbm.TillCode, "shop-code", _dbm.ShopCode));
        }

        /// <summary>Operators logged in on the tills known here: key "shop|till", value operator id.</summary>
        private readonly Dictionary<string, int> loggedOperators = new Dictionary<string, int>();

        public void ProcessLoginNotification(int operatorID, string tillCode, string shopCode)
        {
            lock (loggedOperators)
                loggedOperators[shopCode + "|" + tillCode] = operatorID;
        }

        public void ProcessLogoutNotification(string tillCode, string shopCode)
        {
            lock (loggedOperators)
                loggedOperators.Remove(shopCode + "|" + tillCode);
        }

        /// <summary>
        /// True when the operator is logged in on another till; that till's shop and till code come back.
        /// </summary>
        public bool IsOperatorLogged(int operatorID, out string shopName, out string tillName)
        {
            shopName = tillName = null;
            lock (loggedOperators)
            {
                foreach (KeyValuePair<string, int> kv in loggedOperators)
                {
                    string[] codes = kv.Key.Split('|');
                    if (kv.Value == operatorID && !(codes[0] == _dbm.ShopCode && codes[1] == _dbm.TillCode))
                    {
                        shopName = codes[0];
                        tillName = codes[1];
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region Card server suspensions

        public void SuspendCustomerTransaction(string cardNum, byte[] transactionData, int shopID)
        {
            _dbm.Server.SuspendCustomerTransaction(_dbm.DbAlias, cardNum, transactionData, shopID, BL.SystemTime);
        }

        /// <summary>The transaction suspended on the card (taken off the card server), or null.</summary>
        public byte[] GetCustomerSuspendedTransaction(string cardNum, ref int shopID)
        {
            if (!Suspensions.CardOnline)
                return null;
            return _dbm.Server.ResumeSuspendedCustomerTransaction(_dbm.DbAlias, cardNum, ref shopID);
        }

        public bool ClearSuspendCustomer(string cardNum, int shopID)
        {
            if (!Suspensions.CardOnline)
                return false;
            return _dbm.Server.ClearSuspendedCustomer(_dbm.DbAlias, cardNum, shopID);
        }

        #endregion

        /// <summary>Shop, till and connection settings as lines for the till configuration list.</summary>
        public StringCollection GetTillShopConfiguration()
        {
            StringCollection lines = new StringCollection();
            lines.Add(Trl.T("Shop") + ": " + Shop?.Code + " " + Shop?.Description);
            lines.Add(Trl.T("Till") + ": " + Till?.Code + " " + Till?.Description);
            lines.Add(Trl.T("Database alias") + ": " + _dbm.DbAlias);
            lines.Add(Trl.T("Server") + ": " + _dbm.ConnectionParameter?.ConnectionString);
            lines.Add(Trl.T("Online") + ": " + _dbm.Online);
            lines.Add(Trl.T("Local database") + ": " + _dbm.SqliteFileName);
            lines.Add(Trl.T("Local database date") + ": " + _dbm.LocalDBTimestamp);
            lines.Add(Trl.T("Server version") + ": " + _dbm.FrontEndServerVersion);
            return lines;
        }
    }
}
