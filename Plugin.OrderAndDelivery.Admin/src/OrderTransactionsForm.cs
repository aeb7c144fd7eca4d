/*
 * Drives a form for searching orders and showing the details of the chosen order. Controller hooks
 * add filter conditions to the search SQL, fill and colour the search grid and, when a record is
 * shown, load the matching transaction and spread its details over tabs, grids and a tree. The
 * constructor builds the form, then InitDataTables creates six in-memory DataTables and binds each
 * to its grid view; these tables are the state shared between loading and clearing.
 * dbController_AssignUnboundedControls disables the tab control and fills the tables, while
 * dbController_ClearExtraControls, run after setup and before leaving a row, empties them and
 * enables the tab control again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Nodes;
using Plugin.OrderAndDelivery.SharedClasses;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Compression;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.OrderAndDelivery.Admin
{
    public partial class OrderTransactionsForm : FormBase
    {
        protected DevExpress.XtraTab.XtraTabControl tabControl;
        protected QUAVORIXLabelControl lblKitchenDate;
        protected DbDateEdit edKitchenDate;
        protected DbDateEdit edOrderDate;
        protected QUAVORIXLabelControl lblOrderDate;
        protected QUAVORIXLabelControl lblDeletedAt;
        protected DbDateEdit edDeleteTimestamp;
        protected QUAVORIXLabelControl lblDeleteOperator;
        protected QUAVORIXLabelControl lblTotalAmountFrom;
        protected DbTextEdit edTotalAmountFrom;
        protected QUAVORIXLabelControl lblOperator;
        protected QUAVORIXLabelControl lblShop;
        protected DevExpress.XtraTab.XtraTabPage tabHeaderPayments;
        protected DevExpress.XtraTab.XtraTabPage tabArticlesDiscounts;
        protected QUAVORIXLabelControl lblPricelevel;
        protected QUAVORIXLabelControl lblTransactionCausal;
        protected DevExpress.XtraTab.XtraTabPage tabTables;
        protected QUAVORIXLabelControl lblHallNum;
        protected QUAVORIXLabelControl lblTableNum;
        protected DbTextEdit edTableNum;
        protected DbTextEdit edBillNum;
        protected QUAVORIXLabelControl lblBillNum;
        protected DbTextEdit edGuestsNum;
        protected QUAVORIXLabelControl lblGuestsNum;
        /// <summary>
        /// Backing tables for the payment, deposit, discount, promotion, article and address grids;
        /// they start null, are created and bound once by SetupDataTable from the constructor,
        /// emptied by dbController_ClearExtraControls and filled when a record is assigned.
        /// </summary>
        private System.Data.DataTable _paymentsTable;
        private System.Data.DataTable _depositsTable;
        private System.Data.DataTable _discountsTable;
        private System.Data.DataTable _promotionsTable;
        private System.Data.DataTable _itemsTransaction;
        private System.Data.DataTable _addressesTable;
        protected System.Windows.Forms.ImageList imlPrintAvailable;
        protected QUAVORIXLabelControl lblTotalAmount;
        protected DbSearchComboBox cbShop;
        protected DbSearchComboBox cbOperator;
        protected DbSearchComboBox cbDeleteOperator;
        protected DbSearchComboBox cbPricelevel;
        protected DbSearchComboBox cbTransactionCausal;
        protected DbSearchComboBox cbHallNum;

        /// <summary>
        /// InitializeComponent must run first because the later steps, InitDataTables above all,
        /// use the grid views and controls it creates; InitDataTables adds columns to new tables
        /// and binds them, so the constructor is the one place it may run.
        /// </summary>
        public OrderTransactionsForm()
        {
            InitializeComponent();

            UpdateOrientation();
            
            InitTransactionTree();

            this.MouseWheel += TransactionsForm_MouseWheel;

            InitStatusComboBox();
            InitOrderTypeComboBox();
            InitDataTables();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only on an explicit dispose are the designer components released; on the finalizer
            // path managed objects are left alone and only the base class runs.
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        #region controller handling
        /// <summary>
        /// Resets every unbound control to empty, except the order date, which is set to today's
        /// date and so becomes a one-day filter in dbController_CustomizeSearch unless changed. It
        /// then empties all six detail tables and the transaction tree and re-enables the tab
        /// control that dbController_AssignUnboundedControls disables.
        /// </summary>
        private void dbController_ClearExtraControls()
        {
            lblCurrency.Text = "";
            edOrderDate.DbValue = DateTime.Now.Date;
            edKitchenDate.DbValue = null;
            edDeliveryDate.DbValue = null;
            cbCustomer.DbValue = null;
            cbHallNum.DbValue = null;
            edTableNum.DbValue = null;
            edBillNum.DbValue = null;
            edGuestsNum.DbValue = null;
            scbTableOperator.EditValue = null;
            scbTableOwnerOperator.EditValue = null;
            edTableOpening.EditValue = null;
            edTransNum.Text = string.Empty;
            cbTill.EditValue = null;
            cbPricelevel.EditValue = null;
            cbDeleteOperator.EditValue = null;
            edDeleteTimestamp.EditValue = null;
            cbTransactionCausal.EditValue = null;
            edTaxAmount.Text = null;
            edDateTo.EditValue = null;
            cbStatus.EditValue = null;
            cbOrderType.EditValue = null;

            _paymentsTable.Rows.Clear();
            _depositsTable.Rows.Clear();
            _discountsTable.Rows.Clear();
            _promotionsTable.Rows.Clear();
            _itemsTransaction.Rows.Clear();
            _addressesTable.Rows.Clear();
            treeTransactionElements.ClearNodes();
            EnableControls(tabControl, true);
        }

        /// <summary>
        /// Appends extra WHERE fragments to the search SQL from the filter controls; each date and
        /// amount fragment begins with AND and is simply added to sql.AdditionalConditions, so the
        /// filters combine.
        /// </summary>
        private void dbController_CustomizeSearch(SqlParser sql)
        {
            // With no shop chosen, the literal token !!ShopsFilter is appended to the conditions;
            // no shop condition is built in this method.
            if (cbShop.DbValue == System.DBNull.Value)
            {
                sql.AdditionalConditions += " !!ShopsFilter ";
            }

            // The order date range runs from the edit's DateTime to 23:59 of that same day, or to
            // 23:59 of edDateTo when that is set; for example order date D alone gives BETWEEN D
            // 00:00 AND D 23:59, and with end date E it gives D 00:00 to E 23:59.
            if (edOrderDate.DateTime != DateTime.MinValue)
            {
                var adding = edOrderDate.DateTime;
                adding = adding.AddHours(23);
                var toDate = adding.AddMinutes(59);
                if (edDateTo.DateTime != DateTime.MinValue)
                {
                    adding = edDateTo.DateTime;
                    adding = adding.AddHours(23);
                    toDate = adding.AddMinutes(59);
                }

                sql.AdditionalConditions +=
                    " AND ot.order_datetime BETWEEN " + SqlHelper.TO_DATE(edOrderDate.DateTime, false) + " AND " +
                    SqlHelper.TO_DATE(toDate, false);

            }

            // The kitchen date filter follows the same rule and uses the same edDateTo end date,
            // so one end date bounds both ranges when both start dates are filled.
            if (edKitchenDate.DateTime != DateTime.MinValue)
            {
                var adding = edKitchenDate.DateTime;
                adding = adding.AddHours(23);
                var toDate = adding.AddMinutes(59);
                if (edDateTo.DateTime != DateTime.MinValue)
                {
                    adding = edDateTo.DateTime;
                    adding = adding.AddHours(23);
                    toDate = adding.AddMinutes(59);
                }

                sql.AdditionalConditions +=
                    " AND ot.order_kitchen_datetime BETWEEN " + SqlHelper.TO_DATE(edKitchenDate.DateTime, false) +
                    " AND " + SqlHelper.TO_DATE(toDate, false);
            }
            // The delivery date filter always covers a single day, from the chosen value to 23:59
            // of that day, and ignores edDateTo.
            if (edDeliveryDate.DateTime != DateTime.MinValue)
            {
                sql.AdditionalConditions +=
                    " AND ot.delivery_pickup_timestamp BETWEEN " + SqlHelper.TO_DATE(edDeliveryDate.DateTime, false) +
                    " AND " + SqlHelper.TO_DATE(edDeliveryDate.DateTime.AddHours(23).AddMinutes(59), false);
            }

            // Amount filter: with an upper bound the result is a range; with only a lower bound
            // the match is exact equality.
            if (edTotalAmountTo.DbValue != System.DBNull.Value)
            {
                // new decimal(-1, -1, -1, true, 0) sets all 96 mantissa bits with negative sign
                // and scale 0, which equals decimal.MinValue; it marks that no lower bound was
                // entered.
                var totalFrom = new decimal(-1, -1, -1, true, 0);
                if (edTotalAmountFrom.DbValue != System.DBNull.Value)
                {
                    totalFrom = Convert.ToDecimal(edTotalAmountFrom.DbValue);
                }

                var totalTo = Convert.ToDecimal(edTotalAmountTo.DbValue);

                // An inverted range such as from 10 to 5 clears the upper field and filters
                // total_amount = 10 instead. The return ends the method, so any filter placed
                // after this block would be skipped on this path.
                if (totalTo < totalFrom)
                {
                    edTotalAmountTo.DbValue = null;
                    sql.AdditionalConditions += " AND ot.total_amount = " +
                                                SqlHelper.TO_NUMBER(
                                                    Convert.ToDecimal(edTotalAmountFrom.DbValue)) + " ";

                    return;
                }

                // A normal range such as from 10 to 50 yields total_amount <= 50 AND total_amount
                // >= 10; with From empty only the <= 50 condition is added, because the marker
                // value fails the greater-than test.
                sql.AdditionalConditions += " AND ot.total_amount <= " + SqlHelper.TO_NUMBER(totalTo) + " ";
                if (totalFrom > new decimal(-1, -1, -1, true, 0))
                {
                    sql.AdditionalConditions += " AND ot.total_amount >= " + SqlHelper.TO_NUMBER(totalFrom) + " ";
                }
            }
            else if (edTotalAmountFrom.DbValue != System.DBNull.Value)
            {
                // Only From set, for example 10, gives total_amount = 10 rather than a lower
                // bound.
                sql.AdditionalConditions += " AND ot.total_amount = " +
                                            SqlHelper.TO_NUMBER(
                                                Convert.ToDecimal(edTotalAmountFrom.DbValue)) + " ";
            }
        }

        /// <summary>
        /// Runs once the controller has built its controls, leaving the form in the same empty
        /// state as after leaving a row.
        /// </summary>
        private void dbController_AfterSetupControls()
        {
            dbController_ClearExtraControls();
        }

        /// <summary>
        /// Loads the details of the order row just shown. The tab control is disabled first, so the
        /// details are for display only. The transaction is looked up by the order GUID; only when
        /// no such record exists is the order's own transaction_data column deserialized, so each
        /// Assign* method receives either a database record or, failing that, the deserialized
        /// transaction.
        /// </summary>
        private void dbController_AssignUnboundedControls(DbDataTable table)
        {
            EnableControls(tabControl, false);

            var orderGuid = SafeConvert.ToString(table["GUID"]);
            // The ond_deposit = 0 OR IS NULL condition keeps deposit transactions out of the
            // lookup; the GUID is quoted through SqlHelper.Quote before being placed in the SQL.
            var transactionRecord = Globals.SelectRecord(
                "SELECT * FROM transactions WHERE ond_guid = " + SqlHelper.Quote(orderGuid) +
                " AND (ond_deposit = 0 OR ond_deposit IS NULL)");

            Transaction transaction = null;
            if (transactionRecord == null)
            {
                // Only this path produces a transaction object; when a record was found,
                // transaction stays null and the Assign* methods work from the record.
                transaction = OnDUtils.DeserializeData(null, table["transaction_data"].ToString(), false);
            }

            AssignTransactionDetails(orderGuid, transaction, transactionRecord);
            AssignPaymentDetails(orderGuid, transaction, transactionRecord);
            AssignDiscountDetails(transaction, transactionRecord);
            AssignPromotionsDetails(transaction, transactionRecord);
            AssignArticlesDetails(transaction, transactionRecord);
            AssignTablesDetails(transaction, transactionRecord);
            // Addresses are read by order GUID and the order's customer address id, whichever
            // source supplied the transaction.
            AssignOrderAddressesDetails(orderGuid, SafeConvert.ToInt32(table["OND_CUST_ADDRESS_ID"]));

            // In multi-country mode the currency label shows the record's currency field, falling
            // back to the system currency when the field is DBNull; otherwise the label keeps the
            // empty text set when clearing.
            if (QUAVORIX.Admin.Admin.SystemParameters.MultiCountry)
            {
                lblCurrency.Text = frCurrency.DbValue == System.DBNull.Value
                    ? QUAVORIX.Admin.Admin.SystemParameters.SystemCurrency
                    : frCurrency.DbValue.ToString();
            }

            // The tree is refreshed last, after every detail table has been filled.
            UpdateTreeList();
        }

        /// <summary>
        /// Designer container released in Dispose(true).
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.BindingSource dbDataRecordBindingSource;
        protected System.Windows.Forms.BindingSource dbDataTableBindingSource;
        protected QUAVORIX.Admin.Components.QUAVORIXTreeList treeTransactionElements;
        protected DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        protected DevExpress.Utils.ImageCollection imcTreeList;
        protected DevExpress.XtraEditors.GroupControl pnlTransArticles;
        protected DevExpress.XtraEditors.GroupControl pnlTransDiscounts;
        protected DevExpress.XtraEditors.GroupControl pnlTransPromotions;
        protected DevExpress.XtraEditors.GroupControl groupControl2;
        protected DevExpress.XtraEditors.GroupControl groupControl1;
        protected DevExpress.XtraEditors.GroupControl pnlTime;
        protected DevExpress.XtraEditors.GroupControl pnlTable;
        protected DevExpress.XtraEditors.PanelControl pnlBackMain;
        protected DevExpress.XtraEditors.PanelControl pnlBackArticles;
        protected DevExpress.XtraEditors.PanelControl pnlBackTable;
        protected DbDateEdit edTableOpening;
        protected QUAVORIXLabelControl lblTableOpening;
        protected QUAVORIXLabelControl lblTableOperator;
        protected DbSearchComboBox scbTableOperator;
        protected QUAVORIXLabelControl lblTableOwnerOperator;
        protected DbSearchComboBox scbTableOwnerOperator;
        protected System.Windows.Forms.StatusBar statusBar;
        protected QUAVORIXLabelControl lblTaxAmount;
        protected DbTextEdit edTaxAmount;
        protected DbFieldRepository frCurrency;
        protected DbSearchComboBox cbTill;
        protected QUAVORIXLabelControl lblTill;
        protected DevExpress.XtraEditors.GroupControl groupControl3;
        protected DevExpress.XtraEditors.GroupControl pnlTransDeposits;
        protected DevExpress.XtraEditors.GroupControl pnlTransPayments;
        protected QUAVORIX.Admin.Components.QUAVORIXGridControl grdPayments;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwPayments;
        protected DevExpress.XtraEditors.GroupControl gcAddresses;
        protected QUAVORIX.Admin.Components.QUAVORIXGridControl tgcAddresses;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwAddresses;
        protected QUAVORIXLabelControl lblOrderStatus;
        protected QUAVORIXLabelControl lblOrderType;
        protected QUAVORIXLabelControl lblBarcode;
        protected DbTextEdit edBarcode;
        protected DbMultiLanguageMemoEdit meComment;
        protected QUAVORIXLabelControl lblComment;
        protected DbSearchComboBox cbCustomer;
        protected QUAVORIXLabelControl lblCustomer;
        protected QUAVORIXLabelControl lblTransNum;
        protected DbTextEdit edTransNum;
        protected DbComboBox cbOrderType;
        protected DbComboBox cbStatus;
        protected QUAVORIX.Admin.Components.QUAVORIXGridControl grdPromotions;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwPromotions;
        protected QUAVORIX.Admin.Components.QUAVORIXGridControl grdDiscounts;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwDiscounts;
        protected QUAVORIX.Admin.Components.QUAVORIXGridControl grdArticles;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwArticles;
        protected QUAVORIXLabelControl lblCode;
        protected DbTextEdit edCode;
        protected QUAVORIXLabelControl lblCurrency;
        protected DbDateEdit edDateTo;
        protected QUAVORIXLabelControl lblDateTo;
        private DevExpress.XtraTab.XtraTabPage tabDelivery;
        protected DevExpress.XtraEditors.GroupControl gcDeliver;
        protected QUAVORIXLabelControl lblDeliveryOperator;
        protected DbSearchComboBox cbDeliveryOperator;
        protected QUAVORIXLabelControl lblDeliveryDate;
        protected DbDateEdit edDeliveryDate;
        protected QUAVORIXLabelControl lblTotalAmountTo;
        protected DbTextEdit edTotalAmountTo;
        protected QUAVORIXLabelControl lblDeposit;
        protected QUAVORIXGridControl grdDeposits;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwDeposits;
        protected DbTextEdit edTotalDeposit;
        protected DbTextEdit edOrderGuid;
        protected QUAVORIXLabelControl lblOrderGuid;
        private DevExpress.XtraTab.XtraTabPage tabPayments;
        private QUAVORIXLayoutControl tlcDeliveryAddresses;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDeliveryAddresses;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private QUAVORIXLayoutControl tlcDelivery;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        protected QUAVORIXLabelControl lblConceptStore;
        protected DbSearchComboBox cbConceptStore;

        /// <summary>
        /// Runs when the search grid is filled: it hides the raw barcode, status, order type and
        /// delivery timestamp columns and writes readable status and order type text into statusStr
        /// and order_type for each row. Only a grid bound to a DataTable is processed, and the
        /// column lookups rely on those columns being present in the search result.
        /// </summary>
        private void OrderTransactionsForm_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
        {
            var dataTable = grdSearch.DataSource as DataTable;
            if (dataTable != null)
            {
                vwSearch.Columns["BARCODE"].Visible = false;
                vwSearch.Columns["STATUS"].Visible = false;
                vwSearch.Columns["ORDER_TYPE_ENUM"].Visible = false;
                vwSearch.Columns["DELIVERY_PICKUP_TIMESTAMP"].Visible = false;

                foreach (DataRow row in dataTable.Rows)
                {
                    // The integer status is cast to OrderStatuses and the integer order_type_enum
                    // to OrderTypes before each is turned into display text.
                    row["statusStr"] =
                        OrderStatusString.GetStatusDescription(
                            (OrderStatuses)SafeConvert.ToInt32(row["status"]));
                    
                    row["order_type"] =
                                OrderTypeString.GetTypeDescription((OrderTypes)SafeConvert.ToInt32(row["order_type_enum"]),false);

                }
            }
        }

        /// <summary>
        /// Colours a search row by its numeric status with a diagonal gradient from GhostWhite to a
        /// status colour: 11 coral, 6 purple, 7 orange, and 8, 10 and 14 purple when a delivery or
        /// pickup timestamp is present but gold when it is missing. Any other status keeps the
        /// default appearance.
        /// </summary>
        private void OrderTransactionsForm_CustomizeSearchGridRowCellStyle(
            DataRowView row,
            RowCellStyleEventArgs e, GridView vwSearch)
        {
            var orderStatus =
                SafeConvert.ToInt32(row["status"]);
            // DateTime.MinValue is the fallback handed to SafeConvert.ToDate; the 8/10/14 case
            // compares against that same value to decide between purple and gold.
            var deliveryPickupTimestamp =
                SafeConvert.ToDate(row["delivery_pickup_timestamp"],
                    DateTime.MinValue, null);

            switch (orderStatus)
            {
                case 11:
                {
                    e.Appearance.BackColor2 = Color.Coral;
                    e.Appearance.BackColor = Color.GhostWhite;
                    e.Appearance.GradientMode = LinearGradientMode.ForwardDiagonal;
                    break;
                }

                case 6:
                {
                    e.Appearance.BackColor2 = Color.Purple;
                    e.Appearance.BackColor = Color.GhostWhite;
                    e.Appearance.GradientMode = LinearGradientMode.ForwardDiagonal;
                    break;
                }
                    
                case 8:
                case 10:
                case 14:
                    e.Appearance.BackColor2 =
                        deliveryPickupTimestamp != DateTime.MinValue ? Color.Purple : Color.Gold;
                    e.Appearance.BackColor = Color.GhostWhite;
                    e.Appearance.GradientMode = LinearGradientMode.ForwardDiagonal;
                    break;

                case 7:
                    e.Appearance.BackColor2 = Color.Orange;
                    e.Appearance.BackColor = Color.GhostWhite;
                    e.Appearance.GradientMode = LinearGradientMode.ForwardDiagonal;
                    break;
            }
        }

        /// <summary>
        /// Reports the record as not modified, so the controller sees no pending changes when the
        /// row is left, and clears the detail controls before the next row is shown.
        /// </summary>
        private void OrderTransactionsForm_BeforeLeaveRow(ref bool isDataModified)
        {
            isDataModified = false;
            dbController_ClearExtraControls();
        }
        #endregion

        #region activities
        /// <summary>
        /// On any wheel event over the form, focus moves to the tab page currently shown.
        /// </summary>
        private void TransactionsForm_MouseWheel(object sender, MouseEventArgs e)
        {
            tabControl.SelectedTabPage.Focus();
        }
        /// <summary>
        /// Each tuple gives a column name, a translated caption and a column type; SetupDataTable
        /// creates the table columns from it and titles the grid columns. The payment and deposit
        /// grids share an identical layout.
        /// </summary>
        private void InitDataTables()
        {
            List<Tuple<string, string, Type>> columnsPayment = new List<Tuple<string, string, Type>>
            {
                new Tuple<string, string, Type>("PAYMENT", Trl.T("Payment"), typeof(string)),
                new Tuple<string, string, Type>("AMOUNT", Trl.T("Amount"), typeof(decimal)),
                new Tuple<string, string, Type>("VOUCHER", Trl.T("Voucher"), typeof(string)),
                new Tuple<string, string, Type>("CREDIT_CARD", Trl.T("Credit Card"), typeof(string)),
                new Tuple<string, string, Type>("CURRENCY", Trl.T("Currency"), typeof(string)),
                new Tuple<string, string, Type>("CURRENCY_AMOUNT", Trl.T("Current Amount"), typeof(decimal)),
                new Tuple<string, string, Type>("IS_PREPAYMENT", Trl.T("Is Prepayment"), typeof(string)),
                new Tuple<string, string, Type>("CREDIT_CARD_AUTHORIZATION_NUM", Trl.T("Credit Card Auth"), typeof(string)),
            };
            SetupDataTable(ref _paymentsTable, vwPayments, columnsPayment);

            List<Tuple<string, string, Type>> columnsDeposit = new List<Tuple<string, string, Type>>
            {
                new Tuple<string, string, Type>("PAYMENT", Trl.T("Payment"), typeof(string)),
                new Tuple<string, string, Type>("AMOUNT", Trl.T("Amount"), typeof(decimal)),
                new Tuple<string, string, Type>("VOUCHER", Trl.T("Voucher"), typeof(string)),
                new Tuple<string, string, Type>("CREDIT_CARD", Trl.T("Credit Card"), typeof(string)),
                new Tuple<string, string, Type>("CURRENCY", Trl.T("Currency"), typeof(string)),
                new Tuple<string, string, Type>("CURRENCY_AMOUNT", Trl.T("Current Amount"), typeof(decimal)),
                new Tuple<string, string, Type>("IS_PREPAYMENT", Trl.T("Is Prepayment"), typeof(string)),
                new Tuple<string, string, Type>("CREDIT_CARD_AUTHORIZATION_NUM", Trl.T("Credit Card Auth"), typeof(string)),
            };
            SetupDataTable(ref _depositsTable, vwDeposits, columnsDeposit);


            List<Tuple<string, string, Type>> columnsDiscount = new List<Tuple<string, string, Type>>
            {
                new Tuple<string, string, Type>("DISCOUNT", Trl.T("Discount"), typeof(string)),
                new Tuple<string, string, Type>("AMOUNT", Trl.T("Amount"), typeof(decimal)),
                new Tuple<string, string, Type>("PROMOTION", Trl.T("Promotion"), typeof(string))
            };
            SetupDataTable(ref _discountsTable, vwDiscounts, columnsDiscount);


            List<Tuple<string, string, Type>> columnsPromotions = new List<Tuple<string, string, Type>>
            {
                new Tuple<string, string, Type>("PROMOTION", Trl.T("Promotion"), typeof(string)),
                new Tuple<string, string, Type>("QUANTITY", Trl.T("Quantity"), typeof(decimal)),
                new Tuple<string, string, Type>("AMOUNT", Trl.T("Amount"), typeof(decimal)),
                new Tuple<string, string, Type>("ACTIVATION_BARCODE",Trl.T("Activation Barcode"), typeof(string))
            };
            SetupDataTable(ref _promotionsTable, vwPromotions, columnsPromotions);


            List<Tuple<string, string, Type>> columnsArticles = new List<Tuple<string, string, Type>>
            {
                new Tuple<string, string, Type>("ARTICLE", Trl.T("Article"), typeof(string)),
                new Tuple<string, string, Type>("QTY_WEIGHT", Trl.T("Weight"), typeof(decimal)),
                new Tuple<string, string, Type>("TOTAL_PRICE", Trl.T("Price"), typeof(decimal)),
                new Tuple<string, string, Type>("VAT_PERCENT", Trl.T("Vat Percent"), typeof(string)),
                new Tuple<string, string, Type>("MENU", Trl.T("Menu"), typeof(string)),
                new Tuple<string, string, Type>("UOM", Trl.T("Uom"), typeof(string)),
                new Tuple<string, string, Type>("PRICELEVEL", Trl.T("PriceLevel"), typeof(string)),
                new Tuple<string, string, Type>("DELETEOPERATOR", string.Empty, typeof(int))
            };
            SetupDataTable(ref _itemsTransaction, vwArticles, columnsArticles);

            List<Tuple<string, string, Type>> columnsAddresses = new List<Tuple<string, string, Type>>
            {
                new Tuple<string, string, Type>("ADDRESS_TYPE", Trl.T("Type"), typeof(string)),
                new Tuple<string, string, Type>("CUSTOMER_NAME", Trl.T("Name"), typeof(string)),
                new Tuple<string, string, Type>("STREET", Trl.T("Street"), typeof(string)),
                new Tuple<string, string, Type>("ZIP_CODE", Trl.T("Zip Code"), typeof(string)),
                new Tuple<string, string, Type>("CITY", Trl.T("City"), typeof(string)),
                new Tuple<string, string, Type>("STATE", Trl.T("State"), typeof(string)),
                new Tuple<string, string, Type>("COUNTRY", Trl.T("Country"), typeof(string)),
                new Tuple<string, string, Type>("LANDMARK", Trl.T("Landmark"), typeof(string)),
                new Tuple<string, string, Type>("PHONE", Trl.T("Telephone"), typeof(string)),
                new Tuple<string, string, Type>("OTHER_INFOS1", Trl.T("Other Info1"), typeof(string)),
                new Tuple<string, string, Type>("OTHER_INFOS2", Trl.T("Other Info2"), typeof(string)),
                new Tuple<string, string, Type>("OTHER_INFOS3", Trl.T("Other Info3"), typeof(string))
            };
            SetupDataTable(ref _addressesTable, vwAddresses, columnsAddresses);

        }

        /// <summary>
        /// Creates the table when the reference is null, adds the listed columns, binds it to the
        /// view's grid and then tunes the view. DataTable.Columns.Add throws on a duplicate column
        /// name, so each table may be set up only once. Captions are set after binding, when the
        /// view has columns named after the table's columns to look up.
        /// </summary>
        private void SetupDataTable(ref DataTable table, GridView vwView,
            List<Tuple<string, string, Type>> columnsInfo)
        {
            if (table == null)
            {
                table = new DataTable();
            }

            foreach (var columnInfo in columnsInfo)
            {
                table.Columns.Add(columnInfo.Item1, columnInfo.Item3);
            }

            vwView.GridControl.DataSource = table;

            foreach (var columnInfo in columnsInfo)
            {
                if (string.IsNullOrEmpty(columnInfo.Item2))
                {
                    vwView.Columns[columnInfo.Item1].Visible = false;
                }
                else
                {
                    vwView.Columns[columnInfo.Item1].Caption = columnInfo.Item2;
                }
            }

            // BestFitColumns runs after the captions are set, so widths fit the translated titles.
            vwView.BestFitColumns();

            // These options disallow adding rows and remove the new-item row, the embedded
            // navigator and the row indicator, leaving the grid as a display-only list.
            vwView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            vwView.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
            vwView.GridControl.UseEmbeddedNavigator = false;
            vwView.OptionsView.ShowIndicator = false;
        }
        #endregion
    }
}
