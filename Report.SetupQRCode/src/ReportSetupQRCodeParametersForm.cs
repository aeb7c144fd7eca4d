using DevExpress.XtraReports.UI;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.Translation;
using GroupControl = DevExpress.XtraEditors.GroupControl;

namespace Report.SetupQRCode
{
	/// <summary>
	/// Report selection data form
	/// </summary>
	public partial class ReportSetupQRCodeParametersForm : ReportParameterForm, IScheduledReport
	{
		/// <summary>
		/// Master report type
		/// </summary>
		public override Type MasterReportType
		{
			get
			{
				// The report type this form produces, the same class PrepareReport creates.
				return typeof(SetupQRCodeReport);
			}
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ReportSetupQRCodeParametersForm" /> Klasse.
		/// </summary>
		public ReportSetupQRCodeParametersForm()
		{
			InitializeComponent();
		}

		#region button event handlers
		/// <summary>
		/// Handles the Click event of the btnStart control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void btnStart_Click(object sender, EventArgs e)
		{
			// The report runs only when PrepareReport returns true. When the data selection fails,
			// nothing is executed.
			if (PrepareReport(out XtraReport masterReport, out DataSet reportDataSet))
			{
				base.ExecuteReport(masterReport, reportDataSet, true);
			}
		}
		#endregion

		#region loads the data and creates the subreports and the grid/chart-layout

		/// <summary>
		/// Prepares the report.
		/// </summary>
		/// <param name="report">The report.</param>
		/// <param name="data">The data.</param>
		/// <returns>true if master report exists</returns>
		protected override bool PrepareReport(out XtraReport report, out DataSet data)
		{
			SetupQRCodeDataSet reportDataSet = new SetupQRCodeDataSet();
			SetupQRCodeReport masterReport = new SetupQRCodeReport();

			data = reportDataSet;
			report = masterReport;

			// The chosen custom layout is loaded into the new report before the data is queried or
			// the layout variables are set. This keeps the visibility flags and texts set later
			// from being replaced by the loaded layout.
			cbCustomReports.LoadReportState(masterReport);

			ReportQueries reportQueries = new ReportQueries();
			// "QRCodes" is the table in the report dataset that receives the query rows.
			reportQueries.Add(reportDataSet, "QRCodes", CreateQRCodeQuery());

			// If the selection fails, report and data have already been assigned, but the caller
			// must ignore them because false is returned.
			if (!SelectDataTables(reportQueries))
			{
				return false;
			}

			this.SetReportLayoutVariables(masterReport);

			return true;
		}

		
		/// <summary>
		/// Creates the QR code query.
		/// </summary>
		/// <returns>Sql statement as string</returns>
		private string CreateQRCodeQuery()
		{
			string query;

			// Only tills with a stored QR code (last_qrcode not null) are listed. Rows are ordered
			// by shop code, then till code, so each shop's tills print together.
			query =
				"SELECT s.code shop_code, s.description shop_description, tl.code till_code, tl.description till_description, " + 
				"tl.last_qrcode qrcode, tl.qrcode_connection_string qrcodeconnection, tl.qrcode_computer_name computer_name, " + 
				"tl.qrcode_ip_address ip_address, tl.qrcode_subnet_mask subnet_mask, tl.qrcode_default_gateway default_gateway, " +
				"tl.qrcode_dns_server dns_server, tl.qrcode_apply_network_param apply_network_param " +
				"FROM shops s, tills tl " +
				"WHERE s.id = tl.shop_id " +
				SqlHelper.GetIdListSqlFilter("tl.shop_id", clbShops.GetSelectedItemsIDs()) +
				SqlHelper.GetIdListSqlFilter("tl.id", clbTills.GetSelectedItemsIDs()) +
				"AND tl.last_qrcode is not null " +
				"ORDER by s.code, tl.code ASC";

			return query;
		}

		/// <summary>
		/// Sets the report layout variables.
		/// </summary>
		/// <param name="report">The report.</param>
		private void SetReportLayoutVariables(SetupQRCodeReport report)
		{
			// Without a configured logo, the image from the report layout is kept.
			if (ReportLogo != null)
            {
				report.xpbLogo.Image = ReportLogo;
			}

			// "Show details" switches every network label and its value field together. When it is
			// off, the computer name, connection string, IP address, subnet mask, gateway, DNS
			// server and the apply-network flag are all hidden.
			if(cbShowDetails.Checked)
            {
				report.lblApplyNetParams.Visible = true;
				report.lblComputer.Visible = true;
				report.lblConnection.Visible = true;
				report.lblDefaultGateway.Visible = true;
				report.lblDNSServer.Visible = true;
				report.lblIPAddress.Visible = true;
				report.lblSubnetMask.Visible = true;
				report.xrlApplyNetParams.Visible = true;
				report.xrlComputerName.Visible = true;
				report.xrlConnection.Visible = true;
				report.xrlDefaultGateway.Visible = true;
				report.xrlDNSServer.Visible = true;
				report.xrlIPAddress.Visible = true;
				report.xrlSubnetMask.Visible = true;
			} else
            {
				report.lblApplyNetParams.Visible = false;
				report.lblComputer.Visible = false;
				report.lblConnection.Visible = false;
				report.lblDefaultGateway.Visible = false;
				report.lblDNSServer.Visible = false;
				report.lblIPAddress.Visible = false;
				report.lblSubnetMask.Visible = false;
				report.xrlApplyNetParams.Visible = false;
				report.xrlComputerName.Visible = false;
				report.xrlConnection.Visible = false;
				report.xrlDefaultGateway.Visible = false;
				report.xrlDNSServer.Visible = false;
				report.xrlIPAddress.Visible = false;
				report.xrlSubnetMask.Visible = false;
			}

			// operator
			report.xrlPrintedBy.Text = Trl.T("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());

			// title (selected shops)
			string shopCodes = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), Trl.T("All"), true);
			shopCodes = shopCodes.Replace(",", ", ");
			report.xrlShops.Text = shopCodes;

			// title (selected tills)
			string tillCodes = GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), Trl.T("All"), true);
			tillCodes = tillCodes.Replace(",", ", ");
			report.xrlTills.Text = tillCodes;

			// visibility criteria
			DbDataRecord visibilityCriteriaRecord = Globals.SelectRecord("select * from visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);
			report.xrlVisibility.Text = visibilityCriteriaRecord["code"] + " " + visibilityCriteriaRecord["description"];
		}
        #endregion

        /// <summary>
        /// Handles the Load event of the ReportSetupQRCodeParametersForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ReportSetupQRCodeParametersForm_Load(object sender, EventArgs e)
        {
	        // Base-form controls that this report does not use are removed when the form loads.
	        this.RemoveUnusedControls(0);
        }
    }
}
