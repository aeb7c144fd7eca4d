/*
 * Writes updated customer balances onto a card and closes transactions. WriteOnCard skips
 * customers that need no write, then loops over WriteCard, marks prepayments and lets the operator
 * retry or stop according to the result codes the write leaves in the card info. The private
 * CloseTransaction first checks the till mode, the table and the fiscal info. Unless resuming, it
 * then assigns document numbers, dates, till and cashier, and then runs InternalCloseTransaction.
 * On success it notifies plugins, updates persistence and the drawer content, and starts a new
 * current transaction. Its finally block clears per-close state and hands reserved numbers back to
 * the counters if the close did not complete.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.SupplementsManager;
using QUAVORIX.FrontEnd.BusinessLogic.MultiCountry;
using QUAVORIX.FrontEnd.BusinessLogic.Persistence;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Persist.Base.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Configuration;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
  public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
  {
    #region Public methods

    #region Write Card
    /// <summary>
    /// Writes the new customer's balance on the card.
    /// </summary>
    /// <param name="customer">The customer that must be written</param>
    /// <returns></returns>
    public bool WriteOnCard(TransCustomer customer)
    {
      var info = customer.Info;

      // Each early return below reports success because there is nothing to write, so callers may
      // go on with the close.
      if (!customer.BalanceOnCard)
        return true;

      if (customer.CardType == DbCustomer.Types.Identification)
        return true;

      // A prepayment card is skipped only when its prepayment cash is exactly zero.
      if (customer.CardType == DbCustomer.Types.Prepayment && customer.GetPrepaymentCash(this) == 0M)
        return true;

      // The customer flag asks for a write, but the card info says this card cannot take one, so
      // the mismatch is only traced.
      if (!info.BalanceOnCard)
      {
        Trace.Trc("The customer is marked as BalanceOnCard but the card cannot be written.");
        return true;
      }

      // A card whose last result was HasMoreWrites is left alone here and counted as success.
      if (customer.Info.WriteCardResult == CardInfo.WriteResult.HasMoreWrites)
        return true;

      // Any plugin can veto the write, which makes WriteOnCard return false without touching the
      // card.
      if (!PM.BeforeWriteCard(customer))
        return false;

      // Once an error has been shown as a plain message, a later Choose result is treated as
      // MustContinue, so the retry question is not asked again after that.
      var messageShown = false;
      while (true)
      {
        UpdateDisplays(delegate (PosDisplay display) {
          display.BeforeWriteCard(info);
        });

        WriteCard(customer);

        // Prepayments are flagged processed only on WriteOk; after a failed pass they are set back
        // to false, so a retry starts from a consistent state.
        foreach (var prepayment in
                     customer.GetTransactionItems<TransPrepayment>(true))
          prepayment.HasBeenProcessed = info.WriteCardResult == CardInfo.WriteResult.WriteOk;

        if (info.WriteCardResult == CardInfo.WriteResult.WriteOk)
        {
          // When the write reports both numbers, the delete operation number is logged instead of
          // the normal one.
          if (info.DeleteOperationNum != 0)
            Trace.Log("Card write delete trans#={0}", info.DeleteOperationNum);
          else if (info.OperationNum != 0)
              Trace.Log("Card write trans#={0}", info.OperationNum);
          
          UpdateDisplays(delegate (PosDisplay display) {
            display.AfterWriteCard(customer);
          });
          return true;
        }

        UpdateDisplays(delegate (PosDisplay display) {
          display.CardWriteError();
        });

        string errorMsg;
        switch (info.WriteCardResult)
        {
          case CardInfo.WriteResult.CardIsDifferent:
            UpdateDisplays(delegate (PosDisplay display) {
              display.WrongCard();
            });
            errorMsg = Trl.T("Card present in the reader is not the right one!");
            break;

          case CardInfo.WriteResult.CardNotPresent:
            UpdateDisplays(delegate (PosDisplay display) {
              display.ReinsertCard();
            });
            errorMsg = Trl.T("No card present in the reader!");
            break;

          case CardInfo.WriteResult.DoNotWriteAgain:
            errorMsg = Trl.T("Can't write the new balance on the card!");
            break;

          case CardInfo.WriteResult.NoAnswer:
            errorMsg = Trl.T("No answer from reader!");
            break;

          case CardInfo.WriteResult.InvalidReaderHandle:
            errorMsg = Trl.T("Failure: Invalid reader handle!");
            break;

          case CardInfo.WriteResult.ReadOnly:
            errorMsg = Trl.T("Failure: Card reader device cannot write!");
            break;

          // CustomError ends the loop with false and shows no message or retry question.
          case CardInfo.WriteResult.CustomError:
            return false;

          // Any other result code uses the message the write left in the card info.
          default:
            errorMsg = info.WriteErrorMessage;
            break;
        }

        if (info.WriteContinueResult == CardInfo.WriteContinue.Choose && messageShown)
          info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;

        // With Choose, answering yes repeats the write and answering no returns false. Abort shows
        // the error and returns false. Every other value shows the error and then loops to write
        // again, so only WriteOk, CustomError, a "no" or an Abort leave the loop.
        switch (info.WriteContinueResult)
        {
          case CardInfo.WriteContinue.Choose:
            if (MsgQuestion(errorMsg + Trl.T("\nDo you want to retry?"), int.MaxValue))
              continue;
            
            return false;
          default:
            MsgError(errorMsg, int.MaxValue);
            messageShown = true;
            break;
          case CardInfo.WriteContinue.Abort:
            MsgError(errorMsg, int.MaxValue);
            return false;
        }
      }
    }

    /// <summary>
    /// A plugin that returns true has written the card itself, so the device event is skipped and
    /// the card info is left as the plugin set it.
    /// </summary>
    public void WriteCard(TransCustomer customer)
    {
      if (PM.WriteCard(customer))
        return;

      var info = customer.Info;

      Trace.Log("Write on card: ");
      Trace.Log("Card ID:      '{0}'", info.CardID);
      Trace.Log("New cash balance:    {0:N}", info.NewCashBalance);
      if (info.NewVoucherBalance != 0 || info.VoucherBalance != 0)
        Trace.Log("New voucher balance: {0:N}", info.NewVoucherBalance);
      if (info.NewBonusBalance != 0 || info.BonusBalance != 0)
        Trace.Log("New bonus balance:   {0:N}", info.NewBonusBalance);

      // Transaction number and date are stamped on the card info before the event so the device
      // receives them with the balances.
      info.TransNum = customer.OwnerTransaction.TransNum;
      info.TransDate = customer.OwnerTransaction.GetTransDate(this);

      // The WriteCard event performs the write; its outcome is expected in info.WriteCardResult,
      // which WriteOnCard then reads.
      CoordinEvent(BLogicEvents.WriteCard, info, null);

      // The error text is logged only for GenericWriteError.
      Trace.Log("Card write result: {0} {1}", info.WriteCardResult, info.WriteCardResult == CardInfo.WriteResult.GenericWriteError ? info.WriteErrorMessage : "");
    }
    #endregion

    #region CloseTransaction
    /// <summary>
    /// Resumes the close of the given transaction.
    /// </summary>
    /// <param name="transaction">The transaction to resume closing</param>
    /// <returns>TRUE on success, if false, the transaction is still valid but not closed (it was suspended)</returns>
    public bool ResumeCloseTransaction(Transaction transaction)
    {
      // Passing isResume as true skips the whole preparation block (table cleanup, checks,
      // numbering, dates), so a resumed close goes straight to InternalCloseTransaction.
      return CloseTransaction(transaction, true, true, false);
    }

    /// <summary>
    /// Closes the given transaction.
    /// </summary>
    /// <param name="transaction"></param>
    /// <param name="overwriteDates">paramter for Date overwriting</param>
    /// <returns></returns>
    public bool CloseTransaction(Transaction transaction, bool overwriteDates = true, bool forceNoShowTables = false)
    {
      return CloseTransaction(transaction, overwriteDates, false, forceNoShowTables);
    }

    private bool CloseTransaction(Transaction transaction, bool overwriteDates, bool isResume, bool forceNoShowTables)
    {
      // In order-taking-only mode a transaction is refused only when it still holds undeleted
      // items or prepayments.
      if (DB.Till.IsOrderTakingOnly)
      {
        // For order taking only we need to disable the normal closing
        if (TransactionContainItemsNotDeletedOrPrepayments(transaction))
        {
          Trace.Trc("Till is working in 'Is order taking only' mode and can't close transactions.");
          return false;
        }
      }
      
      bool transactionClosed = false;
      // closeOpTransaction is true only when the argument is the same instance as
      // CurrentTransaction. It gates the table requirement, the cashier stamp, the display reset
      // and all cleanup in finally.
      bool closeOpTransaction = object.ReferenceEquals(CurrentTransaction, transaction);
      if (closeOpTransaction && DB.Till.ForceTableUsage)
      {
        if (transaction.Table == null)
        {
          string macroMessage = "";

          // A running macro is flagged to abort so it does not go on after the close fails.
          if (MacroRunning)
          {
            macroMessage = Trl.T(".\nMacro aborted."); 
            AbortMacro = true;
          }
          MsgError(Trl.T("You must specify a table before close the transaction") + macroMessage, int.MaxValue);
          return false;

        }
      }

      // The flag is cleared first and set only when numbers are assigned below for the current
      // transaction, so finally knows whether it owns numbers to give back.
      transaction.transNumReservedDuringClosing = false;
      if (closeOpTransaction && DB.Till.DumpTransaction)
      {
        DumpTransaction(transaction);
        Trace.TrcFull("CloseTransaction method => Dump current transaction if this is the current transaction.");
      }

      if (!MC.IsFiscalInfoAvailableInTransactionIfRequired(transaction, this))
        return false;

      try
      {
        var sw = Stopwatch.StartNew();
        
        if (!isResume)
        {
          // With more than one table item, every table item except transaction.Table is removed.
          // The loop runs from the end so removals do not shift indexes still to be visited.
          if (transaction.GetItems(TransItem.ItemTypes.TransTable, false).Count > 1)
          {
            var table = transaction.Table;
            for (var i = transaction.SubItemsCount - 1; i >= 0; i--)
            {
              if (transaction[i].ItemType == TransItem.ItemTypes.TransTable && !ReferenceEquals(transaction[i], table))
                transaction.RemoveItem(transaction[i]);
            };
          }

          if (!CloseTransactionChecks.ExecuteChecks(this, transaction))
            return false;

          // The additional transaction is numbered before the main one, and only if it has no
          // number yet. A transaction that already carries numbers keeps them.
          if (transaction.AdditionalTransaction != null && transaction.AdditionalTransaction.TransNum == 0)
          {
            transaction.AdditionalTransaction.SetDocumentNumbers(this, DB.Counters);
            Trace.Trc("GetNextTransNum (Additional) Duration={0}", sw.ElapsedMilliseconds);
            sw.Restart();
          }

          if (transaction.TransNum == 0)
          {
            transaction.SetDocumentNumbers(this, DB.Counters);
            if (closeOpTransaction)
            {
              transaction.transNumReservedDuringClosing = true;
            }

            Trace.Trc("GetNextTransNum (Main) Duration={0}", sw.ElapsedMilliseconds);
            sw.Restart();
          }

          transaction.Training = Training;

          if (overwriteDates)
            MC.OverwriteDatesInCloseTransaction(this, transaction);

          transaction.TillID = DB.Till.ID;
          if (closeOpTransaction)
          {
            transaction.CashierID = CurrentOperator?.ID ?? 0;
          }

          // This is the last chance for plugins to veto before the close is carried out.
          if (!PM.AllowCloseTransaction(transaction))
            return false;
        }

        // InternalCloseTransaction also sets transactionClosed, which finally reads if anything
        // below throws.
        CloseTransactionStatus status = InternalCloseTransaction(transaction, closeOpTransaction, out transactionClosed);
        if (status == CloseTransactionStatus.OK)
        {
          //At this point the CloseTransactionStatus is Ok so we need to notify the plugins that
          //the transaction has been correctly closed and saved in the database.
          PM.AfterCloseTransaction(transaction);

          SupplementsManager.CleanTransactionMenusCache(transaction);

          // Persisted markers are deleted only for transactions without a table.
          if (PersistenceManager.IsLoaded() && transaction.HasPersistenceMarkers(out _, out _) && transaction.Table == null)
          {
            var doc = transaction.ToDocument<ITransactionDocument>(this, PersistenceManager.DocumentInstance<ITransactionDocument>());
            var response = PersistenceManager.Persist.DeleteTransaction(doc);
            Trace.Trc("Persistence: transaction "+(response.Ok ? "" : "not")+" closed");
          }
        }
        else if (status == CloseTransactionStatus.Suspended)
              return true;
        else
        {
          // Any status other than OK or Suspended tells plugins the close was aborted and returns
          // false. Suspended returns true at once, skipping the drawer, display and warning steps.
          PM.AbortCloseTransaction(transaction, status);
          
          return false;
        }

        // Drawer content is updated from the closed transaction on both the current and the
        // non-current path.
        SC.AnalizeTransactionUpdateDrawerContent(transaction, null);
 
        if (closeOpTransaction)
        {
          UpdateDisplays(delegate (PosDisplay display) {
            display.TransactionTotal(DB.Till, transaction);
          });
          // The next transaction is started here. Table selection is suppressed when fast logout
          // is active or the caller forced it.
          InitTransaction(false, false, !DB.Till.IsCardLoader,
            GetFastLogoutActive(CurrentTransaction) || forceNoShowTables,
            "CloseTransaction");

          // The license is checked only for a fresh empty transaction and never while unit tests
          // run.
          if (CurrentTransaction != null && CurrentTransaction.SubItemsCount == 0 &&
              !DBM.UnitTestRunning)
          {
            CheckLicense();
          }

          AbortMacro = true;
        }
        // The drawer warning is checked against the new current transaction's Training value. The
        // barcode readers are re-enabled in finally even if showing the message throws.
        if (SC.CheckDrawerContentWarning(CurrentTransaction?.Training, out string warning))
        {
          try
          {
            // Because there are some barcode readers that use an echo mode
            // to show some messages we must disable barcode readers while
            // we are asking the question.
            CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable, null);

            MsgWarning(warning, int.MaxValue);
          }
          finally
          {
            CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable, null);
          }
        }

        // Setting this before returning stops finally from handing the reserved numbers back.
        transactionClosed = true;
        return true;
      }
      catch(Exception ex)
      {
        // Exceptions are logged and turned into false; finally still runs its cleanup.
        Trace.LogException(ex);

        return false;
      }
      finally
      {
        if (closeOpTransaction)
        {
          WarningClose();
          closingTransaction = false;
          ReuseDiscardedBarcodes();

          // Numbers go back to the counters only when they were reserved during this close, the
          // close did not complete, and CurrentTransaction still carries a number.
          if (transaction.transNumReservedDuringClosing && !transactionClosed && CurrentTransaction.TransNum != 0)
          {
            CurrentTransaction.ReuseDocumentNumbers(DB.Counters);
          }

          transaction.transNumReservedDuringClosing = false;

          // An MSM whose transaction list is empty is dropped, and table selection runs with the
          // same fast-logout rule as above.
          if (MSM?.Transactions != null && MSM.Transactions.Count == 0)
          {
            MSM = null;

            SelectTableAfterInitTransaction(false, GetFastLogoutActive(CurrentTransaction) || forceNoShowTables);
          }
        }
      }
    }
    #endregion
    #endregion
  }
}
