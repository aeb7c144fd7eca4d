/*
 * Prepares the till once data has loaded, and resets it for each new transaction. DataAvailable,
 * re-entered on the UI thread through CoordinEvent, refreshes caches and settings, starts the peer
 * message processor, syncs printer bitmaps and may open a first transaction. InitTransaction then
 * discards or resumes the previous sale and picks the next one: a suspended operator's
 * transaction, the next multi-split transaction, a restored dump or a fresh transaction. After
 * that it resets layers, displays and the closing checks. CurrentTransaction, MSM and the shift
 * state are shared by these methods, and many calls take CurrentTransaction by ref so that a
 * replacement made by the callee lands in the field. A forced till closing is queued to the thread
 * pool and marshalled back through CoordinEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
  public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
  {
    /// <summary>
    /// Runs the setup that follows a data load. fromCentralDB is passed to the counter check and,
    /// at the end, makes the local DB be sent to peers through MSP.ProcessSendLocalDB.
    /// isDataAvailableExecutedAtLeastOneTime is set only when the whole body runs to its end.
    /// </summary>
    public void DataAvailable(bool fromCentralDB)
    {
      // Off the UI thread, the method re-enters itself through the InvokeMethod event with the
      // same argument, and this call does nothing more; all the work below runs on the marshalled
      // call.
      if ((bool) CoordinEvent(BLogic.BLogicEvents.IsInvokeRequired, null, null))
      {
        CoordinEvent(BLogic.BLogicEvents.InvokeMethod, new BLogic.BooleanDelegate(this.DataAvailable), new object[1]
        {
           fromCentralDB
        });
      }
      else
      {
        // Skipped entirely while the application is closing, so
        // isDataAvailableExecutedAtLeastOneTime stays unchanged.
        if (this.CloseApplicationInProgress)
          return;
        this.InitCountrySpecificObjects();
        // Counters are rechecked against the current transaction when the counter manager asks for
        // it. In addition, if the counters file was recreated while offline, they are rebuilt from
        // local data, as the central database is not online.
        if (this.MC.ForceCheckLocalCounters(fromCentralDB, this.DB.Counters.CountersFileRecreated, this.DBM.Online))
          this.DB.CheckLocalCounters(this.CurrentTransaction);
        if (this.DB.Counters.CountersFileRecreated && !this.DBM.Online)
          this.DB.CheckLocalCountersFromLocal();
        // Only shops with at least one till of type 6 get a message-check timer. Any earlier timer
        // is disposed first, so repeated calls never stack timers. The timer first fires after 30
        // seconds and then every 30 seconds.
        if (SafeConvert.ToInt32(this.DB.ExecuteScalar("SELECT COUNT(*) FROM tills WHERE till_type = " + 6.ToString() + " AND shop_id = " + this.DB.Shop.ID.ToString())) > 0)
        {
          this.checkMessagesTimer?.Dispose();
          this.checkMessagesTimer = new Timer(new TimerCallback(this.CheckMessagesTick), null, 30000, 30000);
        }
        // The hall is chosen only while none is set: the first hall by default, replaced by the
        // hall of the first till-hall link marked Default.
        if (this.DB.TablesDefined && this.CurrentHall == null)
        {
          this.CurrentHall = this.DB.GetHalls()[0];
          foreach (DbTillHalls tillHall in this.DB.GetTillHalls())
          {
            if (tillHall.Used == DbTillHalls.TillHallsUsedTypes.Default)
            {
              this.CurrentHall = this.DB.GetHallByID(tillHall.HallID);
              break;
            }
          }
        }
        this.DB.NetworkAvailable = IPAddressUtils.LastCheckIpAddressWasValid;
        this.DDM.RegisterLocalDrinkDispensers();
        // Passing false still gives a full table sync when the processor is created or configured
        // here, because InitMessageServiceProcessor overrides the flag in those cases.
        this.InitMessageServiceProcessor(false);
        this.DDM.BroadcastLocalDrinkDispensers();
        this.CoordinEvent(BLogic.BLogicEvents.EnableDrinkDispensers, null, null);
        this.GroupsToCheckAge = this.DB.GetGroupsCheckAge();
        this.useAlphanumericPassword = this.DB.UsingAlphanumericPasswords(null);
        this.useAlphanumericOperatorCode = this.DB.UsingAlphanumericOperatorCodes();
        this.DEM.LoadDisabledElementsFromFile();
        this.DEM.GetP2PDisabledKeysSituation();
        // Caches tied to the previous data set are cleared before the DataAvailable event fires,
        // so its handlers read the new data.
        this.PPM.ClearInnerCaches();
        this.DBM.Suspensions.HallsCleanedList.Clear();
        this.DB.DbCache.ClearAdditionalData();
        this.PM.BeforeLoadUIConfiguration();
        this.CoordinEvent(BLogic.BLogicEvents.DataAvailable, null, null);
        // A new transaction is initialised only when the current one has no data and nothing is
        // buffered, so an open sale survives a data reload.
        if (this.CurrentTransaction != null && !this.CurrentTransaction.HasDataDefined && !this.IsDataBuffered)
          this.InitTransaction(false, false, false, true, nameof (DataAvailable));
        MessageServiceProcessor.TCPConnectionTimeout = this.DB.Shop.TCPConnectionTimeout;
        this.PM.DataAvailable();
        if (fromCentralDB && this.MSP != null)
          this.MSP.ProcessSendLocalDB("");
        this.CoordinEvent(BLogic.BLogicEvents.DownloadDistributionSetsAsync, null, null);
        this.CoordinEvent(BLogic.BLogicEvents.DownloadDistributionGroupAsync, null, null);
        this.CoordinEvent(BLogic.BLogicEvents.CheckDevicesHealth, null, null);
        this.CoordinEvent(BLogic.BLogicEvents.RefreshStatusbar, null, null);
        // Bitmaps are resent only when the stored list differs from the current one. Each bitmap
        // adds 'id;' to the old-style list and '(id,crc);' to the new one; bitmaps 3 and 7 with
        // CRCs 100 and 200 give '3;7;' and '(3,100);(7,200);'.
        if (this.DB != null && this.DB.Till != null && (this.DB.TillPrinterBitmaps != null && this.DB.TillPrinterBitmaps.Length != 0) && Convert.ToBoolean(this.CoordinEvent(BLogic.BLogicEvents.IsPrinterPresent, null, null)))
        {
          string bitmapIdList = "";
          string bitmapCrcList = "";
          foreach (DbTillPrinterBitmap printerBitmap in this.DB.TillPrinterBitmaps)
          {
            bitmapIdList = bitmapIdList + printerBitmap.BitmapID.ToString() + ";";
            int bitmapCrc = this.getBitmapCRC(printerBitmap.BitmapID);
            bitmapCrcList = bitmapCrcList + "(" + printerBitmap.BitmapID.ToString() + "," + bitmapCrc.ToString() + ");";
          }
          // The regex tells which format the stored list is in. A '(id,crc);' list is compared
          // with the CRC list, so a changed bitmap file also triggers a resend. Any other value,
          // including an empty one, is compared with the id list.
          if (new Regex("^(\\(\\d+,\\d+\\);)+$").IsMatch(this.DB.Counters.PrinterBitmapsList))
          {
            if (this.DB.Counters.PrinterBitmapsList != bitmapCrcList)
              this.SendPrinterBitmaps();
          }
          else if (this.DB.Counters.PrinterBitmapsList != bitmapIdList)
            this.SendPrinterBitmaps();
        }
        // Shared printers are handled only when online, because UpdateSharedPrintersBitmap works
        // on the central database.
        if (this.DB != null && this.DBM.Online)
        {
          DbSharedPrinter[] extraPrinters = this.DB.ExtraPrinters;
          if ((extraPrinters != null ? (extraPrinters.Length != 0 ? 1 : 0) : 0) != 0)
            this.UpdateSharedPrintersBitmap();
        }
        if (this.DBM.Suspensions != null)
          this.DBM.Suspensions.ClearOldTables();
        this.DSM.Init();
        this.AuditLogManager.Init(this.DSM);
        this.SC.RefreshWarningAmount();
        // On an order-taking-only till, an open primary shift that is not memory-only is closed.
        // The flag is cleared for the report template lookup, the logout and the closing, then
        // restored, so those steps see a normal till.
        if (this.DB.Till.IsOrderTakingOnly)
        {
          if (this.PrimaryShift != null && !this.PrimaryShift.MemoryOnly)
          {
            bool isOrderTakingOnly = this.DB.Till.IsOrderTakingOnly;
            this.DB.Till.IsOrderTakingOnly = false;
            this.DB.GetDefaultReportTemplateID(80, this.DB.Till.TillType, false);
            this.OperatorLogout();
            this.CloseTillAutomatically(false, ref this.CurrentTransaction);
            this.DB.Till.IsOrderTakingOnly = isOrderTakingOnly;
          }
        }
        else if (this.PrimaryShift != null && this.PrimaryShift.MemoryOnly && this.CheckPermission("PayTransaction", false) && !this.Training)
          this.OperatorLogout();
        // A till still in the Registration state, with a transaction signer present, checks for a
        // key already made by the setup form.
        DbSSClient sSClient = this.DB.GetSSClient();
        if (sSClient != null && sSClient.SecurityStatus == DbSSClient.SecurityStatuses.Registration && this.DB.TransSigner != null)
          this.CheckForKeyGeneratedBySetupForm();
        this.isDataAvailableExecutedAtLeastOneTime = true;
      }
    }

    /// <summary>
    /// Claims the pending shared printers in the central database, then sends their bitmaps.
    /// Exceptions are logged rather than thrown, and the warning window is closed on every path.
    /// </summary>
    private void UpdateSharedPrintersBitmap()
    {
      try
      {
        string idList = string.Join<int>(",", DB.ExtraPrinters.Select<DbSharedPrinter, int>(e => e.ID).ToArray<int>());
        string str = SqlHelper.TO_DATE(DateTime.Now, false);
        // The UPDATE claims rows with a nonzero update_bitmaps by setting it to 2 and stamping
        // this call's timestamp. A row already stamped is claimed again only once its timestamp is
        // older than 10/1440 of a day, which is ten minutes. A row count of zero means nothing is
        // pending and nothing is sent.
        if (this.DB.CentralDbExecuteNonQuery("UPDATE shared_printers \r\n            SET update_bitmaps = 2,\r\n            update_timestamp = " + str + "\r\n            WHERE id IN (" + idList + ")\r\n            AND update_bitmaps != 0\r\n            AND (update_timestamp IS NULL OR ADD_DAYS(update_timestamp, CAST(10 AS FLOAT) / 1440) < GETDATE())") != 0)
        {
          this.WarningInformation(Trl.T("Sending shared printer bitmaps"));
          foreach (DbSharedPrinter extraPrinter in this.DB.ExtraPrinters)
          {
            List<Bitmap> bitmapList = new List<Bitmap>();
            // Matching update_bitmaps = 2 and the exact timestamp limits the read to rows claimed
            // by this call. Bitmaps come in bitmap_index order, and rows whose bitmap_file is not
            // a byte array are skipped.
            foreach (DataRow dataRow in (InternalDataCollectionBase) this.DB.CentralDbSelectDataTable(string.Format("SELECT bitmap_file \r\n              FROM shared_printers\r\n              JOIN shared_printer_bitmaps ON (shared_printers.id = shared_printer_bitmaps.shared_printer_id)\r\n              JOIN bitmaps ON (shared_printer_bitmaps.bitmap_id = bitmaps.id)\r\n              WHERE shared_printer_bitmaps.shared_printer_id = {0}\r\n              AND update_bitmaps = 2\r\n              AND update_timestamp = {1}\r\n              ORDER BY bitmap_index", extraPrinter.ID, str)).Rows)
            {
              if (dataRow["bitmap_file"] is byte[] numArray)
                bitmapList.Add(new Bitmap(new MemoryStream(numArray)));
            }
            // update_bitmaps is set back to 0 only when the store event reports success, so a
            // failed printer stays pending and can be claimed again after ten minutes.
            if (Convert.ToBoolean(this.CoordinEvent(BLogic.BLogicEvents.StoreSharedPrinterBitmaps, extraPrinter, bitmapList.ToArray())))
              this.DB.CentralDbExecuteNonQuery(string.Format("UPDATE shared_printers SET update_bitmaps = 0 WHERE id = {0}", extraPrinter.ID));
          }
        }
      }
      catch (Exception ex)
      {
        Trace.LogException(ex);
      }
      finally
      {
        this.WarningClose(false);
      }
    }

    /// <summary>
    /// Reads file_crc from the local bitmaps table; DataAvailable and SendPrinterBitmaps both use
    /// it to build the '(id,crc);' list.
    /// </summary>
    private int getBitmapCRC(int bitmapID)
    {
      return SafeConvert.ToInt32(this.DB.ExecuteScalar(string.Format("SELECT file_crc FROM bitmaps WHERE id = {0}", bitmapID)));
    }

    /// <summary>
    /// Loads the till's printer bitmaps from the local database and passes them to the printer
    /// through the StorePrinterBitmaps event. Only when that succeeds is the sent list written to
    /// the counters, which DataAvailable compares against to skip an unchanged set.
    /// </summary>
    public void SendPrinterBitmaps()
    {
      this.WarningInformation(Trl.T("Sending printer bitmaps"));
      List<Bitmap> bitmapList = new List<Bitmap>();
      string bitmapIdList = "";
      string bitmapCrcList = "";
      foreach (DbTillPrinterBitmap printerBitmap in this.DB.TillPrinterBitmaps)
      {
        bitmapIdList = bitmapIdList + printerBitmap.BitmapID.ToString() + ";";
        int bitmapCrc = this.getBitmapCRC(printerBitmap.BitmapID);
        bitmapCrcList = bitmapCrcList + "(" + printerBitmap.BitmapID.ToString() + "," + bitmapCrc.ToString() + ");";
        string sqlQuerry = string.Format("SELECT bitmap_file FROM bitmaps WHERE id = {0}", printerBitmap.BitmapID);
        // A bitmap without byte data is left out of the array but still appears in both lists.
        if (this.DB.ExecuteScalar(sqlQuerry) is byte[] numArray)
          bitmapList.Add(new Bitmap(new MemoryStream(numArray)));
      }
      Bitmap[] array = bitmapList.ToArray();
      if (Convert.ToBoolean(this.CoordinEvent(BLogic.BLogicEvents.StorePrinterBitmaps, array, null)))
      {
        // The CRC list is empty only when the till has no bitmaps; in that case the id list, which
        // is also empty, is stored.
        if (string.IsNullOrWhiteSpace(bitmapCrcList))
          this.DB.Counters.PrinterBitmapsList = bitmapIdList;
        else
          this.DB.Counters.PrinterBitmapsList = bitmapCrcList;
      }
      this.WarningClose(false);
    }

    /// <summary>
    /// Creates or configures the peer message processor and starts it when it can. The caller's
    /// synchronizeAllTables is overridden to true when the processor is new or has port 0, so those
    /// starts always do a full sync.
    /// </summary>
    public void InitMessageServiceProcessor(bool synchronizeAllTables)
    {
      if (this.MSP == null)
      {
        synchronizeAllTables = true;
        this.MSP = new MessageServiceProcessor(this);
        this.MSP.ProcessMessageReceived += new EventHandler<MessageServiceProcessor.MessageProcessorEventArgs>(this.MSP_ProcessMessageReceived);
        this.MSP.NodeRegistrationHandler += new RegistrationMessageNotification(this.MSP_RegisterNode);
      }
      else if (this.MSP.NetworkPort == 0)
      {
        synchronizeAllTables = true;
        // Port 0 means the processor exists but has not been set up, so the port, broadcast
        // address, broadcast interval and node type are applied here.
        this.MSP.NetworkPort = this.MspNetworkPort;
        this.MSP.BroadcastIpAddress = this.MspBroadcastAddress;
        this.MSP.RegistrationBroadcastInterval = this.MspRegistrationBroadcastInterval;
        this.MSP.NodeType = this.NodeType;
      }
      // Local hall IDs are refreshed on every call, even when the processor does not start.
      DbHall[] halls = this.DB.GetHalls();
      int[] numArray = new int[halls.Length];
      for (int index = 0; index < halls.Length; ++index)
        numArray[index] = halls[index].ID;
      this.MSP.LocalHallIDs = numArray;
      // A port still at zero or below leaves the processor idle.
      if (this.MSP.NetworkPort <= 0)
        return;
      if (this.DB.Shop.P2PProtocolType == P2PProtocolType.Automatic || this.DB.Shop.P2PProtocolType == P2PProtocolType.Static)
        this.MSP.InitStaticAddresses();
      // No start when the processor is already running, when DB.MSPStopped is set or when P2P is
      // forced offline.
      if (this.MSP.Started || this.DB.MSPStopped || this.P2PM.ForceP2POffline)
        return;
      this.DB.ExecuteEventDrivenTillTasks(DbEventDrivenTillTask.TillEvent.BeforeActivatingP2P, ref this.CurrentTransaction);
      // Event-driven till tasks run before activation. A failed start sets MSPStopped, which makes
      // the check above skip later calls while it stays set.
      this.DB.MSPStopped = !this.MSP.Start(synchronizeAllTables);
    }

    /// <summary>
    /// The short overloads forward forceNoShowTables as false and an empty caller name; the full
    /// overload replaces an empty name with a placeholder for the trace.
    /// </summary>
    public void InitTransaction(bool login, bool cancel, bool makeDailyClosingCheck)
    {
      this.InitTransaction(login, cancel, makeDailyClosingCheck, false, "");
    }

    public void InitTransaction(
      bool login,
      bool cancel,
      bool makeDailyClosingCheck,
      string methodCaller)
    {
      this.InitTransaction(login, cancel, makeDailyClosingCheck, false, methodCaller);
    }

    public void InitTransaction(
      bool login,
      bool cancel,
      bool makeDailyClosingCheck,
      bool forceNoShowTables)
    {
      this.InitTransaction(login, cancel, makeDailyClosingCheck, forceNoShowTables, "");
    }

    /// <summary>
    /// Shows a message only when transaction signing is required, and a missing client record
    /// counts as NotRegistered. Statuses other than NotRegistered and Registration show nothing.
    /// </summary>
    private void ShowSecurityWarnings()
    {
      if (!this.DB.TransactionSigningRequired)
        return;
      DbSSClient dbSsClient = this.DB.GetSSClient() ?? new DbSSClient()
      {
        SecurityStatus = DbSSClient.SecurityStatuses.NotRegistered
      };
      switch (dbSsClient.SecurityStatus)
      {
        case DbSSClient.SecurityStatuses.NotRegistered:
          this.MsgError(Trl.T("Transaction signing is required, and this till has not been registered.\r\nTransactions will not enter into database."));
          break;
        case DbSSClient.SecurityStatuses.Registration:
          // In Registration, a limit date on or before today's date gives the warning that names
          // the limit; no limit, or a later one, gives the error.
          if (dbSsClient.SecurityRegistrationLimit.HasValue && dbSsClient.SecurityRegistrationLimit.Value <= this.SystemTime.Date)
          {
            this.MsgWarning(Trl.T("Transaction signing is required, and the registration procedure has to be performed on this till.\r\nTransactions still will be accepted until {0:d}", dbSsClient.SecurityRegistrationLimit.Value));
            break;
          }
          this.MsgError(Trl.T("Transaction signing is required, and the registration procedure has to be performed on this till.\r\nTransactions will not enter into database."));
          break;
      }
    }

    /// <summary>
    /// Ends the current transaction and prepares the next. On login, an interrupted split or dumped
    /// transaction is resumed. On a call that is neither login nor cancel, the pending multi-split
    /// is saved. On cancel, the dumps are discarded. methodCaller is traced, and its values
    /// 'ProcessSuspendTable 2' and 'CancelTransaction' also pick the multi-split path.
    /// </summary>
    public void InitTransaction(
      bool login,
      bool cancel,
      bool makeDailyClosingCheck,
      bool forceNoShowTables,
      string methodCaller)
    {
      try
      {
        // The flag is cleared again in finally, so early returns and exceptions cannot leave it
        // set.
        this._isInitTransactionInProgress = true;
        bool customerDisplaySetFree = false;
        if (string.IsNullOrWhiteSpace(methodCaller))
          methodCaller = "Method caller not specified";
        this.keyPressedAfterTransInit = false;
        Trace.Trc("\n____________________________________________________________\n");
        Trace.Trc("InitTransaction({0},{1},{2},{3}) called by '{4}'", login, cancel, makeDailyClosingCheck, forceNoShowTables, methodCaller);
        this.forcedBillTemplateID = 0;
        this.forcedReceiptTemplateID = 0;
        this.showCoursesState = BLogic.ShowIndicatorsStates.Default;
        this.showSeatsState = BLogic.ShowIndicatorsStates.Default;
        this.showCoursesList = this.DB.Till?.CourseDisplayModeActive ?? false;
        this.showSeatsList = this.DB.Till?.SeatsDisplayModeActive ?? false;
        // Permissions that were raised only for a single transaction are dropped here.
        if (this.resetPermissionType == BLogic.ResetPermissionTypes.NextTransaction)
          this.ResetPermissions();
        // A till without a local article database clears the article and price caches for each
        // transaction; a null Till skips this.
        if (this.DB.Till?.LocalDbArt == false)
        {
          this.DB.DbCache.CacheArticlesByCode.Clear();
          this.DB.DbCache.CacheArticlePrices.Clear();
        }
        if (!login && !cancel)
          this.CoordinEvent(BLogic.BLogicEvents.DiscardingOldTransaction, null, null);
        this.ClearStatusVariables(this.CurrentTransaction, true);
        if (this.MSP != null)
        {
          // The UDP listening list is cleared under its own lock, as the message processor also
          // uses it.
          lock (this.MSP.tillInUDPListening)
            this.MSP.tillInUDPListening.Clear();
          this.MSP.RefreshPreferredServer();
        }
        if (login || cancel)
          this.EjectCard();
        bool dumpRestored = false;
        // On login, an interrupted multi-split comes before a dumped transaction. A successful
        // resume sets login to false, so the rest of the method treats the work as a continuing
        // sale: no suspended-operator lookup, no TillOpened display, and the table form may open.
        if (login)
        {
          if (MultiSplitManager.IsMultiSplitManagerToBeDeserialized(this))
          {
            this.MsgWarning(Trl.T("A split operation was not completed. Resuming from interruption point"));
            try
            {
              MultiSplitManager.DeserializeMultiSplitManager(this);
              login = false;
            }
            catch (Exception ex)
            {
              this.MsgError(Trl.T("Unable to resume split. Split operation is lost"));
              MultiSplitManager.CleanSuspendedMultiSplit(this);
            }
            // The dump is cleaned after a multi-split resume whether or not the resume worked, so
            // only the split state is resumed.
            this.CleanDumpTransaction();
            Trace.TrcFull("InitTransaction method => CLEAN dump transaction when login.");
          }
          else if (this.IsDumpTransactionToBeDeserialized())
          {
            this.MsgWarning(Trl.T("A transaction in progress was not completed. Resuming from interruption point"));
            try
            {
              this.SetCustomerLanguage(Trl.GetSystemLanguage(), this.CurrentTransaction);
              IResult<Transaction> result = this.RestoreDumpTransaction();
              // dumpRestored stops the restored transaction from being nulled in the branch further
              // below.
              dumpRestored = result.IsSuccessful;
              // A failed restore keeps the current transaction, and login stays true unless a
              // non-null transaction came back.
              this.CurrentTransaction = !result.IsSuccessful ? this.CurrentTransaction : result.ResultObject;
              if (result.IsSuccessful && this.CurrentTransaction != null)
              {
                this.UpdateDisplays(display => display.Total(this.CurrentTransaction));
                login = false;
              }
            }
            catch (Exception ex)
            {
              this.MsgError(Trl.T("Unable to resume transaction. Transaction is lost"));
              this.CleanDumpTransaction();
            }
          }
        }
        else if (!cancel)
        {
          // Any other call saves the pending multi-split so that a later login can resume it; unit
          // test runs skip this.
          if (!this.DBM.UnitTestRunning)
            MultiSplitManager.SerializeCurrentMultiSplitManager(this);
        }
        else
        {
          this.CleanDumpTransaction();
          Trace.TrcFull("InitTransaction method => CLEAN dump transaction when no login or cancel transactions are performed.");
          MultiSplitManager.CleanSuspendedMultiSplit(this);
        }
        this.CleanOthersDumpTransactions();
        Trace.TrcFull("InitTransaction method => CLEAN OTHERS dump transactions.");
        bool refreshSplitInfoCalled = false;
        bool show = true;
        // With SuspendOperator set, login retrieves the operator's suspended transaction and
        // recalculates its promotions. One suspended in training mode is dropped with a warning,
        // and an exception also leaves no transaction.
        if (login && this.DB.Till.SuspendOperator && this.CurrentOperator != null)
        {
          try
          {
            this.CurrentTransaction = this.DBM.Suspensions.RetrieveOperator(this.CurrentOperator.ID, false);
            if (this.CurrentTransaction != null)
            {
              this.PRM.CalculatePromotions(CurrentTransaction);
              if (this.CurrentTransaction.Training)
              {
                this.MsgWarning(Trl.T("You cannot retrieve a transaction suspended in training mode\n if you are not in training mode\nSuspended transaction will be deleted"));
                this.CurrentTransaction = null;
              }
            }
            // The result, even when it is null, is dumped at once so that a later login can
            // restore it.
            if (this.DB.Till.DumpTransaction)
            {
              this.DumpTransaction(this.CurrentTransaction);
              Trace.TrcFull("InitTransaction method => Dump current transaction when login, operator is suspended and currentOperator is not null.");
            }
          }
          catch (Exception ex)
          {
            Trace.LogException(ex);
            this.CurrentTransaction = null;
          }
        }
        else if (this.MSM != null && this.MSM.Transactions.Count > 0 || this.MSM != null && this.MSM.Transactions.Count == 0 && (methodCaller == "ProcessSuspendTable 2" || methodCaller == "CancelTransaction"))
        {
          if (!this.ClosingTransaction || this.ClosingTransaction && !this.MSM.Transactions.Values.Any<Transaction>(t => t.GetHasSaleItemsDefined(this)))
            customerDisplaySetFree = this.ProcessNextMultiSplitTransaction(cancel, ref refreshSplitInfoCalled, ref this.CurrentTransaction);
        }
        else if (!dumpRestored)
          this.CurrentTransaction = null;
        // Every path that left no transaction ends here with a new one that takes the next item ID
        // from the counters.
        if (this.CurrentTransaction == null)
          this.CurrentTransaction = new Transaction(this.DB.Counters.GetNextTransItemID(), this.DB.Till.ID, this.CurrentOperator, this.DB.Till.ID, this);
        this.SetCustomerLanguage(Trl.GetSystemLanguage(), this.CurrentTransaction);
        if (!refreshSplitInfoCalled)
          this.CoordinEvent(BLogic.BLogicEvents.RefreshSplitDivideInfo, null, null);
        int convertedLayerNumber = this.DB.GetConvertedLayerNumber();
        // After a move to the next split transaction, the display shows its total and layer 0 is
        // selected. Otherwise, in ToWeekday mode with a nonzero converted layer, a negative value
        // picks the weekday layer with Sunday mapped from 0 to 7, so Monday is 1 and Sunday 7, and
        // a positive value picks that layer. All other cases reuse the coordinator's layer, and
        // only the last two clear the layer history.
        if (customerDisplaySetFree)
        {
          this.UpdateDisplays(display => display.Total(this.CurrentTransaction));
          this.ProcessLayerKey(0, false);
        }
        else if (convertedLayerNumber != 0 && this.DB.Till.DefaultLayerReturn == DbTill.DefaultLayerReturnModes.ToWeekday)
        {
          if (convertedLayerNumber < 0)
          {
            int dayOfWeek = (int) this.BookkeepingDate.DayOfWeek;
            if (dayOfWeek == 0)
              dayOfWeek = 7;
            this.ProcessLayerKey(dayOfWeek);
          }
          else
            this.ProcessLayerKey(convertedLayerNumber);
          this.layerHistory.Clear();
        }
        else
        {
          this.ProcessLayerKey(this.Services.CoordinatorInterop.LayerNum);
          this.layerHistory.Clear();
        }
        if (this.DB.Till.DefaultLayerReturn == DbTill.DefaultLayerReturnModes.ToWeekday)
          this.CoordinEvent(BLogic.BLogicEvents.ResetAbcAreas, null, null);
        this.RefreshTransactionItems(false);
        if (show && (login || cancel))
          this.UpdateDisplays(display => display.TillOpened(this.DB.Till));
        // When the local configuration must reload, it may replace the transaction. If no data is
        // defined afterwards, the method returns and skips the notification and the closing
        // checks, while finally still runs the table selection.
        if (this.DBM.LocalDbToRefresh)
        {
          this.DB.LoadConfiguration(ref this.CurrentTransaction);
          if (this.CurrentTransaction == null || !this.CurrentTransaction.HasDataDefined)
            return;
        }
        this.CoordinEvent(BLogic.BLogicEvents.NewTransactionInitialized, null, null);
        // CheckForcedTillClosing may set forceNoShowTables, so that no table form opens over a
        // forced closing.
        if (makeDailyClosingCheck)
          this.CheckForcedTillClosing(ref forceNoShowTables);
        // Queued forced closings run only on non-login calls with no multi-split. The list is
        // emptied and the operator logged out, which ends the method.
        if (!login && this.MSM == null && this.ClosingsToBeForced != null && this.ClosingsToBeForced.Count > 0)
        {
          foreach (int closingsToBeForced in this.ClosingsToBeForced)
            this.ForceClosingByClosingID(closingsToBeForced);
          this.ClosingsToBeForced.Clear();
          this.OperatorLogout();
          return;
        }
        else if (this.LogoutAfterInittransaction)
        {
          this.LogoutAfterInittransaction = false;
          if (!login)
          {
            this.OperatorLogout();
            return;
          }
        }
        // The flag is cleared before the plugin hook, so AfterInitTransaction sees the
        // initialisation as finished.
        this._isInitTransactionInProgress = false;
        this.PM.AfterInitTransaction();
        SupplementsManager.SetSuspendingAfterInitTransaction(this.CurrentTransaction);
        // The remaining setup runs only for a transaction with no data. A pending background card
        // authorization takes its place, and a requested shutdown happens only if the transaction
        // still has no data. Otherwise the transaction gets the bookkeeping date, an end-of-day
        // counter reset check and its progressive total.
        if (this.CurrentTransaction != null && !this.CurrentTransaction.HasDataDefined)
        {
          Transaction authorization = this.CCM.GetBackgroundAuthorization(false);
          if (authorization != null)
          {
            this.CurrentTransaction = authorization;
            this.RefreshTransactionItems(false);
            this.MsgWarning(Trl.T("Background authorization transaction just resumed."));
          }
          if (this.appToShutdown && !this.CurrentTransaction.HasDataDefined)
          {
            this.appToShutdown = false;
            Trace.Trc("Application has to be shutdown");
            this.TerminateProgram(BLogic.BLogicEvents.CloseApp);
            return;
          }
          this.ShowSecurityWarnings();
          this.CurrentTransaction.BookkeepingDate = this.BookkeepingDate;
          this.MC.ResetCountersOnEndOfDayPrimaryShift(this, this.CurrentTransaction.BookkeepingDate);
          this.CurrentTransaction.ProgressiveAmount = this.GetProgressiveTotalAmount();
        }
        if (login || cancel)
          this.DiscardedBarcodes.Clear();
        this.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable, null);
        Trace.Trc("End InitTransaction");
        Trace.Trc("\n____________________________________________________________\n");
        this.Services.PluginEventManager.ClearInvokeDelegateCalled();
      }
      finally
      {
        // finally runs on every exit, including early returns and exceptions: windows refresh
        // unless a transaction is closing, and the table form may open.
        this._isInitTransactionInProgress = false;
        if (!this.ClosingTransaction)
          this.CoordinEvent(BLogic.BLogicEvents.RefreshWindows, null, null);
        this.SelectTableAfterInitTransaction(login, forceNoShowTables);
      }
    }

    /// <summary>
    /// The table form opens only when the till uses it, this is not a login, the caller did not
    /// suppress it, the till is not in the total state and no multi-split is in pay mode.
    /// </summary>
    private void SelectTableAfterInitTransaction(bool login, bool forceNoShowTables)
    {
      if (!this.DB.Till.ShowTablesForm || login || (forceNoShowTables || this.InTotalState) || this.MSM != null && this.MSM.MultiSplitMode == MultiSplitModes.Pay)
        return;
      this.SelectTableFromScreen(false, false);
    }

    /// <summary>
    /// Starts the progressive amount at zero when the stored amount belongs to a bookkeeping date
    /// before the primary shift opened; otherwise it continues from the stored amount, which is
    /// also used when there is no primary shift.
    /// </summary>
    private decimal GetProgressiveTotalAmount() => this.PrimaryShift != null && this.DB.Counters.LastBookkeepingDate < this.PrimaryShift.OpeningDate.Date ? Decimal.Zero : this.DB.Counters.LastProgressiveAmount;

    /// <summary>
    /// Loads the next multi-split transaction into transaction and returns true when one was
    /// loaded, which makes InitTransaction show its total and select layer 0. Each loaded
    /// transaction either has full promotion calculation switched on, or has its promotions
    /// rechecked and its total recomputed.
    /// </summary>
    private bool ProcessNextMultiSplitTransaction(
      bool cancel,
      ref bool refreshSplitInfoCalled,
      ref Transaction transaction)
    {
      if (this.MSM == null)
        return false;
      // In divide-into mode, cancel restores the original transaction and ends the split. Without
      // cancel, the next destination transaction is loaded with its items joined. An empty queue
      // returns false and keeps the split manager.
      if (this.MSM.DivideIntoInProgress)
      {
        if (cancel)
        {
          transaction = this.MSM.OriginalTransaction;
          if (!transaction.CalculateAllPromotions)
          {
            transaction.SetCalculateAllPromotions(this, true);
          }
          else
          {
            this.PRM.CheckPromotionsToRecalculate(transaction, false);
            transaction.CalculateTransTotal(this);
          }
          this.MSM = null;
          return false;
        }
        if (this.MSM.Transactions.Count <= 0)
          return false;
        transaction = this.JoinTransactionItems(this.MSM.GetNextDestinationTransaction(), true, false);
        if (!transaction.CalculateAllPromotions)
        {
          transaction.SetCalculateAllPromotions(this, true);
        }
        else
        {
          this.PRM.CheckPromotionsToRecalculate(transaction, false);
          transaction.CalculateTransTotal(this);
        }
        this.CoordinEvent(BLogic.BLogicEvents.RefreshSplitDivideInfo, null, null);
        refreshSplitInfoCalled = true;
        return true;
      }
      // Cancelling a normal split first tries SaveTransactions(0). If that fails, every remaining
      // destination transaction is merged back into the current one; if it works, the split ends
      // and the table is suspended.
      if (cancel)
      {
        if (!this.MSM.SaveTransactions(0))
        {
          Transaction destinationTransaction;
          while ((destinationTransaction = this.MSM.GetNextDestinationTransaction()) != null)
            this.DBM.Suspensions.MergeTransactions(ref transaction, destinationTransaction, false);
          this.MSM = null;
          this.RefreshTransactionItems(false);
          return false;
        }
        this.MSM = null;
        this.ProcessSuspendTable(false, false);
        this.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, true, null);
        return false;
      }
      Transaction nextDestinationTransaction = this.MSM.GetNextDestinationTransaction();
      if (nextDestinationTransaction != null)
      {
        // The first customer of the next split transaction gets its subsidy applied with argument
        // 1, and supplements are attached back to their parent articles before the transaction
        // becomes current.
        if (nextDestinationTransaction.GetTransactionItems<TransCustomer>(true, null).Count > 0)
          nextDestinationTransaction.GetTransactionItems<TransCustomer>(true, null).First<TransCustomer>().ApplySubsidy(this, 1, false, null);
        SupplementsManager.AddArticleSupplementsToParentArticles(ref nextDestinationTransaction);
        transaction = nextDestinationTransaction;
        if (!transaction.CalculateAllPromotions)
        {
          transaction.SetCalculateAllPromotions(this, true);
        }
        else
        {
          this.PRM.CheckPromotionsToRecalculate(transaction, false);
          transaction.CalculateTransTotal(this);
        }
        this.CoordinEvent(BLogic.BLogicEvents.RefreshSplitDivideInfo, null, null);
        return true;
      }
      // With no destination transaction left, the split ends, and the null transaction makes
      // InitTransaction create a new one.
      this.MSM = null;
      transaction = null;
      return false;
    }

    /// <summary>
    /// Applies the 24-hour closing rule to ByTill24Hours shifts and returns true when a closing is
    /// in progress or was just queued. The deadline is the bookkeeping date plus one day plus the
    /// shop's end-of-day offset in days. The alert starts Alert24HoursClosing minutes before it,
    /// and forcing starts Force24HoursClosing minutes after it. A midnight bookkeeping date with
    /// offset 0.25, alert 60 and force 120 gives alerts from 05:00 the next day, the deadline at
    /// 06:00 and forcing after 08:00.
    /// </summary>
    public bool CheckForcedTillClosing(ref bool forceNoShowTables)
    {
      bool flag = false;
      if (this.PrimaryShift != null && this.PrimaryShift.Type == DbShift.ClosingType.ByTill24Hours)
      {
        if (this.IsCloseShiftInProgress)
          return true;
        DateTime closingDeadline = this.BookkeepingDate.AddDays(1.0 + this.DB.Shop.EndOfDayOffset);
        DateTime alertTime = closingDeadline.AddMinutes(-this.DB.Shop.Alert24HoursClosing);
        DateTime forcedClosingTime = closingDeadline.AddMinutes(DB.Shop.Force24HoursClosing);
        // Past the forced time the closing is queued and tables are suppressed, unless background
        // authorizations are present; in that case the next branch keeps showing the warning
        // instead.
        if (this.SystemTime > forcedClosingTime && !this.CCM.BackgroundAuthorizationsPresent)
        {
          forceNoShowTables = true;
          this.EnqueueTillClosing();
          flag = true;
        }
        else if (this.SystemTime > closingDeadline)
        {
          this.MsgWarning(Trl.T("This cash register must be closed as soon as possible!"), 60);
        }
        else
        {
          if (!(this.SystemTime > alertTime))
            return flag;
          // In the alert window, the warning appears only when the counter drops to zero or below,
          // then the counter resets to 3, so after the first warning it shows on every third
          // check.
          --this.shiftCloseMessageCounter;
          if (this.shiftCloseMessageCounter > 0)
            return flag;
          this.MsgWarning(Trl.T("This cash register must be closed within {0} hour", closingDeadline.ToString("t", Trl.LocalFormat)), 60);
          this.shiftCloseMessageCounter = 3;
        }
      }
      return flag;
    }

    /// <summary>
    /// Drops supervisor overrides and merged permissions and sets the reset to happen at the next
    /// transaction. It does nothing while a multi-split is active, and suspended tables are
    /// refreshed only when a supervisor was set.
    /// </summary>
    public void ResetPermissions()
    {
      if (this.MSM != null)
        return;
      if (this.permissionsSupervisor != null)
      {
        this.permissionsSupervisor = null;
        this.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, true, null);
      }
      this.operatorLevelOverride = 0;
      this.mergeOperatorPermissions = false;
      this.resetPermissionType = BLogic.ResetPermissionTypes.NextTransaction;
      this.CoordinEvent(BLogic.BLogicEvents.RefreshWindows, null, null);
    }

    /// <summary>
    /// The pending flag lets only one close request be queued at a time; calls made while it is set
    /// are traced and skipped.
    /// </summary>
    private void EnqueueTillClosing()
    {
      if (!this.isSyncCloseTillPending)
      {
        this.isSyncCloseTillPending = true;
        ThreadPool.QueueUserWorkItem(new WaitCallback(this.CloseTillNow));
      }
      else
        Trace.Trc("Till close already pending; enqueue operation skipped");
    }

    /// <summary>
    /// Runs on a thread-pool thread and hands the closing back through the InvokeMethod event, so
    /// CloseTillNowSync runs on the thread that handles CoordinEvent, with the current transaction
    /// passed by ref.
    /// </summary>
    private void CloseTillNow(object state) => this.CoordinEvent(BLogic.BLogicEvents.InvokeMethod, (BLogic.SimpleMethodDelegate)(() => this.CloseTillNowSync(ref this.CurrentTransaction)), new object[0]);
  }
}
