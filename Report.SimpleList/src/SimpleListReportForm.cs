/*
 * Builds a list report with up to four sections (articles, groups, operators, customers), one per
 * ticked checkbox, from a parameter form. PrepareReport creates a MainReport and applies the
 * chosen custom layout. For each ticked list, it registers that list's queries against a typed
 * dataset and binds the dataset to the matching subreport. SelectDataTables then runs all the
 * registered queries at once. After that, barcodes are merged into the article rows, and the
 * header and subreport visibility are set. The order matters: layout first, then bindings, then
 * data, then the barcode merge, and the header last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace Report.SimpleList
{
    /// <summary>
    /// Parameter form for the simple list report. Each ticked box adds one list to the report, and
    /// the same preparation path serves both the Start button and scheduled runs.
    /// </summary>
    public class SimpleListReportForm : ReportParameterForm, IScheduledReport
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The Checked state of these four boxes is read twice. PrepareReport uses it to decide
        /// which queries are registered, and SetReportLayoutVariables uses it to decide which
        /// subreports are shown, so the two always agree.
        /// </summary>
        private QUAVORIX.Admin.Components.DbCheckEdit dbCbArticle;
        private QUAVORIX.Admin.Components.DbCheckEdit dbCbGroups;
        private QUAVORIX.Admin.Components.DbCheckEdit dbCbOperators;
        private QUAVORIX.Admin.Components.DbCheckEdit dbCbCustomers;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
        private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;

        /// <summary>
        /// This is the same type that PrepareReport instantiates and later casts the report to, so
        /// the cast there always succeeds.
        /// </summary>
        public override Type MasterReportType
        {
            get { return typeof(MainReport); }
        }

        public SimpleListReportForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An interactive run. Nothing is executed when preparation fails.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            XtraReport report;
            DataSet data;
            // The data argument is always null here, because PrepareReport sets it to null and
            // never replaces it. The rows reach the report through the DataSource of each
            // subreport.
            if (PrepareReport(out report, out data))
                ExecuteReport(report, data, true, null, true);
        }

        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            // All four datasets are created even when their box is unticked.
            // ProcessArticlesDataSet can therefore always receive a non-null articlesData.
            var articlesData = new ArticlesDataSet();
            var groupsData = new GroupsDataSet();
            var operatorsData = new OperatorsDataSet();
            var customersData = new CustomersDataSet();
            report = new MainReport();
            data = null;
            // The chosen custom layout is loaded before the data sources are assigned. The
            // assignments below therefore land on the subreports of the loaded layout.
            cbCustomReports.LoadReportState(report);
            // LoadReportState gets the same object that was created as a MainReport, so the report
            // variable still refers to a MainReport here.
            var mainReport = (MainReport)report;

            // Collects dataset, table name and SQL for each ticked list. Nothing runs against the
            // database until SelectDataTables is called.
            var queries = new ReportQueries();

            if (dbCbArticle.Checked)
                CreateArticlesReport(queries, articlesData, mainReport);

            if (dbCbGroups.Checked)
                CreateGroupsReport(queries, groupsData, mainReport);

            if (dbCbOperators.Checked)
                CreateOperatorsReport(queries, operatorsData, mainReport);

            if (dbCbCustomers.Checked)
                CreateCustomersReport(queries, customersData, mainReport);

            // Queries only run after every ticked list has registered its tables. On false, the
            // method returns before the layout is touched.
            if (!SelectDataTables(queries))
                return false;

            // This runs even when Articles is unticked. Both tables are then empty and the loop
            // does nothing.
            ProcessArticlesDataSet(articlesData);

            SetReportLayoutVariables(mainReport);
            return true;
        }

        /// <summary>
        /// Articles and barcodes are loaded as two tables of one dataset. Barcodes cannot be
        /// flattened into one row per article in SQL here, so ProcessArticlesDataSet joins them in
        /// memory afterwards.
        /// </summary>
        private void CreateArticlesReport(ReportQueries queries, ArticlesDataSet articlesData, MainReport mainReport)
        {
            queries.Add(articlesData, "articles_data", CreateArticlesQuery());
            queries.Add(articlesData, "barcodes_data", CreateBarcodesQuery());
            // The dataset is bound while it is still empty. The rows arrive later through the
            // queries registered just above, into this same dataset instance.
            mainReport.srArticles.ReportSource.DataSource = articlesData;
        }

        private void CreateGroupsReport(ReportQueries queries, GroupsDataSet groupsData, MainReport mainReport)
        {
            queries.Add(groupsData, "groups_data", CreateGroupsQuery());
            mainReport.srGroups.ReportSource.DataSource = groupsData;
        }

        private void CreateOperatorsReport(ReportQueries queries, OperatorsDataSet operatorsData, MainReport mainReport)
        {
            queries.Add(operatorsData, "operators_data", CreateOperatorsQuery());
            mainReport.srOperators.ReportSource.DataSource = operatorsData;
        }

        private void CreateCustomersReport(ReportQueries queries, CustomersDataSet customersData, MainReport mainReport)
        {
            queries.Add(customersData, "customers_data", CreateCustomersQuery());
            mainReport.srCustomers.ReportSource.DataSource = customersData;
        }

        private string CreateArticlesQuery()
        {
            // The translated Yes and No are quoted so they can be placed in the SQL as literals.
            // Flag value 0 maps to {0} (No) and 1 maps to {1} (Yes). Any other value gives NULL.
            var yes = SqlHelper.Quote(Trl.TL("Yes", ReportLanguage));
            var no = SqlHelper.Quote(Trl.TL("No", ReportLanguage));
            // The price level fills {2} in the LEFT JOIN on prices. When GetPriceLevel returns 0,
            // only price rows with pricelevel_id 0 can match. Because visibility_criteria and
            // measure_units are inner joins, an article without a matching row in either of them
            // is left out of the list.
            var priceLevel = GetPriceLevel();

            // The description falls back in this order: translated short description, translated
            // description, base short description, base description. The barcode starts empty and
            // is filled in afterwards from the barcodes table.
            return string.Format("SELECT " +
                          "a.id, a.Code, a.fastcode, " +
                          "COALESCE(losa.description, lola.description, a.short_description, a.description) AS description, " +
                          "a.notes1, a.notes2, a.notes3, " +
                          "vc.description visibility, " +
                          "CASE a.is_valid WHEN 0 THEN {0} WHEN 1 THEN {1} END is_valid, " +
                          "CAST(ga.code AS VARCHAR(30))||' '||ga.description AS GroupA, " +
                          "CAST(gb.code AS VARCHAR(30))||' '||gb.description AS GroupB, " +
                          "CAST(gc.code AS VARCHAR(30))||' '||gc.description AS GroupC, " +
                          "CAST(gd.code AS VARCHAR(30))||' '||gd.description AS GroupD, " +
                          "v1.description VAT1, v2.description VAT2, v3.description VAT3, v4.description VAT4, " +
                          "'' as barcode, " +
                          "COALESCE(lbl.description, mu.short_description) measure_unit, a.tare, " +
                          "a.reference_price, a.reference_formula, a.discount_supplement_behaviour, " +
                          "CASE a.non_food WHEN 0 THEN {0} WHEN 1 THEN {1} END non_food, " +
                          "CASE a.not_printed WHEN 0 THEN {0} WHEN 1 THEN {1} END not_printed, " +
                          "CASE a.prompt_price WHEN 0 THEN {0} WHEN 1 THEN {1} END prompt_price, " +
                          "p.price price " +
                        "FROM articles a " +
                        "INNER JOIN visibility_criteria vc ON vc.id = a.visibility_criteria_id " +
                        "LEFT JOIN prices p ON a.id = p.article_id AND p.pricelevel_id = {2} " +
                        "LEFT JOIN lan_articles lola ON (lola.field_name = 'DESCRIPTION'  AND lola.language_id = {3} AND lola.parent_id = a.id) " +
                        "LEFT JOIN lan_articles losa ON (losa.field_name = 'SHORT_DESCRIPTION'  AND losa.language_id = {3} AND losa.parent_id = a.id) " +
                        "INNER JOIN measure_units mu ON (a.measure_unit_id = mu.id) " +
                        "LEFT JOIN lan_measure_units lbl ON (lbl.field_name = 'SHORT_DESCRIPTION' AND lbl.language_id = {3} AND lbl.parent_id = mu.id) " +
                        "LEFT JOIN Groups ga ON ga.id = a.group_a_id " +
                        "LEFT JOIN Groups gb ON gb.id = a.group_b_id " +
                        "LEFT JOIN Groups gc ON gc.id = a.group_c_id " +
                        "LEFT JOIN Groups gd ON gd.id = a.group_d_id " +
                        "LEFT JOIN Vats v1 ON v1.id = a.vat1_id " +
                        "LEFT JOIN Vats v2 ON v2.id = a.vat2_id " +
                        "LEFT JOIN Vats v3 ON v3.id = a.vat3_id " +
                        "LEFT JOIN Vats v4 ON v4.id = a.vat4_id " +
                        "WHERE 1 = 1 " +
                        "!!VisibilityChildFilter(a.) " +
                        "ORDER BY a.Code", no, yes, priceLevel, Trl.LanguageCodeToHash(ReportLanguage));
        }

        private int GetPriceLevel()
        {
            // Only global price levels are read. The ORDER BY code makes the first row the one
            // with the lowest code.
            var priceLevels = Globals.SelectDataTable("SELECT * FROM pricelevels WHERE global_pricelevel = 1 ORDER BY code");
            List<int> ids = new List<int>();
            foreach (DataRow row in priceLevels.Rows)
            {
                // Each Id is converted to int, so a NULL Id here would throw rather than be
                // skipped.
                ids.Add(Convert.ToInt32(row["Id"]));
            }
            // The lowest-coded global price level wins. If none exists, the result is 0.
            return ids.FirstOrDefault();
        }

        private string CreateBarcodesQuery()
        {
            // This reads the barcodes of every article, not just the listed ones. Rows for
            // articles that are not in Articles_Data end up in the map but are never looked up.
            return @"SELECT b.article_id, b.barcode FROM barcodes b";
        }

        /// <summary>
        /// OwnerGroup is NULL for groups that have no owner group.
        /// </summary>
        private string CreateGroupsQuery()
        {
            // The owner is shown as code and description joined by a space. For example, owner
            // code 5 with description Drinks becomes "5 Drinks".
            return "SELECT code, description, notes1, notes2, notes3, " +
                    "(SELECT CAST(code AS VARCHAR(30)) || ' ' || description  FROM groups g2 WHERE g2.id = g1.owner_group_id) OwnerGroup, " +
                    "minimum_customer_age " +
                  "FROM groups g1 ORDER BY code";
        }

        /// <summary>
        /// These are implicit inner joins. An operator whose visibility criterion or permission
        /// profile has no matching row is left out.
        /// </summary>
        private string CreateOperatorsQuery()
        {
            // Permission and Visibility use the same code-space-description label as the other
            // lists. Enabled is returned as stored, without the Yes/No translation that the
            // articles query applies to its flags.
            return @"
        SELECT o.code, o.description, o.windows_username,
          CAST(pf.code AS VARCHAR(30)) || ' ' || pf.description Permission,
          o.card_num,
          CAST(vc.code AS VARCHAR(30)) || ' ' || vc.description Visibility,
          o.Enabled
        FROM operators o, visibility_criteria vc, permission_profiles pf
        WHERE o.visibility_criteria_id = vc.id 
        AND o.permission_profile_id = pf.id
        !!VisibilityChildFilter
        ORDER BY o.code";
        }

        /// <summary>
        /// Only card types 1 to 5 are listed. The three prepay balances are summed with nulls
        /// counted as 0, so cash 10, voucher NULL and bonus 5 gives 15. A customer with several
        /// subsidies appears once per subsidy.
        /// </summary>
        private string CreateCustomersQuery()
        {
            return @"
        SELECT
          CAST(c.code AS VARCHAR(30)) as code, c.description, c.card_num, c.card_type, 
          c.valid_from, c.valid_to, c.is_valid,
          c.no_manual_input,
          c.balance_on_card,
          CAST(comp.code AS VARCHAR(30)) || ' ' || comp.description company,
          cc.code  || ' ' || cc.description cost_center,
          CAST(s.code AS VARCHAR(30)) || ' ' || s.description subsidy,
          coalesce(c.prepay_balance_cash,0) + coalesce(c.prepay_balance_voucher,0) + coalesce(c.prepay_balance_bonus,0) prepay_balance, 
          coalesce(c.credit_balance,0) credit_balance 
        FROM customers c 
        LEFT JOIN companies comp on c.company_id = comp.id 
        LEFT JOIN cost_centers cc on c.cost_center_id = cc.id 
        LEFT JOIN customer_subsidies cs on c.id = cs.customer_id
        LEFT JOIN subsidies s on cs.subsidy_id = s.id 
        WHERE c.card_type in (1,2,3,4,5) 
        !!VisibilityChildFilter(c.)
        ORDER BY c.code";
        }

        /// <summary>
        /// Merges Barcodes_Data into the barcode column of Articles_Data. This must run after the
        /// data has been selected.
        /// </summary>
        private void ProcessArticlesDataSet(ArticlesDataSet articlesData)
        {
            // Builds one comma-separated barcode string per article. For example, article 7 with
            // barcodes 111 and 222 maps to "111,222". GroupBy makes the article ids unique, so
            // ToDictionary cannot hit a duplicate key.
            var barcodeMap = articlesData.Barcodes_Data
                .Select(x =>
                {
                    // Barcode is kept as an object. string.Join then calls ToString on each value,
                    // so a DBNull barcode adds an empty entry; for example, 111 and NULL give
                    // "111,".
                    return new
                    {
                        ArticleID = Convert.ToInt32(x["article_id"]),
                        
                        Barcode = x["barcode"]
                    };
                })
                .GroupBy(p => p.ArticleID, (key, grp) => new
                {
                    ArticleID = key,
                    Barcodes = string.Join(",", grp.Select(y => y.Barcode))
                })
                .ToDictionary(a => a.ArticleID, a => a.Barcodes);

            // Articles with no barcode row keep the empty barcode the query selects.
            foreach (var articleRow in articlesData.Articles_Data)
            {
                // The id is converted the same way as article_id above, so the dictionary lookup
                // compares ints with ints.
                var id = Convert.ToInt32(articleRow["id"]);
                if (barcodeMap.ContainsKey(id))
                {
                    // This overwrites the empty string the query selected with the joined
                    // barcodes, such as "111,222".
                    articleRow.barcode = barcodeMap[id];
                }
            }
        }

        private void SetReportLayoutVariables(MainReport report)
        {
            // When no logo is set, the image already in the loaded layout is kept.
            if (ReportLogo != null)
                report.xpbLogo.Image = ReportLogo;

            // The header shows the operator who runs the report, which is not necessarily the
            // owner of any listed data.
            report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());

            // The operator's visibility criterion must exist, because its code and description are
            // read from the returned record.
            var dr = Globals.SelectRecord("SELECT code, description FROM visibility_criteria WHERE id = " + Convert.ToInt32(Globals.Operator["visibility_criteria_id"]));
            // The visibility line uses the report language, like the Yes and No literals, rather
            // than the form's language.
            report.xrlVisibility.Text = Trl.TL("Visibility: {0} {1}", ReportLanguage, dr["code"], dr["description"]);

            // Subreports for unticked lists are hidden, so they print no empty sections.
            report.srArticles.Visible = dbCbArticle.Checked;
            report.srGroups.Visible = dbCbGroups.Checked;
            report.srOperators.Visible = dbCbOperators.Checked;
            report.srCustomers.Visible = dbCbCustomers.Checked;
        }

        /// <summary>
        /// Runs when the form loads, before the user can press Start.
        /// </summary>
        private void SimpleListReportForm_Load(object sender, EventArgs e)
        {
            // Drops the inherited base controls for variables from this form.
            RemoveUnusedControls(0);
        }

        /// <summary>
        /// This releases the designer container and then lets the base form dispose its own
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions the inherited base controls, adds the four list checkboxes and the
        /// parameter-set picker, and wires the Start click and the Load handler. The SetChildIndex
        /// calls fix the z-order of all the controls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleListReportForm));
            this.dbCbArticle = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.dbCbGroups = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.dbCbOperators = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.dbCbCustomers = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCbArticle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCbGroups.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCbOperators.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCbCustomers.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(239, 276);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(13, 276);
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
            this.lblTitle.Size = new System.Drawing.Size(346, 52);
            this.lblTitle.Text = "Simple List Report";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(13, 217);
            this.gcPageOrientation.Size = new System.Drawing.Size(321, 45);
            this.gcPageOrientation.Visible = true;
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
            this.lCustomReports.Location = new System.Drawing.Point(12, 84);
            this.lCustomReports.Size = new System.Drawing.Size(102, 20);
            this.lCustomReports.Visible = true;
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(119, 84);
            this.cbCustomReports.Visible = true;
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(119, 161);
            this.cbReportLanguage.Size = new System.Drawing.Size(215, 20);
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(13, 160);
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(119, 187);
            this.cbCurrency.Size = new System.Drawing.Size(215, 20);
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCurrency.Location = new System.Drawing.Point(13, 186);
            // 
            // dbCbArticle
            // 
            this.dbCbArticle.DbController = null;
            this.dbCbArticle.DbFieldName = null;
            this.dbCbArticle.Location = new System.Drawing.Point(13, 111);
            this.dbCbArticle.Name = "dbCbArticle";
            this.dbCbArticle.Properties.Caption = "Articles";
            this.dbCbArticle.Size = new System.Drawing.Size(134, 20);
            this.dbCbArticle.TabIndex = 3;
            // 
            // dbCbGroups
            // 
            this.dbCbGroups.DbController = null;
            this.dbCbGroups.DbFieldName = null;
            this.dbCbGroups.Location = new System.Drawing.Point(13, 137);
            this.dbCbGroups.Name = "dbCbGroups";
            this.dbCbGroups.Properties.Caption = "Groups";
            this.dbCbGroups.Size = new System.Drawing.Size(134, 20);
            this.dbCbGroups.TabIndex = 4;
            // 
            // dbCbOperators
            // 
            this.dbCbOperators.DbController = null;
            this.dbCbOperators.DbFieldName = null;
            this.dbCbOperators.Location = new System.Drawing.Point(153, 111);
            this.dbCbOperators.Name = "dbCbOperators";
            this.dbCbOperators.Properties.Caption = "Operators";
            this.dbCbOperators.Size = new System.Drawing.Size(181, 20);
            this.dbCbOperators.TabIndex = 5;
            // 
            // dbCbCustomers
            // 
            this.dbCbCustomers.DbController = null;
            this.dbCbCustomers.DbFieldName = null;
            this.dbCbCustomers.Location = new System.Drawing.Point(153, 137);
            this.dbCbCustomers.Name = "dbCbCustomers";
            this.dbCbCustomers.Properties.Caption = "Customers";
            this.dbCbCustomers.Size = new System.Drawing.Size(181, 20);
            this.dbCbCustomers.TabIndex = 6;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblParametersSet.Location = new System.Drawing.Point(12, 58);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(102, 20);
            this.lblParametersSet.TabIndex = 68;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(119, 58);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(215, 20);
            this.dbReportParameterSaver.TabIndex = 69;
            // 
            // SimpleListReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(346, 323);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.dbCbCustomers);
            this.Controls.Add(this.dbCbOperators);
            this.Controls.Add(this.dbCbArticle);
            this.Controls.Add(this.dbCbGroups);
            this.IsMultiLanguageEnabled = true;
            this.MenuText = "Simple List";
            this.Name = "SimpleListReportForm";
            this.ReportName = "SimpleList";
            this.Text = "Simple List Report";
            this.Load += new System.EventHandler(this.SimpleListReportForm_Load);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.dbCbGroups, 0);
            this.Controls.SetChildIndex(this.dbCbArticle, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.dbCbOperators, 0);
            this.Controls.SetChildIndex(this.dbCbCustomers, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCbArticle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCbGroups.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCbOperators.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCbCustomers.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
