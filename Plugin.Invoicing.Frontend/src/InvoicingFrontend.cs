/*
 * Hooks two plugin-manager events once Register has stored the business-logic object, which both
 * handlers then read. An exec-function row with code 8 or the parameter "plugin_invoicing"
 * triggers a reprint of that transaction's invoice. Delete and modify requests are checked against
 * the central database for a linked, non-deleted invoice. Depending on the delete type, a linked
 * invoice either only warns the user or aborts the operation.
 */
using System;
using System.Data;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Debug;
using QUAVORIX.Translation;

namespace Plugin.Invoicing.Frontend
{  
  public class InvoicingFrontend : IPlugin
  {
    /// <summary>
    /// Set by Register and used by both event handlers, so Register has to run before either event
    /// fires.
    /// </summary>
    public BLogic BL;

    //------------------------------------------------------------------------------
    public void Register(BLogic BL, PluginManager PM)
    //------------------------------------------------------------------------------
    {
      this.BL = BL;
      PM.OnBeforeDeleteModifyTransaction += new BeforeDeleteModifyTransactionEvent(PM_OnBeforeDeleteModifyTransaction);
      PM.OnExecFunctionFound +=new ExecFunctionFoundEvent(PM_OnExecFunctionFound);
    }

    private void PM_OnExecFunctionFound(DataRow execFunctionRow, ref bool skipExecution)
    {
      // ID is read but not used further in this handler.
      int ID = Convert.ToInt32(execFunctionRow["ID"]);
      int FunctionCode = Convert.ToInt32(execFunctionRow["FUNCTION_CODE"]);
      // The parameter text is lowercased before the comparison, so "Plugin_Invoicing" also
      // matches.
      string functionParametersDic = Convert.ToString(execFunctionRow["PARAMETERS"]);

      // NF525 - Regenerate missing invoices
      if ((FunctionCode == 8) || (functionParametersDic.ToLower() == "plugin_invoicing"))
      {
        // Set before the reprint, so the row counts as handled even if the reprint returns early
        // because BL is null.
        skipExecution = true;
        DateTime transDate = Convert.ToDateTime(execFunctionRow["FUNCTION_DATE"]);
        // The function date and transaction number identify which closed transaction's invoice to
        // reprint.
        int transNum = Convert.ToInt32(execFunctionRow["TRANS_NUM"]);

        // Regenerate in FrontEnd the invoice
        GenerateMissingInvoiceNF525(transNum, 0, BL.DB.Till.ID, transDate);
      }
    }

    /// <summary>
    /// Function used to re-print a invoice in closed transactions modified
    /// </summary>
    /// <param name="transNum">Original transaction number</param>
    /// <param name="splitNum">Split number</param>
    /// <param name="tillID">Till ID for search</param>
    /// <param name="transDate">Original transaction date</param>
    private void GenerateMissingInvoiceNF525(int transNum, int splitNum, int tillID, DateTime transDate)
    {
      Trace.Trc("ExecFunction - GenerateMissingInvoiceNF525 for date: {0}, number: {1}", transDate.ToString("ddMMyyyy"), transNum);

      // Without a business-logic object the reprint is only traced and skipped, so nothing is
      // printed.
      if (BL == null)
      {
        Trace.Trc("GenerateMissingInvoiceNF525: BL object not assigned, operation aborted");
        return;
      }

      // Requests the invoice document type for the given transaction, with the split passed in as
      // 0 by the caller.
      BL.ReprintTransaction(transNum, splitNum, 0, "",
        BLogic.ReprintTransDocType.Invoice,  // Standard Invoice Documents
        tillID, transDate, true, null, false);
    }

    //------------------------------------------------------------------------------
    private void PM_OnBeforeDeleteModifyTransaction(Transaction transaction, 
      TransactionResumeData.DeleteTypes deleteType, bool interactive, ref bool abortOperation)
    //------------------------------------------------------------------------------
    {
      // If we are deleting an invoiced transaction then we block the operation or inform the user.

      if (deleteType == TransactionResumeData.DeleteTypes.UnChargeFromOfflineDevice)
      {
        // Attempt to delete a offline transaction now uploaded to the server

        if (!BL.DB.Online)
        {
          // For uploads from an offline device, being offline only informs the user;
          // abortOperation stays false and the delete continues.
          BL.MsgInfo(Trl.T("QUAVORIX is working offline.\r\nUnable to check if the current transaction is linked to an invoice."), int.MaxValue);
          return;
        }

        // A linked invoice here is also only a warning, because the transaction is already on the
        // server.
        if (IsTransactionInvoiced(transaction))
        {
          BL.MsgInfo(Trl.T("This transaction is linked to an invoice.\r\nDeleting it will modify the invoice which should be reprinted."), int.MaxValue);
          return;
        }
      }
      else
      {
        // Every other delete type is blocked while offline, since the invoice link cannot be
        // checked.
        if (!BL.DB.Online)
        {
          BL.MsgInfo(Trl.T("Unable to use this function while offline (invoicing)."), int.MaxValue);
          abortOperation = true;
          return;
        }

        // Blocks the operation until the linked invoice is deleted first.
        if (IsTransactionInvoiced(transaction))
        {
          BL.MsgInfo(Trl.T("This transaction is linked to an invoice, delete the invoice before."), int.MaxValue);
          abortOperation = true;
        }
      }
    }

    /// <summary>
    /// Check if the current transaction is in the list of invoiced transactions
    /// </summary>
    private bool IsTransactionInvoiced(Transaction transaction)
    {
      Trace.Trc("INVOICING-PLUGIN: check if the invoic exists");

      if (BL.DB.Online)
      {
        try
        {
          // Counts non-deleted invoices linked to any transaction with this transaction's till and
          // transaction date; the transaction number is not part of the filter.
          var res = BL.DB.CentralDbSelectDataTable(
              string.Format("Select count(*) as ex FROM invoice_transactions it, invoices i WHERE i.id = it.invoice_id AND transaction_id in(SELECT ID FROM transactions WHERE till_id = {0} AND trans_date = {1}) AND i.delete_operator_id IS NULL",
              transaction.TillID, QUAVORIX.DbHelper.SqlHelper.TO_DATE(transaction.TransDate)));

          if (res.Rows.Count > 0)
          {
            // A count of 1 or more means invoiced; SafeConvert handles the value read from the
            // result row.
            if (QUAVORIX.Utilities.SafeConvert.ToInt32(res.Rows[0]["ex"]) > 0)
            {
              return true;
            }
          }
        }
        catch (Exception x)
        {
          // Query failures are logged and fall through to false, so callers treat the transaction
          // as not invoiced.
          Trace.Trc("INVOICING-PLUGIN: Exception on select from central DB");
          Trace.LogException(x);
        }
      }
      else
      {
        Trace.Trc("INVOICING-PLUGIN: DB Offline");
      }

      // Reached when offline, after an exception, or when the count is zero.
      return false;
    }
  }
}
