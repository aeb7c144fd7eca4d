/*
 * Builds compressed delta snapshots of changed records for a shop's tills, and holds related
 * data-access helpers. DeltaSnapshot is the entry point: it asks SnapshotSlotAvailable whether a
 * slot exists, forwards the request to another server through DoDeltaSnapshot when one is
 * returned, and otherwise runs TryDeltaSnapshot locally, retrying on a few failure types.
 * TryDeltaSnapshot guards a shared concurrent-request counter with _snapshotCountLock, reads the
 * range between the till's sequence and the newest entry of ad_delta_modification_log, and copies
 * changed and deleted rows into a temporary SQLite file that it gzips. GetPartialLocalDbFilters
 * supplies SQL fragments spliced into those queries. The other methods cover region lists, local
 * database encryption keys, user-table XML definitions, table existence checks, credit cards,
 * production-center order numbers, operator login and logout, and a price lookup wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.IO;
using System.Resources;
using System.Data;
using System.Threading;
using System.Xml;

using QUAVORIX.Utilities.Win;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.RemotingHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Serialization;
using QUAVORIX.Compression;
using QUAVORIX.Sqlite;

namespace QUAVORIX.FrontEnd.Server
{
    public partial class DbAccess : MarshalByRefObject, IFrontEndDbAccess
    {
        /// <summary>
        /// Turns a comma-separated list of shop ids into a comma-separated list of distinct region
        /// ids, including every region that GetRegionTree returns for each shop's location region.
        /// It overwrites cmd.CommandText with one query per shop. If any step throws, the error is
        /// logged and the empty string is returned, not "-1".
        /// </summary>
        private string GetRegionsList(GenericDbCommand cmd, string shopsList)
        {
            string regionsList = "";
            try
            {
                HashSet<int> regionsListHashSet = new HashSet<int>();
                if (!string.IsNullOrEmpty(shopsList))
                {
                    // Empty entries, as in "3,,7" or a trailing comma, are skipped by the check
                    // below.
                    foreach (string id in shopsList.Split(','))
                    {
                        if (!string.IsNullOrEmpty(id))
                        {
                            cmd.CommandText = "SELECT l.region_id FROM shops s "
                                            + "INNER JOIN locations l ON s.location_id = l.id "
                                            + "WHERE s.id = " + SqlHelper.Quote(id);
                            // A result that converts to 0, such as a shop without a matching
                            // location row, adds no regions.
                            int regionId = SafeConvert.ToInt32(cmd.ExecuteScalar());
                            if (regionId != 0)
                            {
                                foreach (DbRegion region in GetRegionTree(cmd.Connection.DbAlias, regionId))
                                {
                                    if(!regionsListHashSet.Contains(region.ID))
                                    {
                                        regionsListHashSet.Add(region.ID);
                                    }
                                }
                            }
                        }
                    }
                }
                // For shops "3,7" whose trees are {4,9} and {4,12}, the result holds 4, 9 and 12
                // once each, in the set's enumeration order.
                if (regionsListHashSet.Count > 0)
                {
                    foreach(var item in regionsListHashSet)
                    {
                        regionsList += item + ",";
                    }
                    // Drops the comma left after the last id.
                    regionsList = regionsList.Substring(0, regionsList.Length - 1);
                }    
                else
                {
                    // "-1" is returned when no region was found, so a successful call never yields
                    // an empty list.
                    regionsList = "-1";
                }
            }
            catch (Exception)
            {
                Trace.Log("Error in reading values from regions table.");
            }
                return regionsList;
        }

        /// <summary>
        /// Copies an array and stores it at the end of the other array.
        /// </summary>
        /// <param name="refArray">The reference of the array to expand. Does contain the merged result after the call.</param>
        /// <param name="lockKey">The key to copy at the end of the reference array. This will be the last part of the array.</param>
        /// <remarks>To get the value back, read a byte array of the merged array's length.</remarks>
        private void JoinKey(ref byte[] refArray, string lockKey)
        {
            // For a 10-byte array and lockKey "ABC", the key is padded to 512 characters, giving 3
            // key bytes and 509 zero bytes, so the array grows to 522 bytes. Keys longer than 512
            // characters are not cut. Characters outside ASCII take more than one UTF-8 byte, so
            // the appended part can exceed 512 bytes.
            int originalLength = refArray.Length;

            // long column sometimes give BUSY_SNAPSHOT error when reading in D/B, 
            // this is to pad the encryption key to a total of at least 512 characters
            string paddedLockKey = lockKey.PadRight(512, '\0');
            byte[] keyArray = Encoding.UTF8.GetBytes(paddedLockKey);

            // Resizing keeps the original bytes at the front, and the copy then fills only the new
            // tail.
            Array.Resize(ref refArray, originalLength + keyArray.Length);
            Array.Copy(keyArray, 0, refArray, originalLength, keyArray.Length);
        }

        /// <summary>
        /// Returns the connection string with ";EncryptionKey=&lt;key&gt;" appended when the
        /// request's shop has encrypt_local_db set, and the string unchanged otherwise. lockKey
        /// stays "" unless encryption applies. The three special shop codes and blank codes never
        /// trigger the shops lookup.
        /// </summary>
        private string CheckEncryption(SnapshotRequest snapshotRequest, string connectionString, out string lockKey)
        {
            lockKey = "";
            string resultConnectionString = connectionString;
            bool encrypt = false;
            if (!String.IsNullOrWhiteSpace(snapshotRequest.ShopCode) && snapshotRequest.ShopCode != DbAccessConstants.VendingMachineMagicNumber
                    && snapshotRequest.ShopCode != DbAccessConstants.MultiTillAppMagicNumber && snapshotRequest.ShopCode != DbAccessConstants.AdminMagicNumber)
            {
                string sql = String.Format("SELECT encrypt_local_db, local_db_encryption_key FROM shops WHERE code = {0}", SqlHelper.Quote(snapshotRequest.ShopCode));
                // Only the first matching row is used if several shops share the code.
                DataTable shops = SelectDataTable(snapshotRequest.DbAlias, sql);
                if (shops.Rows.Count > 0)
                {
                    DataRow shop = shops.Rows[0];
                    encrypt = SafeConvert.ToBoolean(shop["encrypt_local_db"]);
                    if (encrypt)
                    {
                        Exception ex;
                        lockKey = Encryption.DecryptString(SafeConvert.ToString(shop["local_db_encryption_key"]), out ex, null);
                        // For shop code "S01" and a decrypted key "k9", lockKey becomes "S01-k9".
                        // The same value goes into the connection string.
                        lockKey = snapshotRequest.ShopCode + "-" + lockKey;
                    }
                }
            }
            if (encrypt)
            {
                resultConnectionString = resultConnectionString + ";EncryptionKey=" + lockKey;
            }

            return resultConnectionString;
        }

        /// <summary>
        /// Builds the SQL fragments that replace the :PartialLocalDBArticlesFilter and
        /// :PartialLocalDBCustomersFilter placeholders in snapshot queries. Each fragment is empty
        /// when its shop flag is off. The articles fragment still contains :ShopID, so the caller
        /// must substitute :ShopID after inserting it. The cut-off date is tillDate's date minus
        /// the shop's day count. For example, 30 days before the tenth of a month keeps usage after
        /// the tenth of the previous month.
        /// </summary>
        private void GetPartialLocalDbFilters(GenericDbCommand cmd, DbShop shop, DateTime tillDate, out string partialLocalDbArticlesFilter, out string partialLocalDbCustomersFilter)
        {
            if (shop.PartialLocalDBArticles)
            {
                // The fragment opens " AND (" and is closed by the final ")" appended below. An
                // article passes if any of the OR conditions holds, such as recent usage, a non-1
                // type or membership in a key table.
                partialLocalDbArticlesFilter = String.Format(" AND (EXISTS (SELECT article_id FROM articles_usage\n"
                    + " WHERE article_id=articles.id AND (shop_id=:ShopID OR shop_id IS NULL)\n"
                    + " AND usage_timestamp>{0})\n"
                    + "OR articles.article_type<>1 OR articles.fastcode IS NOT NULL\n"
                    + "OR articles.abc_group_id IS NOT NULL\n"
                    + "OR articles.is_addition=1\n"
                    + "OR articles.is_container=1\n"
                    + "OR EXISTS(SELECT data_id FROM placeholder_conv_items WHERE function_num=2 AND data_id=articles.id)\n"
                    + "OR EXISTS(SELECT data_id FROM macro_keys WHERE function_num=2 AND data_id=articles.id)\n"
                    + "OR EXISTS(SELECT data_id FROM tilltpl_enhanced_keys WHERE function_num=2 AND data_id=articles.id)\n"
                    + "OR EXISTS(SELECT data_id FROM enhanced_popup_keys WHERE function_num=2 AND data_id=articles.id)\n"
                    , SqlHelper.TO_DATE(tillDate.Date.AddDays(-shop.PartialLocalDBArticleDays), false));

                // Finds the article groups of valid no-item-mix promotions visible to the shop.
                // Articles in those groups are kept even without recent usage.
                string groupsSQL = "SELECT DISTINCT pi.group_id, pi.group_letter FROM promotion_item_groups pig "
                    + "JOIN promotions p on p.id=pig.promotion_id "
                    + "JOIN promotion_items pi on pi.promotion_item_group_id=pig.id "
                    + "WHERE pig.no_item_mix=1 AND pi.group_id IS NOT NULL AND p.is_valid=1 AND p.visibility_criteria_id IN (:VisibilityList)";
                String visibilityList = VisibilityRetriever.GetVisibilityString(cmd, shop.ID.ToString());
                // Replaces the :VisibilityList placeholder in groupsSQL with the shop's visibility
                // string before it runs.
                SqlHelper.SubstituteVisibilityList(ref groupsSQL, visibilityList);
                cmd.CommandText = groupsSQL;
                foreach (DataRow groupsRow in cmd.ExecuteDataTable().Rows)
                {
                    // group_letter is mapped to a lowercase letter by adding it to 96. A row with
                    // group_letter 2 and group_id 15 appends "OR articles.group_b_id=15".
                    partialLocalDbArticlesFilter +=
                        String.Format("OR articles.group_{0}_id={1}\n", (char)(96+ SafeConvert.ToInt32(groupsRow["group_letter"])), groupsRow["group_id"]);
                }

                // These optional scheduling tables are referenced only when present, since a
                // subquery on a missing table would make the whole snapshot query fail.
                if (TableExists(cmd, "tilltplenh_keys_scheduling"))
                {
                    partialLocalDbArticlesFilter += "OR EXISTS(SELECT data_id FROM tilltplenh_keys_scheduling WHERE function_num = 2 AND data_id = articles.id)\n";
                }

                if (TableExists(cmd, "popenh_keys_scheduling"))
                {
                    partialLocalDbArticlesFilter += "OR EXISTS(SELECT data_id FROM popenh_keys_scheduling WHERE function_num = 2 AND data_id = articles.id)\n";
                }
                
                partialLocalDbArticlesFilter += ")";
            }
            else
            {
                // An empty fragment makes the placeholder replacement simply remove the
                // placeholder from the query.
                partialLocalDbArticlesFilter = "";
            }

            if (shop.PartialLocalDBCustomers)
            {
                // Keeps only customers with a usage record for this shop, or for no shop, after
                // the customer cut-off date.
                partialLocalDbCustomersFilter = string.Format(" AND EXISTS (SELECT customer_id FROM customers_usage"
                   + "   WHERE customer_id=customers.id"
                   + "   AND (shop_id=:ShopID OR shop_id IS NULL)"
                   + "   AND usage_timestamp>{0})"
                   , SqlHelper.TO_DATE(tillDate.Date.AddDays(-shop.PartialLocalDBCustomerDays), false));
            }
            else
            {
                partialLocalDbCustomersFilter = "";
            }
        }

        /// <summary>Compute a snapshot of the records changed since the time specified.</summary>
        /// <param name="request">A request object containing all parameters of the request.</param>
        /// <returns>A block of deflated data containing the contents of the delta snapshot.
        /// If an error occurs, an exception is thrown</returns>
        public byte[] DeltaSnapshot(DeltaSnapshotRequest request, out long deltaDbLastSequence)
        {
            // Each retry passes through the slot check and the remote or local path again.
            const int NBR_OF_TENTATIVE = 5;

            // If the delta DB is not active for the alias, the call returns an empty array with
            // sequence 0 and does no work.
            if(!IsDeltaDBActive(request.DbAlias))
            {
                deltaDbLastSequence = 0;
                return new byte[0];
            }    

            int attemptsCounter = 0; 
            while (true)
            {
                try
                {
                    IFrontEndDbAccess server;
                    // A false result ends the call with an empty array. A non-null server sends
                    // the work elsewhere. A null server means it is done in this process.
                    var hasRoomForRequest = SnapshotSlotAvailable(out server);
                    if (!hasRoomForRequest)
                    {
                        Trace.Trc("Deltasnapshot request for till " + request.TillCode + " / shop " + request.ShopCode + " not queued, no free slots available");
                        deltaDbLastSequence = 0;
                        return new byte[0];
                    }
                    if (server != null)
                    {
                        var res = DoDeltaSnapshot(server, request, out deltaDbLastSequence);
                        // A null remote result, for example after that server was taken offline,
                        // falls back to local processing when this process has free slots.
                        // TryDeltaSnapshot checks the count again under the lock. Otherwise the
                        // remote result, possibly null, is returned as is.
                        if (res == null && _concurrentSnapshotRequestsCount < _maxConcurrentSnapshots)
                        {
                            Trace.Trc(String.Format("Deltasnapshot request managed by current server, available slots are {0}", _maxConcurrentSnapshots - _concurrentSnapshotRequestsCount));
                            return TryDeltaSnapshot(request, out deltaDbLastSequence);
                        }
                        return res;
                    }
                    else
                    {
                        // If running in stand-alone mode
                        return TryDeltaSnapshot(request, out deltaDbLastSequence);
                    }

                }
                catch (Exception exc)
                {
                    // Only messages containing "malformed" or "database is full" allow a retry.
                    // Every other exception sets the counter past the limit, so it is rethrown at
                    // once. An IOException adds one extra count, so an IOException that mentions
                    // "malformed" uses two of the budget.
                    if (exc is IOException)
                    {
                        attemptsCounter++;
                    }
                    if (exc.Message.IndexOf("malformed", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        attemptsCounter++;
                    }
                    else if (exc.Message.IndexOf("database is full", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        attemptsCounter++;
                        Thread.Sleep(10000); // Wait for 10 secs
                    }
                    else
                    {
                        attemptsCounter = 1000;
                    }

                    // With a limit of 5, repeated "database is full" failures raise the counter to
                    // 1 through 5 and retry each time. The sixth failure reaches 6 and is
                    // rethrown, so there are at most six attempts.
                    if (attemptsCounter > NBR_OF_TENTATIVE)
                        throw;
                    continue;
                }
            }
        }

        /// <summary>
        /// Forwards a copy of the request, carrying its LastModificationSequence, to the given
        /// server. An ApplicationException takes that server offline in the balancer, and the
        /// method then returns null with sequence 0. Other exceptions reach DeltaSnapshot's retry
        /// handler.
        /// </summary>
        private byte[] DoDeltaSnapshot(IFrontEndDbAccess server, DeltaSnapshotRequest request, out long deltaDbLastSequence)
        {
            byte[] result = null;
            deltaDbLastSequence = 0;

            if (server != null)
            {
                try
                {
                    DeltaSnapshotRequest req = new DeltaSnapshotRequest(request, request.LastModificationSequence);
                    result = server.DeltaSnapshot(req, out deltaDbLastSequence);
                }
                catch (ApplicationException)
                {
                    balancer.GoOffline(server);
                }
            }
            return result;
        }
        
        /// <summary>
        /// Try to send a delta snapshot with respect to a max number of concurrent executions in the same machine
        /// </summary>
        /// <param name="request"></param>
        /// <param name="deltaDbLastSequence"></param>
        /// <returns></returns>
        private byte[] TryDeltaSnapshot(DeltaSnapshotRequest request, out long deltaDbLastSequence)
        {
            // The count check and increment happen together under the lock, so no more than
            // _maxConcurrentSnapshots requests get past this point at once. This early return sits
            // before the try block, so it does not reach the finally that decrements the counter.
            lock (_snapshotCountLock)
            {
                Trace.Trc(@"DeltaSnapshot requested. Alias={0}, Shop={1}, Till={2}, RequestsCount={3}"
                    , request.DbAlias, request.ShopCode, request.TillCode, _concurrentSnapshotRequestsCount);

                if (_concurrentSnapshotRequestsCount >= _maxConcurrentSnapshots)
                {
                    deltaDbLastSequence = 0;
                    return new byte[0];
                }
                _concurrentSnapshotRequestsCount++;
            }

            string dbAlias = request.DbAlias;
            string shopCode = request.ShopCode;
            string tillCode = request.TillCode;
            long lastModSequence = request.LastModificationSequence;

            GenericDbConnection con = null;
            GenericDbCommand cmd = null;
            SqliteConnection sqliteCon = null;
            try
            {
                // Open the connection
                con = new GenericDbConnection(dbAlias);
                con.Open();
                cmd = con.CreateCommand();

                // Find the till and shop
                cmd.CommandText = "SELECT * FROM shops WHERE code=" + SqlHelper.Quote(shopCode);
                // A missing shop raises ArgumentException. DeltaSnapshot does not retry it.
                DbShop shop = cmd.SelectRecord<DbShop>(); 
                if (shop == null)
                    throw new ArgumentException("Shop " + shopCode + " not found in database " + dbAlias + "!");
                String shopId = shop.ID.ToString();

                // Builds the comma list of enabled till ids, such as "5,8". It is used for the
                // sequence query and for the :TillID placeholder.
                cmd.CommandText = "SELECT id FROM tills WHERE enabled=1 AND shop_id=" + shopId;
                String tillIdSQL = "";
                foreach (DataRow tillRow in cmd.ExecuteDataTable().Rows)
                {
                    tillIdSQL += tillRow[0] + ",";
                }
                if (tillIdSQL.Length == 0)
                    throw new ArgumentException("No till is enabled for shop " + shopCode);

                tillIdSQL = tillIdSQL.Substring(0, tillIdSQL.Length - 1); //remove comma

                cmd.CommandText = "SELECT MAX(modification_sequence) FROM ad_delta_modification_log";
                long upperSequence = SafeConvert.ToInt64(cmd.ExecuteScalar());

                // lowerSequence is the lowest sequence reached by any enabled till of the shop.
                // The request's own value overrides it when they differ. With DB 120 and till 100,
                // changes after 100 are sent.
                cmd.CommandText = "SELECT MIN(modification_sequence) FROM ad_delta_till_sequences WHERE till_id IN(" + tillIdSQL + ")";
                long lowerSequence = SafeConvert.ToInt64(cmd.ExecuteScalar());
                if (lowerSequence != lastModSequence)
                {
                    Trace.Trc("Warning, till modification sequence not aligned. Till={0}, DB={1}", lastModSequence, lowerSequence);
                    lowerSequence = lastModSequence;
                }

                // Nothing to transfer, stop now
                if (upperSequence == lowerSequence)
                {
                    Trace.Trc("DeltaSnapshot skipped, no change occurred");
                    deltaDbLastSequence = 0;
                    return new byte[0];
                }

                String visibilitySet = VisibilityRetriever.CreateVisibilityTable(null, cmd, shopId);

                DateTime startTime = DateTime.Now;

                // Create the file to store deltadb in the temporary data directory
                String tempFile = "";
                // 07.07.2009   Try several filenames if an exception is encountered (it seems like the delete doesn't always work instantly)
                for (int fileNameIndex = 0; fileNameIndex < 200; fileNameIndex++)
                {
                    tempFile = String.Format(@"{0}\DeltaDB_S{1}_C{2}_{3}.sqlite", TemporaryDataDirectory, shopCode, tillCode, fileNameIndex);
                    if (!IsInsideDirectory(TemporaryDataDirectory, tempFile))
                        throw new ArgumentException("Invalid shop or till code for delta snapshot file: shop " + shopCode + ", till " + tillCode);
                    try
                    {
                        if (File.Exists(tempFile))
                            File.Delete(tempFile);
                        break;
                    }
                    catch { }
                }
                Trace.Trc("Creating Delta local database file {0}", tempFile);
                sqliteCon = new SqliteConnection("Data Source=" + tempFile + ";Synchronous=Off;Create=true", true);
                sqliteCon.Open();

                // Send delta records in a separate SQLITE data base
                // Clone query results from AmberDB into SQLITE database

                // Retrieve parameters
                int maxRecords = 10000;
                byte behaviorIfMaxExceeded = 0;
                cmd.CommandText = "SELECT * FROM ad_delta_parameters";
                foreach (DataRow row in cmd.ExecuteDataTable().Rows)
                {
                    maxRecords = Convert.ToInt32(row["max_delta_records"]);
                    behaviorIfMaxExceeded = Convert.ToByte(row["full_db_refresh_behavior"]);
                }

                int numberOfRecords = 0;
                SnapshotDynamicFilters filters = new SnapshotDynamicFilters(request.Filters);
                cmd.CommandText = "SELECT * FROM ad_delta_tables";
                // Each row of ad_delta_tables names a table and an optional query. Without a
                // query, the default selects the table's rows that have non-delete log entries
                // after :LastModification.
                foreach (DataRow row in cmd.ExecuteDataTable().Rows)
                {
                    string tableName = row["table_name"].ToString();
                    String selectSql = row["select_sql"].ToString();
                    string additionalQueryClause = row.Table.Columns.Contains("additional_query_clause") ? row["additional_query_clause"].ToString() : string.Empty;
                    if (selectSql == "")
                        selectSql = String.Format("SELECT {0}.* FROM ad_delta_modification_log delta JOIN {0} ON {0}.id=delta.record_id WHERE delta.table_name = '{0}' AND delta.is_delete = 0 AND delta.modification_sequence > :LastModification", tableName);

                    string partialLocalDbArticlesFilter;
                    string partialLocalDbCustomersFilter;
                    // The filters are recomputed for every table, using today's date as the
                    // cut-off base. They are inserted before the :ShopID replacement because the
                    // articles fragment contains :ShopID itself.
                    GetPartialLocalDbFilters(cmd, shop, DateTime.Today, out partialLocalDbArticlesFilter, out partialLocalDbCustomersFilter);
                    selectSql = selectSql.Replace(":PartialLocalDBArticlesFilter", partialLocalDbArticlesFilter);
                    selectSql = selectSql.Replace(":PartialLocalDBCustomersFilter", partialLocalDbCustomersFilter);

                    SqlHelper.SubstituteVisibilityList(ref selectSql, visibilitySet);
                    // :TillID becomes the whole comma list, so queries should use it inside an IN
                    // (...) clause.
                    selectSql = selectSql.Replace(":TillID", tillIdSQL);
                    selectSql = selectSql.Replace(":ShopID", shopId);
                    selectSql = selectSql.Replace(":LastModification", lowerSequence.ToString());

                    // The optional additional clause from ad_delta_tables is attached through
                    // SqlParser, whose ToString gives the final query.
                    SqlParser sqlParser = new SqlParser(selectSql);
                    if (!string.IsNullOrEmpty(additionalQueryClause))
                        sqlParser.AdditionalQueryClauses.Add(additionalQueryClause);
                    RequestTableSnapshotData userTableRequestData = new RequestTableSnapshotData(sqlParser.ToString()) { TableName = tableName };

                    // CopyTable writes the rows into the SQLite file under tableName and returns
                    // their count. The limit is checked only after each copy, so the total can
                    // pass maxRecords by one table's rows. With max 10000, 9000 then 2500 gives
                    // 11500 and stops.
                    numberOfRecords += CopyTable(con, sqliteCon, userTableRequestData, filters.GetDynamicFilter(userTableRequestData.TableName), false);
                    if (numberOfRecords > maxRecords)
                        break;

                    // Copy deleted records
                    // No additional filtering on delta So for now, we don't remove anything
                    // if we need to, it's easy to add "q2.table_name = 'TableName"
                    selectSql = String.Format(@"SELECT delta.record_id FROM ad_delta_modification_log delta WHERE delta.table_name = '{0}' AND delta.is_delete = 1 AND delta.modification_sequence > {1}", tableName, lowerSequence);
                    userTableRequestData = new RequestTableSnapshotData(selectSql) { TableName = "DEL_" + tableName };

                    numberOfRecords += CopyTable(con, sqliteCon, userTableRequestData, filters.GetDynamicFilter(userTableRequestData.TableName), false);
                    if (numberOfRecords > maxRecords)
                        break;
                }


                // 09.09.2010   To solve the issue of operator records that are only sent because of refreshed visibilities, visibilities are stored in operators.
                //              At a later point in time, all visibilities are recomputed and set on all changed operators.
                if (TableExists(sqliteCon, "operators"))
                {
                    UpdateVisibilitiesInOperatorsTable(dbAlias, sqliteCon);
                }

                // Transmit the change range to the client
                Microsoft.Data.Sqlite.SqliteCommand sqliteCmd = sqliteCon.CreateCommand();
                // The file gets a one-row table holding the sequence range it covers, from
                // lowerSequence to upperSequence.
                sqliteCmd.CommandText = "CREATE TABLE ad_delta_modification_log (first_delta_sequence LONGINT, last_delta_sequence LONGINT)";
                sqliteCmd.ExecuteNonQuery();
                sqliteCmd.CommandText = String.Format("INSERT INTO ad_delta_modification_log VALUES ({0},{1})", lowerSequence, upperSequence);
                sqliteCmd.ExecuteNonQuery();
                sqliteCmd.Dispose();

                // Closing before compression lets the file be read in full. Clearing the reference
                // stops the finally block from closing it a second time.
                sqliteCon.Close();
                sqliteCon = null;

                // OK
                if (numberOfRecords > maxRecords)
                {
                    Trace.Trc("Delta snapshot stopped: maximum number of records {0} exceeded. Alias={1}, Shop={2}, Till={3}",
                        maxRecords, dbAlias, shopCode, tillCode);

                    byte[] resultArray= new byte[1] { behaviorIfMaxExceeded };
                    deltaDbLastSequence = 0;
                    return resultArray;
                }

                // Return snapshot
                // Deflate the result
                byte[] result = CompressionHelper.GZipFileToArray(tempFile, 0, Int32.MaxValue);

                // Print statistics
                FileInfo fileInfo = new FileInfo(tempFile);
                // The file length is the uncompressed size. Both sizes are logged in whole
                // kilobytes by integer division.
                long decompressedSize = fileInfo.Length;
                TimeSpan ts = DateTime.Now - startTime;
                Trace.Trc("Delta snapshot completed. Alias={0}, Shop={1}, Till={2}", dbAlias, shopCode, tillCode);
                Trace.Trc("Records transferred={0} from sequence{1} to {2}, Expanded size={3}k, Compressed size={4}k",
                    numberOfRecords, lowerSequence, upperSequence, decompressedSize / 1024, result.Length / 1024);
                Trace.Trc("Created in {0:##0.0} seconds", ts.TotalSeconds);

                // Returning upperSequence gives the caller the point from which the next delta
                // starts.
                deltaDbLastSequence = upperSequence;

                // Flush result
                return result;
            }
            catch (Exception exc)
            {
                // The finally block runs on every path after the increment, including the
                // no-change and over-limit returns. It decrements the shared counter exactly once
                // per admitted request.
                Trace.LogException(exc, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                if (con != null)
                    con.Close();
                if (sqliteCon != null)
                    sqliteCon.Close();
                lock (_snapshotCountLock)
                {
                    _concurrentSnapshotRequestsCount--;
                }
            }
        }

        private static bool IsInsideDirectory(string directory, string path)
        {
            // A separator is appended so a sibling such as "Temp2" does not match the base "Temp";
            // the comparison ignores case. Backslashes are taken as the system's separator (under
            // Mono's MONO_IOMAP the file of "Temp\x" lies in Temp, while GetFullPath keeps the name).
            string baseDir = Path.GetFullPath((directory ?? "").TrimEnd('\\', '/') + Path.DirectorySeparatorChar);
            // With base "C:\Temp" and path "C:\Temp\..\Win\x", GetFullPath resolves the path to
            // "C:\Win\x". That does not start with "C:\Temp\", so the method returns false.
            return Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar)).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Import user tables from a file</summary>
        /// <param name="dbAlias"></param>
        /// <param name="directory"></param>
        /// <param name="localTableSnapshotData">Receives the user table definitions</param>
        public void AddUserTables(string dbAlias, string directory, Dictionary<KeyValuePair<String, String>, TableSnapshotData> localTableSnapshotData)
        {
            // Loads every "<alias>UserTables*.xml" file in the directory into
            // localTableSnapshotData, keyed by alias and lowercase table name. A later file or
            // node with the same key replaces the earlier entry.
            string filename = string.Format(@"{0}UserTables*.xml", dbAlias);

            // This call sits outside the try, so a missing directory raises to the caller rather
            // than being logged.
            string[] fileList = Directory.GetFiles(directory, filename);

            foreach (String file in fileList)
            {
                Trace.TrcFull("Loading user tables from file {0}", file);
                // A failing table node stops the rest of its file. Entries stored before the
                // failure stay in the dictionary.
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(file);

                    // Parse all user tables
                    foreach (XmlNode node in doc.SelectNodes("/user-tables/table"))
                    {
                        UserTableData userTableData;
                        ParseUserTableNode(node, out userTableData);

                        // Mono structure for all active user tables DEPENDING OF ALIAS
                        TableSnapshotData tableSnapshotData = new TableSnapshotData(userTableData);
                        XmlNode nameNode = node.SelectSingleNode("name");
                        if (nameNode != null)
                        {
                            tableSnapshotData.TableName = nameNode.InnerText.ToLower();
                        }

                        // Add fallbacks
                        foreach (XmlNode fallbackNode in node.SelectNodes("fallback"))
                        {
                            // A bad fallback is logged and skipped without dropping the table or
                            // its other fallbacks.
                            try
                            {
                                ParseUserTableNode(fallbackNode, out userTableData);
                                tableSnapshotData.AddConfiguration(userTableData);
                            }
                            catch (Exception ex)
                            {
                                Trace.LogException(ex, string.Format("Error encountered parsing fallbacks for user table {0}, trying to continue", node.Name), false);
                            }
                        }

                        KeyValuePair<string, string> keyAlias = new KeyValuePair<string, string>(dbAlias, tableSnapshotData.TableName);
                        localTableSnapshotData[keyAlias] = tableSnapshotData;
                    }
                }
                catch(Exception exc)
                {
                    Trace.LogException(exc, "Error loading user table file " + file, false);
                }    
            }

        }

        /// <summary>
        /// Builds a UserTableData from a table or fallback node. The name element is optional and
        /// stays null when absent. The query element is required. userTableData remains null
        /// whenever an exception is thrown.
        /// </summary>
        private void ParseUserTableNode(XmlNode configurationNode, out UserTableData userTableData)
        {
            userTableData = null;
            List<string> indexStatements = new List<string>();
            List<AdditionalQueryClause> additionalQueryClauses = new List<AdditionalQueryClause>();
            string name = null;

            XmlNode nameNode = configurationNode.SelectSingleNode("name");
            if (nameNode != null)
            {
                name = nameNode.InnerText;
            }

            XmlNode queryNode = configurationNode.SelectSingleNode("query");
            if (queryNode == null)
                throw new Exception("Query is not defined");

            // Each query line is trimmed and the lines are rejoined with "\n". "  SELECT a\r\n
            // FROM t " becomes "SELECT a\nFROM t", since Trim also removes the carriage return.
            string[] linesInQuery = queryNode.InnerText.Trim().Split('\n');
            for(int index=0; index<linesInQuery.Length; index++)
            {
                linesInQuery[index] = linesInQuery[index].Trim() ;
            }
            String selectSql = String.Join("\n", linesInQuery);
            foreach (XmlNode node in configurationNode.SelectNodes("index"))
            {
                indexStatements.Add(node.InnerText);
            }
            foreach (XmlNode node in configurationNode.SelectNodes("additional-query-clause"))
            {
                // Every additional-query-clause needs a db-type attribute. It is parsed
                // case-insensitively, so "oracle" maps to ProviderType.Oracle, and unknown names
                // raise.
                if (node.Attributes == null || node.Attributes["db-type"] == null)
                    throw new Exception("db-type not defined for tag additional-query-clause");
                ProviderType dbType;
                if (!Enum.TryParse(node.Attributes["db-type"].InnerText, true, out dbType))
                    throw new Exception(String.Format("Invalid value '{0}' for tag db-type", node.Attributes["db-type"].InnerText));
                additionalQueryClauses.Add(new AdditionalQueryClause(node.InnerText, dbType));
            }
            
            // Create the data structure
            userTableData = new UserTableData(name, selectSql, indexStatements, additionalQueryClauses);
        }        

        /// <summary>
        /// Checks the user_tables catalog for the upper-cased name, and returns false at once for a
        /// null or empty alias. A null scalar is retried after 100 ms while attempts is below 5. A
        /// fifth null falls through to the conversion. Exceptions share the same counter and are
        /// rethrown on the sixth failure. The finally block closes the command on every pass,
        /// including those that continue.
        /// </summary>
        public bool TableExists(string dbAlias, string tableName)
        {
            if (string.IsNullOrEmpty(dbAlias))
                return false;

            GenericDbCommand cmd = null;
            int attempts = 1;

            while (true)
            {
                try
                {
                    cmd = CreateCommand(dbAlias);
                    cmd.CommandText = "SELECT COUNT(*) FROM user_tables WHERE table_name=" + SqlHelper.Quote(tableName.ToUpper());
                    var result = cmd.ExecuteScalar();
                    if (result == null && attempts < 5)
                    {
                        Trace.Trc("ExecuteScalar Return NULL !!! {0} Retry {1}", cmd.CommandText, attempts);
                        Thread.Sleep(100);
                        attempts++;
                        continue;
                    }
                    return (SafeConvert.ToInt32(result) >0);
                }
                catch (Exception exc)
                {
                    Thread.Sleep(100);
                    if (attempts > 5)
                    {
                        Trace.LogException(exc, "Database alias: " + dbAlias, false);
                        throw;
                    }
                    attempts++;
                    continue;
                }
                finally
                {
                    CloseCommand(cmd);
                }
            }
        }

        /// <summary>
        /// Both the type and the name are upper-cased, so the lookup in sqlite_master ignores case.
        /// </summary>
        private bool TableExists(SqliteConnection con, string tableName)
        {
            using (IDbCommand cmd = con.CreateCommand())
            {
                cmd.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE UPPER(type) = 'TABLE' AND UPPER(name) = " + SqlHelper.Quote(tableName.ToUpper());
                return (SafeConvert.ToInt32(cmd.ExecuteScalar()) > 0);
            }
        }

        /// <summary>
        /// This overload reuses the caller's command and overwrites its CommandText, so callers
        /// must set their next query again. It makes no retries.
        /// </summary>
        private bool TableExists(GenericDbCommand cmd, string tableName)
        {
            cmd.CommandText = "SELECT COUNT(*) FROM user_tables WHERE table_name=" + SqlHelper.Quote(tableName.ToUpper());
            return (SafeConvert.ToInt32(cmd.ExecuteScalar()) > 0);
        }

        /// <summary>
        /// Finds or creates a credit card record. cardNumber is reduced to its first two characters
        /// plus "*", so "4111..." becomes "41*". A null or shorter value becomes "xxx". Quotes are
        /// doubled for the LIKE search. IsSameCard then confirms a match among the candidates.
        /// </summary>
        public DbCreditCard CreateCreditCard(string dbAlias, String cardIdentifier, String cardNumber)
        {
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);

                // Check if exists
                if (cardNumber != null && cardNumber.Length >= 2)
                {
                    cardNumber = cardNumber.Substring(0, 2) + "*";
                }
                else
                {
                    cardNumber = "xxx";
                }
                cmd.CommandText = String.Format("SELECT * FROM credit_cards WHERE card_name_ident LIKE '%{0}%' OR card_number_ident LIKE '%{1}%'",
                    (cardIdentifier ?? "").Replace("'", "''"), cardNumber.Replace("'", "''"));
                // In LIKE, "*" has no special meaning, so "%41*%" only matches identifiers that
                // contain the text "41*".
                DbCreditCard[] creditCards = cmd.SelectRecordArray<DbCreditCard>();

                // 04.03.2008       Hard-coded added check, some creditcard have ` and some '
                if (creditCards != null)
                {
                    foreach (DbCreditCard creditCard in creditCards)
                    {
                        if (creditCard.IsSameCard(cardIdentifier,cardNumber))
                        {
                            // Automatically created already, return it
                            Trace.Trc("Credit card record found in central DB.");
                            return creditCard;
                        }
                    }
                }


                Trace.Trc("Create credit card in central DB. Card Identifier : {0}, Card Number : {1}", cardIdentifier, cardNumber);
                
                // Determine the next code
                cmd.CommandText = "SELECT COALESCE(MAX(code),0)+1 FROM credit_cards";
                // On an empty table COALESCE yields 0, so the first card gets code 1.
                int nextCode = Convert.ToInt32(cmd.ExecuteScalar());

                // Create the record
                if (cardIdentifier != "")
                {
                    // When an identifier is given, the stored number identifier is cleared, so
                    // only one of the two is saved.
                    cardNumber = "";
                }

                String description = cardIdentifier;
                if (description == "")
                {
                    description = "Created automatically";
                }
                // The transaction covers only the id allocation and the insert. The code was
                // computed before it began.
                cmd.Transaction = cmd.Connection.BeginTransaction();
                int nextID = cmd.Connection.SelectNextval(cmd.Transaction, "credit_cards");
                String sql =
                    String.Format(
                        "INSERT INTO credit_cards(id,code,description,card_name_ident,card_number_ident, manual_authorization, is_debit_card, visibility_criteria_id)" +
                        "VALUES({0},{1},{2},{3},{4}, 0, 0, {5})",
                        nextID,
                        nextCode,
                        SqlHelper.Quote(description),
                        SqlHelper.Quote(cardIdentifier),
                        SqlHelper.Quote(cardNumber),
                        GetFullVisibilityID(dbAlias));
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                cmd.Transaction.Commit();


                // The new row is read back by its id after commit and returned.
                return cmd.SelectRecord<DbCreditCard>("SELECT * FROM credit_cards WHERE id=" + nextID);

            }
            catch (Exception exc)
            {
                Trace.LogException(exc, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// 02.06.2015 Increment the last order number of a the given production center database to the next value, returning it. 
        /// If the next value is greater than the max value, it ist reset to 0. Thread safe in the amber db.
        /// </summary>
        /// <param name="dbAlias"></param>
        /// <param name="productionCenterID"></param>
        /// <returns></returns>
        public string IncrementProductionCenterOrderNum(string dbAlias, int productionCenterID)
        {
            // Providers other than the four listed fall through the switch and return "0" without
            // touching the table.
            int nextOrderNum = 0;
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                switch (cmd.Connection.Provider)
                {
                    case ProviderType.Oracle:
                    case ProviderType.DB2:
                    case ProviderType.Postgres:
                        // FOR UPDATE locks the row inside the transaction until commit. The value
                        // read is last+1, and the update stores the same value or wraps to 0. With
                        // last 98 and max 99, it returns 99 and stores 0, and the next call
                        // returns 1.
                        cmd.Transaction = cmd.Connection.BeginTransaction();
                        cmd.CommandText = "SELECT last_order_num+1 next_order_num FROM production_centers WHERE id=" + productionCenterID + " FOR UPDATE";
                        nextOrderNum = Convert.ToInt32(cmd.ExecuteScalar());
                        cmd.CommandText = "UPDATE production_centers SET last_order_num=(CASE WHEN last_order_num+1 < max_order_num THEN last_order_num+1 ELSE 0 END) "
                            + " WHERE id=" + productionCenterID;
                        cmd.ExecuteNonQuery();
                        cmd.Transaction.Commit();
                        break;
                    case ProviderType.SqlServer:
                        // Both statements run as one batch. The select returns the stored value,
                        // except that a wrapped 0 is reported as max_order_num. So last 98 with
                        // max 99 also returns 99 and stores 0.
                        cmd.CommandText = String.Format(
"UPDATE production_centers SET last_order_num =(CASE WHEN last_order_num+1 < max_order_num THEN last_order_num+1 ELSE 0 END) "
+ " WHERE id={0}\n"
+ "SELECT CASE WHEN last_order_num=0 THEN max_order_num ELSE last_order_num END FROM production_centers WHERE id={0}", productionCenterID);
                        nextOrderNum = Convert.ToInt32(cmd.ExecuteScalar());
                        break;
                }
                return nextOrderNum.ToString(); 
            }
            catch (Exception exc)
            {
                Trace.LogException(exc, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }

        }

        public void LogoutOperator(string dbAlias, int tillID)
        {
            Trace.Trc(@"LogoutOperator. Alias={0}, TillID={1}", dbAlias, tillID);
            // Removes every active-operator row for the till.
            ExecuteNonQuery(dbAlias, "DELETE FROM ad_active_operators WHERE till_id=" + tillID);
        }

        public void LoginOperator(string dbAlias, int operatorID, int tillID, DateTime timestamp)
        {
            Trace.Trc("LoginOperator. Alias={0}, OperatorID={1}, TillID={2}", dbAlias, operatorID, tillID);
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                // The delete followed by the insert leaves only the newest login for the till. The
                // login time and the last refresh both start at timestamp.
                cmd.CommandText = "DELETE FROM ad_active_operators WHERE till_id=" + tillID;
                cmd.ExecuteNonQuery();
                cmd.CommandText = String.Format(@"INSERT INTO ad_active_operators(operator_id,till_id,login_time,last_refresh)VALUES({0},{1},{2},{2})", operatorID, tillID, SqlHelper.TO_DATE(timestamp, false));
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                Trace.LogException(exc, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Opens a command for the alias, delegates to the command-based overload and always closes
        /// the command. pricesArray is set only when that call succeeds, and failures are logged
        /// and rethrown.
        /// </summary>
        public void GetPricesByArticleID(string dbAlias, int articleID, int priceLevelID, int shopID, string visibilityList, DateTime currentBookkeepingDate, decimal roundFactor, out DbPrice[] pricesArray)
        {
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                pricesArray = GetPricesByArticleID(cmd, articleID, priceLevelID, shopID, visibilityList, currentBookkeepingDate, roundFactor);
            }
            catch (Exception exc)
            {
                Trace.LogException(exc, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

    }
}
