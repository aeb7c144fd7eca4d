/*
 * Closes a sales transaction at the till and returns a status telling the caller whether it
 * failed, was suspended or succeeded. InternalCloseTransaction runs the checks first:
 * printability, customer balances, allergens, causal, comment and signatures. It then authorizes
 * card payments, builds the change message, opens drawers, sends the transaction to the fiscal
 * unit, and prints and saves it in an order set by MC.SaveTransactionBeforePrint. CheckDrawer,
 * ManageAuthorizeCreditCardPayments, PrintTransactionInClose and SaveTransactionInClose each carry
 * one step of that path. The closingTransaction field, set for a foreground close, also makes
 * DevicesDisabled report true. A failure after a balance was written to a customer card makes the
 * finally block write the previous balances back to the card.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.Remoting.Lifetime;
using System.Timers;
using System.Windows.Forms;
using Autofac;
using Autofac.Extras.AggregateService;
using Newtonsoft.Json;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.SupplementsManager;
using QUAVORIX.FrontEnd.BusinessLogic.MultiCountry;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Messaging;
using QUAVORIX.Promotion;
using QUAVORIX.SharedLogic;
using Point = System.Drawing.Point;
using Trace = QUAVORIX.Core.Debug.Trace;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.Persist.Base;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Update.Components;
using static QUAVORIX.FrontEnd.BusinessLogic.BLogic;
using System.Runtime.CompilerServices;

// Disable error: (non-asynchronous method...)
#pragma warning disable 1998
#pragma warning disable 168
namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
	{
		/// <summary>
		/// Exposes closingTransaction, which InternalCloseTransaction sets when a foreground
		/// transaction starts closing.
		/// </summary>
		public bool ClosingTransaction { get { return closingTransaction; } }

		/// <summary>
		/// Reads true while a transaction is closing even if devicesDisabled is false; the setter
		/// only changes devicesDisabled, so it cannot clear the closing state.
		/// </summary>
		public bool DevicesDisabled { get => devicesDisabled || closingTransaction; set => devicesDisabled = value; }

		/// <summary>
		/// Returns the first failing status, Suspended when card authorization moves to the
		/// background, Exception on any thrown error, or OK. transactionWritten is set true only on
		/// the save-before-print path, when printing fails and the transaction is saved again.
		/// </summary>
		private CloseTransactionStatus InternalCloseTransaction(Transaction transaction, bool isForegroundTransaction, out bool transactionWritten)
		{
			decimal cashChange;
			decimal cashToReceive;
			TransPayment[] currencyChanges;

			transactionWritten = false;
			// The rollback flag is armed only after a balance-on-card write succeeds.
			// transactionCompleted stays true until the successful end or a suspension, so the
			// finally block reverts the card on every early return or exception in between.
			bool rollbackCustomerCardWriteOnException = false;
			bool transactionCompleted = true;

			try
			{
				// timer measures each step and is restarted after it is logged, while timerAll
				// runs for the whole close, so each trace shows the step time and the running
				// total.
				var timerAll = Stopwatch.StartNew();
				var timer = Stopwatch.StartNew();

				bool printDocument;
				bool printOriginals;
				bool printReceipt;
				bool printCopyInvoice;
				PrinterManagerBase.PrintType printType;
				// Decides which documents will be printed and how; CanCloseTransaction receives
				// printDocument and printCopyInvoice by ref and may change them before the close
				// goes on.
				PrinterManager.GetDocumentsToBePrintedAndType(transaction, out printDocument, out printOriginals, out printReceipt, out printCopyInvoice, out printType);

				// Check if the transaction can be closed
				if (!PrinterManager.CanCloseTransaction(transaction, printType, ref printDocument, ref printCopyInvoice))
					return CloseTransactionStatus.ConsistencyCheckFailed;

				// Set before any customer card is written, so DevicesDisabled is true for the rest
				// of a foreground close; background closes leave the flag untouched.
				if (isForegroundTransaction)
					closingTransaction = true;
				//Prepayment or Credit
				TransCustomer transCustomer = transaction.Customer;

				// Calculate balances, if the customer is defined.
				if (transCustomer != null)
				{
					// A credit customer whose balance is held on the card is refused when entered
					// manually, and the message asks the operator to switch to credit mode
					// instead.
					if (transCustomer.ManualInput && transCustomer.Data.BalanceOnCard && transCustomer.CardType == DbCustomer.Types.Credit)
					{
						MsgError(Translation.Trl.T("The balance of this customer is saved on his card:\nSwitch to credit mode if you want to use manual card input."));
						return CloseTransactionStatus.ConsistencyCheckFailed;
					}
					// CalculateBalances fills NewBalance and the split cash, voucher and bonus
					// balances logged below; a false result stops the close before anything is
					// written.
					if (transCustomer.CalculateBalances(this, true, true))
					{
						Trace.Log("Check balances ok, customer {0}-{1}, Type {2}", transCustomer.Data.CardNum, transCustomer.Data.Description, transCustomer.CardType);
						if (transCustomer.CardType == DbCustomer.Types.Credit || transCustomer.GetPrepaymentCash(this) != 0)
						{
							Trace.Log("Old prepay balance={0:N} (Cash={1:N}, Voucher={2:N}, Bonus={3:N}", transCustomer.Data.PrepayBalance, transCustomer.Data.PrepayBalanceCash, transCustomer.Data.PrepayBalanceVoucher, transCustomer.Data.PrepayBalanceBonus);
							string msg = string.Format("New prepay balance={0:N}", transCustomer.NewBalance);
							if (transCustomer.CardType == DbCustomer.Types.Credit)
								msg += string.Format(" (Cash={0:N}, Voucher={1:N}, Bonus={2:N})", transCustomer.NewCashBalance, transCustomer.NewVoucherBalance, transCustomer.NewBonusBalance);
							Trace.Log(msg);
						}
						// The prepay warning limit is checked only when at least one payment draws
						// on the customer card or on a prepayment.
						if (transaction.GetPayments(this).Any(i => i.IsCustomerCard || i.IsPrepayment))
						{
							transCustomer.CheckPrepayWarningLimit(this);
						}
						if (transCustomer.CardType == DbCustomer.Types.Prepayment)
							Trace.Log("Old credit balance={0:N}, New={1:N}", transCustomer.Data.CreditBalance, transCustomer.NewBalance);

						// If the customer is paid with credit card, the payment has to be authorized.
						// Before authorizing the payment, save the balance on the customer card.
						if (transCustomer.ContainCreditCardPrepayment() && transCustomer.BalanceOnCard && !Training)
						{
							string authorizeMessage;
							// Outside training, credit card top-ups are authorized before the new
							// balance is written to the card, so a refused authorization stops the
							// close with the card untouched.
							var result = CCM.AuthorizeCreditCardPayments(transaction, null, false, out authorizeMessage);
							if (result != CreditCardAuthorization.AuthorizationResult.Ok)
								return CloseTransactionStatus.CommitOperationFailed;
						}
						// If the card write fails, the bonus discount and the customer payment
						// item are removed and the items refreshed, so the transaction goes back
						// to the screen without the card payment.
						if (!WriteOnCard(transCustomer))
						{
							transCustomer.DeleteBonusDiscount(this);
							transaction.DeleteItem(this, transCustomer.Payment);
							RefreshTransactionItems(false);
							return CloseTransactionStatus.CommitOperationFailed;
						}
						// From here on a failure must undo the card write, but only when the
						// balance is actually held on the card.
						rollbackCustomerCardWriteOnException = transCustomer.BalanceOnCard;
					}
					else
					{
						return CloseTransactionStatus.CustomerCalculateBalanceOperationFailed;
					}
				}

				// These checks may prompt the operator; because rollback may already be armed, a
				// false result here also reverts the card balance in the finally block.
				if (!CheckAutomaticMenuAllergens(transaction, isForegroundTransaction))
					return CloseTransactionStatus.ConsistencyCheckFailed;

				if (!CheckCausalRequired(transaction, isForegroundTransaction))
					return CloseTransactionStatus.ConsistencyCheckFailed;

				if (!CheckTransactionComment(transaction, isForegroundTransaction, rollbackCustomerCardWriteOnException))
					return CloseTransactionStatus.ConsistencyCheckFailed;

				if (!CheckPaymentSignatures(transaction, rollbackCustomerCardWriteOnException))
					return CloseTransactionStatus.ConsistencyCheckFailed;

				// If the payment is done with credit card, the payment has to be authorized.
				if (!Training)
				{
					// Ok, and any result not listed, fall through and the close continues; NotOk
					// and OperationAborted stop it.
					switch (ManageAuthorizeCreditCardPayments(transaction, null))
					{
						case CreditCardAuthorization.AuthorizationResult.NotOk:
						{
							return CloseTransactionStatus.CommitOperationFailed;
						}
						case CreditCardAuthorization.AuthorizationResult.OperationAborted:
						{
							return CloseTransactionStatus.CommitOperationFailed;
						}
						case CreditCardAuthorization.AuthorizationResult.BackgroundAuthorization:
						case CreditCardAuthorization.AuthorizationResult.QueueBackgroundAuthorization:
						{
							// Clearing transactionCompleted keeps the written card balance,
							// because ManageAuthorizeCreditCardPayments has already handed this
							// transaction to background authorization and started a new one.
							transactionCompleted = false;
							return CloseTransactionStatus.Suspended;
						}
					}
				}

				// Payment authorized (or not credit card used), continue with the close transaction operation
				transaction.GetChanges(this, out cashChange, out cashToReceive, out currencyChanges);

				// Example: cashChange 5 with cashToReceive 2 gives both lines, and cashChange 5
				// alone gives only the change line. With cashChange 0 the message starts empty and
				// only currency changes are added.
				var changeMsg = "";
				if (cashChange != decimal.Zero && cashToReceive != decimal.Zero)
					changeMsg = Translation.Trl.T("Change: {0:C}\nTo receive {1:C}", cashChange, cashToReceive);
				else if (cashChange != decimal.Zero)
					changeMsg = Translation.Trl.T("Change: {0:C}", cashChange);

				Trace.Trc("ChangeMsg Int={0} Tot={1}", timer.ElapsedMilliseconds, timerAll.ElapsedMilliseconds);
				timer.Restart();

				// Each foreign currency change adds its own line, formatted with that currency's
				// StringFormat; a newline separator is added only when text already exists.
				foreach (var cc in currencyChanges)
				{
					if (changeMsg != "")
						changeMsg += "\n";
					changeMsg += Translation.Trl.T("Change {0}: {1}", cc.CurrencyData.Code, cc.CurrencyChange.ToString(cc.CurrencyData.StringFormat));
				}

				Trace.Trc("CurrencyChanges Int={0} Tot={1}", timer.ElapsedMilliseconds, timerAll.ElapsedMilliseconds);
				timer.Restart();

				if (isForegroundTransaction)
				{
					// In a foreground close only, customer displays show the total and the change,
					// and windows are refreshed before the slower steps that follow.
					UpdateDisplays(display =>
					{
						display.TotalAndChange(transaction, cashChange, currencyChanges);
					});
					// Move the first transaction to the others if
					// the first transaction is being closed
					RefreshTransactionItems(false);
					CoordinEvent(BLogicEvents.RefreshWindows);
					CoordinEvent(BLogicEvents.SafeDoEvents, 5);
				}

				// A price level forced by the till is applied only when the transaction has none
				// of its own.
				if (DB.Till.ForcePricelevelID != null && transaction.Pricelevel == null)
				{
					transaction.SetPricelevel(this, DB.GetPricelevelByID((int)DB.Till.ForcePricelevelID));
				}

				// Plugins can veto the close here, before any drawer, fiscal or print step runs.
				if (!PM.BeforeCommitTransaction(transaction))
					return CloseTransactionStatus.AbortedByPlugin;

				// Print transaction, save to db, open drawer and so on
				var useChangeDialog = false;
				// useChangeDialog becomes true only for a foreground close with change to give,
				// when drawers are not checked or none is available. Plugins may then change both
				// the flag and the message.
				var drawerCount = (int)CoordinEvent(BLogicEvents.GetAvailableDrawers);
				if ((DB.Till.NoDrawerCheck || drawerCount == 0) && isForegroundTransaction)
				{
					if (cashChange != decimal.Zero || currencyChanges.Length != 0)
						useChangeDialog = true;

					PM.BeforeShowChangeDialog(cashChange, currencyChanges, ref useChangeDialog, ref changeMsg);
				}

				// show the change message to the operator
				if (isForegroundTransaction && !useChangeDialog)
				{
					// With a checked drawer available, the change is shown as a warning instead of
					// a dialog.
					if ((cashChange != decimal.Zero || currencyChanges.Length != 0) && drawerCount > 0 && !DB.Till.NoDrawerCheck)
					{
						WarningInformation(changeMsg);
					}
				}

				CheckDrawer(transaction, cashChange, cashToReceive);

				// this has to be done before printing the transaction and saving it on DB
				if (DB.ProductionCentersUseCounters && transaction.ResumeType.IsAllowAddItems())
				{
					// Runs only when production-center counters are in use and ResumeType allows
					// adding items; courses are called before the counters are allocated and
					// printed.
					CallAllCourses(transaction);

					var productionCenterManager = new ProductionCentersManager(this, transaction);
					productionCenterManager.AllocateCounters();
					productionCenterManager.Print(false);
				}

				if (!Training)
				{
					// Transaction and total signatures are computed before the fiscal send and the
					// print, outside training only; near the end they are stored in the counters.
					DSM.CalculateTransSignature(transaction);
					DSM.CalculateTotalSignature(transaction);
				}

				if (transaction.Subsidy != null)
				{
					transaction.Subsidy.DistributeSubsidy(this);
				}

				// The empty loop repeats the fiscal unit send until it returns true; the close
				// does not go on until then.
				while (!MC.SendTransactionToFiscalUnit(this, transaction, FiscalUnitTransactionData.TransactionTypes.Regular))
				{
				}

				foreach (var promotion in transaction.GetTransactionItems<TransPromotion>(true))
				{
					promotion.CreateVoucherInformation(this);
				}

				// Card payments are committed only after the fiscal send. A failed commit stops
				// the close, and when rollback is armed the card balance is reverted.
				if (!Training && !CCM.CommitCreditCardPayments(transaction))
					return CloseTransactionStatus.CommitOperationFailed;

				// It's necessary to save the transaction here if the field SaveAlwaysBeforePrint is true
				// because the fiscal operation, that is executed during the print, will
				// need to access the transaction from database. The transaction will be saved after the print.
				if (MC.SaveTransactionBeforePrint)
				{
					// Example: LastProgressiveAmount 1000.00 and Total 25.50 give 1025.50, stored
					// on both the counters and the transaction before it is marked closed and
					// saved ahead of the print.
					DB.Counters.LastProgressiveAmount += transaction.Total;
					transaction.ProgressiveAmount = DB.Counters.LastProgressiveAmount;
					transaction.Closed = true;
					SaveTransactionInClose(transaction, isForegroundTransaction, transCustomer, timer, timerAll);
				}
				else
				{
					// Without save-before-print the document is printed first, and a print failure
					// ends the close before the transaction is saved.
					if (!PrintTransactionInClose(transaction))
						return CloseTransactionStatus.CommitOperationFailed;
					Trace.Trc("PrintTransaction Int={0} Tot={1}", timer.ElapsedMilliseconds, timerAll.ElapsedMilliseconds);
					timer.Restart();
				}

				if (transaction.SuspendedCardNum != null)
					DBM.Suspensions.ClearSuspendedCustomer(transaction, false);

				// change the suspend_table		Start
				if (transaction.Table != null)
				{
					// While a divide-into operation is in progress, the table update uses the
					// original transaction if it can still be rolled back and is skipped entirely
					// if it cannot.
					Transaction transactionWithoutTableMerged = transaction;
					if (MSM != null && MSM.DivideIntoInProgress)
					{
						if (MSM.DivideIntoCanRollback)
						{
							//if you do a write-on-card and a fiscal closing (the fiscal one returns successful)
							//Now you press "Button Void"
							//The focus is on the table and press on the Transaction - no error window pops up
							transactionWithoutTableMerged = MSM.OriginalTransaction;
						}
						else
							transactionWithoutTableMerged = null;
					}

					if (transactionWithoutTableMerged != null)
					{
						transactionWithoutTableMerged.Table.Data.LastOperationTillID = DB.Till.ID;

						// Halls that confirm table closing keep the table suspended with
						// ConfirmClosing set; in other halls the suspension is simply cleared.
						if (transactionWithoutTableMerged.Table.Hall.ConfirmTableClosing)
						{
							transactionWithoutTableMerged.Table.Data.ConfirmClosing = true;
							if (!DBM.Suspensions.SuspendTable(transactionWithoutTableMerged, isForegroundTransaction))
							{
								// table was locked so other tills removed the suspension, which caused an error saving
								// the transaction; suspend to DB and save transaction again
								bool ok = false;
								// Retries up to three times without the foreground flag; a final
								// failure is only traced and the close goes on.
								for (int i = 0; i < 3 && !ok; i++)
								{
									ok = DBM.Suspensions.SuspendTable(transactionWithoutTableMerged, false);
								}
								if (!ok)
									Trace.Trc("Unable to suspend the confirm closing");
							}
						}
						else
						{
							DBM.Suspensions.ClearSuspendTable(transactionWithoutTableMerged.Table.Data, false, "CloseTransaction2");
						}

						// Tells the coordinator that suspended tables changed, so table views can
						// be updated.
						CoordinEvent(BLogicEvents.SuspendedTablesChanged, false);
					}
				}
				// change the suspend_table	END

				if (DB.Till.NoDrawerCheck || (int)CoordinEvent(BLogicEvents.GetAvailableDrawers, null) == 0)
				{
					// show the change message to the operator
					if ((cashChange != decimal.Zero || currencyChanges.Length != 0) && DB.IsPocketPC && useChangeDialog)
					{
						// On a PocketPC with a change dialog requested, the message is shown here,
						// before the save; other devices show it further down.
						MsgInfo(changeMsg);
					}
				}

				// In the save-before-print path the print follows the DB save; if it fails, the
				// transaction is saved again with false as second argument and reported as
				// written.
				if (MC.SaveTransactionBeforePrint)
				{
					// Move here the print to SWE
					// Print the transaction and save it normally in DB.
					if (!PrintTransactionInClose(transaction))
					{
						// Additional protection if fiscal error for SWE
						DB.SaveTransaction(transaction, false, Training);
						transactionWritten = true;
					}
					Trace.Trc("PrintTransaction Int={0} Tot={1}", timer.ElapsedMilliseconds, timerAll.ElapsedMilliseconds);
					timer.Restart();
				}
				else
				{
					// In the other path the transaction was already printed, so it is marked
					// closed and saved only now.
					transaction.Closed = true;
					SaveTransactionInClose(transaction, isForegroundTransaction, transCustomer, timer, timerAll);
				}

				// The bookkeeping date counter advances and the cash change is dispensed only
				// after the transaction is saved.
				DB.Counters.LastBookkeepingDate = transaction.BookkeepingDate;
				DispenseChange(cashChange);

				if (isForegroundTransaction)
				{
					// For a customer added during this transaction, plugins are notified; a true
					// return is only logged, and otherwise supplements are set to suspend for that
					// customer.
					if (addCustomerInProgress && transaction.Customer != null)
					{
						if (PM.AfterCustomerAdded(transaction.Customer))
						{
							Trace.Trc("Warning!!! Customer can't be removed by plugins during the transaction closing.");
						}
						else
						{
							SupplementsManager.SetSuspendingAfterCustomerAdded(transaction.Customer);
						}
					}

					// Start a new transaction

					CleanDumpTransaction();
					Trace.TrcFull("CloseTransaction method => CLEAN dump transaction.");
				}

				// The change dialog is shown with the barcode reader disabled, and the finally
				// re-enables it even if the dialog throws. Without a dialog and with drawer
				// checking on, the operator is asked to close the drawer instead.
				if (useChangeDialog)
				{
					if (!DB.IsPocketPC)
					{
						try
						{
							CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);
							MsgInfo(changeMsg);
						}
						finally
						{
							CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
						}
					}
				}
				else if (!DB.Till.NoDrawerCheck)
					AskCloseDrawer(changeMsg);

				// Signatures are stored as the new last values only outside training, so training
				// closes do not advance the signature counters.
				if (transaction.Signature != null && !Training)
					DB.Counters.SetLastSignature(transaction);
				if (transaction.TotalSignature != null && !Training)
					DB.Counters.LastTotalSignature = transaction.TotalSignature;
				if (transaction.SignatureDataInvoice.Signature != null && !Training)
					DB.Counters.LastInvoiceSignature = transaction.SignatureDataInvoice.Signature;
				// Partial storno closes are audited as refunded articles; in France the resume
				// type text is translated to French first.
				if (transaction.ResumeType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
				{
					var additionalData = transaction.ResumeType.ToString();
					if (DB.SystemParameters.Country == DbSystemParameters.CountryCodes.FR)
						additionalData = Translation.Trl.TL(transaction.ResumeType.ToString(), "fr");
					AuditLogManager.Log(
						null, transaction.TransNum, transaction.GetTransDate(this), LogActivityType.FrontEnd, LogActivity.RefundedArticle, additionalData, CurrentOperator?.ID, GetProductVersion());
				}

				// save activity log for training mode
				if(Training)
				{
					// A training close logs an activity entry with the summed article quantity of
					// CurrentTransaction, adding hall, table and bill number when a table is set.
					decimal transactionQty = 0;
					foreach (TransArticle itemArticle in CurrentTransaction.GetItems(typeof(TransArticle), true))
					{
						transactionQty += itemArticle.GetSafeQuantity(this);
					}
					var activityData = new DbActivityLog(DB.Till.ID, CurrentOperator);
					if(CurrentTransaction.Table != null)
					{
						activityData.SetDataTrainingTransaction(CurrentTransaction.Total, transactionQty, CurrentTransaction.Table.Hall.Code, CurrentTransaction.Table.Table.Code, CurrentTransaction.Table.Data.BillNum);
					}
					else
					{
						activityData.SetDataTrainingTransaction(CurrentTransaction.Total, transactionQty);
					}
					DB.InsertActivityLog(CurrentTransaction?.GUID, activityData);
				}

				if (DB.OSM != null)
				{
					// Adds the closed transaction to DB.OSM with a count of 1 when OSM is present.
					DB.OSM.AddTransaction(transaction, 1);
				}

				// Reaching this line marks success, so the finally block leaves the card balances
				// as written.
				transactionCompleted = false;
			}
			catch (Exception ex)
			{
				// Exceptions are traced and turned into the Exception status; the finally block
				// still reverts the card when it was written.
				Trace.LogException(ex);
				return CloseTransactionStatus.Exception;

			}
			finally
			{
				// rollback balance on customer card
				if (transactionCompleted && rollbackCustomerCardWriteOnException && (transaction?.Customer?.Info != null))
				{
					// Swaps each New balance with the current one so the New values hold the
					// balances from before the close, which WriteOnCard then puts back. Example:
					// CashBalance 50 with NewCashBalance 30 becomes NewCashBalance 50 and
					// CashBalance 30.
					var i = transaction.Customer.Info;
					var tempCash = i.NewCashBalance;
					i.NewCashBalance = i.CashBalance;
					i.CashBalance = tempCash;
					tempCash = i.NewBonusBalance;
					i.NewBonusBalance = i.BonusBalance;
					i.BonusBalance = tempCash;
					tempCash = i.NewVoucherBalance;
					i.NewVoucherBalance = i.VoucherBalance;
					i.VoucherBalance = tempCash;
					Trace.Trc("InternalCloseTransaction; reverting balances on customer card; " +
						$"cash balance to: {i.NewCashBalance}, bonus balance to: {i.NewBonusBalance}, voucher balance to: {i.NewVoucherBalance}");
					WriteOnCard(transaction.Customer);
					// A successful revert write is still recorded as GenericWriteError, and the
					// customer is then removed from the transaction.
					if (i.WriteCardResult == CardInfo.WriteResult.WriteOk)
						i.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
					transaction.RemoveCustomer(this, true);

					if (CurrentLayerNum == 0)
					{
						// On layer 0 a key is processed with closingTransaction temporarily false,
						// and the previous flag value is restored afterwards.
						var oldClosingTransaction = closingTransaction;
						closingTransaction = false;
						ProcessKey(new KeyData(28));
						closingTransaction = oldClosingTransaction;
					}
				}
			}

			return CloseTransactionStatus.OK;
		}

		/// <summary>
		/// Picks drawers from each payment's OpenDrawer mode and type, plus any change. Example:
		/// one cash payment set to DontOpen with no change leaves every flag false and nothing
		/// opens. The same payment with 5 of change sets openChangeDrawer, which falls back to the
		/// normal drawer and opens it.
		/// </summary>
		public void CheckDrawer(Transaction transaction, decimal cashChange, decimal cashToReceive)
		{
			var openNormalDrawer = false;
			var openSecondDrawer = false;
			var openChangeDrawer = false;
			var openChangeDrawerOnEmptyTransaction = true;
			if (transaction == null)
			{
				return;
			}

			foreach (var payment in transaction.GetPayments(this))
			{
				// Card drawer rules apply only with an EFT terminal present and outside training;
				// otherwise a card payment opens the normal drawer like cash does.
				var useCreditCardDrawerCount = (bool)CoordinEvent(BLogicEvents.EFTTerminalPresent) && !Training;
				if (payment.Data.OpenDrawer != DbPayment.PaymentDrawerModes.DontOpen)
				{
					openChangeDrawerOnEmptyTransaction = false;
					if (payment.IsCurrency)
					{
						if (payment.CurrencyData.UseSecondDrawer)
							openSecondDrawer = true;
						else
							openNormalDrawer = true;
					}
					else if (payment.IsCash || payment.IsCheque || payment.IsVoucher)
						openNormalDrawer = true;
					else if (payment.IsCreditCard)
					{ 
						/* Because available drawer count is 0, CoordinEvent(BLogicEvents.GetAvailableDrawers) doesn't count cc drawer as aviable drawer */
						if (!useCreditCardDrawerCount)
							openNormalDrawer = true;
						else
						{
							var ccAuth = payment.CreditCardAuthorization;
							if (ccAuth != null)
							{
								// With an EFT terminal, a card payment opens the drawer only when
								// a merchant copy exists and was printed, or when the
								// authorization itself asks for it.
								if ((ccAuth.MerchantCopy.Count > 0 && ccAuth.IsMerchantCopyPrinted) || ccAuth.OpenDrawer)
									openNormalDrawer = true;
							}
						}
					}
				}
				// ForceOpening is treated like change, so a drawer opens even with no cash to
				// return.
				if (payment.Data.OpenDrawer == DbPayment.PaymentDrawerModes.ForceOpening)
					openChangeDrawer = true;
			}
			if ((cashChange != decimal.Zero) || (cashToReceive != decimal.Zero))
				openChangeDrawer = true;
			// Change without a drawer chosen by any payment type falls back to the normal drawer.
			if (openChangeDrawer && !openNormalDrawer && !openSecondDrawer)
				openNormalDrawer = true;

			// Drawers open only with change or forced opening, or when at least one payment did
			// not have DontOpen.
			bool cashierOpenDrawer = (openChangeDrawer || !openChangeDrawerOnEmptyTransaction);
			if (openNormalDrawer && cashierOpenDrawer)
				OpenDrawer(false);
			if (openSecondDrawer && cashierOpenDrawer)
				OpenDrawer(true);
		}

		/// <summary>
		/// Tips may be added during authorization only for a non-storno, non-table transaction
		/// whose customer, if any, has no balance on card. CriticalState, the card readers and the
		/// barcode reader are changed for the call and restored in finally.
		/// </summary>
		public CreditCardAuthorization.AuthorizationResult ManageAuthorizeCreditCardPayments(Transaction transaction, TransPayment[] originalPayments)
		{
			var allowTipInAuth = transaction.StornoDetails == null && transaction.Table == null && (transaction.Customer == null || !transaction.Customer.BalanceOnCard);
			CreditCardAuthorization.AuthorizationResult result = CreditCardAuthorization.AuthorizationResult.NotOk;
			try
			{
				CriticalState = true;
				CoordinEvent(BLogicEvents.DisableCardReaders);
				CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);
				result = CCM.AuthorizeCreditCardPayments(transaction, originalPayments, allowTipInAuth, out string errorMsg);
				switch (result)
				{
					case CreditCardAuthorization.AuthorizationResult.NotOk:
						// On refusal the customer display shows the total and the amount still to
						// pay again.
						UpdateDisplays(display =>
						{
							display.PaymentRequestAmount(transaction.Total, transaction.AmountToPay());
						});
						break;
					case CreditCardAuthorization.AuthorizationResult.BackgroundAuthorization:
					case CreditCardAuthorization.AuthorizationResult.QueueBackgroundAuthorization:
						if (result == CreditCardAuthorization.AuthorizationResult.BackgroundAuthorization)
							UserDisplay.DisplayCenter("EFT authorization\nin background...");
						else if (result == CreditCardAuthorization.AuthorizationResult.QueueBackgroundAuthorization)
							UserDisplay.DisplayCenter("EFT authorization\nqueued...");
						// Background authorization takes over the transaction: the dump is
						// cleaned, any customer card is ejected, a new transaction is started and
						// AbortMacro is set.
						CleanDumpTransaction();
						Trace.TrcFull("ManageAuthorizeCreditCardPayments method => CLEAN dump transaction.");
						if (transaction.Customer != null)
							EjectCard(transaction.Customer, false, true);
						InitTransaction(false, false, false, GetFastLogoutActive(CurrentTransaction), "CloseTransaction EFT");
						AbortMacro = true;
						break;
				}
			}
			finally
			{
				CriticalState = false;
				CoordinEvent(BLogicEvents.EnableCardReaders);
				CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
				RefreshTransactionItems(false);
			}
			return result;
		}

		/// <summary>
		/// Returns the print result; on failure outside save-before-print, the receipt and invoice
		/// numbers are handed back for reuse.
		/// </summary>
		bool PrintTransactionInClose(Transaction transaction)
		{
			bool printError;
			var result = PrintTransaction(transaction, out printError);

			// Delete receipt and invoice numbers used in the printed transaction
			// PrintResult.Ok and printError == false means the document has been printed
			// but something went wrong with the data source (fiscal unit, electronic invoice...)
			// PrintResult.Ok and printError == ture means the receipt/invoiceis shown on the display
			// In both cases we should not clean the data source and free the next used numbers
			if (!result && !MC.SaveTransactionBeforePrint)
			{
				transaction.ReuseReceiptNum(this, true);
				transaction.ReuseInvoiceNum(this, true);
			}

			if (!printError)
			{
				// The audit entry is written whenever printError is false; the electronic-form
				// note is appended only when the print result was true.
				var emittedInElectronicForm = result ? "Document emitted in electronic form" : "";
				AuditLogManager.Log(
					null, transaction.TransNum, transaction.GetTransDate(this), LogActivityType.FrontEnd, LogActivity.SaleDocumentNotPrinted, $"Sale document not printed for transaction {transaction.TransNum}.{emittedInElectronicForm}", CurrentOperator?.ID, GetProductVersion());
			}

			return result;
		}

		/// <summary>
		/// Prints to production centers, courses first, when any exist and items may still be
		/// added. It then saves the transaction and, outside training, the customer card balance; a
		/// current transaction with card info ends with the card ejected.
		/// </summary>
		void SaveTransactionInClose(Transaction transaction, bool isCurrentTransaction, TransCustomer customer, System.Diagnostics.Stopwatch timer, System.Diagnostics.Stopwatch timerAll)
		{
			if (DB.ProductionCenters.Length > 0 && transaction.ResumeType.IsAllowAddItems())
			{
				// Call the courses in sequence order
				var paidTransaction = transaction;
				CallAllCourses(paidTransaction);

				var productionCenterManager = new ProductionCentersManager(this, paidTransaction);
				Trace.Trc("New ProductionCentersManager Int={0} Tot={1}", timer.ElapsedMilliseconds, timerAll.ElapsedMilliseconds);
				timer.Restart();
				productionCenterManager.Print();
				Trace.Trc("ProductionCentersManager.Print Int={0} Tot={1}", timer.ElapsedMilliseconds, timerAll.ElapsedMilliseconds);
				timer.Restart();
			}
			DB.SaveTransaction(transaction, true, Training);
			Trace.Trc("SaveTransaction Int={0} Tot={1}", timer.ElapsedMilliseconds, timerAll.ElapsedMilliseconds);
			timer.Restart();
			if (!Training)
			{
				DB.UpdateCardBalance(customer);
				Trace.Trc("UpdatecardBalance Int={0} Tot={1}", timer.ElapsedMilliseconds, timerAll.ElapsedMilliseconds);
				timer.Restart();
			}
			if (isCurrentTransaction && customer != null && customer.Info != null)
				EjectCard(customer, true, true);
		}

		/// <summary>
		/// Replays barcodes read while a device operation blocked key handling, giving plugins the
		/// first chance to take each one.
		/// </summary>
		void ReuseDiscardedBarcodes()
		{
			// The barcode reading may occurs while a communication protocol operation is executed
			// in this case the data is saved to reuse later. The ProcessKey method, that manage
			// this case, is called in the scenario below :

			// PrintTransaction ->  Print1Receipt -> Print1OneDoc -> Print1Doc %
			// -> Print1DocReplaceText -> PrintCustomMessage -> GetCustomText -> DeviceInstance.SToD3End
			// 										  .... Scanner %
			//											  -> TryRead -> ProcessKeysBlocked (Static operation) -> ProcessKey -> ReuseKeys
			//                                                                     \-> The data exchange is not executed ! it must be repeted.

			// NOTE : The barcode reading buffer may contain more than one barcode in its queue.

			while (DiscardedBarcodes.Count > 0)
			{
				// Takes the oldest barcode first so that discarded reads are replayed in arrival
				// order until the list is empty.
				var discardedBarcode = DiscardedBarcodes[0];
				DiscardedBarcodes.RemoveAt(0);
				Trace.Trc("Processing discarded barcode {0}", discardedBarcode.Barcode);

				// Check if the plugin wants the ownership of the barcode
				if (!PM.BarcodeRead(discardedBarcode))
				{
					// The barcode is placed in track 0 of a CardInfo so DecodeBadge can tell
					// whether it is a card; card barcodes are dropped and the rest go through
					// ProcessBarcode.
					var tmpResult = new CardInfo(-1, false);
					tmpResult.Tracks[0] = discardedBarcode.Barcode;
					tmpResult.IsBarcode = true;

					// Check if the barcode is a card.
					if (DecodeBadge(tmpResult))
					{
						Trace.Trc("Barcode is {0} discarder because it is a card", discardedBarcode.Barcode);
					}
					else
					{
						ProcessBarcode(discardedBarcode);
					}
				}

			}
		}

		/// <summary>
		/// Non-card payments get an error result. For card payments the operator picks an issuer,
		/// and the authorization is set only on success, with the success flag copied into the
		/// returned result.
		/// </summary>
		public IResult<bool> ManualAuthorizeCreditCardPayment(TransPayment payment, FrontEnd.BusinessLogic.Transactions.Payments.PaymentInputContext inputContext)
		{
			if (!payment.IsCreditCard)
				return new ErrorResult<bool>();

			var choiceGridResult = CCM.ChooseIssuer(payment.Amount, false, inputContext);
			if (choiceGridResult.IsSuccessful)
			{
				payment.CreditCardAuthorization = choiceGridResult.ResultObject;
			}

			return choiceGridResult.CopyAs(choiceGridResult.IsSuccessful);
		}

		/// <summary>
		/// Returns false when a causal is missing and no operator can be asked, because the close
		/// is in the background or no causals are defined. One causal is used without asking;
		/// several are offered in a choice grid.
		/// </summary>
		private bool CheckCausalRequired(Transaction transaction, bool isForegroundTransaction)
		{
			// Is control needed ?
			if (transaction.IsTransCausalMissing())
			{
				if (!isForegroundTransaction)
				{
					return false;
				}

				// The control cannot be overrided.
				var choiceGridParams = new ChoiceGridParameters(Translation.Trl.T("Choose causal"), false, false);

				// Get the list of causals
				var causalsList = DB.GetTransactionCausals();
				if (causalsList.Length == 0)
				{
					return false;
				}

				DbTransactionCausal causalToBeUsed;
				if (causalsList.Length == 1)
				{
					causalToBeUsed = causalsList[0];
				}
				else
				{
					// Else, let the operator to choose a causal
					foreach (var causal in causalsList) {
						choiceGridParams.AddItem(causal.Description, causal);
					}

					// The operator's choice is cast to DbTransactionCausal and added to the
					// transaction before the items are refreshed.
					causalToBeUsed = (DbTransactionCausal)ChoiceGrid(choiceGridParams);
				}

				transaction.AddTransactionCausal(this, causalToBeUsed);
				RefreshTransactionItems(false);
			}
			return true;
		}

		/// <summary>
		/// Checks only foreground closes and only menus generated automatically, listing every menu
		/// that matches the transaction's dietary filter.
		/// </summary>
		private bool CheckAutomaticMenuAllergens(Transaction transaction, bool isForegroundTransaction)
		{
			if (isForegroundTransaction)
			{
				var warningMessage = Translation.Trl.T("WARNING!!!\nThe customer is allergic to menus:\n\n");
				bool allergen = false;
				foreach (var itemMenu in transaction.GetTransactionItems<TransMenu>(true))
				{
					if (itemMenu.GeneratedAutomatically)
					{
						DB.CheckCurrentCategories(typeof(DbMenu), itemMenu.Data.ID, out bool containNotCategoriesaAllergic, out bool containAllergic, transaction.DietaryAttributesToFilter);
						if (containNotCategoriesaAllergic)
						{
							// allergen stays true once any menu matches, and each match adds a
							// Code-Description line to the warning.
							allergen = containNotCategoriesaAllergic;
							warningMessage += $"{itemMenu.Data.Code}-{itemMenu.GetDescription(this)}\n";

						}
					}
				}
				if (allergen)
				{
					// When the shop disables dietary buttons the close is refused after a warning;
					// otherwise the operator may confirm and continue.
					if (DB.Shop.DietaryDisableButtons)
					{
						warningMessage += Translation.Trl.T("\nThe transaction cannot be closed?");
						MsgWarning(warningMessage);
						return false;
					}
					else
					{
						warningMessage += Translation.Trl.T("\nDo you still want to close the transaction ?");

						bool safeToContinue = MsgQuestion(warningMessage);

						// The operator does not want to close the transaction. Abort the transaction closing.
						if (!safeToContinue)
						{
							return false;
						}
					}
				}
			}

			return true;
		}
	}
}
