/*
 * Implements the operator pause lock and the drawer count flow of BLogic. OperatorPause first
 * checks that no transaction close, application close, background EFT authorization, split,
 * customer or payment blocks the pause. It then writes a pause start activity row and loops on
 * PauseForm until the same operator, a holder of the PauseOverride permission, a logout or an
 * application close releases the till; an unlock by another operator voids open items and logs
 * out. Each ProcessDrawerContents overload ends in the six-argument version with a ref shift and
 * out isCanceled, which picks the shift, opens the drawers, loops on drawer count entry, prints
 * the report and writes an audit log. RecalculateDrawerCountAmounts fills a final count with the
 * initial amounts before entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Templates;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// BLogic
    /// </summary>
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        #region "Operators"

        /// <summary>
        /// Locks the session
        /// </summary>
        public void OperatorPause()
        {
            // Any exception thrown during the pause, including one from inside the unlock loop, is
            // caught at the end and passed to Trace.LogException, so it does not reach the caller.
            try
            {
                // Without a logged operator there is nothing to lock, and the log lines below read
                // CurrentOperator's code and description.
                if (CurrentOperator == null)
                    return;

                // A pause is refused silently while a transaction close or application close is
                // running.
                if (closingTransaction || closeApplicationInProgress)
                    return;

                // While CCM.BackgroundAuthorizationsPresent is true the pause is refused with a
                // warning, and the same happens below whenever MSM is set.
                if (CCM != null && CCM.BackgroundAuthorizationsPresent)
                {
                    MsgWarning(Trl.T("EFT authorization in progress.\nPause not allowed"));
                    return;
                }

                if (MSM != null)
                {
                    MsgWarning(Trl.T("Split in progress, pause not allowed"));
                    return;
                }

                // EjectCard runs before the transaction checks, so a card is ejected even when a
                // later check refuses the pause.
                EjectCard();

                if (CurrentTransaction != null)
                {
                    // Card readers and the barcode reader stay disabled while the transaction is
                    // examined; the finally re-enables them on every exit path, including the
                    // early returns for a customer or a payment.
                    try
                    {
                        CoordinEvent(BLogicEvents.DisableCardReaders);
                        CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);

                        // A transaction on a table is suspended through ProcessSuspendTable only
                        // when DB.Till.SuspendOperator is false.
                        if (CurrentTransaction.Table != null)
                        {
                            if (!DB.Till.SuspendOperator
                             && (NodeType != MSPNodeType.Slave
                            || !    DB.Till.SuspendOperator))
                                ProcessSuspendTable(false, true);
                        }
                        else if (CurrentTransaction.Customer != null)
                        {
                            // A customer attached to a transaction with no sale items is detached:
                            // the suspended customer is cleared and the customer removed, with
                            // readers enabled around the removal and the item list refreshed
                            // afterwards.
                            if (!CurrentTransaction.GetHasSaleItemsDefined(this))
                            {
                                this.CoordinEvent(BLogicEvents.EnableCardReaders);
                                this.DBM.Suspensions.ClearSuspendedCustomer(this.CurrentTransaction, false);
                                this.CurrentTransaction.RemoveCustomer(this, true);
                                this.CoordinEvent(BLogicEvents.DisableCardReaders);
                                this.CoordinEvent(BLogicEvents.RefreshTransactionItems);
                            }
                        }
                        // Checked again after the detach above, so only a customer that remains
                        // because sale items exist blocks the pause.
                        if (CurrentTransaction.Customer != null)
                        {
                            MsgError(Trl.T("It is not possible to go in pause if a customer\nis present in the current transaction"));
                            return;
                        }
                        // Payments are looked at only when the transaction has data; any payment
                        // at all blocks the pause.
                        if (CurrentTransaction.HasDataDefined)
                        {
                            TransPayment[] p = CurrentTransaction.GetPayments(this);
                            if (p != null && p.Length > 0)
                            {
                                MsgError(Trl.T("It is not possible to go in pause if a payment\nis present in the current transaction"));
                                return;
                            }
                        }
                    }
                    finally
                    {
                        CoordinEvent(BLogicEvents.EnableCardReaders);
                        CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
                    }
                }

                // From here the pause is committed: the key removal prompt is raised, the start is
                // recorded, and tillPaused is set before the OperatorPauseStart activity row is
                // written.
                CoordinEvent(BLogicEvents.RemoveWaiterKey, Trl.T("Please remove your key"));
                JM.JournalTime(this, Trl.TS("Till paused. Operator: {0} ({1})", CurrentOperator.Code, CurrentOperator.Description));
                Trace.Trc("Till paused. Operator: {0} ({1})", CurrentOperator.Code, CurrentOperator.Description);

                tillPaused = true;

                {
                    DbActivityLog a = new DbActivityLog(DB.Till.ID, CurrentOperator);
                    a.ActivityType = DbActivityLog.ActivityTypes.OperatorPauseStart;
                    DB.InsertActivityLog(GetCurrentTransactionGUID(), a);
                }

                // op holds the operator identified during the current loop pass; it is checked
                // after the branch on pauseResult and drives the unlock decision.
                DbOperator op = null;

                // Each pass shows the closed till on the displays and waits on PauseForm; the loop
                // ends only when a branch leaves tillPaused false.
                while (tillPaused)
                {
                    this.UpdateDisplays((display) => display.TillClosed(this.DB.Till));

                    // The result type selects the unlock path: null leads to GetOperatorLogin,
                    // CardInfo, WaiterKeyInfo and BarcodeInfo are resolved as credentials, and a
                    // DbOperator is taken as an automatic logout.
                    object pauseResult = PauseForm(CurrentOperator.Code, CurrentOperator.Description);
                    if (pauseResult == null)
                    {
                        // If CurrentOperator became null while the form was shown, the pause ends
                        // with op null, so the override check and the void below are skipped.
                        if (CurrentOperator == null)
                        {
                            op = null;
                            tillPaused = false;
                            JM.JournalTime(this, Trl.TS("Till unpaused. No operator."));
                            Trace.Trc("Till unpaused. No operator.");
                        }
                        else
                        {
                            string res;
                            // GetOperatorLogin is seeded with the paused operator's code; res
                            // carries the text shown in the invalid waiter key error.
                            GetOperatorLoginResult r = GetOperatorLogin(CurrentOperator.Code, out op, out res, "");
                            if (r == GetOperatorLoginResult.ManualLogin
                             || r == GetOperatorLoginResult.WaiterKeyLogin)
                            {
                                // A login that yields no operator shows an error and leaves
                                // tillPaused set, so the loop prompts again.
                                if (op == null)
                                {
                                    if (r == GetOperatorLoginResult.ManualLogin)
                                    {
                                        CoordinEvent(BLogicEvents.DisableCardReaders);
                                        CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);
                                        MsgError(Trl.T("Invalid usercode or password"));
                                        CoordinEvent(BLogicEvents.EnableCardReaders);
                                        CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
                                    }
                                    else
                                    {
                                        CoordinEvent(BLogicEvents.DisableCardReaders);
                                        CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);
                                        MsgError(Trl.T("Invalid waiter key\n{0}", res));
                                        CoordinEvent(BLogicEvents.EnableCardReaders);
                                        CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
                                    }
                                }
                            }
                            else
                            {
                                // A canceled login ends the pause only while LogoutInProgress is
                                // set; any other cancel just returns to PauseForm.
                                if (r == GetOperatorLoginResult.OperationCanceled
                                 && LogoutInProgress)
                                {
                                    op = null;
                                    tillPaused = false;
                                    JM.JournalTime(this, Trl.TS("Till unpaused by logout. No Operator."));
                                    Trace.Trc("Till unpaused by logout. No Operator.");
                                }

                            }

                            // An application close requested during the login clears tillPaused so
                            // the loop can end, though an operator found by the login is still
                            // checked below.
                            if (closeApplicationInProgress)
                            {
                                tillPaused = false;
                            }
                        }
                    }
                    else if (pauseResult is CardInfo)
                    {
                        CardInfo ci = (CardInfo)pauseResult;
                        // The card number is looked up only when DecodeBadge accepts the card; an
                        // unknown or inactive operator is rejected, the card ejected and op reset
                        // so the loop prompts again.
                        if (DecodeBadge(ci))
                        {
                            op = DB.GetOperatorByCardNum(ci.CardNum);
                            if (op == null || !op.IsActive)
                            {
                                CoordinEvent(BLogicEvents.DisableCardReaders);
                                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);
                                MsgError(Trl.T("Invalid waiter card\n'{0}'", ci.CardNum));
                                CoordinEvent(BLogicEvents.EnableCardReaders);
                                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
                                EjectCard();
                                op = null;
                            }
                        }
                    }
                    else if (pauseResult is WaiterKeyInfo)
                    {
                        WaiterKeyInfo wki = (WaiterKeyInfo)pauseResult;
                        // An empty key number is ignored and the loop prompts again; otherwise the
                        // key is resolved through the same card-number lookup.
                        if (wki.KeyNum != "")
                        {
                            op = DB.GetOperatorByCardNum(wki.KeyNum);
                            if (op == null || !op.IsActive)
                            {
                                CoordinEvent(BLogicEvents.DisableCardReaders);
                                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);
                                MsgError(Trl.T("Invalid waiter key\n'{0}'", wki.KeyNum));
                                CoordinEvent(BLogicEvents.EnableCardReaders);
                                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
                                op = null;
                            }
                        }
                    }
                    else if (pauseResult is BarcodeInfo)
                    {
                        BarcodeInfo bi = (BarcodeInfo)pauseResult;
                        // A barcode is resolved through the card-number lookup as well, and an
                        // empty one is ignored.
                        if (!String.IsNullOrEmpty(bi.Barcode))
                        {
                            op = DB.GetOperatorByCardNum(bi.Barcode);
                            if (op == null || !op.IsActive)
                            {
                                CoordinEvent(BLogicEvents.DisableCardReaders);
                                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);
                                MsgError(Trl.T("Invalid waiter key\n'{0}'", bi.Barcode));
                                CoordinEvent(BLogicEvents.EnableCardReaders);
                                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
                                op = null;
                            }
                        }
                    }
                    else if (pauseResult is DbOperator)
                    {
                        // An automatic logout ends the pause without setting op, so no override
                        // check, secondary operator or void follows.
                        DbOperator dbop = (DbOperator)pauseResult;
                        JM.JournalTime(this, Trl.TS("Till unpaused by automatic logout. Operator: {0} ({1})", dbop.Code, dbop.Description));
                        Trace.Trc("Till unpaused by automatic logout. Operator: {0} ({1})", dbop.Code, dbop.Description);
                        tillPaused = false;
                    }

                    if (op != null)
                    {
                        // The paused operator can always unlock; another operator needs the
                        // PauseOverride permission, otherwise the error is shown and continue
                        // skips the OperatorPauseEnd block for this pass.
                        if (op.ID == CurrentOperator.ID
                        || CheckPermission(op.ID, "PauseOverride"))
                        {
                            tillPaused = false;
                            JM.JournalTime(this, Trl.TS("Till unpaused. Operator: {0} ({1})", op.Code, op.Description));
                            Trace.Trc("Till unpaused. Operator: {0} ({1})", op.Code, op.Description);
                        }
                        else
                        {
                            CoordinEvent(BLogicEvents.RemoveWaiterKey, Trl.T("Please remove your key"));
                            CoordinEvent(BLogicEvents.DisableCardReaders);
                            CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);
                            MsgError(Trl.T("Till can be unlocked only by operator {0} or by a supervisor", CurrentOperator.Code));
                            CoordinEvent(BLogicEvents.EnableCardReaders);
                            CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
                            tillPaused = true;
                            continue;
                        }
                    }

                    {
                        // The OperatorPauseEnd row is built on each pass that reaches here but
                        // written only when that pass leaves tillPaused false.
                        DbActivityLog a = new DbActivityLog(DB.Till.ID, CurrentOperator);
                        a.ActivityType = DbActivityLog.ActivityTypes.OperatorPauseEnd;

                        // An unlock by a different operator records that operator as secondary and
                        // ends the session: open sub-items are voided first with a comment naming
                        // the unlocker, and the pause ends with OperatorLogout only if the void
                        // succeeds.
                        if (op != null && op.ID != CurrentOperator.ID)
                        {
                            a.SecondaryOperatorID = op.ID;

                            if (CurrentTransaction != null && CurrentTransaction.SubItemsCount > 0)
                            {
                                string s = Trl.T("Void Pause unlock: op {0}-{1}", op.Code,op.Description);
                                // The comment is cut to at most 40 characters; a 52-character text
                                // keeps its first 40, while a 30-character text is kept whole.
                                CurrentTransaction.Comment = s.Substring(0, Math.Min(s.Length, 40));
                                if (!ProcessVoidAllArticles(false))
                                {
                                    // When the void is refused the comment is cleared and the till
                                    // stays paused, so the loop asks for a credential again.
                                    if (this.CurrentTransaction != null && !string.IsNullOrWhiteSpace(this.CurrentTransaction.Comment))
                                    {
                                        this.CurrentTransaction.Comment = "";
                                    }
                                    tillPaused = true;
                                }
                                else
                                {
                                    tillPaused = false;

                                    OperatorLogout();
                                }
                            }
                            else
                            {
                                tillPaused = false;

                                OperatorLogout();
                            }
                        }

                        // TillOpened is skipped during application close or when CurrentOperator
                        // is null at this point.
                        if (!tillPaused)
                        {
                            DB.InsertActivityLog(this.GetCurrentTransactionGUID(), a);

                            //update displays
                            if (!closeApplicationInProgress && CurrentOperator != null)
                            {
                                this.UpdateDisplays((display) => display.TillOpened(this.DB.Till));
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Trace.LogException(x, false);
            }
        }

        #endregion

        /// <summary>
        /// Obsolete by-value form: the shift chosen inside is stored in this method's own parameter
        /// and is not returned to the caller.
        /// </summary>
        [Obsolete]
        public bool ProcessDrawerContents(DrawerCountType drawerCountType, CallingDrawerCount callingDrawerCount, DbShift currentShift)
        {
            return this.ProcessDrawerContents(drawerCountType, callingDrawerCount, ref currentShift);
        }

        /// <summary>
        /// Uses CurrentOperator as the credentials and passes no external writer.
        /// </summary>
        public bool ProcessDrawerContents(DrawerCountType drawerCountType, CallingDrawerCount callingDrawerCount, ref DbShift currentShift)
        {
            return this.ProcessDrawerContents(drawerCountType, callingDrawerCount, ref currentShift, CurrentOperator, null);
        }

        /// <summary>
        /// Obsolete by-value form with explicit credentials; a shift chosen inside is not returned
        /// to the caller.
        /// </summary>
        [Obsolete]
        public bool ProcessDrawerContents(DrawerCountType drawerCountType, CallingDrawerCount callingDrawerCount, DbShift currentShift, DbOperator userCredentials, XmlStringWriter externalWriter)
        {
            return this.ProcessDrawerContents(drawerCountType, callingDrawerCount, ref currentShift, userCredentials, externalWriter);
        }

        /// <summary>
        /// Discards the isCanceled result of the full overload.
        /// </summary>
        public bool ProcessDrawerContents(DrawerCountType drawerCountType, CallingDrawerCount callingDrawerCount, ref DbShift currentShift, DbOperator userCredentials, XmlStringWriter externalWriter)
        {
            bool unusused;

            return this.ProcessDrawerContents(drawerCountType, callingDrawerCount, ref currentShift, userCredentials, externalWriter, out unusused);
        }

        /// <summary>
        /// Obsolete by-value form that still returns isCanceled but not the chosen shift.
        /// </summary>
        [Obsolete]
        public bool ProcessDrawerContents(DrawerCountType drawerCountType, CallingDrawerCount callingDrawerCount, DbShift currentShift, DbOperator userCredentials, XmlStringWriter externalWriter, out bool isCanceled)
        {
            return this.ProcessDrawerContents(drawerCountType, callingDrawerCount, ref currentShift, userCredentials, externalWriter, out isCanceled);
        }

        /// <summary>
        /// Runs one drawer count and returns param.Save, so true means the entry was saved;
        /// isCanceled mirrors param.AbortClosing and also sets AbortMacro. A null currentShift is
        /// chosen from the shop shift types and written back through ref.
        /// </summary>
        public bool ProcessDrawerContents(DrawerCountType drawerCountType, CallingDrawerCount callingDrawerCount
            , ref DbShift currentShift, DbOperator userCredentials, XmlStringWriter externalWriter, out bool isCanceled)
        {
            Trace.Trc("BLogic.ProcessDrawerContents: enter");
            isCanceled = false;

            // Order-taking-only tills do no drawer count.
            if (CheckTillIsOrderTakingOnly(false, false))
                return false;

            // Till types other than POS, pocket PC, AVAddToSales, Review and OrderTaking return
            // false without any count.
            if (DB.Till.TillType != DbTill.Types.POS
                && DB.Till.IsPocketPC == false
                && DB.Till.TillType != DbTill.Types.AVAddToSales
                && DB.Till.TillType != DbTill.Types.Review
                && DB.Till.TillType != DbTill.Types.OrderTaking
               )
                return false;

            // An OrderTaking till in client working mode does not count either.
            if (DB.Till.TillType == DbTill.Types.OrderTaking)
            {
                var workMode = (WorkingModes)CoordinEvent(BLogicEvents.WorkingMode);
                if (workMode == WorkingModes.Client)
                    return false;
            }

            bool cashierDataExist = false;
            DrawerContentsParameters param = new DrawerContentsParameters();
            param.LoggedOperatorCredentials = userCredentials;
            bool handled;

            // PrintOnly skips shift selection and every eligibility check, so currentShift may
            // stay null for it.
            if ((drawerCountType == DrawerCountType.PrintOnly) == false)
            {
                if (currentShift == null)
                {
                    // With no shift supplied, the secondary shift is used unless its closing type
                    // is EndOfDay, in which case the primary shift is used; a primary closing type
                    // of EndOfDay returns false, with a warning for a ByFunction call.
                    if (DB.Shop.PrimaryShiftType != DbShift.ClosingType.EndOfDay) // No closing
                    {
                        if (DB.Shop.SecondaryShiftType != DbShift.ClosingType.EndOfDay)
                            currentShift = this.SecondaryShift;
                        else
                            currentShift = this.PrimaryShift;
                    }
                    else
                    {
                        if ((DB.Shop.PrimaryShiftType == DbShift.ClosingType.EndOfDay)
                            && (callingDrawerCount == CallingDrawerCount.ByFunction))
                        {
                            string s = Trl.T("This function is not available\nwhen the closing type is End of day");
                            if (callingDrawerCount != CallingDrawerCount.BackGround)
                                MsgWarning(s);
                            return false;
                        }
                        return false;
                    }
                    if (currentShift == null)
                        return false;
                }
                // Memory-only shifts are never counted.
                if (currentShift.MemoryOnly)
                    return false;
                if (callingDrawerCount != CallingDrawerCount.BackGround)
                {
                    // A ByFunction initial count goes on only when it is mandatory and still
                    // missing, or when an existing initial count is flagged PrintAtNextLogon; the
                    // latter sets cashierDataExist, which skips the drawer opening and entry and
                    // only prints and saves that count.
                    if ((callingDrawerCount == CallingDrawerCount.ByFunction)
                        && (drawerCountType == DrawerCountType.Initial))
                    {
                        if (DB.Shop.InitialDrawerCountMandatory == true
                            && currentShift.InitialDrawerCount == null)
                            Trace.Trc("Executing mandatory initial drawer count");
                        else if (currentShift.InitialDrawerCount != null && currentShift.InitialDrawerCount.PrintAtNextLogon)
                        {
                            Trace.Trc("Printing drawer count (ID={0}) received from Admin via P2P.", currentShift.InitialDrawerCount.ID);
                            cashierDataExist = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // A final count is blocked once its CurrentRetries reaches
                    // DB.Shop.DrawerCountRetries and that limit is above zero: with a limit of 3,
                    // CurrentRetries 3 returns false while 2 goes on. The warning is shown except
                    // on a ByClosing call.
                    if (drawerCountType == DrawerCountType.Final
                     && currentShift.FinalDrawerCount != null
                     && DB.Shop.DrawerCountRetries > 0
                     && currentShift.FinalDrawerCount.CurrentRetries >= DB.Shop.DrawerCountRetries)
                    {
                        if (callingDrawerCount != CallingDrawerCount.ByClosing)
                            MsgWarning(Trl.T("Final drawercount retries allowed caught up.\nCurrent drawer count is not editable."));
                        return false;
                    }
                }
            }
            // The info warning is closed in the finally around InitializeParameter even if that
            // call throws.
            WarningInformation(Trl.T("Initializing drawer count data..."));
            handled = false;
            // _drawerCountInProgress stays true until the outer finally, covering entry, printing
            // and the close-drawer prompt.
            _drawerCountInProgress = true;

            try
            {
                try
                {
                    param = InitializeParameter(currentShift, param, drawerCountType, callingDrawerCount, cashierDataExist);
                }
                finally
                {
                    WarningClose(false);
                }

                // The offline shifts file is checked before the shift changes and passed to
                // ChangeShiftAndSerialize later.
                bool offlineFileExists = File.Exists(this.DB.ShiftsOpenOfflineFile);
                // Drawers are opened only for a real count of an open shift outside background
                // mode; the second drawer opens only when DB.CurrenciesUseSecondDrawer is set.
                if ((drawerCountType == DrawerCountType.PrintOnly) == false)
                    if (cashierDataExist == false)
                        if (callingDrawerCount != CallingDrawerCount.BackGround)
                            if (currentShift.Open)
                            {
                                OpenDrawer(false);
                                if (DB.CurrenciesUseSecondDrawer)
                                    OpenDrawer(true);
                            }

                bool loop = true;

                // PM.CustomizeDrawerCountParameters gets the initialized parameters before both
                // the interactive entry and the background save.
                this.PM.CustomizeDrawerCountParameters(currentShift, param);

                // Background calls skip recalculation and entry and go straight to the save block.
                if (callingDrawerCount != CallingDrawerCount.BackGround)
                {
                    RecalculateDrawerCountAmounts(currentShift, param);

                    // Each pass snapshots the shift's current counts into oldDc and oldDci so an
                    // unsaved entry can be rolled back; the loop repeats only when
                    // PM.BeforeWriteDrawerCount cancels the save and leaves loop true.
                    while (loop && cashierDataExist == false)
                    {
                        DbDrawerCount oldDc = null;
                        ArrayList oldDci = null;
                        currentShift?.GetDrawerCountData(param.DrawerCount.IsInitDrawerCount, SystemTime, out oldDc, out oldDci);

                        // When PM.BeforeEnterDrawerCount returns true the EnterDrawerContents
                        // event is not raised and param is used as it stands.
                        handled = this.PM.BeforeEnterDrawerCount(param);
                        if (!handled)
                            CoordinEvent(BLogicEvents.EnterDrawerContents, param);

                        if (param.Save)
                        {
                            // The shift takes the entered data outside training mode, or in
                            // training mode only when the shift itself is a training shift.
                            if ((drawerCountType != DrawerCountType.PrintOnly) && (!Training || currentShift.Training))
                            {
                                // Salvo i dati dei contenuti di cassa sul turno che riceverà la Chiusura
                                currentShift.SetDrawerCountData(param);
                            }

                            if (drawerCountType == DrawerCountType.PrintOnly)
                                loop = false;
                            else
                            {
                                // PM.BeforeWriteDrawerCount can veto the save through cancelSave
                                // and can keep loop true to reopen entry.
                                bool cancelSave = false;
                                this.PM.BeforeWriteDrawerCount(drawerCountType, currentShift, userCredentials, null, ref cancelSave, ref loop);
                                param.Save &= !cancelSave;
                            }
                        }
                        else
                        {
                            loop = false;
                        }

                        if (param.Save)
                        {
                            loop = false;
                        }
                        else
                        {
                            // An entry that ends unsaved restores the snapshot taken at the top of
                            // the pass.
                            currentShift?.SetDrawerCountData(param.DrawerCount.IsInitDrawerCount, oldDc, oldDci);
                        }

                        // Items are reloaded from the shift so a repeated pass starts from the
                        // shift's current data.
                        if (drawerCountType != DrawerCountType.PrintOnly)
                        {
                            if (param.IsInitDrawerCount)
                                param.DrawerCountItems = currentShift?.InitialDrawerCountItems;
                            else
                                param.DrawerCountItems = currentShift?.FinalDrawerCountItems;
                        }
                    }
                }

                // isCanceled is taken from param.AbortClosing whether or not the entry ran.
                isCanceled = param.AbortClosing;

                if (isCanceled)
                {
                    AbortMacro = true;
                }

                // PM.BeforeSaveDrawerCount runs in every case; a true result skips the report,
                // serialization and printing, and also the audit log at the end.
                handled = this.PM.BeforeSaveDrawerCount(drawerCountType, currentShift, userCredentials, param.Save);
                // The save block runs for a saved entry, for a PrintAtNextLogon print, or for any
                // background call.
                if (param.Save || cashierDataExist || callingDrawerCount == CallingDrawerCount.BackGround)
                {
                    if (!handled)
                    {
                        bool lockingAcquired = false;

                        // Shift serialization happens only for a real count outside background
                        // mode, and in training mode only on a training shift.
                        if ((drawerCountType != DrawerCountType.PrintOnly) && (drawerCountType != DrawerCountType.PrintOnlyAndCheck))
                            if (callingDrawerCount != CallingDrawerCount.BackGround)
                                if (!Training || currentShift.Training)
                                {
                                    // Clearing PrintAtNextLogon before serialization keeps the
                                    // flagged count from printing again at the next logon.
                                    if (cashierDataExist && currentShift.InitialDrawerCount != null)
                                    {
                                        currentShift.InitialDrawerCount.PrintAtNextLogon = false;
                                    }

                                    try
                                    {
                                        // Polls every 100 ms with a wait message until
                                        // DB.ShiftsLock can be entered; the finally then exits it
                                        // and closes the message before lockingAcquired is set.
                                        while (!Monitor.TryEnter(DB.ShiftsLock))
                                        {
                                            WarningInformation(Trl.T("Shifts synchronization in progress...\nPlease wait"));
                                            Thread.Sleep(100);
                                        }
                                    }
                                    finally
                                    {
                                        Monitor.Exit(DB.ShiftsLock);
                                        WarningClose(false);
                                    }
                                    lockingAcquired = true;
                                }
                        // The report text is generated on every save path, including background
                        // and print-only calls; externalWriter is passed through to
                        // ExecuteDrawerReport.
                        string s = new ReportGenerator(this).ExecuteDrawerReport(param, null, externalWriter);
                        if (lockingAcquired)
                            this.DB.ChangeShiftAndSerialize(ref currentShift, false, offlineFileExists);

                        // Only interactive calls print; a background call ends with the report
                        // text and the serialized shift.
                        if (callingDrawerCount != CallingDrawerCount.BackGround)
                        {
                            DbReportTemplate rt = new DbReportTemplate();

                            // A positive DrawerCountTemplateID selects the shop template;
                            // otherwise the embedded DrawerCountTemplate.xslt is used.
                            if (DB.Shop.DrawerCountTemplateID > 0)
                                rt.Template = DB.GetTemplateByIDOrFile(DB.Shop.DrawerCountTemplateID, "");
                            else
                                rt.Template = BLResourceHelper.GetTemplate("DrawerCountTemplate.xslt");

                            // Page-paragraph templates are printed through PrintReceiptInvoice,
                            // any other or missing template through PrintBill01.
                            bool useXmlTransformer = rt.Template != null && XMLTransformer.IsPageParagraphTemplate(rt.Template);

                            bool printAgain;

                            do
                            {
                                if (useXmlTransformer)
                                {
                                    PrintReceiptInvoice(s, SlipPrinterPrinterData.PrintType.DrawerCountReport);
                                }
                                else
                                {
                                    PrintBill01(s);
                                }

                                // Printing repeats for as long as PM.AfterPrintDrawerCountReport
                                // sets printAgain.
                                printAgain = false;
                                this.PM.AfterPrintDrawerCountReport(param, ref printAgain);
                            } while (printAgain);
                        }
                    }
                }

                // The close-drawer prompt is skipped for tills with NoDrawerCheck, for background
                // calls, and when param.IgnoreOpenDrawer is set.
                if (!DB.Till.NoDrawerCheck && callingDrawerCount != CallingDrawerCount.BackGround && !param.IgnoreOpenDrawer)
                    AskCloseDrawer("");
            }
            finally
            {
                _drawerCountInProgress = false;
                Trace.Trc("BLogic.ProcessDrawerContents: exit");
            }

            // After any initial count, saved or not, both SC initializers get the current
            // operator's ID, else the credentials' ID, else 0.
            if (drawerCountType == DrawerCountType.Initial)
            {
                int drawerOperatorId = (CurrentOperator ?? userCredentials)?.ID ?? 0;
                SC.InitializeDrawerContentWarningAmount(drawerOperatorId);
                SC.InitializeDrawerContentAmount(drawerOperatorId);
            }

            // The audit entry is written unless PM.BeforeSaveDrawerCount handled the save.
            if (!handled)
            {
                string rem = "";
                if (drawerCountType == DrawerCountType.Initial
                    || drawerCountType == DrawerCountType.Final)
                {
                    // Initial and final counts use the note built from the shift; any other type,
                    // such as PrintOnly, is logged as "Only Print".
                    rem = TemplateHelper.GetDrawerActivityNote(drawerCountType, currentShift);
                }
                else
                    rem = "Only Print";

                this.AuditLogManager.Log(null, null, null, Core.DataClasses.LogActivityType.FrontEnd, Core.DataClasses.LogActivity.DrawerCountOperation
                    , rem, (CurrentOperator ?? userCredentials)?.ID, GetProductVersion());
            }

            return param.Save;
        }

        /// <summary>
        /// Sets the final count's starting amount from the shift's initial count items, and only
        /// for a final count that has an initial count. Items that are neither currencies nor cash
        /// equivalents add quantity times value on top of InitialCashAmount; currency quantities
        /// are summed per CurrencyID and converted by each matching currency's ChangeRatio.
        /// </summary>
        private void RecalculateDrawerCountAmounts(DbShift currentShift, DrawerContentsParameters param)
        {
            Dictionary<int, decimal> initialCurrencies = new Dictionary<int, decimal>();

            if (param.IsFinalDrawerCount && currentShift != null && currentShift.InitialDrawerCount != null)
            {
                param.InitialDrawerCountAmount = param.DrawerCount.InitialCashAmount;
                // InitialCurrenciesAmount is reset so the total does not build on a value from an
                // earlier call.
                param.DrawerCount.InitialCurrenciesAmount = 0;

                // Two currency items of 10 and 5 for one currency with ChangeRatio 1.2 give an
                // InitialCurrencies entry of 15 and add 18 to both InitialCurrenciesAmount and
                // InitialDrawerCountAmount.
                foreach (DbDrawerCountItem di in currentShift.InitialDrawerCountItems)
                    if (di.Type == DbDrawerCountItem.CountType.Currencies)
                    {
                        if (initialCurrencies.ContainsKey(di.CurrencyID))
                            initialCurrencies[di.CurrencyID] += di.NewQuantity;
                        else
                            initialCurrencies.Add(di.CurrencyID, di.NewQuantity);
                    }
                    else if (di.Type != DbDrawerCountItem.CountType.CashEquivalent)
                    {
                        param.InitialDrawerCountAmount += di.NewQuantity * di.NewValue;
                    }

                param.DrawerCount.InitialCurrencies = new Dictionary<int, decimal>();

                // A currency ID with no match in param.CurrenciesDC is left out of both totals and
                // of InitialCurrencies.
                foreach (var pair in initialCurrencies)
                    foreach (var c in param.CurrenciesDC)
                        if (pair.Key == c.ID)
                        {
                            var amount = pair.Value * c.ChangeRatio;
                            param.DrawerCount.InitialCurrenciesAmount += amount;
                            param.DrawerCount.InitialCurrencies[c.ID] = pair.Value;
                            param.InitialDrawerCountAmount += amount;
                        }
            }
        }


        /// <summary>
        /// Used to initialize the parameter instance on the XBLogic
        /// </summary>
        public DrawerContentsParameters InitializeParameter(DbShift currentShift, DrawerContentsParameters param, DrawerCountType drawerType)
        {
            // Uses background calling mode with cashierDataExist false.
            return InitializeParameter(currentShift, param, drawerType, CallingDrawerCount.BackGround, false);
        }
    }
}
