/*
 * Closes till shifts through three entry points: an automatic or background close
 * (CloseTillAutomatically), a forced close of one shift (ForceClosingByClosingID,
 * ForceShiftClosing) and an operator-driven close with confirmations (CloseTill). All three close
 * secondary shifts before the primary one, and each shift is closed through CloseShiftAndPrint.
 * CloseShiftAndPrint ends EFT and fiscal devices where needed, reserves a daily closing number,
 * prints the report via PrintShiftStatistics, closes the shift in DB, runs event-driven tasks and
 * then confirms the number. The entry points set the shared IsCloseShiftInProgress flag and clear
 * it in a finally block. Before closing, they poll DBM.ConnectSendActive until it turns false, and
 * they swap the in-memory SecondaryShift object into the shift list read from DB.
 */
using System;
using QUAVORIX.Core.DataClasses;
using Debug = QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic : MarshalByRefObject, IDisposable, Adapters.IArticleLogic, Adapters.IBarcodeLogic, Adapters.ITransactionLogic, Adapters.Repositories.IVersionRepository
    {
        /// <returns>True if the close is completed, false if the close should be aborted.</returns>
        internal bool CloseTillAutomatically(bool backgroundClose, ref Transaction transaction, bool includeCurrentShift = false)
        {
            #region Plugin code management
            // A true return from PM.BeforeCloseTill aborts with false, while pluginForceReturn set
            // to true reports the close as completed without closing anything. Both exits happen
            // before IsCloseShiftInProgress is set, so the flag is untouched on these paths.
            bool pluginForceReturn;
            if (PM.BeforeCloseTill(DbShift.ShiftLevel.Primary, true, backgroundClose, out pluginForceReturn))
                return false;
            if (pluginForceReturn)
                return true;
            #endregion

            bool result;
            // The flag is cleared in the finally block below, so every return inside the try
            // resets it, including the early background exits.
            IsCloseShiftInProgress = true;
            try
            {
                // Only an interactive close prepares the transaction; a background close keeps the
                // transaction it was given.
                if (!backgroundClose)
                    InitTransaction(false, true, false, true, "CloseTillAutomatically");

                //Wait for ConnectAndSend
                if (DBM.ConnectSendActive)
                {
                    try
                    {
                        var connectSendMessage = Translation.Trl.T("Connect and send in progress...\nPlease wait");
                        if (!backgroundClose)
                            WarningInformation(connectSendMessage);
                        else
                            Debug.Trace.Trc(connectSendMessage);
                        // This polls every 100 ms with no timeout, so the calling thread is
                        // blocked until ConnectSendActive turns false.
                        while (DBM.ConnectSendActive)
                        {
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                    finally
                    {
                        // This runs on the background path too, even though no warning window was
                        // opened there.
                        WarningClose(false);
                    }
                }

                // The template IDs are read before the shifts; this flow passes true as the third
                // argument, while ForceShiftClosing passes false.
                int primaryTillclosingReportTemplateID = DB.GetDefaultReportTemplateID(KeyData.FuncPrimaryClosing, DB.Till.TillType, true);
                int secondaryTillclosingReportTemplateID = DB.GetDefaultReportTemplateID(KeyData.FuncSecondaryClosing, DB.Till.TillType, true);
                DbShift[] shifts;
                DbShift secondaryShiftForClosing;
                DB.GetShifts(out shifts, out secondaryShiftForClosing);

                // A background close goes on only when an open primary shift exists, its
                // bookkeeping date has been reached, and no operator is logged in. Each skip
                // returns true and a logged-in operator returns false.
                if (backgroundClose)
                {
                    DbShift primaryShift = null;
                    // Only the first open primary shift in the list is taken for the date checks.
                    foreach (DbShift shift in shifts)
                    {
                        if (shift.Level == DbShift.ShiftLevel.Primary && shift.Open)
                        {
                            primaryShift = shift;
                            break;
                        }
                    }
                    //No open shift, abort
                    if (primaryShift == null)
                    {
                        // True tells the caller the close is complete, because there is nothing to
                        // close.
                        result = true;
                        return result;
                    }

                    DateTime shiftOpenBookkeepingDate;
                    // A ByTill24Hours shift keeps its own stored bookkeeping date; for any other
                    // type the date is derived from the opening time shifted back by the offset in
                    // days.
                    if (primaryShift.Type == DbShift.ClosingType.ByTill24Hours)
                    {
                        shiftOpenBookkeepingDate = primaryShift.BookkeepingDate;
                    }
                    else
                    {
                        DateTime dtOpeningMinusOffset = primaryShift.OpeningDate.AddDays(-DB.Shop.EndOfDayOffset); //Will remove EndOfDayOffset from opening time. Ex: 05-04-2017 03:30:00 will become 04-04-2017 03:30:00
                        shiftOpenBookkeepingDate = dtOpeningMinusOffset.Date;                                       //Use Date to convert 04-04-2017 03:30:00 to 04-04-2017 00:00:00
                    }
                    // The current bookkeeping date is derived from SystemTime in the same way. For
                    // example, with an offset of 0.25 days, 04:00 on day D becomes 22:00 on day
                    // D-1, so the current bookkeeping date is D-1.
                    DateTime currentBookkeepingDate = SystemTime.AddDays(-DB.Shop.EndOfDayOffset).Date;
                    // Without includeCurrentShift, a shift is closed only when its date is
                    // strictly earlier than the current bookkeeping date. For example, with the
                    // current date at D, a shift dated D-1 is closed and a shift dated D is
                    // skipped.
                    if (!includeCurrentShift && shiftOpenBookkeepingDate >= currentBookkeepingDate)
                    {
                        Debug.Trace.Trc("Automatic till closing SKIPPED because shift date is greater than current Bookkeeping date.\nShift Date : {0} >= Current Bookkeeping Date : {1}",
                            shiftOpenBookkeepingDate.ToString("yyyy-MM-dd"), currentBookkeepingDate.ToString("yyyy-MM-dd"));
                        result = true;
                        return result;
                    }
                    // With includeCurrentShift, a shift dated on the current bookkeeping date is
                    // also closed, and only a later date is skipped.
                    if (includeCurrentShift && shiftOpenBookkeepingDate > currentBookkeepingDate)
                    {
                        Debug.Trace.Trc("Automatic till closing SKIPPED because shift date is greater than current Bookkeeping date.\nShift Date : {0} > Current Bookkeeping Date : {1}",
                            shiftOpenBookkeepingDate.ToString("yyyy-MM-dd"), currentBookkeepingDate.ToString("yyyy-MM-dd"));
                        result = true;
                        return result;
                    }
                    // The operator check comes after the date checks, so a date skip (true) takes
                    // precedence over this failure (false).
                    if (CurrentOperator != null)
                    {
                        Debug.Trace.Trc("Automatic till closing FAILED because operator {0} {1} is still logged in", CurrentOperator.Code, CurrentOperator.Description);
                        result = false;
                        return result;
                    }
                }

                //Close the secondary shifts
                for (int i = 0; i < shifts.Length; i++)
                {
                    // Secondary shifts of type ByTill24Hours are left open here. The first failing
                    // close returns false, which leaves later secondaries and the primary shift
                    // open.
                    DbShift shift = shifts[i];
                    if (shift.Level == DbShift.ShiftLevel.Secondary && shift.Open && shift.Type != DbShift.ClosingType.ByTill24Hours)
                    {
                        //If there is a secondary shift on the secondary shift that I'm using, the forced closing will close it
                        //with my operator... to be avoided...
                        if (shift.Equals(SecondaryShift))
                        {
                            // Matching uses DbShift.Equals, not reference identity. The database
                            // ID is copied onto the in-memory object so that the close is applied
                            // to the instance this till is using.
                            SecondaryShift.ID = shift.ID;
                            shifts[i] = SecondaryShift;
                            shift = shifts[i];
                        }

                        // Through the four-argument overload, skipMessages and noDrawerCount also
                        // take the value of backgroundClose, and the BeforeShiftClose hook still
                        // runs.
                        if (!CloseShiftAndPrint(ref shift, secondaryTillclosingReportTemplateID, backgroundClose, true))
                        {
                            result = false;
                            return result;
                        }
                    }
                }

                //Close the primary shifts
                foreach (DbShift shift in shifts)
                {
                    if (shift.Level == DbShift.ShiftLevel.Primary && shift.Open)
                    {
                        // A foreach variable cannot be passed by ref, so a local copy is passed; a
                        // replacement object set by the callee is not written back into the array.
                        DbShift shiftWorkaround = shift;
                        if (!CloseShiftAndPrint(ref shiftWorkaround, primaryTillclosingReportTemplateID, backgroundClose, true))
                        {
                            result = false;
                            return result;
                        }
                    }
                }
                //Forced logout
                if (CurrentOperator == null)
                    transaction = null;

                // This is reached only after every open secondary and primary shift in the list
                // closed without failure.
                result = true;

            }
            finally
            {
                // This runs on every exit from the try block, including exceptions thrown by
                // InitTransaction or GetShifts.
                IsCloseShiftInProgress = false;
            }

            return result;
        }

        /// <summary>
        /// This method should be used only for a forced close of a shift :
        /// initiated by a remote client closure or when the BackgroundWatchDog
        /// decides to close automatically the shift.
        /// NEVER use this in normal application flow.
        /// </summary>
        public void ForceClosingByClosingID(int closingID)
        {
            // Nothing is done when CheckTillIsOrderTakingOnly returns true.
            if (CheckTillIsOrderTakingOnly(false, false))
                return;

            DbShift[] shifts;
            DbShift secondaryShiftForClosing;
            DB.GetShifts(out shifts, out secondaryShiftForClosing);

            // The shift list is re-read from DB, and only the first shift with the matching ID is
            // handled.
            for (int i = 0; i < shifts.Length; i++)
            {
                if (shifts[i].ID == closingID)
                {
                    // The result of ForceShiftClosing is discarded, so the caller cannot tell
                    // whether the close succeeded.
                    ForceShiftClosing(shifts[i]);
                    return;
                }
            }

            // An unknown ID is only traced; no error is shown.
            Debug.Trace.Trc("Closing ID {0} was not found in the list of current shift", closingID);
        }

        /// <summary>
        /// This method should be used only for a forced close of a shift :
        /// initiated by a remote client closure or when the BackgroundWatchDog
        /// decides to close automatically the shift.
        /// NEVER use this in normal application flow.
        /// </summary>
        public bool ForceShiftClosing(DbShift shiftToClose)
        {
            // Unlike the other entry points, this path calls no plugin BeforeCloseTill hook and
            // makes no check of the logged-in operator.
            Debug.Trace.Trc("Forcing closing of {0}", shiftToClose);
            IsCloseShiftInProgress = true;
            try
            {
                // The wait only traces its message and opens no warning window, yet WarningClose
                // still runs in the finally block.
                if (DBM.ConnectSendActive)
                {
                    try
                    {
                        Debug.Trace.Trc(Translation.Trl.T("Connect and send in progress...\nPlease wait"));
                        while (DBM.ConnectSendActive)
                        {
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                    finally
                    {
                        WarningClose(false);
                    }
                }

                DbShift[] shifts;
                DbShift secondaryShiftForClosing;
                DB.GetShifts(out shifts, out secondaryShiftForClosing);

                // The in-memory SecondaryShift replaces its matching entry, so when shiftToClose
                // equals it, the in-memory instance is the one that gets closed.
                for (int i = 0; i < shifts.Length; i++)
                {
                    if (shifts[i].Equals(SecondaryShift))
                    {
                        SecondaryShift.ID = shifts[i].ID;
                        shifts[i] = SecondaryShift;
                        break;
                    }
                }

                // result stays false when the shift is not found or is already closed; found only
                // decides whether the not-found trace is written.
                bool result = false;
                bool found = false;
                int primaryTillclosingReportTemplateID = DB.GetDefaultReportTemplateID(KeyData.FuncPrimaryClosing, DB.Till.TillType, false);
                int secondaryTillclosingReportTemplateID = DB.GetDefaultReportTemplateID(KeyData.FuncSecondaryClosing, DB.Till.TillType, false);
                foreach (DbShift shift in shifts)
                {
                    // The shift to close is matched with Equals. Only the first match is handled,
                    // then the loop stops.
                    if (shift.Equals(shiftToClose))
                    {
                        switch (shift.Level)
                        {
                            case DbShift.ShiftLevel.Primary:
                                // A primary shift is closed only after the shop's secondary shifts
                                // have been handled according to SecondaryShiftType. A failing
                                // secondary close returns false before the primary is touched.
                                if (shift.Open)
                                {
                                    switch (DB.Shop.SecondaryShiftType)
                                    {
                                        case DbShift.ClosingType.EndOfDay:
                                            // The result of LookForShift goes straight into the
                                            // close. A null shift makes CloseShiftAndPrint return
                                            // true, so a missing secondary does not abort the
                                            // primary close.
                                            DbShift secondaryOnly = DB.LookForShift(shifts, DB.Shop.SecondaryShiftType, DbShift.ShiftLevel.Secondary, 0);
                                            if (!CloseShiftAndPrint(ref secondaryOnly, secondaryTillclosingReportTemplateID, true, true))
                                            {
                                                Debug.Trace.Trc("Forced close unable to be performed on {0}. Operation aborted", secondaryOnly);
                                                return false;
                                            }
                                            break;

                                        case DbShift.ClosingType.ByTill:
                                            //Close all the open secondary shifts in the list
                                            foreach (DbShift otherShift in shifts)
                                            {
                                                // Every open secondary in the list is closed,
                                                // whichever operator it belongs to.
                                                if (otherShift.Level == DbShift.ShiftLevel.Secondary && otherShift.Open)
                                                {
                                                    DbShift secondaryShiftWorkaround = otherShift;
                                                    if (!CloseShiftAndPrint(ref secondaryShiftWorkaround, secondaryTillclosingReportTemplateID, true, true))
                                                    {
                                                        Debug.Trace.Trc("Forced close unable to be performed on {0}. Operation aborted", otherShift.ID);
                                                        return false;
                                                    }
                                                }
                                            }
                                            break;

                                        case DbShift.ClosingType.ByTill24Hours:
                                            // With ByTill24Hours, the secondary shifts stay open
                                            // and only the primary shift is closed.
                                            Debug.Trace.Trc("Forced close cannot be performed on secondary shifts by operators. Only primary closing performed");
                                            break;
                                    }

                                    DbShift shiftWorkaround = shift;
                                    // All closes here pass skipInteractiveActions and forcedClose
                                    // as true. Through the overload this also skips messages and
                                    // the drawer count, while the BeforeShiftClose hook still
                                    // runs.
                                    result = CloseShiftAndPrint(ref shiftWorkaround, primaryTillclosingReportTemplateID, true, true);
                                }
                                break;

                            case DbShift.ShiftLevel.Secondary:
                                // A secondary target is closed on its own, with no effect on the
                                // primary shift.
                                if (shift.Open)
                                {
                                    DbShift shiftWorkaround = shift;
                                    result = CloseShiftAndPrint(ref shiftWorkaround, secondaryTillclosingReportTemplateID, true, true);
                                }
                                break;
                        }
                        found = true;
                        break;
                    }
                }

                if (!found)
                    Debug.Trace.Trc("{0} was not found in the list of shifts", shiftToClose);

                return result;
            }
            finally
            {
                // Reset here so that an exception or any early return leaves the flag false.
                IsCloseShiftInProgress = false;
            }
        }

        public bool CloseTill(DbShift.ShiftLevel shiftLevel, int reportTemplateID, bool askConfirmation = true)
        {
            #region Training mode flow
            // In training mode, only a shift flagged as training at the requested level may be
            // closed; in that case a warning is shown and the flow continues.
            if (Training)
            {
                //It is allowed to close a training shift, check this condition and raise the warning if necessary,
                DbShift trainingShift = (shiftLevel == DbShift.ShiftLevel.Primary) ? PrimaryShift : SecondaryShift;
                if (trainingShift != null && trainingShift.Training)
                {
                    MsgWarning(Translation.Trl.T("You are going to close a training shift"), int.MaxValue);
                }
                else
                {
                    MsgError(Translation.Trl.T("It is not possible to close the till when in training mode!"), int.MaxValue);
                    return false;
                }
            }
            #endregion

            // Pending background EFT authorizations block the close before any plugin hook runs.
            if (CCM.BackgroundAuthorizationsPresent)
            {
                MsgWarning(Translation.Trl.T("EFT authorization in progress.\nClosing not allowed"), int.MaxValue);
                return false;
            }

            #region Plugin code management
            bool pluginForceReturn;
            // These early returns happen before devicesDisabled and IsCloseShiftInProgress are
            // set, so the finally block below does not run for them.
            if (PM.BeforeCloseTill(shiftLevel, false, false, out pluginForceReturn))
                return false;
            if (pluginForceReturn)
                return true;
            #endregion

            bool secondaryShiftsHandled = false;
            try
            {
                // Both flags hold for the whole interactive flow and are reset in the finally
                // block on every exit.
                devicesDisabled = true;
                IsCloseShiftInProgress = true;
                DbShift currentShift;
                if (shiftLevel == DbShift.ShiftLevel.Primary)
                {
                    currentShift = PrimaryShift;
                }
                else
                {
                    currentShift = SecondaryShift;
                }

                // A missing shift at the requested level, or an EndOfDay shift, cannot be closed
                // from here.
                if (currentShift == null || currentShift.Type == DbShift.ClosingType.EndOfDay)
                {
                    MsgError(Translation.Trl.T("It is not possible to execute this kind of daily closing!"), int.MaxValue);
                    return false;
                }

                // The permission check applies only to a primary close of a type other than
                // ByTill24Hours.
                if (shiftLevel == DbShift.ShiftLevel.Primary && currentShift.Type != DbShift.ClosingType.ByTill24Hours)
                {
                    //The daily closing of the store could be done only by privileged operators
                    if (!CheckPermission("CloseTill"))
                        return false;
                }

                if (currentShift.Type == DbShift.ClosingType.ByTill24Hours)
                {
                    // The earliest allowed time is the bookkeeping date plus the offset in days
                    // plus a minimum number of minutes. For example, with an offset of 0.25 days
                    // and 30 minutes, the target time is 06:30 on the bookkeeping date, and any
                    // earlier SystemTime is refused.
                    DateTime dtTargetTime = BookkeepingDate.AddDays(DB.Shop.EndOfDayOffset).AddMinutes(DB.Shop.MinInterval24HoursClosing);
                    if (dtTargetTime > SystemTime)
                    {
                        MsgError(Translation.Trl.T("It is not possible to close the till now.\nTill can be closed only after {0:HH:mm}", dtTargetTime), int.MaxValue);
                        return false;
                    }
                }

                // Only a ByTill24Hours close depends on the last recorded IP address check.
                if (currentShift.Type == DbShift.ClosingType.ByTill24Hours && !Utilities.IPAddressUtils.LastCheckIpAddressWasValid)
                {
                    MsgWarning(Translation.Trl.T("It is not possible to close your shift\nif the network is not available."), int.MaxValue);
                    return false;
                }

                string confirmationString = Translation.Trl.T("Do you want to close the till now?");
                // For a ByTill24Hours shift that has an operator, the question names that shift's
                // operator instead of the till.
                if (currentShift.Type == DbShift.ClosingType.ByTill24Hours && currentShift.OperatorID != 0)
                {
                    DbOperator shiftOperator = DB.GetOperatorByID(currentShift.OperatorID);
                    confirmationString = Translation.Trl.T("Do you want to close operator\n{0} - {1}?", shiftOperator.Code, shiftOperator.Description);
                }
                // Only this refusal sets AbortMacro; the other early returns leave it untouched.
                if (askConfirmation && !MsgQuestion(confirmationString))
                {
                    AbortMacro = true;
                    return false;
                }

                // The safe-closing check and the plugin hook run here on the current shift. The
                // final till close later runs the safe-closing check again but skips the hook,
                // because noBeforeShiftClose is true there.
                if (!SafeClosingCheckPassed(currentShift))
                    return false;

                if (PM.BeforeShiftClose(currentShift, false, false))
                    return false;

                //Log the confirmation, I need it before the Closing num increment
                DbActivityLog log = new DbActivityLog(DB.Till.ID, CurrentOperator)
                {
                    ActivityType = DbActivityLog.ActivityTypes.ClosingStep,
                    Notes1 = "Close operation confirmed"
                };
                // This entry is written only after every confirmation and check above has passed,
                // so an aborted close leaves no confirmation log.
                DB.InsertActivityLog(GetCurrentTransactionGUID(), log);

                //Open tables
                DbSuspendedTable[] suspendedTables = DBM.Suspensions.GetOpenTables(currentShift.OperatorID);
                confirmationString = Translation.Trl.T("There are {0} open tables.\nContinue anyway?");
                // A null result from GetOpenTables aborts without a message. A non-empty list asks
                // only when askConfirmation is true; for example, three tables show "There are 3
                // open tables". Without confirmation, the close continues despite open tables.
                if (suspendedTables == null || ((suspendedTables.Length != 0) && askConfirmation && !MsgQuestion(string.Format(confirmationString, suspendedTables.Length), int.MaxValue)))
                    return false;

                //Wait for ConnectAndSend
                if (DBM.ConnectSendActive)
                {
                    try
                    {
                        // Unlike the other two waits, this one always shows the warning window,
                        // because this flow is interactive.
                        WarningInformation(Translation.Trl.T("Connect and send in progress...\nPlease wait"));
                        while (DBM.ConnectSendActive)
                            System.Threading.Thread.Sleep(100);
                    }
                    finally
                    {
                        WarningClose(false);
                    }
                }

                /*Handle Secondary shifts*/
                if (shiftLevel == DbShift.ShiftLevel.Primary && DB.Shop.SecondaryShiftType != DbShift.ClosingType.EndOfDay)
                {
                    // This flag is passed as noDrawerCount to the final till close, so when
                    // secondaries were handled here, the primary close asks for no drawer count of
                    // its own.
                    secondaryShiftsHandled = true;
                    DbShift[] shifts;
                    DbShift secondaryShiftForClosing;
                    DB.GetShifts(out shifts, out secondaryShiftForClosing);

                    for (int i = 0; i < shifts.Length; i++)
                    {
                        //If i'm using the secondary shift, its document grouping value could be changed
                        if (shifts[i].Equals(SecondaryShift))
                        {
                            // As in the other flows, the in-memory SecondaryShift takes the
                            // database ID and replaces the entry, so changes to the instance this
                            // till is using are part of the close.
                            SecondaryShift.ID = shifts[i].ID;
                            shifts[i] = SecondaryShift;
                            break;
                        }
                    }

                    switch (DB.Shop.SecondaryShiftType)
                    {
                        #region HandleSecondariesDaily
                        case DbShift.ClosingType.EndOfDay:
                            // Manage secondary closing
                            DbShift secondaryOnly = DB.LookForShift(shifts, DB.Shop.SecondaryShiftType, DbShift.ShiftLevel.Secondary, 0);
                            // This call skips messages, the drawer count and the BeforeShiftClose
                            // hook, but still runs the safe-closing check.
                            if (!CloseShiftAndPrint(ref secondaryOnly, reportTemplateID, false, false, false, false, true))
                                return false;
                            break;
                        #endregion
                        #region HandleSecondariesNormal
                        case DbShift.ClosingType.ByTill:
                            // The count includes the current operator's own open secondary, which
                            // is why the messages show numDrawers - 1. For example, three open
                            // secondaries produce "other 2 operators".
                            int numDrawers = 0;
                            foreach (DbShift shift in shifts)
                            {
                                if (shift.Level == DbShift.ShiftLevel.Secondary && shift.Open)
                                    numDrawers++;
                            }

                            // FinalDrawerCountMandatory only changes the wording; both branches
                            // ask only when askConfirmation is true and there is more than one
                            // open drawer.
                            if (DB.Shop.FinalDrawerCountMandatory && numDrawers > 1)
                            {
                                if (askConfirmation && !MsgQuestion(Translation.Trl.T("There are other {0} operators working on this till.\nIf you continue, other drawers will not be counted.\nClose the till anyway?", numDrawers - 1), int.MaxValue))
                                    return false;
                            }
                            else if (numDrawers > 1)
                            {
                                if (askConfirmation && !MsgQuestion(Translation.Trl.T("There are other {0} operators working on this till.\nClose the till anyway?", numDrawers - 1), int.MaxValue))
                                    return false;
                            }

                            foreach (DbShift shift in shifts)
                            {
                                if (shift.Level == DbShift.ShiftLevel.Secondary && shift.Open)
                                {
                                    // skipInteractiveActions is true for shifts owned by other
                                    // operators, so the safe-closing check, drawer count and
                                    // messages apply only to the current operator's own shift.
                                    DbShift secondaryShiftWorkaround = shift;
                                    //Moved the close operation here to allow the suspended tables to be shown inside the shift report
                                    if (!CloseShiftAndPrint(ref secondaryShiftWorkaround, reportTemplateID, shift.OperatorID != CurrentOperator.ID, false))
                                        return false;
                                }
                            }
                            break;
                        #endregion
                        #region HandleSecondariesForced
                        case DbShift.ClosingType.ByTill24Hours:

                            // A positive count of operators who worked since the shift opened
                            // triggers a question, unless askConfirmation is false.
                            int nOtherOperatorsWorked = DB.CheckActiveOperatorsInShift(currentShift.OpeningDate);

                            if (nOtherOperatorsWorked > 0)
                            {
                                if (askConfirmation && !MsgQuestion(Translation.Trl.T("Other {0} operators worked on this till\nbut didn't close their shift.\nClose the till anyway?", nOtherOperatorsWorked), int.MaxValue))
                                    return false;
                            }

                            // When offline with no started MSP, no secondary is closed. Without
                            // confirmation, the flow goes straight on to the primary close.
                            if (!DBM.Online && (MSP == null || !MSP.Started))
                            {
                                if (askConfirmation && !MsgQuestion(Translation.Trl.T("The till is offline, so it is not possible to close your secondary shift.\nClose the till anyway?"), int.MaxValue))
                                    return false;
                            }
                            else
                            {
                                // Without confirmation, the current operator's secondary shifts
                                // are closed without asking; secondaries of other operators are
                                // never closed on this path.
                                if (!askConfirmation || MsgQuestion(Translation.Trl.T("Do you want to close your shift, too?"), int.MaxValue))
                                {
                                    foreach (DbShift secondaryShift in shifts)
                                    {
                                        if (secondaryShift.Level == DbShift.ShiftLevel.Secondary && secondaryShift.Open && secondaryShift.OperatorID == CurrentOperator.ID)
                                        {
                                            DbShift secondaryShiftWorkaround = secondaryShift;
                                            if (!CloseShiftAndPrint(ref secondaryShiftWorkaround, reportTemplateID, false, false))
                                                return false;
                                        }
                                    }
                                }
                            }
                            break;
                            #endregion
                    }
                }

                /*Do Till closing*/
                if (CloseShiftAndPrint(ref currentShift, reportTemplateID, false, false, false, secondaryShiftsHandled, true))
                {
                    //Log the printing, I need it before the Closing num increment or the report will not log itself
                    log = new DbActivityLog(DB.Till.ID, CurrentOperator)
                    {
                        ActivityType = DbActivityLog.ActivityTypes.ClosingStep,
                        Notes1 = "Closing statistics printed"
                    };
                    // This second log entry is written only after the till close succeeded.
                    DB.InsertActivityLog(GetCurrentTransactionGUID(), log);

                    // The operator is logged out unless the application is closing, and the method
                    // then reports success.
                    if (!CloseApplicationInProgress)
                        OperatorLogout();
                    return true;
                }
                return false;
            }
            finally
            {
                // This also runs after exceptions, so devices are not left disabled.
                devicesDisabled = false;
                IsCloseShiftInProgress = false;
            }
        }

        [Obsolete]
        private bool CloseShiftAndPrint(DbShift shift, int reportTemplateID, bool skipInteractiveActions, bool forcedClose)
        {
            // A by-value parameter is copied into a local because a ref argument needs a variable;
            // a replacement object set by the callee never reaches the caller.
            DbShift shiftWorkaround = shift;
            return CloseShiftAndPrint(ref shiftWorkaround, reportTemplateID, skipInteractiveActions, forcedClose);
        }

        private bool CloseShiftAndPrint(ref DbShift shift, int reportTemplateID, bool skipInteractiveActions, bool forcedClose)
        {
            // skipMessages and noDrawerCount follow skipInteractiveActions, and noBeforeShiftClose
            // is false, so the plugin hook always runs through this overload.
            return CloseShiftAndPrint(ref shift, reportTemplateID, skipInteractiveActions, forcedClose, skipInteractiveActions, skipInteractiveActions, false);
        }

        [Obsolete]
        public bool CloseShiftAndPrint(DbShift shift, int reportTemplateID, bool skipInteractiveActions, bool forcedClose, bool skipMessages, bool noDrawerCount, bool noBeforeShiftClose)
        {
            // The same copying as the other obsolete overload applies, so the caller keeps its
            // original reference.
            DbShift shiftWorkaround = shift;
            return CloseShiftAndPrint(ref shiftWorkaround, reportTemplateID, skipInteractiveActions, forcedClose, skipMessages, noDrawerCount, noBeforeShiftClose);
        }

        /// <returns>True if the closing passed, false if the closing must be forced or aborted.</returns>
        public bool CloseShiftAndPrint(ref DbShift shift, int reportTemplateID, bool skipInteractiveActions, bool forcedClose, bool skipMessages, bool noDrawerCount, bool noBeforeShiftClose)
        {
            // Steps run in a fixed order: checks, drawer count, device closing, number
            // reservation, report, DB close, event tasks, plugin notification and number
            // confirmation. Any exception is caught by the outer catch, which shows an error and
            // returns false.
            bool result;
            try
            {
                // A null shift or an in-memory-only shift counts as closed, so callers that close
                // optional shifts go on.
                if (shift == null)
                    return true;

                if (shift.MemoryOnly)
                    return true;

                // ForcedClose is set on the shift before any check, so it stays set even when a
                // later check aborts.
                shift.ForcedClose = forcedClose;

                if (!skipInteractiveActions && !SafeClosingCheckPassed(shift))
                    return false;

                if (!noBeforeShiftClose && PM.BeforeShiftClose(shift, forcedClose, skipMessages))
                    return false;

                #region Drawer contents management
                // The drawer count needs the mandatory setting with both flags false. It is then
                // limited to shifts of this shop where the primary type is not EndOfDay, and to
                // the level that holds the drawer: primary when secondaries are EndOfDay,
                // otherwise secondary. For example, with ByTill secondaries, closing a secondary
                // is counted and closing the primary is not.
                if (DB.Shop.FinalDrawerCountMandatory && !noDrawerCount && !skipInteractiveActions)
                {
                    bool forcedReturn = false;
                    if (shift.ShopID == DB.Shop.ID &&
                        DB.Shop.PrimaryShiftType != DbShift.ClosingType.EndOfDay &&
                        ((DB.Shop.SecondaryShiftType == DbShift.ClosingType.EndOfDay && shift.Level == DbShift.ShiftLevel.Primary) ||
                          (DB.Shop.SecondaryShiftType != DbShift.ClosingType.EndOfDay && shift.Level == DbShift.ShiftLevel.Secondary)))
                    {
                        ProcessDrawerContents(DrawerCountType.Final, CallingDrawerCount.ByClosing, ref shift, CurrentOperator, null, out forcedReturn);
                    }
                    // ProcessDrawerContents can set forcedReturn, which aborts the close with
                    // false before any device or DB change.
                    if (forcedReturn)
                        return false;
                }
                #endregion

                // This is true only when all three flags are true, as in a background close
                // through the four-argument overload with backgroundClose set.
                bool tillClosingSkipMessages = (skipInteractiveActions && skipMessages && noDrawerCount);
                #region Close terminal, fiscal printer and EFTs
                try
                {
                    // Only a primary shift of type EndOfDay or ByTill24Hours ends the EFT day. The
                    // fiscal printer is also closed when one is present, and never in training
                    // mode.
                    if (shift.Level == DbShift.ShiftLevel.Primary &&
                        (shift.Type == DbShift.ClosingType.EndOfDay || shift.Type == DbShift.ClosingType.ByTill24Hours))
                    {
                        CCM.EFTEndOfDay();
                        if (IsFiscalPrinterPresent() && !Training)
                        {
                            FrontEnd.Devices.SharedInterfaces.FiscalPrinterClosingData closingData = (FrontEnd.Devices.SharedInterfaces.FiscalPrinterClosingData)
                                CoordinEvent(BLogicEvents.CloseFiscalPrinter, null, null);

                            // A null closing result leaves the shift's fiscal fields unchanged.
                            if (closingData != null)
                            {
                                shift.FiscalPrinterSerialNum = closingData.SerialNumber;
                                shift.FiscalClosingNum = closingData.ClosingNum;
                                shift.FiscalBillsPrinted = closingData.FiscalBillsPrinted;
                                shift.FiscalTurnoverAmount = closingData.TurnoverAmount;
                                shift.FiscalRefundsAmount = closingData.RefundsAmount;
                                shift.FiscalDiscountsAmount = closingData.DiscountsAmount;
                                shift.FiscalCollectedAmount = closingData.CollectedAmount;
                                shift.FiscalNonCollectedAmount = closingData.NonCollectedAmount;
                                shift.FiscalReturnTransactions = closingData.ReturnTransactions;
                                shift.FiscalReturnTransactionsAmount = closingData.ReturnTransactionsAmount;
                                shift.FiscalJournalLinesAvaliable = closingData.JournalLinesAvaliable;
                                shift.FiscalJournalClosingsAvailable = closingData.JournalClosingsAvailable;
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    Debug.Trace.LogException(exc);
                    // The wrapped exception reaches the outer catch before any closing number is
                    // reserved, so nothing has to be returned.
                    throw new ApplicationException("Could not close EFT terminal or fiscal printer", exc);
                }
                #endregion

                #region Shift closing
                // An existing positive ClosingNum is kept. Otherwise the next daily number is
                // reserved and the flag marks that it must be given back on failure.
                bool daillyClosingNumShouldBeRecovered = shift.ClosingNum <= 0;
                if (daillyClosingNumShouldBeRecovered)
                    shift.ClosingNum = DB.Counters.GetNextDailyClosingNum(shift.Level == DbShift.ShiftLevel.Primary);
                try
                {
                    // The report is produced after the number is reserved and before the DB close.
                    // It also stamps the shift's ClosingDate.
                    PrintShiftStatistics(ref shift, reportTemplateID, skipInteractiveActions, skipMessages);
                    try
                    {
                        try
                        {
                            if (!skipMessages)
                                WarningInformation(Translation.Trl.T("Closing in progress...\nPlease wait"));

                            // For ByTill24Hours shifts, the temporary table group is deleted only
                            // while online, and MSP is notified whenever it exists.
                            if (shift.Type == DbShift.ClosingType.ByTill24Hours)
                            {
                                if (DBM.Online)
                                    DB.DeleteTemporaryOperatorTableGroup(shift.OperatorID, false);
                                if (MSP != null)
                                    MSP.NotifyDeleteOperatorTableGroupAssignment(shift.OperatorID);
                            }

                            //Ok, now I can clear the task.
                            daillyClosingNumShouldBeRecovered = false;

                            //Close in local and register the closing for sending it to cm
                            DB.CloseShift(ref shift, DB.OfflineTransactionsFilesCount > 0);
                        }
                        catch (Exception exce)
                        {
                            Debug.Trace.LogException(exce);
                            throw new ApplicationException("Could not close shift", exce);
                        }
                    }
                    finally
                    {
                        // The warning is closed whether or not the DB close succeeded.
                        if (!skipMessages)
                            WarningClose(false);
                    }
                }
                catch (Exception)
                {
                    // The number is given back only while the flag is still set, that is, when
                    // printing or the table-group cleanup failed. A failure inside DB.CloseShift
                    // keeps the number reserved.
                    if (daillyClosingNumShouldBeRecovered)
                        DB.Counters.ReuseDailyClosingNum(shift.ClosingNum, shift.Level == DbShift.ShiftLevel.Primary);
                    //Re launch the exception to track down the history of the bug
                    throw;
                }
                #endregion

                #region Event Driven Tasks
                // Event-driven tasks run only after a successful DB close and may replace
                // CurrentTransaction through the ref argument.
                if (shift.Level == DbShift.ShiftLevel.Primary)
                    DB.ExecuteEventDrivenTillTasks(DbEventDrivenTillTask.TillEvent.AfterPrimaryShiftClosing, ref CurrentTransaction);
                else
                    DB.ExecuteEventDrivenTillTasks(DbEventDrivenTillTask.TillEvent.AfterSecondaryShiftClosing, ref CurrentTransaction);
                #endregion Event Driven Tasks

                PM.AfterShiftClosing(shift, tillClosingSkipMessages);

                // The number is confirmed last. If event tasks or the plugin notification throw,
                // it is neither confirmed nor given back, and the result is false.
                DB.Counters.ConfirmDailyClosingNum(shift.Level == DbShift.ShiftLevel.Primary);

                result = true;
            }
            catch (Exception tillClosingExc)
            {
                result = false;
                // The error is shown even when skipMessages is true, and the text uses the shift's
                // string form.
                string errorText = "CloseAndShiftPrint: Closing of shift " + shift + " has failed.";
                MsgError(errorText, int.MaxValue);
                Debug.Trace.LogException(tillClosingExc, errorText, false);
            }
            return result;
        }

        /// <summary>
        /// Prints the shift report
        /// </summary>
        /// <param name="shift">Shift to print</param>
        /// <param name="reportTemplateID">ReportTemplateID to use as primary template</param>
        /// <param name="skipPreview">Skip print preview</param>
        /// <param name="skipMessages">Do not show messages while generating the report</param>
        [Obsolete]
        public void PrintShiftStatistics(DbShift shift, int reportTemplateID, bool skipPreview, bool skipMessages)
        {
            // This obsolete wrapper copies the reference, so a shift replaced by the report
            // generator is not returned to the caller.
            DbShift shiftWorkaround = shift;
            PrintShiftStatistics(ref shiftWorkaround, reportTemplateID, skipPreview, skipMessages);
        }

        /// <summary>
        /// Prints the shift report
        /// </summary>
        /// <param name="shift">Shift to print. Fiscal values can be set inside the shift data through the before printing event</param>
        /// <param name="reportTemplateID">ReportTemplateID to use as primary template</param>
        /// <param name="skipPreview">Skip print preview</param>
        /// <param name="skipMessages">Do not show messages while generating the report</param>
        public void PrintShiftStatistics(ref DbShift shift, int reportTemplateID, bool skipPreview, bool skipMessages)
        {
            try
            {
                // ClosingDate is set here from SystemTime, so the report's end date matches the
                // date the shift is later closed with.
                shift.ClosingDate = SystemTime;
                shift.IsFakeClosingDate = false;

                // The template is looked up by ID or by the default file name, and the result may
                // be null.
                DbReportTemplate rt = DB.GetReportTemplateByIDOrFile(reportTemplateID, "ReportTemplate.xslt");
                UserInterface.Interfaces.ReportInputParameters rip = new UserInterface.Interfaces.ReportInputParameters();

                // Skipping the preview disables date editing and turns preview mode into direct
                // printing; other print modes stay as configured.
                if (rt != null && skipPreview)
                {
                    rt.CanEditDate = false;
                    if (rt.PrintMode == DbReportTemplate.PrintModes.ShowPreview)
                        rt.PrintMode = DbReportTemplate.PrintModes.Print;
                }

                rip.StartDate = shift.OpeningDate;
                rip.EndDate = shift.ClosingDate;
                rip.OperatorID = shift.OperatorID;
                rip.TillID = shift.TillID;
                rip.ShopID = shift.ShopID;
                // This first value applies only to the default-template branch below; a configured
                // template recalculates it.
                rip.UseLocalDB = shift.TillID != 0;
                rip.ShowMessages = !skipMessages;
                rip.OperatorLanguageID = Translation.Trl.OperatorLanguageID;

                DbShift currentOtherShift = null;
                // Only a primary EndOfDay or ByTill24Hours shift gets a companion shift. A missing
                // one is replaced by an empty DbShift, so it is never null on this path.
                if (shift.Level == DbShift.ShiftLevel.Primary)
                {
                    if (shift.Type == DbShift.ClosingType.EndOfDay || shift.Type == DbShift.ClosingType.ByTill24Hours)
                    {
                        DbShift[] shifts;
                        DB.GetShifts(out shifts, out currentOtherShift);
                        if (currentOtherShift == null) currentOtherShift = new DbShift();
                    }
                }

                //This is done to avoid forcing the client to remap a template in case of CM has fallen
                if (rt == null && currentOtherShift != null)
                {
                    // Without a template, a report is still generated with an empty template on
                    // the local DB, but it is neither printed nor passed to the plugin hook. For
                    // any other shift without a template, nothing is generated at all.
                    rt = new DbReportTemplate();
                    rip.UseLocalDB = true;
                    LocalDatabase.ReportGenerator reportGenerator = new LocalDatabase.ReportGenerator(this);
                    reportGenerator.ExecuteReport(rt, rip, ref shift, currentOtherShift, Training);
                }
                else
                if (rt != null)
                {
                    LocalDatabase.ReportGenerator reportGenerator = new LocalDatabase.ReportGenerator(this);
                    // A configured template uses the local DB when the shift has a till, or when
                    // the template asks for it and MSP is started.
                    rip.UseLocalDB = shift.TillID != 0 || (rt.UseLocalDB && MSP != null && MSP.Started);
                    string content = reportGenerator.ExecuteReport(rt, rip, ref shift, currentOtherShift, Training);
                    bool print = true;
                    // Here a true return from the hook allows printing, the reverse of the hooks
                    // above, where true aborts; a false return skips printing entirely.
                    if (PM.BeforePrintClosingShift(content, rt))
                    {
                        switch (rt.PrintMode)
                        {
                            case DbReportTemplate.PrintModes.ShowPreview:
                                // From the preview, the report is printed only when CoordinEvent
                                // returns true; OnlyJournal never prints, and other modes print
                                // directly.
                                print = (bool)CoordinEvent(BLogicEvents.PreviewBill, new UserInterface.Interfaces.PrinterPreviewParameters(content, true), null);
                                break;

                            case DbReportTemplate.PrintModes.OnlyJournal:
                                print = false;
                                break;
                        }

                        if (print)
                        {
                            // Page-paragraph templates print without a logo through
                            // PrintReceiptInvoice, while empty or other templates go to
                            // PrintBill01.
                            if (rt.Template != "" && QUAVORIX.FrontEnd.Templates.XMLTransformer.IsPageParagraphTemplate(rt.Template))
                                PrintReceiptInvoice(content, FrontEnd.Devices.SharedInterfaces.SlipPrinterPrinterData.PrintType.NoLogo);
                            else
                                PrintBill01(content, false, skipMessages);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // When called from CloseShiftAndPrint, this wrapped exception makes it give back a
                // newly reserved closing number and return false.
                throw new ApplicationException("Tills statistics failed", exc);
            }
        }
    }
}
