/*
 * Shows and edits APP_ORDERS records through the inherited dbController, which fills the bound
 * editors itself, while this code fills the rest. When a record loads,
 * dbController_LoadExtraRecordData queries the order's address/invoice, promotion and item rows
 * and attaches them to the record under fixed table names. dbController_AssignUnboundedControls
 * reads the first two back into the Delivery and Promotions editors and runs its own query to feed
 * the article tree. dbController_CustomizeSearch and edDateTo_CloseUp turn the two date editors
 * into a delivery-date range for searches. The tree-list handlers style and mark child items using
 * two cached fonts that Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraTab;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using Plugin.CALRAFEN.App.SharedClasses;
using Plugin.CALRAFEN.App.SharedClasses.Enums;

namespace QUAVORIX.App.Plugin.Admin
{
	/// <summary>
	/// Editors whose DbController is dbController map to the APP_ORDERS column in their
	/// DbFieldName; editors with a null DbController are read and written only by the handlers
	/// below.
	/// </summary>
	public class OrdersForm : FormBase
	{
		private IContainer components;

		/// <summary>
		/// Built on the first child node drawn, then reused for every later node; disposed in
		/// Dispose.
		/// </summary>
		private Font italicFont;

		/// <summary>
		/// Built on the first node with children, then reused; disposed in Dispose.
		/// </summary>
		private Font boldFont;

		private XtraTabControl tabControl;

		private XtraTabPage deliveryTabPage;

		private XtraTabPage orderTabPage;

		private DbTextEdit tbVerificationCode;

		private Label lblVerificationCode;

		private DbTextEdit tbOrderID;

		private Label label5;

		private Label lblOrderID;

		private Label label11;

		private DbTextEdit edTotalAmount;

		private Label label10;

		protected DbDateEdit edCreationDate;

		protected DbDateEdit edPaymentDate;

		private Label label9;

		private Label label8;

		private DbTextEdit tbPaymentID;

		private DbCheckEdit cePaid;

		private Label label7;

		/// <summary>
		/// Its designer items are replaced in the constructor, so values follow OrderStatus rather
		/// than the list set in InitializeComponent.
		/// </summary>
		private DbComboBox cbOrderState;

		private Label label6;

		private DbTextEdit tbTable;

		private DbTextEdit tbHall;

		private DbSearchComboBox cbCustomer;

		private Label label4;

		private Label label3;

		/// <summary>
		/// Unbound, so it holds only the search upper limit and is reset by hand whenever a record
		/// is loaded or cleared.
		/// </summary>
		protected DbDateEdit edDateTo;

		private Label label2;

		/// <summary>
		/// Bound to DELIVERY_DATE, and also read by dbController_CustomizeSearch as the search
		/// lower limit.
		/// </summary>
		protected DbDateEdit edDateFrom;

		private Label label1;

		private DbSearchComboBox cbShop;

		private Label lastNameLabel;

		private DbTextEdit lastNameTextEdit;

		private Label firstNameLabel;

		private DbTextEdit firstNameTextEdit;

		private Label companyProvLabel;

		private DbTextEdit companyProvinceTextEdit;

		private Label companyCityLabel;

		private DbTextEdit companyCityTextEdit;

		private Label companyCivicNumLabel;

		private DbTextEdit companyCivicNumTextEdit;

		private Label companyAddressLabel;

		private DbTextEdit companyAddressTextEdit;

		private Label vatCodeLabel;

		private DbTextEdit vatCodeTextEdit;

		private Label companyLabel;

		private DbTextEdit companyTextEdit;

		private Label noteLabel;

		private DbTextEdit noteTextEdit;

		private Label phoneLabel;

		private DbTextEdit phoneTextEdit;

		private Label floorLabel;

		private DbTextEdit floorTextEdit;

		private Label bellNameLabel;

		private DbTextEdit bellNameTextEdit;

		private Label stairLabel;

		private DbTextEdit stairTextEdit;

		private Label cityLabel;

		private DbTextEdit cityTextEdit;

		private Label internalLabel;

		private DbTextEdit internalTextEdit;

		private Label civicNumLabel;

		private DbTextEdit civicNumTextEdit;

		private Label addressLabel;

		private DbTextEdit addressTextEdit;

		private Label lblPayment;

		private DbComboBox cbPayments;

		private XtraTabPage promotionsTabPage;

		private Label lblDiscountPercent;

		private DbTextEdit txtDiscountPercent;

		private Label lblDiscountAmount;

		private DbTextEdit txtDiscountAmount;

		private Label lblPromotion;

		/// <summary>
		/// Filled from promotions but created hidden; the promotion shown to the user comes from
		/// txtPromotion.
		/// </summary>
		private DbComboBox cbPromotion;

		/// <summary>
		/// Shows the promotion's code and description looked up by
		/// dbController_AssignUnboundedControls, not a stored column.
		/// </summary>
		private DbTextEdit txtPromotion;

		private DbCheckEdit chkPrintInvoice;

		private DevExpress.XtraTreeList.TreeList tlArticles;

		private DevExpress.XtraTreeList.Columns.TreeListColumn colTreeID;

		private DevExpress.XtraTreeList.Columns.TreeListColumn colTreeArticleID;

		private DevExpress.XtraTreeList.Columns.TreeListColumn colTreeQuantity;

		private DevExpress.XtraTreeList.Columns.TreeListColumn colTreeUnitPrice;

		private DevExpress.XtraTreeList.Columns.TreeListColumn colTreeOrderItemLevel;

		private DevExpress.XtraTreeList.Columns.TreeListColumn colTreeArticleDescription;

        private DevExpress.Utils.ImageCollection imgsArticleLevels;

        private DbTextEdit txtBarcode;

        private Label lblBarcode;

        private DbTextEdit txtCouponCode;

        private Label lblCouponCode;

        public OrdersForm()
		{
			// Must run first, since it creates cbOrderState and tabControl, which the next steps
			// change.
			InitializeComponent();

            // The designer's fixed items are replaced with one item per OrderStatus value, with
            // translated text and the integer value stored in ORDER_STATE.
            cbOrderState.Properties.Items.Clear();

            foreach (OrderStatus status in Enum.GetValues(typeof(OrderStatus)))
            {
                cbOrderState.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.TrlEnum(status), (int)status, -1));
            }

            // Index 0 is the Order tab, the first page added, overriding the designer's selection
            // of the Delivery tab.
            tabControl.SelectedTabPageIndex = 0;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		private void dbController_ClearExtraControls()
		{
			// The date-to editor is unbound, so the controller cannot clear it by itself.
			this.edDateTo.DbValue = null;
		}

		/// <summary>
		/// Appends " AND ..." clauses to sql.AdditionalConditions, using the ao alias from the
		/// designer's search statement. For example, from D 08:00 and to D+2 23:59:59 give two
		/// clauses and no cap. From D 08:30 with no to date gives only the lower bound, because the
		/// start is not a midnight.
		/// </summary>
		private void dbController_CustomizeSearch(SqlParser sql)
		{
			DateTime deadline = this.edDateTo.DateTime;

			DateTime start = this.edDateFrom.DateTime;

			// A year of 1 means the editor holds no date, so no upper bound is added.
			if (deadline.Year > 1)
			{
				sql.AdditionalConditions = sql.AdditionalConditions + string.Format(" AND ao.delivery_date <= {0} ", SqlHelper.TO_DATE(deadline, false));
			}
			if (start.Year > 1)
			{
				sql.AdditionalConditions = sql.AdditionalConditions + string.Format(" AND ao.delivery_date >= {0} ", SqlHelper.TO_DATE(start, false));
				// Without an upper date, a midnight-only start date is capped at the next
				// midnight, so a single day can be searched; for example, a start of day D at
				// 00:00 gives D 00:00 to D+1 00:00, both ends included.
				if (start == start.Date && deadline.Year == 1)
				{
					sql.AdditionalConditions = sql.AdditionalConditions + string.Format(" AND ao.delivery_date <= {0} ", SqlHelper.TO_DATE(start.AddDays(1.0), false));
				}
			}
		}

		/// <summary>
		/// Only the first record of table is used, and it must carry the tables that
		/// dbController_LoadExtraRecordData attached under matching names.
		/// </summary>
		private void dbController_AssignUnboundedControls(DbDataTable table)
		{
			// The date-to editor has no DbController, so it is reset by hand on every record load.
			edDateTo.DbValue = null;

			// A null table or one with no records leaves the unbound controls as they were.
			if (table?.RecordCount > 0)
			{
				DbDataRecord orderRecord = table.GetRecord(0);

				if (orderRecord != null)
				{

                    // Table names here must match those stored in
                    // dbController_LoadExtraRecordData, or the lookup finds nothing and the fields
                    // are left unchanged.
                    DbDataTable addressAndInvoiceTable = orderRecord.GetTable("app_order_addressandinvoice");

                    if (addressAndInvoiceTable != null)
					{
						//indirizzo di consegna
						firstNameTextEdit.Text = addressAndInvoiceTable["CUSTOMER_FIRSTNAME"].ToString();
						lastNameTextEdit.Text = addressAndInvoiceTable["CUSTOMER_LASTNAME"].ToString();
						addressTextEdit.Text = addressAndInvoiceTable["CUSTOMER_ADDRESS"].ToString();
						civicNumTextEdit.Text = addressAndInvoiceTable["CUSTOMER_CIVIC"].ToString();
						bellNameTextEdit.Text = addressAndInvoiceTable["CUSTOMER_BELLNAME"].ToString();
						internalTextEdit.Text = addressAndInvoiceTable["CUSTOMER_INTERNAL"].ToString();
						cityTextEdit.Text = addressAndInvoiceTable["CUSTOMER_CITY"].ToString();
						stairTextEdit.Text = addressAndInvoiceTable["CUSTOMER_STAIR"].ToString();
						phoneTextEdit.Text = addressAndInvoiceTable["CUSTOMER_PHONE"].ToString();
						floorTextEdit.Text = addressAndInvoiceTable["CUSTOMER_FLOOR"].ToString();
						noteTextEdit.Text = addressAndInvoiceTable["CUSTOMER_NOTE"].ToString();

						//dati fiscali
						companyTextEdit.Text = addressAndInvoiceTable["COMPANY_NAME"].ToString();
						vatCodeTextEdit.Text = addressAndInvoiceTable["COMPANY_VATCODE"].ToString();
						companyAddressTextEdit.Text = addressAndInvoiceTable["COMPANY_ADDRESS"].ToString();
						companyCivicNumTextEdit.Text = addressAndInvoiceTable["COMPANY_CIVIC"].ToString();
						companyCityTextEdit.Text = addressAndInvoiceTable["COMPANY_CITY"].ToString();
						companyProvinceTextEdit.Text = addressAndInvoiceTable["COMPANY_PROVINCE"].ToString();
					}

                    // Promotions Table
                    DbDataTable promotionTable = orderRecord.GetTable("app_order_promotions");

                    if (promotionTable != null)
                    {
                        // Reset before the lookup so an unknown promotion code shows nothing
                        // instead of the previous order's text.
                        txtPromotion.Text = string.Empty;

                        // ExecuteScalar returns null when no promotion matches the code; the
                        // result is the code, a space and the description.
                        object promotion = Globals.Server.ExecuteScalar(Globals.DbAlias, $"select  concat(code, concat(' ', description)) as t  from promotions where code = {SqlHelper.Quote(promotionTable["promotion_code"].ToString())}");

                        if (promotion != null)
                        {
                            txtPromotion.Text = promotion.ToString();
                        }

                        // Discount values and codes come from the stored order promotion row, not
                        // from the promotions lookup above.
                        txtDiscountAmount.EditValue = SafeConvert.ToDecimal(promotionTable["discount_amount"]);
                        txtDiscountPercent.EditValue = SafeConvert.ToDecimal(promotionTable["discount_percent"]);
                        txtBarcode.Text = SafeConvert.ToString(promotionTable["barcode"]);
                        txtCouponCode.Text = SafeConvert.ToString(promotionTable["couponcode"]);

                    }

                    //Tabella degli articoli dell'ordine
                    tlArticles.DataSource = null;

                    // The inner join drops any order item whose article row is missing.
                    DataTable articlesTable = Globals.SelectDataTable($@"
                            SELECT aoi.id, aoi.article_id, aa.description as article_description, aoi.quantity, aoi.unit_price, aoi.parent_item_id, aoi.order_item_level 
                            FROM app_order_items aoi 
                            JOIN articles aa ON aoi.article_id = aa.id 
                            WHERE order_id = {orderRecord.ID} ");

					// A null table makes this comparison false, so the tree stays empty.
					if (articlesTable?.Rows.Count > 0)
					{					
						// Unlike the attached app_order_items table, this query keeps
						// parent_item_id without nvl, so top-level rows have a null parent here;
						// its column names match the designer's FieldName and ParentFieldName
						// settings.
						tlArticles.DataSource = articlesTable;
					}
				}
			}
		}

		/// <summary>
		/// Only values chosen through the popup pass through here; for example, picking day D
		/// yields D 23:59:59, while D 14:30 is kept as is.
		/// </summary>
		private void edDateTo_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
		{
			if (!(e.Value is DBNull) && e.Value != null)
			{
				DateTime value = Convert.ToDateTime(e.Value);
				if (value == value.Date)
				{
					// A date picked with no time is pushed to 23:59:59 so the inclusive upper
					// bound in the search covers that whole day.
					value = value.AddHours(23);
					value = value.AddMinutes(59);
					value = value.AddSeconds(59);
				}
				// Writing back into e.Value makes the editor take the adjusted time.
				e.Value = value;
			}
		}

		/// <summary>
		/// The order ID is put straight into each query's text, and all three tables are attached
		/// only after every query has run.
		/// </summary>
		private void dbController_LoadExtraRecordData(DbDataRecord record)
		{
			// Each related table is loaded under a fixed name and kept on the record, where
			// dbController_AssignUnboundedControls reads it back.
			DbDataTable addressAndInvoiceTable = Globals.SelectTable("app_order_addressandinvoice", $"select * from app_order_addressandinvoice where order_id = {record["ID"]}");
			DbDataTable promotionsTable = Globals.SelectTable("app_order_promotions", $"select * from app_order_promotions where order_id = {record["ID"]}");
			// Top-level items have no parent, so nvl makes each one its own parent in this table.
			DbDataTable articlesTable = Globals.SelectTable("app_order_items", $"SELECT id, article_id, quantity, unit_price, nvl(parent_item_id, id) parent_item_id, order_item_level FROM app_order_items where order_id = {record["ID"]}");		 
			// The names given to Globals.SelectTable above are the keys that GetTable uses later.
			record.AddOrReplaceTable(addressAndInvoiceTable);
			record.AddOrReplaceTable(promotionsTable);
			record.AddOrReplaceTable(articlesTable);			
		}

		/// <summary>
		/// Runs per cell. A leaf child gets an azure background in italics; a top-level parent is
		/// bold on the default background; a child that has children is azure and bold.
		/// </summary>
		private void tlArticles_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
		{
			// SUB-ITEMS
			if (e.Node.ParentNode != null)
			{
				e.Appearance.BackColor = System.Drawing.Color.Azure;
				if (italicFont == null)
				{
					// Derived from the first styled cell's font, so later font changes on the tree
					// list are not picked up.
					italicFont = new Font(e.Appearance.Font, FontStyle.Italic);
				}
				e.Appearance.Font = italicFont;
			}
			// ITEMS WITH SUB-ITEMS
			if (e.Node.HasChildren == true)
			{
				// A bold font built from the current one replaces the italic, so an item that is
				// both a child and a parent shows bold only.
				if (boldFont == null)
				{
					boldFont = new Font(e.Appearance.Font, FontStyle.Bold);
				}
				e.Appearance.Font = boldFont;
			}
		}

		/// <summary>
		/// Uses only the node's position, so every child gets the same image whatever its
		/// ORDER_ITEM_LEVEL.
		/// </summary>
		private void tlArticles_GetStateImage(object sender, DevExpress.XtraTreeList.GetStateImageEventArgs e)
		{
			if (e.Node.ParentNode != null)
			{
				// Index 1 of imgsArticleLevels marks child items; index 0 marks top-level items.
				e.NodeImageIndex = 1;
			}
			else
			{
				e.NodeImageIndex = 0;
			}
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Also disposes imgsArticleLevels, which InitializeComponent creates inside this
                // container.
                components.Dispose();
            }
            if (disposing)
            {
                // The cached fonts belong to this form rather than to any control, so they are
                // released here.
                italicFont?.Dispose();
                boldFont?.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Configures dbController for APP_ORDERS, with a search statement joining shops and
        /// customers to app_orders as ao, and wires the four handlers above to its events. The tabs
        /// are added as Order, Delivery, Promotions. edDateTo and every editor on the Delivery and
        /// Promotions tabs get a null DbController. The tree list takes its parent links from
        /// PARENT_ITEM_ID, and toolbar insert is turned off.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrdersForm));
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.deliveryTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.companyProvLabel = new System.Windows.Forms.Label();
            this.companyProvinceTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.companyCityLabel = new System.Windows.Forms.Label();
            this.companyCityTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.companyCivicNumLabel = new System.Windows.Forms.Label();
            this.companyCivicNumTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.companyAddressLabel = new System.Windows.Forms.Label();
            this.companyAddressTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.vatCodeLabel = new System.Windows.Forms.Label();
            this.vatCodeTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.companyLabel = new System.Windows.Forms.Label();
            this.companyTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.noteLabel = new System.Windows.Forms.Label();
            this.noteTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.phoneLabel = new System.Windows.Forms.Label();
            this.phoneTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.floorLabel = new System.Windows.Forms.Label();
            this.floorTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.bellNameLabel = new System.Windows.Forms.Label();
            this.bellNameTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.stairLabel = new System.Windows.Forms.Label();
            this.stairTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.cityLabel = new System.Windows.Forms.Label();
            this.cityTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.internalLabel = new System.Windows.Forms.Label();
            this.internalTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.civicNumLabel = new System.Windows.Forms.Label();
            this.civicNumTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.addressLabel = new System.Windows.Forms.Label();
            this.addressTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lastNameLabel = new System.Windows.Forms.Label();
            this.lastNameTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.firstNameLabel = new System.Windows.Forms.Label();
            this.firstNameTextEdit = new QUAVORIX.Admin.Components.DbTextEdit();
            this.orderTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.tlArticles = new DevExpress.XtraTreeList.TreeList();
            this.colTreeID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colTreeArticleID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colTreeArticleDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colTreeQuantity = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colTreeUnitPrice = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colTreeOrderItemLevel = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imgsArticleLevels = new DevExpress.Utils.ImageCollection(this.components);
            this.chkPrintInvoice = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblPayment = new System.Windows.Forms.Label();
            this.cbPayments = new QUAVORIX.Admin.Components.DbComboBox();
            this.tbVerificationCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblVerificationCode = new System.Windows.Forms.Label();
            this.tbOrderID = new QUAVORIX.Admin.Components.DbTextEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.lblOrderID = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.edTotalAmount = new QUAVORIX.Admin.Components.DbTextEdit();
            this.label10 = new System.Windows.Forms.Label();
            this.edCreationDate = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edPaymentDate = new QUAVORIX.Admin.Components.DbDateEdit();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tbPaymentID = new QUAVORIX.Admin.Components.DbTextEdit();
            this.cePaid = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.label7 = new System.Windows.Forms.Label();
            this.cbOrderState = new QUAVORIX.Admin.Components.DbComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbTable = new QUAVORIX.Admin.Components.DbTextEdit();
            this.tbHall = new QUAVORIX.Admin.Components.DbTextEdit();
            this.cbCustomer = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.cbShop = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.promotionsTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.txtPromotion = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDiscountAmount = new System.Windows.Forms.Label();
            this.lblDiscountPercent = new System.Windows.Forms.Label();
            this.txtDiscountPercent = new QUAVORIX.Admin.Components.DbTextEdit();
            this.txtDiscountAmount = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblPromotion = new System.Windows.Forms.Label();
            this.cbPromotion = new QUAVORIX.Admin.Components.DbComboBox();
            this.txtCouponCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCouponCode = new System.Windows.Forms.Label();
            this.txtBarcode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblBarcode = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.deliveryTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.companyProvinceTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyCityTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyCivicNumTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyAddressTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vatCodeTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.noteTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.phoneTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.floorTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bellNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stairTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cityTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.internalTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.civicNumTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstNameTextEdit.Properties)).BeginInit();
            this.orderTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlArticles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgsArticleLevels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintInvoice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPayments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbVerificationCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOrderID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTotalAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCreationDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCreationDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPaymentDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPaymentDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPaymentID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePaid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOrderState.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbHall.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShop.Properties)).BeginInit();
            this.promotionsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPromotion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDiscountPercent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDiscountAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPromotion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCouponCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBarcode.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(687, 561);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "APP_ORDERS";
            this.dbController.SearchColumnNames = new string[] {
        "Delivery Date",
        "Shop",
        "Customer",
        "Hall",
        "Table"};
            this.dbController.SearchStatement = new string[] {
        "select ao.id, ao.delivery_date, shops.description shop_description,",
        "c.description customer_description,",
        "ao.hall_num, ao.table_num",
        "from shops, ",
        "customers c,",
        "app_orders ao",
        "where shops.id = ao.shop_id",
        "and ao.customer_id=c.id",
        "order by ao.delivery_date"};
            this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_LoadExtraRecordData);
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            this.dbController.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.dbController_CustomizeSearch);
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(0, 5);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.deliveryTabPage;
            this.tabControl.Size = new System.Drawing.Size(682, 556);
            this.tabControl.TabIndex = 63;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.orderTabPage,
            this.deliveryTabPage,
            this.promotionsTabPage});
            // 
            // deliveryTabPage
            // 
            this.deliveryTabPage.Controls.Add(this.companyProvLabel);
            this.deliveryTabPage.Controls.Add(this.companyProvinceTextEdit);
            this.deliveryTabPage.Controls.Add(this.companyCityLabel);
            this.deliveryTabPage.Controls.Add(this.companyCityTextEdit);
            this.deliveryTabPage.Controls.Add(this.companyCivicNumLabel);
            this.deliveryTabPage.Controls.Add(this.companyCivicNumTextEdit);
            this.deliveryTabPage.Controls.Add(this.companyAddressLabel);
            this.deliveryTabPage.Controls.Add(this.companyAddressTextEdit);
            this.deliveryTabPage.Controls.Add(this.vatCodeLabel);
            this.deliveryTabPage.Controls.Add(this.vatCodeTextEdit);
            this.deliveryTabPage.Controls.Add(this.companyLabel);
            this.deliveryTabPage.Controls.Add(this.companyTextEdit);
            this.deliveryTabPage.Controls.Add(this.noteLabel);
            this.deliveryTabPage.Controls.Add(this.noteTextEdit);
            this.deliveryTabPage.Controls.Add(this.phoneLabel);
            this.deliveryTabPage.Controls.Add(this.phoneTextEdit);
            this.deliveryTabPage.Controls.Add(this.floorLabel);
            this.deliveryTabPage.Controls.Add(this.floorTextEdit);
            this.deliveryTabPage.Controls.Add(this.bellNameLabel);
            this.deliveryTabPage.Controls.Add(this.bellNameTextEdit);
            this.deliveryTabPage.Controls.Add(this.stairLabel);
            this.deliveryTabPage.Controls.Add(this.stairTextEdit);
            this.deliveryTabPage.Controls.Add(this.cityLabel);
            this.deliveryTabPage.Controls.Add(this.cityTextEdit);
            this.deliveryTabPage.Controls.Add(this.internalLabel);
            this.deliveryTabPage.Controls.Add(this.internalTextEdit);
            this.deliveryTabPage.Controls.Add(this.civicNumLabel);
            this.deliveryTabPage.Controls.Add(this.civicNumTextEdit);
            this.deliveryTabPage.Controls.Add(this.addressLabel);
            this.deliveryTabPage.Controls.Add(this.addressTextEdit);
            this.deliveryTabPage.Controls.Add(this.lastNameLabel);
            this.deliveryTabPage.Controls.Add(this.lastNameTextEdit);
            this.deliveryTabPage.Controls.Add(this.firstNameLabel);
            this.deliveryTabPage.Controls.Add(this.firstNameTextEdit);
            this.deliveryTabPage.Name = "deliveryTabPage";
            this.deliveryTabPage.Size = new System.Drawing.Size(676, 528);
            this.deliveryTabPage.Text = "Delivery";
            // 
            // companyProvLabel 
            // 
            this.companyProvLabel.AutoSize = true;
            this.companyProvLabel.Location = new System.Drawing.Point(553, 283);
            this.companyProvLabel.Name = "companyProvLabel";
            this.companyProvLabel.Size = new System.Drawing.Size(33, 13);
            this.companyProvLabel.TabIndex = 210;
            this.companyProvLabel.Text = "Prov.";
            // 
            // companyProvinceTextEdit
            // 
            this.companyProvinceTextEdit.DbController = null;
            this.companyProvinceTextEdit.DbFieldName = "";
            this.companyProvinceTextEdit.EditValue = "";
            this.companyProvinceTextEdit.Label = this.companyProvLabel;
            this.companyProvinceTextEdit.Location = new System.Drawing.Point(604, 280);
            this.companyProvinceTextEdit.Name = "companyProvinceTextEdit";
            this.companyProvinceTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.companyProvinceTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.companyProvinceTextEdit.Properties.MaxLength = 3;
            this.companyProvinceTextEdit.Size = new System.Drawing.Size(53, 20);
            this.companyProvinceTextEdit.TabIndex = 209;
            // 
            // companyCityLabel 
            // 
            this.companyCityLabel.AutoSize = true;
            this.companyCityLabel.Location = new System.Drawing.Point(2, 283);
            this.companyCityLabel.Name = "companyCityLabel";
            this.companyCityLabel.Size = new System.Drawing.Size(26, 13);
            this.companyCityLabel.TabIndex = 208;
            this.companyCityLabel.Text = "City";
            // 
            // companyCityTextEdit
            // 
            this.companyCityTextEdit.DbController = null;
            this.companyCityTextEdit.DbFieldName = "";
            this.companyCityTextEdit.EditValue = "";
            this.companyCityTextEdit.Location = new System.Drawing.Point(89, 281);
            this.companyCityTextEdit.Name = "companyCityTextEdit";
            this.companyCityTextEdit.Size = new System.Drawing.Size(458, 20);
            this.companyCityTextEdit.TabIndex = 211;
            // 
            // companyCivicNumLabel 
            // 
            this.companyCivicNumLabel.AutoSize = true;
            this.companyCivicNumLabel.Location = new System.Drawing.Point(577, 258);
            this.companyCivicNumLabel.Name = "companyCivicNumLabel";
            this.companyCivicNumLabel.Size = new System.Drawing.Size(17, 13);
            this.companyCivicNumLabel.TabIndex = 207;
            this.companyCivicNumLabel.Text = "n.";
            // 
            // companyCivicNumTextEdit
            // 
            this.companyCivicNumTextEdit.DbController = null;
            this.companyCivicNumTextEdit.DbFieldName = "";
            this.companyCivicNumTextEdit.EditValue = "";
            this.companyCivicNumTextEdit.Label = this.companyCivicNumLabel;
            this.companyCivicNumTextEdit.Location = new System.Drawing.Point(604, 255);
            this.companyCivicNumTextEdit.Name = "companyCivicNumTextEdit";
            this.companyCivicNumTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.companyCivicNumTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.companyCivicNumTextEdit.Properties.MaxLength = 40;
            this.companyCivicNumTextEdit.Size = new System.Drawing.Size(53, 20);
            this.companyCivicNumTextEdit.TabIndex = 206;
            // 
            // companyAddressLabel 
            // 
            this.companyAddressLabel.AutoSize = true;
            this.companyAddressLabel.Location = new System.Drawing.Point(2, 258);
            this.companyAddressLabel.Name = "companyAddressLabel";
            this.companyAddressLabel.Size = new System.Drawing.Size(46, 13);
            this.companyAddressLabel.TabIndex = 205;
            this.companyAddressLabel.Text = "Address";
            // 
            // companyAddressTextEdit
            // 
            this.companyAddressTextEdit.DbController = null;
            this.companyAddressTextEdit.DbFieldName = "";
            this.companyAddressTextEdit.EditValue = "";
            this.companyAddressTextEdit.Label = this.companyAddressLabel;
            this.companyAddressTextEdit.Location = new System.Drawing.Point(89, 255);
            this.companyAddressTextEdit.Name = "companyAddressTextEdit";
            this.companyAddressTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.companyAddressTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.companyAddressTextEdit.Properties.MaxLength = 200;
            this.companyAddressTextEdit.Size = new System.Drawing.Size(483, 20);
            this.companyAddressTextEdit.TabIndex = 204;
            // 
            // vatCodeLabel 
            // 
            this.vatCodeLabel.AutoSize = true;
            this.vatCodeLabel.Location = new System.Drawing.Point(512, 231);
            this.vatCodeLabel.Name = "vatCodeLabel";
            this.vatCodeLabel.Size = new System.Drawing.Size(49, 13);
            this.vatCodeLabel.TabIndex = 203;
            this.vatCodeLabel.Text = "Vat code";
            // 
            // vatCodeTextEdit
            // 
            this.vatCodeTextEdit.DbController = null;
            this.vatCodeTextEdit.DbFieldName = "";
            this.vatCodeTextEdit.EditValue = "";
            this.vatCodeTextEdit.Label = this.vatCodeLabel;
            this.vatCodeTextEdit.Location = new System.Drawing.Point(577, 228);
            this.vatCodeTextEdit.Name = "vatCodeTextEdit";
            this.vatCodeTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.vatCodeTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.vatCodeTextEdit.Properties.MaxLength = 11;
            this.vatCodeTextEdit.Size = new System.Drawing.Size(80, 20);
            this.vatCodeTextEdit.TabIndex = 202;
            // 
            // companyLabel 
            // 
            this.companyLabel.AutoSize = true;
            this.companyLabel.Location = new System.Drawing.Point(2, 231);
            this.companyLabel.Name = "companyLabel";
            this.companyLabel.Size = new System.Drawing.Size(81, 13);
            this.companyLabel.TabIndex = 201;
            this.companyLabel.Text = "Company name";
            // 
            // companyTextEdit
            // 
            this.companyTextEdit.DbController = null;
            this.companyTextEdit.DbFieldName = "";
            this.companyTextEdit.EditValue = "";
            this.companyTextEdit.Label = this.companyLabel;
            this.companyTextEdit.Location = new System.Drawing.Point(89, 228);
            this.companyTextEdit.Name = "companyTextEdit";
            this.companyTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.companyTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.companyTextEdit.Properties.MaxLength = 100;
            this.companyTextEdit.Size = new System.Drawing.Size(417, 20);
            this.companyTextEdit.TabIndex = 200;
            // 
            // noteLabel 
            // 
            this.noteLabel.AutoSize = true;
            this.noteLabel.Location = new System.Drawing.Point(9, 143);
            this.noteLabel.Name = "noteLabel";
            this.noteLabel.Size = new System.Drawing.Size(60, 13);
            this.noteLabel.TabIndex = 199;
            this.noteLabel.Text = "Annotation";
            // 
            // noteTextEdit
            // 
            this.noteTextEdit.DbController = null;
            this.noteTextEdit.DbFieldName = "";
            this.noteTextEdit.EditValue = "";
            this.noteTextEdit.Label = this.noteLabel;
            this.noteTextEdit.Location = new System.Drawing.Point(12, 164);
            this.noteTextEdit.Name = "noteTextEdit";
            this.noteTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.noteTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.noteTextEdit.Properties.MaxLength = 400;
            this.noteTextEdit.Size = new System.Drawing.Size(642, 20);
            this.noteTextEdit.TabIndex = 198;
            // 
            // phoneLabel 
            // 
            this.phoneLabel.AutoSize = true;
            this.phoneLabel.Location = new System.Drawing.Point(9, 118);
            this.phoneLabel.Name = "phoneLabel";
            this.phoneLabel.Size = new System.Drawing.Size(57, 13);
            this.phoneLabel.TabIndex = 197;
            this.phoneLabel.Text = "Telephone";
            // 
            // phoneTextEdit
            // 
            this.phoneTextEdit.DbController = null;
            this.phoneTextEdit.DbFieldName = "";
            this.phoneTextEdit.EditValue = "";
            this.phoneTextEdit.Label = this.phoneLabel;
            this.phoneTextEdit.Location = new System.Drawing.Point(72, 115);
            this.phoneTextEdit.Name = "phoneTextEdit";
            this.phoneTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.phoneTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.phoneTextEdit.Properties.MaxLength = 40;
            this.phoneTextEdit.Size = new System.Drawing.Size(457, 20);
            this.phoneTextEdit.TabIndex = 196;
            // 
            // floorLabel 
            // 
            this.floorLabel.AutoSize = true;
            this.floorLabel.Location = new System.Drawing.Point(535, 118);
            this.floorLabel.Name = "floorLabel";
            this.floorLabel.Size = new System.Drawing.Size(31, 13);
            this.floorLabel.TabIndex = 195;
            this.floorLabel.Text = "Floor";
            // 
            // floorTextEdit
            // 
            this.floorTextEdit.DbController = null;
            this.floorTextEdit.DbFieldName = "";
            this.floorTextEdit.EditValue = "";
            this.floorTextEdit.Label = this.floorLabel;
            this.floorTextEdit.Location = new System.Drawing.Point(588, 115);
            this.floorTextEdit.Name = "floorTextEdit";
            this.floorTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.floorTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.floorTextEdit.Properties.MaxLength = 40;
            this.floorTextEdit.Size = new System.Drawing.Size(66, 20);
            this.floorTextEdit.TabIndex = 194;
            // 
            // bellNameLabel 
            // 
            this.bellNameLabel.AutoSize = true;
            this.bellNameLabel.Location = new System.Drawing.Point(9, 69);
            this.bellNameLabel.Name = "bellNameLabel";
            this.bellNameLabel.Size = new System.Drawing.Size(52, 13);
            this.bellNameLabel.TabIndex = 193;
            this.bellNameLabel.Text = "Bell name";
            // 
            // bellNameTextEdit
            // 
            this.bellNameTextEdit.DbController = null;
            this.bellNameTextEdit.DbFieldName = "";
            this.bellNameTextEdit.EditValue = "";
            this.bellNameTextEdit.Label = this.bellNameLabel;
            this.bellNameTextEdit.Location = new System.Drawing.Point(72, 66);
            this.bellNameTextEdit.Name = "bellNameTextEdit";
            this.bellNameTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.bellNameTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.bellNameTextEdit.Properties.MaxLength = 100;
            this.bellNameTextEdit.Size = new System.Drawing.Size(457, 20);
            this.bellNameTextEdit.TabIndex = 192;
            // 
            // stairLabel 
            // 
            this.stairLabel.AutoSize = true;
            this.stairLabel.Location = new System.Drawing.Point(535, 94);
            this.stairLabel.Name = "stairLabel";
            this.stairLabel.Size = new System.Drawing.Size(29, 13);
            this.stairLabel.TabIndex = 191;
            this.stairLabel.Text = "Stair";
            // 
            // stairTextEdit
            // 
            this.stairTextEdit.DbController = null;
            this.stairTextEdit.DbFieldName = "";
            this.stairTextEdit.EditValue = "";
            this.stairTextEdit.Label = this.stairLabel;
            this.stairTextEdit.Location = new System.Drawing.Point(588, 91);
            this.stairTextEdit.Name = "stairTextEdit";
            this.stairTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.stairTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.stairTextEdit.Properties.MaxLength = 40;
            this.stairTextEdit.Size = new System.Drawing.Size(66, 20);
            this.stairTextEdit.TabIndex = 190;
            // 
            // cityLabel 
            // 
            this.cityLabel.AutoSize = true;
            this.cityLabel.Location = new System.Drawing.Point(9, 94);
            this.cityLabel.Name = "cityLabel";
            this.cityLabel.Size = new System.Drawing.Size(26, 13);
            this.cityLabel.TabIndex = 189;
            this.cityLabel.Text = "City";
            // 
            // cityTextEdit
            // 
            this.cityTextEdit.DbController = null;
            this.cityTextEdit.DbFieldName = "";
            this.cityTextEdit.EditValue = "";
            this.cityTextEdit.Label = this.cityLabel;
            this.cityTextEdit.Location = new System.Drawing.Point(72, 91);
            this.cityTextEdit.Name = "cityTextEdit";
            this.cityTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.cityTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.cityTextEdit.Properties.MaxLength = 100;
            this.cityTextEdit.Size = new System.Drawing.Size(457, 20);
            this.cityTextEdit.TabIndex = 188;
            // 
            // internalLabel 
            // 
            this.internalLabel.AutoSize = true;
            this.internalLabel.Location = new System.Drawing.Point(535, 69);
            this.internalLabel.Name = "internalLabel";
            this.internalLabel.Size = new System.Drawing.Size(45, 13);
            this.internalLabel.TabIndex = 187;
            this.internalLabel.Text = "Internal";
            // 
            // internalTextEdit 
            // 
            this.internalTextEdit.DbController = null;
            this.internalTextEdit.DbFieldName = "";
            this.internalTextEdit.EditValue = "";
            this.internalTextEdit.Label = this.internalLabel;
            this.internalTextEdit.Location = new System.Drawing.Point(589, 66);
            this.internalTextEdit.Name = "internalTextEdit";
            this.internalTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.internalTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.internalTextEdit.Properties.MaxLength = 40;
            this.internalTextEdit.Size = new System.Drawing.Size(65, 20);
            this.internalTextEdit.TabIndex = 186;
            // 
            // civicNumLabel 
            // 
            this.civicNumLabel.AutoSize = true;
            this.civicNumLabel.Location = new System.Drawing.Point(561, 44);
            this.civicNumLabel.Name = "civicNumLabel";
            this.civicNumLabel.Size = new System.Drawing.Size(17, 13);
            this.civicNumLabel.TabIndex = 185;
            this.civicNumLabel.Text = "n.";
            // 
            // civicNumTextEdit 
            // 
            this.civicNumTextEdit.DbController = null;
            this.civicNumTextEdit.DbFieldName = "";
            this.civicNumTextEdit.EditValue = "";
            this.civicNumTextEdit.Label = this.civicNumLabel;
            this.civicNumTextEdit.Location = new System.Drawing.Point(588, 41);
            this.civicNumTextEdit.Name = "civicNumTextEdit";
            this.civicNumTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.civicNumTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.civicNumTextEdit.Properties.MaxLength = 40;
            this.civicNumTextEdit.Size = new System.Drawing.Size(66, 20);
            this.civicNumTextEdit.TabIndex = 184;
            // 
            // addressLabel 
            // 
            this.addressLabel.AutoSize = true;
            this.addressLabel.Location = new System.Drawing.Point(9, 44);
            this.addressLabel.Name = "addressLabel";
            this.addressLabel.Size = new System.Drawing.Size(46, 13);
            this.addressLabel.TabIndex = 183;
            this.addressLabel.Text = "Address";
            // 
            // addressTextEdit
            // 
            this.addressTextEdit.DbController = null;
            this.addressTextEdit.DbFieldName = "";
            this.addressTextEdit.EditValue = "";
            this.addressTextEdit.Label = this.addressLabel;
            this.addressTextEdit.Location = new System.Drawing.Point(72, 41);
            this.addressTextEdit.Name = "addressTextEdit";
            this.addressTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.addressTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.addressTextEdit.Properties.MaxLength = 200;
            this.addressTextEdit.Size = new System.Drawing.Size(483, 20);
            this.addressTextEdit.TabIndex = 182;
            // 
            // lastNameLabel 
            // 
            this.lastNameLabel.AutoSize = true;
            this.lastNameLabel.Location = new System.Drawing.Point(344, 18);
            this.lastNameLabel.Name = "lastNameLabel";
            this.lastNameLabel.Size = new System.Drawing.Size(56, 13);
            this.lastNameLabel.TabIndex = 181;
            this.lastNameLabel.Text = "Last name";
            // 
            // lastNameTextEdit
            // 
            this.lastNameTextEdit.DbController = null;
            this.lastNameTextEdit.DbFieldName = "";
            this.lastNameTextEdit.EditValue = "";
            this.lastNameTextEdit.Label = this.lastNameLabel;
            this.lastNameTextEdit.Location = new System.Drawing.Point(407, 15);
            this.lastNameTextEdit.Name = "lastNameTextEdit";
            this.lastNameTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.lastNameTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lastNameTextEdit.Properties.MaxLength = 40;
            this.lastNameTextEdit.Size = new System.Drawing.Size(247, 20);
            this.lastNameTextEdit.TabIndex = 180;
            // 
            // firstNameLabel 
            // 
            this.firstNameLabel.AutoSize = true;
            this.firstNameLabel.Location = new System.Drawing.Point(9, 18);
            this.firstNameLabel.Name = "firstNameLabel";
            this.firstNameLabel.Size = new System.Drawing.Size(57, 13);
            this.firstNameLabel.TabIndex = 179;
            this.firstNameLabel.Text = "First name";
            // 
            // firstNameTextEdit
            // 
            this.firstNameTextEdit.DbController = null;
            this.firstNameTextEdit.DbFieldName = "";
            this.firstNameTextEdit.EditValue = "";
            this.firstNameTextEdit.Label = this.firstNameLabel;
            this.firstNameTextEdit.Location = new System.Drawing.Point(72, 15);
            this.firstNameTextEdit.Name = "firstNameTextEdit";
            this.firstNameTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.firstNameTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.firstNameTextEdit.Properties.MaxLength = 40;
            this.firstNameTextEdit.Size = new System.Drawing.Size(247, 20);
            this.firstNameTextEdit.TabIndex = 178;
            // 
            // orderTabPage
            // 
            this.orderTabPage.Controls.Add(this.tlArticles);
            this.orderTabPage.Controls.Add(this.chkPrintInvoice);
            this.orderTabPage.Controls.Add(this.lblPayment);
            this.orderTabPage.Controls.Add(this.cbPayments);
            this.orderTabPage.Controls.Add(this.tbVerificationCode);
            this.orderTabPage.Controls.Add(this.lblVerificationCode);
            this.orderTabPage.Controls.Add(this.tbOrderID);
            this.orderTabPage.Controls.Add(this.lblOrderID);
            this.orderTabPage.Controls.Add(this.label11);
            this.orderTabPage.Controls.Add(this.edTotalAmount);
            this.orderTabPage.Controls.Add(this.label10);
            this.orderTabPage.Controls.Add(this.edCreationDate);
            this.orderTabPage.Controls.Add(this.edPaymentDate);
            this.orderTabPage.Controls.Add(this.label9);
            this.orderTabPage.Controls.Add(this.label8);
            this.orderTabPage.Controls.Add(this.tbPaymentID);
            this.orderTabPage.Controls.Add(this.cePaid);
            this.orderTabPage.Controls.Add(this.label7);
            this.orderTabPage.Controls.Add(this.cbOrderState);
            this.orderTabPage.Controls.Add(this.label6);
            this.orderTabPage.Controls.Add(this.tbTable);
            this.orderTabPage.Controls.Add(this.label5);
            this.orderTabPage.Controls.Add(this.tbHall);
            this.orderTabPage.Controls.Add(this.cbCustomer);
            this.orderTabPage.Controls.Add(this.label4);
            this.orderTabPage.Controls.Add(this.label3);
            this.orderTabPage.Controls.Add(this.edDateTo);
            this.orderTabPage.Controls.Add(this.label2);
            this.orderTabPage.Controls.Add(this.edDateFrom);
            this.orderTabPage.Controls.Add(this.label1);
            this.orderTabPage.Controls.Add(this.cbShop);
            this.orderTabPage.Name = "orderTabPage";
            this.orderTabPage.Size = new System.Drawing.Size(676, 528);
            this.orderTabPage.Text = "Order";
            // 
            // tlArticles 
            // 
            this.tlArticles.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colTreeID,
            this.colTreeArticleID,
            this.colTreeArticleDescription,
            this.colTreeQuantity,
            this.colTreeUnitPrice,
            this.colTreeOrderItemLevel});
            this.tlArticles.CustomizationFormBounds = new System.Drawing.Rectangle(719, 539, 210, 172);
            this.tlArticles.Location = new System.Drawing.Point(27, 333);
            this.tlArticles.Name = "tlArticles";
            this.tlArticles.OptionsBehavior.AutoPopulateColumns = false;
            this.tlArticles.ParentFieldName = "PARENT_ITEM_ID";
            this.tlArticles.Size = new System.Drawing.Size(622, 158);
            this.tlArticles.StateImageList = this.imgsArticleLevels;
            this.tlArticles.TabIndex = 95;
            this.tlArticles.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.tlArticles_GetStateImage);
            this.tlArticles.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.tlArticles_NodeCellStyle);
            // 
            // colTreeID 
            // 
            this.colTreeID.Caption = "ID";
            this.colTreeID.FieldName = "ID";
            this.colTreeID.Name = "colTreeID";
            // 
            // colTreeArticleID 
            // 
            this.colTreeArticleID.Caption = "Article ID";
            this.colTreeArticleID.FieldName = "ARTICLE_ID";
            this.colTreeArticleID.Name = "colTreeArticleID";
            // 
            // colTreeArticleDescription 
            // 
            this.colTreeArticleDescription.Caption = "Article";
            this.colTreeArticleDescription.FieldName = "ARTICLE_DESCRIPTION";
            this.colTreeArticleDescription.MinWidth = 34;
            this.colTreeArticleDescription.Name = "colTreeArticleDescription";
            this.colTreeArticleDescription.OptionsColumn.AllowEdit = false;
            this.colTreeArticleDescription.OptionsColumn.AllowMove = false;
            this.colTreeArticleDescription.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colTreeArticleDescription.OptionsColumn.AllowSize = false;
            this.colTreeArticleDescription.OptionsColumn.FixedWidth = true;
            this.colTreeArticleDescription.OptionsColumn.ReadOnly = true;
            this.colTreeArticleDescription.Visible = true;
            this.colTreeArticleDescription.VisibleIndex = 0;
            this.colTreeArticleDescription.Width = 150;
            // 
            // colTreeQuantity 
            // 
            this.colTreeQuantity.Caption = "Quantity";
            this.colTreeQuantity.FieldName = "QUANTITY";
            this.colTreeQuantity.Name = "colTreeQuantity";
            this.colTreeQuantity.OptionsColumn.AllowEdit = false;
            this.colTreeQuantity.OptionsColumn.AllowMove = false;
            this.colTreeQuantity.OptionsColumn.AllowSize = false;
            this.colTreeQuantity.OptionsColumn.AllowSort = false;
            this.colTreeQuantity.OptionsColumn.FixedWidth = true;
            this.colTreeQuantity.OptionsColumn.ReadOnly = true;
            this.colTreeQuantity.Visible = true;
            this.colTreeQuantity.VisibleIndex = 1;
            this.colTreeQuantity.Width = 50;
            // 
            // colTreeUnitPrice 
            // 
            this.colTreeUnitPrice.Caption = "Unit Price";
            this.colTreeUnitPrice.FieldName = "UNIT_PRICE";
            this.colTreeUnitPrice.Name = "colTreeUnitPrice";
            this.colTreeUnitPrice.OptionsColumn.AllowEdit = false;
            this.colTreeUnitPrice.OptionsColumn.AllowMove = false;
            this.colTreeUnitPrice.OptionsColumn.AllowSize = false;
            this.colTreeUnitPrice.OptionsColumn.AllowSort = false;
            this.colTreeUnitPrice.OptionsColumn.FixedWidth = true;
            this.colTreeUnitPrice.OptionsColumn.ReadOnly = true;
            this.colTreeUnitPrice.Visible = true;
            this.colTreeUnitPrice.VisibleIndex = 2;
            this.colTreeUnitPrice.Width = 50;
            // 
            // colTreeOrderItemLevel 
            // 
            this.colTreeOrderItemLevel.Caption = "Level";
            this.colTreeOrderItemLevel.FieldName = "ORDER_ITEM_LEVEL";
            this.colTreeOrderItemLevel.Name = "colTreeOrderItemLevel";
            // 
            // chkPrintInvoice
            // 
            this.chkPrintInvoice.DbController = this.dbController;
            this.chkPrintInvoice.DbFieldName = "PRINT_INVOICE";
            this.chkPrintInvoice.Location = new System.Drawing.Point(54, 12);
            this.chkPrintInvoice.Name = "chkPrintInvoice";
            this.chkPrintInvoice.Properties.Caption = "Print Invoice";
            this.chkPrintInvoice.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.chkPrintInvoice.Size = new System.Drawing.Size(168, 19);
            this.chkPrintInvoice.TabIndex = 93;
            // 
            // lblPayment
            // 
            this.lblPayment.AutoSize = true;
            this.lblPayment.Location = new System.Drawing.Point(54, 296);
            this.lblPayment.Name = "lblPayment";
            this.lblPayment.Size = new System.Drawing.Size(49, 13);
            this.lblPayment.TabIndex = 92;
            this.lblPayment.Text = "Payment";
            // 
            // cbPayments
            // 
            this.cbPayments.ComboFillSql = new string[] {
        "SELECT ",
        "code,",
        "description",
        "FROM payments"
};
            this.cbPayments.DbController = this.dbController;
            this.cbPayments.DbFieldName = "PAYMENT_CODE";
            this.cbPayments.Label = this.lblPayment;
            this.cbPayments.Location = new System.Drawing.Point(165, 293);
            this.cbPayments.Name = "cbPayments";
            this.cbPayments.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPayments.Properties.PopupSizeable = true;
            this.cbPayments.Size = new System.Drawing.Size(410, 20);
            this.cbPayments.TabIndex = 91;
            // 
            // tbVerificationCode
            // 
            this.tbVerificationCode.DbController = this.dbController;
            this.tbVerificationCode.DbFieldName = "VERIFICATION_CODE";
            this.tbVerificationCode.Label = this.lblVerificationCode;
            this.tbVerificationCode.Location = new System.Drawing.Point(372, 48);
            this.tbVerificationCode.Name = "tbVerificationCode";
            this.tbVerificationCode.Properties.Appearance.Options.UseTextOptions = true;
            this.tbVerificationCode.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.tbVerificationCode.Properties.ReadOnly = true;
            this.tbVerificationCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.tbVerificationCode.Size = new System.Drawing.Size(88, 20);
            this.tbVerificationCode.TabIndex = 90;
            // 
            // lblVerificationCode
            // 
            this.lblVerificationCode.AutoSize = true;
            this.lblVerificationCode.Location = new System.Drawing.Point(278, 55);
            this.lblVerificationCode.Name = "lblVerificationCode";
            this.lblVerificationCode.Size = new System.Drawing.Size(88, 13);
            this.lblVerificationCode.TabIndex = 89;
            this.lblVerificationCode.Text = "Verification Code";
            // 
            // tbOrderID
            // 
            this.tbOrderID.DbController = this.dbController;
            this.tbOrderID.DbFieldName = "ID";
            this.tbOrderID.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.tbOrderID.Label = this.label5;
            this.tbOrderID.Location = new System.Drawing.Point(165, 52);
            this.tbOrderID.Name = "tbOrderID";
            this.tbOrderID.Properties.Appearance.Options.UseTextOptions = true;
            this.tbOrderID.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tbOrderID.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbOrderID.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbOrderID.Properties.ReadOnly = true;
            this.tbOrderID.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.tbOrderID.Size = new System.Drawing.Size(88, 20);
            this.tbOrderID.TabIndex = 88;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(51, 185);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(24, 13);
            this.label5.TabIndex = 72;
            this.label5.Text = "Hall";
            // 
            // lblOrderID
            // 
            this.lblOrderID.AutoSize = true;
            this.lblOrderID.Location = new System.Drawing.Point(51, 55);
            this.lblOrderID.Name = "lblOrderID";
            this.lblOrderID.Size = new System.Drawing.Size(49, 13);
            this.lblOrderID.TabIndex = 87;
            this.lblOrderID.Text = "Order ID";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(340, 269);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(71, 13);
            this.label11.TabIndex = 85;
            this.label11.Text = "Total Amount";
            // 
            // edTotalAmount
            // 
            this.edTotalAmount.DbController = this.dbController;
            this.edTotalAmount.DbFieldName = "TOTAL_AMOUNT";
            this.edTotalAmount.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Float;
            this.edTotalAmount.Label = this.label11;
            this.edTotalAmount.Location = new System.Drawing.Point(445, 266);
            this.edTotalAmount.Name = "edTotalAmount";
            this.edTotalAmount.Properties.Appearance.Options.UseTextOptions = true;
            this.edTotalAmount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edTotalAmount.Properties.DisplayFormat.FormatString = "N";
            this.edTotalAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTotalAmount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTotalAmount.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edTotalAmount.Size = new System.Drawing.Size(130, 20);
            this.edTotalAmount.TabIndex = 84;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(340, 107);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(74, 13);
            this.label10.TabIndex = 83;
            this.label10.Text = "Creation Date";
            // 
            // edCreationDate
            // 
            this.edCreationDate.DbController = this.dbController;
            this.edCreationDate.DbFieldName = "CREATION_DATE";
            this.edCreationDate.DbValue = ((object)(resources.GetObject("edCreationDate.DbValue")));
            this.edCreationDate.EditValue = null;
            this.edCreationDate.Label = this.label10;
            this.edCreationDate.Location = new System.Drawing.Point(445, 104);
            this.edCreationDate.Name = "edCreationDate";
            this.edCreationDate.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.edCreationDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edCreationDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edCreationDate.Properties.DisplayFormat.FormatString = "G";
            this.edCreationDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edCreationDate.Properties.EditFormat.FormatString = "G";
            this.edCreationDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edCreationDate.Properties.Mask.BeepOnError = true;
            this.edCreationDate.Properties.Mask.EditMask = "G";
            this.edCreationDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edCreationDate.Properties.NullDate = "";
            this.edCreationDate.Size = new System.Drawing.Size(130, 20);
            this.edCreationDate.TabIndex = 82;
            // 
            // edPaymentDate
            // 
            this.edPaymentDate.DbController = this.dbController;
            this.edPaymentDate.DbFieldName = "PAYMENT_DATE";
            this.edPaymentDate.DbValue = ((object)(resources.GetObject("edPaymentDate.DbValue")));
            this.edPaymentDate.EditValue = null;
            this.edPaymentDate.Label = this.label9;
            this.edPaymentDate.Location = new System.Drawing.Point(445, 240);
            this.edPaymentDate.Name = "edPaymentDate";
            this.edPaymentDate.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.edPaymentDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edPaymentDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edPaymentDate.Properties.DisplayFormat.FormatString = "G";
            this.edPaymentDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edPaymentDate.Properties.EditFormat.FormatString = "G";
            this.edPaymentDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edPaymentDate.Properties.Mask.BeepOnError = true;
            this.edPaymentDate.Properties.Mask.EditMask = "G";
            this.edPaymentDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edPaymentDate.Properties.NullDate = "";
            this.edPaymentDate.Size = new System.Drawing.Size(130, 20);
            this.edPaymentDate.TabIndex = 81;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(340, 243);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(75, 13);
            this.label9.TabIndex = 80;
            this.label9.Text = "Payment Date";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(51, 269);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(63, 13);
            this.label8.TabIndex = 79;
            this.label8.Text = "Payment ID";
            // 
            // tbPaymentID
            // 
            this.tbPaymentID.DbController = this.dbController;
            this.tbPaymentID.DbFieldName = "PAYMENT_TRANSACTION_ID";
            this.tbPaymentID.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.tbPaymentID.Label = this.label8;
            this.tbPaymentID.Location = new System.Drawing.Point(165, 266);
            this.tbPaymentID.Name = "tbPaymentID";
            this.tbPaymentID.Properties.Appearance.Options.UseTextOptions = true;
            this.tbPaymentID.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tbPaymentID.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbPaymentID.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbPaymentID.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.tbPaymentID.Size = new System.Drawing.Size(162, 20);
            this.tbPaymentID.TabIndex = 78;
            // 
            // cePaid
            // 
            this.cePaid.DbController = this.dbController;
            this.cePaid.DbFieldName = "ORDER_IS_PAID";
            this.cePaid.Location = new System.Drawing.Point(52, 241);
            this.cePaid.Name = "cePaid";
            this.cePaid.Properties.Caption = "Order already paid";
            this.cePaid.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cePaid.Size = new System.Drawing.Size(168, 19);
            this.cePaid.TabIndex = 77;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(51, 211);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(63, 13);
            this.label7.TabIndex = 76;
            this.label7.Text = "Order state";
            // 
            // cbOrderState
            // 
            this.cbOrderState.ComboFillSql = null;
            this.cbOrderState.DbController = this.dbController;
            this.cbOrderState.DbFieldName = "ORDER_STATE";
            this.cbOrderState.Label = this.label7;
            this.cbOrderState.Location = new System.Drawing.Point(165, 208);
            this.cbOrderState.Name = "cbOrderState";
            this.cbOrderState.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOrderState.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Not complete", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Confirmed", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("In preparation", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Ready to be delivered", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Delivered", 4, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("To Confirm", 5, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Canceled", 6, -1)});
            this.cbOrderState.Properties.PopupSizeable = true;
            this.cbOrderState.Size = new System.Drawing.Size(410, 20);
            this.cbOrderState.TabIndex = 75;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(313, 185);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 13);
            this.label6.TabIndex = 74;
            this.label6.Text = "Table";
            // 
            // tbTable
            // 
            this.tbTable.DbController = this.dbController;
            this.tbTable.DbFieldName = "TABLE_NUM";
            this.tbTable.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.tbTable.Label = this.label6;
            this.tbTable.Location = new System.Drawing.Point(372, 182);
            this.tbTable.Name = "tbTable";
            this.tbTable.Properties.Appearance.Options.UseTextOptions = true;
            this.tbTable.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tbTable.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbTable.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbTable.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.tbTable.Size = new System.Drawing.Size(100, 20);
            this.tbTable.TabIndex = 73;
            // 
            // tbHall
            // 
            this.tbHall.DbController = this.dbController;
            this.tbHall.DbFieldName = "HALL_NUM";
            this.tbHall.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.tbHall.Label = this.label5;
            this.tbHall.Location = new System.Drawing.Point(165, 182);
            this.tbHall.Name = "tbHall";
            this.tbHall.Properties.Appearance.Options.UseTextOptions = true;
            this.tbHall.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tbHall.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbHall.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbHall.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.tbHall.Size = new System.Drawing.Size(88, 20);
            this.tbHall.TabIndex = 71;
            // 
            // cbCustomer
            // 
            this.cbCustomer.ComboFillSql = new string[] {
        "select id, code, description",
        "from customers",
        "order by code"};
            this.cbCustomer.DbController = this.dbController;
            this.cbCustomer.DbFieldName = "CUSTOMER_ID";
            this.cbCustomer.EditWidth = 80;
            this.cbCustomer.Label = this.label4;
            this.cbCustomer.Location = new System.Drawing.Point(165, 156);
            this.cbCustomer.Name = "cbCustomer";
            this.cbCustomer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCustomer.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbCustomer.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbCustomer.Size = new System.Drawing.Size(410, 20);
            this.cbCustomer.TabIndex = 70;
            this.cbCustomer.ToOpenFormName = null;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(51, 159);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 13);
            this.label4.TabIndex = 69;
            this.label4.Text = "Customer";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(51, 133);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 68;
            this.label3.Text = "Date to";
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = "";
            this.edDateTo.DbValue = ((object)(resources.GetObject("edDateTo.DbValue")));
            this.edDateTo.EditValue = null;
            this.edDateTo.Label = this.label3;
            this.edDateTo.Location = new System.Drawing.Point(165, 130);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.DisplayFormat.FormatString = "G";
            this.edDateTo.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edDateTo.Properties.EditFormat.FormatString = "G";
            this.edDateTo.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.EditMask = "G";
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(118, 20);
            this.edDateTo.TabIndex = 67;
            this.edDateTo.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.edDateTo_CloseUp);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(51, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 13);
            this.label2.TabIndex = 66;
            this.label2.Text = "Order Delivery Date";
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = this.dbController;
            this.edDateFrom.DbFieldName = "DELIVERY_DATE";
            this.edDateFrom.DbValue = ((object)(resources.GetObject("edDateFrom.DbValue")));
            this.edDateFrom.EditValue = null;
            this.edDateFrom.Label = this.label2;
            this.edDateFrom.Location = new System.Drawing.Point(165, 104);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.DisplayFormat.FormatString = "G";
            this.edDateFrom.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edDateFrom.Properties.EditFormat.FormatString = "G";
            this.edDateFrom.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.EditMask = "G";
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(118, 20);
            this.edDateFrom.TabIndex = 65;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 81);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 13);
            this.label1.TabIndex = 63;
            this.label1.Text = "Shop";
            // 
            // cbShop
            // 
            this.cbShop.ComboFillSql = new string[] {
        "select id, code, description",
        "from shops",
        "where is_open=1",
        "order by code"};
            this.cbShop.DbController = this.dbController;
            this.cbShop.DbFieldName = "SHOP_ID";
            this.cbShop.EditWidth = 80;
            this.cbShop.Label = this.label1;
            this.cbShop.Location = new System.Drawing.Point(165, 78);
            this.cbShop.Name = "cbShop";
            this.cbShop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbShop.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbShop.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbShop.Size = new System.Drawing.Size(410, 20);
            this.cbShop.TabIndex = 64;
            this.cbShop.ToOpenFormName = null;
            // 
            // promotionsTabPage
            // 
            this.promotionsTabPage.Controls.Add(this.txtBarcode);
            this.promotionsTabPage.Controls.Add(this.lblBarcode);
            this.promotionsTabPage.Controls.Add(this.txtCouponCode);
            this.promotionsTabPage.Controls.Add(this.lblCouponCode);
            this.promotionsTabPage.Controls.Add(this.txtPromotion);
            this.promotionsTabPage.Controls.Add(this.lblDiscountPercent);
            this.promotionsTabPage.Controls.Add(this.txtDiscountPercent);
            this.promotionsTabPage.Controls.Add(this.lblDiscountAmount);
            this.promotionsTabPage.Controls.Add(this.txtDiscountAmount);
            this.promotionsTabPage.Controls.Add(this.lblPromotion);
            this.promotionsTabPage.Controls.Add(this.cbPromotion);
            this.promotionsTabPage.Margin = new System.Windows.Forms.Padding(2);
            this.promotionsTabPage.Name = "promotionsTabPage";
            this.promotionsTabPage.Size = new System.Drawing.Size(676, 528);
            this.promotionsTabPage.Text = "Promotions";
            // 
            // txtPromotion 
            // 
            this.txtPromotion.DbController = null;
            this.txtPromotion.DbFieldName = "";
            this.txtPromotion.Label = this.lblDiscountAmount;
            this.txtPromotion.Location = new System.Drawing.Point(115, 11);
            this.txtPromotion.Name = "txtPromotion";
            this.txtPromotion.Properties.Appearance.Options.UseTextOptions = true;
            this.txtPromotion.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.txtPromotion.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.txtPromotion.Size = new System.Drawing.Size(408, 20);
            this.txtPromotion.TabIndex = 99;
            // 
            // lblDiscountAmount 
            // 
            this.lblDiscountAmount.AutoSize = true;
            this.lblDiscountAmount.Location = new System.Drawing.Point(5, 40);
            this.lblDiscountAmount.Name = "lblDiscountAmount";
            this.lblDiscountAmount.Size = new System.Drawing.Size(87, 13);
            this.lblDiscountAmount.TabIndex = 96;
            this.lblDiscountAmount.Text = "Discount amount";
            // 
            // lblDiscountPercent 
            // 
            this.lblDiscountPercent.AutoSize = true;
            this.lblDiscountPercent.Location = new System.Drawing.Point(331, 42);
            this.lblDiscountPercent.Name = "lblDiscountPercent";
            this.lblDiscountPercent.Size = new System.Drawing.Size(88, 13);
            this.lblDiscountPercent.TabIndex = 98;
            this.lblDiscountPercent.Text = "Discount percent";
            // 
            // txtDiscountPercent
            // 
            this.txtDiscountPercent.DbController = null;
            this.txtDiscountPercent.DbFieldName = "";
            this.txtDiscountPercent.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Float;
            this.txtDiscountPercent.Label = this.lblDiscountPercent;
            this.txtDiscountPercent.Location = new System.Drawing.Point(423, 39);
            this.txtDiscountPercent.Name = "txtDiscountPercent";
            this.txtDiscountPercent.Properties.Appearance.Options.UseTextOptions = true;
            this.txtDiscountPercent.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtDiscountPercent.Properties.DisplayFormat.FormatString = "###,###,###,##0.00";
            this.txtDiscountPercent.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtDiscountPercent.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtDiscountPercent.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.txtDiscountPercent.Size = new System.Drawing.Size(100, 20);
            this.txtDiscountPercent.TabIndex = 97;
            // 
            // txtDiscountAmount
            // 
            this.txtDiscountAmount.DbController = null;
            this.txtDiscountAmount.DbFieldName = "";
            this.txtDiscountAmount.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Float;
            this.txtDiscountAmount.Label = this.lblDiscountAmount;
            this.txtDiscountAmount.Location = new System.Drawing.Point(115, 38);
            this.txtDiscountAmount.Name = "txtDiscountAmount";
            this.txtDiscountAmount.Properties.Appearance.Options.UseTextOptions = true;
            this.txtDiscountAmount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtDiscountAmount.Properties.DisplayFormat.FormatString = "###,###,###,##0.00";
            this.txtDiscountAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtDiscountAmount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtDiscountAmount.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.txtDiscountAmount.Size = new System.Drawing.Size(100, 20);
            this.txtDiscountAmount.TabIndex = 95;
            // 
            // lblPromotion
            // 
            this.lblPromotion.AutoSize = true;
            this.lblPromotion.Location = new System.Drawing.Point(5, 14);
            this.lblPromotion.Name = "lblPromotion";
            this.lblPromotion.Size = new System.Drawing.Size(55, 13);
            this.lblPromotion.TabIndex = 94;
            this.lblPromotion.Text = "Promotion";
            // 
            // cbPromotion
            // 
            this.cbPromotion.ComboFillSql = new string[] {
        "SELECT ",
        "code,",
        "description",
        "FROM promotions"};
            this.cbPromotion.DbController = null;
            this.cbPromotion.DbFieldName = "";
            this.cbPromotion.Label = this.lblPromotion;
            this.cbPromotion.Location = new System.Drawing.Point(113, 65);
            this.cbPromotion.Name = "cbPromotion";
            this.cbPromotion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPromotion.Properties.PopupSizeable = true;
            this.cbPromotion.Size = new System.Drawing.Size(410, 20);
            this.cbPromotion.TabIndex = 93;
            this.cbPromotion.Visible = false;
            // 
            // txtCouponCode
            // 
            this.txtCouponCode.DbController = null;
            this.txtCouponCode.DbFieldName = "";
            this.txtCouponCode.Label = this.lblDiscountAmount;
            this.txtCouponCode.Location = new System.Drawing.Point(114, 116);
            this.txtCouponCode.Name = "txtCouponCode";
            this.txtCouponCode.Properties.Appearance.Options.UseTextOptions = true;
            this.txtCouponCode.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.txtCouponCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.txtCouponCode.Size = new System.Drawing.Size(408, 20);
            this.txtCouponCode.TabIndex = 101;
            // 
            // lblCouponCode
            // 
            this.lblCouponCode.AutoSize = true;
            this.lblCouponCode.Location = new System.Drawing.Point(4, 119);
            this.lblCouponCode.Name = "lblCouponCode";
            this.lblCouponCode.Size = new System.Drawing.Size(70, 13);
            this.lblCouponCode.TabIndex = 100;
            this.lblCouponCode.Text = "Coupon code";
            // 
            // txtBarcode
            // 
            this.txtBarcode.DbController = null;
            this.txtBarcode.DbFieldName = "";
            this.txtBarcode.Label = this.lblDiscountAmount;
            this.txtBarcode.Location = new System.Drawing.Point(113, 91);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.Properties.Appearance.Options.UseTextOptions = true;
            this.txtBarcode.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.txtBarcode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.txtBarcode.Size = new System.Drawing.Size(408, 20);
            this.txtBarcode.TabIndex = 103;
            // 
            // lblBarcode
            // 
            this.lblBarcode.AutoSize = true;
            this.lblBarcode.Location = new System.Drawing.Point(3, 94);
            this.lblBarcode.Name = "lblBarcode";
            this.lblBarcode.Size = new System.Drawing.Size(46, 13);
            this.lblBarcode.TabIndex = 102;
            this.lblBarcode.Text = "Barcode";
            // 
            // OrdersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.EnableToolbarInsert = false;
            this.MenuText = "Orders";
            this.Name = "OrdersForm";
            this.MinimumSize = new System.Drawing.Size(898, 597);
            this.RibbonPageName = "Apps";
            this.Text = "App Orders";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.deliveryTabPage.ResumeLayout(false);
            this.deliveryTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.companyProvinceTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyCityTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyCivicNumTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyAddressTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vatCodeTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.noteTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.phoneTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.floorTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bellNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stairTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cityTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.internalTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.civicNumTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstNameTextEdit.Properties)).EndInit();
            this.orderTabPage.ResumeLayout(false);
            this.orderTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlArticles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgsArticleLevels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintInvoice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPayments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbVerificationCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOrderID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTotalAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCreationDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCreationDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPaymentDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPaymentDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPaymentID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePaid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOrderState.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbHall.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShop.Properties)).EndInit();
            this.promotionsTabPage.ResumeLayout(false);
            this.promotionsTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPromotion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDiscountPercent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDiscountAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPromotion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCouponCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBarcode.Properties)).EndInit();
            this.ResumeLayout(false);

		}
	}
}
