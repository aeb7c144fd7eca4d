/*
 * Builds the suspended transactions report from the choices on this form. When Start is clicked,
 * PrepareReport reads su_customers rows filtered in SQL by the selected shops and an optional card
 * number wildcard, parses each row's transaction_data XML, keeps only those matching the selected
 * tills and customer, sorts them and copies them into a SuspTransDataSet for SuspTransReport. Till
 * and shop details are looked up per till ID and cached in resolvedTills, which each run clears
 * first. SetReportLayoutVariables then fills the report header labels, and the IScheduledReport
 * members forward to the base form's members.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace Report.SuspendedTransactionsByCustomer
{
    public class ReportSuspTransParametersForm : ReportParameterForm, IScheduledReport
    {
        private IContainer components;
        private GroupBox gbShops;
        private DbCheckedListBox clbShops;
        private GroupBox gbTills;
        private DbCheckedListBox clbTills;
        private Label lblParametersSet;
        private DbReportParameterSaver dbReportParameterSaver;
        private DevExpress.XtraEditors.GroupControl gbCustomer;
        private Label lblWildcardNumber;
        /// <summary>
        /// Optional card number pattern; when it holds a value it goes through
        /// SqlHelper.QuoteConvertWildcards and becomes a LIKE filter on card_num in the query.
        /// </summary>
        private DbTextEdit edWildcardNmber;
        /// <summary>
        /// Optional single customer; DBNull means no customer filter, otherwise its value is
        /// compared as text with the customer ID inside each transaction's XML.
        /// </summary>
        private DbSearchComboBox cbCustomer;

	    public override Type MasterReportType
        {
            get { return typeof (SuspTransReport); }
        }

        /// <summary>
        /// Container for till data that is requested from database
        /// to avoid doing these requests more than once for the same till.
        /// </summary>
        private readonly SortedList<int, TillInfo> resolvedTills = new SortedList<int, TillInfo>();

        public ReportSuspTransParametersForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PrepareReport in this class always returns true, so ExecuteReport runs on every click.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            DevExpress.XtraReports.UI.XtraReport report;
            DataSet data;
            if (PrepareReport(out report, out data))
                ExecuteReport(report, data, true, null, true);
        }

        /// <summary>
        /// Shop and wildcard filters run in SQL, but till and customer filters can only run after
        /// parsing the XML, because those values live inside transaction_data.
        /// </summary>
        protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out DataSet data)
        {
            var dataSet = new SuspTransDataSet();
            var suspTransReport = new SuspTransReport();
            report = suspTransReport;
            cbCustomReports.LoadReportState(report);

            // Clearing the cache makes each run read till and shop data fresh instead of reusing
            // values from an earlier run.
            resolvedTills.Clear();

            // fetch suspended transactions filtered by selected shops...
            var sql = new System.Text.StringBuilder();
            // The 1=1 condition gives a valid WHERE clause to which the optional filter fragments
            // are appended.
            sql.AppendFormat("SELECT * FROM su_customers WHERE 1=1 {0} ", SqlHelper.GetIdListSqlFilter("shop_id", clbShops.GetSelectedItemsIDs()));
            if (edWildcardNmber.DbValue != DBNull.Value)
                sql.AppendFormat("AND card_num LIKE {0} ", SqlHelper.QuoteConvertWildcards((edWildcardNmber.DbValue).ToString()));

            var dataTable = Globals.SelectDataTable(sql.ToString());
            // Read once before the loop so every row is checked against the same selection.
            var selectedTills = clbTills.GetSelectedItemsIDs(); // do once here...
            var selectedCustomer = cbCustomer.DbValue;

            var rows = new List<ReportRow>();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                var transactionData = Convert.ToString(dataRow["transaction_data"]);
                // A row whose XML fails to load, or lacks tillID or total, or has a badly
                // formatted transDate, throws inside this block; it is logged and skipped, so one
                // bad row does not stop the report.
                try
                {
                    var xdoc = new XmlDocument();
                    xdoc.LoadXml(transactionData);

                    // do till and customer filtering on xml document
                    if (FilterOnTill(selectedTills, xdoc) && FilterOnCustomer(selectedCustomer, xdoc))
                    {
                        rows.Add(BuildSuspTransactionRow(xdoc));
                    }
                }
                catch (Exception exc)
                {
                    Trace.LogException(exc);
                }
            }

            // Order is shop code, then till code, then transaction date; Nullable.Compare puts
            // rows with no date before dated rows of the same shop and till.
            rows.Sort((x, y) =>{
                          var result = x.ShopCode.CompareTo(y.ShopCode);
                          if (result == 0)
                              result = x.TillCode.CompareTo(y.TillCode);
                          if (result == 0)
                              result = Nullable.Compare(x.TransDate, y.TransDate);
                          return result;
                      });

            // create DataSet for transactions parsed from xml
            foreach (var row in rows)
            {
                var targetRow = dataSet.SuspTransactions.NewSuspTransactionsRow();

                targetRow.customer_card_num = row.CustomerCardNum;
                targetRow.customer_description = row.CustomerDescription;
                targetRow.shop_id = row.ShopID;
                targetRow.shop_code = row.ShopCode;
                targetRow.shop_description = row.ShopDescription;
                targetRow.till_id = row.TillID;
                targetRow.till_code = row.TillCode;
                targetRow.till_description = row.TillDescription;
                // No transaction number is read from the XML, so every row gets 0.
                targetRow.trans_num = 0;
                
                // When the XML has no transDate the column is left unassigned rather than given a
                // default date.
                if (row.TransDate.HasValue)
                {
                    targetRow.trans_date = row.TransDate.Value;
                }
                targetRow.total_amount = row.TotalAmount;
                targetRow.customer_code = row.CustomerCode;

                dataSet.SuspTransactions.AddSuspTransactionsRow(targetRow);
            }

            data = dataSet;
            SetReportLayoutVariables(suspTransReport);
            return true;
        }

        /// <summary>
        /// Fields start empty or zero, so a till not found in the database or a transaction without
        /// customer data still yields a row with blank values.
        /// </summary>
        private ReportRow BuildSuspTransactionRow(XmlDocument xdoc)
        {
            var cardNum = string.Empty;
            var customerDescription = string.Empty;
            var shopDescription = string.Empty;
            var tillDescription = string.Empty;
            var customerCode = string.Empty;
            var shopId = 0;
            var shopCode = string.Empty;
            var tillId = 0;
            var tillCode = string.Empty;
            DateTime? transDate = null;
            decimal total = 0;

            // When the root element has this fixed name the transaction element is its first
            // child; otherwise the root itself is the transaction. FilterOnTill and
            // FilterOnCustomer repeat this choice and must stay in step with it.
            var node = xdoc.DocumentElement.Name == "a7ac7e18-7a81-4a04-ba57-30e60aa5f368"
                           ? xdoc.DocumentElement.FirstChild
                           : xdoc.DocumentElement;

            tillId = SafeConvert.ToInt32(node.Attributes["tillID"].InnerText);
            // Invariant culture means a total written as "12.50" reads as 12.50 whatever the
            // machine's locale.
            total = SafeConvert.ToDecimal(node.Attributes["total"].InnerText, CultureInfo.InvariantCulture);

            if (node.Attributes["transDate"] != null)
            {
                // The text must match exactly eight date digits, a T and six time digits; any
                // other form throws and the row is dropped by the catch in PrepareReport.
                transDate = DateTime.ParseExact(node.Attributes["transDate"].InnerText, "yyyyMMddTHHmmss", CultureInfo.InvariantCulture);
            }

            // The ref arguments keep their empty defaults when the till cannot be resolved.
            ResolveTillAndShopData(tillId, ref tillCode, ref tillDescription, ref shopId, ref shopCode, ref shopDescription);

            // The null-conditional chain lets transactions without subItems or customer data pass
            // with empty customer fields, and each missing attribute falls back to an empty
            // string.
            if (node["subItems"]?["QUAVORIX.FrontEnd.BusinessLogic.TransCustomer"]?["Data"] != null)
            {
                cardNum = node["subItems"]["QUAVORIX.FrontEnd.BusinessLogic.TransCustomer"]["Data"].Attributes["CardNum"]?.InnerText ?? string.Empty;
                customerCode = node["subItems"]["QUAVORIX.FrontEnd.BusinessLogic.TransCustomer"]["Data"].Attributes["Code"]?.InnerText ?? string.Empty;
                customerDescription = node["subItems"]["QUAVORIX.FrontEnd.BusinessLogic.TransCustomer"]["Data"].Attributes["Description"]?.InnerText ?? string.Empty;
            }

            return new ReportRow
            {
                TillID = tillId,
                TillCode = tillCode,
                ShopID = shopId,
                ShopCode = shopCode,
                TillDescription = tillDescription,
                ShopDescription = shopDescription,
                CustomerCode = customerCode,
                CustomerCardNum = cardNum,
                CustomerDescription = customerDescription,
                TransDate = transDate,
                TotalAmount = total
            };
        }

        /// <summary>
        /// Found tills are cached by ID, so many transactions on one till cost one query; an ID
        /// with no matching row is not cached and is queried again each time it appears. Only the
        /// first returned row is used.
        /// </summary>
        private void ResolveTillAndShopData(int tillID, ref string tillCode, ref string tillDescription, ref int shopID, ref string shopCode, ref string shopDescription)
        {
            TillInfo info = null;
            if (resolvedTills.ContainsKey(tillID))
            {
                info = resolvedTills[tillID];
            }
            else
            {
                var dt = Globals.SelectDataTable("select t.code till_code, t.description till_description, s.id shop_id, s.code shop_code, s.description shop_description" +
                                                 " from tills t join shops s on t.shop_id=s.id where t.id=" + tillID);
                if (dt.Rows.Count > 0)
                {
                    info = new TillInfo
                    {
                        ShopID = SafeConvert.ToInt32(dt.Rows[0]["shop_id"]),
                        ShopCode = SafeConvert.ToString(dt.Rows[0]["shop_code"]),
                        TillCode = SafeConvert.ToString(dt.Rows[0]["till_code"]),
                        TillDescription = SafeConvert.ToString(dt.Rows[0]["till_description"]),
                        ShopDescription = SafeConvert.ToString(dt.Rows[0]["shop_description"])
                    };
                    resolvedTills.Add(tillID, info);
                }
            }
            if (info != null)
            {
                tillCode = info.TillCode;
                tillDescription = info.TillDescription;
                shopID = info.ShopID;
                shopCode = info.ShopCode;
                shopDescription = info.ShopDescription;
            }
        }

        /// <summary>
        /// Comparison is on the text of the IDs, so tillID "12" passes only if the selected
        /// collection contains exactly "12".
        /// </summary>
        private bool FilterOnTill(StringCollection selectedTills, XmlDocument xdoc)
        {
            if (selectedTills.Count == 0)
            {
                // no selected tills -> no filtering
                return true;
            }
            var node = xdoc.DocumentElement.Name == "a7ac7e18-7a81-4a04-ba57-30e60aa5f368"
                           ? xdoc.DocumentElement.FirstChild
                           : xdoc.DocumentElement;

            var tillIDFromXml = node.Attributes["tillID"].InnerText;
            return selectedTills.Contains(tillIDFromXml);
        }

        /// <summary>
        /// With a customer selected, a transaction that has no customer data compares an empty
        /// string with the selected ID and is excluded.
        /// </summary>
        private bool FilterOnCustomer(object selectedCustomer, XmlDocument xdoc)
        {
            if (selectedCustomer == DBNull.Value)
            {
                return true;
            }

            var customerIDFromXml = string.Empty;
            var node = xdoc.DocumentElement.Name == "a7ac7e18-7a81-4a04-ba57-30e60aa5f368"
                           ? xdoc.DocumentElement.FirstChild
                           : xdoc.DocumentElement;

            if (node?["subItems"]?["QUAVORIX.FrontEnd.BusinessLogic.TransCustomer"]?["Data"] != null)
            {
                // Unlike BuildSuspTransactionRow, a missing ID attribute here throws, so
                // PrepareReport logs and skips that row.
                customerIDFromXml = node["subItems"]["QUAVORIX.FrontEnd.BusinessLogic.TransCustomer"]["Data"].Attributes["ID"].InnerText;
            }

            return selectedCustomer.ToString() == customerIDFromXml;
        }

        /// <summary>
        /// Fills the header labels; codes is reused for shops, tills and the customer text in turn.
        /// </summary>
        private void SetReportLayoutVariables(SuspTransReport report)
        {
            if (ReportLogo != null)
                report.xpbLogo.Image = ReportLogo;
            var codes = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), TranslateReport("All"), true);
            // Adds a space after each comma, so "01,02" prints as "01, 02".
            codes = codes.Replace(",", ", ");
            report.xrlShops.Text = codes;
            codes = GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), TranslateReport("All"), true);
            codes = codes.Replace(",", ", ");
            report.xrlTills.Text = codes;

            // A selected customer takes precedence over the wildcard in the header, and with
            // neither set the translated "All" is shown.
            if (cbCustomer.DbValue != DBNull.Value)
            {
                var customer = Globals.SelectRecord("SELECT code, description FROM customers WHERE id = " + SafeConvert.ToInt32(cbCustomer.DbValue));
                codes = $"{customer["code"]} {customer["description"]}";
            }
            else if (edWildcardNmber.DbValue != DBNull.Value)
            {
                codes = edWildcardNmber.DbValue.ToString();
            }
            else
            {
                codes = TranslateReport("All");
            }
            report.xrlCustomer.Text = codes;
            report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"], Globals.Operator["description"]);
            // Prints the visibility criteria assigned to the current operator, looked up by the
            // operator's visibility_criteria_id.
            var visibility = Globals.SelectRecord($"select code, description from visibility_criteria where id = {Globals.Operator["visibility_criteria_id"]}");
            report.xrlVisibility.Text = TranslateReport("Visibility: {0} {1}", visibility["code"], visibility["description"]);
        }

        private void ReportSuspTransParametersForm_Load(object sender, EventArgs e)
        {
            // Removes the base form's individual currency control from this form when it loads.
            RemoveUnusedControls(BaseControls.IndividualCurrency);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
	        if (disposing && (components != null))
	        {
		        components.Dispose();
	        }
	        base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
	        gbShops = new GroupBox();
	        clbShops = new DbCheckedListBox();
	        gbTills = new GroupBox();
	        clbTills = new DbCheckedListBox();
	        lblParametersSet = new Label();
	        dbReportParameterSaver = new DbReportParameterSaver();
	        gbCustomer = new DevExpress.XtraEditors.GroupControl();
	        lblWildcardNumber = new Label();
	        edWildcardNmber = new DbTextEdit();
	        cbCustomer = new DbSearchComboBox();
	        ((ISupportInitialize)gcPageOrientation).BeginInit();
	        gcPageOrientation.SuspendLayout();
	        ((ISupportInitialize)rdGroupPortrait.Properties).BeginInit();
	        ((ISupportInitialize)rdGroupLandscape.Properties).BeginInit();
	        ((ISupportInitialize)cbReportLanguage.Properties).BeginInit();
	        ((ISupportInitialize)cbCurrency.Properties).BeginInit();
	        gbShops.SuspendLayout();
	        ((ISupportInitialize)clbShops).BeginInit();
	        gbTills.SuspendLayout();
	        ((ISupportInitialize)clbTills).BeginInit();
	        ((ISupportInitialize)gbCustomer).BeginInit();
	        gbCustomer.SuspendLayout();
	        ((ISupportInitialize)edWildcardNmber.Properties).BeginInit();
	        ((ISupportInitialize)cbCustomer.Properties).BeginInit();
	        SuspendLayout();
	        // 
	        // btnClose
	        // 
	        btnClose.Location = new System.Drawing.Point(331, 546);
	        // 
	        // btnStart
	        // 
	        btnStart.Location = new System.Drawing.Point(25, 546);
	        btnStart.Click += btnStart_Click;
	        // 
	        // lblTitle
	        // 
	        lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
	        lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
	        lblTitle.Appearance.Options.UseFont = true;
	        lblTitle.Appearance.Options.UseForeColor = true;
	        lblTitle.Appearance.Options.UseTextOptions = true;
	        lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
	        lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
	        lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
	        lblTitle.Size = new System.Drawing.Size(450, 52);
	        lblTitle.Text = "Suspended Transactions by Customer";
	        // 
	        // gcPageOrientation
	        // 
	        gcPageOrientation.Location = new System.Drawing.Point(102, 496);
	        gcPageOrientation.Visible = true;
	        // 
	        // rdGroupPortrait
	        // 
	        rdGroupPortrait.EditValue = true;
	        rdGroupPortrait.TabStop = true;
	        // 
	        // rdGroupLandscape
	        // 
	        rdGroupLandscape.EditValue = false;
	        rdGroupLandscape.TabStop = false;
	        // 
	        // lCustomReports
	        // 
	        lCustomReports.Appearance.Options.UseTextOptions = true;
	        lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
	        lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
	        lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
	        lCustomReports.Location = new System.Drawing.Point(18, 81);
	        lCustomReports.Size = new System.Drawing.Size(122, 20);
	        lCustomReports.Visible = true;
	        // 
	        // cbCustomReports
	        // 
	        cbCustomReports.Location = new System.Drawing.Point(146, 81);
	        cbCustomReports.Size = new System.Drawing.Size(281, 20);
	        cbCustomReports.Visible = true;
	        // 
	        // cbReportLanguage
	        // 
	        cbReportLanguage.Location = new System.Drawing.Point(146, 107);
	        cbReportLanguage.Size = new System.Drawing.Size(281, 20);
	        // 
	        // lblReportLanguage
	        // 
	        lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
	        lblReportLanguage.Appearance.Options.UseBackColor = true;
	        lblReportLanguage.Appearance.Options.UseTextOptions = true;
	        lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
	        lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
	        lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
	        lblReportLanguage.Location = new System.Drawing.Point(18, 106);
	        lblReportLanguage.Size = new System.Drawing.Size(125, 20);
	        // 
	        // cbCurrency
	        // 
	        cbCurrency.Location = new System.Drawing.Point(146, 133);
	        cbCurrency.Size = new System.Drawing.Size(281, 20);
	        // 
	        // lblCurrency
	        // 
	        lblCurrency.Appearance.Options.UseTextOptions = true;
	        lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
	        lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
	        lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
	        lblCurrency.Location = new System.Drawing.Point(18, 136);
	        lblCurrency.Size = new System.Drawing.Size(125, 20);
	        // 
	        // gbShops
	        // 
	        gbShops.Controls.Add(clbShops);
	        gbShops.Location = new System.Drawing.Point(18, 160);
	        gbShops.Name = "gbShops";
	        gbShops.Size = new System.Drawing.Size(409, 116);
	        gbShops.TabIndex = 35;
	        gbShops.TabStop = false;
	        gbShops.Text = "Shops";
	        // 
	        // clbShops
	        // 
	        clbShops.AlphanumericSort = true;
	        clbShops.CheckOnClick = true;
	        clbShops.ListFillSql = new[] { "SELECT id,CAST(code AS VARCHAR(30))||' '||description", "FROM shops", "!!ShopsFilter" };
	        clbShops.Location = new System.Drawing.Point(8, 17);
	        clbShops.Name = "clbShops";
	        clbShops.NullDescription = null;
	        clbShops.SearchMinNumChars = 0;
	        clbShops.SearchText = "";
	        clbShops.SelectedIndex = -1;
	        clbShops.Size = new System.Drawing.Size(395, 93);
	        clbShops.TabIndex = 22;
	        // 
	        // gbTills
	        // 
	        gbTills.Controls.Add(clbTills);
	        gbTills.Location = new System.Drawing.Point(18, 282);
	        gbTills.Name = "gbTills";
	        gbTills.Size = new System.Drawing.Size(409, 110);
	        gbTills.TabIndex = 34;
	        gbTills.TabStop = false;
	        gbTills.Text = "Tills";
	        // 
	        // clbTills
	        // 
	        clbTills.AlphanumericSort = true;
	        clbTills.CheckOnClick = true;
	        clbTills.ListFillSql = new[] { "SELECT tills.id,CAST(tills.code AS VARCHAR(30))||' '||tills.description", "FROM tills, shops ", "WHERE shops.id=tills.shop_id ", "!!ShopsFilter" };
	        clbTills.Location = new System.Drawing.Point(8, 17);
	        clbTills.Name = "clbTills";
	        clbTills.NullDescription = null;
	        clbTills.SearchMinNumChars = 0;
	        clbTills.SearchText = "";
	        clbTills.SelectedIndex = -1;
	        clbTills.Size = new System.Drawing.Size(395, 93);
	        clbTills.TabIndex = 23;
	        // 
	        // lblParametersSet
	        // 
	        lblParametersSet.Location = new System.Drawing.Point(15, 55);
	        lblParametersSet.Name = "lblParametersSet";
	        lblParametersSet.Size = new System.Drawing.Size(125, 20);
	        lblParametersSet.TabIndex = 37;
	        lblParametersSet.Text = "Parameters set";
	        lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	        // 
	        // dbReportParameterSaver
	        // 
	        dbReportParameterSaver.Location = new System.Drawing.Point(146, 55);
	        dbReportParameterSaver.Name = "dbReportParameterSaver";
	        dbReportParameterSaver.SelectedIndex = -1;
	        dbReportParameterSaver.Size = new System.Drawing.Size(281, 20);
	        dbReportParameterSaver.TabIndex = 36;
	        // 
	        // gbCustomer
	        // 
	        gbCustomer.Controls.Add(lblWildcardNumber);
	        gbCustomer.Controls.Add(edWildcardNmber);
	        gbCustomer.Controls.Add(cbCustomer);
	        gbCustomer.Location = new System.Drawing.Point(18, 398);
	        gbCustomer.Name = "gbCustomer";
	        gbCustomer.Size = new System.Drawing.Size(409, 92);
	        gbCustomer.TabIndex = 40;
	        gbCustomer.Text = "Optional customer selection";
	        // 
	        // lblWildcardNumber
	        // 
	        lblWildcardNumber.Location = new System.Drawing.Point(7, 58);
	        lblWildcardNumber.Name = "lblWildcardNumber";
	        lblWildcardNumber.Size = new System.Drawing.Size(129, 26);
	        lblWildcardNumber.TabIndex = 1;
	        lblWildcardNumber.Text = "Wildcard number";
	        lblWildcardNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	        // 
	        // edWildcardNmber
	        // 
	        edWildcardNmber.DbController = null;
	        edWildcardNmber.DbFieldName = null;
	        edWildcardNmber.Location = new System.Drawing.Point(142, 61);
	        edWildcardNmber.Name = "edWildcardNmber";
	        edWildcardNmber.Size = new System.Drawing.Size(259, 20);
	        edWildcardNmber.TabIndex = 2;
	        // 
	        // cbCustomer
	        // 
	        cbCustomer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
	        cbCustomer.ComboFillSql = new[] { "SELECT id, card_num,code, description", "FROM customers", "!!VisibilityChildFilter", "ORDER BY card_num" };
	        cbCustomer.DbController = null;
	        cbCustomer.DbFieldName = null;
	        cbCustomer.EditWidth = 80;
	        cbCustomer.Location = new System.Drawing.Point(8, 30);
	        cbCustomer.Name = "cbCustomer";
	        cbCustomer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
	        cbCustomer.SearchColumnNames = new[] { "Card Num", "Code", "Description" };
	        cbCustomer.Size = new System.Drawing.Size(393, 20);
	        cbCustomer.TabIndex = 0;
	        cbCustomer.ToOpenFormName = null;
	        // 
	        // ReportSuspTransParametersForm
	        // 
	        Appearance.Options.UseFont = true;
	        ClientSize = new System.Drawing.Size(450, 585);
	        Controls.Add(dbReportParameterSaver);
	        Controls.Add(lblParametersSet);
	        Controls.Add(gbCustomer);
	        Controls.Add(gbShops);
	        Controls.Add(gbTills);
	        IsMultiLanguageEnabled = true;
	        MenuText = "Suspended transactions by customer";
	        Name = "ReportSuspTransParametersForm";
	        ReportName = "ReportSuspendedTransactions";
	        Text = "Suspended Transactions by Customer";
	        Load += ReportSuspTransParametersForm_Load;
	        Controls.SetChildIndex(lCustomReports, 0);
	        Controls.SetChildIndex(gcPageOrientation, 0);
	        Controls.SetChildIndex(cbCurrency, 0);
	        Controls.SetChildIndex(lblCurrency, 0);
	        Controls.SetChildIndex(lblReportLanguage, 0);
	        Controls.SetChildIndex(cbReportLanguage, 0);
	        Controls.SetChildIndex(btnStart, 0);
	        Controls.SetChildIndex(btnClose, 0);
	        Controls.SetChildIndex(lblTitle, 0);
	        Controls.SetChildIndex(gbTills, 0);
	        Controls.SetChildIndex(gbShops, 0);
	        Controls.SetChildIndex(gbCustomer, 0);
	        Controls.SetChildIndex(lblParametersSet, 0);
	        Controls.SetChildIndex(cbCustomReports, 0);
	        Controls.SetChildIndex(dbReportParameterSaver, 0);
	        ((ISupportInitialize)gcPageOrientation).EndInit();
	        gcPageOrientation.ResumeLayout(false);
	        ((ISupportInitialize)rdGroupPortrait.Properties).EndInit();
	        ((ISupportInitialize)rdGroupLandscape.Properties).EndInit();
	        ((ISupportInitialize)cbReportLanguage.Properties).EndInit();
	        ((ISupportInitialize)cbCurrency.Properties).EndInit();
	        gbShops.ResumeLayout(false);
	        ((ISupportInitialize)clbShops).EndInit();
	        gbTills.ResumeLayout(false);
	        ((ISupportInitialize)clbTills).EndInit();
	        ((ISupportInitialize)gbCustomer).EndInit();
	        gbCustomer.ResumeLayout(false);
	        ((ISupportInitialize)edWildcardNmber.Properties).EndInit();
	        ((ISupportInitialize)cbCustomer.Properties).EndInit();
	        ResumeLayout(false);
        }
        #endregion



        #region IScheduledReport Member

        /// <summary>
        /// These explicit interface members pass through to the form's own ReportName and
        /// ReportParameters and to the base class print, mail and save methods.
        /// </summary>
        string IScheduledReport.ReportName
        {
            get
            {
                return ReportName;
            }
            set
            {
                ReportName = value;
            }
        }

        string IScheduledReport.ReportParameters
        {
            get
            {
                return ReportParameters;
            }
            set
            {
                ReportParameters = value;
            }
        }

        void IScheduledReport.Print(string printer)
        {
            base.Print(printer);
        }

        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients)
        {
            base.SendByMail(smtp, mailRecipients);
        }

        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
        {
            base.SendByMail(smtp, mailRecipients, format);
        }

        void IScheduledReport.Save(string path, ReportExportFormat format)
        {
            base.Save(path, format);
        }

        #endregion
    }
}
