/*
 * Runs the restaurant plugin's startup sequence once data is available. It loads parameters and
 * article state, hooks messaging handlers, applies scheduled till layers and price level
 * fallbacks, and prepares production centers and shared printers. Shared printers are kept in
 * SharedPrinters, keyed by source printer ID. Their state comes from the database, then from a
 * status file in the local database directory, and then from the first active peer queue via a
 * get-shared-printers-status request. SetSharedPrinterActive then writes the chosen source or
 * backup printer into the printer1_id or printer2_id slot of each production center that uses it.
 * The same code also shows the split note preview, handles menu upgrade or downgrade, paints
 * counter overlays on keys and runs the pre-print preview.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using QUAVORIX.Messaging;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.BrareVik.Frontend
{
    public partial class RestaurationPlugin : IPlugin
    {
        #region Private Methods

        /// <summary>
        /// The order of steps matters. Parameters must exist before PermissionManager is built.
        /// Database configuration must come before the status files are loaded, because loading
        /// only updates entries already in the dictionaries. The file state comes before the peer
        /// request, so a peer answer overrides it, and all of this happens before the Set...Active
        /// loops push the result into production_centers.
        /// </summary>
        void PM_OnDataAvailable()
        {
            // Hook client node registartion handler
            if (_bl.MSP != null && !tcpMessageHandlerEventAssigned)
            {
                // The tcpMessageHandlerEventAssigned flag keeps this handler and the node
                // registration hook from being attached a second time if this method runs again.
                _bl.MSP.UnknownTcpMessageHandler += new UnknownTcpMessageNotification(MSP_UnknownTcpMessageHandler);
                tcpMessageHandlerEventAssigned = true;
                HookNoteRegistrationHandler();
            }
			// Parameters stays null when SelectObject returns nothing, and it is still handed to
			// the shift report and to PermissionManager in that case.
			Parameters = _bl.DB.SelectObject<DbRestaurationFRParameters>("SELECT * FROM restauration_fr_parameters");
            if (Parameters != null)
            {
                // Retrieve Comment table record associated to ArticleFeature
                ArticleFeatureComment = _bl.DB.SelectObject<DbArticleComment>(string.Format("SELECT * FROM comments WHERE id = {0}", Parameters.ArticleFeatureCommentId));
                // Retrieve Important Plugin-parameters from Shop-table
                Parameters.OverrideMessageNotAllowedFunction = SafeConvert.ToBoolean(_bl.DB.Shop["RF_OVERRIDE_PERMISSION"]);
                Parameters.AskToChangeNoCourse = SafeConvert.ToBoolean(_bl.DB.Shop["RF_CHANGE_NO_COURSE"]);
            }
            _shiftReport.PluginParameters = Parameters;
            _permissionManager = new PermissionManager(_bl, Parameters);

            Trace.Trc("Restauration plugin: CALLS to articlesMgr functions BEGIN");
            // Retrieve Broken article configuration
            _articlesMgr.LoadBrokenArticlesFromFile();
            _articlesMgr.GetP2PBrokenArticleKeysSituation(true);
            // Retrieve counted articles configuration
            _articlesMgr.GetP2PCountedArticlesSituation(true);
            //Retrieve Counted comments
            _articlesMgr.GetP2PCountedCommentsSituation(true);
            // Counted comments are read from file after their peer request, whereas broken
            // articles are read from file before theirs.
            _articlesMgr.LoadCountedCommentsFromFile();
            Trace.Trc("Restauration plugin: CALLS to articlesMgr functions END");
            // Retrieve Wildcard Promotion barcodes
            _promotionBarcodes = null;
            // The table does not have to exist. When it is absent, _promotionBarcodes stays null,
            // so any reader must handle null.
            if (_bl.DB.TableExists("wildcard_promotion_barcodes"))
            {
                _promotionBarcodes = _bl.DB.SelectObjectArray<DbPromotionBarcode>("SELECT * FROM wildcard_promotion_barcodes");
            }
            // Hook event raised when a sync message arrives to TcpManager, that could be a plugin specific one
            P2PSyncMsgHandler = new UnkownSyncMessageNotification(MSP_UnknownTCPSyncMessageHandler);

            // Hook event to notify if transaction is restored
            if (!barCodeSuspendInitialized)
            {
                // Retrieve BarCodeSuspend Plugin object from the BLogic Plugin Manager
                object barCodeSuspendPlugin = _bl.PM.FindPlugin("Plugin.BarcodeSuspend.FrontEnd.BarcodeSuspendPlugin");

                // The plugin is reached only through reflection by its type name.
                // barCodeSuspendInitialized is set even when the plugin is not found, so the
                // lookup happens only once.
                if (barCodeSuspendPlugin != null)
                {
                    // Hook event raised when a transaction is restored
                    System.Reflection.EventInfo eventinfo = barCodeSuspendPlugin.GetType().GetEvent("OnAfterResumeTransaction");

                    // The delegate is used only for its Method. CreateDelegate binds that method
                    // to this instance, so the event's handler type must accept a Transaction and
                    // a string.
                    Action<Transaction, string> barcodeSuspendMethodCallback = delegate (Transaction transaction, string barcode)
                    {
                        this.OnAfterResumeTransaction(transaction, barcode);
                    };
                    eventinfo.AddEventHandler(barCodeSuspendPlugin, Delegate.CreateDelegate(eventinfo.EventHandlerType, this, barcodeSuspendMethodCallback.Method));
                }
                barCodeSuspendInitialized = true;
            }

            // Retrieve AdvancedFELog Plugin object
            if (advancedFELogCreateLogMethod == null)
            {
                // The lookup repeats on every call until CreateFrontendLog is found, because only
                // a null advancedFELogCreateLogMethod triggers it.
                advancedFELogPlugin = _bl.PM.FindPlugin("Plugin.AdvancedFrontendLog.Frontend.AdvancedFELogPlugin");
                if (advancedFELogPlugin != null)
                    advancedFELogCreateLogMethod = advancedFELogPlugin.GetType().GetMethod("CreateFrontendLog", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            }

            // Save original pricelevel id
            originalPricelevelID = _bl.DB.Till.DefaultPricelevelID;
            // Save original layer id, before setting scheduled tillayers
            _originalDefaultLayerID = _bl.DB.Till.DefaultLayer;

            // _logTableStatistics is overwritten only when the shop key is present; otherwise it
            // keeps its previous value.
            if (_bl.DB.Shop["LOG_TABLE_STATISTICS"] != null)
            {
                _logTableStatistics = SafeConvert.ToBoolean(_bl.DB.Shop["LOG_TABLE_STATISTICS"]);
            }

            // Resetting to MinValue makes the next call see a different date, so the fallbacks are
            // applied for the current bookkeeping date, unless that date is itself MinValue.
            ScheduledPriceleveleFallbacksCurrentDate = DateTime.MinValue;

            Trace.Trc("Restauration plugin: CALL to ManageScheduledPricelevelFallbackModifications");
            ManageScheduledPricelevelFallbackModifications();

            Trace.Trc("Restauration plugin: CALL to RefreshAnimationsList");
            RefreshAnimationsList();

			//Save original Till Layer Id
			_originalDefaultLayerID = _bl.DB.Till.DefaultLayer;

			// Manage scheduled Tillayers
			string DBstmt1 = string.Format("SELECT * FROM till_layer_scheduling WHERE till_id = {0} ORDER BY start_time DESC ",
				_bl.DB.Till.ID);
			// A failure here is only logged, so the production center and shared printer setup
			// below still runs.
			try
			{
				// Retrieve most recent schedulings
                Trace.Trc("Restauration plugin: Retrieve storedLayerScheduling");
                // Because of ORDER BY start_time DESC, the first matching entry that
                // ManageScheduledTillLayers finds is the one with the latest start time.
                _storedLayerScheduling = _bl.DB.SelectObjectArray<DbTillLayerScheduling>(DBstmt1);
                Trace.Trc("Restauration plugin: CALL ManageScheduledTillLayers BEGIN");
                ManageScheduledTillLayers();
                Trace.Trc("Restauration plugin: CALL ManageScheduledTillLayers END");
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Could not manage till layer scheduling");
			}

            // Retrieve production center configuration
            GetProdCentersConfigurationFromDB();
            // Retrieve production center status
            LoadProdCentersStatus();
            // Ask configuration over P2P
            AskForProdCenterConfiguration();

            Trace.Trc("Restauration plugin: LOOPING into SetProductionCenterActive ENTER");
            // Applies to each production center the state gathered above from the database, the
            // status file and the peer.
            foreach (RFProductionCenter pc in ProductionCenters.Values)
            {
                SetProductionCenterActive(pc);
            }
            Trace.Trc("Restauration plugin: LOOPING into SetProductionCenterActive EXIT");

            // Retrieve shared printers configuration
            GetSharedPrintersConfigurationFromDB();
            // Retrieve shared printers status
            LoadSharedPrintersStatus();
            // Ask configuration over P2P
            AskForSharedPrintersConfiguration();

            // Pushes each shared printer's final Active state into the production_centers rows it
            // serves.
            Trace.Trc("Restauration plugin: LOOPING into SetSharedPrinterActive ENTER");
            foreach (RFSharedPrinter sp in SharedPrinters.Values)
            {
                SetSharedPrinterActive(sp);
            }
            Trace.Trc("Restauration plugin: LOOPING into SetSharedPrinterActive EXIT");

            //Save original extra printers and check that the Tillprinter is one of them
            bool isInExtraPrintersLocal = false;
            // Both lists are cleared first, so running this method again does not duplicate
            // entries.
            this._originalExtraPrinters.Clear();
            this._originalExtraFiscalPrinters.Clear();
            foreach (DbSharedPrinter printer in _bl.DB.ExtraPrinters)
            {
                _originalExtraPrinters.Add(printer);
                if(this._defaultTillPrinter != null && this._defaultTillPrinter.ID == printer.ID)
                {
                    isInExtraPrintersLocal = true;
                }
            }
            foreach (DbSharedPrinter fpr in _bl.DB.ExtraFiscalPrinters)
            {
                _originalExtraFiscalPrinters.Add(fpr);
                if (this._defaultTillPrinter != null && this._defaultTillPrinter.ID == fpr.ID)
                {
                    isInExtraPrintersLocal = true;
                }
            }
            // _defaultTillPrinter is dropped when its ID no longer appears among the till's extra
            // or extra fiscal printers. UpdateExtraPrinters then only runs for a printer that is
            // still configured.
            if (_defaultTillPrinter != null && !isInExtraPrintersLocal)
            {
                _defaultTillPrinter = null;
            }

            //set extra printers
            if (_defaultTillPrinter != null)
            {
                UpdateExtraPrinters();
            }
        }

        /// <summary>
        /// Creates or refreshes one RFSharedPrinter per shared_printers row, keyed by its ID.
        /// Existing entries are reused, so an Active value set earlier survives, except that having
        /// no backup forces it to true. Entries whose rows no longer exist stay in the dictionary.
        /// </summary>
        private void GetSharedPrintersConfigurationFromDB()
        {
            Trace.Trc("Restauration plugin: GetSharedPrintersConfigurationFromDB ENTER");

            DataTable sharedPrinters = _bl.DB.ExecuteDataTable("select id, rf_redirection_printer_id from shared_printers order by code");
            foreach (DataRow row in sharedPrinters.Rows)
            {
                int sourcePrinterID = Convert.ToInt32(row["ID"]);
                DbSharedPrinter sourcePrinter = _bl.DB.GetSharedPrinterByID(sourcePrinterID);
                DbSharedPrinter backupPrinter = null;
                // A NULL rf_redirection_printer_id means the printer has no backup, so
                // BackupPrinter stays null.
                if (row["rf_redirection_printer_id"] != DBNull.Value)
                {
                    backupPrinter = _bl.DB.GetSharedPrinterByID(Convert.ToInt32(row["rf_redirection_printer_id"]));
                }
                RFSharedPrinter rfSharedPrinter = null;
                if (this.SharedPrinters.ContainsKey(sourcePrinterID))
                {
                    rfSharedPrinter = this.SharedPrinters[sourcePrinterID];
                }
                else
                {
                    rfSharedPrinter = new RFSharedPrinter();
                    this.SharedPrinters.Add(sourcePrinterID, rfSharedPrinter);
                }
                rfSharedPrinter.SourcePrinter = sourcePrinter;
                rfSharedPrinter.BackupPrinter = backupPrinter;
                // A printer without a backup has nowhere to redirect to, so it is always marked
                // active. With a backup, Active keeps whatever value it already had.
                if (rfSharedPrinter.BackupPrinter == null)
                {
                    rfSharedPrinter.Active = true;
                }

                // Both lists are rebuilt from scratch on each call, so they reflect the current
                // production_centers rows.
                rfSharedPrinter.ProdCenterPrinter1List.Clear();
                rfSharedPrinter.ProdCenterPrinter2List.Clear();
                DataTable prodCenters = _bl.DB.ExecuteDataTable(string.Format("select id, printer1_id, printer2_id from production_centers where printer1_id={0} or printer2_id={0}", sourcePrinterID));

                foreach (DataRow prodCenterRow in prodCenters.Rows)
                {
                    int pcid = Convert.ToInt32(prodCenterRow["ID"]);
                    // A center that uses this printer in both slots lands only in
                    // ProdCenterPrinter1List. For example, if printer 5 is both printer1_id and
                    // printer2_id of center 3, only list 1 gets 3.
                    if (SafeConvert.ToInt32(prodCenterRow["printer1_id"]) == sourcePrinterID)
                        rfSharedPrinter.ProdCenterPrinter1List.Add(pcid);
                    else
                        rfSharedPrinter.ProdCenterPrinter2List.Add(pcid);
                }
            }
            // This flag gates AskForSharedPrintersConfiguration, so the peer status is requested
            // only after the local configuration exists.
            sharedPrintersStatusGot = true;
            Trace.Trc("Restauration plugin: GetSharedPrintersConfigurationFromDB EXIT");
        }

        /// <summary>
        /// Reaches the non-public MS field of the MSP object through reflection. If the field is
        /// missing or is not a MessageService, no registration handler is attached.
        /// </summary>
        private void HookNoteRegistrationHandler()
        {
            if (this._bl.MSP == null)
                return;
            System.Reflection.FieldInfo fieldInfo = this._bl.MSP.GetType().GetField("MS", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (fieldInfo != null)
            {
                MessageService ms = fieldInfo.GetValue(_bl.MSP) as MessageService;
                if (ms != null)
                    ms.NodeRegistrationReceived += new RegistrationMessageNotification(MS_NodeRegistrationReceived);
            }
        }

        /// <summary>
        /// On every node registration this retries the peer request. Once one request has
        /// succeeded, sharedPrintersConfigRequested makes later calls return false, so nothing is
        /// reapplied. The handler's arguments are not used.
        /// </summary>
        void MS_NodeRegistrationReceived(string message, string ipAddress, string nodeInfo, MessageQueueManager queue, bool added)
        {
            if (AskForSharedPrintersConfiguration())
            {
                foreach (var sp in this.SharedPrinters.Values)
                {
                    SetSharedPrinterActive(sp);
                }
            }
        }

        /// <summary>
        /// Returns true only when a non-empty answer arrived and was processed. Its preconditions
        /// are: local configuration loaded, MSP present, at least one active queue, and no earlier
        /// success. Only the first active queue is asked, with 5000 as the timeout argument.
        /// </summary>
        private bool AskForSharedPrintersConfiguration()
        {
            Trace.Trc("Restauration plugin: AskForSharedPrintersConfiguration ENTER");
            if (!this.sharedPrintersStatusGot || this._bl.MSP == null || this._bl.MSP.ActiveQueues.Length == 0 || this.sharedPrintersConfigRequested)
            {
                Trace.Trc("Restauration plugin: AskForSharedPrintersConfiguration EXIT return false");
                return false;
            }

            MessageQueueManager queue = this._bl.MSP.ActiveQueues[0];
            Trace.Trc("Restauration plugin: asking shared printers configuration to till {0} at {1}", queue.TillCode, queue.DestinationIpAddress);
            // The request payload is a single get-shared-printers-status element with the value
            // true.
            XmlStringWriter data = new XmlStringWriter();
            data.WriteElement("get-shared-printers-status", true);
            try
            {
                string answer = string.Empty;
                if (this._bl.MSP.SendCustomSynchronousMessage(data.ToString(), queue.DestinationIpAddress, 5000, out answer))
                {
                    if (!string.IsNullOrEmpty(answer))
                    {
                        // The flag is set before processing. Because ProcessSharedPrintersStatus
                        // catches its own errors, a malformed answer still counts as done and is
                        // not requested again.
                        sharedPrintersConfigRequested = true;
                        ProcessSharedPrintersStatus(answer);
                        Trace.Trc("Restauration plugin: AskForSharedPrintersConfiguration EXIT return true");
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            Trace.Trc("Restauration plugin: AskForSharedPrintersConfiguration EXIT return false");
            return false;
        }

        /// <summary>
        /// Builds the answer to a peer's get-shared-printers-status request. The format is the one
        /// ProcessSharedPrintersStatus reads: a shared-printers-status root with one shared-printer
        /// child per entry, each holding source-printer, backup-printer and active.
        /// </summary>
        private string GetSharedPrintersStatus()
        {
            Trace.Trc("Restauration plugin: responding to a get-shared-printers-status request");
            XmlStringWriter sb = new XmlStringWriter();

            sb.WriteStartElement("shared-printers-status");

            foreach (RFSharedPrinter sp in SharedPrinters.Values)
            {
                sb.WriteStartElement("shared-printer");
                sb.WriteElement("source-printer", sp.SourcePrinter.ID);
                // The literal NULL marks a missing backup. The receiver treats both NULL and an
                // empty value as "no backup".
                sb.WriteElement("backup-printer", sp.BackupPrinter == null ? "NULL" : sp.BackupPrinter.ID.ToString());
                sb.WriteElement("active", sp.Active);
                sb.WriteEndElement();
            }

            sb.WriteEndElement();
            return sb.ToString();
        }

        private void ProcessSharedPrintersStatus(string answer)
        {
            Trace.Trc("Restauration Plugin: processing shared printers status response");
            try
            {
                System.Xml.XmlDocument xmld = new System.Xml.XmlDocument();
                // With a null XmlResolver, external resources referenced by the peer's answer are
                // not resolved while it is parsed.
                xmld.XmlResolver = null;
                xmld.LoadXml(answer);

                foreach (System.Xml.XmlNode xmln in xmld.DocumentElement.ChildNodes)
                {
                    if (xmln.Name == "shared-printer")
                    {
                        // If a shared-printer node lacks one of the expected children, the indexer
                        // yields null and the exception goes to the outer catch. The remaining
                        // nodes are then skipped and the status is not saved.
                        int sourcePrinterId = SafeConvert.ToInt32(xmln["source-printer"].InnerText);
                        int backupPrinterId = 0;
                        string backupPrinterbackup = xmln["backup-printer"].InnerText;
                        if (!string.IsNullOrEmpty(backupPrinterbackup) && backupPrinterbackup != "NULL")
                            backupPrinterId = SafeConvert.ToInt32(backupPrinterbackup);
                        bool sharedPrinterActive = SafeConvert.ToBoolean(xmln["active"].InnerText);

                        if (SharedPrinters.ContainsKey(sourcePrinterId))
                        {
                            RFSharedPrinter sp = SharedPrinters[sourcePrinterId];
                            // verify that backup printer is correctly setup
                            if ((backupPrinterId == 0 && sp.BackupPrinter != null)
                             || (backupPrinterId != 0 && sp.BackupPrinter == null))
                            {
                                Trace.Trc("WARNING: backup printer for shared printer {0} is different from local one; changing local value", sourcePrinterId);
                                if (backupPrinterId == 0)
                                    sp.BackupPrinter = null;
                                else
                                    sp.BackupPrinter = _bl.DB.GetSharedPrinterByID(backupPrinterId);
                            }
                            // The peer's active flag is honored only when a backup exists; without
                            // a backup the printer stays active.
                            sp.Active = sp.BackupPrinter == null ? true : sharedPrinterActive;
                        }
                        else
                        {
                            Trace.Trc("Warning: shared printer with ID {0} not found in shared printers", sourcePrinterId);
                        }
                    }
                }
                // The merged state is saved so that the next LoadSharedPrintersStatus starts from
                // it.
                SaveSharedPrintersStatus();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Writes one line per shared printer as sourceID:Active, for example 12:True.
        /// Bool.ToString produces text that Convert.ToBoolean in LoadSharedPrintersStatus can read
        /// back. A write failure is only logged.
        /// </summary>
        private void SaveSharedPrintersStatus()
        {
            string fileName = Path.Combine(_bl.DB.LocalDbDirectory, _sharedPrintersStatusFileName);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (RFSharedPrinter sp in SharedPrinters.Values)
            {
                sb.AppendFormat("{0}:{1}\r\n", sp.SourcePrinter.ID, sp.Active);
            }
            try
            {
                File.WriteAllText(fileName, sb.ToString());
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Must run after GetSharedPrintersConfigurationFromDB, because only IDs already in
        /// SharedPrinters are updated and unknown IDs are ignored. A printer without a backup is
        /// forced active regardless of the file. A malformed line throws and stops the reading of
        /// the lines after it.
        /// </summary>
        private void LoadSharedPrintersStatus()
        {
            string fileName = Path.Combine(_bl.DB.LocalDbDirectory, _sharedPrintersStatusFileName);
            if (File.Exists(fileName))
            {
                try
                {
                    foreach (string s in File.ReadAllLines(fileName))
                    {
                        var split = s.Split(':');
                        int id = Convert.ToInt32(split[0]);
                        bool active = Convert.ToBoolean(split[1]);
                        if (SharedPrinters.ContainsKey(id))
                        {
                            this.SharedPrinters[id].Active = active || this.SharedPrinters[id].BackupPrinter == null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Uses the same ID:Active line format as the shared printer file, keyed by
        /// SourceCenter.ID.
        /// </summary>
        private void SaveProdCenterStatus()
        {
            string fileName = Path.Combine(_bl.DB.LocalDbDirectory, _productionCentersStatusFileName);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (RFProductionCenter pc in ProductionCenters.Values)
            {
                sb.AppendFormat("{0}:{1}\r\n", pc.SourceCenter.ID, pc.Active);
            }
            try
            {
                File.WriteAllText(fileName, sb.ToString());
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        private void LoadProdCentersStatus()
        {
            string fileName = Path.Combine(_bl.DB.LocalDbDirectory, _productionCentersStatusFileName);
            if (File.Exists(fileName))
            {
                try
                {
                    foreach (string s in File.ReadAllLines(fileName))
                    {
                        var split = s.Split(':');
                        int id = Convert.ToInt32(split[0]);
                        bool active = Convert.ToBoolean(split[1]);
                        if (ProductionCenters.ContainsKey(id))
                        {
                            // Unlike the shared printer loader, the stored value is applied
                            // unchanged, with no override.
                            this.ProductionCenters[id].Active = active;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Uses the source printer when the shared printer is active and the backup otherwise, and
        /// writes it into the recorded slot of each listed production center. For example, printer
        /// 7 with backup 9, inactive, with center 4 in list 2, sets printer2_id to 9 for center 4.
        /// An inactive printer with a null backup throws here, and the exception is only logged.
        /// </summary>
        private void SetSharedPrinterActive(RFSharedPrinter sharedPrinter)
        {
            try
            {
                int printerId = sharedPrinter.Active ? sharedPrinter.SourcePrinter.ID : sharedPrinter.BackupPrinter.ID;
                foreach (int pcid in sharedPrinter.ProdCenterPrinter1List)
                {
                    SetPrinterOnProdCenter(pcid, printerId, true);
                }
                foreach (int pcid in sharedPrinter.ProdCenterPrinter2List)
                {
                    SetPrinterOnProdCenter(pcid, printerId, false);
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Updates both the database row and the matching in-memory DbProductionCenter, so the
        /// running till uses the new printer. The third format argument picks the column
        /// printer1_id or printer2_id.
        /// </summary>
        private void SetPrinterOnProdCenter(int prodCenterID, int sharedPrinterID, bool onPrimary)
        {
            _bl.DB.ExecuteNonQuery(string.Format("update production_centers set printer{2}_id={0} where ID={1}", sharedPrinterID, prodCenterID, onPrimary ? "1" : "2"));
            foreach (DbProductionCenter pc in _bl.DB.ProductionCenters)
            {
                if (pc.ID == prodCenterID)
                {
                    if (onPrimary)
                        pc.Printer1ID = sharedPrinterID;
                    else
                        pc.Printer2ID = sharedPrinterID;
                }
            }
        }

        /// <summary>
        /// Resets the till to its original layer first, so when no schedule matches, the till goes
        /// back to that layer. The current time is turned into minutes since midnight: at 14:30
        /// that is 870, which matches an entry starting at 720 and ending at 900. The end is
        /// exclusive, so an entry whose end is not greater than its start never matches.
        /// </summary>
        private void ManageScheduledTillLayers()
        {
            int targetLayerID = -1;
            //Default layerID will be the one sets on till
            this._bl.DB.Till.DefaultLayer = this._originalDefaultLayerID;

            // check for layer-scheduling entries to apply
            if (_storedLayerScheduling != null)
            {
                int scheduleStartTime = DateTime.Now.Hour * 60 + DateTime.Now.Minute;

                foreach (DbTillLayerScheduling item in _storedLayerScheduling)
                {
                    if (item.StartTime <= scheduleStartTime && item.EndTime > scheduleStartTime)
                    {
                        targetLayerID = item.LayerId;
                        break;
                    }
                }
            }
            // No layer-rescheduling present
            if (targetLayerID == -1)
            {
                // No keyboard layer event is raised on this path.
                return;
            }
            this._bl.DB.Till.DefaultLayer = targetLayerID;

            // BLogic does not receive TillLayer-change-notification, as the TransEvent is only triggered from a Master
            // therefore the Layout must be set here.
            if (_bl.MSM == null)
            {
                this._bl.CoordinEvent(BLogic.BLogicEvents.ChangeKeyboardLayer, this._bl.DB.Till.DefaultLayer, true);
            }
        }

        /// <summary>
        /// Applies the scheduled price level fallbacks at most once per bookkeeping date, tracked
        /// in ScheduledPriceleveleFallbacksCurrentDate. It uses its own LocalDbDataAccess, which is
        /// disposed right after the call.
        /// </summary>
        protected void ManageScheduledPricelevelFallbackModifications()
        {
            if (ScheduledPriceleveleFallbacksCurrentDate != _bl.BookkeepingDate)
            {
                LocalDbDataAccess opDB = new LocalDbDataAccess(_bl.DB);
                using (opDB)
                {
                    DbPricelevelFallbackScheduling.ManageScheduledPricelevelFallbackModifications(_bl.BookkeepingDate, false, opDB);
                }
                ScheduledPriceleveleFallbacksCurrentDate = _bl.BookkeepingDate;
            }
            else
            {
                Trace.Trc("Scheduled pricelevel fallbacks already configured as of {0}", ScheduledPriceleveleFallbacksCurrentDate);
            }
        }

        /// <summary>
        /// Shows a choice list with one row for each guest count from 1 to 10, each with the total
        /// divided evenly and rounded to 2 decimals; for example, a total of 100 over 3 guests
        /// shows 33.33. It also adds a highlighted row for the transaction's own guest count, where
        /// 0 is treated as 1. Printing from the list is enabled only outside FR and only with a
        /// positive template ID.
        /// </summary>
        private void ProcessPreviewSplitNote(int templateID)
        {
            if (_bl.CurrentTransaction == null)
                return;

            // force calculate all promotions before preview
            this._bl.CurrentTransaction.SetCalculateAllPromotions(_bl, true);
            this._bl.CurrentTransaction.CalculateTransTotal();
            this._bl.RefreshTransactionItems();

            ChoiceListParameters cp = new ChoiceListParameters(Trl.T("Split note preview"), true);
            cp.CellLines = new List<ChoiceListLine>();
            cp.ListFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            cp.MultiSelect = false;
            cp.CloseOnClick = false;
            // The list is sized from the application area at 40% of its width and 95% of its
            // height. HeightPercent is 200 for heights up to 1050 and 180 above that.
            cp.Width = Convert.ToInt16(Math.Round(UserInterfaceHelper.ApplicationArea.Width * 0.4));
            cp.Height = Convert.ToInt16(Math.Round(UserInterfaceHelper.ApplicationArea.Height * 0.95));
            cp.HeightPercent = UserInterfaceHelper.ApplicationArea.Height <= 1050 ? 200 : 180;
            if (_bl.DB.SystemParameters.Country != DbSystemParameters.CountryCodes.FR && templateID > 0)
            {
                cp.Printable = true;
                cp.ListPrintHandler += new EventHandler(PreviewSplitNoteHandler);
                this.partialSplitNoteTemplateID = templateID;
            }

            decimal total = _bl.CurrentTransaction.Total;
            for (int guests = 1; guests <= 10; guests++)
            {
                decimal amount = Util.Round(total / guests, 2);
                string choiceLine;
                if (guests == 1)
                    choiceLine = string.Format("{0,2}    {1,-10}", guests, Trl.T("Guest"));
                else
                    choiceLine = string.Format("{0,2}    {1,-10}", guests, Trl.T("Guests"));
                // The row ID equals the guest count, and PreviewSplitNoteHandler reads it back as
                // SelectedItemID. The highlighted row below uses ID 10.
                ChoiceListLine cll = new ChoiceListLine(guests, true);
                cll.AddCell(75, choiceLine, System.Drawing.ContentAlignment.TopLeft, ChoiceListLineCellGrid.CELL_ROW);
                cll.AddCell(25, amount.ToString("N"), System.Drawing.ContentAlignment.TopRight, ChoiceListLineCellGrid.CELL_ROW);
                cp.CellLines.Add(cll);
            }
            int guestsNum = _bl.CurrentTransaction.GuestsNum;
            if (guestsNum == 0)
                guestsNum = 1;
            decimal guestsAmount = Util.Round(total / guestsNum, 2); ;
            string line;
            if (guestsNum == 1)
                line = string.Format("{0,2}    {1,-10}", guestsNum, Trl.T("Guest"));
            else
                line = string.Format("{0,2}    {1,-10}", guestsNum, Trl.T("Guests"));
            ChoiceListLine customLine = new ChoiceListLine(10, false);
            customLine.AddCell(75, line, System.Drawing.ContentAlignment.TopLeft, ChoiceListLineCellGrid.CELL_ROW);
            customLine.AddCell(25, guestsAmount.ToString("N"), System.Drawing.ContentAlignment.TopRight, ChoiceListLineCellGrid.CELL_ROW);
            customLine.BackgroundColor = System.Drawing.Color.LightSkyBlue;
            cp.CellLines.Add(customLine);

            _bl.ChoiceList(cp);
        }

        /// <summary>
        /// Prints one expense note per guest. Each amount is rounded up with RoundFactor, and the
        /// last guest absorbs the remainder so the notes add up to the total. For example, a total
        /// of 100 over 3 guests at 0.01 gives 33.34, 33.34, and then 33.34 plus (100 - 100.02),
        /// which is 33.32.
        /// </summary>
        private void PreviewSplitNoteHandler(object sender, EventArgs e)
        {
            string template = this._bl.DB.GetTemplateByIDOrFile(this.partialSplitNoteTemplateID > 0 ?
                                                                this.partialSplitNoteTemplateID :
                                                                this._bl.DB.Till.BillTemplateID, "BillTemplate.xslt");
            // The template text is used only for this emptiness check. PrintExpenseNotes receives
            // the template ID, not the text.
            if (string.IsNullOrEmpty(template.Trim()))
                return;

            // The sender is the list box inside the ChoiceListForm, and its selected row ID is the
            // chosen guest count.
            int guests = SafeConvert.ToInt32((((sender as PosListBox).Parent) as ChoiceListForm).SelectedItemID);
            decimal expenseToAllocate = this._bl.CurrentTransaction.Total;
            if (guests > 0)
            {
                decimal amountPerGuest = Util.Round(this._bl.CurrentTransaction.Total / guests, this._bl.DB.SystemParameters.RoundFactor, Util.RoundingMethod.ROUND_UP);

                for (int no = 1; no <= guests; no++)
                {
                    expenseToAllocate -= amountPerGuest;
                    if (no == guests)
                        amountPerGuest += expenseToAllocate;

                    PrintExpenseNotes(this._bl.CurrentTransaction, amountPerGuest, guests, this.partialSplitNoteTemplateID);
                }
            }
        }

        /// <summary>
        /// When _mm.Setup succeeds, the selected item, cast to TransMenu and null if it is not one,
        /// is offered to _mm together with the transaction, and a warning is shown if nothing
        /// usable is found. If Execute returns a menu, it is added and every TransArticle it
        /// contains is passed to RemoveItem. Selection, totals and the display are refreshed
        /// whether or not a menu was produced.
        /// </summary>
        private void ProcessMenuUpgradeDowngrade(bool addAllArticles)
        {
            if (_mm.Setup())
            {
                TransMenu origin = _bl.CurrentTransaction.GetSelected() as TransMenu;
                if (!_mm.SetupArticles(_bl.CurrentTransaction, origin, addAllArticles))
                {
                    this._bl.MsgWarning(Trl.T("There's no articles in the current selection that can be used to process a menu upgrade/downgrade."));
                    return;
                }

                TransMenu destination = _mm.Execute();
                if (destination != null)
                {
                    this._bl.CurrentTransaction.AddItem(_bl, destination);
                    foreach (TransArticle ta in destination.GetItems<TransArticle>())
                    {
                        this._bl.CurrentTransaction.RemoveItem(ta);
                    }
                }
                this._bl.CurrentTransaction.ClearSelection(_bl);
                this._bl.CurrentTransaction.CalculateTransTotal();
                this._bl.RefreshTransactionItems();
            }
        }

        /// <summary>
        /// Disables the list box while _articlesMgr is enabled and shows it in dark gray, and
        /// restores the default color when enabled. Each property is assigned only when its value
        /// actually changes.
        /// </summary>
        void PM_OnAfterRefreshPosListBox(object posListBox)
        {
            PosListBox lb = posListBox as PosListBox;
            if (lb == null)
                return;
            if (lb.Enabled != !_articlesMgr.Enabled)
            {
                lb.Enabled = !_articlesMgr.Enabled;
            }
            if (lb.Enabled)
            {
                if (lb.BackColor != lb.DefaultListBackColor)
                {
                    lb.BackColor = lb.DefaultListBackColor;
                }
            }
            else
            {
                if (lb.BackColor != System.Drawing.Color.DarkGray)
                {
                    lb.BackColor = System.Drawing.Color.DarkGray;
                }
            }
        }

        /// <summary>
        /// Draws overlays after a key has painted. For function code 29 with a counted comment it
        /// draws the quantity, and for function code 2 with a broken article it draws the broken
        /// mark. In both cases FunctionParameter is passed as the key to _articlesMgr, and nothing
        /// is drawn without PaintEventArgs.
        /// </summary>
        void PM_OnAfterKeyPaint(object sender, EventArgs e)
        {
            PosButton2 key = sender as PosButton2;
            if (key == null)
                return;
            if (key.FunctionCode == 29)
            {
                int commentID = key.FunctionParameter;
                if (this._articlesMgr.IsCommentCounted(commentID))
                {
                    PaintEventArgs pevent = e as PaintEventArgs;
                    if (pevent == null)
                        return;
                    System.Drawing.Size keySize = new System.Drawing.Size(key.Width, key.Height);
                    this._articlesMgr.PaintQuantityOnButton(pevent.Graphics, keySize, commentID);
                }
            }
            if (key.FunctionCode == 2)
            {
                int articleName = key.FunctionParameter;
                if (this._articlesMgr.IsArticleBroken(articleName))
                {
                    PaintEventArgs pevent = e as PaintEventArgs;
                    if (pevent == null)
                        return;
                    System.Drawing.Size keySize = new System.Drawing.Size(key.Width, key.Height);
                    this._articlesMgr.PaintBrokenOnButton(pevent.Graphics, keySize, articleName);
                }
            }
        }
        #endregion

        /// <summary>
        /// Sets processed to true on every path, so the caller treats the key as handled even after
        /// an early return. Promotions are recalculated only when permission 636 is granted,
        /// whatever funcParameter is. secParameter, when positive, overrides the till's template
        /// ID.
        /// </summary>
        internal void ProcessOnBeforePrePrint(ref bool processed, int funcParameter, int secParameter)
        {
            if(this._permissionManager.CheckPermission(636, "PreprintTransaction") && this._bl.CurrentTransaction != null)
            { 
                // force calculate all promotions before preview
                this._bl.CurrentTransaction.SetCalculateAllPromotions(_bl, true);
                this._bl.RefreshTransactionItems();
            }

            processed = true;

            if (_bl.CurrentTransaction == null
              || !_bl.CurrentTransaction.HasSaleItemsDefined)
                return;

            int templateID = secParameter;
            string template = this._bl.DB.GetTemplateByIDOrFile(templateID > 0 ? templateID : _bl.DB.Till.BillTemplateID, "BillTemplate.xslt");
            // The bill template is checked even when funcParameter is 637, so an empty bill
            // template ends the method before the receipt template is tried.
            if (string.IsNullOrEmpty(template.Trim()))
                return;
            if (funcParameter == 637)
            {
                template = this._bl.DB.GetTemplateByIDOrFile(templateID > 0 ? templateID : _bl.DB.Till.ReceiptTemplateID, "ReceiptTemplate.xslt");
                if (string.IsNullOrEmpty(template.Trim()))
                    return;
            }
            // The transaction XML is transformed with the chosen XSLT into printer data and shown
            // as a preview. If the coordination event returns true, function key 38 is processed
            // for 636 and 39 for any other value, with the same template ID.
            string xml = (_bl.SerializeToPrinter(_bl.CurrentTransaction));
            string printerData = _bl.TransformXmlData(xml, template);

            PrinterPreviewParameters previewParameters = new PrinterPreviewParameters(printerData, true);
            if ((bool)_bl.CoordinEvent(BLogic.BLogicEvents.OnAfterPrintTransaction, previewParameters))
            {
                if (funcParameter == 636)
                    _bl.ProcessFunctionKey(38, templateID);
                else
                    _bl.ProcessFunctionKey(39, templateID);
            }
        }

    }
}
