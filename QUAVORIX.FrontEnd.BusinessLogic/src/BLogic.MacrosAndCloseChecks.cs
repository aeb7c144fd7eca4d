/*
 * Handles several till actions on the partial BLogic class: printing a presence (in/out) receipt
 * by building XML and transforming it with a template, running macros as sequences of key presses
 * (including a hidden macro triggered by a timed triple press), suspending a transaction onto a
 * customer card, switching keyboard layers, running QR code setup with backup and reboot, and a
 * group of checks that decide whether a transaction may close. Macro runs share the fields
 * macroState, currentMacroVirtualID and AbortMacro with ProcessKey, and every run resets them in a
 * finally block. The hidden macro keeps its progress in two fields between calls. The close checks
 * each return false to block closing and true otherwise, and several of them prompt the operator
 * or change the transaction as they go.
 */
using System;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedLogic;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        /// <summary>
        /// Builds a presence-operation XML document with shop, till and operator data and the
        /// operation timestamp, traces it, then prints it only when a template is configured and
        /// its text is not blank. The previous operation is used only when the current one is an
        /// Out that follows an In.
        /// </summary>
        void PrintPresenceControlOperation(DbPresenceOperation operation, int templateID, DbPresenceOperation previousOperation)
        {
            //build XML
            XmlStringWriter xml = new XmlStringWriter();
            xml.WriteStartElement("presence-operation");
            //shop and till info
            xml.AddShopTillInfo(this.DB, DB.Till.ID);
            //operator info
            xml.AddOperatorInfo(this.DB, operation.OperatorID, "operator");
            //calculate work time if operation is out
            xml.WriteElement("timestamp-date", operation.Timestamp.ToString("d", Translation.Trl.LocalFormat));
            xml.WriteElement("timestamp-time", operation.Timestamp.ToString("t", Translation.Trl.LocalFormat));
            // An In operation reports its own timestamp as the in time. An Out whose previous
            // operation is missing or is not an In gets only the plain timestamp elements, with no
            // in/out pair and no work time.
            if (operation.OperationType == DbPresenceOperation.Types.In)
            {                
                xml.WriteElement("in-operation-timestamp-date", operation.Timestamp.ToString("d", Translation.Trl.LocalFormat));
                xml.WriteElement("in-operation-timestamp-time", operation.Timestamp.ToString("t", Translation.Trl.LocalFormat));
            }
            else if (operation.OperationType == DbPresenceOperation.Types.Out && previousOperation != null && previousOperation.OperationType == DbPresenceOperation.Types.In)
            {
                xml.WriteElement("in-operation-timestamp-date", previousOperation.Timestamp.ToString("d", Translation.Trl.LocalFormat));
                xml.WriteElement("in-operation-timestamp-time", previousOperation.Timestamp.ToString("t", Translation.Trl.LocalFormat));
                xml.WriteElement("out-operation-timestamp-date", operation.Timestamp.ToString("d", Translation.Trl.LocalFormat));
                xml.WriteElement("out-operation-timestamp-time", operation.Timestamp.ToString("t", Translation.Trl.LocalFormat));
                TimeSpan ts = operation.Timestamp - previousOperation.Timestamp;
                // Only a positive difference writes work-time, so a previous timestamp equal to or
                // later than the current one leaves the element out.
                if (ts.Ticks > 0)
                {
                    // Hours come from Math.Floor(TotalHours), so spans over a day keep counting
                    // hours. In at 08:15 and out at 17:40 give 9h25m, written as "09:25" with a
                    // ':' separator. A span of 26h05m gives "26:05".
                    xml.WriteElement("work-time", String.Format("{0:00}{1}{2:00}", Math.Floor(ts.TotalHours), System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator, ts.Minutes));
                }
            }
            xml.WriteEndElement();
            // The XML is finished and traced before the template check, so it reaches the trace
            // even when nothing is printed.
            var xmlData = xml.ToString();
            Trace.Trc("Presence control operation printout. XML data:");
            Trace.Trc(xmlData);

            //get XML template and transform it
            if (templateID == 0) { Trace.Trc("No printout template"); return; }
            // The template is looked up by ID, with a default file name passed alongside it.
            var preFormattedData = DB.GetTemplateByIDOrFile(templateID, "PresenceOperationTemplate.xslt");
            // Blank template text skips both the transform and the print without any message to
            // the operator.
            if (preFormattedData.Trim() != "")
            {
                string final = TransformXmlData(xmlData, preFormattedData);
                PrintBill01(final);
            }

        }

        /// <summary>
        /// Runs the macro only on the third press of a sequence in which each press comes 250 to
        /// 1000 ms after the one before. Presses at 0, 400 and 900 ms run it: the second gives
        /// ms=400 and moves to state 2, and the third gives ms=500. A second press at 100 ms drops
        /// back to state 0, so the press after it starts a new sequence.
        /// </summary>
        void ProcessHiddenMacroKey(int macroID, Transaction transaction)
        {
            // The elapsed time is measured from the last recorded press. Any gap over one second
            // resets the state before the switch, so a slow press counts as a new first press.
            int ms = Convert.ToInt32((DateTime.Now - lastHiddenMacroKeypressTimestamp).TotalMilliseconds);
            if (ms > 1000) lastHiddenMacroKeypressState = 0;
            switch (lastHiddenMacroKeypressState)
            {
                //начальное состояние, первое нержание кнопки
                case 0:
                    lastHiddenMacroKeypressTimestamp = DateTime.Now;
                    lastHiddenMacroKeypressState = 1;
                    Trace.Log("HiddenMacro: switch to state 1");
                    break;
                //первое удержание
                case 1:
                    Trace.Log("HiddenMacro: ms={0}, state={1}", ms, lastHiddenMacroKeypressState);
                    if (ms >= 250 && ms <= 1000)
                    {
                        lastHiddenMacroKeypressTimestamp = DateTime.Now;
                        lastHiddenMacroKeypressState = 2;
                    }
                    else lastHiddenMacroKeypressState = 0;
                    break;
                //второе удержание
                case 2:
                    Trace.Log("HiddenMacro: ms={0}, state={1}", ms, lastHiddenMacroKeypressState);
                    if (ms >= 250 && ms <= 1000)
                    {
                        // The hidden macro runs as not started by a customer. Both a successful
                        // and a mistimed third press return the state to 0.
                        ProcessMacroKey(macroID, false); //HIDDEN MACRO EXECUTED
                    }
                    lastHiddenMacroKeypressState = 0;
                    break;
            }
        }

        /// <summary>
        /// Processes the value of a macro key keyfunctions of the value of the keyfunctions will be processed
        /// </summary>
        public void ProcessMacroKey(int macroID, bool startedByCustomer = false)
        {
            // Delegates to the full overload with no sender, so each key keeps the sender stored
            // in its own data.
            ProcessMacroKey(macroID, startedByCustomer, null);
        }
        /// <summary>
        /// Loads the macro and its keys, sets the shared run state, then feeds each key to
        /// ProcessKey in order. A key can be skipped, or the whole macro stopped, when the key is
        /// disabled, above the operator's level or asks for an abort.
        /// </summary>
        public void ProcessMacroKey(int macroID, bool startedByCustomer, object sender = null)
        {
            DbMacro macro = DB.GetMacroByID(macroID);
            // An unknown ID returns before the try block, so the run state is never touched and no
            // "executed" trace is written.
            if (macro == null)
            {
                MsgError(Translation.Trl.T("Macro with ID={0} not found!", macroID));
                return;
            }
            try
            {
                DbMacroKey[] keys = DB.GetMacroKeys(macroID);

                // With UseFirstQuantity, the pending quantity is captured into MacroQuantity for
                // repeating article keys below. Without it, the status variables are cleared and
                // MacroQuantity keeps its value, which the finally block resets to 1 after each
                // run.
                if (macro.UseFirstQuantity)
                {
                    CurrentTransaction.MacroQuantity = CurrentTransaction.GetQuantityBuffer(this, true, null, true);
                }
                else
                {
                    ClearStatusVariables(CurrentTransaction);
                }

                // Cleared at the start so an abort from an earlier run cannot stop this one.
                // ProcessKey and the article branch below can set it during the run.
                AbortMacro = false;

                macroState = MacroState.RunningAndCannotBeInterrupted;
                // Only macros with StopOnCancel are marked as interruptible. The same flag decides
                // below whether a refused key stops the macro or is just skipped.
                if (macro.StopOnCancel) macroState = MacroState.RunningAndCanBeInterrupted;
                // Each run draws a new ID from the transaction item counter. The customer is
                // tagged with it only for customer-started runs.
                currentMacroVirtualID = DB.Counters.GetNextTransItemID();

                if (startedByCustomer && CurrentTransaction.Customer != null)
                    CurrentTransaction.Customer.MacroVirtualIDPerformed = currentMacroVirtualID;

                foreach (DbMacroKey key in keys)
                {
                    KeyData data = key.GetKeyData();

                    // A caller-supplied sender overrides the sender in every key's data.
                    if (sender != null)
                    {
                        data.Sender = sender;
                    }

                    // Keys with function code 0 are skipped without a trace.
                    if (data.FunctionCode != 0)
                    {
                        // A disabled key is traced. With StopOnCancel the operator sees the
                        // 1-based key number (KeyNum + 1) and the loop ends. Otherwise only that
                        // key is skipped.
                        if (KFM.IsKeyDisabled(data))
                        {
                            var str = $"Macro with ID {macroID} cannot be executed because Key with FunctionCode={data.FunctionCode}, FunctionParameter={data.FunctionParameter} is disabled";
                            str = MC.ConcatTraceMessageOnMacroKey(str);
                            Trace.Trc(str);
                            if (macro.StopOnCancel)
                            {
                                MsgError(Translation.Trl.T("You are not allowed to use the macro key number {0}!\nMacro aborted", key.KeyNum + 1));
                                break;
                            }

                            continue;
                        }
                        Trace.Trc("Executed macro {0}-{1} key : FunctionCode={2}, FunctionParameter={3}, SecondaryFunctionParameter={4}, ArticleCode={5}, Chars={6}, AccessLevel={7}",
                            macro.Code, macro.Description, data.FunctionCode, data.FunctionParameter, data.SecondaryFunctionParameter, data.ArticleCode, data.Chars, data.AccessLevel);
                        // A key whose access level is above the operator's permission level is
                        // refused, following the same stop-or-skip rule as a disabled key.
                        if (data.AccessLevel > OperatorPermissionLevel)
                        {
                            Trace.Trc("Key type {0} not allowed.", data.FunctionCode);
                            if (macro.StopOnCancel)
                            {
                                MsgError(Translation.Trl.T("You are not allowed to use the macro key number {0}!\nMacro aborted", key.KeyNum + 1));
                                break;
                            }

                            continue;
                        }

                        // Function code 2 keys carry an article code. A missing code shows an
                        // error and sets AbortMacro, which ends the macro only if StopOnCancel is
                        // set.
                        if (data.FunctionCode == 2)
                        {
                            if(string.IsNullOrEmpty(data.ArticleCode))
                            {
                                MsgError(Translation.Trl.T("Macro key number {0} missing article specification", key.KeyNum + 1));
                                AbortMacro = true;
                            }
                            else
                            {
                                DbArticle article = SelectArticleByCode(data.ArticleCode, CurrentTransaction.Pricelevel?.ID, true);
                                // An article with a measure unit whose type is not Count is
                                // processed MacroQuantity times. With MacroQuantity 3, ProcessKey
                                // runs three times. Count-type articles and articles with no unit
                                // (ID 0) run once.
                                if (article.MeasureUnitID > 0 && DB.GetMeasureUnitByID(article.MeasureUnitID).Type != DbMeasureUnit.MeasureUnitTypes.Count)
                                {
                                    for (int i = 0; i < CurrentTransaction.MacroQuantity; i++)
                                        ProcessKey(data);
                                }
                                else
                                {
                                    ProcessKey(data);
                                }
                            }
                        }
                        else
                        {
                            ProcessKey(data);
                        }

                        // Checked after every processed key, so an abort raised inside ProcessKey
                        // stops the remaining keys only for StopOnCancel macros.
                        if (AbortMacro && macro.StopOnCancel)
                        {
                            Trace.Trc("Macro {0}-{1} ABORTED", macro.Code, macro.Description);
                            break;
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit, including exceptions, so the run state, virtual ID and
                // MacroQuantity (back to 1) never leak into later key presses.
                macroState = MacroState.NotRunning;
                currentMacroVirtualID = 0;
                if (CurrentTransaction != null) CurrentTransaction.MacroQuantity = 1;
            }

            // Reached after a normal finish and after any break, so aborted macros are also traced
            // as executed. An exception skips this line.
            Trace.Trc("Macro {0}-{1} executed", macro.Code, macro.Description);
        }

        /// <summary>
        /// Stores the transaction as suspended on its customer card after several guard checks. It
        /// moves a table transaction to the customer if the operator agrees, sends credits, prints
        /// to production centers, strips promotions and custom attributes, journals the balances
        /// and starts a fresh transaction.
        /// </summary>
        void ProcessSuspendCustomer(bool suspendCurrentShop, Transaction transaction)
        {
            // Refused outright while the persistence manager is loaded.
            if (PersistenceManager.IsLoaded())
            {
                MsgError(Translation.Trl.T("This function is not yet available with the current Persistence Layer."));
                return;
            }

            if (transaction != null)
            {
                // A resume type that denies adding items blocks suspension, and its name is shown
                // in the message.
                if (transaction.ResumeType.IsDenyAddItems())
                {
                    MsgError(Translation.Trl.T("You cannot suspend if '{0}' in progress.", Translation.Trl.TrlEnum(transaction.ResumeType)));
                    return;
                }
            }

            // A true result from PM.BeforeSuspendCustomer ends the method before anything is
            // changed.
            if (PM.BeforeSuspendCustomer(transaction)) return;

            SupplementsManager.SetSuspending(transaction, true);

            // For a transaction already linked to a suspended card, the caller's
            // suspendCurrentShop is replaced by whether that card has a shop ID above 0.
            if (transaction?.SuspendedCardNum != null)
            {
                suspendCurrentShop = transaction.SuspendedCardShopID > 0;
            }
            TransCustomer customer = transaction?.Customer;
            if (customer != null)
            {
                string cardNum = customer.Data.CardNum;
                // Only a customer with a non-empty card number is suspended. Without one, nothing
                // after SetSuspending happens.
                if (cardNum.Length > 0)
                {
                    if (transaction.Table != null)
                    {
                        string message = Translation.Trl.T("Do you want to transfer the transaction from table to customer?");
                        if (DB.Till.ForceTableUsage)
                        {
                            message += Translation.Trl.T("\nA table will be requested again at the close of the transaction.");
                        }
                        // Declining the question leaves the table and the transaction untouched.
                        if (!MsgQuestion(message)) { return; }
                        DBM.Suspensions.ClearSuspendTable(CurrentTransaction.Table.Data, false, "ProcessSuspendCustomer");
                        CoordinEvent(BLogicEvents.SuspendedTablesChanged, true);
                        transaction.DeleteItem(this, transaction.Table, true);
                        RefreshTransactionItems();
                    }
                    // A false result from DDM.SendCredits stops the suspension before promotions,
                    // printing or storage.
                    if (!DDM.SendCredits(transaction)) return;
                    // Promotions are calculated before the production center printout and removed
                    // only afterwards, so the printout reflects them while the stored suspension
                    // does not.
                    PRM.CalculatePromotions(transaction);
                    var pcMgr = new ProductionCentersManager(this, transaction);
                    pcMgr.Print();

                    PRM.RemovePromotions(transaction, DbMenu.DeconstructionContext.SuspendTransaction);
                    RemoveCustomAttributes(transaction);
                    MultiSplitManager.CleanSuspendedMultiSplit(this);
                    DBM.Suspensions.SuspendCustomer(cardNum, transaction, suspendCurrentShop);

                    JM.JournalTime(this, Translation.Trl.TS("Customer suspended: {0}-{1}, type {2}", customer.Data.CardNum, customer.Data.Description, customer.CardType));
                    if (customer.CardType == DbCustomer.Types.Prepayment)
                    {
                        JM.JournalTime(this, Translation.Trl.TS("Prepay balance={0:N} (Cash={1:N}, Voucher={2:N}, Bonus={3:N})", customer.NewBalance, customer.NewCashBalance, customer.NewVoucherBalance, customer.NewBonusBalance));
                    }
                    else if (customer.CardType == DbCustomer.Types.Credit)
                    {
                        JM.JournalTime(this, Translation.Trl.TS("Credit balance = {0:N}", customer.NewBalance));
                    }
                    // Starts a new transaction only after a successful suspension.
                    InitTransaction(false, true, true);
                }
            }
        }
        /// <summary>
        /// Reads as (transaction present and (its data buffered or an input form open)) or
        /// keyPressedAfterTransInit. A key pressed after init makes it true even with no
        /// transaction. The event result is cast to bool, so it must return one.
        /// </summary>
        public bool IsDataBuffered => CurrentTransaction != null && (CurrentTransaction.AreDataBuffered || (bool)CoordinEvent(BLogicEvents.IsInputFormOpen, null)) || this.keyPressedAfterTransInit;


        /// <summary>
        /// Clears the transaction's status variables only when a transaction is given, but always
        /// resets the three article display flags.
        /// </summary>
        public void ClearStatusVariables(Transaction transaction, bool clearPersistentVariables = true)
        {
            if (transaction != null)
            {
                transaction.ClearStatusVariables(clearPersistentVariables);
            }
            ShowArticlePrice = ShowArticlePriceStatus.None;
            ShowArticleNotes = false;
            ShowArticleAttributes = false;
        }

        void ProcessLayerKey(int newLayerNum)
        {
            // Records the switch in the layer history by default.
            this.ProcessLayerKey(newLayerNum, true);
        }

        void ProcessLayerKey(int newLayerNum, bool updateHistory)
        {
            // Layer 0 stands for the total state. LayerNum keeps the last real layer, while
            // VisualizedLayerNum always takes the new value, which is what InTotalState reads.
            if (newLayerNum != 0) this.Services.CoordinatorInterop.LayerNum = newLayerNum;
            this.Services.CoordinatorInterop.VisualizedLayerNum = newLayerNum;
            CoordinEvent(BLogicEvents.ChangeKeyboardLayer, newLayerNum, updateHistory);
        }

        void ProcessKeyQRCodeSetup()
        {
            // Checks the permission first, then asks the database whether setup can run. Only Ok
            // proceeds. Every listed blocking reason shows its own message, and a value not listed
            // does nothing.
            if (!CheckPermission("QRCodeSetup")) return;
            switch (DB.CanExecuteQRSetup())
            {
                case LocalDB.CanExecuteQRSetupResult.Ok:
                    this.DoQRCodeSetup();
                    break;
                case LocalDB.CanExecuteQRSetupResult.SendOfflineInProgress:
                    MsgError(Translation.Trl.T("Sending offline trancastion in progress, cannot proceed."));
                    break;
                case LocalDB.CanExecuteQRSetupResult.DataToSendPresent:
                    MsgError(Translation.Trl.T("There is still data enqueued to be sent to Server Service, cannot proceed."));
                    break;
                case LocalDB.CanExecuteQRSetupResult.OfflineTransactionsOrWithdrawalsPresent:
                    MsgError(Translation.Trl.T("There are still offline transactions or withdrawals to be sent to Server Service, cannot proceed."));
                    break;
                case LocalDB.CanExecuteQRSetupResult.ShiftsOfflinePresents:
                    MsgError(Translation.Trl.T("There are still shifts opened or closed offline to be sent to Server Service, cannot proceed."));
                    break;
                case LocalDB.CanExecuteQRSetupResult.ShiftsToBeSynched:
                    MsgError(Translation.Trl.T("There are still shifts to be synchronized, cannot proceed."));
                    break;
                case LocalDB.CanExecuteQRSetupResult.ApplicationStartingOrClosing:
                    MsgError(Translation.Trl.T("Till is starting or closing, cannot proceed."));
                    break;
                case LocalDB.CanExecuteQRSetupResult.DespoolJobsPresent:
                    MsgError(Translation.Trl.T("There are print spool jobs enqueued or despool is in progress, cannot proceed."));
                    break;
            }
        }

        /// <summary>
        /// Asks for confirmation and logs out, then stops the maintenance timer and backs up data
        /// files. It then raises the QR code setup event. A true result disables the database,
        /// deletes the data files and reboots.
        /// </summary>
        void DoQRCodeSetup()
        {
            //richiedi conferma per la procedura (sarà una logout + chiusura tastiera e attesa conferma)
            var requestLogout = MsgQuestion(Translation.Trl.T("A logout will now be performed to proceed with QR Code setup.\r\nContinue?"));
            if (!requestLogout) return;
            // A failed logout aborts the setup before the timer is stopped.
            var result = OperatorLogoutWithResult();
            if (!result)
            {
                MsgError(Translation.Trl.T("Operator logout failed, operation aborted."));
                return;
            }            
            this.DB.StopMaintenanceTimer();
            bool restart = false;
            try
            {
                var ok = DataCollectorHelper.BackupDataFiles((string)CoordinEvent(BLogicEvents.GetIniFileName, null), FilesPath, DBM.ShopCode, DBM.TillCode);
                if (!ok)
                {
                    // Returning here still runs the outer finally block, which restarts the
                    // maintenance timer.
                    MsgError(Translation.Trl.T("Failed to backup data, operation aborted."));
                    return;
                }

                restart = (bool)CoordinEvent(BLogicEvents.QRCodeSetup, null);
                if (restart)
                {
                    try
                    {
                        this.DB.Disable();
                        DataCollectorHelper.DeleteDataFiles(FilesPath);
                    }
                    finally
                    {
                        // The reboot is requested in a finally block, so it happens even if
                        // disabling the database or deleting the files throws.
                        CoordinEvent(BLogicEvents.Reboot, null);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                // Any exception is logged and passed to DBM.GoOffline. Because restart is only
                // true once the event returned true, a failure before that point restarts the
                // timer.
                DBM.GoOffline(this, ex);
            }
            finally
            {
                if (!restart)
                {
                    // The timer stays stopped once a restart has been decided, since the database
                    // was disabled for the reboot.
                    this.DB.StartMaintenanceTimer();
                }
            }
        }

        /// <summary>
        /// Performs the same backup as QR code setup but shows a progress warning while it runs.
        /// The warning is closed in the finally block on every path, and any exception becomes a
        /// false result.
        /// </summary>
        private bool BackupDataFiles()
        {
            try
            {
                var iniFileName = (string)CoordinEvent(BLogicEvents.GetIniFileName, null);
                WarningInformation(Translation.Trl.T("Backing up data files ..."));
                var ok = DataCollectorHelper.BackupDataFiles(iniFileName, FilesPath, DBM.ShopCode, DBM.TillCode);
                return ok;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return false;
            }
            finally
            {
                WarningClose(false);
            }
        }

        /// <summary>
        /// Update history stack with the given layer unless the layer is already on top of the stack
        /// </summary>
        /// <param name="layer">The layer number to push on the stack on top</param>
        public void UpdateLayerHistory(int layer)
        {
            // Only consecutive duplicates are suppressed. With a stack of [2, 5], pushing 5 does
            // nothing and pushing 2 gives [2, 5, 2].
            if (layerHistory.Count > 0 && layerHistory.Peek() == layer) return;
            layerHistory.Push(layer);
        }

        /// <summary>
        /// Read through a coordinator event whose result is cast to int, so the handler must return
        /// one.
        /// </summary>
        public int CurrentLayerNum => (int)CoordinEvent(BLogicEvents.GetDisplayedLayerNumber, null);

        // Connection to the platform frontend: We're on total layer when the visualized layer is 0
        // Important Note: The general meaning of the external layer number is to be 1-based. In this case, however, 0 means "no layer number".
        public bool InTotalState => this.Services.CoordinatorInterop.VisualizedLayerNum == 0;

        /// <summary>
        /// Returns false only when the subsidy check answers Abort. CancelSubsidy removes the
        /// subsidy item, recalculates the total and refreshes the display, then allows closing. No
        /// subsidy, or any other answer, returns true.
        /// </summary>
        bool CheckSubsidyAmounts(Transaction transaction)
        {
            if (transaction.Subsidy != null)
            {
                // Promotion recalculation is switched on before the subsidy amounts are checked.
                transaction.SetCalculateAllPromotions(this, true);
                var choice = transaction.Subsidy.CheckSubsidyAmounts(this);
                if (choice == TransSubsidy.CheckSubsidyResult.Abort)
                {
                    return false;
                }
                if (choice == TransSubsidy.CheckSubsidyResult.CancelSubsidy)
                {
                    transaction.DeleteItem(this, transaction.Subsidy);
                    transaction.CalculateTransTotal(this);
                    RefreshTransactionItems();
                }
            }
            return true;
        }

        /// <summary>
        /// Applies only to a prepayment-card customer whose transaction holds a prepayment item. It
        /// looks for a real sale, meaning any menu or any article not entered as Subsidy or
        /// Automatic, and returns whether one exists. Every other case returns true.
        /// </summary>
        bool ValidateAutomaticItem(bool onlyCheck, Transaction transaction)
        {
            if (transaction != null && transaction.Customer != null)
            {
                if (transaction.Customer.CardType == DbCustomer.Types.Prepayment)
                {
                    if (transaction.GetLastItemOf(TransItem.ItemTypes.TransPrepayment) != null)
                    {
                        bool found = false;
                        int count = transaction.SubItemsCount;

                        for (int i = 0; i < count; i++)
                        {
                            TransItem item = transaction[i];
                            if (item is TransArticle)
                            {
                                TransArticle tran = (TransArticle)item;
                                if (tran.Entered == TransArticle.EnterMode.Subsidy || tran.Entered == TransArticle.EnterMode.Automatic)
                                {
                                    // Subsidy and automatic articles do not count as a sale. Items
                                    // that are neither articles nor menus are ignored.
                                    continue;
                                }
                                else
                                {
                                    found = true;
                                    break;
                                }
                            }
                            else if (item is TransMenu)
                            {
                                found = true;
                                break;
                            }
                        }

                        if (onlyCheck)
                        {
                            return found;
                        }
                        else
                        {
                            // Without a real sale, the customer's subsidy is deleted and the guest
                            // count is set to -1. A transaction holding only a prepayment and an
                            // automatic article therefore loses its subsidy and returns false.
                            if (!found)
                            {
                                // delete subsidy if any
                                if (transaction.Customer.Subsidy != null)
                                {
                                    transaction.DeleteItem(this, transaction.Customer.Subsidy, false);
                                }
                                transaction.SetGuestsNum(this, -1);
                            }
                            else
                            {
                                // With a real sale, outside the total state, the guest number is
                                // asked for if it is still unset (below 0) and the till does not
                                // use Never for AskGuestNumber.
                                if (!this.InTotalState && transaction.GuestsNum < 0 && DB.Till.AskGuestNumber != DbTill.AskGuestNumberTypes.Never) ProcessGuestsNumKey();
                            }
                            return found;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Requires a comment when any payment or the transaction causal demands one. An existing
        /// comment passes at once.
        /// </summary>
        bool CheckTransactionComment(Transaction transaction, bool isForegroundTransaction, bool writtenOnCard)
        {
            //check payments

            if (transaction.Comment != "") return true;
            bool needCheck = false;

            TransPayment[] list = transaction.GetPayments(this);
            foreach (TransPayment payment in list)
            {
                if (payment.Data.CommentRequired) needCheck = true;
            }
            var transCausal = transaction.TransactionCausal;
            if (transCausal != null)
                if (transCausal.Data.CommentRequired)
                    needCheck = true;

            if (needCheck)
            {
                // A background transaction cannot prompt, so a required but missing comment fails
                // it.
                if (!isForegroundTransaction) return false;

                do
                {
                    // When not written on a card, the operator gets one prompt and the result is
                    // whether a comment was entered. When written on a card, the prompt repeats
                    // until the comment is not empty.
                    this.ProcessTransCommentKey(transaction);
                    if (!writtenOnCard)
                        return (transaction.Comment != "");
                }
                while (!(transaction.Comment != "")); //if we have a comment, break the cycle
                return true;
            }
            else
                return true;
        }

        /// <summary>
        /// Confirms signatures for payments that require one and are not yet checked.
        /// Already-checked payments are skipped, so a repeat call does not ask again.
        /// </summary>
        bool CheckPaymentSignatures(Transaction transaction, bool writtenOnCard)
        {
            //check payments
            TransPayment[] list = transaction.GetPayments(this);
            foreach (TransPayment payment in list)
            {
                if (payment.Data.AskSignature && !payment.SignatureChecked)
                {
                    if (!writtenOnCard)
                    {
                        // Declining ends the check at once with false, leaving later payments
                        // unconfirmed.
                        if (MsgQuestion(Translation.Trl.T("Confirm signature for payment\n{0} {1} ({2:C})", payment.Data.Code, payment.Data.Description, payment.Amount)))
                            payment.SignatureChecked = true;
                        else
                            return false;
                    }
                    else
                    {
                        // For a card write the operator only sees a notice, and the signature is
                        // marked checked without a choice.
                        MsgInfo(Translation.Trl.T("Confirm signature for payment\n{0} {1} ({2:C})", payment.Data.Code, payment.Data.Description, payment.Amount));
                        payment.SignatureChecked = true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Decides whether the payments fit the amount to pay. It passes empty transactions and the
        /// Italian bonus-discount case, then rejects payments on a zero total and overtendering by
        /// payments that do not allow it.
        /// </summary>
        internal bool CheckPaymentsAmountVsAmountToPay(Transaction transaction)
        {
            var transactionItems = transaction.GetTransactionItems<TransItem>().ToArray().Select(t => t).Where(t => !(t is TransPayment)).ToArray();

            int itemsThatAreNotPaymentsCount = transactionItems.Count();
            var payments = transaction.GetPayments(this);
            var sumOfAllPayments = payments.Sum(tp => tp.Amount);

            // If all amounts are 0 don't check, leave the transaction able to be closed
            var transactionAlreadyClosable =
                (sumOfAllPayments == 0 && itemsThatAreNotPaymentsCount == 0)
                || IsTransactionCompletelyPaidByBonusDiscount(transaction, sumOfAllPayments, itemsThatAreNotPaymentsCount)
            ;
            if (transactionAlreadyClosable) return true;

            // Voucher
            var voucherPayment = payments.FirstOrDefault(p => p.IsVoucher);

            // Cash Payment
            var cashPayment = payments.FirstOrDefault(p => p.IsCash);

            // Cashback
            var cashBackPayment = payments.FirstOrDefault(p => p.IsCashBack);
            // The cash payment is excluded below only when a voucher, a cash and a cashback
            // payment all exist, the cash and cashback amounts match in absolute value and they
            // share a payment ID. Otherwise cashPayment becomes null and no payment is excluded by
            // it.
            if (voucherPayment == null || cashPayment == null || cashBackPayment == null || Math.Abs(cashPayment.Amount) != Math.Abs(cashBackPayment.Amount) || cashPayment.Data.ID != cashBackPayment.Data.ID)
                cashPayment = null;

            // Prepayments and cashback payments are never counted. The order is reversed so that
            // the overtender walk below starts from the last payment.
            var cashPayments = payments.Where(p => !p.IsPrepayment && !p.IsCashBack && p != cashPayment).Reverse();

            var cashPaymentsSum = cashPayments.Sum(tp => tp.Amount);

            // On a zero total, any counted payments fail the check unless they sum to 0.
            var result = !(transaction.Total == 0 && cashPayments.Any()) || (cashPaymentsSum == 0 && transaction.Total == 0);

            // The walk runs only when the total is positive and the counted payments exceed it.
            if (result && transaction.Total > 0 && cashPaymentsSum > transaction.Total)
            {
                var amountToPay = transaction.Total;
                foreach (var payment in cashPayments)
                {
                    amountToPay -= payment.Amount;

                    // Once the remaining amount drops below zero, the payment that crossed it and
                    // each later one in this order must allow overtendering. Total 50 with card 30
                    // then cash 40: cash leaves 10, then card leaves -20, so card must allow it.
                    if (amountToPay < 0 && !payment.GetOvertenderingAllowed(this))
                    {
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Only for Italy. The transaction counts as paid when the total is 0, a bonus discount is
        /// present, the payments sum to 0 and there is at least one non-payment item.
        /// </summary>
        private bool IsTransactionCompletelyPaidByBonusDiscount(Transaction transaction, decimal sumOfAllPayments, int countItemsThatAreNotPayments)
        {
            if (DB.SystemParameters.Country != DbSystemParameters.CountryCodes.IT) return false;

            bool hasBonusDiscount = transaction.GetTransactionItems<TransDiscount>().ToArray().OfType<TransDiscount>().Any(d => d.Entered == TransItem.EnterMode.DiscountBonus);
            return transaction.Total == 0 && hasBonusDiscount && sumOfAllPayments == 0 && countItemsThatAreNotPayments > 0;
        }

        /// <summary>
        /// The plugin hook runs first. A missing fiscal info callback lets the transaction close.
        /// Otherwise Italy and Portugal each get their own check, and other countries pass.
        /// </summary>
        internal bool CheckFiscalData(Transaction transaction)
        {
            bool blocked = false;
            if (PM.BeforeCheckFiscalData(transaction, ref blocked))
            {
                return !blocked; // intercepted by plugin
            }
            if (CustFiscInfoCallback == null)
            {
                return true; // still supporting the case in which the callback is missing
            }

            switch (DB.SystemParameters.Country)
            {
                case DbSystemParameters.CountryCodes.IT:
                    return CheckFiscalDataIt(transaction);

                case DbSystemParameters.CountryCodes.PT:
                    return CheckFiscalDataPt(transaction);

                default:
                    return true;
            }
        }

        /// <summary>
        /// When the total reaches 3600 on or after the monitoring start date, payments whose type
        /// is not KindOfCashPayment are summed. If that sum also reaches 3600, customer fiscal data
        /// is requested through the callback. Total 4000 paid 500 in cash-type and 3500 otherwise
        /// gives 3500, so nothing is requested.
        /// </summary>
        private bool CheckFiscalDataIt(Transaction transaction)
        {
            bool result = true;
            //check payments
            if (transaction.Total >= 3600m && BookkeepingDate >= FiscalMonitoringItStartDate)
            {
                decimal totalItalianFiscalPayments = 0;
                TransPayment[] list = transaction.GetPayments(this);
                foreach (TransPayment payment in list)
                {
                    if (payment.Data.Type != DbPayment.PaymentType.KindOfCashPayment)
                    {
                        totalItalianFiscalPayments += payment.Amount;
                    }
                }
                if (totalItalianFiscalPayments >= 3600m)
                {
                    // Customer and company data are passed as null when the transaction has no
                    // customer.
                    CustomerFiscalInfoParameters parameters = new CustomerFiscalInfoParameters(
                        transaction.Customer != null ? transaction.Customer.Data : null,
                        transaction.Customer != null ? DB.GetCompanyByID(transaction.Customer.Data.CompanyID) : null);
                    result = CustFiscInfoCallback(parameters);
                    if (result)
                    {
                        // Fiscal data that is obtained is added to the transaction as its own
                        // item. A refusal shows an error and returns false, which blocks closing.
                        transaction.AddItem(this, new TransCustomerFiscalData(parameters));
                    }
                    else
                    {
                        MsgError(Translation.Trl.T("Customer fiscal data not found;\nFiscal data is mandatory to close transaction."));
                    }
                }
            }
            return result;
        }
    }
}
