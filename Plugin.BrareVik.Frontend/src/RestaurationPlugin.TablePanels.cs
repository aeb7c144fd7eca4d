/*
 * Fills five custom text slots on restaurant table panels with figures taken from a table's
 * suspended bills: the caller text of the newest course call, the hours and minutes since that
 * call, the time since the oldest last operation and the time since the oldest bill was opened.
 * PM_OnCustomiseTablePanel computes these values, writes them to the panel and caches them per
 * table ID in customisedLastCourse and customisedTableSpans. On its first run while the table
 * selection form is available, it also starts a 10-second timer. On each tick the timer recomputes
 * the figures for every cached table, drops entries whose panel is gone, and re-runs
 * PM_OnCustomiseTablePanel for panels whose displayed values would change. Both dictionaries are
 * guarded by Monitor.TryEnter on the dictionary itself with a 100 ms wait, and a section whose
 * lock is not obtained is skipped for that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Core.DataClasses;
using System.Windows.Forms;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using QUAVORIX.FrontEnd;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;

#region Ex: use as template
namespace Plugin.BrareVik.Frontend
{
    public partial class RestaurationPlugin : IPlugin
    {
        #region Callers for BLogic events
        /// <summary>
        /// Does nothing unless the sender is a TablePanel with table data.
        /// tmrCheckRefreshTables_Tick also calls it, and within this file it is the only method
        /// that adds entries to the two caches and writes text to panels.
        /// </summary>
        private void PM_OnCustomiseTablePanel(object sender)
        {
            TablePanel panel = sender as TablePanel;
            if (panel == null)
                return;
            TableDisplayDataContainer tableData = TableSelectionInterface.GetTableData(panel);
            if (tableData == null)
                return;

            #region Check timer implementation
            // The timer is created only once, and only while the table selection form is
            // available; if the form is missing, a later call tries again. Ticks every 10000 ms
            // keep the elapsed times moving, which would otherwise stay frozen until the panel is
            // customised again.
            if (this._tmrCheckRefreshTables == null)
            {
                if (TableSelectionInterface.IsTableSelectionFormAvailable())
                {
                    this._tmrCheckRefreshTables = new System.Windows.Forms.Timer();
                    this._tmrCheckRefreshTables.Interval = 10000;
                    this._tmrCheckRefreshTables.Tick += tmrCheckRefreshTables_Tick;
                    this._tmrCheckRefreshTables.Start();
                }
            }
            #endregion

            #region Last course operations
            bool courseNotCalledPresent = false;
            // TryEnter waits at most 100 ms. If another thread holds the cache, this whole section
            // is skipped and the panel's Custom1/Custom2 text and border keep their previous
            // values.
            if (Monitor.TryEnter(customisedLastCourse, 100))
            {
                try
                {
                    // A table with suspended bills gets its last-course figures; a table without
                    // bills loses its cache entry and has both texts blanked.
                    if (tableData.SuspendedData != null && tableData.SuspendedData.Count > 0)
                    {
                        List<Int64> suspendedTablesCRCs = null;
                        DbCourse lastCourseCalled = null;
                        DateTime? lastCourseTimestamp = null;


                        // Seeds the calculation with the cached values so GetTableLastCourse can
                        // skip re-parsing when the bills' CRCs are unchanged. For a table not yet
                        // cached, all values start empty, which forces a full scan.
                        if (customisedLastCourse.ContainsKey(tableData.TableData.ID))
                        {
                            suspendedTablesCRCs = customisedLastCourse[tableData.TableData.ID].LastCRCChecks;
                            lastCourseCalled = customisedLastCourse[tableData.TableData.ID].LastCourseCalled;
                            lastCourseTimestamp = customisedLastCourse[tableData.TableData.ID].LastCourseTimestamp;
                            courseNotCalledPresent = customisedLastCourse[tableData.TableData.ID].CourseNotCalledPresent;
                        }

                        // The ref arguments come back either unchanged, when the CRCs match, or
                        // replaced by a fresh scan of every bill.
                        GetTableLastCourse(tableData.SuspendedData, ref suspendedTablesCRCs, ref lastCourseCalled, ref lastCourseTimestamp, ref courseNotCalledPresent);


                        // With no course call found, the elapsed time is zero. It is still stored,
                        // because the tick compares its Minutes against the stored span.
                        TimeSpan lapsedTime;
                        if (lastCourseTimestamp.HasValue)
                            lapsedTime = DateTime.Now - lastCourseTimestamp.Value;
                        else
                            lapsedTime = new TimeSpan();

                        // Updates in place or adds, so the cache holds exactly one LastCourses per
                        // table ID.
                        if (customisedLastCourse.ContainsKey(tableData.TableData.ID))
                        {
                            customisedLastCourse[tableData.TableData.ID].UpdateData(suspendedTablesCRCs, lastCourseCalled,
                                lastCourseTimestamp, courseNotCalledPresent, lapsedTime);
                        }
                        else
                            customisedLastCourse.Add(tableData.TableData.ID, new LastCourses(suspendedTablesCRCs, lastCourseCalled,
                                lastCourseTimestamp, courseNotCalledPresent, lapsedTime));


                        // The border turns pink when GetTableLastCourse found an article whose
                        // course order has no caller in the same bill.
                        if (courseNotCalledPresent)
                            panel.BorderStroke = new SolidColorBrush(System.Windows.Media.Colors.Pink);

                        TableSelectionInterface.SetPanelText(panel, DbTableText.TableTextTypes.Custom1, lastCourseCalled == null ? "" : lastCourseCalled.CallerText);
                        // Shows total hours (truncated, not wrapped at 24) and minutes; for
                        // example, 26 h 5 min since the last call gives "26:05".
                        TableSelectionInterface.SetPanelText(panel, DbTableText.TableTextTypes.Custom2, lastCourseTimestamp == null ? "" :
                            string.Format("{0:00}:{1:00}", Math.Truncate(lapsedTime.TotalHours), lapsedTime.Minutes));
                    }
                    else
                    {
                        // Removing the entry also takes the table out of the timer's last-course
                        // checks.
                        if (customisedLastCourse.ContainsKey(tableData.TableData.ID))
                            customisedLastCourse.Remove(tableData.TableData.ID);

                        TableSelectionInterface.SetPanelText(panel, DbTableText.TableTextTypes.Custom1, "");
                        TableSelectionInterface.SetPanelText(panel, DbTableText.TableTextTypes.Custom2, "");
                    }
                }
                finally
                {
                    Monitor.Exit(customisedLastCourse);
                }
            }
            #endregion

            #region Spans operations
            // The same 100 ms TryEnter rule applies to the span cache; a skipped section leaves
            // Custom3 to Custom5 as they were.
            if (Monitor.TryEnter(customisedTableSpans, 100))
            {
                try
                {
                    if (tableData.SuspendedData != null && tableData.SuspendedData.Count > 0)
                    {
                        TimeSpan openingTimeSpan;
                        TimeSpan waitingTimeSpan;
                        // Both spans are measured against DateTime.Now at this moment, so the
                        // cached TableSpans match what is about to be displayed.
                        GetTableSpans(tableData.SuspendedData, out openingTimeSpan, out waitingTimeSpan);

                        if (!customisedTableSpans.ContainsKey(tableData.TableData.ID))
                            customisedTableSpans.Add(tableData.TableData.ID, new TableSpans(openingTimeSpan, waitingTimeSpan));
                        else
                            customisedTableSpans[tableData.TableData.ID].UpdateSpans(openingTimeSpan, waitingTimeSpan);

                        // Custom3 shows the waiting span as hh:mm:ss, Custom4 the opening span as
                        // hh:mm:ss and Custom5 the opening span as hh:mm. A zero or negative span
                        // gives empty text; an opening span of 1:15:30 gives "01:15:30" and
                        // "01:15".
                        TableSelectionInterface.SetPanelText(panel, DbTableText.TableTextTypes.Custom3,
                            waitingTimeSpan.Ticks <= 0 ? "" : string.Format("{0:00}:{1:00}:{2:00}", Math.Truncate(waitingTimeSpan.TotalHours), waitingTimeSpan.Minutes, waitingTimeSpan.Seconds));
                        TableSelectionInterface.SetPanelText(panel, DbTableText.TableTextTypes.Custom4,
                            openingTimeSpan.Ticks <= 0 ? "" : string.Format("{0:00}:{1:00}:{2:00}", Math.Truncate(openingTimeSpan.TotalHours), openingTimeSpan.Minutes, openingTimeSpan.Seconds));
                        TableSelectionInterface.SetPanelText(panel, DbTableText.TableTextTypes.Custom5,
                            openingTimeSpan.Ticks <= 0 ? "" : string.Format("{0:00}:{1:00}", Math.Truncate(openingTimeSpan.TotalHours), openingTimeSpan.Minutes));
                    }
                    else
                    {
                        // Tables without bills leave the span cache, so the timer stops tracking
                        // them.
                        if (customisedTableSpans.ContainsKey(tableData.TableData.ID))
                            customisedTableSpans.Remove(tableData.TableData.ID);

                        TableSelectionInterface.SetPanelText(panel, DbTableText.TableTextTypes.Custom3, "");
                        TableSelectionInterface.SetPanelText(panel, DbTableText.TableTextTypes.Custom4, "");
                        TableSelectionInterface.SetPanelText(panel, DbTableText.TableTextTypes.Custom5, "");
                    }
                }
                finally
                {
                    Monitor.Exit(customisedTableSpans);
                }
            }
            #endregion
        }
        #endregion

        #region tmr_tick
        /// <summary>
        /// As a WinForms timer tick this runs on the thread that created the timer. It only decides
        /// which panels need redrawing; PM_OnCustomiseTablePanel rewrites the caches afterwards.
        /// </summary>
        private void tmrCheckRefreshTables_Tick(object sender, EventArgs e)
        {
            if (!TableSelectionInterface.IsTableSelectionFormAvailable())
                return;

            // Panels are collected first and refreshed only after both locks are released.
            // PM_OnCustomiseTablePanel adds and removes dictionary entries, and doing that inside
            // the foreach over Keys would throw InvalidOperationException. A panel can be listed
            // by both sections and is then refreshed twice.
            List<ITablePanel> panels = new List<ITablePanel>();
            #region do refresh of tables Spans
            if (Monitor.TryEnter(customisedTableSpans, 100))
            {
                try
                {
                    #region set timespans
                    // Keys whose panel no longer exists are gathered here and removed after the
                    // loop, since the dictionary cannot change while it is being enumerated.
                    List<int> toBeRemovedKeys = new List<int>();
                    foreach (int key in customisedTableSpans.Keys)
                    {
                        ITablePanel panel;
                        if (!TableSelectionInterface.AllTablePanels.TryGetValue(key, out panel))
                        {
                            toBeRemovedKeys.Add(key);
                            continue;
                        }
                        TableDisplayDataContainer tableData = TableSelectionInterface.GetTableData(panel);
                        // A panel without data stays in the cache and is simply not refreshed on
                        // this tick.
                        if (tableData == null)
                            continue;
                        //set spans
                        TimeSpan openingTimeSpan;
                        TimeSpan waitingTimeSpan;
                        GetTableSpans(tableData.SuspendedData, out openingTimeSpan, out waitingTimeSpan);
                        // Only the Seconds components are compared. For example, a cached opening
                        // span of 0:42:05 against a new one of 0:42:15 differs, so the panel is
                        // redrawn. A table that has lost its bills gets zero spans here, is
                        // usually redrawn, and is then removed by PM_OnCustomiseTablePanel.
                        if (openingTimeSpan.Seconds != customisedTableSpans[key].OpeningSpan.Seconds || waitingTimeSpan.Seconds != customisedTableSpans[key].WaitingSpan.Seconds)
                            panels.Add(panel);
                    }

                    foreach (int key in toBeRemovedKeys)
                        customisedTableSpans.Remove(key);
                    #endregion
                }
                finally
                {
                    Monitor.Exit(customisedTableSpans);
                }
            }
            #endregion

            #region do refresh of tables last course
            // Uses the same pattern for last-course data. GetTableLastCourse only reassigns the
            // local variables passed by ref, so this loop itself leaves the cache entries
            // unchanged.
            if (Monitor.TryEnter(customisedLastCourse, 100))
            {
                try
                {
                    #region set last course called
                    List<int> toBeRemovedKeys = new List<int>();
                    foreach (int key in customisedLastCourse.Keys)
                    {
                        ITablePanel panel;
                        if (!TableSelectionInterface.AllTablePanels.TryGetValue(key, out panel))
                        {
                            toBeRemovedKeys.Add(key);
                            continue;
                        }
                        TableDisplayDataContainer tableData = TableSelectionInterface.GetTableData(panel);
                        if (tableData == null)
                            continue;
                        //set last course

                        List<Int64> suspendedTablesCRCs = customisedLastCourse[key].LastCRCChecks;
                        DbCourse lastCourseCalled = customisedLastCourse[key].LastCourseCalled;
                        DateTime? lastCourseTimestamp = customisedLastCourse[key].LastCourseTimestamp;
                        bool courseNotCalledPresent = customisedLastCourse[key].CourseNotCalledPresent;

                        // A null course maps to 0, so going from no course to some course, or from
                        // one course to another, triggers a redraw.
                        int oldlastCourseCalledID = lastCourseCalled == null ? 0 : lastCourseCalled.ID;
                        TimeSpan oldLastDisplaySpan = customisedLastCourse[key].LastDisplaySpan;

                        GetTableLastCourse(tableData.SuspendedData, ref suspendedTablesCRCs, ref lastCourseCalled, ref lastCourseTimestamp, ref courseNotCalledPresent);

                        bool doRefreshTable = false;
                        if (oldlastCourseCalledID != (lastCourseCalled == null ? 0 : lastCourseCalled.ID))
                            doRefreshTable = true;

                        TimeSpan lapsedTime;
                        if (lastCourseTimestamp.HasValue)
                            lapsedTime = DateTime.Now - lastCourseTimestamp.Value;
                        else
                            lapsedTime = new TimeSpan();
                        // Compares the Minutes component against the stored span; with ticks 10 s
                        // apart, the hh:mm text is redrawn when the minute rolls over, for example
                        // 0:04:55 stored and 0:05:05 now.
                        if (lapsedTime.Minutes != oldLastDisplaySpan.Minutes)
                            doRefreshTable = true;

                        //update UI if needed
                        if (doRefreshTable)
                        {
                            panels.Add(panel);
                        }
                    }

                    foreach (int key in toBeRemovedKeys)
                        customisedLastCourse.Remove(key);
                    #endregion
                }
                finally
                {
                    Monitor.Exit(customisedLastCourse);
                }
            }
            #endregion

            #region update tableUI
            // Each selected panel is fully recomputed, which also stores the new values in both
            // caches.
            foreach (TablePanel panel in panels)
                PM_OnCustomiseTablePanel(panel);
            #endregion
        }
        #endregion

        #region GetTableSpans
        /// <summary>
        /// Returns zero for both spans when there are no bills; otherwise it measures from the
        /// earliest timestamps across all bills. For example, bills created at 12:00 and 12:30 with
        /// last operations at 12:50 and 13:05 give, at 13:15, an opening span of 1:15 and a waiting
        /// span of 0:25.
        /// </summary>
        private void GetTableSpans(List<DbSuspendedTable> suspendedData, out TimeSpan openingSpan, out TimeSpan waitingSpan)
        {
            openingSpan = new TimeSpan();
            waitingSpan = new TimeSpan();

            if (suspendedData == null || suspendedData.Count == 0)
                return;

            // DateTime.MaxValue marks "not found", and the checks below stop it from producing a
            // span.
            DateTime openingTimestamp = DateTime.MaxValue;
            DateTime waitingTimestamp = DateTime.MaxValue;

            foreach (DbSuspendedTable table in suspendedData)
            {
                if (table.LastOperationTimestamp < waitingTimestamp)
                    waitingTimestamp = table.LastOperationTimestamp;
                if (table.CreationTimestamp < openingTimestamp)
                    openingTimestamp = table.CreationTimestamp;
            }

            if (waitingTimestamp < DateTime.MaxValue)
                waitingSpan = DateTime.Now - waitingTimestamp;

            if (openingTimestamp < DateTime.MaxValue)
                openingSpan = DateTime.Now - openingTimestamp;
        }
        #endregion

        #region Get Table Last Course
        /// <summary>
        /// Recomputes the newest course caller, its timestamp and whether any article's course is
        /// still uncalled, but only when the bills' CRCs differ from lastCRCChecks; otherwise every
        /// ref argument comes back unchanged. With no bills it returns at once, also leaving all of
        /// them unchanged.
        /// </summary>
        private void GetTableLastCourse(List<DbSuspendedTable> suspededData,
            ref List<Int64> lastCRCChecks, ref DbCourse lastCourseCalled, ref DateTime? lastCourseTimestamp, ref bool courseNotCalledPresent)
        {
            if (suspededData == null || suspededData.Count == 0)
                return;

            bool doCheck = false;
            #region check CRC's
            // CRCs are compared by position, so the same bills in a different order also count as
            // a change and force a rescan.
            if (lastCRCChecks == null || lastCRCChecks.Count != suspededData.Count)
                doCheck = true;
            else if (lastCRCChecks != null && lastCRCChecks.Count == suspededData.Count)
            {
                for (int i = 0; i < lastCRCChecks.Count; i++)
                {
                    if (lastCRCChecks[i] != suspededData[i].DataCrc)
                    {
                        doCheck = true;
                        break;
                    }
                }
            }
            #endregion

            if (doCheck)
            {
                // Clearing the timestamp before the scan makes the newest caller across all bills
                // win; lastCourseCalled and the not-called flag are cleared too, so they reflect
                // only the current bills.
                lastCourseTimestamp = null;
                lastCourseCalled = null;
                courseNotCalledPresent = false;
                // A new list is built instead of clearing the passed one, so a list held by a
                // cache entry is not altered through this reference.
                lastCRCChecks = new List<Int64>();
                for (int i = 0; i < suspededData.Count; i++)
                {
                    string transactionData = null;
                    // A bill without TransactionData is reloaded from the database by table ID and
                    // bill number; if that yields nothing either, the bill contributes only its
                    // CRC.
                    if (!string.IsNullOrEmpty(suspededData[i].TransactionData))
                        transactionData = suspededData[i].TransactionData;
                    else
                    {
                        DbSuspendedTable suspendedTable = _bl.DB.Suspensions.GetSuspendedTable(suspededData[i].TableID, suspededData[i].BillNum);
                        if (suspendedTable != null)
                            transactionData = suspendedTable.TransactionData;
                    }

                    // The CRC is recorded for every bill, parsed or not, so the list length
                    // matches suspededData.Count at the next comparison.
                    lastCRCChecks.Add(suspededData[i].DataCrc);

                    if (!string.IsNullOrEmpty(transactionData))
                    {
                        // TransactionData is converted to UTF-8 bytes for RetrieveTransaction, and
                        // a null result skips the bill.
                        Transaction transaction = _bl.DB.Suspensions.RetrieveTransaction(Encoding.UTF8.GetBytes(transactionData));
                        if (transaction != null)
                        {
                            // This index is reset for each bill, so on a timestamp tie a caller
                            // from a later bill always wins, since any found index is above -1.
                            int indexOfFoundCaller = -1;
                            #region Check Table Callers
                            foreach (TransCourseCaller courseCaller in transaction.GetItems<TransCourseCaller>())
                            {
                                // A strictly newer caller wins; on an equal timestamp within the
                                // same bill, the caller further down the transaction wins. For
                                // example, two callers at 20:10 with indexes 3 and 7 yield the one
                                // at index 7.
                                if (!lastCourseTimestamp.HasValue || courseCaller.CreationTimestamp > lastCourseTimestamp.Value)
                                {
                                    lastCourseTimestamp = courseCaller.CreationTimestamp;
                                    // The "as" cast leaves lastCourseCalled null if the result is
                                    // not a DbCourse, and Custom1 then stays blank.
                                    lastCourseCalled = courseCaller.Data.GetACopy() as DbCourse;
                                    indexOfFoundCaller = transaction.IndexOf(courseCaller);
                                }
                                else if (lastCourseTimestamp.HasValue &&
                                    courseCaller.CreationTimestamp == lastCourseTimestamp.Value &&
                                    transaction.IndexOf(courseCaller) > indexOfFoundCaller)
                                {
                                    lastCourseTimestamp = courseCaller.CreationTimestamp;
                                    lastCourseCalled = courseCaller.Data.GetACopy() as DbCourse;
                                    indexOfFoundCaller = transaction.IndexOf(courseCaller);
                                }
                            }
                            #endregion
                            #region Check Courses not called
                            // Articles with no course, or with course ID 0, are ignored. Any other
                            // article counts as called only if a caller in the same bill has the
                            // same CourseOrder; the match is by order, not by ID.
                            foreach (TransArticle articleObj in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
                            {
                                if (articleObj.Course != null && articleObj.Course.ID != 0)
                                {
                                    bool courseCalled = false;
                                    foreach (object callerObj in transaction.GetItems(TransItem.ItemTypes.TransCourseCaller, false))
                                    {
                                        if (((TransCourseCaller)callerObj).Data.CourseOrder == articleObj.Course.CourseOrder)
                                        {
                                            courseCalled = true;
                                            break;
                                        }
                                    }
                                    if (!courseCalled)
                                    {
                                        // The flag is set here and cleared at the start of each
                                        // re-scan, so it follows the current bills.
                                        courseNotCalledPresent = true;
                                        // One uncalled course settles this bill, but later bills
                                        // are still scanned for callers and CRCs.
                                        break;
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                }
            }
        }
        #endregion
    }
}
#endregion
