/*
 * Switches the logged-in operator, applies a supervisor's permission profile, logs the operator
 * out, shuts the program down, and picks up a key file left by the setup form. ChangeOperator
 * finds a new operator through a login prompt, a code or description search, or a list. Each
 * candidate is filtered by CanSwitchToAccessLevelWhitoutPassword against currentOperatorLevel.
 * CurrentOperator is then swapped, and it is rolled back if CheckOpening fails.
 * OperatorLogoutWithResult refuses while a split or background EFT authorization is pending,
 * suspends or cancels the open transaction, then clears operator state and notifies the UI through
 * CoordinEvent. TerminateProgram may defer closing until idle; otherwise it logs out and stops
 * each subsystem, logging failures and going on. Fields such as originalOperator,
 * resetPermissionType and LogoutInProgress carry state between these steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using QUAVORIX.Compression;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;
using QUAVORIX.Messaging;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.SharedLogic;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Serialization;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.SupplementsManager;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        /// <summary>
        /// Applies the permission profile of op when it differs from the current operator's, then
        /// records the executed function in the journal and activity log. Nothing happens when no
        /// operator is logged in. The merge flag and resetType are stored; a resetType of
        /// NextLogout makes OperatorLogoutWithResult call ResetPermissions.
        /// </summary>
        public void OperatorPermissions(int functionNum, bool mergePermissions, ResetPermissionTypes resetType, DbOperator op)
        {
            if (CurrentOperator != null)
            {
                // With the same profile there is nothing to override, so only the ChangeOperator
                // event, journal line and activity entry below are produced.
                if (op.PermissionProfileID != CurrentOperator.PermissionProfileID)
                {
                    mergeOperatorPermissions = mergePermissions;
                    // op is kept in permissionsSupervisor, and operatorLevelOverride takes the
                    // access level from op's profile rather than from the current operator's.
                    permissionsSupervisor = op;
                    DbPermissionProfile permissionProfile = DB.GetPermissionProfileByID(op.PermissionProfileID);
                    operatorLevelOverride = permissionProfile.AccessLevel;
                    JM.JournalTime(this, Trl.TS("Operator permission profile {0}. Operator: {1} {2}, new profile: {3} {4},"
                        , mergePermissions ? Trl.TS("merge") : Trl.TS("override")
                        , CurrentOperator.Code, CurrentOperator.Description
                        , permissionProfile.Code, permissionProfile.Description));
                    resetPermissionType = resetType;
                    // These two events are raised only when the profile actually changes; the
                    // ChangeOperator event below is raised in both cases.
                    CoordinEvent(BLogicEvents.SuspendedTablesChanged, true, null);
                    CoordinEvent(BLogicEvents.RefreshWindows, null, null);
                }
                CoordinEvent(BLogicEvents.ChangeOperator, null, null);
                JM.JournalTime(this, Trl.TS("Executed function: {0}", functionNum));
                // The entry is written under the current operator, with op as the secondary
                // operator and the current transaction's GUID.
                DbActivityLog dbActivityLog = new DbActivityLog(DB.Till.ID, CurrentOperator) { SecondaryOperatorID = op.ID };
                dbActivityLog.SetDataFunctionKey(functionNum);
                DB.InsertActivityLog(GetCurrentTransactionGUID(), dbActivityLog);
            }
        }
        /// <summary>
        /// functionParameter picks how the new operator is found. 0 prompts for a login, by manual
        /// code or waiter key. 3, 4 and 5 take a code, then fall back to a description search in
        /// three modes. Any other value lists candidates. The value is also passed to
        /// CanSwitchToAccessLevelWhitoutPassword, so values other than 1 to 5 permit nobody.
        /// Example: with 1, only operators with a strictly lower access level are offered.
        /// </summary>
        private void ChangeOperator(int functionParameter, Transaction transaction)
        {
            if (CurrentOperator != null)
            {
                DbOperator newOperator = null;
                // Stays OperationCanceled unless a path changes it; the list path sets
                // ManualLogin, and only WaiterKeyLogin triggers the key handling at the end.
                GetOperatorLoginResult getOperatorLoginResult = GetOperatorLoginResult.OperationCanceled;
                if (functionParameter == 0)
                {
                    // Re-prompts after an invalid code, password or key, and after
                    // WaiterKeyRemoved. Only a found operator or a cancel ends the loop.
                    bool repeat = true;
                    while (repeat)
                    {
                        string resultList;
                        // resultList is used only in the invalid-waiter-key message.
                        getOperatorLoginResult = GetOperatorLogin(out newOperator, out resultList, "");
                        switch (getOperatorLoginResult)
                        {
                            case GetOperatorLoginResult.ManualLogin:
                                if (newOperator == null)
                                {
                                    MsgError(Trl.T("Invalid usercode or password"));
                                }
                                else
                                {
                                    repeat = false;
                                }
                                break;
                            case GetOperatorLoginResult.WaiterKeyLogin:
                                if (newOperator == null)
                                {
                                    MsgError(Trl.T("Invalid waiter key\n{0}", resultList));
                                }
                                else
                                {
                                    repeat = false;
                                }
                                break;
                            case GetOperatorLoginResult.OperationCanceled:
                                // Cancel returns at once, so no journal line, activity log entry
                                // or key event is produced.
                                return;
                            case GetOperatorLoginResult.WaiterKeyRemoved:
                                break;
                        }
                    }
                }
                else if (functionParameter == 3 || functionParameter == 4 || functionParameter == 5)
                {
                    // The entered text is first looked up as an operator code; only when no code
                    // matches is it used as a description pattern.
                    KeypadParameters kp = new KeypadParameters(Trl.T("Enter code or description"), 40);
                    KeypadResult result;
                    if (AlphaKeypad(kp, out result))
                    {
                        DbOperator operatorByCode = DB.GetOperatorByCode(result.StringValue);
                        if (operatorByCode != null)
                        {
                            // Choosing the operator who is already logged in is rejected with a
                            // warning rather than ignored.
                            if (operatorByCode.ID == CurrentOperator.ID)
                            {
                                MsgWarning(Trl.T("You have chosen the same operator that is currently logged in. Operation aborted."));
                            }
                            else if (CanSwitchToAccessLevelWhitoutPassword(operatorByCode, functionParameter))
                            {
                                newOperator = operatorByCode;
                            }
                            else
                            {
                                MsgWarning(Trl.T("Permission denied. Operation aborted."));
                            }
                        }
                        else
                        {
                            // functionParameter 3, 4 or 5 selects the second argument 0, 1 or 2
                            // for ConvertSearchByDescIntoLike; the returned pattern becomes a LIKE
                            // filter.
                            string strDescription = string.Empty;
                            if (functionParameter == 3)
                            {
                                strDescription = DB.ConvertSearchByDescIntoLike(result.StringValue, 0);
                            }
                            else if (functionParameter == 4)
                            {
                                strDescription = DB.ConvertSearchByDescIntoLike(result.StringValue, 1);
                            }
                            else if (functionParameter == 5)
                            {
                                strDescription = DB.ConvertSearchByDescIntoLike(result.StringValue, 2);
                            }

                            // Single quotes in the pattern are doubled before it goes inside the
                            // quoted LIKE literal, and a null pattern becomes empty. The current
                            // operator is dropped from the results here.
                            DbOperator[] operators = (
                                from o in DB.GetOperators("AND description LIKE '" + (strDescription ?? string.Empty).Replace("'", "''") + "'")
                                where o.ID != CurrentOperator.ID
                                select o).ToArray();

                            // Zero matches aborts. One match is taken directly after the
                            // permission check. More than one opens a choice list.
                            if (operators.Length == 0)
                            {
                                MsgWarning(Trl.T("No operator was found. Operation aborted."));
                            }
                            else if (operators.Length == 1)
                            {
                                if (operators[0].ID == CurrentOperator.ID)
                                {
                                    MsgWarning(Trl.T("You have choosen the same operator that is currently logged in. Operation aborted."));
                                }
                                else if (CanSwitchToAccessLevelWhitoutPassword(operators[0], functionParameter))
                                {
                                    newOperator = operators[0];
                                }
                                else
                                {
                                    MsgWarning(Trl.T("Permission denied. Operation aborted."));
                                }
                            }
                            else
                            {
                                ChoiceListParameters clp = new ChoiceListParameters(Trl.T("Choose operator"), true, "ChangeOperatorByCodeDescription") { HeightPercent = 200, CloseOnClick = false };
                                for (int i = 0; i < operators.Length; i++)
                                {
                                    // Each match is reloaded by ID and listed only if permitted
                                    // and not the current operator. If none pass, the list is
                                    // still shown with no items.
                                    DbOperator tmpOperator = DB.GetOperatorByID(operators[i].ID);
                                    if (CanSwitchToAccessLevelWhitoutPassword(tmpOperator, functionParameter) &&
                                        tmpOperator.ID != CurrentOperator.ID)
                                    {
                                        // The code is left-aligned in a 10-character column, so
                                        // code "A1" is followed by eight padding spaces, one
                                        // separator space and the description.
                                        string operatorText = String.Format("{0,-10} {1}", tmpOperator.Code, tmpOperator.Description);
                                        clp.AddItem(operatorText, tmpOperator);
                                    }
                                }
                                // A null result means nothing was chosen, and the change is
                                // aborted with a warning.
                                object tmpResult = ChoiceList(clp);
                                if (tmpResult != null)
                                {
                                    newOperator = (DbOperator)tmpResult;
                                }
                                else
                                {
                                    MsgWarning(Trl.T("Operation aborted."));
                                }
                            }
                        }
                    }
                    else
                    {
                        MsgWarning(Trl.T("Operation aborted."));
                    }
                }
                else
                {
                    // Holds unique candidate operator IDs in order of first appearance.
                    List<int> operatorUniqueList = new List<int>();
                    // When either shift type closes by till or at end of day, candidates come from
                    // open shifts; otherwise they come from all operators.
                    if (DB.Shop.SecondaryShiftType == DbShift.ClosingType.ByTill ||
                        DB.Shop.SecondaryShiftType == DbShift.ClosingType.EndOfDay ||
                        DB.Shop.PrimaryShiftType == DbShift.ClosingType.ByTill ||
                        DB.Shop.PrimaryShiftType == DbShift.ClosingType.EndOfDay)
                    {
                        DbShift[] shifts;
                        DbShift standardShift;
                        DB.GetShifts(out shifts, out standardShift);

                        foreach (DbShift s in shifts)
                        {
                            // A shift counts when it is open, belongs to this till or to till 0,
                            // has a non-zero operator other than the current one, and that
                            // operator is not yet listed. Example: two open shifts of operator 7
                            // add 7 once.
                            if (s.Open && (s.TillID == DB.Till.ID || s.TillID == 0) && s.OperatorID != 0 && s.OperatorID != CurrentOperator.ID && !operatorUniqueList.Contains(s.OperatorID))
                            {
                                DbOperator tmpOperator = DB.GetOperatorByID(s.OperatorID);
                                if (CanSwitchToAccessLevelWhitoutPassword(tmpOperator, functionParameter))
                                    operatorUniqueList.Add(s.OperatorID);
                            }
                        }
                    }
                    else
                    {
                        // Every operator returned by GetOperators(false) is considered, except the
                        // current one.
                        DbOperator[] operators = DB.GetOperators(false);
                        foreach (var tmpOperator in operators)
                        {
                            if (tmpOperator.ID != CurrentOperator.ID && CanSwitchToAccessLevelWhitoutPassword(tmpOperator, functionParameter))
                                operatorUniqueList.Add(tmpOperator.ID);
                        }
                    }
                    if (operatorUniqueList.Count == 0)
                    {
                        MsgWarning(Trl.T("No other active operator on the till. Operation aborted"));
                    }
                    else
                    {
                        ChoiceListParameters clp = new ChoiceListParameters(Trl.T("Choose operator"), true, "ChangeOperatorFromOpenShifts") { HeightPercent = 200, CloseOnClick = false };
                        for (int i = 0; i < operatorUniqueList.Count; i++)
                        {
                            DbOperator tmpOperator = DB.GetOperatorByID(operatorUniqueList[i]);
                            string operatorText = String.Format("{0,-10} {1}", tmpOperator.Code, tmpOperator.Description);
                            clp.AddItem(operatorText, tmpOperator);
                        }
                        object tmpResult = ChoiceList(clp);
                        if (tmpResult != null)
                        {
                            newOperator = (DbOperator)tmpResult;
                            // Marked ManualLogin so the waiter-key handling at the end is skipped.
                            getOperatorLoginResult = GetOperatorLoginResult.ManualLogin;
                        }
                    }
                }

                if (newOperator != null)
                {
                    // On the login-prompt path the same operator can come back; then the swap is
                    // skipped, but the waiter-key handling below still runs.
                    if (newOperator.ID != CurrentOperator.ID)
                    {
                        Trace.Trc("Change operator. From operator {0} - {1} to {2} - {3}", CurrentOperator.Code, CurrentOperator.Description, newOperator.Code, newOperator.Description);
                        JM.JournalTime(this, Trl.TS("Change operator. From operator: {0} {1}, to operator: {2} {3}", CurrentOperator.Code, CurrentOperator.Description, newOperator.Code, newOperator.Description));
                        UserDisplay.Display(Trl.T("From op.: {0,10}", CurrentOperator.Code), Trl.T("To   op.: {0,10}", newOperator.Code));

                        // The change is logged under the outgoing operator with the new operator's
                        // ID; a null transaction gives a null GUID.
                        DbActivityLog dbActivityLog = new DbActivityLog(DB.Till.ID, CurrentOperator);
                        dbActivityLog.SetChangeOperator(newOperator.ID);
                        DB.InsertActivityLog(transaction?.GUID, dbActivityLog);

                        // originalOperator keeps the outgoing operator for the rollback below;
                        // logout sets it back to null.
                        originalOperator = CurrentOperator;

                        // The dump transaction is cleaned before the operator changes. Suspended
                        // multi-split state is cleaned only when
                        // IsMultiSplitManagerToBeDeserialized returns true.
                        CleanDumpTransaction();
                        Trace.TrcFull("ChangeOperator method => CLEAN dump transaction.");


                        if (MultiSplitManager.IsMultiSplitManagerToBeDeserialized(this))
                        {
                            MultiSplitManager.CleanSuspendedMultiSplit(this);
                        }

                        // The new operator object takes the outgoing operator's card number,
                        // key-login flag and permission profile ID, so those stay the same across
                        // the switch.
                        CurrentOperator = newOperator;
                        CurrentOperator.CardNum = originalOperator.CardNum;
                        CurrentOperator.LoginWithKey = originalOperator.LoginWithKey;
                        CurrentOperator.PermissionProfileID = originalOperator.PermissionProfileID;

                        // If CheckOpening fails for the new operator, CurrentOperator reverts to
                        // originalOperator. The copied fields stay on the discarded newOperator
                        // object.
                        if (!CheckOpening(CurrentOperator.ID))
                        {
                            Trace.Trc("Unable to perform opening for the new operator. Operation aborted");
                            MsgError(Trl.T("Unable to perform the till opening with the new operator. Operation aborted"));
                            CurrentOperator = originalOperator;
                        }
                        else
                        {
                            DbShift systemShift = null;
                            // systemShift is passed by reference, but it is not read afterwards in
                            // this method.
                            ProcessDrawerContents(DrawerCountType.Initial, CallingDrawerCount.ByLogin, ref systemShift);
                            // A Language of 0 or less falls back to Trl.SystemLanguageID.
                            CoordinEvent(BLogicEvents.ChangeOperatorLanguage, newOperator.Language > 0 ? newOperator.Language : Trl.SystemLanguageID, null);
                        }

                        // The multi-split manager is serialized whether or not the opening
                        // succeeded.
                        MultiSplitManager.SerializeCurrentMultiSplitManager(this);

                        CoordinEvent(BLogicEvents.RefreshStatusbar, null, null);
                        CoordinEvent(BLogicEvents.SuspendedTablesChanged, true, null);

                        InterfaceInformation info = new InterfaceInformation(InformationIdentifiers.ButtonFunctionActivation);
                        // ButtonBlink is 0 when GetMessages returns null and 1 otherwise.
                        info.AddInformation("ButtonBlink", DB.GetMessages() == null ? 0 : 1);
                        info.AddInformation("ButtonFunction", 78); //Change operator function number
                        CoordinEvent(BLogicEvents.MakeKeyBlink, info, null);
                    }

                    // Only a waiter-key login reaches this. The key is asked out, then asked back
                    // in with CurrentOperator's card number when that operator logs in with a key.
                    // After a failed opening, that is the original operator's card.
                    if (getOperatorLoginResult == GetOperatorLoginResult.WaiterKeyLogin)
                    {
                        CoordinEvent(BLogicEvents.RemoveWaiterKey, Trl.T("Please remove your key"), null);
                        if (CurrentOperator.LoginWithKey)
                        {
                            CoordinEvent(BLogicEvents.ReinsertWaiterKey, new ReinsertWaiterKeyParameters(CurrentOperator.CardNum, Trl.T("Please insert key\n{0}", CurrentOperator.CardNum)), null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares the target's profile access level with currentOperatorLevel. Parameter 1 needs
        /// a strictly lower level, 2 to 5 accept an equal or lower one, and any other value returns
        /// false. A missing profile gives int.MaxValue, which fails unless currentOperatorLevel is
        /// itself int.MaxValue. Example: with current level 50, a target at 50 passes for 2 but not
        /// for 1.
        /// </summary>
        private bool CanSwitchToAccessLevelWhitoutPassword(DbOperator targetOperator, int changeOperatorFuncParameter)
        {
            bool result = false;
            DbPermissionProfile permissionProfile = DB.GetPermissionProfileByID(targetOperator.PermissionProfileID);
            int targetOperatorLevel = int.MaxValue;
            if (permissionProfile != null)
            {
                targetOperatorLevel = permissionProfile.AccessLevel;
            }
            if (changeOperatorFuncParameter == 1)
            {
                result = targetOperatorLevel < currentOperatorLevel;
            }
            else if (changeOperatorFuncParameter == 2 || changeOperatorFuncParameter == 3 || changeOperatorFuncParameter == 4 || changeOperatorFuncParameter == 5)
            {
                result = targetOperatorLevel <= currentOperatorLevel;
            }
            return result;
        }

        /// <summary>
        /// Discards the success flag; TerminateProgram calls this form.
        /// </summary>
        public void OperatorLogout()
        {
            OperatorLogoutWithResult();
        }

        /// <summary>
        /// Logout operator.
        /// </summary>
        /// <returns>True if logout succedeed, false if logout was aborted.</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool OperatorLogoutWithResult()
        {
            // The Synchronized attribute makes concurrent calls on this instance run one at a
            // time. Any early return false leaves the operator logged in. The finally block still
            // re-enables the readers and clears LogoutInProgress.
            try
            {
                // A non-null MSM is treated as a split in progress and blocks logout.
                if (MSM != null)
                {
                    MsgWarning(Trl.T("Split in progress, logout not allowed"));
                    return false;
                }
                if (CCM.BackgroundAuthorizationsPresent)
                {
                    MsgWarning(Trl.T("EFT authorization in progress.\nLogout not allowed"));
                    return false;
                }

                // SetSuspendingOnLogout runs before the BeforeLogout result is checked, so it is
                // applied even when that result refuses the logout.
                var beforeLogoutSucceeded = PM.BeforeLogout();
                SupplementsManager.SetSuspendingOnLogout(CurrentTransaction);
                if (!beforeLogoutSucceeded)
                {
                    return false;
                }

                // Set before any device or transaction work; the finally block clears it whatever
                // the outcome.
                LogoutInProgress = true;
                EjectCard();
                // Transaction handling is skipped when there is no transaction or one is already
                // closing.
                if (CurrentTransaction != null && !ClosingTransaction)
                {
                    CoordinEvent(BLogicEvents.DisableCardReaders, null, null);
                    CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable, null);
                    if (CurrentTransaction.Table != null)
                    {
                        // A non-slave node suspends the table and ignores the result. A slave
                        // suspends only when the till does not suspend operators, and aborts the
                        // logout if that fails.
                        if (NodeType != MSPNodeType.Slave)
                        {
                            ProcessSuspendTable(false, true);
                        }
                        else
                        {
                            if (!DB.Till.SuspendOperator)
                            {
                                if (!ProcessSuspendTable(false, true))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    else if (CurrentTransaction.Customer != null && !CurrentTransaction.GetHasSaleItemsDefined(this))
                    {
                        // A customer on a transaction without sale items is removed. Card readers
                        // are enabled during the removal and disabled again afterwards.
                        CoordinEvent(BLogicEvents.EnableCardReaders, null, null);
                        DBM.Suspensions.ClearSuspendedCustomer(CurrentTransaction, false);
                        CurrentTransaction.RemoveCustomer(this, true);
                        CoordinEvent(BLogicEvents.DisableCardReaders, null, null);
                        CoordinEvent(BLogicEvents.RefreshTransactionItems, null, null);
                    }
                    // A customer still present at this point, for example one with sale items,
                    // blocks logout.
                    if (CurrentTransaction.Customer != null)
                    {
                        MsgError(Trl.T("It is not possible to logout if a customer\nis present in the current transaction"));
                        return false;
                    }

                    MultiSplitManager.CleanSuspendedMultiSplit(this);

                    // With operator suspension enabled, a transaction holding data is sent with
                    // SendCredits, printed to production centers, stripped of promotions and
                    // custom attributes, then suspended under the operator's ID. A failed
                    // SendCredits aborts the logout. An empty transaction only clears any earlier
                    // suspension.
                    if (DB.Till.SuspendOperator && CurrentOperator != null)
                    {
                        if (CurrentTransaction.HasDataDefined)
                        {
                            if (!DDM.SendCredits(CurrentTransaction))
                            {
                                return false;
                            }
                            ProductionCentersManager pcc = new ProductionCentersManager(this, CurrentTransaction);
                            pcc.Print();

                            PRM.RemovePromotions(CurrentTransaction, DbMenu.DeconstructionContext.TableTransferOrLogout);
                            RemoveCustomAttributes(CurrentTransaction);
                            DBM.Suspensions.SuspendOperator(CurrentOperator.ID, CurrentTransaction);
                            CleanDumpTransaction();
                            Trace.TrcFull("OperatorLogout method => CLEAN dump transaction.");
                        }
                        else
                        {
                            DBM.Suspensions.ClearSuspendOperator(CurrentOperator.ID);
                        }
                    }
                    else
                    {
                        // Without operator suspension the transaction is cancelled. If that fails,
                        // a key-login operator is asked to reinsert the key and the logout is
                        // aborted.
                        if (!CancelTransaction(true))
                        {
                            if (CurrentOperator != null && CurrentOperator.LoginWithKey)
                            {
                                CoordinEvent(BLogicEvents.ReinsertWaiterKey, new ReinsertWaiterKeyParameters(CurrentOperator.CardNum, Trl.T("Please insert key\n{0}", CurrentOperator.CardNum)), null);
                            }
                            return false;
                        }
                    }
                }

                // Key removal is requested while CurrentOperator is still set, because its
                // LoginWithKey flag is read here.
                if (CurrentOperator != null && CurrentOperator.LoginWithKey)
                {
                    CoordinEvent(BLogicEvents.RemoveWaiterKey, Trl.T("Please remove your key"), null);
                }

                if (CurrentOperator != null)
                {
                    Trace.Trc("Operator {0}-{1} logging out", CurrentOperator.Code, CurrentOperator.Description);
                    JM.JournalTime(this, Trl.TS("Logout operator {0} ({1})", CurrentOperator.Code, CurrentOperator.Description));
                    // LogLoginLogout decides whether an activity log entry is also written; the
                    // journal line is written either way.
                    if (DB.SystemParameters.LogLoginLogout)
                    {
                        DbActivityLog dbActivityLog = new DbActivityLog(DB.Till.ID, CurrentOperator);
                        dbActivityLog.SetDataLogoutOperator();
                        DB.InsertActivityLog(GetCurrentTransactionGUID(), dbActivityLog);
                    }
                }
                // Permissions applied with resetType NextLogout are reset here.
                if (resetPermissionType == ResetPermissionTypes.NextLogout)
                {
                    ResetPermissions();
                }
                // From here the session is torn down. The transaction, operator, level and
                // originalOperator are cleared, EFTLogout is called, and the UI is told to close
                // its popups, forms and table form.
                CurrentTransaction = null;
                CCM.EFTLogout(false);
                CurrentOperator = null;
                currentOperatorLevel = 0;
                DB.LogoutOperator();
                Display.TillClosed(DB.Till);
                CoordinEvent(BLogicEvents.RefreshStatusbar, null, null);
                CoordinEvent(BLogicEvents.CloseAllPopupLayers, null, null);
                CoordinEvent(BLogicEvents.CloseAllForms, null, null);
                CoordinEvent(BLogicEvents.CloseTableForm, null, null);
                originalOperator = null;

                // CurrentTransaction is passed by reference to the AfterLogout tasks, so a task
                // can leave a new value in it.
                DB.ExecuteEventDrivenTillTasks(DbEventDrivenTillTask.TillEvent.AfterLogout, ref CurrentTransaction);

                string msg = string.Empty;

                // Applies in training mode outside a training shift. Training is turned off when
                // the secondary shift closes at end of day and the primary closes by operator or
                // at end of day. Otherwise training stays on and the message warns that the next
                // shift opens in training mode.
                if (Training && !TrainingShift)
                {
                    if (DB.Shop.SecondaryShiftType == DbShift.ClosingType.EndOfDay &&
                        (DB.Shop.PrimaryShiftType == DbShift.ClosingType.ByOperator ||
                        DB.Shop.PrimaryShiftType == DbShift.ClosingType.EndOfDay))
                    {
                        msg = Trl.T("Warning!\nThe training mode was disabled by operator logout!");
                        SetTraining(false, CurrentTransaction);
                    }
                    else
                    {
                        msg = Trl.T("Warning!\nThe till is still in training mode.\nA new shift will be opened in training mode.");
                    }
                }

                // The warning is shown only after the Logout event and AfterLogout, with 20 passed
                // as its second argument.
                CoordinEvent(BLogicEvents.Logout, null, null);
                PM.AfterLogout();
                if (!string.IsNullOrEmpty(msg))
                {
                    MsgWarning(msg, 20);
                }

                // The language goes back to DB.DefaultLanguage for the next operator, and the UI
                // receives its hash.
                Trl.SetOperatorLanguage(DB.DefaultLanguage);
                CoordinEvent(BLogicEvents.ChangeOperatorLanguage, Trl.LanguageCodeToHash(DB.DefaultLanguage), null);

                return true;
            }
            catch (Exception e)
            {
                // Any exception is logged and reported as a failed logout; state already cleared
                // is not restored.
                Trace.LogException(e);
                return false;
            }
            finally
            {
                // If an operator is still set, for example after a refused or failed logout, a
                // running macro is flagged to abort.
                if (CurrentOperator != null && MacroRunning)
                {
                    AbortMacro = true;
                }

                // Readers are re-enabled on every exit, including early returns that happened
                // before they were disabled.
                CoordinEvent(BLogicEvents.EnableCardReaders, null, null);
                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable, null);
                LogoutInProgress = false;
            }
        }

        /// <summary>
        /// Runs only while CloseApplicationInProgress is false, and refuses while background EFT
        /// authorizations exist. CloseAppWhenIdle is deferred by setting appToShutdown when the
        /// transaction has sale items, ConnectSendActive is set, or a drawer count is running.
        /// Otherwise it is turned into CloseApp.
        /// </summary>
        public void TerminateProgram(BLogicEvents terminateMode)
        {
            if (!CloseApplicationInProgress)
            {
                if (CCM != null && CCM.BackgroundAuthorizationsPresent)
                {
                    MsgWarning(Trl.T("EFT authorization in progress.\nCannot close the program now"), 10);
                    return;
                }
                if (terminateMode == BLogicEvents.CloseAppWhenIdle)
                {
                    if ((CurrentTransaction != null && CurrentTransaction.GetHasSaleItemsDefined(this))
                        || (DB != null && DBM.ConnectSendActive) || _drawerCountInProgress)
                    {
                        Trace.Log("Application will be closed when idle");
                        appToShutdown = true;
                        return;
                    }
                    else
                    {
                        terminateMode = BLogicEvents.CloseApp;
                    }
                }
                // The field is set here; the guard above reads the CloseApplicationInProgress
                // property.
                closeApplicationInProgress = true;
                Trace.Log("Application close in progress");
                if (DB != null)
                {
                    DBM.LocalDbToRefresh = false;
                    if (DB.Till != null)
                    {
                        try
                        {
                            // Two TerminalShutDown audit entries are written: this one with empty
                            // text inside a try block, and the next with the mode name outside
                            // one.
                            AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd, LogActivity.TerminalShutDown, string.Empty, CurrentOperator != null ? CurrentOperator.ID : null, GetProductVersion());
                        }
                        catch (Exception e)
                        {
                            Trace.LogException(e);
                        }
                    }
                }
                if (DB != null && DB.Till != null)
                {
                    AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd, LogActivity.TerminalShutDown, terminateMode.ToString(), CurrentOperator != null ? CurrentOperator.ID : null, GetProductVersion());
                }
                // The logout result is ignored, so shutdown continues even if the logout was
                // refused.
                OperatorLogout();
                // Each remaining step has its own try block, so a failure is logged and the next
                // step still runs. The order is BeforeShutdown tasks, MSP.Stop, PM.Shutdown, then
                // persistence stop (only when IsOwner is set).
                try
                {
                    if (DB != null)
                    {
                        DB.ExecuteEventDrivenTillTasks(DbEventDrivenTillTask.TillEvent.BeforeShutdown, ref CurrentTransaction);                        
                    }
                }
                catch (Exception e)
                {
                    Trace.LogException(e);
                }
                try
                {
                    if (MSP != null)
                    {
                        MSP.Stop();
                    }
                }
                catch (Exception e)
                {
                    Trace.LogException(e);
                }
                try
                {
                    if (PM != null)
                    {
                        PM.Shutdown();
                    }
                }
                catch (Exception e)
                {
                    Trace.LogException(e);
                }
                try
                {
                    if (PersistenceManager.IsOwner)
                    {
                        PersistenceManager.Persist.StopPersistence(false);
                    }
                }
                catch (Exception e)
                {
                    Trace.LogException(e);
                }
                try
                {
                    // Raised last, with the resolved mode; an idle close that was not deferred
                    // arrives here as CloseApp.
                    CoordinEvent(terminateMode, null, null);
                }
                catch (Exception e)
                {
                    Trace.LogException(e);
                }
            }
        }

        /// <summary>
        /// Public entry point that registers a key left on disk by the setup form.
        /// </summary>
        public void ConcludeSetupOTPRegistration()
        {
            CheckForKeyGeneratedBySetupForm();
        }

        /// <summary>
        /// Works only when DBM.Online. It reads otp.tmp from the directory of the ini file name
        /// returned by the GetIniFileName event, sends the text with SendTillPublicKey, then
        /// deletes the file with retries. Offline, or when sending throws, the file is left for a
        /// later call and the exception is logged.
        /// </summary>
        private void CheckForKeyGeneratedBySetupForm()
        {
            if (!DBM.Online)
            {
                return;
            }

            var tmpFile = Path.Combine(Path.GetDirectoryName((string)CoordinEvent(BLogicEvents.GetIniFileName, null, null)), "otp.tmp");
            if (File.Exists(tmpFile))
            {
                try
                {
                    var key = File.ReadAllText(tmpFile);
                    DBM.SendTillPublicKey(key);
                    FileHelper.DeleteWithRetry(MSG, tmpFile, nameof(CheckForKeyGeneratedBySetupForm));
                }
                catch (Exception e)
                {
                    Trace.LogException(e, true);
                }
            }
        }

        /// <summary>
        /// Read-only access to isDataAvailableExecutedAtLeastOneTime; there is no setter.
        /// </summary>
        public bool IsDataAvailableExecutedAtLeastOneTime
        {
            get { return isDataAvailableExecutedAtLeastOneTime; }
        }
    }
}
