using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using FluentFTP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Timers;
using System.Xml;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Properties;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Core.CommonLogic.Logging;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.Server.Licensing;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData.Licensing;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;
using static QUAVORIX.Admin.Components.LoginForm;
using TextBox = DevExpress.XtraEditors.TextEdit;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Derives from FormBase, whose dbController reads and saves the license info record. The form
    /// hooks that controller's load, update and undo events in InitializeComponent and attaches
    /// extra detail tables to the loaded record.
    /// </summary>
    public class LicenseDataForm : QUAVORIX.Admin.Components.FormBase
    {
        /// <summary>
        /// The values are cast to and from the integer license_mode column, so their order matters:
        /// TillBased is stored as 0 and ShopBased as 1.
        /// </summary>
        private enum ModuleLicenseModes { TillBased, ShopBased }

        /// <summary>
        /// Pairs one module definition from the license XML with its detail row in
        /// ad_license_details46. LoadModuleData sorts the list of these by order number and builds
        /// one group box for each.
        /// </summary>
        private class VisibleModule : IComparable<VisibleModule>
        {
            /// <summary>
            /// Non-empty only for the first module in a run that shares a header.
            /// CreateModuleControls draws a banner label above the group whenever this is set.
            /// </summary>
            public string HeaderText;
            public string ModuleId;
            public string ModuleDescription;
            public int ModuleOrderNumber;

            /// <summary>
            /// Used as the caption of the number label when ShowExtraNumber is set. It is already
            /// passed through Trl.T by LoadModuleData.
            /// </summary>
            public string ExtraNumberDescription;

            /// <summary>
            /// The detail row that carries the till and shop child tables. Update replaces it, and
            /// InsertRecord may replace it, so other code should read it through this field each
            /// time rather than keep a copy.
            /// </summary>
            public DbDataRecord ModuleRecord;

            /// <summary>
            /// Set by LoadModuleData to the group box that CreateModuleControls returns for this
            /// module.
            /// </summary>
            public GroupBox LinkedGroupBox;


            /// <summary>
            /// Reads is_global from the record on each access, so it follows changes made by
            /// AddVisibleModule or by Update.
            /// </summary>
            public bool GlobalModule => Convert.ToBoolean(ModuleRecord["is_global"]);

            /// <summary>
            /// Casts the stored integer straight to the enum, for example 1 becomes ShopBased.
            /// </summary>
            public ModuleLicenseModes LicenseMode => (ModuleLicenseModes)Convert.ToInt32(ModuleRecord["license_mode"]);

            /// <summary>
            /// The result is inserted as-is into the till and shop queries in CreateModuleControls
            /// after "till_type IN".
            /// </summary>
            public string TillFilter
            {
                get
                {
                    if (string.IsNullOrEmpty(ModuleRecord["till_type_filter"].ToString()))
                    {
                        // An empty filter becomes "(-1)", so the SQL "till_type IN …" clause stays
                        // valid and matches no till type.
                        return "(-1)";
                    }
                    else
                    {
                        // Returns the stored text unchanged, for example "(1,4,7)" as built by
                        // GetTillsFilter.
                        return ModuleRecord["till_type_filter"].ToString();
                    }
                }
            }

            /// <summary>
            /// When true, CreateModuleControls shows the extra number labels, and this takes
            /// precedence over both the global and the till or shop layouts.
            /// </summary>
            public bool ShowExtraNumber => Convert.ToBoolean(ModuleRecord["show_extra_number"]);

            /// <summary>
            /// Uses subtraction for the comparison. Order numbers are expected to be small enough
            /// that the difference cannot overflow int.
            /// </summary>
            public int CompareTo(VisibleModule other) => ModuleOrderNumber - other.ModuleOrderNumber;

            /// <summary>
            /// Update runs while ModuleRecord is still null, so no definition flags are copied and
            /// the given record is taken exactly as passed.
            /// </summary>
            public VisibleModule(string moduleID, string moduleDescription, DbDataRecord moduleRecord)
            {
                this.ModuleId = moduleID;
                this.Update(moduleDescription, moduleRecord);
            }

            /// <summary>
            /// Chains to the full constructor and then sets the header text, so the detail record
            /// is built before HeaderText is assigned.
            /// </summary>
            public VisibleModule(string headerText, int moduleOrderNum, string moduleID, string moduleDescription, bool global, ModuleLicenseModes licenseMode, bool showExtraNumber, string extraNumberDescription, DbDataTable detailsTable, KeyboardConfig.KeyboardTypes[] tillTypes)
                : this(moduleOrderNum, moduleID, moduleDescription, global, licenseMode, showExtraNumber, extraNumberDescription, detailsTable, tillTypes)
            {
                this.HeaderText = headerText;
            }

            /// <summary>
            /// Builds a new in-memory detail record even when detailsTable already holds a row for
            /// this module. In that case the new record is not added to the table, and
            /// UpdateVisibleModule later swaps the stored row into this object.
            /// </summary>
            public VisibleModule(int moduleOrderNum, string moduleID, string moduleDescription, bool global, ModuleLicenseModes licenseMode, bool showExtraNumber, string extraNumberDescription, DbDataTable detailsTable, KeyboardConfig.KeyboardTypes[] tillTypes)
            {
                this.ModuleId = moduleID;
                this.ModuleDescription = moduleDescription;
                this.ModuleOrderNumber = moduleOrderNum;
                this.ExtraNumberDescription = extraNumberDescription;
                // A module with no stored detail row gets a fresh in-memory record with a negative
                // ID, zero counts and empty till and shop child tables. LoadModuleData inserts it
                // later.
                this.ModuleRecord = new DbDataRecord(LicenseDataForm.AdLicenseDetails46);
                // Each read of NewRecordID yields a new negative number, so every new in-memory
                // record gets a distinct ID.
                this.ModuleRecord["id"] = NewRecordID;
                this.ModuleRecord["module_id"] = moduleID;
                this.ModuleRecord["module_description"] = moduleDescription;
                this.ModuleRecord["license_mode"] = (int)licenseMode;
                this.ModuleRecord["is_global"] = global;
                this.ModuleRecord["global_active"] = false;
                this.ModuleRecord["num_tills"] = 0;
                // Stores the till types as an SQL IN list, or as an empty string when there are
                // none.
                this.ModuleRecord["till_type_filter"] = GetTillsFilter(tillTypes);
                this.ModuleRecord["show_extra_number"] = showExtraNumber;
                this.ModuleRecord["extra_number"] = 0;
                // Both child tables name license_detail_id as the column that links their rows to
                // this detail record.
                DbDataTable dtTills = new DbDataTable(LicenseDataForm.AdLicenseDetTills46);
                dtTills.ForeignKeyField = "license_detail_id";
                this.ModuleRecord.AddOrReplaceTable(dtTills);
                DbDataTable dtShops = new DbDataTable(LicenseDataForm.AdLicenseDetShops46);
                dtShops.ForeignKeyField = "license_detail_id";
                this.ModuleRecord.AddOrReplaceTable(dtShops);
                DbDataRecord recordInSet = null;
                // The new record is added to detailsTable only if no row with the same module_id
                // exists yet, so a module is never listed twice.
                for (int i = 0; i < detailsTable.RecordCount; i++)
                {
                    if (SafeConvert.ToString(detailsTable.GetRecord(i)["module_id"]) == moduleID)
                    {
                        recordInSet = detailsTable.GetRecord(i);
                        break;
                    }
                }
                if (recordInSet == null)
                {
                    // Only reached when no stored row carries this module_id, so detailsTable
                    // never ends up with two rows for the same module from this constructor.
                    detailsTable.AddRecord(this.ModuleRecord);
                }
            }

            /// <summary>
            /// Builds an SQL IN list from the till types, for example types 1, 4 and 7 give
            /// "(1,4,7)". Null or empty input gives an empty string, which TillFilter then turns
            /// into "(-1)".
            /// </summary>
            public static string GetTillsFilter(KeyboardConfig.KeyboardTypes[] tillTypes)
            {
                // Either stays empty or becomes a parenthesised, comma-separated list of integer
                // casts of the enum values.
                StringBuilder filter;
                if (tillTypes == null || tillTypes.Length == 0)
                {
                    filter = new StringBuilder("");
                }
                else
                {
                    filter = new StringBuilder("(");
                    foreach (KeyboardConfig.KeyboardTypes kt in tillTypes)
                    {
                        // Each type is written as its integer value followed by a comma, for
                        // example type 4 gives "4,".
                        filter.Append(((int)kt).ToString() + ",");
                    }
                    // Drops the trailing comma added by the last loop pass. This is reached only
                    // when at least one type was appended.
                    filter.Length--;
                    filter.Append(")");
                }
                // For example, a single type 3 gives "(3)".
                return filter.ToString();
            }

            /// <summary>
            /// Replaces the held record with a newly loaded one. The definition flags are carried
            /// over only when a record is already held.
            /// </summary>
            internal void Update(string moduleDescription, DbDataRecord moduleRecord)
            {
                this.ModuleDescription = moduleDescription;
                if (this.ModuleRecord != null)
                {
                    // On an update, the definition-driven flags (is_global, license_mode,
                    // till_type_filter, show_extra_number) are copied from the current record into
                    // the incoming one. The module definitions stay authoritative over whatever
                    // the database row holds.
                    moduleRecord["is_global"] = ModuleRecord["is_global"];
                    moduleRecord["license_mode"] = ModuleRecord["license_mode"];
                    moduleRecord["till_type_filter"] = ModuleRecord["till_type_filter"];
                    moduleRecord["show_extra_number"] = ModuleRecord["show_extra_number"];
                }
                // The incoming record replaces the current one, together with whatever till and
                // shop child tables it carries.
                this.ModuleRecord = moduleRecord;
            }
        }

        /// <summary>
        /// Stored in a module group box's Tag. The expand, check and tree handlers read it to reach
        /// the module, its tree, its expanded state and its position in moduleControls.
        /// </summary>
        private class GroupData
        {
            /// <summary>
            /// The module whose detail record the tree's check handlers edit.
            /// </summary>
            public VisibleModule ModuleData;
            /// <summary>
            /// The tree inside the group. It stays null for extra-number and global layouts, which
            /// have no expand button.
            /// </summary>
            public TreeList TreeList;
            /// <summary>
            /// False at creation, so the first "+" click expands the tree.
            /// </summary>
            public bool Expanded;
            /// <summary>
            /// Set at the end of CreateModuleControls to the group's index in moduleControls.
            /// </summary>
            public int GroupIndex;
        }

        /// <summary>
        /// Carried in the Tag of the fixed info buttons and of each module's help button.
        /// pbInfo_Click reads it to open the sublicense details.
        /// </summary>
        private class DetailsCodeDescription
        {
            internal string ModuleCode;
            internal string Description;
        }

        /// <summary>
        /// Static, so one counter is shared by every instance of the form for the life of the
        /// process, and negative IDs stay distinct across reloads.
        /// </summary>
        private static int _newRecordID = -1;

        /// <summary>
        /// Table names used in queries, in DbDataRecord and DbDataTable constructors and in
        /// GetTable lookups, so each string has to match the real table name exactly.
        /// </summary>
        private const string AdLicenseDetails46 = "ad_license_details46";
        private const string AdLicenseDetTills46 = "ad_license_det_tills46";
        private const string AdLicenseDetShops46 = "ad_license_det_shops46";
        private const string AdLicenseArchive46 = "ad_license_archive46";

        /// <summary>
        /// Codes A, B and C, the company data and the module definitions XML. It may be null, in
        /// which case ViewLicenseData warns and ArchiveLicense uses empty codes.
        /// </summary>
        private LicenseData _licenseData;
        /// <summary>
        /// Licensed counts, per-module quantities, license type and module details, as returned by
        /// GetLicenseInfo2. It feeds the labels, LoadModuleData and the save-time checks.
        /// </summary>
        private QUAVORIX.Core.CommonLogic.Licensing.LicenseInfo _licenseInfo;

        /// <summary>
        /// Set at the end of Load and cleared on the first VisibleChanged, so that first showing
        /// skips a second reload.
        /// </summary>
        private bool _justLoaded;
        /// <summary>
        /// Holds the pending one-shot timer, or null once it has fired.
        /// </summary>
        private System.Timers.Timer checkTimer;

        /// <summary>
        /// Rebuilt as a new list by each LoadModuleData call.
        /// </summary>
        private List<VisibleModule> visibleModules;

        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblLicenseOwner;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblLicenseID;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblExpirationDate;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVendingLicenses;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblFrontEndLicenses;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblAdminLicenses;
        private DevExpress.XtraEditors.GroupControl pnlLicenseNumbers;
        private DevExpress.XtraEditors.GroupControl pnlLicenseCodes;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCashLoaderLicenses;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblWirelessLicenses;
        private System.Windows.Forms.OpenFileDialog dlgOpen;
        private System.Windows.Forms.SaveFileDialog dlgSave;
        private QUAVORIX.Admin.Components.DbTextEdit edLicenseOwner;
        private QUAVORIX.Admin.Components.DbTextEdit edLicenseID;
        private DevExpress.XtraEditors.SimpleButton btnImportLicense;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMonitorLicenses;
        /// <summary>
        /// Designer container, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabMain;
        private DevExpress.XtraTab.XtraTabPage tabModules;
        private DevExpress.XtraEditors.XtraScrollableControl scrModules;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCardInfoLicenses;
        private DevExpress.XtraEditors.SimpleButton btnAdminFranchisingDetails;
        private DevExpress.XtraEditors.SimpleButton pbInfoInfoTerminal;
        private DevExpress.XtraEditors.SimpleButton pbInfoKitchen;
        private DevExpress.XtraEditors.SimpleButton pbInfoWireless;
        private DevExpress.XtraEditors.SimpleButton pbInfoCashLoader;
        private DevExpress.XtraEditors.SimpleButton pbInfoVending;
        private DevExpress.XtraEditors.SimpleButton pbInfoFrontEnd;
        private DevExpress.XtraEditors.SimpleButton pbInfoAdmin;
        private DevExpress.XtraEditors.SimpleButton btnExportLicenseRequest;
        private DevExpress.XtraEditors.SimpleButton pbInfoSelfOrdering;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSelfOrderingLicenses;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblExpirationDateValue;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSelfOrderingLicensesValue;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCardInfoLicensesValue;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMonitorLicensesValue;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblWirelessLicensesValue;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCashLoaderLicensesValue;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVendingLicensesValue;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblFrontendLicensesValue;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblAdminLicensesValue;
        private DevExpress.XtraEditors.SimpleButton btnShowCurrentCodes;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblRefreshingStatus;
        private DevExpress.XtraEditors.SimpleButton btnRefreshLicense;
        private DevExpress.XtraEditors.CheckEdit chkConnectToLicenseServer;
        private DevExpress.XtraEditors.SimpleButton btnRequestInternalLicense;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblLicenseType;
        private DevExpress.XtraEditors.SimpleButton btnLSCommands;

        #region Static properties
        /// <summary>
        /// Post-decrement returns the current value and then lowers it, so the first read gives -1,
        /// the next -2 and so on.
        /// </summary>
        private static int NewRecordID
        {
            get
            {
                return _newRecordID--;
            }
        }
        #endregion

        #region Form Load
        /// <summary>
        /// Runs InitializeComponent first, so every control exists before the reflection and the
        /// visibility steps below.
        /// </summary>
        public LicenseDataForm()
        {
            InitializeComponent();
            if (!this.DesignMode)
            {
                // Looks up a field named checkLicense declared on FormBase, of any visibility, and
                // sets it to false on this instance when it exists. Nothing happens when the field
                // is absent.
                System.Reflection.FieldInfo checkLicense = typeof(FormBase).GetField("checkLicense", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                if (checkLicense != null)
                {
                    checkLicense.SetValue(this, false);
                }
                // The franchising details button appears only when the ad_license_franchising
                // table exists in the current database alias.
                this.btnAdminFranchisingDetails.Visible = Globals.Server.TableExists(Globals.DbAlias, "ad_license_franchising");
            }
        }

        /// <summary>
        /// Re-adds the selected record IDs after clearing, so the same records are loaded again
        /// from the database.
        /// </summary>
        public void ReloadLicenseInfo()
        {
            // The selected IDs are collected first, because Clear empties SelectedRecords before
            // the records are added back.
            List<int> selectedIds = new List<int>();
            foreach (DbDataRecord record in dbController.SelectedRecords)
            {
                selectedIds.Add(record.ID);
            }
            this.dbController.Clear();
            foreach (int recordID in selectedIds)
            {
                this.dbController.AddRecord(recordID);
            }
        }
        #endregion

        #region dbController events
        /// <summary>
        /// Disposes the designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs when the dbController assigns its table. With no record, import, export and refresh
        /// are all disabled.
        /// </summary>
        private void dbController_AssignUnboundedControls(DbDataTable table)
        {
            this.btnImportLicense.Enabled = table.RecordCount > 0;
            this.btnExportLicenseRequest.Enabled = table.RecordCount > 0;
            this.btnRefreshLicense.Enabled = false;
            if (table.RecordCount > 0)
                this.btnRefreshLicense.Enabled = ConnectionToLicenseServerEnabled() == true;
            // The internal-license button is shown only when a record exists and
            // License.CanRequestInternalLicense is true.
            this.btnRequestInternalLicense.Visible = table.RecordCount > 0 && License.CanRequestInternalLicense;
        }

        /// <summary>
        /// Each time the dbController loads a record, the Modules tab is rebuilt for it.
        /// </summary>
        private void dbController_LoadExtraRecordData(DbDataRecord record)
        {
            LoadModuleData(record);
        }

        private bool dbController_BeforeUpdate()
        {
            // Runs before the dbController saves. It pushes sub-item selections, warns when a
            // module has more tills or shops selected than it is licensed for, and archives the
            // current codes. It always returns true, so the warnings never block the save.
            DbDataTable dtLicenseDetails = dbController.SelectedRecords.GetRecord(0).GetTable(AdLicenseDetails46);
            CopyDetailsToSubItems(dtLicenseDetails);
            foreach (DbDataRecord licenseDet in dtLicenseDetails)
            {
                // Licensed count, mode and global flag come from the license info for this
                // module_id, not from the detail row's own columns.
                LicenseInfoModule infoModule = _licenseInfo.ModuleDetailsPerModule(licenseDet["module_id"].ToString());
                if (!infoModule.IsGlobal)
                {
                    if (infoModule.LicenseMode == LicenseModes.TillBased)
                    {
                        // Counts the rows by enumerating the child table, for example three till
                        // rows give 3.
                        int numTillsSelected = 0;
                        foreach (DbDataRecord tillRecord in licenseDet.GetTable(AdLicenseDetTills46))
                        {
                            numTillsSelected++;
                        }
                        // The count is taken after CopyDetailsToSubItems, so sub-modules are
                        // checked on the selection they inherit from their parent.
                        if (numTillsSelected > infoModule.LicensedCount)
                        {
                            // The warning is shown once per over-selected module and does not
                            // change the selection.
                            QUAVORIXMessageBox.Show(Trl.T("The selected tills for module {0} ({1}) is higher than the declared\nnumber of tills ({2}).", infoModule.ModuleDescription, numTillsSelected, infoModule.LicensedCount), Trl.T("License error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else if (infoModule.LicenseMode == LicenseModes.ShopBased)
                    {
                        int numShopsSelected = 0;
                        foreach (DbDataRecord shopRecord in licenseDet.GetTable(AdLicenseDetShops46))
                        {
                            numShopsSelected++;
                        }
                        if (numShopsSelected > infoModule.LicensedCount)
                        {
                            QUAVORIXMessageBox.Show(Trl.T("The selected shops for module {0} ({1}) is higher than the declared\nnumber of shops ({2}).", infoModule.ModuleDescription, numShopsSelected, infoModule.LicensedCount), Trl.T("License error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            // Archives the current codes on every save, after the checks have run.
            ArchiveLicense();
            return true;
        }

        /// <summary>
        /// Before saving, each parent module that has sub-items pushes its till and shop selection
        /// down to those sub-modules. The sub-modules' own selections are wiped first and rebuilt
        /// from the parent. Global parents are skipped.
        /// </summary>
        private void CopyDetailsToSubItems(DbDataTable licDetTable)
        {
            foreach (DbDataRecord record in licDetTable)
            {
                string moduleID = SafeConvert.ToString(record["module_id"]);
                // subItemsPerModule is filled from the module definitions by LoadModuleData, so no
                // copying happens until that has run at least once.
                if (subItemsPerModule.ContainsKey(moduleID) && !SafeConvert.ToBoolean(record["is_global"]))
                {
                    List<string> subItems = subItemsPerModule[moduleID];
                    DbDataTable tillTable = record.GetTable(LicenseDataForm.AdLicenseDetTills46);
                    DbDataTable shopTable = record.GetTable(LicenseDataForm.AdLicenseDetShops46);
                    // For each sub-module ID, the whole detail table is scanned for the row with
                    // that module_id. An ID with no matching row is skipped.
                    foreach (string subItemModuleId in subItems)
                    {
                        foreach (DbDataRecord subModuleRecord in licDetTable)
                        {
                            if (SafeConvert.ToString(subModuleRecord["module_id"]) == subItemModuleId)
                            {
                                DbDataTable subTillTable = subModuleRecord.GetTable(LicenseDataForm.AdLicenseDetTills46);
                                DbDataTable subShopTable = subModuleRecord.GetTable(LicenseDataForm.AdLicenseDetShops46);
                                // Deletes from the end, so removing a record does not shift the
                                // indexes still to be visited.
                                for (int i = subTillTable.RecordCount - 1; i >= 0; i--)
                                {
                                    subTillTable.DeleteRecord(subTillTable.GetRecord(i));
                                }
                                for (int i = subShopTable.RecordCount - 1; i >= 0; i--)
                                {
                                    subShopTable.DeleteRecord(subShopTable.GetRecord(i));
                                }
                                // Counts the tills copied so far, which CanSelectPerSubModule
                                // compares with the sub-module's num_tills.
                                int tillCount = 0;
                                foreach (DbDataRecord tillRecord in tillTable)
                                {
                                    // Copies tills only while the sub-module's licensed count
                                    // allows. For example, with num_tills = 2 and 5 parent tills,
                                    // only the first 2 are copied.
                                    if (CanSelectPerSubModule(subModuleRecord, tillCount, "tills"))
                                    {
                                        // Each copy is a new row with a fresh negative ID that
                                        // points at the sub-module's record through
                                        // license_detail_id and takes the parent's till_id.
                                        DbDataRecord newTillRecord = new DbDataRecord(LicenseDataForm.AdLicenseDetTills46);
                                        newTillRecord.ID = NewRecordID;
                                        newTillRecord["license_detail_id"] = subModuleRecord.ID;
                                        newTillRecord["till_id"] = tillRecord["till_id"];
                                        subTillTable.AddRecord(newTillRecord);
                                        tillCount++;
                                    }
                                }
                                // Each parent shop that CanSelectPerSubModule accepts is added to
                                // the sub-module as a new row with a fresh negative ID and the
                                // parent's shop_id.
                                foreach (DbDataRecord shopRecord in shopTable)
                                {
                                    if (CanSelectPerSubModule(subModuleRecord, tillCount, "shops"))
                                    {
                                        DbDataRecord newShopRecord = new DbDataRecord(LicenseDataForm.AdLicenseDetShops46);
                                        newShopRecord.ID = NewRecordID;
                                        newShopRecord["license_detail_id"] = subModuleRecord.ID;
                                        newShopRecord["shop_id"] = shopRecord["shop_id"];
                                        subShopTable.AddRecord(newShopRecord);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for global modules. Otherwise it returns whether one more item fits under
        /// the record's "num_" + entityName count, for example "num_tills".
        /// </summary>
        private bool CanSelectPerSubModule(DbDataRecord licDet, int alreadySelectedCount, string entityName)
        {
            // A global module can hold no per-item selection, so it always gets false.
            bool globalModule = SafeConvert.ToBoolean(licDet["is_global"]);
            if (globalModule)
            {
                return false;
            }
            // For example, entityName "tills" reads num_tills. With num_tills = 3, a count of 2
            // gives true and a count of 3 gives false.
            int subItemCount = SafeConvert.ToInt32(licDet["num_" + entityName]);
            return alreadySelectedCount < subItemCount;
        }
        #endregion

        /// <summary>
        /// A one-shot timer synchronized with the form, so CheckTimerElapsed runs on the UI thread.
        /// Each call creates a new timer.
        /// </summary>
        private void RestartCheckTimer()
        {
            // 1000 ms interval. Each call makes a new timer, and the field then refers only to the
            // latest one.
            checkTimer = new System.Timers.Timer(1000);
            // SynchronizingObject marshals the Elapsed call onto the form's UI thread, so the
            // handler can touch controls.
            checkTimer.SynchronizingObject = this;
            checkTimer.AutoReset = false;
            // The handler is attached before Start, so the one firing cannot be missed.
            checkTimer.Elapsed += CheckTimerElapsed;
            checkTimer.Start();
        }

        /// <summary>
        /// Runs on the UI thread about one second after import, refresh or internal-license
        /// success.
        /// </summary>
        private void CheckTimerElapsed(object o, ElapsedEventArgs e)
        {
            // The timer is disposed here because it never fires again once AutoReset is false.
            this.checkTimer.Dispose();
            this.checkTimer = null;
            // Calls License.CheckLicense with this form and two true flags.
            License.CheckLicense(this, true, true);
            // The main form menu is refreshed only when this form is hosted in a MainForm MDI
            // parent, so menu items follow the new license.
            MainForm mainForm = this.MdiParent as MainForm;
            if (mainForm != null)
            {
                mainForm.SetMenuVisibility();
            }
        }

        /// <summary>
        /// Keeps the archive limited to the current code A. Rows with another code A are deleted in
        /// SQL first. Among the rest, a row whose codes A and B match but code C differs is
        /// replaced, and an exact A/B/C match stops the method.
        /// </summary>
        private void ArchiveLicense()
        {
            // With no license data all three codes are empty, so the existing rows are still
            // pruned but no new archive row is written.
            string codeA = _licenseData != null ? _licenseData.CodeA : "";
            string codeB = _licenseData != null ? _licenseData.CodeB : "";
            string codeC = _licenseData != null ? _licenseData.CodeC : "";
            // Code A is quoted through SqlHelper.Quote before being joined into the DELETE.
            string sql = "DELETE FROM " + AdLicenseArchive46 + " WHERE code_a <> " + SqlHelper.Quote(codeA);
            Globals.Server.ExecuteSql(Globals.DbAlias, sql);
            DbDataTable archHist;
            // Reads back every row that survived the DELETE, which now all carry the current code
            // A.
            archHist = Globals.SelectTable("SELECT * FROM " + AdLicenseArchive46);
            if (archHist.RecordCount > 0)
            {
                bool alreadyStored = false;
                // An exact match on all three codes only sets the flag. A row with the same A and
                // B but another C is deleted from the in-memory table.
                foreach (DbDataRecord archRecord in archHist)
                {
                    if (archRecord["code_a"].ToString() == codeA && archRecord["code_b"].ToString() == codeB && archRecord["code_c"].ToString() == codeC)
                    {
                        alreadyStored = true;
                    }
                    if (archRecord["code_a"].ToString() == codeA && archRecord["code_b"].ToString() == codeB && archRecord["code_c"].ToString() != codeC)
                    {
                        archHist.DeleteRecord(archRecord.ID);
                    }
                }
                if (alreadyStored)
                {
                    // this one is already stored
                    return;
                }
                // Trims the archive to at most 5 rows, oldest archived_timestamp first, before a
                // new row may be added. The result can therefore reach 6 rows.
                if (archHist.RecordCount > 5)
                {
                    // SortedDictionary keeps its keys in ascending order, so Values yields the
                    // oldest archived_timestamp first.
                    SortedDictionary<DateTime, DbDataRecord> recordDates = new SortedDictionary<DateTime, DbDataRecord>();
                    foreach (DbDataRecord archRecord in archHist)
                    {
                        // SortedDictionary.Add throws if two archive rows share the same
                        // timestamp.
                        recordDates.Add(SafeConvert.ToDate(archRecord["archived_timestamp"]), archRecord);
                    }
                    // For example, with 7 rows the two oldest are deleted and the loop stops at 5.
                    foreach (DbDataRecord archRecord in recordDates.Values)
                    {
                        archHist.DeleteRecord(archRecord.ID);
                        if (archHist.RecordCount <= 5)
                        {
                            break;
                        }
                    }
                }
            }
            // A new archive row is written only when all three codes are non-empty. The earlier
            // deletions are saved by UpdateTable in either case.
            if (!string.IsNullOrEmpty(codeA) && !string.IsNullOrEmpty(codeB) && !string.IsNullOrEmpty(codeC))
            {
                // create archived record
                var archRecord = new DbDataRecord(LicenseDataForm.AdLicenseArchive46);
                // An ID of -1 marks the row as new for UpdateTable.
                archRecord["ID"] = -1;
                // Stamped with local time, which later trimming and the codes view both sort on.
                archRecord["archived_timestamp"] = DateTime.Now;
                archRecord["code_a"] = codeA;
                archRecord["code_b"] = codeB;
                archRecord["code_c"] = codeC;
                archHist.AddRecord(archRecord);
            }
            // Writes the additions and deletions made to archHist in this call.
            Globals.UpdateTable(archHist);
        }

        #region GUI Events
        #region Import license

        /// <summary>
        /// Ignores the DialogResult from ImportLicense.
        /// </summary>
        private void btnImportLicense_Click(object sender, EventArgs e)
        {
            ImportLicense();
        }

        /// <summary>
        /// Returns OK only after the license has been read, stored and reloaded. Cancel covers
        /// failed checks, a cancelled dialog and exceptions.
        /// </summary>
        protected virtual DialogResult ImportLicense()
        {
            // Starts as Cancel, so every early exit reports Cancel.
            DialogResult result = DialogResult.Cancel;
            if (!ImportExportChecks())
            {
                return result;
            }

            // The base directory is used only when no initial folder has been set.
            if (string.IsNullOrWhiteSpace(dlgOpen.InitialDirectory))
            {
                dlgOpen.InitialDirectory = Globals.BaseDirectory;
            }
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Reads the whole file as text. The import decodes it from Base64 UTF-8.
                    string licenseString = File.ReadAllText(dlgOpen.FileName);
                    // The button is disabled during the import and enabled again only on the
                    // success path through this block.
                    btnImportLicense.Enabled = false;
                    lblRefreshingStatus.Text = Trl.T("Importing license data from file");
                    // DoEvents lets the status label repaint before the import, which runs on the
                    // UI thread.
                    Application.DoEvents();
                    // ImportLicenseString catches its own exceptions and shows its own message, so
                    // this try mainly covers reading the file, the reload and archiving.
                    ImportLicenseString(licenseString);
                    lblRefreshingStatus.Text = "";
                    btnImportLicense.Enabled = true;
                    // Reloads the license data and info, the labels and the Modules tab before the
                    // check timer and archiving run.
                    ReloadLicenseData();
                    // The license check starts one second later on a one-shot timer, after this
                    // handler has finished.
                    RestartCheckTimer();
                    // Archives the codes just imported.
                    ArchiveLicense();
                    result = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    // Shows the exception message, and the result stays Cancel.
                    QUAVORIXMessageBox.Show(Trl.T("Error while importing license data:\n{0}", ex.Message), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    result = DialogResult.Cancel;
                }
            }
            return result;
        }

        /// <summary>
        /// Fetches fresh license data and info from the front-end server, refreshes the labels, and
        /// rebuilds the Modules tab only when a record is selected.
        /// </summary>
        private void ReloadLicenseData()
        {
            _licenseData = Admin.FrontEndServer.GetLicenseData(Globals.DbAlias);
            _licenseInfo = Admin.FrontEndServer.GetLicenseInfo2(Globals.DbAlias);
            ViewLicenseData();
            if (dbController.SelectedRecords.RecordCount > 0)
            {
                LoadModuleData(dbController.SelectedRecords.GetRecord(0));
            }
        }
        #endregion

        #region Export license request
        /// <summary>
        /// Exports only after the same checks as import. Nothing happens when there is no license
        /// data.
        /// </summary>
        private void btnExportLicenseRequest_Click(object sender, EventArgs e)
        {
            if (!ImportExportChecks()) return;
            if (_licenseData != null)
            {
                // The request uses the values in the editors, which may not have been saved yet,
                // unlike the import that reads original values.
                _licenseData.CompanyData.LicenseId = edLicenseID.DbValue.ToString();
                _licenseData.CompanyData.LicenseName = edLicenseOwner.DbValue.ToString();
                // Encodes the request JSON as Base64 UTF-8 text, which is the same encoding the
                // import decodes.
                string request = _licenseData.CompanyData.RequestJsonString.ToBase64UTF8();
                if (dlgSave.ShowDialog() == DialogResult.OK)
                {
                    // WriteAllText creates the file or overwrites it.
                    File.WriteAllText(dlgSave.FileName, request);
                    QUAVORIXMessageBox.Show(Trl.T("License request file has been saved."), Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        #endregion
        #endregion

        #region Methods
        #region Load license info
        /// <summary>
        /// Each fixed info button gets the module code that GetSublicensesPerCode is queried with,
        /// plus its label text as it stands when Load runs.
        /// </summary>
        private void LicenseDataForm_Load(object sender, EventArgs e)
        {
            this.pbInfoAdmin.Tag = new DetailsCodeDescription() { ModuleCode = "admin", Description = this.lblAdminLicenses.Text };
            this.pbInfoFrontEnd.Tag = new DetailsCodeDescription() { ModuleCode = "frontend", Description = this.lblFrontEndLicenses.Text };
            this.pbInfoVending.Tag = new DetailsCodeDescription() { ModuleCode = "vending", Description = this.lblVendingLicenses.Text };
            this.pbInfoCashLoader.Tag = new DetailsCodeDescription() { ModuleCode = "loader", Description = this.lblCashLoaderLicenses.Text };
            this.pbInfoWireless.Tag = new DetailsCodeDescription() { ModuleCode = "wireless", Description = this.lblWirelessLicenses.Text };
            this.pbInfoKitchen.Tag = new DetailsCodeDescription() { ModuleCode = "monitor", Description = this.lblMonitorLicenses.Text };
            this.pbInfoInfoTerminal.Tag = new DetailsCodeDescription() { ModuleCode = "cardinfo", Description = this.lblCardInfoLicenses.Text };
            this.pbInfoSelfOrdering.Tag = new DetailsCodeDescription() { ModuleCode = "selfordering", Description = this.lblSelfOrderingLicenses.Text };

            // In the designer no server calls are made, so labels keep their placeholder text.
            if (!this.DesignMode)
            {
                _licenseData = Admin.FrontEndServer.GetLicenseData(Globals.DbAlias);
                _licenseInfo = Admin.FrontEndServer.GetLicenseInfo2(Globals.DbAlias);
                ViewLicenseData();
            }

            lblRefreshingStatus.Text = "";
            // Keeps the check box in step when the license-server connection flag is changed
            // through License.
            License.OnConnectionToLicenseServerFlagChanged += this.License_OnConnectionToLicenseServerFlagChanged;
            // Checked by the VisibleChanged handler, so the first showing does not reload the data
            // that Load just read.
            _justLoaded = true;
        }

        /// <summary>
        /// Sets Checked, which leaves the check box checked or unchecked and never indeterminate.
        /// </summary>
        private void License_OnConnectionToLicenseServerFlagChanged(bool value)
        {
            this.chkConnectToLicenseServer.Checked = value;
        }

        /// <summary>
        /// Hides the license type label first, so it stays hidden when the method returns early.
        /// </summary>
        private void ViewLicenseData()
        {
            lblLicenseType.Visible = false;
            if (_licenseData == null)
            {
                // With no license data, the warning is shown and every other control keeps its
                // current value.
                QUAVORIXMessageBox.Show(Trl.T("License data not found"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // DateTime.MinValue stands for no expiry and is shown as "n.a.". Other dates use the
            // current culture's short date pattern "d".
            if (_licenseData.LicenseExpiryDate != DateTime.MinValue)
            {
                lblExpirationDateValue.Text = _licenseData.LicenseExpiryDate.ToString("d");
            }
            else
            {
                lblExpirationDateValue.Text = Trl.T("n.a.");
            }
            // Fills the bound editors from the license company data.
            edLicenseID.DbValue = _licenseData.CompanyData.LicenseId;
            edLicenseOwner.DbValue = _licenseData.CompanyData.LicenseName;
            lblAdminLicensesValue.Text = _licenseInfo.LicensedAdminNumber.ToString();
            lblFrontendLicensesValue.Text = _licenseInfo.LicensedFrontEndNumber.ToString();
            lblVendingLicensesValue.Text = _licenseInfo.LicensedVendingNumber.ToString();
            lblCashLoaderLicensesValue.Text = _licenseInfo.LicensedCashLoaderNumber.ToString();
            lblWirelessLicensesValue.Text = _licenseInfo.LicensedWirelessNumber.ToString();
            lblMonitorLicensesValue.Text = _licenseInfo.LicensedKitchenMonitorNumber.ToString();
            lblCardInfoLicensesValue.Text = _licenseInfo.LicensedInfoTerminalNumber.ToString();
            lblSelfOrderingLicensesValue.Text = _licenseInfo.LicensedSelfOrderingNumber.ToString();

            lblLicenseType.Visible = true;
            // LicenseNotFound hides the label again. The three other listed types set its text
            // while it stays visible.
            switch (_licenseInfo.LicenseType)
            {
                case LicenseTypes.LicenseNotFound:
                    lblLicenseType.Visible = false; break;
                case LicenseTypes.DemoLicense:
                    lblLicenseType.Text = Trl.T("DEMO LICENSE"); break;
                case LicenseTypes.InternalLicense:
                    lblLicenseType.Text = Trl.T("INTERNAL LICENSE"); break;
                case LicenseTypes.NoLicense:
                    lblLicenseType.Text = Trl.T("NO LICENSE"); break;
            }

            // Null from the system parameters becomes the indeterminate state, because the check
            // box allows a grayed value.
            bool? connectionToLs = ConnectionToLicenseServerEnabled();
            if (connectionToLs != null)
            {
                chkConnectToLicenseServer.Checked = connectionToLs.Value;
            }
            else
            {
                chkConnectToLicenseServer.CheckState = CheckState.Indeterminate;
            }
        }

        #region modules and checked details
        /// <summary>
        /// Key is a parent module ID and the value lists its sub-module IDs. It is cleared on each
        /// LoadModuleData, and SortedList.Add throws if two definitions with sub-items share one
        /// module ID.
        /// </summary>
        private SortedList<string, List<string>> subItemsPerModule = new SortedList<string, List<string>>();
        /// <summary>
        /// Headers and group boxes in creation order. btnExpand_Click moves every entry after a
        /// group's GroupIndex.
        /// </summary>
        private List<Control> moduleControls = new List<Control>();
        /// <summary>
        /// Top coordinate for the next control in scrModules. It starts at 2, LoadModuleData resets
        /// it, a header advances it by its height plus 2 and a group by 52.
        /// </summary>
        private int currentGroupY = 2;
        /// <summary>
        /// Alternates group colours between Azure and Beige for each group created.
        /// </summary>
        private bool oddColor = true;

        /// <summary>
        /// Swaps the given record into the first VisibleModule with that module ID. Records with no
        /// visible module are ignored.
        /// </summary>
        private void UpdateVisibleModule(string moduleID, DbDataRecord moduleRecord)
        {
            foreach (VisibleModule visibleModule in visibleModules)
            {
                if (visibleModule.ModuleId == moduleID)
                {
                    // Keeps the current description and passes the new record, so Update copies
                    // the definition flags into it.
                    visibleModule.Update(visibleModule.ModuleDescription, moduleRecord);
                    break;
                }
            }
        }

        /// <summary>
        /// Called once per module definition. It either creates a VisibleModule, which may add a
        /// detail row, or refreshes an existing one from the definition.
        /// </summary>
        private void AddVisibleModule(string headerText, int moduleOrderNum, string moduleID, string moduleDescription, bool global, ModuleLicenseModes licenseMode, bool showExtraNumber, string extraNumberDescription, DbDataTable detailsTable, KeyboardConfig.KeyboardTypes[] tillTypes)
        {
            VisibleModule vm = null;
            foreach (VisibleModule visibleModule in visibleModules)
            {
                if (visibleModule.ModuleId == moduleID)
                {
                    vm = visibleModule;
                    break;
                }
            }
            if (vm == null)
            {
                visibleModules.Add(new VisibleModule(headerText, moduleOrderNum, moduleID, moduleDescription, global, licenseMode, showExtraNumber, extraNumberDescription, detailsTable, tillTypes));
            }
            else
            {
                // Each definition flag is written to the record only when it differs from the
                // stored value.
                if (Convert.ToBoolean(vm.ModuleRecord["is_global"]) != global)
                {
                    vm.ModuleRecord["is_global"] = global;
                }
                if (Convert.ToInt32(vm.ModuleRecord["license_mode"]) != (int)licenseMode)
                {
                    vm.ModuleRecord["license_mode"] = (int)licenseMode;
                }
                string tillsFilter = VisibleModule.GetTillsFilter(tillTypes);
                if (vm.ModuleRecord["till_type_filter"].ToString() != tillsFilter)
                {
                    vm.ModuleRecord["till_type_filter"] = tillsFilter;
                }
                if (Convert.ToBoolean(vm.ModuleRecord["show_extra_number"]) != showExtraNumber)
                {
                    vm.ModuleRecord["show_extra_number"] = showExtraNumber;
                }
                // Order, header and descriptions always take the definition's values.
                vm.ModuleOrderNumber = moduleOrderNum;
                vm.HeaderText = headerText;
                vm.ModuleDescription = moduleDescription;
                vm.ExtraNumberDescription = extraNumberDescription;
            }
        }

        /// <summary>
        /// Deletes the detail row for the module ID when one exists and does nothing otherwise.
        /// </summary>
        private void RemoveObsoleteModule(DbDataTable licenseDetails, string moduleID)
        {
            DbDataRecord detailRecord = licenseDetails.GetRecordByFieldValue("module_id", moduleID);
            if (detailRecord != null)
            {
                licenseDetails.DeleteRecord(detailRecord.ID);
            }
        }

        /// <summary>
        /// Builds the group in the order of its checks: extra number first, then global, then
        /// till-based, then shop-based. For example, a global module with show_extra_number set
        /// gets only the number labels.
        /// </summary>
        private GroupBox CreateModuleControls(GroupData grpData)
        {
            const int groupHeight = 50;
            const int treeListHeight = 300;
            const int labelControlHeight = 24;
            const int shopTillLittleGapHeight = 5;
            // Group width follows the scroll area's client width, less its minimum scroll width
            // and a 20 px margin.
            int labelControlWidth = this.scrModules.ClientSize.Width - this.scrModules.AutoScrollMinSize.Width - 20;
            // The header label is placed before the group and advances currentGroupY by 26 for its
            // 24 px height.
            if (!string.IsNullOrEmpty(grpData.ModuleData.HeaderText))
            {
                QUAVORIX.Admin.Components.QUAVORIXLabelControl header = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
                header.AutoSizeMode = LabelAutoSizeMode.None;
                header.BackColor = Color.Yellow;
                header.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
                header.TextAlign = ContentAlignment.MiddleCenter;
                header.Size = new Size(labelControlWidth, labelControlHeight);
                header.Anchor |= AnchorStyles.Right;
                header.Left = 2;
                header.Font = new Font("Tahoma", 12.0f, FontStyle.Italic | FontStyle.Bold);
                header.ForeColor = Color.Blue;
                header.Top = currentGroupY;
                this.currentGroupY += header.Height + 2;
                header.Text = grpData.ModuleData.HeaderText;
                header.Parent = this.scrModules;
                this.scrModules.Controls.Add(header);
                this.moduleControls.Add(header);
            }
            GroupBox moduleGroup = new GroupBox();
            // Named "grp" plus the module ID, for example a module "kds" gives "grpkds".
            moduleGroup.Name = "grp" + grpData.ModuleData.ModuleId;
            moduleGroup.Size = new Size(labelControlWidth, groupHeight);
            moduleGroup.Anchor |= AnchorStyles.Right;
            // Placed at the current Y, and the next control starts 52 px lower while the group is
            // collapsed.
            moduleGroup.Top = currentGroupY;
            this.currentGroupY += groupHeight + 2;
            moduleGroup.Left = 2;
            moduleGroup.Text = grpData.ModuleData.ModuleDescription;
            // Captures the description before line breaks are removed, so the help dialog title
            // keeps them.
            DetailsCodeDescription detailsCodeDescription = new DetailsCodeDescription() { ModuleCode = grpData.ModuleData.ModuleId, Description = moduleGroup.Text };
            // Removing "\r" and then turning "\n" into a space makes "A\r\nB" become "A B".
            moduleGroup.Text = moduleGroup.Text.Replace("\r", "");
            moduleGroup.Text = moduleGroup.Text.Replace("\n", " ");
            moduleGroup.Font = new Font(moduleGroup.Font.FontFamily, 12.0f);
            moduleGroup.ForeColor = Color.Red;
            moduleGroup.BackColor = (oddColor ? Color.Azure : Color.Beige);
            oddColor = !oddColor;
            moduleGroup.Parent = this.scrModules;
            // Shows the label pair with the extra_number value, which LoadModuleData sets from the
            // licensed quantity.
            if (grpData.ModuleData.ShowExtraNumber)
            {
                QUAVORIX.Admin.Components.QUAVORIXLabelControl lblModuleNumberTag = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
                lblModuleNumberTag.Name = "lbl" + grpData.ModuleData.ModuleId + "ExtraNumber";
                lblModuleNumberTag.AutoSizeMode = LabelAutoSizeMode.Horizontal;
                lblModuleNumberTag.ForeColor = Color.Black;
                lblModuleNumberTag.Font = new Font(lblModuleNumberTag.Font.FontFamily, 8.25f);
                lblModuleNumberTag.Text = grpData.ModuleData.ExtraNumberDescription;
                lblModuleNumberTag.Location = new Point(2, 20);
                moduleGroup.Controls.Add(lblModuleNumberTag);
                QUAVORIX.Admin.Components.QUAVORIXLabelControl lblModuleNumberTagValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
                lblModuleNumberTagValue.Name = "lbl" + grpData.ModuleData.ModuleId + "ExtraNumberValue";
                lblModuleNumberTagValue.ForeColor = Color.Black;
                lblModuleNumberTagValue.Font = new Font(lblModuleNumberTagValue.Font.FontFamily, 8.25f);
                lblModuleNumberTagValue.TextAlign = ContentAlignment.MiddleRight;
                lblModuleNumberTagValue.Location = new Point(200, 20);
                lblModuleNumberTagValue.Text = grpData.ModuleData.ModuleRecord["extra_number"].ToString();
                moduleGroup.Controls.Add(lblModuleNumberTagValue);
            }
            else if (grpData.ModuleData.GlobalModule)
            {
                // An 18 px image button with no click handler, so it only shows whether
                // global_active is set.
                SimpleButton pbOK = new DevExpress.XtraEditors.SimpleButton();
                pbOK.Size = new System.Drawing.Size(18, 18);
                pbOK.BackgroundImageLayout = ImageLayout.Stretch;
                pbOK.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                pbOK.Name = "chk" + grpData.ModuleData.ModuleId + "Active";
                pbOK.Parent = moduleGroup;
                pbOK.Location = new Point(257, 20);
                // global_active is 1 when the licensed quantity is above zero, as set in
                // LoadModuleData.
                if (SafeConvert.ToBoolean(grpData.ModuleData.ModuleRecord["global_active"]))
                {
                    pbOK.BackgroundImage = Resources.check_true;
                }
                else
                {
                    pbOK.BackgroundImage = Resources.check_false;
                }
                moduleGroup.Controls.Add(pbOK);
            }
            else if (grpData.ModuleData.LicenseMode == ModuleLicenseModes.TillBased)
            {
                // Till-based layout: a count label, an expand button and a shop-and-till tree.
                QUAVORIX.Admin.Components.QUAVORIXLabelControl lblModuleNumberTag = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
                lblModuleNumberTag.Name = "lbl" + grpData.ModuleData.ModuleId + "NumTills";
                lblModuleNumberTag.AutoSizeMode = LabelAutoSizeMode.Horizontal;
                lblModuleNumberTag.ForeColor = Color.Black;
                lblModuleNumberTag.Font = new Font(lblModuleNumberTag.Font.FontFamily, 8.25f);
                lblModuleNumberTag.Text = Trl.T("Licensed tills number:");
                lblModuleNumberTag.Location = new Point(2, 20);
                moduleGroup.Controls.Add(lblModuleNumberTag);
                QUAVORIX.Admin.Components.QUAVORIXLabelControl lblModuleNumberTagValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
                lblModuleNumberTagValue.Name = "lbl" + grpData.ModuleData.ModuleId + "NumTillsValue";
                lblModuleNumberTagValue.ForeColor = Color.Black;
                lblModuleNumberTagValue.Font = new Font(lblModuleNumberTagValue.Font.FontFamily, 8.25f);
                lblModuleNumberTagValue.TextAlign = ContentAlignment.MiddleRight;
                lblModuleNumberTagValue.Location = new Point(200, 20);
                // num_tills holds the licensed quantity written by LoadModuleData, not the number
                // of tills selected.
                lblModuleNumberTagValue.Text = grpData.ModuleData.ModuleRecord["num_tills"].ToString();
                moduleGroup.Controls.Add(lblModuleNumberTagValue);
                // TillFilter is placed directly into the SQL, so it must stay a parenthesised list
                // of integers as built by GetTillsFilter.
                DbDataTable dtTills = Globals.SelectTable("SELECT shops.id shopid, CAST(shops.code as VARCHAR(30)) || ' ' || shops.description shop, tills.id tillid, tills.code tillcode, tills.description tilldesc FROM tills, shops WHERE shops.id = tills.shop_id AND tills.till_type IN " + grpData.ModuleData.TillFilter + " ORDER BY shops.code, tills.code");
                // The expand button sits 5 px to the right of the value label on the same row.
                SimpleButton expand = new DevExpress.XtraEditors.SimpleButton();
                expand.Location = new Point(lblModuleNumberTagValue.Right + 5, lblModuleNumberTagValue.Top);
                expand.Name = "btn" + grpData.ModuleData.ModuleId + "Expand";
                expand.Text = "+";
                expand.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
                expand.Appearance.TextOptions.VAlignment = VertAlignment.Center;
                expand.Size = new Size(20, 20);
                expand.Click += btnExpand_Click;
                moduleGroup.Controls.Add(expand);
                // A two-level tree: shops at level 0 and their tills at level 1.
                TreeList tlTills = new TreeList();
                tlTills.Name = "tl" + grpData.ModuleData.ModuleId + "Tills";
                tlTills.Parent = moduleGroup;
                tlTills.Location = new Point(2, lblModuleNumberTagValue.Bottom + shopTillLittleGapHeight);
                // The tree is sized so that its bottom lands at treeListHeight less the gap,
                // measured from the top of the group.
                tlTills.Size = new Size(moduleGroup.Width - 10, treeListHeight - tlTills.Top - shopTillLittleGapHeight);
                tlTills.Anchor |= AnchorStyles.Right;
                // Enables check boxes, indeterminate states, row multi-selection and an
                // auto-filter row with a fixed "contains" condition.
                tlTills.OptionsBehavior.EnableFiltering = true;
                tlTills.OptionsBehavior.AllowIndeterminateCheckState = true;
                tlTills.OptionsSelection.MultiSelect = true;
                tlTills.OptionsSelection.MultiSelectMode = TreeListMultiSelectMode.RowSelect;
                tlTills.OptionsFilter.AllowAutoFilterConditionChange = DefaultBoolean.False;
                tlTills.OptionsView.ShowAutoFilterRow = true;
                tlTills.OptionsView.ShowCheckBoxes = true;
                tlTills.OptionsView.ShowColumns = false;
                tlTills.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
                tlTills.OptionsView.ShowIndicator = false;
                tlTills.VertScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Always;
                // A single non-editable "desc" column holds both the shop text and the till text.
                TreeListColumn dscCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
                dscCol.OptionsFilter.AllowAutoFilter = true;
                dscCol.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
                dscCol.OptionsFilter.ImmediateUpdateAutoFilter = true;
                dscCol.FieldName = "desc";
                dscCol.Name = "colDesc";
                dscCol.OptionsColumn.AllowEdit = false;
                dscCol.Visible = true;
                dscCol.VisibleIndex = 0;
                dscCol.Width = 153;
                tlTills.Columns.AddRange(new TreeListColumn[] { dscCol });
                // The check handler edits the child table, and the focus and mouse handlers
                // control the selection it applies to.
                tlTills.AfterCheckNode += tlTills_AfterCheckNode;
                tlTills.GotFocus += TreeList_GotFocus;
                tlTills.MouseUp += TreeListMouseUp;
                // Rows come ordered by shop code and then till code, so one shop node opens
                // whenever shopid changes. The check state of the previous shop is settled from
                // its tills before the next shop node is made.
                int lastShop = -1;
                TreeListNode shopNode = null;
                bool allChecked = true;
                bool allUnchecked = true;
                // Starts with every stored till ID. Each one that matches a till listed for this
                // module is removed from the list. What remains refers to tills no longer returned
                // by the query and is deleted from the module's selection below.
                List<int> tillIDsToCheck = new List<int>();
                foreach (DbDataRecord tillIdToCheck in grpData.ModuleData.ModuleRecord.GetTable(AdLicenseDetTills46))
                {
                    tillIDsToCheck.Add(SafeConvert.ToInt32(tillIdToCheck["till_id"]));
                }
                foreach (DbDataRecord tillRecord in dtTills)
                {
                    // A new shop is detected whenever shopid changes from the previous row. The
                    // query's ordering keeps each shop's tills together.
                    if (Convert.ToInt32(tillRecord["shopid"]) != lastShop)
                    {
                        if (shopNode != null)
                        {
                            if (allChecked)
                            {
                                shopNode.Checked = true;
                            }
                            else if (allUnchecked)
                            {
                                shopNode.Checked = false;
                            }
                            else
                            {
                                shopNode.CheckState = CheckState.Indeterminate;
                            }
                        }
                        // AppendNode with a null parent makes a root shop node. Shop nodes have no
                        // Tag, since only till nodes carry an ID.
                        shopNode = tlTills.AppendNode(null, null);
                        shopNode["desc"] = tillRecord["shop"].ToString();
                        lastShop = Convert.ToInt32(tillRecord["shopid"]);
                        allChecked = true;
                        allUnchecked = true;
                    }
                    // The till code is padded to 5 characters, for example code "12" and
                    // description "Bar" give "12    Bar".
                    string tillDesc = string.Format("{0} {1}", tillRecord["tillcode"].ToString().PadRight(5, ' '), tillRecord["tilldesc"]);
                    TreeListNode tillNode = tlTills.AppendNode(null, shopNode);
                    tillNode["desc"] = tillDesc;
                    // The till ID in Tag is what TillNodeChecked uses to find or create the
                    // matching child row.
                    tillNode.Tag = Convert.ToInt32(tillRecord["tillid"]);
                    // Checks the node when any stored till row has the same ID and removes that ID
                    // from the list of IDs still to check.
                    foreach (DbDataRecord tillRecord2 in grpData.ModuleData.ModuleRecord.GetTable(AdLicenseDetTills46))
                    {
                        if (SafeConvert.ToInt32(tillRecord2["till_id"]) == SafeConvert.ToInt32(tillRecord["tillid"]))
                        {
                            tillNode.Checked = true;
                            tillIDsToCheck.Remove(SafeConvert.ToInt32(tillRecord2["till_id"]));
                            break;
                        }
                    }
                    if (tillNode.Checked)
                    {
                        allUnchecked = false;
                    }
                    else
                    {
                        allChecked = false;
                    }
                }
                // The last shop's state is settled after the loop, because no further shop change
                // triggers it.
                if (shopNode != null)
                {
                    if (allChecked)
                    {
                        shopNode.Checked = true;
                    }
                    else if (allUnchecked)
                    {
                        shopNode.Checked = false;
                    }
                    else
                    {
                        shopNode.CheckState = CheckState.Indeterminate;
                    }
                }
                // For example, a stored till 42 that the query no longer returns stays in the list
                // and its row is deleted here.
                if (tillIDsToCheck.Count > 0)
                {
                    foreach (int tillIdToRemove in tillIDsToCheck)
                    {
                        DbDataRecord record2Remove = null;
                        foreach (DbDataRecord tillIdToCheck in grpData.ModuleData.ModuleRecord.GetTable(AdLicenseDetTills46))
                        {
                            if (SafeConvert.ToInt32(tillIdToCheck["till_id"]) == tillIdToRemove)
                            {
                                record2Remove = tillIdToCheck;
                                break;
                            }
                        }
                        if (record2Remove != null)
                        {
                            grpData.ModuleData.ModuleRecord.GetTable(AdLicenseDetTills46).DeleteRecord(record2Remove.ID);
                        }
                    }
                }
                // The tree starts hidden, and the group keeps its collapsed 50 px height until "+"
                // is pressed.
                tlTills.Visible = false;
                // Stored so btnExpand_Click can show, hide and measure the tree.
                grpData.TreeList = tlTills;
                moduleGroup.Controls.Add(tlTills);
            }
            else if (grpData.ModuleData.LicenseMode == ModuleLicenseModes.ShopBased)
            {
                // Shop-based layout: a flat list of shops with check boxes and no till level.
                QUAVORIX.Admin.Components.QUAVORIXLabelControl lblModuleNumberTag = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
                lblModuleNumberTag.Name = "lbl" + grpData.ModuleData.ModuleId + "NumShops";
                lblModuleNumberTag.AutoSizeMode = LabelAutoSizeMode.Horizontal;
                lblModuleNumberTag.ForeColor = Color.Black;
                lblModuleNumberTag.Font = new Font(lblModuleNumberTag.Font.FontFamily, 8.25f);
                lblModuleNumberTag.Text = Trl.T("Licensed shops number:");
                lblModuleNumberTag.Location = new Point(2, 20);
                moduleGroup.Controls.Add(lblModuleNumberTag);
                QUAVORIX.Admin.Components.QUAVORIXLabelControl lblModuleNumberTagValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
                lblModuleNumberTagValue.Name = "lbl" + grpData.ModuleData.ModuleId + "NumShopsValue";
                lblModuleNumberTagValue.ForeColor = Color.Black;
                lblModuleNumberTagValue.Font = new Font(lblModuleNumberTagValue.Font.FontFamily, 8.25f);
                lblModuleNumberTagValue.TextAlign = ContentAlignment.MiddleRight;
                lblModuleNumberTagValue.Location = new Point(200, 20);
                // Shop-based modules also show num_tills, which LoadModuleData fills with the
                // licensed quantity.
                lblModuleNumberTagValue.Text = grpData.ModuleData.ModuleRecord["num_tills"].ToString();
                moduleGroup.Controls.Add(lblModuleNumberTagValue);
                // Lists only shops that have at least one till of the filtered types, ordered by
                // shop code.
                DbDataTable dtShops = Globals.SelectTable("SELECT shops.id shopid, shops.code shopcode, shops.description shopdesc FROM shops WHERE shops.id IN (SELECT shop_id FROM TILLS WHERE tills.till_type IN " + grpData.ModuleData.TillFilter + ") ORDER BY shops.code");
                SimpleButton expand = new DevExpress.XtraEditors.SimpleButton();
                expand.Location = new Point(lblModuleNumberTagValue.Right + 5, lblModuleNumberTagValue.Top);
                expand.Name = "btn" + grpData.ModuleData.ModuleId + "Expand";
                expand.Text = "+";
                expand.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
                expand.Appearance.TextOptions.VAlignment = VertAlignment.Center;
                expand.Size = new Size(20, 20);
                expand.Click += btnExpand_Click;
                moduleGroup.Controls.Add(expand);
                TreeList tlShops = new TreeList();
                tlShops.Name = "tl" + grpData.ModuleData.ModuleId + "Shops";
                tlShops.Parent = moduleGroup;
                tlShops.Location = new Point(2, lblModuleNumberTagValue.Bottom + shopTillLittleGapHeight);
                tlShops.Size = new Size(moduleGroup.Width - 10, treeListHeight - tlShops.Top - shopTillLittleGapHeight);
                tlShops.Anchor |= AnchorStyles.Right;
                tlShops.OptionsBehavior.EnableFiltering = true;
                tlShops.OptionsBehavior.AllowIndeterminateCheckState = true;
                tlShops.OptionsSelection.MultiSelect = true;
                tlShops.OptionsSelection.MultiSelectMode = TreeListMultiSelectMode.RowSelect;
                tlShops.OptionsFilter.AllowAutoFilterConditionChange = DefaultBoolean.False;
                tlShops.OptionsView.ShowAutoFilterRow = true;
                tlShops.OptionsView.ShowCheckBoxes = true;
                tlShops.OptionsView.ShowColumns = false;
                tlShops.OptionsView.ShowIndicator = false;
                tlShops.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
                tlShops.VertScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Always;
                TreeListColumn dscCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
                dscCol.OptionsFilter.AllowAutoFilter = true;
                dscCol.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
                dscCol.OptionsFilter.ImmediateUpdateAutoFilter = true;
                dscCol.FieldName = "desc";
                dscCol.Name = "colDesc";
                dscCol.OptionsColumn.AllowEdit = false;
                dscCol.Visible = true;
                dscCol.VisibleIndex = 0;
                dscCol.Width = 153;
                tlShops.Columns.AddRange(new TreeListColumn[] { dscCol });
                tlShops.AfterCheckNode += tlShops_AfterCheckNode;
                tlShops.GotFocus += TreeList_GotFocus;
                tlShops.MouseUp += TreeListMouseUp;
                // Same technique as for tills: stored shop IDs not matched to a listed shop are
                // deleted afterwards.
                List<int> shopIDsToCheck = new List<int>();
                foreach (DbDataRecord shopIdToCheck in grpData.ModuleData.ModuleRecord.GetTable(AdLicenseDetShops46))
                {
                    shopIDsToCheck.Add(SafeConvert.ToInt32(shopIdToCheck["shop_id"]));
                }
                foreach (DbDataRecord shopRecord in dtShops)
                {
                    string shopDesc = string.Format("{0} {1}", shopRecord["shopcode"].ToString().PadRight(5, ' '), shopRecord["shopdesc"]);
                    // Each shop is a root node, so tlShops_AfterCheckNode needs no parent
                    // handling.
                    TreeListNode shopNode = tlShops.AppendNode(null, null);
                    shopNode["desc"] = shopDesc;
                    // The shop ID in Tag is read by ShopNodeChecked.
                    shopNode.Tag = Convert.ToInt32(shopRecord["shopid"]);
                    foreach (DbDataRecord shopRecord2 in grpData.ModuleData.ModuleRecord.GetTable(AdLicenseDetShops46))
                    {
                        if (SafeConvert.ToInt32(shopRecord2["shop_id"]) == SafeConvert.ToInt32(shopRecord["shopid"]))
                        {
                            shopNode.Checked = true;
                            shopIDsToCheck.Remove(SafeConvert.ToInt32(shopRecord2["shop_id"]));
                            break;
                        }
                    }
                }
                // Stored shop selections whose shop is no longer returned by the query are deleted
                // from the module record, the same way as for tills.
                if (shopIDsToCheck.Count > 0)
                {
                    foreach (int shopIdToRemove in shopIDsToCheck)
                    {
                        DbDataRecord record2Remove = null;
                        foreach (DbDataRecord shopIdToCheck in grpData.ModuleData.ModuleRecord.GetTable(AdLicenseDetShops46))
                        {
                            if (SafeConvert.ToInt32(shopIdToCheck["shop_id"]) == shopIdToRemove)
                            {
                                record2Remove = shopIdToCheck;
                                break;
                            }
                        }
                        if (record2Remove != null)
                        {
                            grpData.ModuleData.ModuleRecord.GetTable(AdLicenseDetShops46).DeleteRecord(record2Remove.ID);
                        }
                    }
                }
                tlShops.Visible = false;
                grpData.TreeList = tlShops;
                moduleGroup.Controls.Add(tlShops);
            }
            // Every module group gets a help button at x = 330, whatever its layout.
            SimpleButton btnHelp = new DevExpress.XtraEditors.SimpleButton();
            btnHelp.Location = new Point(330, 20);
            btnHelp.BackgroundImage = Resources.Help;
            btnHelp.BackgroundImageLayout = ImageLayout.Stretch;
            btnHelp.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            btnHelp.Size = new System.Drawing.Size(18, 18);
            // The help button's Tag carries the module code and the unedited description for
            // pbInfo_Click.
            btnHelp.Tag = detailsCodeDescription;
            btnHelp.Click += new System.EventHandler(this.pbInfo_Click);
            moduleGroup.Controls.Add(btnHelp);
            // The header, when present, was added to moduleControls earlier, so it comes just
            // before its group.
            this.moduleControls.Add(moduleGroup);
            // GroupIndex is this group's position among all module controls, header labels
            // included. btnExpand_Click moves every control after it.
            grpData.GroupIndex = this.moduleControls.IndexOf(moduleGroup);
            // The group's Tag links it to its GroupData for the expand and check handlers.
            moduleGroup.Tag = grpData;
            this.scrModules.Controls.Add(moduleGroup);
            return moduleGroup;
        }

        /// <summary>
        /// A plain click with no modifier key clears the multi-selection, so a later check affects
        /// only the clicked node. Ctrl or Shift clicks keep building the selection.
        /// </summary>
        private void TreeListMouseUp(object sender, MouseEventArgs e)
        {
            TreeList tl = sender as TreeList;
            // Control.ModifierKeys is read at mouse-up time, so holding Ctrl or Shift keeps the
            // selection.
            if (tl != null && Control.ModifierKeys == Keys.None)
            {
                tl.Selection.Clear();
            }
        }

        /// <summary>
        /// Runs whenever either tree gains focus.
        /// </summary>
        private void TreeList_GotFocus(object sender, EventArgs e)
        {
            TreeList tl = sender as TreeList;
            if (tl != null)
            {
                // Clears focus and selection when the list gets focus, so a stale selection is not
                // applied by tlTills_AfterCheckNode.
                tl.FocusedNode = null;
                tl.Selection.Clear();
            }
        }

        /// <summary>
        /// Collapsing shrinks the group to just below the tree's top. Expanding grows it to fit the
        /// tree. Every control after this group in moduleControls moves by the same difference.
        /// </summary>
        private void btnExpand_Click(object sender, EventArgs e)
        {
            // The clicked button's parent is the module group box, whose Tag holds the GroupData.
            GroupBox groupBox = (sender as SimpleButton).Parent as GroupBox;
            if (groupBox != null)
            {
                GroupData grpData = groupBox.Tag as GroupData;
                if (grpData != null && grpData.Expanded)
                {
                    (sender as SimpleButton).Text = "+";
                    grpData.TreeList.Visible = false;
                    // For example, with TreeList.Top = 45 and a group height of 300, the collapsed
                    // height is 55 and later controls move up by 245.
                    int height = grpData.TreeList.Top + 10;
                    int difference = groupBox.Height - height;
                    groupBox.Height = height;
                    for (int i = grpData.GroupIndex + 1; i < moduleControls.Count; i++)
                    {
                        moduleControls[i].Top -= difference;
                    }
                }
                else
                {
                    (sender as SimpleButton).Text = "-";
                    // For example, with tree top 45 and tree height 250 the expanded group is 300
                    // px tall, so the first expansion from 50 px moves later controls down by 250.
                    int height = grpData.TreeList.Top + grpData.TreeList.Height + 5;
                    int difference = height - groupBox.Height;
                    groupBox.Height = height;
                    grpData.TreeList.Visible = true;
                    for (int i = grpData.GroupIndex + 1; i < moduleControls.Count; i++)
                    {
                        moduleControls[i].Top += difference;
                    }
                }
                // Called after every height change and move of later controls.
                this.ReinitializeResizer();

                // The flag is toggled after the layout change, so the next click takes the other
                // branch.
                grpData.Expanded = !grpData.Expanded;
            }
            // Repaints the group after its height change.
            groupBox.Invalidate();
        }

        /// <summary>
        /// Applies the clicked node first, then copies its state to every selected row and applies
        /// each of those as well.
        /// </summary>
        private void tlTills_AfterCheckNode(object sender, NodeEventArgs e)
        {
            TreeList tlTills = sender as TreeList;
            if (tlTills != null)
            {
                ManageTillSubNode(tlTills, e.Node);
                List<TreeListNode> selectedNodes = new List<TreeListNode>();
                // The selection is copied first, because changing check states inside the loop
                // could change tlTills.Selection while it is being enumerated.
                foreach (TreeListNode node in tlTills.Selection) selectedNodes.Add(node);
                foreach (TreeListNode node in selectedNodes)
                {
                    // Every selected row takes the clicked node's state, so a multi-selection can
                    // be checked or unchecked in one click.
                    node.CheckState = e.Node.CheckState;
                    ManageTillSubNode(tlTills, node);
                }
            }
        }

        /// <summary>
        /// Level 0 is a shop node, and checking it sets all its tills. Level 1 is a till node, and
        /// after it changes its shop is recalculated as checked, unchecked or indeterminate. A user
        /// click that leaves a node indeterminate is treated as checked.
        /// </summary>
        private void ManageTillSubNode(TreeList tlTills, TreeListNode node)
        {
            if (node.CheckState == CheckState.Indeterminate)
            {
                node.Checked = true;
            }
            if (node.Level == 0)
            {
                // Each till under a checked or unchecked shop takes the shop's state and has its
                // child row added or deleted.
                foreach (TreeListNode child in node.Nodes)
                {
                    child.Checked = node.Checked;
                    TillNodeChecked(tlTills, child);
                }
            }
            else if (node.Level == 1)
            {
                TillNodeChecked(tlTills, node);
                // After a till changes, its shop's state is recalculated from all its tills.
                TreeListNode parent = node.ParentNode;
                bool allChecked = true;
                bool allUnchecked = true;
                foreach (TreeListNode child in parent.Nodes)
                {
                    if (child.Checked)
                    {
                        allUnchecked = false;
                    }
                    else
                    {
                        allChecked = false;
                    }
                    // Stops early as soon as the children are found to be mixed, because the
                    // parent then has to be indeterminate.
                    if (!allChecked && !allUnchecked)
                    {
                        break;
                    }
                }
                if (allChecked)
                {
                    parent.Checked = true;
                }
                else if (allUnchecked)
                {
                    parent.Checked = false;
                }
                else
                {
                    parent.CheckState = CheckState.Indeterminate;
                }
            }
        }

        /// <summary>
        /// Same pattern as the till handler, for the flat shop list.
        /// </summary>
        private void tlShops_AfterCheckNode(object sender, NodeEventArgs e)
        {
            TreeList tlShops = sender as TreeList;
            if (tlShops != null)
            {
                ShopNodeChecked(tlShops, e.Node);
                List<TreeListNode> selectedNodes = new List<TreeListNode>();
                foreach (TreeListNode node in tlShops.Selection) selectedNodes.Add(node);
                foreach (TreeListNode node in selectedNodes)
                {
                    node.CheckState = e.Node.CheckState;
                    // A selected row that ends up indeterminate is treated as checked before it is
                    // applied.
                    if (node.CheckState == CheckState.Indeterminate)
                    {
                        node.Checked = true;
                    }
                    ShopNodeChecked(tlShops, node);
                }
            }
        }

        /// <summary>
        /// Keeps AdLicenseDetShops46 in step with the node: unchecking deletes the shop's row, and
        /// checking adds one with a new negative ID if it is missing.
        /// </summary>
        private void ShopNodeChecked(TreeList tlShops, TreeListNode shopNode)
        {
            if (shopNode.CheckState == CheckState.Indeterminate)
            {
                shopNode.Checked = true;
            }
            int shopId = Convert.ToInt32(shopNode.Tag);
            // Reaches the module through the tree's parent group box Tag.
            GroupData data = (tlShops.Parent as GroupBox).Tag as GroupData;
            DbDataTable dtShops = data.ModuleData.ModuleRecord.GetTable(AdLicenseDetShops46);
            // Looks the shop up by shop_id in the module's child table.
            DbDataRecord shopRecord = dtShops.GetRecordByFieldValue("shop_id", shopId);
            if (!shopNode.Checked && shopRecord != null)
            {
                dtShops.DeleteRecord(shopRecord.ID);
            }
            else if (shopNode.Checked && shopRecord == null)
            {
                shopRecord = new DbDataRecord(AdLicenseDetShops46);
                shopRecord["id"] = NewRecordID;
                // Links the new row to the detail record's current ID, which LoadModuleData makes
                // a real ID when it inserts new records.
                shopRecord["license_detail_id"] = data.ModuleData.ModuleRecord.ID;
                shopRecord["shop_id"] = shopId;
                dtShops.AddRecord(shopRecord);
            }
        }

        /// <summary>
        /// The till equivalent of ShopNodeChecked. It does nothing when the tree list's parent is
        /// not a group box carrying GroupData.
        /// </summary>
        private void TillNodeChecked(TreeList tlTills, TreeListNode tillNode)
        {
            // The till ID comes from the node Tag set in CreateModuleControls.
            int tillId = Convert.ToInt32(tillNode.Tag);
            GroupData data = (tlTills.Parent as GroupBox)?.Tag as GroupData;
            if (data != null)
            {
                DbDataTable dtTills = data.ModuleData.ModuleRecord.GetTable(AdLicenseDetTills46);
                DbDataRecord tillRecord = dtTills.GetRecordByFieldValue("till_id", tillId);
                if (!tillNode.Checked && tillRecord != null)
                {
                    dtTills.DeleteRecord(tillRecord.ID);
                }
                else if (tillNode.Checked && tillRecord == null)
                {
                    tillRecord = new DbDataRecord(AdLicenseDetTills46);
                    tillRecord["id"] = NewRecordID;
                    tillRecord["license_detail_id"] = data.ModuleData.ModuleRecord.ID;
                    tillRecord["till_id"] = tillId;
                    dtTills.AddRecord(tillRecord);
                }
            }
        }
        #endregion

        #region LicenseManager import
        /// <summary>
        /// Builds the request context from the stored (original) license_id and license_owner
        /// values, not from edits that have not been saved. Any exception during decoding or
        /// storing is logged and reported as an invalid format rather than passed on to the caller.
        /// </summary>
        private void ImportLicenseString(string source)
        {
            // Uses the first selected record, which ImportExportChecks has confirmed is the only
            // one.
            DbDataRecord mainRecord = dbController.SelectedRecords.GetRecord(0);
            DbDataField licenseRequestField = mainRecord.GetField("license_id");
            DbDataField licenseOwenerField = mainRecord.GetField("license_owner");
            // Passes code B from the current license data or an empty string. The remaining
            // arguments are fixed literals.
            LicenseCompanyData companyData = new LicenseCompanyData(Globals.DbAlias, licenseRequestField.OriginalValue.ToString(), licenseOwenerField.OriginalValue.ToString(), _licenseData != null ? _licenseData.CodeB : "", "", "", "Oracle");
            try
            {
                // The file content is Base64 UTF-8 text, the reverse of what the export writes.
                LicenseData licenseData = new LicenseData(companyData, new FrontEnd.Server.Licensing.LicenseManagerLoggingHelper(), new LicenseManagerHelper(Globals.DbAlias), source.FromBase64UTF8());
                // Marks the data as reachable and non-empty before it is stored.
                licenseData.CanConnectToServer = true;
                licenseData.IsAnswerEmpty = false;
                // The result is a flag set, checked bit by bit below.
                UpdateLicenseDataOnDbResult result = Admin.FrontEndServer.UpdateLicenseDataOnDb(licenseData);
                // Success can be combined with warning flags. A signature problem is reported in
                // preference to a code C problem.
                if ((result & UpdateLicenseDataOnDbResult.Success) == UpdateLicenseDataOnDbResult.Success)
                {
                    if ((result & UpdateLicenseDataOnDbResult.SignatureNotValid) == UpdateLicenseDataOnDbResult.SignatureNotValid)
                    {
                        QUAVORIXMessageBox.Show(Trl.T("License data imported but signature is invalid."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if ((result & UpdateLicenseDataOnDbResult.CodeCNotValid) == UpdateLicenseDataOnDbResult.CodeCNotValid)
                    {
                        QUAVORIXMessageBox.Show(Trl.T("License data imported but Code C is invalid."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        QUAVORIXMessageBox.Show(Trl.T("License data imported successfully."), Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // Any result without the Success flag counts as a failed import.
                    QUAVORIXMessageBox.Show(Trl.T("Could not import license data."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // The exception is written to the trace log before the message is shown.
                Trace.LogException(ex);
                QUAVORIXMessageBox.Show(Trl.T("File has invalid format, cannot proceed."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Modules GroupBox
        /// <summary>
        /// On undo the Modules tab is rebuilt from the database, so unsaved check changes are
        /// discarded.
        /// </summary>
        private void dbController_UndoExtraControls()
        {
            if (dbController.SelectedRecords.RecordCount > 0)
                LoadModuleData(dbController.SelectedRecords.GetRecord(0));
        }

        /// <summary>
        /// Rebuilds the Modules tab and the detail tables of the given main record from the
        /// database and the license.
        /// </summary>
        private void LoadModuleData(DbDataRecord mainRecord)
        {
            //Init contents
            this.scrModules.Controls.Clear();
            this.visibleModules = new List<VisibleModule>();
            this.currentGroupY = 2;
            // Create and load license details
            DbDataTable dtLicenseDetails = Globals.SelectTable("SELECT * FROM " + AdLicenseDetails46);
            subItemsPerModule.Clear();
            // Licensed quantities come from the license, not from the database. They overwrite
            // extra_number, num_tills and global_active on every load, so editing these columns by
            // hand has no lasting effect.
            for (int i = 0; i < dtLicenseDetails.RecordCount; i++)
            {
                DbDataRecord detRecord = dtLicenseDetails.GetRecord(i);
                int quantityValue = _licenseInfo.GetQuantityPerModule(SafeConvert.ToString(detRecord["module_id"]));
                detRecord["extra_number"] = quantityValue;
                detRecord["num_tills"] = quantityValue;
                // A global module counts as active whenever its licensed quantity is at least 1.
                detRecord["global_active"] = quantityValue > 0 ? 1 : 0;
            }
            // Attaches the detail table to the main record, replacing any earlier one.
            mainRecord.AddOrReplaceTable(dtLicenseDetails);
            // The franchising table is attached only when it exists, matching the button
            // visibility set in the constructor.
            if (Globals.Server.TableExists(Globals.DbAlias, "ad_license_franchising"))
            {
                DbDataTable dtFranchisingDetails = Globals.SelectTable("SELECT * FROM ad_license_franchising");
                mainRecord.AddOrReplaceTable(dtFranchisingDetails);
            }
            // The null-conditional gives null when there is no license data, which the blank check
            // below then replaces.
            string moduleDefsXml = _licenseData?.AvailableLicenseModulesXml;
            // With no definitions XML, an empty root element is parsed instead. No modules are
            // then listed, but details already stored still get their till and shop tables.
            if (string.IsNullOrWhiteSpace(moduleDefsXml))
            {
                moduleDefsXml = "<ModuleDefinitions />";
            }
            XmlDocument doc = new XmlDocument();
            // XmlDocument.LoadXml throws an XmlException on malformed text.
            doc.LoadXml(moduleDefsXml);
            // Translations carried inside the module definitions are loaded before the
            // descriptions and headers are passed through Trl.T below.
            if (doc.DocumentElement?["Translations"] != null)
            {
                Trl.LoadDictionaryFromXml(doc.DocumentElement["Translations"].OuterXml);
            }
            string currentHeader = "";
            // The module definitions are read from the parsed document by
            // LicensedModuleInfo.Factory.
            foreach (LicensedModuleInfo moduleInfo in LicensedModuleInfo.Factory.GetModuleInfos(doc))
            {
                if (moduleInfo.SubItems.Count > 0)
                {
                    subItemsPerModule.Add(moduleInfo.ModuleID, moduleInfo.SubItems);
                }
                // A header is passed only when it differs from the previous module's header, so
                // consecutive modules with the same header show a single banner above the first of
                // them.
                AddVisibleModule(moduleInfo.Header != currentHeader ? Trl.T(moduleInfo.Header) : "", moduleInfo.OrderNum, moduleInfo.ModuleID, moduleInfo.ModuleDescription, moduleInfo.Global, moduleInfo.LicenseMode == LicensedModuleInfo.LicenseModes.TillBased ? ModuleLicenseModes.TillBased : ModuleLicenseModes.ShopBased, moduleInfo.ShowExtraNumber, Trl.T(moduleInfo.ExtraNumberDescription), dtLicenseDetails, (from i in moduleInfo.TillTypes
                                                                                                                                                                                                                                                                                                                          select i).ToArray<KeyboardConfig.KeyboardTypes>());
                // The raw header is stored, so the next comparison is made on untranslated text.
                currentHeader = moduleInfo.Header;
            }
            // Each detail row gets its own till and shop child tables, keyed by license_detail_id.
            // UpdateVisibleModule then swaps that row into the matching VisibleModule while
            // keeping the flags that come from the definitions.
            foreach (DbDataRecord record in dtLicenseDetails)
            {
                // The child queries use each record's ID as license_detail_id.
                DbDataTable dtTills = Globals.SelectTable("SELECT * FROM " + AdLicenseDetTills46 + " WHERE license_detail_id = " + record.ID);
                dtTills.ForeignKeyField = "license_detail_id";
                DbDataTable dtShops = Globals.SelectTable("SELECT * FROM " + AdLicenseDetShops46 + " WHERE license_detail_id = " + record.ID);
                dtShops.ForeignKeyField = "license_detail_id";
                record.AddOrReplaceTable(dtTills);
                record.AddOrReplaceTable(dtShops);
                UpdateVisibleModule(record["module_id"].ToString(), record);
            }
            // Sorts by ModuleOrderNumber through CompareTo. Modules with the same order number
            // keep no guaranteed relative order, because List.Sort is not stable.
            visibleModules.Sort();
            // Groups are built in sorted order, and each GroupIndex is its position in
            // moduleControls. btnExpand_Click relies on this to shift every later control down or
            // up when a tree is shown or hidden.
            foreach (VisibleModule vm in visibleModules)
            {
                // Groups are built in sorted order, each returning the group box linked to its
                // module.
                vm.LinkedGroupBox = CreateModuleControls(new GroupData() { ModuleData = vm });
            }
            foreach (VisibleModule vm in visibleModules)
            {
                // A record whose ID is zero or negative was created in memory by the VisibleModule
                // constructor. It is inserted here, and then it takes the place of its module's
                // row in dtLicenseDetails, so later saves work on the record that has a real ID.
                if (vm.ModuleRecord.ID <= 0)
                {
                    //select record from table
                    DbDataRecord recordInSet = null;
                    // InsertRecord takes the record by ref and may replace it, which is why
                    // vm.ModuleRecord is looked up again by module_id afterwards rather than
                    // reused.
                    Globals.InsertRecord(ref vm.ModuleRecord, true);
                    for (int i = 0; i < dtLicenseDetails.RecordCount; i++)
                    {
                        if (SafeConvert.ToString(dtLicenseDetails.GetRecord(i)["module_id"]) == SafeConvert.ToString(vm.ModuleRecord["module_id"]))
                        {
                            recordInSet = dtLicenseDetails.GetRecord(i);
                            break;
                        }
                    }
                    if (recordInSet != null)
                    {
                        // The inserted record replaces the detail row with the same module_id in
                        // dtLicenseDetails.
                        dtLicenseDetails.RemoveRecord(recordInSet);
                        dtLicenseDetails.AddRecord(vm.ModuleRecord);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the franchising dialog for the first selected record's franchising table.
        /// </summary>
        private void btnAdminFranchisingDetails_Click(object sender, EventArgs e)
        {
            DbDataRecord mainRecord = dbController.SelectedRecords.GetRecord(0);
            // The dialog edits a copy. The result replaces the table only when the dialog
            // confirms.
            DbDataTable dtFranchisingDetails = mainRecord.GetTable("ad_license_franchising").Copy(true, true);
            // The admin count is read back from the label text, for example "3" gives 3.
            if (LicenseAdminFranchisingForm.GetFranchisingLicenses(dtFranchisingDetails, SafeConvert.ToInt32(lblAdminLicensesValue.Text)))
            {
                mainRecord.AddOrReplaceTable(dtFranchisingDetails);
            }
        }

        #endregion

        /// <summary>
        /// Runs after both insert and update. Nothing is written when system_parameters has no
        /// record with ID 0.
        /// </summary>
        private void dbController_AfterInsertOrUpdate(QUAVORIX.SharedData.DbData.DbDataRecord record)
        {
            DbDataRecord sysParams = Globals.SelectRecord("system_parameters", 0);
            if (sysParams != null)
            {
                // The tri-state check box is written back as 1, 0 or NULL, which is the reverse of
                // ConnectionToLicenseServerEnabled.
                switch (chkConnectToLicenseServer.CheckState)
                {
                    case CheckState.Checked:
                        sysParams["connect_to_ls"] = 1;
                        break;
                    case CheckState.Unchecked:
                        sysParams["connect_to_ls"] = 0;
                        break;
                    case CheckState.Indeterminate:
                        sysParams["connect_to_ls"] = DBNull.Value;
                        break;
                }
                // UpdateRecord receives the record by ref.
                Globals.UpdateRecord(ref sysParams);
            }
        }

        /// <summary>
        /// Shared by the fixed info buttons and each module's help button. Controls whose Tag is
        /// not DetailsCodeDescription are ignored.
        /// </summary>
        private void pbInfo_Click(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (control != null)
            {
                DetailsCodeDescription detailsCodeDescription = control.Tag as DetailsCodeDescription;
                if (detailsCodeDescription != null)
                {
                    ShowSublicensesDetailsForModule(detailsCodeDescription.ModuleCode, detailsCodeDescription.Description);
                }
            }
        }

        /// <summary>
        /// Does nothing while no license info has been loaded.
        /// </summary>
        private void ShowSublicensesDetailsForModule(string moduleCode, string description)
        {
            if (this._licenseInfo != null)
            {
                SubLicensesDetailsForm.Show(Trl.T("Sublicenses for {0}", description), this._licenseInfo.GetSublicensesPerCode(moduleCode));
            }
        }

        /// <summary>
        /// Import, export and refresh need exactly one selected record whose stored license_id and
        /// license_owner are not null. Values that were typed but not saved do not count.
        /// </summary>
        private bool ImportExportChecks()
        {
            // Zero or several selected records both fail with the "Update values" warning.
            if (dbController.SelectedRecords.RecordCount != 1)
            {
                QUAVORIXMessageBox.Show(Trl.T("Please Update values before proceed"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            DbDataRecord mainRecord = dbController.SelectedRecords.GetRecord(0);
            DbDataField licenseRequestField = mainRecord.GetField("license_id");
            // Only DBNull fails this check. An empty string stored earlier passes.
            if (licenseRequestField.OriginalValue == DBNull.Value)
            {
                QUAVORIXMessageBox.Show(Trl.T("Please specify License ID"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            DbDataField licenseOwenerField = mainRecord.GetField("license_owner");
            if (licenseOwenerField.OriginalValue == DBNull.Value)
            {
                QUAVORIXMessageBox.Show(Trl.T("Please specify License Owner"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Only the owner check moves focus to its editor.
                this.ActiveControl = edLicenseOwner;
                return false;
            }
            return true;
        }
        #endregion
        #endregion

        /// <summary>
        /// Lists the archived codes newest first.
        /// </summary>
        private void btnShowCurrentCodes_Click(object sender, EventArgs e)
        {
            DbDataTable myTable = Globals.SelectTable("SELECT archived_timestamp, code_a, code_b, code_c FROM ad_license_archive46 order by archived_timestamp desc");
            CodesForm.Show(myTable);
        }

        /// <summary>
        /// Refreshes the license from the license server after the same record checks as import.
        /// </summary>
        private void btnRefreshLicense_Click(object sender, EventArgs e)
        {
            if (!ImportExportChecks())
            {
                return;
            }
            this.btnRefreshLicense.Enabled = false;
            lblRefreshingStatus.Text = Trl.T("Refreshing license data from License Server...");
            // DoEvents lets the status label repaint before the synchronous call on the UI thread.
            Application.DoEvents();
            LicenseServerCallResult callResult = License.RefreshLicenseData();
            this.btnRefreshLicense.Enabled = true;
            string message = "";
            // Result values not listed here leave the message empty.
            switch(callResult)
            {
                case LicenseServerCallResult.Success:
                    message = Trl.T("License data refreshed successfully");
                    break;
                case LicenseServerCallResult.ServerDatabaseNotFound:
                    message = Trl.T("dbAlias not found on Server Service");
                    break;
                case LicenseServerCallResult.ImportDataException:
                    message = Trl.T("An exception occurred, please refer to traces");
                    break;
                case LicenseServerCallResult.ExceptionOnServer:
                    message = Trl.T("An exception occurred on Server Service, please refer to traces on Server Service");
                    break;
                case LicenseServerCallResult.ServerCannotContactLicenseServer:
                    message = Trl.T("Server Service could not contact License Server");
                    break;
                case LicenseServerCallResult.AdminCannotContactServer:
                    message = Trl.T("Admin could not contact Server Service");
                    break;
                case LicenseServerCallResult.CodeCNotValid:
                    message = Trl.T("License has invalid Code C");
                    break;
                case LicenseServerCallResult.LicenseSignatureNotValid:
                    message = Trl.T("License has invalid signature");
                    break;
                case LicenseServerCallResult.LicenseNotFound:
                    message = Trl.T("License is invalid or not found");
                    break;
                case LicenseServerCallResult.LicenseNotUpdated:
                    message = Trl.T("License not updated");
                    break;
            }
            lblRefreshingStatus.Text = message;
            // Only Success reloads, saves, starts the check timer and archives. Every other result
            // just shows its message.
            if(callResult == LicenseServerCallResult.Success)
            {
                // License data is reloaded before the update so the module records hold the new
                // quantities. It is reloaded again afterwards so the screen shows what was saved.
                ReloadLicenseData();
                dbController.Update();
                ReloadLicenseData();
                RestartCheckTimer();
                ArchiveLicense();
                QUAVORIXMessageBox.Show(message, Trl.T("Refresh success"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                QUAVORIXMessageBox.Show(message, Trl.T("Refresh error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns null when connect_to_ls is DBNull, which the check box shows as indeterminate.
        /// Returns false when there is no system_parameters record.
        /// </summary>
        private bool? ConnectionToLicenseServerEnabled()
        {
            // Always reads the system_parameters record with ID 0, the same record that
            // dbController_AfterInsertOrUpdate writes.
            var sysPar = Globals.SelectRecord("system_parameters", 0);
            if (sysPar != null)
            {
                if (sysPar["connect_to_ls"] == DBNull.Value)
                    return null;
                // For example, a stored 1 gives true and 0 gives false.
                return SafeConvert.ToBoolean(sysPar["connect_to_ls"]);
            }
            return false;
        }

        /// <summary>
        /// Authenticates the operator, checks the credentials with the server, lets the user choose
        /// quantities, then sends the request.
        /// </summary>
        private void btnRequestInternalLicense_Click(object sender, EventArgs e)
        {
            // Shows only the authentication panel, prefilled with the current operator's code.
            RequestLoginResult requestResult = LoginForm.RequestLogin(new RequestLoginParameters() { OperatorCode = SafeConvert.ToString(Globals.Operator["code"]), Message = Trl.T("Please authenticate with your credentials to proceed"), ShowAuthenticationPanelOnly = true, UsingAlphanumericOperatorCodes = Admin.UsingAlphanumericOperatorCodes() });
            // A null result ends the method with no message.
            if (requestResult == null)
            {
                return;
            }
            if(requestResult.AuthenticatedUser == null || string.IsNullOrWhiteSpace( requestResult.AuthenticatedUser.User))
            {
                QUAVORIXMessageBox.Show(Trl.T("Please insert your authentication credentials"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string licenseServerResult = "";
            // The first call sends an empty module list and serves as a credentials check.
            // LicenseNotUpdated then shows the server's own text.
            LicenseServerCallResult requestResultMessage = License.RequestInternalLicense(requestResult.AuthenticatedUser.User, requestResult.AuthenticatedUser.Key, new SortedList<string, int>(), out licenseServerResult);
            if (requestResultMessage == LicenseServerCallResult.LicenseNotUpdated)
            {
                QUAVORIXMessageBox.Show(licenseServerResult + Trl.T(", please retry"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (requestResultMessage != LicenseServerCallResult.Success)
            {
                QUAVORIXMessageBox.Show(GetRequestResultMessage(requestResultMessage), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            SortedList<string, int?> licensesPerModule = new SortedList<string, int?>();
            // Starts from the quantities the current license gives each module.
            foreach(KeyValuePair<string, int?> pair in this._licenseInfo.ModuleQuantities)
            {
                licensesPerModule.Add(pair.Key, pair.Value);
            }
            // Makes sure the fixed core modules and every stored detail module appear in the
            // request dialog, even when the license gives no quantity for them. A null value means
            // nothing is requested.
            foreach (string moduleId in new string[] { "admin", "loader", "frontend", "cardinfo", "monitor", "vending", "wireless", "selfordering" })
            {
                if (!licensesPerModule.ContainsKey(moduleId))
                {
                    licensesPerModule.Add(moduleId, null);
                }
            }
            // Adds every module that has a detail row, in module_id order, with no quantity.
            foreach(DataRow row in Globals.SelectDataTable("SELECT module_id FROM ad_license_details46 order by module_id").Rows)
            {
                string moduleId = SafeConvert.ToString(row["module_id"]);
                if (!licensesPerModule.ContainsKey(moduleId))
                {
                    licensesPerModule.Add(moduleId, null);
                }
            }
            // After the dialog returns true, the quantities are read back from the same list
            // passed to it.
            if (!InternalLicenseRequestForm.Show(licensesPerModule))
            {
                return;
            }
            this.btnRequestInternalLicense.Enabled = false;
            lblRefreshingStatus.Text = Trl.T("Sending request to the server...");
            Application.DoEvents();
            // Only modules given a quantity in the dialog are sent to the server.
            SortedList<string, int> licenses = new SortedList<string, int>();
            // For example, {admin: 2, loader: null} sends only admin with quantity 2.
            foreach(KeyValuePair<string, int?> pair in licensesPerModule)
            {
                if (pair.Value != null)
                {
                    licenses.Add(pair.Key, pair.Value.Value);
                }
            }
            LicenseServerCallResult callResult = License.RequestInternalLicense(requestResult.AuthenticatedUser.User, requestResult.AuthenticatedUser.Key, licenses, out licenseServerResult);
            this.btnRequestInternalLicense.Enabled = true;
            string message = GetRequestResultMessage(callResult);
            lblRefreshingStatus.Text = message;
            if (callResult == LicenseServerCallResult.Success)
            {
                // On success, reloads the data, starts the check timer, archives the codes, reruns
                // the search and reloads the selected records.
                ReloadLicenseData();
                RestartCheckTimer();
                ArchiveLicense();
                QUAVORIXMessageBox.Show(message, Trl.T("Refresh success"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.ActionSearch();
                this.ReloadLicenseInfo();
            }
            else
            {
                // The server's own text is appended only when it is not blank.
                if (!string.IsNullOrWhiteSpace(licenseServerResult))
                {
                    message += Trl.T("\r\n\r\nError message from License/Authorization Server:\r\n{0}", licenseServerResult);
                }
                QUAVORIXMessageBox.Show(message, Trl.T("Refresh error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Maps results to messages for the internal-license request. Values not listed give an
        /// empty string.
        /// </summary>
        private string GetRequestResultMessage(LicenseServerCallResult res)
        {
            string message = "";
            switch (res)
            {
                case LicenseServerCallResult.Success:
                    message = Trl.T("Internal license obtained successfully");
                    break;
                case LicenseServerCallResult.ImportDataException:
                    message = Trl.T("An exception occurred, please refer to traces");
                    break;
                case LicenseServerCallResult.ExceptionOnServer:
                    message = Trl.T("An exception occurred on Server Service, please refer to traces on Server Service");
                    break;
                case LicenseServerCallResult.ServerCannotContactLicenseServer:
                    message = Trl.T("Server Service could not contact License Server");
                    break;
                case LicenseServerCallResult.AdminCannotContactServer:
                    message = Trl.T("Admin could not contact Server Service");
                    break;
                case LicenseServerCallResult.InvalidCredentials:
                    message = Trl.T("Credentials invalid (username or password are wrong)");
                    break;
                case LicenseServerCallResult.NotAuthorized:
                    message = Trl.T("User is not authorized to request internal license");
                    break;
                case LicenseServerCallResult.CodeCNotValid:
                    message = Trl.T("License has invalid Code C");
                    break;
                case LicenseServerCallResult.LicenseSignatureNotValid:
                    message = Trl.T("License has invalid signature");
                    break;
                case LicenseServerCallResult.LicenseNotFound:
                    message = Trl.T("License is invalid or not found");
                    break;
                case LicenseServerCallResult.LicenseNotUpdated:
                    message = Trl.T("License not updated");
                    break;
            }
            return message;
        }

        /// <summary>
        /// Loads the commands into a DataTable for the dialog and writes the rows back only when it
        /// returns true.
        /// </summary>
        private void btnLSCommands_Click(object sender, EventArgs e)
        {
            DataTable dtLsCommands = Globals.SelectDataTable("SELECT * FROM ad_ls_commands ORDER BY command_code");
            if (LicenseServerCommandsForm.Show(dtLsCommands))
            {
                foreach (DataRow row in dtLsCommands.Rows)
                {
                    // Every row is written back, changed or not, with both values converted to
                    // integers before they are formatted into the UPDATE.
                    Globals.Server.ExecuteSql(Globals.DbAlias, string.Format("UPDATE ad_ls_commands SET command_enabled = {0} WHERE id = {1}", SafeConvert.ToInt32(row["command_enabled"]), SafeConvert.ToInt32(row["id"])));
                }
                QUAVORIXMessageBox.Show(Trl.T("Commands status successfully updated"), Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The first time the form becomes visible, Load has already read the data. Each later
        /// showing reloads it.
        /// </summary>
        private void LicenseDataForm_VisibleChanged(object sender, EventArgs e)
        {
            // Only a transition to visible reloads. Hiding the form does nothing.
            if (this.Visible)
            {
                if (this._justLoaded)
                {
                    this._justLoaded = false;
                }
                else
                {
                    this.ReloadLicenseData();
                }
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. It also binds the dbController to AD_LICENSE_INFO46, hooks its events
        /// and Load and VisibleChanged, and disables the toolbar's insert, delete, search and clean
        /// actions, so only the existing record is edited. Import, export and refresh start
        /// disabled until AssignUnboundedControls runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLicenseOwner = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edLicenseOwner = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblLicenseID = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edLicenseID = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblExpirationDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblVendingLicenses = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblFrontEndLicenses = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblAdminLicenses = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pnlLicenseNumbers = new DevExpress.XtraEditors.GroupControl();
            this.lblSelfOrderingLicensesValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCardInfoLicensesValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblMonitorLicensesValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblWirelessLicensesValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCashLoaderLicensesValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblVendingLicensesValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblFrontendLicensesValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblAdminLicensesValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pbInfoSelfOrdering = new DevExpress.XtraEditors.SimpleButton();
            this.lblSelfOrderingLicenses = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pbInfoInfoTerminal = new DevExpress.XtraEditors.SimpleButton();
            this.pbInfoKitchen = new DevExpress.XtraEditors.SimpleButton();
            this.pbInfoWireless = new DevExpress.XtraEditors.SimpleButton();
            this.pbInfoCashLoader = new DevExpress.XtraEditors.SimpleButton();
            this.pbInfoVending = new DevExpress.XtraEditors.SimpleButton();
            this.pbInfoFrontEnd = new DevExpress.XtraEditors.SimpleButton();
            this.pbInfoAdmin = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdminFranchisingDetails = new DevExpress.XtraEditors.SimpleButton();
            this.lblCardInfoLicenses = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblMonitorLicenses = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCashLoaderLicenses = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblWirelessLicenses = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pnlLicenseCodes = new DevExpress.XtraEditors.GroupControl();
            this.btnLSCommands = new DevExpress.XtraEditors.SimpleButton();
            this.btnRequestInternalLicense = new DevExpress.XtraEditors.SimpleButton();
            this.lblRefreshingStatus = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnRefreshLicense = new DevExpress.XtraEditors.SimpleButton();
            this.btnShowCurrentCodes = new DevExpress.XtraEditors.SimpleButton();
            this.btnExportLicenseRequest = new DevExpress.XtraEditors.SimpleButton();
            this.btnImportLicense = new DevExpress.XtraEditors.SimpleButton();
            this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.dlgSave = new System.Windows.Forms.SaveFileDialog();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMain = new DevExpress.XtraTab.XtraTabPage();
            this.lblLicenseType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkConnectToLicenseServer = new DevExpress.XtraEditors.CheckEdit();
            this.lblExpirationDateValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabModules = new DevExpress.XtraTab.XtraTabPage();
            this.scrModules = new DevExpress.XtraEditors.XtraScrollableControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edLicenseOwner.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLicenseID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLicenseNumbers)).BeginInit();
            this.pnlLicenseNumbers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLicenseCodes)).BeginInit();
            this.pnlLicenseCodes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkConnectToLicenseServer.Properties)).BeginInit();
            this.tabModules.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(778, 535);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "AD_LICENSE_INFO46";
            this.dbController.SearchColumnNames = new string[0];
            this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_LoadExtraRecordData);
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            this.dbController.AfterInsert += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_AfterInsertOrUpdate);
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdate);
            this.dbController.AfterUpdate += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_AfterInsertOrUpdate);
            this.dbController.UndoExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_UndoExtraControls);
            // 
            // lblLicenseOwner
            // 
            this.lblLicenseOwner.Appearance.Options.UseTextOptions = true;
            this.lblLicenseOwner.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLicenseOwner.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLicenseOwner.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLicenseOwner.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLicenseOwner.Location = new System.Drawing.Point(4, 49);
            this.lblLicenseOwner.Name = "lblLicenseOwner";
            this.lblLicenseOwner.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLicenseOwner.Size = new System.Drawing.Size(160, 26);
            this.lblLicenseOwner.TabIndex = 32;
            this.lblLicenseOwner.Text = "License Owner";
            this.lblLicenseOwner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edLicenseOwner
            // 
            this.edLicenseOwner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edLicenseOwner.DbController = this.dbController;
            this.edLicenseOwner.DbFieldName = "LICENSE_OWNER";
            this.edLicenseOwner.EditValue = "";
            this.edLicenseOwner.LabelControl = this.lblLicenseOwner;
            this.edLicenseOwner.Location = new System.Drawing.Point(170, 52);
            this.edLicenseOwner.Name = "edLicenseOwner";
            this.edLicenseOwner.Size = new System.Drawing.Size(368, 20);
            this.edLicenseOwner.TabIndex = 2;
            // 
            // lblLicenseID
            // 
            this.lblLicenseID.Appearance.Options.UseTextOptions = true;
            this.lblLicenseID.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLicenseID.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLicenseID.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLicenseID.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLicenseID.Location = new System.Drawing.Point(4, 16);
            this.lblLicenseID.Name = "lblLicenseID";
            this.lblLicenseID.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLicenseID.Size = new System.Drawing.Size(160, 26);
            this.lblLicenseID.TabIndex = 34;
            this.lblLicenseID.Text = "License ID";
            this.lblLicenseID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edLicenseID
            // 
            this.edLicenseID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edLicenseID.DbController = this.dbController;
            this.edLicenseID.DbFieldName = "LICENSE_ID";
            this.edLicenseID.EditValue = "";
            this.edLicenseID.LabelControl = this.lblLicenseID;
            this.edLicenseID.Location = new System.Drawing.Point(170, 19);
            this.edLicenseID.Name = "edLicenseID";
            this.edLicenseID.Size = new System.Drawing.Size(175, 20);
            this.edLicenseID.TabIndex = 1;
            // 
            // lblExpirationDate
            // 
            this.lblExpirationDate.Appearance.Options.UseTextOptions = true;
            this.lblExpirationDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblExpirationDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblExpirationDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblExpirationDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblExpirationDate.Location = new System.Drawing.Point(4, 84);
            this.lblExpirationDate.Name = "lblExpirationDate";
            this.lblExpirationDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblExpirationDate.Size = new System.Drawing.Size(160, 26);
            this.lblExpirationDate.TabIndex = 37;
            this.lblExpirationDate.Text = "Expiration Date";
            this.lblExpirationDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblVendingLicenses
            // 
            this.lblVendingLicenses.Appearance.Options.UseTextOptions = true;
            this.lblVendingLicenses.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVendingLicenses.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVendingLicenses.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVendingLicenses.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVendingLicenses.Location = new System.Drawing.Point(32, 127);
            this.lblVendingLicenses.Name = "lblVendingLicenses";
            this.lblVendingLicenses.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVendingLicenses.Size = new System.Drawing.Size(139, 26);
            this.lblVendingLicenses.TabIndex = 41;
            this.lblVendingLicenses.Text = "Vending machines";
            this.lblVendingLicenses.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFrontEndLicenses
            // 
            this.lblFrontEndLicenses.Appearance.Options.UseTextOptions = true;
            this.lblFrontEndLicenses.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFrontEndLicenses.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFrontEndLicenses.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFrontEndLicenses.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFrontEndLicenses.Location = new System.Drawing.Point(32, 81);
            this.lblFrontEndLicenses.Name = "lblFrontEndLicenses";
            this.lblFrontEndLicenses.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFrontEndLicenses.Size = new System.Drawing.Size(139, 26);
            this.lblFrontEndLicenses.TabIndex = 42;
            this.lblFrontEndLicenses.Text = "FrontEnd Bundle";
            this.lblFrontEndLicenses.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAdminLicenses
            // 
            this.lblAdminLicenses.Appearance.Options.UseTextOptions = true;
            this.lblAdminLicenses.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAdminLicenses.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAdminLicenses.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblAdminLicenses.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblAdminLicenses.Location = new System.Drawing.Point(32, 30);
            this.lblAdminLicenses.Name = "lblAdminLicenses";
            this.lblAdminLicenses.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAdminLicenses.Size = new System.Drawing.Size(139, 26);
            this.lblAdminLicenses.TabIndex = 43;
            this.lblAdminLicenses.Text = "Admin Foundation";
            this.lblAdminLicenses.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlLicenseNumbers
            // 
            this.pnlLicenseNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLicenseNumbers.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlLicenseNumbers.Appearance.Options.UseBackColor = true;
            this.pnlLicenseNumbers.Controls.Add(this.lblSelfOrderingLicensesValue);
            this.pnlLicenseNumbers.Controls.Add(this.lblCardInfoLicensesValue);
            this.pnlLicenseNumbers.Controls.Add(this.lblMonitorLicensesValue);
            this.pnlLicenseNumbers.Controls.Add(this.lblWirelessLicensesValue);
            this.pnlLicenseNumbers.Controls.Add(this.lblCashLoaderLicensesValue);
            this.pnlLicenseNumbers.Controls.Add(this.lblVendingLicensesValue);
            this.pnlLicenseNumbers.Controls.Add(this.lblFrontendLicensesValue);
            this.pnlLicenseNumbers.Controls.Add(this.lblAdminLicensesValue);
            this.pnlLicenseNumbers.Controls.Add(this.pbInfoSelfOrdering);
            this.pnlLicenseNumbers.Controls.Add(this.lblSelfOrderingLicenses);
            this.pnlLicenseNumbers.Controls.Add(this.pbInfoInfoTerminal);
            this.pnlLicenseNumbers.Controls.Add(this.pbInfoKitchen);
            this.pnlLicenseNumbers.Controls.Add(this.pbInfoWireless);
            this.pnlLicenseNumbers.Controls.Add(this.pbInfoCashLoader);
            this.pnlLicenseNumbers.Controls.Add(this.pbInfoVending);
            this.pnlLicenseNumbers.Controls.Add(this.pbInfoFrontEnd);
            this.pnlLicenseNumbers.Controls.Add(this.pbInfoAdmin);
            this.pnlLicenseNumbers.Controls.Add(this.btnAdminFranchisingDetails);
            this.pnlLicenseNumbers.Controls.Add(this.lblCardInfoLicenses);
            this.pnlLicenseNumbers.Controls.Add(this.lblMonitorLicenses);
            this.pnlLicenseNumbers.Controls.Add(this.lblCashLoaderLicenses);
            this.pnlLicenseNumbers.Controls.Add(this.lblWirelessLicenses);
            this.pnlLicenseNumbers.Controls.Add(this.lblAdminLicenses);
            this.pnlLicenseNumbers.Controls.Add(this.lblFrontEndLicenses);
            this.pnlLicenseNumbers.Controls.Add(this.lblVendingLicenses);
            this.pnlLicenseNumbers.Location = new System.Drawing.Point(4, 144);
            this.pnlLicenseNumbers.Name = "pnlLicenseNumbers";
            this.pnlLicenseNumbers.Size = new System.Drawing.Size(754, 171);
            this.pnlLicenseNumbers.TabIndex = 4;
            this.pnlLicenseNumbers.Text = "License numbers";
            // 
            // lblSelfOrderingLicensesValue
            // 
            this.lblSelfOrderingLicensesValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSelfOrderingLicensesValue.Appearance.Options.UseTextOptions = true;
            this.lblSelfOrderingLicensesValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblSelfOrderingLicensesValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSelfOrderingLicensesValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSelfOrderingLicensesValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSelfOrderingLicensesValue.Location = new System.Drawing.Point(647, 81);
            this.lblSelfOrderingLicensesValue.Name = "lblSelfOrderingLicensesValue";
            this.lblSelfOrderingLicensesValue.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSelfOrderingLicensesValue.Size = new System.Drawing.Size(48, 26);
            this.lblSelfOrderingLicensesValue.TabIndex = 73;
            this.lblSelfOrderingLicensesValue.Text = "n";
            this.lblSelfOrderingLicensesValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCardInfoLicensesValue
            // 
            this.lblCardInfoLicensesValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCardInfoLicensesValue.Appearance.Options.UseTextOptions = true;
            this.lblCardInfoLicensesValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCardInfoLicensesValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCardInfoLicensesValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCardInfoLicensesValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCardInfoLicensesValue.Location = new System.Drawing.Point(647, 30);
            this.lblCardInfoLicensesValue.Name = "lblCardInfoLicensesValue";
            this.lblCardInfoLicensesValue.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCardInfoLicensesValue.Size = new System.Drawing.Size(48, 26);
            this.lblCardInfoLicensesValue.TabIndex = 72;
            this.lblCardInfoLicensesValue.Text = "n";
            this.lblCardInfoLicensesValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMonitorLicensesValue
            // 
            this.lblMonitorLicensesValue.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblMonitorLicensesValue.Appearance.Options.UseTextOptions = true;
            this.lblMonitorLicensesValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMonitorLicensesValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMonitorLicensesValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMonitorLicensesValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMonitorLicensesValue.Location = new System.Drawing.Point(415, 127);
            this.lblMonitorLicensesValue.Name = "lblMonitorLicensesValue";
            this.lblMonitorLicensesValue.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMonitorLicensesValue.Size = new System.Drawing.Size(48, 26);
            this.lblMonitorLicensesValue.TabIndex = 71;
            this.lblMonitorLicensesValue.Text = "n";
            this.lblMonitorLicensesValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblWirelessLicensesValue
            // 
            this.lblWirelessLicensesValue.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblWirelessLicensesValue.Appearance.Options.UseTextOptions = true;
            this.lblWirelessLicensesValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblWirelessLicensesValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblWirelessLicensesValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblWirelessLicensesValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWirelessLicensesValue.Location = new System.Drawing.Point(415, 81);
            this.lblWirelessLicensesValue.Name = "lblWirelessLicensesValue";
            this.lblWirelessLicensesValue.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWirelessLicensesValue.Size = new System.Drawing.Size(48, 26);
            this.lblWirelessLicensesValue.TabIndex = 70;
            this.lblWirelessLicensesValue.Text = "n";
            this.lblWirelessLicensesValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCashLoaderLicensesValue
            // 
            this.lblCashLoaderLicensesValue.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblCashLoaderLicensesValue.Appearance.Options.UseTextOptions = true;
            this.lblCashLoaderLicensesValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCashLoaderLicensesValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCashLoaderLicensesValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCashLoaderLicensesValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCashLoaderLicensesValue.Location = new System.Drawing.Point(415, 29);
            this.lblCashLoaderLicensesValue.Name = "lblCashLoaderLicensesValue";
            this.lblCashLoaderLicensesValue.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCashLoaderLicensesValue.Size = new System.Drawing.Size(48, 26);
            this.lblCashLoaderLicensesValue.TabIndex = 69;
            this.lblCashLoaderLicensesValue.Text = "n";
            this.lblCashLoaderLicensesValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblVendingLicensesValue
            // 
            this.lblVendingLicensesValue.Appearance.Options.UseTextOptions = true;
            this.lblVendingLicensesValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblVendingLicensesValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVendingLicensesValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVendingLicensesValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVendingLicensesValue.Location = new System.Drawing.Point(174, 127);
            this.lblVendingLicensesValue.Name = "lblVendingLicensesValue";
            this.lblVendingLicensesValue.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVendingLicensesValue.Size = new System.Drawing.Size(48, 26);
            this.lblVendingLicensesValue.TabIndex = 68;
            this.lblVendingLicensesValue.Text = "n";
            this.lblVendingLicensesValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFrontendLicensesValue
            // 
            this.lblFrontendLicensesValue.Appearance.Options.UseTextOptions = true;
            this.lblFrontendLicensesValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblFrontendLicensesValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFrontendLicensesValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFrontendLicensesValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFrontendLicensesValue.Location = new System.Drawing.Point(174, 81);
            this.lblFrontendLicensesValue.Name = "lblFrontendLicensesValue";
            this.lblFrontendLicensesValue.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFrontendLicensesValue.Size = new System.Drawing.Size(48, 26);
            this.lblFrontendLicensesValue.TabIndex = 67;
            this.lblFrontendLicensesValue.Text = "n";
            this.lblFrontendLicensesValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblAdminLicensesValue
            // 
            this.lblAdminLicensesValue.Appearance.Options.UseTextOptions = true;
            this.lblAdminLicensesValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblAdminLicensesValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAdminLicensesValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblAdminLicensesValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblAdminLicensesValue.Location = new System.Drawing.Point(174, 30);
            this.lblAdminLicensesValue.Name = "lblAdminLicensesValue";
            this.lblAdminLicensesValue.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAdminLicensesValue.Size = new System.Drawing.Size(48, 26);
            this.lblAdminLicensesValue.TabIndex = 66;
            this.lblAdminLicensesValue.Text = "n";
            this.lblAdminLicensesValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pbInfoSelfOrdering
            // 
            this.pbInfoSelfOrdering.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbInfoSelfOrdering.BackgroundImage = QUAVORIX.Admin.Properties.Resources.Help;
            this.pbInfoSelfOrdering.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbInfoSelfOrdering.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbInfoSelfOrdering.Location = new System.Drawing.Point(696, 85);
            this.pbInfoSelfOrdering.Name = "pbInfoSelfOrdering";
            this.pbInfoSelfOrdering.Size = new System.Drawing.Size(18, 18);
            this.pbInfoSelfOrdering.TabIndex = 65;
            this.pbInfoSelfOrdering.TabStop = false;
            this.pbInfoSelfOrdering.Click += new System.EventHandler(this.pbInfo_Click);
            // 
            // lblSelfOrderingLicenses
            // 
            this.lblSelfOrderingLicenses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSelfOrderingLicenses.Appearance.Options.UseTextOptions = true;
            this.lblSelfOrderingLicenses.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSelfOrderingLicenses.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSelfOrderingLicenses.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSelfOrderingLicenses.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSelfOrderingLicenses.Location = new System.Drawing.Point(503, 80);
            this.lblSelfOrderingLicenses.Name = "lblSelfOrderingLicenses";
            this.lblSelfOrderingLicenses.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSelfOrderingLicenses.Size = new System.Drawing.Size(139, 26);
            this.lblSelfOrderingLicenses.TabIndex = 63;
            this.lblSelfOrderingLicenses.Text = "Self ordering clients";
            this.lblSelfOrderingLicenses.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbInfoInfoTerminal
            // 
            this.pbInfoInfoTerminal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbInfoInfoTerminal.BackgroundImage = QUAVORIX.Admin.Properties.Resources.Help;
            this.pbInfoInfoTerminal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbInfoInfoTerminal.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbInfoInfoTerminal.Location = new System.Drawing.Point(696, 34);
            this.pbInfoInfoTerminal.Name = "pbInfoInfoTerminal";
            this.pbInfoInfoTerminal.Size = new System.Drawing.Size(18, 18);
            this.pbInfoInfoTerminal.TabIndex = 62;
            this.pbInfoInfoTerminal.TabStop = false;
            this.pbInfoInfoTerminal.Click += new System.EventHandler(this.pbInfo_Click);
            // 
            // pbInfoKitchen
            // 
            this.pbInfoKitchen.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pbInfoKitchen.BackgroundImage = QUAVORIX.Admin.Properties.Resources.Help;
            this.pbInfoKitchen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbInfoKitchen.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbInfoKitchen.Location = new System.Drawing.Point(464, 131);
            this.pbInfoKitchen.Name = "pbInfoKitchen";
            this.pbInfoKitchen.Size = new System.Drawing.Size(18, 18);
            this.pbInfoKitchen.TabIndex = 61;
            this.pbInfoKitchen.TabStop = false;
            this.pbInfoKitchen.Click += new System.EventHandler(this.pbInfo_Click);
            // 
            // pbInfoWireless
            // 
            this.pbInfoWireless.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pbInfoWireless.BackgroundImage = QUAVORIX.Admin.Properties.Resources.Help;
            this.pbInfoWireless.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbInfoWireless.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbInfoWireless.Location = new System.Drawing.Point(464, 85);
            this.pbInfoWireless.Name = "pbInfoWireless";
            this.pbInfoWireless.Size = new System.Drawing.Size(18, 18);
            this.pbInfoWireless.TabIndex = 60;
            this.pbInfoWireless.TabStop = false;
            this.pbInfoWireless.Click += new System.EventHandler(this.pbInfo_Click);
            // 
            // pbInfoCashLoader
            // 
            this.pbInfoCashLoader.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pbInfoCashLoader.BackgroundImage = QUAVORIX.Admin.Properties.Resources.Help;
            this.pbInfoCashLoader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbInfoCashLoader.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbInfoCashLoader.Location = new System.Drawing.Point(464, 34);
            this.pbInfoCashLoader.Name = "pbInfoCashLoader";
            this.pbInfoCashLoader.Size = new System.Drawing.Size(18, 18);
            this.pbInfoCashLoader.TabIndex = 59;
            this.pbInfoCashLoader.TabStop = false;
            this.pbInfoCashLoader.Click += new System.EventHandler(this.pbInfo_Click);
            // 
            // pbInfoVending
            // 
            this.pbInfoVending.BackgroundImage = QUAVORIX.Admin.Properties.Resources.Help;
            this.pbInfoVending.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbInfoVending.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbInfoVending.Location = new System.Drawing.Point(223, 131);
            this.pbInfoVending.Name = "pbInfoVending";
            this.pbInfoVending.Size = new System.Drawing.Size(18, 18);
            this.pbInfoVending.TabIndex = 58;
            this.pbInfoVending.TabStop = false;
            this.pbInfoVending.Click += new System.EventHandler(this.pbInfo_Click);
            // 
            // pbInfoFrontEnd
            // 
            this.pbInfoFrontEnd.BackgroundImage = QUAVORIX.Admin.Properties.Resources.Help;
            this.pbInfoFrontEnd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbInfoFrontEnd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbInfoFrontEnd.Location = new System.Drawing.Point(223, 85);
            this.pbInfoFrontEnd.Name = "pbInfoFrontEnd";
            this.pbInfoFrontEnd.Size = new System.Drawing.Size(18, 18);
            this.pbInfoFrontEnd.TabIndex = 57;
            this.pbInfoFrontEnd.TabStop = false;
            this.pbInfoFrontEnd.Click += new System.EventHandler(this.pbInfo_Click);
            // 
            // pbInfoAdmin
            // 
            this.pbInfoAdmin.BackgroundImage = QUAVORIX.Admin.Properties.Resources.Help;
            this.pbInfoAdmin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbInfoAdmin.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbInfoAdmin.Location = new System.Drawing.Point(223, 34);
            this.pbInfoAdmin.Name = "pbInfoAdmin";
            this.pbInfoAdmin.Size = new System.Drawing.Size(18, 18);
            this.pbInfoAdmin.TabIndex = 56;
            this.pbInfoAdmin.TabStop = false;
            this.pbInfoAdmin.Click += new System.EventHandler(this.pbInfo_Click);
            // 
            // btnAdminFranchisingDetails
            // 
            this.btnAdminFranchisingDetails.Location = new System.Drawing.Point(242, 33);
            this.btnAdminFranchisingDetails.Name = "btnAdminFranchisingDetails";
            this.btnAdminFranchisingDetails.Size = new System.Drawing.Size(23, 20);
            this.btnAdminFranchisingDetails.TabIndex = 55;
            this.btnAdminFranchisingDetails.Text = "...";
            this.btnAdminFranchisingDetails.Click += new System.EventHandler(this.btnAdminFranchisingDetails_Click);
            // 
            // lblCardInfoLicenses
            // 
            this.lblCardInfoLicenses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCardInfoLicenses.Appearance.Options.UseTextOptions = true;
            this.lblCardInfoLicenses.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCardInfoLicenses.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCardInfoLicenses.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCardInfoLicenses.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCardInfoLicenses.Location = new System.Drawing.Point(503, 30);
            this.lblCardInfoLicenses.Name = "lblCardInfoLicenses";
            this.lblCardInfoLicenses.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCardInfoLicenses.Size = new System.Drawing.Size(139, 26);
            this.lblCardInfoLicenses.TabIndex = 54;
            this.lblCardInfoLicenses.Text = "Info Terminal clients";
            this.lblCardInfoLicenses.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMonitorLicenses
            // 
            this.lblMonitorLicenses.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblMonitorLicenses.Appearance.Options.UseTextOptions = true;
            this.lblMonitorLicenses.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMonitorLicenses.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMonitorLicenses.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMonitorLicenses.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMonitorLicenses.Location = new System.Drawing.Point(270, 127);
            this.lblMonitorLicenses.Name = "lblMonitorLicenses";
            this.lblMonitorLicenses.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMonitorLicenses.Size = new System.Drawing.Size(139, 26);
            this.lblMonitorLicenses.TabIndex = 52;
            this.lblMonitorLicenses.Text = "Kitchen monitors";
            this.lblMonitorLicenses.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCashLoaderLicenses
            // 
            this.lblCashLoaderLicenses.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblCashLoaderLicenses.Appearance.Options.UseTextOptions = true;
            this.lblCashLoaderLicenses.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCashLoaderLicenses.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCashLoaderLicenses.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCashLoaderLicenses.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCashLoaderLicenses.Location = new System.Drawing.Point(270, 30);
            this.lblCashLoaderLicenses.Name = "lblCashLoaderLicenses";
            this.lblCashLoaderLicenses.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCashLoaderLicenses.Size = new System.Drawing.Size(139, 26);
            this.lblCashLoaderLicenses.TabIndex = 47;
            this.lblCashLoaderLicenses.Text = "Card loaders";
            this.lblCashLoaderLicenses.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblWirelessLicenses
            // 
            this.lblWirelessLicenses.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblWirelessLicenses.Appearance.Options.UseTextOptions = true;
            this.lblWirelessLicenses.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblWirelessLicenses.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblWirelessLicenses.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblWirelessLicenses.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWirelessLicenses.Location = new System.Drawing.Point(270, 81);
            this.lblWirelessLicenses.Name = "lblWirelessLicenses";
            this.lblWirelessLicenses.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWirelessLicenses.Size = new System.Drawing.Size(139, 26);
            this.lblWirelessLicenses.TabIndex = 46;
            this.lblWirelessLicenses.Text = "Handhelds";
            this.lblWirelessLicenses.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlLicenseCodes
            // 
            this.pnlLicenseCodes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLicenseCodes.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlLicenseCodes.Appearance.Options.UseBackColor = true;
            this.pnlLicenseCodes.Controls.Add(this.btnLSCommands);
            this.pnlLicenseCodes.Controls.Add(this.btnRequestInternalLicense);
            this.pnlLicenseCodes.Controls.Add(this.lblRefreshingStatus);
            this.pnlLicenseCodes.Controls.Add(this.btnRefreshLicense);
            this.pnlLicenseCodes.Controls.Add(this.btnShowCurrentCodes);
            this.pnlLicenseCodes.Controls.Add(this.btnExportLicenseRequest);
            this.pnlLicenseCodes.Controls.Add(this.btnImportLicense);
            this.pnlLicenseCodes.Location = new System.Drawing.Point(4, 324);
            this.pnlLicenseCodes.Name = "pnlLicenseCodes";
            this.pnlLicenseCodes.Size = new System.Drawing.Size(754, 147);
            this.pnlLicenseCodes.TabIndex = 7;
            this.pnlLicenseCodes.Text = "Tasks";
            // 
            // btnLSCommands
            // 
            this.btnLSCommands.Location = new System.Drawing.Point(347, 23);
            this.btnLSCommands.Name = "btnLSCommands";
            this.btnLSCommands.Size = new System.Drawing.Size(160, 43);
            this.btnLSCommands.TabIndex = 49;
            this.btnLSCommands.Text = "License Server commands";
            this.btnLSCommands.Click += new System.EventHandler(this.btnLSCommands_Click);
            // 
            // btnRequestInternalLicense
            // 
            this.btnRequestInternalLicense.Location = new System.Drawing.Point(347, 72);
            this.btnRequestInternalLicense.Name = "btnRequestInternalLicense";
            this.btnRequestInternalLicense.Size = new System.Drawing.Size(160, 43);
            this.btnRequestInternalLicense.TabIndex = 48;
            this.btnRequestInternalLicense.Text = "Request Internal License";
            this.btnRequestInternalLicense.Visible = false;
            this.btnRequestInternalLicense.Click += new System.EventHandler(this.btnRequestInternalLicense_Click);
            // 
            // lblRefreshingStatus
            // 
            this.lblRefreshingStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRefreshingStatus.Appearance.Options.UseTextOptions = true;
            this.lblRefreshingStatus.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRefreshingStatus.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRefreshingStatus.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRefreshingStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRefreshingStatus.Location = new System.Drawing.Point(5, 121);
            this.lblRefreshingStatus.Name = "lblRefreshingStatus";
            this.lblRefreshingStatus.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRefreshingStatus.Size = new System.Drawing.Size(744, 26);
            this.lblRefreshingStatus.TabIndex = 47;
            this.lblRefreshingStatus.Text = "Refreshing status";
            this.lblRefreshingStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnRefreshLicense
            // 
            this.btnRefreshLicense.Enabled = false;
            this.btnRefreshLicense.ImageOptions.Image = QUAVORIX.Admin.Properties.Resources.Refresh;
            this.btnRefreshLicense.Location = new System.Drawing.Point(181, 72);
            this.btnRefreshLicense.Name = "btnRefreshLicense";
            this.btnRefreshLicense.Size = new System.Drawing.Size(160, 43);
            this.btnRefreshLicense.TabIndex = 46;
            this.btnRefreshLicense.Text = "Refresh License data";
            this.btnRefreshLicense.Click += new System.EventHandler(this.btnRefreshLicense_Click);
            // 
            // btnShowCurrentCodes
            // 
            this.btnShowCurrentCodes.Location = new System.Drawing.Point(181, 23);
            this.btnShowCurrentCodes.Name = "btnShowCurrentCodes";
            this.btnShowCurrentCodes.Size = new System.Drawing.Size(160, 43);
            this.btnShowCurrentCodes.TabIndex = 45;
            this.btnShowCurrentCodes.Text = "Show current codes";
            this.btnShowCurrentCodes.Click += new System.EventHandler(this.btnShowCurrentCodes_Click);
            // 
            // btnExportLicenseRequest
            // 
            this.btnExportLicenseRequest.Enabled = false;
            this.btnExportLicenseRequest.Location = new System.Drawing.Point(5, 23);
            this.btnExportLicenseRequest.Name = "btnExportLicenseRequest";
            this.btnExportLicenseRequest.Size = new System.Drawing.Size(160, 43);
            this.btnExportLicenseRequest.TabIndex = 44;
            this.btnExportLicenseRequest.Text = "Export License request";
            this.btnExportLicenseRequest.Click += new System.EventHandler(this.btnExportLicenseRequest_Click);
            // 
            // btnImportLicense
            // 
            this.btnImportLicense.Enabled = false;
            this.btnImportLicense.Location = new System.Drawing.Point(5, 72);
            this.btnImportLicense.Name = "btnImportLicense";
            this.btnImportLicense.Size = new System.Drawing.Size(160, 43);
            this.btnImportLicense.TabIndex = 4;
            this.btnImportLicense.Text = "Import License data";
            this.btnImportLicense.Click += new System.EventHandler(this.btnImportLicense_Click);
            // 
            // dlgOpen
            // 
            this.dlgOpen.DefaultExt = "lic";
            this.dlgOpen.Filter = "License files (*.lic)|*.lic|All files (*.*)|*.*";
            this.dlgOpen.Title = "Open license file";
            // 
            // dlgSave
            // 
            this.dlgSave.DefaultExt = "req";
            this.dlgSave.Filter = "Request files (*.req)|*.req|All files (*.*)|*.*";
            this.dlgSave.Title = "Save license file";
            // 
            // tabControl
            // 
            this.tabControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.tabControl.Appearance.Options.UseBackColor = true;
            this.tabControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMain;
            this.tabControl.Size = new System.Drawing.Size(774, 531);
            this.tabControl.TabIndex = 51;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMain,
            this.tabModules});
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.lblLicenseType);
            this.tabMain.Controls.Add(this.chkConnectToLicenseServer);
            this.tabMain.Controls.Add(this.lblExpirationDateValue);
            this.tabMain.Controls.Add(this.edLicenseID);
            this.tabMain.Controls.Add(this.pnlLicenseCodes);
            this.tabMain.Controls.Add(this.edLicenseOwner);
            this.tabMain.Controls.Add(this.pnlLicenseNumbers);
            this.tabMain.Controls.Add(this.lblLicenseID);
            this.tabMain.Controls.Add(this.lblLicenseOwner);
            this.tabMain.Controls.Add(this.lblExpirationDate);
            this.tabMain.Name = "tabMain";
            this.tabMain.Size = new System.Drawing.Size(768, 503);
            this.tabMain.Text = "Main data";
            // 
            // lblLicenseType
            // 
            this.lblLicenseType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLicenseType.Appearance.BackColor = System.Drawing.Color.Red;
            this.lblLicenseType.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblLicenseType.Appearance.Options.UseBackColor = true;
            this.lblLicenseType.Appearance.Options.UseFont = true;
            this.lblLicenseType.Appearance.Options.UseTextOptions = true;
            this.lblLicenseType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblLicenseType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLicenseType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLicenseType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLicenseType.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.lblLicenseType.Location = new System.Drawing.Point(378, 16);
            this.lblLicenseType.Name = "lblLicenseType";
            this.lblLicenseType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLicenseType.Size = new System.Drawing.Size(160, 26);
            this.lblLicenseType.TabIndex = 56;
            this.lblLicenseType.Text = "INTERNAL LICENSE";
            this.lblLicenseType.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblLicenseType.Visible = false;
            // 
            // chkConnectToLicenseServer
            // 
            this.chkConnectToLicenseServer.Location = new System.Drawing.Point(4, 119);
            this.chkConnectToLicenseServer.Name = "chkConnectToLicenseServer";
            this.chkConnectToLicenseServer.Properties.AllowGrayed = true;
            this.chkConnectToLicenseServer.Properties.Caption = "Connect to License Server";
            this.chkConnectToLicenseServer.Size = new System.Drawing.Size(534, 19);
            this.chkConnectToLicenseServer.TabIndex = 55;
            // 
            // lblExpirationDateValue
            // 
            this.lblExpirationDateValue.Appearance.Options.UseTextOptions = true;
            this.lblExpirationDateValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblExpirationDateValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblExpirationDateValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblExpirationDateValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblExpirationDateValue.Location = new System.Drawing.Point(170, 84);
            this.lblExpirationDateValue.Name = "lblExpirationDateValue";
            this.lblExpirationDateValue.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblExpirationDateValue.Size = new System.Drawing.Size(108, 26);
            this.lblExpirationDateValue.TabIndex = 53;
            this.lblExpirationDateValue.Text = "dd/mm/yyyy";
            this.lblExpirationDateValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabModules
            // 
            this.tabModules.Controls.Add(this.scrModules);
            this.tabModules.Name = "tabModules";
            this.tabModules.Size = new System.Drawing.Size(612, 450);
            this.tabModules.Text = "Modules";
            // 
            // scrModules
            // 
            this.scrModules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrModules.Location = new System.Drawing.Point(0, 0);
            this.scrModules.Name = "scrModules";
            this.scrModules.Size = new System.Drawing.Size(612, 450);
            this.scrModules.TabIndex = 7;
            // 
            // LicenseDataForm
            // 
            this.AutoResize = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(778, 535);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.MenuText = "&License data";
            this.MinimumSize = new System.Drawing.Size(638, 510);
            this.Name = "LicenseDataForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Files";
            this.RibbonPageName = "System";
            this.Text = "License data definition";
            this.Load += new System.EventHandler(this.LicenseDataForm_Load);
            this.VisibleChanged += new System.EventHandler(this.LicenseDataForm_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edLicenseOwner.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLicenseID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLicenseNumbers)).EndInit();
            this.pnlLicenseNumbers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlLicenseCodes)).EndInit();
            this.pnlLicenseCodes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkConnectToLicenseServer.Properties)).EndInit();
            this.tabModules.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
