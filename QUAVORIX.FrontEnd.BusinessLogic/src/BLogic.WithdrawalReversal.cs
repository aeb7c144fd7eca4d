/*
 * Deletes and reverses stored withdrawal and deposit records at the till, checks whether a split
 * transaction may be deleted, and exposes macro state. Each flow looks up a stored record by
 * number within the last 30 days, loads it, and rejects records that are already deleted or
 * reversed, or that belong to another operator when the current one lacks permission. Confirmation
 * boxes eject any card inserted while they are open and ask again. A reversal is built by
 * CreateStornoWithdrawal, which also links the original in memory, so ProcessStornoWithdrawal
 * saves the reversal first and then saves the original again before updating drawer content
 * through SC.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.Utilities;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.Configuration;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.Devices.Printers;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Promotion;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Update.Components;
using System.Dynamic;
using QUAVORIX.Persist.Base;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
	{
		/// <summary>
		/// Finds the split by transaction and split number, loads it, and lets the plugin manager
		/// veto. It then refuses when the customer has balance on card and non-null Info: an
		/// Identification card always blocks, while a Prepayment card blocks only when its
		/// prepayment cash is not zero. For example, a Prepayment customer with balance on card and
		/// 0.00 prepayment cash is allowed. Every other case returns true.
		/// </summary>
		private bool IsAllowedToDeleteSplit(int transNum, int splitNum, TransactionResumeData.DeleteTypes deleteType, bool interactive)
		{
			var daysToSearch = 30;

			var transactionFilePath = DB.FindTransaction(transNum, this.Training, daysToSearch, splitNum, DateTime.MinValue, interactive, DateTime.MinValue);

			if (transactionFilePath == null)
			{
				MsgError(Trl.T("Transaction {0} not found.\nSearch performed on last {1} days", transNum, daysToSearch), !interactive);
				return false;
			}

			var t = DBM.Suspensions.RetrieveTransaction(transactionFilePath, false);

			if (t == null)
			{
				MsgError(Trl.T("Unable to retrieve transaction, please retry"), !interactive);
				return false;
			}

			// A plugin veto only writes a trace; this method shows no message for it.
			if (PM.IsAllowedToDeleteSplit(t, deleteType, interactive) == false)
			{
				Trace.Trc("Transaction split delete aborted by the plugin");
				return false;
			}

			var customer = t.Customer;

			if (customer != null && 
				(customer.CardType == DbCustomer.Types.Prepayment || customer.CardType == DbCustomer.Types.Identification) && 
				customer.Info != null && customer.BalanceOnCard)
			{
				if (customer.CardType == DbCustomer.Types.Identification ||
					(customer.CardType == DbCustomer.Types.Prepayment && customer.GetPrepaymentCash(this) != 0.0m))
				{
					MsgWarning(Trl.T("The 'Delete transaction' operation cannot\nbe performed on a splitted transaction\n containing a customer with balance on card"), !interactive);
					return false;
				}
			}

			return true;
		}
		
		/// <summary>
		/// Marks a withdrawal as deleted by setting DeleteOperatorID and DeleteTimestamp and saving
		/// it, instead of removing the record. It returns null when the record is not found, cannot
		/// be loaded, the operator is refused, or the user cancels. A non-interactive call skips
		/// both the ownership check and the confirmation box.
		/// </summary>
		public DbWithdrawalTransaction DeleteWithdrawal(int withdrawalNum, int deleteOperatorID, DateTime deleteTimeStamp, DateTime withdrawalDate, bool interactive)
		{
			int daysToSearch = 30;

			string fileName = DB.FindWithdrawal(withdrawalNum, daysToSearch, DateTime.MinValue, interactive, withdrawalDate);
			if (fileName == null)
			{
				MsgError(Trl.T("Withdrawal {0} not found.\nSearch performed on last {1} days", withdrawalNum, daysToSearch), !interactive);
				return null;
			}

			DbWithdrawalTransaction wt = DbWithdrawalTransaction.RetrieveWithdrawal(fileName); 
			if (wt == null)
			{
				MsgError(Trl.T("Unable to retrieve transaction, please retry"), !interactive);
				return null;
			}

			if (wt.DeleteOperatorID != null)
			{
				// Tolerate repeated confirmation from a synchronized remote till. 
				// This condition is always a success, so the fragment of code interacting with the remote till can move on.
				if (interactive)
				{
					// Falls back to today's date when the record has no delete timestamp, so the
					// warning always shows a date.
					DateTime deleteTs = wt.DeleteTimestamp.HasValue ? wt.DeleteTimestamp.Value : DateTime.Today;
					DbOperator delOper = DB.GetOperatorByID(wt.DeleteOperatorID.Value);
					// An empty operator stands in when the deleting operator is not found, so the
					// message can still read Code and Description.
					if (delOper == null)
						delOper = new DbOperator();
					MsgWarning(Trl.T("This withdrawal was already deleted\nby {0}-{1} on {2}", delOper.Code, delOper.Description, deleteTs.ToString("g", Trl.LocalFormat)), int.MaxValue);
				}
				return wt;
			}

			if (CurrentOperator != null)
			{
				// The ownership check runs only when interactive and a current operator is set.
				// Without a current operator, deletion goes ahead unchecked.
				if (interactive && wt.OperatorID != CurrentOperator.ID && !CheckPermission(CurrentOperator.ID, "DeleteOtherTransaction"))
				{
					MsgWarning(Trl.T("You are not allowed to delete a withdrawal made by another operator"), int.MaxValue);
					return null;
				}
			}
			if (interactive)
			{
				DbOperator oper = DB.GetOperatorByID(wt.OperatorID);
				if (oper == null)
					oper = new DbOperator();
				string tipo = wt.WithdrawalType == DbWithdrawalTransaction.Types.Withdrawal ? Trl.T("Withdrawal") : Trl.T("Deposit");

				// An operator ID of 0 shows a blank code instead of the operator's code.
				MessageBoxParameters mbp = new MessageBoxParameters(Trl.T("Information\nType: {0}\nNumber: {1}\nDate/time: {2}\nAmount: {3:N}\nOperator: {4} {5}\nDo you want to continue?", tipo, wt.WithdrawalNum, wt.WithdrawalDate, wt.Amount, oper.ID == 0 ? "" : oper.Code.ToString(), oper.Description), MessageBoxParameters.Icons.Question);
				mbp.CloseEventObjectTypes.AddType(typeof(CardInfo));
				object res;
				// A card inserted while the box is open closes it with a CardInfo result. The card
				// is ejected and the box is shown again, so only a real dialog answer ends the
				// loop.
				while (true)
				{
					res = MessageBox.Invoke(mbp);
					if (!(res is CardInfo))
						break;
					EjectCard();
				}
				// Only CloseWithoutAction cancels; any other answer goes on to the deletion.
				if (res is int && (int)res == (int)MessageBoxParameters.DialogResults.CloseWithoutAction)
				{
					return null;
				}
			}
			
			// The delete operator and time come from the caller, not from CurrentOperator or
			// SystemTime.
			wt.DeleteOperatorID = deleteOperatorID;
			wt.DeleteTimestamp = deleteTimeStamp;
			Trace.Trc("Delete withdrawal - Interactive = {0}", false, interactive);
			DB.SaveWithdrawalTransaction(wt);

			SC.AnalizeWithdrawalsUpdateDrawerContent(wt, false);

			return wt;
		}
		
		/// <summary>
		/// Interactive reversal flow. DepositOnly and WithdrawalOnly limit which record type may be
		/// reversed; any other value accepts both types and labels them "Transaction".
		/// </summary>
		public void ProcessStornoWithdrawal(DbWithdrawal.Types whatStorno)
		{
			bool needPassword = false;
			int daysToSearch = 30;

			if (!CheckPermission("DeleteOtherTransaction", true))
			{
				// Se non ha il permesso gli chiedo la pw
				needPassword = true;
			}

			string stornoTranslation = whatStorno == DbWithdrawal.Types.DepositOnly ? Trl.T("Deposit") :
				(whatStorno == DbWithdrawal.Types.WithdrawalOnly ? Trl.T("Withdrawal") : Trl.T("Transaction"));

			if (!RequestWithdrawalDepositNum(Trl.T("Enter number of {0} to reversal", stornoTranslation.ToLower()), whatStorno, needPassword, true, daysToSearch, out int withdrawalNum))
				return;

			string fileName = DB.FindWithdrawal(withdrawalNum, daysToSearch, DateTime.MinValue, true, DateTime.MinValue);
			if (fileName == null)
			{
				MsgError(Trl.T("Transaction {0} not found.\nSearch performed on last {1} days", withdrawalNum, daysToSearch), int.MaxValue);
				return;
			}

			DbWithdrawalTransaction wt = DbWithdrawalTransaction.RetrieveWithdrawal(fileName);
			if (wt == null)
			{
				MsgError(Trl.T("Unable to retrieve transaction, please retry"), int.MaxValue);
				return;
			}

			string tipo = wt.WithdrawalType == DbWithdrawalTransaction.Types.Withdrawal ? Trl.T("Withdrawal") : Trl.T("Deposit");
			// Refuses a type mismatch. For example, a Withdrawal record entered under DepositOnly
			// is refused; with a value other than these two, nothing is refused here.
			if ((wt.WithdrawalType == DbWithdrawalTransaction.Types.Withdrawal && whatStorno == DbWithdrawal.Types.DepositOnly)
				|| (wt.WithdrawalType == DbWithdrawalTransaction.Types.Deposit && whatStorno == DbWithdrawal.Types.WithdrawalOnly))
			{
				MsgError(Trl.T("Cannot revert {0} transactions using 'Revert {1}' function", tipo.ToLower(), stornoTranslation.ToLower()), int.MaxValue);
				return;
			}

			// From here on, the label names the record's real type, so the confirmation shows
			// Withdrawal or Deposit rather than Transaction.
			stornoTranslation = tipo;

			// Any non-null StornoDetails ends the flow, whether the record is a reversal or has
			// already been reversed.
			if (wt.StornoDetails != null)
			{
				if (wt.StornoDetails.StornoType == DbWithdrawalTransactionLink.StornoTypes.StornoChild)
				{
					MsgError(Trl.T("Cannot revert reversal transactions"), int.MaxValue);	//Tento di annullare una transazione che è già uno storno
					return;
				}
				else
				{
					MsgError(Trl.T("This transaction has already been reverted"), int.MaxValue);		//Tento di annullare una transazione che è già stornata
					return;
				}
			}

			if (wt.DeleteOperatorID != null)
			{
				DateTime deleteTs = wt.DeleteTimestamp.HasValue ? wt.DeleteTimestamp.Value : DateTime.Today;
				DbOperator delOper = DB.GetOperatorByID(wt.DeleteOperatorID.Value);
				if (delOper == null)
					delOper = new DbOperator();
				MsgWarning(Trl.T("This transaction was already deleted\nby {0}-{1} on {2}", delOper.Code, delOper.Description, deleteTs.ToString("g", Trl.LocalFormat)), int.MaxValue);
				return;
			}

			// Unlike DeleteWithdrawal, this ownership check does not depend on an interactive
			// flag.
			if (CurrentOperator != null && wt.OperatorID != CurrentOperator.ID && !CheckPermission(CurrentOperator.ID, "DeleteOtherTransaction"))
			{
				MsgWarning(Trl.T("You are not allowed to revert a transaction made by another operator"), int.MaxValue);
				return;
			}

			DbOperator oper = DB.GetOperatorByID(wt.OperatorID);
			if (oper == null)
			{
				oper = new DbOperator();
			}

			MessageBoxParameters mbp = new MessageBoxParameters(Trl.T("Information\nType: {0}\nNumber: {1}\nDate/time: {2}\nAmount: {3:N}\nOperator: {4} {5}\nDo you want to continue?", stornoTranslation, wt.WithdrawalNum, wt.WithdrawalDate, wt.Amount, oper.ID == 0 ? "" : oper.Code.ToString(), oper.Description), MessageBoxParameters.Icons.Question);
			mbp.CloseEventObjectTypes.AddType(typeof(CardInfo));
			object res;
			while (true)
			{
				res = MessageBox.Invoke(mbp);
				if (!(res is CardInfo))
					break;
				EjectCard();
			}
			if (res is int && (int)res == (int)MessageBoxParameters.DialogResults.CloseWithoutAction)
			{
				return;
			}

			//Creazione storno withdrawal
			DbWithdrawalTransaction stornoWithdrawal = CreateStornoWithdrawal(wt);

			if (stornoWithdrawal != null)
			{
				// Checks drawer content using the current transaction's training flag, which is
				// null when there is no current transaction. The finally block repeats the barcode
				// reader command whether the user answers yes or no.
				if (SC.CheckDrawerContentWarning(this.CurrentTransaction?.Training, stornoWithdrawal, out string message))
				{
					try
					{
						CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable, null);
						if (!MsgQuestion(Trl.T("{0}\nDo you want to proceed?", message), int.MaxValue))
							return;
					}
					finally
					{
						CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable, null);
					}
				}

				// A plugin veto stops the flow before anything is saved. The original in memory
				// already carries its reversal link, but that link is not persisted.
				if (!PM.BeforeWithdrawalTransaction(stornoWithdrawal)) return;

				DB.SaveWithdrawalTransaction(stornoWithdrawal);
				
				PM.AfterWithdrawalTransaction(stornoWithdrawal);				
				
				// Saving the original after the reversal persists its parent link, so a later
				// attempt to reverse it is refused by the StornoDetails check.
				DB.SaveWithdrawalTransaction(wt);
				
				var basicTemplate = DB.GetWithdrawalByID(stornoWithdrawal.WithdrawalID);
				// The reversal is printed only when its withdrawal definition exists and has a
				// non-zero template.
				if (basicTemplate != null && basicTemplate.TemplateId != 0)
					PrintWithdrawalTransaction(stornoWithdrawal, basicTemplate);				

				UserDisplay.Withdrawal(stornoWithdrawal);

				SC.AnalizeWithdrawalsUpdateDrawerContent(stornoWithdrawal, false);
			}
		}
		
		/// <summary>
		/// Builds the mirror record of a withdrawal. It gets a new number, SystemTime, the current
		/// till, shop and operator, and negated amounts. For example, an original of Amount 50.00
		/// with one item of Quantity 2 and TotalAmount 50.00 gives Amount -50.00, Quantity -2 and
		/// TotalAmount -50.00, with Value unchanged. OperatorID keeps its default when there is no
		/// current operator. The method also sets the original's StornoDetails but saves nothing.
		/// </summary>
		public DbWithdrawalTransaction CreateStornoWithdrawal(DbWithdrawalTransaction withdrawalTransaction)
		{
			var wt = new DbWithdrawalTransaction
			{
				WithdrawalDate = SystemTime,
				BookkeepingDate = BookkeepingDate
			};
			wt.GetHashCode();

			wt.WithdrawalNum = DB.Counters.GetNextWithdrawalNum();			
			wt.WithdrawalType = withdrawalTransaction.WithdrawalType;
			wt.WithdrawalID = withdrawalTransaction.WithdrawalID;

			if (CurrentOperator != null)
				wt.OperatorID = CurrentOperator.ID;
			wt.TillID = DB.Till.ID;
			wt.ShopID = DB.Shop.ID;
			wt.CommentText = withdrawalTransaction.CommentText;
			wt.Currency = withdrawalTransaction.Currency;
			wt.CurrencyRatio = withdrawalTransaction.CurrencyRatio;
			// The child link stores the original's till and date, and the parent link below stores
			// the reversal's. Each record points to the other by till and date through the same
			// two fields.
			wt.StornoDetails = new DbWithdrawalTransactionLink() { ParentWithdrawalTransTillId = withdrawalTransaction.TillID, ParentWithdrawalTransDate = withdrawalTransaction.WithdrawalDate, StornoType = DbWithdrawalTransactionLink.StornoTypes.StornoChild };

			// Link account
			withdrawalTransaction.StornoDetails = new DbWithdrawalTransactionLink() { StornoType = DbWithdrawalTransactionLink.StornoTypes.StornoParent, ParentWithdrawalTransTillId = wt.TillID, ParentWithdrawalTransDate = wt.WithdrawalDate };

			// Amount
			wt.Amount = -withdrawalTransaction.Amount;

			// Items
			wt.Items = new DbWithdrawalTransItem[withdrawalTransaction.Items != null ? withdrawalTransaction.Items.Length : 0];
			// A null Items array on the original gives an empty item array.
			for (int i = 0; i < wt.Items.Length; ++i)
			{
				DbWithdrawalTransItem src = withdrawalTransaction.Items[i];
				DbWithdrawalTransItem dst = new DbWithdrawalTransItem();
				wt.Items[i] = dst;

				// Linked properties
				dst.CurrencyID = src.CurrencyID;
				dst.SetHashCode();
				dst.CreditCardID = src.CreditCardID;
				dst.Description = src.Description;
				dst.ExecuteSql = src.ExecuteSql;
				dst.PaymentID = src.PaymentID;
				dst.PaymentType = src.PaymentType;

				dst.Quantity = -src.Quantity;
				dst.TotalAmount = -src.TotalAmount;
				dst.Value = src.Value;
				dst.VoucherID = src.VoucherID;
				dst.CurrenciesDetails = new List<DbWithdrawalCurrencies>();
				foreach (var withdCur in src.CurrenciesDetails)
				{
					// Denomination rows keep their ID, WithdrawalTransID, CountID and NewValue;
					// only NewQuantity is negated.
					var wcc = new DbWithdrawalCurrencies
					{
						ID = withdCur.ID,
						WithdrawalTransID = withdCur.WithdrawalTransID,
						CountID = withdCur.CountID,
						NewValue = withdCur.NewValue,
						NewQuantity = -withdCur.NewQuantity,
					};
					dst.CurrenciesDetails.Add(wcc);
				}
			}

			return wt;
		}

		#region Macro

		/// <summary>
		/// Reads and writes the MacroManager's abort flag directly, so setting it here affects the
		/// running macro manager.
		/// </summary>
		public bool AbortMacro
		{
			get
			{
				return this.Services.MacroManager.AbortMacro;
			}
			set
			{
				this.Services.MacroManager.AbortMacro = value;
			}
		}
		public MacroState CurrentMacroState
		{
			get
			{
				return macroState;
			}
		}
		/// <summary>
		/// True for any macro state other than NotRunning.
		/// </summary>
		public bool MacroRunning { get { return CurrentMacroState != MacroState.NotRunning; } }
		public int CurrentMacroVirtualID { get { return currentMacroVirtualID; } }
		#endregion Macro
	}
}
