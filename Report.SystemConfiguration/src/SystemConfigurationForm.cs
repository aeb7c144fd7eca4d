/*
 * Collects a date and time window plus optional checked selections of server services, admin
 * terminals, shops and tills, then builds a configuration report from stored XML snapshots. On
 * Load the date editors are set to today, the language combo is filled and the checked-list events
 * are hooked. The Start button calls PrepareReport, which runs three queries, merges their rows
 * and expands each row's XML into the detail table before ExecuteReport renders it. The three
 * query builders compute the same window from the four date and time editors. A Clear button is
 * enabled only while some checked list has search text or a checked item, and it clears every
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;


namespace Report.SystemConfiguration
{
  /// <summary>
  /// Members such as cbCustomReports, CheckedListBoxes, ReportLogo, ReportLanguage, btnStart and
  /// btnClose are not declared here and come from ReportParameterForm.
  /// </summary>
  public class SystemConfigurationForm : ReportParameterForm
  {
    #region fields

    private IContainer components;
    protected DbComboBox cbLanguage;
    protected QUAVORIXLabelControl lblLanguage;
    private QUAVORIXLabelControl lblParametersSet;
    private DbReportParameterSaver dbReportParameterSaver;
    private GroupControl gbShops;
    private DbCheckedListBox clbShops;
    private GroupControl gbTills;
    private DbCheckedListBox clbTills;
    private GroupControl gcAdmins;
    private DbCheckedListBox clbAdmins;
    private DbDateEdit edDateTo;
    private QUAVORIXLabelControl lblTimeTo;
    private QUAVORIXLabelControl lblDateTo;
    private QUAVORIXLabelControl lblTimeFrom;
    private QUAVORIXLabelControl lblDateFrom;
    private DbTimeEdit edTimeTo;
    private DbTimeEdit edTimeFrom;
    private DbDateEdit edDateFrom;
    private GroupControl gcServerServices;
    private DbCheckedListBox clbServerServices;
    private SimpleButton btnClear;

    #endregion
    #region Properties

    /// <summary>
    /// Tells the base form which report class this form produces; PrepareReport creates an instance
    /// of the same type.
    /// </summary>
    public override Type MasterReportType
    {
      get
      {
        return typeof(SystemConfigurationReport);
      }
    }

    #endregion
    #region Constructors

    public SystemConfigurationForm()
    {
      InitializeComponent();
    }

    #endregion
    #region Events

    private void SystemConfigurationForm_Load(object sender, EventArgs e)
    {
      // Setting the editors to DateTime.Now.Date leaves the time of day at midnight, so the
      // minutes from the time editors are added onto a clean day boundary.
      edDateFrom.DbValue = DateTime.Now.Date;
      edDateTo.DbValue = DateTime.Now.Date;

      FillLanguageCombo(cbLanguage);
      BindDbCheckedListEvent();

      base.RemoveUnusedControls(0);

    }

    private void btnStart_Click(object sender, EventArgs e)
    {
      XtraReport report;
      DataSet data;

      // If a query or ReadXml throws while preparing, ExecuteReport is never reached and the
      // exception leaves this handler.
      if (PrepareReport(out report, out data))
      {
        ExecuteReport(report, data, true, null, true);
      }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Builds the dataset and report from the filters currently on the form. It always returns
    /// true, and a bad snapshot surfaces as an exception thrown from ReadXml.
    /// </summary>
    protected override bool PrepareReport(out XtraReport report, out DataSet data)
    {
      // A new typed dataset and report are created on every run, so pressing Start again never
      // adds rows to an earlier run's data.
      SystemConfigurationDataSet dataSet = new SystemConfigurationDataSet();
      SystemConfigurationReport res = new SystemConfigurationReport();
      data = dataSet;
      report = res;
      cbCustomReports.LoadReportState(res);

      // Rows are merged in this order: server services, then admins, then front ends. The "1.",
      // "2." and "3." prefixes on applicationType keep the same order wherever the report sorts on
      // that column.
      DataTable tmpTable = new DataTable();
      // The empty tmpTable takes its columns from the first table merged into it, and later merges
      // match columns by name, so the three queries must return the same column names.
      tmpTable.Merge(Globals.SelectDataTable(CreateServerServiceQuery()));
      tmpTable.Merge(Globals.SelectDataTable(CreateAdminQuery()));
      // Front-end rows are sorted by shop code, then till code, and the two code columns are then
      // dropped. They exist only for sorting, and keeping them would add columns to tmpTable that
      // the other two queries do not have.
      DataTable frontEndConfigurations = new SortHelper().SortDataTable(Globals.SelectDataTable(CreateFrontEndQuery()), "shop_code", "till_code");
      frontEndConfigurations.Columns.Remove("shop_code");
      frontEndConfigurations.Columns.Remove("till_code");
      tmpTable.Merge(frontEndConfigurations);
      
      
      
      DataTable summaryTable = dataSet.configuration_detail_data;
      foreach (DataRow row in tmpTable.Rows)
      {
        // These defaults stamp every row merged in from this snapshot's XML with its type, name
        // and timestamp, since the XML carries none of them. They must be set before the Merge
        // below and are overwritten on each pass, so each snapshot's rows take the values of their
        // own source row.
        summaryTable.Columns["conf_type"].DefaultValue = row["applicationType"];
        summaryTable.Columns["conf_name"].DefaultValue = row["applicationName"];
        summaryTable.Columns["conf_last_update_timestamp"].DefaultValue = row["last_update_timestamp"];
        // A DBNull value converts to an empty string, so rows with no snapshot are skipped as well
        // and add no detail rows.
        if (string.IsNullOrEmpty(row["CONFIGURATION_DATA"].ToString()))
          continue;
        DataSet xml = new DataSet();
        StringReader reader = new StringReader(row["CONFIGURATION_DATA"].ToString());
        try
        {
          // Prohibiting DTDs and clearing the resolver means a snapshot containing a DOCTYPE
          // throws instead of loading, and no external resource is ever fetched.
          XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
          using (XmlReader xmlReader = XmlReader.Create(reader, settings))
            xml.ReadXml(xmlReader);
        }
        finally
        {
          // The reader is closed even when parsing throws, and the exception still propagates out
          // of PrepareReport.
          reader.Close();
        }
        // Only the first table read from the XML is merged. A snapshot that yields no tables adds
        // no detail rows.
        if (xml.Tables.Count > 0)
          summaryTable.Merge(xml.Tables[0]);
      }
      // Logo and header texts are filled only after all detail rows have been merged.
      SetReportLayoutVariables(res);
      return true;
    }

    private string CreateServerServiceQuery()
    {
      // The time editors hold minutes since midnight, which are added to the chosen date. For
      // example, a date of the 10th with a time-to of 1439 gives 23:59 on the 10th, and BETWEEN
      // includes both ends.
      int fromTime = Convert.ToInt32(edTimeFrom.DbValue);
      // Convert.ToInt32 turns a null DbValue into 0, which means midnight.
      int toTime = Convert.ToInt32(edTimeTo.DbValue);

      // AddMinutes adds to whatever time the date editor already holds, so a date that is not at
      // midnight shifts the whole window.
      DateTime from = edDateFrom.DateTime.AddMinutes(fromTime);
      DateTime to = edDateTo.DateTime.AddMinutes(toTime);

      // An empty selection is expected to add no id condition, leaving only the time window as the
      // filter.
      return "SELECT '1. Server Service' applicationType, server_name applicationName, last_update_timestamp, configuration_data"
        + " FROM ad_service_configurations"
        + " WHERE last_update_timestamp BETWEEN " + SqlHelper.ToChar(from) + " AND " + SqlHelper.ToChar(to)
        + SqlHelper.GetIdListSqlFilter("id", clbServerServices.GetSelectedItemsIDs())
        + " ORDER BY server_name";
    }

    private string CreateAdminQuery()
    {
      // The same window is computed in all three query builders, so any change to how it is
      // derived must be made in each of them.
      int fromTime = Convert.ToInt32(edTimeFrom.DbValue);
      int toTime = Convert.ToInt32(edTimeTo.DbValue);

      DateTime from = edDateFrom.DateTime.AddMinutes(fromTime);
      DateTime to = edDateTo.DateTime.AddMinutes(toTime);

      return "SELECT '2. Admin' applicationType, terminal_name applicationName, last_update_timestamp, configuration_data"
        + " FROM admin_configuration_log"
        + " WHERE last_update_timestamp BETWEEN " + SqlHelper.ToChar(from) + " AND " + SqlHelper.ToChar(to)
        + SqlHelper.GetIdListSqlFilter("id", clbAdmins.GetSelectedItemsIDs())
        + " ORDER BY terminal_name";
    }

    /// <summary>
    /// The applicationName joins the shop code and description, a dash, then the till code and
    /// description. For example, shop 12 "Main" with till 3 "Front" gives "12 Main - 3 Front".
    /// </summary>
    private string CreateFrontEndQuery()
    {
      int fromTime = Convert.ToInt32(edTimeFrom.DbValue);
      int toTime = Convert.ToInt32(edTimeTo.DbValue);

      DateTime from = edDateFrom.DateTime.AddMinutes(fromTime);
      DateTime to = edDateTo.DateTime.AddMinutes(toTime);

      // Shop and till codes are also returned as separate columns, so PrepareReport can sort on
      // them before dropping them.
      return "SELECT '3. FrontEnd' applicationType, CAST(s.code AS VARCHAR(30)) ||' '|| s.description ||' - '|| CAST(t.code AS VARCHAR(30)) ||' '|| t.description applicationName, tc.last_update_timestamp, tc.configuration_data, s.code shop_code, t.code till_code"
        + " FROM ad_till_configurations tc"
        + " INNER JOIN tills t ON tc.till_id = t.id"
        + " INNER JOIN shops s ON t.shop_id = s.id"
        + " WHERE tc.last_update_timestamp BETWEEN " + SqlHelper.ToChar(from) + " AND " + SqlHelper.ToChar(to)
        + SqlHelper.GetIdListSqlFilter("s.id", clbShops.GetSelectedItemsIDs())
        + SqlHelper.GetIdListSqlFilter("t.id", clbTills.GetSelectedItemsIDs())
        + " ORDER BY s.code, t.code";
    }

    private void SetReportLayoutVariables(SystemConfigurationReport report)
    {
      // The report's own image is replaced only when the base form supplies a logo.
      if (ReportLogo != null)
        report.xpbLogo.Image = ReportLogo;

      // The "Printed by" line is translated with Trl.TL into ReportLanguage, while the visibility
      // line goes through TranslateReport.
      report.xrlPrintedBy.Text = Trl.TL("Printed by {0} {1}", ReportLanguage, Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());

      // The operator's visibility criteria row is read so its code and description can be printed
      // under the "Printed by" line.
      DbDataRecord operatorVisibility = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", Globals.Operator["visibility_criteria_id"]));
      
      report.xrlVisibility.Text = TranslateReport("Visibility: {0} {1}", operatorVisibility["code"].ToString(), operatorVisibility["description"].ToString());
    }

    #endregion

    /// <summary>
    /// The designer container is disposed only on an explicit Dispose and not from a finalizer, and
    /// the base form then releases its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. It wires btnStart_Click, btnClear_Click and the Load handler, gives each
    /// checked list the SQL it is filled from, and starts btnClear disabled until EnableClearButton
    /// changes it.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemConfigurationForm));
      this.cbLanguage = new QUAVORIX.Admin.Components.DbComboBox();
      this.lblLanguage = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
      this.gbShops = new DevExpress.XtraEditors.GroupControl();
      this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
      this.gbTills = new DevExpress.XtraEditors.GroupControl();
      this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
      this.gcAdmins = new DevExpress.XtraEditors.GroupControl();
      this.clbAdmins = new QUAVORIX.Admin.Components.DbCheckedListBox();
      this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
      this.lblTimeTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.lblTimeFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edTimeTo = new QUAVORIX.Admin.Components.DbTimeEdit();
      this.edTimeFrom = new QUAVORIX.Admin.Components.DbTimeEdit();
      this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
      this.gcServerServices = new DevExpress.XtraEditors.GroupControl();
      this.clbServerServices = new QUAVORIX.Admin.Components.DbCheckedListBox();
      this.btnClear = new DevExpress.XtraEditors.SimpleButton();
      ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
      this.gcPageOrientation.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbLanguage.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbShops)).BeginInit();
      this.gbShops.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbTills)).BeginInit();
      this.gbTills.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gcAdmins)).BeginInit();
      this.gcAdmins.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.clbAdmins)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gcServerServices)).BeginInit();
      this.gcServerServices.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.clbServerServices)).BeginInit();
      this.SuspendLayout();
      // 
      // btnClose
      // 
      this.btnClose.Location = new System.Drawing.Point(430, 614);
      // 
      // btnStart
      // 
      this.btnStart.Location = new System.Drawing.Point(24, 614);
      this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
      // 
      // lblTitle
      // 
      this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F);
      this.lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
      this.lblTitle.Appearance.Options.UseFont = true;
      this.lblTitle.Appearance.Options.UseForeColor = true;
      this.lblTitle.Appearance.Options.UseTextOptions = true;
      this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblTitle.Size = new System.Drawing.Size(550, 52);
      this.lblTitle.Text = "System Configuration";
      // 
      // gcPageOrientation
      // 
      this.gcPageOrientation.Location = new System.Drawing.Point(21, 557);
      this.gcPageOrientation.Size = new System.Drawing.Size(251, 45);
      this.gcPageOrientation.Visible = QUAVORIX.Admin.Components.Globals.ParamDesignReportEdit;
      // 
      // rdGroupPortrait
      // 
      this.rdGroupPortrait.EditValue = true;
      this.rdGroupPortrait.TabStop = true;
      // 
      // rdGroupLandscape
      // 
      this.rdGroupLandscape.EditValue = false;
      this.rdGroupLandscape.TabStop = false;
      // 
      // lCustomReports
      // 
      this.lCustomReports.Appearance.Options.UseTextOptions = true;
      this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lCustomReports.Location = new System.Drawing.Point(21, 173);
      this.lCustomReports.Size = new System.Drawing.Size(133, 20);
      this.lCustomReports.Visible = QUAVORIX.Admin.Components.Globals.ParamDesignReportEdit;
      // 
      // cbCustomReports
      // 
      this.cbCustomReports.Location = new System.Drawing.Point(160, 173);
      this.cbCustomReports.Size = new System.Drawing.Size(264, 20);
      this.cbCustomReports.Visible = QUAVORIX.Admin.Components.Globals.ParamDesignReportEdit;
      // 
      // lblReportLanguage
      // 
      this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblReportLanguage.Appearance.Options.UseBackColor = true;
      this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
      this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      // 
      // lblCurrency
      // 
      this.lblCurrency.Appearance.Options.UseTextOptions = true;
      this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      // 
      // cbLanguage
      // 
      this.cbLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.cbLanguage.ComboFillSql = null;
      this.cbLanguage.DbController = null;
      this.cbLanguage.DbFieldName = null;
      this.cbLanguage.LabelControl = this.lblLanguage;
      this.cbLanguage.Location = new System.Drawing.Point(160, 147);
      this.cbLanguage.Name = "cbLanguage";
      // 
      // 
      // 
      this.cbLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbLanguage.Properties.PopupSizeable = true;
      this.cbLanguage.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
      this.cbLanguage.Size = new System.Drawing.Size(264, 20);
      this.cbLanguage.TabIndex = 48;
      // 
      // lblLanguage
      // 
      this.lblLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblLanguage.Appearance.Options.UseBackColor = true;
      this.lblLanguage.Appearance.Options.UseTextOptions = true;
      this.lblLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblLanguage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblLanguage.Location = new System.Drawing.Point(21, 144);
      this.lblLanguage.Name = "lblLanguage";
      this.lblLanguage.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblLanguage.Size = new System.Drawing.Size(133, 26);
      this.lblLanguage.TabIndex = 47;
      this.lblLanguage.Text = "Language";
      this.lblLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblParametersSet
      // 
      this.lblParametersSet.Appearance.Options.UseTextOptions = true;
      this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblParametersSet.Location = new System.Drawing.Point(21, 118);
      this.lblParametersSet.Name = "lblParametersSet";
      this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblParametersSet.Size = new System.Drawing.Size(133, 26);
      this.lblParametersSet.TabIndex = 44;
      this.lblParametersSet.Text = "Parameters set";
      this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // dbReportParameterSaver
      // 
      this.dbReportParameterSaver.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.dbReportParameterSaver.Location = new System.Drawing.Point(160, 121);
      this.dbReportParameterSaver.Name = "dbReportParameterSaver";
      this.dbReportParameterSaver.SelectedIndex = -1;
      this.dbReportParameterSaver.Size = new System.Drawing.Size(264, 20);
      this.dbReportParameterSaver.TabIndex = 43;
      // 
      // gbShops
      // 
      this.gbShops.Controls.Add(this.clbShops);
      this.gbShops.Location = new System.Drawing.Point(24, 379);
      this.gbShops.Name = "gbShops";
      this.gbShops.Size = new System.Drawing.Size(248, 174);
      this.gbShops.TabIndex = 49;
      this.gbShops.Text = "Shops";
      // 
      // clbShops
      // 
      this.clbShops.AlphanumericSort = true;
      this.clbShops.CheckOnClick = true;
      this.clbShops.Dock = System.Windows.Forms.DockStyle.Fill;
      this.clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM shops",
        "!!ShopsFilter"};
      this.clbShops.Location = new System.Drawing.Point(2, 20);
      this.clbShops.Name = "clbShops";
      this.clbShops.NullDescription = null;
      this.clbShops.SearchMinNumChars = 0;
      this.clbShops.SearchText = "";
      this.clbShops.SelectedIndex = -1;
      this.clbShops.ShowSearchEdit = true;
      this.clbShops.Size = new System.Drawing.Size(244, 152);
      this.clbShops.TabIndex = 22;
      // 
      // gbTills
      // 
      this.gbTills.Controls.Add(this.clbTills);
      this.gbTills.Location = new System.Drawing.Point(278, 379);
      this.gbTills.Name = "gbTills";
      this.gbTills.Size = new System.Drawing.Size(248, 174);
      this.gbTills.TabIndex = 50;
      this.gbTills.Text = "Tills";
      // 
      // clbTills
      // 
      this.clbTills.AlphanumericSort = true;
      this.clbTills.CheckOnClick = true;
      this.clbTills.Dock = System.Windows.Forms.DockStyle.Fill;
      this.clbTills.ListFillSql = new string[] {
        "SELECT tills.id,CAST(tills.code AS VARCHAR(30))||\' \'||tills.description",
        "FROM tills, shops ",
        "WHERE shops.id=tills.shop_id ",
        "!!ShopsFilter"};
      this.clbTills.Location = new System.Drawing.Point(2, 20);
      this.clbTills.Name = "clbTills";
      this.clbTills.NullDescription = null;
      this.clbTills.SearchMinNumChars = 0;
      this.clbTills.SearchText = "";
      this.clbTills.SelectedIndex = -1;
      this.clbTills.ShowSearchEdit = true;
      this.clbTills.Size = new System.Drawing.Size(244, 152);
      this.clbTills.TabIndex = 23;
      // 
      // gcAdmins
      // 
      this.gcAdmins.Controls.Add(this.clbAdmins);
      this.gcAdmins.Location = new System.Drawing.Point(278, 199);
      this.gcAdmins.Name = "gcAdmins";
      this.gcAdmins.Size = new System.Drawing.Size(248, 174);
      this.gcAdmins.TabIndex = 65;
      this.gcAdmins.Text = "Admins";
      // 
      // clbAdmins
      // 
      this.clbAdmins.CheckOnClick = true;
      this.clbAdmins.Dock = System.Windows.Forms.DockStyle.Fill;
      this.clbAdmins.ListFillSql = new string[] {
        "SELECT id, terminal_name",
        "FROM admin_configuration_log",
        "ORDER BY terminal_name"};
      this.clbAdmins.Location = new System.Drawing.Point(2, 20);
      this.clbAdmins.Name = "clbAdmins";
      this.clbAdmins.NullDescription = null;
      this.clbAdmins.SearchMinNumChars = 0;
      this.clbAdmins.SearchText = "";
      this.clbAdmins.SelectedIndex = -1;
      this.clbAdmins.ShowSearchEdit = true;
      this.clbAdmins.Size = new System.Drawing.Size(244, 152);
      this.clbAdmins.TabIndex = 53;
      // 
      // edDateTo
      // 
      this.edDateTo.DbController = null;
      this.edDateTo.DbFieldName = null;
      this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
      this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
      this.edDateTo.Location = new System.Drawing.Point(160, 95);
      this.edDateTo.Name = "edDateTo";
      // 
      // edDateTo.Properties
      // 
      this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      // 
      // edDateTo.Properties.CalendarTimeProperties
      // 
      this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.edDateTo.Properties.Mask.BeepOnError = true;
      this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
      this.edDateTo.Size = new System.Drawing.Size(96, 20);
      this.edDateTo.TabIndex = 73;
      // 
      // lblTimeTo
      // 
      this.lblTimeTo.Appearance.Options.UseTextOptions = true;
      this.lblTimeTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.lblTimeTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTimeTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblTimeTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblTimeTo.Location = new System.Drawing.Point(262, 92);
      this.lblTimeTo.Name = "lblTimeTo";
      this.lblTimeTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblTimeTo.Size = new System.Drawing.Size(90, 26);
      this.lblTimeTo.TabIndex = 72;
      this.lblTimeTo.Text = "Time to";
      this.lblTimeTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblDateTo
      // 
      this.lblDateTo.Appearance.Options.UseTextOptions = true;
      this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblDateTo.Location = new System.Drawing.Point(21, 92);
      this.lblDateTo.Name = "lblDateTo";
      this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblDateTo.Size = new System.Drawing.Size(133, 26);
      this.lblDateTo.TabIndex = 70;
      this.lblDateTo.Text = "Date to";
      this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblTimeFrom
      // 
      this.lblTimeFrom.Appearance.Options.UseTextOptions = true;
      this.lblTimeFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.lblTimeFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTimeFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblTimeFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblTimeFrom.Location = new System.Drawing.Point(262, 62);
      this.lblTimeFrom.Name = "lblTimeFrom";
      this.lblTimeFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblTimeFrom.Size = new System.Drawing.Size(90, 26);
      this.lblTimeFrom.TabIndex = 71;
      this.lblTimeFrom.Text = "Time from";
      this.lblTimeFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblDateFrom
      // 
      this.lblDateFrom.Appearance.Options.UseTextOptions = true;
      this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblDateFrom.Location = new System.Drawing.Point(21, 62);
      this.lblDateFrom.Name = "lblDateFrom";
      this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblDateFrom.Size = new System.Drawing.Size(133, 26);
      this.lblDateFrom.TabIndex = 69;
      this.lblDateFrom.Text = "Date from";
      this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edTimeTo
      // 
      this.edTimeTo.DbController = null;
      this.edTimeTo.DbFieldName = null;
      this.edTimeTo.DbValue = ((object)(0));
      this.edTimeTo.DefaultValue = 1439;
      this.edTimeTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
      this.edTimeTo.Location = new System.Drawing.Point(360, 95);
      this.edTimeTo.Name = "edTimeTo";
      // 
      // edTimeTo.Properties
      // 
      this.edTimeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.edTimeTo.Properties.Mask.EditMask = "HH:mm";
      this.edTimeTo.Size = new System.Drawing.Size(64, 20);
      this.edTimeTo.TabIndex = 68;
      // 
      // edTimeFrom
      // 
      this.edTimeFrom.DbController = null;
      this.edTimeFrom.DbFieldName = null;
      this.edTimeFrom.DbValue = ((object)(0));
      this.edTimeFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
      this.edTimeFrom.Location = new System.Drawing.Point(360, 65);
      this.edTimeFrom.Name = "edTimeFrom";
      // 
      // edTimeFrom.Properties
      // 
      this.edTimeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.edTimeFrom.Properties.Mask.EditMask = "HH:mm";
      this.edTimeFrom.Size = new System.Drawing.Size(64, 20);
      this.edTimeFrom.TabIndex = 67;
      // 
      // edDateFrom
      // 
      this.edDateFrom.DbController = null;
      this.edDateFrom.DbFieldName = null;
      this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
      this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
      this.edDateFrom.Location = new System.Drawing.Point(160, 65);
      this.edDateFrom.Name = "edDateFrom";
      // 
      // edDateFrom.Properties
      // 
      this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      // 
      // edDateFrom.Properties.CalendarTimeProperties
      // 
      this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.edDateFrom.Properties.Mask.BeepOnError = true;
      this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
      this.edDateFrom.Size = new System.Drawing.Size(96, 20);
      this.edDateFrom.TabIndex = 66;
      // 
      // gcServerServices
      // 
      this.gcServerServices.Controls.Add(this.clbServerServices);
      this.gcServerServices.Location = new System.Drawing.Point(26, 199);
      this.gcServerServices.Name = "gcServerServices";
      this.gcServerServices.Size = new System.Drawing.Size(248, 174);
      this.gcServerServices.TabIndex = 74;
      this.gcServerServices.Text = "Server Services";
      // 
      // clbServerServices
      // 
      this.clbServerServices.CheckOnClick = true;
      this.clbServerServices.Dock = System.Windows.Forms.DockStyle.Fill;
      this.clbServerServices.ListFillSql = new string[] {
        "SELECT id, server_name",
        "FROM ad_service_configurations",
        "ORDER BY server_name"};
      this.clbServerServices.Location = new System.Drawing.Point(2, 20);
      this.clbServerServices.Name = "clbServerServices";
      this.clbServerServices.NullDescription = null;
      this.clbServerServices.SearchMinNumChars = 0;
      this.clbServerServices.SearchText = "";
      this.clbServerServices.SelectedIndex = -1;
      this.clbServerServices.ShowSearchEdit = true;
      this.clbServerServices.Size = new System.Drawing.Size(244, 152);
      this.clbServerServices.TabIndex = 53;
      // 
      // btnClear
      // 
      this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.btnClear.Enabled = false;
      this.btnClear.Location = new System.Drawing.Point(126, 614);
      this.btnClear.Name = "btnClear";
      this.btnClear.Size = new System.Drawing.Size(96, 35);
      this.btnClear.TabIndex = 75;
      this.btnClear.Text = "Clear all";
      this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
      // 
      // SystemConfigurationForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(550, 673);
      this.Controls.Add(this.btnClear);
      this.Controls.Add(this.gcServerServices);
      this.Controls.Add(this.edDateTo);
      this.Controls.Add(this.lblTimeTo);
      this.Controls.Add(this.lblDateTo);
      this.Controls.Add(this.lblTimeFrom);
      this.Controls.Add(this.lblDateFrom);
      this.Controls.Add(this.edTimeTo);
      this.Controls.Add(this.edTimeFrom);
      this.Controls.Add(this.edDateFrom);
      this.Controls.Add(this.gcAdmins);
      this.Controls.Add(this.gbTills);
      this.Controls.Add(this.gbShops);
      this.Controls.Add(this.cbLanguage);
      this.Controls.Add(this.lblLanguage);
      this.Controls.Add(this.lblParametersSet);
      this.Controls.Add(this.dbReportParameterSaver);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MenuText = "System Configuration";
      this.Name = "SystemConfigurationForm";
      this.ReportName = "SystemConfiguration";
      this.RibbonBigButton = true;
      this.RibbonPageGroupName = "Tasks";
      this.Text = "System Configuration";
      this.Load += new System.EventHandler(this.SystemConfigurationForm_Load);
      this.Controls.SetChildIndex(this.cbCustomReports, 0);
      this.Controls.SetChildIndex(this.lCustomReports, 0);
      this.Controls.SetChildIndex(this.cbCurrency, 0);
      this.Controls.SetChildIndex(this.lblCurrency, 0);
      this.Controls.SetChildIndex(this.lblReportLanguage, 0);
      this.Controls.SetChildIndex(this.cbReportLanguage, 0);
      this.Controls.SetChildIndex(this.gcPageOrientation, 0);
      this.Controls.SetChildIndex(this.btnStart, 0);
      this.Controls.SetChildIndex(this.btnClose, 0);
      this.Controls.SetChildIndex(this.lblTitle, 0);
      this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
      this.Controls.SetChildIndex(this.lblParametersSet, 0);
      this.Controls.SetChildIndex(this.lblLanguage, 0);
      this.Controls.SetChildIndex(this.cbLanguage, 0);
      this.Controls.SetChildIndex(this.gbShops, 0);
      this.Controls.SetChildIndex(this.gbTills, 0);
      this.Controls.SetChildIndex(this.gcAdmins, 0);
      this.Controls.SetChildIndex(this.edDateFrom, 0);
      this.Controls.SetChildIndex(this.edTimeFrom, 0);
      this.Controls.SetChildIndex(this.edTimeTo, 0);
      this.Controls.SetChildIndex(this.lblDateFrom, 0);
      this.Controls.SetChildIndex(this.lblTimeFrom, 0);
      this.Controls.SetChildIndex(this.lblDateTo, 0);
      this.Controls.SetChildIndex(this.lblTimeTo, 0);
      this.Controls.SetChildIndex(this.edDateTo, 0);
      this.Controls.SetChildIndex(this.gcServerServices, 0);
      this.Controls.SetChildIndex(this.btnClear, 0);
      ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
      this.gcPageOrientation.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbLanguage.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbShops)).EndInit();
      this.gbShops.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbTills)).EndInit();
      this.gbTills.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gcAdmins)).EndInit();
      this.gcAdmins.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.clbAdmins)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gcServerServices)).EndInit();
      this.gcServerServices.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.clbServerServices)).EndInit();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// ItemCheck and SearchTextChanged are hooked on every checked list the base form exposes, so
    /// the Clear button state follows any of them.
    /// </summary>
    private void BindDbCheckedListEvent()
    {
      foreach (var control in base.CheckedListBoxes)
      {
        control.SearchTextChanged += SearchTextChanged;
        control.ItemCheck += ItemCheck;
      }
    }

    /// <summary>
    /// Both list handlers ignore their arguments and only recompute the Clear button state.
    /// </summary>
    private void ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
    {
      EnableClearButton();
    }

    private void SearchTextChanged(object sender, EventArgs e)
    {
      EnableClearButton();
    }

    private void btnClear_Click(object sender, EventArgs e)
    {
      // Every list in CheckedListBoxes is cleared. The button state changes only through the list
      // events hooked in BindDbCheckedListEvent.
      foreach (var control in base.CheckedListBoxes)
        control.Clear();
    }

    private void EnableClearButton()
    {
      bool enable = false;
      foreach (var control in base.CheckedListBoxes)
      {
        // The button is enabled as soon as any list has search text or at least one checked item,
        // and the loop stops at the first match.
        enable = !string.IsNullOrEmpty(control.SearchText) || control.GetSelectedItemsIDs().Count > 0;
        if (enable)
          break;
      }
      // When CheckedListBoxes is empty, enable stays false and the button is disabled.
      btnClear.Enabled = enable;
    }
  }
}
