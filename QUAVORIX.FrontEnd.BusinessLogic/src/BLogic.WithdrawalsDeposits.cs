/*
 * Handles the till keys for calling a course, reprinting a course on the production centers,
 * marking a course as not to be printed, sending the order to the production centers now, starting
 * an external program, and recording cash withdrawals and deposits. The course keys scan the items
 * of the given transaction, change the printed status of matching articles or course callers, and
 * then refresh the transaction view. A withdrawal or deposit runs in a fixed order: choose the
 * withdrawal definition, open the drawer, build and show the drawer count through InputWithdrawal
 * and InitWithdrawalDrawerCountParameter, turn the entered counts into items with
 * CreateWithdrawalTransItems, save, print through PrintWithdrawalTransaction, then update the
 * drawer content and the audit log. Plugin hooks on PM can stop processing or extend the
 * parameters and the printed XML at several of these points.
 */
using System;
using System.Collections.Generic;

using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic
    {
        /// <summary>
        /// Adds a course caller item for the given course to the transaction. A course ID of 0
        /// means the course is worked out by CalculateCourse, and a result of 0 there ends the call
        /// without a message. Unknown IDs and courses already called in this transaction are
        /// reported and ignored, so each course is called at most once per transaction.
        /// </summary>
        private void ProcessCallCourseKey(int courseID, Transaction transaction)
        {
            if (courseID == 0)
            {
                // determine the current course ID
                courseID = CalculateCourse(false, true, transaction);
                if (courseID == 0)
                    return;
            }
            DbCourse dbCourse = DB.GetCourseByID(courseID);
            if (dbCourse == null)
            {
                MsgError(Trl.T("Course with ID {0} not found", courseID), int.MaxValue);
                return;
            }

            bool alreadyCalled = false;
            // The duplicate check compares against the course data ID of every caller already in
            // the transaction, the same ID that is given to the new TransCourseCaller below.
            foreach (TransCourseCaller item in transaction.GetItems(typeof(TransCourseCaller), true))
                if (item.Data.ID == courseID)
                {
                    alreadyCalled = true;
                    break;
                }
            if (alreadyCalled)
            {
                MsgWarning(Trl.T("Course {0} {1} already called. Command ignored", dbCourse.CourseOrder, dbCourse.CallerText), int.MaxValue);
                return;
            }

            // The new caller takes the next transaction item ID from the shared counter and is
            // stamped with the current till and operator.
            transaction.AddItem(this, new TransCourseCaller(DB.Counters.GetNextTransItemID(), DB.Till.ID, CurrentOperator, DB.Till.ID, transaction, dbCourse));

            // --- jump to bottom of transaction
            RefreshTransactionItems(false);

            // --- check menu items of same course for not fully specified menu items ---
            foreach (TransMenuItem item in transaction.GetItems(TransItem.ItemTypes.TransMenuItem, true))
            {
                // This check runs after the caller has been added and only warns; the caller stays
                // in the transaction even when a menu of this course still has unspecified
                // articles.
                if (item.Data.CourseID == courseID && !item.GetFullySpecified(this))
                {
                    MsgWarning(Trl.T("The menu {0} has undefined articles for this course!", item.OwnerMenu.Data.Description), int.MaxValue);
                }
            }
        }

        // ------------------------------------------------------------------------------------------------------------
        private void ProcessPrintCourseAgainKey(int courseID, Transaction transaction)
        {
            // Resends articles to the production centers. A course ID of -1 picks the called
            // course with the highest CourseOrder, 0 selects every article, and any other value
            // selects the articles whose course has that ID. analysisDone records whether any
            // article matched, so the production centers manager runs only when something was
            // reset.
            bool analysisDone = false;
            if (courseID == -1)
            {
                TransCourseCaller transCourseCaller = null;
                foreach (TransCourseCaller tcc in transaction.GetTransactionItems<TransCourseCaller>(true))
                {
                    // Strict greater-than keeps the first caller on ties; with callers of
                    // CourseOrder 1, 3 and 2 the one with order 3 is chosen. When the transaction
                    // has no caller at all, the method returns without refreshing the view.
                    if (transCourseCaller == null || tcc.Data.CourseOrder > transCourseCaller.Data.CourseOrder)
                        transCourseCaller = tcc;
                }
                if (transCourseCaller != null)
                    courseID = transCourseCaller.Data.ID;
                else
                    return;
            }
            foreach (TransArticle art in transaction.GetItems(typeof(TransArticle), true))
            {
                if (courseID == 0 || (art.Course != null && art.Course.ID == courseID))
                {
                    // Each matching article is reset to NeverAnalyzed and flagged with
                    // PrintedAgainOnProdCenter before the manager is built, so the manager is
                    // created on the reset state.
                    art.SetPrintedStatus(this, TransArticle.PrintedStatuses.NeverAnalyzed);
                    art.PrintedAgainOnProdCenter = true;
                    analysisDone = true;
                }
            }
            if (analysisDone)
            {
                ProductionCentersManager manager = new ProductionCentersManager(this, transaction);  // does the magic job..
                manager.Print();
            }
            // The view is refreshed even when no article matched.
            RefreshTransactionItems(false);
        }

        // ------------------------------------------------------------------------------------------------------------
        private void ProcessDontPrintCourseKey(int courseID, Transaction transaction)
        {
            // Marks the selected course as handled by the production centers without running the
            // production centers manager. courseID 0 applies to every article and caller in the
            // transaction; any other value matches articles by their course ID and callers by
            // their course data ID. Each item is tested as an article and, separately, as a course
            // caller.
            foreach (TransItem transItem in transaction.GetTransactionItems<TransItem>(true))
            {
                TransArticle art = transItem as TransArticle;
                if (art != null)
                {
                    if ((courseID == 0 || (art.Course != null && art.Course.ID == courseID)))
                    {
                        // Setting Analyzed here is the counterpart of the NeverAnalyzed reset done
                        // by ProcessPrintCourseAgainKey.
                        art.SetPrintedStatus(this, TransArticle.PrintedStatuses.Analyzed);

                        // generate the suspended copies of the article comments
                        List<TransArticleComment> comments = art.GetTransactionItems<TransArticleComment>(true);
                        foreach (TransArticleComment comment in comments)
                        {
                            // Every comment attached to the article gets its own suspended copy.
                            comment.GenerateSuspendedCopy();
                        }
                        // send the addition articles also to submenus of the the current course
                        List<TransArticle> subItems = art.GetTransactionItems<TransArticle>(true);
                        foreach (TransArticle newItem in subItems)
                        {
                            // Only sub-articles flagged as additions are touched: they are set to
                            // Analyzed through the field directly, cleared of
                            // DeletedInThisSession, and get a suspended copy only while they are
                            // not already suspended.
                            if (newItem.Data.IsAddition)
                            {
                                newItem.printedStatus = TransArticle.PrintedStatuses.Analyzed;
                                newItem.DeletedInThisSession = false;
                                if (!newItem.Suspended)
                                    newItem.GenerateSuspendedCopy();
                            }
                        }
                        // the reference to the related course is removed
                        // so that no impacts are done after service changing
                        art.PreviousCourse = null;
                    }
                }

                TransCourseCaller tcc = transItem as TransCourseCaller;
                if (tcc != null)
                {
                    // Caller items are matched on their course data ID, the same ID used by the
                    // call course key.
                    if (courseID == 0 || tcc.Data.ID == courseID)
                    {
                        // Flagging the caller keeps it in line with the articles of its course
                        // that were set to Analyzed above.
                        tcc.ProductionCenterAnalized = true;
                    }
                }
            }
            RefreshTransactionItems(false);
        }

        // ------------------------------------------------------------------------------------------------------------
        private void ProcessSendNowToProdCentersKey(Transaction transaction)
        {
            // The production centers manager runs only when the transaction exists and has sale
            // items defined; the item view is refreshed in every case, including a null
            // transaction.
            if (transaction != null)
            {
                if (transaction.GetHasSaleItemsDefined(this))
                {
                    ProductionCentersManager manager = new ProductionCentersManager(this, transaction);  // does the magic job..
                    manager.Print();
                }
            }
            RefreshTransactionItems(false);
        }

        // ------------------------------------------------------------------------------------------------------------
        private void ProcessExternalProgramKey(int externalProgramID)
        {
            // Starts the configured external program by ID, journalling its path and arguments,
            // with the working directory set to the folder of the program path.
            DbExternalProgram prog = DB.GetExternalProgramByID(externalProgramID);
            if (prog == null)
            {
                MsgError(Trl.T("External program ID {0} not found", externalProgramID), int.MaxValue);
                return;
            }

            JM.JournalTime(this, "Calling external program: " + prog.ProgramPath);
            // Null arguments are turned into an empty string so that the ProcessStartInfo
            // constructor and the later comparisons with "" both see a string; empty arguments are
            // neither journalled nor traced.
            if (prog.ProgramArguments == null) prog.ProgramArguments = "";
            var startInfo = new System.Diagnostics.ProcessStartInfo(prog.ProgramPath, prog.ProgramArguments)
            {
                WorkingDirectory = System.IO.Path.GetDirectoryName(prog.ProgramPath),
            };
            if (prog.ProgramArguments != "")
                JM.JournalTime(this, "  program arguments: " + prog.ProgramArguments);
            try
            {
                // Disposing the Process object only releases its handle; it does not stop the
                // started program.
                using (var process = System.Diagnostics.Process.Start(startInfo))
                {
                Trace.Trc("Executed external program {0}", prog.ProgramPath);
                if (prog.ProgramArguments != "")
                    Trace.Trc("  program arguments: {0}", prog.ProgramArguments);

                // With WaitClosing the business logic thread blocks, polling HasExited every 200
                // ms until the program ends, and then raises SafeDoEvents with the value 20 once.
                if (prog.WaitClosing)
                {
                    Trace.Trc("Waiting for program to close");
                    while (!process.HasExited)
                    {
                        System.Threading.Thread.Sleep(200);
                    }
                    CoordinEvent(BLogicEvents.SafeDoEvents, 20);
                    Trace.Trc("Program closed");
                }
                }
            }
            catch (Exception ex)
            {
                // A failure to start, such as a missing executable, is shown to the operator and
                // logged together with the exception; it does not propagate to the caller.
                MsgError(Trl.T("Unable to execute the program {0}.", prog.ProgramPath), int.MaxValue);
                Trace.Trc("Unable to execute the program {0}.", prog.ProgramPath);
                Trace.LogException(ex);
            }
        }

        // ------------------------------------------------------------------------------------------------------------
        private void ProcessWithdrawalDepositKey(bool isWithdrawal, int paramID, Transaction transaction)
        {
            // Records a withdrawal or a deposit. With paramID 0 the operator chooses the
            // definition: none available gives a warning, exactly one is used without asking, and
            // several are offered in a choice grid. A nonzero paramID is looked up directly, and
            // an unknown ID ends the method quietly at the null check below.
            DbWithdrawal with = null;
            if (paramID == 0)
            {
                // The choice grid can be interrupted only while a macro is running in an
                // interruptible state.
                ChoiceGridParameters choiceParam = new ChoiceGridParameters(isWithdrawal ? Trl.T("Choose withdrawal") : Trl.T("Choose deposit"),
                    true, CurrentMacroState == MacroState.RunningAndCanBeInterrupted);
                DbWithdrawal[] withds = this.DB.GetWithdrawals(isWithdrawal);
                if (withds.Length == 0)
                {
                    MsgWarning(isWithdrawal ? Trl.T("No withdrawal found") : Trl.T("No deposits found"));
                    return;
                }
                else if (withds.Length == 1)
                {
                    with = withds[0];
                }
                else
                {
                    foreach (DbWithdrawal dbWith in withds)
                        choiceParam.AddItem(dbWith.Description, dbWith);
                    object result = ChoiceGrid(choiceParam);
                    // A grid result of -1 sets AbortMacro so that a running macro stops; any other
                    // result that is not a withdrawal leaves with null, which ends the method
                    // before the drawer is opened.
                    if (result is DbWithdrawal)
                        with = (DbWithdrawal)result;
                    else if (SafeConvert.ToInt32(result) == -1)
                    {
                        AbortMacro = true;
                        return;
                    }
                }
            }
            else
            {
                with = DB.GetWithdrawalByID(paramID);
            }
            if (with == null) return;
            // A plugin veto here comes before the drawer is opened, so nothing is journalled,
            // opened or logged.
            if (PM.BeforeWithdrawalDepositEvent(with) == false)
                return; //plugin break processing!!
            JM.JournalTime(this, Trl.TS("Drawer opened by withdrawal/deposit"));

            // check the old DrawerUsed, as long as several BL are active
            {
                // The secondary drawer is opened when either the secondary or the primary shift
                // has DrawerUsed equal to 2; otherwise the main drawer is opened.
                bool secondaryDrawerUsed = (SecondaryShift != null && SecondaryShift.DrawerUsed == 2) || (PrimaryShift != null && PrimaryShift.DrawerUsed == 2);
                OpenDrawer(secondaryDrawerUsed);
            }

            // This text is used only as the prompt of the comment input.
            string description = isWithdrawal ? Trl.T("Withdrawal\n{0}\namount", with.Description) : Trl.T("Deposit\n{0}\namount", with.Description);
            string comment = "";

            // query the user to enter the withdrawal/deposit amounts
            bool validData = false;
            DbWithdrawalTransaction trans = null;
            // The loop repeats the drawer count input until validData is set. Cancelling the
            // input, entering nothing, or saving all set it; declining the drawer content warning
            // skips that assignment through continue, so the operator is asked for the amounts
            // again.
            while (!validData)
            {
                DrawerContentsParameters param;
                if (!InputWithdrawal(isWithdrawal, with, out param))
                {
                    // Cancelling the input logs the aborted withdrawal or deposit against the
                    // transaction GUID when a transaction is given, or against null otherwise, and
                    // leaves the loop; the drawer close check after the loop still runs.
                    DbActivityLog act = new DbActivityLog(DB.Till.ID, CurrentOperator);
                    act.SetOpenDrawerWithdrawalDepositAborted();
                    DB.InsertActivityLog(transaction != null ? transaction.GUID : null, act);
                    JM.JournalTime(this, Trl.TS("Aborted function: {0}", 60));
                    validData = true;
                    continue;
                }

                decimal valCustom = 0;
                foreach (CustomDrawerCountValueParameters custVal in param.CustomValues)
                {
                    if (custVal.Amount != null)
                        valCustom += (decimal)custVal.Amount;
                }
                // The amount adds up every counted category plus the non-null custom values; for
                // example 100 in cash, 20 in cheques and a custom value of 5 give 125.
                decimal amount = param.DrawerCount.CountedCashAmount + param.DrawerCount.CountedChequesAmount + param.DrawerCount.CountedCreditCardsAmount + param.DrawerCount.CountedCurrenciesAmount + param.DrawerCount.CountedVouchersAmount + valCustom;

                // A zero amount still counts as input when the drawer count items have a nonzero
                // new total value or quantity; only when all three are zero is the entry logged as
                // saved without values.
                if (amount != 0 || param.DrawerCountItemsNewTotalValue != 0 || param.DrawerCountItemsNewTotalQuantity != 0)
                {
                    if (with.CommentRequired)
                    {
                        // The prompt repeats while the comment is empty and StringInput returns
                        // false, and stops once StringInput returns true. A comment entered in an
                        // earlier pass of the outer loop skips the prompt, because the empty test
                        // short-circuits the call.
                        do
                        {
                            // ask for comment
                        } while (string.IsNullOrEmpty(comment) && !StringInput(Trl.T("{0} comment", description), out comment, comment, 40));
                    }

                    // The transaction header and its withdrawal number are created only once per
                    // key press, so a retry after a declined warning reuses the same number and
                    // comment; only the date, amount and items are set again on each pass.
                    if (trans == null)
                    {
                        // create transaction
                        trans = new DbWithdrawalTransaction
                        {
                            BookkeepingDate = BookkeepingDate,
                            WithdrawalNum = DB.Counters.GetNextWithdrawalNum(),
                            WithdrawalType = isWithdrawal ? DbWithdrawalTransaction.Types.Withdrawal : DbWithdrawalTransaction.Types.Deposit,
                            WithdrawalID = with.ID,
                        };
                        if (CurrentOperator != null)
                            trans.OperatorID = CurrentOperator.ID;

                        trans.TillID = DB.Till.ID;
                        trans.ShopID = DB.Shop.ID;
                        trans.CommentText = comment;
                        // Currency and ratio are filled only on multi-country systems and
                        // otherwise keep their defaults.
                        if (DB.SystemParameters.MultiCountry)
                        {
                            trans.Currency = DB.SystemParameters.SystemCurrency;
                            trans.CurrencyRatio = DB.SystemParameters.BaseCurrencyRatio;
                        }
                    }
                    trans.WithdrawalDate = SystemTime;
                    trans.Amount = amount;
                    // Items are rebuilt from the current drawer count on each pass, replacing
                    // those of a previous pass, before the drawer content warning check sees the
                    // transaction.
                    CreateWithdrawalTransItems(trans, param);
                    string warning;
                    // The training flag is passed as null when there is no sale transaction.
                    if (SC.CheckDrawerContentWarning(transaction?.Training, trans, out warning))
                    {
                        try
                        {
                            // The barcode reader is disabled only while the question is open; the
                            // finally block enables it again on every exit, including the continue
                            // back to the input.
                            CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);
                            if (!MsgQuestion(Trl.T("{0}\nDo you want to proceed?", warning)))
                                continue;
                        }
                        finally
                        {
                            CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
                        }
                    }

                    // check plugins
                    if (PM.BeforeWithdrawalTransaction(trans) == false)
                        return; //plugin break processing!!

                    // Saving comes after the plugin check, whose veto returns before saving and
                    // before the drawer close check. After saving, the order is plugin
                    // notification, slip printing when the definition has a template ID, customer
                    // display, drawer content update and audit log.
                    DB.SaveWithdrawalTransaction(trans);

                    // --- Do external mechanism after saving
                    PM.AfterWithdrawalTransaction(trans);
                    // --- print the slip
                    if (with.TemplateId != 0)
                        PrintWithdrawalTransaction(trans, with);

                    UserDisplay.Withdrawal(trans);

                    // --- update the drawer contents
                    SC.AnalizeWithdrawalsUpdateDrawerContent(trans, false);

                    // Audit log
                    string stateName = isWithdrawal ? "Withdrawal" : "Deposit";

                    // The audit entry carries the withdrawal number and date with the state name
                    // Withdrawal or Deposit and no sale transaction reference.
                    AuditLogManager.Log(null, trans.WithdrawalNum, trans.WithdrawalDate,
                        LogActivityType.FrontEnd, LogActivity.CashflowChanged, stateName, CurrentOperator?.ID, GetProductVersion());
                }
                else
                {
                    // With nothing entered, the entry is logged as aborted in the activity log and
                    // no withdrawal transaction is saved.
                    DbActivityLog act = new DbActivityLog(DB.Till.ID, CurrentOperator);
                    act.SetOpenDrawerWithdrawalDepositAborted();
                    DB.InsertActivityLog(transaction != null ? transaction.GUID : null, act);
                    JM.JournalTime(this, Trl.TS("The function {0} was saved without inserting values", 60));
                }
                validData = true;
            }

            // Unless the till is set to NoDrawerCheck, the operator is asked to close the drawer,
            // whether the entry was saved, cancelled or empty.
            if (!DB.Till.NoDrawerCheck)
                AskCloseDrawer("");
        }

        // ------------------------------------------------------------------------------------------------------------
        public bool InputWithdrawal(bool isWithdrawal, DbWithdrawal withdrawal, out DrawerContentsParameters param)
        {
            // Builds the drawer count parameters and shows the drawer contents input through the
            // EnterDrawerContents event, unless the BeforeEnterDrawerCount plugin hook returns
            // true, in which case the event is skipped and param stays as the plugin left it. The
            // result is the Save flag of param afterwards, which the caller takes as confirmed
            // input.
            param = InitWithdrawalDrawerCountParameter(isWithdrawal, withdrawal);

            if(PM.BeforeEnterDrawerCount(param) == false)
                CoordinEvent(BLogicEvents.EnterDrawerContents, param);

            return param.Save;
        }

        // ------------------------------------------------------------------------------------------------------------
        public DrawerContentsParameters InitWithdrawalDrawerCountParameter(bool isWithdrawal, DbWithdrawal withdrawal)
        {
            // Creates the drawer count parameters from the items of the withdrawal definition.
            // Each item is resolved to its payment and, by payment type, adds cash payments,
            // currencies, credit cards, vouchers, cheques or custom values to what is offered for
            // counting; items whose payment is not found are skipped. Credit cards, vouchers,
            // cheques and other payments are offered only for withdrawals, while cash and
            // currencies are offered for deposits too.
            DrawerContentsParameters param = new DrawerContentsParameters
            {
                IsWithdrawal = true,
                Description = isWithdrawal
                    ? Trl.T("Withdrawal {0}", withdrawal.Description)
                    : Trl.T("Deposit {0}", withdrawal.Description),
            };
            // The operator's language ID is passed to the voucher lookup below.
            int languageID = Trl.OperatorLanguageID; // language of current operator

            // fill drawer contents param
            SetCurrencyDetailsInformation(param);

            param.MaxCashDifference = -1;    // no limit on withdrawal
            param.ListOnLeft = CurrentOperator.ListOnLeft;

            // clear all elements
            param.NoteAmountsDC = new DbNoteAmount[0];
            param.CreditCardsDC = new DbCreditCard[0];
            List<DbPayment> paymentsDC = new List<DbPayment>();
            List<DbCurrency> currenciesDC = new List<DbCurrency>();
            List<DbVoucher> vouchersDC = new List<DbVoucher>();
            List<CustomDrawerCountValueParameters> customValues =
                new List<CustomDrawerCountValueParameters>();

            foreach (DbWithdrawalItem item in withdrawal.Items)
            {
                DbPayment p = DB.GetPaymentByID(item.PaymentID);

                if (p != null)
                {
                    switch (p.Type)
                    {
                        case DbPayment.PaymentType.Cash:
                            DbCurrency curr = DB.GetCurrencyByID(item.CurrencyID);
                            // A cash item whose currency ID does not resolve counts the cash
                            // payment itself, and InsertDetails chooses between Notes mode with
                            // the note amounts table and Coins mode; a resolved currency is
                            // counted as a currency instead.
                            if (curr == null)
                            {
                                // without a currency, the cash payment itself is counted
                                paymentsDC.Add(p);
                                if (item.InsertDetails)
                                {
                                    param.NoteAmountsDC = DB.GetNoteAmounts();
                                    param.NoteInputMode = DbShop.DrawerCashCountModes.Notes;
                                }
                                else
                                    param.NoteInputMode = DbShop.DrawerCashCountModes.Coins;
                            }
                            else
                            {
                                // otherwise, manage the counting of currency
                                currenciesDC.Add(curr);
                            }

                            // For a positive currency ID without InsertDetails the currency's
                            // detail entry is set to false; items that do ask for details leave
                            // the entry untouched.
                            if (item.CurrencyID > 0)
                            {
                                if (!item.InsertDetails)
                                    param.DrawerCurrenciesDetails[item.CurrencyID] = item.InsertDetails;
                            }
                            break;
                        case DbPayment.PaymentType.CreditCard:
                            // just for withdrawal
                            if (isWithdrawal)
                            {
                                // Any credit card item loads the full card list, so several such
                                // items give the same list.
                                param.CreditCardsDC = DB.GetCreditCards(false);
                                param.DrawerCreditCardsDetails = true;
                            }
                            break;
                        case DbPayment.PaymentType.Voucher:
                            // just for withdrawal
                            if (isWithdrawal)
                            {
                                DbVoucher v = DB.GetVoucherByID(item.VoucherID);
                                // A voucher item naming a known voucher adds just that voucher;
                                // otherwise every voucher of the payment is added, loaded with the
                                // operator's language ID.
                                if (v == null) foreach (DbVoucher vou in DB.GetVouchers(p.ID, false, languageID))
                                        vouchersDC.Add(vou);
                                else
                                    vouchersDC.Add(v);
                            }
                            break;
                        case DbPayment.PaymentType.Cheque:
                            // just for withdrawal
                            if (isWithdrawal)
                                paymentsDC.Add(p);
                            break;
                        case DbPayment.PaymentType.Other:
                            if (isWithdrawal)
                            {
                                // Other payments become custom input fields whose FieldName holds
                                // the payment ID as text; CreateWithdrawalTransItems parses it
                                // back into PaymentID, so the field name must stay numeric.
                                CustomDrawerCountValueParameters values = new CustomDrawerCountValueParameters
                                {
                                    FieldName = p.ID.ToString(),
                                    Description = p.Description,
                                    Amount = 0,
                                    DecimalAmount = true,
                                    CheckType = CustomDrawerCountValueParameters.CheckTypes.Recalculate,
                                    IncludeInTotal = true
                                };
                                customValues.Add(values);
                            }
                            break;
                    }
                }
            }
            // Currencies are ordered ordinally by code, vouchers by their numeric code and
            // payments with the alphanumeric comparer, so each input list appears in code order.
            currenciesDC.Sort((c1, c2) => string.CompareOrdinal(c1.Code, c2.Code));    // sort currencies by their code
            param.CurrenciesDC = currenciesDC.ToArray();
            vouchersDC.Sort((v1, v2) => (v1.Code - v2.Code));    // sort vouchers by their code
            param.VouchersDC = vouchersDC.ToArray();
            paymentsDC.Sort((p1, p2) => Utilities.AlphanumComparer.Instance.Compare(p1.Code, p2.Code));    // sort payments by their code
            param.PaymentsDC = paymentsDC.ToArray();
            param.CustomValues = customValues.ToArray();
            // The plugin hook runs last, once all arrays are in place, so it works on the finished
            // parameters.
            PM.CustomizeWithdrawalDrawerCountParameter(isWithdrawal, withdrawal, param);
            return param;
        }

        // ------------------------------------------------------------------------------------------------------------
        public void CreateWithdrawalTransItems(DbWithdrawalTransaction trans, DrawerContentsParameters param)
        {
            // Turns the entered drawer count into the items of the transaction, replacing
            // trans.Items. Items come from three sources in order: one cash total when cash was
            // entered as an amount, one item per drawer count item, and one item per nonzero
            // custom value.
            List<DbWithdrawalTransItem> items = new List<DbWithdrawalTransItem>();
            // cashID is the first cash payment offered for counting, or 0 when there is none, and
            // is used as PaymentID for cash items.
            int cashID = 0;
            foreach (DbPayment payment in param.PaymentsDC)
                if (payment.Type == DbPayment.PaymentType.Cash)
                {
                    cashID = payment.ID;
                    break;
                }

            // A directly entered cash amount becomes a single NotesCoins item with quantity 1 and
            // the whole amount as value, and only when it is nonzero.
            if (param.DrawerCount.AddedCashInput)
            {
                if (param.DrawerCount.CountedCashAmount != 0)
                {
                    DbWithdrawalTransItem item = new DbWithdrawalTransItem
                    {
                        PaymentType = DbWithdrawalTransItem.PaymentTypes.NotesCoins,
                        Value = param.DrawerCount.CountedCashAmount,
                        PaymentID = cashID,
                        Quantity = 1,
                        TotalAmount = param.DrawerCount.CountedCashAmount,
                    };
                    items.Add(item);
                }
            }

            foreach (DbDrawerCountItem dc in param.DrawerCountItems)
            {
                // For example a note of value 50 counted 3 times gives 150. Currency items replace
                // this with CurrencyValue, and a type not listed below keeps NotesCoins with this
                // product.
                decimal value = dc.NewValue * dc.NewQuantity;        // total amount expressed in the system default currency
                DbWithdrawalTransItem.PaymentTypes pt = DbWithdrawalTransItem.PaymentTypes.NotesCoins;
                DbWithdrawalTransItem item = new DbWithdrawalTransItem();
                switch (dc.Type)
                {
                    case DbDrawerCountItem.CountType.Payment:
                        item.PaymentID = cashID;
                        pt = DbWithdrawalTransItem.PaymentTypes.NotesCoins;
                        break;
                    case DbDrawerCountItem.CountType.CreditCards:
                        item.CreditCardID = dc.CreditCardID;
                        pt = DbWithdrawalTransItem.PaymentTypes.CreditCards;
                        break;
                    case DbDrawerCountItem.CountType.Vouchers:
                        item.VoucherID = dc.VoucherID;
                        pt = DbWithdrawalTransItem.PaymentTypes.Vouchers;
                        break;
                    case DbDrawerCountItem.CountType.Cheques:
                        // Cheque items take their PaymentID from the count item's CountID rather
                        // than from cashID.
                        item.PaymentID = dc.CountID;
                        pt = DbWithdrawalTransItem.PaymentTypes.Cheques;
                        break;
                    case DbDrawerCountItem.CountType.Currencies:
                        item.CurrencyID = dc.CurrencyID;
                        pt = DbWithdrawalTransItem.PaymentTypes.Currencies;
                        value = dc.CurrencyValue;   // amount expressed in the currency's value
                        break;
                }

                item.PaymentType = pt;
                item.Value = dc.NewValue;
                item.Quantity = dc.NewQuantity;
                item.TotalAmount = value;
                item.Description = dc.Description;

                // calculate the withdrawal trans item hash then set it as property
                item.SetHashCode();

                // The currency details are copied only after SetHashCode has run on the fields
                // assigned above.
                foreach (DbDrawerCountItemsCurrencies curr in dc.CurrenciesDetails)
                {
                    DbWithdrawalCurrencies details = new DbWithdrawalCurrencies
                    {
                        CountID = curr.CountID,
                        NewQuantity = curr.NewQuantity,
                        NewValue = curr.NewValue,
                    };
                    item.CurrenciesDetails.Add(details);
                }
                items.Add(item);
            }

            foreach (CustomDrawerCountValueParameters custom in param.CustomValues)
            {
                // Custom values with a null or zero amount produce no item; the others become an
                // Other item with quantity 1 whose PaymentID is parsed from FieldName.
                if (custom.Amount != null && custom.Amount != 0)
                {
                    DbWithdrawalTransItem item = new DbWithdrawalTransItem
                    {
                        PaymentType = DbWithdrawalTransItem.PaymentTypes.Other,
                        PaymentID = Convert.ToInt32(custom.FieldName),
                        Value = (decimal)custom.Amount,
                        Quantity = 1,
                        TotalAmount = (decimal)custom.Amount,
                        Description = custom.Description,
                    };
                    items.Add(item);
                }
            }

            // Assigning a fresh array means a repeated call on the same transaction, as in the
            // withdrawal retry loop, keeps no items from earlier passes.
            trans.Items = items.ToArray();
        }

        // ------------------------------------------------------------------------------------------------------------
        public void PrintWithdrawalTransaction(DbWithdrawalTransaction trans, DbWithdrawal with)
        {
            // Builds the withdrawal-transaction XML from the transaction and its items and traces
            // it. When the definition's template, by ID or from the default file, is not blank,
            // the XML is transformed to HTML, printed, and the printer's journal output is written
            // between marker lines; a fiscal printer, when present, also receives the raw XML.
            XmlStringWriter xsw = new XmlStringWriter();
            xsw.WriteStartElement("withdrawal-transaction");

            xsw.WriteElement("training", Training);
            xsw.AddShopTillInfo(DB, trans.TillID);
            xsw.AddOperatorInfo(DB, trans.OperatorID, "cashier");

            xsw.WriteElement("withdrawal-num", trans.WithdrawalNum);
            // Date and time are written as separate elements in the local short date and short
            // time formats.
            xsw.WriteElement("withdrawal-date", trans.WithdrawalDate.ToString("d", Trl.LocalFormat));
            xsw.WriteElement("withdrawal-time", trans.WithdrawalDate.ToString("t", Trl.LocalFormat));
            xsw.WriteElement("bookkeeping-date", trans.BookkeepingDate.ToString("d", Trl.LocalFormat));
            MC.WriteElemInWithdrawalTransaction(xsw, "operation-type", "DRAWER");

            xsw.WriteElement("withdrawal-code", with.Code);
            xsw.WriteElement("withdrawal-description", with.Description);
            xsw.WriteElement("amount", trans.Amount);
            xsw.WriteElement("withdrawal-type", trans.WithdrawalType.ToString());
            xsw.WriteElement("comment-text", trans.CommentText);
            xsw.WriteElement("currency", trans.Currency);
            xsw.WriteElement("currency-ratio", trans.CurrencyRatio);

            foreach (DbWithdrawalTransItem item in trans.Items)
            {
                xsw.WriteStartElement("withdrawal-trans-item");

                // shorten the description so that it is displayed correctly with a total width of 18 on all printers
                string desc = item.Description;
                // Currency descriptions are cut to 10 characters and all others to 18; for example
                // a 20-character card name keeps its first 18 characters.
                if (item.PaymentType == DbWithdrawalTransItem.PaymentTypes.Currencies && desc.Length > 10)
                {
                    desc = desc.Substring(0, 10);
                }
                else if (desc.Length > 18)
                    desc = desc.Substring(0, 18);

                xsw.WriteElement("payment_type", item.PaymentType);
                xsw.WriteElement("description", desc);
                if (item.PaymentType == DbWithdrawalTransItem.PaymentTypes.NotesCoins) xsw.WriteElement("payment_id", item.PaymentID);
                if (item.PaymentType == DbWithdrawalTransItem.PaymentTypes.CreditCards) xsw.WriteElement("creditcard_id", item.CreditCardID);
                if (item.PaymentType == DbWithdrawalTransItem.PaymentTypes.Vouchers) xsw.WriteElement("voucher_id", item.VoucherID);
                // Currency items keep their quantity as it is, while every other type writes it
                // through Convert.ToInt32.
                if (item.PaymentType == DbWithdrawalTransItem.PaymentTypes.Currencies)
                {
                    xsw.WriteElement("currency_id", item.CurrencyID);
                    xsw.WriteElement("quantity", item.Quantity);
                }
                else
                    xsw.WriteElement("quantity", Convert.ToInt32(item.Quantity));

                xsw.WriteElement("value", item.Value);
                xsw.WriteElement("total_amount", item.TotalAmount);

                foreach (DbWithdrawalCurrencies details in item.CurrenciesDetails)
                {
                    xsw.WriteStartElement("withdrawal-trans-curr");

                    xsw.WriteElement("count_ident", Convert.ToInt32(details.CountID));
                    xsw.WriteElement("quantity", Convert.ToDecimal(details.NewQuantity));
                    xsw.WriteElement("value", Convert.ToDecimal(details.NewValue));

                    // Each pair of plugin hooks is called just before and just after an element is
                    // closed, so a plugin can add children inside the element or siblings after
                    // it.
                    PM.SerializeToPrinterWithdrawalTransItemInElement(xsw, details);
                    xsw.WriteEndElement(); //withdrawal-trans-curr
                    PM.SerializeToPrinterWithdrawalTransItemOutOfElement(xsw, details);
                }

                PM.SerializeToPrinterWithdrawalTransItemInElement(xsw, item);
                xsw.WriteEndElement(); //withdrawal-trans-item
                PM.SerializeToPrinterWithdrawalTransItemOutOfElement(xsw, item);
            }

            PM.SerializeToPrinterWithdrawalTransItemInElement(xsw, trans);
            xsw.WriteEndElement();
            PM.SerializeToPrinterWithdrawalTransItemOutOfElement(xsw, trans);

            string xml = xsw.ToString();
            Trace.Trc("Withdrawal transaction printout. XML data:");
            Trace.Trc(xml);

            // read the withdrawal template service
            string template = DB.GetTemplateByIDOrFile(with.TemplateId, "WithdrawalTemplate.xslt");

            // A blank template skips printing and journalling entirely; the XML has already been
            // traced by then.
            if (template.Trim() != "")
            {
                if (IsFiscalPrinterPresent())
                    CoordinEvent(BLogicEvents.PrintFiscalDepositOrWithdrawCash, xml);

                string html;
                // Page-paragraph templates use the page transform and the receipt/invoice copy
                // printout, and other templates use the plain transform and PrintBill01; the
                // France processing step is applied to the HTML in both cases.
                if (QUAVORIX.FrontEnd.Templates.XMLTransformer.IsPageParagraphTemplate(template))
                    html = TransformXmlDataPageProcess(xml, template);
                else
                    html = TransformXmlData(xml, template);
                html = TemplateHelper.ProcessWithdrawalPrintForFrance(html);
                if (template != "" && QUAVORIX.FrontEnd.Templates.XMLTransformer.IsPageParagraphTemplate(template))
                    PrintReceiptInvoice(html, SlipPrinterPrinterData.PrintType.Copy);
                else
                    PrintBill01(html);

                JM.JournalTime(this, "----------->\r\n");
                // The HTML is sent to the PrintJournal event, and the string it returns is written
                // to the journal between the arrow markers.
                JM.Journal(this, // prints empty lines if required
                    (string)CoordinEvent(BLogicEvents.PrintJournal, html)
                    );
                JM.JournalTime(this, "<-----------\r\n");
            }
        }
    }
}
