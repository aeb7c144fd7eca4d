/*
 * Drives the shop form's editors and grids, and fills and collects the shop record's detail tables
 * around load and save. Cashflow controls are shown and locked by country and permission. A yearly
 * closing day is converted between a day-of-year number and a date in a non-leap year. On load,
 * missing drawer count tolerance rows are added with negative temporary IDs. Before saving, ABC
 * order overrides and pricelevel fallback rows are copied from their grids into the record's
 * detail tables. Shared state includes the last seen maximum shop ID, a counter for new chain row
 * IDs and the currencies table read by the tolerance code.
 */
using System;
using System.Linq;
using System.Xml.XPath;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using DevExpress.XtraCharts;
using System.Security.Cryptography;
using QUAVORIX.Utilities;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.Compression;
using QUAVORIX.DbHelper;
using System.Reflection;
using System.Data.SqlTypes;
using System.Data.Common;
using DbDataRecord = QUAVORIX.SharedData.DbData.DbDataRecord;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Admin.Server;

namespace QUAVORIX.Admin
{
	public partial class ShopsForm : FormBase
	{

		#region Management - Cashflows


		/// <summary>
		/// Enables or disables the elements related to the cashflows usage, according to the
		/// chosen country and the assigned user group permissions.
		/// </summary>
		/// <param name="country">country that has been chosen for this installation</param>
		private void ManageCashflowsConfigurationAccessibility(DbSystemParameters.CountryCodes country, bool? blockEnableCheck = null)
		{
			Permissions permission;
			bool readOnly;

			// Only the FR branch looks at the permission. For every other country the whole
			// cashflow group and the VAT, SIRET and NAF fields are hidden, whatever the user may
			// do.
			if (country == DbSystemParameters.CountryCodes.FR)
			{
				permission = Admin.GetPermission("admin_permissions", "ConfigurePeriodicCashflows");
				readOnly = (permission == Permissions.ReadOnly);

				// The chained assignment gives all five cashflow editors the same read-only state,
				// so a ReadOnly permission locks the schedule and the enable check together.
				edtCashFlowScheduledTime.ReadOnly =
				chkCashFlowsEnabled.ReadOnly =
				edtCashFlowYearDay.ReadOnly =
				cbCashFlowWeekDay.ReadOnly =
				cbCashFlowMonthDay.ReadOnly = readOnly;

				// The optional flag can only add the read-only lock on the enable check and never
				// remove it. With null, the check keeps the state set just above.
				if(blockEnableCheck != null)
				{
					chkCashFlowsEnabled.ReadOnly = chkCashFlowsEnabled.ReadOnly || blockEnableCheck.Value;
				}

                // The group is visible only for FullAccess or ReadOnly. Any other permission hides
                // it even when the country is FR.
                grpCashFlows.Visible = (permission == Permissions.FullAccess) || (permission == Permissions.ReadOnly);

				lblDefaultVat.Visible =
				cbDefaultVat.Visible =
				lblSiretNumber.Visible =
				edSiretNumber.Visible =
				lblNAFNumber.Visible =
				edNAFNumber.Visible = true;

                // Enabled is taken from Admin.SystemParameters.Country, not from the country
                // argument. A caller that passes FR while the system country differs gets visible
                // but disabled fields.
                lblDefaultVat.Enabled =
				cbDefaultVat.Enabled =
				lblSiretNumber.Enabled =
				edSiretNumber.Enabled =
				lblNAFNumber.Enabled =
				edNAFNumber.Enabled = grpCashFlows.Enabled = Admin.SystemParameters.Country == DbSystemParameters.CountryCodes.FR;
                // Each child of the cashflow group is cast to Control and gets the same enabled
                // state as the group itself.
                foreach (var control in grpCashFlows.Controls)
                {
                    ((Control)control).Enabled = Admin.SystemParameters.Country == DbSystemParameters.CountryCodes.FR;
                }
			}
			else
			{
                lblDefaultVat.Visible =
				cbDefaultVat.Visible =
				lblSiretNumber.Visible =
				edSiretNumber.Visible =
				lblNAFNumber.Visible =
				edNAFNumber.Visible = grpCashFlows.Visible = false;
			}
		}

		/// <summary>
		/// Stamps the current time as the enable date when cashflows are checked and no date is
		/// stored yet. It runs from the save hook, so an enabled configuration is saved with a
		/// date. An existing date is never overwritten.
		/// </summary>
		private void CheckCashFlowEnableDate()
		{
			if(chkCashFlowsEnabled.Checked)
			{
				if(edtCashFlowEnabled.DbValue == null || edtCashFlowEnabled.DbValue == DBNull.Value)
				{
					edtCashFlowEnabled.DbValue = DateTime.Now;
				}
			}
		}

		/// <summary>
		/// The schedule editors follow the checkbox. Unchecking clears the enable date, so checking
		/// again later stamps a new current time instead of bringing back the old one.
		/// </summary>
		private void chkCashFlowsEnabled_CheckedChanged(object sender, EventArgs e)
		{
			if(sender == chkCashFlowsEnabled)
			{
				cbCashFlowMonthDay.Enabled = edtCashFlowYearDay.Enabled =
				cbCashFlowWeekDay.Enabled = edtCashFlowScheduledTime.Enabled = chkCashFlowsEnabled.Checked;

				if(chkCashFlowsEnabled.Checked)
				{
					if(edtCashFlowEnabled.DbValue == null || edtCashFlowEnabled.DbValue == DBNull.Value)
					{
						edtCashFlowEnabled.DbValue = DateTime.Now;
					}
				}
				else
				{
					edtCashFlowEnabled.DbValue = DBNull.Value;
				}
			}
		}

		/// <summary>
		/// Turns the stored day-of-year number into a date for the editor. Adding N days to
		/// 1900-12-31 lands on day N of 1901, which is not a leap year. For example, 1 gives
		/// January 1, 60 gives March 1 and 365 gives December 31. A null or DBNull value blanks the
		/// editor.
		/// </summary>
		private void frCashFlowYearDay_OnFieldChanged(string fieldName, object fieldValue)
		{
			if(fieldValue == null || fieldValue == DBNull.Value)
			{
				edtCashFlowYearDay.EditValue = "";
			}
			else
			{
				edtCashFlowYearDay.DbValue = new DateTime(1900, 12, 31).AddDays(SafeConvert.ToInt32(fieldValue));
			}
		}

		private void edtCashFlowYearDay_EditValueChanged(object sender, EventArgs e)
		{
			if(sender == edtCashFlowYearDay)
			{
				// An empty editor and February 29 leave the stored day unchanged; the validating
				// handler rejects February 29. 1899, like 1901 above, is not a leap year, so the
				// two conversions match: March 1 gives day 60 both ways.
				if(edtCashFlowYearDay.Text != "" && !(edtCashFlowYearDay.DateTime.Month == 2 && edtCashFlowYearDay.DateTime.Day == 29))
				{
					// Use year 1899 to avoid issues with February29
					DateTime date = new DateTime(1899, edtCashFlowYearDay.DateTime.Month, edtCashFlowYearDay.DateTime.Day);

					frCashFlowYearDay.DbValue = date.DayOfYear;
				}
			}
		}

		/// <summary>
		/// Blocks the yearly cashflows date to Feb29
		/// </summary>
		private void edtCashFlowYearDay_Validating(object sender, CancelEventArgs e)
		{
			if(sender == edtCashFlowYearDay)
			{
				if(edtCashFlowYearDay.DateTime.Month == 2 && edtCashFlowYearDay.DateTime.Day == 29)
				{
					QUAVORIXMessageBox.Show(this, Trl.T("This is not a valid date for yearly closing, please choose another one"),
										Trl.T("Error"),
										MessageBoxButtons.OK,
										MessageBoxIcon.Error);
					// Cancelling the validation keeps focus in the date editor until another day
					// is picked.
					e.Cancel = true;
				}
			}
		}


        /// <summary>
        /// Returns false when cashflows are enabled but incomplete, after switching to the tab and
        /// showing an error. A disabled configuration is always valid. The scheduled time is not
        /// part of the completeness check.
        /// </summary>
        private bool ValidateCashFlowConfiguration(bool isInsert)
        {
            // Fix config
            if ((frCashFlowYearDay.DbValue == DBNull.Value && (!tabAdditionalDefinitions.PageVisible || !chkCashFlowsEnabled.Checked)) || (dbController.SelectedRecords.RecordCount == 1 && isInsert))
            {
                edtCashFlowScheduledTime.DbValue = 1439;
                cbCashFlowWeekDay.DbValue = 7;
                cbCashFlowMonthDay.DbValue = 31;
                frCashFlowYearDay.DbValue = 365;
                chkCashFlowsEnabled.DbValue = false;
                edtCashFlowEnabled.DbValue = null;
            }

            // Validate configuration
            bool validConfiguration = !chkCashFlowsEnabled.Checked ||
                        (cbCashFlowWeekDay.DbValue != null && cbCashFlowWeekDay.DbValue != DBNull.Value &&
                         cbCashFlowMonthDay.DbValue != null && cbCashFlowMonthDay.DbValue != DBNull.Value &&
                         frCashFlowYearDay.DbValue != null && frCashFlowYearDay.DbValue != DBNull.Value);

            if (!validConfiguration)
            {
                tabControl.SelectedTabPage = tabAdditionalDefinitions;
                QUAVORIXMessageBox.Show(this, Trl.T("Cashflows configuration is not complete: please fix it or disable cashflows usage"),
                    Trl.T("Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }

            return validConfiguration;
        }


        #endregion

        #region Management - Masterrecord/Records and Details update

        /// <summary>
        /// Each search adds the visibility macro for the chosen criteria as extra SQL conditions.
        /// It then reads MAX(id) from shops. When that differs from the value seen last time, it
        /// rebuilds the operator's visibility macros, so shops created since then are included.
        /// </summary>
        private void dbController_CustomizeSearch(DbHelper.SqlParser sql)
        {
            if (cbVisibilityCriteriaSearch.DbValue != null && cbVisibilityCriteriaSearch.DbValue != DBNull.Value)
            {
                string additionalMacros = VisibilityAnalyser.GetShopIDMacroFromVisibility(cbVisibilityCriteriaSearch.DbValue.ToString());
                sql.AdditionalConditions = additionalMacros;
            }

            var newMaxShopID = SafeConvert.ToInt32(Globals.SelectRecord("SELECT MAX(id) id FROM shops")["id"]);
            // _maxShopID is updated only after a refresh, so the refresh runs once for each change
            // in the highest shop ID, not on every search.
            if(newMaxShopID != _maxShopID)
            {
                VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), Admin.ReadOnlyPricelevelIDs);
                _maxShopID = newMaxShopID;
            }
        }

        /// <summary>
        /// Before the form is cleared, the SQL parser macros and visibility combos are reset.
        /// Returning true lets the clear go on.
        /// </summary>
        private bool ShopsForm_BeforeActionClear()
        {
            ResetSqlParserMacros();

            ResetVisibilityCombos();

            return true;
        }

        /// <summary>
        /// After a shop record is loaded, its DRAWER_COUNT_TOLERANCES table gets one row for each
        /// non-negative count type without a currency, and one count type 8 row for each currency,
        /// when such a row is missing. The added rows are disabled and have zero tolerances.
        /// </summary>
        private void dbController_LoadExtraRecordData(DbDataRecord record)
	    {
            // drawer tolerances
            DbDataRecord newRow;
            // Keys have the form "countType.currencyId", for example "3.0" for type 3 without a
            // currency and "8.5" for type 8 with currency 5. Dictionary.Add throws if two loaded
            // rows give the same key.
            Dictionary<string, int> operatorCountTypes = new Dictionary<string, int>();
            DbDataTable dtTolerances = record.GetTable("DRAWER_COUNT_TOLERANCES");
            // Added rows get IDs -1, -2 and so on. Each one is registered with the controller as a
            // code-added row, which tells it apart from a row the user added.
            int newID = -1;
            for(int i = 0; i < dtTolerances.RecordCount; i++)
            {
                newRow = dtTolerances.GetRecord(i);
                int countType = Convert.ToInt32(newRow["COUNT_TYPE"]);
                int currencyID = SafeConvert.ToInt32(newRow["CURRENCY_ID"]);
                operatorCountTypes.Add(countType + "." + currencyID, countType);
            }
		    // Distinct drops duplicate numeric values among enum members. Negative values are
		    // skipped by the check below.
		    foreach(int countType in Enum.GetValues(typeof(DbDrawerCountItem.CountType)).Cast<int>().Distinct())
		    {
		        if(!operatorCountTypes.ContainsKey(countType + ".0") && countType >= 0)
		        {
		            newRow = new DbDataRecord("DRAWER_COUNT_TOLERANCES");
		            newRow[FldNameId] = newID;
		            newRow["SHOP_ID"] = record.GetPrimaryKey(FldNameId);
		            newRow["COUNT_TYPE"] = countType;
		            newRow["CURRENCY_ID"] = DBNull.Value;
		            newRow["CURRENCY_ID_LOOKUP"] = DBNull.Value;
		            newRow["ENABLED"] = false;
		            newRow["WARNING_TOLERANCE"] = (decimal)0.0;
		            newRow["ERROR_TOLERANCE"] = (decimal)0.0;
		            dtTolerances.AddRecord(newRow);
		            dbController.AddCodeAddedRow("DRAWER_COUNT_TOLERANCES", record.ID, newID);
		            newID--;
		        }
		    }
		    // Each row of the currencies table gets its own type 8 tolerance row, with the
		    // currency description copied into the lookup column for display.
		    foreach(DataRow row in this.currencies.Rows)
		    {
		        int currencyID = Convert.ToInt32(row["id"]);
		        if(!operatorCountTypes.ContainsKey("8." + currencyID))
		        {
		            newRow = new DbDataRecord("DRAWER_COUNT_TOLERANCES");
		            newRow[FldNameId] = newID;
		            newRow["SHOP_ID"] = record.GetPrimaryKey(FldNameId);
		            newRow["COUNT_TYPE"] = 8;
		            newRow["CURRENCY_ID"] = currencyID;
		            newRow["CURRENCY_ID_LOOKUP"] = row["description"];
		            newRow["ENABLED"] = false;
		            newRow["WARNING_TOLERANCE"] = (decimal) 0.0;
		            newRow["ERROR_TOLERANCE"] = (decimal) 0.0;
		            dtTolerances.AddRecord(newRow);
		            dbController.AddCodeAddedRow("DRAWER_COUNT_TOLERANCES", record.ID, newID);
		            newID--;
		        }
		    }
            // if the loaded record is the admin's shop, refresh the admin's copy of it
            if (Admin.AdminShop != null && Admin.AdminShop.ID == record.ID)
            {
                // we need to make sure that this Admin's shop corresponds to the current shop
                Admin.AdminShop = record.Copy();
                // The admin's shop copy keeps only the master fields, because its detail tables
                // are cleared.
                Admin.AdminShop.ClearTables();
            }
		}

		/// <summary>
		/// Before saving, ABC item overrides are collected from the grid into the record's
		/// ABC_ITEM_OVERRIDES table. The DB encryption key is encrypted, and an enable date is
		/// stamped for enabled cashflows.
		/// </summary>
		private void dbController_SaveExtraRecordData(DbDataRecord record)
		{
			DbDataTable dtOverrides = record.GetTable("ABC_ITEM_OVERRIDES");
            if (record.FieldPresent("id"))
            {
                // save all changes to ABC overrides (update/add/remove)
                for (int row = 0; row < vwAbcItemsOverrides.RowCount; ++row)
                {
                    DataRowView dataRow = (DataRowView) vwAbcItemsOverrides.GetRow(row);
                    if (dataRow == null)
                        continue;
                    int recordID = SafeConvert.ToInt32(dataRow[FldNameId]);
                    // Because && binds tighter than ||, a row is handled when it already has an
                    // ID, or when it is new and has an order that differs from the base order. New
                    // rows that keep the base order are skipped.
                    if (recordID != 0 || dataRow["ITEM_ORDER"] != DBNull.Value && dataRow["ITEM_ORDER"].ToString() != dataRow["BASE_ITEM_ORDER"].ToString())
                    {
                        if (recordID == 0)
                        {
                            DbDataRecord newRecord = new DbDataRecord("ABC_ITEM_OVERRIDES");                            
                            newRecord.ID = 0;
                            newRecord["ABC_ITEM_ID"] = dataRow["ABC_ITEM_ID"];
                            newRecord["SHOP_ID"] = dataRow["SHOP_ID"];
                            newRecord["ITEM_ORDER"] = dataRow["ITEM_ORDER"];
                            dtOverrides.AddRecord(newRecord);
                        }
                        else if (dataRow["ITEM_ORDER"] == DBNull.Value || dataRow["ITEM_ORDER"].ToString() == dataRow["BASE_ITEM_ORDER"].ToString())
                            dtOverrides.DeleteRecord(recordID);
                        else
                            dtOverrides.GetRecordByID(recordID)["ITEM_ORDER"] = dataRow["ITEM_ORDER"];
                    }
                }
            }
            else
            {
                // A record with no id field keeps no overrides.
                dtOverrides.Clear();
            }

			// check explicitly, since the edDBEncryptionKey's site has already been changed
			string password = SafeConvert.ToString(edDBEncryptionKey.DbValue);
			// The key is encrypted into the stored field only when the editor holds something
			// other than FakeDBPassword. If the editor still holds that value, the stored key is
			// left as it is.
			if (!FakeDBPassword.Equals(password))
			{
				frDBEncryptionKey.DbValue = Encryption.EncryptString(password, null);
			}

            CheckCashFlowEnableDate();
		}

        #endregion

        #region Management - Time edits

        /// <summary>
        /// Each of the four time editors recomputes the closing estimation on every change, so the
        /// estimate always reflects the current values.
        /// </summary>
        private void edMinInterval_EditValueChanged(object sender, EventArgs e)
        {
            WriteClosingEstimation();
        }

        private void edWarningTime_EditValueChanged(object sender, EventArgs e)
        {
            WriteClosingEstimation();
        }

        private void edForcedClosingTime_EditValueChanged(object sender, EventArgs e)
        {
            WriteClosingEstimation();
        }

        private void edReopenTime_EditValueChanged(object sender, EventArgs e)
        {
            WriteClosingEstimation();
        }

        #endregion

        #region Management - add VAT Handling

		/// <summary>
		/// Cancels the insert for Italy when any selected shop's prepay article VAT is used in any
		/// of the four VAT columns of an article. One such shop stops the whole insert.
		/// </summary>
		private bool ShopsForm_BeforeActionInsert()
		{
			for(int i = 0; i < dbController.SelectedRecords.RecordCount; i++)
			{
				DbDataRecord shopRecord = dbController.SelectedRecords.GetRecord(i);
				// The ID is converted before the DBNull check below. The query only runs when the
				// VAT field has a value.
				int prepayVatID = SafeConvert.ToInt32(shopRecord.GetField("PREPAY_ARTICLE_VAT_ID").NewValue);

			    // only does stuff if Italy and VAT is set
				if(Admin.SystemParameters.Country == DbSystemParameters.CountryCodes.IT
				   && shopRecord.GetField("PREPAY_ARTICLE_VAT_ID").NewValue != DBNull.Value
				   && Globals.Server.HasDataDefined(Globals.DbAlias, $"SELECT * FROM articles WHERE vat1_id = {prepayVatID} OR vat2_id = {prepayVatID} OR vat3_id = {prepayVatID} OR vat4_id = {prepayVatID}"))
				{
					QUAVORIXMessageBox.Show(this,
						Trl.T("It is not possible to use this vat because it is already used in some articles!"),
						Trl.T("Warning"), MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return false;
				}
			}
			return true;
		}

		#endregion

        #region Management - Pricelevel fallback chain

        /// <summary>
        /// Prepares a pricelevel fallback chain in a form to be stored into one single shop record.
        /// </summary>
        private void UpdatePLChainInMasterRecord()
        {
            // For each selected shop, every row of the chain grid is written into the fallback
            // detail table. Rows are matched by ID, and a new record is added when no match
            // exists.
            foreach (DbDataRecord shopRecord in dbController.SelectedRecords)
            {
                // get the details table with all the records
                DbDataTable dtAllFallbackRows = shopRecord.GetTable(TblNamePLFallbacks);
                if (dtAllFallbackRows == null)
                    continue;

                List<int> plIDs = new List<int>();

                // put the changes in the current shop record
                for (int rowNo = 0; rowNo < gvwPLChain.RowCount; ++rowNo)
                {
                    DataRow row = ((DataRowView)gvwPLChain.GetRow(rowNo))?.Row;

                    if (row == null) continue;

                    plIDs.Add(SafeConvert.ToInt32(row[FldNameId]));

                    // there's no need for trimming or precision-conversion here
                    DbDataRecord record = dtAllFallbackRows.GetRecordByID(SafeConvert.ToInt32(row[FldNameId]));

                    if (record == null)
                    {
                        record = new DbDataRecord(TblNamePLFallbacks);
                        dtAllFallbackRows.AddRecord(record);
                    }
                    foreach(DataColumn col in row.Table.Columns)
                    {
                        // Fields the record already has get a new value, so their change is
                        // tracked. Columns the record lacks are added as fields.
                        if(record.FieldPresent(col.ColumnName))
                        {
                            record.GetField(col.ColumnName).NewValue = row[col];
                        }
                        else
                        {
                            record[col.ColumnName] = row[col];
                        }
                    }
                }

                // delete unset rows (we still want to keep the 'empty ones')
                for (int rowNo = 0; rowNo < dtAllFallbackRows.RecordCount; )
                {
                    DbDataRecord record = dtAllFallbackRows.GetRecord(rowNo);
                    if (SafeConvert.ToInt32(record[FldNamePricelevelId]) == 0
                        && !plIDs.Contains(SafeConvert.ToInt32(record[FldNameId])))
                        dtAllFallbackRows.DeleteRecord(dtAllFallbackRows.GetRecord(rowNo).ID);
                    else
                        rowNo++;
                }
            }
        }

        #endregion

        #region Management - Simplify counters and tolerances

        /// <summary>
        /// Keeps the currency id aligned with the counter type: a negative counter type stores its absolute value
        /// as currency id, any other counter type clears it.
        /// </summary>
        private void vwShopCounters_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Reads the focused row rather than e.RowHandle and runs after any cell changes, so
            // the currency is refreshed even when another column was edited. For example, a
            // counter type of -3 stores currency 3.
            DataRow r = vwShopCounters.GetDataRow(vwShopCounters.FocusedRowHandle);
            if (r == null) return;
            if (SafeConvert.ToInt32(r["COUNTER_TYPE"]) < 0)
            {
                r["CURRENCY_ID"] = Math.Abs(SafeConvert.ToInt32(r["COUNTER_TYPE"]));
            }
            else
            {
                r["CURRENCY_ID"] = DBNull.Value;
            }
        }

        /// <summary>
        /// For a COUNT_TYPE cell whose row has a currency, the cell shows that currency's code, or
        /// its description when the code parses as a whole number. For example, a code "EUR" is
        /// shown as is, while a code "123" shows the description. Text and background are drawn
        /// here and Handled is set, which replaces the default drawing. Rows with no currency, or a
        /// currency not in the table, are drawn normally.
        /// </summary>
        private void vwTolerances_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName == "COUNT_TYPE")
            {
                DataRow r =  vwTolerances.GetDataRow(e.RowHandle);
                if (r == null) return;
                int currencyId = SafeConvert.ToInt32(r["currency_id"]);
                if (currencyId != 0)
                {
                    foreach (DataRow currencyRow in currencies.Rows)
                    {
                        if (Convert.ToInt32(currencyRow["id"]) == currencyId)
                        {
                            int code = 0;
                            bool isNumber = Int32.TryParse(currencyRow["code"].ToString(), out code);
                            e.DisplayText = (isNumber) ? currencyRow["description"].ToString() : currencyRow["code"].ToString();
                            using (SolidBrush backBrush = new SolidBrush(e.Appearance.BackColor))
                            using (SolidBrush foreBrush = new SolidBrush(e.Appearance.ForeColor))
                            {
                                e.Graphics.FillRectangle(backBrush, e.Bounds);
                                e.Graphics.DrawString(e.DisplayText, e.Appearance.Font, foreBrush, e.Bounds);
                            }
                            e.Handled = true;
                            return;
                        }
                    }
                }
            }
        }

        private void vwTolerances_ShowingEditor(object sender, CancelEventArgs e)
        {
            // The count type is fixed by the rows added on load and can never be edited in the
            // grid.
            if (vwTolerances.FocusedColumn.FieldName == "COUNT_TYPE")
                e.Cancel = true;
        }

        #endregion

        #region Management - Pricelevel fallback chain

        /// <summary>
        /// Move selected row up
        /// </summary>
        private void btnPricelevelFallbackUp_Click(object sender, EventArgs e)
        {
            // Needs exactly one selected row, and the first row cannot move up. Only the priority
            // values of the two rows are swapped, and only when both belong to the same main
            // pricelevel. Focus then follows the moved entry.
            if (gvwPLChain.GetSelectedRows().Count() == 1)
            {
                var plChainView = gvwPLChain;
                plChainView.GridControl.Focus();
                int rowHandle = plChainView.FocusedRowHandle;
                if (rowHandle <= 0)
                    return;

                DataRow rowDown = plChainView.GetDataRow(rowHandle);
                DataRow rowUp = plChainView.GetDataRow(rowHandle - 1);
                if (((int)rowDown[FldNamePricelevelId]) == (int)rowUp[FldNamePricelevelId])
                {
                    object tempPriority = rowDown[FldNamePriority];
                    rowDown[FldNamePriority] = rowUp[FldNamePriority];
                    rowUp[FldNamePriority] = tempPriority;
                    plChainView.FocusedRowHandle = rowHandle - 1;
                }
            }
        }

        /// <summary>
        /// Move selected row down
        /// </summary>
        private void btnPricelevelFallbackDown_Click(object sender, EventArgs e)
        {
            if (gvwPLChain.GetSelectedRows().Count() == 1)
            {
                var plChainView = gvwPLChain;
                plChainView.GridControl.Focus();
                int rowHandle = plChainView.FocusedRowHandle;
                // The last data row cannot move down. Otherwise this works like the move up, with
                // the row below.
                if (rowHandle >= plChainView.DataRowCount - 1)
                    return;

                DataRow rowUp = plChainView.GetDataRow(rowHandle);
                DataRow rowDown = plChainView.GetDataRow(rowHandle + 1);
                if (((int)rowDown[FldNamePricelevelId]) == (int)rowUp[FldNamePricelevelId])
                {
                    object tempPriority = rowDown[FldNamePriority];
                    rowDown[FldNamePriority] = rowUp[FldNamePriority];
                    rowUp[FldNamePriority] = tempPriority;
                    plChainView.FocusedRowHandle = rowHandle + 1;
                }
            }
        }

        /// <summary>
        /// Adds a chain row for the chosen main and alternative pricelevels. The pair must not
        /// already be in the grid, and the new row's priority is 111 below the lowest priority of
        /// that main pricelevel's rows.
        /// </summary>
        private void btnAddPricelevelFallback_Click(object sender, EventArgs e)
        {
            // validate every field
            if (cbMainPricelevel.DbValue == DBNull.Value)
            {
                QUAVORIXMessageBox.Show(Trl.T("Please select a reference pricelevel."));
                cbMainPricelevel.Focus();
                return;
            }
            if (cbAlternativePricelevel.DbValue == DBNull.Value)
            {
                QUAVORIXMessageBox.Show(Trl.T("Please select an alternative pricelevel."));
                cbAlternativePricelevel.Focus();
                return;
            }
            // The minimum starts at 0, so the first row for a main pricelevel gets -111. With
            // existing priorities -111 and -222, the new row gets -333.
            int minPriority = 0;
            for (int i = 0; i < gvwPLChain.RowCount; i++)
            {
                object plID = gvwPLChain.GetRowCellValue(i, gvwPLChain.Columns[FldNamePricelevelId]);
                object plAltID = gvwPLChain.GetRowCellValue(i, gvwPLChain.Columns["ALT_PRICELEVEL_ID"]);
                object priority = gvwPLChain.GetRowCellValue(i, gvwPLChain.Columns[FldNamePriority]);
                if (SafeConvert.ToInt32(plID) == SafeConvert.ToInt32(cbMainPricelevel.DbValue) && SafeConvert.ToInt32(plAltID) == SafeConvert.ToInt32(cbAlternativePricelevel.DbValue))
                {
                    QUAVORIXMessageBox.Show(Trl.T("This record is already present on the chain."));
                    return;
                }
                if (plID != null && priority != null)
                {
                    if (SafeConvert.ToInt32(plID) == SafeConvert.ToInt32(cbMainPricelevel.DbValue) && SafeConvert.ToInt32(priority) < minPriority)
                        minPriority = SafeConvert.ToInt32(priority);
                }
            }
            gvwPLChain.AddNewRow();
            // The handle for position DataRowCount is the row just added. The IsNewItemRow check
            // makes sure the fields are filled only on that row.
            int rowHandle = gvwPLChain.GetRowHandle(gvwPLChain.DataRowCount);
            if (gvwPLChain.IsNewItemRow(rowHandle))
            {
                DataRow row = gvwPLChain.GetDataRow(rowHandle);
                // New rows get IDs -1, -2 and so on from the form's counter. These IDs are later
                // used to match the rows in UpdatePLChainInMasterRecord.
                row[FldNameId] = -(++this.numNewRows);
                row[FldNamePricelevelId] = cbMainPricelevel.DbValue;
                row["PRICELEVEL_ID_LOOKUP"] = cbMainPricelevel.Text;
                row["ALT_PRICELEVEL_ID"] = cbAlternativePricelevel.DbValue;
                row["ALT_PRICELEVEL_ID_LOOKUP"] = cbAlternativePricelevel.FullText;
                minPriority -= 111;
                row[FldNamePriority] = minPriority;
                gvwPLChain.UpdateCurrentRow();
            }
        }

        private void btnDeletePricelevel_Click(object sender, EventArgs e)
        {
            // Deleting from the highest handle down keeps the handles of the remaining selected
            // rows valid.
            foreach (int i in gvwPLChain.GetSelectedRows().OrderByDescending(h => h))
            {
                gvwPLChain.DeleteRow(i);
            }
        }

        #endregion

        #region Management - abc overrides

        private void vwAbcItemsOverrides_ShowingEditor(object sender, CancelEventArgs e)
        {
            // Only the ITEM_ORDER column can be edited in the overrides grid.
            if(((GridView) sender).FocusedColumn.FieldName != "ITEM_ORDER")
                e.Cancel = true;
        }

        private void vwAbcItemsOverrides_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            DataRow row = vwAbcItemsOverrides.GetDataRow(e.RowHandle);
            if (row == null) return;
            if(e.Column.FieldName != "ITEM_ORDER") return;
            // Clearing the order, or typing the base order, puts the base value back and marks the
            // row as default. The save hook then deletes or skips that override.
            if(e.Value == DBNull.Value || e.Value.ToString() == row["BASE_ITEM_ORDER"].ToString())
            {
                row["ITEM_ORDER"] = row["BASE_ITEM_ORDER"];
                row["DEFAULT_ORDER"] = true;
            }
            else
                row["DEFAULT_ORDER"] = false;
        }

        #endregion
        #region Management - OperatorClosingSpecific controls handling
        private void cbSecondaryClosing_SelectedValueChanged(object sender, EventArgs e)
        {
            EnableDisableOperatorClosingSpecificControls();
        }

        /// <summary>
        /// Enables the no-connectivity option and the operator closing period when the primary or
        /// secondary closing combo holds the OC type. A DBNull combo does not count as OC.
        /// </summary>
        private void EnableDisableOperatorClosingSpecificControls()
        {
            bool areOC = false;
            foreach (IDbControl comboBox in new IDbControl[] { cbPrimaryClosing,cbSecondaryClosing })
            {
                if (comboBox.DbValue != DBNull.Value && ((DbShift.ClosingType)comboBox.DbValue) == DbShift.ClosingType.OC)
                {
                    areOC = true;
                    break;
                }
            }
            cbAllowNoConnectivityClosing.Enabled = cbOperatorClosingPeriod.Enabled = areOC;
        }

        #endregion

        /// <summary>
        /// Changing the maximum cash difference re-checks whether the tolerances panel should be
        /// enabled.
        /// </summary>
        private void edMaxCashDifference_EditValueChanged(object sender, EventArgs e)
        {
            CheckPnlTolerancesEnabling();
        }
    }
}
