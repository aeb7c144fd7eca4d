/*
 * Runs the till's operator login flow and the reprinting of closed shift reports on the BLogic
 * partial class. The parameterless OperatorLogin collects credentials through GetOperatorLogin,
 * which reads a typed code and password, a waiter key, a badge or a barcode and resolves an active
 * operator. The ID, card-number and customer-card entry points check their input and usually end
 * in OperatorLogin(DbOperator, CardInfo). That method runs permission, multiple-login,
 * password-expiry, opening and drawer checks, then sets CurrentOperator, starts a transaction and
 * notifies the interface through CoordinEvent. LoginInProgress, devicesDisabled, firstLogin,
 * CurrentOperator and currentOperatorLevel are the state these methods share. ReprintShiftReport
 * filters closed shifts by level and access, lets the user pick one and renders it through a
 * report template.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.Remoting;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;
using QUAVORIX.FrontEnd.BusinessLogic.MultiCountry;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.Templates;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        /// <summary>
        /// Lists the closed shifts of the given level that the current operator may see, lets the
        /// user choose one, and prints or previews its report using the template found by
        /// reportTemplateID or the fallback file name. It returns without printing if no shift
        /// qualifies, the choice is cancelled, or no template is found.
        /// </summary>
        private void ReprintShiftReport(DbShift.ShiftLevel shiftLevel, int reportTemplateID)
        {
            Trace.Trc("Start reprint closed shift");
            DbShift[] shifts;
            DbShift primaryShift;
            // primaryShift is not used for filtering; it is passed on to the report generator with
            // the chosen shift.
            DB.GetShifts(out shifts, out primaryShift);
            List<DbShift> closedShifts = new List<DbShift>();
            foreach (DbShift ds in shifts)
            {
                bool manualClosings = ds.Type == DbShift.ClosingType.ByTillOperator || ds.Type == DbShift.ClosingType.ByTillOperator;
                if (ds.Level == shiftLevel && !ds.Open)
                {
                    // Closed primary shifts are offered only to operators holding the CloseTill
                    // permission; a failed check skips each primary shift in turn.
                    if (shiftLevel == DbShift.ShiftLevel.Primary && !CheckPermission("CloseTill"))
                        continue;
                    else if (shiftLevel == DbShift.ShiftLevel.Secondary && manualClosings)
                    {
                        // Secondary shifts closed by a till operator are hidden if their operator
                        // no longer exists or ranks above the current one. For example, with the
                        // current access level 5 and the shift operator's level 10, 5 < 10 skips
                        // the shift, while levels 10 and 5 keep it.
                        int currentAccessLevel = this.DB.GetPermissionProfileByID(this.CurrentOperator.PermissionProfileID).AccessLevel;
                        DbOperator shiftOperator = this.DB.GetOperatorByID(ds.OperatorID);
                        if (shiftOperator == null)
                            continue;
                        DbPermissionProfile shiftOperatorProfile = this.DB.GetPermissionProfileByID(shiftOperator.PermissionProfileID);
                        // A shift operator without a permission profile counts as int.MaxValue, so
                        // their shift is hidden unless the current level is int.MaxValue as well.
                        int shiftOperatorAccessLevel = shiftOperatorProfile == null ? int.MaxValue : shiftOperatorProfile.AccessLevel;
                        if (currentAccessLevel < shiftOperatorAccessLevel)
                            continue;
                    }
                    closedShifts.Add(ds);
                }
            }
            if (closedShifts.Count == 0)
            {
                this.MsgInfo(Trl.T("No closed shift to be reprinted"), int.MaxValue);
                return;
            }
            // The list opens with a header row that carries no object, followed by one row per
            // shift. Column widths are 25, 30, 30 and 15, which add up to 100 in both the header
            // and the data rows.
            ChoiceListParameters lp = new ChoiceListParameters(Trl.T("Choose a {0} closed shift", shiftLevel == DbShift.ShiftLevel.Primary ? Trl.T("primary") : Trl.T("secondary")), true, "ReprintShiftReport")
            {
                CellLines = new List<ChoiceListLine>(),
                HeightPercent = 200,
                Printable = false
            };
            ChoiceListLine clLine = new ChoiceListLine(null, false);
            clLine.AddCell(25, Trl.T("Bookkeeping Date"), ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.Right);
            clLine.AddCell(30, Trl.T("Opening Date"), ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.Right);
            clLine.AddCell(30, Trl.T("Closing Date"), ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.Right);
            clLine.AddCell(15, Trl.T("Operator"), ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.Right);
            lp.CellLines.Add(clLine);
            foreach (DbShift ds in closedShifts)
            {
                // Each row carries its DbShift, and ChoiceList returns that object when the row is
                // chosen.
                ChoiceListLine choiceElement = new ChoiceListLine(ds, true);
                DbOperator shiftOperator = DB.GetOperatorByID(ds.OperatorID);
                // An unset bookkeeping date (DateTime.MinValue) is shown as an empty cell, not as
                // the minimum date.
                choiceElement.AddCell(25, ds.BookkeepingDate == DateTime.MinValue ? "" : ds.BookkeepingDate.ToString("d"), ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.Right);
                choiceElement.AddCell(30, ds.OpeningDate.ToString("G"), ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.Right);
                choiceElement.AddCell(30, ds.ClosingDate.ToString("G"), ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.Right);
                choiceElement.AddCell(15, shiftOperator != null ? shiftOperator.Code.ToString() : "", ContentAlignment.MiddleRight, ChoiceListLineCellGrid.Right);
                lp.CellLines.Add(choiceElement);
            }
            // A null result or any object other than a DbShift, such as the header row's null,
            // ends the reprint silently.
            object obj = ChoiceList(lp);
            if (obj == null)
                return;
            else if (!(obj is DbShift))
                return;
            DbShift shift = (DbShift)obj;
            Trace.Trc("Shift reprinted: {0}", shift.ToString());

            DbReportTemplate rt = DB.GetReportTemplateByIDOrFile(reportTemplateID, "ReportTemplate.xslt");

            // The report covers the shift's own time window, operator, till and shop. The local
            // database is used by default when the shift belongs to a till (TillID other than 0).
            ReportInputParameters rip = new ReportInputParameters()
            {
                StartDate = shift.OpeningDate,
                EndDate = shift.ClosingDate,
                OperatorID = shift.OperatorID,
                TillID = shift.TillID,
                ShopID = shift.ShopID,
                UseLocalDB = shift.TillID != 0,
                OperatorLanguageID = Trl.OperatorLanguageID,
            };
            if (rt != null)
            {
                ReportGenerator rg = new ReportGenerator(this);
                // Recomputes the local-database flag: the template can also force local data, but
                // only while MSP exists and has started.
                rip.UseLocalDB = shift.TillID != 0 || (rt.UseLocalDB && MSP != null && MSP.Started);
                // The shift is passed by reference, so the report generator may replace the
                // instance held here.
                string billToPrint = rg.ExecuteReport(rt, rip, ref shift, primaryShift, Training);

                // Printing defaults to on. ShowPreview leaves the decision to the boolean returned
                // by the PreviewBill event, the Print mode clears the flag, and any other mode
                // keeps it set.
                bool print = true;
                switch (rt.PrintMode)
                {
                    case DbReportTemplate.PrintModes.ShowPreview:
                        print = (bool)CoordinEvent(BLogicEvents.PreviewBill, new PrinterPreviewParameters(billToPrint, true), null);
                        break;
                    case DbReportTemplate.PrintModes.Print:
                        print = false;
                        break;
                }
                if (print)
                {
                    // Templates recognised as page/paragraph layouts go to the receipt/invoice
                    // printer as a copy; an empty template or any other layout goes through
                    // PrintBill01.
                    if (rt.Template != "" && XMLTransformer.IsPageParagraphTemplate(rt.Template))
                        PrintReceiptInvoice(billToPrint, QUAVORIX.FrontEnd.Devices.SharedInterfaces.SlipPrinterPrinterData.PrintType.ACopy);
                    else
                        PrintBill01(billToPrint, false, false);
                }
            }
            Trace.Trc("End reprint closed shift");
        }
        /// <summary>
        /// Entry point for an interactive login. It ignores calls while another login is running
        /// and refuses while a shift is being closed. It then collects credentials and hands a
        /// resolved operator to the matching OperatorLogin overload.
        /// </summary>
        public void OperatorLogin()
        {
            if (LoginInProgress)
                return;
            if (IsCloseShiftInProgress)
            {
                MsgWarning(Trl.T("Close shift in progress, please wait!"), 10);
                return;
            }
            try
            {
                // LoginInProgress is set only when the mandatory shop data exists, and the finally
                // block clears it on every path out of the try, including the early return after
                // an invalid login.
                if (DB.IsMandatoryShopInfoAvailable())
                {
                    LoginInProgress = true;
                    string waiterKeyNum;
                    DbOperator op;
                    GetOperatorLoginResult dlgResult = GetOperatorLogin(out op, out waiterKeyNum, "");
                    
                    if (dlgResult == GetOperatorLoginResult.ManualLogin || dlgResult == GetOperatorLoginResult.WaiterKeyLogin)
                    {
                        // GetOperatorLogin returns a ManualLogin or WaiterKeyLogin result with a
                        // null operator when the lookup failed or the operator is inactive, so
                        // both cases show an error here.
                        if (op == null)
                        {
                            if (dlgResult == GetOperatorLoginResult.ManualLogin)
                                MsgError(Trl.T("Invalid usercode or password"), int.MaxValue);
                            else
                                MsgError(Trl.T("Invalid waiter key\n{0}", waiterKeyNum), int.MaxValue);
                            return;
                        }
                        // A waiter-key login goes through the card-number overload, which looks
                        // the operator up again and marks the login as key-based.
                        if (dlgResult == GetOperatorLoginResult.ManualLogin)
                        {
                            op.LoginWithKey = false;
                            OperatorLogin(op, null);
                        }
                        else
                            OperatorLogin(op.CardNum, true);
                    }
                }
            }
            finally
            {
                LoginInProgress = false;
            }
        }
        /// <summary>
        /// Same as the overload below, with no preset operator code on the keypad.
        /// </summary>
        public GetOperatorLoginResult GetOperatorLogin(out DbOperator op, out string waiterKeyNum, string usercodeMSG)
        {
            return GetOperatorLogin(null, out op, out waiterKeyNum, usercodeMSG);
        }
        /// <summary>
        /// Shows the usercode keypad, optionally prefilled with operatorCode, and turns whatever
        /// closes it into an operator and a result code. op is null whenever no active operator
        /// matched, and the result stays OperationCanceled if the keypad or password prompt is
        /// cancelled, a badge fails to decode, or a barcode is empty.
        /// </summary>
        public GetOperatorLoginResult GetOperatorLogin(string operatorCode, out DbOperator op, out string waiterKeyNum, string usercodeMSG)
        {
            op = null;
            waiterKeyNum = "";
            KeypadResult r;
            GetOperatorLoginResult res = GetOperatorLoginResult.OperationCanceled;
            KeypadParameters kp = new KeypadParameters(string.IsNullOrEmpty(usercodeMSG) ? Trl.T("Usercode") : usercodeMSG);
            if (!string.IsNullOrWhiteSpace(operatorCode))
                kp.DefaultValue = operatorCode;
            List<Type> types = new List<Type> {
                typeof(WaiterKeyInfo), typeof(CardInfo), typeof(BarcodeInfo)
            };
            // Registering these types lets a waiter key, card or barcode event close the keypad
            // and arrive as r.ObjectValue instead of typed text.
            foreach (Type t in types)
                kp.CloseEventObjectTypes.AddType(t);
            if (useAlphanumericOperatorCode ? AlphaKeypad(kp, out r) : NumericKeypad(kp, out r))
            {
                if (r.ObjectValue is WaiterKeyInfo)
                {
                    // An empty key number means the key was pulled out, which is reported as
                    // WaiterKeyRemoved with no operator.
                    WaiterKeyInfo wk = (WaiterKeyInfo)r.ObjectValue;
                    if (wk.KeyNum != "")
                    {
                        waiterKeyNum = wk.KeyNum;
                        op = DB.GetOperatorByCardNum(waiterKeyNum);
                        if (op != null)
                        {
                            // LoginWithKey is set before the active check, so it only survives on
                            // operators that stay non-null.
                            op.LoginWithKey = true;
                            if (!op.IsActive)
                                op = null;
                        }
                        res = GetOperatorLoginResult.WaiterKeyLogin;
                    }
                    else
                        res = GetOperatorLoginResult.WaiterKeyRemoved;
                }
                else if (r.ObjectValue is CardInfo)
                {
                    CardInfo card = (CardInfo)r.ObjectValue;
                    // Only a badge that decodes leads to a lookup. Either way the card is ejected
                    // when the reader can detect its presence.
                    if (DecodeBadge(card))
                    {
                        op = DB.GetOperatorByCardNum(card.CardNum);
                        if (op != null)
                        {
                            if (!op.IsActive)
                                op = null;
                        }
                        // Badge and barcode logins are reported as ManualLogin, so the caller logs
                        // the operator in directly rather than through the waiter-key path.
                        res = GetOperatorLoginResult.ManualLogin;
                    }
                    if (card.CanCheckCardPresence)
                        EjectCard();
                }
                else if (r.ObjectValue is BarcodeInfo)
                {
                    BarcodeInfo bk = (BarcodeInfo)r.ObjectValue;
                    if (bk.Barcode != "")
                    {
                        waiterKeyNum = bk.Barcode;
                        op = DB.GetOperatorByCardNum(waiterKeyNum);
                        if (op != null)
                        {
                            if (!op.IsActive)
                                op = null;
                        }
                        res = GetOperatorLoginResult.ManualLogin;
                    }
                }
                else
                {
                    // manual login
                    bool askPassword = true;
                    string operatorCodeEntered = r.StringValue;
                    // The password prompt repeats until a password is typed, a waiter key is used
                    // or the prompt is cancelled; a cancel leaves the result unchanged.
                    while (askPassword)
                    {
                        if (EnterPassword(operatorCodeEntered, Trl.T("Password"), types, out r, false))
                        {
                            try
                            {
                                // Devices are disabled while the password answer is processed,
                                // except on Advisor tills; the finally block re-enables them after
                                // each pass through the loop.
                                if (DB.Till.TillType != DbTill.Types.Advisor)
                                    devicesDisabled = true;
                                if (r.ObjectValue is WaiterKeyInfo)
                                {
                                    WaiterKeyInfo wk = (WaiterKeyInfo)r.ObjectValue;
                                    if (wk.KeyNum != "")
                                    {
                                        // A waiter key used at the password prompt replaces the
                                        // typed usercode entirely.
                                        op = DB.GetOperatorByCardNum(wk.KeyNum);
                                        if (op != null)
                                        {
                                            if (!op.IsActive)
                                                op = null;
                                        }
                                        waiterKeyNum = wk.KeyNum;
                                        res = GetOperatorLoginResult.WaiterKeyLogin;
                                    }
                                    else
                                        res = GetOperatorLoginResult.WaiterKeyRemoved;
                                    askPassword = false;
                                }
                                else if (r.ObjectValue is CardInfo || r.ObjectValue is BarcodeInfo)
                                {
                                    // a badge or a barcode asks for the password again
                                }
                                else
                                {
                                    string password = r.StringValue;
                                    CoordinEvent(BLogicEvents.RefreshWindows, null, null);
                                    // The operator is found by the usercode from the first keypad
                                    // together with the typed password; a wrong pair gives a null
                                    // operator but still a ManualLogin result.
                                    op = DB.GetOperatorByCodePassword(operatorCodeEntered, password);
                                    if (op != null)
                                    {
                                        if (!op.IsActive)
                                            op = null;
                                    }
                                    res = GetOperatorLoginResult.ManualLogin;
                                    askPassword = false;
                                }
                            }
                            finally
                            {
                                devicesDisabled = false;
                            }
                        }
                        else
                            askPassword = false;
                    }
                }
            }
            return res;
        }
        /// <summary>
        /// Logs in the operator with the given ID, used for fast login. It returns silently for an
        /// unknown ID, warns for a disabled operator, and applies the till's login mode before
        /// calling the main overload.
        /// </summary>
        public void OperatorLogin(int ID)
        {
            DbOperator op = DB.GetOperatorByID(ID);
            if (op == null)
                return;
            if (!op.IsActive)
            {
                MsgWarning(Trl.T("Operator {0} currently disabled", op.Code), int.MaxValue);
                return;
            }
            // The verification can clear op, which ends the login. Its boolean result tells
            // whether the operator's security policy requires a password change.
            bool requirePasswordChange = DB.VerifyOperatorPasswordCompliant(ref op);
            if (op == null)
                return;
            // In FastLoginAndPassword mode the password is still required. A waiter key used at
            // the prompt switches to a key-based login, and an empty key or an inserted card ends
            // the attempt, with the card ejected.
            if (DB.Till.LoginMode == DbTill.LoginModes.FastLoginAndPassword)
            {
                KeypadResult r;
                List<Type> types = new List<Type> {
                        typeof(WaiterKeyInfo), typeof(CardInfo)
                    };
                if (!EnterPassword(op.Code, Trl.T("Password"), types, out r, false))
                    return;
                if (r.ObjectValue is WaiterKeyInfo)
                {
                    WaiterKeyInfo wk = (WaiterKeyInfo)r.ObjectValue;
                    if (wk.KeyNum != "")
                    {
                        OperatorLogin(wk.KeyNum, true);
                        return;
                    }
                    return;
                }
                else if (r.ObjectValue is CardInfo)
                {
                    EjectCard();
                    return;
                }
                else if (!Encryption.VerifyHash(r.StringValue, op.PasswordHash, op.ID, Algorithm.SHA512))
                {
                    MsgError(Trl.T("Invalid password"), int.MaxValue);
                    return;
                }
            }
            else if (requirePasswordChange && DB.Till.LoginMode == DbTill.LoginModes.FastLogin)
            {
                MsgWarning(Trl.T("The operator is linked to a standard security policy,\nthe function fast login without password can not be used."), int.MaxValue);
                return;
            }
            op.LoginWithKey = false;
            OperatorLogin(op, null);
        }
        /// <summary>
        /// Logs in the operator owning a waiter key or card number. On an unknown number the
        /// barcode reader is disabled while the error is shown and the card is ejected, then
        /// re-enabled in the finally block even if either step throws.
        /// </summary>
        public void OperatorLogin(string cardNum, bool loginWithKey)
        {
            if (IsCloseShiftInProgress)
            {
                MsgWarning(Trl.T("Close shift in progress, please wait!"), 10);
                return;
            }
            DbOperator op = DB.GetOperatorByCardNum(cardNum);
            if (op == null)
            {
                try
                {
                    CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable, null);
                    MsgError(Trl.T("Invalid waiter key\n'{0}'", cardNum), int.MaxValue);
                    EjectCard();
                }
                finally
                {
                    CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable, null);
                }
                return;
            }
            if (!op.IsActive)
            {
                MsgWarning(Trl.T("Operator {0} currently disabled", op.Code), int.MaxValue);
                return;
            }
            op.LoginWithKey = loginWithKey;
            OperatorLogin(op, null);
        }
        /// <summary>
        /// Lets the plugin manager handle a customer card first. If it accepts the card, a customer
        /// login with no operator follows only when loginCustomer is set. If it declines, the card
        /// number is tried as an operator card without key login.
        /// </summary>
        public void CustomerLogin(CardInfo info)
        {
            bool loginCustomer;
            if (this.PM.OperatorLogin(info, out loginCustomer))
            {
                if (loginCustomer)
                    this.OperatorLogin(null, info);
            }
            else
                this.OperatorLogin(info.CardNum, false);
        }

        /// <summary>
        /// Central login step for an operator or, when op is null, a customer card. Returns inside
        /// the try skip everything after the finally block, including transaction start and
        /// DB.LoginOperator. devicesDisabled is cleared on every exit.
        /// </summary>
        public void OperatorLogin(DbOperator op, CardInfo info)
        {
            try
            {
                if (op != null)
                {
                    // The language is switched before any checks, so the error messages below
                    // already use the operator's language. A language of 0 falls back to the
                    // system language.
                    if (op.Language == 0)
                    {
                        Trl.SetOperatorLanguage(Trl.GetSystemLanguage());
                        Trl.SetCustomerLanguage(Trl.GetSystemLanguage());
                    }
                    else
                    {
                        Trl.SetOperatorLanguage(Trl.HashToLanguageCode(op.Language));
                        Trl.SetCustomerLanguage(Trl.HashToLanguageCode(op.Language));
                    }
                }
                if (!MC.IsMandatoryShopInfoAvailable(this))
                    return;

                if (DB.Till.TillType != DbTill.Types.Advisor)
                    devicesDisabled = true;

                if (DB.Till.TillType == DbTill.Types.SelfOrdering)
                {
                    PM.ValidatePlugins();
                    if (!IsSelfOrderingPluginLoaded())
                    {
                        MsgError(Trl.T("The till is of Self Ordering type and no Self Ordering implementation plugin is loaded!"), int.MaxValue);
                        return;
                    }
                }
                if (op != null)
                {
                    if (!CheckPermission(op.ID, "Login"))
                    {
                        MsgError(Trl.T("You are not allowed to use a till!"), int.MaxValue);
                        return;
                    }
                    string shopName, tillName;
                    // When the shop forbids multiple logins, an operator logged in on any till is
                    // refused. When it allows them, the operator still needs the
                    // MultipleLoginAllowed permission to log in a second time.
                    if (!DB.Shop.OperatorMultipleLogin && DB.IsOperatorLogged(op.ID, out shopName, out tillName))
                    {
                        MsgError(Trl.T("Operator is already logged in\nin till {0} of shop {1}", tillName, shopName), int.MaxValue);
                        return;
                    }
                    if (DB.Shop.OperatorMultipleLogin && !CheckPermission(op.ID, "MultipleLoginAllowed") && DB.IsOperatorLogged(op.ID, out shopName, out tillName))
                    {
                        MsgError(Trl.T("Operator has no grants for multiple login at the same time"), int.MaxValue);
                        return;
                    }
                    // A plugin can veto the login by returning false.
                    if (!PM.BeforeOperatorLogin(op))
                        return;
                }
                // An expired password forces a change only when the current transaction has no
                // sale items, no till close sync is pending, and the expiry date is set and falls
                // on or before the bookkeeping date.
                if (CurrentTransaction == null || (CurrentTransaction != null && !CurrentTransaction.GetHasSaleItemsDefined(this)))
                {
                    if (!isSyncCloseTillPending && op != null && op.PasscodeExpiryDate != null && op.PasscodeExpiryDate > DateTime.MinValue && op.PasscodeExpiryDate <= this.BookkeepingDate)
                        this.ProcessChangePassword(true, false, op);
                }
                // A customer login is checked with operator ID 0.
                if (!CheckOpening(op == null ? 0 : op.ID))
                    return;
                
                // CurrentOperator is set this early so that the drawer restore and any resumed
                // closing below run under the new operator.
                if (op != null)
                    CurrentOperator = op;

                // A saved drawer count means a closing was interrupted. Its shift opening date is
                // matched against open shifts: an open secondary shift gives state 2, otherwise an
                // open primary shift gives state 1, and no match gives 0, in which case the saved
                // count is deleted.
                if ( op != null && DumpDrawerCountExists(op))
                {
                    DrawerContentsParameters drawerParameters;
                    RestoreDumpDrawerCount(out drawerParameters, false, op);
                    DbShift[] shifts;
                    DbShift primaryShift;
                    DB.GetShifts(out shifts, out primaryShift);
                    int state = 0;
                    if (shifts.FirstOrDefault(x => x.Level == DbShift.ShiftLevel.Secondary && x.OpeningDate == drawerParameters.ShiftOpeningDate && x.Open) != null)
                        state = 2;
                    else if (shifts.FirstOrDefault(x => x.Level == DbShift.ShiftLevel.Primary && x.OpeningDate == drawerParameters.ShiftOpeningDate && x.Open) != null)
                        state = 1;

                    if (state != 0)
                    {
                        this.MsgInfo(Trl.T("A closing was in progress on this till but has been interrupted, restarting from the interruption point with the closing"), int.MaxValue);
                        // If the resumed closing succeeds, the login ends here; if it fails, the
                        // login continues normally.
                        if (this.CloseTill(state == 1 ? DbShift.ShiftLevel.Primary : DbShift.ShiftLevel.Secondary, 0, false))
                        {
                            return;
                        }
                       
                    }
                    else
                        CleanDumpDrawerCount(false, op);
                }

                DbShift drawerShift = null;
                // Runs the initial drawer count for this login, starting with no shift.
                this.ProcessDrawerContents(BLogic.DrawerCountType.Initial, BLogic.CallingDrawerCount.ByLogin, ref drawerShift, op, null);
                if (op != null)
                {
                    Trace.Trc("Operator {0}-{1} logging in", op.Code, op.Description);
                    JM.JournalTime(this, Trl.TS("Login operator {0} ({1})", op.Code, op.Description));
                    if (DB.SystemParameters.LogLoginLogout)
                    {
                        DbActivityLog activityLog = new DbActivityLog(DB.Till.ID, op);
                        activityLog.SetDataLoginOperator();
                        DB.InsertActivityLog(this.GetCurrentTransactionGUID(), activityLog);
                    }
                    // The language is set again after login, this time with the database default
                    // language rather than the system language when the operator has none, and the
                    // interface is told the matching language hash.
                    if (op.Language == 0)
                    {
                        Trl.SetOperatorLanguage(DB.DefaultLanguage);
                        CoordinEvent(BLogicEvents.ChangeOperatorLanguage, Trl.LanguageCodeToHash(DB.DefaultLanguage), null);
                    }
                    else
                    {
                        Trl.SetOperatorLanguage(Trl.HashToLanguageCode(op.Language));
                        CoordinEvent(BLogicEvents.ChangeOperatorLanguage, op.Language, null);
                    }
                    CurrentOperator = op;
                    // An operator without a permission profile gets access level int.MaxValue,
                    // which is also the level set for a customer login below.
                    DbPermissionProfile perm = DB.GetPermissionProfileByID(op.PermissionProfileID);
                    if (perm == null)
                        currentOperatorLevel = int.MaxValue;
                    else
                        currentOperatorLevel = perm.AccessLevel;
                    // Any training state is cleared on a normal login, with a warning when the
                    // shift or the till was in training mode.
                    if (TrainingShift)
                        MsgWarning(Trl.T("Warning: this shift is in training mode."), int.MaxValue);
                    else if (Training)
                        MsgWarning(Trl.T("Warning: the training mode has been disabled\nbecause a login with a normal shift has been made"), int.MaxValue);
                    SetTraining(false, CurrentTransaction);
                }
                else
                {
                    if (info != null)
                        JM.JournalTime(this, Trl.TS("Customer login {0}", info.CardNum));
                    currentOperatorLevel = int.MaxValue;
                }
                // For a customer login this clears CurrentOperator to null.
                CurrentOperator = op;
                DB.DefaultPricelevel = null;
                // A negative layer number picks the layer for today's weekday. DayOfWeek counts
                // Sunday as 0, which is remapped to 7, so Monday to Sunday become layers 1 to 7;
                // for example Wednesday gives 3.
                int convertedLayerNumber = DB.GetConvertedLayerNumber();
                if (convertedLayerNumber != 0)
                {
                    // The AtLogin mode only applies while firstLogin is still set; it is cleared
                    // at the end of the first login that gets this far.
                    if (DB.Till.DefaultLayerReturn == DbTill.DefaultLayerReturnModes.AUWFarLayerReturn ||
                        (DB.Till.DefaultLayerReturn == DbTill.DefaultLayerReturnModes.AUWFarLayerAtLogin && firstLogin))
                    {
                        if (convertedLayerNumber < 0)
                        {
                            int currentDayNumber=(int)DateTime.Now.DayOfWeek;
                            if (currentDayNumber == 0)
                                currentDayNumber = 7;
                            this.ProcessLayerKey(currentDayNumber, false);
                        }
                        else
                            this.ProcessLayerKey(convertedLayerNumber, false);
                    }
                }
                if (DB.Till.DefaultLayerReturn == DbTill.DefaultLayerReturnModes.AUWFarLayerReturn ||
                    (DB.Till.DefaultLayerReturn == DbTill.DefaultLayerReturnModes.AUWFarLayerAtLogin && firstLogin))
                { 
                    CoordinEvent(BLogicEvents.ResetAbcAreas, null, null);
                }
                CoordinEvent(BLogicEvents.SuspendedTablesChanged, true, null);
                CoordinEvent(BLogicEvents.RefreshStatusbar, null, null);
                InterfaceInformation ii = new InterfaceInformation(InformationIdentifiers.ButtonCustomParams);
                // The read-message key blinks (1) when GetMessages returns a list, and stays still
                // (0) when it returns null.
                ii.AddInformation("ButtonBlink", DB.GetMessages() == null ? 0 : 1);
                ii.AddInformation("ButtonFunction", KeyData.KeyReadMessage);
                CoordinEvent(BLogicEvents.MakeKeyBlink, ii, null);
                CoordinEvent(BLogicEvents.Login, null, null);
                firstLogin = false;
            }
            finally
            {
                devicesDisabled = false;
            }
            // A customer login starts its transaction with the first flag off and then attaches
            // the customer card; an operator login starts it with the flag on. Both pass the
            // negated card-loader setting of the till.
            if (info != null)
            {
                InitTransaction(false, false, !DB.Till.IsCardLoader, "OperatorLogin 1");
                AddCustomer(info, null, true, true);
            }
            else
                InitTransaction(true, false, !DB.Till.IsCardLoader, "OperatorLogin 2");
            // Only a real operator is recorded as logged in. The EFT login is also called when
            // CurrentOperator is null.
            if (CurrentOperator != null)
                DB.LoginOperator(CurrentOperator.ID);
            CCM.EFTLogin(CurrentOperator);
            // Event-driven tasks receive the transaction by reference and may replace it before
            // the plugins are told the login finished.
            DB.ExecuteEventDrivenTillTasks(DbEventDrivenTillTask.TillEvent.AfterLogin, ref CurrentTransaction);
            PM.AfterLogin();
            if (op != null)
                CoordinEvent(BLogicEvents.InitializeOperatorDrawerCounter, op.ID, null);
            
            if (CurrentOperator != null)
            {
                DDM.GetDebits(CurrentOperator.ID, CurrentTransaction);
                RefreshTransactionItems(false);
                // The table selection screen opens only when the transaction has no sale items
                // yet, so an order that is already started is not interrupted.
                if (DB.Till.ShowTablesForm)
                {
                    if (CurrentTransaction == null || (CurrentTransaction != null && !CurrentTransaction.GetHasSaleItemsDefined(this)))
                    {
                        SelectTableFromScreen(false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Readable from anywhere, but only code in the same assembly can set it.
        /// </summary>
        public bool TillPaused
        {
            get { return tillPaused; }
            internal set { tillPaused = value; }
        }
    }
}
