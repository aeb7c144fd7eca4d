/*
 * Handles the customer form's password-change and anonymization buttons, plus hooks for inserting,
 * leaving a row and filling the search grid. Anonymization runs in order: check that exactly one
 * customer is selected, get the operator's confirmation, load the support mail parameters, reload
 * the customer row, blank its personal fields on the object returned by GetACopy, pass the old and
 * new objects to the PM hook, write the row back, and then offer to email a confirmation. Each
 * step is reported through TraceAndLog, which writes the same text to both the trace and the
 * activity log.
 */
using System;
using System.Windows.Forms;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData;
using MailParameters = QUAVORIX.SharedData.MailParameters;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    public partial class CustomersForm : FormBase
    {


        private void btnChangePassword_Click(object sender, EventArgs e)
        {
            // Zero and several selected records get different error texts, so the dialog only
            // opens for exactly one record.
            if (dbController.SelectedRecords.RecordCount == 0)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("No customer selected"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (dbController.SelectedRecords.RecordCount > 1)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("Only one customer has to be selected"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The selected record's ID is passed as operatorID, and insert is false because an
            // existing record is being edited.
            ChangePassword(dbController.SelectedRecords.GetRecord(0).ID, false);
        }

        private void ChangePassword(int operatorID, bool insert)
        {
            ChangePasswordForm var_cpform = new ChangePasswordForm();
            var_cpform.Setup(operatorID, null, insert, true);
            var_cpform.ShowDialog(this);
        }

        private void btnAnonymizeData_Click(object sender, EventArgs e)
        {
            try
            {
                // A single check covers both zero and several selected rows, unlike the password
                // button.
                if (dbController.SelectedRecords.RecordCount != 1)
                {
                    QUAVORIXMessageBox.Show(Trl.T("Please select only one customer"), Trl.T("Customer selection"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (QUAVORIXMessageBox.Show(Trl.T("You're about to anonymize the data of the selected customer.\nDo you want to proceed?"), Trl.T("Anonymize data"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    return;

                DbData.DbDataRecord selectedRecord = dbController.SelectedRecords.GetRecord(0);
                // Throwing here sends control to the catch below, which shows the generic error
                // and logs the exception.
                if (selectedRecord == null)
                    throw new NullReferenceException("Selected record is null");
                int customerCode = SafeConvert.ToInt32(selectedRecord["code"]);
                int customerId = SafeConvert.ToInt32(selectedRecord["id"]);
                // The stored address is read before the fields are blanked, so it can still
                // prefill the email prompt later.
                string customerMailAddress = SafeConvert.ToString(selectedRecord["email"]);

                MailParameters.SupportParameters sp = new MailParameters.SupportParameters(Globals.Server.SelectDataTable(Globals.DbAlias, MailParameters.SupportParameters.SqlSupportParameters));
                // When the settings are invalid, the operator may still go on; the same check at
                // the email step then skips the confirmation mail.
                if (sp == null || !sp.AreSupportSettingsValid())
                {
                    TraceAndLog("Support parameters are not set. Unable to send confirmation email");
                    if (QUAVORIXMessageBox.Show(Trl.T("Unable to send confirmation email.\nDo you want to proceed anyway?"), Trl.T("Settings not configured"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        QUAVORIXMessageBox.Show(Trl.T("Anonymization process has been aborted"), Trl.T("Process aborted"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        TraceAndLog("Anonymization process has been aborted by the operator");
                        return;
                    }
                }
                
                TraceAndLog($"Anonymizing the data of the customer: {customerCode}");
                // The full row is fetched by id from the customers table and mapped to a
                // DbCustomer, so the later write-back starts from the stored values.
                DbData.DbDataRecord customerRecord = Globals.SelectRecord("customers", customerId);
                DbCustomer oldCustomer = LocalDatabase.GetRecord<DbCustomer>(customerRecord);
                DbCustomer oldCustomerCopy = (DbCustomer)oldCustomer.GetACopy();
                // The new description falls back from Code to CardNum to a translated placeholder;
                // for example, Code "C42" gives "Customer C42", and a null Code with CardNum
                // "9001" gives "Customer 9001".
                oldCustomerCopy.Description = Trl.TS("Customer") + " " + (oldCustomer.Code ?? oldCustomer.CardNum ?? Trl.TS("No Description"));
                oldCustomerCopy.FirstName = null;
                oldCustomerCopy.IsValid = false;
                oldCustomerCopy.Title = null;
                oldCustomerCopy.C_o = null;
                oldCustomerCopy.Street = null;
                oldCustomerCopy.ZipCode = null;
                oldCustomerCopy.City = null;
                oldCustomerCopy.Country = null;
                oldCustomerCopy.State = null;
                oldCustomerCopy.Phone = null;
                oldCustomerCopy.Fax = null;
                oldCustomerCopy.Email = null;
                oldCustomerCopy.Url = null;
                oldCustomerCopy.FiscalCode = null;
                oldCustomerCopy.VatNumber = null;
                oldCustomerCopy.Category = null;
                // DateTime.MinValue is written to both dates, since they are set to a value rather
                // than to null like the text fields.
                oldCustomerCopy.Anniversary = DateTime.MinValue;
                oldCustomerCopy.LastTransactionDate = DateTime.MinValue;

                // The hook gets both the untouched customer and the blanked one before anything is
                // saved.
                Admin.PM.BeforeAnonymizingCustomer(oldCustomer, oldCustomerCopy);

                // SetRecord must copy the blanked values into customerRecord before UpdateRecord
                // saves it; updating first would save the original data.
                LocalDatabase.SetRecord(oldCustomerCopy, customerRecord, true);
                Globals.UpdateRecord(ref customerRecord);

                if (sp.AreSupportSettingsValid())
                {
                    bool askAgain = false;
                    // The loop runs while askAgain is false and ends once it becomes true, either
                    // after one send attempt (successful or not) or when the operator declines a
                    // retry after an invalid address.
                    while (!askAgain)
                    {
                        // The prompt is prefilled with the customer's stored email, and the
                        // operator may replace it.
                        InputDialogForm.InputDialog(Trl.T("Enter email"), Trl.T("Please enter the customers email"), customerMailAddress, false, TextEditEditTypes.String, out string mailAddress);
                        if (Email.IsValidEmail(mailAddress))
                        {
                            askAgain = true;
                            string emailSubject = Trl.T("Data anonymization");
                            string emailBody = Trl.T("Dear customer,\nyour data has been successfully been anonymized.");
                            if (sp.SendEmail(mailAddress, emailSubject, emailBody, null, null, null, false, false))
                            {
                                QUAVORIXMessageBox.Show(Trl.T("Confirmation email successfully sent"), Trl.T("Success"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                TraceAndLog("Confirmation email has been sent to: " + mailAddress);
                            }
                            else
                            {
                                QUAVORIXMessageBox.Show(Trl.T("An error occurred while sending the confirmation mail"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                TraceAndLog("An error occurred while sending the confirmation mail");
                            }
                        }
                        else
                        {
                            // Answering Yes leaves askAgain false, so the prompt appears again.
                            if (QUAVORIXMessageBox.Show(Trl.T("The given email is not in a valid format.\nRetry?"), Trl.T("Invalid email"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                QUAVORIXMessageBox.Show(Trl.T("Confirmation email has not been sended to the customer"), Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                TraceAndLog("Confirmation email has not been sent");
                                askAgain = true;
                            }
                        }
                    }
                }

                // This message is also shown when the email step was skipped or failed, because
                // the record update has already succeeded at this point.
                QUAVORIXMessageBox.Show(Trl.T("Customer data have been successfully been anonymized"), Trl.T("Anonymization completed"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                TraceAndLog("Customer data have been successfully been anonymized");
            }
            catch (Exception ex)
            {
                // Any exception from the lookup, the update or the mailing lands here; the update
                // may or may not have run, so the text says the data may not have been anonymized.
                QUAVORIXMessageBox.Show(Trl.T("An error occurred while anonymizing the customer data.\nCustomer data may not have been anonymized.\nSee trace file for more details"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ActivityLogManager.Log(DbActivityLog.ActivityTypes.Internal, null, "An error occurred while anonymizing the customer data");
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Writes the same message to the trace and as an Internal activity-log entry.
        /// </summary>
        private void TraceAndLog(string message)
        {
            Trace.Trc(message);
            ActivityLogManager.Log(DbActivityLog.ActivityTypes.Internal, null, message);
        }

        private bool CustomersForm_BeforeActionInsert()
        {
            // An empty visibility criterion, whether null or DBNull, is filled with the current
            // operator's visibility_criteria_id; a value already chosen is kept, and the method
            // always returns true.
            if (cbVisibilityCriteria.DbValue == null || cbVisibilityCriteria.DbValue == DBNull.Value)
                cbVisibilityCriteria.DbValue = Globals.Operator["visibility_criteria_id"];

            return true;
        }

        private void CustomerForm_BeforeLeaveRow(ref bool isDataModified)
        {
            // A flag that is already true is kept, and grdDietary is only consulted when no other
            // change was recorded, so edits in the dietary grid alone also count as modified data.
            if (!isDataModified)
                isDataModified = grdDietary.IsDataModified();
        }


        private void CustomersForm_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
        {
            // sort grid by especial fields BEFORE filling (for large database performance)
            ApplySpecialSortToSearchGrid("CODE", DbSortMode.Alphanumeric);
        }
    }
}
