using System.Windows.Forms;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.UserInterface;

namespace Plugin.BrareVik.Frontend
{
    public partial class RestaurationPlugin : IPlugin
    {
        /// <summary>
        /// Creates the plug-in's managers and hooks its handlers to the till's plug-in events. The
        /// barcode handler is hooked only while the basket form is shown, and the business-logic
        /// events once all plug-ins are initialised.
        /// </summary>
        public void Register(BLogic BL, PluginManager PM)
        {
            _bl = BL;
            _articlesMgr = new ArticleStatusManager(BL, this);
            _shiftReport = new ShiftReports(BL, PM, _articlesMgr);
            _mm = new MenuManager(BL, this);

            PM.OnAfterAddArticle += PM_OnAfterAddArticle;
            PM.OnAfterAddItem += PM_OnAfterAddItem;
            PM.OnAfterCancelTransaction += PM_OnAfterCancelTransaction;
            PM.OnAfterClearSuspendTable += PM_OnAfterClearSuspendTable;
            PM.OnAfterCloseTransaction += PM_OnAfterCloseTransaction;
            PM.OnAfterCustomerAdded += PM_OnAfterCustomerAdded;
            PM.OnAfterInitTransaction += PM_OnAfterInitTransaction;
            PM.OnAfterKeyPaint += PM_OnAfterKeyPaint;
            PM.OnAfterLogin += PM_OnAfterLogin;
            PM.OnAfterLogout += PM_OnAfterLogout;
            PM.OnAfterPluginsInitialized += PM_OnAfterPluginsInitialized;
            PM.OnAfterRefreshPosListBox += PM_OnAfterRefreshPosListBox;
            PM.OnAfterRequestGuestNumber += PM_OnAfterRequestGuestNumber;
            PM.OnAfterRetrieveTable += PM_OnAfterRetrieveTable;
            PM.OnAfterSuspendTable += PM_OnAfterSuspendTable;
            PM.OnBarcodeNotFound += PM_OnBarcodeNotFound;
            PM.OnBeforeAddArticle += PM_OnBeforeAddArticle;
            PM.OnBeforeCancelTransaction += PM_OnBeforeCancelTransaction;
            PM.OnBeforeChangeDeleteOperatorID += PM_OnBeforeChangeDeleteOperatorID;
            PM.OnBeforeChangeTransItemQuantity += PM_OnBeforeChangeTransItemQuantity;
            PM.OnBeforeCloseTransaction += PM_OnBeforeCloseTransaction;
            PM.OnBeforeDeleteItem += PM_OnBeforeDeleteItem;
            PM.OnBeforeDeleteModifyTransaction += PM_OnBeforeDeleteModifyTransaction;
            PM.OnBeforeEstimatePromotionAction += PM_OnBeforeEstimatePromotionAction;
            PM.OnBeforeKeyPress += PM_OnBeforeKeyPress;
            PM.OnBeforeLogout += PM_OnBeforeLogout;
            PM.OnBeforeProcessTable += PM_OnBeforeProcessTable;
            PM.OnBeforeShiftOpening += PM_OnBeforeShiftOpening;
            PM.OnBeforeSuspendCustomer += PM_OnBeforeSuspendCustomer;
            PM.OnBeforeSuspendTable += PM_OnBeforeSuspendTable;
            PM.OnCustomiseTablePanel += PM_OnCustomiseTablePanel;
            PM.OnDataAvailable += PM_OnDataAvailable;
            PM.OnItemSelectionChanged += PM_OnItemSelectionChanged;
            PM.OnOnlineOffline += PM_OnOnlineOffline;
            PM.OnPluginInfoPanelRefresh += PM_OnPluginInfoPanelRefresh;
            PM.OnRefreshConfiguration += PM_OnRefreshConfiguration;
            PM.OnSerializeToDbTransItemInElement += PM_OnSerializeToDbTransItemInElement;
            PM.OnSerializeToDbTransItemOutOfElement += PM_OnSerializeToDbTransItemOutOfElement;
            PM.OnSerializeToPrinterTransItemInElement += PM_OnSerializeToPrinterTransItemInElement;
            PM.OnTablesFormTableClick += PM_OnTablesFormTableClick;
            PM.OnBeforeEnterDrawerCount += OnBeforeEnterDrawerCount_Validation;
            PM.OnBeforeWriteDrawerCount += OnBeforeWriteDrawerCount_Validation;
            PM.OnCustomizeDrawerCountReport += CustomizeDrawerCountReport;
            PM.OnAfterMergeTransaction += _pm_OnAfterMergeTransaction;
            PM.OnBeforeCalculateTransTotal += Pm_OnBeforeCalculateTransTotal;
            PM.OnCustomiseForm += PM_OnCustomiseForm;
        }

        /// <summary>
        /// Hooks the handlers of the shift closing (broken articles still open) and of the shift
        /// reports' dataset, once all plug-ins are initialised.
        /// </summary>
        private void HookBLEvent()
        {
            _bl.PM.OnAfterShiftClosing += _articlesMgr.PM_OnAfterShiftClosing;
            _bl.PM.OnUpdateReportDataset += _shiftReport.PM_OnUpdateReportDataset;
            _bl.PM.OnSerializeReportTables += _shiftReport.PM_OnSerializeReportTables;
        }

        /// <summary>
        /// Hands the drawer-count and multi-split forms to their customisers.
        /// </summary>
        private void PM_OnCustomiseForm(Form form)
        {
            if (form is DrawerContentsForm)
                CustomizeDrawerCountForm((DrawerContentsForm)form);
            else if (form is MultiSplitForm)
                CustomizeMultiSplitForm((MultiSplitForm)form);
        }
    }
}
