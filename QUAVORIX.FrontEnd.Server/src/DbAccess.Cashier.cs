/*
 * Implements the cashier-side database work: reading and saving shifts (rows in closings) with
 * their drawer counts, holding and recalling suspended customer carts, listing failed card loads,
 * storing compressed log files, and clearing or retrying queued records. Most public methods open
 * a command with CreateCommand, run SQL built with string.Format, and close the command in a
 * finally block, and many also log any exception with the alias before rethrowing it. Shift reads
 * go through GetShifts or GetNotCountedShifts, which then call SelectShiftDrawerCounts on each
 * shift. Shift writes go through InsertShift or UpdateShift, which resolve the row with
 * GetClosingID and then call UpdateDrawerCountData to replace the child rows inside the caller's
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using Stopwatch = System.Diagnostics.Stopwatch;

namespace QUAVORIX.FrontEnd.Server
{
    #region Cashier method implementations
    public partial class DbAccess
    {        
        #region Shift methods

        /// <summary>
        /// Loads the shop's closings and returns them sorted by DbShift's own ordering. Before
        /// returning, it writes closing dates for older open shifts that a newer matching shift has
        /// superseded, and it attaches drawer counts to every shift. The result holds shifts that
        /// are open, shifts closed after the cutoff of GetClosedShiftsMaxDays days before today,
        /// and shifts whose closing date equals the latest level-1 closing of a closing with no
        /// operator.
        /// </summary>
        public void GetShifts(string dbAlias, int shopID, int tillID, DbShift.ClosingType primaryClosingType, out DbShift[] closings)
        {
            Trace.Trc("GetShifts Alias={0}, ShopID={1}, TillID={2}", dbAlias, shopID, tillID);
            GenericDbCommand cmd = null;

            // A tillID of zero or less turns off the till filter, and "1=1" keeps the SQL valid.
            // For example, InsertShift passes -1 here to get every till in the shop.
            string whereTillId = tillID > 0 ? string.Format("till_id={0}", tillID) : "1=1";
            // Rows with a NULL till_id or shop_id match every till and shop. The cutoff is
            // midnight-based: with a value of 7 on the 10th, only closings after midnight of the
            // 3rd pass the date test. Newest openings come first, which the loop below relies on.
            string sql = string.Format("SELECT * FROM closings WHERE (  closing_date IS NULL  OR (closing_date IS NOT NULL AND closing_date > {0})  OR (closing_date = (SELECT MAX(closing_date) FROM closings WHERE closing_level=1 AND {1} AND operator_id IS NULL))  ) AND ({1} OR till_id IS NULL) AND (shop_id={2} OR shop_id IS NULL) ORDER BY opening_date DESC",
                                                SqlHelper.TO_DATE(DateTime.Today.AddDays(-GetClosedShiftsMaxDays(dbAlias)), false), whereTillId, shopID);
            try
            {
                cmd = CreateCommand(dbAlias);
                closings = cmd.SelectRecordArray<DbShift>(sql);

                //A shift may become closed when a new shift is added. The method updates the closing times according to the new shift list
                for (int i = 0; i < closings.Length; i++)
                {
                    DbShift shift = closings[i];
                    // Because rows are sorted by opening_date DESC, each closings[j] opened no
                    // later than closings[i]. For example, if two matching open shifts opened at
                    // 10:00 (i) and 08:00 (j), the 08:00 shift gets ClosingDate 10:00 and
                    // is_fake_closing_date is set to 0.
                    for (int j = i + 1; j < closings.Length; j++)
                    {
                        DbShift checkedShift = closings[j];
                        if (checkedShift.Open && checkedShift.Type == shift.Type && checkedShift.Level == shift.Level && checkedShift.TillID == shift.TillID
                            && checkedShift.OperatorID == shift.OperatorID)
                        {
                            // The in-memory object is changed too, so the returned array agrees
                            // with the row just updated.
                            checkedShift.ClosingDate = shift.OpeningDate;
                            cmd.CommandText = string.Format("UPDATE closings SET closing_date={0}, is_fake_closing_date = 0 WHERE id={1}", SqlHelper.TO_DATE(checkedShift.ClosingDate, false), checkedShift.ID);
                            // These updates run on cmd with no transaction set, so each one is
                            // written as soon as it executes.
                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                foreach (DbShift shift in closings)
                {
                    // Each shift costs up to three more queries here: its counts, their items and
                    // the items' currency details.
                    SelectShiftDrawerCounts(cmd, shift);
                }
            }
            finally
            {
                CloseCommand(cmd);
            }
            // Sorting happens after the command is closed. It replaces the opening_date DESC order
            // with whatever comparison DbShift defines.
            Array.Sort(closings);
        }

        /// <summary>
        /// Loads drawer counts in three levels: counts by closing id, items by count ids, then
        /// currency details by item ids. Each level is indexed by its parent id in a dictionary,
        /// and the children are then attached to their parents. Both item lists are cleared first,
        /// so calling this again does not duplicate items. InitialDrawerCount and FinalDrawerCount
        /// are only assigned here, never reset to null.
        /// </summary>
        private void SelectShiftDrawerCounts(GenericDbCommand cmd, DbShift shift)
        {
            shift.InitialDrawerCountItems.Clear();
            shift.FinalDrawerCountItems.Clear();
            Dictionary<int, DbDrawerCount> drawerCounts = new Dictionary<int, DbDrawerCount>();
            Dictionary<int, List<DbDrawerCountItem>> drawerCountItems = new Dictionary<int, List<DbDrawerCountItem>>();
            Dictionary<int, List<DbDrawerCountItemsCurrencies>> drawerCountItemsCurr = new Dictionary<int, List<DbDrawerCountItemsCurrencies>>();
            var dcrs = cmd.SelectRecordArray<DbDrawerCount>("SELECT * FROM drawer_counts WHERE closing_id=" + shift.ID);
            if (dcrs != null)
            {
                StringCollection dcIDs = new StringCollection();
                foreach (DbDrawerCount dc in dcrs)
                {
                    // Dictionary.Add throws if two count rows carry the same ID.
                    drawerCounts.Add(dc.ID, dc);
                    dcIDs.Add(dc.ID.ToString());
                }
                // GetFilterList adds a filter on drawer_count_id from the collected ids. The
                // "WHERE 1=1" prefix lets that fragment be appended without a separate WHERE.
                var recs = cmd.SelectRecordArray<DbDrawerCountItem>("SELECT * FROM drawer_count_items WHERE 1=1 " + SqlHelper.GetFilterList(dcIDs, "drawer_count_id"));
                StringCollection dciIDs = new StringCollection();
                if (recs != null)
                {
                    foreach (DbDrawerCountItem curr in recs)
                    {
                        if (!drawerCountItems.ContainsKey(curr.DrawerCountID))
                        {
                            drawerCountItems.Add(curr.DrawerCountID, new List<DbDrawerCountItem>());
                        }
                        drawerCountItems[curr.DrawerCountID].Add(curr);
                        // The item ids collected here feed the filter for the currency-detail
                        // query.
                        dciIDs.Add(curr.ID.ToString());
                    }
                }

                var itemCurrencies = cmd.SelectRecordArray<DbDrawerCountItemsCurrencies>("SELECT * FROM drawer_count_items_curr WHERE 1=1 " + SqlHelper.GetFilterList(dciIDs, "drawer_count_items_id"));
                if (itemCurrencies != null)
                {
                    foreach (DbDrawerCountItemsCurrencies curr in itemCurrencies)
                    {
                        if (!drawerCountItemsCurr.ContainsKey(curr.DrawerCountItemID))
                        {
                            drawerCountItemsCurr.Add(curr.DrawerCountItemID, new List<DbDrawerCountItemsCurrencies>());
                        }
                        drawerCountItemsCurr[curr.DrawerCountItemID].Add(curr);
                    }
                }

                // If several counts share the same IsInitDrawerCount flag, the last one the
                // dictionary yields stays on the shift.
                foreach (DbDrawerCount drawerCount in drawerCounts.Values)
                {
                    if (drawerCount.IsInitDrawerCount)
                    {
                        shift.InitialDrawerCount = drawerCount;
                    }
                    else
                    {
                        shift.FinalDrawerCount = drawerCount;
                    }
                    if (drawerCountItems.ContainsKey(drawerCount.ID))
                    {
                        foreach (DbDrawerCountItem curr in drawerCountItems[drawerCount.ID])
                        {
                            if (drawerCountItemsCurr.ContainsKey(curr.ID))
                            {
                                foreach (DbDrawerCountItemsCurrencies e in drawerCountItemsCurr[curr.ID])
                                {
                                    curr.CurrenciesDetails.Add(e);
                                }
                            }
                            // The current count was assigned just above, so each item lands in the
                            // list whose count has its own DrawerCountID. An item of an initial
                            // count fails the final-count test, and the reverse holds too.
                            if (shift.InitialDrawerCount != null)
                            {
                                if (curr.DrawerCountID == shift.InitialDrawerCount.ID)
                                {
                                    shift.InitialDrawerCountItems.Add(curr);
                                }
                            }
                            if (shift.FinalDrawerCount != null)
                            {
                                if (curr.DrawerCountID == shift.FinalDrawerCount.ID)
                                {
                                    shift.FinalDrawerCountItems.Add(curr);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns closings at the given level in the shop that have a real (not fake) closing date
        /// after the cutoff and no final drawer count. The LEFT JOIN with is_init_drawer_count=0
        /// and dc.id IS NULL keeps only closings without one. Results are ordered oldest opening
        /// first, and each gets its drawer counts attached. The cutoff uses DateTime.Now, so it
        /// keeps the time of day: with 3 days at 15:30 on the 10th, it is 15:30 on the 7th.
        /// </summary>
        public DbShift[] GetNotCountedShifts(string dbAlias, DbShift.ShiftLevel level, int operatorID, int shopID)
        {
            string sql = string.Format(@"SELECT c.* FROM closings c LEFT OUTER JOIN drawer_counts dc ON (dc.closing_id=c.id AND dc.is_init_drawer_count=0) WHERE dc.id IS NULL AND shop_id={0} AND closing_date > {2} AND is_fake_closing_date = 0 AND closing_level={1} ", shopID, (int)level, SqlHelper.TO_DATE(DateTime.Now.AddDays(-GetClosedShiftsMaxDays(dbAlias)), false));
            // An operatorID of 0 means shifts of every operator. The format string ends with a
            // space, so the appended AND stays separated.
            if (operatorID != 0)
            {
                sql += "AND c.operator_id=" + operatorID;
            }
            sql += " ORDER BY opening_date";
            DbShift[] shifts;
            GenericDbCommand cmd = null;

            try
            {
                cmd = CreateCommand(dbAlias);
                shifts = cmd.SelectRecordArray<DbShift>(sql);

                foreach (DbShift shift in shifts)
                {
                    SelectShiftDrawerCounts(cmd, shift);
                }
            }
            finally
            {
                CloseCommand(cmd);
            }
            return shifts;
        }

        /// <summary>
        /// Fills shift.ID only when it is 0, and returns whether the shift now has an ID. It
        /// matches on opening date, level, till and operator. COALESCE maps NULL till_id and
        /// operator_id to 0, so a shift with TillID 0 finds a row stored with NULL. The lookup goes
        /// through ExecuteScalar with the alias, not through any caller's command. When nothing
        /// matches, shift.ID stays 0.
        /// </summary>
        private bool GetClosingID(string dbAlias, DbShift shift)
        {
            //Opening date (closings.opening_date) is the most effective index
            if (shift.ID == 0)
            {
                Stopwatch sw = Stopwatch.StartNew();
                string sql = string.Format("SELECT id FROM closings WHERE opening_date={0} AND closing_level={1} AND COALESCE(till_id,0)={2} AND COALESCE(operator_id,0)={3}"
                                           , SqlHelper.TO_DATE(shift.OpeningDate, false), (int)shift.Level, shift.TillID, shift.OperatorID);
                object idObj = ExecuteScalar(dbAlias, sql);
                if (idObj != null)
                {
                    shift.ID = Convert.ToInt32(idObj);
                }
                Trace.TrcFull("Get closing ID {0} ms", sw.ElapsedMilliseconds);
            }

            return shift.ID != 0;
        }

        /// <summary>
        /// Saves a shift in one transaction on cmd. For ByOperator shifts it reloads the shop's
        /// operator shifts, lets DbShift.GetMergedShiftList merge the new one in, deletes loaded
        /// rows missing from the merged list, and then writes the result shift, which may differ
        /// from the one passed in or be null. For every other type it updates the existing row or
        /// inserts a new one, and always rewrites the drawer data.
        /// </summary>
        public void InsertShift(string dbAlias, ref DbShift shift, out bool openingDateUpdated)
        {
            openingDateUpdated = false;
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                cmd.Transaction = cmd.Connection.BeginTransaction();

                Stopwatch sw = Stopwatch.StartNew();

                if (shift.Type == DbShift.ClosingType.ByOperator)
                {
                    // The tillID of -1 loads every till of the shop. GetShifts creates its own
                    // command, so the closing dates it writes are not part of this transaction.
                    GetShifts(dbAlias, shift.ShopID, -1, DbShift.ClosingType.ByOperator, out DbShift[] shifts);
                    // GetMergedShiftList can replace shift through its out parameter and sets
                    // openingDateUpdated. When it returns false, nothing is written here and the
                    // transaction is committed empty.
                    if (DbShift.GetMergedShiftList(shifts, shift, true, IsEmptyDrawerCountDiscardable(cmd), out List<DbShift> mergedShifts, out shift, out openingDateUpdated))
                    {
                        // Every loaded shift starts out marked for deletion, and shifts that
                        // survive the merge are removed from this set below.
                        Dictionary<int, DbShift> toDelete = new Dictionary<int, DbShift>();
                        foreach (DbShift s in shifts)
                        {
                            toDelete.Add(s.ID, s);
                        }

                        if (shift != null)
                        {
                            //If <shift> was set, it has ID=0 and must overwite an existing row
                            shift.ID = 0;
                            // Looking up the ID again lets the result shift reuse an existing row
                            // with the same opening date, level, till and operator, instead of
                            // adding a second row.
                            GetClosingID(dbAlias, shift);
                        }

                        foreach (DbShift s in mergedShifts)
                        {
                            // Only merged shifts that already have a row (ID > 0) can be found in
                            // toDelete. Entries with ID 0 are new rows.
                            if (s.ID > 0)
                            {
                                //No need to delete this
                                toDelete.Remove(s.ID);
                            }
                        }

                        foreach (DbShift s in toDelete.Values)
                        {
                            // DeleteRecord is given the alias rather than cmd.
                            DeleteRecord(dbAlias, s);
                        }

                        //Insert or update the result shift
                        if (shift != null)
                        {
                            if (shift.ID > 0)
                            {
                                // UpdateDrawerCountData below writes shift.ID into child rows, so
                                // after InsertRecord the shift must carry its new ID.
                                cmd.UpdateRecord(shift, true, true);
                            }
                            else
                            {
                                cmd.InsertRecord(shift, true, true);
                            }
                            UpdateDrawerCountData(cmd, shift);
                        }
                    }
                }
                else
                {
                    // For shift types other than ByOperator there is no merging. The row found by
                    // opening date, level, till and operator is updated, and otherwise a new one
                    // is inserted.
                    if (GetClosingID(dbAlias, shift))
                    {
                        cmd.UpdateRecord(shift, true, true);
                    }
                    else
                    {
                        cmd.InsertRecord(shift, true, true);
                    }
                    UpdateDrawerCountData(cmd, shift);
                }

                // An exception anywhere above skips this commit. It is logged with the alias and
                // rethrown.
                cmd.Transaction.Commit();
                Trace.TrcFull("Transaction commit {0} ms", sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Reads the IsEmptyDrawerCountDiscardable setting from the system_parameters row with id
        /// 0, using the caller's command. Any failure while reading, including a missing row that
        /// leaves sysParams null, falls back to true and is logged. The value is passed to
        /// GetMergedShiftList.
        /// </summary>
        protected bool IsEmptyDrawerCountDiscardable(GenericDbCommand cmd)
        {
            bool emptyDrawerCountIsDummy;
            try
            {
                var sysParams = cmd.SelectRecord<DbSystemParameters>("SELECT * FROM system_parameters WHERE id = 0");
                emptyDrawerCountIsDummy = sysParams.IsEmptyDrawerCountDiscardable;
            }
            catch (Exception e)
            {
                emptyDrawerCountIsDummy = true;
                Trace.LogException(e, string.Format("Could not read value of system_parameters.{0}, applying default behaviour {1}", "empty_drawer_count_is_dummy", emptyDrawerCountIsDummy));
            }

            return emptyDrawerCountIsDummy;
        }

        /// <summary>
        /// Saves changes to a shift. A shift with no matching row is handed to InsertShift, which
        /// may merge it, replace it or set it to null through ref. If the shift still has an ID
        /// afterwards, the row is updated again and its drawer data rewritten in a second
        /// transaction. For example, a new operator shift merged into row 42 is written by
        /// InsertShift and then updated once more as row 42.
        /// </summary>
        public void UpdateShift(string dbAlias, ref DbShift shift, out bool openingDateUpdated)
        {
            Stopwatch sw = Stopwatch.StartNew();

            //First check if the closing is already in the DB
            GetClosingID(dbAlias, shift);

            if (shift.ID == 0)
            {
                //The shift did not yet exist. We avoid duplicated logic by calling InsertShift, because it decides whether to merge the shift.
                InsertShift(dbAlias, ref shift, out openingDateUpdated);
                Trace.TrcFull("Insert shift {0} ms", sw.ElapsedMilliseconds);
                sw.Restart();
                // Returns when the merge produced no shift or a shift without a row. In that case
                // openingDateUpdated keeps the value InsertShift gave it.
                if (shift == null || shift.ID == 0)
                {
                    return;
                }
            }
            else
            {
                // A shift that already exists is not merged, so its opening date is never changed
                // here.
                openingDateUpdated = false;
            }

            //Update existing closing
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                cmd.Transaction = cmd.Connection.BeginTransaction();
                // The row update and the drawer-data rewrite are committed together.
                cmd.UpdateRecord(shift, true, true);
                UpdateDrawerCountData(cmd, shift);
                cmd.Transaction.Commit();
                Trace.TrcFull("Update drawercount data {0} ms", sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Replaces all child data of a shift on the caller's command and transaction. It deletes
        /// the shift's drawer_counts rows, then inserts the initial and final counts with their
        /// items and currency details. Each child is inserted after its parent, so the parent's ID
        /// is already known when the child is linked. Finally it clears each extra shift table for
        /// this closing and inserts the extra records.
        /// </summary>
        private void UpdateDrawerCountData(GenericDbCommand cmd, DbShift shift)
        {
            Stopwatch sw = Stopwatch.StartNew();

            // Clearing leftover parameters (for example, from an earlier use of cmd) keeps them
            // from being sent with the plain SQL that follows.
            cmd.Parameters.Clear();
            // Deleting by closing_id removes both the initial and the final count at once, so
            // saving a shift twice does not leave two sets of counts.
            cmd.CommandText = string.Format("DELETE FROM drawer_counts WHERE closing_id={0}", shift.ID);
            cmd.ExecuteNonQuery();
            Trace.Trc("Delete drawer count data {0} ms, shift ID {1}", sw.ElapsedMilliseconds, shift.ID);
            sw.Restart();

            if (shift.InitialDrawerCount != null)
            {
                // The count gets the shift's ID before it is inserted. The items below then take
                // the count's ID as set by that insert.
                shift.InitialDrawerCount.ClosingID = shift.ID;
                cmd.InsertRecord(shift.InitialDrawerCount, true, true);
                Trace.Trc("Insert initial drawer count {0} ms, shift ID {1}", sw.ElapsedMilliseconds, shift.ID);
                sw.Restart();
                foreach (DbDrawerCountItem item in shift.InitialDrawerCountItems)
                {
                    item.DrawerCountID = shift.InitialDrawerCount.ID;
                    cmd.InsertRecord(item, true, true);
                    //if the drawer was counted using currency list
                    if (item.CurrenciesDetails != null)
                    {
                        foreach (var det in item.CurrenciesDetails)
                        {
                            // Each detail is linked to the ID that the item received from the
                            // InsertRecord call just above it.
                            det.DrawerCountItemID = item.ID;
                            cmd.InsertRecord(det, true, true);
                        }
                    }
                }
                Trace.TrcFull("Insert initial drawer count items {0} ms", sw.ElapsedMilliseconds);
            }
            if (shift.FinalDrawerCount != null)
            {
                // The stopwatch is restarted so the timing below covers only the final count.
                sw.Restart();
                shift.FinalDrawerCount.ClosingID = shift.ID;
                cmd.InsertRecord(shift.FinalDrawerCount, true, true);
                Trace.Trc("Insert final drawer count {0} ms, shift ID {1}", sw.ElapsedMilliseconds, shift.ID);
                sw.Restart();
                foreach (DbDrawerCountItem item in shift.FinalDrawerCountItems)
                {
                    // Final items are linked the same way as the initial ones, but to the final
                    // count's ID.
                    item.DrawerCountID = shift.FinalDrawerCount.ID;
                    cmd.InsertRecord(item, true, true);
                    //if the drawer was counted using currency list
                    if (item.CurrenciesDetails != null)
                    {
                        foreach (var det in item.CurrenciesDetails)
                        {
                            det.DrawerCountItemID = item.ID;
                            cmd.InsertRecord(det, true, true);
                        }
                    }
                }
                Trace.TrcFull("Insert final drawer count items {0} ms", sw.ElapsedMilliseconds);
            }
            sw.Restart();
            // Each extra table is cleared by closing_id before ExtraShiftRecords are inserted, so
            // saving again replaces those rows rather than adding to them.
            foreach (string tableName in shift.ExtraShiftTables)
            {
                cmd.CommandText = string.Format("DELETE FROM {0} WHERE closing_id={1}", tableName, shift.ID);
                cmd.ExecuteNonQuery();
            }
            Trace.TrcFull("Delete extra shift tables {0} ms", sw.ElapsedMilliseconds);
            sw.Restart();

            foreach (LocalDBClassBase record in shift.ExtraShiftRecords)
            {
                // The closing_id column is set through the record's indexer before insert, linking
                // every extra record to this shift.
                record["closing_id"] = shift.ID;
                cmd.InsertRecord(record, true, true);
            }
            Trace.TrcFull("Insert extra shift records {0} ms", sw.ElapsedMilliseconds);
        }

        /// <summary>
        /// Check if there are operators in a shift
        /// </summary>
        /// <param name="dbAlias"></param>
        /// <param name="openingDate"></param>
        /// <param name="tillID"></param>
        /// <param name="currentOperatorID"></param>
        /// <returns>int The other operator count</returns>
        public int CheckActiveOperatorsInShift(string dbAlias, DateTime openingDate, int tillID, int currentOperatorID)
        {
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                // Counts the distinct other operators who have transactions on this till since
                // openingDate and who also hold a level-2 closing in the till's shop (or with no
                // shop). That closing must be open or fake-closed and opened within the last 30
                // days. The current operator is excluded. For example, if operators 5 and 7
                // qualify and the current one is 5, the result is 1.
                cmd.CommandText = string.Format(@"SELECT COUNT(DISTINCT t.operator_id) FROM transactions t WHERE t.trans_date >= {0} AND t.till_id={1} AND t.operator_id IN (SELECT operator_id FROM closings, tills WHERE (closing_date IS NULL OR is_fake_closing_date = 1) AND tills.id = {1} AND (closings.shop_id IS NULL OR closings.shop_id=tills.shop_id) AND opening_date > ADD_DAYS(GETDATE(), -30) AND operator_id IS NOT NULL AND operator_id <> {2} AND closing_level = 2) ", SqlHelper.TO_DATE(openingDate, false), tillID, currentOperatorID);
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        #endregion Shift methods

        #region OperatorLogIn methods

        /// <summary>
        /// Deletes only the operator's temporary table-group rows (temporary_opergroup = 1). Other
        /// rows for the operator stay.
        /// </summary>
        public void DeleteTemporaryOperatorTableGroup(string dbAlias, int operatorID)
        {
            GenericDbCommand cmd = null;
            Trace.Trc("DeleteTemporaryOperatorTableGroup. Alias={0}, OperatorID='{1}'", dbAlias, operatorID);
            try
            {
                cmd = CreateCommand(dbAlias);
                cmd.CommandText = "DELETE FROM operator_tablegroups WHERE operator_id=" + operatorID + " AND temporary_opergroup = 1";
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        #endregion OperatorLogIn methods

        #region Customer recall methods

        /// <summary>
        /// Opens a command and delegates to the overload below. It returns null when no cart
        /// matches the card, and it may change suspensionShopID through ref.
        /// </summary>
        public byte[] ResumeSuspendedCustomerTransaction(string dbAlias, string cardNum, ref int suspensionShopID)
        {
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                return ResumeSuspendedCustomerTransaction(cmd, cardNum, ref suspensionShopID);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        private byte[] ResumeSuspendedCustomerTransaction(GenericDbCommand cmd, string cardNum, ref int suspensionShopID)
        {
            byte[] transData = null;

            //If there are many suspended customers, we prefer suspended carts from the same store.
            cmd.CommandText = string.Format("SELECT transaction_data, shop_id FROM su_customers WHERE card_num={0} AND (shop_id IS NULL OR shop_id={1}) ORDER BY COALESCE(shop_id, 0) DESC", SqlHelper.Quote(cardNum), suspensionShopID);
            // Only the first row is read. ORDER BY COALESCE(shop_id,0) DESC puts a row for the
            // given shop before a row with NULL shop. For example, with rows for shop 3 and NULL
            // and suspensionShopID 3, the shop 3 cart is returned. When no row matches,
            // suspensionShopID keeps its value.
            using (GenericDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    transData = reader.GetXml(0);
                    // The caller learns which row was used: the shop's own row or the shared one
                    // with NULL shop_id.
                    suspensionShopID = SafeConvert.ToInt32(reader[1]);
                }
            }

            return transData;
        }

        /// <summary>
        /// Returns the cart data of every suspended customer for the shop plus every cart with no
        /// shop, in no particular order. It returns an empty array when there are none.
        /// </summary>
        public byte[][] GetSuspendedCustomerTransactions(string dbAlias, int shopID)
        {
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                cmd.CommandText = string.Format("SELECT transaction_data FROM su_customers WHERE (shop_id IS NULL OR shop_id={0})", shopID);
                List<byte[]> transList = new List<byte[]>();
                using (GenericDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        byte[] data = reader.GetXml(0);
                        transList.Add(data);
                    }
                }
                return transList.ToArray();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Saves a cart as an upsert. It first updates the row keyed by card number and
        /// COALESCE(shop_id,0), so shopID 0 targets the row with NULL shop. If no row changed, it
        /// inserts one with NULL shop_id for 0, which keeps the same key. creation_timestamp is set
        /// only on insert.
        /// </summary>
        public void SuspendCustomerTransaction(string dbAlias, string cardNum, byte[] transData, int shopID, DateTime timestamp)
        {
            GenericDbCommand cmd = null;
            Trace.Trc("SuspendCustomerTransaction. Alias={0}, CardNum='{1}', ShopID={2}", dbAlias, cardNum, shopID);
            try
            {
                cmd = CreateCommand(dbAlias);

                // The "data" parameter is added once and used by both the UPDATE and the INSERT,
                // because cmd keeps its parameters between the two statements.
                GenericDbDataParameter param = cmd.CreateParameter();
                param.SetXmlTypeParameter("data", transData);                
                cmd.AddParameter(param);

                cmd.CommandText = string.Format("UPDATE su_customers SET transaction_data={0}, last_update_timestamp={1} WHERE card_num={2}" +
                    "AND COALESCE(shop_id,0)={3}", cmd.MakeParamName("data"), SqlHelper.TO_DATE(timestamp, false), SqlHelper.Quote(cardNum), shopID);
                if (cmd.ExecuteNonQuery() == 0)
                {
                    cmd.CommandText = string.Format("INSERT INTO su_customers(card_num,creation_timestamp,last_update_timestamp,transaction_data,shop_id)VALUES({0},{1},{1},{2},{3})", SqlHelper.Quote(cardNum), SqlHelper.TO_DATE(timestamp, false), cmd.MakeParamName("data"), shopID == 0 ? "NULL" : shopID.ToString());
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Returns true when at least one row was deleted. A shopID of 0 matches the row stored
        /// with NULL shop_id.
        /// </summary>
        public bool ClearSuspendedCustomer(string dbAlias, string cardNum, int shopID)
        {
            GenericDbCommand cmd = null;
            Trace.Trc("ClearSuspendCustomer. Alias={0}, CardNum='{1}', ShopID={2}", dbAlias, cardNum, shopID);
            try
            {
                cmd = CreateCommand(dbAlias);
                string sql = string.Format("DELETE FROM su_customers WHERE card_num={0} AND COALESCE(shop_id,0)={1}", SqlHelper.Quote(cardNum), shopID);
                cmd.CommandText = sql;
                return cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        #endregion Customer recall methods

        #region FailedGiftCardLoads recall methods

        public DbFailedCardLoads GetFailedCardLoads(string dbAlias, int tillID)
        {
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);

                // Only loads not yet recovered (recovery_trans_num IS NULL) for this till are
                // returned.
                string sql = "SELECT * FROM failed_card_loads WHERE recovery_trans_num IS NULL AND till_id=" + tillID;
                var recs = cmd.SelectRecordArray<DbFailedCardLoad>(sql);
                DbFailedCardLoads failedCardLoads = new DbFailedCardLoads();

                // Each record is copied into a new DbFailedCardLoads collection, which is empty
                // when no rows match.
                foreach (var rec in recs)
                {
                    failedCardLoads.Add(rec);
                }

                return failedCardLoads;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        #endregion

        #region Log synchronisation methods

        /// <summary>
        /// Table names cannot be passed as SQL parameters, so every method that formats a tableName
        /// checks it here first. A name must start with a letter or underscore, followed only by
        /// letters, digits, underscores or dots. For example, "log_files" passes, while "", null
        /// and "logs;x" throw ArgumentException.
        /// </summary>
        private static void CheckTableName(string tableName)
        {
            if (string.IsNullOrEmpty(tableName) || !System.Text.RegularExpressions.Regex.IsMatch(tableName, @"^[A-Za-z_][A-Za-z0-9_\.]*$"))
            {
                throw new ArgumentException("Invalid table name", "tableName");
            }
        }

        /// <summary>
        /// Gets list with file log entries (log_files table).
        /// </summary>
        /// <returns>DataTable</returns>
        /// <param name="tillID">The till ID.</param>
        /// <param name="tableName">Name of the table on DB.</param>
        /// <param name="logDays">The number of days for log files.</param>
        /// <param name="deleteOldLogs"><c>true</c> for delete old file logs (over logDays).</param>
        public DataTable GetLogInfo(string dbAlias, int tillID, string tableName, int logDays, bool deleteOldLogs)
        {
            GenericDbCommand cmd = null;
            try
            {
                // The check runs inside the try block, so an invalid name is also logged with the
                // alias before the exception is rethrown.
                CheckTableName(tableName);
                cmd = CreateCommand(dbAlias);
                if (deleteOldLogs)
                {
                    // The delete (< cutoff) and the select (>= cutoff) use the same kind of
                    // cutoff. With logDays 10, rows older than ten days before now are removed and
                    // newer ones are returned. Each statement computes DateTime.Now separately.
                    cmd.CommandText = string.Format("DELETE FROM {0} WHERE till_id={1} AND file_date<{2}", tableName, tillID, SqlHelper.TO_DATE(DateTime.Now.AddDays(-logDays), false));
                    cmd.ExecuteNonQuery();
                }
                cmd.CommandText = string.Format("SELECT file_size,file_date FROM {0} WHERE till_id={1} AND file_date>={2}", tableName, tillID, SqlHelper.TO_DATE(DateTime.Now.AddDays(-logDays), false));
                return cmd.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Returns true and the stored size when a row exists for this till at exactly this file
        /// date. Otherwise it returns false and fileSize stays 0. The name check runs outside any
        /// try block, so an invalid name throws without being logged.
        /// </summary>
        public bool GetLogSize(string dbAlias, int tillID, string tableName, DateTime date, out int fileSize)
        {
            fileSize = 0;
            CheckTableName(tableName);

            string sql = string.Format("SELECT file_size FROM {0} WHERE till_id={1} AND file_date={2}", tableName, tillID, SqlHelper.TO_DATE(date, false));

            object scalar = ExecuteScalar(dbAlias, sql);

            if (scalar == null)
            {
                return false;
            }
            else
            {
                fileSize = Convert.ToInt32(scalar);
                return true;
            }
        }

        /// <summary>
        /// Add a new log File to the log_files table.
        /// </summary>
        /// <param name="tableName">Name of the table on DB.</param>
        /// <param name="tillID">The till ID.</param>
        /// <param name="fileDate">File date.</param>
        /// <param name="fileSize">File size (compressed).</param>
        /// <param name="fileData">File content.</param>
        public void AddLogFile(string dbAlias, int tillID, string tableName, DateTime fileDate, long fileSize, byte[] fileData)
        {
            GenericDbCommand cmd = null;
            try
            {
                CheckTableName(tableName);
                cmd = CreateCommand(dbAlias);
                cmd.Transaction = cmd.Connection.BeginTransaction();

                // The update is tried first. The compressed_file parameter is created once and
                // reused by the INSERT below.
                string sql = string.Format("UPDATE {0} SET file_size={1},compressed_file={2} WHERE till_id={3} AND file_date={4}", tableName, fileSize, cmd.MakeParamName("compressed_file"), tillID, SqlHelper.TO_DATE(fileDate, false));
                cmd.CommandText = sql;
                GenericDbDataParameter p = cmd.CreateParameter();
                p.ParameterName = cmd.MakeParamName("compressed_file");
                p.DbType = System.Data.DbType.Binary;
                p.Value = fileData;
                cmd.AddParameter(p);
                if (cmd.ExecuteNonQuery() == 0)
                {
                    // No row existed for this till and date, so a new id is taken with
                    // SelectNextval inside the same transaction. The insert is then committed
                    // together with the attempted update.
                    Int64 newId = cmd.Connection.SelectNextval(cmd.Transaction, tableName);
                    sql = string.Format("INSERT INTO {0}(id,till_id, file_date, file_size, compressed_file) VALUES ({1},{2},{3},{4},{5})", tableName, newId, tillID, SqlHelper.TO_DATE(fileDate, false), fileSize, cmd.MakeParamName("compressed_file"));
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
                cmd.Transaction.Commit();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        #endregion Log synchronisation methods

        public void DeleteDelTransRecord(string dbAlias, int transactionId)
        {
            // Removes the queued deletion entry for the transaction.
            ExecuteNonQuery(dbAlias, "DELETE FROM ad_trans_deleted WHERE transaction_id = " + transactionId);
        }

        public void IncDelTransRecordRetry(string dbAlias, int transactionId)
        {
            // COALESCE treats a NULL retry as 0, so the first call sets retry to 1.
            ExecuteNonQuery(dbAlias, "UPDATE ad_trans_deleted SET retry = COALESCE(retry,0)+1 WHERE transaction_id = " + transactionId);
        }

        public void DeleteDelWithdrawalRecord(string dbAlias, int withdrawalID)
        {
            ExecuteNonQuery(dbAlias, "DELETE FROM ad_withdrawal_trans_deleted WHERE withdrawal_trans_id = " + withdrawalID);
        }

        public void IncDelWithdrawalRecordRetry(string dbAlias, int withdrawalID)
        {
            // This works like IncDelTransRecordRetry: a NULL retry becomes 1 on the first call.
            string sql = string.Format("UPDATE ad_withdrawal_trans_deleted SET retry = COALESCE(retry, 0) + 1 WHERE withdrawal_trans_id = {0} ", withdrawalID);

            ExecuteNonQuery(dbAlias, sql);
        }

        public void DeleteExecFunctionRecord(string dbAlias, int recordID)
        {
            // Deletes the ad_till_execfunction row with this id.
            ExecuteNonQuery(dbAlias, "DELETE FROM ad_till_execfunction WHERE id = " + recordID);
        }

        /// <summary>
        /// Opens a command for the alias and delegates to the SendTillAlive overload that takes a
        /// command. It logs any exception with the alias and rethrows it.
        /// </summary>
        public void SendTillAlive(string dbAlias, int tillID, int numOfflineTransactions, int numInvalidTransactions, DateTime timestamp)
        {
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                SendTillAlive(cmd, tillID, numOfflineTransactions, numInvalidTransactions, timestamp);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }
    }
    #endregion Cashier method implementations
}
