/*
 * Collects report parameters (locations, outlets, key placeholders, a visibility criterion and a
 * reference date), builds one SQL query over placeholder conversion items and binds the result to
 * a TimeSlotsReport. On load, checking a location rebuilds the outlet list from the checked
 * locations. Changing the visibility criterion refills the outlets under that criterion's macros.
 * PrepareReport switches the visibility macros to the chosen criterion for the query and restores
 * the operator's own criterion in a finally block, so later SQL on the form is unaffected. The
 * IScheduledReport members forward to the inherited members of the same name.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Report.KeyPlaceHolders
{
    public partial class ParametersForm : ReportParameterForm, IScheduledReport
    {
        protected static readonly decimal minPrice = 9M;

        #region IScheduledReport Members

        /// <summary>
        /// These explicit interface members forward to the inherited ReportName, ReportParameters,
        /// Print, SendByMail and Save, so a caller using IScheduledReport gets the same behaviour
        /// as a caller using the form itself.
        /// </summary>
        string IScheduledReport.ReportName
        {
          get { return ReportName; }
          set { ReportName = value; }
        }

        string IScheduledReport.ReportParameters
        {
          get { return ReportParameters; }
          set { ReportParameters = value; }
        }

        void IScheduledReport.Print(string printer)
        {
          Print(printer);
        }

        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients)
        {
          SendByMail(smtp, mailRecipients);
        }

        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
        {
          SendByMail(smtp, mailRecipients, format);
        }

        void IScheduledReport.Save(string path, ReportExportFormat format)
        {
          Save(path, format);
        }

        #endregion

        public ParametersForm()
        {
            InitializeComponent();
        }

      /// <summary>
      /// This is the same report type that PrepareReport creates and fills.
      /// </summary>
      public override Type MasterReportType => typeof(TimeSlotsReport);


      #region Member
      /// <summary>
      /// Cache for the precisionFactor property; 0 means it has not been read from
      /// system_parameters yet.
      /// </summary>
      private int _precisionFactor;
        #endregion
        #region Form_Events

        /// <summary>
        /// The location list's ItemCheck is hooked here, so the outlet list follows the location
        /// checks only after the form has loaded. The reference date defaults to today with the
        /// time dropped.
        /// </summary>
        private void EFTPaymentForm_Load(object sender, EventArgs e)
        {
            clbLocations.CLB.ItemCheck += RefreshShopCLBContents;

            dtEdt.DbValue = DateTime.Now.Date;

            // The AdminShopFilter macro, used in the outlet list SQL, is registered only when the
            // operator has an associated shop.
            if (Admin.GetAssociatedShop() != null)
            {
                SqlParser.AddMacro("AdminShopFilter", "AND shops.id = " + Admin.GetAssociatedShop().ID.ToString());
            }

            BindDbCheckedListEvent();

            RemoveUnusedControls(0);
        }

        /// <summary>
        /// Rebuilds the outlet list so that it holds only outlets of the checked locations, ordered
        /// by code, and keeps the check state of outlets that are still listed. Stale outlets are
        /// dropped.
        /// </summary>
        private void RefreshShopCLBContents(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            // The checked IDs are captured before Clear, because clearing the items also drops
            // their check state.
            StringCollection selectedItems = clbShops.CLB.GetSelectedItemsIDs();

            clbShops.CLB.Items.Clear();

            clbShops.CLB.ListFillSql = new string[1]
            {
                            "SELECT id, CAST(code AS VARCHAR(30)) || ' ' || description " +
                                "          FROM shops" +
                                " WHERE 1=1 " + SqlHelper.GetFilterList(clbLocations.CLB.GetSelectedItemsIDs(), "location_id") +
                                " !!ShopsFilter !!AdminShopFilter" +
                                " ORDER BY code"
            };

            clbShops.FillListBox();

            foreach (CheckedListBoxItem item in clbShops.CLB.Items)
            {
                // Each item's value is a ListboxItem. Its ID is compared as a string because the
                // captured IDs are held in a StringCollection.
                item.CheckState = selectedItems.Contains(((QUAVORIX.Admin.Components.DbCheckedListBox.ListboxItem)item.Value).ID.ToString()) ? CheckState.Checked : CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Both out parameters are assigned before any early return. Returns true only when at
        /// least one outlet and one placeholder are checked, the query runs and at least one row
        /// comes back; in every other case the user sees a message or the query call reports
        /// failure.
        /// </summary>
        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            bool result = false;

            ReportDataSet _dsReport = new ReportDataSet();
            TimeSlotsReport _report = new TimeSlotsReport();

            data = _dsReport;
            report = _report;

            if(clbShops.CLB.GetSelectedItemsIDs().Count != 0 && clbPlaceholders.CLB.GetSelectedItemsIDs().Count != 0)
            {
                try
                {

                    // Points the visibility macros at the chosen criterion, so the query is
                    // filtered by it rather than by the operator's default.
                    VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), Admin.ReadOnlyPricelevelIDs);

                    ReportQueries queries = new ReportQueries();

                    queries.Add(_dsReport, "PlaceHolderConvs", CreateMainQuery());

                    // Returning here from inside the try still runs the finally block, so the
                    // macros are restored on failure as well.
                    if (!SelectDataTables(queries)) return false;

                    // Rows are ordered by location code, then outlet code, then placeholder code.
                    SortDataTable(_dsReport, "PlaceHolderConvs", new string[] { "locCode", "shopCode", "kpCode" });

                    if (_dsReport.PlaceHolderConvs.Count > 0)
                    {
                        cbCustomReports.LoadReportState(_report);
                        _report.DataSource = _dsReport;
                        SetReportLayoutVariables(_report);
                        result = true;
                    }
                    else
                        QUAVORIXMessageBox.Show(Trl.T("No data found"), Trl.T("Message"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                finally
                {
                    VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), Admin.ReadOnlyPricelevelIDs);
                }
            }
            else
                QUAVORIXMessageBox.Show(Trl.T("Please select some shop and placeholder!"), Trl.T("Message"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            return result;
        }


        /// <summary>
        /// Fills three slots after "1=1": the checked outlets, the checked placeholders and an
        /// optional date filter. Locations never appear directly; they act only through which
        /// outlets are listed. The date filter keeps conversions in force on the reference date.
        /// For example, with a reference date of the 10th, a conversion starting on the 1st with no
        /// expiry is kept, and one expiring on the 5th is dropped. The four NULL columns only give
        /// the result set those column names.
        /// </summary>
        private string CreateMainQuery()
        {
            return string.Format(@"
        SELECT
	        l.code	locCode
	        , l.description locDescr
	        , shops.code shopCode
	        , shops.description shopDescr
	        , kp.code kpCode
	        , kp.description kpDescr
	        , kpc.button_name btnName
	        , uom.description uomDescr
	        , kpc.touch_key_text keyText
	        , kpc.conversion_date dtFrom
	        , kpc.conversion_expirydate dtTo
	        , NULL locCodDescr
	        , NULL shopCodDescr
	        , NULL kpCodDescr
	        , NULL btnNameUOM
        FROM 
	        key_placeholders kp
	        INNER JOIN placeholder_conv_items kpc ON kpc.key_placeholder_id = kp.id
	        INNER JOIN placeholder_conv_groups kpcg ON kpc.placeholder_conv_group_id = kpcg.id
	        INNER JOIN shops ON kpcg.shop_id = shops.id
	        INNER JOIN locations l ON shops.location_id = l.id
	        LEFT OUTER JOIN uom_units uom ON kpc.to_uom_unit_id = uom.id
        WHERE
          1=1 {0} {1} {2}",
                 SqlHelper.GetFilterList(clbShops.CLB.GetSelectedItemsIDs(), "shops.id")
                 , SqlHelper.GetFilterList(clbPlaceholders.CLB.GetSelectedItemsIDs(), "kp.id")
                 , dtEdt.DbValue != DBNull.Value ? string.Format("AND kpc.conversion_date <= {0} AND (kpc.conversion_expirydate >= {0} OR kpc.conversion_expirydate IS NULL)", SqlHelper.TO_DATE(dtEdt.DateTime, false)) : ""
                 );
        }


        /// <summary>
        /// Fills the report header: logo, the chosen visibility criterion, the selected locations,
        /// outlets and placeholders (or "All" when none are checked), the reference date, the
        /// printing operator and the operator's own visibility.
        /// </summary>
        private void SetReportLayoutVariables(TimeSlotsReport report)
        {
            if (ReportLogo != null)
                report.xpbLogo.Image = ReportLogo;

            DbDataRecord visibilityRec = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", GetVisibilityCriteriaId()));

            report.xrlVisibilityCriterium.Text = string.Format("{0} {1}"
                                        , visibilityRec["code"]
                                        , visibilityRec["description"]);


            report.xrlLocations.Text = clbLocations.CLB.GetSelectedItemsIDs().Count > 0 ? GetSelectedItems(clbLocations.CLB) : TranslateReport("All");
            report.xrlShops.Text = clbShops.GetSelectedItemsIDs().Length > 0 ? GetSelectedItems(clbShops.CLB) : TranslateReport("All");
            report.xrlPLaceHolders.Text = clbPlaceholders.CLB.GetSelectedItemsIDs().Count > 0 ? GetSelectedItems(clbPlaceholders.CLB) : TranslateReport("All");
            // The "d" format prints the short date of the current culture; an empty date gives an
            // empty label.
            report.xrlPeriod.Text = dtEdt.DbValue != DBNull.Value ? dtEdt.DateTime.ToString("d") : "";

            report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());

            DbDataRecord rec = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", Globals.Operator["visibility_criteria_id"]));
            report.xrlVisibility.Text = TranslateReport("Visibility: {0} {1}", rec["code"].ToString(), rec["description"].ToString());
        }


        /// <summary>
        /// Joins the text of the checked items with ", ", leaving out a leading separator; for
        /// example, items A and B give "A, B". No checked items give an empty string.
        /// </summary>
        private static string GetSelectedItems(DbCheckedListBox dbClb)
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();

            foreach (object obj in dbClb.CheckedItems)
            {
                str.AppendFormat("{0}{1}", str.ToString() == "" ? "" : ", ", obj);
            }

            return str.ToString();
        }

      #endregion


      #region buttons

      /// <summary>
      /// The report runs only when PrepareReport succeeded; when it fails, PrepareReport has
      /// already told the user why.
      /// </summary>
      private void btnStart_Click(object sender, EventArgs e)
      {
        DevExpress.XtraReports.UI.XtraReport report;

        DataSet data;

        bool reportPrepared = this.PrepareReport(out report, out data);

        if (reportPrepared)
        {
          this.ExecuteReport(report, data, true, null, true);
        }
      }

      /// <summary>
      /// Runs when the visibility criterion changes. It refills the outlets under the new
      /// criterion's macros, re-checks the outlets that were checked before, and then calls
      /// CheckAssociatedShop. Only after that does it restore the operator's macros, so the outlet
      /// rebuild inside CheckAssociatedShop also uses the new criterion.
      /// </summary>
      private void SetVisibility(object sender, EventArgs e)
        {
            VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString().ToString(), Admin.ReadOnlyPricelevelIDs);

            StringCollection visibilityShops = clbShops.CLB.GetSelectedItemsIDs();

            clbShops.CLB.Items.Clear();

            clbShops.FillListBox();

            foreach (string shopID in visibilityShops)
            {
                clbShops.CLB.SelectItem(int.Parse(shopID), true);
            }

            CheckAssociatedShop();

            VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), Admin.ReadOnlyPricelevelIDs);
        }
        #endregion

      #region Methods

      /// <summary>
      /// Builds " AND (field &gt;= from AND field &lt;= to)", dropping either bound whose control
      /// holds DBNull; when both are DBNull it returns an empty string. For dates the upper bound
      /// is moved one day later and compared with "&lt;", so the whole last day is included. For
      /// example, the 1st to the 3rd gives field &gt;= 1st AND field &lt; 4th. Unsupported field
      /// types throw.
      /// </summary>
      private static string GetConstraint(string fieldName, IDbControl controlFrom, IDbControl controlTo, FieldTypes fieldType)
      {
        string constraint = "";
        string from, to;
        string compareLower = "<=";

        switch (fieldType)
        {
          case FieldTypes.Date:
          case FieldTypes.DateTime:
            from = controlFrom.DbValue != DBNull.Value ? SqlHelper.TO_DATE((DateTime)controlFrom.DbValue, false) : "";
            to = SqlHelper.TO_DATE(((DateTime)controlTo.DbValue).AddDays(1), false);
            compareLower = "<";
            break;
          case FieldTypes.String:
            from = SqlHelper.ToCharNull(SafeConvert.ToString(controlFrom.DbValue));
            to = SqlHelper.ToCharNull(SafeConvert.ToString(controlTo.DbValue));
            break;
          case FieldTypes.Int:
          case FieldTypes.Currency:
          case FieldTypes.Float:
            from = SqlHelper.TO_NUMBER(SafeConvert.ToDecimal(controlFrom.DbValue));
            to = SqlHelper.TO_NUMBER(SafeConvert.ToDecimal(controlTo.DbValue));
            break;
          default:
            throw new Exception("Type not supported in constraint generation");
        }

        if (controlFrom.DbValue != DBNull.Value)
        {
          constraint = string.Format("{0} >= {1}", fieldName, from);
        }

        // The joining " AND " is worked out after the lower bound, so it appears only when both
        // bounds are present.
        string andString = string.IsNullOrEmpty(constraint) ? "" : " AND ";
        if (controlTo.DbValue != DBNull.Value)
        {
          constraint = string.Format("{2}{3}{0} {4} {1}", fieldName, to, constraint, andString, compareLower);
        }

        if (!string.IsNullOrEmpty(constraint))
        {
          constraint = string.Format(" AND ({0})", constraint);
        }

        return constraint;
      }

      /// <summary>
      /// Toggle checked list box items.
      /// </summary>
      private void ToggleCLBSelection(object sender, EventArgs e)
      {
        DbCheckedListBox clbList = null;

        // Takes the first DbCheckedListBox among the controls that share the button's parent.
        foreach (Control ctrl in ((Control)sender).Parent.Controls)
        {
          if (ctrl is DbCheckedListBox)
          {
            clbList = (DbCheckedListBox)ctrl;
            break;
          }
        }

        if (clbList != null)
        {
          // A button whose name contains "SELECTALL" in any letter case checks every item; any
          // other button unchecks every item.
          bool toSet = ((SimpleButton)sender).Name.ToUpper().Contains("SELECTALL");

          foreach (CheckedListBoxItem item in clbList.Items)
          {
            item.CheckState = toSet ? CheckState.Checked : CheckState.Unchecked;
          }
        }
      }
    #endregion

    /// <summary>
    /// Once the form is shown, the criterion box starts at the operator's own visibility criterion.
    /// </summary>
    private void SummaryForm_Shown(object sender, EventArgs e)
    {
      this.cbVisibilityCriteria.DbValue = System.Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
    }

    /// <summary>
    /// Applies only when the operator has an associated outlet. It fills the locations if they are
    /// empty, checks all of them, rebuilds the outlets, then checks only the associated outlet. If
    /// visibility has removed that outlet from the list, nothing ends up checked and a warning is
    /// shown. Both lists are disabled when the associated outlet is checked and stay enabled
    /// otherwise, or when there is no associated outlet.
    /// </summary>
    private void CheckAssociatedShop()
    {
      bool enabled = true;
      if (Admin.GetAssociatedShop() != null)
      {
        if (clbLocations.CLB.ItemCount == 0)
        {
          clbLocations.FillListBox();
        }
        clbLocations.CLB.SelectAll(true);
        // Null arguments are acceptable here because RefreshShopCLBContents does not read them.
        RefreshShopCLBContents(null, null);
        this.clbShops.CLB.SelectAll(false);
        this.clbShops.CLB.SelectItem(Admin.GetAssociatedShop().ID, true);

        bool associatedShopIsChecked = false;

        foreach (CheckedListBoxItem item in this.clbShops.CLB.Items)
        {
          if (item.CheckState == CheckState.Checked)
          {
            associatedShopIsChecked = true;
            break;
          }
        }

        if (associatedShopIsChecked == false)
        {
          QUAVORIXMessageBox.Show(
            Trl.T("Selected visibility is not compatible with associated shop: '{0}'", Admin.GetAssociatedShop()["description"]),
            Trl.T("Warning"),
            MessageBoxButtons.OK);
        }

        enabled = !associatedShopIsChecked;
      }

      this.clbLocations.Enabled = this.clbShops.Enabled = enabled;
    }


    /// <summary>
    /// Reads num_decimals once and caches ten to the power of (num_decimals + 1), or 10^3 when
    /// num_decimals is 0. For example, num_decimals 2 gives 10^3 = 1000, and 0 also gives 1000.
    /// </summary>
    private int precisionFactor
    {
      get
      {
        if (_precisionFactor == 0)
        {
          _precisionFactor = SafeConvert.ToInt32(Globals.SelectRecord("SELECT * FROM system_parameters")["num_decimals"]);
          _precisionFactor = Convert.ToInt32(Math.Pow(10, _precisionFactor != 0 ? ++_precisionFactor : 3));
        }

        return _precisionFactor;
      }
    }

    /// <summary>
    /// Null cells are left as they are; any other value is divided by the factor. For example,
    /// 12345 with a factor of 1000 becomes 12.345.
    /// </summary>
    private void RemovePrecisionFactor(DataRow row, DataColumn col)
    {
      if (!row.IsNull(col))
        row[col] = SafeConvert.ToDecimal(row[col]) / precisionFactor;
    }

    /// <summary>
    /// Uses the criterion picked in the box and falls back to the operator's own criterion when the
    /// box holds DBNull.
    /// </summary>
    private int GetVisibilityCriteriaId()
    {
      int visibilityId = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
      if (cbVisibilityCriteria.DbValue != DBNull.Value)
      {
        visibilityId = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
      }
      return visibilityId;
    }

    private void SearchTextChanged(object sender, EventArgs e)
    {
      EnableClearButton();
    }

    /// <summary>
    /// Hooks the search-text and item-check events of each checked list box supplied by the base
    /// form to EnableClearButton.
    /// </summary>
    private void BindDbCheckedListEvent()
    {
      foreach (DbCheckedListBox item in CheckedListBoxes)
      {
        item.SearchTextChanged += SearchTextChanged;
        item.ItemCheck += ItemCheck;
      }
    }

    private void ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
    {
      EnableClearButton();
    }

    /// <summary>
    /// Scans the checked list boxes and stops at the first one that has search text or a checked
    /// item.
    /// </summary>
    private void EnableClearButton()
    {
      foreach (DbCheckedListBox item in CheckedListBoxes)
      {
        if (!string.IsNullOrEmpty(item.SearchText) || item.GetSelectedItemsIDs().Count > 0)
        {
          return;
        }
      }
    }

  }
}
