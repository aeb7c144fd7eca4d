/*
 * Handles till keys for customers, software versions and removing or negating items in a
 * transaction. Customer functions open search or edit dialogs and then add the chosen customer or
 * save the edited record with an activity log entry. Item functions start from the selected item
 * of the transaction, or from its last top-level item. They check named permissions, change the
 * item tree, then recalculate totals and refresh the item list. Deletions, voids, offers and
 * discards are written to the journal, and some of them also to the activity log.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
    using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
    using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
    using QUAVORIX.FrontEnd.UserInterface.Interfaces;
    using QUAVORIX.Core.DataClasses;
    using QUAVORIX.DbHelper;
    using QUAVORIX.Core.Debug;
    using QUAVORIX.Promotion.Interop;
    using QUAVORIX.Translation;
    using QUAVORIX.Update.Components;
    using QUAVORIX.Utilities;

    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository {

        /// <summary>
        /// Requires the CardNumberManualInput permission. The barcode reader is disabled while the
        /// dialog is open and enabled again afterwards. functionParameter is cast to
        /// StringMatchingMode to choose how the search text is matched.
        /// </summary>
        void ProcessSearchCustomerExtended(int functionParameter) {
            if (CheckPermission("CardNumberManualInput")) {
                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable, null);

                CustomerExtendedSearchParameters param = new CustomerExtendedSearchParameters(Trl.T("Search customers"), (StringMatchingMode)functionParameter);

                CustomerExtendedSearchResult result;

                if (CustExtendedSearch(param, out result)) {
                    if (result != null && result.Customer != null) {
                        // When the result carries card Info, the customer is added from it;
                        // otherwise it is added by card number alone.
                        if(result.Info != null) {
                            AddCustomer(result.Info, null, true, true);
                        } else {
                            AddCustomer(null, result.Customer.CardNum, true, true);
                        }
                    }
                }

                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable, null);
            }
        }

        /// <summary>
        /// updateResult stays UpToDate unless the operator confirms and the updater accepts the
        /// chosen version, so the logging and shutdown branch runs only in that case. Any exception
        /// is logged and swallowed, so the key never propagates a failure to the caller.
        /// </summary>
        void ProcessForceVersion(Transaction transaction) {
            UpdateResult updateResult = UpdateResult.UpToDate;
            try {
                ForceVersionManager versions = new ForceVersionManager(this);
                List<ForceVersionManager.UpdaterVersionInfo> available = versions.ReadAvailableVersions();

                ForceVersionManager.UpdaterVersionInfo updaterVersionInfo = versions.ChooseVersion(available);
                if (updaterVersionInfo != null) {
                    // Declining the question returns before anything is changed or logged.
                    if (!MsgQuestion(Trl.T("Overriding of current version with {0} requires restart\r\nContinue?", updaterVersionInfo.Version), 60)) {
                        return;
                    }

                    // The pattern match skips the version change when the event returns null or
                    // something other than an Updater. StopUpdateManager.Save runs only after
                    // SetNextVersion has succeeded.
                    if (this.CoordinEvent(BLogicEvents.GetAutoUpdateComponent, null) is Updater updater && updater.SetNextVersion(updaterVersionInfo.Version.ToString(), updaterVersionInfo.FullPath, updaterVersionInfo.IsBackup, updaterVersionInfo.IsMostRecent)) {
                        updateResult = UpdateResult.RestartRequired;
                        new StopUpdateManager(this, updater).Save();
                    }
                }

                if (updateResult != UpdateResult.UpToDate) {
                    // updaterVersionInfo is non-null here, because updateResult changes only
                    // inside the branch that checked it.
                    TraceVersionChangeToAuditLog(new QUAVORIXVersion(this.GetProductVersion()), updaterVersionInfo.Version, updaterVersionInfo.IsBackup);

                    var activityLog = new DbActivityLog(DB.Till.ID, CurrentOperator);
                    activityLog.SetDataFunctionKey(KeyData.FuncForceVersion);
                    activityLog.Notes1 = Trl.T("Force {0} version {1}", updaterVersionInfo.IsBackup ? Trl.T("backup") : string.Empty, updaterVersionInfo.Version);
                    DB.InsertActivityLog(transaction?.GUID, activityLog);

                    // The process exit code carries the numeric UpdateResult, here
                    // RestartRequired. The close request is sent as an event that waits for idle,
                    // so the application does not close at once.
                    Environment.ExitCode = (int)updateResult;
                    CoordinEvent(BLogicEvents.CloseAppWhenIdle, null);
                }
            }
            catch (Exception ex) {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Logs only when both versions are non-null and not equal. A different Major value is
        /// logged as a major change and anything else as a minor one, so 3.2 to 3.4 is minor and
        /// 3.9 to 4.0 is major. With isRollback the text reads "Switched from version 3.2 to backup
        /// version 3.1".
        /// </summary>
        public void TraceVersionChangeToAuditLog(QUAVORIXVersion fromVersion, QUAVORIXVersion toVersion, bool isRollback = false) {
            if ((fromVersion != null) && (toVersion != null) && !fromVersion.Equals(toVersion)) {
                string rollbackText = isRollback ? " backup" : string.Empty;
                this.AuditLogManager.Log(null, null, null,
                    LogActivityType.FrontEnd,
                    fromVersion.Major != toVersion.Major ? LogActivity.SoftwareMajorVersionChange : LogActivity.SoftwareMinorVersionChange,
                    $"Switched from version {fromVersion} to{rollbackText} version {toVersion}",
                    this.CurrentOperator?.ID,
                    GetProductVersion());
            }
        }

        void ProcessExtendedCustomerSearch(string field, int functionParameter, int secondaryFunctionParameter) {
            // Builds an extra SQL condition from the field name and number, so field "group_id"
            // and parameter 5 give "AND group_id = 5". The secondary parameter selects the string
            // matching mode.
            var filter = string.Format("AND {0} = {1}", field, functionParameter);
            CardInfo cardInfoResult;
            DbCustomer cardResult;
            if (SearchCustomer(Trl.T("Customer name or card number"), false, (StringMatchingMode)secondaryFunctionParameter, out cardInfoResult, out cardResult, filter)) {
                // When the search returns no card info, the customer is added by the card number
                // of the DbCustomer result.
                if (cardInfoResult != null) {
                    AddCustomer(cardInfoResult, null, true, true);
                } else {
                    AddCustomer(null, cardResult.CardNum, true, true);
                }
            }
        }


        /// <summary>
        /// Additional cards are loaded before the editor opens so that the dialog shows them.
        /// FillCustomer later replaces that list with the cards returned by the dialog.
        /// </summary>
        void ProcessUpdateCustomer(Transaction transaction) {
            if (!CheckPermission("UpdateCustomer")) {
                return;
            }

            CardInfo cardInfoResult;
            DbCustomer cardResult;

            if (SearchCustomerByDescription(Trl.T("Customer name or card number"), false, default(StringMatchingMode), out cardInfoResult, out cardResult)) {
                if (cardResult != null) {
                    GetCustomerAdditionalInformation(cardResult);
                    UpdateCustomer(cardResult, transaction);
                }
            }
        }

        /// <summary>
        /// Reads the customer's additional cards from the central database, keeping only rows valid
        /// at SystemTime. The rows are appended to the existing list rather than replacing it. A
        /// null result leaves the list unchanged.
        /// </summary>
        public void GetCustomerAdditionalInformation(DbCustomer customer) {
            var additionalCards = DataMgr.SelectRecordsFullSQL<DbCustomerAdditionalCards>(DB.CentralDbAccess, $"SELECT * FROM customer_additional_cards WHERE customer_id = {customer.ID} {DbExtensions.GetSQLConditionValidity(SystemTime)}");
            if (additionalCards != null) {
                customer.AdditionalCardsNumbers.AddRange(additionalCards);
            }
        }

        /// <summary>
        /// The same dialog parameters, with payment and price level choices added once, are reused
        /// on every pass. The loop repeats only when the plugin manager cancels the update.
        /// Cancelling the dialog ends the loop.
        /// </summary>
        void UpdateCustomer(DbCustomer customer, Transaction transaction) {
            var parameter = new CustomerInputParameters(Trl.T("Update Customer"), customer, AlphaKeypadCallback);

            AddPayments(parameter);
            AddPriceLevels(parameter);

            bool isCustomerUpdated = false;

            do {
                CustomerInputResult result;
                if (CustomerInput(parameter, out result)) {
                    // FillCustomer writes the dialog values onto the customer before the plugin
                    // check. A cancelled attempt therefore still leaves the in-memory object
                    // changed, though nothing is saved.
                    FillCustomer(customer, result, true);
                    bool bCancel = false;
                    PM.BeforeUpdateCustomer(customer, result, ref bCancel);

                    if (!bCancel) {
                        // The customer row is saved first, then its additional cards are written
                        // from the list that FillCustomer rebuilt, and then an activity entry with
                        // the card number is logged.
                        DB.UpdateCustomer(customer);

                        DB.UpdateCustomerAdditionalCards(customer.AdditionalCardsNumbers, customer.ID);
                        
                        var activityLog = new DbActivityLog(DB.Till.ID, CurrentOperator);
                        activityLog.SetDataFunctionKey(KeyData.FuncUpdateCustomer);
                        activityLog.Notes1 = Trl.T("Customer card");
                        activityLog.Notes2 = customer.CardNum;
                        DB.InsertActivityLog(transaction?.GUID, activityLog);
                        isCustomerUpdated = true;
                    }
                }
                else {
                    // The flag is set here only to leave the loop; no update took place.
                    isCustomerUpdated = true;
                }
            }
            while (!isCustomerUpdated);
        }

        /// <summary>
        /// Copies the dialog result onto a customer and always marks it valid. The card type
        /// decides which of the three price level fields receives PricelevelID. A card type outside
        /// the three cases leaves Type and all price levels unchanged.
        /// </summary>
        static void FillCustomer(DbCustomer customer, CustomerInputResult result, bool isUpdate) {
            customer.IsValid = true;

            customer.CardNum = result.CardNum;

            customer.Description = result.Description;

            switch (result.CardType) {
                case CustomerInputResult.CardTypes.Credit:
                    customer.Type = DbCustomer.Types.Credit;
                    customer.CreditPricelevelID = result.PricelevelID;
                    break;
                case CustomerInputResult.CardTypes.Prepayment:
                    customer.Type = DbCustomer.Types.Prepayment;
                    customer.PrepayPricelevelID = result.PricelevelID;
                    customer.CurrentPrepayMode = result.PrepayMode;
                    break;
                case CustomerInputResult.CardTypes.Identification:
                    customer.Type = DbCustomer.Types.Identification;
                    customer.IdentificationPricelevelID = result.PricelevelID;
                    break;
            }

            // The same PaymentID is stored as both the credit and the prepayment payment.
            customer.CreditPaymentID = result.PaymentID;
            customer.PrepayPaymentID = result.PaymentID;

            customer.Street = result.Street;
            customer.City = result.City;
            customer.ZipCode = result.ZIP;
            customer.State = result.State;
            customer.Country = result.Country;
            customer.FiscalCode = result.FiscalCode;
            customer.VatNumber = result.VatNumber;

            // Only new customers get an open validity range from DateTime.MinValue to
            // DateTime.MaxValue and the null markers for their limits. Updates keep the stored
            // values.
            if (!isUpdate) {
                customer.ValidFrom = DateTime.MinValue;
                customer.ValidTo = DateTime.MaxValue;

                customer.PrepayLimitLow = DbCustomer.PrepayLimitLowNullValue;
                customer.PrepayLimitHigh = DbCustomer.PrepayLimitHighNullValue;
                customer.CreditLimitHigh = DbCustomer.CreditLimitHighNullValue;
            }

            // The additional card list is rebuilt from the dialog, and each card is stamped with
            // the current customer.ID.
            customer.AdditionalCardsNumbers = new List<DbCustomerAdditionalCards>();
            foreach (IExpirableCard card in result.CustomerAdditionalCards) {
                
                var removedCard = new DbCustomerAdditionalCards(card) { customerID = customer.ID };
                customer.AdditionalCardsNumbers.Add(removedCard);
            }

            customer.Title = result.Title;
            customer.C_o = result.C_o;
            customer.Phone = result.Phone;
            customer.Fax = result.Fax;
            customer.Email = result.Email;
            customer.Anniversary = result.Anniversary;
        }

        /// <summary>
        /// Looks up the customer by card number and reprints every bill number returned for that
        /// card today. functionParameter is passed unchanged to each ReprintBill call. An unknown
        /// card shows an error, and an empty list shows an info message.
        /// </summary>
        public void PrintCustomerDailyBills(string cardNum, int functionParameter) {
            var customer = DB.GetCustomerByCardNum(cardNum, false);
            if (customer == null) {
                MsgError(Trl.T("Card number {0} not found", cardNum));
                return;
            }

            var transNums = DB.GetDailyTransactionNums(customer.CardNum);
            if (transNums.Length == 0) {
                MsgInfo(Trl.T("There are no bills for specified card today"));
                return;
            }

            foreach (int t in transNums) {
                ReprintBill(t, 0, functionParameter, 0, DateTime.MinValue, true);
            }
        }

        /// <summary>
        /// Needs an open transaction, the NegativeArticle permission and the fiscal printer's
        /// acceptance of the function. With nothing selected, it toggles negative entry for the
        /// next articles. With a selected article or menu, it adds a negated copy next to it.
        /// </summary>
        public void ProcessNegativeArticleKey(bool persistent) {
            if (CurrentTransaction == null) {
                return;
            }

            if (!CheckPermission("NegativeArticle")) {
                return;
            }

            // The persistent flag is passed to the fiscal printer as 1 or 0.
            var opFunc = new QUAVORIXFunctionsFiscalManagement(
                KeyData.KeyNegativeArticle,
                persistent ? 1 : 0, 0, Trl.T("Unsupported function"));

            // The event result is cast straight to bool. When the printer does not manage the
            // function, its message is shown, if it has one.
            if (!(bool)CoordinEvent(BLogicEvents.FiscalPrinterManagesFunction, opFunc)) {
                if (!string.IsNullOrEmpty(opFunc.ErrorMessageNotManaged)) {
                    MsgError(opFunc.ErrorMessageNotManaged);
                }
                return;
            }
            var item = CurrentTransaction.GetSelected();

            if (item == null) { 
                // In persistent mode, the first press turns both flags on. A later press clears
                // both flags.
                if (persistent) {
                    if (CurrentTransaction.PersistentNegativeQuantity) {
                        CurrentTransaction.PersistentNegativeQuantity = false;
                        CurrentTransaction.NegativeQuantity = false;
                    } else {
                        CurrentTransaction.PersistentNegativeQuantity = true;
                        CurrentTransaction.NegativeQuantity = true;
                    }
                    UserDisplay.PersistentNegativeArticle(CurrentTransaction.PersistentNegativeQuantity);
                }
                else {
                    // A non-persistent press with a negative entry pending clears only
                    // NegativeQuantity and leaves the persistent flag as it was. Otherwise it arms
                    // a one-shot negative entry and switches persistent mode off.
                    if (CurrentTransaction.NegativeQuantity) {
                        CurrentTransaction.NegativeQuantity = false;
                    }
                    else {
                        CurrentTransaction.PersistentNegativeQuantity = false;
                        CurrentTransaction.NegativeQuantity = true;
                    }

                    UserDisplay.NegativeArticle(CurrentTransaction.NegativeQuantity);
                }

                RefreshTransactionItems();
                return;
            }

            if (item.ItemType == TransItem.ItemTypes.TransArticle) {
                var transArt = (TransArticle)item;
                if (transArt.Deleted) {
                    MsgError(Trl.T("Unable to get a negative article from a voided article."));
                    return;
                }

                // Articles with a causal and cover articles are ignored without a message.
                if (transArt.ArticleCausal != null || transArt.IsCoverArticle) {
                    return;
                }

                // Automatic additions and containers are replaced by their owning article, so that
                // the whole article is negated.
                if (transArt.Data.IsAutomaticAddition || transArt.Data.IsContainer) {
                    transArt = transArt.Owner as TransArticle;
                    if (transArt == null) {
                        MsgError(Trl.T("Unable to get addition or container owner"));
                        return;
                    }
                }

                // Inside a menu, the quantities of all articles with the same code are summed. A
                // total below 1 means nothing is left to return, so the selection and negative
                // flag are cleared instead.
                if (transArt.Owner is TransMenuItem) {
                    var transMenuItem = (TransMenuItem)transArt.Owner;
                    var qty = 0m;
                    for (int i = 0; i < transMenuItem.SubItemsCount; i++) {
                        if (transMenuItem[i] is TransArticle) {
                            TransArticle tra = (TransArticle)transMenuItem[i];
                            if (tra.Data.Code == transArt.Data.Code) {
                                qty += tra.GetQuantity(this);
                            }
                        }
                    }

                    if (qty < 1m) {
                        transArt.ClearSelection(this);
                        CurrentTransaction.NegativeQuantity = false;
                        RefreshTransactionItems();
                        return;
                    }
                }

                // The copy carries delete operator 0 and, as supervisor, whoever granted the
                // NegativeArticle permission.
                var newItem = (TransArticle)transArt.GetACopy(this);
                newItem.SetDeleteOperatorID(this, 0);
                newItem.SupervisorID = PermissionGranterID("NegativeArticle");
                decimal oldQty = 0m;
                // A not-counted article gets its quantity inverted when it has no barcode price,
                // and ChangeSign otherwise. In this branch oldQty stays 0, which the sub-item loop
                // relies on.
                if (!newItem.GetIsCountedArticle(this)) {
                    if (newItem.barcodePrice == 0m) {
                        newItem.SetNotCountedQty(this, (-1) * newItem.GetNotCountedQty(this));
                    }
                    else {
                        newItem.ChangeSign(this);
                    }
                }
                else {
                    // A counted article defaults to returning the whole quantity. For an original
                    // of 5, oldQty is -5 and the keypad opens with "-5". Entering -2 returns two
                    // items, entering -8 is clamped back to -5, and entering 0 aborts. Cancelling
                    // the keypad also aborts.
                    oldQty = (-1) * newItem.GetQuantity(this);
                    if (Math.Abs(oldQty) > 1) {
                        var parameters = new KeypadParameters(Trl.T("Quantity to return"), 20) { Decimals = 0, DefaultValue = oldQty.ToString() };
                        KeypadResult result;
                        if (NumericKeypad(parameters, out result)) {
                            oldQty = result.DecimalValue;
                        }
                        else {
                            return;    
                        }
                    }

                    if (Math.Abs(oldQty) > Math.Abs(newItem.GetQuantity(this))) {
                        oldQty = (-1) * newItem.GetQuantity(this);
                    }
                    if (oldQty == 0) {
                        return;
                    }
                    newItem.SetQuantity(this, oldQty);
                    // itemVoided is a scratch copy with the opposite quantity, used only to get
                    // the price the negative item must mirror. If the two totals differ, the
                    // negative total is forced to be the exact opposite.
                    var itemVoided = (TransArticle)transArt.GetACopy(this);
                    itemVoided.SetQuantity(this, -oldQty);

                    if (newItem.GetTotalPrice(this) != -itemVoided.GetTotalPrice(this)) {
                        newItem.SetTotalPrice(-itemVoided.GetTotalPrice(this));
                    }
                }

                // The age check runs only when the resulting quantity is positive. It passes the
                // transaction's age fields by ref, so the check can update them.
                if (newItem.GetSafeQuantity(this) > 0m
                    && !IsCustomerAgeValid(transArt.Data,
                        ref CurrentTransaction.CurrentCustomerAge,
                        ref CurrentTransaction.MaxCheckAgeResult,
                        CurrentTransaction.GetCurrentCustomerBirthDate(this))) {
                    return;
                }

                // Promotion and discount amounts are negated so that they offset those of the
                // original article.
                if (newItem.PromotionValues != null) {
                    foreach (PromotionValue value in newItem.PromotionValues) {
                        if (value.Amount.HasValue) {
                            value.Amount = -value.Amount.Value;
                        }
                    }
                }

                if (newItem.DiscountValues != null) {
                    foreach (DiscountValue discValue in newItem.DiscountValues) {
                        discValue.Amount = -discValue.Amount;
                    }
                }

                // Resetting the printed status and Resumed makes the copy count as a new,
                // unprinted entry.
                newItem.SetPrintedStatus(this, TransArticle.PrintedStatuses.NeverAnalyzed);
                newItem.Resumed = false;

                // Sub-articles of the original, searched recursively, are copied and negated the
                // same way. Counted sub-items take oldQty when it is set, so returning 2 of 3
                // gives each of them quantity -2. Otherwise they negate their own quantity.
                foreach (TransArticle subItem in transArt.GetItems(typeof(TransArticle), true)) {
                    var tmp = (TransArticle)subItem.GetACopy(this);
                    tmp.SetDeleteOperatorID(this, 0);
                    if (!tmp.GetIsCountedArticle(this)) {
                        tmp.SetNotCountedQty(this, (-1) * tmp.GetNotCountedQty(this));
                    } else {
                        if (oldQty != 0) {
                            tmp.SetQuantity(this, oldQty);
                        } else {
                            tmp.SetQuantity(this, (-1) * tmp.GetQuantity(this));
                        }
                    }
                    
                    if (tmp.PromotionValues != null) {
                        foreach (PromotionValue value in tmp.PromotionValues) {
                            if (value.Amount.HasValue) {
                                value.Amount = -value.Amount.Value;
                            }
                        }
                    }

                    if (tmp.DiscountValues != null) {
                        foreach (DiscountValue discValue in tmp.DiscountValues) {
                            discValue.Amount = -discValue.Amount;
                        }
                    }

                    tmp.SetPrintedStatus(this, TransArticle.PrintedStatuses.NeverAnalyzed);
                    tmp.Resumed = false;
                    tmp.SupervisorID = PermissionGranterID("NegativeArticle");
                    newItem.AddItem(this, tmp);
                }

                // The negative item is added under the same owner as the original article, so it
                // sits beside it.
                transArt.Owner.AddItem(this, newItem);

                var menu = newItem.OwnerMenu;
                // A menu that was generated automatically is deconstructed, because the quantity
                // of its contents has changed.
                if (menu != null && menu.GeneratedAutomatically) {
                    CurrentTransaction.DeconstructMenu(this, menu, DbMenu.DeconstructionContext.ChangeOfQuantity);
                }

                // If the plugin manager rejects the new article, it is removed again and the
                // totals are recalculated.
                bool cancelled = !PM.AfterAddArticle(newItem, null);
                if (cancelled) {
                    transArt.Owner.DeleteItem(this, newItem);
                    CurrentTransaction.CalculateTransTotal(this);
                    return;
                }

                UpdateDisplays(display => display.Article(newItem));

                // Additions are not recorded as the last article entered, so the delete-last and
                // void-last keys do not target them.
                if (!newItem.Data.IsAddition) {
                    CurrentTransaction.LastArticleEntered = newItem;
                }

                CurrentTransaction.ClearSelection(this);
                CurrentTransaction.CalculateTransTotal(this);
                RefreshTransactionItems();
            }
            else if (item is TransMenu) {
                // The menu is copied before it is checked, so the Deleted and causal tests are
                // made on the copy. The copy is marked as not automatic so that it is kept as
                // entered, and its sign is flipped. The age check runs only if the resulting
                // quantity is positive.
                TransMenu menu = (TransMenu)item.GetACopy(this,true);

                if (menu.Deleted) {
                    MsgError(Trl.T("Unable to get a negative menu from a voided menu."));
                    return;
                }

                if (menu.ArticleCausal != null) {
                    return;
                }

                menu.GeneratedAutomatically = false;

                menu.ChangeSign(this);

                if (menu.GetQuantity(this) > 0 && !menu.InspectMenuForCheckAge(this, CurrentTransaction)) {
                    MsgError(Trl.T("It is not possible to add a Menu because customer age."));
                    return;
                }

                menu.SupervisorID = PermissionGranterID("NegativeArticle");
                CurrentTransaction.AddItem(this,menu);
                bool articlesCancelled = false;
                // Each article of the new menu is passed to the plugin manager. The first
                // rejection stops the loop and removes the whole menu.
                foreach (TransArticle transItem in menu.GetItems(TransItem.ItemTypes.TransArticle,true)) {
                    bool cancelled = !PM.AfterAddArticle(transItem, null);
                    if (cancelled) {
                        articlesCancelled = true;
                        break;
                    }
                }
                if (articlesCancelled) {
                    CurrentTransaction.DeleteItem(this, menu, true);
                }
                CurrentTransaction.CalculateTransTotal(this);
                RefreshTransactionItems();
                return;
            }
        }

        /// <summary>
        /// Passes the selected item, which may be null, to VoidArticle with the current operator.
        /// </summary>
        internal void ProcessVoidArticleKey(Transaction transaction) {
            TransItem item = transaction.GetSelected();
            VoidArticle(transaction, item, CurrentOperator, true);
        }

        /// <summary>
        /// Returns false when there is no transaction or it has no items. The voidWithoutPermission
        /// flag is true only when an operator is logged in and forceVoidAll is false. Selection is
        /// cleared and GetKeyBuffer is called before everything is voided and the transaction
        /// closed.
        /// </summary>
        public bool ProcessVoidAllArticles(bool forceVoidAll = false) {
            if (CurrentTransaction == null) {
                return false;
            }
            if (CurrentTransaction.SubItemsCount == 0) {
                return false;
            }
            bool voidWithoutPermission = CurrentOperator != null && !forceVoidAll;
            CurrentTransaction.ClearSelection(this);
            CurrentTransaction.GetKeyBuffer(this);

            return VoidAllArticlesAndClose(CurrentTransaction, CurrentOperator, voidWithoutPermission);
        }

        /// <summary>
        /// Same as the overload below, with the current operator.
        /// </summary>
        void LogItemOperationToJournal(TransItem item, LogItemOperationType op, Transaction transaction) {
            LogItemOperationToJournal(item, op, this.CurrentOperator, transaction);
        }

        /// <summary>
        /// Turns an item operation into journal text, and for some operations into activity log
        /// entries. Article deletions log a cancel entry for the article and for each direct
        /// addition under it. Menus get a cancel entry unless the operation is an offer, a discard
        /// or the resumption of either.
        /// </summary>
        void LogItemOperationToJournal(TransItem item, LogItemOperationType op, DbOperator quavorixOperator, Transaction transaction) {
            string opText;
            if (op == LogItemOperationType.DeleteItem && item is TransArticle) {
                DbActivityLog deletionLog;
                var article = (TransArticle)item;
                deletionLog = new DbActivityLog(this.DB.Till.ID, quavorixOperator);
                deletionLog.SetDataCancelArticle(article.Data.ID, article.GetSafeQuantity(this), article.GetTotalPrice(this));
                this.DB.InsertActivityLog(transaction?.GUID, deletionLog);
                // Walks the sub-items from last to first, and only additions get their own cancel
                // entry.
                for (int i = article.SubItemsCount - 1; i >= 0; i--) {
                    if (article[i] is TransArticle) {
                        var subArticle = (TransArticle)article[i];
                        if (subArticle.Data.IsAddition) {
                            deletionLog = new DbActivityLog(this.DB.Till.ID, quavorixOperator);
                            deletionLog.SetDataCancelArticle(subArticle.Data.ID, subArticle.GetSafeQuantity(this), subArticle.GetTotalPrice(this));
                            this.DB.InsertActivityLog(transaction?.GUID, deletionLog);
                        }
                    }
                }
            }
            switch (op) {
            case LogItemOperationType.DeleteItem:
                // Deleted subsidies and customers are worded as canceled, and all other items as
                // deleted.
                if (item is TransSubsidy || item is TransCustomer) {
                    opText = QUAVORIX.Translation.Trl.TS("canceled");
                }
                else {
                    opText = QUAVORIX.Translation.Trl.TS("deleted");
                }
                break;
            case LogItemOperationType.VoidItem:
                opText = QUAVORIX.Translation.Trl.TS("void");
                break;
            case LogItemOperationType.ResumeVoidItem:
                opText = QUAVORIX.Translation.Trl.TS("void canceled");
                break;
            case LogItemOperationType.OfferItem:
                opText = QUAVORIX.Translation.Trl.TS("offered");
                break;
            case LogItemOperationType.ResumeOfferItem:
                opText = QUAVORIX.Translation.Trl.TS("offer canceled");
                break;
            case LogItemOperationType.DiscardItem:
                opText = QUAVORIX.Translation.Trl.TS("discarded");
                break;
            case LogItemOperationType.ResumeDiscardItem:
                opText = QUAVORIX.Translation.Trl.TS("discard canceled");
                break;
            // Any operation not listed falls back to the "deleted" wording.
            default:
                opText = QUAVORIX.Translation.Trl.TS("deleted");
                break;
            }
            if (item is TransArticle) {
                var article = item as TransArticle;
                this.JM.JournalTime(this,
                    QUAVORIX.Translation.Trl.TS("Article {0}: {1} {2}. Price: {3:N}", opText, article.Data.Code, article.Data.Description, article.GetTotalPrice(this)));
            }
            else if (item is TransMenu) {
                var menu = item as TransMenu;
                this.JM.JournalTime(this,
                    QUAVORIX.Translation.Trl.TS("Menu {0}: {1} {2}. Price: {3:N}", opText, menu.Data.Code, menu.Data.Description, menu.GetTotalPrice(this)));
                switch (op) {
                case LogItemOperationType.OfferItem:
                case LogItemOperationType.DiscardItem:
                case LogItemOperationType.ResumeOfferItem:
                case LogItemOperationType.ResumeDiscardItem:
                    break;
                default:
                    var activityLog = new DbActivityLog(this.DB.Till.ID, quavorixOperator);
                    activityLog.SetDataCancelMenu(menu.Data.ID, menu.GetQuantity(this), menu.GetTotalPrice(this));
                    this.DB.InsertActivityLog(transaction?.GUID, activityLog);
                    break;
                }
            }
            else if (item is TransSubsidy) {
                var subsidy = item as TransSubsidy;
                this.JM.JournalTime(this, QUAVORIX.Translation.Trl.TS("Subsidy {0}: {1} {2}", opText, subsidy.GetData(this).Code, subsidy.GetData(this).Description));
            }
            else if (item is TransCustomer) {
                var customer = item as TransCustomer;
                // The customer code and a space are printed only when the code is not empty. Code
                // "C1", card "123" and description "Alpha" give "C1 123 Alpha".
                this.JM.JournalTime(this, QUAVORIX.Translation.Trl.TS("Customer {0}: {1}{2} {3}", opText, customer.Data.Code != "" ? customer.Data.Code + " " : "", customer.Data.CardNum, customer.Data.Description));
            }
        }

        /// <summary>
        /// With no selection, the last top-level item of the transaction is deleted instead.
        /// </summary>
        void ProcessDeleteKey(Transaction transaction) {
            TransItem item = transaction.GetSelected();
            if (item == null && transaction.SubItemsCount > 0) {
                item = transaction[transaction.SubItemsCount - 1];
            }
            if (item == null) {
                return;
            }
            DeleteTransactionItem(item, transaction);
        }

        /// <summary>
        /// Clears the selection and removes the last top-level item only when it is neither an
        /// article nor a menu.
        /// </summary>
        void ProcessEraseLastKey(Transaction transaction) {
            if (transaction.SubItemsCount > 0) {
                transaction.ClearSelection(this);
                var item = transaction[transaction.SubItemsCount - 1];
                if (item == null) {
                    return;
                }
                if (item is TransArticle || item is TransMenu) {
                    return;
                }
                DeleteTransactionItem(item, transaction);
            }
        }

        /// <summary>
        /// Scans top-level items from the end for the newest menu or non-cover article. It returns
        /// that item only if it is also the transaction's LastArticleEntered. Otherwise, or with no
        /// transaction, it returns null.
        /// </summary>
        public TransItem GetLastTransArticleOrTransMenu() {
            TransItem transItem = null;

            if (this.CurrentTransaction == null) {
                return null;
            }

            for (int i = this.CurrentTransaction.SubItemsCount - 1; i >= 0; i--) {
                transItem = this.CurrentTransaction[i];
                if ((transItem.ItemType == TransItem.ItemTypes.TransArticle && !((TransArticle)transItem).IsCoverArticle) || transItem.ItemType == TransItem.ItemTypes.TransMenu) {
                    break;
                }
            }
            if (transItem is TransArticle || transItem is TransMenu) {
                if (transItem == this.CurrentTransaction.LastArticleEntered) {
                    return transItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Needs the DeleteLastItem permission. LastArticleEntered is cleared only when the
        /// deletion succeeds. When no matching last article or menu exists, it falls back to
        /// erasing the last non-article item.
        /// </summary>
        void ProcessDeleteOnlyLastKey(Transaction transaction) {
            if (transaction.SubItemsCount > 0) {
                if (!CheckPermission("DeleteLastItem")) return;
                TransItem item = this.GetLastTransArticleOrTransMenu();
                if (item != null) {
                    transaction.ClearSelection(this);
                    if (DeleteTransactionItem(item, transaction)) {
                        transaction.LastArticleEntered = null;
                    }
                }
                else {
                    ProcessEraseLastKey(CurrentTransaction);
                    RefreshTransactionItems();
                }
            }
        }

        /// <summary>
        /// Needs the VoidLastItem permission. An item entered by another operator also needs
        /// DeleteChangeItemsOfOtherOp when an operator is logged in. Supplements are removed before
        /// the void and reactivated after it, in that order.
        /// </summary>
        internal void ProcessVoidOnlyLastKey(Transaction transaction) {
            if (transaction.SubItemsCount > 0) {
                if (!CheckPermission("VoidLastItem")) return;
                TransItem item = this.GetLastTransArticleOrTransMenu();
                if (item != null) {
                    if (this.CurrentOperator != null && item.OperatorID != this.CurrentOperator.ID && !this.CheckPermission("DeleteChangeItemsOfOtherOp")) {
                        return;
                    }
                    this.SupplementsManager.RemoveArticlesSupplementsOnVoidingItem(item);

                    VoidItem(item, "VoidLastItem");

                    this.SupplementsManager.ReactivateSupplementsOnVoidedItem(item);
                }
            }
        }

        /// <summary>
        /// Returns false only when the item has attributes prohibited by the transaction's dietary
        /// filter and the operator declines the question. Items without an owner transaction, types
        /// other than articles and menus, and any exception all return true.
        /// </summary>
        private bool CheckDietaryLists(TransItem itemToCheck, string errorMessage) {
            bool includesProhibitedAttributes;
            try {
                if (itemToCheck.OwnerTransaction == null) {
                    return true;
                }
                TransArticle article = itemToCheck as TransArticle;
                TransMenu menu = itemToCheck as TransMenu;
                includesProhibitedAttributes = false;
                bool includesAttributes;
                if (article != null) {
                    this.DB.CheckCurrentCategories(typeof(DbArticle), article.Data.ID, out includesProhibitedAttributes, out includesAttributes
                        , itemToCheck.OwnerTransaction.DietaryAttributesToFilter);
                }
                else if (menu != null) {
                    this.DB.CheckCurrentCategories(typeof(DbMenu), menu.Data.ID, out includesProhibitedAttributes, out includesAttributes
                        , itemToCheck.OwnerTransaction.DietaryAttributesToFilter);
                }
                if (includesProhibitedAttributes) {
                    var message = errorMessage;
                    if (!this.MsgQuestion(message)) {
                        return false;
                    }
                }
            }
            catch (Exception e) {
                Trace.LogException(e, false);
            }
            return true;
        }
    }
}
