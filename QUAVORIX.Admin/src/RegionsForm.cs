using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
	public partial class RegionsForm : FormBase
	{
		private IContainer components = null;
		/// <summary>
		/// The type of every payment (by ID), read once for the payments override grid.
		/// </summary>
		private Dictionary<int, int> paymentTypes;

		public RegionsForm()
			: base()
		{
			InitializeComponent();

			if (Admin.Countries != null)
			{
				foreach (CodeDescription country in Admin.Countries)
					cbCountry.Properties.Items.Add(new ImageComboBoxItem(country.Description, country.ID, -1));
			}
			// The first item has an empty value, so an empty time zone selects "Current time zone".
			cbTimeZone.Properties.Items.Add(Trl.T("Current time zone"), "", -1);
			foreach (TimeZoneInfo timezone in TimeZoneInfo.GetSystemTimeZones().OrderBy(x => x.DisplayName))
				cbTimeZone.Properties.Items.Add(timezone.DisplayName, timezone.Id, -1);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Unbound editors

		/// <summary>
		/// The states of the countries that have them; null for the others.
		/// </summary>
		private static CodeDescription[] CountryStates(object country)
		{
			switch ((DbSystemParameters.CountryCodes)SafeConvert.ToInt32(country))
			{
				case DbSystemParameters.CountryCodes.US: return Admin.USAStates;
				case DbSystemParameters.CountryCodes.BR: return Admin.BrazilStates;
				case DbSystemParameters.CountryCodes.FR: return Admin.FRStates;
				case DbSystemParameters.CountryCodes.CA: return Admin.CAStates;
				default: return null;
			}
		}

		/// <summary>
		/// Lists the states of the chosen country after "Default"; without states the combo is off.
		/// </summary>
		private void FillStates()
		{
			CodeDescription[] states = CountryStates(cbCountry.EditValue);
			object state = cbState.EditValue;
			cbState.Properties.Items.Clear();
			cbState.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Default"), -1, -1));
			foreach (CodeDescription code in states ?? new CodeDescription[0])
				cbState.Properties.Items.Add(new ImageComboBoxItem(Trl.T(code.Description), code.ID, -1));
			cbState.EditValue = states != null && states.Any(s => s.ID == SafeConvert.ToInt32(state)) ? state : -1;
			cbState.Enabled = states != null;
			lblState.Enabled = states != null;
		}

		private void cbCountry_SelectedValueChanged(object sender, EventArgs e)
		{
			FillStates();
		}

		private void cbCountry_EditValueChanging(object sender, ChangingEventArgs e)
		{
			// A state belongs to its country: a country chosen by the user starts from the default state.
			if (!dbController.AssignControlsInProgress && !Equals(e.OldValue, e.NewValue))
			{
				cbState.EditValue = -1;
				cbState.IsModified = true;
			}
		}

		private void ChoseTimeZone()
		{
			foreach (ImageComboBoxItem item in cbTimeZone.Properties.Items)
			{
				// Matching is by TimeZoneInfo.Id, the value stored in edTimeZone.
				if (item.Value.ToString() == edTimeZone.Text)
				{
					cbTimeZone.SelectedItem = item;
					return;
				}
			}
			cbTimeZone.SelectedIndex = -1;
		}

		private void edTimeZone_EditValueChanged(object sender, EventArgs e)
		{
			ChoseTimeZone();
		}

		private void cbTimeZone_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The combo and edTimeZone stay in sync in both directions; this writes the Id back.
			if (cbTimeZone.SelectedItem != null && edTimeZone.Text != cbTimeZone.SelectedItem.Value.ToString())
				edTimeZone.Text = cbTimeZone.SelectedItem.Value.ToString();
		}

		private void cbPaymentDifferenceArticle_EditValueChanged(object sender, EventArgs e)
		{
			// The VAT mode applies only to a payment difference article; article and discount
			// exclude each other.
			cbPayDiffArticleVATFree.Enabled = cbPaymentDifferenceArticle.EditValue != null && cbPaymentDifferenceArticle.EditValue != DBNull.Value;
			cbPaymentDifferenceDiscount.Enabled = cbPaymentDifferenceArticle.DbValue == DBNull.Value;
		}

		private void cbPaymentDifferenceDiscount_LostFocus(object sender, EventArgs e)
		{
			cbPaymentDifferenceArticle.Enabled = cbPaymentDifferenceDiscount.DbValue == DBNull.Value;
		}

		private void chkSaveSerializedTrans_CheckedChanged(object sender, EventArgs e)
		{
			// Delete and resume across shops works on the serialized transactions: it can be set
			// only when they are not switched off for the region.
			bool serializationOff = chkSaveSerializedTrans.CheckState == CheckState.Unchecked;
			if (serializationOff && chkDeleteAndResumeMultishop.CheckState == CheckState.Checked)
				chkDeleteAndResumeMultishop.CheckState = CheckState.Unchecked;
			chkDeleteAndResumeMultishop.Enabled = !serializationOff;
		}

		#endregion

		#region Controller events

		private void dbController_AssignUnboundedControls(DbDataTable table)
		{
			DbDataRecord record = table.RecordCount == 1 ? table.GetRecord(0) : null;
			// The combos show the stored values of one region; with several regions they show the defaults.
			cbState.EditValue = record == null || record["STATE"] == DBNull.Value ? -1 : SafeConvert.ToInt32(record["STATE"]);
			FillStates();
			cbDateFormats.EditValue = record == null || SafeConvert.ToInt32(record["DATE_FORMAT"]) <= 0 ? null : record["DATE_FORMAT"].ToInt32();
			cbTimeFormats.EditValue = record == null || SafeConvert.ToInt32(record["TIME_FORMAT"]) <= 0 ? null : record["TIME_FORMAT"].ToInt32();
			cbState.IsModified = cbDateFormats.IsModified = cbTimeFormats.IsModified = false;

			ChoseTimeZone();
			cbPaymentDifferenceArticle_EditValueChanged(null, null);
			cbPaymentDifferenceDiscount_LostFocus(null, null);
			chkSaveSerializedTrans_CheckedChanged(null, null);
		}

		private void dbController_ClearExtraControls()
		{
			cbState.EditValue = -1;
			FillStates();
			cbDateFormats.EditValue = null;
			cbTimeFormats.EditValue = null;
			cbState.IsModified = cbDateFormats.IsModified = cbTimeFormats.IsModified = false;
			cbTimeZone.SelectedIndex = -1;
		}

		private void dbController_SaveExtraRecordData(DbDataRecord record)
		{
			// Only the combos the user changed are written, so a change made to several regions
			// at once keeps their other values.
			if (cbState.IsModified)
				record["STATE"] = SafeConvert.ToInt32(cbState.EditValue) > 0 ? SafeConvert.ToInt32(cbState.EditValue) : -1;
			if (cbDateFormats.IsModified)
				record["DATE_FORMAT"] = cbDateFormats.EditValue == null ? DBNull.Value : SafeConvert.ToInt32(cbDateFormats.EditValue);
			if (cbTimeFormats.IsModified)
				record["TIME_FORMAT"] = cbTimeFormats.EditValue == null ? DBNull.Value : SafeConvert.ToInt32(cbTimeFormats.EditValue);
		}

		private void RegionsForm_BeforeLeaveRow(ref bool isDataModified)
		{
			// The unbound combos are not seen by the controller.
			isDataModified |= cbState.IsModified || cbDateFormats.IsModified || cbTimeFormats.IsModified;
		}

		private void RegionsFormFillingSearchGrid(GridControl grdSearch, GridView vwSearch)
		{
			ApplySpecialSortToSearchGrid("code");
		}

		/// <summary>
		/// The round factor may not be more precise than the decimals allow, and the currency
		/// ratio cannot divide by zero.
		/// </summary>
		private bool dbController_CheckUserInput()
		{
			if (edRoundFactor.DbValue != DBNull.Value && edDecimals.DbValue != DBNull.Value)
			{
				decimal roundFactor = SafeConvert.ToDecimal(edRoundFactor.DbValue) / 1.000000000000000000000000000000000m;
				if (((decimal.GetBits(roundFactor)[3] >> 16) & 0xFF) > SafeConvert.ToInt32(edDecimals.DbValue))
				{
					QUAVORIXMessageBox.Show(this, Trl.T("The round factor cannot have more digits than the number\nspecified within decimals parameter"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					edRoundFactor.Focus();
					return false;
				}
			}
			if (edCurrencyRatioDenominator.DbValue != DBNull.Value && SafeConvert.ToDecimal(edCurrencyRatioDenominator.DbValue) == 0)
			{
				QUAVORIXMessageBox.Show(this, Trl.T("The currency ratio denominator cannot be zero"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				edCurrencyRatioDenominator.Focus();
				return false;
			}
			return true;
		}

		private bool dbController_BeforeInsert()
		{
			if (edCode.DbValue == DBNull.Value || string.IsNullOrWhiteSpace(edCode.Text))
			{
				QUAVORIXMessageBox.Show(this, Trl.T("Region code not set, operation aborted"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				edCode.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// A region may not belong to itself, neither directly nor through the regions it belongs to.
		/// </summary>
		private bool dbController_BeforeUpdate()
		{
			foreach (DbDataRecord record in dbController.SelectedRecords)
			{
				var seen = new HashSet<int> { record.ID };
				int ownerID = SafeConvert.ToInt32(record["OWNER_REGION_ID"]);
				while (ownerID > 0)
				{
					if (!seen.Add(ownerID))
					{
						QUAVORIXMessageBox.Show(this, Trl.T("The region {0} cannot belong to itself", record["CODE"]), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
					DbDataRecord owner = Globals.SelectRecord("REGIONS", ownerID);
					ownerID = owner == null ? 0 : SafeConvert.ToInt32(owner["OWNER_REGION_ID"]);
				}
			}
			return true;
		}

		#endregion

		#region Payments override grid

		/// <summary>
		/// The override columns follow the payment's type as the payments form does: immediate
		/// authorization only for credit cards, no overtendering for customer cards, debtors and
		/// subsidies, and vouchers and subsidies take the amount calculated automatically.
		/// </summary>
		private bool IsOverrideCellEditable(int rowHandle, string fieldName)
		{
			if (paymentTypes == null)
			{
				paymentTypes = new Dictionary<int, int>();
				foreach (DataRow row in Globals.SelectDataTable("SELECT id, payment_type FROM payments").Rows)
					paymentTypes[SafeConvert.ToInt32(row["id"])] = SafeConvert.ToInt32(row["payment_type"]);
			}
			int paymentID = SafeConvert.ToInt32(gridViewRegionalPaymentsOverride.GetRowCellValue(rowHandle, "PAYMENT_ID"));
			int paymentTypeValue;
			if (!paymentTypes.TryGetValue(paymentID, out paymentTypeValue))
				return true;
			var paymentType = (DbPayment.PaymentType)paymentTypeValue;
			bool automaticAmount = paymentType == DbPayment.PaymentType.Voucher || paymentType == DbPayment.PaymentType.Subsidy;
			switch (fieldName)
			{
				case "AUTHORIZATION_IMMEDIATE":
					return paymentType == DbPayment.PaymentType.CreditCard;
				case "OVERTENDERING_ALLOWED":
					return paymentType != DbPayment.PaymentType.CustomerCard && paymentType != DbPayment.PaymentType.Debitor && paymentType != DbPayment.PaymentType.Subsidy;
				case "AMOUNT_INPUT":
				case "MIN_AMOUNT":
					return !automaticAmount;
				default:
					return true;
			}
		}

		private void gridViewRegionalPaymentsOverride_RowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			if (e.RowHandle >= 0 && !IsOverrideCellEditable(e.RowHandle, e.Column.FieldName))
				e.Appearance.BackColor = ReadOnlyColor;
		}

		private void gridViewRegionalPaymentsOverride_ShowingEditor(object sender, CancelEventArgs e)
		{
			GridView view = (GridView)sender;
			if (view.FocusedRowHandle >= 0 && view.FocusedColumn != null && !IsOverrideCellEditable(view.FocusedRowHandle, view.FocusedColumn.FieldName))
				e.Cancel = true;
		}

		#endregion
	}
}
