/*
 * Routes input from waiter key readers, barcode and card readers, note acceptors, scales, drink
 * dispensers, background credit card authorization, the touch keyboard and the popup layer into
 * calls on BL, and keeps the online and P2P indicators of the forms current. Device handlers check
 * InvokeRequired and re-post themselves to the UI thread before doing any work. On the UI thread,
 * an event is usually offered first to BL.PM, then to the visible windows through
 * WindowAcceptsObject, and only then to the default login, customer or item logic.
 * IsNetworkStatusChanged and RefreshP2PInfo share the cached lastOnlineState, lastP2POnlineState
 * and tableFormAvailable fields, and both do nothing until salesForm and logoForm exist.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Threading;
using System.Management;

using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using T = QUAVORIX.Translation.Trl;
using Interfaces = QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd
{
    /// <summary>
    /// This is the coordinator between the UserInterface and the BLogic classes
    /// This simplifies / decouples the two class hierarchies
    /// </summary>
    public partial class Coordinator : IMessageFilter
    {
        #region Private methods
        /// <summary>
        /// Returns whether online status changed or not since last check
        /// This also checks table plan form availability
        /// </summary>
        private bool IsNetworkStatusChanged()
        {
            // Until both forms exist, no change is reported and none of the cached state is
            // touched, so the first check after the forms appear still sees a null
            // lastOnlineState.
            if (this.salesForm == null || this.logoForm == null) {
                return false;
            }
            // res becomes true if either the database/table check or the queue check finds a
            // difference, so one change is enough to report true.
            Boolean res = false;
            Boolean new_r2o_status = false;

            // Database & network status
            Boolean on = BL.DBM.Online || BL.DBM.OnlineSend;
            // A null lastOnlineState means no earlier check, so the first call always reports a
            // change. A flip in table form availability also counts on its own. For example, if
            // online stays true but the table selection form has just become available, the method
            // still returns true.
            if ((!this.lastOnlineState.HasValue || this.lastOnlineState.Value != on) || (TableSelectionLogic.IsTableSelectionFormAvailable() != this.tableFormAvailable)) {
                this.lastOnlineState = on;
                res = true;
            }
            // The availability is re-cached on every call, not only when a change was found, so
            // the next call compares against this call's value.
            this.tableFormAvailable = TableSelectionLogic.IsTableSelectionFormAvailable();

            // R2O Status (check only if r2o is used)
            if (BL.MSP?.NetworkPort > 0) {
                // check if some enabled and connected queues
                new_r2o_status = BL.MSP != null && BL.MSP.Started && BL.MSP.ActiveQueues.Length > 0;

                // check changes
                if (this.lastP2POnlineState == null || this.lastP2POnlineState != new_r2o_status) {
                    // lastP2POnlineState is nullable, so the first call that reaches this block
                    // always records a change, just like lastOnlineState.
                    this.lastP2POnlineState = new_r2o_status;
                    res = true;
                }
            }

            // When BL.MSP is null, BL.MSP?.NetworkPort is null and the lifted "> 0" comparison is
            // false. The queue block is then skipped, lastP2POnlineState keeps its old value, and
            // only the online and table checks decide the result.
            return res;
        }

        /// <summary>
        /// This refreshes the p2p and online status in all forms and controls
        /// </summary>
        private void RefreshP2PInfo()
        {
            // Uses the same guard as IsNetworkStatusChanged, so nothing is pushed to forms or
            // listboxes before both forms exist.
            if (this.salesForm == null || this.logoForm == null) {
                return;
            }
            // p2pStatus stays false when no network port is set. The P2P properties of the forms
            // are then left as they were, and the listbox loop below skips the P2P icons because
            // it checks the port again.
            Boolean p2pStatus = false;

            // The online state is recomputed here rather than read from lastOnlineState, so the
            // forms get the current value whether or not a change check ran first.
            Boolean on = BL.DBM.Online || BL.DBM.OnlineSend;
            TableSelectionLogic.Online = on;
            this.salesForm.Online = on;
            this.logoForm.Online = on;

            if (BL.MSP?.NetworkPort > 0) {
                p2pStatus = BL.MSP.Started && (BL.MSP.ActiveQueues.Length > 0);
                TableSelectionLogic.P2POnline = p2pStatus;
                this.salesForm.P2POnline = p2pStatus;
                this.logoForm.P2POnline = p2pStatus;
            }

            // update all listbox forms
            if (this.additionalListBoxes != null) {
                // Entries that are not PosListBox instances, or that are already disposed, are
                // skipped.
                foreach (var iinterface in this.additionalListBoxes) {
                    var control = iinterface as PosListBox;
                    // Each icon property is written only when it differs from the wanted value.
                    // The P2P icon is touched only when MSP exists and has a network port.
                    if (control != null && !control.IsDisposed) {
                        // refresh the online and p2p status in all listboxes, also in the ones that are not visible
                        if (control.ShowOfflineIcon != !on) control.ShowOfflineIcon = !on;
                        if (BL.MSP != null && BL.MSP.NetworkPort > 0) {
                            // only when r2o active
                            if (control.ShowP2POfflineIcon != !p2pStatus) control.ShowP2POfflineIcon = !p2pStatus;
                        }
                    }
                }
            }

            // notify the information receivers
            var information = new InterfaceInformation(InformationIdentifiers.OnlineStatus);
            // The status text comes from BL.DBM.Online alone, while the forms above also count
            // OnlineSend as online.
            information.AddInformation("status", this.BL.DBM.Online == true ? T.T("Online") : T.T("Offline"));
            this.UpdateInfoReceivers(information);
        }

        /// <summary>
        /// Set operator drawer state
        /// </summary>
        private void InitializeOperatorDrawerCounter(object operatorId)
        {
            // operatorId must hold a boxed int, because any other type makes the cast throw.
            // BL.SC.Initialize runs before the login check for that operator.
            this.BL.SC.Initialize();
            this.BL.SC.OperatorLoginCheck((int)operatorId);
        }

        /// <summary>
        /// Waiter Key has been detected
        /// </summary>
        /// <param name="keyInfo">last read waiter key</param>            
        private void WaiterKeyChangedEvent(WaiterKeyInfo keyInfo)
        {
            // On a non-UI thread the handler re-posts itself and returns. With an operator logged
            // in the post is asynchronous. With no operator, Invoke blocks the calling thread
            // until the UI thread has handled the key.
            if (this.InvokeRequired)
            {
                if (this.BL.CurrentOperator != null)
                {
                    this.AsyncInvoke(new QUAVORIX.FrontEnd.Devices.Interfaces.WaiterKeyReaderEvent(this.WaiterKeyChangedEvent), new object[] { keyInfo });
                }
                else
                {
                    this.Invoke(new QUAVORIX.FrontEnd.Devices.Interfaces.WaiterKeyReaderEvent(this.WaiterKeyChangedEvent), new object[] { keyInfo });
                }
                return;
            }

            // While events are being processed or BL is in a critical state, the key is handed to
            // DM.PosponeWaiterKeyEvent instead of being acted on now.
            if (ApplicationEx.ProcessingEvents || this.BL.CriticalState)
            {
                DM.PosponeWaiterKeyEvent(keyInfo);
            }
            else
            {
                // A null keyInfo is ignored without any action.
                if (keyInfo != null)
                {

                    try {
                        // Initializing stays set for the whole handling. The finally block clears
                        // it again even when a consumer below returns early or an exception is
                        // thrown.
                        logoForm.Initializing = true;
                        if (BL.PM.WaiterKeyRead(keyInfo)) return; // event consumed by the page manager
                        // Visible windows are offered the key after BL.PM. If one accepts it, the
                        // window receives the key as its ObjectResult and no login or logout
                        // happens.
                        if (this.WindowAcceptsObject(keyInfo)) return;
                        // An empty KeyNum, or a key whose number differs from the logged-in
                        // operator's CardNum, leads to the logout path. For example, operator
                        // CardNum "A1" with key "B2" read goes there. A non-empty key with no
                        // operator logged in goes to the login branch.
                        if (keyInfo.KeyNum == "" || (this.BL.CurrentOperator != null && this.BL.CurrentOperator.CardNum != keyInfo.KeyNum))
                        {
                            // Nothing happens here without a current transaction. Otherwise the
                            // operator is logged out only when all of these hold: no BL.SM; either
                            // the transaction has no data, or it has data and either the till
                            // suspends operators or there is a table; the resume type is neither
                            // RestFromTableplan nor ResumeFromWaiter; SplitNum is 0; the topmost
                            // window is TouchKeyboardForm, PopupLayerForm or TablesSelectionForm;
                            // and no background authorizations are pending. If any one fails, for
                            // example because WarningForm is topmost, the key warning is shown
                            // instead.
                            if (this.BL != null && this.BL.CurrentTransaction != null)
                            {
                                // No admin & no special mode
                                if (!(this.BL.SM == null &&
                                    (!this.BL.CurrentTransaction.HasDataDefined || (this.BL.CurrentTransaction.HasDataDefined && ((this.BL.DB != null && this.BL.DB.Till != null && this.BL.DB.Till.SuspendOperator) || this.BL.CurrentTransaction.Table != null))) &&
                                    (this.BL.CurrentTransaction.ResumeType != TransactionResumeData.DeleteTypes.RestFromTableplan) &&
                                    (this.BL.CurrentTransaction.ResumeType != TransactionResumeData.DeleteTypes.ResumeFromWaiter) &&
                                    (this.BL.CurrentTransaction.SplitNum == 0) &&
                                    ((this.TopmostWindowName == "TouchKeyboardForm") || (this.TopmostWindowName == "PopupLayerForm") || (this.TopmostWindowName == "TablesSelectionForm"))
                                   &&
                                   // not processing background authorizations
                                   !((this.BL.CCM != null) && this.BL.CCM.BackgroundAuthorizationsPresent)))
                                {
                                    // tried to remove a key without finishing the transaction
                                    var message = this.BL.CurrentOperator != null && this.BL.CurrentOperator.LoginWithKey ? T.T("It is not possible to logout!\nInsert the key {0}\nof operator {1} again", this.BL.CurrentOperator.CardNum, this.BL.CurrentOperator.Description) : T.T("Login not possible: remove the key");
                                    // An operator who logged in with a key must reinsert that same
                                    // CardNum. Otherwise the empty string asks for the reader to
                                    // be emptied, and the message text is chosen to match.
                                    var sentKeyNumber = this.BL.CurrentOperator != null && this.BL.CurrentOperator.LoginWithKey ? this.BL.CurrentOperator.CardNum : "";

                                    // Returns only once the reader holds the expected key. No
                                    // logout runs on this path.
                                    this.RemoveOrReinsertWaiterKey(message, sentKeyNumber);
                                }
                                else
                                {
                                    this.BL.OperatorLogout();
                                }
                            }
                        }
                        else
                        {
                            // The fast login form takes part only when it exists and the till's
                            // LoginMode is not Keyboard. It is hidden during the attempt and shown
                            // again if no operator resulted.
                            bool useFastLoginForm = this.fastLoginForm != null && this.BL.DB != null && this.BL.DB.Till != null && (this.BL.DB.Till.LoginMode != DbTill.LoginModes.Keyboard);
                            if (useFastLoginForm)
                            {
                                this.fastLoginForm.Hide();
                            }
                            // A key read during a transaction that already has sale items does not
                            // log in, but the fast login form is still re-shown if no operator is
                            // active.
                            if (this.BL.CurrentTransaction == null ||
                                !this.BL.CurrentTransaction.HasSaleItemsDefined)
                            {
                                this.BL.OperatorLogin(keyInfo.KeyNum, keyInfo.IsWaiterKey);
                            }

                            if (useFastLoginForm && this.BL.CurrentOperator == null)
                            {
                                this.fastLoginForm.Show();
                            }
                        }
                    }
                    finally {
                        logoForm.Initializing = false;
                    }
                }
            }
        }

        /// <summary>
        /// Removes o reinsert the waiter key from/to the key reader; if cancel is selected by the user, the sales tranaction is aborted
        /// </summary>
        /// <param name="message">message to be shown in the warning form</param>
        /// <param name="expectedKeyNum">Key that must be detected in the card reader</param>
        private void RemoveOrReinsertWaiterKey(string message, string expectedKeyNum)
        {
            // Returns at once if the reader is already in the expected state. An empty
            // expectedKeyNum means an empty reader; otherwise DM.CurrentWaiterKey must match
            // exactly, including case.
            if (expectedKeyNum == "")
            {
                // Expected the key to be removed from the reader
                if (this.DM.CurrentWaiterKey == "")
                {
                    return;
                }
            }
            else
            {
                // Expected a specific key in the reader
                if (this.DM.CurrentWaiterKey != "" &&
                    this.DM.CurrentWaiterKey == expectedKeyNum)
                {
                    return;
                }
            }

            // The warning is red and modal, and registers WaiterKeyInfo as an object type that
            // closes it. This lets a key event end each showing of the form.
            WarningFormParameters warningParms = new UserInterface.Interfaces.WarningFormParameters(message);
            warningParms.BackColor = UserInterface.Interfaces.WarningFormParameters.Color.Red;
            warningParms.CloseEventObjectTypes.AddType(typeof(QUAVORIX.FrontEnd.Devices.SharedInterfaces.WaiterKeyInfo));
            warningParms.ModalForm = true;

            String currWaiterKey;
            // The warning is shown again until the returned key matches expectedKeyNum, ignoring
            // case. A result that is not WaiterKeyInfo counts as an empty reader. For example,
            // with expected "" any non-key result ends the loop, and with expected "K7" a returned
            // "k7" ends it.
            do
            {
                var res = this.WarningFormHandler(warningParms) as WaiterKeyInfo;
                currWaiterKey = res == null ? "" : res.KeyNum;
            } while (currWaiterKey.ToLower() != expectedKeyNum.ToLower());
        }

        /// <summary>
        /// Barcode has been read
        /// </summary>
        /// <param name="barcodeInfo">barcode read</param>            
        private void BarcodeReadEvent(BarcodeInfo barcodeInfo)
        {
            // The DevicesDisabled check runs before any thread marshalling. Barcodes that arrive
            // while devices are disabled are kept in BL.DiscardedBarcodes rather than lost.
            if (this.BL.DevicesDisabled)
            {
                Trace.Trc("*** Barcode {0} received while input devices are disabled. Barcode discarded by Coordinator", barcodeInfo.Barcode);
                this.BL.DiscardedBarcodes.Add(barcodeInfo);
            }
            else
            {
                if (this.InvokeRequired)
                {
                    this.AsyncInvoke(new QUAVORIX.FrontEnd.Devices.Interfaces.BarcodeReaderEvent(this.BarcodeReadEvent), new object[] { barcodeInfo });
                }
                else
                {
                    // The inactivity reset happens only on the UI thread, for every barcode that
                    // gets this far, including those consumed by BL.PM.
                    this.ResetInactivity();
                    if (this.BL.PM.BarcodeRead(barcodeInfo)) return; // event consumed by the page manager

                    // Tara barcode MUST be processed here so that the handlers get the barcode FIRST
                    if (this.DM.ProcessTareBarcode(barcodeInfo))
                    {
                        // A tare barcode is still offered to the windows, but whether one accepts
                        // it does not matter, because handling ends here either way.
                        this.WindowAcceptsObject(barcodeInfo);
                        return;
                    }

                    // The barcode is wrapped as a CardInfo whose first track holds the barcode
                    // text and IsBarcode is set, so DecodeBadge can test it against the badge
                    // format.
                    var cardInfo = new CardInfo(-1, false);
                    cardInfo.Tracks[0] = barcodeInfo.Barcode;
                    cardInfo.IsBarcode = true;

                    // This code checks that the reading corresponds to the format of the badges.
                    if (this.BL.DecodeBadge(cardInfo))
                    {
                        // A barcode in badge format goes through CardReadEvent. There the
                        // disabled-device, DrawerContentsForm, BL.PM and window checks run again,
                        // just as for a real card.
                        this.CardReadEvent(cardInfo);
                        return;
                    }

                    // While DrawerContentsForm is visible, barcodes that are neither tare nor
                    // badge barcodes are dropped.
                    foreach (var itf in this.VisibleWindows)
                    {
                        if (itf.Name == "DrawerContentsForm") return;
                    }

                    if (this.WindowAcceptsObject(barcodeInfo)) return;
                    // With no transaction, the barcode text is used as an operator login. With a
                    // transaction, it goes to BL.ProcessBarcode only while the table selection
                    // form is hidden; otherwise it is dropped.
                    if (this.BL.CurrentTransaction == null)
                    {
                        this.BL.OperatorLogin(barcodeInfo.Barcode, false);
                    }
                    else
                    {
                        if (!TableSelectionLogic.FormVisible)
                        {
                            this.BL.ProcessBarcode(barcodeInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Card has been read
        /// </summary>
        /// <param name="info">info received from card</param>
        private void CardRead(CardInfo info)
        {
            if (this.BL.CurrentTransaction == null)
            {
                // No transaction active: call CustomerLogin()
                this.BL.CustomerLogin(info);
            }
            else
            {
                // The table selection form is closed before the card is added as a customer to the
                // active transaction.
                TableSelectionLogic.CloseForm();
                // A transaction is active
                BLogic.AddCustomerResult res = this.BL.AddCustomer(info, null, true, true);
                // Only Ok and OperatorFound lead to further action here. Any other result leaves
                // things as AddCustomer left them.
                switch (res)
                {
                    case BLogic.AddCustomerResult.Ok:
                        TransCustomer customer = this.BL.CurrentTransaction.Customer;
                        if (customer != null && customer.Info != null)
                        {
                            // The customer's CardReaderHandle is passed to DM.DisableCardReaders
                            // once the customer is attached.
                            this.DM.DisableCardReaders(customer.Info.CardReaderHandle);
                        }
                        break;

                    case BLogic.AddCustomerResult.OperatorFound:
                        // The card belongs to an operator other than the current one. An empty key
                        // event is first sent through WaiterKeyChangedEvent to request a logout.
                        // If that leaves no operator, the card number is sent as a non-waiter key
                        // to log in. If the old operator remains, for example because the logout
                        // was refused, a warning is shown.
                        if (this.BL.CurrentOperator == null || this.BL.CurrentOperator.CardNum != info.CardNum)
                        {
                            WaiterKeyInfo waiterKeyInfo = new WaiterKeyInfo("");
                            this.WaiterKeyChangedEvent(waiterKeyInfo);
                            if (this.BL.CurrentOperator == null)
                            {
                                waiterKeyInfo = new WaiterKeyInfo(info.CardNum);
                                waiterKeyInfo.IsWaiterKey = false;
                                this.WaiterKeyChangedEvent(waiterKeyInfo);
                            }
                            else
                            {
                                this.BL.MsgWarning(T.T("Warning! You did not login with your card.\nThe old operator is still active!"), 20);
                            }
                        }
                        else if (!this.BL.CurrentOperator.LoginWithKey && this.BL.CurrentOperator.CardNum == info.CardNum)
                        {
                            // The current operator presented their own card without having logged
                            // in by key. The empty key event then works as a logout request, so
                            // the same card toggles the login.
                            WaiterKeyInfo waiterKeyInfo = new WaiterKeyInfo("");
                            this.WaiterKeyChangedEvent(waiterKeyInfo);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Checks whether a window or its child window accepts a specific type of object
        /// If accepted, it sets ObjectResult with the result
        /// </summary>
        private bool WindowAcceptsObject(object o)
        {
            // Windows are asked in VisibleWindows order. The first one that accepts the object
            // gets it, and later windows are not asked.
            foreach (var w in this.VisibleWindows)
            {
                // Unwrap the class (if using wrapped WPF)
                IObjectResult overlay;
                // For a WindowWrapper, the wrapped Form is tried directly as IObjectResult. Only
                // if that fails and the form is a WpfContainerForm is its hosted WPF child tried.
                if (w is WindowWrapper)
                {
                    var wrappedForm = ((WindowWrapper)w).Form;
                    // Try as plain normal (.net) window
                    overlay = wrappedForm as IObjectResult;

                    // Try as WPF wrapper
                    if (overlay == null && wrappedForm is WpfContainerForm)
                    {
                        overlay = WpfObjectResult((WpfContainerForm)wrappedForm);
                    }
                }
                else
                {
                    overlay = w as IObjectResult;
                }

                if (overlay != null && overlay.AcceptObject(o))
                {
                    // ObjectResult is set on the same object whose AcceptObject returned true.
                    overlay.ObjectResult = o;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The WPF control a WpfContainerForm hosts, as IObjectResult (in a method of its own: Mono's
        /// JIT cannot compile the WPF host's type, and the check above must run without WPF).
        /// </summary>
        private static IObjectResult WpfObjectResult(WpfContainerForm wpfw)
        {
            // Returns null when there is no host, or when the hosted child does not implement
            // IObjectResult.
            if (wpfw.WpfHost != null)
            {
                return wpfw.WpfHost.Child as IObjectResult;
            }
            return null;
        }

        /// <summary>
        /// Card has been read or removed
        /// </summary>
        /// <param name="info">info received from card reader; null if card removed</param>
        private void CardReadEvent(CardInfo info)
        {
            // While devices are disabled, both insertions and removals are logged and dropped.
            // Unlike barcodes, they are not kept anywhere.
            if (this.BL.DevicesDisabled)
            {
                if (info == null)
                {
                    Trace.Trc("*** Card removed received while input devices are disabled. Event discarded");
                }
                else
                {
                    Trace.Trc("*** Card {0} received while input devices are disabled. Card discarded", info.CardNum);
                }
                return;
            }
            // This check runs on the calling thread before marshalling. While DrawerContentsForm
            // is visible, both card insertions and card removals are ignored.
            foreach (var itf in this.VisibleWindows)
            {
                if (itf.Name == "DrawerContentsForm") return;
            }

            if (this.InvokeRequired)
            {
                this.AsyncInvoke(new QUAVORIX.FrontEnd.Devices.Interfaces.CardReaderEvent(this.CardReadEvent), new object[] { info });
            }
            else
            {
                // card removed
                if (info == null)
                {
                    // card removed while a screen was waiting for a card input (e.g. reservation forms)
                    // pass the information if the screen requires it
                    if (this.WindowAcceptsObject(new CardRemovedInfo())) return;

                    // BL.CardRemoved runs only when no visible window accepts a CardRemovedInfo.
                    BL.CardRemoved();
                    return;
                }

                // event consumed by the page manager
                if (this.BL.PM.CardRead(info))
                {
                    return;
                }

                // card inserted while a screen is waiting for a card input (reservation form)
                if (this.WindowAcceptsObject(info)) return;

                // This code checks that the reading corresponds to the format of the badges.
                if (this.BL.DecodeBadge(info))
                {
                    // As in the waiter key path, the fast login form is hidden around CardRead and
                    // shown again only if no operator is logged in afterwards.
                    if (this.fastLoginForm != null && this.BL.DB.Till.LoginMode != DbTill.LoginModes.Keyboard)
                    {
                        this.fastLoginForm.Hide();
                    }
                    this.CardRead(info);
                    if (this.fastLoginForm != null && this.BL.DB.Till.LoginMode != DbTill.LoginModes.Keyboard && this.BL.CurrentOperator == null)
                    {
                        this.fastLoginForm.Show();
                    }
                }
                else
                {
                    // Cards that fail DecodeBadge are ejected and not processed further.
                    this.BL.EjectCard();
                }
            }
        }

        /// <summary>
        /// Background Credit card authorization has terminated.
        /// </summary>
        private void BackgroundCreditCardAuthorizationEvent(CreditCardAuthorization authData, string errorMessage, int retry)
        {
            if (this.InvokeRequired)
            {
                this.AsyncInvoke(new QUAVORIX.FrontEnd.Devices.Interfaces.BackgroundCreditCardAuthorizationTerminatedEvent(this.BackgroundCreditCardAuthorizationEvent), new object[] { authData, errorMessage, retry });
            }
            else
            {
                // CurrentTransaction is passed by ref, so ProcessBackgroundAuthorization can
                // replace the field's value. Only a false result schedules a retry.
                if (!this.BL.CCM.ProcessBackgroundAuthorization(ref this.BL.CurrentTransaction, authData, errorMessage, retry))
                {
                    // The count is raised before being packed into the timer state, so the next
                    // attempt sees the new value. For example, a failure with retry 0 schedules an
                    // attempt with retry 1. Retrying goes on for as long as
                    // ProcessBackgroundAuthorization returns false.
                    retry++;
                    Trace.Trc("Executing again, retry={0}", retry);
                    // automatic retry failed
                    this.retryBackgroundAuthorization = new System.Threading.Timer(new TimerCallback(state => {
                        try {
                            this.retryBackgroundAuthorization.Dispose();
                            this.retryBackgroundAuthorization = null;
                        }
                        catch { }
                        Trace.Trc("Executing again, Invoke");
                        this.Invoke(new QUAVORIX.FrontEnd.Devices.Interfaces.BackgroundCreditCardAuthorizationTerminatedEvent(this.BackgroundCreditCardAuthorizationEvent), (object[])state);
                    }), new object[] { authData, errorMessage, retry }, 1000, System.Threading.Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// Notes acceptance
        /// </summary>
        private void NoteReadEvent(NoteInfo info)
        {
            // Note events are marshalled to the UI thread before BL.NoteRead is called.
            if (this.InvokeRequired)
            {
                this.AsyncInvoke(new QUAVORIX.FrontEnd.Devices.Interfaces.NoteAcceptorEvent(this.NoteReadEvent), new object[] { info });
            }
            else
            {
                this.BL.NoteRead(info);
            }
        }

        /// <summary>
        /// Drink dispenser event. There are two event types:
        /// - if Dispensed = false: requested the dispensation of an item
        /// - if Dispensed = true: notifies a successful dispensation
        /// </summary>
        private void DrinkDispenserDebitEvent(DrinkDispenserDebit debit)
        {
            // Only offline debits are re-posted to the UI thread. Other debits are processed on
            // the calling thread, whichever thread that is.
            if (debit.Offline && this.InvokeRequired)
            {
                this.AsyncInvoke(new QUAVORIX.FrontEnd.Devices.Interfaces.DrinkDispenserDebitEvent(this.DrinkDispenserDebitEvent), new object[] { debit });
            }
            else
            {
                // BL.CurrentTransaction is passed as it is, and may be null when no transaction is
                // active.
                this.BL.DDM.ProcessEvent(this.BL.CurrentTransaction, debit);
            }
        }

        /// <summary>
        /// Weight read event
        /// </summary>
        private void WeightReadEvent(WeightInfo info)
        {
            if (this.InvokeRequired)
            {
                this.AsyncInvoke(new QUAVORIX.FrontEnd.Devices.Interfaces.ScaleEvent(this.WeightReadEvent), new object[] { info });
            }
            else
            {
                // Scale state changes are handled here, weights are passed to the windows
                if (info.State != WeightInfo.ScaleState.Success && (info.State == WeightInfo.ScaleState.ClearedReconnected || this.BL.IsManualWeightInputAllowed))
                {
                    // This branch handles non-success states that are either ClearedReconnected or
                    // arrive while manual weight input is allowed. NotResponding goes to the user
                    // display, and any other state shows an error with info.ErrorMessage.
                    switch (info.State)
                    {
                        case WeightInfo.ScaleState.ClearedReconnected:
                            this.BL.Display.ClearScale();
                            this.BL.UserDisplay.ClearScale();
                            break;

                        case WeightInfo.ScaleState.NotResponding:
                            this.BL.UserDisplay.ScaleNotResponding();
                            break;

                        default:
                            this.BL.MsgError(T.T("Scale error!\n{0}", info.ErrorMessage));
                            break;
                    }
                }
                else
                {
                    // Successful weights, and error states that arrive while manual input is not
                    // allowed, are offered to the windows, where the accept result is not used.
                    // For example, NotResponding with manual input disallowed ends up here.
                    this.WindowAcceptsObject(info);
                }
            }
        }

        /// <summary>
        /// Keypressed has been detected
        /// </summary>
        private void TouchKeyboardEvent(UserInterface.KeyboardUserEvents type, object o, object o2 = null)
        {
            // The type of o depends on the event, so a mismatched object makes the cast throw.
            switch (type)
            {
                case KeyboardUserEvents.KeyPressed:
                    // Key presses and info panel clicks are ignored while WarningForm is topmost.
                    // Printer and list events are not filtered this way.
                    if (this.TopmostWindowName != "WarningForm")
                    {
                        BL.ProcessKey((KeyData)o);
                    }
                    break;

                case KeyboardUserEvents.InfoPanelClick:
                    if (this.TopmostWindowName != "WarningForm")
                    {
                        BL.ProcessPanelClick((PanelData)o);
                    }
                    break;

                case KeyboardUserEvents.PrinterButtonClick:
                    // A current transaction must exist here. The print buttons are refreshed after
                    // the choice is stored.
                    BL.CurrentTransaction.ManualPrintoutSelected = (DbPayment.PrintoutType)o;
                    this.SetPrintButtons();
                    break;

                case KeyboardUserEvents.ListClick:
                    // Item selected from the listbox
                    var selItem = (Interfaces.PosListBoxItem)o;
                    // Clicks on non-selectable items change nothing, but the listbox is still
                    // refreshed.
                    if (selItem.Selectable)
                    {
                        var oldSelection = BL.CurrentTransaction.GetSelected();
                        BL.CurrentTransaction.Select(BL, selItem.TillID, selItem.ItemID);
                        // If Select leaves nothing selected, the previous selection is reported
                        // instead. BL.PM is notified only when one of the two is non-null.
                        var newSelection = BL.CurrentTransaction.GetSelected() ?? oldSelection;
                        if (newSelection != null)
                        {
                            BL.PM.ItemSelectionChanged(newSelection);
                        }
                    }
                    this.RefreshListBox(ListboxItemsCreator.ListScrollMode.NoScroll);
                    break;

                case KeyboardUserEvents.ListScroll:
                    bool modified = false;
                    bool handled;
                    Interfaces.ListBoxScrollDirection direction = (Interfaces.ListBoxScrollDirection)o;
                    // BL.PM gets the first chance. If it returns true, its handled flag alone
                    // decides whether the transaction is refreshed, and the course, seat and
                    // standard scrolling are skipped.
                    if (BL.PM.BeforeListScroll(direction, out handled))
                    {
                        modified = handled;
                    }
                    else if (this.BL.ShowCoursesList)
                    {
                        // Course changer
                        var item = BL.CurrentTransaction.GetSelected() as TransArticle;
                        // Only a selected TransArticle can change course. Any other selection
                        // leaves modified false, so only a NoScroll refresh follows.
                        if (item != null)
                        {
                            // This break leaves the whole ListScroll case, so neither the
                            // transaction refresh nor the listbox refresh at its end runs.
                            if (item.Suspended && !this.BL.CheckPermission("ChangeCourseSuspendedItem")) break;
                            var items = new List<TransArticle>();
                            foreach (TransArticle transitem in BL.CurrentTransaction.GetItems(TransItem.ItemTypes.TransArticle, true))
                            {
                                items.Add(transitem);
                            }

                            // Each article's position before sorting is stored in OriginalIndex,
                            // and then the list is sorted with CourseComparer.
                            for (Int32 i = 0; i <= items.Count - 1; i++)
                            {
                                items[i].OriginalIndex = i;
                            }

                            items.Sort(new TransArticle.CourseComparer());
                            DbCourse prevCourse = null, nextCourse = null;
                            // A null course counts as ID 0. modified turns true when the selected
                            // item is reached, which marks the following entries as coming after
                            // it. prevCourse ends as the last differing course before that point,
                            // and nextCourse as the first differing course after it. For example,
                            // sorted courses 1, 1, 2 (selected), 2, 3 give prev 1 and next 3.
                            foreach (var entry in items)
                            {
                                if (entry.ID == item.ID)
                                {
                                    modified = true;
                                }

                                int c1 = ((entry.Course == null) ? 0 : entry.Course.ID);
                                int c2 = ((item.Course == null) ? 0 : item.Course.ID);

                                if (c1 != c2)
                                {
                                    if (modified)
                                    {
                                        nextCourse = entry.Course;
                                        break;
                                    }
                                    prevCourse = entry.Course;
                                }
                            }

                            // Line and page scrolling both move the item by exactly one course.
                            // Nothing moves when there is no neighbouring course in that
                            // direction.
                            switch (direction)
                            {
                                case Interfaces.ListBoxScrollDirection.LineUp:
                                case Interfaces.ListBoxScrollDirection.PageUp:
                                    if (prevCourse != null)
                                    {
                                        item.SetCourse(prevCourse, true);
                                    }
                                    break;

                                case Interfaces.ListBoxScrollDirection.LineDown:
                                case Interfaces.ListBoxScrollDirection.PageDown:
                                    if (nextCourse != null)
                                    {
                                        item.SetCourse(nextCourse, true);
                                    }
                                    break;
                            }
                        }
                    }
                    else if (this.BL.ShowSeatsList)
                    {
                        // Seat changer
                        var article = BL.CurrentTransaction.GetSelected() as TransArticle;
                        var menu = BL.CurrentTransaction.GetSelected() as TransMenu;
                        List<string> seatNumbers = new List<string>();
                        // Seat numbers are gathered from the top-level articles and menus only,
                        // without duplicates, and sorted ordinally ignoring case. For example,
                        // seats "2", "10" and "1" sort as "1", "10", "2".
                        int pos = 0;
                        if (article != null || menu != null) // only add seat if there is some article in current transaction
                        {
                            foreach (TransItem transitem in BL.CurrentTransaction.GetItems<TransItem>())
                            {
                                // Items whose owner is another item, rather than the transaction
                                // itself, are left out of the seat list.
                                if ((transitem.Owner as Transaction) != null)
                                {
                                    if ((transitem as TransArticle != null || transitem as TransMenu != null) && !seatNumbers.Contains(transitem.SeatNumber))
                                    {
                                        seatNumbers.Add(transitem.SeatNumber);
                                    }
                                }
                            }
                            seatNumbers.Sort(StringComparer.OrdinalIgnoreCase);
                        }
                        if (article != null)
                        {
                            // pos is -1 when the article's seat is not in the list. Scrolling up
                            // then does nothing, and scrolling down moves to the first seat if the
                            // list has one.
                            pos = seatNumbers.IndexOf(article.SeatNumber);
                            switch (direction)
                            {
                                case Interfaces.ListBoxScrollDirection.LineUp:
                                case Interfaces.ListBoxScrollDirection.PageUp:
                                    if (pos > 0)
                                    {
                                        article.SeatNumber = seatNumbers[pos - 1];
                                    }
                                    break;

                                case Interfaces.ListBoxScrollDirection.LineDown:
                                case Interfaces.ListBoxScrollDirection.PageDown:
                                    if (pos < seatNumbers.Count - 1)
                                    {
                                        article.SeatNumber = seatNumbers[pos + 1];
                                    }
                                    break;
                            }

                            // The seat changers return here and skip the modified block, so the
                            // totals are not recalculated and the list is redrawn with the
                            // selected item shown.
                            this.RefreshListBox(ListboxItemsCreator.ListScrollMode.ShowSelected);
                            return;
                        }
                        // The menu branch runs only when the selection is not an article. If it is
                        // neither, modified stays false and a NoScroll refresh follows.
                        if (menu != null)
                        {
                            pos = seatNumbers.IndexOf(menu.SeatNumber);
                            switch (direction)
                            {
                                case Interfaces.ListBoxScrollDirection.LineUp:
                                case Interfaces.ListBoxScrollDirection.PageUp:
                                    if (pos > 0)
                                    {
                                        menu.SeatNumber = seatNumbers[pos - 1];
                                    }
                                    break;

                                case Interfaces.ListBoxScrollDirection.LineDown:
                                case Interfaces.ListBoxScrollDirection.PageDown:
                                    if (pos < seatNumbers.Count - 1)
                                    {
                                        menu.SeatNumber = seatNumbers[pos + 1];
                                    }
                                    break;
                            }

                            this.RefreshListBox(ListboxItemsCreator.ListScrollMode.ShowSelected);
                            return;
                        }
                    }
                    else
                    {
                        // Standard article scroll
                        switch (direction)
                        {
                            case Interfaces.ListBoxScrollDirection.LineUp:
                                modified = BL.CurrentTransaction.Scroll(BL, true);
                                break;

                            case Interfaces.ListBoxScrollDirection.PageUp:
                                // A page scroll is five single-step scrolls. The |= keeps modified
                                // true if any one step moved the selection.
                                for (int i = 0; i < 5; i++)
                                {
                                    modified |= BL.CurrentTransaction.Scroll(BL, true);
                                }
                                break;

                            case Interfaces.ListBoxScrollDirection.LineDown:
                                modified = BL.CurrentTransaction.Scroll(BL, false);
                                break;

                            case Interfaces.ListBoxScrollDirection.PageDown:
                                for (int i = 0; i < 5; i++)
                                {
                                    modified |= BL.CurrentTransaction.Scroll(BL, false);
                                }
                                break;

                        }
                    }

                    // When something changed, the totals are recalculated and BL refreshes the
                    // items. Otherwise the listbox is only redrawn, without scrolling.
                    if (modified)
                    {
                        BL.CurrentTransaction.CalculateTransTotal();
                        BL.RefreshTransactionItems(); // not this.RefreshTransactionItems() !
                    }
                    else
                    {
                        this.RefreshListBox(ListboxItemsCreator.ListScrollMode.NoScroll);
                    }
                    break;
            }
        }

        /// <summary>
        /// The event was received from the fast login form; keyboard or card login
        /// </summary>
        /// <param name="operatorID">operator id</param>
        private void FastLoginFormEvent(Int32 operatorID)
        {
            // The form is hidden during the login and shown again if no operator results, as in
            // the card and key paths.
            this.fastLoginForm.Hide();
            this.BL.OperatorLogin(operatorID);
            if (this.BL.CurrentOperator == null)
            {
                this.fastLoginForm.Show();
            }
        }
           
        /// <summary>
        /// Event received from the PopupLayerForm
        /// </summary>
        private void PopupLayerEvent(UserInterface.PopupUserEvents e, object o, object o2 = null)
        {
            // Popup list scrolls and clicks reuse the TouchKeyboardEvent handling. Here KeyPressed
            // is not filtered by a topmost WarningForm, while InfoPanelClick is.
            switch (e)
            {
                case PopupUserEvents.KeyPressed:
                    BL.ProcessKey((KeyData)o);
                    break;

                case PopupUserEvents.ListScroll:
                    this.TouchKeyboardEvent(KeyboardUserEvents.ListScroll, o);
                    break;

                case PopupUserEvents.ListClick:
                    this.TouchKeyboardEvent(KeyboardUserEvents.ListClick, o);
                    break;

                case PopupUserEvents.SetModal:
                    // Convert.ToBoolean turns a null o into false, parses strings such as "True",
                    // and throws for values it cannot convert.
                    salesForm.FakeModal = Convert.ToBoolean(o);
                    break;

                case PopupUserEvents.StandardWarningAccepted:
                    // Warning accept and reject and animation completion or cancellation are
                    // forwarded to BLogicEvent with o as the first argument and null as the
                    // second.
                    this.BLogicEvent(BLogic.BLogicEvents.PopUpOk, o, null);
                    break;

                case PopupUserEvents.StandardWarningRejected:
                    this.BLogicEvent(BLogic.BLogicEvents.PopUpCancel, o, null);
                    break;

                case PopupUserEvents.AnimationCompleted:
                    this.BLogicEvent(BLogic.BLogicEvents.AnimationCompleted, o, null);
                    break;

                case PopupUserEvents.AnimationCancelled:
                    this.BLogicEvent(BLogic.BLogicEvents.AnimationCancelled, o, null);
                    break;

                case PopupUserEvents.InfoPanelClick:
                    if (this.TopmostWindowName != "WarningForm")
                    {
                        BL.ProcessPanelClick((PanelData)o);
                    }
                    break;
            }
        }       

        #endregion
    }
}
