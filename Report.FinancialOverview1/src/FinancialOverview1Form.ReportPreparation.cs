/*
 * Builds the financial overview report. PrepareReport registers SQL queries for shops, tills,
 * operators and groups, plus the optional subreport datasets picked by checkboxes, and loads them
 * through SelectDataTables. It then rounds amounts, works out card commission, withdrawal-adjusted
 * cash, cash to give and net amounts, and binds each dataset to a MainReport subreport or hides
 * that subreport. These steps run in a fixed order because later totals read columns written by
 * earlier ones. Event handlers enable dependent options and refill the operator, shop and till
 * lists for a chosen visibility criteria, and GetSystemParameters supplies the rounding mode and
 * local currency.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Data.SqlClient;


namespace Report.FinancialOverview1
{	
	// Wird ein FORM mit Namen <report>Form.cs erstellt, wird das XtraReport als XtraForm generiert. Sollen Dialogelemente verwendet werden, muss eine Klasse erstellt werden, die von ReportParameterForm erbt.
	public partial class FinancialOverview1Form : ReportParameterForm, IScheduledReport
	{
		/// <summary>
		/// Returns false when SelectDataTables fails or when none of the till, operator or group
		/// reports is checked, and true otherwise. The out report is assigned before loading, so it
		/// holds the MainReport instance even on a false return. The out data is always null,
		/// because the datasets reach the report only through the subreport DataSource assignments
		/// below.
		/// </summary>
		protected override bool PrepareReport(out XtraReport report, out DataSet data)
		{
			ShopsDataset shopsData = new ShopsDataset(); 					// Daten für das Shopsreport
			TillsDataset tillsData = new TillsDataset(); 					// Daten für das Tillsreport
			OperatorsDataset operatorsData = new OperatorsDataset(); 		// Daten für das Operatorsreport
			GroupsDataset groupsData = new GroupsDataset(); 				// Daten für das Groupsreport
			CreditCardsDataset creditCardsData = new CreditCardsDataset(); 	// Daten für das CreditCards-subreport
			VouchersDataset vouchersData = new VouchersDataset(); 			// Daten für das Vouchers-subreport
			CurrenciesDataset currenciesData = new CurrenciesDataset(); 	// Daten für das Currencies-subreport
			DigitalDefinitionsDataset digitalData = new DigitalDefinitionsDataset();// Daten für das Digitale-subreport
			VatsDataset vatsData = new VatsDataset(); 						// Daten für das VAT-subreport
			ArticleCausalsTillDataset artTillData = new ArticleCausalsTillDataset(); // Daten für das Article Causals Tills-subreport
			ArticleCausalsOperatorDataset artOpData = new ArticleCausalsOperatorDataset(); // Daten für das Article Causals Operators-subreport
			FiscalInfoDataset fiscalData = new FiscalInfoDataset(); 		// Daten für das Fiscal Info-subreport
			PaymentDataSet paymentData = new PaymentDataSet(); 		// Daten für das Payment-subreport
			PaymentTypeDataSet paymentTypeData = new PaymentTypeDataSet(); 		// Daten für das PaymentType-subreport
			// Every dataset is created up front, even for unchecked subreports, because later
			// steps read some of them unconditionally (the article causal and fiscal sorts, the
			// VAT field update), so none may be null.
			ReportQueries queries = new ReportQueries();

			// The till id list filters only the base queries of the shops and tills tables; their
			// payment, article and withdrawal queries and every operator query are built without
			// it.
			String sqlChosenTills = GetTillIdList();
			
			#region ShopsDataset queries
			// All four shop queries are registered under the same shops_data table name, so the
			// base, payment, article and withdrawal results belong to the one table that later
			// steps round and recalculate; the tills and operators sections follow the same
			// pattern.
			queries.Add(shopsData, "shops_data", CreateShopsBaseQuery(sqlChosenTills));
			queries.Add(shopsData, "shops_data", CreateShopsPaymentsQuery());
			queries.Add(shopsData, "shops_data", CreateShopsArticlesQuery());
			queries.Add(shopsData, "shops_data", CreateShopsWithdrawalQuery());
			#endregion
			
			#region TillsDataset queries
			queries.Add(tillsData, "tills_data", CreateTillsBaseQuery(sqlChosenTills));
			queries.Add(tillsData, "tills_data", CreateTillsPaymentsQuery());
			queries.Add(tillsData, "tills_data", CreateTillsArticlesQuery());
			queries.Add(tillsData, "tills_data", CreateTillsWithdrawalQuery());
			#endregion

			#region OperatorsDataset queries
			queries.Add(operatorsData, "operators_data", CreateOperatorsBaseQuery());
			queries.Add(operatorsData, "operators_data", CreateOperatorsPaymentsQuery());
			queries.Add(operatorsData, "operators_data", CreateOperatorsArticlesQuery());
			queries.Add(operatorsData, "operators_data", CreateOperatorsWithdrawalQuery());
			#endregion

			#region GroupsDataset queries
			queries.Add(groupsData, "groups_data", CreateGroupsQuery());
			#endregion

			#region Subreports data
			// Subreport queries are registered only for checked options, so an unchecked dataset
			// stays without rows; the binding section at the end tests the same checkboxes again.
			if (chkCreditCardReport.Checked)
				queries.Add(creditCardsData, "creditcard_data", CreateCreditCardsQuery());

			if (chkVoucherReport.Checked)
				queries.Add(vouchersData, "voucher_data", CreateVouchersQuery());			

			if (chkCurrencyReport.Checked)
				queries.Add(currenciesData, "currencies_data", CreateCurrenciesQuery());			

			if (chkDigitalsReport.Checked)
				queries.Add(digitalData, "digital_data", CreateDigitalsQuery());			

			// The radio choice is read once so that the query, the conversion, the
			// calculated-field update and the binding all use the same table: vats_data_bydate
			// when detailed, vats_data when grouped, both held in the one vatsData instance.
			bool vatDetailed = rbVatDetailed.Checked;
			if (chkVATReport.Checked)
			{
				if (vatDetailed)
				{
					queries.Add(vatsData, "vats_data_bydate", CreateVATsQuery(vatDetailed));
				}
				else
				{
					queries.Add(vatsData, "vats_data", CreateVATsQuery(vatDetailed));
				}
			}

			// Both article causal tables load under the single checkbox and are later bound, or
			// hidden, as a pair.
			if (chkArticleCausalsReport.Checked)
			{
				queries.Add(artTillData, "till_artcausals_data", CreateTillsArticleCausalsQuery());
				queries.Add(artOpData, "op_artcausals_data", CreateOperatorsArticleCausalsQuery());			
			}
			
			if (chkFiscalInfoReport.Checked)
				queries.Add(fiscalData, "FiscalInfoTable", CreateTillsFiscalInfoQuery());

			if (chkPaymentReport.Checked)
				queries.Add(paymentData, "PaymentData", CreatePaymentQuery());

			if (chkPaymentTypeReport.Checked)
				queries.Add(paymentTypeData, "PaymentTypeData", CreatePaymentTypeQuery());

			#endregion

			data = null;
			MainReport rpt = new MainReport();
			report = rpt;
			// The currency label and the custom report state from cbCustomReports are applied to
			// rpt before any data is selected, so they are already in place when loading fails and
			// false is returned.
			RegisterCurrencyLabel(rpt.xrlCurrency, false);
			cbCustomReports.LoadReportState(rpt);
			if (!SelectDataTables(queries)) return false;

			#region Convert to current currency
			// Rounding to CentFactor with the roundUp method runs only when the first currency
			// entry is selected; currenciesData and digitalData are not passed through any
			// conversion here.
			if (cbCurrency.SelectedIndex == 0)
			{
				// Shops Report
				ConvertShopsData(shopsData);
	
				// Tills Report	
				ConvertTillsData(tillsData);
	
				//	Operators Report
				ConvertOperatorsData(operatorsData);
	
				//	Groups report
				ConvertGroupsData(groupsData);
	
				// Subreports
				if (chkCreditCardReport.Checked)
					ConvertCreditCardsData(creditCardsData);
	
				if (chkVoucherReport.Checked)
					ConvertVouchersData(vouchersData);
	
				// vatsData and vatsDataByDate needs to be converted separately
				if (chkVATReport.Checked)
					ConvertVatsData(vatsData, vatDetailed);
				
				if (chkArticleCausalsReport.Checked)
				{
					ConvertArtcausalTillData(artTillData);
					ConvertArtcausalOperatorData(artOpData);
				}
				
				if (chkFiscalInfoReport.Checked)
					ConvertFiscalInfoData(fiscalData);
				
				if (chkPaymentReport.Checked)
					ConvertPaymentsData(paymentData);
				
				if (chkPaymentTypeReport.Checked)
					ConvertPaymentsTypeData(paymentTypeData);
			}
			#endregion
			
			// Calculate Credit card commision depending on Credit Card determination at system level
			if (chkCreditCardReport.Checked)
			{
				// Commission runs after the rounding block, so with the first currency selected it
				// works from the rounded credit card amounts; it receives the credit card
				// subreport's ReportSource as well as the data.
				CalculateCreditCardCommission(creditCardsData, rpt.srCreditCards.ReportSource);
			}


			// Este bloque debe ir primero que los demas para que las sumatorias totales sean acumuladas posteriormente
			if (chkIncludeWithdrawal.Checked)
			{
				// Re-calculate deposits column for withdrawal amount in paymentsData & articlesData
				ReCalculateCashIncludingWithdrawal(tillsData);
				// Only tills and operators are recalculated for withdrawals; shopsData keeps its
				// loaded cash figures. Placing this ahead of the CalculateCashToGive calls is what
				// lets those totals include the adjusted amounts.
				ReCalculateCashIncludingWithdrawal(operatorsData);
			}
			
			// Write payment type description
			if (chkPaymentTypeReport.Checked)
			{
				// Descriptions are written into paymentTypeData after loading and before the
				// dataset is bound to srPaymentTypeReport.
				WritePaymentTypeDescription(paymentTypeData);
			}

			// Calculate cashToGive and netAmount, important to do this before subreports datasources are set
			CalculateCashToGive(shopsData);
			// Cash to give and net amount are derived in pairs for shops, tills and operators, and
			// all six calls finish before UpdateGroupsCalculatedFields, which builds the group
			// figures on top of them.
			CalculateNetAmount(shopsData);
			CalculateCashToGive(tillsData);
			CalculateNetAmount(tillsData);
			CalculateCashToGive(operatorsData);
			CalculateNetAmount(operatorsData);

			// Update group hierarchy correctly, now that cashToGive was calculated for all tables
			UpdateGroupsCalculatedFields(groupsData);

			// Update calculated fields in tables
			if (CustomersForm.UsePrepayMode || !VatToResume)
			{
				// This update runs whenever prepay mode is on or VatToResume is false, whether or
				// not chkVATReport is checked; the table is picked by vatDetailed alone, which is
				// one reason vatsData exists even when the VAT subreport is off.
				if (vatDetailed)
					UpdateVatsCalculatedFields(vatsData.vats_data_bydate);
				else
					UpdateVatsCalculatedFields(vatsData.vats_data);
			}
		
			// Operators Subreport
			rpt.srOperators.ReportSource.DataSource = operatorsData;
			// Tills, operators and groups are always bound to their subreports; their checkboxes
			// only hide the subreport and never skip the binding.
			if (!chkOperatorReport.Checked)
				rpt.srOperators.Visible = false;

	
			// Groups Subreport
			rpt.srGroups.ReportSource.DataSource = groupsData;
			if (!chkGroupReport.Checked)
				rpt.srGroups.Visible = false;
				
			// Tills Subreport
			rpt.srTills.ReportSource.DataSource = tillsData;
			if (!chkTillsReport.Checked)
				rpt.srTills.Visible = false;
			
			// Sorting comes after every calculation and before the remaining subreports are bound;
			// the article causal and fiscal tables are sorted even when their subreports are
			// unchecked, in which case they have no rows.
			SortDataTable(artTillData, "till_artcausals_data", new string[] {"shop_code", "till_code"});
			SortDataTable(artOpData, "op_artcausals_data", new string[] {"shop_code", "operator_code"});
			SortDataTable(fiscalData, "fiscalinfotable", new string[] {"shop_code"});

			SortDataTable(tillsData, "tills_data", new string[] {"shop_code", "till_code"});
			// Below this point, the shops, vouchers, currencies, credit cards and digital
			// subreports are hidden either when unchecked or when Tables[0] of their dataset has
			// no rows. The VAT, article causal, fiscal and payment subreports depend on their
			// checkbox alone.
			SortDataTable(shopsData, "shops_data", new string[] {"shop_code"});
			
			// Shops Report
			if (!chkShopsReport.Checked || shopsData.Tables[0].Rows.Count == 0)
				rpt.srShops.Visible = false;
			else
				rpt.srShops.ReportSource.DataSource = shopsData;

			// Vouchers Report
			if (!chkVoucherReport.Checked || vouchersData.Tables[0].Rows.Count == 0)
				rpt.srVouchers.Visible = false;
			else
				rpt.srVouchers.ReportSource.DataSource = vouchersData;

			// Currencies Report
			if (!chkCurrencyReport.Checked || currenciesData.Tables[0].Rows.Count == 0)
				rpt.srCurrencies.Visible = false;
			else
				rpt.srCurrencies.ReportSource.DataSource = currenciesData;

			// Credit Cards Report
			if (!chkCreditCardReport.Checked || creditCardsData.Tables[0].Rows.Count == 0)
				rpt.srCreditCards.Visible = false;
			else
				rpt.srCreditCards.ReportSource.DataSource = creditCardsData;	

			// Digitals Report
			if (!chkDigitalsReport.Checked || digitalData.Tables[0].Rows.Count == 0)
				rpt.srDigital.Visible = false;
			else
				rpt.srDigital.ReportSource.DataSource = digitalData;	

			// Vat Report
			if (!chkVATReport.Checked)
			{
				rpt.srVats.Visible = false;
				rpt.srVatsByDay.Visible = false;
			}
			else if (vatDetailed)
			{
				// Detailed mode binds vatsData to srVatsByDay and hides srVats; grouped mode does
				// the reverse, so at most one VAT subreport is visible.
				rpt.srVatsByDay.ReportSource.DataSource = vatsData;	
				rpt.srVats.Visible = false;
			}
			else
			{
				rpt.srVats.ReportSource.DataSource = vatsData;	
				rpt.srVatsByDay.Visible = false;
			}

			// Article Causals Report
			if (!chkArticleCausalsReport.Checked)
			{
				rpt.srArticleCausalsTills.Visible = false;
				rpt.srArticleCausalsOperators.Visible = false;
			}
			else
			{
				rpt.srArticleCausalsTills.ReportSource.DataSource = artTillData;
				rpt.srArticleCausalsOperators.ReportSource.DataSource = artOpData;
			}

			// Fiscal Info Report
			if (!chkFiscalInfoReport.Checked)
				rpt.srFiscalInfo.Visible = false;
			else
				rpt.srFiscalInfo.ReportSource.DataSource = fiscalData;

			if (chkPaymentReport.Checked)
				rpt.srPaymentReport.ReportSource.DataSource = paymentData;
			else
				rpt.srPaymentReport.Visible = false;

			if (chkPaymentTypeReport.Checked)
				rpt.srPaymentTypeReport.ReportSource.DataSource = paymentTypeData;
			else
				rpt.srPaymentTypeReport.Visible = false;

			// The withdrawal and deposit subreport gets operatorsData, the same dataset bound to
			// srOperators, so it receives the operators table after the withdrawal and
			// cash-to-give steps above.
			if (ckWithdrawalDeposit.Checked)
				rpt.srWithdrawalDepositReport.ReportSource.DataSource = operatorsData;
			else
				rpt.srWithdrawalDepositReport.Visible = false;

			// Layout variables are set only once every DataSource and Visible value is final.
			SetReportLayoutVariables(rpt);

			// This check comes last, so when no till, operator or group report is selected, every
			// query and calculation still runs before the message appears and false is returned.
			if (!chkTillsReport.Checked && !chkOperatorReport.Checked && !chkGroupReport.Checked)
			{
				QUAVORIXMessageBox.Show(this, Trl.T("At Least one of the reports (Till, Operator or Group Report) should be chosen."), Trl.T("Financial Overview"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Switches the visibility macros to the selected criteria so that the operator, shop and
		/// till lists refill under it. It then switches them back to the criteria stored on
		/// Globals.Operator, so the three refills must stay between the two refreshes.
		/// </summary>
		private void CbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
		{
			VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), Admin.ReadOnlyPricelevelIDs);

			clbOperators.FillListBox();
			clbShops.FillListBox();
			clbTills.FillListBox();

			VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), Admin.ReadOnlyPricelevelIDs);
		}

		/// <summary>
		/// After the form is shown, the operator's own criteria is assigned to the selector.
		/// GetSystemParameters then loads the country code, rounding method and local currency
		/// description that the conversion methods use.
		/// </summary>
		private void FinancialOverview1Form_Shown(object sender, EventArgs e)
		{
			// Now that the visibility macros are declared, we can set the first visibility criteria, that's all the "preselect" action parameters relies on:
			cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);

			GetSystemParameters();
		}
		#region Commision configuration

		private void chkVATReport_CheckedChanged(object sender, EventArgs e)
		{
			// The detailed and grouped VAT options only matter while the VAT report is on, so they
			// are enabled exactly while chkVATReport is checked.
			rbVatDetailed.Enabled = chkVATReport.Checked;
			rbVatGrouped.Enabled = chkVATReport.Checked;
		}

		#endregion
		#region mis funciones

		private void rbBookkeepingDate_CheckedChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Builds a comma-terminated list by walking owner links upward: each step appends the
		/// owner id and recurses on it, and a region without an owner appends its own id. Example:
		/// region 5 owned by 3, 3 owned by 1, 1 without owner gives "3," then "1," then "1,", so
		/// "3,1,1,". A start region with no owner, say 5, yields "5,".
		/// </summary>
		string getRegions(String id)
		{
			long regionId;
			// TryParse leaves regionId at 0 when id is not a number, so the lookup then asks for
			// region 0; only the formatted long is placed into the SQL text.
			long.TryParse(id, out regionId);
			DbDataRecord regionRow = Globals.SelectRecord(string.Format(@"select r.id, r.owner_region_id from regions r WHERE r.id = {0}", regionId));
			string regions = "";

			if (regionRow["owner_region_id"] != DBNull.Value)
			{
				regions = regions + regionRow["owner_region_id"]?.ToString() + ",";
				regions = regions + getRegions(regionRow["owner_region_id"].ToString());
			}
			else
			{
				regions = regions + regionRow["id"]?.ToString() + ",";
			}
			return regions;
		}
		#endregion

		private void rbSolarDate_CheckedChanged(object sender, EventArgs e)
		{
			// The effective time and time strip options are enabled only while the solar date
			// option is selected.
			rbTimeEffective.Enabled = rbSolarDate.Checked;
			rbTimeStrip.Enabled = rbSolarDate.Checked;
		}


		private void GetSystemParameters()
		{
			// Reads the single system_parameters row whose id is 0.
			DbDataRecord r = Globals.SelectRecord(@"select * from system_parameters where id = 0");

			countryCode = Convert.ToInt32(r["country"]);
			// Country code 380 selects RoundUp0Dot50 rounding and makes the VAT report checked by
			// default; any other code selects arithmetical rounding with the VAT report unchecked
			// by default.
			roundUp = (countryCode == 380) ? Util.RoundingMethod.RoundUp0Dot50 : Util.RoundingMethod.Arithmetical;
			localCurrencyDescription = r["local_currency_description"].ToString();
			chkVATReport.DefaultValue = countryCode == 380;
		}
		#region Conversión a moneda actual
		//Conversión de moneda de los reportes
		private void ConvertShopsData(ShopsDataset shopsData)
		{
			// Each listed money column is read through ObjectToDecimal and written back rounded to
			// CentFactor with the roundUp method from GetSystemParameters; the tills and operators
			// methods below round the same nineteen columns.
			foreach (DataRow row in shopsData.Tables["shops_data"].Rows)
			{
				row["gross_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["gross_amount"]), CentFactor, roundUp);
				row["tip_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["tip_amount"]), CentFactor, roundUp);
				row["discount_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["discount_amount"]), CentFactor, roundUp);
				row["net_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["net_amount"]), CentFactor, roundUp);
				row["cash_to_give"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["cash_to_give"]), CentFactor, roundUp);
				row["credit_card_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["credit_card_amount"]), CentFactor, roundUp);
				row["credit_card_withdrawal"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["credit_card_withdrawal"]), CentFactor, roundUp);
				row["voucher_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["voucher_amount"]), CentFactor, roundUp);
				row["voucher_withdrawal"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["voucher_withdrawal"]), CentFactor, roundUp);
				row["debitor_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["debitor_amount"]), CentFactor, roundUp);
				row["debitor_withdrawal"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["debitor_withdrawal"]), CentFactor, roundUp);
				row["card_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["card_amount"]), CentFactor, roundUp);
				row["cash_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["cash_amount"]), CentFactor, roundUp);
				// A rounded result equal to zero is replaced by the literal 0.00M, which carries
				// two decimal places; any other value takes the rounded result, computed a second
				// time.
				row["digital_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["digital_amount"]), CentFactor, roundUp) == 0 ? 0.00M : Util.Round(ReportParameterForm.ObjectToDecimal(row["digital_amount"]), CentFactor, roundUp);
				row["other_prepayment_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["other_prepayment_amount"]), CentFactor, roundUp);
				row["cash_prepayment_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["cash_prepayment_amount"]), CentFactor, roundUp);
				row["cheque"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["cheque"]), CentFactor, roundUp);
				row["withdrawal_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["withdrawal_amount"]), CentFactor, roundUp);
				row["deposit_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["deposit_amount"]), CentFactor, roundUp);
			}
		}
		/// <summary>
		/// Same rounding as for shops, applied to tills_data, except that digital_amount is written
		/// as the plain rounded value.
		/// </summary>
		private void ConvertTillsData(TillsDataset tillsData)
		{
			foreach (DataRow row in tillsData.Tables["tills_data"].Rows)
			{
				row["gross_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["gross_amount"]), CentFactor, roundUp);
				row["tip_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["tip_amount"]), CentFactor, roundUp);
				row["discount_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["discount_amount"]), CentFactor, roundUp);
				row["net_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["net_amount"]), CentFactor, roundUp);
				row["cash_to_give"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["cash_to_give"]), CentFactor, roundUp);
				row["credit_card_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["credit_card_amount"]), CentFactor, roundUp);
				row["credit_card_withdrawal"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["credit_card_withdrawal"]), CentFactor, roundUp);
				row["voucher_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["voucher_amount"]), CentFactor, roundUp);
				row["voucher_withdrawal"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["voucher_withdrawal"]), CentFactor, roundUp);
				row["debitor_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["debitor_amount"]), CentFactor, roundUp);
				row["debitor_withdrawal"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["debitor_withdrawal"]), CentFactor, roundUp);
				row["card_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["card_amount"]), CentFactor, roundUp);
				row["cash_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["cash_amount"]), CentFactor, roundUp);
				row["digital_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["digital_amount"]), CentFactor, roundUp);
				row["other_prepayment_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["other_prepayment_amount"]), CentFactor, roundUp);
				row["cash_prepayment_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["cash_prepayment_amount"]), CentFactor, roundUp);
				row["cheque"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["cheque"]), CentFactor, roundUp);
				row["withdrawal_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["withdrawal_amount"]), CentFactor, roundUp);
				row["deposit_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["deposit_amount"]), CentFactor, roundUp);
			}
		}
		/// <summary>
		/// Same rounding as for tills, applied to operators_data, including the plain rounded
		/// digital_amount.
		/// </summary>
		private void ConvertOperatorsData(OperatorsDataset operatorsData)
		{
			foreach (DataRow row in operatorsData.Tables["operators_data"].Rows)
			{
				row["gross_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["gross_amount"]), CentFactor, roundUp);
				row["tip_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["tip_amount"]), CentFactor, roundUp);
				row["discount_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["discount_amount"]), CentFactor, roundUp);
				row["net_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["net_amount"]), CentFactor, roundUp);
				row["cash_to_give"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["cash_to_give"]), CentFactor, roundUp);
				row["credit_card_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["credit_card_amount"]), CentFactor, roundUp);
				row["credit_card_withdrawal"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["credit_card_withdrawal"]), CentFactor, roundUp);
				row["voucher_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["voucher_amount"]), CentFactor, roundUp);
				row["voucher_withdrawal"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["voucher_withdrawal"]), CentFactor, roundUp);
				row["debitor_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["debitor_amount"]), CentFactor, roundUp);
				row["debitor_withdrawal"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["debitor_withdrawal"]), CentFactor, roundUp);
				row["card_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["card_amount"]), CentFactor, roundUp);
				row["cash_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["cash_amount"]), CentFactor, roundUp);
				row["digital_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["digital_amount"]), CentFactor, roundUp);
				row["other_prepayment_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["other_prepayment_amount"]), CentFactor, roundUp);
				row["cash_prepayment_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["cash_prepayment_amount"]), CentFactor, roundUp);
				row["cheque"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["cheque"]), CentFactor, roundUp);
				row["withdrawal_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["withdrawal_amount"]), CentFactor, roundUp);
				row["deposit_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["deposit_amount"]), CentFactor, roundUp);
			}
		}
		private void ConvertGroupsData(GroupsDataset groupsData)
		{
			// Group rows have only four amount columns, each rounded the same way; every other
			// group column keeps its loaded value.
			foreach (DataRow row in groupsData.Tables["groups_data"].Rows)
			{
				row["gross_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["gross_amount"]), CentFactor, roundUp);
				row["discount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["discount"]), CentFactor, roundUp);
				row["vat_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["vat_amount"]), CentFactor, roundUp);
				row["taxable_amount"] = Util.Round(ReportParameterForm.ObjectToDecimal(row["taxable_amount"]), CentFactor, roundUp);
			}
		}
		#endregion
	}
}
