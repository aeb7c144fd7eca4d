/*
 * Runs till tasks, either scheduled or triggered by a till event, by dispatching on the task ID to
 * BLogic and its DB, DBM and PM helpers. IDs of 50 and above are handed whole to PM's custom task
 * processing. Lower IDs are cast to the task type enum, and each case performs one action and
 * returns. The event-driven path mirrors the scheduled one but skips some actions during startup
 * events, and the transaction is passed by reference so the reconnect, connect and close routines
 * may replace the caller's transaction.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class TillTasksManager
    {
        private BLogic BL;

        public TillTasksManager(BLogic bl)
        {
            // Fails at construction, rather than at the first task, when no BLogic is given.
            if (bl == null)
            {
                throw new ArgumentNullException("bl");
            }
            this.BL = bl;
        }

        public void ManageScheduledTask(DbSchedulableTillTask tillTask,ref Transaction transaction)
        {
            // Example: TaskID 50 or 73 goes to custom processing, while 49 is cast to the enum; a
            // value below 50 that names no enum member falls to the default case and nothing runs.
            if (tillTask.TaskID >= 50)
            {
                this.BL.PM.ProcessCustomSchedulableTillTask(tillTask);
                return;
            }
            switch ((DbSchedulableTillTask.TaskType)tillTask.TaskID)
            {
                case DbSchedulableTillTask.TaskType.TerminateTransaction:
                    this.BL.DBM.ReconnectServerImmediate(this.BL, ref transaction);
                    return;
                case DbSchedulableTillTask.TaskType.DisconnectFromServer:
                    this.BL.DBM.DisconnectServer(this.BL);
                    return;
                case DbSchedulableTillTask.TaskType.SendJournals:
                    this.BL.DB.SendJournalsToDb();
                    return;
                case DbSchedulableTillTask.TaskType.SendTrace:
                    this.BL.DB.SendFilesToDB("ad_till_traces", QUAVORIX.Core.Debug.Trace.Configuration.Path, "*" + QUAVORIX.Core.Debug.Trace.Configuration.Extension, this.BL.DB.SystemParameters.TraceDays, true);
                    return;
                case DbSchedulableTillTask.TaskType.DownloadSnapshot:
                    // Unlike the reconnect and connect cases, the download receives the
                    // transaction by value along with a fresh DownloadSnapshotData, and the time
                    // zone is null when system parameters are not loaded.
                    this.BL.DBM.DownloadSnapshotBackground(this.BL, transaction, this.BL.DB.SystemParameters?.TimeZoneID, new DownloadSnapshotData(), true);
                    return;
                case DbSchedulableTillTask.TaskType.Shutdown:
                    this.BL.TerminateProgram(BLogic.BLogicEvents.Shutdown);
                    return;
                case DbSchedulableTillTask.TaskType.Reboot:
                    this.BL.TerminateProgram(BLogic.BLogicEvents.Reboot);
                    return;
                case DbSchedulableTillTask.TaskType.ConnectAndSendJournals:
                    // Only this case catches exceptions: a failed connect-and-send is logged and
                    // swallowed, while errors from every other case reach the caller.
                    try
                    {
                        this.BL.DBM.ConnectAndSend(this.BL, ref transaction, this.BL.DB.SystemParameters?.TimeZoneID, true, false, false, this.BL.CloseApplicationInProgress);
                        return;
                    }
                    catch (Exception ex)
                    {
                        Core.Debug.Trace.LogException(ex, false);
                        return;
                    }
                case DbSchedulableTillTask.TaskType.HoldTransaction:
                    // The two hold cases differ only in the extra true argument passed for the
                    // shutdown variant.
                    this.BL.CloseTillAutomatically(true, ref transaction);
                    return;
                case DbSchedulableTillTask.TaskType.HoldTransactionAndShutdown:
                    this.BL.CloseTillAutomatically(true, ref transaction, true);
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Uses the same dispatch as ManageScheduledTask, but passes the current event to custom
        /// tasks and uses it to gate several built-in actions.
        /// </summary>
        public void ManageEventDrivenTask(DbEventDrivenTillTask.TillEvent currentEvent,DbEventDrivenTillTask tillTask,ref Transaction transaction)
        {
            if (tillTask.TaskID >= 50)
            {
                this.BL.PM.ProcessCustomEventDrivenTillTask(currentEvent,tillTask);
                return;
            }
            switch ((DbEventDrivenTillTask.TaskType)tillTask.TaskID)
            {
                case DbEventDrivenTillTask.TaskType.TerminateTransaction:
                    this.BL.DBM.ReconnectServerImmediate(this.BL, ref transaction);
                    return;
                case DbEventDrivenTillTask.TaskType.DisconnectFromServer:
                    this.BL.DBM.DisconnectServer(this.BL);
                    return;
                case DbEventDrivenTillTask.TaskType.SendJournals:
                    // Journal and trace sending are skipped for the AtStartup event only, so the
                    // same task bound to AfterStartup still runs them.
                    if (currentEvent != DbEventDrivenTillTask.TillEvent.AtStartup)
                        this.BL.DB.SendJournalsToDb();
                    return;
                case DbEventDrivenTillTask.TaskType.SendTrace:
                    if (currentEvent != DbEventDrivenTillTask.TillEvent.AtStartup)
                        this.BL.DB.SendFilesToDB("ad_till_traces", QUAVORIX.Core.Debug.Trace.Configuration.Path, "*" + QUAVORIX.Core.Debug.Trace.Configuration.Extension, this.BL.DB.SystemParameters.TraceDays, true);
                    return;
                case DbEventDrivenTillTask.TaskType.DownloadSnapshot:
                    this.BL.DBM.DownloadSnapshotBackground(this.BL, transaction, this.BL.DB.SystemParameters?.TimeZoneID, new DownloadSnapshotData(), true);
                    return;
                case DbEventDrivenTillTask.TaskType.Shutdown:
                    // Both startup events are excluded here, unlike the send cases, which block
                    // only AtStartup.
                    if (currentEvent != DbEventDrivenTillTask.TillEvent.AtStartup && currentEvent != DbEventDrivenTillTask.TillEvent.AfterStartup) // causes infinite boot-shotown loop
                        this.BL.TerminateProgram(BLogic.BLogicEvents.Shutdown);
                    return;
                case DbEventDrivenTillTask.TaskType.Reboot:
                    if (currentEvent != DbEventDrivenTillTask.TillEvent.AtStartup && currentEvent != DbEventDrivenTillTask.TillEvent.AfterStartup) // causes infinite boot-reboot loop
                        this.BL.TerminateProgram(BLogic.BLogicEvents.Reboot);
                    return;
                case DbEventDrivenTillTask.TaskType.ConnectAndSendJournals:
                    try
                    {
                        // Differs from the scheduled call in its fourth argument, which is false
                        // here, and in its last one, which is true only for the AfterStartup event
                        // instead of reflecting an application close in progress.
                        this.BL.DBM.ConnectAndSend(this.BL, ref transaction, this.BL.DB.SystemParameters?.TimeZoneID, false, false, false, currentEvent == DbEventDrivenTillTask.TillEvent.AfterStartup);
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Logged and swallowed as in the scheduled path, so this case never throws
                        // to the caller.
                        Core.Debug.Trace.LogException(ex, false);
                        return;
                    }
                default:
                    return;
            }
        }
    }
}
