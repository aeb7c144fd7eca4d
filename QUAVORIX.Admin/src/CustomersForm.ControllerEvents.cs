/*
 * Validates, prepares and post-processes customer records for the form's data controller, and
 * keeps the form's editors in step with the loaded record and the chosen visibility criteria.
 * Loading a record sets readOnly and originalPrepayMode, which are read again during validation
 * when the user saves. Before insert and before update both call
 * _setPrepayAndCreditValuesStrategy; before delete blocks customers whose card has transactions;
 * after insert and update copy the first-priority subsidy into the customers row. Visibility
 * changes rebuild the fill SQL of the company, cost center, macro and subsidy combos, and the
 * CustomerCostCenterFilter macro links cost-center filtering to the record's visibility. Card
 * reads put a decoded badge number into the card field.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using DataMgr = QUAVORIX.DbHelper.DataMgr;

namespace QUAVORIX.Admin
{
    public partial class CustomersForm : FormBase
    {
        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, showing a message and
        /// returning false. Prepayment checks run only while the prepayment panel is enabled. The
        /// Italian fiscal code and VAT checks are warnings the user can accept with OK. When every
        /// check passes and exactly one record is selected, the four balance editor values are
        /// copied into that record, and the result is then decided by CheckHierarchy.
        /// </summary>
        private bool dbController_CheckUserInput()
        {
            string cMsg = "";

            if (pnlPrepayment.Enabled)
            {
                //check prepayment limit values
                if (edPrepayLimitHigh.DbValue is DBNull == false && Convert.ToDecimal(edPrepayLimitHigh.DbValue) < 0)
                {
                    // Only a high limit that is set and below zero, for example -1, reaches this
                    // message; an empty high limit passes.
                    QUAVORIXMessageBox.Show(this, Trl.T("Prepayment limit high cannot be less than zero"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    edPrepayLimitHigh.Focus();
                    return false;
                }

                // The ordering check needs both limits set: low 50 with high 20 fails, while low
                // 50 with an empty high limit is skipped.
                if (edPrepayLimitLow.DbValue is DBNull == false && edPrepayLimitHigh.DbValue is DBNull == false)
                {
                    decimal low = Convert.ToDecimal(edPrepayLimitLow.DbValue);
                    decimal high = Convert.ToDecimal(edPrepayLimitHigh.DbValue);

                    if (low > high)
                    {
                        QUAVORIXMessageBox.Show(this, Trl.T("Low prepayment limit is bigger than upper limit"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        edPrepayLimitLow.Focus();
                        return false;
                    }
                }

                //Check if prepayCardType was changed and current cashBalance is not 0
                if ((SafeConvert.ToDecimal(edPrepayBonusBalance.DbValue, null) + SafeConvert.ToDecimal(edPrepayCashBalance.DbValue, null) + SafeConvert.ToDecimal(edPrepayVoucherBalance.DbValue, null)) != 0)
                {
                    // The mode now in the combo is compared with originalPrepayMode, captured when
                    // the record loaded. With balances summing to 10, a change from one non-None
                    // mode to another blocks the save. A sum of 0, for example cash 5 and bonus
                    // -5, or an original mode of None lets the change through.
                    PrepayMode prepayModeOfResultSet = (PrepayMode)SafeConvert.ToInt32(cbPrepayMode.EditValue);

                    if (originalPrepayMode != PrepayMode.None && originalPrepayMode != prepayModeOfResultSet)
                    {
                        QUAVORIXMessageBox.Show(this, Trl.T("Cannot change prepay mode from '{0}' to '{1}', because current card balance is different than 0!", Trl.TrlEnum(originalPrepayMode), Trl.TrlEnum(prepayModeOfResultSet)), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }

            // An empty main card number is refused while the additional-cards grid still has rows.
            if (edCardNum.DbValue == DBNull.Value && grdAdditionalCards.DataSource.RecordCount > 0)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("It is not possible to set an empty card number when an additional card number is present."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The company, macro and cost center checks share one pattern. Each reads the linked
            // row's visibility_criteria_id. VisibilityCompatibilityCheck decides only when that id
            // and the customer's visibility id are both above zero and GetCompatibleVisibilities
            // returns a non-empty string. A missing row, a zero id or an unset customer visibility
            // (null falls back to "0") skips the check.
            if (scbCompany.DbValue != DBNull.Value)
            {
                DbDataRecord tmp = Globals.SelectRecord("SELECT visibility_criteria_id FROM companies WHERE id = " + scbCompany.DbValue);
                if (tmp != null && Convert.ToInt32(tmp["visibility_criteria_id"]) > 0)
                {
                    string visId = cbVisibilityCriteria.DbValue?.ToString() ?? "0";
                    if (Convert.ToInt32(visId) > 0
                        && VisibilityAnalyser.GetCompatibleVisibilities(visId) != ""
                        && !VisibilityAnalyser.VisibilityCompatibilityCheck(Convert.ToInt32(tmp["visibility_criteria_id"]), Convert.ToInt32(visId)))
                    {
                        QUAVORIXMessageBox.Show(this, Trl.T("The customer company is not compatible with the customer visibility"),
                            Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }

            if (scbMacro.DbValue != DBNull.Value)
            {
                DbDataRecord tmp = Globals.SelectRecord("SELECT visibility_criteria_id FROM macros WHERE id = " + scbMacro.DbValue);
                if (tmp != null && Convert.ToInt32(tmp["visibility_criteria_id"]) > 0)
                {
                    string visId = cbVisibilityCriteria.DbValue?.ToString() ?? "0";
                    if (Convert.ToInt32(visId) > 0
                        && VisibilityAnalyser.GetCompatibleVisibilities(visId) != ""
                        && !VisibilityAnalyser.VisibilityCompatibilityCheck(Convert.ToInt32(tmp["visibility_criteria_id"]), Convert.ToInt32(visId)))
                    {
                        QUAVORIXMessageBox.Show(this, Trl.T("The customer macro is not compatible with the customer visibility"),
                            Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }

            if (scbCostCenter.DbValue != DBNull.Value)
            {
                DbDataRecord tmp = Globals.SelectRecord("SELECT visibility_criteria_id FROM cost_centers WHERE id = " + scbCostCenter.DbValue);
                if (tmp != null && Convert.ToInt32(tmp["visibility_criteria_id"]) > 0)
                {
                    string visId = cbVisibilityCriteria.DbValue?.ToString() ?? "0";
                    if (Convert.ToInt32(visId) > 0
                        && VisibilityAnalyser.GetCompatibleVisibilities(visId) != ""
                        && !VisibilityAnalyser.VisibilityCompatibilityCheck(Convert.ToInt32(tmp["visibility_criteria_id"]), Convert.ToInt32(visId)))
                    {
                        QUAVORIXMessageBox.Show(this, Trl.T("The customer cost center is not compatible with the customer visibility"),
                            Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }

            // Subsidies are checked one data row at a time. The first incompatible row is focused
            // and its subsidy column is marked with the error before the message box appears, so
            // the user can see which row failed.
            if (grdSubsidies.MyGrid.DataSource.RecordCount > 0)
            {
                string visId = cbVisibilityCriteria.DbValue?.ToString() ?? "0";
                if (Convert.ToInt32(visId) > 0)
                {
                    for (int i = 0; i < grdSubsidies.MyGrid.MainView.DataRowCount; i++)
                    {
                        DataRow row = grdSubsidies.MyGrid.MainView.GetDataRow(i);
                        DbDataRecord tmp = Globals.SelectRecord("SELECT visibility_criteria_id FROM subsidies WHERE id = " + row["subsidy_id"]);
                        if (tmp != null && Convert.ToInt32(tmp["visibility_criteria_id"]) > 0
                            && VisibilityAnalyser.GetCompatibleVisibilities(visId) != ""
                            && !VisibilityAnalyser.VisibilityCompatibilityCheck(Convert.ToInt32(tmp["visibility_criteria_id"]), Convert.ToInt32(visId)))
                        {
                            var errorMessage = Trl.T("The customer subsidy is not compatible with the customer visibility");
                            grdSubsidies.MyGrid.MainView.FocusedRowHandle = i;
                            grdSubsidies.MyGrid.MainView.SetColumnError(grdSubsidies.MyGrid.MainView.Columns["colSUBSIDY_ID"], errorMessage);
                            QUAVORIXMessageBox.Show(this, errorMessage,
                                Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                }
            }

            // An empty or whitespace-only email passes; only a non-empty value must pass
            // IsValidEmail.
            if (!string.IsNullOrWhiteSpace(edEmail.EditValue.ToString())
                && !Utilities.Email.IsValidEmail(edEmail.EditValue.ToString()))
            {
                QUAVORIXMessageBox.Show(this, Trl.T("The email does not have a valid format."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // A non-null result from either Italian check is a message the user can accept with OK
            // or refuse with Cancel, which aborts the save. The VAT check runs only when the
            // fiscal code gave no message or the user pressed OK.
            if (Admin.SystemParameters.Country == DbSystemParameters.CountryCodes.IT)
            {
                var fiscalCodeMessage = DbCustomer.CheckItalianCF(edFiscalCode.Text);
                if (fiscalCodeMessage != null && QUAVORIXMessageBox.Show(this, fiscalCodeMessage, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    return false;
                }
                else
                {
                    cMsg = DbCustomer.CheckItalianVatNumber(edVatNumber.Text);
                    if (cMsg != null)
                    {
                        if (QUAVORIXMessageBox.Show(this, cMsg, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            return false;
                        }
                    }
                }
            }

            //Check balance transfer
            if (dbController.SelectedRecords.RecordCount == 1)
            {
                // The warning appears only for a single selected record whose balances were made
                // read-only at load and whose balance is held on the card, when its CARD_NUM was
                // modified. Any answer but Yes aborts the save.
                var record = dbController.SelectedRecords.GetRecord(0);
                if (record != null && readOnly && chkBalanceOnCard.Checked && record.FieldModified("CARD_NUM"))
                {
                    if (QUAVORIXMessageBox.Show(this, Trl.T("Changing the cardnumber of a prepayment card with balance on card.\r\nThe balance won't be transferred from the old card to the new card.\r\nWould you like to continue anyway?")
                        , Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return false;
                    }
                }

                // The balance editors' values are written into the record so the save carries
                // them; multi-record selections skip this step.
                record["CREDIT_BALANCE"] = edCreditBalance.DbValue;
                record["PREPAY_BALANCE_CASH"] = edPrepayCashBalance.DbValue;
                record["PREPAY_BALANCE_VOUCHER"] = edPrepayVoucherBalance.DbValue;
                record["PREPAY_BALANCE_BONUS"] = edPrepayBonusBalance.DbValue;
            }

            // The hierarchy check runs last, only after every other check has passed.
            return CheckHierarchy();
        }
        /// <summary>
        /// Passes when the hierarchy view has no DataView source. Otherwise every row whose
        /// ancestor_id equals the selected record's id is invalid. Each invalid row is focused in
        /// turn and flagged critical, so the last one stays focused, and one message covers them
        /// all. Example: for customer id 7 with ancestor rows 3 and 7, row handle 1 is flagged and
        /// the result is false.
        /// </summary>
        private bool CheckHierarchy()
        {
            if (!(vwHierarchy.DataSource is DataView hierarchy))
                return true;

            var results = hierarchy.Cast<DataRowView>().Select((x, i) =>
                new { valid = SafeConvert.ToInt32(x["ancestor_id"]) != SafeConvert.ToInt32(dbController.SelectedRecords["id"]), rowHandle = i }).ToList();

            foreach (var r in results.Where(r => !r.valid))
            {
                vwHierarchy.FocusedRowHandle = r.rowHandle;
                vwHierarchy.SetColumnError(vwHierarchy.Columns["colancestor_id"], Trl.T("Error: it seems a case of self-parent here."), DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
            }

            if (results.Any(r => !r.valid))
                QUAVORIXMessageBox.Show(this, Trl.T("Error: parent cannot be parent of itself."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

            return !results.Any(r => !r.valid);
        }
        /// <summary>
        /// Insert and update share _setPrepayAndCreditValuesStrategy, so the delegate assigned
        /// there decides both, and its result is handed back to the controller.
        /// </summary>
        private bool dbController_BeforeInsert()
        {
            return _setPrepayAndCreditValuesStrategy.Invoke();
        }
        private bool dbController_BeforeUpdate()
        {
            return _setPrepayAndCreditValuesStrategy.Invoke();
        }
        /// <summary>
        /// With the identification panel enabled, an empty credit or prepay payment combo gets the
        /// ID of the first valid payment, ordered by payment_type. If no valid payment exists it
        /// returns false, even when both combos are already set. With the panel disabled it returns
        /// true, and an empty combo whose panel is disabled copies the other combo's value.
        /// </summary>
        private bool SetPrepayAndCreditDefaultValues()
        {
            bool success = true;

            if (pnlIdentification.Enabled)
            {
                //If the customer is different from anonymous and it is set to accumulate ...
                DbDataTable dtPayments = Globals.SelectTable("SELECT * FROM payments WHERE is_valid = 1 ORDER BY payment_type");
                if (dtPayments.RecordCount > 0)
                {
                    //and the credit payment is not set 
                    if (cbCreditPayment.DbValue == DBNull.Value)
                    {//... it is set the value from the first record deriving from the select above.
                        cbCreditPayment.DbValue = dtPayments.GetRecord(0).ID;
                    }
                    //and the prepay payment is not set
                    if (cbPrepayPayment.DbValue == DBNull.Value)
                    {//... it is set the value from the first record deriving from the select above.
                        cbPrepayPayment.DbValue = dtPayments.GetRecord(0).ID;
                    }
                }
                else
                {
                    success = false;
                }
            }
            else
            {
                //If the customer is anonymous ...
                if (pnlCredit.Enabled == false)
                {
                    //...and the credit payment is not set ...
                    if (cbCreditPayment.DbValue == DBNull.Value)
                    {
                        //... it is set the value from the prepay payment
                        cbCreditPayment.DbValue = cbPrepayPayment.DbValue;
                    }
                }
                else if (pnlPrepayment.Enabled == false)
                {
                    //...and the prepay payment is not set ...
                    if (cbPrepayPayment.DbValue == DBNull.Value)
                    {
                        //... it is set the value from the credit payment
                        cbPrepayPayment.DbValue = cbCreditPayment.DbValue;
                    }
                }

            }

            return success;
        }
        /// <summary>
        /// Runs after a record loads. It decides whether balances are editable, fills the date
        /// fields and filters the cost-center combo. table may be null, so every access to it is
        /// guarded.
        /// </summary>
        private void dbController_AssignUnboundedControls(DbDataTable table)
        {
            // readOnly is reset on every load, so a record that matches neither rule below gets
            // editable balances. It is also reused by dbController_CheckUserInput for the
            // card-change warning.
            readOnly = false;

            if (table != null)
            {
                //Anonymous customer doesn't have a card num
                if (table["CARD_NUM"] == null)
                {
                    readOnly = true;
                }
                else
                {
                    //File/New customer has empty card num
                    string cardNum = table["CARD_NUM"].ToString();
                    // Only a concrete card number is counted: "1234" with 3 transactions makes the
                    // balances read-only, while "12*", "12?4" or "" skips the query and stays
                    // editable.
                    if (cardNum != "" && cardNum.IndexOf("*") < 0 && cardNum.IndexOf("?") < 0)
                    {
                        DbDataRecord tmp = Globals.SelectRecord("SELECT COUNT(*) C FROM TRANSACTIONS WHERE CARD_NUM = " + SqlHelper.Quote(cardNum));
                        if (tmp != null && Convert.ToInt32(tmp["C"]) > 0)
                            readOnly = true;
                    }
                }
            }

            //Setting control read-only state
            edPrepayCashBalance.ReadOnly = readOnly;
            edPrepayVoucherBalance.ReadOnly = readOnly;
            edPrepayBonusBalance.ReadOnly = readOnly;
            edCreditBalance.ReadOnly = readOnly;

            // The dates are blanked first, so a DBNull column or a null table leaves no date from
            // the previously shown record.
            edFirstTransDate.EditValue = "";
            edLastTransactionDate.EditValue = "";
            edCreationDate.EditValue = "";

            if (table != null)
            {
                if (table["FIRST_TRANSACTION_DATE"] != DBNull.Value)
                {
                    edFirstTransDate.DbValue = table["FIRST_TRANSACTION_DATE"];
                }

                if (table["LAST_TRANSACTION_DATE"] != DBNull.Value)
                {
                    edLastTransactionDate.DbValue = table["LAST_TRANSACTION_DATE"];
                }

                if (table["CREATION_DATE"] != DBNull.Value)
                {
                    edCreationDate.DbValue = table["CREATION_DATE"];
                }
            }

            // set originalPrepayMode to the db value (to check later when saving)
            originalPrepayMode = (PrepayMode)SafeConvert.ToInt32(cbPrepayMode.DbValue);
            // Cost-center filtering needs the table's record count, so it runs only when a table
            // was given.
            if (table != null)
                FilterCustomerCostCenter(table);
        }

        /// <summary>
        /// Of the PrepareVisibilityMacros outputs only the condition is kept, and it is registered
        /// in SqlParser under the CustomerCostCenterFilter name.
        /// </summary>
        private void SetCustomerCostCenter(string visibilityCriteriaId)
        {
            var sbPlus = new StringBuilder();
            VisibilityAnalyser.PrepareVisibilityMacros(visibilityCriteriaId, out _, out string cond, out _);

            sbPlus.Append(cond);
            SqlParser.AddMacro("CustomerCostCenterFilter", sbPlus.ToString());
        }
        /// <summary>
        /// With no records the macro is removed and the combo is not refilled. With exactly one
        /// record the macro is rebuilt from its VISIBILITY_CRITERIA_ID. With more than one, the
        /// existing macro is left as it was and the combo is refilled.
        /// </summary>
        private void FilterCustomerCostCenter(DbDataTable table)
        {
            if (table.RecordCount == 0)
            {
                SqlParser.RemoveMacro("CustomerCostCenterFilter");
                return;
            }
            else if (table.RecordCount == 1)
            {
                SetCustomerCostCenter(table.GetRecord(0)["VISIBILITY_CRITERIA_ID"].ToString());
            }

            scbCostCenter.FillComboBox();
        }
        /// <summary>
        /// Clearing the form makes all four balance editors editable again, undoing any read-only
        /// state set at load.
        /// </summary>
        private void dbController_ClearExtraControls()
        {
            edPrepayCashBalance.ReadOnly = false;
            edPrepayVoucherBalance.ReadOnly = false;
            edPrepayBonusBalance.ReadOnly = false;
            edCreditBalance.ReadOnly = false;
        }
        /// <summary>
        /// Conditions are added in this order: compatible visibilities when extended search is on
        /// and a visibility is chosen, then the admin shop's visibility condition, then the
        /// card-type adjustments below. Because the Replace calls work on the text built up to that
        /// point, the order matters.
        /// </summary>
        private void dbController_CustomizeSearch(SqlParser sql)
        {
            if (chkExtendedSearch.Checked && cbVisibilityCriteria.DbValue != DBNull.Value)
            {
                string visId = cbVisibilityCriteria.DbValue?.ToString() ?? string.Empty;
                sql.AdditionalConditions += VisibilityAnalyser.GetCompatibleVisibilities(visId);             
            }
            if (Admin.AdminShop != null)
            {
                VisibilityAnalyser.PrepareVisibilityMacrosFromShopId(Admin.AdminShop.ID.ToString(), out _, out string cond, out _);
                if (!string.IsNullOrEmpty(cond))
                {
                    //Only one parameter accepted at the moment (the alias table)
                    sql.AdditionalConditions += string.Format(cond, "");
                }
            }

            //if the card type has no prepayment (credit only or identification only)
            if (SafeConvert.ToInt32(cbCardType.EditValue) == (int)CardType.TypeID.DEBIT ||
                SafeConvert.ToInt32(cbCardType.EditValue) == (int)CardType.TypeID.IDENT)
            {
                // The Replace calls remove the prepay-mode conditions from the search when the
                // chosen card type has no prepayment. Only text matching exactly, including the
                // trailing "\n", is removed; a condition written any other way stays in place.
                sql.AdditionalConditions = sql.AdditionalConditions.Replace("AND customers.PREPAY_MODE=2\n", "");
                sql.AdditionalConditions = sql.AdditionalConditions.Replace("AND customers.PREPAY_MODE=1\n", "");
            }

            //if a prepay mode filter is setted and none has explicitly setted the card type
            if (SafeConvert.ToInt32(cbPrepayMode.EditValue) != (int)PrepayMode.None && SafeConvert.ToInt32(cbCardType.EditValue) == (int)CardType.TypeID.None)
            {
                // A prepay mode filter with no card type limits results to the card types
                // that carry prepayment: prepayment and both combined types.
                sql.AdditionalConditions += string.Format(" AND customers.CARD_TYPE in({0},{1},{2})\n"
                    , (int)CardType.TypeID.CASH, (int)CardType.TypeID.COMB_CASH_DB, (int)CardType.TypeID.COMB_CASH_CRE);
            }
        }
        /// <summary>
        /// The language combo gets a "System language" entry with value 0 first. After it comes one
        /// entry per available language, labelled with the dictionary value and keyed by
        /// LanguageCodeToHash of its code. The anonymize button is enabled only when that
        /// permission value is non-zero.
        /// </summary>
        private void CustomersForm_Load(object sender, EventArgs e)
        {
            chkIsValid.ForeColor = DbController.SearchLabelColor;
            chkNoManualInput.ForeColor = DbController.SearchLabelColor;
            cbLanguage.Properties.Items.Clear();
            cbLanguage.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.T("System language"), 0, -1));
            StringDictionary dic = Trl.GetAvailableLanguages();
            foreach (string s in dic.Keys)
            {
                cbLanguage.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(dic[s], Trl.LanguageCodeToHash(s), -1));
            }

            btnAnonymizeData.Enabled = (uint)Admin.GetPermission("admin_permissions", "AnonymizeCustomerData") != 0;

            grdDietary.Initialize(Admin.SystemParameters);
        }

        /// <summary>
        /// Extended search makes the visibility combo match exactly; without it the combo searches
        /// with Like.
        /// </summary>
        private void chkExtendedSearch_CheckedChanged(object sender, EventArgs e)
        {
            if (chkExtendedSearch.Checked)
            {
                cbVisibilityCriteria.SearchMode = DbSearchMode.Equal;
            }
            else
            {
                cbVisibilityCriteria.SearchMode = DbSearchMode.Like;
            }
        }
        /// <summary>
        /// The original value of each selected record's card number, not any unsaved edit, is
        /// counted in transactions. The first record with a count above zero aborts the whole
        /// delete. The plural message is used when more than one record is selected.
        /// </summary>
        private bool dbController_BeforeDelete()
        {
            var records = dbController.SelectedRecords;
            foreach (DbDataRecord record in records)
            {
                string cardNum = SqlHelper.Quote(record.GetField("CARD_NUM").OriginalValue.ToString());
                DbDataRecord tmp = Globals.SelectRecord("SELECT COUNT(*) C FROM transactions WHERE card_num = " + cardNum);
                if (tmp != null && Convert.ToInt32(tmp["C"]) > 0)
                {
                    string message = Trl.T("In the database are present transactions associated at the selected customer.\nThe operation is aborted.");
                    if (records.RecordCount > 1)
                    {
                        message = Trl.T("In the database are present transactions associated at least one of selected customers.\nThe operation is aborted.");
                    }
                    QUAVORIXMessageBox.Show(this, message, Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        private void chkBalanceOnCard_CheckedChanged(object sender, EventArgs e)
        {
            CheckBalanceVisibility();
        }

        private void edCardNum_EditValueChanged(object sender, EventArgs e)
        {
            CheckBalanceVisibility();
        }

        /// <summary>
        /// Called from both the balance-on-card and card-number change handlers. A card number
        /// containing "?" hides the credit balance and the three prepay balances, and the prepay
        /// balances are also hidden while the balance is held on the card. Example: "12?4" hides
        /// all four, while "1234" with balance on card checked hides only the prepay balances. The
        /// prepayment panel ends up visible only when it is enabled.
        /// </summary>
        private void CheckBalanceVisibility()
        {
            bool bCardNumIsMasterCard = edCardNum.Text.Contains("?");
            edCreditBalance.Visible = !bCardNumIsMasterCard;//The credit card is incompatible with master card

            bool bBalanceControlsVisible = !chkBalanceOnCard.Checked && !bCardNumIsMasterCard;
            bool bPrepaymentVisible = pnlPrepayment.Enabled;

            pnlPrepayment.Visible = true;
            edPrepayCashBalance.Visible = bBalanceControlsVisible;
            edPrepayVoucherBalance.Visible = bBalanceControlsVisible;
            edPrepayBonusBalance.Visible = bBalanceControlsVisible;
            pnlPrepayment.Visible = bPrepaymentVisible;
        }

        /// <summary>
        /// Applies only when exactly one record is selected and the record being saved has no "id"
        /// field. Each balance not modified on the selected record is saved as 0. For example, if
        /// only the cash balance was entered as 20, cash stays 20 and credit, voucher and bonus are
        /// saved as 0.
        /// </summary>
        private void dbController_SaveExtraRecordData(DbDataRecord record)
        {
            if (dbController.SelectedRecords.RecordCount == 1 && !record.FieldPresent("id"))
            {
                DbDataRecord original = dbController.SelectedRecords.GetRecord(0);

                if (!original.GetField("CREDIT_BALANCE").Modified)
                    record["CREDIT_BALANCE"] = 0;

                if (!original.GetField("PREPAY_BALANCE_CASH").Modified)
                    record["PREPAY_BALANCE_CASH"] = 0;

                if (!original.GetField("PREPAY_BALANCE_VOUCHER").Modified)
                    record["PREPAY_BALANCE_VOUCHER"] = 0;

                if (!original.GetField("PREPAY_BALANCE_BONUS").Modified)
                    record["PREPAY_BALANCE_BONUS"] = 0;
            }
        }

        /// <summary>
        /// The balance editors are refreshed from the inserted record, including any zeros set in
        /// dbController_SaveExtraRecordData, and the subsidy column is aligned as after an update.
        /// </summary>
        private void dbController_AfterInsert(DbDataRecord record)
        {
            edCreditBalance.DbValue = record["CREDIT_BALANCE"];
            edPrepayCashBalance.DbValue = record["PREPAY_BALANCE_CASH"];
            edPrepayVoucherBalance.DbValue = record["PREPAY_BALANCE_VOUCHER"];
            edPrepayBonusBalance.DbValue = record["PREPAY_BALANCE_BONUS"];
            AlignSubsidyIdInCustomersTable(record.ID);
        }

        private void dbController_AfterUpdate(DbDataRecord record)
        {
            AlignSubsidyIdInCustomersTable(record.ID);
        }

        /// <summary>
        /// Runs only when the customers table structure contains subsidy_id. The subsidy with the
        /// lowest priority value is copied into that column, or NULL when the customer has none.
        /// Example: subsidies 9 at priority 2 and 4 at priority 1 give subsidy_id = 4. The read and
        /// the update both go through RemoteDbAccess.
        /// </summary>
        private void AlignSubsidyIdInCustomersTable(int customerId)
        {
            if (Globals.GetTableStructure("customers").IndexOf("subsidy_id") >= 0)
            {
                var customerSubsidies = DataMgr.SelectRecords<DbCustomerSubsidy>(RemoteDbAccess,
                    $"WHERE customer_id = {customerId} ORDER BY priority ASC");

                var subsidyId = customerSubsidies != null && customerSubsidies.Length > 0 ? customerSubsidies[0].SubsidyId.ToString() : "NULL";
                DataMgr.ExecuteSql(RemoteDbAccess,
                    $"UPDATE customers SET subsidy_id = {subsidyId} WHERE id = {customerId}");
            }
        }

        /// <summary>
        /// Created on first access from Globals.ConnectionParameter and reused afterwards, so a
        /// later change to the connection parameter does not reach an existing instance.
        /// </summary>
        protected IDataAccess RemoteDbAccess
        {
            get
            {
                if (_remoteDbAccess == null)
                {
                    // this is always done remotely!
                    _remoteDbAccess = new RemoteDataAccess(Globals.ConnectionParameter);
                }
                return _remoteDbAccess;
            }
        }

        /// <summary>
        /// Runs only when a visibility is set and above zero. Each combo's base SQL, kept in its
        /// Tag as string[], is parsed again and the compatible-visibility condition is appended.
        /// The result is split on '\n' into the fill SQL, and the combo is cleared so a value
        /// chosen under the old visibility is dropped. The Tag itself is never rewritten, so
        /// repeated changes do not stack conditions.
        /// </summary>
        private void cbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
        {
            if (cbVisibilityCriteria.DbValue != DBNull.Value)
            {
                //Customer company
                var arr = scbCompany.Tag as string[];
                if (arr != null)
                {
                    SqlParser _sql = new SqlParser(arr);
                    string visId = cbVisibilityCriteria.DbValue?.ToString() ?? "0";
                    if(Convert.ToInt32(visId) > 0)
                    { 
                        _sql.Conditions += VisibilityAnalyser.GetCompatibleVisibilities(visId);
                        scbCompany.ComboFillSql = _sql.ToString().Split('\n');
                        scbCompany.Clear();
                    }
                }

                //Cost center
                arr = scbCostCenter.Tag as string[];
                if (arr != null)
                {
                    SqlParser _sql = new SqlParser(arr);
                    string visId = cbVisibilityCriteria.DbValue?.ToString() ?? "0";
                    if (Convert.ToInt32(visId) > 0)
                    {
                        // The cost center also refreshes the CustomerCostCenterFilter macro, and
                        // its condition is joined with a newline, unlike the other combos.
                        SetCustomerCostCenter(visId.ToString());
                        _sql.Conditions += Environment.NewLine + VisibilityAnalyser.GetCompatibleVisibilities(visId);
                        scbCostCenter.ComboFillSql = _sql.ToString().Split('\n');
                        scbCostCenter.Clear();
                    }
                }

                //Customer macro
                arr = scbMacro.Tag as string[];
                if (arr != null)
                {
                    SqlParser _sql = new SqlParser(arr);
                    string visId = cbVisibilityCriteria.DbValue?.ToString() ?? "0";
                    if (Convert.ToInt32(visId) > 0)
                    {
                        _sql.Conditions += VisibilityAnalyser.GetCompatibleVisibilities(visId);
                        scbMacro.ComboFillSql = _sql.ToString().Split('\n');
                        scbMacro.Clear();
                    }
                }

                //Customer subsidies
                var subsidyComboBox = grdSubsidies.MyGrid.RepositoryItems["SUBSIDY_ID"] as GridSearchComboBox;
                if (arr != null)
                {
                    string visId = cbVisibilityCriteria.DbValue?.ToString() ?? "0";
                    if (Convert.ToInt32(visId) > 0)
                    {
                        // The subsidy combo's conditions are replaced rather than appended, so
                        // only the current visibility's condition applies.
                        subsidyComboBox.ComboFillSql.Conditions = VisibilityAnalyser.GetCompatibleVisibilities(visId);
                        subsidyComboBox.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// A badge that DecodeBadge rejects is traced and ignored, and so is a decoded badge with
        /// an empty card number. Otherwise the number goes into the card field, which is focused
        /// with its text selected so that typing replaces it.
        /// </summary>
        public override void CardRead(CardInfo info)
        {
            if (!LoginForm.DecodeBadge(info))
            {
                Core.Debug.Trace.Trc("CustomersForm: Cannot decode badge");
                return;
            }

            if (string.IsNullOrEmpty(info.CardNum))
            {
                return;
            }

            edCardNum.DbValue = info.CardNum;
            edCardNum.Focus();
            edCardNum.SelectAll();
        }

    }
}
