/*
 * Turns till events into safe (treasury) movements. Register subscribes to the plugin manager.
 * Drawer counts, and cash withdrawals or deposits whose withdrawal row has safe_as_counterpart =
 * 1, are posted through TreasuryUtils under the concentrator database name taken from the
 * CONCENTRATOR ini section. Posting is queued as an XML file instead when the concentrator status
 * call fails while reporting Active or Standby and the local database is not online. A one-minute
 * timer replays and deletes those files. Envelope numbers come from the alpha keypad and land on
 * the drawer count or on the next withdrawal comment. Flags loaded in OnDataAvailable decide which
 * prompts are mandatory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using QUAVORIX.Concentrator.Client;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Serialization;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using ServerStatuses = QUAVORIX.Concentrator.ServerStatuses;
using Serializator = QUAVORIX.Serialization.Serializator;

namespace Plugin.TreasuryManagement.MS.FrontEnd
{
    /// <summary>
    /// Handlers run when the host raises its events, while SyncProcedure runs on the timer's
    /// thread. Both paths reach the same posting methods and the static lastShift and
    /// lastFinalDrawerCount fields. Only the timer path takes syncLock.
    /// </summary>
    public class TreasuryPlugin : IPlugin
    {
        /// <summary>
        /// Written to EXECUTOR_MODULE each time this class stamps a validator on a drawer count,
        /// both here and in RestPlugin_OnValidateDrawerCount.
        /// </summary>
        private const int FromCashRegister = 1;
        /// <summary>
        /// Static, so each Register call replaces it. Every handler and posting method reads
        /// settings, shop fields and the database through it.
        /// </summary>
        public static BLogic BL;
        /// <summary>
        /// Loaded from the drawer_count_envelopes system parameter. It gates the notes envelope
        /// prompt and the envelope elements added to the drawer count report XML.
        /// </summary>
        private bool envelopeDrawerCountRequested;
        /// <summary>
        /// Loaded from separate_notes_coins_env. It gates only the coins envelope prompt in
        /// RequestDrawerCountEnvelopeNumber.
        /// </summary>
        private bool envelopeForCoinsDrawerCountRequested;
        /// <summary>
        /// From the shop's env_safe_withdr_mandatory field. When false,
        /// OnBeforeWithdrawalDepositEvent lets withdrawals through without asking for an envelope.
        /// </summary>
        private bool envWithSafeMovementRequested;
        /// <summary>
        /// From the shop's env_safe_deposit_mandatory field. It plays the same role for deposits.
        /// </summary>
        private bool envDepSafeMovementRequested;
        /// <summary>
        /// True only while an envelope confirmation question is on screen. During that time
        /// OnBarcodeRead marks every scan as processed, so a stray scan is not handled elsewhere.
        /// </summary>
        private bool barcodeDisabled;
        /// <summary>
        /// Static and set only from the first CONCENTRATOR ini section. It stays null when no such
        /// section exists, which also keeps OnDataAvailable from showing its connection error.
        /// </summary>
        private static string concentratorUrl;
        /// <summary>
        /// Passed as the first argument to every TreasuryUtils call. It is assigned together with
        /// concentratorUrl, so it is only set on the first CONCENTRATOR section.
        /// </summary>
        private string concentratorDbName;
        /// <summary>
        /// Chooses which mandatory flag, amount and count field RequestDrawerCountEnvelopeNumber
        /// uses.
        /// </summary>
        enum EnvelopeTypes
        {
            CoinsEnvelope, NotesEnvelope
        }

        /// <summary>
        /// Backing field for the Concentrator property. Each CONCENTRATOR ini section rebuilds it;
        /// otherwise the property creates it on first use.
        /// </summary>
        private static ConcentratorClient concentrator;
        /// <summary>
        /// Written only by GetLastFinalDrawerCount. Callers read it straight after calling that
        /// method.
        /// </summary>
        private static DbDrawerCount lastFinalDrawerCount;
        /// <summary>
        /// Pairs with lastFinalDrawerCount. It can be set while lastFinalDrawerCount stays null,
        /// which means the previous shift has no final count.
        /// </summary>
        private static DbShift lastShift;
        /// <summary>
        /// Created and started in Register. Its Elapsed handler runs on a thread-pool thread, not
        /// on the caller's thread.
        /// </summary>
        private System.Timers.Timer timerSyncSafeMovements;
        /// <summary>
        /// Used with Monitor.TryEnter, so overlapping timer ticks are dropped instead of waiting.
        /// </summary>
        private readonly object syncLock = new object();
        /// <summary>
        /// Filled by RequestSafeMovementEnvelopeNumber during OnBeforeWithdrawalDepositEvent and
        /// used up in OnBeforeWithdrawalTransaction. Null means no prompt has run yet; an empty
        /// string means the last value was already appended.
        /// </summary>
        private string envelopeNumber;
        /// <summary>
        /// Set true only when the status probe in OnProcessUnknownIniParameter succeeds.
        /// OnDataAvailable reads it to show its warning.
        /// </summary>
        private bool ConcentratorInitialized = false;
        /// <summary>
        /// Set from BL.CurrentOperator in OnBeforeShiftClose and from the login operator when a
        /// login forces the primary shift closed. OnBeforeShiftClose uses it to choose between the
        /// operator check and the force-close question.
        /// </summary>
        private DbOperator currentOperatorInLogin = null;

        /// <summary>
        /// Must run before any other member, because every handler dereferences the static BL it
        /// sets. The timer starts at the end, so the first sync can run as soon as one minute after
        /// registration, even if OnDataAvailable has not run.
        /// </summary>
        public void Register(BLogic bl, PluginManager PM)
        {
            BL = bl;
            PM.OnBeforeOperatorLogin += OnBeforeOperatorLogin;
            PM.OnBeforeShiftClose += OnBeforeShiftClose;
            PM.OnBeforeShiftOpening += OnBeforeShiftOpening;
            PM.OnBeforeWriteDrawerCount += OnBeforeWriteDrawerCount;
            PM.OnCustomizeDrawerCountReport += OnCustomizeDrawerCountReport;
            PM.OnCustomizeDrawerCountParameters += OnCustomizeDrawerCountParameters;
            PM.OnDataAvailable += OnDataAvailable;
            PM.OnBarcodeRead += OnBarcodeRead;
            PM.OnProcessUnknownIniParameter += OnProcessUnknownIniParameter;
            PM.OnAfterWithdrawalTransaction += AfterWithdrawalTransaction;
            PM.OnBeforeWithdrawalDepositEvent += OnBeforeWithdrawalDepositEvent;
            PM.OnBeforeWithdrawalTransaction += OnBeforeWithdrawalTransaction;
            PM.OnAfterPluginsInitialized += PM_OnAfterPluginsInitialized;
            // Elapsed is attached before Enabled is set, so the first tick cannot be missed. The
            // interval is in milliseconds: 60000 is one minute, and ticks repeat because AutoReset
            // is left at its default.
            timerSyncSafeMovements = new System.Timers.Timer();
            timerSyncSafeMovements.Elapsed += OnSyncTimerElapsed;
            timerSyncSafeMovements.Interval = 60000;
            timerSyncSafeMovements.Enabled = true;
        }

        /// <summary>
        /// Guards SyncProcedure against re-entry. A tick that starts while the previous one is
        /// still replaying files returns at once.
        /// </summary>
        private void OnSyncTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // TryEnter does not block. When it fails this tick is skipped, and the files are
            // picked up on the next tick.
            if (!System.Threading.Monitor.TryEnter(syncLock))
            {
                return;
            }
            try
            {
                SyncProcedure(sender, e);
            }
            finally
            {
                // Released in finally, so an exception thrown while replaying a file does not
                // leave the lock held and block every later tick.
                System.Threading.Monitor.Exit(syncLock);
            }
        }

        private void PM_OnAfterPluginsInitialized()
        {
            // The BrareVik plugin is optional. Its validation event is hooked only when
            // it is loaded.
            var restPlugin = BL.PM.FindPlugin("Plugin.BrareVik.Frontend.RestaurationPlugin");
            if (restPlugin != null)
                HookRestFrancePluginEvents(restPlugin);
        }

        /// <summary>
        /// The as cast yields null when the found plugin is not of that type, in which case no
        /// handler is attached.
        /// </summary>
        private void HookRestFrancePluginEvents(IPlugin iPlugin)
        {
            var restPlugin = iPlugin as Plugin.BrareVik.Frontend.RestaurationPlugin;
            if (restPlugin != null)
                restPlugin.OnValidateDrawerCount += RestPlugin_OnValidateDrawerCount;
        }

        /// <summary>
        /// Stamps validator data on a count that the BrareVik plugin validated. It uses
        /// the same fields as OnBeforeWriteDrawerCount, which then leaves an existing VALIDATOR_ID
        /// alone.
        /// </summary>
        private void RestPlugin_OnValidateDrawerCount(DbDrawerCount drawerCount, int validatorOperatorID, DateTime validationDate)
        {
            // Null counts are ignored. Because the same three fields are set here,
            // OnBeforeWriteDrawerCount later sees VALIDATOR_ID as non-null and keeps this
            // validator.
            if (drawerCount != null)
            {
                drawerCount["VALIDATOR_ID"] = validatorOperatorID;
                drawerCount["VALIDATION_DATE"] = validationDate;
                drawerCount["EXECUTOR_MODULE"] = FromCashRegister;  //From Cash Register
            }
        }

        /// <summary>
        /// Changes processed only while barcodeDisabled is true. Otherwise the incoming value,
        /// possibly set by an earlier handler, is left as it is.
        /// </summary>
        private void OnBarcodeRead(BarcodeInfo info, ref bool processed)
        {
            if (barcodeDisabled)
            {
                processed = true;
            }
        }

        /// <summary>
        /// Appends the envelope captured for the matching withdrawal or deposit event to the
        /// transaction comment. Example: comment "Bank" with envelope "A12" becomes "Bank" followed
        /// by the translated " - Envelope: A12".
        /// </summary>
        private void OnBeforeWithdrawalTransaction(DbWithdrawalTransaction withdrawal, ref bool cancel)
        {
            // Null means no envelope prompt has run, so the comment is untouched. An empty string
            // still enters this block but appends nothing.
            if (envelopeNumber != null)
            {
                withdrawal.CommentText = withdrawal.CommentText
                                         + (envelopeNumber.Length == 0 ? "" : Trl.T(" - Envelope: {0}", envelopeNumber));
                // The comment is cut to its first 255 characters after appending, so a long
                // comment can lose the envelope text.
                if (withdrawal.CommentText.Length > 255)
                {
                    withdrawal.CommentText = withdrawal.CommentText.Substring(0, 255);
                }
                // Reset to empty rather than null, so the envelope is used for one transaction
                // only and later transactions append nothing until the next prompt.
                envelopeNumber = "";
            }
            // Sets cancel to false whatever value it arrived with.
            cancel = false;
        }

        /// <summary>
        /// Decides whether a safe-counterpart withdrawal or deposit may proceed. It may ask for an
        /// envelope number and cancel when none is given.
        /// </summary>
        private void OnBeforeWithdrawalDepositEvent(DbWithdrawal withdrawal, ref bool cancel)
        {
            // Leaves early, allowing the event, when the envelope flag for this transaction's type
            // is off. Types other than withdrawal and deposit do not match this test and fall
            // through.
            if ((!envWithSafeMovementRequested && withdrawal.WithdrawalType == DbWithdrawal.Types.WithdrawalTransaction)
                || !envDepSafeMovementRequested && withdrawal.WithdrawalType == DbWithdrawal.Types.DepositTransaction)
            {
                cancel = false;
                return;
            }
            // Without safe_as_counterpart = 1 on the withdrawal row, and also when that lookup
            // fails, cancel keeps its incoming value and no prompt appears.
            if (IsWithdrawalSafeAsCounterpart(withdrawal.ID))
            {
                // Writes into the envelopeNumber field. A keypad cancel leaves the field as it
                // was, for example null before any prompt or empty after a previous transaction.
                RequestSafeMovementEnvelopeNumber(ref envelopeNumber);
                // Reaching this point with a withdrawal or deposit means its flag is on. For other
                // types the prompt has run but cancel is left as it was.
                if ((envWithSafeMovementRequested && withdrawal.WithdrawalType == DbWithdrawal.Types.WithdrawalTransaction)
                    || (envDepSafeMovementRequested && withdrawal.WithdrawalType == DbWithdrawal.Types.DepositTransaction))
                {
                    // Example: the user cancels the keypad at the first prompt, envelopeNumber is
                    // still null, and the event is cancelled.
                    cancel = string.IsNullOrEmpty(envelopeNumber);
                }
            }
        }

        /// <summary>
        /// Posts a finished safe-counterpart transaction to the safe. It queues the transaction to
        /// disk when the offline test holds. Training mode and non-counterpart withdrawals post
        /// nothing.
        /// </summary>
        private void AfterWithdrawalTransaction(DbWithdrawalTransaction trans)
        {
            if (BL.Training)
            {
                return;
            }
            // Starts at the zero value, and stays there when Concentrator is null, because
            // GetServerStatus is then not called.
            ServerStatuses serverStatus = 0;
            string errorMessage = null;
            if (!IsWithdrawalSafeAsCounterpart(trans.WithdrawalID))
            {
                return;
            }

            bool concentratorOffline = false;
            if (Concentrator == null
                || !Concentrator.GetServerStatus(out serverStatus, out errorMessage))
            {
                // The flag is set only when the status call failed yet still reported Active or
                // Standby. That is the same test OnBeforeWriteDrawerCount and SyncProcedure use.
                if (serverStatus == ServerStatuses.Active || serverStatus == ServerStatuses.Standby)
                {
                    concentratorOffline = true;
                }
            }
            // Queues the transaction only when both tests agree. SyncProcedure replays the file
            // once this test no longer holds.
            if (concentratorOffline && !BL.DB.Online)
            {
                SafeMovementFromCash record = new SafeMovementFromCash(trans);
                WriteSafeMovementXmlRecord(record);
                return;
            }
            // The withdrawal date is passed as the movement date. The replay path in SyncProcedure
            // passes the same date.
            PerformSafeMovementsFromCash(trans, trans.WithdrawalDate);
        }

        /// <summary>
        /// For an initial count with check_init_drawer_count_diff on, it seeds the initial amounts
        /// from the previous shift's final count, so tolerances compare the opening count with the
        /// last closing count.
        /// </summary>
        private void OnCustomizeDrawerCountParameters(DbShift shift, DrawerContentsParameters param)
        {
            param.AlwaysCheckTolerances = SafeConvert.ToBoolean(BL.DB.Shop["check_init_drawer_count_diff"]);

            if (param.DrawerCount.IsInitDrawerCount && param.AlwaysCheckTolerances)
            {
                // Refreshes the static lastShift and lastFinalDrawerCount. The branches below
                // depend only on which of those two ended up set.
                GetLastFinalDrawerCount(param.Training, shift);

                if (lastShift != null && lastFinalDrawerCount != null)
                {
                    // Totals NewQuantity per currency over the previous final count. Two items of
                    // currency 3 with 10 and 5 give 15.
                    Dictionary<int, decimal> lastCurrencies = new Dictionary<int, decimal>();
                    // Example: last final cash 200 and counted cash now 180 give InitialCashAmount
                    // 200, DifferenceCashAmount -20, and InitialDrawerCountAmount 200 before
                    // currencies are added.
                    param.DrawerCount.InitialCashAmount = lastFinalDrawerCount.CountedCashAmount;
                    param.DrawerCount.DifferenceCashAmount = param.DrawerCount.CountedCashAmount -
                                                             lastFinalDrawerCount.CountedCashAmount;
                    param.InitialDrawerCountAmount = lastFinalDrawerCount.CountedCashAmount;
                    param.DrawerCount.InitialCurrenciesAmount = 0;
                    foreach (DbDrawerCountItem item in lastShift.FinalDrawerCountItems)
                    {
                        if (item.Type == DbDrawerCountItem.CountType.Currency)
                        {
                            if (lastCurrencies.ContainsKey(item.CurrencyID))
                            {
                                lastCurrencies[item.CurrencyID] = lastCurrencies[item.CurrencyID]
                                                                  + item.NewQuantity;
                            }
                            else
                            {
                                lastCurrencies.Add(item.CurrencyID, item.NewQuantity);
                            }
                        }
                    }

                    // Only currencies also listed in param.CurrenciesDC are converted. Others are
                    // dropped silently. Example: 15 units at ChangeRatio 1.1 add 16.5 to both
                    // InitialCurrenciesAmount and InitialDrawerCountAmount.
                    foreach (var item in lastCurrencies)
                    {
                        foreach (var currency in param.CurrenciesDC)
                        {
                            if (item.Key == currency.ID)
                            {
                                decimal amount = item.Value * currency.ChangeRatio;
                                param.DrawerCount.InitialCurrenciesAmount = param.DrawerCount.InitialCurrenciesAmount
                                                                            + amount;
                                // InitialCurrencies keeps the raw quantity, such as 15, while the
                                // amount totals use the converted value, such as 16.5.
                                if (param.DrawerCount.InitialCurrencies.ContainsKey(item.Key))
                                {
                                    param.DrawerCount.InitialCurrencies[item.Key] = item.Value;
                                }
                                else
                                {
                                    param.DrawerCount.InitialCurrencies.Add(item.Key, item.Value);
                                }

                                param.InitialDrawerCountAmount = param.InitialDrawerCountAmount + amount;
                            }
                        }
                    }

                    // Computed after the loop, so it uses the full converted total of all matched
                    // currencies.
                    param.DrawerCount.DifferenceCurrenciesAmount = param.DrawerCount.InitialCurrenciesAmount
                                                                   -
                                                                   lastFinalDrawerCount.CountedCurrenciesAmount;
                }
                else if (lastShift != null && !lastShift.Equals(shift) && lastFinalDrawerCount == null)
                {
                    BL.MsgWarning(Trl.T("A final drawer count for last closing shift is not present. Please insert data for final drawer count."));
                    BL.ProcessDrawerContents(BLogic.DrawerCountType.Final, BLogic.CallingDrawerCount.ByFunction, lastShift);
                    OnCustomizeDrawerCountParameters(shift, param);
                }
                else
                {
                    // No previous shift was found, so tolerances are not checked against a prior
                    // closing.
                    param.AlwaysCheckTolerances = false;
                }
            }
        }

        /// <summary>
        /// Clears, then sets the statics lastShift and lastFinalDrawerCount from the first matching
        /// non-primary shift in BL.MSP.GetAllShifts order, so values from an earlier call never
        /// remain. The first match is taken even when it has no final count, and in that case only
        /// lastShift is set.
        /// </summary>
        private void GetLastFinalDrawerCount(bool isTraining, DbShift shift)
        {
            lastShift = null;
            lastFinalDrawerCount = null;
            DbShift[] shifts = BL.MSP.GetAllShifts();
            if (shifts.Length != 0)
            {
                foreach (DbShift item in shifts)
                {
                    if (item.Level != DbShift.ShiftLevel.Primary
                        && (BL.DB.Shop.SecondaryShiftType != DbShift.ClosingType.Dependent
                            || item.OperatorID == shift.OperatorID)
                        && !item.Equals(shift) && item.ShopID == BL.DB.Shop.ID && item.Training == isTraining
                        && (BL.DB.Shop.SecondaryShiftType == DbShift.ClosingType.Dependent
                            || item.TillID == BL.DB.Till.ID)
                        )
                    {
                        if (item.FinalDrawerCount != null)
                        {
                            lastFinalDrawerCount = item.FinalDrawerCount;
                            lastShift = item;
                            break;
                        }
                        lastShift = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the notes and coins envelope numbers to the count report XML. This only happens
        /// when envelopes are required and XML was supplied; otherwise the ref values are left
        /// unchanged.
        /// </summary>
        private void OnCustomizeDrawerCountReport(DrawerContentsParameters param, ref string drawerCountXml,
                                                  ref string drawerCountTemplate)
        {
            XmlDocument doc;
            if (drawerCountXml != null && envelopeDrawerCountRequested)
            {
                doc = new XmlDocument();
                // A null resolver stops LoadXml from fetching external entities or DTDs referenced
                // by the report XML.
                doc.XmlResolver = null;
                doc.LoadXml(drawerCountXml);
                // A document without a root element is left unchanged.
                if (doc.DocumentElement == null)
                {
                    return;
                }
                XmlNode root = doc.DocumentElement;
                XmlNode nd = doc.CreateNode(XmlNodeType.Element, "envelope_number", null);
                // Convert.ToString turns a null field into an empty string, so the element is
                // still written, just empty.
                nd.InnerText = Convert.ToString(param.DrawerCount["envelope_number"]);
                root.AppendChild(nd);
                root = doc.DocumentElement;
                nd = doc.CreateNode(XmlNodeType.Element, "envelope_number_for_coins", null);
                nd.InnerText = Convert.ToString(param.DrawerCount["envelope_number_for_coins"]);
                root.AppendChild(nd);
                // The whole document, with the two new elements, is serialized back into the ref
                // string that the caller renders.
                StringWriter strw = new StringWriter();
                XmlTextWriter writer = new XmlTextWriter(strw);
                doc.WriteTo(writer);
                drawerCountXml = strw.ToString();
            }
        }

        /// <summary>
        /// Runs when host data becomes available. It loads the envelope flags from system and shop
        /// settings and repeats the concentrator warning if the ini setup could not connect.
        /// </summary>
        private void OnDataAvailable()
        {
            try
            {
                // The warning is shown only when a CONCENTRATOR section was read. Without one the
                // plugin stays silent.
                if (!ConcentratorInitialized && concentratorUrl != null)
                {
                    BL.MsgError(Trl.T("Unable to connect to Concentrator service url '{0}'\nTreasury Management feature will be partially available.\nPlease check the Concentrator service.", concentratorUrl));
                    Trace.Trc(string.Format("Unable to create the Concentrator service. url '{0}'", concentratorUrl));
                }
                // Read in this order inside one try. An exception on any read leaves that flag and
                // the ones after it at their previous values, false on first load, and only traces
                // the error.
                envelopeDrawerCountRequested = SafeConvert.ToBoolean(BL.DB.SystemParameters["drawer_count_envelopes"]);
                envelopeForCoinsDrawerCountRequested =
                    SafeConvert.ToBoolean(BL.DB.SystemParameters["separate_notes_coins_env"]);
                envWithSafeMovementRequested = SafeConvert.ToBoolean(BL.DB.Shop["env_safe_withdr_mandatory"]);
                envDepSafeMovementRequested = SafeConvert.ToBoolean(BL.DB.Shop["env_safe_deposit_mandatory"]);
            }
            catch (Exception ex)
            {
                Trace.Trc(string.Format("TreasuryManagement.MS Error in load data. url {0}",ex.Message));
            }
        }

        /// <summary>
        /// Consumes the CONCENTRATOR ini section, builds the concentrator client and probes it
        /// once. Other section names, or a parameter already processed by another handler, are left
        /// alone.
        /// </summary>
        private void OnProcessUnknownIniParameter(IniValue param, ref bool processed)
        {
            if (processed)
            {
                return;
            }
            if (param.Name == "CONCENTRATOR")
            {
                processed = true;
                // Only the first CONCENTRATOR section sets the URL and database name; built-in
                // defaults apply when keys are missing. A later section still rebuilds the client,
                // but with the first URL.
                if (concentratorUrl == null)
                {
                    concentratorUrl = param.ValueOf("Url", "http://localhost:9191/QUAVORIXConcentrator/");
                    concentratorDbName = param.ValueOf("Database", "treasurydb");
                }
                Trace.Trc("TreasuryManagement.MS Concentrator parameters: url {0} - dbname {1} ",concentratorUrl, concentratorDbName);
                // Replaces any client created earlier, including one created lazily by the
                // Concentrator property.
                concentrator = new ConcentratorClient(concentratorUrl);
                if (concentrator != null)
                {
                    string errorMessage = "";
                    ServerStatuses serverStatus;
                    // A failed probe warns the user but does not stop the plugin.
                    // ConcentratorInitialized stays false, so OnDataAvailable repeats the warning.
                    if (!concentrator.GetServerStatus(out serverStatus, out errorMessage))
                    {
                        Trace.Trc(string.Format("Unable to connect to Concentrator service. errorMessage: {0}", errorMessage));
                        BL.MsgError(Trl.T("Unable to connect to Concentrator service {0}\nTreasury Management feature will be partially available.\nPlease check the Concentrator service.\n{1}", concentratorUrl, errorMessage));
                    }
                    else
                        ConcentratorInitialized = true;
                }
                else
                {
                    BL.MsgError(Trl.T("Unable to connect to Concentrator service {0}\nTreasury Management feature will be partially available.\nPlease check the Concentrator service.", concentratorUrl));
                    Trace.Trc(string.Format("Unable to create the Concentrator service. url {0}", concentratorUrl));
                }
            }
        }

        /// <summary>
        /// Runs before a shift closes and may set abort. Closing a primary shift is blocked while
        /// other operators still have secondary shifts open in this shop, and unowned open
        /// secondaries are closed only after confirmation.
        /// </summary>
        private void OnBeforeShiftClose(DbShift shift, bool isForced, bool skipMessages, ref bool abort)
        {
            // An abort set by an earlier handler is respected, and secondary shifts are never
            // checked here.
            if (abort)
            {
                return;
            }

            if (shift.Level == DbShift.ShiftLevel.Secondary)
            {
                return;
            }

            // When another till in the same shop still has an open primary shift, the method
            // returns without the operator checks below.
            if (BL.MSP != null && BL.MSP.Started)
            {
                Trace.Trc("TreasuryManagement.MS OnBeforeShiftClose - Compare P2P Shops");
                foreach (DbShift shopShift in BL.MSP.GetAllShifts())
                {
                    if (shopShift.ShopID == BL.DB.Shop.ID
                        && shopShift.Level == DbShift.ShiftLevel.Primary
                        && shopShift.Open
                        && shopShift.TillID != BL.DB.Till.ID)
                    {
                        return;
                    }
                }
            }

            DbShift[] dbShifts;
            DbShift lastShift;
            // This local lastShift hides the static field, so the static one is untouched here.
            BL.DB.GetShifts(out dbShifts, out lastShift);
            string operatorList = "";
            // Remembers the operator closing the till. The value stays in the field after this
            // call.
            if (BL.CurrentOperator != null)
            {
                currentOperatorInLogin = BL.CurrentOperator;
            }
            List<DbShift> secShifts = new List<DbShift>();

            Trace.Trc("TreasuryManagement.MS OnBeforeShiftClose - Fill secondary shift array");
            // Collects open secondary shifts of this shop whose bookkeeping date is on or before
            // the closing shift's date. Later-dated ones are ignored.
            foreach (DbShift dbs in dbShifts)
            {
                if (dbs.ShopID == BL.DB.Shop.ID
                    && dbs.Open
                    && dbs.Level == DbShift.ShiftLevel.Secondary)
                {
                    if (dbs.BookkeepingDate <= shift.BookkeepingDate)
                    {
                        secShifts.Add(dbs);
                    }
                }
            }

            // With a known operator, the checks run when any such shift is open.
            if (currentOperatorInLogin != null && secShifts.Count > 0)
            {
                // Lists every other operator who still has an open secondary shift. Example: open
                // secondaries for the current operator and for operator B list only B's code and
                // description, and the close is aborted.
                foreach (DbShift dbs in secShifts)
                {
                    DbOperator op = BL.DB.GetOperatorByID(dbs.OperatorID);
                    Trace.Trc("TreasuryManagement.MS OnBeforeShiftClose - Compare operators ID");
                    // Operators that cannot be found, and the current operator's own shift, are
                    // skipped and do not block the close.
                    if(op != null && op.ID != currentOperatorInLogin.ID)
                    {
                        operatorList += string.Format("{0} - {1}\n", op.Code, op.Description);
                    }
                }
                if (operatorList != "")
                {
                    BL.MsgError(Trl.T("You can close the till only when all operators are closed.\nOther operators are:\n{0}", operatorList));
                    abort = true;
                }
            }
            else if (currentOperatorInLogin == null && secShifts.Count > 1)
            {
                // Without a known operator, more than one open secondary shift triggers the
                // question. Confirming force-closes each of them; refusing aborts. With exactly
                // one such shift neither branch runs.
                if (BL.MsgQuestion(Trl.T("There is some still open secondary shifts.\nWould you like to force the shift closing and continue?"), 600))
                {
                    foreach (DbShift dbs in secShifts)
                    {
                        BL.ForceShiftClosing(dbs);
                    }
                }
                else
                {
                    abort = true;
                }
            }
            
        }

        /// <summary>
        /// Runs before a drawer count is saved. It picks an operator ID, stamps validator fields,
        /// asks for envelopes on final counts, and then posts or queues safe movements when the
        /// shop's safe has automatic movements on.
        /// </summary>
        private void OnBeforeWriteDrawerCount(BLogic.DrawerCountType countType, DbShift shift,
                                              DbOperator userCredentials, XmlDocument doc, ref bool cancelWrite, ref bool showAgain)
        {
            // Fallback order: the credentials passed in, then the current operator, then the shift
            // owner, then an already stored VALIDATOR_ID. If all are missing it only traces, and
            // operatorID stays 0.
            int operatorID = 0;
            if (userCredentials != null)
            {
                operatorID = userCredentials.ID;
            }
            else if (BL.CurrentOperator != null)
            {
                operatorID = BL.CurrentOperator.ID;
            }
            else if (shift.OperatorID != 0)
            {
                operatorID = shift.OperatorID;
            }
            else if (countType == BLogic.DrawerCountType.Initial && shift.InitialDrawerCount != null)
            {
                operatorID = SafeConvert.ToInt32(shift.InitialDrawerCount["VALIDATOR_ID"]);
            }
            else if (countType == BLogic.DrawerCountType.Final && shift.FinalDrawerCount != null)
            {
                operatorID = SafeConvert.ToInt32(shift.FinalDrawerCount["VALIDATOR_ID"]);
            }
            else
            {
                Trace.Trc("Treasury Plugin - Missing user credentials for validator ID (Closing {0}, Count Type {1})",
                          shift.ID, countType);
            }

            bool saveSafeMovements = false;
            bool validationOnly;
            bool forceSave;
            bool writeData;
            // An XML document means the save came with control flags. Without it, the count is
            // stamped and always considered for posting.
            if (doc != null)
            {
                // A document with no root returns before any posting, even though operatorID was
                // already worked out.
                if (doc.DocumentElement == null)
                {
                    return;
                }
                validationOnly = false;
                forceSave = false;
                writeData = false;
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    // Matches element names and the exact text "True" case-sensitively, so "true"
                    // or "1" does not set a flag.
                    if (node.Name.Equals("validation-only") && node.InnerText.Equals("True"))
                    {
                        validationOnly = true;
                    }
                    else if (node.Name.Equals("force-save") && node.InnerText.Equals("True"))
                    {
                        forceSave = true;
                    }
                    else if (node.Name.Equals("custom-data"))
                    {
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            if (childNode.Name.Equals("write-data") && childNode.InnerText.Equals("True"))
                            {
                                writeData = true;
                            }
                        }
                    }
                }
                // Posting happens only when this is not a validation-only pass and either
                // force-save or custom-data/write-data is set.
                if (!validationOnly && (forceSave || writeData))
                {
                    saveSafeMovements = true;
                }
            }
            else
            {
                if (countType == BLogic.DrawerCountType.Initial && shift.InitialDrawerCount != null)
                {
                    // The validator is stamped only when an ID is known and none is stored, so a
                    // value from RestPlugin_OnValidateDrawerCount is kept.
                    if (operatorID != 0 && shift.InitialDrawerCount["VALIDATOR_ID"] == null)
                    {
                        shift.InitialDrawerCount["VALIDATOR_ID"] = operatorID;
                        shift.InitialDrawerCount["VALIDATION_DATE"] = DateTime.Now;
                        shift.InitialDrawerCount["EXECUTOR_MODULE"] = FromCashRegister;  //From Cash Register
                    }
                }
                else if (countType == BLogic.DrawerCountType.Final && shift.FinalDrawerCount != null)
                {
                    if (operatorID != 0 && shift.FinalDrawerCount["VALIDATOR_ID"] == null)
                    {
                        shift.FinalDrawerCount["VALIDATOR_ID"] = operatorID;
                        shift.FinalDrawerCount["VALIDATION_DATE"] = DateTime.Now;
                        shift.FinalDrawerCount["EXECUTOR_MODULE"] = FromCashRegister;  //From Cash Register
                    }
                    // Notes are asked for before coins. Each call returns at once when its flag is
                    // off or its amount on the count is 0.
                    RequestDrawerCountEnvelopeNumber(shift.FinalDrawerCount, EnvelopeTypes.NotesEnvelope);
                    RequestDrawerCountEnvelopeNumber(shift.FinalDrawerCount, EnvelopeTypes.CoinsEnvelope);
                }
                // Every count saved without a document is considered for posting, initial counts
                // included.
                saveSafeMovements = true;
            }
            string errorMessage = "";
            if (saveSafeMovements)
            {
                bool concentratorOffline = false;
                ServerStatuses serverStatus = 0;
                // Same offline test as AfterWithdrawalTransaction. Whether to queue is decided
                // after automatic movement is confirmed.
                if (Concentrator == null
                    || !Concentrator.GetServerStatus(out serverStatus, out errorMessage))
                {
                    if (serverStatus == ServerStatuses.Active || serverStatus == ServerStatuses.Standby)
                    {
                        concentratorOffline = true;
                    }
                }
                bool performedSavenetMovement = false;
                // Reads automatic_safe_movement of the shop's safe. Any lookup failure leaves the
                // out flag false, so nothing is posted or queued.
                GetAutoSafeMovements(out performedSavenetMovement, out errorMessage);
                if (performedSavenetMovement)
                {
                    if (concentratorOffline && !BL.DB.Online)
                    {
                        //Salvataggio record offline
                        SafeMovementFromDrawer record = new SafeMovementFromDrawer(countType, shift, operatorID);
                        // Queues the count type, shift and operator. The return skips direct
                        // posting, and SyncProcedure later rebuilds the movement date from the
                        // shift's stored count.
                        WriteSafeMovementXmlRecord(record);
                        return;
                    }
                    // Final counts are posted with the current time. Initial counts use the
                    // initial count's timestamp, falling back to the final count's timestamp when
                    // the initial count is missing.
                    DateTime recordDate = DateTime.Now;
                    if (countType == BLogic.DrawerCountType.Initial)
                    {
                        if (shift.InitialDrawerCount != null)
                        {
                            recordDate = shift.InitialDrawerCount.TimeStamp;
                        }
                        else if (shift.FinalDrawerCount != null)
                        {
                            recordDate = shift.FinalDrawerCount.TimeStamp;
                        }
                    }
                    PerformSafeMovementsFromDrawerCount(countType == BLogic.DrawerCountType.Initial, shift, operatorID, recordDate);
                }
            }
        }

        /// <summary>
        /// Asks for the notes or coins envelope of a final count and writes it, upper-cased, to
        /// ENVELOPE_NUMBER or ENVELOPE_NUMBER_FOR_COINS. It loops until a value is stored, so
        /// keypad cancel only shows the error and asks again.
        /// </summary>
        private void RequestDrawerCountEnvelopeNumber(DbDrawerCount finalCount, EnvelopeTypes envelopeType)
        {
            // Skipped when the matching flag is off or the count holds no notes (or coins), so a
            // count with coins only never asks for a notes envelope.
            if (envelopeType == EnvelopeTypes.NotesEnvelope)
            {
                if (!envelopeDrawerCountRequested || finalCount.NotesAmount == 0)
                {
                    return;
                }
            }
            if (envelopeType == EnvelopeTypes.CoinsEnvelope)
            {
                if (!envelopeForCoinsDrawerCountRequested || finalCount.CoinsAmount == 0)
                {
                    return;
                }
            }

            bool ok = false;
            string envelopeTypeDescription = "";
            switch (envelopeType)
            {
                case EnvelopeTypes.NotesEnvelope:
                    envelopeTypeDescription = Trl.T("Notes ");
                    break;
                case EnvelopeTypes.CoinsEnvelope:
                    envelopeTypeDescription = Trl.T("Coins ");
                    break;
            }

            KeypadResult result;
            bool disabled;
            // The description, for example "Notes ", is placed in front of "envelope number" in
            // the prompt. Input is capped at 64 characters.
            KeypadParameters kp = new KeypadParameters(Trl.T("Please specify the {0}envelope number", envelopeTypeDescription));
            kp.MaxLength = 64;
            kp.ShowAmounts = false;
            // Registering BarcodeInfo makes a scan close the keypad and arrive as
            // result.ObjectValue instead of typed text.
            kp.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));
            do
            {
                // Devices are switched on for the prompt so a scanner can be used. The finally
                // block switches them off again only if they were off before.
                if (BL.DevicesDisabled)
                {
                    disabled = true;
                    BL.DevicesDisabled = false;
                }
                else
                {
                    disabled = false;
                }
                try
                {
                    if (BL.AlphaKeypad(kp, out result))
                    {
                        // A scanned value is trimmed and upper-cased, then confirmed. A blank scan
                        // skips both branches and ends in the mandatory-field error.
                        if (result.ObjectValue is BarcodeInfo)
                        {
                            BarcodeInfo bc = (BarcodeInfo)result.ObjectValue;
                            if (bc.Barcode.Trim() != "")
                            {
                                string barcode = bc.Barcode.Trim().ToUpper();
                                try
                                {
                                    // Set before the question so a second scan during confirmation
                                    // is swallowed by OnBarcodeRead. It is reset in finally even
                                    // if the question throws.
                                    barcodeDisabled = true;
                                    if (BL.MsgQuestion(Trl.T("{1}Envelope number is {0}.\nIs it correct ?", barcode, envelopeTypeDescription),
                                                       int.MaxValue))
                                    {
                                        if (envelopeType == EnvelopeTypes.CoinsEnvelope)
                                        {
                                            finalCount["ENVELOPE_NUMBER_FOR_COINS"] = barcode;
                                        }
                                        else
                                        {
                                            finalCount["ENVELOPE_NUMBER"] = barcode;
                                        }
                                        ok = true;
                                        // break leaves the do-while. Both finally blocks still
                                        // run, so barcodeDisabled and DevicesDisabled are
                                        // restored.
                                        break;
                                    }
                                    // A rejected scan becomes the keypad default. continue jumps
                                    // to the loop test with ok false, so the prompt reappears
                                    // without the mandatory error.
                                    kp.DefaultValue = barcode;
                                    continue;
                                }
                                finally
                                {
                                    barcodeDisabled = false;
                                }
                            }
                        }
                        else if (result.StringValue != "")
                        {
                            // Whitespace-only input trims to empty, leaves ok false, and triggers
                            // the error and another prompt.
                            string envelope = result.StringValue.Trim();
                            if (envelope != "")
                            {
                                if (envelopeType == EnvelopeTypes.CoinsEnvelope)
                                {
                                    finalCount["ENVELOPE_NUMBER_FOR_COINS"] = envelope.ToUpper();
                                }
                                else
                                {
                                    finalCount["ENVELOPE_NUMBER"] = envelope.ToUpper();
                                }
                                ok = true;
                            }
                        }
                    }
                }
                finally
                {
                    if (disabled)
                    {
                        BL.DevicesDisabled = true;
                    }
                }
                if (!ok)
                {
                    BL.MsgError(Trl.T("{0}Envelope number is mandatory", envelopeTypeDescription));
                }
            } while (!ok); // chiede finchè non inserisce un numero
        }

        /// <summary>
        /// Asks for a safe movement envelope and writes it, trimmed and upper-cased, into the ref
        /// argument. Unlike the drawer prompt, cancelling the keypad ends the loop and leaves
        /// envelope as it was, and device state is not changed.
        /// </summary>
        private void RequestSafeMovementEnvelopeNumber(ref string envelope)
        {
            bool ok = false;
            KeypadResult result;
            KeypadParameters kp = new KeypadParameters(Trl.T("Please specify the envelope number"));
            kp.MaxLength = 64;
            kp.ShowAmounts = false;
            kp.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));
            do
            {
                if (BL.AlphaKeypad(kp, out result))
                {
                    if (result.ObjectValue is BarcodeInfo)
                    {
                        BarcodeInfo bc = (BarcodeInfo)result.ObjectValue;
                        if (bc.Barcode.Trim() != "")
                        {
                                // The scan is written to envelope before the confirmation
                                // question. A rejected scan also becomes the next keypad default.
                                envelope = bc.Barcode.Trim().ToUpper();
                                try
                                {
                                    barcodeDisabled = true;
                                    if (BL.MsgQuestion(Trl.T("Envelope number is {0}.\nIs it correct ?", envelope),
                                                       int.MaxValue))
                                    {
                                        ok = true;
                                        break;
                                    }
                                    kp.DefaultValue = envelope;
                                }
                                finally
                                {
                                    barcodeDisabled = false;
                                }
                                // Reached after a rejected scan. It skips the mandatory error and
                                // re-opens the keypad.
                                continue;
                        }
                    }
                    else if (result.StringValue != "")
                    {
                        // Whitespace-only input sets envelope to an empty string, which
                        // OnBeforeWithdrawalDepositEvent treats as missing if the user then
                        // cancels.
                        envelope = result.StringValue.Trim();
                        if (envelope != "")
                        {
                            envelope = envelope.ToUpper();
                            ok = true;
                        }
                    }
                }
                else
                {
                    // Keypad cancel ends the loop with ok true. The caller decides whether a
                    // missing envelope cancels the transaction.
                    ok = true;
                }
                if (!ok)
                {
                    BL.MsgError(Trl.T("Envelope number is mandatory"));
                }
            } while (!ok); // chiede finchè non inserisce un numero
        }
        /// <summary>
        /// Fills a missing bookkeeping date before a shift opens. For interactive openings it asks
        /// for confirmation when the date lies after today.
        /// </summary>
        private void OnBeforeShiftOpening(DbShift shift, bool externalRequest, ref bool abortOpening)
        {
            // Default order: today, the shift's own date for a primary shift, or
            // BL.BookkeepingDate for a secondary shift while a primary is open.
            DateTime defaultBookkeepingDate = DateTime.Now.Date;
            if (shift.Level == DbShift.ShiftLevel.Primary)
            {
                defaultBookkeepingDate = shift.BookkeepingDate;
            }
            else if (shift.Level == DbShift.ShiftLevel.Secondary && BL.PrimaryShift != null)
            {
                defaultBookkeepingDate = BL.BookkeepingDate;
            }
            // Only an unset date (DateTime.MinValue) is replaced. For a primary shift the default
            // is its own date, so an unset primary date stays MinValue.
            if (shift.BookkeepingDate == DateTime.MinValue)
            {
                shift.BookkeepingDate = defaultBookkeepingDate;
            }
            // External requests open without the question. Answering no sets abortOpening.
            if (!externalRequest)
            {
                if (shift.BookkeepingDate > DateTime.Now.Date)
                {
                    if (!BL.MsgQuestion(Trl.T("Warning, the till is being opened with a bookkeeping date\nwhich is different from current date:\n{0}\nDo you confirm the operation?", shift.BookkeepingDate.ToString("dd.MM.yyyy"))))
                    {
                        abortOpening = true;
                    }
                }
            }
        }

        /// <summary>
        /// Before a login, it force-closes stale dependent secondary shifts and, if the primary
        /// shift belongs to an earlier bookkeeping day, closes the till automatically.
        /// </summary>
        private void OnBeforeOperatorLogin(DbOperator op, ref bool loginValid)
        {
            DateTime currentBookkeepingDate = DateTime.Now;
            // Shifts now back by EndOfDayOffset days and keeps only the date. With an offset of 1,
            // a login counts toward the previous day.
            currentBookkeepingDate = currentBookkeepingDate.AddDays(-BL.DB.Shop.EndOfDayOffset).Date;
            // When the open primary shift already carries this bookkeeping date, nothing is
            // checked.
            if (BL.PrimaryShift != null && currentBookkeepingDate == BL.PrimaryShift.BookkeepingDate)
            {
                return;
            }
            Trace.Trc("Checking for shifts with bookkeeping date less than {0}", currentBookkeepingDate);
            DbShift[] shifts;
            DbShift lastShift;
            BL.DB.GetShifts(out shifts, out lastShift);
            foreach (DbShift shift in shifts)
            {
                // Only open, dependent, non-primary shifts of this shop with a set bookkeeping
                // date earlier than the computed one are force-closed.
                if (shift.Level != DbShift.ShiftLevel.Primary
                    && BL.DB.Shop.ID == shift.ShopID
                    && shift.Open
                    && shift.BookkeepingDate != DateTime.MinValue
                    && shift.Type == DbShift.ClosingType.Dependent
                    && currentBookkeepingDate > shift.BookkeepingDate)
                {
                    Trace.Trc("Forcing closing of {0}", shift);
                    try
                    {
                        DbTill t = null;
                        DbOperator o = null;
                        // The wait message adds till and operator lines only when their IDs are
                        // non-zero and the records are found.
                        string msg = Trl.T("Please Wait!") + "\n" + Trl.T("Closing Secondary Shift");
                        if (shift.TillID != 0)
                        {
                            t = BL.DB.GetTillByID(shift.TillID);
                        }
                        if (shift.OperatorID != 0)
                        {
                            o = BL.DB.GetOperatorByID(shift.OperatorID);
                        }
                        if (t != null)
                        {
                            msg = msg + "\n" + Trl.T("Till '{0} {1}'", t.Code, t.Description);
                        }
                        if (o != null)
                        {
                            msg = msg + "\n" + Trl.T("Operator '{0} {1}'", o.Code, o.Description);
                        }
                        BL.WarningInformation(msg);
                        // A failed forced close is not traced or reported; the loop moves on to
                        // the next shift.
                        if (BL.ForceShiftClosing(shift))
                        {
                            Trace.Trc("{0} was forcibly closed.", shift);
                        }
                    }
                    finally
                    {
                        // In finally, so the wait message is closed even when ForceShiftClosing
                        // throws.
                        BL.WarningClose();
                    }
                }
            }
            // The primary shift of the shop's configured primary type, if any, is compared with
            // the computed date.
            DbShift primaryShift = BL.DB.LookForShift(shifts, BL.DB.Shop.PrimaryShiftType, DbShift.ShiftLevel.Primary, 0);
            if (primaryShift != null)
            {
                if (primaryShift.BookkeepingDate < currentBookkeepingDate)
                {
                    // The login operator is stored before the automatic close, where
                    // OnBeforeShiftClose reads it to run its operator check.
                    currentOperatorInLogin = op;
                    Trace.Trc("Forcing closing of till primary shift");
                    BL.CloseTillAutomatically(true);
                }
            }
        }
        
        /// <summary>
        /// Posts a drawer count to the safe through TreasuryUtils. Cash goes in one movement with
        /// per-denomination details, currencies in per-currency movements. Initial counts also post
        /// balancing movements against the previous shift's final count. Training shifts post
        /// nothing.
        /// </summary>
        private void PerformSafeMovementsFromDrawerCount(bool initialDrawerCount, DbShift currentShift, int operatorID, DateTime recordDate)
        {
            string safeNumber = "";
            int movementId = 0;

            if (currentShift.Training)
            {
                return;
            }

            // checkFinal marks currencies already posted. currentCurrencies and lastCurrencies
            // hold per-currency quantity totals of the current and previous counts.
            Dictionary<int, int> checkFinal = new Dictionary<int, int>();
            Dictionary<int, decimal> currentCurrencies = new Dictionary<int, decimal>();
            Dictionary<int, decimal> lastCurrencies = new Dictionary<int, decimal>();
            int withdrawalCausalId = SafeConvert.ToInt32(BL.DB.SystemParameters["withdraw_from_drawer_id"]);
            int depositCausalId = SafeConvert.ToInt32(BL.DB.SystemParameters["deposit_from_drawer_id"]);
            int depositCashCausalId = SafeConvert.ToInt32(BL.DB.SystemParameters["deposit_from_cash_id"]);
            // Returns with an error message when either drawer causal is 0. deposit_from_cash_id
            // is read but not checked here.
            if (withdrawalCausalId == 0 || depositCausalId == 0)
            {
                BL.MsgError(Trl.T("Error getting safe count movement causals data. No safe movements will be made.\nPlease configure the safe movement causals in the system parameters."));
                return;
            }
            if (initialDrawerCount)
            {
                // The balances below compare against that shift's final count.
                GetLastFinalDrawerCount(currentShift.Training, currentShift);
                // Sums quantities per currency. Two items of currency 4 with 30 and 20 give 50.
                foreach (DbDrawerCountItem item in currentShift.InitialDrawerCountItems)
                {
                    if (item.Type == DbDrawerCountItem.CountType.Currency)
                    {
                        decimal quantityToRecord = item.NewQuantity;
                        
                        if (!currentCurrencies.ContainsKey(item.CurrencyID))
                        {
                            currentCurrencies.Add(item.CurrencyID, quantityToRecord);
                        }
                        else
                        {
                            currentCurrencies[item.CurrencyID] += quantityToRecord;
                        }
                    }
                }

                // The previous counts are only loaded when the lookup found both a previous shift
                // and its final count; otherwise lastCurrencies stays empty.
                if (lastShift != null && lastFinalDrawerCount != null)
                {
                    foreach (DbDrawerCountItem item in lastShift.FinalDrawerCountItems)
                    {
                        if (item.Type == DbDrawerCountItem.CountType.Currency)
                        {
                            decimal quantityToRecord = item.NewQuantity;
                            if (!lastCurrencies.ContainsKey(item.CurrencyID))
                            {
                                lastCurrencies.Add(item.CurrencyID, quantityToRecord);
                            }
                            else
                            {
                                lastCurrencies[item.CurrencyID] += quantityToRecord;
                            }
                        }
                    }
                }


                //initial cash
                if (currentShift.InitialDrawerCount.AddedCashInput)
                {
                    // With AddedCashInput, the counted cash is withdrawn up front. The non-empty
                    // safeNumber then stops the cash-item loop from posting it again.
                    safeNumber =
                                                TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                  SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                  operatorID, currentShift.BookkeepingDate,
                                                                  currentShift.InitialDrawerCount.CountedCashAmount,
                                                                  withdrawalCausalId, CausalType.WithdrawalType,
                                                                  FundType.CashFund, SafeSpecialAction.DrawerCount,"",currentShift.TillID,0, recordDate, out movementId);
                }
                //object detail items for paper money
                foreach (DbDrawerCountItem item in currentShift.InitialDrawerCountItems)
                {
                    if (item.Type == DbDrawerCountItem.CountType.Cash)
                    {
                        // Only the first cash item posts the cash movement. Every cash item then
                        // adds a denomination detail under that safeNumber and movementId.
                        if (safeNumber.Length==0)
                        {
                            // With no previous final count, a cash-fund initialization deposit of
                            // the same amount is posted first. Its movement ID is then overwritten
                            // by the withdrawal below.
                            if (lastFinalDrawerCount == null)
                            {
                                TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                  SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                  operatorID, currentShift.BookkeepingDate,
                                                                  currentShift.InitialDrawerCount.CountedCashAmount,
                                                                  depositCashCausalId, CausalType.DepositType,
                                                                  FundType.CashFund, null, Trl.T("Cash fund initialization"),
                                                                  currentShift.TillID, 0, recordDate, out movementId);
                            }
                            safeNumber =TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                  SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                  operatorID, currentShift.BookkeepingDate,
                                                                  currentShift.InitialDrawerCount.CountedCashAmount,
                                                                  withdrawalCausalId, CausalType.WithdrawalType,
                                                                  FundType.CashFund, SafeSpecialAction.DrawerCount,"",currentShift.TillID,0, recordDate, out movementId);
                        }
                        TreasuryUtils.ExecuteCashMovementDetail(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode), safeNumber, movementId,
                                                                item.NewQuantity, item.NewValue,
                                                                SafeCountDetailType.CashFund, 0);
                    }
                    else if (item.Type == DbDrawerCountItem.CountType.Currency)
                    {
                        // Each currency is posted once, for its total from currentCurrencies,
                        // however many items it has.
                        if(!checkFinal.ContainsKey(item.CurrencyID))
                        {
                            if (lastFinalDrawerCount == null)
                            {
                                TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                  SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                  operatorID, currentShift.BookkeepingDate,
                                                                  currentCurrencies[item.CurrencyID],
                                                                  depositCashCausalId, CausalType.DepositType,
                                                                  FundType.CashFund, null, Trl.T("Cash fund initialization"),
                                                                  currentShift.TillID, item.CurrencyID, recordDate, out movementId);
                            }
                            safeNumber = TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                  SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                  operatorID, currentShift.BookkeepingDate,
                                                                  currentCurrencies[item.CurrencyID],
                                                                  withdrawalCausalId, CausalType.WithdrawalType,
                                                                  FundType.CashFund, SafeSpecialAction.DrawerCount,"",currentShift.TillID, item.CurrencyID, recordDate, out movementId);
                            checkFinal.Add(item.CurrencyID, item.CurrencyID);
                        }
                        // Details go to the most recent safeNumber and movementId. For a repeated
                        // currency item that is still that currency's first movement, unless
                        // another posting came in between.
                        if (item.CurrenciesDetails.Count > 0)
                        {
                            //object detail items for currency                            
                            foreach (DbDrawerCountItemsCurrencies itemCurrency in item.CurrenciesDetails)
                            {
                                TreasuryUtils.ExecuteCashMovementDetail(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode), safeNumber, movementId,
                                                                    itemCurrency.NewQuantity, itemCurrency.NewValue,
                                                                    SafeCountDetailType.CashFund, item.CurrencyID);
                            }
                        }                        
                    }
                }
                // Reused to record which currencies the balance step has covered.
                checkFinal.Clear();
                foreach (var item in currentCurrencies)
                {
                    decimal currencyBalance = 0;
                    if (lastCurrencies.ContainsKey(item.Key))
                    {
                        checkFinal.Add(item.Key, item.Key);
                        decimal lastDrawerCountAmount;
                        lastCurrencies.TryGetValue(item.Key, out lastDrawerCountAmount);
                        // Balance equals current minus previous quantity. Current 120 against 100
                        // deposits 20; current 80 against 100 withdraws 20; a currency new in this
                        // count deposits its full quantity.
                        currencyBalance = item.Value - lastDrawerCountAmount;
                    }
                    else
                    {
                        checkFinal.Add(item.Key, item.Key);
                        currencyBalance = item.Value;
                    }
                    if (currencyBalance > 0)
                    {
                        safeNumber =
                                                TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                  SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                  operatorID, currentShift.BookkeepingDate,
                                                                  currencyBalance,
                                                                  depositCausalId, CausalType.DepositType,
                                                                  FundType.CashFund, SafeSpecialAction.DrawerBalance,"", currentShift.TillID, item.Key, recordDate, out movementId);
                    }
                    else if (currencyBalance < 0)
                    {
                        safeNumber =
                                                TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                  SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                  operatorID, currentShift.BookkeepingDate,
                                                                  currencyBalance * -1,
                                                                  withdrawalCausalId, CausalType.WithdrawalType,
                                                                  FundType.CashFund, SafeSpecialAction.DrawerBalance,"", currentShift.TillID, item.Key, recordDate, out movementId);
                    }
                }

                // Currencies in the previous final count but missing now are balanced as if
                // counted at 0. A previous 50 becomes -50 and is posted as a withdrawal of 50.
                if (lastShift != null && lastFinalDrawerCount != null)
                {
                    foreach (var item in lastCurrencies)
                    {
                        if (!checkFinal.ContainsKey(item.Key))
                        {
                            checkFinal.Add(item.Key, item.Key);
                            decimal currencyLastBalance = item.Value;
                            currencyLastBalance = currencyLastBalance * -1; 
                            if (currencyLastBalance > 0)
                            {
                                safeNumber =
                                                        TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                          SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                          operatorID, currentShift.BookkeepingDate,
                                                                          currencyLastBalance,
                                                                          depositCausalId, CausalType.DepositType,
                                                                          FundType.CashFund, SafeSpecialAction.DrawerBalance,"",
                                                                          currentShift.TillID, item.Key, recordDate, out movementId);
                            }
                            else if (currencyLastBalance < 0)
                            {
                                safeNumber =
                                                        TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                          SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                          operatorID, currentShift.BookkeepingDate,
                                                                          currencyLastBalance * -1,
                                                                          withdrawalCausalId, CausalType.WithdrawalType,
                                                                          FundType.CashFund, SafeSpecialAction.DrawerBalance,"",
                                                                          currentShift.TillID, item.Key, recordDate, out movementId);
                            }
                        }
                    }
                }

                // The cash balance uses DifferenceCashAmount, which
                // OnCustomizeDrawerCountParameters sets to counted minus previous final cash. -20
                // posts a withdrawal of 20, +20 a deposit of 20.
                decimal balanceDifferenceCash = currentShift.InitialDrawerCount.DifferenceCashAmount;
                if (lastFinalDrawerCount != null)
                {
                    if (balanceDifferenceCash > 0)
                    {
                        safeNumber =
                                                TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                  SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                  operatorID, currentShift.BookkeepingDate,
                                                                  balanceDifferenceCash,
                                                                  depositCausalId, CausalType.DepositType,
                                                                  FundType.CashFund, SafeSpecialAction.DrawerBalance,"", currentShift.TillID, 0, recordDate, out movementId);

                    }
                    else if (balanceDifferenceCash < 0)
                    {
                        safeNumber =
                                                TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                  SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                  operatorID, currentShift.BookkeepingDate,
                                                                  balanceDifferenceCash * -1,
                                                                  withdrawalCausalId, CausalType.WithdrawalType,
                                                                  FundType.CashFund, SafeSpecialAction.DrawerBalance,"", currentShift.TillID, 0, recordDate, out movementId);

                    }
                }
            }
            else
            {
                // For final counts, lastCurrencies holds this final count's per-currency totals,
                // not a previous count.
                foreach (DbDrawerCountItem item in currentShift.FinalDrawerCountItems)
                {
                    if (item.Type == DbDrawerCountItem.CountType.Currency)
                    {
                        decimal quantityToRecord = item.NewQuantity;
                        if (!lastCurrencies.ContainsKey(item.CurrencyID))
                        {
                            lastCurrencies.Add(item.CurrencyID, quantityToRecord);
                        }
                        else
                        {
                            lastCurrencies[item.CurrencyID] += quantityToRecord;
                        }
                    }
                }

                //initial cash
                if (currentShift.FinalDrawerCount.AddedCashInput)
                {
                    // With AddedCashInput, the counted cash is deposited once, and the cash items
                    // below only add details.
                    safeNumber =
                                                TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                  SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                  operatorID, currentShift.BookkeepingDate,
                                                                  currentShift.FinalDrawerCount.CountedCashAmount,
                                                                  depositCausalId, CausalType.DepositType,
                                                                  FundType.CashFund, SafeSpecialAction.DrawerCount,"",currentShift.TillID,0, recordDate, out movementId);
                }
                //object detail items for paper money
                foreach (DbDrawerCountItem item in currentShift.FinalDrawerCountItems)
                {
                    if (item.Type == DbDrawerCountItem.CountType.Cash)
                    {
                        if (safeNumber.Length == 0)
                        {
                            safeNumber =TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                  SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                  operatorID, currentShift.BookkeepingDate,
                                                                  currentShift.FinalDrawerCount.CountedCashAmount,
                                                                  depositCausalId, CausalType.DepositType,
                                                                  FundType.CashFund, SafeSpecialAction.DrawerCount,"",currentShift.TillID,0, recordDate, out movementId);
                        }
                        TreasuryUtils.ExecuteCashMovementDetail(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode), safeNumber, movementId,
                                                                item.NewQuantity, item.NewValue,
                                                                SafeCountDetailType.CashFund, 0);
                    }
                    else if (item.Type == DbDrawerCountItem.CountType.Currency)
                    {
                        // The first item of a currency posts that currency's total and removes it
                        // from the map. Later items of the same currency only add details to that
                        // movement.
                        if (lastCurrencies.ContainsKey(item.CurrencyID))
                        {
                            safeNumber =
                                                    TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                      SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                      operatorID, currentShift.BookkeepingDate,
                                                                      lastCurrencies[item.CurrencyID],
                                                                      depositCausalId, CausalType.DepositType,
                                                                      FundType.CashFund, SafeSpecialAction.DrawerCount,"",currentShift.TillID, item.CurrencyID, recordDate, out movementId);
                            lastCurrencies.Remove(item.CurrencyID);
                        }
                        //object detail items for currency
                        if (item.CurrenciesDetails.Count > 0)
                        {
                            foreach (DbDrawerCountItemsCurrencies itemCurrency in item.CurrenciesDetails)
                            {
                                TreasuryUtils.ExecuteCashMovementDetail(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode), safeNumber,
                                                                    movementId,
                                                                    itemCurrency.NewQuantity, itemCurrency.NewValue,
                                                                    SafeCountDetailType.CashFund, item.CurrencyID);
                            }
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Posts a safe-counterpart deposit or withdrawal to the safe fund. It makes one cash
        /// movement for all cash items plus one movement per currency item. Other transaction types
        /// post nothing.
        /// </summary>
        private void PerformSafeMovementsFromCash(DbWithdrawalTransaction trans, DateTime recordDate)
        {
            
            int depositCausalId = SafeConvert.ToInt32(BL.DB.SystemParameters["deposit_from_cash_id"]);
            int withdrawalCausalId = SafeConvert.ToInt32(BL.DB.SystemParameters["withdraw_from_cash_id"]);
            string safeNumber = "";
            int movementId = 0;

            decimal notesAmount = 0;

            // Total cash value, summing Value times Quantity. Three items of 10 and two of 50 give
            // 130, posted once as the cash movement amount.
            foreach (var d in trans.Items)
            {
                if (d.PaymentType == DbWithdrawalTransItem.PaymentTypes.Cash)
                {
                    notesAmount += d.Value * d.Quantity;
                }
            }

            //Versamento
            if (trans.WithdrawalType == DbWithdrawalTransaction.Types.DepositTransaction)
            {
                foreach (var i in trans.Items)
                {
                    if (i.PaymentType == DbWithdrawalTransItem.PaymentTypes.Cash)
                    {
                        // The first cash item creates the 130 movement. Each cash item then adds a
                        // detail with its quantity and value under that movement.
                        if (safeNumber.Length == 0)
                        {
                            safeNumber =
                                                    TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                      SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                      trans.OperatorID, trans.BookkeepingDate,
                                                                      notesAmount,
                                                                      depositCausalId, CausalType.DepositType,
                                                                      FundType.SafeFund, null, trans.CommentText, trans.TillID, 0, recordDate, out movementId);
                        }
                        TreasuryUtils.ExecuteCashMovementDetail(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode), safeNumber, movementId,
                                                                i.Quantity, i.Value, SafeCountDetailType.SafeFund, 0);
                    }
                    else if (i.PaymentType == DbWithdrawalTransItem.PaymentTypes.Currency)
                    {
                        // Each currency item posts its own movement, with the item's quantity as
                        // the amount, even when several items share a currency.
                        safeNumber =
                                                TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                  SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                  trans.OperatorID, trans.BookkeepingDate,
                                                                  i.Quantity,
                                                                  depositCausalId, CausalType.DepositType,
                                                                  FundType.SafeFund, null, trans.CommentText, trans.TillID, i.CurrencyID, recordDate, out movementId);
                        //object detail items for currency
                        if (i.CurrenciesDetails.Count > 0)
                        {
                            foreach (DbWithdrawalCurrencies deposito in i.CurrenciesDetails)
                            {
                                TreasuryUtils.ExecuteCashMovementDetail(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode), safeNumber,
                                                                    movementId,
                                                                    deposito.NewQuantity, deposito.NewValue,
                                                                    SafeCountDetailType.SafeFund, i.CurrencyID);
                            }
                        }
                    }
                }
            }
            //Prelievo
            else if (trans.WithdrawalType == DbWithdrawalTransaction.Types.WithdrawalTransaction)
            {
                // Mirrors the deposit branch using withdraw_from_cash_id. The causal IDs are not
                // checked for 0 here.
                foreach (var i in trans.Items)
                {
                    if (i.PaymentType == DbWithdrawalTransItem.PaymentTypes.Cash)
                    {
                        if (safeNumber.Length == 0)
                        {
                            safeNumber =
                                                    TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                      SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                      trans.OperatorID, trans.BookkeepingDate,
                                                                      notesAmount,
                                                                      withdrawalCausalId, CausalType.WithdrawalType,
                                                                      FundType.SafeFund, null, trans.CommentText, trans.TillID, 0, recordDate, out movementId);
                        }
                        TreasuryUtils.ExecuteCashMovementDetail(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode), safeNumber, movementId,
                                                                i.Quantity, i.Value, SafeCountDetailType.SafeFund, 0);
                    }
                    else if (i.PaymentType == DbWithdrawalTransItem.PaymentTypes.Currency)
                    {
                        safeNumber =
                                                TreasuryUtils.ExecuteCashMovement(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode),
                                                                  SafeConvert.ToInt32(BL.DB.Shop["safe_id"]),
                                                                  trans.OperatorID, trans.BookkeepingDate,
                                                                  i.Quantity,
                                                                  withdrawalCausalId, CausalType.WithdrawalType,
                                                                  FundType.SafeFund, null, trans.CommentText, trans.TillID, i.CurrencyID, recordDate, out movementId);
                        //object detail items for currency
                        if (i.CurrenciesDetails.Count > 0)
                        {
                            foreach (DbWithdrawalCurrencies deposito in i.CurrenciesDetails)
                            {
                                TreasuryUtils.ExecuteCashMovementDetail(concentratorDbName, SafeConvert.ToInt32(BL.DB.ShopCode), safeNumber,
                                                                    movementId,
                                                                    deposito.NewQuantity, deposito.NewValue,
                                                                    SafeCountDetailType.SafeFund, i.CurrencyID);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tells whether the shop's safe has automatic safe movements. The return value reports
        /// whether the safes lookup succeeded. A missing shop, a query error or no row all return
        /// false with autoSafeMovements false.
        /// </summary>
        private bool GetAutoSafeMovements( out bool autoSafeMovements, out string errorMessage)
        {
            autoSafeMovements = false;
            errorMessage = "";
            if (BL.DB.Shop == null)
            {
                return false;
            }
            int autoSafeMovementSafeId = SafeConvert.ToInt32(BL.DB.Shop["safe_id"]);
            // The id is an int from SafeConvert, so only a number is placed into the SQL text.
            string sqlText = string.Format("select * from safes where id={0}", autoSafeMovementSafeId);
            DataTable dt = null;
            try
            {
                dt = BL.DB.ExecuteDataTable(sqlText);
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                Trace.Trc("Error in retrieving safe data from local db: {0}", ex.Message);
                return false;
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                Trace.Trc("Error in retrieving safe data from local db: no data in local db");
                return false;
            }
            // Only the first returned row is read.
            autoSafeMovements = SafeConvert.ToBoolean(dt.Rows[0]["automatic_safe_movement"]);
            return true;
        }

        /// <summary>
        /// True only when the withdrawal row's safe_as_counterpart converts to 1. Query errors, a
        /// null table or no row return false and are traced, so the safe paths are skipped.
        /// </summary>
        private bool IsWithdrawalSafeAsCounterpart(int withdrawalID)
        {
            string sqlText = string.Format("select safe_as_counterpart from withdrawals where ID={0}", withdrawalID);
            DataTable dt = null;
            try
            {
                dt = BL.DB.ExecuteDataTable(sqlText);
            }
            catch (Exception ex)
            {
                Trace.Trc("Error in retrieving withdrawals data from local db: {0}", ex.Message);
                return false;
            }
            if (dt == null)
            {
                Trace.Trc("Error in retrieving withdrawals data from local db.");
                return false;
            }
            if (dt.Rows.Count == 0)
            {
                Trace.Trc("Error in retrieving withdrawals data from local db: no data in local db");
                return false;
            }
            if (SafeConvert.ToInt32(dt.Rows[0]["safe_as_counterpart"]) == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Queues a drawer-count record. It serializes the record to a ".tmp" file, then renames it
        /// to ".xml". Because SyncProcedure lists only "*.xml", it never reads a half-written file.
        /// </summary>
        public void WriteSafeMovementXmlRecord(SafeMovementFromDrawer record)
        {
            try
            {
                Serializator serializator = new Serializator();
                string folder = BL.DBM.DataToSendBaseDir + "SafeMovementsOffline";
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                // Named by the current tick count plus "_drawer". SyncProcedure dispatches on the
                // word drawer. Ticks 123 give "123_drawer.tmp", renamed to "123_drawer.xml".
                string tempFile = string.Format("{0}{1}{2}{3}", folder, Path.DirectorySeparatorChar, DateTime.Now.Ticks,
                                                "_drawer.tmp");
                string destFile = Path.ChangeExtension(tempFile, ".xml");
                serializator.Serialize(tempFile, record);
                FileHelper.MoveWithRetry(BL.MSG, tempFile, destFile, "WriteSafeMovementXmlRecord");
            }
            catch (Exception ex_)
            {
                // Failures are only logged, so the record is not queued and is not posted later.
                Trace.LogException(ex_, true);
            }
        }
        /// <summary>
        /// Same queueing as the drawer overload. The "_cash" suffix makes SyncProcedure rebuild a
        /// cash transaction from the file.
        /// </summary>
        public void WriteSafeMovementXmlRecord(SafeMovementFromCash record)
        {
            try
            {
                Serializator serializator = new Serializator();
                string folder = BL.DBM.DataToSendBaseDir + "SafeMovementsOffline";
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                string tempFile = string.Format("{0}{1}{2}{3}", folder, Path.DirectorySeparatorChar, DateTime.Now.Ticks,
                                                "_cash.tmp");
                string destFile = Path.ChangeExtension(tempFile, ".xml");
                serializator.Serialize(tempFile, record);
                FileHelper.MoveWithRetry(BL.MSG, tempFile, destFile, "WriteSafeMovementXmlRecord");
            }
            catch (Exception ex_)
            {
                Trace.LogException(ex_, true);
            }
        }

        /// <summary>
        /// Replays queued files from the SafeMovementsOffline folder under DataToSendBaseDir. Each
        /// file goes to the drawer-count or cash posting method and is deleted afterwards. Nothing
        /// happens when no concentrator client can be obtained.
        /// </summary>
        private void SyncProcedure(Object sender, System.Timers.ElapsedEventArgs e)
        {
            if (Concentrator == null )
            {
                Trace.Trc("Error getting data from Concentrator. No safe movements will be made.\nPlease check the Concentrator service.");
                return;
            }

            string errorMessage = "";
            bool isConcentratorOnline = false;
            ServerStatuses serverStatus = 0;
            // isConcentratorOnline becomes true only when the status call fails while reporting
            // Active or Standby. This is the same condition the writers treat as offline.
            if (!Concentrator.GetServerStatus(out serverStatus, out errorMessage))
            {
                if (serverStatus == ServerStatuses.Active || serverStatus == ServerStatuses.Standby)
                {
                    isConcentratorOnline = true;
                }
            }
            
            // Replay runs unless that offline condition holds together with an offline local
            // database. It is the exact opposite of the condition that queues files in
            // AfterWithdrawalTransaction and OnBeforeWriteDrawerCount.
            if (!isConcentratorOnline || BL.DB.Online)
            {

                string directory = BL.DBM.DataToSendBaseDir + "SafeMovementsOffline";

                if (Directory.Exists(directory))
                {
                    string[] fileEntries = Directory.GetFiles(directory, "*.xml");
                    var serializator = new Serializator();
                    foreach (string fileName in fileEntries)
                    {
                        // Matching tests the whole path. A file whose path holds neither word is
                        // deleted without posting.
                        if (fileName.Contains("drawer"))
                        {
                            SafeMovementFromDrawer record = (SafeMovementFromDrawer)serializator.Deserialize(fileName);
                            // A record that deserializes to null is skipped without deletion, so
                            // it is retried on every tick.
                            if (record == null)
                            {
                                continue;
                            }
                            // The movement date is rebuilt from the serialized shift's initial or
                            // final count timestamp, not from the time the file was written.
                            DateTime recordDate;
                            if (record.CountType == BLogic.DrawerCountType.Initial)
                            {
                                recordDate = record.Shift.InitialDrawerCount.TimeStamp;
                            }
                            else
                            {
                                recordDate = record.Shift.FinalDrawerCount.TimeStamp;
                            }
                            PerformSafeMovementsFromDrawerCount(
                                record.CountType == BLogic.DrawerCountType.Initial,
                                record.Shift, record.OperatorID, recordDate);
                        }
                        else if (fileName.Contains("cash"))
                        {
                            SafeMovementFromCash record = (SafeMovementFromCash)serializator.Deserialize(fileName);
                            if (record == null)
                            {
                                continue;
                            }
                            PerformSafeMovementsFromCash(record.Transaction, record.Transaction.WithdrawalDate);
                        }
                        // Deleted only after posting returns. An exception during posting leaves
                        // the file for the next tick.
                        File.Delete(fileName);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the client on first use from the static concentratorUrl and probes it. A failed
        /// first probe returns null, but the field stays set, so later calls return that client
        /// without probing again.
        /// </summary>
        public static ConcentratorClient Concentrator
        {
            get
            {
                string errorMessage;
                ServerStatuses serverStatus;
                if (concentrator == null)
                {
                    concentrator = new ConcentratorClient(concentratorUrl);
                    if (concentrator != null)
                    {
                        if (concentrator == null || !concentrator.GetServerStatus(out serverStatus, out errorMessage))
                        {
                            return null;
                        }
                    }
                }
                return concentrator;
            }
        }
    }
}
