/*
 * Coordinates card payments for the till. It chooses a card issuer by hand or from terminal data,
 * drives terminal authorizations, commits, rollbacks and voids through BL.CoordinEvent, and
 * adjusts payments for tips and cashback that the terminal reports. Authorizations that run in the
 * background park their transaction in a shared list, which is saved to an XML file in the local
 * database directory and reloaded once by EFTLogin. ProcessBackgroundAuthorization takes the
 * terminal's later result, then finishes or suspends the matching transaction and starts the next
 * queued authorization for the same terminal. GetBackgroundAuthorization and
 * ResumeBackgroundTransaction let the operator bring a parked transaction back to the foreground.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;

using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.CommonLogic;

using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Payments;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events;
using QUAVORIX.FrontEnd.BusinessLogic.Functions;

using QUAVORIX.FrontEnd.BusinessLogic.Result;

using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Results;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	/// <summary>
	/// Holds the background authorization list and the file that stores it, and keeps no other
	/// state of its own. Every other operation works through the BLogic instance given to the
	/// constructor: database, plugins, dialogs and terminal events.
	/// </summary>
	public class CreditCardManager
	{
		/// <summary>
		/// Shared business logic object. It is used for database access, plugin hooks (BL.PM), UI
		/// dialogs and every terminal event raised through CoordinEvent.
		/// </summary>
		private readonly BLogic BL;

		public CreditCardManager(BLogic bl) 
        {
			BL = bl;
		}

        /// <summary>
        /// Path of the persisted background list. It is null until the first EFTLogin sets it, and
        /// SerializeBackgroundTransactions writes to or deletes whatever path is stored here, so
        /// EFTLogin has to run before any background authorization is added or removed.
        /// </summary>
        private string backgroundAuthorizationsFileName;

        /// <summary>
        /// Transactions whose card authorization runs or waits outside the foreground sale, each
        /// with a status and terminal index. Status moves from Enqueued to InProgress when a queued
        /// entry is started, and to Suspended when a result or an error arrives. Most public
        /// members lock on this list. ProcessQueuedBackgroundAuthorizations and
        /// ManageAuthorizationError touch it without locking, but they are only called from code
        /// that already holds the lock.
        /// </summary>
        private readonly List<BackgroundTransaction> backgroundAuthorizations = new List<BackgroundTransaction>();
        /// <summary>
        /// Timeout value passed to every info and error message shown for background
        /// authorizations, so all of them close the same way.
        /// </summary>
        private int _backgroundAuthMsgTimeout = 7;

        /// <summary>
        /// Restores the persisted background list on the first call only, because the file name is
        /// assigned just once. It then raises the terminal login event on every call.
        /// </summary>
        public void EFTLogin(DbOperator currentOperator)
        {
            if (this.backgroundAuthorizationsFileName == null)
            {
                // The file name is simply appended to LocalDbDirectory, so that directory string
                // must already end with a path separator.
                this.backgroundAuthorizationsFileName = BL.DBM.LocalDbDirectory + "BackgroundEftAuthorizations.xml";
                // A null result, for example when no file exists yet, skips the restore and leaves
                // the list empty.
                MemoBackgroundTransactions memoBackgroundTransactions = Serializator.DeserializeFile<MemoBackgroundTransactions>(this.backgroundAuthorizationsFileName);
                if (memoBackgroundTransactions != null)
                {
                    foreach (BackgroundTransaction backgroundTransaction in memoBackgroundTransactions.List)
                    {
                        // Each transaction has to be rebuilt against the current business logic
                        // before its payments can be read or changed.
                        backgroundTransaction.Transaction.AfterDeserialization(BL, false);
                        // Card payments that never received an authorization are dropped. After a
                        // restart no terminal result can arrive for them anymore, and keeping them
                        // would leave the sale marked as paid.
                        foreach (TransPayment item in backgroundTransaction.Transaction.GetPayments(BL))
                        {
                            if (item.IsCreditCard && item.CreditCardAuthorization == null)
                            {
                                backgroundTransaction.Transaction.DeleteItem(BL, item, true);
                            }
                        }
                        // Every restored entry becomes Suspended, whatever status it was saved
                        // with. It can then only be brought back by hand through
                        // GetBackgroundAuthorization and no longer counts as pending.
                        backgroundTransaction.AuthorizationStatus = BackgroundAuthorizationStatus.Suspended;
                        this.backgroundAuthorizations.Add(backgroundTransaction);
                    }
                }
            }
            // The event gets the operator's code when an operator is known, and the constant 1
            // otherwise.
            if (currentOperator != null)
            {
                this.BL.CoordinEvent(BLogic.BLogicEvents.EftTerminalLogin, currentOperator.Code);
            }
            else
            {
                this.BL.CoordinEvent(BLogic.BLogicEvents.EftTerminalLogin, 1);
            }
        }

        /// <summary>
        /// Starts the first Enqueued entry for the given terminal. It returns true when there is
        /// nothing to start or the start did not fail, and false after a failure. The caller loops
        /// while this returns false. Every failure moves the entry out of Enqueued, so each
        /// iteration moves on to the next queued entry and the loop ends once one starts or none
        /// remain.
        /// </summary>
        private bool ProcessQueuedBackgroundAuthorizations(int terminalIndex)
        {
            try
            {
                if (!backgroundAuthorizations.Any())
                {
                    return true;
                }
                // Only entries queued for the same terminal qualify. Entries on other terminals
                // wait until a result arrives from their own terminal.
                var bt = backgroundAuthorizations.FirstOrDefault(i => i.AuthorizationStatus == BackgroundAuthorizationStatus.Enqueued && i.TerminalIndex == terminalIndex);
                if (bt == null)
                {
                    return true;
                }
                // The entry is marked InProgress before the authorization is sent, so
                // IsBackgroundAuthorizationPending already reports its table as busy while the
                // terminal works.
                bt.AuthorizationStatus = BackgroundAuthorizationStatus.InProgress;
                Trace.Trc("Process queued background transaction {0}", bt.Transaction.TransNum);
                string errorMessage;
                // Background mode is allowed, so a background result from the terminal suspends
                // the transaction again and adds nothing new, because AddBackgroundAuthorization
                // ignores a transaction already in the list. The lock held by the caller is taken
                // again on the same thread, which C# lock permits.
                var result = AuthorizeCreditCardPayments(bt.Transaction, null, true, out errorMessage, bt.TerminalIndex);
                // Only error and NotOk count as failure here. terminalBusy, Ok and the background
                // results all return true and end the caller's loop.
                if (result == CreditCardAuthorization.AuthorizationResult.error || result == CreditCardAuthorization.AuthorizationResult.NotOk)
                {
                    // The status is set to Suspended before ManageAuthorizationError runs. An
                    // entry without a table therefore stays in the list and can be resumed by
                    // hand, while an entry with a table is removed there.
                    bt.AuthorizationStatus = BackgroundAuthorizationStatus.Suspended;
                    ManageAuthorizationError(bt, bt.TerminalIndex);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // The exception is traced and then rethrown unchanged, so the caller's lock is
                // released by the unwinding and the list is not saved in that call.
                Trace.Trc("ProcessPendingBackgroundAuthorizations fails {0}", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// forced is passed on unchanged as the event argument; how the terminal handles it is left
        /// to the event handler.
        /// </summary>
        public void EFTLogout(bool forced = false)
        {
            BL.CoordinEvent(BLogic.BLogicEvents.EftTerminalLogout, forced);
        }

        public void EFTEndOfDay()
        {
            BL.CoordinEvent(BLogic.BLogicEvents.EftTerminalEndOfDay, null);
        }
      
        public void EFTTerminalInit()
        {
            BL.CoordinEvent(BLogic.BLogicEvents.EftTerminalInit, null);
        }

        /// <summary>
        /// Tip entry runs through the generic function dispatcher with the TipAmount function. The
        /// transaction is passed by ref, so the function may replace the caller's transaction
        /// object.
        /// </summary>
        public void TipOnCreditCard(ref Transaction transaction, int tipArticleID)
        {
            FunctionsManager.Execute(BL, ref transaction, QUAVORIX.FrontEnd.BusinessLogic.Functions.FunctionIDs.TipAmount, tipArticleID);
        }

        /// <summary>
		///	Manual credit card authorization, using a terminal or any other device.
		/// </summary>
        public IResult<CreditCardAuthorization> ChooseIssuer(decimal amount, bool forceShow, PaymentInputContext inputContext)
		{
			// The barcode reader is disabled while the issuer is chosen, so scans cannot reach the
			// sale during the dialog. The finally block turns it back on after a normal return and
			// after an exception.
			BL.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeReaderCommand.Disable);

			try
			{
                // Stays null unless the plugin supplies an authorization through the event object;
                // the local variable itself is never read back afterwards.
                CreditCardAuthorization authorization = null; // the plugin can submit a manual authorization here

                // Plugins can take over issuer selection. When they report AuthorizationProcessed,
                // their ManualAuthorization is returned as a success without showing any dialog.
                var evt = BL.PM.BeforeChooseCreditCardIssuer(amount, forceShow, authorization, inputContext);

                if (!evt.AuthorizationProcessed)
                {
                    return InteractiveManualAuthorize(amount, forceShow, inputContext);
                }

                // The plugin's authorization is wrapped as a success even when ManualAuthorization
                // is null, so a caller reading ResultObject may receive null here.
                return new SuccessResult<CreditCardAuthorization>(evt.ManualAuthorization);
            }
			finally
			{
				BL.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeReaderCommand.Enable);
			}
		}

        /// <summary>
        /// Builds a manual authorization from an issuer the operator chose, or from the issuer code
        /// in the input context. A single configured card is taken without asking unless forceShow
        /// is set. When no issuer can be found, the result is an error asking for a CreditCardCode
        /// lookup input, so a caller that is not interactive can supply it.
        /// </summary>
        protected IResult<CreditCardAuthorization> InteractiveManualAuthorize(decimal amount, bool forceShow, PaymentInputContext inputContext)
        {
            // manual authorization
            CreditCardAuthorization authorization = null;

            string chooseMessage;
            // decimal.MinValue marks an unknown amount. In that case the prompt omits the amount;
            // otherwise, for example, 12.5 is formatted with N into the message.
            if (amount == decimal.MinValue)
            {
                chooseMessage = Trl.T("Choose card issuer");
            }
            else
            {
                chooseMessage = Trl.T("Choose issuer\nfor amount {0:N}", amount);
            }

            // The last argument makes the grid abortable only while a macro is running and may be
            // interrupted.
            ChoiceGridParameters choiceParameters = new ChoiceGridParameters(chooseMessage, true, BL.CurrentMacroState == BLogic.MacroState.RunningAndCanBeInterrupted);

            // GetCreditCards(true) returns the cards offered for manual issuer selection.
            // AssignCreditCardIssuer calls the same method with false.
            DbCreditCard[] creditCardsForManualIssuerSelection = BL.DB.GetCreditCards(true);
            DbCreditCard creditCard = null;
            // With no card defined at all, the method fails at once, before any dialog or fallback
            // lookup runs.
            if (creditCardsForManualIssuerSelection.Length == 0)
            {
                return new ErrorResult<CreditCardAuthorization>(Trl.T("It is not possible to authorize a credit card payment\nwhen no credit card is defined!"), true);
            }

            // For example, one configured card with forceShow false is used directly. The NotOk
            // path in AuthorizeCreditCardPayments passes forceShow true so that the operator still
            // confirms the issuer.
            if (creditCardsForManualIssuerSelection.Length == 1 && !forceShow)
            {
                creditCard = creditCardsForManualIssuerSelection[0];
            }
            else
            {
                foreach (var card in creditCardsForManualIssuerSelection)
                {
                    choiceParameters.AddItem(card.Description, card);
                }
                // Each grid item carries its DbCreditCard as the value, so a card object coming
                // back means a selection was made.
                var selectedCard = BL.ChoiceGrid(choiceParameters);
                // The exact type check means any other return value, such as a cancel code or
                // null, is treated as no selection.
                if (selectedCard != null && selectedCard.GetType() == typeof(DbCreditCard))
                {
                    creditCard = (DbCreditCard)selectedCard;
                }
                else
                {
                    // A return value of -1 also sets AbortMacro, so a running macro stops instead
                    // of going on without an issuer.
                    if (SafeConvert.ToInt32(selectedCard) == -1)
                    {
                        BL.AbortMacro = true;
                    }
                }
            }

            // When the dialog produced no card, or was cancelled, the issuer code from the input
            // context is tried before giving up.
            if (creditCard == null)
            {
                // The lookup only searches the cards offered for manual selection. An unknown code
                // leaves creditCard null, and the method falls through to the missing-input error.
                if (inputContext?.CreditCardCode != null)
                {
                    creditCard = creditCardsForManualIssuerSelection
                        .FirstOrDefault(i => i.Code == inputContext.CreditCardCode);
                }
            }
            // The authorization copies the issuer data so that receipts and totals can show the
            // card type without a terminal.
            if (creditCard != null)
            {
                Trace.Trc("Manual Authorization, Credit card chosen: {0} - {1}", creditCard.Code, creditCard.Description);

                authorization = new CreditCardAuthorization();
                authorization.Amount = amount;
                authorization.CreditCardID = creditCard.ID;
                authorization.CreditCardCode = creditCard.Code;
                authorization.CreditCardDescription = creditCard.Description;
                authorization.IsDebitCard = creditCard.IsDebitCard;
                // TerminalIndex -1 marks the authorization as not tied to a terminal.
                // CommitCreditCardPayments, RollbackCreditCardPayments and the pre-commit loop in
                // AuthorizeCreditCardPayments all skip it.
                authorization.TerminalIndex = -1;
                authorization.Type = CreditCardAuthorization.AuthorizationType.AuthReq;
                // The manual-authorization completion step may fill in more data from the input
                // context. Its result status is then carried over onto the authorization object.
                var evtManual = BL.MC.CompleteManualAuthorizationData(BL, authorization, inputContext);
                return evtManual.CopyAs(authorization);
            }

            // No issuer could be found: the error includes a lookup request for the CreditCardCode
            // field, labelled with the same prompt text.
            return new ErrorResult<CreditCardAuthorization>(MessageTypes.Error)
                .WithMissingInput(
                    new MissingInput<CreditCardAuthorization>(chooseMessage)
                    {
                        InputField = "CreditCardCode",
                        InputType = MissingInputTypes.Lookup
                    }
                );
        }

        /// <summary>
        /// Reads the last nDigits of a card number, starting from any number in the input context.
        /// It asks again while input is interactive, too short and not aborted, and returns null
        /// when enough digits are never given.
        /// </summary>
        public IResult<string> EnterLastDigits(string message, int nDigits, PaymentInputContext inputContext = null)
        {
            // MaxLength equals nDigits, and the value from the input context is used for the first
            // prompt.
            InputParametersBase<string> cardNumberInputData = new InputParametersBase<string>()
            {
                Message = message,
                MaxLength = nDigits,
                Value = inputContext?.CardNumber
            };
            InputResult<string> result   = null;
            bool                haveInput = false;

            // Each round offers the previous entry again as the default value, so the operator can
            // complete a short entry instead of starting over.
            do
            {
                result = BL.Services.InputManager.ReadNumericString(cardNumberInputData);
                cardNumberInputData.DefaultValue = result.ResultValue;
                // The null-conditional makes a null input compare as false, so null counts as too
                // short.
                haveInput = result.ResultValue?.Length >= nDigits;
            }
            while (result.IsInteractive && !haveInput && !result.Aborted);

            // A reply long enough but marked aborted still gives null.
            if (haveInput && !result.Aborted)
            {
                // Only the last nDigits characters are kept. For example, "123456" with nDigits 4
                // gives Substring(2, 4), which is "3456"; exactly nDigits characters give the
                // whole string.
                return result.CopyAs(result.ResultValue?.Substring(result.ResultValue.Length - nDigits, nDigits));
            }

            // A reply that is too short and not interactive, or an aborted one, yields a null
            // value while keeping the status of the input result.
            return result.CopyAs((string)null);
        }

        /// <summary>
        /// Fills the issuer fields of a terminal authorization. It matches the local cards by card
        /// identifier and number, then tries to create the card on the central database when
        /// online, and finally falls back to the last local card. When none of these gives a card,
        /// the authorization is left unchanged.
        /// </summary>
        public void AssignCreditCardIssuer(CreditCardAuthorization authorization)
		{
			// Only the local card list is searched here, so a card that exists only centrally is
			// found through CreateCreditCard below.
			DbCreditCard[] cards = BL.DB.GetCreditCards(false);	// At the moment in local DB

			DbCreditCard issuer = null;

            Trace.Trc("Assign Credit Card issuer for authorization:\nCard identifier : {0}\nCard number     : {1}\nCard type       : {2}\n", authorization.CardIdentifier, DbCreditCard.MaskCardNumber(authorization.CardNumber), authorization.CardType);

            // The first matching card wins, so the order of the local list decides between several
            // matching entries.
            foreach (DbCreditCard card in cards)
			{
                if (card.IsSameCard(authorization.CardIdentifier, authorization.CardNumber))
				{
                    issuer = card;
                    break;
                }
			}
			
			// The central database is only contacted while online. Offline, an unknown card goes
			// straight to the fallback below.
			if (issuer == null && BL.DBM.Online)
			{
                Trace.Trc("Check or create the creditcard on central DB.");
                issuer = BL.DB.CreateCreditCard(authorization.CardIdentifier, authorization.CardNumber);
            }

            if (issuer == null)
            {
                Trace.Trc("Credit card not found, get the last credit card type from local DB.");
                if (cards.Length > 0)
                {
                    // The fallback takes the last card of the local list. For an unknown card this
                    // only supplies some issuer fields; it is not a real match.
                    issuer = cards[cards.Length - 1];
                }
            }

            // With an empty local list and nothing created centrally, the authorization keeps
            // whatever issuer fields it already had.
            if (issuer != null)
            {
                authorization.CreditCardID = issuer.ID;
                authorization.CreditCardCode = issuer.Code;
                authorization.CreditCardDescription = issuer.Description;
                authorization.IsDebitCard = issuer.IsDebitCard;
            }
        }

        /// <summary>
        /// Offers cashback on each card payment that is not yet authorized, allows overtendering
        /// and is positive. A confirmed amount is added to the payment total and also recorded as
        /// its cashback.
        /// </summary>
        public void AddCreditCardCashback(Transaction transaction)
        {
	        foreach (TransPayment payment in transaction.GetPayments(BL))
	        {
		        // Payments that are already authorized are skipped, because their terminal amount
		        // can no longer change.
		        if (payment.IsCreditCard &&
		            payment.CreditCardAuthorization == null &&
		            payment.Data.OvertenderingAllowed &&
		            payment.Amount > 0)
		        {
			        if (BL.MsgQuestion(Trl.T("Do you want to perform a cashback on credit card\nauthorization (amount {0:N})?", payment.Amount)))
			        {
				        decimal amount;
                        // When the amount input is cancelled, the payment stays as it was, even
                        // after the question was confirmed.
                        if (BL.AmountInput(Trl.T("Enter cashback amount"), out amount))
                        {
                            // For example, a payment of 40 with cashback 20 becomes 60 with
                            // CashbackAmount 20. AuthorizeCreditCardPayments later sends both
                            // values to the terminal.
                            payment.Amount += amount;
                            payment.CashbackAmount = amount;
                        }
			        }			
		        }
	        }
		}

        /// <summary>
        /// Aborts the currently executing electronic payment.
        /// </summary>
        /// <returns>Whether the payment could be aborted.</returns>
        public bool AbortCreditCardPayments()
        {
            // The event's return value is converted to bool; a null return converts to false.
            return Convert.ToBoolean(BL.CoordinEvent(BLogic.BLogicEvents.AbortEFTAuthorization));
        }

        /// <summary>
        /// Authorize credit card payments
        /// </summary>
        /// <param name="transaction">transaction for which the payment will be authorized</param>
        /// <param name="originalPayments">original payment (null if new payment or new cashback)</param>
        /// <param name="errorMessage">definition of error message from eft terminal oe cancelation message</param>
        /// <returns>
        /// Success of the authorizations of all payments.
        /// False if any of the authorizations were aborted or failed.
        /// </returns>
        [Obsolete("Use the other overloaded version instead")]
        public bool AuthorizeCreditCardPayments(Transaction transaction, TransPayment[] originalPayments, out string errorMessage)
        {
            // Maps the detailed result to a bool, with background mode and forced authorization
            // both off. Only Ok yields true, so terminalBusy and the other non-Ok results all
            // count as failure here.
            return (AuthorizeCreditCardPayments(transaction, originalPayments, false, out errorMessage, false) == CreditCardAuthorization.AuthorizationResult.Ok);
        }

        /// <summary>
        /// Authorize credit card payments
        /// </summary>
        /// <param name="transaction">transaction for which the payment will be authorized</param>
        /// <param name="originalPayments">original payment (null if new payment or new cashback)</param>
        /// <param name="errorMessage">definition of error message from eft terminal oe cancelation message</param>
        /// <returns></returns>
        public virtual CreditCardAuthorization.AuthorizationResult AuthorizeCreditCardPayments(Transaction transaction, TransPayment[] originalPayments, bool allowBackground, out string errorMessage, int terminalIndex = -1)
        {   
            // Same as the full overload with forcedAuthorization false.
            // ProcessQueuedBackgroundAuthorizations calls this overload.
            return AuthorizeCreditCardPayments(transaction, originalPayments, allowBackground, out errorMessage, false, terminalIndex);
        }

        /// <summary>
        /// Authorizes every card payment of the transaction that has no authorization yet, one
        /// after another. It uses the terminal when terminals exist and manual issuer choice
        /// otherwise. The first payment that ends without an authorization stops the loop and,
        /// outside refunds, is deleted. A background result suspends the transaction and returns at
        /// once, leaving later payments untouched. Ok is returned only when every payment was
        /// authorized and PostAuthorizationProcedures found no amount change.
        /// </summary>
        public CreditCardAuthorization.AuthorizationResult AuthorizeCreditCardPayments(Transaction transaction, TransPayment[] originalPayments, bool allowBackground, out string errorMessage, bool forcedAuthorization, int terminalIndex = -1)
        {
            // The payment that stopped the loop. When set, it triggers the cleanup at the end of
            // the method and the error result.
            TransPayment errorPayment = null;
            // Copy of the last authorization as it was before the terminal changed it. It is kept
            // for the retry and cash-refund dialog.
            CreditCardAuthorization originalAuthorization = null;

            // Starts as error and only changes when a terminal is used. It decides between the
            // terminalBusy and error results when a payment fails.
            CreditCardAuthorization.AuthorizationResult result = CreditCardAuthorization.AuthorizationResult.error;
            errorMessage = null;

            List<TransPayment> payments = new List<TransPayment>();
            // One pass over the payments both collects the card payments and checks whether any
            // payment requires immediate authorization.
            foreach (var item in transaction.GetPayments(BL))
            {
                // A single payment type that requires immediate authorization disables background
                // mode for the whole transaction, including for the other payments.
                if (item.Data.AuthorizationImmediate)
                {
                    allowBackground = false;
                }
                if (item.IsCreditCard)
                {
                    // Inserting at index 0 reverses the order, so card payments are authorized
                    // from the last entered to the first.
                    payments.Insert(0, item);
                }
            }
            Trace.Trc("AuthorizeCreditCardPayments - Transaction payments {0}", payments.Count);

            // Combined with AND over every Ok result. A single amount change reported by
            // PostAuthorizationProcedures turns the final result into error, even though every
            // payment was authorized.
            bool success = true;
            for (int i = 0; i < payments.Count; i++)
            {
                var payment = payments[i];

                // Payments that already carry an authorization are skipped, so calling again after
                // a partial failure only handles the remaining ones.
                if( payment.CreditCardAuthorization == null)
                {
                    // We remove pending authorization in order to kick-off the previous transaction from the EFT client
                    for (int j = 0; j < i; j++)
                    {
                        var auth = payments[j].CreditCardAuthorization;
                        // Earlier terminal authorizations in this call that are still open are
                        // committed before a new one starts, so the terminal client is no longer
                        // held by the previous authorization. Manual ones, with TerminalIndex -1,
                        // are skipped.
                        if (auth != null && auth.TerminalIndex >= 0 && !auth.Committed && !auth.RolledBack)
                        {
                            BL.CoordinEvent(BLogic.BLogicEvents.CommitEFTAuthorization, auth);
                            if (BL.DB.Till.DumpTransaction)
                            {
                                BL.DumpTransaction(transaction);
                                Trace.TrcFull("AuthorizeCreditCardPayments method => Dump transaction after CommitEFTAuthorization event.");
                            }
                        }
                    }

                    // An empty or null terminal list means no terminal is configured, and the
                    // payment is authorized by manual issuer choice.
                    string[] terminals = (string[])BL.CoordinEvent(BLogic.BLogicEvents.GetEFTTerminals, null);

                    CreditCardAuthorization authorization;
                    if (terminals == null || terminals.Length == 0)
                    {
                        // The manual result goes onto the payment directly, even when it is null.
                        // A null result then stops the loop below as a failed payment.
                        authorization = ChooseIssuer(payment.Amount, false, transaction.InputContext?.Payment).ResultObject;
                        payment.CreditCardAuthorization = authorization;
                    }
                    else
                    {
                        // If we have several pos terminal, create fake card authorization
                        // in order to let the plugin choose the terminal index and note authorization just for UI designer.

                        authorization = new CreditCardAuthorization();
                        // The authorization created just above lets the plugin see the payment and
                        // change the list of terminals by ref before a terminal is chosen.
                        BL.PM.BeforeChooseCreditCardTerminal(payment, authorization, ref terminals);

                        // A terminal must be chosen only when several exist and the caller gave
                        // none. With one terminal and no index given, TerminalIndex keeps the
                        // default of a new CreditCardAuthorization.
                        if (terminals.Length > 1 && terminalIndex == -1)
                        {
                            // A plugin can pick the terminal. When it does, terminalIndex is also
                            // set for the rest of this call, so later payments reuse it without
                            // asking again.
                            if (BL.PM.BeforeChoosingCreditCard(transaction, terminals, out terminalIndex))
                            {
                                authorization.TerminalIndex = terminalIndex;
                            }
                            else
                            {
                                // Each terminal name is listed with its position as the value, so
                                // the grid returns the zero-based terminal index, which is
                                // converted with Convert.ToInt32.
                                var terminalSelect = new ChoiceGridParameters(Trl.T("Choose terminal"), false, false);
                                for (int i2 = 0; i2 < terminals.Length; i2++)
                                {
                                    terminalSelect.AddItem(terminals[i2], i2);
                                }
                                authorization.TerminalIndex = Convert.ToInt32(BL.ChoiceGrid(terminalSelect));
                            }
                        }
                        else if (terminalIndex > -1)
                        {
                            // A terminal index given by the caller, or chosen by the plugin for an
                            // earlier payment, is used without asking.
                            authorization.TerminalIndex = terminalIndex;
                        }

                        // Document numbers are assigned before the request, so the terminal
                        // receives a real transaction number and not zero.
                        if (transaction.TransNum == 0)
                        {
                            transaction.SetDocumentNumbers(BL, BL.DB.Counters);
                        }

                        authorization.Type = CreditCardAuthorization.AuthorizationType.AuthReq;
                        authorization.Amount = payment.Amount;
                        authorization.CashBackAmount = payment.CashbackAmount;
                        authorization.TransNum = transaction.TransNum;
                        Trace.Trc("AuthorizeCreditCardPayments - Set TransPaymentID before {0}", authorization.TransPaymentID);
                        // Only the last payment in the reversed list gets the payment ID.
                        // ProcessBackgroundAuthorization looks up the background entry by this ID,
                        // so for other payments it stays at its default.
                        if (allowBackground && i == payments.Count - 1)
                        {
                            authorization.TransPaymentID = payment.ID;
                        }
                        Trace.Trc("AuthorizeCreditCardPayments - Set TransPaymentID after {0}", authorization.TransPaymentID);

                        // For a refund or a cashback change, the card data and references of the
                        // original payment with the same ItemID are copied. The terminal can then
                        // refer to the original authorization.
                        if (originalPayments != null)
                        {
                            foreach (var item in originalPayments)
                            {
                                if (item.ItemID == payment.ItemID)
                                {
                                    authorization.CardNumber = item.CreditCardAuthorization.CardNumber;
                                    authorization.AuthorizationNumber = item.CreditCardAuthorization.AuthorizationNumber;
                                    authorization.AuthorizationDateTime = item.CreditCardAuthorization.AuthorizationDateTime;
                                    authorization.TerminalCode = item.CreditCardAuthorization.TerminalCode;
                                    authorization.ReferenceNumber = item.CreditCardAuthorization.ReferenceNumber;
                                    // Custom fields of the original authorization are copied by
                                    // name through the indexer, so the refund request also carries
                                    // them.
                                    if (item.CreditCardAuthorization.CustomFieldNames.Count > 0)
                                    {
                                        foreach (string name in item.CreditCardAuthorization.CustomFieldNames)
                                        {
                                            authorization[name] = item.CreditCardAuthorization[name];
                                        }
                                    }

                                }
                            }
                        }

                        // The copy keeps the request as it was sent, before the event can change
                        // the authorization. AskOptionWhenCreditCardAuthorizationFailed resends
                        // this copy.
                        originalAuthorization = authorization.GetACopy();
                        // The terminal plugin returns its result as an object, cast here to
                        // AuthorizationResult. It may update the authorization in place with card
                        // data, amounts, tip and cashback.
                        result = (CreditCardAuthorization.AuthorizationResult)BL.CoordinEvent(BLogic.BLogicEvents.EFTAuthorization, authorization, payment);

                        switch (result)
                        {
                            case CreditCardAuthorization.AuthorizationResult.Ok:
                                // PostAuthorizationProcedures attaches the authorization and
                                // applies tip and cashback. It returns false when the terminal
                                // changed the amount.
                                success &= PostAuthorizationProcedures(transaction, payment, authorization);
                                if (BL.DB.Till.DumpTransaction)
                                {
                                    BL.DumpCurrentTransaction();
                                    Trace.TrcFull("AuthorizeCreditCardPayments method => Dump transaction after EFTAuthorization event has been successful.");
                                }
                                break;

                            case CreditCardAuthorization.AuthorizationResult.error:
                                // The terminal's error text is passed back to the caller before
                                // the authorization is dropped.
                                errorMessage = authorization.ErrorMessage;
                                authorization = null;   // we remove it, so we can print the payment without CC 
                                break;

                            case CreditCardAuthorization.AuthorizationResult.terminalBusy:
                                // With a busy terminal the authorization is dropped; the check
                                // after the loop uses this result to show the busy message.
                                authorization = null;
                                break;

                            case CreditCardAuthorization.AuthorizationResult.NotOk:
                                // A refusal falls back to manual issuer choice, with the dialog
                                // always shown. A manual result sets OpenDrawer; cancelling it
                                // leaves the payment unauthorized and stops the loop.
                                authorization = ChooseIssuer(payment.Amount, true, transaction.InputContext?.Payment).ResultObject;
                                if (authorization == null)
                                {
                                    break;
                                }
                                authorization.OpenDrawer = true;
                                payment.CreditCardAuthorization = authorization;
                                break;

                            // Both background results suspend the transaction at once. InProgress
                            // means the terminal is already working on it, while Enqueued waits
                            // until the current authorization on that terminal finishes.
                            case CreditCardAuthorization.AuthorizationResult.BackgroundAuthorization:
                            case CreditCardAuthorization.AuthorizationResult.QueueBackgroundAuthorization:

                                // Only transactions on a table are suspended as a table, and the
                                // suspended-tables view is refreshed afterwards. Transactions
                                // without a table remain only in the background list.
                                Trace.Trc("Adding background payment with ID={0}, ItemID={1}", payment.ID, payment.ItemID);
                                // Suspend the transaction with its items and payments
                                if (transaction.Table != null)
                                {
                                    this.BL.DBM.Suspensions.SuspendTable(transaction, false, true);
                                    this.BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, false);
                                }
                                // authorization is never null in this branch, so the terminal
                                // index recorded is the one chosen for this payment.
                                if (result == CreditCardAuthorization.AuthorizationResult.BackgroundAuthorization)
                                {
                                    AddBackgroundAuthorization(transaction, BackgroundAuthorizationStatus.InProgress, authorization?.TerminalIndex ?? -1);
                                }
                                else if (result == CreditCardAuthorization.AuthorizationResult.QueueBackgroundAuthorization)
                                {
                                    AddBackgroundAuthorization(transaction, BackgroundAuthorizationStatus.Enqueued, authorization?.TerminalIndex ?? -1);
                                }
                                // The method returns at once, leaving any later card payments
                                // without an authorization and skipping the cleanup below.
                                return result;
								
                            // Any other result is treated like error, except that no error text is
                            // passed back.
                            default:
                                authorization = null;
                                break;
                        }
                    }

                    // Forced authorization of a refund, that is a negative amount, lets the
                    // operator retry or refund in cash. When that dialog returns true the loop
                    // moves on to the next payment instead of failing.
                    if (forcedAuthorization && authorization == null && payment.Amount < 0)
                    {
                        if (AskOptionWhenCreditCardAuthorizationFailed(transaction, payment, originalAuthorization))
                        {
                            continue;
                        }
                        // The refund could not be settled, and this payment becomes the failure
                        // that ends the loop.
                        errorPayment = payment;
                        break;
                    }
                    else if (authorization == null)
                    {
       
                        // An authorization that is still null after the switch marks this payment
                        // as failed. Earlier payments keep the authorizations they already
                        // received.
                        errorPayment = payment;
                        break;
                    }
                }
            }
            if (errorPayment != null)
            {
                // Without original payments the failed payment is deleted. In a refund or cashback
                // change the original payment is kept as it is.
                if (originalPayments == null) // in a cashback, we don't remove the original payment
                {
                    // A failed payment with cashback also takes away the cashback entries. Every
                    // payment of the cashback payment type with a negative amount is deleted.
                    if (errorPayment.CashbackAmount != 0)
                    {
                        foreach (TransPayment payment in transaction.GetPayments(BL))
                        {
                            if (payment.Data.ID == BL.DB.SystemParameters.CashbackPaymentID && payment.Amount < 0)
                            {
                                transaction.DeleteItem(BL, payment, true);
                            }
                        }
                    }
             
                    // The deletion and the display refresh happen before the busy message, so the
                    // screen already shows the payment removed.
                    transaction.DeleteItem(BL, errorPayment, true);
                    BL.RefreshTransactionItems(false);
                }

                // Only a busy terminal gets its own message and result. Every other failure
                // returns error, and the caller reads errorMessage when it has text.
                if (result == CreditCardAuthorization.AuthorizationResult.terminalBusy)
                {
                    BL.MsgError(Trl.T("It is not possible to pay with credit card now because the teminal is busy\nexecuting an authorization for another customer."));
                    return CreditCardAuthorization.AuthorizationResult.terminalBusy;
                }
                return CreditCardAuthorization.AuthorizationResult.error;
            }

            // With no failed payment, success still decides between Ok and error, depending on
            // whether any amount was changed by the terminal.
            return (success ? CreditCardAuthorization.AuthorizationResult.Ok : CreditCardAuthorization.AuthorizationResult.error);
        }

        /// <summary>
        /// Applies a successful authorization to its payment: it assigns the issuer, attaches the
        /// authorization, adds a tip article, adjusts cashback and aligns the amount. It returns
        /// false only when the final amount differs from the payment, and each change is reported
        /// to the operator.
        /// </summary>
        private bool PostAuthorizationProcedures(Transaction transaction, TransPayment payment, CreditCardAuthorization authorization)
        {
            // The issuer is looked up from the card data before the authorization is attached, so
            // the payment shows the right card type.
            AssignCreditCardIssuer(authorization);
            payment.CreditCardAuthorization = authorization;

            // A tip is turned into a separate tip article, and the payment grows by the same
            // amount.
            if (authorization.TipAmount > 0)
            {
                // A tip article ID of 0 means none is configured. Setup steps are then written to
                // the trace, the operator gets a warning, and the tip is not added.
                if (BL.DB.CreditCardTipArticleID == 0)
                {
                    StringBuilder warningMessage = new StringBuilder();
                    string indent = "    ";
                    warningMessage.AppendLine("ERROR while paying with credit card: undefined CreditCardTipArticle");
                    warningMessage.AppendLine(indent + "The special article fo credit card tips (CreditCardTipArticle) has not been defined");
                    warningMessage.AppendLine(indent + "CreditCardTipArticle must be added in the Admin module, in the 'Articles' page");
                    warningMessage.AppendLine(indent + "There, add a new article that must be valid and must have 'Article type' = 'No drawer, no turnover'");
                    warningMessage.AppendLine(indent + "The 'Article type' may be chosen in the 'Prices and units' tab of the Articles page");
                    warningMessage.AppendLine(indent + "Use the following query on your database if you want to check for the existance of the default CreditCardTipArticle");
                    warningMessage.AppendLine(indent + indent + @"SELECT * FROM articles WHERE code= (SELECT MIN(code) FROM articles WHERE is_valid=1 AND article_type=2)");
                    Trace.Trc(warningMessage.ToString());
                    BL.MsgWarning(Trl.T("Tip cannot be added to the transaction, due to missing configuration of CreditCard Tip Article\n Trace contains info on how to configure it"));
                }
                else
                {
                    // The tip article is created with the tip amount and marked as a tip, and the
                    // totals are recalculated after the payment grows.
                    TransItem tipArticle = transaction.CreateTransArticle(BL, transaction, BL.DB.CreditCardTipArticleID, authorization.TipAmount);
                    tipArticle.Entered = TransItem.EnterMode.Tip;
                    transaction.AddItem(BL, tipArticle);
                    // For example, a payment of 50 with a tip of 5 becomes 55. If the
                    // authorization also reports 55, the amount check at the end finds no
                    // difference.
                    payment.Amount += authorization.TipAmount;
                    transaction.CalculateTransTotal(BL);
                    BL.RefreshTransactionItems(false);
                }
            }

            // The terminal may add, change or remove cashback. When its value differs from the
            // payment's, the payment is rebuilt from the authorization.
            if (authorization.CashBackAmount != payment.CashbackAmount)
            {
                decimal oldCashbackAmount = payment.CashbackAmount;

                // Overtendering is enabled because a payment with cashback exceeds the sale's
                // remaining amount.
                payment.Data.OvertenderingAllowed = true;

                // The amount is taken from the authorization here, so the final amount check does
                // not fire because of the cashback change.
                payment.Amount = authorization.Amount;
                payment.CashbackAmount = authorization.CashBackAmount;

                // A previous cashback is removed by finding the first cashback payment whose
                // amount is the negative of the old value. For example, old cashback 20 removes a
                // cashback payment of -20.
                if (oldCashbackAmount != 0)
                {
                    // Remove the previously added cashback
                    foreach (TransPayment paymentItem in transaction.GetPayments(BL))
                    {
                        if (paymentItem.Data.ID == BL.DB.SystemParameters.CashbackPaymentID &&
                            paymentItem.Amount == -oldCashbackAmount)
                        {
                            transaction.DeleteItem(BL, paymentItem, true);
                            break;
                        }
                    }
                }

                // Zero cashback adds no new cashback entry, so the change amounts to removing it.
                if (authorization.CashBackAmount != 0)
                {
                    transaction.AddCashBack(BL);
                }

                BL.RefreshTransactionItems(false);

                // The warning depends on the case. Old 0 means cashback was added, new 0 means it
                // was removed, and otherwise the amount changed from the old to the new value.
                if (oldCashbackAmount == 0)
                {
                    BL.MsgWarning(Trl.T("Warning: the customer added a cashback of {0:C}\nto the credit card payment.", authorization.CashBackAmount));
                }
                else if (authorization.CashBackAmount == 0)
                {
                    BL.MsgWarning(Trl.T("Warning: The cashback was removed from the authorization"));
                }
                else
                {
                    BL.MsgWarning(Trl.T("Warning: The cashback amount of the credit card payment\nhas been changed from {0:C} to {1:C}", oldCashbackAmount, authorization.CashBackAmount));
                }
            }
            // For example, a payment of 50 that the terminal authorized at 45 gets a warning and
            // is set to 45. Returning false then makes AuthorizeCreditCardPayments return error.
            if (authorization.Amount != payment.Amount)
            {
                BL.MsgWarning(Trl.T("Warning: The amount of the credit card payment\nhas been changed from {0:C} to {1:C}", payment.Amount, authorization.Amount));
                payment.Amount = authorization.Amount;
                BL.RefreshTransactionItems(false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the transaction to the background list unless the same transaction object is
        /// already there, and saves the list in both cases. For a transaction already in the list,
        /// its status and terminal index stay as they were.
        /// </summary>
        private void AddBackgroundAuthorization(Transaction transaction, BackgroundAuthorizationStatus status, int terminalIndex = -1)
        {
            lock (this.backgroundAuthorizations)
            {
                Trace.Trc("Background authorization requested, TransNum={0}", transaction.TransNum);
                var bt = new BackgroundTransaction()
                {
                    Transaction = transaction,
                    AuthorizationStatus = status,
                    TerminalIndex = terminalIndex
                };
                // Duplicates are checked by reference, so a rebuilt copy of the same sale would be
                // added as a new entry.
                if (!backgroundAuthorizations.Any(i => i.Transaction == transaction))
                {
                    this.backgroundAuthorizations.Add(bt);
                }
                // The list is saved on every call, and SerializeBackgroundTransactions relies on
                // the file name set by EFTLogin.
                SerializeBackgroundTransactions();
            }
        }

		/// <summary>
		/// True as soon as any entry exists, whatever its status, including entries restored as
		/// Suspended at login.
		/// </summary>
		public bool BackgroundAuthorizationsPresent
		{
			get
			{
                lock (this.backgroundAuthorizations)
                {
                    return (this.backgroundAuthorizations.Count > 0);
                }
			}
		}
        /// <summary>
        /// Compares only the customer card number, over every entry whatever its status, and skips
        /// entries without a customer.
        /// </summary>
        public virtual bool BackgroundAuthorizationsContainCustomer(DbCustomer data)
        {
            lock (this.backgroundAuthorizations)
            {
                foreach (BackgroundTransaction bt in this.backgroundAuthorizations)
                {
                    TransCustomer transCustomer = bt.Transaction.Customer;
                    // data must not be null, because its CardNum is read for every entry that has
                    // a customer.
                    if (transCustomer != null && transCustomer.Data.CardNum == data.CardNum)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Lets the operator pick a background transaction and removes it from the list. Without
        /// the permission, only Suspended entries are offered; with it, showAll also offers queued
        /// and running ones. Resuming a running or queued entry needs confirmation and strips its
        /// card payments. It returns null when there is nothing to pick or the operator declines.
        /// </summary>
        public Transaction GetBackgroundAuthorization(bool showAll = false)
		{
            // Missing permission turns showAll off, even when the caller asked for all entries.
            if (!BL.CheckPermission("ResumeAllBackgroundAuthorization", true))
            {
                showAll = false;
            }
            lock (this.backgroundAuthorizations)
            {   
                BackgroundTransaction bt;
                // The list is shown when more than one entry qualifies, or when showAll is on and
                // exactly one entry is not Suspended. That entry is shown with its status instead
                // of being resumed silently. For example, a single Suspended entry with showAll
                // off is taken without a list.
                if (backgroundAuthorizations.Count(i => (i.AuthorizationStatus == BackgroundAuthorizationStatus.Suspended | showAll)) > 1 ||
                    (backgroundAuthorizations.Count(i => (i.AuthorizationStatus != BackgroundAuthorizationStatus.Suspended ) & showAll) == 1) // this for queued or inprogress transaction
                    )
                {

                    ChoiceListParameters chosenTransParams = new ChoiceListParameters(Trl.T("EFT background transactions"), false);
                    chosenTransParams.CellLines = new List<ChoiceListLine>();

                    var firstLine = new ChoiceListLine(null, false);
                    firstLine.AddCell(15, Trl.T("Trans Num."), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    firstLine.AddCell(15, Trl.T("Total"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    firstLine.AddCell(20, Trl.T("Table/Bill"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    firstLine.AddCell(25, Trl.T("Operator"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    firstLine.AddCell(25, Trl.T("Status"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    chosenTransParams.CellLines.Add(firstLine);

                    // Each line carries its BackgroundTransaction, so the list returns the chosen
                    // entry itself; any other return value becomes null through the as cast.
                    foreach (BackgroundTransaction backgroundTransaction in backgroundAuthorizations.Where(i => (i.AuthorizationStatus == BackgroundAuthorizationStatus.Suspended | showAll)))
                    {
                        var line = new ChoiceListLine(backgroundTransaction, true);
                        var op = BL.DB.GetOperatorByID(backgroundTransaction.Transaction.OperatorID);
    
                        line.AddCell(15, String.Format("{0}", backgroundTransaction.Transaction.TransNum), System.Drawing.ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.All);
                        line.AddCell(15, String.Format("{0:N}", backgroundTransaction.Transaction.Total), System.Drawing.ContentAlignment.MiddleRight, ChoiceListLineCellGrid.All);
                        if (backgroundTransaction.Transaction.Table != null)
                        {
                            line.AddCell(20, String.Format("{0}/{1}", backgroundTransaction.Transaction.Table.Table.Code, backgroundTransaction.Transaction.Table.Data.BillNum), System.Drawing.ContentAlignment.MiddleCenter, ChoiceListLineCellGrid.All);
                        }
                        else
                        {
                            line.AddCell(20, "", ChoiceListLineCellGrid.All);
                        }
                        line.AddCell(25, op?.Code + "-" + op?.Description, System.Drawing.ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.All);
                        line.AddCell(25, backgroundTransaction.AuthorizationStatus.ToString(), System.Drawing.ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.All);
                        
                        // Queued and running entries are greyed out, which marks them as unsafe to
                        // resume.
                        if (backgroundTransaction.AuthorizationStatus != BackgroundAuthorizationStatus.Suspended)
                        {
                            line.BackgroundColor = System.Drawing.Color.LightGray;
                        }
                        chosenTransParams.CellLines.Add(line);
                    }

                    // A cancelled list gives null, and nothing is removed or saved in that case.
                    bt = BL.ChoiceList(chosenTransParams) as BackgroundTransaction;
                }
                else
                {

                    // Without a list, the first qualifying entry is resumed directly, and null
                    // when none qualifies.
                    bt = this.backgroundAuthorizations.FirstOrDefault(i => (i.AuthorizationStatus == BackgroundAuthorizationStatus.Suspended | showAll));
                }
                if (bt != null)
                {
                    // A queued or running entry might already be paid on the terminal, so the
                    // operator has to confirm before it is resumed.
                    if (bt.AuthorizationStatus != BackgroundAuthorizationStatus.Suspended)
                    {
                        if (!BL.MsgQuestion(Trl.T("!!! ATTENTION !!!\nThe selected transaction could be already payed or the payment could be in progress!\nAre you sure you want to resume this?\nAll the associated payments of type credit card will be removed.")))
                        {
                            return null;
                        }
                        else
                        {
                            // A running authorization is aborted on the terminal before its card
                            // payments are removed.
                            if (bt.AuthorizationStatus == BackgroundAuthorizationStatus.InProgress)
                            {
                                BL.CoordinEvent(BLogic.BLogicEvents.AbortEFTAuthorization);
                            }
                            // We remove credit card payments
                            foreach (TransPayment pmt in bt.Transaction.GetPayments(BL).ToList())
                            {
                                // Every credit card payment type is removed, authorized or not. A
                                // lone remaining cashback payment is removed after that.
                                if (pmt.Data.Type == DbPayment.PaymentType.CreditCard)
                                {
                                    bt.Transaction.RemoveItem(pmt);
                                }
                            }
                            // After the card payments are gone, a cashback payment left alone no
                            // longer belongs to any card payment.
                            var payments = bt.Transaction.GetPayments(BL);
                            if (payments.Length == 1 && payments[0].IsCashBack)
                            {
                                bt.Transaction.RemoveItem(payments[0]);
                            }
                        }
                    }
                    // The entry leaves the list and the file before the transaction is handed
                    // back, so it can no longer be finished in the background.
                    backgroundAuthorizations.Remove(bt);
                    Trace.Trc("Background authorization resumed, TransNum={0}", bt.Transaction.TransNum);
                    SerializeBackgroundTransactions();

                    // The printout type is switched to the one of the resumed transaction.
                    BL.SetPrintoutType(BL.GetCurrentPrintout(bt.Transaction));
                }
                // Returns the transaction of the chosen entry, or null when nothing was chosen.
                return bt?.Transaction;
            }
        }

        /// <summary>
        /// True when a queued or running background authorization belongs to the given table and
        /// bill. Suspended entries do not count, so their table can be reopened.
        /// </summary>
        public bool IsBackgroundAuthorizationPending(int tableId, int billNum)
		{
			lock (this.backgroundAuthorizations)
			{
				for (int i = 0; i < this.backgroundAuthorizations.Count; i++)
				{
                    var item = this.backgroundAuthorizations[i];
                    if ((item.AuthorizationStatus == BackgroundAuthorizationStatus.InProgress 
                        || item.AuthorizationStatus == BackgroundAuthorizationStatus.Enqueued))
                    {
                        var transaction = item.Transaction;
                        // Entries without a table never match, and both the table ID and the bill
                        // number must be equal.
                        if (transaction.Table != null
                            && transaction.Table.Data.TableID == tableId
                            && transaction.Table.Data.BillNum == billNum)
                        {
                            return true;
                        }
                    }
				}
				return false;
			}
		}

        /// <summary>
        /// Same check as the overload above, but matches the table by GUID only, for any bill.
        /// </summary>
        public bool IsBackgroundAuthorizationPending(string tableGuid)
        {
            lock (this.backgroundAuthorizations)
            {
                for (int i = 0; i < this.backgroundAuthorizations.Count; i++)
                {
                    var item = this.backgroundAuthorizations[i];
                    if ((item.AuthorizationStatus == BackgroundAuthorizationStatus.InProgress
                        || item.AuthorizationStatus == BackgroundAuthorizationStatus.Enqueued))
                    {
                        var transaction = item.Transaction;
                        if (transaction.Table != null
                            && transaction.Table.Data.GUID == tableGuid)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Handles a result that the terminal delivers later for a background authorization. The
        /// entry holding a payment with authData.TransPaymentID is found and suspended. Without an
        /// error the authorization is applied and the sale closed when nothing is left to pay; with
        /// an error the payment is deleted. The finished sale may move to the foreground, and the
        /// next queued authorization for the same terminal starts. It returns false when no entry
        /// holds that payment, and retry is only written to the trace.
        /// </summary>
        public bool ProcessBackgroundAuthorization(ref Transaction transaction, CreditCardAuthorization authData, string errorMessage, int retry)
        {
            TransPayment errorPayment = null;

            lock (this.backgroundAuthorizations )
			{
                string errorstring = "";
                // An empty error message means success, and any text means the authorization
                // failed.
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    errorstring = ": error= " + errorMessage;
                }
                Trace.Trc("Background authorization terminated{0}, paymentID={1},{2}", errorstring, authData.TransPaymentID, authData.TransPaymentID & 0xFFFF);
                this.BL.UserDisplay.DisplayCenter("EFT Background\nterminated");
                // The payment ID set before the authorization request is the key, so the first
                // entry containing an item with that ID is handled and the loop stops there.
                for (int i = 0; i < this.backgroundAuthorizations.Count; i++)
				{
					BackgroundTransaction bt = this.backgroundAuthorizations[i];

                    errorPayment = bt.Transaction.GetItem(authData.TransPaymentID) as TransPayment;

                    if (errorPayment != null)
					{
                        Trace.Trc("Background authorization found, TransNum={0}", bt.Transaction.TransNum);
                        // Every matched entry becomes Suspended first, so it no longer blocks its
                        // table, whatever happens next.
                        bt.AuthorizationStatus = BackgroundAuthorizationStatus.Suspended;
                        if (string.IsNullOrEmpty(errorMessage))
                        {
                            PostAuthorizationProcedures(bt.Transaction, errorPayment, authData);
                            // When nothing remains to pay, the sale is closed at once. The entry
                            // leaves the list only if ResumeCloseTransaction succeeds; otherwise
                            // it stays as a Suspended entry.
                            if (bt.Transaction.AmountToPay() == 0)
                            {
                                this.BL.MsgInfo(Trl.T("Background authorization successfully terminated\nClosing transaction now"), this._backgroundAuthMsgTimeout);

                                // The printout of the transaction and its manual printout choice
                                // are saved so they can be restored after the close attempt.
                                var printoutToUse = BL.GetCurrentPrintout(bt.Transaction);
                                var manualPrintoutSelected = bt.Transaction.ManualPrintoutSelected;

                                this.BL.SetPrintoutType(BL.GetCurrentPrintout(bt.Transaction));
                                // A successful close removes the entry, and bt is set to null so
                                // the foreground handling below skips it.
                                if (this.BL.ResumeCloseTransaction(bt.Transaction))
                                {
                                    this.backgroundAuthorizations.Remove(bt);
                                    bt = null;
                                }
                                // The printout type is reset to the value computed before the
                                // close attempt.
                                this.BL.SetPrintoutType(printoutToUse);
                                // After a failed close, the manual printout choice is put back on
                                // the transaction that stays in the list.
                                if (bt != null)
                                {
                                    bt.Transaction.ManualPrintoutSelected = manualPrintoutSelected;
                                }
                            }
                            else
                            {
                                this.BL.MsgInfo(Trl.T("Background authorization successfully terminated"), this._backgroundAuthMsgTimeout);
                            }
                        }
                        else
                        {
                            // The failed payment is deleted, and the table or queue handling is
                            // left to ManageAuthorizationError. bt is set to null so the failed
                            // sale is not brought to the foreground.
                            bt.Transaction.DeleteItem(BL, errorPayment, true);
                            ManageAuthorizationError(bt, authData.TerminalIndex);
                            bt = null;
                        }
                        // If the till is idle (no current transaction data), the finished
                        // transaction is taken straight to the foreground.
                        if (bt != null && !transaction.HasDataDefined)
                        {
                            // The caller's transaction is replaced by ref only when it is idle, so
                            // a sale the operator is working on is never replaced. The entry then
                            // leaves the list.
                            this.BL.UserDisplay.DisplayCenter(Trl.T("Transaction #{0}\nresumed", bt.Transaction.TransNum));
                            transaction = bt.Transaction;
                            this.BL.RefreshTransactionItems(false);
                            this.BL.SetPrintoutType(BL.GetCurrentPrintout(bt.Transaction));
                            this.backgroundAuthorizations.Remove(bt); 
                        }

                        // If we have a queued authorization transaction, we resume with it
                        do { } while (!ProcessQueuedBackgroundAuthorizations(authData.TerminalIndex));
                        
                        // The preceding loop starts queued authorizations for the same terminal
                        // until one starts or none remain. The list is saved only after that, so
                        // it holds the final statuses.
                        SerializeBackgroundTransactions();
                        break;
					}
				}
            }

            // errorPayment is null only when no entry contained the payment. The caller can then
            // try again, as the retry count in the trace suggests.
            if (errorPayment == null)
            {
                Trace.Trc("Background authorization NOT FOUND, retry {0}", retry);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reports a failed background payment to the operator. A transaction on a table is
        /// suspended on that table and leaves the background list. One without a table stays in the
        /// list, with the status the caller set, for the resume function. A terminal index of -1
        /// shows as an empty terminal name.
        /// </summary>
        private void ManageAuthorizationError(BackgroundTransaction bt, int terminalIndex = -1)
        {
            // The operator may not be found, in which case the message shows empty code and
            // description.
            var operatorInCharge = BL.DB.GetOperatorByID(bt.Transaction.OperatorID);

            if (bt.Transaction.Table != null)
            {
                BL.MsgError(Trl.T("There was an error during the payment on terminal {0}.\nThe transaction {1} of operator {2}-{3} with total {4:N} will be suspended on table {5} bill {6}.",
                   terminalIndex == -1 ? "" : terminalIndex.ToString(),
                   bt.Transaction.TransNum,
                   operatorInCharge?.Code,
                   operatorInCharge?.Description,
                   bt.Transaction.Total,
                   bt.Transaction.Table.Table.Code,
                   bt.Transaction.Table.Data.BillNum), this._backgroundAuthMsgTimeout);
                // The table is suspended and the suspended-tables view refreshed, so the sale
                // appears on its table again.
                BL.DBM.Suspensions.SuspendTable(bt.Transaction, false, true);
                BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, false);
                if (bt != null)
                {
                    backgroundAuthorizations.Remove(bt);
                }
            }
            else
            {
                // Without a table the entry stays in the list, and the operator is sent to the
                // resume function to finish it.
                BL.MsgError(Trl.T("There was an error during the payment on terminal {0}.\nThe transaction {1} of operator {2}-{3} with total {4:N} will be enqueued.\nUse function 'Resume background EFT transaction to resume it'.",
                    terminalIndex == -1 ? "" : terminalIndex.ToString(),
                                bt.Transaction.TransNum,
                                operatorInCharge?.Code,
                                operatorInCharge?.Description,
                                bt.Transaction.Total), this._backgroundAuthMsgTimeout);
            }
        }

        /// <summary>
        /// Swaps the current sale with a chosen background transaction. A current sale with data is
        /// parked as a Suspended entry first, with no terminal index, so it is not lost. With
        /// nothing chosen, only a warning is shown.
        /// </summary>
        public void ResumeBackgroundTransaction(ref Transaction transaction, bool showAll = false)
		{
			Transaction backgroundTransaction = GetBackgroundAuthorization(showAll);
            if (backgroundTransaction != null)
			{
                // An empty current sale is simply replaced, with nothing added to the list.
                if (transaction.HasDataDefined)
                {
                    AddBackgroundAuthorization(transaction, BackgroundAuthorizationStatus.Suspended);
                }
                // The resumed transaction replaces the caller's reference, and the screen is
                // refreshed for it.
                transaction = backgroundTransaction;
				BL.RefreshTransactionItems(false);
				BL.UserDisplay.DisplayCenter(Trl.T("Transaction\nresumed."));

                // We close all dormant popup layers in order to trigger UI updates
                // for the resumed background transaction.
                BL.CoordinEvent(BLogic.BLogicEvents.CloseAllPopupLayers, null);
                return;
			}
			BL.MsgWarning(Trl.T("No background transaction present."));
		}

        /// <summary>
        /// Keeps the file in line with the list. An empty list deletes the file, so no stale
        /// entries come back at the next EFTLogin; otherwise the whole list is written.
        /// </summary>
        private void SerializeBackgroundTransactions()
        {
            if (this.backgroundAuthorizations.Count == 0)
            {
                File.Delete(backgroundAuthorizationsFileName);
            }
            else
            {
                // The wrapper holds the live list itself, not a copy, and is written with the same
                // serializer that EFTLogin reads from.
                var serializableClass = new MemoBackgroundTransactions();
                serializableClass.List = this.backgroundAuthorizations;
                Serializator.SerializeFile(backgroundAuthorizationsFileName, serializableClass);
            }
        }

        /// <summary>
		///	Confirms all credit card payments associated with the transaction to be committed
        /// to the EFT (credit card terminal).
		/// </summary>
		/// <returns>false if any of the commitments were aborted</returns>
		public virtual bool CommitCreditCardPayments(Transaction transaction)
        {
            // Stops at the first failed commit and returns false. Payments committed before it
            // stay committed.
            foreach (TransPayment payment in transaction.GetPayments(BL))
            {
                CreditCardAuthorization authorization = payment.CreditCardAuthorization;
                // Only terminal authorizations that are still open are committed, so manual ones
                // with TerminalIndex -1 and those already committed or rolled back are skipped.
                if (payment.IsCreditCard && authorization != null  && payment.CreditCardAuthorization.TerminalIndex >= 0 && !authorization.Committed && !authorization.RolledBack)
                {
                    Trace.Trc("Commit credit card payments\nTerminal Code : {0}\n Amount : {1}", authorization.TerminalCode, authorization.Amount);
                    // The event result is cast to bool, so a handler returning anything else
                    // throws.
                    if (!(bool)BL.CoordinEvent(BLogic.BLogicEvents.CommitEFTAuthorization, authorization))
                    {
                        return false;
                    }
                    Trace.Trc("Commit credit card payments executed");
                    if (BL.DB.Till.DumpTransaction)
                    {
                        BL.DumpCurrentTransaction();
                        Trace.TrcFull("CommitCreditCardPayments method => Dump current transaction after CommitEFTAuthorization event has been successful.");
                    }

                }
            }
            return true;
        }

        /// <summary>
        ///	Rolls back all uncommitted credit card payments associated with the transaction in
        /// the EFT (credit card terminal).
        /// </summary>
        /// <returns>false if any of the rollbacks were aborted</returns>
        public bool RollbackCreditCardPayments(Transaction transaction)
		{
			// Rolls back open terminal authorizations in payment order, with the same filter as
			// commit. It stops at the first failed rollback, and earlier rollbacks are not undone.
			foreach (TransPayment payment in transaction.GetPayments(BL))
			{
				CreditCardAuthorization authorization = payment.CreditCardAuthorization;
                if (payment.IsCreditCard && authorization != null && authorization.TerminalIndex >= 0 && !authorization.Committed && !authorization.RolledBack)
					if (!(bool)BL.CoordinEvent(BLogic.BLogicEvents.RollbackEFTAuthorization, authorization))
						return false;
			}
			return true;
        }

        /// <summary>
        ///	Voids all uncommitted credit card payments associated with the transaction in
        /// the EFT (credit card terminal).
        /// </summary>
        /// <returns>false if any of the void were aborted</returns>
        public bool VoidCreditCardPayments(Transaction transaction, out int numVoided)
		{
            // Voids terminal authorizations in reverse entry order. Every Ok is counted in
            // numVoided, and any other result returns false at once. Manual authorizations are
            // skipped and count as neither.
            List<TransPayment> payments = new List<TransPayment>();
            numVoided = 0;

            foreach (TransPayment payment in transaction.GetPayments(BL))
            {
                if (payment.IsCreditCard)
                {
                    // Inserting at index 0 reverses the order, so the most recently entered card
                    // payment is voided first.
                    payments.Insert(0, payment);
                }
            }

            foreach (TransPayment payment in payments)
			{
                // Only authorizations not flagged ManualAuthorization go to the terminal, since a
                // manual one has nothing there to cancel.
                if (payment.CreditCardAuthorization != null && ! payment.CreditCardAuthorization.ManualAuthorization)
				{
                    // The CancelAuthorization will be call from another function (committailPayments or rollbackPaymentsevent with -> TerminalIndex != 1) 
                    payment.CreditCardAuthorization.TransPaymentID = 0;          
                
                    var result = ((CreditCardAuthorization.AuthorizationResult)BL.CoordinEvent(BLogic.BLogicEvents.VoidEFTAuthorization, payment.CreditCardAuthorization));

					switch(result)
					{
						case CreditCardAuthorization.AuthorizationResult.Ok:
                            // numVoided is counted only for Ok, so after an early false it holds
                            // the voids done before the failure.
                            numVoided++;
							break;

						case CreditCardAuthorization.AuthorizationResult.error:
							return false;

                        case CreditCardAuthorization.AuthorizationResult.NotOk:
                            return false;

                        // Every result other than Ok ends the method with false, including
                        // terminalBusy and the background results.
                        default:
                            return false;
                    }
				}
			}
			return true;
		}

        /// <summary>
        /// Voids the terminal authorization of one payment and removes the payment from the sale. A
        /// copy of the payment is voided inside a temporary transaction, and the real payment is
        /// removed only when exactly one void succeeds. Display totals are refreshed in every case
        /// that reaches the void. It returns false when the payment is not in the sale, has no
        /// authorization, or the void fails.
        /// </summary>
        public bool DeleteCreditCardAuthorizedImmediate(Transaction transaction, TransPayment paymentToDelete)
	    {
		    // The temporary transaction only holds the copy, so VoidCreditCardPayments handles
		    // this one payment and nothing else of the sale.
		    Transaction voidedTransaction = new Transaction(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, BL);
		    TransPayment voidedPayment = null;

		    // The payment must belong to the transaction and is matched by reference.
		    foreach (TransPayment payment in transaction.GetPayments(BL))
		    {
			    if (payment == paymentToDelete)
			    {
				    voidedPayment = payment;
			    }
		    }

		    if (voidedPayment == null)
		    {
			    return false;
		    }

		    if (voidedPayment.CreditCardAuthorization == null)
		    {
                return false;
		    }

            // The copy is voided instead of the original, so a failed void leaves the sale
            // unchanged.
            TransPayment voidedPaymentCopy = (TransPayment)voidedPayment.GetACopy(BL, true, false);
            voidedTransaction.AddItem(BL, voidedPaymentCopy);
            // The receipt texts are cleared before the void, so anything printed below comes only
            // from the void itself.
            voidedPaymentCopy.CreditCardAuthorization.ReceiptCopy = new StringCollection();
            voidedPaymentCopy.CreditCardAuthorization.MerchantCopy = new StringCollection();

            int nAuthVoided = 0;
            bool voidSucceeded = VoidCreditCardPayments(voidedTransaction, out nAuthVoided);
            // Exactly one void is required. A manual authorization is skipped by
            // VoidCreditCardPayments, counts zero and fails here.
            if (voidSucceeded && nAuthVoided == 1)
            {
                // After the void, the open terminal authorizations that remain in the original
                // transaction are committed.
                BL.CCM.CommitCreditCardPayments(transaction);
                if (BL.DB.Till.DumpTransaction)
                {
                    BL.DumpTransaction(transaction);
                    Trace.TrcFull("DeleteCreditCardAuthorizedImmediate method => Dump transaction after CommitCreditCardPayments.");
                }

                // The merchant copy is printed only when the terminal marked it for printing; the
                // customer copy is printed whenever it has lines.
                if (voidedPaymentCopy.CreditCardAuthorization.IsMerchantCopyPrinted)
                {
                    // Fix for empty strings not being printed
                    var data = voidedPaymentCopy.CreditCardAuthorization.MerchantCopy;
                    for (int i = 0; i < data.Count; i++)
                    {
                        if (data[i] == "")
                        {
                            data[i] = " ";
                        }
                    }
                    BL.PrintTextFile(data, false);
                }
                if (voidedPaymentCopy.CreditCardAuthorization.ReceiptCopy.Count > 0)
                {
                    // Fix for empty strings not being printed
                    var data = voidedPaymentCopy.CreditCardAuthorization.ReceiptCopy;
                    for (int i = 0; i < data.Count; i++)
                    {
                        if (data[i] == "")
                        {
                            data[i] = " ";
                        }
                    }
                    BL.PrintTextFile(data, false);
                }

                // The removal of the real payment and the total recalculation happen only after a
                // successful void.
                transaction.RemoveItem(paymentToDelete);
                transaction.CalculateTransTotal(BL);
                BL.RefreshTransactionItems(false);
            }

            // Totals on the displays are refreshed even after a failed void.
            BL.UpdateDisplays((display) =>
            {
                display.Total(transaction);
            });

            if (nAuthVoided != 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Offers a retry or a cash refund when a card refund fails. It returns false only when
        /// there is no original authorization or the sale has a single card payment, and true in
        /// every other case. In the dialog it loops until the retry authorizes or the operator
        /// picks cash.
        /// </summary>
        public bool AskOptionWhenCreditCardAuthorizationFailed(Transaction transaction, TransPayment payment, CreditCardAuthorization originalAuthorization)
        {
            bool transactionClosed = false;

            // With only one card payment, the caller treats the failure as a normal error.
            if (originalAuthorization == null || transaction.GetPayments(BL).Where(x => x.IsCreditCard).Count() == 1)
            {
                return false;
            }

            // The dialog appears only for an unauthorized card payment whose original amount is
            // negative. In any other case the method returns true without doing anything.
            if (payment.IsCreditCard && payment.CreditCardAuthorization == null && originalAuthorization.Amount < 0)
            {
                Trace.Log("AskOptionWhenCreditCardAuthorizationFailed - One or more payments have been voided it is necessary to complete the void transaction");
                // The dialog repeats after every failed retry and after any reply other than the
                // two buttons.
                while (!transactionClosed)
                {
                    Trace.Log("There was an error while reverting the payment with\ncredit card : {0} \n\nHow do you want to proceed ? ", DbCreditCard.MaskCardNumber(originalAuthorization.CardNumber));
                    MessageBoxParameters authParameters = new MessageBoxParameters(Trl.T("There was an error while reverting the payment with\ncredit card : {0} \n\nHow do you want to proceed ? ", originalAuthorization.CardNumber), MessageBoxParameters.Icons.Error);
                    authParameters.ButtonsText.Clear();
                    authParameters.ButtonsText.Add(Trl.T("Try Again"));
                    authParameters.ButtonsText.Add(Trl.T("{0}\nin cash", Math.Abs(originalAuthorization.Amount).ToString(Trl.CurrencyFormatString, Trl.LocalFormat)));
                    // The reply is compared as text, "0" meaning the first button and "1" the
                    // second.
                    string response = BL.MessageBox(authParameters).ToString();

                    if (response == "0")
                    {
                        Trace.Log("MsgResponse : Try Again");
                        // The retry resends the original request copy and not a new one. On Ok it
                        // applies the same post-authorization steps as a normal authorization.
                        if ((CreditCardAuthorization.AuthorizationResult)BL.CoordinEvent(BLogic.BLogicEvents.EFTAuthorization, originalAuthorization, payment) == CreditCardAuthorization.AuthorizationResult.Ok)
                        {
                            PostAuthorizationProcedures(transaction, payment, originalAuthorization);
                            if (BL.DB.Till.DumpTransaction)
                            {
                                BL.DumpTransaction(transaction);
                                Trace.TrcFull("AskOptionWhenCreditCardAuthorizationFailed method => Dump transaction after EFTAuthorization has been successful.");
                            }
                            transactionClosed = true;
                        }
                    }
                    else if (response == "1")
                    {
                        // The cash option deletes the card payment and adds a payment with the
                        // original negative amount, so the refund is paid out from the drawer.
                        Trace.Log("MsgResponse : Give back the payment amount in cash - {0} {1}", Math.Abs(originalAuthorization.Amount), BL.DB.SystemParameters.SystemCurrency);
                        transaction.DeleteItem(BL, payment, true);
                        transaction.AddPayment(BL, 1, originalAuthorization.Amount);
                        transactionClosed = true;
                    }
                }
            }
            // true is also returned when the dialog conditions did not apply, so
            // AuthorizeCreditCardPayments then moves on to the next payment.
            return true;
        }
	}
}
