/*
 * Builds a compressed SQLite copy of selected tables from a source database and returns it as
 * bytes. TrySnapshot caps how many snapshots run at once, picks the table definitions for the
 * request's alias and till type, and removes stale temporary files. CustomSnapshot retries
 * TryCustomSnapshot, which takes its tables from the caller's own selects. Both paths end in
 * ProcessSnapshot. ProcessSnapshot resolves shop and till IDs, creates the destination database in
 * memory or as a temporary file, copies each table with fallback definitions, writes version and
 * delta markers, then gzips the result. The shared counter is guarded by _snapshotCountLock, and
 * the file-name index MagicNumberDBIndex is guarded by _instanceLocker.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.InteropServices;
using System.Threading;
using System.Configuration;
using System.Linq;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Sqlite;
using QUAVORIX.Compression;
using System.IO;
using System.Collections;
using System.Data;
using QUAVORIX.Serialization;
using QUAVORIX.Core.DataClasses;
using System.IO.Compression;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Extensions;
using System.Reflection;
using System.Diagnostics;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.Server
{
    public partial class DbAccess : MarshalByRefObject, IFrontEndDbAccess
    {
        /// <summary>
        /// Returns null instead of a snapshot when the concurrency cap is reached. The slot is
        /// taken under the lock before the try and released in the finally, so a failed snapshot
        /// still frees its slot.
        /// </summary>
        private byte[] TrySnapshot(SnapshotRequest request)
        {
            lock (_snapshotCountLock)
            {
                Trace.Trc("Snapshot requested. Alias={0}, Shop={1}, Till={2}, RequestsCount={3}", request.DbAlias, request.ShopCode, request.TillCode, _concurrentSnapshotRequestsCount);
                // With _maxConcurrentSnapshots at 4 and four requests running, a fifth gets null.
                // Its return comes before the try, so the counter is neither incremented nor
                // decremented for it.
                if (_concurrentSnapshotRequestsCount >= _maxConcurrentSnapshots)
                {
                    return null;
                }
                ++_concurrentSnapshotRequestsCount;
            }
            try
            {
                // ToList runs the lazy table selection now, inside the try. An error there is
                // logged with the alias, and the slot is still released.
                var requestTables = GetTableSnapshotDataForRequest(request).ToList();
                if (!KeepTemporaryFiles)
                {
                    // Deletes temporary *.sqlite files that nobody has accessed for 30 minutes. A
                    // file that cannot be deleted, for example one still open, is logged and
                    // skipped so the snapshot still goes ahead.
                    var oldTime = DateTime.Now.AddMinutes(-30);
                    foreach (var fileName in Directory.GetFiles(TemporaryDataDirectory, "*.sqlite"))
                    {
                        var fileInfo = new FileInfo(fileName);
                        if (fileInfo.LastAccessTime < oldTime)
                        {
                            try
                            {
                                File.Delete(fileName);
                            }
                            catch (Exception x)
                            {
                                Trace.LogException(x, "Cannot delete file " + fileName);
                            }
                        }
                    }
                }
                var info = new ProcessSnapshotRequest(request, requestTables);
                return ProcessSnapshot(info);
            }
            catch (Exception x)
            {
                Trace.LogException(x, "Database alias: " + request.DbAlias);
                throw;
            }
            finally
            {
                lock (_snapshotCountLock)
                {
                    --_concurrentSnapshotRequestsCount;
                }
            }
        }

        /// <summary>
        /// Keys of _localDbSnapshotData pair an alias with a table key. An empty alias marks a
        /// default definition that applies to every alias. Tables are produced lazily, one wrapper
        /// per accepted definition.
        /// </summary>
        private IEnumerable<RequestTableSnapshotData> GetTableSnapshotDataForRequest(SnapshotRequest request)
        {
            // A till type is known only when the till code is the vending-machine constant; for
            // every other request tillType stays null.
            DbTill.Types? tillType = null;
            if (request.TillCode == DbAccessConstants.VendingMachineMagicNumber)
            {
                tillType = DbTill.Types.VendingMachine;
            }
            // Keys are compared with ordinal equality against the lowered alias, so an
            // alias-specific entry matches only if it is stored in lowercase.
            string currentAlias = request.DbAlias?.ToLower();
            Trace.TrcFull("Creating list of tables for alias {0}", currentAlias);
            // Iterates over a copied dictionary, taken when the enumeration first runs, rather
            // than over the shared field itself.
            var combinedSnapshotData = new Dictionary<KeyValuePair<string, string>, TableSnapshotData>(_localDbSnapshotData);
            // Holds only the entries defined for the current alias; it lets an alias definition
            // replace the default definition of the same table key.
            var aliasSnapshotData = combinedSnapshotData.Where(x => x.Key.Key == currentAlias).ToDictionary(x => x.Key, x => x.Value);
            foreach (var tab in combinedSnapshotData)
            {
                // Given alias "shopa", an entry keyed ("shopb", "articles") is skipped here, while
                // ("", "articles") and ("shopa", "articles") pass on.
                if (tab.Key.Key != String.Empty && tab.Key.Key != currentAlias)
                {
                    Trace.TrcFull("Skipping table {0} because it's related to a different alias: {1}", tab.Value.TableName, tab.Key.Key);
                    continue;
                }
                var aliasKey = new KeyValuePair<string, string>(currentAlias, tab.Key.Value);
                // A default entry ("", "articles") is dropped when ("shopa", "articles") exists,
                // so only the alias version is yielded, in its own iteration.
                if (tab.Key.Key == String.Empty && aliasSnapshotData.ContainsKey(aliasKey))
                {
                    Trace.TrcFull("Skipping standard table {0} because it's redefined for current alias", tab.Value.TableName);
                    continue;
                }
                // A definition with a till-type list is included only for vending-machine requests
                // whose type is in that list. When tillType is null, any restricted table is
                // skipped. Tables with an empty list go to every request.
                if (tab.Value.TillTypes.Count > 0)
                {
                    if ((tillType != null && !tab.Value.TillTypes.Contains((DbTill.Types)tillType)) || tillType == null)
                    {
                        Trace.TrcFull("Skipping table {0} because it's defined for a different till type", tab.Value.TableName);
                        continue;
                    }
                }
                Trace.TrcFull("Adding table {0} from alias {1}", tab.Value.TableName, (string.IsNullOrEmpty(tab.Key.Key)) ? "<default>" : tab.Key.Key);
                yield return new RequestTableSnapshotData(tab.Value);
            }
        }

        /// <summary>
        /// Retries TryCustomSnapshot after errors whose message contains "malformed" (immediately)
        /// or "database is full" (after a 10 second pause). Any other error is rethrown on its
        /// first occurrence. Once the sixth matching failure pushes the counter to 6, which exceeds
        /// 5, the exception is rethrown, so there are at most six attempts.
        /// </summary>
        public byte[] CustomSnapshot(CustomSnapshotRequest request)
        {
            int recoveryAttempts = 0;
            byte[] returnValue;
            while (true)
            {
                try
                {
                    returnValue = TryCustomSnapshot(request);
                    break;
                }
                catch (Exception x)
                {
                    if (x.Message.IndexOf("malformed", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        recoveryAttempts++;

                    }
                    else if (x.Message.IndexOf("database is full", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // e.g. temp directory full
                        recoveryAttempts++;
                        Thread.Sleep(TimeSpan.FromSeconds(10));
                    }
                    else
                    {
                        // Setting the counter to 1000 only forces the check below to rethrow at
                        // once.
                        recoveryAttempts = 1000;
                    }
                    if (recoveryAttempts > 5)
                    {
                        throw;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Unlike TrySnapshot, this path has no concurrency cap and no alias-based table selection:
        /// each caller select becomes one table definition.
        /// </summary>
        private byte[] TryCustomSnapshot(CustomSnapshotRequest request)
        {
            Trace.Trc("Custom snapshot requested. Alias={0}, Shop={1}, Till={2}", request.DbAlias, request.ShopCode, request.TillCode);
            try
            {
                // Disable the check on bitmaps.
                request.BitmapsChecksum = -1;
                // The -1 checksum also matters in ProcessSnapshot. There it is one of the
                // conditions, together with a null till code and fewer than 15 tables, that
                // switches the request into admin mode.
                var info = new ProcessSnapshotRequest(request, new List<RequestTableSnapshotData>());
                foreach (var select in request.Selects)
                {
                    var query = new RequestTableSnapshotData(select);
                    info.Tables.Add(query);
                }
                if (!KeepTemporaryFiles)
                {
                    // Uses a 10 minute access threshold for stale temporary files, shorter than
                    // the 30 minutes in TrySnapshot.
                    var oldTime = DateTime.Now.AddMinutes(-10);
                    foreach (var fileName in Directory.GetFiles(TemporaryDataDirectory, "*.sqlite"))
                    {
                        var fileInfo = new FileInfo(fileName);
                        if (fileInfo.LastAccessTime < oldTime)
                        {
                            try
                            {
                                File.Delete(fileName);
                            }
                            catch (Exception x)
                            {
                                Trace.LogException(x, "Cannot delete file " + fileName);
                            }
                        }
                    }
                }
                return ProcessSnapshot(info);
            }
            catch (Exception x)
            {
                Trace.LogException(x, "Database alias: " + request.DbAlias);
                throw;
            }
        }

        /// <summary>
        /// Opens a command for the alias only for this lookup and closes it in the finally, whether
        /// or not the lookup succeeds.
        /// </summary>
        public string GetVisibilityListForTillID(string dbAlias, int tillID)
        {
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                return GetVisibilityListForTillID(cmd, tillID);
            }
            catch (Exception x)
            {
                Trace.LogException(x, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Resolves the till's shop first. When the till row is missing, ExecuteScalar yields null
        /// and the method returns "()" instead of failing.
        /// </summary>
        private string GetVisibilityListForTillID(GenericDbCommand cmd, int tillId)
        {
            cmd.CommandText = "SELECT shop_id FROM tills WHERE id=" + tillId.ToString();
            object obj = cmd.ExecuteScalar();
            return obj == null ? "()" : VisibilityRetriever.GetVisibilityString(cmd, obj.ToString());
        }

        private DbSystemParameters.CountryCodes GetCountryByShopID(GenericDbCommand cmd, int shopID)
        {
            // Delegates to the shared extension by wrapping the open command in a DbDataAccess.
            return DbExtensions.GetCountryByShopID(new DbDataAccess(cmd), shopID);
        }

        /// <summary>
        /// Resolves the shop and till ID lists, fills each table's parameters, and creates the
        /// destination database. It skips image tables when the client checksum matches, then
        /// copies each table with fallbacks. It ends by writing the version and delta rows and
        /// returning gzipped bytes. Removals made here change request.Tables itself, because
        /// requestTables is the same list.
        /// </summary>
        internal byte[] ProcessSnapshot(ProcessSnapshotRequest request)
        {
            // Compose request fields.
            string dbAlias = request.DbAlias;
            string shopCode = request.ShopCode;
            string tillCode = request.TillCode;
            DateTime tillDate = request.TillDate;
            long bitmapsCRC = request.BitmapsChecksum;
            var requestTables = request.Tables;

            // End composing request fields.

            string localDbFilename = "";
            // Seven days is kept when system_parameters cannot be read or the value is null.
            int aheadDownloadDays = 7;
            GenericDbConnection cnsrc = null;
            var csrc = default(GenericDbCommand);
            SqliteConnection cndest = null;
            var cdest = default(Microsoft.Data.Sqlite.SqliteCommand);
            // A request with no till code, a -1 bitmap checksum and fewer than 15 tables is
            // treated as an admin request. The shop code is also set to admin only when it is
            // null.
            if (tillCode == null && bitmapsCRC == -1 && requestTables.Count < 15)
            {
                tillCode = DbAccessConstants.AdminMagicNumber;
                if (shopCode == null)
                {
                    shopCode = DbAccessConstants.AdminMagicNumber;
                }
            }

            try
            {
                cnsrc = new GenericDbConnection(dbAlias);
                cnsrc.Open();
                csrc = cnsrc.CreateCommand();

                // A failure here is logged and ignored, so a database without this column still
                // produces a snapshot using the default.
                try
                {
                    csrc.CommandText = "SELECT ahead_download_days FROM system_parameters";
                    object value = csrc.ExecuteScalar();
                    if (value != null)
                    {
                        aheadDownloadDays = SafeConvert.ToInt32(value);
                    }
                }
                catch (Exception)
                {
                    Trace.Log("Error in reading ahead_download_days value from " +
                              "system_parameters table. Use default value.");
                }

                string shopIDs;
                // Get Shop IDs from shop
                string daysfrom,
                       daysup;
                daysup = "";
                daysfrom = "";
                // Admin requests leave shopIDs empty, meaning no shop filter. The other branches
                // build a comma-separated ID list.
                if (shopCode == DbAccessConstants.AdminMagicNumber)
                {
                    shopIDs = "";
                }
                else if (shopCode == DbAccessConstants.VendingMachineMagicNumber)
                {
                    // Rows with ids 3, 7 and 12 build "3,7,12,", and the Substring below trims it
                    // to "3,7,12". An empty result throws before the trim.
                    csrc.CommandText = @"SELECT DISTINCT s.id FROM shops s, tills t WHERE t.shop_id=s.id AND t.till_type=" + (int)DbTill.Types.VendingMachine + @" AND t.enabled=1";
                    using (var reader = csrc.ExecuteReader())
                    {
                        shopIDs = "";
                        while (reader.Read())
                        {
                            shopIDs += reader[0] + @",";
                        }
                    }
                    if (shopIDs == "")
                    {
                        throw new ArgumentException(@"No shops with vending machines found in database " + dbAlias + @"!");
                    }
                    shopIDs = shopIDs.Substring(0, shopIDs.Length - 1);
                }
                else if (shopCode == DbAccessConstants.MultiTillAppMagicNumber)
                {
                    csrc.CommandText = @"SELECT DISTINCT s.id FROM shops s, tills t WHERE t.shop_id=s.id AND t.enabled=1";
                    shopIDs = "";
                    using (var reader = csrc.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            shopIDs += reader[0] + @",";
                        }
                    }
                    if (shopIDs == "")
                    {
                        throw new ArgumentException(@"No shops with enabled tills found in database " + dbAlias + @"!");
                    }
                    shopIDs = shopIDs.Substring(0, shopIDs.Length - 1);
                }
                else
                {
                    // For a real shop code, a missing shop is an error. Only this branch computes
                    // the daysfrom/daysup filters; the other branches leave them empty.
                    csrc.CommandText = @"SELECT * FROM shops WHERE code=" + SqlHelper.Quote(shopCode);
                    // Check if Shop exists
                    var shopRecord = csrc.SelectRecord<DbShop>();
                    if (shopRecord == null)
                    {
                        throw new ArgumentException(@"Shop " + shopCode + @" not found in database " + dbAlias + @"!");
                    }
                    shopIDs = shopRecord.ID.ToString();

                    GetPartialLocalDbFilters(csrc, shopRecord, tillDate, out daysfrom, out daysup);
                }

                string tillIDs = "";
                int tillType = 0;
                string tillTypes = "";
                // Admin requests leave tillIDs empty. Every other case collects enabled till IDs
                // into a comma-separated list that must not be empty.
                if (tillCode == DbAccessConstants.AdminMagicNumber)
                {
                    tillIDs = "";
                }
                else
                {
                    if (tillCode == DbAccessConstants.VendingMachineMagicNumber)
                    {
                        csrc.CommandText = @"SELECT id FROM tills WHERE till_type=" + (int)DbTill.Types.VendingMachine + @" AND enabled=1";
                        tillTypes = ((int)DbTill.Types.VendingMachine).ToString();
                    }
                    else if (tillCode == DbAccessConstants.MultiTillAppMagicNumber)
                    {
                        csrc.CommandText = @"SELECT id FROM tills WHERE enabled=1";
                        // Restricts the till list to the resolved shops when there are any.
                        if (!string.IsNullOrWhiteSpace(shopIDs))
                        {
                            csrc.CommandText = csrc.CommandText + @" AND " + SqlHelper.GetFilterList(shopIDs.Split(',').ToStringCollection(), "shop_id");
                        }
                        tillTypes = "1, 3, 5, 6, 7, 11, 12, 13, 99";
                    }
                    else
                    {
                        // Checks that the till exists in the shop, then reads its type. The query
                        // finally used lists every enabled till of the listed types in that shop,
                        // so tillIDs holds all of them, not just the requesting till.
                        csrc.CommandText = @"SELECT id FROM tills WHERE code = " + SqlHelper.Quote(tillCode) + @" AND shop_id IN (" + shopIDs + @")";
                        if (csrc.ExecuteScalar() == null)
                        {
                            throw new ArgumentException(@"Till " + tillCode + @" not found in Shop " + shopCode + @" of database " + dbAlias + @"!");
                        }
                        csrc.CommandText = @"SELECT till_type FROM tills WHERE code = " + SqlHelper.Quote(tillCode) + @" AND shop_id IN (" + shopIDs + @")";
                        tillType = Convert.ToInt32(csrc.ExecuteScalar());
                        tillTypes = "1, 3, 4, 5, 6, 7, 9, 11, 12, 13, 99";
                        csrc.CommandText = @"SELECT id FROM tills WHERE enabled=1 AND till_type IN (" + tillTypes + @") AND shop_id IN (" + shopIDs + @")";
                    }
                    using (var reader = csrc.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            tillIDs += reader[0] + @",";
                        }
                    }
                    // Also reached for vending-machine and multi-till requests. The message uses
                    // whatever shop code is current.
                    if (tillIDs.Length == 0)
                    {
                        throw new ArgumentException(@"No till is enabled for shop " + shopCode);
                    }
                    tillIDs = tillIDs.Substring(0, tillIDs.Length - 1);
                }

                // filesDone becomes false only when an ARTICLES table is requested, compared
                // case-insensitively. That turns on the visibility table in the destination,
                // deferred index storage and the operator visibility update.
                var filesDone = true;
                foreach (var table in requestTables)
                {
                    if (table.TableName.ToUpper() == "ARTICLES")
                    {
                        filesDone = false;
                        break;
                    }
                }

                // Create empty database, it creates underlying file immediately.
                var createDbStartTime = DateTime.Now;
                string snapshotKey;
                // File-name choice and opening happen under _instanceLocker, so concurrent
                // requests do not pick the same index or file.
                lock (_instanceLocker)
                {
                    if (DbSnapshotInMemory)
                    {
                        // In-memory databases get a GUID-based name on the MemoryVFS, so names
                        // never collide and no file cleanup is needed.
                        var memoryFileId = Guid.NewGuid();
                        localDbFilename = memoryFileId + ".sqlite";
                        Trace.Trc("Creating local database file {0} in memory", localDbFilename);
                        var connectionString = "Data Source=" + localDbFilename + ";vfs=MemoryVFS;Synchronous=Off;Create=true";
                        CheckEncryption(request, connectionString, out snapshotKey);
                        cndest = new SqliteConnection(connectionString, true);
                    }
                    else
                    {
                        // Any special shop or till code uses rotating names DB_n.sqlite. With a
                        // cap of 4, the shared index is reset to 0 once it exceeds 40.
                        if (shopCode == DbAccessConstants.AdminMagicNumber || shopCode == DbAccessConstants.VendingMachineMagicNumber || shopCode == DbAccessConstants.MultiTillAppMagicNumber ||
                            tillCode == DbAccessConstants.AdminMagicNumber || tillCode == DbAccessConstants.VendingMachineMagicNumber || tillCode == DbAccessConstants.MultiTillAppMagicNumber)
                        {
                            if (MagicNumberDBIndex > _maxConcurrentSnapshots * 10)
                            {
                                MagicNumberDBIndex = 0;
                            }

                            localDbFilename = String.Format(@"{0}\DB_{1}.sqlite", TemporaryDataDirectory, MagicNumberDBIndex);

                            int tries = 0;
                            // If an existing file cannot be deleted, the next index is tried.
                            // After the fourth failed deletion, localDbFilename is set to null and
                            // the loop stops.
                            while (File.Exists(localDbFilename))
                            {
                                try
                                {
                                    File.Delete(localDbFilename);
                                    break;
                                }
                                catch
                                {
                                    if (tries >= 3)
                                    {
                                        localDbFilename = null;
                                        break; //wait for 3 times
                                    }
                                    tries++;
                                    ++MagicNumberDBIndex;

                                    localDbFilename = String.Format(@"{0}\DB_{1}.sqlite", TemporaryDataDirectory, MagicNumberDBIndex);
                                }
                            }
                            // The index is advanced after a name is chosen, so the next special
                            // request starts at the following file.
                            ++MagicNumberDBIndex;
                        }
                        else
                        {
                            // If the file is in use or locked, add an index.
                            for (int index = 0; index < 200; ++index)
                            {
                                localDbFilename = String.Format(@"{0}\DB_S{1}_C{2}_{3}.sqlite", TemporaryDataDirectory, shopCode, tillCode, index);
                                try
                                {
                                    if (File.Exists(localDbFilename))
                                    {
                                        File.Delete(localDbFilename);
                                    }
                                    break;
                                }
                                catch { }
                            }
                        }
                        Trace.Trc("Creating local database file {0}", localDbFilename);

                        var connectionString = "Data Source=" + localDbFilename + ";Synchronous=Off;Create=true";

                        connectionString = CheckEncryption(request, connectionString, out snapshotKey);
                        cndest = new SqliteConnection(connectionString, true);
                    }
                    cndest.Open();
                }
                cdest = cndest.CreateCommand();
                // The page size is set before any table exists, since SQLite applies it only to an
                // empty database. Turning the journal off avoids writing a rollback journal while
                // filling the file.
                cdest.CommandText = "PRAGMA page_size=1024";
                cdest.ExecuteNonQuery();
                cdest.CommandText = "PRAGMA journal_mode=OFF";
                cdest.ExecuteNonQuery();

                // Create Tables
                string regionIDs = GetRegionsList(csrc, shopIDs);
                string sqlVisibility = "";
                // Admin requests get an empty visibility string. The destination connection is
                // passed only when articles are requested; otherwise null is passed.
                if (tillIDs != "" && shopIDs != "")
                {
                    sqlVisibility = VisibilityRetriever.CreateVisibilityTable(filesDone ? null : cndest, csrc, shopIDs);
                }
                // In this mode, index statements are stored as text in this table instead of being
                // executed during the copy.
                if (NoIndexInLocalDB && !filesDone)
                {
                    cdest.CommandText = "CREATE TABLE localdb_indexes (index_sql TEXT)";
                    cdest.ExecuteNonQuery();
                }

                foreach (var table in requestTables)
                {
                    // Fills each table's placeholders with the resolved IDs, types, visibility,
                    // regions, the till date truncated to midnight, the look-ahead days and the
                    // date filters.
                    table.SetParameterValues(cnsrc.Provider, shopIDs, tillIDs, tillTypes, tillType.ToString(), sqlVisibility, regionIDs,
                                             SqlHelper.TO_DATE(tillDate.Date, false), aheadDownloadDays.ToString(), daysfrom, daysup);
                }

                // Vending Machine Special code: create special visibility table
                if (shopCode == DbAccessConstants.VendingMachineMagicNumber)
                {
                    cdest.Parameters.Clear();
                    cdest.CommandText = @"CREATE TABLE vms_shops_visibility (shop_id            INTEGER NOT NULL, visibility_list    CHAR(2000) NOT NULL)";
                    cdest.ExecuteScalar();
                    csrc.CommandText = @"SELECT shop_id, MIN(id) till_id FROM tills WHERE enabled=1 GROUP BY shop_id";
                    foreach (DataRow row in csrc.ExecuteDataTable().Rows)
                    {
                        var visibility = GetVisibilityListForTillID(csrc, Convert.ToInt32(row["till_id"]));
                        cdest.CommandText = String.Format(@"INSERT INTO vms_shops_visibility (shop_id, visibility_list) VALUES ({0},'{1}')", Convert.ToInt32(row["shop_id"]), visibility);
                        cdest.ExecuteNonQuery();
                    }
                }

                // long.MinValue skips the image check entirely. Otherwise the file_crc values of
                // the requested image tables are summed and compared with the client's checksum.
                if (bitmapsCRC != long.MinValue)
                {
                    var bitmapTables = new[] 
                    { 
                        "bitmaps",
                        "table_icons",
                        "article_images",
                        "menu_images", 
                        "group_images",
                        "shop_images" ,
                        "promotion_images",
                    };
                    long crcSum = 0;
                    foreach (var table in requestTables)
                    {
                        var tableName = table.TableName;
                        if (Array.IndexOf(bitmapTables, tableName) >= 0)
                        {
                            var parser = new SqlParser(table.ActiveSelectSQL);
                            parser.AdditionalQueryClauses = table.GetActiveAdditionalQueryClausesForProvider(cnsrc.Provider).Select(x => x.Clause).ToList();
                            // Turns each image table's select into a CRC sum. This works only when
                            // the parsed SQL starts with "SELECT * "; otherwise Replace changes
                            // nothing.
                            csrc.CommandText = parser.ToString().Replace("SELECT * ", "SELECT SUM(CAST(file_crc AS NUMERIC(18))) ");
                            crcSum += SafeConvert.ToInt64(csrc.ExecuteScalar());
                        }
                    }
                    // If the client sends 12345 and bitmaps sum to 12000 while article_images sum
                    // to 345, the totals match. All image tables are then dropped so the client
                    // keeps its copies.
                    if (crcSum == bitmapsCRC)
                    {
                        // Iterating backwards means RemoveAt never shifts an index that is still
                        // to be visited.
                        for (int t = requestTables.Count - 1; t >= 0; --t)
                        {
                            if (Array.IndexOf(bitmapTables, requestTables[t].TableName) >= 0)
                            {
                                requestTables.RemoveAt(t);
                            }
                        }
                        Trace.Trc("Bitmaps tables not inserted in the local database for till {0}, shop {1}", tillCode, shopCode);
                    }
                }

                long deltaModificationSequence = 0;
                // The delta sequence is read before copying, so it marks a point no later than the
                // copied data.
                if (IsDeltaDBUsed(dbAlias))
                {
                    csrc.CommandText = @"SELECT MAX(modification_sequence) FROM ad_delta_modification_log";
                    deltaModificationSequence = SafeConvert.ToInt64(csrc.ExecuteScalar());
                }

                // Local database size before copy.
                cdest.CommandText = "PRAGMA page_size";
                // Page size and count before copying are the baseline for the per-table size
                // growth in the log.
                int sqliteStartPageSize = SafeConvert.ToInt32(cdest.ExecuteScalar());
                cdest.CommandText = "PRAGMA page_count";
                int sqliteLastPageCount = SafeConvert.ToInt32(cdest.ExecuteScalar());

                var sw = Stopwatch.StartNew();
                var dynamicFilters = new SnapshotDynamicFilters(request.Filters);
                foreach (var tableInfo in requestTables)
                {
                    bool success = false;
                    Exception lastError = null;

                    int recoveryAttempt = 0;
                    // Each failure increments the attempt and asks the table to switch to fallback
                    // definition n. The loop ends on success, or when SwitchConfiguration returns
                    // false for that attempt.
                    do
                    {
                        try
                        {
                            if (recoveryAttempt > 0)
                            {
                                Trace.Trc("...trying to apply fallback definition {0} for table '{1}'", recoveryAttempt, tableInfo.TableName);
                            }

                            var sqlParser = new SqlParser(tableInfo.ActiveSelectSQL);
                            // The active select is normalised through the parser before copying,
                            // and that text is also what the log shows afterwards.
                            tableInfo.ActiveSelectSQL = sqlParser.ToString();

                            var copyCount = CopyTable(cnsrc, cndest, tableInfo, dynamicFilters.GetDynamicFilter(tableInfo.TableName), true);

                            // Tables marked SkipIfTableNotPresent get no indexes.
                            if (!tableInfo.SkipIfTableNotPresent)
                            {
                                foreach (var createSql in tableInfo.ActiveIndexesSQL)
                                {
                                    if (NoIndexInLocalDB && !filesDone)
                                    {
                                        cdest.CommandText = "INSERT INTO localdb_indexes VALUES(" + SqlHelper.Quote(createSql) + ")";
                                    }
                                    else
                                    {
                                        cdest.CommandText = createSql;
                                    }
                                    cdest.ExecuteNonQuery();
                                }
                            }
                            cdest.CommandText = "PRAGMA page_count";
                            int sqliteCurrentPageCount = SafeConvert.ToInt32(cdest.ExecuteScalar());
                            var duration = sw.ElapsedMilliseconds;
                            sw.Restart();
                            // Logs only slow tables (over one second), full tracing, or tables
                            // that needed a fallback. Growing from 100 to 160 pages at 1024 bytes
                            // per page logs 60KB.
                            if (duration > 1000 ||
                                Trace.Configuration.Level == Trace.TraceLevel.Full ||
                                recoveryAttempt > 0)
                            {
                                var sqlPageSizeStart = sqliteLastPageCount * sqliteStartPageSize;
                                var sqlPageSizeCurrent = sqliteCurrentPageCount * sqliteStartPageSize;
                                sqlParser = new SqlParser(tableInfo.ActiveSelectSQL)
                                {
                                    AdditionalQueryClauses = tableInfo.GetActiveAdditionalQueryClausesForProvider(cnsrc.Provider).Select(x => x.Clause).ToList()
                                };
                                Trace.Trc("Table '{0}' with {1} records copied in local db in {2:0.0}s. File size increased of {3}KB, SQL={4}",
                                          tableInfo.TableName.ToUpper(), copyCount, duration / 1000.0, (sqlPageSizeCurrent - sqlPageSizeStart) / 1024, sqlParser.ToString().Replace("\n", " ").Replace("\r", ""));
                            }
                            // The baseline is updated for every successful table, logged or not,
                            // so the next growth figure covers only that table.
                            sqliteLastPageCount = sqliteCurrentPageCount;

                            // end of snapshot definition
                            success = true;
                        }
                        catch (Exception ex)
                        {
                            recoveryAttempt++;
                            Trace.Log("Failed attempt {1} to copy table '{0}' to local db...", tableInfo.TableName, recoveryAttempt);
                            lastError = ex;
                        }
                    }
                    while (!success && tableInfo.SwitchConfiguration(recoveryAttempt));

                    // Timeouts are rethrown unchanged. Any other final error is wrapped with the
                    // table name and keeps the last failure as its inner exception.
                    if (!success)
                    {
                        if (lastError is DbTimeoutException)
                        {
                            throw lastError;
                        }
                        else
                        {
                            throw new ApplicationException("Could not copy table '" + tableInfo.TableName + "' to local db.", lastError);
                        }
                    }
                }
                // Operator visibilities are updated only when articles were requested, matching
                // the other filesDone-dependent steps.
                if (!filesDone)
                {
                    UpdateVisibilitiesInOperatorsTable(dbAlias, cndest);
                }
                cdest.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE UPPER(type)='TABLE' AND UPPER(name)='AD_VERSIONS'";
                // A version row with till_id -1 is written only if an ad_versions table was copied
                // into the snapshot.
                if (Convert.ToInt32(cdest.ExecuteScalar()) == 1)
                {
                    cdest.CommandText = "INSERT INTO ad_versions (till_id, version) VALUES(-1, " + SqlHelper.Quote(AssemblyExtensions.GetVersion(Assembly.GetExecutingAssembly(), false).ToString(2, true)) + ")";
                    cdest.ExecuteNonQuery();
                }

                // When the source uses delta logging, the snapshot records the sequence it was
                // taken at.
                if (deltaModificationSequence > 0)
                {
                    cdest.CommandText = "CREATE TABLE AD_DELTA_MODIFICATION_LOG (LAST_DELTA_SEQUENCE LONGINT)";
                    cdest.ExecuteNonQuery();
                    cdest.CommandText = "INSERT INTO ad_delta_modification_log VALUES (" + deltaModificationSequence + ")";
                    cdest.ExecuteNonQuery();
                }

                // Update Till Deltas Snapshot
                if (deltaModificationSequence > 0 && tillIDs != "")
                {
                    var tillsIDFiltered = tillIDs.Split(',');
                    foreach (var tillID in tillsIDFiltered)
                    {
                        csrc.CommandText = String.Format("UPDATE ad_delta_till_sequences SET local_database_sequence={0}, modification_sequence={0} WHERE till_id={1}", deltaModificationSequence, tillID);
                        // ExecuteNonQuery returning 0 means no row exists for the till, so one is
                        // inserted with both sequences set.
                        if (csrc.ExecuteNonQuery() == 0)
                        {
                            // insert if table was empty
                            csrc.CommandText = String.Format("INSERT INTO ad_delta_till_sequences (till_id, local_database_sequence, modification_sequence) VALUES({0},{1},{1})", tillID, deltaModificationSequence);
                            csrc.ExecuteNonQuery();
                        }
                    }
                }

                // Read copied file.
                long fileLength;
                byte[] result;

                if (DbSnapshotInMemory)
                {
                    using (var ms = new MemoryStream())
                    {
                        // leaveOpen keeps the memory stream usable after the gzip stream is
                        // disposed. Disposing it writes the gzip trailer before ToArray reads the
                        // bytes.
                        using (var gz = new GZipStream(ms, CompressionMode.Compress, true))
                        {
                            // The in-memory bytes are read with the snapshot key, or an empty key
                            // when there is none, and the connection is closed right after.
                            var nativeData = cndest.GetDBBytes(snapshotKey ?? "");
                            gz.Write(nativeData, 0, nativeData.Length);
                            fileLength = nativeData.Length;

                            cdest.Dispose();
                            cdest = null;
                            cndest.Close();
                            cndest = null;
                        }

                        result = ms.ToArray();
                    }
                }
                else
                {
                    // The connection is closed before the file is compressed, so the file is
                    // complete and released when GZipFileToArray reads it.
                    cdest.Dispose();
                    cdest = null;
                    cndest.Close();
                    cndest = null;
                    result = CompressionHelper.GZipFileToArray(localDbFilename);
                    var fi = new FileInfo(localDbFilename);
                    fileLength = fi.Length;
                }

                // result is passed by reference with the key from CheckEncryption, so the returned
                // array is whatever JoinKey leaves in it.
                JoinKey(ref result, snapshotKey);

                Trace.Trc("Snapshot completed. Alias={0}, Shop={1}, Till={2}", dbAlias, shopCode, tillCode);
                Trace.Trc("Expanded size={0}k, Compressed size={1}k", fileLength / 1024, result.Length / 1024);
                // The measured duration starts at database creation, so shop and till resolution
                // is not counted.
                var creationDuration = DateTime.Now - createDbStartTime;
                Trace.Trc("Created in {0:##0.0} seconds", creationDuration.TotalSeconds);
                Telemetry.TrackRequest("ProcessSnapshot", createDbStartTime, creationDuration, result.Length.ToString(), true);

                return result;
            }
            catch (Exception x)
            {
                Trace.LogException(x, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                // On success cdest and cndest are already null. They are closed here only when an
                // exception occurred before the read step.
                if (csrc != null)
                {
                    csrc.Dispose();
                }
                if (cdest != null)
                {
                    cdest.Dispose();
                    cdest = null;
                }
                if (cnsrc != null)
                {
                    cnsrc.Close();
                }
                if (cndest != null)
                {
                    cndest.Close();
                }
                // The temporary file is removed after every file-based snapshot unless
                // KeepTemporaryFiles is set. Free space is logged first, and any error is only
                // logged so it cannot replace the result or the original exception.
                if (!KeepTemporaryFiles && !DbSnapshotInMemory)
                {
                    try
                    {
                        long freeBytesAvailable;
                        long totalNumberOfBytes;
                        long totalNumberOfFreeBytes;
                        if (GetDiskFreeSpaceEx(TemporaryDataDirectory, out freeBytesAvailable, out totalNumberOfBytes, out totalNumberOfFreeBytes))
                        {
                            Trace.Trc("Free space in directory {0}: {1}k", TemporaryDataDirectory, freeBytesAvailable / 1024);
                        }

                        if (File.Exists(localDbFilename))
                        {
                            File.Delete(localDbFilename);
                        }
                    }
                    catch (Exception x)
                    {
                        Trace.LogException(x, "Database alias: " + dbAlias);
                    }
                }
            }
        }
    }

}
