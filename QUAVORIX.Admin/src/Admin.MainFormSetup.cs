/*
 * Builds or rebuilds the admin main window each time CreateMainForm runs, which can happen more
 * than once in a session. The form object and its own event handlers are created only on the first
 * call; every call resets the title, shop header, bounds, icon and ribbon, then registers the
 * forms, admin permissions and till permissions that fit the current mode. Stock standalone mode
 * gets a short fixed subset, while full mode adds forms gated by country, taxes, offline state and
 * connection objects. A new PluginManager then replaces any earlier one on the form and Globals
 * events, plugins and reports are loaded, leftover INI parameters are offered to plugins, and
 * PM.PermissionsDefined runs once every permission is registered.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Timers;


using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.CommonLogic;

using QUAVORIX.SharedData.DbData;

using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

using QUAVORIX.Admin.Properties;
using DevExpress.Utils;
using System.Reflection.Emit;
using System.Windows.Forms;
using FluentFTP.Helpers;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Linq.Expressions;

using QUAVORIX.Admin.Scheduler;

using QUAVORIX.Messaging;

using DevExpress.XtraEditors;

using Microsoft.Win32;

using QUAVORIX.Translation;
using QUAVORIX.Utilities;

using QUAVORIX.Admin.StandardForms.Scheduler;

namespace QUAVORIX.Admin{
    public partial class Admin {
        /// <summary>
        /// Takes the requested window rectangle, taken from the .ini or persistent settings, and
        /// uses it only when it passes the on-screen checks below. Otherwise the form is centred.
        /// The method both sets up the UI and fills the permission lists, so anything that reads
        /// TillPermissionList or AdminPermissionList must run after it.
        /// </summary>
        private void CreateMainForm(Rectangle mainFormRect)
        {
            // Both permission lists are emptied on every call because the whole set is registered
            // again further down. Without this, a second call, for example after a re-login, would
            // leave each permission in the list twice.
            TillPermissionList.Clear();
            AdminPermissionList.Clear();

            // only create main form if it hasn't been created before
            // this is necessary as the function can be called more than once
            // during the life span of the application.
            if (mainForm == null)
            {
                // _isZM is fixed when the form is built, because the form is never rebuilt on
                // later calls. Changing it afterwards has no effect on the form except through
                // HideLicensesForm at the end of this method.
                mainForm = new MainForm(_isZM);

                // add list of supported languages to main form, overwriting placeholder items at design time
                mainForm.AddLanguages();

                // The handlers stay inside the null check so that each is attached exactly once.
                // If they were attached on every call, a single click or timer tick would run the
                // handler once for each earlier call.
                mainForm.bsvbiReLogin.ItemClick += new BackstageViewItemEventHandler(bsvbiReLogin_ItemClick);
                mainForm.tmrCloseSplash.Elapsed += new ElapsedEventHandler(tmrCloseSplash_Elapsed);

                // Permission lookups from the form are routed back into this class through
                // OnGetPermission. The form therefore needs no access of its own to the permission
                // lists rebuilt above.
                mainForm.GetPermission += new GetPermissionCallback(OnGetPermission);
                mainForm.ChangeLanguage += new SimpleEvent(mainForm_ChangeLanguage);
                // TableModified is attached once here. PM.DatabaseTableModified is attached to the
                // same event further down and is swapped on every call, so both handlers receive
                // each table change.
                mainForm.OnDatabaseTableModified += new TableModifiedEvent(TableModified);
            }

            // set form title
            mainForm.Text = "QUAVORIX.net Admin";
            // In stock standalone mode this line overwrites the default title set just before it.
            if (IsStockStandAlone) mainForm.Text = "QUAVORIX.net Stock Standalone";

            mainForm.SetLicenseBarText("© Contoso Holdings");
            // The version label is rebuilt on every call from Globals.SoftwareVersion.
            mainForm.SetVersion(QUAVORIX.Admin.Components.Globals.SoftwareVersion.ToString(3, true));

            // set shop header
            if (AdminShop != null)
            {
                // The header shows the shop's "code" column through a translated format string.
                // When AdminShop is null the header keeps whatever text it already had.
                mainForm.SetShopText(Trl.T("Shop: {0}", AdminShop["code"]));
            }

            // set desired bounds of main form provided by user (either .ini or persistent settings)
            // clip to working area if they fall outside it.
            Rectangle screenRectangle = Screen.PrimaryScreen.WorkingArea;

            // The flag is true only when the rectangle's origin is non-negative and lies within
            // the working area's width and height. For example, on a 1920x1040 working area the
            // rectangle (100, 50, 1280, 800) passes, while (-10, 50, 1280, 800) fails on X.
            bool mainFormRectContainsScreenRectangle = mainFormRect.X < screenRectangle.Width;
            if (mainFormRect.Y > screenRectangle.Height) mainFormRectContainsScreenRectangle = false;
            if (mainFormRect.X < 0) mainFormRectContainsScreenRectangle = false;
            if (mainFormRect.Y < 0) mainFormRectContainsScreenRectangle = false;

            // The size must also be strictly positive and strictly smaller than the working area.
            // A saved rectangle of (0, 0, 1920, 1040) on a 1920x1040 screen therefore fails,
            // because its width is not below 1920, and the form is centred instead.
            if (mainFormRectContainsScreenRectangle && mainFormRect.Width > 0 && mainFormRect.Width < screenRectangle.Width
                && mainFormRect.Height > 0 && mainFormRect.Height < screenRectangle.Height)
            {
                mainForm.SetBounds(mainFormRect.X, mainFormRect.Y, mainFormRect.Width, mainFormRect.Height);
            }
            else
            {
                // SetBounds is skipped, so the form keeps its current or designer size.
                // StartPosition only decides where a form appears when it is first shown.
                mainForm.StartPosition = FormStartPosition.CenterScreen;
            }

            if (IsStockStandAlone)
            {
                // GetEntryAssembly can return null, for instance when the process was started from
                // unmanaged code. In that case the standalone icon is skipped and the default icon
                // stays.
                Assembly _assembly = Assembly.GetEntryAssembly();
                if (_assembly != null)
                {
                    // GetManifestResourceStream returns null when no resource has this exact name.
                    // The icon then remains unchanged instead of throwing.
                    Stream iconStream = _assembly.GetManifestResourceStream("QUAVORIX.Admin.StockStandAlone.ico");
                    if (iconStream != null)
                        mainForm.Icon = new Icon(iconStream);
                }
            }

            // make form visible
            mainForm.Show();

            // the first time form is created will contain unwanted items/pages since they are added at design time
            // to clear spurious entries we clear any items/pages and add them back when needed
            mainForm.rcMain.Pages.Clear();
            // The ribbon is cleared after Show and before any AddForm call. The forms registered
            // below then rebuild the pages and items from an empty ribbon on every call, not only
            // the first.
            mainForm.rcMain.Items.Clear();
            // Header links are cleared too, and the help button is the only one put back. Its
            // image is reassigned each time from the application resources.
            mainForm.rcMain.PageHeaderItemLinks.Clear();
            mainForm.bbiHelp.ImageOptions.Image = Resources.Help;
            mainForm.rcMain.PageHeaderItemLinks.Add(mainForm.bbiHelp);
            // Refresh repaints the now nearly empty ribbon before the long registration run below
            // begins.
            mainForm.Refresh();

            // The full admin branch registers every standard form, and the standalone branch
            // registers only the stock-related subset. Forms registered outside this if/else are
            // shared by both modes.
            if (!IsStockStandAlone)
            {
                AddForm(typeof(ArticlesForm), true);
                AddForm(typeof(MenusForm), true);
                AddForm(typeof(CommentsForm), true);
                AddForm(typeof(MeasureUnitsForm), true);
                AddForm(typeof(UOMsForm), true);
                AddForm(typeof(VatsForm), true);
                // The two tax forms appear only when CheckForCountryTaxes returns true for at
                // least one of US, CA or EC. Evaluation stops at the first code that returns true.
                if (CheckForCountryTaxes(DbSystemParameters.CountryCodes.US) || CheckForCountryTaxes(DbSystemParameters.CountryCodes.CA) || CheckForCountryTaxes(DbSystemParameters.CountryCodes.EC))
                {
                    AddForm(typeof(ManualTaxesForm), true);
                    AddForm(typeof(TaxOverridesForm), true);
                }
                AddForm(typeof(GroupsForm), true);
                AddForm(typeof(GroupCategories), true);
                AddForm(typeof(CustomAttributesForm), true);
                AddForm(typeof(CustomAttributesCasesForm), true);
                // DietaryInfoForm is registered only when DietaryInfoForm.DietaryParametersValid
                // returns true. Otherwise the form is left out entirely.
                if (DietaryInfoForm.DietaryParametersValid()) AddForm(typeof(DietaryInfoForm), true);
                AddForm(typeof(SupplementsForm), true);
                AddForm(typeof(PricelevelsForm), true);
                AddForm(typeof(PaymentsForm), true);
                AddForm(typeof(PaymentsDigitalForm), true);
                AddForm(typeof(CurrenciesForm), true);
                AddForm(typeof(CreditCardsForm), true);
                AddForm(typeof(VouchersForm), true);
                AddForm(typeof(ArticleCausalsForm), true);
                AddForm(typeof(TransactionCausalsForm), true);
                AddForm(typeof(PromotionalPicturesForm), true);
                AddForm(typeof(DiscountsForm), true);
                AddForm(typeof(PromotionsForm), true);
                AddForm(typeof(PromoItemsComplexFiltersForm), true);
                AddForm(typeof(ShopsForm), true);
                AddForm(typeof(TillsForm), true);
                AddForm(typeof(TillTemplatesForm), true);
                AddForm(typeof(PopupLayersForm), true);
                AddForm(typeof(SkinsForm), true);
                AddForm(typeof(KeyPlaceholdersForm), true);
                AddForm(typeof(MacrosForm), true);
                AddForm(typeof(InfoTextsForm), true);
                AddForm(typeof(AbcForm), true);
                AddForm(typeof(AbcAreasForm), true);
                AddForm(typeof(BitmapsForm), true);
                AddForm(typeof(ExternalProgramsForm), true);
                AddForm(typeof(HallDesignForm), true);
                AddForm(typeof(HallsForm), true);
                AddForm(typeof(TableGroupsForm), true);
                AddForm(typeof(TableIconsForm), true);
                AddForm(typeof(CoursesForm), true);
                AddForm(typeof(OperatorsForm), true);
                AddForm(typeof(PermissionProfilesForm), true);
                AddForm(typeof(CustomersForm), true);
                AddForm(typeof(CostCentersForm), true);
                AddForm(typeof(CompaniesForm), true);
                AddForm(typeof(SubsidiesForm), true);
                AddForm(typeof(CustomerSearchFieldsForm), true);
                AddForm(typeof(SearchCustomerFieldNamesForm), true);
                AddForm(typeof(VisibilityCriteriaForm), true);
                AddForm(typeof(LocationsForm), true);
                AddForm(typeof(RegionsForm), true);
                AddForm(typeof(ShopTypesForm), true);
                AddForm(typeof(ConceptStoresForm), true);
                AddForm(typeof(ShopOwnersForm), true);
                AddForm(typeof(VisibilityCategoriesForm), true);
                AddForm(typeof(TransactionsForm), true);
                AddForm(typeof(ImportTransactionsForm), true);
                // SystemParameters.Country is read here without a null test, so SystemParameters
                // must already be set when this branch runs. PrintReceiptOfflineForm also needs MS
                // to be non-null.
                if (MS != null && SystemParameters.Country != DbSystemParameters.CountryCodes.FR)
                    AddForm(typeof(PrintReceiptOfflineForm), true);
                // Together with the check above, this makes NF525InfoForm and
                // PrintReceiptOfflineForm mutually exclusive by country. When the country is FR
                // only NF525InfoForm is added. For any other country, PrintReceiptOfflineForm is
                // added only if MS is non-null.
                if (SystemParameters.Country == DbSystemParameters.CountryCodes.FR)
                    AddForm(typeof(NF525InfoForm), true);
                AddForm(typeof(WithdrawalTransactionsForm), true);
                AddForm(typeof(WithdrawalsForm), true);
                AddForm(typeof(SystemParametersForm), true);
                AddForm(typeof(SharedCountersForm), true);
                // Looked up by name: the form holds WPF types, which cannot load under Mono, and a
                // typeof here would fail this whole method there instead of AddForm's one entry.
                AddForm(typeof(Admin).Assembly.GetType("QUAVORIX.Admin.KeyboardLayoutsForm"), true);
                AddForm(typeof(PasswordsPoliciesForm), true);
                AddForm(typeof(SmtpSettingsForm), true);
                AddForm(typeof(PrintoutTemplatesForm), true);
                AddForm(typeof(ReportTemplatesForm), true);
                AddForm(typeof(SharedPrintersForm), true);
                AddForm(typeof(ProductionCentersForm), true);
                AddForm(typeof(DrinkDispensersForm), true);
                AddForm(typeof(BadgeDecodeForm), true);
                AddForm(typeof(QUAVORIX.Admin.DeviceDashboard.DeviceDashboardForm), true);
                AddForm(typeof(DistributionSetsForm), true);
                AddForm(typeof(MediaDistrGroupsForm), true);
                AddForm(typeof(SupportParamsForm), true);
                AddForm(typeof(PluginSetsForm), true);
                AddForm(typeof(PluginSetDistributionWizardForm), true);
                AddForm(typeof(ConvertToEnhancedForm), true);
                AddForm(typeof(ImportExportArticlesForm), true);
                AddForm(typeof(DbUpdateForm), true);
                AddForm(typeof(ReportSchedulingForm), true);
                AddForm(typeof(ReportSchedulingParametersForm), true);
                AddForm(typeof(ReportSchedulingGroupsForm), true);
                AddForm(typeof(ReportSchedulingRecipientsForm), true);
                AddForm(typeof(ReportSchedulingDefinitionsForm), true);
                AddForm(typeof(StandardForms.Scheduler.SchedulerJobSets), true);
                AddForm(typeof(StandardForms.Scheduler.SchedulerJobMonitor), true);
                AddForm(typeof(StandardForms.Scheduler.SchedulerRecipientsGroups), true);
                AddForm(typeof(StandardForms.Scheduler.SchedulerTimetables), true);
                AddForm(typeof(StandardForms.Scheduler.SchedulerParametersSet), true);
                AddForm(typeof(StandardForms.Scheduler.SchedulerActionSets), true);
                // The five report page groups are created only when Globals.Offline is false.
                // Offline sessions get no Reports groups from this method.
                if (!Globals.Offline)
                {
                    AddRibbonPageGroup("Reports", "Sales");
                    AddRibbonPageGroup("Reports", "Customers");
                    AddRibbonPageGroup("Reports", "Bookkeeping");
                    AddRibbonPageGroup("Reports", "Operators");
                    AddRibbonPageGroup("Reports", "Tasks");
                }
                // Unlike the country checks earlier in this branch, this one tests
                // SystemParameters for null before reading Country.
                if (SystemParameters != null && SystemParameters.Country == DbSystemParameters.CountryCodes.FR)
                    AddForm(typeof(FiscallyRelevantEventAlertParameters), true);

                AddForm(typeof(PriceModificationsForm), true);
                AddForm(typeof(PriceModificationCausalForm), true);
                AddForm(typeof(ArticleConversionsForm), true);
                AddForm(typeof(KeyPlaceholderConversionsForm), true);
                AddForm(typeof(ChangeConnectionsForm), true);

                // DrawerCountForm needs either MS or an online session. CloseShopForm needs both
                // MS and a shop, and RemoteScreenViewerForm needs MS alone.
                if (MS != null || !Globals.Offline)
                    AddForm(typeof(DrawerCountForm), true);
                if (MS != null && AdminShop != null) AddForm(typeof(CloseShopForm), true);
                AddForm(typeof(RecalcBalanceForm), true);
                AddForm(typeof(ActiveOperatorsForm), true);
                AddForm(typeof(OpenedTillsForm), true);
                AddForm(typeof(TillsStatusForm), true);
                if (MS != null) AddForm(typeof(RemoteScreenViewerForm), true);
                // This call comes after ActiveOperatorsForm, OpenedTillsForm and TillsStatusForm
                // have been registered during this same call.
                setActiveOperatorsFormVisibility();

                AddForm(typeof(JournalsLogsForm), true);
                AddForm(typeof(TillsConfigurationOverviewForm), true);
                AddForm(typeof(ForceDBRescanForm), true);
                AddForm(typeof(ForceResendTransactionsForm), true);
                AddForm(typeof(ForceSendJournalsForm), true);
                AddForm(typeof(ForceUnlockTillUpdateForm), true);
                AddForm(typeof(AdminConfigurationsForm), true);
                AddForm(typeof(AdminLogForm), true);
                AddForm(typeof(RequestSupportDataForm), true);
                AddForm(typeof(ExportBaseDataForm), true);
                AddForm(typeof(ImportJournalsForm), true);
                AddForm(typeof(ExportJournalsForm), true);
                AddForm(typeof(SQLForm), true);
                AddForm(typeof(ExportSupportBaseDataForm), true);
                AddForm(typeof(RemoteSupportForm), true);
                // The two persistence forms are registered only when
                // Globals.UsePersistencePrototype is set.
                if (Globals.UsePersistencePrototype)
                {
                    AddForm(typeof(PersistenceDefinitionsForm), true);
                    AddForm(typeof(PersistenceParametersForm), true);
                }
                AddAdminPermission("ReportLogoSet", Trl.T("Set reports logo"), true);
                AddAdminPermission("SetGlobalPricelevelFlag", Trl.T("Set global pricelevel flag"), true);
                AddAdminPermission("PrintOnlyDrawerCount", Trl.T("Print-only drawer counts"), true);

                AddAdminPermission("AdminAccess", Trl.T("QUAVORIX Admin access"), true);
                AddAdminPermission("LicenseDataForm", Trl.T("License data definition"), true);
                AddAdminPermission("ConfigurePeriodicCashflows", Trl.T("Configuration of shop cashflows"), false);
                
            }
            else
            {
                // Standalone mode registers only articles, the shop classification forms, shops,
                // permission profiles and operators. No till permissions are added in this mode
                // except AutoupdateForceVersion below.
                AddForm(typeof(ArticlesForm), true);
                AddForm(typeof(VisibilityCriteriaForm), true);
                AddForm(typeof(LocationsForm), true);
                AddForm(typeof(RegionsForm), true);
                AddForm(typeof(ShopTypesForm), true);
                AddForm(typeof(ConceptStoresForm), true);
                AddForm(typeof(ShopOwnersForm), true);
                AddForm(typeof(VisibilityCategoriesForm), true);
                AddForm(typeof(ShopsForm), true);

                AddForm(typeof(PermissionProfilesForm), true);
                AddForm(typeof(OperatorsForm), true);
            }

            // These two admin permissions are registered in both modes, after the mode-specific
            // forms.
            AddAdminPermission("OperatorDelete", Trl.T("Operator delete"), true);
            AddAdminPermission("ForcePasswordExpiration", Trl.T("Force password expiration"), true);

            if (!IsStockStandAlone)
            {
                #region "Generates permission in the form .."
                // In this block only ReprintTransaction and PreprintTransaction pass true as the
                // third argument. Every other till permission passes false.
                AddTillPermission("Login", Trl.T("Till login"), false);
                AddTillPermission("Cancel", Trl.T("Cancel"), false);
                AddTillPermission("CancelSuspended", Trl.T("Cancel suspended transactions"), false);
                AddTillPermission("DeleteItem", Trl.T("Delete an article"), false);
                AddTillPermission("DeleteSuspendedItem", Trl.T("Delete/change qty on a suspended article"), false);
                AddTillPermission("DeleteLastItem", Trl.T("Delete last article"), false);
                AddTillPermission("RemoveDiscount", Trl.T("Remove the selected discount (Function Remove item type)"), false);
                AddTillPermission("RemoveManualPromotion", Trl.T("Remove the selected manual promotion (Function Remove item type)"), false);
                AddTillPermission("RemoveTransactionCausal", Trl.T("Remove the transaction causal (Function Remove item type)"), false);
                AddTillPermission("VoidArticle", Trl.T("Void article"), false);
                AddTillPermission("VoidSuspendedItem", Trl.T("Void a suspended article"), false);
                AddTillPermission("VoidLastItem", Trl.T("Void last article"), false);
                AddTillPermission("ChangeCourseSuspendedItem", Trl.T("Change course on a suspended item"), false);
                AddTillPermission("NegativeArticle", Trl.T("Negative article"), false);
                AddTillPermission("OfferArticle", Trl.T("Offer article"), false);
                AddTillPermission("OfferTransaction", Trl.T("Offer transaction"), false);
                AddTillPermission("DiscardArticle", Trl.T("Discard article"), false);
                AddTillPermission("DiscardTransaction", Trl.T("Discard transaction"), false);
                AddTillPermission("ChangePrice", Trl.T("Change price"), false);
                AddTillPermission("ChangeService", Trl.T("Change service"), false);
                AddTillPermission("ChangeQuantity", Trl.T("Change quantity"), false);
                AddTillPermission("ChangeVatRate", Trl.T("Change VAT rate"), false);
                AddTillPermission("ResetVatRate", Trl.T("Reset VAT rate"), false);
                AddTillPermission("CloneMenu", Trl.T("Clone menu"), false);
                // TaxExemption is offered only when AddTaxes is set. Every other entry in this
                // block is added unconditionally in full mode.
                if (AddTaxes) AddTillPermission("TaxExemption", Trl.T("Tax exemption"), false);
                AddTillPermission("Discount", Trl.T("Discount"), false);
                AddTillPermission("CardNumberManualInput", Trl.T("Enter card number manually"), false);
                AddTillPermission("ChangePricelevel", Trl.T("Change transaction pricelevel"), false);
                AddTillPermission("ChangeCustomerPricelevel", Trl.T("Change customer pricelevel"), false);
                AddTillPermission("InsertCustomer", Trl.T("Insert customer from till"), false);
                AddTillPermission("UpdateCustomer", Trl.T("Update customer from till"), false);
                AddTillPermission("PermPreventCustomerDietaryFilters", Trl.T("Prevent changes on customer dietary filters"), false);
                AddTillPermission("GenericFunction", Trl.T("Generic function"), false);
                AddTillPermission("OpenDrawer", Trl.T("Open drawer"), false);
                AddTillPermission("OpenDrawerInTransaction", Trl.T("Open drawer with an outstanding transaction"), false);
                AddTillPermission("UseAllDrawers", Trl.T("Use someone else till drawer"), false);
                AddTillPermission("PauseOverride", Trl.T("Login even if till is paused"), false);
                AddTillPermission("ChangeOperator", Trl.T("Function change operator"), false);
                AddTillPermission("Training", Trl.T("Training mode"), false);
                AddTillPermission("ReprintTransaction", Trl.T("Reprint transaction"), true);
                AddTillPermission("PreprintTransaction", Trl.T("Pre-print transactions"), true);
                AddTillPermission("ModifyPreprintTransaction", Trl.T("Modify transaction after pre-print"), false);
                AddTillPermission("LockPreprintedTransactions", Trl.T("Strictly lock transaction after pre-print"), false);
                AddTillPermission("DeleteOtherTransaction", Trl.T("Delete or resume somebody else transaction"), false);
                AddTillPermission("ResumeTransaction", Trl.T("Resume and change transaction"), false);
                AddTillPermission("ChangePayments", Trl.T("Resume transaction and change payments"), false);
                AddTillPermission("StornoTransaction", Trl.T("Reverse a transaction"), false);
                AddTillPermission("StornoPrevTransaction", Trl.T("Reverse previous day transaction"), false);
                AddTillPermission("StornoPartialTransaction", Trl.T("Partially revert transaction"), false);
                AddTillPermission("StornoPartialPrevTransaction", Trl.T("Partially revert previous day transaction"), false);
                AddTillPermission("DeleteResumeMultishop", Trl.T("Delete and resume transaction in multishop mode"), false);
                AddTillPermission("AskShopCodeDeleteResumeMultishop", Trl.T("Enter shop code in delete or resume transaction in multishop mode"), false);
                AddTillPermission("StornoOtherTillTransaction", Trl.T("Reverse a transaction from another till"), false);
                AddTillPermission("BreakTableLock", Trl.T("Break a lock on a suspended transaction"), false);
                AddTillPermission("UseOtherTable", Trl.T("Use table owned by another operator"), false);
                AddTillPermission("TransferOwnTablesOwnershipToOp", Trl.T("Transfer own tables ownership to another operator"), false);
                AddTillPermission("GetTableOwnership", Trl.T("Get table ownership"), false);
                AddTillPermission("MoveTableBill", Trl.T("Use move table bill button"), false);
                AddTillPermission("AddTableBill", Trl.T("Use add bill to table button"), false);
                AddTillPermission("JoinTables", Trl.T("Use join tables button"), false);
                AddTillPermission("AssignOperator", Trl.T("Use assign operator to table button"), false);
                AddTillPermission("AssignGroup", Trl.T("Use assign table to group button"), false);
                AddTillPermission("TransferTableOwnership", Trl.T("Use transfer table ownership button"), false);
                AddTillPermission("BlockTransferTableOwnershipOfOthers", Trl.T("Block transfer table ownership of table belonging to other operators"), false);
                AddTillPermission("AutomaticAcceptTableTransfer", Trl.T("Automatically accept table transfer"), false);
                AddTillPermission("AssignTemporaryTableGroups", Trl.T("Assign temporary table groups"), false);
                AddTillPermission("LockTable", Trl.T("Use lock table button"), false);
                AddTillPermission("LockTableWithText", Trl.T("Use lock table with text button"), false);
                AddTillPermission("ResumeDeletedTable", Trl.T("Resume a suspended table erroneously deleted"), false);
                AddTillPermission("InitialDrawerCount", Trl.T("Initial drawer count"), false);
                AddTillPermission("FinalDrawerCount", Trl.T("Final drawer count"), false);
                AddTillPermission("OnlyPrintDrawerCount", Trl.T("Only print drawer count"), false);
                AddTillPermission("FinalDrawerCountForAnotherShift", Trl.T("Final Drawer count for another shift"), false);
                AddTillPermission("OtherOperatorCount", Trl.T("Drawer Count for other operators"), false);
                AddTillPermission("SetPrintoutType", Trl.T("Set printout type"), false);
                AddTillPermission("TillReport", Trl.T("Execute till reports"), false);
                AddTillPermission("TransferBalance", Trl.T("Transfer prepayment balance"), false);
                AddTillPermission("FiscalManagement", Trl.T("Fiscal Management"), false);
                AddTillPermission("CloseTill", Trl.T("Close primary shift"), false);
                AddTillPermission("EndProgram", Trl.T("Close the program and exit to Windows"), false);
                AddTillPermission("MinimizeProgram", Trl.T("Minimize the program"), false);
                AddTillPermission("PayTransaction", Trl.T("Close a transaction (use payments)"), false);
                AddTillPermission("ApproveNewPrice", Trl.T("Approve a new article price"), false);
                AddTillPermission("DeleteChangeItemsOfOtherOp", Trl.T("Delete/change items of another operator"), false);
                AddTillPermission("SaveDrawerCount", Trl.T("May save data when aborting drawer count"), false);
                AddTillPermission("GetCustomerLockOnCustomerSuspension", Trl.T("May get customer also if locked on customer suspension"), false);
                AddTillPermission("CancelDrawerCount", Trl.T("Cancel drawer count"), false);
                AddTillPermission("EnableDisableKeys", Trl.T("Enable/disable keys"), false);
                AddTillPermission("ChangePasswordForAnotherOperator", Trl.T("Change password for another operator"), false);
                AddTillPermission("UnlockLoginForAnotherOperator", Trl.T("Unlock login for another operator"), false);
                AddTillPermission("MultipleLoginAllowed", Trl.T("Enable multiple login at the same time"), false);
                AddTillPermission("MultisplitDivide", Trl.T("Multisplit Divide"), false);
                AddTillPermission("MultisplitFractionate", Trl.T("Multisplit Fractionate"), false);
                AddTillPermission("MultisplitBreakupMenu", Trl.T("Multisplit Break up menu"), false);
                AddTillPermission("MultisplitMoveAmount", Trl.T("Multisplit Move Amount"), false);
                AddTillPermission("PrintMeal", Trl.T("Print Meal"), false);
                AddTillPermission("PrintMealFractionate", Trl.T("Print Meal Fractionate"), false);
                AddTillPermission("PrintMealMoveAmount", Trl.T("Print Meal Move Amount"), false);
                AddTillPermission("QRCodeSetup", Trl.T("Reconfigure till via QR Code"), false);
                AddTillPermission("GenerateTillKeys", Trl.T("Generate Till RSA key pair"), false);
                AddTillPermission("ResumeAllBackgroundAuthorization", Trl.T("Resume all background authorizations"), false);
                AddTillPermission("SwapArticleMenu", Trl.T("Swaps an article or menu"), false);
                AddTillPermission("RemoveTillKeys", Trl.T("Remove Till RSA key pair"), false);
                #endregion
            }
            // AutoupdateForceVersion is registered in both modes. In stock standalone mode it is
            // the only till permission this method adds.
            AddTillPermission("AutoupdateForceVersion", Trl.T("Upgrade/downgrade Frontend version"), false);
            
            AddAdminPermission("ReportCustomization", Trl.T("Report customization"), true);

            // When no plugin directory is configured, the method falls back to a Plugins folder
            // beside the executable. For an executable at C:\App\Admin.exe this gives
            // "C:\App/Plugins/", and the forward slash is appended as written. Because the default
            // is added only when the list is empty, repeated calls never add it twice.
            if (_pluginsDirectories.Count == 0)
                _pluginsDirectories.Add(Path.GetDirectoryName(Application.ExecutablePath) + "/Plugins/");

            // Reports directories get the same fallback, a Reports folder beside the executable,
            // and only when none are configured.
            if (ReportsDirectories.Count == 0)
                ReportsDirectories.Add(Path.GetDirectoryName(Application.ExecutablePath) + "/Reports/");

            // The previous manager's handlers are removed before it is replaced. Otherwise it
            // would keep receiving form and Globals events, and the static Globals events would
            // keep it alive. Removing through a new delegate works because delegates compare equal
            // when they have the same target and method.
            if (PM != null)
            {
                mainForm.OnDatabaseTableModified -= new TableModifiedEvent(PM.DatabaseTableModified);
                mainForm.OnSetMenuVisibility -= new SetMenuVisibilityEvent(PM.SetMenuVisibilitiy);
                Globals.OnModifyFillComboSQL -= new Globals.ModifyFillComboSQLEvent(PM.ModifyFillComboSQL);
                Globals.OnFormBaseInitialized -= new Globals.FormBaseInitializedEvent(PM.FormBaseInitialized);
                Globals.OnNonMDIFormInitialized -= new Globals.NonMDIFormInitializedEvent(PM.NonMDIFormInitialized);
            }
            // A new PluginManager is created on every call, so plugin state from an earlier call
            // does not carry over. Its handlers are attached to the same events as before.
            PM = new PluginManager();
            mainForm.OnDatabaseTableModified += new TableModifiedEvent(PM.DatabaseTableModified);
            mainForm.OnSetMenuVisibility += new SetMenuVisibilityEvent(PM.SetMenuVisibilitiy);
            Globals.OnModifyFillComboSQL += new Globals.ModifyFillComboSQLEvent(PM.ModifyFillComboSQL);
            Globals.OnFormBaseInitialized += new Globals.FormBaseInitializedEvent(PM.FormBaseInitialized);
            Globals.OnNonMDIFormInitialized += new Globals.NonMDIFormInitializedEvent(PM.NonMDIFormInitialized);

            // The schedulable reports are cleared before plugins and reports are loaded again.
            // Without this, each call would add duplicates.
            schedulableReports.Clear();

            // scan plugins first so that plugin provided reports precedence on standard reports with same code
            LoadPlugins(_pluginsDirectories, "*Plugin*.dll");
            // LoadPrograms reads from the same ReportsDirectories list as LoadReports, but only in
            // online sessions.
            LoadReports(ReportsDirectories);
            if (!Globals.Offline)
                LoadPrograms(ReportsDirectories);

            // INI parameters that were not recognised earlier are checked only now, after
            // LoadPlugins, so that the loaded plugins get a chance to claim them. Each entry is
            // reported as an error when ProcessUnknownIniParameter returns false.
            foreach (IniValue unknownParameter in unknownParameters)
            {
                if (!PM.ProcessUnknownIniParameter(unknownParameter.GetACopy()))
                {
                    // The message gives the line number, the INI file name, the raw line and the
                    // stored error description, in that order.
                    string message = Trl.T("Invalid command at line {0} of file {1}:\n\n{2}\n{3}", unknownParameter.NumLine, _iniFileName, unknownParameter.Line, unknownParameter.ErrorDescription);
                    // In batch mode the error goes to the trace, so no modal box can halt an
                    // unattended run. Otherwise a message box is shown for each rejected
                    // parameter.
                    if (batchMode) QUAVORIX.Core.Debug.Trace.Trc(message);
                    else QUAVORIXMessageBox.Show(message, Trl.T("INI file error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            if (!IsStockStandAlone)
            {
                // These admin permissions are registered after plugins have loaded and only in
                // full mode. They still come before PermissionsDefined, so the plugin manager sees
                // them.
                AddAdminPermission("AllowPrimaryShiftClosing", Trl.T("Allows shops remote primary shift closing execution"), true);
                AddAdminPermission("AllowTransactionReversal", Trl.T("Allows transaction reversal request"), true);
                AddAdminPermission("AllowPrintInvoice", Trl.T("Allows to print the Invoice from the Transactions form"), true);
                AddAdminPermission("AllowDrawerCountOnOtherOperator", Trl.T("Allow the current operator to perform the drawer count on the shift of another operator"), true);
                AddAdminPermission("AllowInitialDrawerCount", Trl.T("Allow initial drawer count execution"), true);
                AddAdminPermission("AllowFinalDrawerCount", Trl.T("Allow final drawer count execution"), true);
                AddAdminPermission("AllowOpenNewShift", Trl.T("Allow open new shift"), true);
                AddAdminPermission("EnableButtonRefreshMacros", Trl.T("Enable button for macros refresh"), true);
                AddAdminPermission("EnableButtonRefreshCache", Trl.T("Enable button for cache refresh"), true);
                AddAdminPermission("AnonymizeCustomerData", Trl.T("Enable button for anonymizing the customer data"), true);
            }
            // PermissionsDefined is called only after every standard admin and till permission for
            // this call has been registered, in both modes.
            PM.PermissionsDefined();

            // at the last moment we hide the licenses form if it usign a ZM profile, so it has not side-effects
            if (_isZM)
                mainForm.HideLicensesForm();
        }
    }
}
