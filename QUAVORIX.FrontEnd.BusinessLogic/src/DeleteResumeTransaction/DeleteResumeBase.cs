/*
 * Deletes, reverses or resumes a stored till transaction for the business logic object held in
 * _bl. DeleteOrResumeTransaction finds or receives the transaction and copies it. It then calls
 * DeleteTransaction, which checks and confirms the request, adjusts prepaid card balances and, for
 * reversal types, builds a sign-inverted transaction with CreateStornoTransaction before printing,
 * journaling and saving. ResumeTransaction then copies items and header data into the destination
 * transaction. _deleteType drives the deletion step and _resumeType drives the resume step, and
 * OnAfterResumeTransaction lets callers change the destination after its items are copied.
 */
using QUAVORIX.Core.DataClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Translation;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;

namespace QUAVORIX.FrontEnd.BusinessLogic.DeleteResumeTransaction
{
  /// <summary>
  /// Implements IDeleteResume for one fixed pair of delete and resume types chosen at construction;
  /// the only state that changes between calls is ShowCreditCardDataInConfirmMessage, which the
  /// confirmation message can switch off.
  /// </summary>
  internal class DeleteResumeBase : IDeleteResume
  {
    /// <summary>
    /// Business logic object that supplies database access, managers, messages and printing to
    /// every step; it is set once in the constructor.
    /// </summary>
    protected readonly QUAVORIX.FrontEnd.BusinessLogic.BLogic _bl;

    /// <summary>
    /// Unlike DeleteType, this value is stored exactly as passed, so it can still be ChangePayment,
    /// ModifyTransaction, None or ResumedAndDeleted.
    /// </summary>
    public TransactionResumeData.DeleteTypes ResumeType => _resumeType;

    /// <summary>
    /// Raised inside ResumeTransaction after the items are added and the totals are calculated; a
    /// handler may replace destTransaction through the ref parameter, and every later step then
    /// works on the replacement.
    /// </summary>
    public event AfterResumeTransactionEvent OnAfterResumeTransaction;

    protected TransactionResumeData.DeleteTypes _deleteType { get; }

    public TransactionResumeData.DeleteTypes DeleteType => _deleteType;

    protected TransactionResumeData.DeleteTypes _resumeType { get; }

    public DeleteResumeBase(BLogic bl, TransactionResumeData.DeleteTypes deleteType, TransactionResumeData.DeleteTypes resumeType)
    {
      _bl = bl;
      // These four delete types have no deletion behaviour of their own here and are turned into
      // StornoTransaction, so DeleteTransaction never sees them; for example ModifyTransaction is
      // logged and then deleted as a full reversal, while the resume type stays ModifyTransaction.
      if (deleteType == TransactionResumeData.DeleteTypes.ChangePayment ||
        deleteType == TransactionResumeData.DeleteTypes.ModifyTransaction ||
        deleteType == TransactionResumeData.DeleteTypes.None ||
        deleteType == TransactionResumeData.DeleteTypes.ResumedAndDeleted)
      {
        Trace.Log("Replaced deleteType {0} to StornoTransaction. ", deleteType);
        deleteType = TransactionResumeData.DeleteTypes.StornoTransaction;
      }

      _deleteType = deleteType;
      _resumeType = resumeType;
    }

    /// <summary>
    /// Uses one value for both phases; when that value is one of the four remapped types, only the
    /// delete phase is remapped.
    /// </summary>
    public DeleteResumeBase(BLogic bl, TransactionResumeData.DeleteTypes deleteType)
      : this(bl, deleteType, deleteType) { }

    /// <summary>
    /// Returns false when no transaction is given, when the deletion is refused or aborted, or when
    /// ResumeTransaction returns false; destTransaction is filled only when the resume type is a
    /// resume kind.
    /// </summary>
    public bool DeleteOrResumeTransaction(ref Transaction destTransaction, Transaction transactionToVoid, int deleteOperatorId, DateTime deleteTimeStamp, bool interactive, bool externalRequest)
    {
      // create a copy of the transaction in oder to have access to the original data anyway (in case it is resumed)
      Transaction originalTrans = transactionToVoid?.GetACopy(_bl, true, resetDocumentNumbers: false) as Transaction;

      // GetACopy is reached through the null-conditional operator, so a null transactionToVoid
      // gives null here and the method stops before any deletion step.
      if (originalTrans == null)
        return false;

      // The copy has to be taken before this call because DeleteTransaction changes
      // transactionToVoid (delete stamps, storno details, card data) and, for reversal types,
      // returns a new sign-inverted transaction instead of the one passed in.
      Transaction voidTransaction = DeleteTransaction(transactionToVoid, deleteOperatorId, deleteTimeStamp, interactive, externalRequest);

      if (voidTransaction == null)
        return false;

      // Resuming as original works from the untouched copy, so the destination gets the original
      // numbers, items and date; every other resume type works from what DeleteTransaction
      // returned, such as the reversal transaction.
      if (_resumeType.IsResumeAsOriginal())
        //since we are in RestoreTransaction_BusinessLogicExecution we should set the TransDate for destTransaction to original date of transaction.TransDate
        voidTransaction = originalTrans;

      return ResumeTransaction(voidTransaction, ref destTransaction, interactive);
    }
    /// <summary>
    /// Looks up the transaction by date, number, split, till and shop, searching back the number of
    /// days in SystemParameters.TransactionDays, and then hands it to the overload above.
    /// </summary>
    public bool DeleteOrResumeTransaction(ref Transaction destTransaction, DateTime searchSolarDate, int transNum, int deleteOperatorId, DateTime deleteTimeStamp, DateTime transDate, bool interactive, bool externalRequest, int splitNum, int tillId, string shopCode, bool forceSingleShop)
    {
      Transaction transactionToVoid = _bl.GetTransactionToRevert(searchSolarDate, transNum, deleteOperatorId, transDate, _deleteType, interactive, externalRequest, splitNum, tillId, shopCode, _bl.DB.SystemParameters.TransactionDays, forceSingleShop);
      if (transactionToVoid == null)
      {
        Trace.Log("Transaction {0} not found.", transNum);
        return false;
      }
      return DeleteOrResumeTransaction(ref destTransaction, transactionToVoid, deleteOperatorId, deleteTimeStamp, interactive, externalRequest);
    }



    /// <summary>
    /// Copies customer, fiscal, table, pricing and item data from transaction into destTransaction,
    /// but only when destTransaction exists and the resume type is a resume kind. The drawer
    /// handling below runs either way, and the method returns false only when transaction is null,
    /// after ejecting the card.
    /// </summary>
    private bool ResumeTransaction(Transaction transaction, ref Transaction destTransaction, bool interactive)
    {
      if (destTransaction != null)
      {
        // A customer already on the destination is removed first so that the resumed customer, or
        // none, takes its place; the item list on screen is refreshed when the destination is the
        // current transaction.
        if (destTransaction.Customer != null)
        {
          destTransaction.RemoveCustomer(_bl, true);
          RefreshTransactionItems(destTransaction);
        }

        if (transaction != null && _resumeType.IsResume())
        {
          destTransaction.FiscalReturnID = transaction.FiscalReturnID;
          destTransaction.ValueOfAutoAssignFiscalReturnID = transaction.AutoAssignFiscalReturnID;

          if (transaction.Customer != null)
          {
            // Plain identification cards without a subsidy stay on the source transaction; every
            // other customer goes through the removal decision below.
            if (transaction.Customer.Data.Type != DbCustomer.Types.Identification || transaction.Customer.Subsidy != null)
            {
              TransCustomer newTransactionCustomer = transaction.Customer;
              bool removeCustomer = true;

              // For a partial reversal, a customer with no subsidy and no balance on card is kept
              // only when the customer record still exists, is valid and also has no balance on
              // card; in every other case the customer is removed.
              if (_resumeType == TransactionResumeData.DeleteTypes.StornoPartialTransaction && newTransactionCustomer.Subsidy == null && !newTransactionCustomer.BalanceOnCard)
              {
                var dbcurTransCustomer = _bl.DB.GetCustomerByID(newTransactionCustomer.Data.ID);
                //if card doesn't have a balance it's removed from the returned transaction
                if (dbcurTransCustomer != null && dbcurTransCustomer.IsValid && !dbcurTransCustomer.BalanceOnCard)
                  removeCustomer = false;
              }
              if (removeCustomer)
              {
                if (interactive)
                {
                  _bl.MsgWarning(Trl.T("The customer {0}-{1}\nhas been removed from resumed transaction", transaction.Customer.Data.CardNum, transaction.Customer.Data.Description), Int32.MaxValue);
                }

                // The customer is removed from the source before its items are copied, so it is
                // never carried into destTransaction.
                transaction.RemoveCustomer(_bl, false);

                //fixed issue 186316: unreleased prepay bonus points
                if (_bl.PPM.UsePrepayCountrySpecialRules)
                  foreach (TransDiscount td in transaction.GetItems(typeof(TransDiscount), true))
                    if (td.Entered == TransItem.EnterMode.DiscountBonus)
                    {
                      // Only the first bonus discount found is removed, and the break also ends
                      // the enumeration right after the item collection changes.
                      transaction.RemoveItem(td);
                      break;
                    }
              }

            }
          }

          // When the resume type allows adding items, promotions are reset so they are worked out
          // again for the new contents.
          if (_resumeType.IsAllowAddItems())
          {
            transaction.ResetPromotions(_bl);
          }

          // Under the prepay country rules, a resume as original that only allows payment changes
          // goes through ResetResumedPrepayForcedVat, and the method continues with the object it
          // returns.
          if (_bl.PPM.UsePrepayCountrySpecialRules && _resumeType.IsResumeAsOriginal() && _resumeType.IsAllowModifyOnlyPayments())
          {
            transaction = _bl.PPM.ResetResumedPrepayForcedVat(transaction);
          }

          // A transaction bound to a table has that table's suspension cleared and its GUID
          // removed, so the table is no longer tied to the old suspended data.
          if (transaction.Table != null)
          {
            _bl.DBM.Suspensions.ClearSuspendTable(transaction.Table.Data, false, methodCaller: "DeleteOrResumeTransaction");
            transaction.Table.Data.GUID = null;
            transaction.Table.Data.ConfirmClosing = false;
          }
          // Storno resumes keep the source receipt number and NF525 document number on the
          // destination.
          if (_resumeType.IsResumeAsStorno())
          {
            destTransaction.TransNum = transaction.TransNum;
            destTransaction.NF525DocumentNumber = transaction.NF525DocumentNumber;
          }

          if (_resumeType.IsResumeAsStorno() && _resumeType.IsAllowModifyOnlyPayments())
            destTransaction.Comment = transaction.Comment;

          if (_resumeType.IsResumeAsOriginal())
          {
            destTransaction.TransNum = transaction.TransNum;
            destTransaction.NF525DocumentNumber = transaction.NF525DocumentNumber;
            destTransaction.ResumedTransactionTillID = transaction.TillID;   // set the field to verify on "NextTrans" of the compatible receipt operation
          }

          destTransaction.ForceVATIndex = transaction.ForceVATIndex;

          if (transaction.ArticleCausal != null)
          {
            destTransaction.SetArticleCausal(_bl, transaction.ArticleCausal.GetACopy());
          }

          destTransaction.SetGuestsNum(_bl, transaction.GuestsNum);
          destTransaction.OriginalGuestNum = transaction.OriginalGuestNum;
          // A missing price level is set to null on purpose, so the destination does not keep a
          // price level of its own.
          if (transaction.Pricelevel != null)
          {
            destTransaction.SetPricelevel(_bl, transaction.Pricelevel.GetACopy() as DbPricelevel);
          }
          else
          {
            destTransaction.SetPricelevel(_bl, null);
          }

          // The recalculation VAT settings are copied only when an original VAT index is set; a
          // zero leaves the destination's own values.
          if (transaction.RecalcOriginalVATIndex != 0)
          {
            destTransaction.RecalcOriginalVATIndex = transaction.RecalcOriginalVATIndex;
            destTransaction.ForcedVATID = transaction.ForcedVATID;
          }

          foreach (string fieldName in transaction.GetCustomFieldNames())
          {
            destTransaction.SetCustomField(fieldName, transaction.GetCustomField(fieldName));
          }

          TransItem item;
          // Items come from a copy so the source items stay unchanged; for resume as original the
          // copy drops its document numbers, and the destination takes new ones further down.
          Transaction tempTans = transaction.GetACopy(_bl, true, resetDocumentNumbers: _resumeType.IsResumeAsOriginal()) as Transaction;

          destTransaction.DeleteType = transaction.DeleteType;

          // Payments and voucher difference or voucher discount lines are skipped. Every other
          // item is marked as resumed, takes the operator of the source item at the same index
          // (which relies on the copy keeping item order) and gets fresh prices when items may be
          // added.
          for (int i = 0; i < tempTans.SubItemsCount; i++)
          {
            if (!(tempTans[i] is TransPayment) && tempTans[i].Entered != TransItem.EnterMode.VoucherDifference && tempTans[i].Entered != TransItem.EnterMode.VoucherDiscount)//Exclude payments
            {
              item = tempTans[i];
              item.Resumed = true;
              item.OperatorID = transaction[i].OperatorID;
              if (_resumeType.IsAllowAddItems() && item is ITransSaleItem)
              {
                (item as ITransSaleItem).RefreshPrices(_bl, true);
              }
              destTransaction.AddItem(_bl, item);
            }
          }

          if (transaction.StornoDetails != null)
          {
            destTransaction.StornoDetails = transaction.StornoDetails;
          }

          destTransaction.InhibitAllPromotions = transaction.InhibitAllPromotions;

          destTransaction.AdditionalTransaction = transaction.AdditionalTransaction;
          // The source's resume history is appended, so a chain of resumes keeps its earlier
          // entries.
          destTransaction.ResumeInformation.AddRange(transaction.ResumeInformation);

          // For resume as original, a new history entry records the resume type, the source, its
          // date and its payment hash, and then new document numbers are drawn from the counters.
          if (_resumeType.IsResumeAsOriginal())
          {
            destTransaction.ResumeInformation.Add(new TransactionResumeData(_resumeType, transaction, transaction.GetTransDate(_bl), transaction.GetPaymentsHash(_bl)));
            destTransaction.SetDocumentNumbers(_bl, _bl.DB.Counters);
            destTransaction.SplitNum = transaction.SplitNum;
            if (transaction.Table != null)
              transaction.Table.Data.ConfirmClosing = false;
          }

          // When items may be added, the destination becomes a new sale rather than a reversal, so
          // the reversal details copied above are dropped.
          if (_resumeType.IsAllowAddItems())
            destTransaction.StornoDetails = null;

          // Totals are recalculated once every item is in, before the event handlers and plugins
          // see the destination.
          destTransaction.CalculateTransTotal(_bl);

          RefreshTransactionItems(destTransaction);

          //pass interactivity
          OnAfterResumeTransaction?.Invoke(transaction, ref destTransaction);

          // For payment-only changes, promotions are switched back on and the total key is
          // processed so that rewards are worked out again on the resumed data.
          if (_resumeType.IsAllowModifyOnlyPayments())
          {
            //issue 188282 : destTransaction InhibitAllPromotions = true 
            //recalc rewards after confirm key
            destTransaction.InhibitAllPromotions = false;
            _bl.ProcessTotalKey();
          }

          // The plugin manager may replace destTransaction through ref, the supplements manager
          // then works on whatever object results, and the screen is refreshed again afterwards.
          if (_resumeType.IsResume())
          {
            //call after resuming transaction
            _bl.PM.AfterResumeTransaction(ref destTransaction);

            // destTransaction can be changed;
            _bl.SupplementsManager.AfterResumeTransaction(destTransaction);

            //call refresh due to changes after calling AfterResumeTransaction
            RefreshTransactionItems(destTransaction);
          }

        }
      }
      if (interactive && _resumeType.IsResumeAsStorno())
      {
        // Runs even when destTransaction was null; CheckDrawer gets zero amounts, and the close
        // prompt is skipped when the till has drawer checks turned off.
        _bl.CheckDrawer(transaction, 0, 0);
        if (!_bl.DB.Till.NoDrawerCheck)
          _bl.AskCloseDrawer("");
      }

      if (transaction == null)
      {
        _bl.EjectCard();
        return false;
      }

      return true;
    }

    /// <summary>
    /// Refreshes the displayed items only when the given transaction is the current one in the
    /// business logic; any other transaction leaves the screen unchanged.
    /// </summary>
    public void RefreshTransactionItems(Transaction transaction)
    {
      if (_bl.IsCurrentTransaction(transaction))
        _bl.RefreshTransactionItems(false);
    }


    /// <summary>
    /// Delete a transaction with trans.i. and operator id. Returns the deleted transaction, or null if it fails.
    /// </summary>
    public Transaction DeleteTransaction(DateTime searchSolarDate, int transNum, int deleteOperatorId, DateTime deleteTimeStamp, DateTime transDate, bool interactive, bool externalRequest, int splitNum, int tillID, string shopCode, int numSearchDays, bool forceSingleShop)
    {
      // Unlike DeleteOrResumeTransaction, this lookup uses the numSearchDays passed by the caller
      // rather than the system parameter.
      Transaction transaction = _bl.GetTransactionToRevert(
        searchSolarDate, transNum, deleteOperatorId, transDate, _deleteType, interactive, externalRequest,
        splitNum, tillID, shopCode, numSearchDays, forceSingleShop);
      if (transaction == null)
      {
        Trace.Log("Transaction {0} not found.", transNum);
        return null;
      }

      return DeleteTransaction(transaction, deleteOperatorId, deleteTimeStamp, interactive, externalRequest);
    }

    /// <summary>
    /// Delete a transaction with trans.i. and operator id. Returns the deleted transaction, or null if it fails.
    /// </summary>
    private Transaction DeleteTransaction(Transaction transaction, int deleteOperatorId, DateTime deleteTimeStamp, bool interactive, bool externalRequest)
    {
      // Runs its checks first and returns null at the first refusal. Apart from unfreezing items
      // and setting the fiscal return id flag, the transaction is changed only after the checks,
      // the confirmation and the plugin veto have all passed.
      if (transaction == null)
      {
        Trace.Log("Transaction not found.");
        return null;
      }

      // Every freezable item is unfrozen before the transaction is changed further down.
      foreach (IFreezable freezable in transaction.GetTransactionItems<TransItem>(true).OfType<IFreezable>())
      {
        freezable.SetFrozen(false);
      }

      // The fiscal device is asked through a coordinated event whether it supports this delete
      // type. A false answer aborts, with its message shown only when interactive and not empty,
      // and the same object later decides whether printing goes through the fiscal device.
      var hasFiscalDeleteOperation = new QUAVORIX.FrontEnd.Devices.SharedInterfaces.DeleteOperationsFiscalManagement(_deleteType.ToFiscalDeleteType(), Trl.T("This operation is not supported by fiscal device"));
      if (!(bool)_bl.CoordinEvent(BLogic.BLogicEvents.FiscalPrinterManagesDeleteMode, hasFiscalDeleteOperation))
      {
        transaction = null;
        if (interactive && !string.IsNullOrEmpty(hasFiscalDeleteOperation.ErrorMessageNotManaged))
        {
          _bl.MsgError(hasFiscalDeleteOperation.ErrorMessageNotManaged, Int32.MaxValue);
        }
        return null;
      }

      transaction.ValueOfAutoAssignFiscalReturnID = hasFiscalDeleteOperation.AutoGenerateFiscalReturnId;

      // A split transaction, whether it is one piece of a split or was divided into pieces, cannot
      // be reversed; non-reversal types pass this check.
      if (transaction.SplitNum > 0 || transaction.DestinationSplitNum > 0)
      {
        if (_deleteType.IsStorno())
        {
          _bl.MsgWarning(Trl.T("The transaction was splitted\nThe 'Reversal transaction' operation cannot\nbe performed on a splitted transaction."), !interactive);
          return null;
        }
      }

      // A partial reversal needs at least one article or menu that is not deleted, is returnable
      // and has a positive quantity; for example, a receipt whose only article is marked not
      // returnable is refused.
      if (_deleteType.IsPartialStorno())
      {
        bool mustReturn = false;
        foreach (TransArticle article in transaction.GetTransactionItems<TransArticle>(true))
        {
          if (!article.Deleted && !article.Data.NotReturnable && article.GetSafeQuantity(_bl) > 0)
          {
            mustReturn = true;
            break;
          }
        }
        if (!mustReturn)
        {
          foreach (TransMenu menu in transaction.GetTransactionItems<TransMenu>(true))
          {
            if (!menu.Deleted && !menu.Data.NotReturnable && menu.GetQuantity(_bl) > 0)
            {
              mustReturn = true;
              break;
            }
          }
        }
        if (!mustReturn)
        {
          _bl.MsgWarning(Trl.T("This transaction does not contain any item that can be retourned. Operation aborted"), !interactive);
          return null;
        }

        if (_bl.PPM.IsVatExemptedTransaction(transaction))
        {
          _bl.MsgWarning(Trl.T("For the Italian prepayments rules, is not possible\nchange this transaction through the function Reversal Partial Transaction.\nOperation aborted"), Int32.MaxValue);
          return null;
        }

      }

      /*
       * if NOT interactivity, operator is still logged on backend and has no storno rights 
       */
      else if (interactive && !_bl.CheckPermission("StornoTransaction"))
      {
        // The StornoTransaction permission is checked only for non-partial types and only when
        // interactive.
        _bl.MsgError(Trl.T("You are not allowed to create a negative transaction."), Int32.MaxValue);
        return null;
      }

      // A transaction already marked StornoParent can be reversed again only when both its earlier
      // delete type and the current one are partial reversals; any other combination is refused,
      // and a StornoChild (a reversal itself) is always refused.
      if (transaction.StornoDetails != null)
      {
        if (transaction.StornoDetails.StornoType == StornoDetail.TransactionStornoType.StornoParent)
        {
          if (transaction.DeleteType != TransactionResumeData.DeleteTypes.StornoPartialTransaction || _deleteType != TransactionResumeData.DeleteTypes.StornoPartialTransaction)
          {
            _bl.MsgWarning(Trl.T("A reversal operation/s has already been made on the transaction. Operation aborted"), !interactive);
            Trace.Trc("on transaction with Trans num : {0}, Trans Date : {1}, Till ID : {2}, Till code : {3}.", transaction.StornoDetails.StornoTransNum, transaction.StornoDetails.StornoTransactionDate, transaction.StornoDetails.StornoTillID, transaction.StornoDetails.StornoTillCode);
            return null;
          }
        }
        if (transaction.StornoDetails.StornoType == StornoDetail.TransactionStornoType.StornoParent
          && transaction.DeleteType == TransactionResumeData.DeleteTypes.StornoPartialTransaction
          && _deleteType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
        {
          // Adds up what is still returnable per item: RevertableQuantity unless it is exactly
          // -0.0001m, otherwise OriginalQuantity when it is not negative, otherwise the
          // not-counted or counted quantity. When the sum is zero or less there is nothing left
          // and the operation stops.
          decimal quantityToBeDeleted = 0;
          foreach (TransArticle article in transaction.GetTransactionItems<TransArticle>(true))
          {
            if (!article.Deleted && !article.Data.NotReturnable)
            {
              quantityToBeDeleted += article.RevertableQuantity != -0.0001m ? article.RevertableQuantity :
                (article.OriginalQuantity >= 0 ? article.OriginalQuantity :
                (!article.GetIsCountedArticle(_bl) ? article.GetNotCountedQty(_bl) : article.GetQuantity(_bl)));
            }
          }
          foreach (TransMenu menu in transaction.GetTransactionItems<TransMenu>(true))
          {
            if (!menu.Deleted && !menu.Data.NotReturnable)
            {
              quantityToBeDeleted += menu.OriginalQuantity >= 0 ? menu.OriginalQuantity : menu.GetQuantity(_bl);
            }
          }

          if (quantityToBeDeleted <= 0)
          {
            _bl.MsgWarning(Trl.T("No items left to be deleted on this transaction. Operation aborted."), !interactive);
            return null;
          }
        }
        else if (transaction.StornoDetails.StornoType == StornoDetail.TransactionStornoType.StornoChild)
        {
          //transaction is a child transaction of a reversal operation :
          _bl.MsgWarning(Trl.T("This transaction is a reversal transaction. Operation aborted."), !interactive);
          return null;
        }
      }
      // check for already deleted
      if (transaction.Deleted)
      {
        // An already deleted transaction is an error only when interactive; in background it is
        // returned unchanged, so a repeated background request counts as success.
        if (interactive)
        {
          // A missing operator record falls back to an empty DbOperator so that the message can
          // still be formatted.
          DbOperator op = _bl.DB.GetOperatorByID(transaction.DeleteCashierID) ?? new DbOperator();
          _bl.MsgWarning(Trl.T("This transaction was already deleted\nby {0}-{1} on {2}", op.Code, op.Description, transaction.TransDeleteTimestamp.ToString("g", Trl.LocalFormat)), Int32.MaxValue);
          return null;
        }
        else
        {
          return transaction;
        }
      }
      // The owner is the cashier, or the operator when no cashier id is set; deleting someone
      // else's transaction needs DeleteOtherTransaction, which is checked only when interactive
      // and someone is logged on.
      if (_bl.CurrentOperator != null)
      {
        int transOpId;
        if (transaction.CashierID != 0)
          transOpId = transaction.CashierID;
        else
          transOpId = transaction.OperatorID;
        if (interactive && transOpId != _bl.CurrentOperator.ID && !_bl.CheckPermission(_bl.CurrentOperator.ID, "DeleteOtherTransaction"))
        {
          _bl.MsgWarning(Trl.T("You are not allowed to delete/modify a transaction made by another operator"), Int32.MaxValue);
          return null;
        }
      }

      if (interactive)
      {

        // Resume types need at least one article; a transaction with only payments or other items
        // is refused.
        if (_deleteType.IsResume() && (transaction.GetItems(typeof(TransArticle), true).Count == 0))
        {
          _bl.MsgError(Trl.T("It is not possible to resume a transaction without articles."), Int32.MaxValue);
          return null;
        }

        /*
         * Ask the user for confirmation
         */

        DbOperator op = _bl.DB.GetOperatorByID(transaction.CashierID) ?? new DbOperator();

        // calculate amount assigned to Prepaid
        decimal totalPrepaidAmount = 0;
        // These totals only feed the confirmation text. Bonus comes from the customer card, plus
        // the amount bonus on prepayment cards, and prepaid comes from the sum of prepayment
        // payments; each line appears only when its total is positive.
        decimal totalPrepaidBonusAmount = 0;
        if (transaction.Customer != null)
        {
          totalPrepaidBonusAmount = transaction.Customer.GetPrepaymentBonus(_bl);
          if (transaction.Customer.CardType == DbCustomer.Types.Prepayment)
          {
            totalPrepaidBonusAmount += transaction.Customer.GetAmountBonus(_bl);
          }
        }
        foreach (TransPayment tp in transaction.GetPayments(_bl))
        {
          if (tp.IsPrepayment)
          {
            totalPrepaidAmount += tp.Amount;
          }
        }
        string strTotPrepayAmount = "";
        if (totalPrepaidAmount > 0)
        {
          strTotPrepayAmount = (string.Format("\nPrepaied Amount: {0:N}", totalPrepaidAmount));
        }
        string strTotBonusPrepayAmount = "";
        if (totalPrepaidBonusAmount > 0)
        {
          strTotBonusPrepayAmount = (string.Format("\nBonus Prepaied Amount: {0:N}", totalPrepaidBonusAmount));
        }
        QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters msgBoxParams = new QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters(GetDeleteTransactionConfirmMessage(transaction, strTotBonusPrepayAmount, strTotPrepayAmount, op), QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters.Icons.Question);
        // Reading a card closes the message box, so the loop ejects the card and shows the box
        // again until a button is pressed; barcode reading is enabled for the dialog and disabled
        // again in finally, even when an exception occurs.
        msgBoxParams.CloseEventObjectTypes.AddType(typeof(QUAVORIX.FrontEnd.Devices.SharedInterfaces.CardInfo));
        _bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeReaderCommand.Enable);
        try
        {
          object oRes = null;
          do
          {
            oRes = _bl.MessageBox(msgBoxParams);
            if (oRes is QUAVORIX.FrontEnd.Devices.SharedInterfaces.CardInfo)
              _bl.EjectCard();
          } while (oRes is QUAVORIX.FrontEnd.Devices.SharedInterfaces.CardInfo);
          // Button index 1 aborts the delete; any other result goes on.
          if (oRes is int && (int)oRes == 1)
          {
            return null;
          }
        }
        finally
        {
          _bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeReaderCommand.Disable);
        }
      }

      // A plugin that returns false aborts the delete before any delete stamp or delete type is
      // written.
      if (!_bl.PM.BeforeDeleteModifyTransaction(transaction, _deleteType, interactive))
      {
        Trace.Trc("Transaction delete aborted by the plugin");
        return null;
      }

      // Only non-reversal types stamp the delete operator and time on the transaction itself;
      // reversals record their link through StornoDetails further down.
      if (!_deleteType.IsStorno())
      {
        transaction.DeleteCashierID = deleteOperatorId;
        transaction.TransDeleteTimestamp = deleteTimeStamp;
      }

      // DeleteType is set for every type, so the stored transaction shows how it was handled.
      transaction.DeleteType = _deleteType;

      /*
       * Deal with prepaid card balances
       */
      TransCustomer customer = transaction.Customer;
      // Only prepayment cards and prepayment-and-credit cards need balance handling here;
      // prepayment-and-credit cards first drop their bonus discount.
      if (customer != null && (customer.CardType == DbCustomer.Types.Prepayment || customer.CardType == DbCustomer.Types.PrepaymentAndCredit))
      {

        if (customer.CardType == DbCustomer.Types.PrepaymentAndCredit)
          customer.DeleteBonusDiscount(_bl);

        QUAVORIX.FrontEnd.Devices.SharedInterfaces.CardInfo cardInfo = null;

        // When interactive, the card must be presented for prepayment-and-credit cards and for
        // prepayment cards with balance on card that carry a Countess prepayment; the card read
        // must match the card id stored on the customer.
        if (customer.Info != null)
        {

          // check for balanceOnCard
          if (interactive)
          {
            // in interactive case, always request persentation of card at the terminal
            bool isBalanceOnCard = (customer.CardType == DbCustomer.Types.PrepaymentAndCredit);
            if (customer.CardType == DbCustomer.Types.Prepayment)
            {
              List<TransPrepayment> transPrepaymentList = transaction.GetTransactionItems<TransPrepayment>(true);
              if (customer.BalanceOnCard)
              {
                foreach (TransPrepayment prepay in transPrepaymentList)
                  if (prepay.Type == DbPayment.PaymentType.Countess) { isBalanceOnCard = true; break; }
              }
            }

            if (isBalanceOnCard)
            {
              // check prepaid card existence
              QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters msgBoxParams = new QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters(Trl.T("Read card {0} to continue", customer.Data.CardNum), QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters.Icons.Exclamation);
              msgBoxParams.ButtonsText.Clear();
              msgBoxParams.ButtonsText.Add(Trl.T("Cancel"));
              msgBoxParams.CloseEventObjectTypes.AddType(typeof(QUAVORIX.FrontEnd.Devices.SharedInterfaces.CardInfo));
              object msgBoxRetValue = _bl.MessageBox(msgBoxParams);
              // An int result means the only button, Cancel, was pressed instead of a card being
              // read.
              if (msgBoxRetValue is int)
              {
                return null;
              }
              // check that the current read card is what we was expecting to read
              cardInfo = ((QUAVORIX.FrontEnd.Devices.SharedInterfaces.CardInfo)msgBoxRetValue);
              if (cardInfo.CardID != customer.Info.CardID)
              {
                _bl.MsgError(Trl.T("The card just read is not the expected one!"), Int32.MaxValue);
                return null;
              }
            }
          }
          // in background case, ignore ckeck for prepaid card existence, and postpond updates of balances
          else if (customer.BalanceOnCard)
          {
            // throw an exception only if there is some amount to be recredited on the card
            if (customer.CardType == DbCustomer.Types.PrepaymentAndCredit
              || (customer.CardType == DbCustomer.Types.Prepayment && customer.GetPrepaymentCash(_bl) != 0))
            {
              // In background, a balance-on-card customer throws when a prepayment-and-credit
              // card, or a prepayment card with nonzero prepayment cash, would need money put back
              // on the card; the exception leaves this method.
              throw new InvalidOperationException(Trl.T("A transaction with balance on card was deleted by Admin.\nTransaction date {0}, transaction number {1}", transaction.GetTransDate(_bl), transaction.TransNum));
            }
          }
        }

        // Reversals that are not to be resumed only store the card just read, which is null in
        // background or when no read was needed; every other type restores the card balance below.
        if (_deleteType.IsStornoNotToBeResumed())
        {
          customer.Info = cardInfo;
        }
        else
        {
          // restore balance of card customer

          customer.DeleteData = _bl.DB.GetCustomerByCardNum(customer.Data.CardNum, customer.BalanceOnCard);

          // DeleteData starts from the database record. A freshly read card then supplies the
          // operation numbers and, for balance-on-card customers, the cash, voucher and bonus
          // balances.
          if (cardInfo != null)
          {
            // The card's current operation number becomes the delete operation number, while the
            // info keeps the operation number stored on the transaction.
            cardInfo.DeleteOperationNum = cardInfo.OperationNum;
            cardInfo.OperationNum = customer.Info.OperationNum;
            customer.Info = cardInfo;
            if (customer.BalanceOnCard)
            {
              customer.DeleteData.PrepayBalanceCash = cardInfo.CashBalance;
              customer.DeleteData.PrepayBalanceVoucher = cardInfo.VoucherBalance;
              //balance bonus will be assigned after join
              customer.DeleteData.PrepayBalanceBonus = cardInfo.BonusBalance;
            }
          }

          // When interactive, balances are calculated and written back to the card, and a failed
          // calculation, bonus re-add or card write aborts; partial reversals skip the card write.
          if (interactive)
          {
            customer.CalculateBalances(_bl, true);

            if (!customer.CalculateBalancesDelete(_bl))
            {
              _bl.MsgWarning(Trl.T("Transaction was not deleted!"), Int32.MaxValue);
              return null;
            }

            // add back amount to bonus card if it was used
            if (customer.CardType == DbCustomer.Types.PrepaymentAndCredit
              && customer.GetBonusAsDiscount(_bl.DB.SystemParameters.Country)
              && customer.GetAmountBonus(_bl) > 0)
            {
              decimal bonusAmount = customer.GetAmountBonus(_bl);
              if (!(customer.AddBonusDiscount(_bl, ref bonusAmount)))
              {
                return null;
              }
            }

            if (!_deleteType.IsPartialStorno() && !_bl.WriteOnCard(customer))
            {
              _bl.MsgWarning(Trl.T("Transaction was not deleted!"), Int32.MaxValue);
              return null;
            }
          }
          else
          {
            // currently, the customer simply does not get removed,
            // to avoid having circular dependencies
            customer.SetBalancesBackgroundDelete();
          }
        }
      }

      /*
       * Generate stornorevert transaction
       */
      if (_deleteType.IsStorno())
      {
        // create a copy, because we have to set stornotrans to the original one afterwards to
        // get a signed transaction, which we do not want as stornoreferencetrans
        Transaction originalTrans = transaction;
        // From here transaction is the new reversal, while originalTrans keeps the source so that
        // it can be marked StornoParent and attached as AdditionalTransaction later.
        transaction = CreateStornoTransaction(originalTrans, _deleteType, deleteOperatorId);
        if (transaction == null)
        {
          return null;
        }

        string comment = _bl.MC.CommentOnDeleteTransaction(_bl, _deleteType, originalTrans);
        if (comment != null)
        {
          transaction.Comment = comment;
        }

        // Pass the receipt number to the storno transaction
        if (_deleteType != TransactionResumeData.DeleteTypes.StornoTransactionChangePayment)
        {
          // Change-payment reversals get no receipt numbers here; for other types, the additional
          // transaction and then the reversal each draw counters only while their TransNum is
          // still zero.
          if (transaction.AdditionalTransaction != null && transaction.AdditionalTransaction.TransNum == 0)
            transaction.AdditionalTransaction.SetDocumentNumbers(_bl, _bl.DB.Counters);
          if (transaction.TransNum == 0)
            transaction.SetDocumentNumbers(_bl, _bl.DB.Counters);
        }
 
        // The source is marked StornoParent with the reversal's date, till, till code, number and
        // split, which makes the checks above refuse a second full reversal.
        originalTrans.StornoDetails = new StornoDetail(StornoDetail.TransactionStornoType.StornoParent, transaction.GetTransDate(_bl), transaction.TillID, _bl.DB.GetTillByID(transaction.TillID)?.Code, transaction.TransNum, transaction.SplitNum);

        /*
         * store document numbers for Storno trans, because
         * plugin might delete these numbers, without notifying _bl of that
         */
        DocumentNumbers stornoDocNums = transaction.GetDocumentNumbers();
        DocumentNumbers stornoAditionalDocNums = transaction.AdditionalTransaction?.GetDocumentNumbers();

        // If a plugin changed the document numbers, the members it left unchanged are cleared from
        // the saved set (NF525DocumentType is excluded from clearing), and the numbers it replaced
        // go back to the counters. For example, if only the receipt number changed, only the old
        // receipt number is offered for reuse.
        if (_bl.PM.AfterCreateReversalTransaction(transaction, originalTrans, _deleteType))
        {
          DocumentNumbers stornoAdditionalDocsClone = transaction.AdditionalTransaction?.GetDocumentNumbers();
          if (stornoAditionalDocNums != null && stornoAditionalDocNums.GetMismatchingMembers(stornoAdditionalDocsClone) != DocumentNumbers.Members.None)
          {
            Trace.Trc("AdditionalTransaction's document numbers modified by a plugin: making original numbers again avaialble to be used by another transaction.");
            stornoAditionalDocNums.ClearValues(stornoAditionalDocNums.GetMatchingMembers(stornoAdditionalDocsClone).ClearFlag(DocumentNumbers.Members.NF525DocumentType));
            Transaction.ReuseDocumentNumbers(_bl.DB.Counters, stornoAditionalDocNums);
          }

          DocumentNumbers stornoDocsClone = transaction.GetDocumentNumbers();
          if (stornoDocNums.HasValue && stornoDocNums.GetMismatchingMembers(stornoDocsClone) != DocumentNumbers.Members.None)
          {
            Trace.Trc("Transaction's document numbers modified by a plugin: making original numbers again avaialble to be used by another transaction.");
            stornoDocNums.ClearValues(stornoDocNums.GetMatchingMembers(stornoDocsClone).ClearFlag(DocumentNumbers.Members.NF525DocumentType));
            Transaction.ReuseDocumentNumbers(_bl.DB.Counters, stornoDocNums);
          }
        }

        else
        {
          // When a plugin refuses, every number drawn for the reversal and its additional
          // transaction goes back to the counters.
          Trace.Trc("Transaction reversal aborted by the plugin.");
          if (transaction.AdditionalTransaction != null)
            transaction.AdditionalTransaction.ReuseDocumentNumbers(_bl.DB.Counters);
          transaction.ReuseDocumentNumbers(_bl.DB.Counters);
          return null;
        }

        /* 
         * if the transaction is a change payment remove all the payemnts,
         * so the transaction could be autorizated or voided
         */
        if (_deleteType == TransactionResumeData.DeleteTypes.StornoTransactionChangePayment)
        {
          transaction.RemoveAllPayments(_bl);
        }

        /* 
         * if the transaction is a partial storno remove all the payments 
         * because it will not be reuploaded to other shop  
         */
        else if (_deleteType.IsPartialStorno())
        {
          transaction.RemoveAllPayments(_bl);
        }
        else
        {
          // originalPayments holds copies taken before anything changes, and these copies are what
          // the card authorization below receives.
          TransPayment[] payments = transaction.GetPayments(_bl);
          TransPayment[] originalPayments = new TransPayment[payments.Length];
          for (int i = 0; i < payments.Length; i++)
          {
            // clone to avoid changes to payment amount causing double void on CC.
            originalPayments[i] = (TransPayment)payments[i].GetACopy(_bl, true, false);
          }

          // Void the credit card payments in offline mode
          if (interactive)
          {
            // Non-manual card payments have their authorization cleared so that a new one is
            // requested. If any was cleared, a failure shows the error, gives back the reversal's
            // numbers and aborts, while success commits the payments.
            bool authorizationSet = false;
            foreach (TransPayment p in transaction.GetPayments(_bl))
            {
              if (p.IsCreditCard && !p.CreditCardAuthorization.ManualAuthorization)
              {
                // use last authorization information
                p.CreditCardAuthorization = null;
                authorizationSet = true;
              }
            }
            if (authorizationSet)
            {
              // authorize before changeing the amounts
              string errorString;
              if
                  (
                      _bl.CCM.AuthorizeCreditCardPayments(transaction, originalPayments, false, out errorString, true) != QUAVORIX.FrontEnd.Devices.SharedInterfaces.CreditCardAuthorization.AuthorizationResult.AuthorizationSuccessfull
                  )
              {
                // error message
                if (!string.IsNullOrEmpty(errorString))
                {
                  _bl.MsgError(errorString, Int32.MaxValue);
                }

                if (transaction.TransNum != 0)
                    transaction.ReuseDocumentNumbers(_bl.DB.Counters);
                return null;
              }
              else
              {
                _bl.CCM.CommitCreditCardPayments(transaction);
              }
            }
          }
        }

        // The running progressive amount grows by the reversal total; for example, a counter of
        // 1000 and a total of -25 both become 975 on the counter and on the reversal.
        _bl.DB.Counters.LastProgressiveAmount += transaction.Total;
        transaction.ProgressiveAmount = _bl.DB.Counters.LastProgressiveAmount;

        // Signatures are calculated only outside training, and the last total signature counter is
        // updated only when a signature was produced.
        if (!_bl.Training)
        {
          _bl.DSM.CalculateTransSignature(transaction);
          _bl.DSM.CalculateTotalSignature(transaction);
          if (transaction.TotalSignature != null)
          {
            _bl.DB.Counters.LastTotalSignature = transaction.TotalSignature;
          }

          _bl.MC.CreateCreditNoteSignature(_bl, transaction, originalTrans);
        }

        // The source is attached to the reversal and a history entry is added; customer is read
        // again from the reversal so that later balance saving uses it.
        transaction.AdditionalTransaction = originalTrans;
        customer = transaction.Customer;
        transaction.ResumeInformation.Add(new TransactionResumeData(_deleteType, originalTrans, originalTrans.GetTransDate(_bl), originalTrans.GetPaymentsHash(_bl)));

        // Partial reversals stop here: they keep their negative quantities, the plugin is told,
        // and the reversal is returned without being sent to the fiscal unit, printed or saved.
        if (_deleteType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
        {
          transaction.PersistentNegativeQuantity = true;
          _bl.PM.AfterDeleteModifyTransaction(transaction, _deleteType, interactive);
          return transaction;
        }
      }
      else
      {
        transaction.AutomaticallySetFiscalReturnComponents(_bl, transaction, _deleteType);
      }
      /*  
       * Manage circuit 24 credit cards
       */
      int cCNum = 0;
      // Card payments are voided only for interactive non-reversal deletes; a positive cCNum from
      // the void later forces a printout.
      if (interactive && !_deleteType.IsStorno())
      {
        if (!_bl.CCM.VoidCreditCardPayments(transaction, out cCNum))
        {
          _bl.MsgWarning(Trl.T("Transaction was not deleted!"), Int32.MaxValue);
          return null;
        }
        else
        {
          _bl.CCM.CommitCreditCardPayments(transaction);
        }
      }

      // Sending to the fiscal unit repeats until it reports success.
      bool delAgain;
      do
      {
        /* 
         * Send transaction to fiscal unit
         */
        delAgain = !_bl.MC.SendTransactionToFiscalUnit(_bl, transaction, QUAVORIX.FrontEnd.Devices.SharedInterfaces.FiscalUnitTransactionData.TransactionTypes.DeleteTransaction);
      } while (delAgain);


      /*
       * Manage variable coupons
       */
      if (_deleteType.IsStornoNotToBeResumed())
      {
        // set VariableBarcodePromotionCoupon to be released
        _bl.ChangeStatusOfVariableBarcodeCouponsInWhitelist(transaction, true);
        // set TransPromotion.VariableBarcodeCouponsData to be blocked
        foreach (TransPromotion tp in transaction.GetTransactionItems<TransPromotion>(true))
        {
          // Each promotion's coupon barcodes are set to blocked after the transaction's own
          // coupons were released just above.
          foreach (TransPromotion.VariableBarcodeCouponData vbc in tp.GetCouponsVariablePromotions())
          {
            // set status to be blocked
            _bl.ChangeStatusOfVariableBarcodeCouponsInWhitelist(vbc.Barcode, false);
          }
        }
      }

      Trace.Log("Preparing printout XML");
      // account printout
      QUAVORIX.SharedData.PrintDocType deletedDocType = _bl.TemplateHelper.PrintDocTypeHelper.GetPrintDocType(QUAVORIX.SharedData.PrintDocType.Receipt, transaction);
      // One receipt print is counted before printing, and a failed fiscal print takes it back with
      // -1.
      transaction.AccountPrintOperation(_bl, deletedDocType, 1);

      // prepare print
      transaction.PrintJob = _bl.PreparePrintJob(transaction);
      // xmlPrint keeps this print job for the journal, because the fiscal branch replaces
      // PrintJob.
      string xmlPrint = transaction.PrintJob;

      // PrintJob format is not always compatible for Fiscal Unit
      var isPrintFiscaleScenario = _bl.IsPrintFiscaleScenario(_deleteType, hasFiscalDeleteOperation);
      // The XSLT chosen depends on whether printing goes through the fiscal device.
      var xslt = _bl.GetXSLTDocument(isPrintFiscaleScenario);

      // Rendering happens when interactive or fiscal, and physical printing needs fiscal printing,
      // a reversal not to be resumed or voided card payments; background non-fiscal deletes only
      // emit a credit note.
      if (interactive || isPrintFiscaleScenario)
      {
        Trace.Trc("Printing delete transaction");
        transaction.PrintImage = _bl.TemplateHelper.ProcessPrint(xslt, transaction.PrintJob, false, false, false);
        if (isPrintFiscaleScenario || _deleteType.IsStornoNotToBeResumed() || cCNum > 0)
        {
          /* 
           * print
           */
          if (isPrintFiscaleScenario)
          {
            // Fiscal printing needs a fiscal return id. A failure to assign it or to print aborts,
            // and after a print failure the print count and image are reset.
            if (!_bl.AssignFiscalReturnID(transaction))
            {
              return null;
            }
            else if (!transaction.SetFiscalBillNum(_bl.PrintFiscalBill(transaction.PrintImage, transaction.FiscalReturnID)))
            {
              // Errors Popup is thrown within the fucntion _bl.PrintFiscalBill, so dont create a new message !
              transaction.AccountPrintOperation(_bl, deletedDocType, -1);
              transaction.PrintImage = null;

              return null;
            }
            else
            {
              transaction.PrintJob = _bl.SerializeToPrinter(transaction);
            }
          }
          else
          {
            bool skipSystemPrinting;
            bool skipPostProcessing;
            // A plugin can set skipPostProcessing, in which case no bill is printed here.
            _bl.PM.BeforePrintPhysically(transaction, BLogic.PrintTypeEnum.PrintBillDeleteTransaction, out skipSystemPrinting, out skipPostProcessing);
            if (!skipPostProcessing)
              _bl.PrintBill01(transaction.PrintImage);
          }

          _bl.MC.PrintAndSaveCredinoteOnDeletedTransaction(_bl, transaction);
        }
      }
      else
      {
        _bl.MC.EmitCreditNoteOnDeletedTransaction(_bl, transaction, _deleteType);
      }

      _bl.JournalPrintJob(xmlPrint, transaction.TransNum, _deleteType.IsStornoNotToBeResumed());

      // firstSave is true for interactive or external requests, split pieces and background
      // reversals, and only then is the full transaction written.
      bool firstSave = interactive || externalRequest || transaction.SplitNum > 0 || (_deleteType == TransactionResumeData.DeleteTypes.StornoTransactionBackground);
      Trace.Trc("Delete transaction First save = {0}, Interactive = {1}, External reference = {2}, Split num = {3}, Delete type = {4}", firstSave, interactive, externalRequest, transaction.SplitNum, _deleteType.ToString());
      // Store the transaction (not the copy)
      // It is already changed to storno

      if (_deleteType != TransactionResumeData.DeleteTypes.StornoTransactionChangePayment)
      {
        // Change-payment reversals skip this whole saving block; a background save with no
        // rendered image renders it now and sets the print counter to one, so the stored record
        // carries an image.
        if (!interactive && string.IsNullOrWhiteSpace(transaction.PrintImage))
        {
          transaction.PrintImage = _bl.TemplateHelper.ProcessPrint(xslt, transaction.PrintJob, false, false, false);
          transaction.SetPrintCounter(_bl, _bl.TemplateHelper.PrintDocTypeHelper.GetPrintDocType(false, false, false), 1);
        }
        // if the print was not confirmed save the full transaction only at first save
        _bl.DB.SaveTransaction(transaction, firstSave, _bl.Training, transaction.DestinationSplitNum > 0);
        // an autonomous save
        if (_deleteType.IsStorno() && transaction.Signature != null && !_bl.Training)
        {
          // Signature counters are updated only for reversals outside training, and only when a
          // signature exists.
          _bl.DB.Counters.SetLastSignature(transaction);
        }

        if (_deleteType.IsStorno() && transaction.SignatureDataInvoice.Signature != null && !_bl.Training)
        {
          _bl.DB.Counters.LastInvoiceSignature = transaction.SignatureDataInvoice.Signature;
        }

        // Card balances are written for the customer chosen above, which for reversals is the
        // reversal's customer.
        _bl.DB.UpdateCardBalance(customer);
      }


      if (interactive && _deleteType.IsStornoNotToBeResumed())
      {
        // Transaction is deleted, take the card again if present
        if (customer != null && customer.Info != null)
        {
          // The card is ejected only when the customer still carries card info.
          _bl.EjectCard(customer, true, true);
        }
        if (!_bl.DB.Till.NoDrawerCheck)
          _bl.AskCloseDrawer("");
      }

      // request live statistic update
      if (_bl.DB.OSM != null)
      {
        _bl.DB.OSM.AddTransaction(transaction, (int)Transaction.RefreshDepth.Minimal);
      }

      // call after deleting transaction
      _bl.PM.AfterDeleteModifyTransaction(transaction, _deleteType, interactive);

      _bl.SC.AnalizeTransactionUpdateDrawerContent(transaction, _deleteType);

      /*
       * show drawer count dialog
       */
      if (interactive)
      {
        // Each cash, cheque or voucher payment whose type opens the drawer picks the secondary
        // drawer when it is a currency with the second drawer and change given, and the normal
        // drawer otherwise. The message lists currency payments with converted amounts and other
        // payments with the same sign as the total; opposite-sign payments add up in
        // amountForSecondaryDrawer, which is added to later currency lines.
        bool normalDrawer = false;
        bool secondaryDrawer = false;
        decimal amountForSecondaryDrawer = 0;
        string openDrawerMessage = "";
        foreach (TransPayment payment in transaction.GetTransactionItems<TransPayment>(true))
        {
          if (payment.IsCash || payment.IsCheque || payment.IsVoucher)
          {
            if (payment.Data != null && payment.Data.OpenDrawer != DbPayment.PaymentDrawerModes.DontOpenDrawer)
            {
              if (payment.IsCurrency && payment.CurrencyData.UseSecondDrawer && payment.CurrencyData.ChangeGiven)
                secondaryDrawer = true;
              else
                normalDrawer = true;
            }
          }
          if (payment.IsCurrency) // see issue 71756
            openDrawerMessage += Trl.T("Payment type {0}-{1}, \namount {2:C} = {3} {4} \n", payment.GetDescription(_bl), payment.CurrencyData.Description, Util.Round(payment.Amount + amountForSecondaryDrawer, _bl.DB.SystemParameters.RoundFactor), Util.Round((payment.Amount + amountForSecondaryDrawer) * payment.CurrencyData.Change, _bl.DB.SystemParameters.RoundFactor).ToString(payment.CurrencyData.StringFormat), payment.CurrencyData.Code);
          else if (Math.Sign(transaction.Total) == Math.Sign(payment.Amount))
            openDrawerMessage += Trl.T("Payment type {0}, amount {1:C}\n", payment.GetDescription(_bl), Util.Round(payment.Amount, _bl.DB.SystemParameters.RoundFactor));
          else
            amountForSecondaryDrawer += payment.Amount;

        }

        if (normalDrawer)
          _bl.OpenDrawer(false);
        if (secondaryDrawer)
          _bl.OpenDrawer(true);

        // With drawer checks turned off, the payment list is only shown as information.
        if (!_bl.DB.Till.NoDrawerCheck)
          _bl.AskCloseDrawer(openDrawerMessage);
        else
          _bl.MsgInfo(openDrawerMessage, Int32.MaxValue);
      }

      return transaction;
    }

    /// <summary>
    /// When set, the confirmation adds the number and reference of the first card authorization
    /// found; when there is none, the flag is cleared and stays false for later calls on this
    /// instance.
    /// </summary>
    public bool ShowCreditCardDataInConfirmMessage;
    private string GetDeleteTransactionConfirmMessage(Transaction transaction, string strTotBonusPrepayAmount, string strTotPrepayAmount, DbOperator op)
    {

      string strMsg;
      string creditCardInfo = string.Empty;

      if (ShowCreditCardDataInConfirmMessage)
      {
        QUAVORIX.FrontEnd.Devices.SharedInterfaces.CreditCardAuthorization auth = transaction.GetTransactionItems<TransPayment>(true).Where(t => t.CreditCardAuthorization != null).FirstOrDefault()?.CreditCardAuthorization;
        if (auth == null)
          ShowCreditCardDataInConfirmMessage = false;
        else
          creditCardInfo += Trl.T("Credit card number: {0}\nReference number: {1}\n", auth.CardNumber, auth.ReferenceNumber);
      }

      string cashDesk = null;
      int tillCode = 0;
      string shopCode = null;
      string currency = string.Empty;
      string shopDesc = string.Empty;
      // Till, shop and currency data are filled through the ref parameters and go into the message
      // text.
      transaction.GetTillAndShopData(_bl, ref cashDesk, ref currency, ref tillCode, ref shopCode, ref shopDesc);
      // With multishop delete and resume online, the shop and till lines appear for split and
      // normal transactions; offline, split pieces leave them out and normal ones show them before
      // the operator. Divided transactions get the same delete-them-all text in both cases.
      if (_bl.DB.SystemParameters.DeleteAndResumeMultishop && _bl.DBM.Online)
      {
        if (transaction.DestinationSplitNum > 0)
          strMsg = Trl.T("*** Divided Transaction Info ***\n\nThis transaction was divided\ninto {0} bills.\n\nTrans.Num.: {1}\nDate/time: {2}\nTotal Amount: {3:N}{4}{5}\n{6}\nDo you want to delete them all?",
            transaction.DestinationSplitNum,
            transaction.TransNum,
            transaction.GetTransDate(_bl),
            transaction.Total,
            strTotPrepayAmount,
            strTotBonusPrepayAmount,
            creditCardInfo);
        else if (transaction.SplitNum > 0)
          strMsg = Trl.T("-Transaction Info-\nTrans.Num.: {0}/{1}\nDate/time: {2}\nAmount: {3:N}{4}{5}\nOperator: {6} {7}\nShop: {8} {9}\nTill: {10} {11}\n{12}Do you want to continue?",
            transaction.TransNum,
            transaction.SplitNum,
            transaction.GetTransDate(_bl),
            transaction.Total,
            strTotPrepayAmount,
            strTotBonusPrepayAmount,
            op.ID == 0 ? "" : op.Code.ToString(),
            op.Description,
            shopCode.ToString(),
            shopDesc,
            cashDesk.ToString(),
            currency,
            creditCardInfo);
        else
          strMsg = Trl.T("-Transaction Info-\nTrans.Num.: {0}\nDate/time: {1}\nAmount: {2:N}{3}{4}\nOperator: {5} {6}\nShop: {7} {8}\nTill: {9} {10}\n{11}Do you want to continue?",
              transaction.TransNum,
              transaction.GetTransDate(_bl),
              transaction.Total,
              strTotPrepayAmount,
              strTotBonusPrepayAmount,
              op.ID == 0 ? "" : op.Code.ToString(),
              op.Description,
              shopCode.ToString(),
              shopDesc,
              cashDesk.ToString(),
              currency,
              creditCardInfo);
      }
      else
      {
        if (transaction.DestinationSplitNum > 0)
          strMsg = Trl.T("*** Divided Transaction Info ***\n\nThis transaction was divided\ninto {0} bills.\n\nTrans.Num.: {1}\nDate/time: {2}\nTotal Amount: {3:N}{4}{5}\n{6}\nDo you want to delete them all?",
            transaction.DestinationSplitNum,
            transaction.TransNum,
            transaction.GetTransDate(_bl),
            transaction.Total,
            strTotPrepayAmount,
            strTotBonusPrepayAmount,
            creditCardInfo);
        else if (transaction.SplitNum > 0)
          strMsg = Trl.T("-Transaction Info-\nTrans.Num.: {0}/{1}\nDate/time: {2}\nAmount: {3:N}{4}{5}\nOperator: {6} {7}\n{8}Do you want to continue?",
            transaction.TransNum,

            transaction.SplitNum,
            transaction.GetTransDate(_bl),
            transaction.Total,
            strTotPrepayAmount,
            strTotBonusPrepayAmount,
            op.ID == 0 ? "" : op.Code.ToString(),
            op.Description,
            creditCardInfo);
        else
          strMsg = Trl.T("-Transaction Info-\nTrans.Num.: {0}\nDate/time: {1}\nAmount: {2:N}{3}{4}\nShop: {5} {6}\nTill: {7} {8}\nOperator: {9} {10}\n{11}Do you want to continue?",
              transaction.TransNum,
              transaction.GetTransDate(_bl),
              transaction.Total,
              strTotPrepayAmount,
              strTotBonusPrepayAmount,
              shopCode.ToString(),
              shopDesc,
              cashDesk.ToString(),
              currency,
              op.ID == 0 ? "" : op.Code.ToString(),
              op.Description,
              creditCardInfo);
      }

      return strMsg;
    }

    /// <summary>
    /// Builds the reversal from a full copy of trans: a new GUID, number zero so that fresh numbers
    /// are drawn later, the current timestamp and bookkeeping date, this till, and cleared print
    /// counters, receipt numbers and signatures, with a StornoChild link back to trans. It then
    /// inverts the amounts or prepares them for a partial return, and returns null when the
    /// customer amount reversal or the subsidy refresh fails.
    /// </summary>
    private Transaction CreateStornoTransaction(Transaction trans, TransactionResumeData.DeleteTypes StornoType, int stornoOperatorID)
    {
      Transaction storno = trans.GetACopy(_bl, true, resetDocumentNumbers: false) as Transaction;

      // Each article and menu takes the VAT percent of its matching VAT detail as its original
      // percent, so the reversal keeps the rate of the sale.
      RestoreVatPercentage(storno);
      storno.CreateGUID();
      storno.TransNum = 0;
      storno.SetTransDate(_bl.GetTransactionTimestamp());

      /*
       * set accounting date to actual date
       */
      storno.BookkeepingDate = _bl.BookkeepingDate;

      /*
       * if non interactive be careful because there is not an _bl.CurrentOperator.ID
       */
      if (stornoOperatorID != 0 && StornoType == TransactionResumeData.DeleteTypes.StornoTransactionBackground)
      {
        // The passed operator is used only for background reversals with a nonzero id; otherwise
        // the logged-on operator is used, or the copied cashier stays when nobody is logged on.
        storno.CashierID = stornoOperatorID;
      }
      else if (_bl.CurrentOperator != null)
      {
        storno.CashierID = _bl.CurrentOperator.ID;
      }
      storno.TillID = _bl.DB.Till.ID;
      storno.ResetPrintCounters(_bl);
      storno.SetPreprintCount(_bl, 0);
      storno.FiscalBillNum = 0;
      storno.InvoiceNum = 0;
      storno.ReceiptNum = 0;
      storno.SplitNum = 0;
      storno.PrePrintSignatures = null;
      storno.RePrintSignatures = null;
      storno.ExpNoteSignatures = null;
      storno.SignatureDataInvoice = new Transaction.SignatureData();
      storno.AutomaticallySetFiscalReturnComponents(_bl, trans, StornoType);
      storno.TillID = _bl.DB.Till.ID;
      storno.StornoDetails = new StornoDetail(StornoDetail.TransactionStornoType.StornoChild, trans.GetTransDate(_bl), trans.TillID, _bl.DB.GetAllTillByID(trans.TillID)?.Code, trans.TransNum, trans.SplitNum);

      // invert the sign of all vat amounts in tansaction total
      if (storno.VatDetails != null)
      {
        // Only GrossAmount is negated in each VAT detail, while tax details negate taxable amount,
        // tax amount and quantity.
        foreach (VatDetail vdit in storno.VatDetails)
        {
          vdit.GrossAmount = -vdit.GrossAmount;
        }
      }
      if (storno.TransactionTaxes != null)
      {
        foreach (TaxDetail tdit in storno.TransactionTaxes)
        {
          tdit.TaxableAmount = -tdit.TaxableAmount;
          tdit.TaxAmount = -tdit.TaxAmount;
          tdit.TaxQuantity = -tdit.TaxQuantity;
        }
      }
      // invert the sign of GuestsNum
      if (storno.GuestsNum > 0)
      {
        // A positive guest count becomes negative, for example 3 becomes -3, and a zero or
        // negative count becomes zero.
        storno.SetGuestsNum(_bl, -storno.GuestsNum);
      }
      else
      {
        storno.SetGuestsNum(_bl, 0);
      }

      // invert the sign for TaxTotal
      if (storno.TaxTotal != null)
        storno.TaxTotal = -storno.TaxTotal;

      // Customer amounts are reversed except for identification cards and for partial reversals of
      // balance-on-card customers; a failure returns null.
      if (storno.Customer != null
        && storno.Customer.CardType != DbCustomer.Types.Identification
        && !(StornoType == TransactionResumeData.DeleteTypes.StornoPartialTransaction && storno.Customer.BalanceOnCard))
      {
        if (!storno.Customer.DoStornoAmounts(_bl))
        {
          return null;
        }
      }

      // A partial reversal prepares the copy for returning selected items, and every other type
      // inverts the sign of the whole transaction; the totals are then overwritten without
      // recalculating the items.
      if (StornoType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
      {
        storno.PrepareForPartialStorno(_bl);
      }
      else
      {
        storno.ChangeSign(_bl);
      }

      // calculate transaction totals
      storno.CalculateAndOverwriteTransTotalsWithoutRecalc(_bl);

      try
      {
        // An exception during the subsidy refresh is logged and makes the result null, which
        // DeleteTransaction treats as an aborted reversal.
        storno?.Subsidy?.RefreshSubsidyScalingPeriodValues(_bl);
      }
      catch (Exception ex)
      {
        Trace.LogException(ex);
        storno = null;
      }

      return storno;
    }

    /// <summary>
    /// Fix for Issue 156897: Free beverages are not recorded as such in the P.O.S.
    /// Root cause: Wrong vat percentage was saved in the storno transaction for it's articles when a ModifyOnlyPayment was applied, 
    ///             because CC recalculates reset it to standard 0% for reach as it was orignialy deleted.
    /// Solution: When ModifyOnlyPayment is involved the value for vat percentage should be retored as it was bought.
    /// </summary>
    /// <param name="transaction"></param> The transaction
    private void RestoreVatPercentage(Transaction transaction)
    {
      // Items are matched to VAT details by VAT id, and items with no matching detail keep their
      // previous original percent.
      foreach (VatDetail vatDetail in transaction.VatDetails)
      {
        var articlesVat = transaction.GetTransactionItems<TransArticle>(true).Where(art => art.GetVatID(_bl) == vatDetail.Data.ID);
        var menusVat = transaction.GetTransactionItems<TransMenu>(true).Where(art => art.GetVatID(_bl) == vatDetail.Data.ID);
        foreach (TransArticle transArticle in articlesVat)
          transArticle.OriginalVatPercent = vatDetail.Data.Percent;
        foreach (TransMenu transMenu in menusVat)
          transMenu.OriginalVatPercent = vatDetail.Data.Percent;
      }
    }

    /// <summary>
    /// The ref parameter lets a handler of OnAfterResumeTransaction put a different destination
    /// transaction in place.
    /// </summary>
    public delegate void AfterResumeTransactionEvent(Transaction transaction, ref Transaction destTransaction);
  }
}
