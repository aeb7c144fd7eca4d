using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.DataClasses.SuggestedSale;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.SwapManager;
using QUAVORIX.FrontEnd.BusinessLogic.MultiCountry;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Persist.Base;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        /// <summary>
        /// Swaps a menu for one the operator picks. Returns menuId unchanged when the item fails
        /// the swap check or has no swap menus.
        /// </summary>
        private int GetSwapMenuId(int menuId, Transaction transaction)
        {
            {
                //Get the menu data, for which we need swapping menus.
                var menuData = DB.GetMenuByID(menuId);

                //Load the swapping set.
                menuData.SwappingSet = DB.LoadMenuSwaps(menuId);

                //Check if item is valid for swap, just in case.
                if (!SwapManager.IsValidForSwap(this, new TransMenu(this.DB.Counters.GetNextTransItemID(), this.DB.Till.ID, this.CurrentOperator,
                    this.DB.Till.ID, this, transaction, menuData)))
                {
                    // The probe TransMenu takes a fresh ID from DB.Counters on every call, even
                    // when the swap is refused here.
                    Trace.Log("Item not valid for swapping! Function not executed.");
                    return menuId;
                }

                //Reload the swap menus, as items validity can require different swapping sets.
                menuData.SwappingSet = DB.LoadMenuSwaps(menuId);

                //If we have no swapping menus, return the menu itself.
                if (menuData.SwappingSet.Count == 0)
                {
                    Trace.Log("No swapping menus found for the selected menu !");
                    return menuId;
                }

                string message;

                // The chooser's message is ignored. If ChooseMenu returns null because nothing was
                // chosen, the menu itself is returned.
                var chosenMenu = ChooseMenu(menuData.SwappingSet.ToArray(), out message);

                return chosenMenu?.ID ?? menuId;
            }
        }

        /// <summary>
        /// Returns articleCode itself when the article has no swapping articles, otherwise the code
        /// of the chosen one.
        /// </summary>
        private string GetSwapArticleCode(string articleCode, int? pricelevelId)
        {
            {
                //Get the article data for which we need swapping articles.
                var articleData = SelectArticleByCode(articleCode, pricelevelId, true);

                //If we have no swapping articles, return the article itself.
                if (articleData.SwappingSet().Count == 0)
                {
                    return articleCode;
                }

                // If the operator cancels and ChooseArticle returns null, the article itself is
                // returned.
                articleData = GetSelectedArticle(articleData.SwappingSet());

                return articleData?.Code ?? articleCode;
            }
        }

        /// <summary>
        /// Shows the article chooser for the given set without the two ChooseArticle options, and
        /// discards its message. It may return null when nothing is chosen.
        /// </summary>
        private DbArticle GetSelectedArticle(List<DbArticle> swappingSet)
        {
            string message;

            var sellectedArticle = ChooseArticle(swappingSet.ToArray(), false, false, out message);

            return sellectedArticle;
        }

        /// <summary>
        /// Loads swaps only when the set is still null. An already loaded set, even an empty one,
        /// is kept as it is.
        /// </summary>
        private void ReloadSwappingSet(TransMenu menu)
        {
            menu.Data.SwappingSet = menu.Data.SwappingSet ?? DB.LoadMenuSwaps(menu.Data.ID);
        }

        /// <summary>
        /// Totals must be recalculated before the item list and the displays are refreshed,
        /// otherwise the displays show the old total.
        /// </summary>
        private void RefreshSwappedItems(TransItem selectedItem, Transaction transaction)
        {
            // A Transaction is itself a TransItem, so it recalculates its own total. Any other
            // item recalculates its owner's total. A null item skips the recalculation but still
            // refreshes.
            if (selectedItem is Transaction item)
            {
                item.CalculateTransTotal(this);
            }
            else
            {
                selectedItem?.OwnerTransaction.CalculateTransTotal(this);
            }

            RefreshTransactionItems(false);

            UpdateDisplays(display => { display.Total(transaction); });
        }

        /// <summary>
        /// Returns the ID of the chosen article or menu, or 0 when item is null, has no swaps, or
        /// the operator picks nothing. A non-null swappingSubset limits the choice to those IDs. A
        /// subset with no matches gives the chooser an empty set.
        /// </summary>
        private int HandleMultipleSwaps(TransItem item, IEnumerable<int> swappingSubset = null)
        {
            int selectedID = 0;

            if (item != null)
            {
                //Simple swap case, for single article - ask to search within all the assoc. swap articles.
                if (item is TransArticle transArticle)
                {
                    var swapSet = transArticle.Data.SwappingSet();

                    if (swappingSubset != null)
                    {
                        swapSet = swapSet.Where(a => swappingSubset.Contains(a.ID)).ToList();
                    }

                    // A null result leaves selectedID at 0, which callers read as "no swap".
                    DbArticle articleResult = GetSelectedArticle(swapSet);

                    //The user selected an article, store it.
                    if (articleResult != null)
                    {
                        selectedID = articleResult.ID;
                    }
                }
                else
                if (item is TransMenu menuItem)
                {
                    //Load swapping menus for this article.
                    menuItem.Data.SwappingSet = DB.LoadMenuSwaps(menuItem.Data.ID);

                    if (menuItem.Data.SwappingSet.Count == 0)
                    {
                        Trace.Log("No swapping menus found for the selected menu, " +
                            "Code - " + menuItem.Data.Code + ", Description - " + menuItem.Data.Description);

                        return selectedID;
                    }

                    var swapSet = menuItem.Data.SwappingSet.AsEnumerable();

                    if (swappingSubset != null)
                    {
                        swapSet = swapSet.Where(m => swappingSubset.Contains(m.ID));
                    }

                    // As in the article branch, a null result leaves selectedID at 0.
                    DbMenu menuResult = ChooseMenu(swapSet.ToArray(), out string message);

                    if (menuResult != null)
                    {
                        // Loads the chosen menu's own swap set so that it is already filled if that
                        // menu is swapped again.
                        menuResult.SwappingSet = DB.LoadMenuSwaps(menuResult.ID);

                        selectedID = menuResult.ID;
                    }
                }
            }

            return selectedID;
        }

        /// <summary>
        /// Implements the process for Remove Till Keys Function Code.
        /// </summary>
        private void ProcessKeyRemoveTillKeys()
        {
            if (MsgQuestion(Trl.T("Confirm to remove till RSA key pair?")))
            {
                try
                {
                    // The identity is reset before the JWT is invalidated. If either call throws,
                    // the error is logged and reported, and any step already done stays done.
                    DBM.ResetIdentity();
                    DBM.InvalidateJwt();
                    MsgInfo(Trl.T("Operation completed."));
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                    MsgError(Trl.T("An exception occurred."));
                }
            }
        }

        /// <summary>
        /// Gathers the distinct whitelisted variable-barcode coupons from both automatic and manual
        /// promotions and updates each one once. A null transaction does nothing.
        /// </summary>
        public void ChangeStatusOfVariableBarcodeCouponsInWhitelist(Transaction transaction, bool enable)
        {
            if (transaction != null)
            {
                // The HashSet removes barcodes shared by several promotions, so each barcode is
                // updated only once.
                var couponBarcodes = new HashSet<string>();

                var transPromotions = transaction.GetTransactionItems<TransPromotion>();

                foreach (var transPromotion in transPromotions)
                {
                    if (transPromotion.Data.ActivationMode == DbPromotion.ActivationModes.VariableBarcode && transPromotion.Data.IsVariableBarcodeWithWhitelist)
                    {
                        couponBarcodes.Add(transPromotion.ActivationVariableBarcode);
                    }
                }

                var transManualPromotions = transaction.GetTransactionItems<TransManualPromotion>();

                foreach (var transManualPromotion in transManualPromotions)
                {
                    if (transManualPromotion.Data.ActivationMode == DbPromotion.ActivationModes.VariableBarcode && transManualPromotion.Data.IsVariableBarcodeWithWhitelist)
                    {
                        couponBarcodes.Add(transManualPromotion.ActivationVariableBarcode);
                    }
                }

                foreach (var couponBarcode in couponBarcodes)
                {
                    ChangeStatusOfVariableBarcodeCouponsInWhitelist(couponBarcode, enable);
                }
            }
        }

        /// <summary>
        /// Initializes the printout "template helper" instance, to help injecting data into printout templates.
        /// </summary>
        /// <param name="forceInit">Creates a new instance even if one already exists.</param>
        public void InitTemplateHelper(bool forceInit = false)
        {
            // An existing helper is kept unless forceInit is set. InitCountrySpecificObjects
            // forces a new one after it swaps the printer manager.
            if (!forceInit && TemplateHelper != null)
                return;

            TemplateHelper = new PrintoutTemplateHelper(this);
        }

        /// <summary>
        /// Changes the status of a coupon, with variable barcode, in the coupons whitelist table.
        /// </summary>
        /// <param name="couponBarcode">The barcode of the coupon.</param>
        /// <param name="enable">Indicates if the status is enabled or not.</param>
        public void ChangeStatusOfVariableBarcodeCouponsInWhitelist(string couponBarcode, bool enable)
        {
            // A null or empty barcode is ignored, so no UPDATE is issued without a coupon code.
            if (!string.IsNullOrEmpty(couponBarcode))
            {
                // The "status !=" filter updates only rows whose status actually changes, so the
                // timestamp keeps the time of the last real change. The barcode goes through
                // SqlHelper.ToChar, not a bound parameter.
                string query = $@"
                      UPDATE coupons_white_list 
                      SET status = {(enable ? 1 : 0)},
                          status_timestamp = {SqlHelper.TO_DATE(DateTime.Now)}
                      WHERE coupon_code = {SqlHelper.ToChar(couponBarcode)}
                          and status != {(enable ? 1 : 0)}";

                // Failures are only logged. The caller gets no signal that the whitelist was not
                // updated.
                try
                {
                    var dbRecord = new DbComplexRecord();

                    // The statement is sent as a pre-statement of an otherwise empty complex
                    // record, so InsertComplexRecord runs it as a plain statement.
                    dbRecord.PreStatements.Add(item: query);

                    DB.InsertComplexRecord(dbRecord);
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                }
            }
        }

        
        #region AlphaKeypadFactory

        public IAlphaKeypadFactory AlphaKeypadFactory
        {
            get { return alphaKeypadFactory; }
            // Null assignments are ignored, so once a factory is set it can only be replaced,
            // never cleared.
            set
            {
                if (value != null)
                    alphaKeypadFactory = value;
            }
        }


        #endregion

        /// <summary>
        /// Replays the operator's choices as key presses: a quantity digit first, only when the
        /// quantity is above 1, then the article or menu key. Items with no article or menu, or
        /// with a quantity of 0 or less, are skipped.
        /// </summary>
        public void ShowSuggestedSale(List<SuggestedSaleInfo> suggestedSaleInfoList)
        {
            if (ShowSuggestedSaleForm != null && ShowSuggestedSaleForm(suggestedSaleInfoList, out var choosedList) && choosedList != null)
            {
                // The key buffer is read before the replay because the replayed digit keys
                // overwrite it. It is pushed back at the end so pending input is not lost.
                var keybuffer = CurrentTransaction.GetKeyBuffer(this);

                foreach (var choosedItem in choosedList)
                {
                    if (choosedItem.Article != null && choosedItem.SelectedQty > 0)
                    {
                        if (choosedItem.SelectedQty > 1)
                        {
                            // The quantity has to be entered before the article key so the article
                            // picks it up, for example 3 then Article gives three units.
                            this.ProcessKey(new KeyData { FunctionCode = KeyData.KeyChar, Chars = choosedItem.SelectedQty.ToString() });
                        }

                        this.ProcessKey(new KeyData { FunctionCode = KeyData.KeyArticle, ArticleCode = choosedItem.Article.Code, FunctionParameter = choosedItem.Article.ID });
                    }
                    else
                    if (choosedItem.Menu != null && choosedItem.SelectedQty > 0)
                    {
                        if (choosedItem.SelectedQty > 1)
                        {
                            this.ProcessKey(new KeyData { FunctionCode = KeyData.KeyChar, Chars = choosedItem.SelectedQty.ToString() });
                        }

                        this.ProcessKey(new KeyData { FunctionCode = KeyData.KeyMenu, FunctionParameter = choosedItem.Menu.ID });
                    }
                }

                if (!string.IsNullOrEmpty(keybuffer))
                {
                    this.ProcessKey(new KeyData { FunctionCode = KeyData.KeyChar, Chars = keybuffer });
                }
            }
        }

        #region InitCountrySpecificObjects
        /// <summary>
        /// Initializes corresponding country specific instances depending on system parameter's country.
        /// </summary>
        /// <remarks>
        /// Should be called only after database has been initialized.
        /// </remarks>
        public void InitCountrySpecificObjects()
        {
            // Does nothing when the database or its system parameters are not loaded yet.
            if (DB != null && DB.SystemParameters != null)
            {
                var printerManger = new[]
                {
                    new PrinterManagerCreateDelegate(PM.InstantiateCustomPrinterManager),
                    //This will instantiate one of the specific printerManager connection (Ireland, Sweden, ...)
                    new PrinterManagerCreateDelegate(PrinterManagerFactory.CreatePrinterManager)
                };

                // Factories are tried in order, and the first non-null manager wins. A custom
                // manager from PM takes priority over the country default. If both return null,
                // printerManager stays null.
                foreach (var @delegate in printerManger)
                {
                    printerManager = @delegate(this, DB.SystemParameters.Country);
                    if (printerManager != null)
                        break;
                }

                //Reinitialize the template helper.
                InitTemplateHelper(true);
            }
        }
        #endregion

        #region ReadChequeInDevice
        /// <summary>
        /// Request for reading a cheque from a Cheque reader device.
        /// </summary>
        /// <param name="deviceName">The name of device used for cheque reading, if multiple cheque reading 
        /// devices are connected. Can be null in which case read request will be send to the first available
        /// cheque reader device.</param>
        /// <returns>Cheque number</returns>
        public object ReadChequeInDevice(string deviceName = null)
        {
            // The result is whatever the coordinated event handler returns, so it can be null when
            // no handler answers.
            return CoordinEvent(BLogicEvents.DeviceReadCheque, deviceName);
        }
        #endregion

        #region StartRepeatedMessage
        /// <summary>
        /// Calls the same method in <see cref="QUAVORIX.Utilities.RepeatedMessage"/> class.
        /// Passes as callbacks for displaying message simple call to MsgWarning()
        /// and for closing message simple call to WarningClose().
        /// </summary>
        /// <param name="message">The message to be displayed.</param>
        /// <param name="timerStartSeconds">Delay (in seconds) between the time <see cref="StartRepeatedMessage(string,int,int,int)"/> is called and
        /// the first time the message is displayed.</param>
        /// <param name="timerPeriodSeconds">Interval (in seconds) between two successive manifestations of the message.</param>
        /// <param name="messagePersistanceMilliseconds">For how many milliseconds the message should be displayed (after this the message will automatically close).</param>
        public void StartRepeatedMessage(string message, int timerStartSeconds = 10, int timerPeriodSeconds = 30, int messagePersistanceMilliseconds = 3500)
        {
            // Only the message text and the three timings are passed through. Displaying and
            // closing always go through MsgWarning and WarningClose.
            RepeatedMessage.StartRepeatedMessage(message,
                showMessageMethod: m => MsgWarning(m), warningInformationMethod: WarningInformation, warningCloseMethod: () => WarningClose(),
                timerStartSeconds: timerStartSeconds, timerPeriodSeconds: timerPeriodSeconds, messagePersistanceMilliseconds: messagePersistanceMilliseconds
            );
        }
        #endregion

        #region MSP_ProcessMessageReceived1

        /// <summary>
        /// Processes incoming messages from till to till.
        /// </summary>
        /// <param name="sender">The message processor that received the message.</param>
        /// <param name="e">The message arguments.</param>
        private void MSP_ProcessMessageReceived(object sender, MessageServiceProcessor.MessageProcessorEventArgs e)
        {
            // TCP and UDP are handled alike. The current transaction is attached only when the
            // sender is a MessageServiceProcessor. Other message types are left untouched.
            switch (e.MessageType)
            {
                case MessageServiceProcessor.MessageType.Tcp:
                    if (sender is MessageServiceProcessor)
                    {
                        //Attach transaction to args.
                        e.Transaction = CurrentTransaction;
                    }
                    break;
                case MessageServiceProcessor.MessageType.Udp:
                    if (sender is MessageServiceProcessor)
                    {
                        //Attach transaction to args.
                        e.Transaction = CurrentTransaction;
                    }
                    break;
            }
        }

        private void MSP_RegisterNode(string message, string ipAddress, string nodeInfo, MessageQueueManager queue, bool added)
        {
        }
        #endregion

        #region Current Transaction Wrapper

        /// <summary>
        /// Compares by reference, so an equal but separate Transaction instance does not count as
        /// current.
        /// </summary>
        public bool IsCurrentTransaction(TransItem item)
        {
            return item != null && ReferenceEquals(item, CurrentTransaction);
        }

        public void SetCurrentTransaction(Transaction transaction)
        {
            CurrentTransaction = transaction;
        }

        public string GetCurrentTransactionGUID()
        {
            return CurrentTransaction?.GUID;
        }

        public bool HasCurrentTransactionDataDefined()
        {
            return CurrentTransaction == null ? false : CurrentTransaction.HasDataDefined;
        }

        public bool IsCurrentTransaction_NotNull()
        {
            return CurrentTransaction != null;
        }

        /// <summary>
        /// CurrentTransaction must not be null here. There is no null check, unlike the other
        /// wrappers.
        /// </summary>
        public Transaction.QuantityBufferStatus GetCurrentTransactionQuantityBuffer(out decimal quantityValue, bool clearAfterGet = true, DbMeasureUnit measureUnit = null, bool interactive = true)
        {
            return CurrentTransaction.GetQuantityBuffer(this, out quantityValue, clearAfterGet, measureUnit, interactive);
        }

        public bool IsCurrentTransactionCustomerAgeValid(DbArticle articleData)
        {
            // CurrentCustomerAge and MaxCheckAgeResult are passed by ref, so the age check can
            // update them on the current transaction.
            return IsCustomerAgeValid(articleData, ref CurrentTransaction.CurrentCustomerAge,
                ref CurrentTransaction.MaxCheckAgeResult, CurrentTransaction.GetCurrentCustomerBirthDate(this));
        }

        #endregion

        #region PrimaryShift property

        /// <summary>
        /// Gets the up-to-date shift instance where the transactions will be shared.
        /// </summary>
        public DbShift PrimaryShift
        {
            // Every read rechecks the shifts file's modification time and refreshes the cached
            // instance only when the file has changed.
            get
            {
                 _primaryShift = GetLatestContentsOf(DB, _primaryShift, ref _primaryShiftValidationTime);
                 return _primaryShift;
            }
        }

        #endregion

        #region SecondaryShift property

        /// <summary>
        /// Gets or sets the up-to-date shift instance where the transactions will be shared on multi shift tills.
        /// </summary>
        public DbShift SecondaryShift
        {
            get
            {
                _secondaryShift = GetLatestContentsOf(DB, _secondaryShift, ref _secondaryShiftValidationTime);
                return _secondaryShift;
            }
            // Setting the value also writes it to the shifts file. This makes the file newer than
            // the cached validation time, so the next get reloads it.
            set
            {
                _secondaryShift = value;
                DB.AddShiftsToFile(new List<DbShift>() { _secondaryShift });
            }
        }

        #endregion

        #region GetLatestContentsOf
        /// <summary>
        /// Checks for updated contents in shifts file for the specific shift.
        /// </summary>
        /// <param name="DB">The local database holding the shifts file.</param>
        /// <param name="myShift">Shift instance retrieved previously.</param>
        /// <param name="lastShiftValidationTime">Time "stamp" of returned shift instance.</param>
        /// <returns>Up-to-date shift instance.</returns>
        internal static DbShift GetLatestContentsOf(LocalDB DB, DbShift myShift, ref DateTime lastShiftValidationTime)
        {
            {
                var updatedShift = myShift;

                if (DB.ShiftsFileLastModified > lastShiftValidationTime)
                {
                    // The timestamp is advanced before searching, so a failed match is not retried
                    // until the file changes again.
                    lastShiftValidationTime = DB.ShiftsFileLastModified;

                    DB.GetShifts(out var primaryShifts, out var secondaryShift);

                    // Only primary shifts are searched, so a secondary shift never matches here
                    // and keeps its cached instance. Matching uses DbShift.Equals.
                    updatedShift = primaryShifts.ToList().Where(
                        freshShift => freshShift.Equals(myShift)
                    ).FirstOrDefault();
                }

                if (updatedShift == null && myShift != null)
                {
                    Trace.Log($"Could not get up-to-date instance of {myShift}");
                }

                return updatedShift ?? myShift;
            }
        }
        #endregion

        #region DrawerCountInProgress internal property

        /// <summary>
        /// Gets a Boolean value indicating if cash drawer counting is in progress.
        /// </summary>
        public bool DrawerCountInProgress
        {
            get
            {
                return _drawerCountInProgress;
            }
        }

        public bool IsCloseShiftInProgress { get; private set; }
        #endregion

        #region ShiftTillOperatorsID

        /// <summary>
        /// Finds the appropriate values for tillID and operatorID to assign for a shift.
        /// </summary>
        /// <param name="closingType">The type of shift being opened.</param>
        /// <param name="operatorID">The ID of the operator that requested the shift</param>
        /// <param name="checkTillID">The tillID to use while searching for suitable shift.</param>
        /// <param name="checkOperatorID">The operatorID to use while searching for suitable shift.</param>
        public void ShiftTillOperatorsID(DbShift.ClosingType closingType, int operatorID, out int checkTillID, out int checkOperatorID)
        {
            if (closingType == DbShift.ClosingType.EndOfDay)
            {
                checkTillID = 0;
            }
            else
            {
                checkTillID = DB.Till.ID;
            }

            if (closingType == DbShift.ClosingType.EndOfDay || closingType == DbShift.ClosingType.ByTill)
            {
                checkOperatorID = operatorID;
            }
            else
            {
                checkOperatorID = 0;
            }
        }
        #endregion

        #region AssignShiftDrawer

        /// <summary>
        /// Assigns to a new shift a "drawer" on [1..2] depending of what has already being used by other tills/operators.
        /// </summary>
        /// <param name="availableShifts">The current open shifts.</param>
        /// <param name="newShift">The new shift that will receive the assigned drawer (1..2)</param>
        private bool AssignShiftDrawer(DbShift[] availableShifts, DbShift newShift)
        {
            bool returnValue = true;

            if (newShift.Type == DbShift.ClosingType.ByTill && Convert.ToInt32(CoordinEvent(BLogicEvents.GetAvailableDrawers)) > 1)
            {
                var box = new MessageBoxParameters(Trl.T("Choose the desired drawer"), MessageBoxParameters.Icons.Question);
                box.ButtonsText.Clear();
                box.ButtonsText.Add("1");
                box.ButtonsText.Add("2");
                bool drawer1Used = false, drawer2Used = false;

                foreach (var shift in availableShifts)
                {
                    // Only open shifts hold a drawer, so drawers freed by closed shifts can be
                    // chosen again.
                    if (shift.Open)
                    {
                        if (shift.DrawerUsed == 1)
                        {
                            drawer1Used = true;
                        }

                        if (shift.DrawerUsed == 2)
                        {
                            drawer2Used = true;
                        }
                    }
                }

                if (!drawer1Used && !drawer2Used)
                {
                    var answer = MessageBox(box);

                    // Answer "0" means the first button, "1". A null answer, meaning no choice,
                    // also falls back to drawer 1.
                    if (answer == null || answer.ToString() == "0")
                    {
                        newShift.DrawerUsed = 1;
                    }
                    else
                    {
                        newShift.DrawerUsed = 2;
                    }
                }
                else if (!drawer1Used)
                {
                    MsgInfo(Trl.T("You must use the first drawer"));
                    newShift.DrawerUsed = 1;
                }
                else if (!drawer2Used)
                {
                    MsgInfo(Trl.T("You must use the second drawer"));
                    newShift.DrawerUsed = 2;
                }
                else
                    if (CheckPermission(newShift.OperatorID, "UseAllDrawers"))
                {
                    box.Message = Trl.T("All drawers are already used\nChoose the drawer to share with another operator");
                    var answer = MessageBox(box);

                    if (answer == null || answer.ToString() == "0")
                    {
                        newShift.DrawerUsed = 1;
                    }
                    else
                    {
                        newShift.DrawerUsed = 2;
                    }
                }
                else
                {
                    returnValue = false;
                }
            }
            else
            {
                newShift.DrawerUsed = 0;
            }

            return returnValue;
        }
        #endregion

        #region CheckOpening

        public bool CheckOpening(int operatorID)
        {
            return CheckOpening(operatorID, false);
        }

        /// <summary>
        /// The found or opened shift is discarded.
        /// </summary>
        public bool CheckOpening(int operatorID, bool externalRequest)
        {
            return CheckOpening(operatorID, externalRequest, out var shift);
        }

        /// <summary>
        /// Check the presence of an open shift with correct level,
        /// type and operator ID for continuing the current transaction.
        /// Open a new one if this shift does not exist.
        /// </summary>
        /// <param name="operatorID">Operator ID to check in the merge difference.</param>
        /// <param name="externalRequest">Indicates that the request does not come from this till's own operation.</param>
        /// <param name="shift">The shift found or opened.</param>
        /// <returns>Open if the shift open correctly or if no shift is required.</returns>
        public bool CheckOpening(int operatorID, bool externalRequest, out DbShift shift)
        {
            shift = null;

            // Shops that never close need no shift. The method returns true with shift left null.
            if (DB.Shop.PrimaryShiftType == DbShift.ClosingType.EndOfDay)
            {
                return true;
            }
            // A shop-level primary shift cannot be opened without an operator, and neither can the
            // secondary that depends on it, so the till carries on with no shift.
            if (DB.Shop.PrimaryShiftType == DbShift.ClosingType.EndOfDay && operatorID == 0)
            {
                // In this case if the operator ID is zero I can't open the primary shift and so I can't even open the secondary...
                return true;
            }

            DbShift secondaryShift;

            DB.GetShifts(out var primaryShifts, out secondaryShift);

            shift = DB.LookForShift(primaryShifts, DB.Shop.PrimaryShiftType, DbShift.ShiftLevel.Primary, operatorID);

            if (shift == null)
            {
                // The date is synced with the server before SystemTime is read for OpeningDate and
                // the bookkeeping date.
                DBM.SyncServerDate(this, DB.SystemParameters?.TimeZoneID, CurrentTransaction?.GetHasSaleItemsDefined(this));

                shift = new DbShift
                {
                    Level = DbShift.ShiftLevel.Primary,
                    Type = DB.Shop.PrimaryShiftType,
                    OpeningDate = SystemTime,
                    ShopID = DB.Shop.ID,
                    MemoryOnly = CheckTillIsOrderTakingOnly()
                };

                // Training is set on the primary shift only when no secondary shift exists.
                // Otherwise it goes on the secondary shift.
                if (DB.Shop.SecondaryShiftType == DbShift.ClosingType.EndOfDay)
                {
                    shift.Training = Training;
                }

                // Counters are reset before the shift is opened, so the new shift starts numbering
                // fresh.
                MC.ResetReusedTransNumAndCounters(this);
                ShiftTillOperatorsID(DB.Shop.PrimaryShiftType, operatorID, out shift.TillID, out shift.OperatorID);

                if (!AssignShiftDrawer(primaryShifts, shift))
                {
                    return false;
                }

                if (DB.Shop.PrimaryShiftType == DbShift.ClosingType.EndOfDay)
                {
                    // Bookkeeping days start EndOfDayOffset days after midnight. With an offset of
                    // 0.25, 03:00 on the 5th still counts as the 4th.
                    DateTime today = SystemTime.AddDays(-DB.Shop.EndOfDayOffset).Date;
                    shift.BookkeepingDate = today;
                    if (secondaryShift != null)
                    {
                        // this is the new bookkeepingdate of the till
                        shift.BookkeepingDate = secondaryShift.BookkeepingDate.AddDays(1);

                        // this is normally today
                        var currentDate = SystemTime.AddDays(-DB.Shop.EndOfDayOffset).Date;

                        if (currentDate > shift.BookkeepingDate)
                        {
                            shift.BookkeepingDate = currentDate;
                        }

                        // The date lands on tomorrow when the secondary shift was already booked
                        // for today. Close to the daybreak the operator may choose the date, and
                        // earlier than that today is forced.
                        if (DB.Shop.Reopen24HoursClosing != 0 && shift.BookkeepingDate == today.AddDays(1))
                        {
                            // The bookkeeping date is yesterday, this means that the till was closed without 24HSc,
                            // but with centralized shifts, it is possible that the shop is in 24HSC, or has been closed.
                            // So we need to ask the operator about which bookkeepping date he wants to use.

                            var closingDaybreakTime = today.AddDays(1 + DB.Shop.EndOfDayOffset);

                            // Before the alert window the shift reopens today if it is still
                            // outside the reopen window. Inside the reopen window the operator is
                            // asked. At or after the alert window, tomorrow is kept.
                            if (SystemTime < closingDaybreakTime.AddMinutes(-DB.Shop.Alert24HoursClosing))
                            {
                                if (SystemTime < closingDaybreakTime.AddMinutes(-DB.Shop.Reopen24HoursClosing))
                                {
                                    shift.BookkeepingDate = today;
                                }
                                else
                                {
                                    MessageBoxParameters box = new MessageBoxParameters(Trl.T("Choose the bookkeeping date to apply!"), MessageBoxParameters.Icons.Question);
                                    box.ButtonsText.Clear();
                                    box.ButtonsText.Add(Trl.T("{0:dd.MM.yyyy}\n(Today)", today));
                                    box.ButtonsText.Add(Trl.T("{0:dd.MM.yyyy}\n(Tomorrow)", shift.BookkeepingDate));

                                    // A true answer means the first button, "Today", was chosen.
                                    if (DoMessageBox(box))
                                    {
                                        shift.BookkeepingDate = today;
                                    }
                                }
                            }
                        }
                    }
                }

                if (!PM.BeforeShiftOpening(shift, externalRequest))
                {
                    return false;
                }

                // Shifts opened on request of another till are written to the database but not
                // cached as this till's own primary shift.
                if (!externalRequest)
                {
                    _primaryShift = shift;
                }

                DB.OpenShift(shift);

                if (shift.Training && !externalRequest)
                {
                    MsgInfo(Trl.T("This new shift is in training mode."));
                }
                PM.AfterShiftOpening(shift, externalRequest);
            }
            else if (!externalRequest)
            {
                if (shift.Type == DbShift.ClosingType.EndOfDay)
                {
                    // The force-closing window runs from the daybreak after the bookkeeping day
                    // for Force24HoursClosing minutes. Outside that window no prompt is shown.
                    DateTime forceClosingTime = shift.BookkeepingDate.AddDays(1 + DB.Shop.EndOfDayOffset);
                    DateTime forceClosingEnd = forceClosingTime.AddMinutes(DB.Shop.Force24HoursClosing);

                    if (SystemTime > forceClosingTime && SystemTime <= forceClosingEnd)
                    {
                        if (MsgQuestion(Trl.T("The closing time scheduled for the primary shift for Day {0} has been exceeded.\nDo you want to close the primary shift?", shift.BookkeepingDate.ToString("d", Trl.LocalFormat))))
                        {
                            ForceShiftClosing(shift);
                            // Returns false after a forced closing so the caller does not continue
                            // on a closed shift.
                            return false;
                        }
                    }
                }

                _primaryShift = shift;
            }
            // Drawer content counters are reset on every successful check, whether the shift was
            // found or newly opened.
            SC.Initialize();
            SC.InitializeDrawerContentWarningAmount(0);
            SC.InitializeDrawerContentAmount(0);
            bool allowCancelOperation = true;
            if (CheckForcedTillClosing(ref allowCancelOperation))
            {
                return false;
            }

            if (DB.Shop.SecondaryShiftType != DbShift.ClosingType.EndOfDay)
            {
                // As with the primary shift, a shop-level secondary shift needs an operator.
                if (DB.Shop.SecondaryShiftType != DbShift.ClosingType.EndOfDay || operatorID != 0)
                {
                    // Operators who cannot pay or close transactions skip the lookup and always
                    // get a new memory-only secondary shift.
                    var canCloseTrans = CanManagePaymentsAndCloseTransactions(DB.GetOperatorByID(operatorID));

                    if (canCloseTrans)
                    {
                        // Shifts are reloaded because opening the primary shift above changed the
                        // shifts file.
                        DB.GetShifts(out primaryShifts, out secondaryShift);
                        shift = DB.LookForShift(primaryShifts, DB.Shop.SecondaryShiftType, DbShift.ShiftLevel.Secondary, operatorID);
                    }

                    if (!canCloseTrans || shift == null)
                    {
                        DBM.SyncServerDate(this, DB.SystemParameters?.TimeZoneID, CurrentTransaction?.GetHasSaleItemsDefined(this));

                        shift = new DbShift
                        {
                            Level = DbShift.ShiftLevel.Secondary,
                            Type = DB.Shop.SecondaryShiftType,
                            OpeningDate = SystemTime,
                            ShopID = DB.Shop.ID,
                            Training = Training
                        };

                        if (!canCloseTrans)
                        {
                            if (CheckTillIsOrderTakingOnly())
                            {
                                Trace.Trc("The till with ID {0} is set to take order only, then it can not open a shift.", DB.Till.ID);
                            }
                            else if (!CheckPermission("PayTransaction"))
                            {
                                Trace.Trc("The operator with ID {0} has not the 'Pay transaction' permission, then he can not open a shift.", operatorID);
                            }
                            shift.MemoryOnly = true;
                        }

                        ShiftTillOperatorsID(DB.Shop.SecondaryShiftType, operatorID, out shift.TillID, out shift.OperatorID);

                        // The drawer check uses only the primary shifts list, so drawers held by
                        // other secondary shifts are seen only if GetShifts returns them there.
                        if (!AssignShiftDrawer(primaryShifts, shift))
                        {
                            return false;
                        }

                        if (!PM.BeforeShiftOpening(shift, externalRequest))
                        {
                            return false;
                        }

                        DB.OpenShift(shift);

                        if (shift.Training && !externalRequest)
                        {
                            MsgInfo(Trl.T("This new shift is in training mode."));
                        }
                        PM.AfterShiftOpening(shift, externalRequest);
                    }

                    if (!externalRequest)
                    {
                        _secondaryShift = shift;
                    }
                }
            }

            return true;
        }
        #endregion

        #region SafeClosingCheckpassed

        /// <summary>
        /// Enough to check if is offile AND (network unavailable OR not enough p2p till)?
        /// </summary>
        /// <param name="shift">Shift to be validated</param>
        /// <returns>indicate if the shift has to be closed</returns>
        public bool SafeClosingCheckPassed(DbShift shift)
        {
            // Shifts that are null or not mergeable can always close. Only mergeable shifts need
            // connectivity.
            bool closeShift = (shift == null || !shift.IsMergeable);

            bool performedReconnectionToServer = false;

            // Repeats only while the operator keeps choosing to restore the network. Any other
            // answer leaves the loop after one pass.
            while (!closeShift)
            {
                if (performedReconnectionToServer)
                {
                    // The network flag is refreshed from the last IP check before reconnecting, so
                    // the next pass sees the current state.
                    DB.NetworkAvailable = IPAddressUtils.LastCheckIpAddressWasValid;

                    DBM.ReconnectServerImmediate(this, ref CurrentTransaction);
                }

                // Closing is allowed when the till is online, when the network is up with enough
                // peers, or when the shop allows offline closings.
                closeShift = DBM.Online || DB.NetworkAvailable && EnoughP2PTillsToMergeShifts || DB.Shop.NoNetworkClosings == DbShop.YesAskNo.Yes;

                if (closeShift)
                    continue;

                if (DB.Shop.NoNetworkClosings == DbShop.YesAskNo.Ask)
                {
                    performedReconnectionToServer = MsgQuestion(Trl.T("This till currently has no connectivity.\nClosing now may cause problems on operator shifts.\nWould you like to try to restore network?"));
                    if (!performedReconnectionToServer)
                    {
                        if (MsgQuestion(Trl.T("Do you want to perform closing anyway, without connectivity?")))
                        {
                            DbActivityLog log = new DbActivityLog(DB.Till.ID, CurrentOperator)
                            {
                                ActivityType = DbActivityLog.ActivityTypes.UnsafeClose,
                                Notes1 = "Decided to perform 'unsafe merge' closing"
                            };

                            DB.InsertActivityLog(GetCurrentTransactionGUID(), log);

                            Trace.Log("Merging: " + log.Notes1);

                            // This changes the in-memory shop setting, so later closings in this
                            // session skip the question.
                            DB.Shop.NoNetworkClosings = DbShop.YesAskNo.Yes;

                            closeShift = true;
                        }
                    }
                }
                else
                {
                    MsgInfo(Trl.T("Offline tills closing are not allowed in this shop"));
                }

                if (!performedReconnectionToServer)
                    break;
            }

            return closeShift;
        }

        /// <summary>
        /// Checks if enough peer to peer tills are reachable to merge the shifts.
        /// </summary>
        public bool EnoughP2PTillsToMergeShifts
        {
            get
            {
                {
                    // Integer division, so 5 tills need 2 active queues and a single till needs 0.
                    Int32 numberTills = SafeConvert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tills"));

                    return (MSP.ActiveQueues.Length >= (numberTills / 2));
                }
            }
        }
        #endregion

        public bool CloseTillAutomatically(bool backgroundClose)
        {
            return CloseTillAutomatically(backgroundClose, ref CurrentTransaction);
        }

        /// <summary>
        /// By default the current shift is left open.
        /// </summary>
        public bool CloseTillAutomatically(bool backgroundClose, bool includeCurrentShift = false)
        {
            return CloseTillAutomatically(backgroundClose, ref CurrentTransaction, includeCurrentShift);
        }

        internal bool CloseTillAutomatically(bool backgroundClose, ref Transaction transaction)
        {
            return CloseTillAutomatically(backgroundClose, ref transaction, false);
        }
    }
}
