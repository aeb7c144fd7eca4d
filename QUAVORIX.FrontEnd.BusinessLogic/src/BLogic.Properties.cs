/*
 * Holds part of the till's business logic object: the chain of transaction-delete overloads, the
 * license check that warns or blocks the till, the promotion legend and marker data written for
 * each printed article or menu line, and many properties that forward to manager services or cache
 * till settings. Both constructors end in CreateManagers, so the local database and the
 * per-instance managers exist before anything else in the instance is used; the promotion manager
 * and the manual-weight flag are built lazily on first read. Coordinator events, displays and
 * messaging are reached through the injected services or the instance's own managers, and Dispose
 * tears down the database and clears them.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Threading;
using System.Reflection;
using System.Diagnostics;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Extensions;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;
using System.Linq;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.PrepaymentManager;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
  public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, Adapters.Repositories.IVersionRepository
  {
    /// <summary>
    /// The first of four overloads that fill in defaults and pass down to the last one:
    /// forceSingleShop is false unless given, and numSearchDays comes from
    /// DB.SystemParameters.TransactionDays unless given.
    /// </summary>
    public Transaction DeleteTransaction(DateTime searchSolarDate, int transNum, int deleteOperatorId, DateTime deleteTimeStamp, DateTime transDate, TransactionResumeData.DeleteTypes deleteType, bool interactive, bool externalRequest, int splitNum, int tillID, string shopCode)
    {
      return DeleteTransaction(searchSolarDate, transNum, deleteOperatorId, deleteTimeStamp, transDate, deleteType, interactive, externalRequest, splitNum, tillID, shopCode, false);
    }

    /// <summary>
    /// Differs from the next overload only in the type of its last argument, so a bool picks this
    /// one and an int picks the numSearchDays one.
    /// </summary>
    public Transaction DeleteTransaction(DateTime searchSolarDate, int transNum, int deleteOperatorId, DateTime deleteTimeStamp, DateTime transDate, TransactionResumeData.DeleteTypes deleteType, bool interactive, bool externalRequest, int splitNum, int tillID, string shopCode, bool forceSingleShop)
    {
      return DeleteTransaction(searchSolarDate, transNum, deleteOperatorId, deleteTimeStamp, transDate, deleteType, interactive, externalRequest, splitNum, tillID, shopCode, DB.SystemParameters.TransactionDays, forceSingleShop);
    }

    public Transaction DeleteTransaction(DateTime searchSolarDate, int transNum, int deleteOperatorId, DateTime deleteTimeStamp, DateTime transDate, TransactionResumeData.DeleteTypes deleteType, bool interactive, bool externalRequest, int splitNum, int tillID, string shopCode, int numSearchDays)
    {
      return DeleteTransaction(searchSolarDate, transNum, deleteOperatorId, deleteTimeStamp, transDate, deleteType, interactive, externalRequest, splitNum, tillID, shopCode, numSearchDays, false);
    }

    /// <summary>
    /// Does no work here; it passes this instance and every argument to DeleteResumeManager, which
    /// returns the resulting transaction.
    /// </summary>
    public Transaction DeleteTransaction(DateTime searchSolarDate, int transNum, int deleteOperatorId, DateTime deleteTimeStamp, DateTime transDate, TransactionResumeData.DeleteTypes deleteType, bool interactive, bool externalRequest, int splitNum, int tillID, string shopCode, int numSearchDays, bool forceSingleShop)
    {
      return QUAVORIX.FrontEnd.BusinessLogic.DeleteResumeTransaction.DeleteResumeManager.DeleteTransaction(this, searchSolarDate, transNum, deleteOperatorId, deleteTimeStamp, transDate, deleteType, interactive, externalRequest, splitNum, tillID, shopCode, numSearchDays, forceSingleShop);
    }

    /// <summary>
    /// Set when the instance is created, so the first expiry reminder in the grace period waits a
    /// full throttle interval instead of showing at once.
    /// </summary>
    private DateTime lastcheck = DateTime.Now;

    /// <summary>
    /// Reads the license state from the local database on each call and reacts only to results 1,
    /// 18, 2 and 999; any other result does nothing.
    /// </summary>
    private void CheckLicense()
    {
      int licresult = DB.GetLicenseValidityResult();

      switch (licresult)
      {
        // Results 1 and 18 share the timing logic and differ only in the text: 1 gets the expiry
        // message, 18 the disabled one.
        case 1:
        case 18:
          {
            DateTime lic = DB.GetLicenseExpiration();
            // Whole days since the expiration date, truncated by the int cast. Up to 15 days this
            // only nags, and the nag comes more often as the limit nears; past 15 days every call
            // blocks the till.
            int days = (int)(DateTime.Now - lic).TotalDays; if (days <= 15)
            {
              // Throttle in minutes is (15 - days) * 10: 5 days past expiry gives 10, so a message
              // every 100 minutes at most; at 15 days it is 0, so every call shows it. A future
              // expiration gives negative days and an even longer interval.
              days = 15 - days;
              if (lastcheck < DateTime.Now.AddMinutes(-days * 10))
              {
                lastcheck = DateTime.Now;
                string msg = licresult == 1 ? Trl.T("The License has expired, please contact the support and update it.") : Trl.T("The License HAS BEEN DISABLED, please contact the support.");
                MsgError(msg, int.MaxValue);
              }
            }
            else
            {
              days = days - 15;
              // Integer formula for the block length in seconds, capped at 30: 20 days past expiry
              // gives days = 5 and 25 / 5 = 5 seconds; 30 days gives 15 and 225 / 5 = 45, which is
              // capped to 30.
              int pause = Math.Min(30, days * days / 5);
              string msg = licresult == 1 ? Trl.T("The License has expired, please contact the support and update it.\nThe till will be blocked for {0} seconds.", pause) : Trl.T("The License HAS BEEN DISABLED, please contact the support.\nThe till will be blocked for {0} seconds.", pause);
              MsgError(msg, int.MaxValue);
              msg = licresult == 1 ? Trl.T("License expired, till blocked") : Trl.T("License DISABLED, till blocked");
              WarningError(msg);
              // Sleeps on the calling thread while the warning is shown, so the till cannot be
              // used until the sleep ends and WarningClose runs.
              System.Threading.Thread.Sleep(pause * 1000);
              WarningClose(false);
            }
          }
          break;

        case 2:
          {
            MsgError(Trl.T("The License is not valid, please contact the support and update it.\nThe till will be blocked for {0} seconds.", 30), int.MaxValue);
            WarningError("License not valid, till blocked");
            // Blocks the calling thread in the same way as the expired branch, between showing the
            // warning and closing it.
            System.Threading.Thread.Sleep(10000);
            WarningClose(false);
          }
          break;

        case 999:
          {
            // Shows this warning once per instance; the flag is never cleared here, so later calls
            // stay silent.
            if (!temporaryLicenseMessageDisplayed)
            {
              MsgWarning(Trl.T("The license is currently not valid and a temporary license is in use.\nPlease check the license status using QUAVORIX.Admin."), int.MaxValue);
              temporaryLicenseMessageDisplayed = true;
            }
          }
          break;
      }
    }

    /// <summary>
    /// Writes the promotion data for one article or menu line into the printer XML. Both out lists
    /// are always created, so callers get empty lists rather than null, even on the early return.
    /// </summary>
    internal static void AddPrinterPromoLegend(BLogic bl, TransItem item, XmlStringWriter writer, out List<TransPromotion> promotionMarkersStartToPrint, out List<TransPromotion> promotionMarkersEndToPrint)
    {
      promotionMarkersStartToPrint = new List<TransPromotion>();
      promotionMarkersEndToPrint = new List<TransPromotion>();
      // Only articles and menus carry DiscountValues and PromotionValues, which the rest of the
      // method reads; any other item type is rejected with an exception.
      if (item.ItemType != TransItem.ItemTypes.TransArticle && item.ItemType != TransItem.ItemTypes.TransMenu) {
        throw new ApplicationException(string.Format("AddPrinterPromoLegend does not support items of type {0}", item.ItemType));
      }
      if (item.OwnerTransaction == null) {
        return;
      }

      // Lines owned by a promotion write nothing, so they get no legend or promotion-ids elements
      // of their own.
      if (item.Owner.ItemType != TransItem.ItemTypes.TransPromotion) {
        var legend = "";
        var t = item.OwnerTransaction;
        var parentPromotionIds = new List<long>();

        List<DiscountValue> dvs;
        List<PromotionValue> pvs;
        ArticleCausalData articleCausal;

        if (item.ItemType == TransItem.ItemTypes.TransArticle) {
          var ta = (TransArticle)item;
          dvs = ta.DiscountValues;
          pvs = ta.PromotionValues;
          articleCausal = ta.ArticleCausal;
        } else {
          var tm = (TransMenu)item;
          dvs = tm.DiscountValues;
          pvs = tm.PromotionValues;
          articleCausal = tm.ArticleCausal;
        }

        // Discounts come first. A promotion with a legend character adds that character once to
        // the legend string. A promotion without one is printed as a marker in its place and
        // remembered by ID, so the promotion-values pass below skips it.
        foreach (var dv in dvs) {
          var promotion = t.GetItem<TransPromotion>(dv.TransPromotionItemID);
          if (promotion != null) {
            if (promotion.LegendChar != null) {
              if (!legend.Contains(promotion.LegendChar)) {
                legend += promotion.LegendChar;
              }
            } else {
              // Only promotions without a legend character are recorded here; a promotion with a
              // legend can still be printed, or have its ID added, in the next loop.
              if (!parentPromotionIds.Contains(promotion.ID)) {
                parentPromotionIds.Add(promotion.ID);
                promotion.SerializeToPrinter(bl, writer);
              }
            }
          }
        }

        foreach (var pv in pvs) {
          var transPromotion = t.GetItem<TransPromotion>(pv.TransPromotionItemID);
          // Skips promotions already handled by the discount pass. Every other promotion found is
          // added to parentPromotionIds at the end of this block, whether or not it printed
          // anything.
          if (transPromotion != null && parentPromotionIds.IndexOf(transPromotion.ID) <= -1) {
            //add parent promotion markers
            if (transPromotion.LegendChar == null && ((pv.Amount.HasValue && pv.Amount.Value != 0) || articleCausal != null)) {
              transPromotion.SerializeToPrinter(bl, writer);
            }

            //fill legend and parent promotions list
            if (transPromotion.LegendChar != null && !legend.Contains(transPromotion.LegendChar) && pv.Amount.HasValue) {
              legend += transPromotion.LegendChar;
            }
            parentPromotionIds.Add(transPromotion.ID);
          }
        }
        // The legend element is always written, empty when no promotion has a legend character;
        // the ID list is written only when it has entries.
        writer.WriteElement("promotions-legend", legend);
        if (parentPromotionIds.Count > 0) {
          writer.WriteStartElement("promotion-ids");
          foreach (var promotionId in parentPromotionIds) {
            writer.WriteElement("promotion-id", promotionId);
          }
          writer.WriteEndElement();
        }

        // add promotion markers position calculation for non-promotion line items having a promotion markers legend
        if (item.Owner.ItemType == TransItem.ItemTypes.Transaction && parentPromotionIds.Count > 0) {
          var itemIndex = t.IndexOf(item);
          foreach (var promotionId in parentPromotionIds) {
            // Starts true and becomes false as soon as any earlier article or menu line references
            // the promotion in a discount or promotion value. It stays true only when this line is
            // the first use, and then the promotion is added to the start-marker list.
            var markerAlreadyUsed = true;
            //is the promotion marker already used in front article groups
            for (var i = itemIndex - 1; i >= 0; i--) {
              // Only articles and menus are checked; other line types between them are skipped and
              // do not end the search.
              if (t[i].ItemType == TransItem.ItemTypes.TransArticle || t[i].ItemType == TransItem.ItemTypes.TransMenu) {
                var discounts = new List<DiscountValue>();
                var promotions = new List<PromotionValue>();
                if (t[i].ItemType == TransItem.ItemTypes.TransArticle) {
                  discounts = ((TransArticle)t[i]).DiscountValues;
                  promotions = ((TransArticle)t[i]).PromotionValues;
                } else if (t[i].ItemType == TransItem.ItemTypes.TransMenu) {
                  discounts = ((TransMenu)t[i]).DiscountValues;
                  promotions = ((TransMenu)t[i]).PromotionValues;
                }
                foreach (var discountValue in discounts) {
                  if (discountValue.TransPromotionItemID == promotionId) {
                    markerAlreadyUsed = false;
                    break;
                  }
                }
                if (!markerAlreadyUsed) break;
                foreach (var promotionValue in promotions) {
                  if (promotionValue.TransPromotionItemID == promotionId) {
                    markerAlreadyUsed = false;
                    break;
                  }
                }
                if (!markerAlreadyUsed) break;
              }
            }

            //is the promotion marker already used in following article groups
            var markerHasNextUse = true;
            for (var i = itemIndex + 1; i < t.SubItemsCount; i++) {
              if (t[i].ItemType == TransItem.ItemTypes.TransArticle || t[i].ItemType == TransItem.ItemTypes.TransMenu) {
                var discounts = new List<DiscountValue>();
                var promotions = new List<PromotionValue>();
                if (t[i].ItemType == TransItem.ItemTypes.TransArticle) {
                  discounts = ((TransArticle)t[i]).DiscountValues;
                  promotions = ((TransArticle)t[i]).PromotionValues;
                } else if (t[i].ItemType == TransItem.ItemTypes.TransMenu) {
                  discounts = ((TransMenu)t[i]).DiscountValues;
                  promotions = ((TransMenu)t[i]).PromotionValues;
                }
                foreach (var dv in discounts) {
                  if (dv.TransPromotionItemID == promotionId) {
                    markerHasNextUse = false;
                    break;
                  }
                }
                if (!markerHasNextUse) break;
                foreach (var pv in promotions) {
                  if (pv.TransPromotionItemID == promotionId) {
                    markerHasNextUse = false;
                    break;
                  }
                }
                if (!markerHasNextUse) break;
              }
            }
            // A line that is both first and last use of a promotion gets both a start and an end
            // marker. The Contains checks keep each promotion at most once per list.
            if (markerHasNextUse || markerAlreadyUsed) {
              var markerPromotion = t.GetItem(promotionId) as TransPromotion;
              if (markerAlreadyUsed && markerPromotion != null && !promotionMarkersStartToPrint.Contains(markerPromotion)) {
                promotionMarkersStartToPrint.Add(markerPromotion);
              }
              if (markerHasNextUse && markerPromotion != null && !promotionMarkersEndToPrint.Contains(markerPromotion)) {
                promotionMarkersEndToPrint.Add(markerPromotion);
              }
            }
          }
        }
      }
    }

    public bool IsMonoDroid { get; set; }

    /// <summary>
    /// Handlers are stored on the coordinator interop object, not on this instance, so subscribing
    /// here is the same as subscribing there.
    /// </summary>
    public event BLogicEvent Event
    {
      add { Services.CoordinatorInterop.Event += value; }
      remove { Services.CoordinatorInterop.Event -= value; }
    }

    /// <summary>
    /// Both this and IsMultisplitInProgress are true exactly when MSM is set.
    /// </summary>
    public bool IsSplitInProgress => MSM != null;

    public bool IsMultisplitInProgress => MSM != null;

    /// <summary>
    /// Every UI notification from this class goes through here to the coordinator interop; param
    /// and param2 are passed on unchanged and its return value is returned.
    /// </summary>
    public object CoordinEvent(BLogicEvents e, object param = null, object param2 = null)
    {
      return Services.CoordinatorInterop.CoordinEvent(e, param, param2);
    }

    public void RefreshTransactionItems(bool noScroll = false)
    {
      CoordinEvent(BLogicEvents.RefreshTransactionItems, noScroll);
    }

    public Dictionary<int, int> GroupsToCheckAge = new Dictionary<int, int>();
    public string FiscalPrinterSerialNumber = "";

    private bool? valueOfIsManualWeightInputAllowed;

    /// <summary>
    /// Read from MC on first access and then cached. A value set here replaces the cache, and
    /// nothing shown clears it, so later changes in MC are not seen after the first read or set.
    /// </summary>
    public bool IsManualWeightInputAllowed
    {
      get
      {
        if (!valueOfIsManualWeightInputAllowed.HasValue)
        {
          valueOfIsManualWeightInputAllowed = MC.IsManualWeightInputAllowed;
        }
        return valueOfIsManualWeightInputAllowed.Value;
      }
      set
      {
        valueOfIsManualWeightInputAllowed = value;
      }
    }

    public IPrinterManager01 PrinterManager
    {
      get
      {
        return printerManager;
      }
    }

    private object isSyncCloseTillPendingLockObject = new object();
    private DateTime valueOfSyncCloseTillEnqueueTimestamp = DateTime.MinValue;
    private int closeTillEnqueueSkipToleranceSec = 180;
    internal object lockBarcode = new object();
    private DateTime lastHiddenMacroKeypressTimestamp = DateTime.Now;
    private readonly Stack<int> layerHistory = new Stack<int>();

    /// <summary>
    /// The keypad type comes from the class-wide alphanumeric setting, or from the database for the
    /// given code when one is supplied. forceAlphaKeypad always picks the alphanumeric keypad. The
    /// alphanumeric keypad allows 40 characters and the numeric one 8, and the callback's success
    /// flag is returned.
    /// </summary>
    public bool EnterPassword(string code, string dialogMessage, List<Type> closeEventObjectTypes, out UserInterface.Interfaces.KeypadResult result, bool forceAlphaKeypad)
    {
      bool passwordInputSuccess;
      bool isAlphaEnabled = useAlphanumericPassword;
      if (!string.IsNullOrWhiteSpace(code))
      {
        isAlphaEnabled = DB.UsingAlphanumericPasswords(code);
      }
      var parameters = new UserInterface.Interfaces.KeypadParameters(dialogMessage)
      {
        IsPassword = true
      };
      if (closeEventObjectTypes != null)
      {
        foreach (Type type in closeEventObjectTypes)
          parameters.CloseEventObjectTypes.AddType(type);
      }
      if (isAlphaEnabled || forceAlphaKeypad )
      {
        parameters.MaxLength = 40;
        passwordInputSuccess = AlphaKeypadCallback(parameters, out result);
      }
      else
      {
        parameters.MaxLength = 8;
        passwordInputSuccess = NumericKeypadCallback(parameters, out result);
      }
      return passwordInputSuccess;
    }

    public void SetTraining(bool value, Transaction transaction)
    {
      // Audit logging happens only when the mode actually changes; the counters, the status bar
      // and the item refresh are updated on every call.
      if (value != training)
        AuditLogManager.Log(null, null, null, Core.DataClasses.LogActivityType.FrontEnd, value ? Core.DataClasses.LogActivity.BeginSpecialFunction : Core.DataClasses.LogActivity.EndSpecialFunction, value ? "Entering Training Mode" : "Getting out Training Mode", CurrentOperator?.ID, GetProductVersion());
      training = value;
      DB.Counters.Training = value;
      CoordinEvent(BLogicEvents.RefreshStatusbar);
      CoordinEvent(BLogicEvents.RefreshTransactionItems);
      if (transaction != null)
        transaction.Training = value;
    }

    /// <summary>
    /// Also true while a shift of the current operator is in training, so SetTraining(false) does
    /// not leave training mode in that case.
    /// </summary>
    public bool Training => training || TrainingShift;

    /// <summary>
    /// False whenever no operator is current, even if a shift marked for training exists.
    /// </summary>
    public bool TrainingShift => CurrentOperator != null && ((SecondaryShift != null && SecondaryShift.Training) || (PrimaryShift != null && PrimaryShift.Training));

    private readonly DateTime FiscalMonitoringItStartDate = new DateTime(2011, 7, 1);

    public List<BarcodeInfo> DiscardedBarcodes = new List<BarcodeInfo>();

    /// <summary>
    /// Tri-state: a forced state wins, and otherwise the till setting decides.
    /// </summary>
    public bool ShowCourses =>
        showCoursesState == ShowIndicatorsStates.ForceShow ? true :
        showCoursesState == ShowIndicatorsStates.ForceHide ? false : DB.Till.ShowCourseOrder;

    public bool ShowSeatNumbers =>
        showSeatsState == ShowIndicatorsStates.ForceShow ? true :
        showSeatsState == ShowIndicatorsStates.ForceHide ? false : DB.Till.ShowSeatNumbers;

    /// <summary>
    /// Seats list and courses list exclude each other: setting either one clears the other. Both
    /// read false while the transaction is in the total state, whatever is stored.
    /// </summary>
    public bool ShowSeatsList
    {
      get { return showSeatsList && !InTotalState; }
      set
      {
        showCoursesList = false;
        var diff = showSeatsList != value;
        showSeatsList = value;
        // Refreshes only when the seats flag changed, so a setter call that only clears the
        // courses list does not trigger a refresh.
        if (diff)
        {
          RefreshTransactionItems();
        }
      }
    }

    public bool ShowCoursesList
    {
      get { return showCoursesList && !InTotalState; }
      set
      {
        showSeatsList = false;
        var diff = showCoursesList != value;
        showCoursesList = value;
        if (diff)
        {
          RefreshTransactionItems();
        }
      }
    }

    /// <summary>
    /// A cancelled or failed input sets AbortMacro, so a macro running at the time stops instead of
    /// going on without customer data.
    /// </summary>
    public bool CustomerInput(UserInterface.Interfaces.CustomerInputParameters param, out UserInterface.Interfaces.CustomerInputResult result)
    {
      if (CustInputCallback(param, out result))
        return true;
      AbortMacro = true;
      return false;
    }

    /// <summary>
    /// Same as CustomerInput, but on failure the result is also set to null before the macro is
    /// aborted.
    /// </summary>
    public bool CustExtendedSearch(UserInterface.Interfaces.CustomerExtendedSearchParameters param, out UserInterface.Interfaces.CustomerExtendedSearchResult result)
    {
      if (CustExtendedSearchCallback(param, out result))
        return true;
      else
        result = null;
      AbortMacro = true;
      return false;
    }

    public bool ManualBillActive
    {
      get { return manualBillActive; }
      set { manualBillActive = value; }
    }

    public bool ManualReceiptActive
    {
      get { return manualReceiptActive; }
      set { manualReceiptActive = value; }
    }

    public bool ManualInvoiceActive
    {
      get { return manualInvoiceActive; }
      set { manualInvoiceActive = value; }
    }


    /// <summary>
    /// Runs the action on Display and then on UserDisplay.
    /// </summary>
    public void UpdateDisplays(Action<PosDisplay> displayAction)
    {
      foreach (var display in new[]
      {
        Display,
        UserDisplay
      }) displayAction(display);
    }

    /// <summary>
    /// Built on first read, with the promotions license checked only at that moment. CreateManagers
    /// resets the field, so the next read builds a new manager; the setter allows another
    /// implementation to be put in its place.
    /// </summary>
    public QUAVORIX.Promotion.Interop.IPromotionManager PRM
    {
      get
      {
        if (_prm == null)
        {
          _prm = new QUAVORIX.Promotion.PromotionManager(new PromotionAdapter(this), new PromotionNotifier(this), IsPromotionsLicensed());
        }
        return _prm;
      }
      set
      {
        _prm = value;
      }
    }

    public IPrepaymentManager PPM
    {
      get
      {
        return MC.PrepaymentManager;
      }
    }

    /// <summary>
    /// Also pushes the new processor into the disable-elements manager when one exists, keeping
    /// both on the same messaging instance.
    /// </summary>
    public MessageServiceProcessor MSP
    {
      get { return _msp; }
      set
      {
        _msp = value;
        if (DEM != null)
          DEM.MSP = value;
      }
    }

    public Messaging.ITableMessagingService TMS
    {
      // Uses the message service processor whenever no table messaging service has been set.
      get { return _tms ?? MSP; }
      set { _tms = value; }
    }

    [Obsolete]
    public QUAVORIX.FrontEnd.BusinessLogic.Managers.DisableElementsManager.IDisableElementsManager KSM
    {
      get { return DEM; }
    }

    public QUAVORIX.FrontEnd.BusinessLogic.Managers.DisableElementsManager.IDisableElementsManager DEM
    {
      get { return Services.DisableElementsManager; }
    }


    internal PrintoutTemplateHelper TemplateHelper { get; set; }

    public int? PageSizeOverride { get; set; }

    /// <summary>
    /// Subtracts the shop's end-of-day offset from the system time in days and takes the date. An
    /// end-of-day primary shift replaces that with its own bookkeeping date, and a nonzero bias is
    /// then added in whole days: bias -1 moves the date one day back.
    /// </summary>
    public DateTime BookkeepingDate
    {
      get
      {
        var d = DB?.Shop != null
          ? SystemTime.AddDays(-DB.Shop.EndOfDayOffset).Date
          : SystemTime.Date;
        if (PrimaryShift != null)
        {
          if (PrimaryShift.Type == QUAVORIX.Core.DataClasses.DbShift.ClosingType.EndOfDay)
          {
            d = PrimaryShift.BookkeepingDate;
          }
        }
        if (systemTimeBiasBookkeepingDate != 0)
        {
          d = d.AddDays(systemTimeBiasBookkeepingDate);
        }
        return d;
      }
    }

    public DateTime SystemTime
    {
      get { return Services.SystemTimeManager.SystemTime; }
    }

    public bool CloseApplicationInProgress => closeApplicationInProgress;

    public bool IsInitTransactionInProgress => _isInitTransactionInProgress;

    public bool ApplicationIsMinimized => (bool)CoordinEvent(BLogicEvents.ApplicationIsMinimized);

    /// <summary>
    /// Both fake-time setters only forward to the system time manager; SystemTime and
    /// BookkeepingDate read from the same manager.
    /// </summary>
    public void SetFakeSystemTime(double dayFraction)
    {
      Services.SystemTimeManager.SetFakeSystemTime(dayFraction);
    }

    public void SetFakeSystemTimeFromMidnight(double dayFraction)
    {
      Services.SystemTimeManager.SetFakeSystemTimeFromMidnight(dayFraction);
    }

    /// <summary>
    /// Despite the parameter name, the value is a whole number of days added in BookkeepingDate.
    /// </summary>
    public void SetSystemTimeBiasBookkeepingDate(int dayFraction)
    {
      systemTimeBiasBookkeepingDate = dayFraction;
    }

    /// <summary>
    /// Reports the version of the assembly that called this method. Through the interface below the
    /// caller is this class's own assembly, so that path reports the business logic version.
    /// </summary>
    public string GetVersion(int fieldCount, bool includeRCPart = true)
    {
      return System.Reflection.Assembly.GetCallingAssembly().GetVersion(false).ToString(fieldCount, includeRCPart);
    }

    string Adapters.Repositories.IVersionRepository.GetVersion(int fieldCount, bool includeRCPart = true)
    {
      return GetVersion(fieldCount, includeRCPart);
    }

    /// <summary>
    /// Returns the product version stored in the file of the assembly that contains this class, as
    /// used in the audit log entry for training mode.
    /// </summary>
    public string GetProductVersion()
    {
      Assembly exeAssembly = System.Reflection.Assembly.GetExecutingAssembly();
      string textOut = string.Empty;
      if (exeAssembly != null)
      {
        FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(exeAssembly.Location);
        textOut = fileVersionInfo.ProductVersion;
      }
      else
      {
        textOut = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
      }

      return textOut;
    }

    private bool ignoreOptionalDecimal;

    public bool IgnoreOptionalDecimal
    {
      get { return ignoreOptionalDecimal; }
      set { ignoreOptionalDecimal = value; }
    }

    public QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager.IMsgBoxManager MSG
    {
      get { return Services.MsgBoxManager; }
    }

    public QUAVORIX.FrontEnd.BusinessLogic.Managers.ResultManager.IResultManager ResultManager
    {
      get { return Services.ResultManager; }
    }

    public Managers.DatabaseManager.IDatabaseManager DBM
    {
      get { return Services.DatabaseManager; }
    }

    public QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager.IJournalManager JM
    {
      get { return Services.JournalManager; }
    }

    public QUAVORIX.FrontEnd.BusinessLogic.Managers.P2PManager.IP2PManager P2PM => Services.P2PManager;

    public QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.IKeypadManager KeypadManager
    {
      get { return Services.KeypadManager; }
    }

    public QUAVORIX.FrontEnd.BusinessLogic.Managers.SystemTimeManager.ISystemTimeManager SystemTimeManager
    {
      get { return Services.SystemTimeManager; }
    }

    internal IBLogicServices Services { get; }

    /// <summary>
    /// Takes a ready service set, as a test or a host would pass, and then builds the same
    /// per-instance managers as the public constructor.
    /// </summary>
    protected internal BLogic(IBLogicServices blogicServices)
    {
      Services = blogicServices;
      CreateManagers();
    }

    /// <summary>
    /// The till's own start (the Coordinator) creates the business logic this way: a container
    /// with BusinessLogicModule is built, this instance stands in it as BLogic and as its adapter
    /// interfaces, and the services are resolved from it, so the real managers are created; the
    /// quantity, input, result, customer age and weight managers are wrapped in their front-end
    /// decorators (key buffer, keypad, the message box that shows a result's message, the birth
    /// date question, and the scale or the keypad that gives the weight).
    /// </summary>
    public BLogic()
    {
      var builder = new Autofac.ContainerBuilder();
      Autofac.ModuleRegistrationExtensions.RegisterModule<IoC.BusinessLogicModule>(builder);
      Autofac.RegistrationExtensions.RegisterDecorator<Managers.ChangeQuantityManager.ChangeQuantityFrontEndDecorator, Managers.ChangeQuantityManager.IChangeQuantityManager>(builder);
      Autofac.RegistrationExtensions.RegisterDecorator<Managers.InputManager.InputManagerFrontEndDecorator, Managers.InputManager.IInputManager>(builder);
      Autofac.RegistrationExtensions.RegisterDecorator<Managers.ResultManager.ResultManagerFrontEndDecorator, Managers.ResultManager.IResultManager>(builder);
      Autofac.RegistrationExtensions.RegisterDecorator<Managers.CustomerAgeManager.CustomerAgeAskManager, Managers.CustomerAgeManager.ICustomerAgeManager>(builder);
      Autofac.RegistrationExtensions.RegisterDecorator<Managers.WeightManager.WeightManagerFrontEndDecorator, Managers.WeightManager.IWeightManager>(builder);
      // ExternallyOwned keeps the Autofac container from disposing this instance; the instance is
      // registered so that resolved services can get it back through these interfaces.
      Autofac.RegistrationExtensions.RegisterInstance(builder, this).As<IArticleLogic>().As<IBarcodeLogic>().As<ITransactionLogic>()
        .As<Adapters.Repositories.IVersionRepository>().As<BLogic>().ExternallyOwned();
      Services = Autofac.ResolutionExtensions.Resolve<IBLogicServices>(builder.Build());
      CreateManagers();
    }

    /// <summary>
    /// Creates the local database first and PM before the drawer contents that take it. The
    /// promotion manager is only cleared here, because it is built lazily and checks its license
    /// through the database on first use.
    /// </summary>
    private void CreateManagers()
    {
      DB = new QUAVORIX.FrontEnd.LocalDatabase.LocalDB(this, () => CurrentTransaction);
      CCM = new CreditCardManager(this);
      _prm = null;
      DDM = new DrinkDispenserManager(this);
      PTM = new PayAtTableManager(this);
      PM = new Plugins.PluginManager(this);
      SC = new DrawerContents(this, PM);
      DSM = new DigitalSignatureManager(this);
      SupplementsManager = new Managers.SupplementsManager.SupplementsManager(this);
      AV = new QUAVORIX.SharedLogic.AssemblyValidator();
      AuditLogManager = new AuditLogManager(this);
      Display = new PosDisplay(this, false);
      UserDisplay = new PosDisplay(this, true);
      ClosingsToBeForced = new List<int>();
      NodeType = QUAVORIX.Messaging.MSPNodeType.Server;
    }

    /// <summary>
    /// A check result of -1 counts as licensed. When the license lists any modules, that list
    /// decides instead, and only the "loyaltybundle" entry enables promotions.
    /// </summary>
    private bool IsPromotionsLicensed()
    {
      bool licensed = DB.CheckLicenseValidity(out List<string> licensedModules, out string licenseMessage) == -1;
      if (licensedModules != null && licensedModules.Count > 0)
      {
        licensed = licensedModules.Contains("loyaltybundle");
      }
      return licensed;
    }

    /// <summary>
    /// Change(-1, -1) stops the message-check timer from firing again. The database is disposed and
    /// nulled, and setting MSP to null also clears it in the disable-elements manager.
    /// </summary>
    public void Dispose()
    {
      if (checkMessagesTimer != null)
        checkMessagesTimer.Change(-1, -1);
      if (DB != null)
      {
        DB.Dispose();
        DB = null;
      }
      CCM = null;
      PM = null;
      Display = null;
      UserDisplay = null;
      MSP = null;
    }

    public void InitKeyFunctionalityManager()
    {
      if (MC != null)
      {
        // A plugin-supplied manager for the country wins over MC's. Init runs only in this branch,
        // and only when one of them returned a manager.
        KFM = PM.InstantiateCustomKeyFunctionalityManager(this, DB.SystemParameters.Country) ?? MC.BuildKeyFunctionalityManager(this);
        if (KFM != null)
          KFM.Init();
      }
      else
      {
        // Without MC the default manager is created, and Init is not called on it here.
        KFM = new KeyFunctionalityManager(this);
      }
    }

    public string FilesPath { get => DBM.FilesPath; set => DBM.SetFilesPath(this, value); }


    public void InitializePlugins(XmlConfigurationLog xmlLog, IEnumerable<Plugins.PluginManager.PluginData> pluginsData)
    {
      PM.RegisterPlugins(xmlLog, pluginsData);
    }

    /// <summary>
    /// Setting the operator here bypasses the login flow, which the trace lines record for both a
    /// set and a reset.
    /// </summary>
    public DbOperator CurrentOperator
    {      get => Services.CurrentOperatorService.GetCurrentOperator(DB);            set
      {
        Services.CurrentOperatorService.SetCurrentOperator(value);
        if (value != null)
          Core.Debug.Trace.Trc("Operator {0} - {1} set without login", value.Code, value.Description);
        else
          Core.Debug.Trace.Trc("Operator reset without logout");
      }
    }

    [Obsolete("Use CurrentOperator=op; instead;")]
    public void SetOperator(DbOperator op)
    {
      CurrentOperator = op;
    }

    public DbOperator OriginalOperator { get { return originalOperator; } }
    public DbOperator PermissionsSupervisor { get { return permissionsSupervisor; } }

    /// <summary>
    /// With merging, the higher of the operator level and the override wins; without it, the
    /// override wins unless it is 0. Example: operator 3 and override 1 give 3 merged and 1
    /// unmerged, and an override of 0 gives 3.
    /// </summary>
    public int OperatorPermissionLevel
    {
      get
      {
        int permissionLevel;
        if (mergeOperatorPermissions)
        {
          permissionLevel = Math.Max(currentOperatorLevel, operatorLevelOverride);
        }
        else
        {
          permissionLevel = operatorLevelOverride;
          if (permissionLevel == 0)
          {
            permissionLevel = currentOperatorLevel;
          }
        }
        return permissionLevel;
      }
    }

    private readonly List<PermissionOverride> permissionOverrides = new List<PermissionOverride>();

    /// <summary>
    /// Asks for a second operator's login and applies that operator's permissions through the
    /// four-argument overload. Nothing happens when no operator is current.
    /// </summary>
    public void OperatorPermissions(int functionNum, bool mergePermissions, ResetPermissionTypes resetType)
    {
      if (CurrentOperator != null)
      {
        DbOperator loginOp = null;
        bool exit = true;
        GetOperatorLoginResult result = GetOperatorLoginResult.OperationCanceled;
        // The loop repeats until a valid manual or key login is made. Invalid logins show an error
        // and ask again, a removed key asks again silently, and cancelling aborts the macro and
        // returns without changing permissions.
        while (exit)
        {
          result = GetOperatorLogin(out loginOp, out string waiterKeyError, "");
          switch (result)
          {
            case GetOperatorLoginResult.ManualLogin:
              if (loginOp == null)
              {
                MsgError(Trl.T("Invalid usercode or password"), int.MaxValue);
              }
              else
              {
                exit = false;
              }
              break;

            case GetOperatorLoginResult.WaiterKeyLogin:
              if (loginOp == null)
              {
                MsgError(Trl.T("Invalid waiter key\n{0}", waiterKeyError), int.MaxValue);
              }
              else
              {
                exit = false;
              }
              break;

            case GetOperatorLoginResult.OperationCanceled:
              AbortMacro = true;
              return;

            case GetOperatorLoginResult.WaiterKeyRemoved:
              break;
          }

        }
        OperatorPermissions(functionNum, mergePermissions, resetType, loginOp);
        // A key-based override login asks for that key to be removed. If the current operator
        // works with a key, that key is then asked back in, so the current operator can go on
        // after the override.
        if (result == GetOperatorLoginResult.WaiterKeyLogin)
        {
          CoordinEvent(BLogicEvents.RemoveWaiterKey, Trl.T("Please remove your key"));
        }
        if (CurrentOperator.LoginWithKey)
        {
          //ask to insert back the key when the overriding operator uses it for signin
          CoordinEvent(BLogicEvents.ReinsertWaiterKey, new UserInterface.Interfaces.ReinsertWaiterKeyParameters(CurrentOperator.CardNum, Trl.T("Please insert key\n{0}", CurrentOperator.CardNum)));
        }
      }
    }

    private object dumpSyncObject = new object();
    private readonly object lockCheckMessagesTick = new object();
    private bool firstLogin = true;

  }
}
