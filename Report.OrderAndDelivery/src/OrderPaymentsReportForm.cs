/*
 * Collects report filters (date range, customer, shops, concept stores, service types, order
 * statuses, payment methods), turns them into one SQL query over ond_transactions, and feeds the
 * result to an order payments report. The Load handler fills the payment and status lists. The
 * Start button calls PrepareReport, which builds the query in CreateOrderPaymentsQuery and fills
 * the typed dataset through SelectDataTables. PostProcessDataSet then decodes each row's stored
 * transaction XML, drops orders that fail the payment filter, and splits multi-payment orders into
 * one row per payment. SetReportLayoutVariables finally writes the filter captions and shows or
 * hides the group bands; the IScheduledReport members forward to same-named base members.
 */
namespace Report.OrderAndDelivery
{
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.Windows.Forms;
    using System.Linq;

    using DevExpress.XtraReports.UI;

    using QUAVORIX.Admin.Components;
    using QUAVORIX.SharedData;
    using QUAVORIX.Translation;
    using QUAVORIX.Compression;
    using QUAVORIX.DbHelper;
    using System.Xml;
    using QUAVORIX.Utilities;
    using System.Collections.Generic;
    /// <summary>
    /// PrepareReport overrides a base class member and hands back the report and its dataset;
    /// btnStart_Click passes that pair to the base ExecuteReport.
    /// </summary>
    public class OrderPaymentsReportForm : ReportParameterForm, IScheduledReport
    {
        /// <summary>
        /// InitializeComponent also wires the Load and Start click handlers, so the lists are
        /// filled only once the form loads, not here.
        /// </summary>
        public OrderPaymentsReportForm()
        {
            InitializeComponent();
        }

        private void OrderPaymentsReportForm_Load(object sender, EventArgs e)
        {
            // Both ends default to today's date without time, so a first run covers a single day;
            // this replaces the fixed dates the designer code assigns.
            edDateFrom.DbValue = DateTime.Now.Date;
            edDateTo.DbValue = DateTime.Now.Date;
            // The description falls back from the current language, to the main multilanguage
            // language, to the payments row itself.
            QUAVORIX.SharedData.DbData.DbDataTable dt = Globals.SelectTable("SELECT p.id, COALESCE(" +
                " (SELECT lan_payments.description FROM lan_payments WHERE (lan_payments.parent_id = p.id) AND " +
                " (lan_payments.field_name = 'DESCRIPTION') AND " +
                " (lan_payments.language_id = " + Trl.CurrentLanguageID.ToString() + ")), " +
                " (SELECT lan_payments.description FROM lan_payments WHERE (lan_payments.parent_id = p.id) AND " +
                " (lan_payments.field_name = 'DESCRIPTION') AND " +
                " (lan_payments.language_id = " + Globals.MainMultilanguageLanguageID.ToString() + ")), " +
                " p.description) description FROM payments p ORDER BY code, id");
            // If the select returns null, the payment list stays empty and no payment can be
            // chosen as a filter.
            if (dt != null)
            {
                // Records are read by index from 0 to RecordCount - 1, one list item each.
                for (int i = 0; i < dt.RecordCount; i++)
                {
                    QUAVORIX.SharedData.DbData.DbDataRecord dr = dt.GetRecord(i);
                    // The item value is the payment id as text; HasToDiscardOnPayments compares
                    // these strings with each payment's Data/@ID attribute, and SetValue prints
                    // the description.
                    clbPayments.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(dr["id"].ToString(), dr["description"].ToString()));
                }
            }
            // The values 0 to 11 and 99 must match the status ids in the st join built by
            // CreateOrderPaymentsQuery and the status codes stored in ond_transactions.status; a
            // status added here must be added there too.
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(0.ToString(), Trl.T("Draft")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(1.ToString(), Trl.T("Ordered")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(2.ToString(), Trl.T("Ready to be prepared")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(3.ToString(), Trl.T("Prepared")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(4.ToString(), Trl.T("Ready to be delivered")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(5.ToString(), Trl.T("In delivery")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(6.ToString(), Trl.T("Delivered")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(7.ToString(), Trl.T("Contested")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(8.ToString(), Trl.T("Closed")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(9.ToString(), Trl.T("Pending Credit Note")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(10.ToString(), Trl.T("Closed And Transaction")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(11.ToString(), Trl.T("Deleted")));
            // 99 breaks the sequence and is the last entry; its translated label fills the {12}
            // placeholder in the query's status join.
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(99.ToString(), Trl.T("New")));
        }

        /// <summary>
        /// Nothing is executed when PrepareReport returns false, so a failed query shows no report.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            XtraReport report;
            DataSet data;
            if (PrepareReport(out report, out data))
                ExecuteReport(report, data, true, null, true);
        }
       
        /// <summary>
        /// Returns false when the query fails; report and data are assigned before that because out
        /// parameters must be set on every path.
        /// </summary>
        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            // PostProcessDataSet reads rows through typed accessors named like the query's column
            // aliases, such as OrderId, TotalAmount and TransactionData, so a renamed alias must
            // be renamed in the dataset too.
            OrderPaymentsDataset ds = new OrderPaymentsDataset();

            ReportQueries queries = new ReportQueries();
            // The name pairs the query with the dataset's OrderPayments table, which
            // PostProcessDataSet later walks and the report binds to.
            queries.Add(ds, "OrderPayments", CreateOrderPaymentsQuery());

            OrderPaymentListReport statementReport = new OrderPaymentListReport();
            report = statementReport;
            data = ds;

            if (!SelectDataTables(queries))
                return false;

            // Must run after the query fills the dataset and before the report is bound, since it
            // splits and removes rows.
            PostProcessDataSet(ds);
            // The captions are built from the same controls the query read, so the printed filter
            // text matches the rows shown.
            SetReportLayoutVariables(statementReport);
            return true;
        }

        /// <summary>
        /// Post process di dataset per concatenazione dei pagamenti (se più di uno)
        /// </summary>
        /// <param name="dataSet"></param>
        private void PostProcessDataSet(OrderPaymentsDataset dataSet)
        {
            // Read once for the whole loop; an empty collection means no payment filter, and then
            // no row is removed.
            var filterPayments = clbPayments.GetSelectedItemsIDs();

            //Se ho un filtro sui metodi di pagamenti, elimino il transaction data, se non c'è almeno
            //un pagamento tra quelli filtrati. Questo perchè nel report sarebbero indicati dei pagamenti che non ci sono
            int i = 0;
            int rowCount = dataSet.OrderPayments.Rows.Count;
            // rowCount is read once and lowered by hand on each Remove; rows appended by
            // AddOrderPaymentsRow below land past rowCount, so they are never revisited or split
            // again. Iterating to Rows.Count instead would reprocess those added rows.
            while (i < rowCount)
            {
                // The as-cast gives null for a row that is not an OrderPaymentsRow, and such a row
                // is skipped without change.
                var r = dataSet.OrderPayments.Rows[i] as OrderPaymentsDataset.OrderPaymentsRow;
                // Rows without transaction data keep the empty payment fields and zero amount from
                // the query, and are never checked against the payment filter.
                if (r == null || r.IsTransactionDataNull())
                {
                    i++;
                    continue;
                }
                // TransactionData is base64 of a compressed XML string; the cast to string and
                // LoadXml throw on data of any other shape, and nothing here catches it.
                string xmlData = (string)CompressionHelper.DecompressObject(System.Convert.FromBase64String(r.TransactionData));
                XmlDocument transactionData = new XmlDocument();
                transactionData.LoadXml(xmlData);
                // The leading // searches the whole document for data elements whose objectType is
                // the transaction type; each TransPayment under their subItems is one payment,
                // taken in document order.
                XmlNodeList paymentNodes = transactionData.DocumentElement.SelectNodes("//data[@objectType='QUAVORIX.FrontEnd.BusinessLogic.Transaction']/subItems/QUAVORIX.FrontEnd.BusinessLogic.TransPayment");

                // An order is kept whole when at least one of its payments is in the filter, so it
                // can still show payments outside the filter; it is dropped only when none match.
                if (HasToDiscardOnPayments(paymentNodes, filterPayments))
                {
                    // After Remove the next row slides into index i, so i is not advanced here;
                    // advancing it would skip the row that followed.
                    dataSet.OrderPayments.Rows.Remove(r);
                    rowCount--;
                    continue;
                }

                // i is advanced before the split because the extra rows are appended at the end of
                // the table and do not shift the current index.
                i++;
                // True until the original row has been reused; with no payment nodes it stays
                // true, and the row keeps the query's empty payment fields and zero amount.
                bool firstPymt = true;
                foreach (XmlElement p in paymentNodes)
                {
                    // A missing Data element or attribute gives an empty string; with both code
                    // and description empty, PaymentCodeDesc becomes a single space.
                    string payCode = p["Data"]?.Attributes["Code"]?.Value ?? "";
                    string payDesc = p["Data"]?.Attributes["Description"]?.Value ?? "";
                    // A missing amount attribute passes null to SafeConvert.ToDecimal.
                    decimal payAmount = SafeConvert.ToDecimal(p.Attributes["amount"]?.Value);
                    // The first payment overwrites the row the query returned, where TotalAmount
                    // is 0 and the payment fields are empty; each further payment becomes a copy
                    // of the order fields with its own code and amount. An order paid 30 + 20 thus
                    // yields two lines, 30 and 20.
                    if (firstPymt)
                    {
                        firstPymt = false;
                        r.PaymentCode = payCode;
                        r.PaymentDesc = payDesc;
                        r.PaymentCodeDesc = payCode + " " + payDesc;
                        r.TotalAmount = payAmount;
                    }
                    else
                    {
                        // The arguments are positional and mostly strings, so swapping two of them
                        // still compiles but fills the wrong columns. Appended rows sit at the end
                        // of the table, after every queried row. For an order paid 30 + 20 + 10,
                        // the original row gets 30, and the rows for 20 and 10 come after the last
                        // queried row rather than beside it.
                        dataSet.OrderPayments.AddOrderPaymentsRow(r.OrderId, r.ShopCode, r.ShopDesc, r.ShopCodeDesc, r.ConceptStoreCode, r.ConceptStoreDesc, r.ConceptStoreCodeDesc, payCode, payDesc, payCode + " " + payDesc, r.OrderTypeCode, r.OrderTypeDesc, r.OrderTypeCodeDesc, r.OrderStatusDesc, payAmount, r.TransactionData);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when a payment filter is set and no payment node carries one of its
        /// IDs. With no filter nothing is discarded; with a filter but no payment nodes the order
        /// is discarded.
        /// </summary>
        private bool HasToDiscardOnPayments(XmlNodeList paymentNodes, StringCollection paymentIds)
        {
            if (paymentIds.Count == 0)
                return false;

            foreach (XmlElement p in paymentNodes)
            {
                // A payment without Data/@ID is treated as "0", so it matches only if an item with
                // id 0 is selected.
                string payID = p["Data"]?.Attributes["ID"]?.Value ?? "0";
                // StringCollection.Contains compares strings exactly, so "5" and "05" do not
                // match; the attribute text must equal the list item value.
                if (paymentIds.Contains(payID))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Single quotes are doubled so the text can sit inside a quoted SQL literal: an apostrophe
        /// in a translation becomes two apostrophes, and null gives an empty literal.
        /// </summary>
        private static string SqlText(string text)
        {
            return text == null ? "" : text.Replace("'", "''");
        }

        /// <summary>
        /// The status names are joined as literal rows, so the report shows them translated in the
        /// current language; SqlText doubles quotes so a translation containing an apostrophe keeps
        /// the literal valid.
        /// </summary>
        private string CreateOrderPaymentsQuery()
        {
            // The customer id is written into the SQL unquoted; DBNull means no customer filter.
            string scbCustomerFilter = (scbCustomer.DbValue == DBNull.Value) ? "" : string.Format("AND ot.customer_id = {0} ", scbCustomer.DbValue);

                // TRUNCDATE drops the time part, so both ends of the range are whole days and the
                // "to" date is inclusive. The ORDER BY follows the report's nesting of shop,
                // concept store and service type, then status. Each filter placeholder is either
                // empty or starts with AND.
                return string.Format(@"SELECT 
  ot.id OrderId, 0 TotalAmount, ot.transaction_data TransactionData, 
  CAST(shops.code AS VARCHAR(30)) ShopCode, shops.description ShopDesc, 
  CAST(shops.code AS VARCHAR(30)) || ' ' || shops.description ShopCodeDesc, 
  COALESCE(CAST(cs.code AS VARCHAR(30)), '') ConceptStoreCode, COALESCE(cs.description, '') ConceptStoreDesc, 
  COALESCE(CAST(cs.code AS VARCHAR(30)) || ' ' || cs.description, '') ConceptStoreCodeDesc, 
  '' PaymentCode, '' PaymentDesc, '' PaymentCodeDesc, 
  CAST(oot.code AS VARCHAR(30)) OrderTypeCode, oot.description OrderTypeDesc, 
  CAST(oot.code AS VARCHAR(30)) || ' ' || oot.description OrderTypeCodeDesc, 
  st.description OrderStatusDesc
FROM ond_transactions ot
  JOIN shops ON ot.shop_id = shops.id
  JOIN ond_order_types oot ON ot.order_type_id = oot.id
  LEFT JOIN concept_stores cs ON ot.concept_store_id = cs.id
  LEFT JOIN customers c ON ot.customer_id = c.id
  JOIN (
	  SELECT 0 id, '{0}' description FROM DUAL UNION
	  SELECT 1 id, '{1}' description FROM DUAL UNION
    SELECT 2 id, '{2}' description FROM DUAL UNION
	  SELECT 3 id, '{3}' description FROM DUAL UNION
	  SELECT 4 id, '{4}' description FROM DUAL UNION
	  SELECT 5 id, '{5}' description FROM DUAL UNION
	  SELECT 6 id, '{6}' description FROM DUAL UNION
	  SELECT 7 id, '{7}' description FROM DUAL UNION
	  SELECT 8 id, '{8}' description FROM DUAL UNION
	  SELECT 9 id, '{9}' description FROM DUAL UNION
	  SELECT 10 id, '{10}' description FROM DUAL UNION
	  SELECT 11 id, '{11}' description FROM DUAL UNION
	  SELECT 99 id, '{12}' description FROM DUAL
  ) st ON ot.status = st.id
WHERE 
  (TRUNCDATE(ot.order_datetime) BETWEEN {13} AND {14})
  {15}
  {16}
  {17}
  {18}
  {19}
ORDER BY 
  CAST(shops.code AS VARCHAR(30)), 
  COALESCE(CAST(cs.code AS VARCHAR(30)), ''), 
  CAST(oot.code AS VARCHAR(30)), 
  st.description
",
                SqlText(Trl.T("Draft")),
                SqlText(Trl.T("Ordered")),
                SqlText(Trl.T("Ready to be prepared")),
                SqlText(Trl.T("Prepared")),
                SqlText(Trl.T("Ready to be delivered")),
                SqlText(Trl.T("In delivery")),
                SqlText(Trl.T("Delivered")),
                SqlText(Trl.T("Contested")),
                SqlText(Trl.T("Closed")),
                SqlText(Trl.T("Pending Credit Note")),
                SqlText(Trl.T("Closed And Transaction")),
                SqlText(Trl.T("Deleted")),
                SqlText(Trl.T("New")),
                SqlHelper.ToChar(edDateFrom.DbValue),
                SqlHelper.ToChar(edDateTo.DbValue),
                scbCustomerFilter,
                SqlHelper.GetIdListSqlFilter("ot.shop_id", clbShops.GetSelectedItemsIDs()),
                SqlHelper.GetIdListSqlFilter("ot.concept_store_id", clbConceptStores.GetSelectedItemsIDs()),
                SqlHelper.GetIdListSqlFilter("ot.order_type_id", clbServiceTypes.GetSelectedItemsIDs()),
                SqlHelper.GetIdListSqlFilter("ot.status", GetSelectedIds(clbOrderStatuses)));
        }

        /// <summary>
        /// Only items whose state is Checked are returned; the status list keys are the numeric
        /// strings set in the Load handler.
        /// </summary>
        private StringCollection GetSelectedIds(DbCheckedListBox listBox)
        {
            // A new collection is built on each call; with nothing checked it is empty and is
            // passed as such to GetIdListSqlFilter for ot.status.
            StringCollection result = new StringCollection();
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in listBox.CheckedItems)
            {
                if (item.CheckState == CheckState.Checked)
                    result.Add(item.Value.ToString());
            }
            return result;
        }

        /// <summary>
        /// Called only after PostProcessDataSet, and it reads the controls as they are at that
        /// moment.
        /// </summary>
        private void SetReportLayoutVariables(OrderPaymentListReport report)
        {
            // With no logo set, the report's own picture box is left as its layout defines it.
            if (ReportLogo != null)
                report.xpbLogo.Image = ReportLogo;
            // Operator code and description fill the {0} and {1} of the translated text.
            report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());
            // "d" is the current culture's short date pattern; the two dates are joined by a
            // single space.
            report.xrlDateRange.Text = edDateFrom.DateTime.ToString("d") + " " + edDateTo.DateTime.ToString("d");

            // Shops and concept stores are captioned through GetCodesFromIDs, while payments,
            // service types and statuses go through SetValue, which prints the checked
            // descriptions.
            report.xrlShops.Text = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlConceptStores.Text = GetCodesFromIDs("concept_stores", clbConceptStores.GetSelectedItemsIDs(), TranslateReport("All"), true);
            SetValue(report.xrlPayments, clbPayments);
            SetValue(report.xrlServiceTypes, clbServiceTypes);
            SetValue(report.xrlOrderStatuses, clbOrderStatuses);
            // The customer caption tests EditValue for null and translates "All" with Trl.T, while
            // the query tests DbValue against DBNull and SetValue translates into ReportLanguage.
            report.xrlCustomer.Text = (scbCustomer.EditValue == null) ? Trl.T("All") : scbCustomer.EditText.ToString() + " " + scbCustomer.Description;

            // Each group header and footer is shown together with its check box.
            report.ghPayment.Visible = report.gfPayment.Visible = chkGroupByPayments.Checked;
            // The header and footer of a group are always shown or hidden together; a footer never
            // shows without its header.
            report.ghOrderStatus.Visible = report.gfOrderStatus.Visible = chkGroupByOrderStatus.Checked;
            report.ghOrderType.Visible = report.gfOrderType.Visible = chkGroupByServiceTypes.Checked;
            report.ghConceptStore.Visible = report.gfConceptStore.Visible = chkGroupByConceptStore.Checked;
            report.ghShop.Visible = report.gfShop.Visible = chkGroupByShops.Checked;

            // Clearing the GroupFields of a hidden group stops the report grouping on that field,
            // so ungrouped rows stay in query order and are not split.
            if (!report.ghPayment.Visible)
                report.ghPayment.GroupFields.Clear();
            // The visibility just set drives these checks, so they must run after the assignments
            // above.
            if (!report.ghOrderStatus.Visible)
                report.ghOrderStatus.GroupFields.Clear();
            if (!report.ghOrderType.Visible)
                report.ghOrderType.GroupFields.Clear();
            if (!report.ghConceptStore.Visible)
                report.ghConceptStore.GroupFields.Clear();
            if (!report.ghShop.Visible)
                report.ghShop.GroupFields.Clear();
        }
        
        /// <summary>
        /// Writes the checked descriptions joined by ", " into the label, or "All" in the report
        /// language when none is checked, which matches the query, where an empty selection applies
        /// no filter.
        /// </summary>
        private void SetValue(XRLabel xrLabel, DbCheckedListBox dbListBox)
        {
            string s = "";
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in dbListBox.CheckedItems)
            {
                if (item.CheckState == CheckState.Checked)
                {
                    // The first checked description starts the text; each further one is added
                    // after ", ", e.g. checking two payment methods gives "Cash, Card".
                    if (s.Length == 0)
                        s = item.Description;
                    else
                        s = s + ", " + item.Description;
                }
            }
            if (s.Length == 0)
                s = Trl.TL("All", ReportLanguage);

            xrLabel.Text = s;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Child components are disposed only when disposing is true; base.Dispose runs in both
        /// cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer code that creates the controls and sets their layout, fill SQL and captions.
        /// The BeginInit/EndInit and SuspendLayout/ResumeLayout pairs bracket the property changes,
        /// and ReportName is set to a fixed name that IScheduledReport.ReportName returns.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderPaymentsReportForm));
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.scbCustomer = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblCustomer = new System.Windows.Forms.Label();
            this.gcShops = new DevExpress.XtraEditors.GroupControl();
            this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gcConceptStores = new DevExpress.XtraEditors.GroupControl();
            this.clbConceptStores = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gcPayments = new DevExpress.XtraEditors.GroupControl();
            this.clbPayments = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gcOrderStatus = new DevExpress.XtraEditors.GroupControl();
            this.clbOrderStatuses = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gcServiceTypes = new DevExpress.XtraEditors.GroupControl();
            this.clbServiceTypes = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.chkGroupByShops = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkGroupByConceptStore = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkGroupByPayments = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkGroupByServiceTypes = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkGroupByOrderStatus = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scbCustomer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcShops)).BeginInit();
            this.gcShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcConceptStores)).BeginInit();
            this.gcConceptStores.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbConceptStores)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPayments)).BeginInit();
            this.gcPayments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbPayments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOrderStatus)).BeginInit();
            this.gcOrderStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbOrderStatuses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcServiceTypes)).BeginInit();
            this.gcServiceTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbServiceTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByShops.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByConceptStore.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByPayments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByServiceTypes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByOrderStatus.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(573, 447);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(24, 447);
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Appearance.Options.UseForeColor = true;
            this.lblTitle.Appearance.Options.UseTextOptions = true;
            this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTitle.Size = new System.Drawing.Size(691, 52);
            this.lblTitle.Text = "Order Payments Report";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(193, 525);
            // 
            // rdGroupPortrait
            // 
            this.rdGroupPortrait.Size = new System.Drawing.Size(75, 20);
            // 
            // rdGroupLandscape
            // 
            this.rdGroupLandscape.Size = new System.Drawing.Size(75, 20);
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lCustomReports.Location = new System.Drawing.Point(407, 497);
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(514, 497);
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(142, 498);
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(69, 498);
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(305, 499);
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCurrency.Location = new System.Drawing.Point(248, 499);
            // 
            // lblDateTo
            // 
            this.lblDateTo.Appearance.Options.UseTextOptions = true;
            this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDateTo.Location = new System.Drawing.Point(24, 84);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateTo.Size = new System.Drawing.Size(96, 26);
            this.lblDateTo.TabIndex = 101;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Appearance.Options.UseTextOptions = true;
            this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDateFrom.Location = new System.Drawing.Point(24, 58);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateFrom.Size = new System.Drawing.Size(96, 26);
            this.lblDateFrom.TabIndex = 99;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(120, 87);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(96, 20);
            this.edDateTo.TabIndex = 102;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(120, 61);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 100;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblParametersSet.Location = new System.Drawing.Point(263, 58);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(96, 26);
            this.lblParametersSet.TabIndex = 112;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(359, 61);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(311, 20);
            this.dbReportParameterSaver.TabIndex = 113;
            // 
            // scbCustomer
            // 
            this.scbCustomer.ComboFillSql = new string[] {
        "SELECT id, card_num, description",
        "FROM customers",
        "!!VisibilityChildFilter",
        "ORDER BY card_num"};
            this.scbCustomer.DbController = null;
            this.scbCustomer.DbFieldName = "CUSTOMER_ID";
            this.scbCustomer.EditValue = ((object)(resources.GetObject("scbCustomer.EditValue")));
            this.scbCustomer.EditWidth = 80;
            this.scbCustomer.Label = this.lblCustomer;
            this.scbCustomer.Location = new System.Drawing.Point(120, 113);
            this.scbCustomer.Name = "scbCustomer";
            this.scbCustomer.NullDescription = "(none)";
            this.scbCustomer.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.scbCustomer.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.scbCustomer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.scbCustomer.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.scbCustomer.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.scbCustomer.Size = new System.Drawing.Size(550, 20);
            this.scbCustomer.TabIndex = 114;
            this.scbCustomer.ToOpenFormName = null;
            // 
            // lblCustomer
            // 
            this.lblCustomer.Location = new System.Drawing.Point(24, 110);
            this.lblCustomer.Name = "lblCustomer";
            this.lblCustomer.Size = new System.Drawing.Size(96, 26);
            this.lblCustomer.TabIndex = 115;
            this.lblCustomer.Text = "Customer";
            this.lblCustomer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gcShops
            // 
            this.gcShops.Controls.Add(this.clbShops);
            this.gcShops.Location = new System.Drawing.Point(27, 145);
            this.gcShops.Name = "gcShops";
            this.gcShops.Size = new System.Drawing.Size(313, 109);
            this.gcShops.TabIndex = 116;
            this.gcShops.Text = "Shops";
            // 
            // clbShops
            // 
            this.clbShops.CheckOnClick = true;
            this.clbShops.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM shops",
        "!!ShopsFilter",
        "ORDER BY code"};
            this.clbShops.Location = new System.Drawing.Point(2, 23);
            this.clbShops.Name = "clbShops";
            this.clbShops.NullDescription = null;
            this.clbShops.SearchMinNumChars = 0;
            this.clbShops.SearchText = "";
            this.clbShops.SelectedIndex = -1;
            this.clbShops.ShowSearchEdit = true;
            this.clbShops.Size = new System.Drawing.Size(309, 84);
            this.clbShops.TabIndex = 24;
            // 
            // gcConceptStores
            // 
            this.gcConceptStores.Controls.Add(this.clbConceptStores);
            this.gcConceptStores.Location = new System.Drawing.Point(357, 145);
            this.gcConceptStores.Name = "gcConceptStores";
            this.gcConceptStores.Size = new System.Drawing.Size(313, 109);
            this.gcConceptStores.TabIndex = 117;
            this.gcConceptStores.Text = "Concept Stores";
            // 
            // clbConceptStores
            // 
            this.clbConceptStores.CheckOnClick = true;
            this.clbConceptStores.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbConceptStores.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM concept_stores",
        "ORDER BY code"};
            this.clbConceptStores.Location = new System.Drawing.Point(2, 23);
            this.clbConceptStores.Name = "clbConceptStores";
            this.clbConceptStores.NullDescription = null;
            this.clbConceptStores.SearchMinNumChars = 0;
            this.clbConceptStores.SearchText = "";
            this.clbConceptStores.SelectedIndex = -1;
            this.clbConceptStores.ShowSearchEdit = true;
            this.clbConceptStores.Size = new System.Drawing.Size(309, 84);
            this.clbConceptStores.TabIndex = 24;
            // 
            // gcPayments
            // 
            this.gcPayments.Controls.Add(this.clbPayments);
            this.gcPayments.Location = new System.Drawing.Point(467, 294);
            this.gcPayments.Name = "gcPayments";
            this.gcPayments.Size = new System.Drawing.Size(203, 109);
            this.gcPayments.TabIndex = 121;
            this.gcPayments.Text = "Payments";
            // 
            // clbPayments
            // 
            this.clbPayments.CheckOnClick = true;
            this.clbPayments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbPayments.ListFillSql = new string[0];
            this.clbPayments.Location = new System.Drawing.Point(2, 23);
            this.clbPayments.Name = "clbPayments";
            this.clbPayments.NullDescription = null;
            this.clbPayments.SearchMinNumChars = 0;
            this.clbPayments.SearchText = "";
            this.clbPayments.SelectedIndex = -1;
            this.clbPayments.Size = new System.Drawing.Size(199, 84);
            this.clbPayments.TabIndex = 24;
            // 
            // gcOrderStatus
            // 
            this.gcOrderStatus.Controls.Add(this.clbOrderStatuses);
            this.gcOrderStatus.Location = new System.Drawing.Point(247, 294);
            this.gcOrderStatus.Name = "gcOrderStatus";
            this.gcOrderStatus.Size = new System.Drawing.Size(203, 109);
            this.gcOrderStatus.TabIndex = 119;
            this.gcOrderStatus.Text = "Order statuses";
            // 
            // clbOrderStatuses
            // 
            this.clbOrderStatuses.CheckOnClick = true;
            this.clbOrderStatuses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbOrderStatuses.ListFillSql = new string[0];
            this.clbOrderStatuses.Location = new System.Drawing.Point(2, 23);
            this.clbOrderStatuses.Name = "clbOrderStatuses";
            this.clbOrderStatuses.NullDescription = null;
            this.clbOrderStatuses.SearchMinNumChars = 0;
            this.clbOrderStatuses.SearchText = "";
            this.clbOrderStatuses.SelectedIndex = -1;
            this.clbOrderStatuses.Size = new System.Drawing.Size(199, 84);
            this.clbOrderStatuses.TabIndex = 24;
            // 
            // gcServiceTypes
            // 
            this.gcServiceTypes.Controls.Add(this.clbServiceTypes);
            this.gcServiceTypes.Location = new System.Drawing.Point(27, 294);
            this.gcServiceTypes.Name = "gcServiceTypes";
            this.gcServiceTypes.Size = new System.Drawing.Size(203, 109);
            this.gcServiceTypes.TabIndex = 118;
            this.gcServiceTypes.Text = "Service types";
            // 
            // clbServiceTypes
            // 
            this.clbServiceTypes.CheckOnClick = true;
            this.clbServiceTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbServiceTypes.ListFillSql = new string[] {
        "SELECT id, CAST(code AS VARCHAR(30))||' '||description",
        "FROM ond_order_types",
        "ORDER BY code"};
            this.clbServiceTypes.Location = new System.Drawing.Point(2, 23);
            this.clbServiceTypes.Name = "clbServiceTypes";
            this.clbServiceTypes.NullDescription = null;
            this.clbServiceTypes.SearchMinNumChars = 0;
            this.clbServiceTypes.SearchText = "";
            this.clbServiceTypes.SelectedIndex = -1;
            this.clbServiceTypes.Size = new System.Drawing.Size(199, 84);
            this.clbServiceTypes.TabIndex = 24;
            // 
            // chkGroupByShops
            // 
            this.chkGroupByShops.DbController = null;
            this.chkGroupByShops.DbFieldName = null;
            this.chkGroupByShops.Location = new System.Drawing.Point(27, 258);
            this.chkGroupByShops.Name = "chkGroupByShops";
            this.chkGroupByShops.Properties.Caption = "Group by shop";
            this.chkGroupByShops.Size = new System.Drawing.Size(265, 20);
            this.chkGroupByShops.TabIndex = 122;
            // 
            // chkGroupByConceptStore
            // 
            this.chkGroupByConceptStore.DbController = null;
            this.chkGroupByConceptStore.DbFieldName = null;
            this.chkGroupByConceptStore.Location = new System.Drawing.Point(357, 258);
            this.chkGroupByConceptStore.Name = "chkGroupByConceptStore";
            this.chkGroupByConceptStore.Properties.Caption = "Group by concept store";
            this.chkGroupByConceptStore.Size = new System.Drawing.Size(265, 20);
            this.chkGroupByConceptStore.TabIndex = 123;
            // 
            // chkGroupByPayments
            // 
            this.chkGroupByPayments.DbController = null;
            this.chkGroupByPayments.DbFieldName = null;
            this.chkGroupByPayments.Location = new System.Drawing.Point(467, 409);
            this.chkGroupByPayments.Name = "chkGroupByPayments";
            this.chkGroupByPayments.Properties.Caption = "Group by payment";
            this.chkGroupByPayments.Size = new System.Drawing.Size(181, 20);
            this.chkGroupByPayments.TabIndex = 124;
            // 
            // chkGroupByServiceTypes
            // 
            this.chkGroupByServiceTypes.DbController = null;
            this.chkGroupByServiceTypes.DbFieldName = null;
            this.chkGroupByServiceTypes.Location = new System.Drawing.Point(27, 409);
            this.chkGroupByServiceTypes.Name = "chkGroupByServiceTypes";
            this.chkGroupByServiceTypes.Properties.Caption = "Group by service type";
            this.chkGroupByServiceTypes.Size = new System.Drawing.Size(150, 20);
            this.chkGroupByServiceTypes.TabIndex = 125;
            // 
            // chkGroupByOrderStatus
            // 
            this.chkGroupByOrderStatus.DbController = null;
            this.chkGroupByOrderStatus.DbFieldName = null;
            this.chkGroupByOrderStatus.Location = new System.Drawing.Point(247, 409);
            this.chkGroupByOrderStatus.Name = "chkGroupByOrderStatus";
            this.chkGroupByOrderStatus.Properties.Caption = "Group by order status";
            this.chkGroupByOrderStatus.Size = new System.Drawing.Size(150, 20);
            this.chkGroupByOrderStatus.TabIndex = 126;
            // 
            // OrderPaymentsReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(691, 495);
            this.Controls.Add(this.chkGroupByOrderStatus);
            this.Controls.Add(this.chkGroupByServiceTypes);
            this.Controls.Add(this.chkGroupByPayments);
            this.Controls.Add(this.chkGroupByConceptStore);
            this.Controls.Add(this.chkGroupByShops);
            this.Controls.Add(this.gcPayments);
            this.Controls.Add(this.gcOrderStatus);
            this.Controls.Add(this.gcServiceTypes);
            this.Controls.Add(this.gcConceptStores);
            this.Controls.Add(this.gcShops);
            this.Controls.Add(this.scbCustomer);
            this.Controls.Add(this.lblCustomer);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.edDateFrom);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("OrderPaymentsReportForm.IconOptions.Icon")));
            this.MenuText = "Order Payments Report";
            this.Name = "OrderPaymentsReportForm";
            this.ReportName = "OrderAndDeliveryOrderPaymentsReport";
            this.RibbonBigButton = true;
            this.Text = "Order Payments Report";
            this.Load += new System.EventHandler(this.OrderPaymentsReportForm_Load);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.lblCustomer, 0);
            this.Controls.SetChildIndex(this.scbCustomer, 0);
            this.Controls.SetChildIndex(this.gcShops, 0);
            this.Controls.SetChildIndex(this.gcConceptStores, 0);
            this.Controls.SetChildIndex(this.gcServiceTypes, 0);
            this.Controls.SetChildIndex(this.gcOrderStatus, 0);
            this.Controls.SetChildIndex(this.gcPayments, 0);
            this.Controls.SetChildIndex(this.chkGroupByShops, 0);
            this.Controls.SetChildIndex(this.chkGroupByConceptStore, 0);
            this.Controls.SetChildIndex(this.chkGroupByPayments, 0);
            this.Controls.SetChildIndex(this.chkGroupByServiceTypes, 0);
            this.Controls.SetChildIndex(this.chkGroupByOrderStatus, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scbCustomer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcShops)).EndInit();
            this.gcShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcConceptStores)).EndInit();
            this.gcConceptStores.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbConceptStores)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPayments)).EndInit();
            this.gcPayments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbPayments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOrderStatus)).EndInit();
            this.gcOrderStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbOrderStatuses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcServiceTypes)).EndInit();
            this.gcServiceTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbServiceTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByShops.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByConceptStore.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByPayments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByServiceTypes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByOrderStatus.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateTo;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateFrom;
        private QUAVORIX.Admin.Components.DbDateEdit edDateTo;
        private QUAVORIX.Admin.Components.DbDateEdit edDateFrom;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
        private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;
        /// <summary>
        /// Customer picker; the query reads its DbValue and the caption reads EditValue, EditText
        /// and Description.
        /// </summary>
        private QUAVORIX.Admin.Components.DbSearchComboBox scbCustomer;
        private System.Windows.Forms.Label lblCustomer;
        private DevExpress.XtraEditors.GroupControl gcShops;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbShops;
        private DevExpress.XtraEditors.GroupControl gcConceptStores;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbConceptStores;
        private DevExpress.XtraEditors.GroupControl gcPayments;
        /// <summary>
        /// Its ListFillSql is empty, so its items come only from the Load handler's payments
        /// select.
        /// </summary>
        private QUAVORIX.Admin.Components.DbCheckedListBox clbPayments;
        private DevExpress.XtraEditors.GroupControl gcOrderStatus;
        /// <summary>
        /// Its ListFillSql is empty too; its thirteen items are added in the Load handler with
        /// fixed status ids.
        /// </summary>
        private QUAVORIX.Admin.Components.DbCheckedListBox clbOrderStatuses;
        private DevExpress.XtraEditors.GroupControl gcServiceTypes;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbServiceTypes;
        private QUAVORIX.Admin.Components.DbCheckEdit chkGroupByShops;
        private QUAVORIX.Admin.Components.DbCheckEdit chkGroupByConceptStore;
        private QUAVORIX.Admin.Components.DbCheckEdit chkGroupByPayments;
        private QUAVORIX.Admin.Components.DbCheckEdit chkGroupByServiceTypes;
        private QUAVORIX.Admin.Components.DbCheckEdit chkGroupByOrderStatus;
        #endregion
        #region IScheduledReport Members

        /// <summary>
        /// The scheduled report interface is implemented explicitly, and each member forwards to
        /// the base member of the same name.
        /// </summary>
        string IScheduledReport.ReportName
        {
            get { return ReportName; }
            set { ReportName = value; }
        }

        /// <summary>
        /// The getter and setter pass straight through to the base ReportParameters property.
        /// </summary>
        string IScheduledReport.ReportParameters
        {
            get { return ReportParameters; }
            set { ReportParameters = value; }
        }

        /// <summary>
        /// Printing forwards to the base Print with the given printer name.
        /// </summary>
        void IScheduledReport.Print(string printer)
        {
            Print(printer);
        }

        /// <summary>
        /// Without a format argument, this forwards to the base SendByMail overload that also takes
        /// none.
        /// </summary>
        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients)
        {
            SendByMail(smtp, mailRecipients);
        }

        /// <summary>
        /// With a format argument, this forwards to the base SendByMail overload that takes the
        /// same format.
        /// </summary>
        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
        {
            SendByMail(smtp, mailRecipients, format);
        }

        /// <summary>
        /// Saving forwards path and format unchanged to the base Save.
        /// </summary>
        void IScheduledReport.Save(string path, ReportExportFormat format)
        {
            Save(path, format);
        }
        #endregion
    }
}
