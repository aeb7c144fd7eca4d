/*
 * Runs a WinForms drawer count screen built on DevExpress grids. On load it sets up the
 * auto-refresh timer, switches to the selection tab, records which currencies have denominations
 * and calls CreateGrids. InitCountPanels then moves to the count tab for one shift. It uses
 * CheckPaymentTypes to decide which payment tabs appear, and it picks a print-only, initial or
 * final count. Each payment grid is bound through InitDynamicGrid to an in-memory DataTable whose
 * columns depend on the details mode, and SetDetailView adds a child table and view, linked by ID,
 * for detail rows. Running totals kept in decimal fields are summed by DrawerTotal, which fills
 * the drawer total box.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Translation;
using DbDataTable = QUAVORIX.SharedData.DbData.DbDataTable;
using DbDataRecord = QUAVORIX.SharedData.DbData.DbDataRecord;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// This form allows the user to enter the amounts counted in the drawers of the tills.
    /// </summary>
    public partial class DrawerCountForm : QUAVORIX.Admin.Components.FormBase
    {

        #region "operatorsListActive"

        protected readonly ConcurrentDictionary<int, int> loggedOperators = new ConcurrentDictionary<int, int>();
        #endregion "operatorsListActive"

        #region property ExtraTotal
        /// <summary>
        /// Per-category running totals. DrawerTotal adds cash, currency, cheques, credit cards,
        /// vouchers and extra, while onlyNotesTotal and onlyCoinsTotal are kept apart and are not
        /// part of that sum.
        /// </summary>
        protected decimal cashAmountTotal = 0;
        protected decimal onlyNotesTotal = 0;
        protected decimal onlyCoinsTotal = 0;
        protected QUAVORIX.Core.DataClasses.DbShop.DrawerCashCountModes cashCountMode;
        /// <summary>
        /// Gets and sets the extra total.
        /// </summary>
        public decimal ExtraTotal
        {
            get { return extraTotal; }
            set { extraTotal = value; }
        }
        protected decimal currencyTotal = 0;
        protected decimal chequesTotal = 0;
        protected decimal creditCardsTotal = 0;
        /// <summary>
        /// Public switch read by InitCountPanels. It alone decides whether the credit card tab
        /// shows for a print-only count, and a final count also needs the credit_cards table to
        /// hold rows.
        /// </summary>
        public bool hasCreditCardDetails = false;
        #endregion

        /// <summary>
        /// Total of all the amounts counted in the drawer.
        /// </summary>
        public decimal DrawerTotal
        {
            // Recomputed from the fields on each read, so it always reflects the latest totals.
            // For example, cash 100.00, cheques 20.50 and vouchers 5.00 with everything else zero
            // give 125.50.
            get { return cashAmountTotal + currencyTotal + chequesTotal + creditCardsTotal + vouchersTotal + extraTotal; }
        }

        protected FormCoinsStatusTypes FormCoinsStatus = FormCoinsStatusTypes.Original;

        protected int p2pGetPaymentTimeout = 60;

        protected Dictionary<int, Dictionary<int, DbDrawerCountItemsCurrencies>> drawerCountDetails = new Dictionary<int, Dictionary<int, DbDrawerCountItemsCurrencies>>();

        /// <summary>
        /// Keyed by currency ID and filled during load by SetCurrencyDetailsInformation. A value is
        /// true when that currency has at least one row in currency_denominations.
        /// </summary>
        protected Dictionary<int, bool> hasCurrenciesDetails = new Dictionary<int, bool>();
        protected bool filterPaymentItems = false;
        protected List<int> usedCoins;
        protected bool filterUnusedCoins;
        protected List<int> usedCheques;
        protected bool filterUnusedCheques;
        protected List<int> usedVouchers;
        protected bool filterUnusedVouchers;
        protected List<int> usedCreditCards;
        protected bool filterUnusedCreditCards;
        protected bool saveNotesCoinsDetail = false;
        /// <summary>
        /// Used to store the total of the vouchers of the drawer.
        /// </summary>
        protected decimal vouchersTotal;
        /// <summary>
        /// Backing field for ExtraTotal, counted in DrawerTotal like the other totals.
        /// </summary>
        protected decimal extraTotal;

        /// <summary>
        /// List of drawer counts.
        /// </summary>
        protected List<DbShift> drawerCounts;

        /// <summary>
        /// List of open shifts.
        /// </summary>
        protected List<DbShift> openShifts;

        /// <summary>
        /// Shift relative to the present form.
        /// </summary>
        protected DbShift currentShift;

        /// <summary>
        /// Last 24 hour closing shift
        /// </summary>
        protected DbShift last24HourClosing;

        /// <summary>
        /// Type of the drawer count that is currently performed.
        /// </summary>
        protected DrawerCountType currentType;

        private GridTextEditor decimalEdit;

        private const string colNameDrawerCountType = "COUNT_TYPE";

        /// <summary>
        /// Format used to display decimal amounts in the form.
        /// </summary>
        protected const string amountNumbersFormat = "#,##0.00";

        /// <summary>
        /// Shift level to be counted.
        /// </summary>
        protected readonly DbShift.ShiftLevel levelToShow = DbShift.ShiftLevel.PrimaryClosing;

        /// <summary>
        /// Property indicating if there are any currencies defined.
        /// </summary>
        protected bool hasCurrenciesDefined = false;

        /// <summary>
        /// List with currency rates forcibly assigned by user within drawer counting.
        /// </summary>
        protected readonly Dictionary<string, decimal> forcedCurrencyRates = new Dictionary<string, decimal>();

        protected const string xmlSplitter = "\n@<<< xml documents splitter >>>>@\n";

        private System.ComponentModel.IContainer components;
        protected QUAVORIXLabelControl lblSelectDescription;
        protected GridView vwDrawerSelection;
        protected XtraTabControl tabControl;
        protected XtraTabPage tabNotesCoins;
        protected XtraTabPage tabCurrencies;
        protected XtraTabPage tabVouchers;
        protected XtraTabPage tabCreditCards;
        protected XtraTabPage tabCheques;
        protected GridControl grdCurrencies;
        protected GridView vwCurrencies;
        protected DbTextEdit edDrawerTotal;
        protected DbTextEdit edTabTotal;
        protected QUAVORIXLabelControl lblTabTotal;
        protected QUAVORIXLabelControl lblDrawerTotal;
        protected GridControl grdVouchers;
        protected GridView vwVouchers;
        protected GridControl grdCheques;
        protected GridView vwCheques;
        protected GridControl grdCreditCards;
        protected GridView vwCreditCards;
        protected QUAVORIXLabelControl lblWait;
        protected SimpleButton btnOpenShift;
        protected SimpleButton btnResetPage;
        protected SimpleButton btnResetAll;
        protected SimpleButton btnConfirm;
        protected SimpleButton btnCancel;
        protected RepositoryItemButtonEdit riShow;
        protected SimpleButton btnCountSelected;
        protected DbCheckEdit chkAutomaticRefresh;
        protected System.Windows.Forms.Timer tmRefresh;
        protected RepositoryItemTextEdit riDecimalColumnEdit;
        protected SimpleButton btnPrintOnly;
        protected XtraTabPage tabSelection;
        protected XtraTabPage tabDrawerCount;
        protected XtraTabControl tabPageSelect;
        protected DbTextEdit edTotCashAmt;
        protected SimpleButton btnCashCountMode;
        protected System.Windows.Forms.Panel pnlCashTotalAmt;
        protected SimpleButton btnShowAllItems;
        protected QUAVORIXLabelControl lblTotCashAmt;
        protected GridView vwNotesCoins;
        protected GridControl grdNotesCoins;
        public GridControl grdDrawers;
        protected DbTextEdit edOnlyCoins;
        protected DbTextEdit edOnlyNotes;
        protected QUAVORIXLabelControl lbTotalNotes;
        protected QUAVORIXLabelControl lbTotalCoins;
        protected RepositoryItemTextEdit riIntColumnEdit;
        /// <summary>
        /// Editor assigned to the QUANTITY column of every master view bound by InitDynamicGrid and
        /// of every detail view built by SetDetailView.
        /// </summary>
        private RepositoryItemTextEdit riSignedQuantityEdit;

        /// <summary>
        /// Initializes a new instance of the <c>DrawerCountForm</c> class.
        /// </summary>
        public DrawerCountForm()
        {
            InitializeComponent();

			// Created before the shop check, so the list exists even when the shop or MS is
			// missing.
			drawerCounts = new List<DbShift>();

            // If there is no shop, we disable things
            if (Admin.AdminShop == null || Admin.MS == null)
            {
                // Only the selection controls are disabled and the form is still built. The same
                // null test guards the timer setup in DrawerCountForm_Load.
                this.chkAutomaticRefresh.Enabled = false;
                this.btnCountSelected.Enabled = false;
                this.btnOpenShift.Enabled = false;
                this.grdDrawers.Enabled = false;
            }

			// levelToShow is readonly, so this constructor is the only place it can change. A shop
			// whose SECONDARY_CLOSING_TYPE is present and nonzero counts secondary closings
			// instead of the primary default. FieldPresent is tested first, so a shop record
			// without that field keeps the default.
			if (Admin.AdminShop != null && Admin.AdminShop.FieldPresent("SECONDARY_CLOSING_TYPE") && Convert.ToInt32(Admin.AdminShop["SECONDARY_CLOSING_TYPE"]) != 0)
			{
				levelToShow = DbShift.ShiftLevel.SecondaryClosing;
			}


            // One editor instance is shared by the TOTAL column of master views and the AMOUNT
            // column of detail views, so the settings made here apply to all of them.
            decimalEdit = new GridTextEditor();
            decimalEdit.Name = "AmountDecimalEdit";
            decimalEdit.SetEditType(TextEditEditTypes.Float, 9, 0, 0);
            decimalEdit.Positive = true;
        }

        /// <summary>
        /// Utility function to determine which of the available payment types
        /// are actually used in the shop.
        /// </summary>
        /// <param name="cashPresent"></param>
        /// <param name="currenciesPresent"></param>
        /// <param name="creditCardsPresent"></param>
        /// <param name="chequesPresent"></param>
        /// <param name="vouchersPresent"></param>
        protected virtual void CheckPaymentTypes(out bool cashPresent, out bool currenciesPresent, out bool creditCardsPresent, out bool chequesPresent, out bool vouchersPresent)
        {
            // Only cash and cheques depend on the payments loop. The other three flags are each
            // set from a row count further down.
            cashPresent = false;
            chequesPresent = false;

            DbDataTable payments = SelectTable("SELECT * FROM payments");

            for (int i = 0; i < payments.RecordCount; i++)
            {
                // Stops scanning once both types have been seen. With payment types Cash, Cheques,
                // Cash, the loop ends at the third record without reading it.
                if (cashPresent && chequesPresent) break;

                DbPayment.PaymentType usedPayment = (DbPayment.PaymentType)SafeConvert.ToInt32(payments.GetRecord(i)["PAYMENT_TYPE"]);

                cashPresent = cashPresent || usedPayment == DbPayment.PaymentType.Cash;
                chequesPresent = chequesPresent || usedPayment == DbPayment.PaymentType.Cheques;
            }

            // The fallback query runs only when no cheque payment was found and a local database
            // is available. Otherwise chequesPresent keeps the result of the loop.
            if (!chequesPresent && Admin.LocalDB != null)
            {
                // Check if there are cheques either currently present on the drawers, or
                // even if they have been collected in the meantime. In this case
                // the details of the cheques still have to be displayed.
                DbDataTable tbl = SelectTable("SELECT COUNT(*) cnt FROM cheques");
                // The COUNT(*) result is read as the first field of the first record, and any
                // count above zero marks cheques as present.
                chequesPresent = Convert.ToInt32(tbl.GetRecord(0).GetField(0).OriginalValue) > 0;
            }

            // Currencies, credit cards and vouchers are judged only by whether their own tables
            // hold rows, not by the payments table.
            DbDataTable dataTable = SelectTable("SELECT COUNT(*) cnt FROM currencies");

            currenciesPresent = Convert.ToInt32(dataTable.GetRecord(0).GetField(0).OriginalValue) > 0;

            dataTable = SelectTable("SELECT COUNT(*) cnt FROM credit_cards");

            creditCardsPresent = Convert.ToInt32(dataTable.GetRecord(0).GetField(0).OriginalValue) > 0;


            dataTable = SelectTable("SELECT COUNT(*) cnt FROM vouchers");

            vouchersPresent = Convert.ToInt32(dataTable.GetRecord(0).GetField(0).OriginalValue) > 0;
        }

        /// <summary>
        /// Drawer count panels initialization.
        /// </summary>
        /// <param name="shift">The <c>DbShift</c> entry for which points the drawer counting <c>null</c> for a
        /// print only drawer count.</param>
        /// <param name="operatorText">The operator number or name for whom is performed the drawer count,
        /// or <c>null</c> if no operator is specified.</param>
        /// <param name="tillText">The till name or number for wich is performed the drawer count,
        /// or <c>null</c> if no till is specified.</param>
        protected virtual void InitCountPanels(DbShift shift, string operatorText, string tillText)
        {
            // Stored first so that currentShift matches the panels being set up. A null shift
            // means a print-only count.
            currentShift = shift;

            this.tabPageSelect.SelectedTabPage = this.tabDrawerCount;
            this.tabControl.SelectedTabPage = this.tabNotesCoins;

            bool cashPresent;
            bool currenciesPresent;
            bool creditCardsPresent;
            bool chequesPresent;
            bool vouchersPresent;

            // The presence flags drive the tab visibility below, and the cash and currency tabs
            // follow them in every mode.
            CheckPaymentTypes(out cashPresent, out currenciesPresent, out creditCardsPresent, out chequesPresent, out vouchersPresent);

            tabNotesCoins.PageVisible = cashPresent;
            tabCurrencies.PageVisible = currenciesPresent;

            string theText;


            // There are three modes. No shift gives print-only, a shift whose initial count is
            // missing gives initial, and any other shift gives final. The first two turn filtering
            // off and reapply it to the currency, credit card, voucher and cheque views. The final
            // branch leaves filterPaymentItems and those views as they were.
            if (shift == null)
            {
                theText = QUAVORIX.Translation.Trl.T("Print-only drawer count");

                // Print-only shows vouchers and cheques whatever the presence checks found, and
                // shows credit cards according to hasCreditCardDetails alone.
                this.tabVouchers.PageVisible = true;
                this.tabCreditCards.PageVisible = hasCreditCardDetails;
                this.tabCheques.PageVisible = true;

                currentType = DrawerCountType.PrintOnly;
                this.btnConfirm.Text = QUAVORIX.Translation.Trl.T("Print");

                filterPaymentItems = false;

                FilterGridViewData(filterPaymentItems, this.vwCurrencies);
                FilterGridViewData(filterPaymentItems, this.vwCreditCards);
                FilterGridViewData(filterPaymentItems, this.vwVouchers);
                FilterGridViewData(filterPaymentItems, this.vwCheques);
            }
            else
                if (IsMissingDrawerCount(shift.InitialDrawerCount))
                {
                    theText = QUAVORIX.Translation.Trl.T("Initial drawer count");

                    // An initial count covers only notes, coins and currencies, so the voucher,
                    // credit card and cheque tabs are hidden.
                    this.tabVouchers.PageVisible = false;
                    this.tabCreditCards.PageVisible = false;
                    this.tabCheques.PageVisible = false;
                    currentType = DrawerCountType.Initial;

                    filterPaymentItems = false;

                    FilterGridViewData(filterPaymentItems, this.vwCurrencies);
                    FilterGridViewData(filterPaymentItems, this.vwCreditCards);
                    FilterGridViewData(filterPaymentItems, this.vwVouchers);
                    FilterGridViewData(filterPaymentItems, this.vwCheques);
                }
                else
                {
                    theText = QUAVORIX.Translation.Trl.T("Final drawer count");
                    this.tabVouchers.PageVisible = vouchersPresent;
                    this.tabCreditCards.PageVisible = hasCreditCardDetails && creditCardsPresent;
                    this.tabCheques.PageVisible = chequesPresent;
                    
                    currentType = DrawerCountType.Final;
                }

            // The operator and till parts are appended in that order, each only when non-empty.
            // For example, a final count with operator 5 and till 2 gives the translated form of
            // "Final drawer count for operator 5 for till 2".
            if (!string.IsNullOrEmpty(operatorText))
            {
                theText = theText + QUAVORIX.Translation.Trl.T(" for operator ") + operatorText;
            }

            if (!string.IsNullOrEmpty(tillText))
            {
                theText = theText + QUAVORIX.Translation.Trl.T(" for till ") + tillText;
            }
            this.btnShowAllItems.Visible = false;


            this.Text = theText;

            // This shows the totals as they stand, before the reset below runs.
            this.edDrawerTotal.Text = this.DrawerTotal.ToString(amountNumbersFormat);
            this.edTabTotal.Text = 0.0m.ToString(amountNumbersFormat);

            // The reset handler is called last, after the count type, tabs and filters are set,
            // with a null sender and null arguments.
            this.btnResetAll_Click(null, null);

        }

        /// <summary>
        /// Builds a master table with ID, QUANTITY, an optional AMOUNT, ALLOWS_DETAILS, TOTAL,
        /// DESCRIPTION and HIDE, fills it through LoadGridData and binds it to the view. With no
        /// details, only TOTAL is typed directly. With partial details, QUANTITY is edited and rows
        /// flagged ALLOWS_DETAILS expand. In the remaining mode, QUANTITY and TOTAL are both
        /// read-only and values are entered in the detail view. Handlers are attached with +=, so
        /// each view must be set up only once.
        /// </summary>
        protected virtual void InitDynamicGrid(GridView masterView, DbDataTable tableData, List<int> usedDataID, GridDetailsType showDetails, string detailsDiscriminator)
        {
            DataSet tablesSet = new DataSet("MasterDetailSet");

            DataTable dt = new DataTable();

            DataColumn idColumn = dt.Columns.Add("ID", typeof(System.Int32));

            dt.Columns.Add("QUANTITY", typeof(System.Int32));
            // AMOUNT exists only in partial mode, and the column setup below touches it only in
            // that mode too.
            if (showDetails == GridDetailsType.Partial)
                dt.Columns.Add("AMOUNT", typeof(System.Decimal));

            dt.Columns.Add("ALLOWS_DETAILS", typeof(System.Boolean));
            dt.Columns.Add("TOTAL", typeof(System.Decimal));
            dt.Columns.Add("DESCRIPTION", typeof(System.String));
            dt.Columns.Add("HIDE", typeof(System.Boolean));

            // ID is the primary key, so LoadGridData may add each ID at most once. A duplicate
            // raises a constraint error from DataTable.
            dt.PrimaryKey = new DataColumn[] { idColumn };

            LoadGridData(dt, tableData, usedDataID, showDetails, detailsDiscriminator);

            // The table joins the DataSet so that SetDetailView can add a relation from its ID
            // column to the detail table.
            tablesSet.Tables.Add(dt);

            // The view is bound to the table rather than the set. The relation stays reachable
            // because the table belongs to the set.
            masterView.GridControl.DataSource = dt;
            masterView.Columns["QUANTITY"].Caption = QUAVORIX.Translation.Trl.T("Quantity");
            masterView.Columns["QUANTITY"].ColumnEdit = this.riSignedQuantityEdit;

            masterView.Columns["TOTAL"].Caption = QUAVORIX.Translation.Trl.T("Total");
            masterView.Columns["TOTAL"].DisplayFormat.FormatType = FormatType.Numeric;
            masterView.Columns["TOTAL"].DisplayFormat.FormatString = amountNumbersFormat;
            masterView.Columns["TOTAL"].ColumnEdit = this.decimalEdit;

            masterView.Columns["DESCRIPTION"].Caption = QUAVORIX.Translation.Trl.T("Description");
            masterView.Columns["DESCRIPTION"].OptionsColumn.AllowEdit = false;
            masterView.Columns["DESCRIPTION"].OptionsColumn.AllowFocus = false;

            masterView.Columns["ID"].Visible = false;
            masterView.Columns["ALLOWS_DETAILS"].Visible = false;
            masterView.Columns["HIDE"].Visible = false;

            // Every mode except None makes TOTAL read-only and attaches a detail level.
            if (showDetails != GridDetailsType.None)
            {
                masterView.Columns["TOTAL"].OptionsColumn.AllowEdit = false;
                masterView.Columns["TOTAL"].OptionsColumn.AllowFocus = false;

                if (showDetails == GridDetailsType.Partial)
                {
                    masterView.Columns["AMOUNT"].Caption = QUAVORIX.Translation.Trl.T("Amount");
                    masterView.Columns["AMOUNT"].OptionsColumn.AllowEdit = false;
                    masterView.Columns["AMOUNT"].OptionsColumn.AllowFocus = false;
                    masterView.Columns["AMOUNT"].DisplayFormat.FormatType = FormatType.Numeric;
                    masterView.Columns["AMOUNT"].DisplayFormat.FormatString = amountNumbersFormat;

                    // In partial mode, the ALLOWS_DETAILS flag of each row decides both whether it
                    // expands and whether its cells can be edited.
                    masterView.MasterRowExpanding += GridView_MasterRowExpanding;
                    masterView.ShowingEditor += GridView_ShowingEditor;

                    masterView.CellValueChanged += MixedView_CellValueChanged;
                }
                else
                {
                    masterView.Columns["QUANTITY"].OptionsColumn.AllowEdit = false;
                    masterView.Columns["QUANTITY"].OptionsColumn.AllowFocus = false;
                }

                masterView.OptionsDetail.AllowExpandEmptyDetails = true;
                masterView.OptionsSelection.EnableAppearanceFocusedCell = false;
                masterView.Click += GridView_Click;

                SetDetailView(tablesSet, masterView, idColumn);
            }
            else
            {
                // Without details, the quantity is hidden and the total is typed directly.
                masterView.Columns["QUANTITY"].Visible = false;
                masterView.CellValueChanged += MasterView_CellValueChanged;
            }

        }

        /// <summary>
        /// Adds a detail table keyed by the master ID, plus a detail view registered under the same
        /// name as the relation, which is how the grid ties the level to that relation. Detail rows
        /// carry their master row's ID, so many of them can share one ID and the table has no
        /// primary key. The set passed in must already hold the table that owns masterKeyColumn.
        /// </summary>
        protected virtual DevExpress.XtraGrid.Views.Grid.GridView SetDetailView(DataSet tablesSet, GridView masterView, DataColumn masterKeyColumn)
        {
            DataTable dt = new DataTable();

            DataColumn idColumn = dt.Columns.Add("ID", typeof(System.Int32));

            dt.Columns.Add("QUANTITY", typeof(System.Int32));
            dt.Columns.Add("AMOUNT", typeof(System.Decimal));
            dt.Columns.Add("TOTAL", typeof(System.Decimal));
            dt.Columns.Add("DESCRIPTION", typeof(System.String));

            tablesSet.Tables.Add(dt);

            // Detail IDs may repeat, because the child side of the relation is not unique.
            tablesSet.Relations.Add("MasterDetails", masterKeyColumn, idColumn);

            GridView dtlView = new GridView(masterView.GridControl);
            // The node name must equal the relation name added above.
            masterView.GridControl.LevelTree.Nodes.Add("MasterDetails", dtlView);
            dtlView.PopulateColumns(dt);
            dtlView.Name = "Details";
            dtlView.Columns["AMOUNT"].Caption = QUAVORIX.Translation.Trl.T("Amount");
            dtlView.Columns["AMOUNT"].DisplayFormat.FormatType = FormatType.Numeric;
            dtlView.Columns["AMOUNT"].DisplayFormat.FormatString = amountNumbersFormat;
            // AMOUNT and QUANTITY stay editable in the detail view while TOTAL is read-only, so a
            // detail row's total is never typed by the user.
            dtlView.Columns["AMOUNT"].ColumnEdit = this.decimalEdit;

            dtlView.Columns["QUANTITY"].Caption = QUAVORIX.Translation.Trl.T("Quantity");
            dtlView.Columns["QUANTITY"].ColumnEdit = this.riSignedQuantityEdit;

            dtlView.Columns["TOTAL"].Caption = QUAVORIX.Translation.Trl.T("Total");
            dtlView.Columns["TOTAL"].OptionsColumn.AllowEdit = false;
            dtlView.Columns["TOTAL"].OptionsColumn.AllowFocus = false;
            dtlView.Columns["TOTAL"].DisplayFormat.FormatType = FormatType.Numeric;
            dtlView.Columns["TOTAL"].DisplayFormat.FormatString = amountNumbersFormat;

            dtlView.Columns["ID"].Visible = false;

            dtlView.Columns["DESCRIPTION"].Caption = QUAVORIX.Translation.Trl.T("Description");
            dtlView.Columns["DESCRIPTION"].OptionsColumn.AllowEdit = false;
            dtlView.Columns["DESCRIPTION"].OptionsColumn.AllowFocus = false;


            // Set some appearance properties
            dtlView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            // Grouping, column moving, filtering and sorting are turned off, and the bottom
            // new-item row lets rows be added to a detail list.
            dtlView.OptionsView.ShowGroupPanel = false;
            dtlView.OptionsDetail.AllowExpandEmptyDetails = true;
            dtlView.OptionsCustomization.AllowGroup = false;
            dtlView.OptionsCustomization.AllowColumnMoving = false;
            dtlView.OptionsCustomization.AllowFilter = false;
            dtlView.OptionsCustomization.AllowSort = false;

            dtlView.CellValueChanged += DetailsView_CellValueChanged;
            return dtlView;
        }

        /// <summary>
        /// Specifies wheter the drawer count document should by printed automatically next time an operator logs on.
        /// </summary>
        protected virtual bool PrintAtNextLogon
        {
            // The base form always answers true, and derived forms can override this.
            get { return true; }
        }

        /// <summary>
        /// Static handler shared by every partial-mode master view. Expansion follows
        /// ALLOWS_DETAILS only when that field holds a bool, and a DBNull value or a missing row
        /// leaves Allow unchanged.
        /// </summary>
        protected static void GridView_MasterRowExpanding(object sender, MasterRowCanExpandEventArgs expandingRow)
        {

            GridView view = sender as GridView;
            if (view == null)
            {
                return;
            }

            DataRow drUsed = view.GetDataRow(expandingRow.RowHandle);
            if (drUsed != null && drUsed["ALLOWS_DETAILS"] is bool)
            {
                expandingRow.Allow = System.Convert.ToBoolean(drUsed["ALLOWS_DETAILS"]);
            }

        }

        /// <summary>
        /// Disable editing while showing details
        /// </summary>
        protected static void GridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null)
            {
                return;
            }

            DataRow drUsed = view.GetDataRow(view.FocusedRowHandle);
            if (drUsed != null && drUsed["ALLOWS_DETAILS"] is bool)
            {
                // Rows that allow details cannot be edited in the master view, so their values
                // come through the expanded detail rows. Rows whose flag is not a bool keep the
                // default.
                e.Cancel = System.Convert.ToBoolean(drUsed["ALLOWS_DETAILS"]);
            }
        }

        /// <summary>
        /// Translated once, when each form instance is created, so it uses the language active at
        /// that moment.
        /// </summary>
        private string DrawerCountTypeFinal = QUAVORIX.Translation.Trl.T("Final");

		protected void DrawerCountForm_Load(object sender, EventArgs e)
        {
            // Timer setup needs both the shop and MS. Without them, or with an AutoRefresh of zero
            // or less, the timer keeps its designer interval and the check box keeps its designer
            // text.
            if (!this.DesignMode)
            {
                if (Admin.AdminShop != null && Admin.MS != null)
                {
                    int interval = Admin.SystemParameters.AutoRefresh;
                    // Only a positive interval sets the timer. The parameter is in seconds,
                    // and the timer takes milliseconds, so a value of 30 gives an interval of
                    // 30000.
                    if (interval > 0)
                    {
                        this.chkAutomaticRefresh.Text = QUAVORIX.Translation.Trl.T("Enable automatic refresh (every {0} seconds)", interval);
                        this.tmRefresh.Interval = interval * 1000;
                    }
                }
            }

            // The cancel handler and the switch to the selection tab run even in design mode,
            // before the database work below is skipped.
            btnCancel_Click(this, null);

            this.tabPageSelect.SelectedTabPage = this.tabSelection;

            if (this.DesignMode)
                return;

            // hasCurrenciesDetails is filled before CreateGrids runs.
            SetCurrencyDetailsInformation();
            this.CreateGrids();
                       
        }

        /// <summary>
        /// Runs one query per currency to find out whether it has denominations. Dictionary.Add
        /// throws on an ID already present, so this must run only once per form instance and relies
        /// on unique currency IDs.
        /// </summary>
        private void SetCurrencyDetailsInformation()
        {
            DbDataTable dt = SelectTable("SELECT * FROM currencies");
            foreach (DbDataRecord dr in dt)
            { 
                DbDataTable dtDetails = SelectTable(string.Format("select * from currency_denominations where currency_id={0}", SqlHelper.TO_NUMBER(dr["ID"].ToInt32())));
                // A null result is treated like an empty one, so such a currency is recorded as
                // having no details.
                if(dtDetails != null && dtDetails.RecordCount > 0)
                { hasCurrenciesDetails.Add(SafeConvert.ToInt32(dr["ID"]) , true); }
                else
                { hasCurrenciesDetails.Add(SafeConvert.ToInt32(dr["ID"]), false); }
            }
        }

    }
}
