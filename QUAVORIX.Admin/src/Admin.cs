/*
 * Holds the admin application's shared static state and the queries behind it. System parameters
 * load lazily from the local or remote database and also fill the custom colour palette. The
 * associated shop and the parameters together decide the effective country, so replacing either
 * one re-runs the country override. Shift lists are collected from every active till queue over
 * messaging, filtered by operator access level, merged, and then defragmented per shop. License
 * properties read the LicenseData entries and compare licensed device counts with live till counts
 * from the database.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Messaging;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData.DbData.Exceptions;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;
using ConnectionParameters = QUAVORIX.Utilities.ConnectionParameters;
using DbSubsidy = QUAVORIX.Core.DataClasses.DbSubsidy;
using DataMgr = QUAVORIX.DbHelper.DataMgr;

namespace QUAVORIX.Admin
{
   public partial class Admin
   {
      #region Admin api

      [DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
      private static extern bool SetEnvironmentVariable(string lpName, string lpValue);
      [DllImport("user32.dll", SetLastError = true)]
      private static extern void DisableProcessWindowsGhosting();
      [DllImport("kernel32.dll")]
      static extern bool ProcessIdToSessionId(uint dwProcessId, out uint pSessionId);
      [DllImport("kernel32.dll")]
      static extern uint GetCurrentProcessId();

      #endregion

      readonly StringCollection _pluginsDirectories;
      private string _iniFileName;
      private readonly bool _isZM;
      public ConnectionParameters ConnectionParameter;
      private readonly List<ConnectionParameters> connectionStrings = new List<ConnectionParameters>();
      private readonly List<IniValue> unknownParameters = new List<IniValue>();
      private string language;
      internal bool splashFormToClose;
      private MainForm mainForm;

      private static string starterFileName;
      public static string AppStarterFileName
      {
         get { return starterFileName; }
      }
      private string starterVersion;

      private static Updater appUpdater;
      public static Updater AppUpdater
      {
         get { return appUpdater; }
      }

      StringCollection pluginFiles;
      bool noSplash;

      private static string _warningApplicationCanBeUsed;

      private string franchiseeIdentifier;
      private System.Threading.Timer maintenanceTimer;
      private bool batchMode;
      private string batchNameToExecute;
      private static XmlConfigurationLog configurationLogger;
      private static bool configurationLogged;
      private static bool _automaticDbUpdateEnabled;
      private const string xmlSplitter = "\n@<<< xml documents splitter >>>>@\n";

      private static DbDataTable fieldPermissionValues;
      private static DbDataTable adminPermissionValues;
      private static DbDataTable tillPermissionValues;
      private static string computerID;
      private static bool? _usingAlphanumericOperatorCodes;

      /// <summary>
      /// Cache behind SystemParameters. A null value means the next read reloads it from the
      /// database.
      /// </summary>
      private static DbSystemParameters systemParameters;
      [Obsolete("Please use SetSystemParameters/GetSystemParameters")]
      public static DbSystemParameters SystemParameters
      {
         get
         {
            // After the first load the cached object is returned. Assigning null through the
            // setter forces a fresh load.
            if (systemParameters != null)
               return systemParameters;

            DbDataRecord d;
            // When offline and the local database has a system_parameters table, the local copy is
            // read. Otherwise the remote query adds a check_mode column that counts license rows
            // whose data matches the LIKE pattern.
            if (Globals.Offline && LocalDB != null && LocalDB.TableExistsInDB("system_parameters"))
               d = LocalDB.SelectRecord("SELECT * FROM system_parameters");
            else
               d = Globals.SelectRecord("SELECT system_parameters.*, (select COUNT(*) FROM ad_license_info46 WHERE license_data LIKE '%<InternalLicense>true%') AS check_mode FROM system_parameters");

            systemParameters = LocalDatabase.GetRecord<DbSystemParameters>(d);

            // Without a custom_palette column the palette is left untouched.
            if (!d.FieldPresent("custom_palette"))
               return systemParameters;
            
            // A palette that is already set wins: the column is parsed only while CustomColors is
            // null.
            CustomColors = CustomColors ?? ConvertToColorList(SafeConvert.ToString(d["custom_palette"]), ';');
            return systemParameters;
         }
         set { systemParameters = value; }
      }
      public static DbSystemParameters GetSystemParameters()
      {
         // Reads through the property, so the lazy load runs on the first call.
         return SystemParameters;
      }
      public static void SetSystemParameters(DbSystemParameters newParameters, ConnectionParameters connectionParameters)
      {
         // The country override reads both the associated shop and the system parameters, so it
         // runs again whenever either is replaced. SetAssociatedShop does the same.
         SystemParameters = newParameters;
         OverrideSystemCountry(connectionParameters);
      }
      public static Color[] CustomColors
      {
         get; set;
      }
      public static Color[] ConvertToColorList(string palette, char separator = ';')
      {
         // A null or empty palette gives a zero-length array.
         if(string.IsNullOrEmpty(palette)) return new Color[0];
          string[] colors = palette.Split(separator);
          Color[] colorList = new Color[colors.Length];
            for (var i = 0; i < colors.Length; i++)
            {
                // Empty entries, such as the middle one in "a;;b", stay as the default Color
                // value, so each index still matches its position in the palette string.
                if (!string.IsNullOrEmpty(colors[i]))
                {
                    // Each entry is an integer with red in bits 16-23, green in bits 8-15 and blue
                    // in bits 0-7. For example, 16711680 (0xFF0000) gives an opaque (255,0,0) and
                    // 255 gives (0,0,255).
                    var hexaColor = SafeConvert.ToInt32(colors[i]);
                    colorList[i] = Color.FromArgb((hexaColor >> 16) & 0xFF, (hexaColor >> 8) & 0xFF, (hexaColor) & 0xFF);
                }
            }
            return colorList;
      }
      
      public static Dictionary<string, string> SchedulableReports
      {
         get { return schedulableReports; }
      }

      public string ShopCode { get; protected set; }

      
      
      private static string localDbName
      {
         // Path of the local SQLite database file in the application base directory.
         get { return Path.Combine(Globals.BaseDirectory, "LocalDBAdmin.sqlite"); }
      }

      public static Size KeyConfigFormSize
      {
         get { return keyConfigFormSize; }
         set { keyConfigFormSize = value; }
      }

      public static Size InfoPanelConfigSize
      {
         get { return infoPanelConfigSize; }
         set { infoPanelConfigSize = value; }
      }

      public static DbPermissionProfile OperatorProfile { get; set; }

      [Obsolete("Please use GetAssociatedShop/SetAssociatedShop")]
      public static DbDataRecord AdminShop;

      public static DbDataRecord GetAssociatedShop()
      {
         return AdminShop;
      }

      public static void SetAssociatedShop(DbDataRecord shop, ConnectionParameters connectionParameters)
      {
         AdminShop = shop;
         OverrideSystemCountry(connectionParameters);
      }

      internal static void OverrideSystemCountry(ConnectionParameters connectionParameter)
      {
         // Runs only when a shop is associated and the system parameters enable multi-country.
         // Otherwise the country from the system parameters stays in place.
         if (AdminShop != null && SystemParameters.MultiCountry)
         {
            try
            {
               // The shop's location_id joins locations to regions to find the shop's region.
               var query = string.Format(@"SELECT regions.* 
     FROM regions INNER JOIN locations 
       ON locations.region_id = regions.id
    WHERE	locations.id = {0}", SafeConvert.ToInt32(AdminShop["location_id"]));

               if (!Globals.Offline)
               {
                  // Online, the lookup uses a new DataMgr on the given connection, and the country
                  // comes from RegionsHelper for the first matching region's ID. No matching row
                  // throws, which the catch below handles.
                  var dataMgr = new DataMgr(new RemoteDataAccess(connectionParameter));
                  var helper = new RegionsHelper(dataMgr);
                  var records = dataMgr.SelectRecordsFullSQL<DbRegion>(query);
                  if (records != null && records.Length > 0)
                  {
                     SystemParameters.Country = helper.GetCountry(records[0].ID);
                  }
                  else
                     throw new Exception("Not found on database mandatory info, '" + query + "'.");
               }
               else
               {
                  // Offline, the region's Country is read from the local database. A missing row
                  // or an undefined code throws, and the Default code leaves the current country
                  // unchanged.
                  var region = LocalDB?.SelectObject<DbRegion>(query);
                  if (region == null)
                  {
                     throw new Exception("Not found on local database mandatory info, '" + query + "'.");
                  }
                  if (Enum.IsDefined(typeof(DbSystemParameters.CountryCodes), region?.Country))
                  {
                     if (region.Country != DbSystemParameters.CountryCodes.Default)
                        SystemParameters.Country = region.Country;
                  }
                  else
                     throw new Exception(string.Format("Not exist country {0}.", region?.Country));
               }
            }
            catch (Exception ex)
            {
               // Every failure ends here: it is logged and shown as a warning, and the country
               // keeps its previous value.
               var dalsario = Trl.T("Could not determine current country - keeping default value from system parameters.");
               dalsario += Trl.T("Country selected {0}.", SystemParameters.Country);
               Trace.LogException(ex, dalsario);
               QUAVORIXMessageBox.Show(dalsario, Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
         }
      }

      public static void InitializeCountriesCodes()
      {
         var values = Enum.GetValues(typeof(DbSystemParameters.CountryCodes));
         // The values are sorted with CountryComparer first, so Countries keeps that order.
         Array.Sort(values, new CountryComparer());

         
         // Sized for every enum value except Default, which the loop skips. The index fills the
         // slots in sorted order.
         Countries = new CodeDescription[values.Length - 1];
         var index = 0;

         foreach (var value in values)
         {
            var key = (DbSystemParameters.CountryCodes)value;
            if (key == DbSystemParameters.CountryCodes.Default) continue;
            Countries[index++] = new CodeDescription((int)value, value + " - " + Trl.TrlEnum((Enum)value));
         }
      }

      public static void InitializeAvailableCountriesCodes()
      {
         var query = "SELECT * FROM regions";
         IEnumerable<DbRegion> records = null;
         // Seeded with the current system country, so that country is listed even when no region
         // references it.
         var countriesAvailables = new List<DbSystemParameters.CountryCodes> { Admin.SystemParameters.Country };

         // When offline and the local database has a regions table, regions come from the local
         // database; otherwise they come from the remote database.
         if (Globals.Offline && LocalDB != null && LocalDB.TableExistsInDB("regions"))
            records = LocalDB.SelectObjectArray<DbRegion>(query);
         else
         {
            DbDataTable table = null;
            try
            {
               table = Globals.SelectTable(query);
            }
            catch (Exception ex)
            {
               // Wrapping ex lets the loop reach the innermost exception even when ex has no inner
               // one. A socket error at the bottom is traced and leaves records null, so only the
               // seed country is listed. Any other error is rethrown.
               Exception e = new Exception("", ex);
               while (e.InnerException != null)
                  e = e.InnerException;

               if (e is SocketException)
               {
                  Trace.Trc("Can't complete the request Initialize Available Countries Codes");
                  Trace.TrcFull(e.Message);
               }
               else
                  throw;
            }

            if (table != null && table.RecordCount > 0)
               records = LocalDatabase.GetRecords<DbRegion>(table);
         }

         if (records != null)
                     countriesAvailables.AddRange(records.Select(r => r.Country));

         // Default is dropped and duplicates are removed, keeping the first occurrence. Each code
         // is labelled "code - translated name".
         ActiveCountries = countriesAvailables
            .Where(i => i != DbSystemParameters.CountryCodes.Default)
            .Distinct()
            .Select(i => new CodeDescription((int)i, $"{i} - {Trl.TrlEnum(i)}"))
            .ToArray();
      }

      public static CodeDescription[] Countries;

      public static CodeDescription[] ActiveCountries;

      public static string DefaultInvoiceCopies;

      private static DbDataRecord adminUsageLog;
      public static DbDataRecord AdminUsageLog
      {
         get { return adminUsageLog; }
      }
      public static QUAVORIX.Messaging.MessageService MS;
      public static DevManager DM;
      private static IFrontEndDbAccess frontEndServer;
      public static LocalDatabase LocalDB;
      public static PluginManager PM;
      private static bool IsStockStandAlone;

      public static IFrontEndDbAccess FrontEndServer
      {
         get
         {
            // A faulted WCF channel cannot be used again, so it is aborted and replaced by a new
            // channel from ConnectionHelper.Factory. Without a factory the stored channel is
            // returned unchanged.
            if (frontEndServer != null && ConnectionHelper.Factory != null)
            {
               ICommunicationObject communicationObject = (ICommunicationObject)frontEndServer;
               if (communicationObject.State == CommunicationState.Faulted)
               {
                  communicationObject.Abort();
                  frontEndServer = ConnectionHelper.Factory.CreateChannel();
               }
            }

            return frontEndServer;
         }
         set
         {
            frontEndServer = value;
         }
      }

      public static GenericAdminForm CurrentFormNoMDI { get; set; }

      public static bool FullVisibilityOperator = false;
      
      /// <summary>
      /// Asks each active till queue for its shifts, then filters them and merges them into one
      /// list. Queues are queried in parallel and the replies gather in a ConcurrentBag. A till
      /// whose synchronous send fails within the 10000 timeout adds nothing. A null level or shopId
      /// means no filter on that value.
      /// </summary>
      public static List<DbShift> GetAllShiftsFromTills(DbShift.ShiftLevel? level, int? shopId, bool checkOperatorProfile, out DbShift last24HourClosing)
      {
         last24HourClosing = null;
         var shiftList = new List<DbShift>();
         var shiftInfosList = new ConcurrentBag<ShiftInfos>();
         Parallel.ForEach(MS.ActiveQueues, (queue) => 
         {
            if (shopId == null || queue.ShopID == shopId)
            {
               // When operator profiles are checked, a till is queried only if a local database or
               // a server is available to look the profiles up.
               if ((checkOperatorProfile && (LocalDB != null || Globals.Server != null)) || !checkOperatorProfile)
               {
                  string retMessage;
                  var getAllShiftsMessage = "<get-all-shifts />";
                  if (MS.SendSynchronousMessage(getAllShiftsMessage, out retMessage, queue.DestinationIpAddress, 10000))
                  {
                     shiftInfosList.Add(Serializator.DeserializeString<ShiftInfos>(retMessage));
                  }
               }
            }
         });
         foreach (ShiftInfos shiftInfos in shiftInfosList)
         {
            // last24HourClosing comes from the first reply the bag yields, and the bag's order
            // follows no particular till.
            if (last24HourClosing == null)
               last24HourClosing = shiftInfos.LastPrimaryTillClosing;
            foreach (DbShift shift in shiftInfos.Shifts)
            {
               if (level != null && shift.Level != level)
                  continue;
               if (shopId != null && shift.ShopID != shopId)
                  continue;
               
               // Shifts of other operators are kept only if the current operator's profile access
               // level is at least that of the shift's operator. A missing operator or profile
               // record counts as level 0. Example: current level 5 and shift operator level 7
               // drops the shift; levels 7 and 5 keep it.
               if (checkOperatorProfile && shift.OperatorID != 0 && shift.OperatorID != Globals.Operator.ID)
               {
                  var operatorProfileId = Convert.ToInt32(Globals.Operator["PERMISSION_PROFILE_ID"]);
                  int shiftOperatorAccessLevel, availableOperatorAccessLevel;
                  // The local database is used when present. Otherwise the server is queried with
                  // the IDs written into the SQL text.
                  if (LocalDB != null)
                  {
                     var oper = LocalDB.SelectObject<DbOperator>(shift.OperatorID);
                     var shiftOperatorProfileId = oper?.PermissionProfileID ?? 0;
                     var operProfile = LocalDB.SelectObject<DbPermissionProfile>(shiftOperatorProfileId);
                     shiftOperatorAccessLevel = operProfile?.AccessLevel ?? 0;
                     var profile = LocalDB.SelectObject<DbPermissionProfile>(operatorProfileId);
                     availableOperatorAccessLevel = profile?.AccessLevel ?? 0;
                  }
                  else
                  {
                     var shiftOperator = Globals.Server.SelectRecord(Globals.DbAlias, "SELECT * FROM operators WHERE id = " + shift.OperatorID);
                     var shiftOperatorProfileId = shiftOperator != null ? SafeConvert.ToInt32(shiftOperator["permission_profile_id"]) : 0;
                     var shiftOperatorProfile = Globals.Server.SelectRecord(Globals.DbAlias, "SELECT * FROM permission_profiles WHERE id = " + shiftOperatorProfileId);
                     var availableOperatorProfile = Globals.Server.SelectRecord(Globals.DbAlias, "SELECT * FROM permission_profiles WHERE id = " + operatorProfileId);
                     shiftOperatorAccessLevel = shiftOperatorProfile != null ? SafeConvert.ToInt32(shiftOperatorProfile["access_level"]) : 0;
                     availableOperatorAccessLevel = availableOperatorProfile != null ? SafeConvert.ToInt32(availableOperatorProfile["access_level"]) : 0;
                  }
                  if (availableOperatorAccessLevel < shiftOperatorAccessLevel)
                     continue;
               }
               // Each accepted shift is merged into the accumulated list, and the merge result
               // replaces that list every time.
               DbShift.GetMergedShiftList(shiftList.ToArray(),
                  shift, true, out shiftList, out _, out _);
            }
         }
         // Per-shop defragmentation runs only after all shifts have been merged.
         DefragmentShiftList(shiftList);
         return shiftList;
      }
      /// <summary>
      /// Regroups the shifts by shop and defragments each group with that shop's closing period and
      /// end-of-day offset, rewriting the caller's list in place. The result is grouped by shop
      /// rather than in the original order.
      /// </summary>
      protected static void DefragmentShiftList(List<DbShift> shiftList)
      {
         if (shiftList == null)
            return;
         var shiftListPerShop = new Dictionary<int, List<DbShift>>();
         foreach (var s in shiftList)
         {
            if (!shiftListPerShop.ContainsKey(s.ShopID))
               shiftListPerShop.Add(s.ShopID, new List<DbShift>());
            shiftListPerShop[s.ShopID].Add(s);
         }
         shiftList.Clear();
         foreach (var shopId in shiftListPerShop.Keys)
         {
            var everythingOk = false;
            var shiftsFromShop = shiftListPerShop[shopId];
            // Defaults used when no shop data is found: a daily period and a zero offset.
            var operatorShiftClosingsPeriod = DbSubsidy.ScalingPeriod.Day;
            var endOfDayOffset = 0m;
            // Settings come from the associated shop when its ID matches. Otherwise they come from
            // the server, and failing that from the local database.
            if (AdminShop != null && AdminShop.ID == shopId)
            {
               operatorShiftClosingsPeriod = (DbSubsidy.ScalingPeriod)SafeConvert.ToInt32(AdminShop["OPERATOR_CLOSINGS_PERIOD"]);
               endOfDayOffset = SafeConvert.ToDecimal(AdminShop["end_of_day_offset"]);
            }
            else if (Globals.Server != null)
            {
               var shop = Globals.Server.SelectRecord(Globals.DbAlias, "SELECT end_of_day_offset, operator_closings_period FROM shops WHERE id = " + shopId);
               if (shop != null)
               {
                  operatorShiftClosingsPeriod = (DbSubsidy.ScalingPeriod)SafeConvert.ToInt32(shop["operator_closings_period"]);
                  endOfDayOffset = SafeConvert.ToDecimal(shop["end_of_day_offset"]);
               }
               else
                  everythingOk = true;
            }
            else if (LocalDB != null)
            {
               var shop = LocalDB.SelectObject<DbShop>(shopId);
               if (shop != null)
               {
                  operatorShiftClosingsPeriod = shop.OperatorClosingsPeriod;
                  endOfDayOffset = (decimal)shop.EndOfDayOffset;
               }
               else
               {
                  Trace.Log("Warning: shops table should be downloaded in OnDownloadLocalDB Admin event, to properly defragment operator shifts from all shops!");
                  everythingOk = true;
               }
            }
            // everythingOk is set only when the shop row is missing, and it only triggers this
            // warning. Defragmentation still runs with the default settings.
            if (everythingOk)
               Trace.Log("Warning: could not defragment operator shifts in drawer count form");
            // The period and offset found above drive the defragmentation. Both middle arguments
            // are passed as null.
            DbShift.DefragmentShiftList(shiftsFromShop.ToArray(), null, null, operatorShiftClosingsPeriod, (double)endOfDayOffset, out shiftsFromShop);
            shiftList.AddRange(shiftsFromShop);
         }
      }
      

      /// <summary>
      /// Only the directory collections and the ZM flag are set here.
      /// </summary>
      public Admin(bool isZM)
      {
         _pluginsDirectories = new StringCollection();
         ReportsDirectories = new StringCollection();
         _isZM = isZM;
      }

      /// <summary>
      /// Thread exception handler. A DbFieldNotFoundException is treated as a stale cache: open MDI
      /// children are flagged to close and the cache is refreshed. Other exceptions are logged, and
      /// the third log argument is true only when the sender (the current thread when there is none)
      /// is not a background thread.
      /// </summary>
      public void OnThreadException(object sender, ThreadExceptionEventArgs e)
      {
         if (e.Exception is DbFieldNotFoundException)
         {
            Trace.LogException(e.Exception, "Possible cache inconsistency");
            QUAVORIXMessageBox.Show(e.Exception.Message + "\nRefreshing Cache");
               
            // Open MDI children are only flagged to close; the cache refresh follows after the
            // loop.
            foreach (Form f in mainForm.MdiChildren)
            {
               FormBase fb = f as FormBase;
               if (fb != null)
               {
                  fb.FormToClose = true;
               }
            }
            RefreshCache();
                    
      }
         else
         {
            Thread t = (Thread)sender ?? Thread.CurrentThread;
            Trace.LogException(e.Exception, "", !t.IsBackground);
         }
      }

      public static bool LicenseValid
      {
         get
         {
            // A missing validity entry is written back as 0, so reading this property can change
            // LicenseData.
            if(!LicenseData.Contains("validity"))
               LicenseData["validity"] = 0;  // Valid

            bool valid = Convert.ToInt32(LicenseData["validity"]) == 0;

            // Each device count is checked only when both its licensed and current entries exist.
            // A current count above the licensed one fails, for example 5 licensed and 6 current.
            if (valid && LicenseData.Contains("LicensedFrontEndNumber") && LicenseData.Contains("CurrentFrontEndNumber"))
               valid = Convert.ToInt32(LicenseData["LicensedFrontEndNumber"]) >= Convert.ToInt32(LicenseData["CurrentFrontEndNumber"]);

            if (valid && LicenseData.Contains("LicensedVendingNumber") && LicenseData.Contains("CurrentVendingNumber"))
               valid = Convert.ToInt32(LicenseData["LicensedVendingNumber"]) >= Convert.ToInt32(LicenseData["CurrentVendingNumber"]);

            if (valid && LicenseData.Contains("LicensedCashLoaderNumber") && LicenseData.Contains("CurrentCashLoaderNumber"))
               valid = Convert.ToInt32(LicenseData["LicensedCashLoaderNumber"]) >= Convert.ToInt32(LicenseData["CurrentCashLoaderNumber"]);

            if (valid && LicenseData.Contains("LicensedWirelessNumber") && LicenseData.Contains("CurrentWirelessNumber"))
               valid = Convert.ToInt32(LicenseData["LicensedWirelessNumber"]) >= Convert.ToInt32(LicenseData["CurrentWirelessNumber"]);

            // When realtime stock is present, convention_activation2 must also be true.
            if (valid && RealtimeStockPresent && LicenseData.Contains("convention_activation2"))
               valid = Convert.ToBoolean(LicenseData["convention_activation2"]);

            // A true TemporaryLicense overrides any failed check above.
            if (!valid && LicenseData.Contains("TemporaryLicense"))
               valid = Convert.ToBoolean(LicenseData["TemporaryLicense"]);

            return valid;
         }
      }

      public static LicenseTypes LicenseType
      {
         get
         {
            try
            {
               // A missing entry or a value that does not cast falls into the catch and yields
               // None.
               return (LicenseTypes)LicenseData["LicenseType"];
            }
            catch (Exception)
            {
               Trace.Trc("Unable to get license. Set LicenseType to None.");
               return LicenseTypes.None;
            }
         }
      }

      public static bool BetaKeyActive { get; set; }

      internal static bool RealtimeStockPresent { get; set; }

      public static bool TemporaryLicense
      {
         get
         {
            if (LicenseData.Contains("TemporaryLicense") && Convert.ToBoolean(LicenseData["TemporaryLicense"]))
               return true;

            return false;
         }
      }

      internal static int LicensedFrontEndNumber
      {
         get
         {
            // Without an entry the count is unlimited (int.MaxValue). The other Licensed*Number
            // properties follow the same rule.
            if (LicenseData.Contains("LicensedFrontEndNumber"))
               return Convert.ToInt32(LicenseData["LicensedFrontEndNumber"]);
            return int.MaxValue;
         }
      }

      internal static int LicensedVendingNumber
      {
         get
         {
            if (LicenseData.Contains("LicensedVendingNumber"))
               return Convert.ToInt32(LicenseData["LicensedVendingNumber"]);
            return int.MaxValue;
         }
      }

      internal static int LicensedCashLoaderNumber
      {
         get
         {
            if (LicenseData.Contains("LicensedCashLoaderNumber"))
               return Convert.ToInt32(LicenseData["LicensedCashLoaderNumber"]);
            return int.MaxValue;
         }
      }

      internal static int LicensedWirelessNumber
      {
         get
         {
            if (LicenseData.Contains("LicensedWirelessNumber"))
               return Convert.ToInt32(LicenseData["LicensedWirelessNumber"]);
            return int.MaxValue;
         }
      }

      internal static int LicensedKitchenMonitorNumber
      {
         get
         {
            if (LicenseData.Contains("LicensedKitchenMonitorNumber"))
               return Convert.ToInt32(LicenseData["LicensedKitchenMonitorNumber"]);
            return int.MaxValue;
         }
      }

      internal static int LicensedInfoTerminalNumber
      {
         get
         {
            if (LicenseData.Contains("LicensedInfoTerminalNumber"))
               return Convert.ToInt32(LicenseData["LicensedInfoTerminalNumber"]);
            return int.MaxValue;
         }
      }

      internal static int CurrentVendingMachineNumber
      {
         get
         {
            // Each Current*Number property runs a COUNT query on enabled tills of its till_type
            // values on every read. Nothing is cached.
            return Convert.ToInt32(Globals.SelectRecord("SELECT COUNT(*) till_count FROM tills WHERE enabled=1 AND till_type=2")["till_count"]);
         }
      }

      internal static int CurrentFrontEndNumber
      {
         get
         {
            // This count covers till types 1 and 7 and the range 80 through 99 inclusive.
            return Convert.ToInt32(Globals.SelectRecord("SELECT COUNT(*) till_count FROM tills WHERE enabled=1 AND (till_type=1 OR till_type=7 OR till_type BETWEEN 80 AND 99)")["till_count"]);
         }
      }

      internal static int CurrentCashLoaderNumber
      {
         get
         {
            return Convert.ToInt32(Globals.SelectRecord("SELECT COUNT(*) till_count FROM tills WHERE enabled=1 AND till_type=3")["till_count"]);
         }
      }

      internal static int CurrentWirelessNumber
      {
         get
         {
            return Convert.ToInt32(Globals.SelectRecord("SELECT COUNT(*) till_count FROM tills WHERE enabled=1 AND (till_type=4 OR till_type=9)")["till_count"]);
         }
      }

      internal static int CurrentKitchenMonitorNumber
      {
         get
         {
            return Convert.ToInt32(Globals.SelectRecord("SELECT COUNT(*) till_count FROM tills WHERE enabled=1 AND till_type=6")["till_count"]);
         }
      }

      internal static int CurrentInfoTerminalNumber
      {
         get
         {
            return Convert.ToInt32(Globals.SelectRecord("SELECT COUNT(*) till_count FROM tills WHERE enabled=1 AND till_type=12")["till_count"]);
         }
      }

      internal static bool LoyaltyBundleActive
      {
         get
         {
            // A missing entry means active, unlike ModuleMultiCountryActive, where a missing entry
            // means inactive.
            return !LicenseData.Contains("LoyaltyBundleActive") || Convert.ToBoolean(LicenseData["LoyaltyBundleActive"]);
         }
      }
      
      private static bool ModuleDrinkDispenserActive
      {
         get
         {
            // Without a license entry, TemporaryOverrideModuleDrinkDispenserActive decides.
            if (LicenseData.Contains("ModuleDrinkDispenserActive"))
               return Convert.ToBoolean(LicenseData["ModuleDrinkDispenserActive"]);
            else
               return TemporaryOverrideModuleDrinkDispenserActive;
         }
      }

      internal static bool ModuleMultiCountryActive
      {
         get
         {
            return LicenseData.Contains("ModuleMultiCountryActive") && Convert.ToBoolean(LicenseData["ModuleMultiCountryActive"]);
         }
      }
      internal static bool MultiCountry
      {
         get
         {
            // Needs both the system parameter flag and the licensed module. Reading
            // SystemParameters here triggers its lazy load.
            return SystemParameters != null && (SystemParameters.MultiCountry && ModuleMultiCountryActive);
         }
      }
   }
}
