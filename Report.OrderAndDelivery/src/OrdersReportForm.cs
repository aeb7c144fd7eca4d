/*
 * Builds the orders report: the form collects a date range, visibility criteria, shop, concept
 * store, service type, status, payment and payment type filters, and `PrepareReport` turns them
 * into one SQL query for the order rows. `PostProcessDataSet` then unpacks each order's stored
 * transaction XML. Orders that fail the payment filters are removed there, and article and payment
 * rows are added. Once post-processing is done, `SetReportLayoutVariables` writes the chosen
 * filters and header texts into the report labels. The load handler must run before a report is
 * built, because the status, payment type and payment lists get their items there.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Xml;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Compression;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Report.OrderAndDelivery
{
    public partial class OrdersReportForm : ReportParameterForm, IScheduledReport
    {
        #region Declarations

        /// <summary>
        /// Maps the `Type` attribute of a payment node in the transaction XML to the item values
        /// used in `clbPaymentTypes`. `HasToDiscardOnPaymentTypes` compares selections through this
        /// map, so its values must stay in step with the list items added on load.
        /// </summary>
        private Dictionary<string, string> _payTypes = new Dictionary<string, string>()
        {
            { "Cash", "1" },
            { "CustomerCard", "2" },
            { "CreditCard", "3" },
            { "Voucher", "4" },
            { "Cheque", "5" },
            { "Debitor", "6" },
            { "Subsidy", "7" },
            { "Digital", "8" }
        };

        #endregion Declarations

        #region Constructor

        public OrdersReportForm() : base()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Events

        /// <summary>
        /// Sets both dates to today and fills the three checked lists that have no fill SQL. Each
        /// item's value is what the filters compare, and its description is what the report prints.
        /// </summary>
        private void OrdersReportForm_Load(object sender, EventArgs e)
        {
            edDateFrom.DbValue = DateTime.Now.Date;
            edDateTo.DbValue = DateTime.Now.Date;

            // Each payment's description is taken in this order: the current language's
            // translation, then the main multilanguage language's translation, then the payment's
            // own description.
            DbDataTable payments = Globals.SelectTable("SELECT p.id, COALESCE(" +
                                             "  (SELECT lan_payments.description FROM lan_payments WHERE (lan_payments.parent_id = p.id) AND (lan_payments.field_name = 'DESCRIPTION') AND (lan_payments.language_id = " + Trl.CurrentLanguageID.ToString() + ")), " +
                                             " (SELECT lan_payments.description FROM lan_payments WHERE (lan_payments.parent_id = p.id) AND (lan_payments.field_name = 'DESCRIPTION') AND (lan_payments.language_id = " + Globals.MainMultilanguageLanguageID.ToString() + ")), " +
                                             " p.description) description FROM payments p ORDER BY code, id");

            if (payments != null)
            {
                for (int i = 0; i < payments.RecordCount; i++)
                {
                    DbDataRecord paymentRecord = payments.GetRecord(i);
                    // The payment id becomes the item value, so checked payments can be matched
                    // against the `ID` attribute of payment nodes in the transaction XML.
                    clbPayments.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(
                        paymentRecord["id"].ToString(),
                        paymentRecord["description"].ToString()
                    ));
                }
            }

            // These status codes must match the derived status table in `CreateOrdersQuery`. Their
            // values go straight into the `ot.status` filter.
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("0", Trl.T("Draft")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("1", Trl.T("Ordered")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("2", Trl.T("Ready to be prepared")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("3", Trl.T("Prepared")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("4", Trl.T("Ready to be delivered")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("5", Trl.T("In delivery")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("6", Trl.T("Delivered")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("7", Trl.T("Contested")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("8", Trl.T("Closed")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("9", Trl.T("Pending Credit Note")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("10", Trl.T("Closed And Transaction")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("11", Trl.T("Deleted")));
            clbOrderStatuses.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("99", Trl.T("New")));

            // These values must match the values in `_payTypes`. For example, checking "Credit
            // card" selects "3", which keeps orders that have a payment whose `Type` is
            // "CreditCard".
            clbPaymentTypes.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("1", Trl.T("Cash")));
            clbPaymentTypes.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("2", Trl.T("Customer card")));
            clbPaymentTypes.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("3", Trl.T("Credit card")));
            clbPaymentTypes.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("4", Trl.T("Vouchers")));
            clbPaymentTypes.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("6", Trl.T("Debitor")));
            clbPaymentTypes.Items.Add((new DevExpress.XtraEditors.Controls.CheckedListBoxItem("7", Trl.T("Subsidies"))));
            clbPaymentTypes.Items.Add((new DevExpress.XtraEditors.Controls.CheckedListBoxItem("8", Trl.T("Digital"))));
        }

        /// <summary>
        /// The shop list's fill SQL contains the `!!ShopsFilter` macro, so the macros are switched
        /// to the selected criteria only long enough to refill that list. Afterwards they are set
        /// back to the operator's own criteria, so later queries on the form use the operator's
        /// visibility again.
        /// </summary>
        private void cbVisibilityCriteria_SelectedIndexChanged(object sender, EventArgs e)
        {
            VisibilityAnalyser.RefreshVisibilityMacros(SafeConvert.ToString(cbVisibilityCriteria.DbValue), Admin.ReadOnlyPricelevelIDs);
            clbShops.FillListBox();
            VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), Admin.ReadOnlyPricelevelIDs);
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            XtraReport report;
            DataSet data;

            if (PrepareReport(out report, out data))
            {
                ExecuteReport(report, data, true);
            }
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Assigns both out values before querying, so callers get them even when the selection
        /// fails and this returns false. Post-processing must finish before the two subreports are
        /// bound to the same dataset, because it removes rows and adds the article and payment
        /// tables.
        /// </summary>
        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            OrdersDataset ds = new OrdersDataset();
            ReportQueries queries = new ReportQueries();
            queries.Add(ds, "orderData", CreateOrdersQuery());

            OrdersListReport ordersReport = new OrdersListReport();

            report = ordersReport;
            data = ds;

            if (!SelectDataTables(queries))
            {
                return false;
            }

            PostProcessDataSet(ds);
            ordersReport.srOrderArticles.ReportSource.DataSource = ds;
            ordersReport.srOrders.ReportSource.DataSource = ds;

            SetReportLayoutVariables(ordersReport);

            return true;
        }

        /// <summary>
        /// Uses the combo's value when one is chosen and otherwise falls back to the operator's
        /// visibility criteria.
        /// </summary>
        private int GetVisibilityCriteriaId()
        {
            int visibilityCriteriaId = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
            if (cbVisibilityCriteria.DbValue != DBNull.Value)
            {
                visibilityCriteriaId = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
            }
            return visibilityCriteriaId;
        }

        /// <summary>
        /// Fills the report header from the current form state. The visibility criteria label shows
        /// the selected criteria, or the operator's when none is chosen, while the visibility label
        /// always shows the operator's own criteria.
        /// </summary>
        private void SetReportLayoutVariables(OrdersListReport ordersReport)
        {
            if (ReportLogo != null)
            {
                ordersReport.xpbLogo.Image = ReportLogo;
            }

            DbDataRecord visibilityCriteria = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", GetVisibilityCriteriaId()));

            ordersReport.xrlVisibilityCriteria.Text = visibilityCriteria["code"].ToString() + " " +
                                                      visibilityCriteria["description"].ToString();
            ordersReport.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}",
                Globals.Operator["code"].ToString(),
                Globals.Operator["description"].ToString());

            // Both dates use the short date pattern of the current culture, separated by a single
            // space.
            ordersReport.xrlDateRange.Text = edDateFrom.DateTime.ToString("d") + " " + edDateTo.DateTime.ToString("d");

            ordersReport.xrlShops.Text = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), TranslateReport("All"));

            ordersReport.xrlConceptStores.Text = GetCodesFromIDs("concept_stores", clbConceptStores.GetSelectedItemsIDs(), TranslateReport("All"));

            SetValue(ordersReport.xrlPayments, clbPayments);
            SetValue(ordersReport.xrlPaymentTypes, clbPaymentTypes);
            SetValue(ordersReport.xrlOrderTypes, clbServiceTypes);
            SetValue(ordersReport.xrlOrderStatuses, clbOrderStatuses);

            DbDataRecord visibility = Globals.SelectRecord("SELECT * FROM visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]?.ToString());

            ordersReport.xrlVisibility.Text = $"{visibility["code"]} { visibility["description"]}";
        }

        /// <summary>
        /// Joins the descriptions of checked items with ", ". For example, checking Cash and
        /// Digital gives "Cash, Digital". With nothing checked, the label shows "All" translated
        /// into the report language.
        /// </summary>
        private void SetValue(XRLabel xrLabel, DbCheckedListBox dbListBox)
        {
            string selected = "";

            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in dbListBox.CheckedItems)
            {
                if (item.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    if (selected.Length == 0)
                    {
                        selected = item.Description;
                    }
                    else
                    {
                        selected = selected + ", " + item.Description;
                    }
                }
            }

            if (selected.Length == 0)
            {
                selected = Trl.TL("All", ReportLanguage);
            }

            xrLabel.Text = selected;
        }

        /// <summary>
        /// Filters and expands the queried orders in place. The index moves forward only when a row
        /// is kept, because removing a row shifts the next one down to the same index. For example,
        /// with rows A, B, C and A removed, B is then checked at index 0.
        /// </summary>
        private void PostProcessDataSet(OrdersDataset dataSet)
        {
            var payments = clbPayments.GetSelectedItemsIDs();
            var payTypes = GetSelectedIds(clbPaymentTypes);

            int i = 0;
            while (i < dataSet.OrderData.Rows.Count)
            {
                OrdersDataset.OrderDataRow orderRow = dataSet.OrderData.Rows[i] as OrdersDataset.OrderDataRow;

                // An order with no transaction data cannot be matched against payments. It is kept
                // only while neither payment filter is active.
                if (orderRow == null || orderRow.IsTransactionDataNull())
                {
                    if (orderRow != null && (payments.Count > 0 || payTypes.Count > 0))
                    {
                        dataSet.OrderData.Rows.Remove(orderRow);
                        continue;
                    }
                    i++;
                    continue;
                }

                // Each stored transaction is a Base64 string of a compressed object that must
                // decompress to an XML string. A null value was handled above; any other malformed
                // value throws here and aborts the whole report.
                string xmlString = (string)CompressionHelper.DecompressObject(Convert.FromBase64String(orderRow.TransactionData));
                XmlDocument xmlTransactiondata = new XmlDocument();
                xmlTransactiondata.LoadXml(xmlString);
                // These three queries read the articles, the payments and the price level of the
                // transaction root from the parsed XML.
                XmlNodeList articleNodes = xmlTransactiondata.DocumentElement.SelectNodes("//data[@objectType='QUAVORIX.FrontEnd.BusinessLogic.Transaction']/subItems/QUAVORIX.FrontEnd.BusinessLogic.TransArticle");
                XmlNodeList paymentNodes = xmlTransactiondata.DocumentElement.SelectNodes("//data[@objectType='QUAVORIX.FrontEnd.BusinessLogic.Transaction']/subItems/QUAVORIX.FrontEnd.BusinessLogic.TransPayment");
                XmlNode priceLevel = xmlTransactiondata.DocumentElement.SelectSingleNode("//data[@objectType='QUAVORIX.FrontEnd.BusinessLogic.Transaction']/pricelevel");

                // An order is dropped when either payment filter rejects it, so both must accept
                // it to stay. A kept order advances the index before its child rows are added.
                if (HasToDiscardOnPayments(paymentNodes, payments) || HasToDiscardOnPaymentTypes(paymentNodes, payTypes))
                {
                    dataSet.OrderData.Rows.Remove(orderRow);
                    continue;
                }
                else
                {
                    i++;
                }
                if (priceLevel != null)
                {
                    orderRow.PricelevelCode = priceLevel.Attributes["Code"]?.Value ?? "";
                    orderRow.PricelevelDesc = priceLevel.Attributes["Description"]?.Value ?? "";
                }
                // Each article row stores the revertable quantity and a line value equal to the
                // unit amount times that quantity. For example, a unit amount of 2.50 with a
                // quantity of 4 gives 10.00.
                foreach (XmlElement article in articleNodes)
                {
                    decimal amount = GetArticleAmount(article);
                    decimal valueOfRevertableQuantity = SafeConvert.ToDecimal(article.Attributes["ValueOfRevertableQuantity"]?.Value);

                    dataSet.ArticleData.AddArticleDataRow(orderRow,
                        article["Data"]?.Attributes["Code"]?.Value ?? "",
                        article["Data"]?.Attributes["Description"]?.Value ?? "",
                        valueOfRevertableQuantity,
                        amount * valueOfRevertableQuantity);
                }
                // The payment type text is passed through the UI translation, while codes,
                // descriptions and the amount come straight from the XML. A missing amount goes to
                // `SafeConvert.ToDecimal` as null.
                foreach (XmlElement payment in paymentNodes)
                {
                    dataSet.PaymentData.AddPaymentDataRow(orderRow,
                        payment["Data"]?.Attributes["Code"]?.Value ?? "",
                        payment["Data"]?.Attributes["Description"]?.Value ?? "",
                        Trl.T(payment["Data"]?.Attributes["Type"]?.Value ?? ""),
                        SafeConvert.ToDecimal(payment.Attributes["amount"]?.Value)
                    );
                }
            }
        }

        /// <summary>
        /// Prefers the `ORDER_DELIVERY_ARTICLE_PRICE` custom field and otherwise uses the `Price`
        /// of the first entry under `prices`. When no custom field exists, the article must have a
        /// `prices` child. If that child has no entries, the amount stays zero.
        /// </summary>
        private decimal GetArticleAmount(XmlElement articleNode)
        {
            decimal amount = default(decimal);
            XmlDocument xmlArticle = new XmlDocument();
            // The article is copied into its own document so that the `//` search below looks only
            // inside this article. Run on the original node, it would search the whole
            // transaction.
            xmlArticle.LoadXml(articleNode.OuterXml);
            XmlNode articlePrice = xmlArticle.DocumentElement.SelectSingleNode("//customFields/*[@Name='ORDER_DELIVERY_ARTICLE_PRICE']");
            if (articlePrice != null)
            {
                amount = SafeConvert.ToDecimal(articlePrice["fieldValue"]?.Attributes["objectValue"]?.Value);
            }
            else
            {
                articlePrice = articleNode["prices"];
                if (articlePrice.ChildNodes.Count > 0)
                {
                    amount = SafeConvert.ToDecimal(articlePrice.ChildNodes[0].Attributes["Price"]?.Value);
                }
            }

            return amount;
        }

        /// <summary>
        /// With no payment type selected, every order is kept. Otherwise an order is kept as soon
        /// as one payment's type maps through `_payTypes` to a selected value. An order with no
        /// payments, or with only unmapped types, is discarded.
        /// </summary>
        private bool HasToDiscardOnPaymentTypes(XmlNodeList paymentNodes, StringCollection paymentTypes)
        {
            if (paymentTypes.Count == 0)
            {
                return false;
            }

            foreach (XmlNode payment in paymentNodes)
            {
                var type = payment["Data"]?.Attributes["Type"]?.Value ?? "";
                if (_payTypes.TryGetValue(type, out string typeId) && paymentTypes.Contains(typeId))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// With no payment selected, every order is kept. Otherwise at least one payment node's
        /// `ID` must be among the selected ids. A payment without an `ID` is treated as "0".
        /// </summary>
        private bool HasToDiscardOnPayments(XmlNodeList paymentNodes, StringCollection paymentIds)
        {
            if (paymentIds.Count == 0)
            {
                return false;
            }

            foreach (XmlNode payment in paymentNodes)
            {
                var paymentId = payment["Data"]?.Attributes["ID"]?.Value ?? "0";
                if (paymentIds.Contains(paymentId))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Collects the values of checked items as strings, in the list's checked order. This is
        /// used for the lists whose items are added in code rather than filled by SQL.
        /// </summary>
        private StringCollection GetSelectedIds(DbCheckedListBox listBox)
        {
            StringCollection selectedIds = new StringCollection();

            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in listBox.CheckedItems)
            {
                if (item.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    selectedIds.Add(item.Value.ToString());
                }
            }

            return selectedIds;
        }

        /// <summary>
        /// Doubles single quotes so a text can sit inside a SQL string literal. For example, "it's"
        /// becomes "it''s". A null input returns null.
        /// </summary>
        private static string SqlText(string text)
        {
            return text?.Replace("'", "''");
        }

        /// <summary>
        /// Builds the orders query with all form filters inlined. Status descriptions come from a
        /// derived table of translated literals over `DUAL`, and because that join is inner, only
        /// orders with one of the listed status codes are returned. The date test truncates the
        /// order timestamp, so both end dates are included whole. Price level columns start empty
        /// here and are filled later from the transaction XML.
        /// </summary>
        private string CreateOrdersQuery()
        {
            string query =
            $@"SELECT 
  ot.id OrderId, ot.order_datetime OrderDate, ot.total_amount TotalAmount, 
  ot.transaction_data TransactionData, 
  CAST(shops.code AS VARCHAR(30)) ShopCode, shops.description ShopDesc, 
  '' PricelevelCode, '' PricelevelDesc, 
  COALESCE(CAST(cs.code AS VARCHAR(30)), '') ConceptStoreCode, COALESCE(cs.description, '') ConceptStoreDesc, 
  COALESCE(c.code, '') CustomerCode, COALESCE(c.description, '') CustomerDesc, 
  CAST(oot.code AS VARCHAR(30)) OrderTypeCode, oot.description OrderTypeDesc, 
  st.description StatusDesc
FROM ond_transactions ot
  JOIN shops ON ot.shop_id = shops.id
  JOIN ond_order_types oot ON ot.order_type_id = oot.id
  LEFT JOIN concept_stores cs ON ot.concept_store_id = cs.id
  LEFT JOIN customers c ON ot.customer_id = c.id
  JOIN (
    SELECT 0 id, '{SqlText(Trl.T("Draft"))}' description FROM DUAL UNION
    SELECT 1 id, '{SqlText(Trl.T("Ordered"))}' description FROM DUAL UNION
    SELECT 2 id, '{SqlText(Trl.T("Ready to be prepared"))}' description FROM DUAL UNION
    SELECT 3 id, '{SqlText(Trl.T("Prepared"))}' description FROM DUAL UNION
    SELECT 4 id, '{SqlText(Trl.T("Ready to be delivered"))}' description FROM DUAL UNION
    SELECT 5 id, '{SqlText(Trl.T("In delivery"))}' description FROM DUAL UNION
    SELECT 6 id, '{SqlText(Trl.T("Delivered"))}' description FROM DUAL UNION
    SELECT 7 id, '{SqlText(Trl.T("Contested"))}' description FROM DUAL UNION
    SELECT 8 id, '{SqlText(Trl.T("Closed"))}' description FROM DUAL UNION
    SELECT 9 id, '{SqlText(Trl.T("Pending Credit Note"))}' description FROM DUAL UNION
    SELECT 10 id, '{SqlText(Trl.T("Closed And Transaction"))}' description FROM DUAL UNION
    SELECT 11 id, '{SqlText(Trl.T("Deleted"))}' description FROM DUAL UNION
    SELECT 99 id, '{SqlText(Trl.T("New"))}' description FROM DUAL
  ) st ON ot.status = st.id
WHERE 
  (TRUNCDATE(ot.order_datetime) BETWEEN {SqlHelper.ToChar(edDateFrom.DbValue)} AND {SqlHelper.ToChar(edDateTo.DbValue)})
  {VisibilityAnalyser.GetShopIDMacroFromVisibility(cbVisibilityCriteria.DbValue.ToString())}
  {SqlHelper.GetIdListSqlFilter("ot.shop_id", clbShops.GetSelectedItemsIDs())}
  {SqlHelper.GetIdListSqlFilter("ot.concept_store_id", clbConceptStores.GetSelectedItemsIDs())}
  {SqlHelper.GetIdListSqlFilter("ot.order_type_id", clbServiceTypes.GetSelectedItemsIDs())}
  {SqlHelper.GetIdListSqlFilter("ot.status", GetSelectedIds(clbOrderStatuses))}
";
            return query;
        }

        #endregion Methods
    }
}
