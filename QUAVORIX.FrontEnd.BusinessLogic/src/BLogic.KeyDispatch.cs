/*
 * Takes one key or function press from the till and turns it into a change on the current
 * transaction, a user-interface event or a device command. The key first passes a series of gates:
 * a pause wait, the disabled-devices flag, DEM's enable/disable-keys handling, the KFM filter and
 * the key's own IsAllowed check. PM.BeforeKeyPress then decides whether the large switch runs.
 * That switch routes the key by FunctionCode to a Process handler or to a direct call on
 * CurrentTransaction. After dispatch the transaction may be dumped, PM.AfterKeyPress runs and
 * per-key permissions are reset, but any earlier return skips these closing steps. Several
 * rejection paths set AbortMacro so that a running macro stops.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic
{
    using Autofac;
    using Castle.Core.Internal;
    using System;
    using System.Data;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;
    using QUAVORIX.Core.CommonLogic;
    using QUAVORIX.Core.Configuration;
    using QUAVORIX.Core.DataClasses;
    using QUAVORIX.Core.Debug;
    using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
    using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
    using QUAVORIX.FrontEnd.BusinessLogic.Barcodes;
    using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
    using QUAVORIX.FrontEnd.BusinessLogic.Operators;
    using QUAVORIX.FrontEnd.Devices;
    using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
    using QUAVORIX.FrontEnd.Server;
    using QUAVORIX.FrontEnd.SharedClasses;
    using QUAVORIX.FrontEnd.UserInterface.Controls;
    using QUAVORIX.FrontEnd.UserInterface.Interfaces;
    using QUAVORIX.GraphicsHelper;
    using QUAVORIX.Promotion.Interop;
    using QUAVORIX.SharedLogic;
    using QUAVORIX.Translation;
    using QUAVORIX.Utilities;
    using QUAVORIX.Utilities.Win;
    using Timer = System.Timers.Timer;

    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {

        /// <summary>
        /// Function processing a Key
        /// </summary>
        /// <param name="key">Key to be processed</param>
        public void ProcessKey(KeyData key)
        {
            // The whole body sits in one try, so an exception from a gate, a handler or a PM call
            // is logged by the catch at the end instead of reaching the caller. A throw also skips
            // the dump, AfterKeyPress and the permission reset that normally close the method.
            try
            {
                // This is set before any gate runs. Even a key that is later paused, filtered or
                // refused still records that a key arrived after the transaction was initialised.
                keyPressedAfterTransInit = true;

                // Blocks the calling thread, polling every 100 ms, until ProcessKeyPaused is
                // cleared elsewhere, so keys are held back rather than dropped while paused. If
                // the flag stays set for 350 ms, the checks at 0, 100, 200 and 300 ms each sleep,
                // and the check at 400 ms lets the key through.
                while (ProcessKeyPaused)
                {
                    Thread.Sleep(100);
                }
                // With input devices disabled, the key is only traced. No message is shown, and
                // the PM calls and the permission reset at the end do not run for it.
                if (DevicesDisabled)
                {
                    Trace.Trc("**** Skipping process key because input devices are disabled. Key: {0} {1}", key.FunctionCode, key.FunctionParameter);
                    return;
                }

                // DEM takes the key only when all three calls agree: the mode is enabled, the key
                // has functions to execute and TryToProcessKeyPressed accepts it. Because of
                // short-circuiting, TryToProcessKeyPressed is never called when either earlier
                // check is false, and a key it declines continues down the normal path.
                if (DEM.IsEnabled && DEM.HasFunctionsToExecute(key) && DEM.TryToProcessKeyPressed(key))
                {
                    Trace.Trc("**** Skipping process key because till is in enable/disable keys mode. Key: {0} {1}", key.FunctionCode, key.FunctionParameter);
                    return;
                }

                // This check does not depend on DEM.IsEnabled. A key marked as a disabled element
                // is refused with a visible error even when the enable/disable mode is off.
                if (DEM.IsDisabledElement(key))
                {
                    MsgError(Trl.T("Article has been disabled\n by function enabled-disabled articles"), int.MaxValue);
                    return;
                }

                // When KFM is null this filter is skipped entirely and the key continues. A key
                // disabled for the current environment is only traced, with no message.
                if (KFM != null && KFM.IsKeyDisabled(key))
                {
                    Trace.Trc("**** Skipping process key because it is disable for the current environment. Key: {0} {1}", key.FunctionCode, key.FunctionParameter);
                    return;
                }

                // IsAllowed receives this instance and the current transaction and reports its
                // reason through msg. A null or empty msg means the key is refused silently, while
                // any other text is shown as an error.
                if (!key.IsAllowed(this, CurrentTransaction, out string msg))
                {
                    if (!string.IsNullOrEmpty(msg))
                        MsgError(msg, int.MaxValue);

                    // A refused key during macro playback sets AbortMacro. The macro then stops
                    // instead of going on with later steps after a step that did nothing.
                    if (MacroRunning)
                        AbortMacro = true;

                    return;
                }

                // The built-in switch runs only when this condition is true. Either DEM is enabled
                // and says to skip the event, in which case PM.BeforeKeyPress is not called at
                // all, or PM.BeforeKeyPress is called and returns false. When BeforeKeyPress
                // returns true the switch is skipped, but the dump, AfterKeyPress and the
                // permission reset below still run.
                if ((DEM.IsEnabled && DEM.SkipPluginEventProcessKey(key)) || !PM.BeforeKeyPress(key))
                {
                    // A pending negative-quantity state is cleared before some keys are
                    // dispatched, so it does not carry into those steps; an article key, for
                    // example, keeps it. The null-conditional comparison treats a missing
                    // transaction as false, so no reset is attempted then.
                    if (CurrentTransaction?.NegativeQuantity == true)
                    {
                        // Only these five function codes clear the state: payment, function,
                        // subtotal, currency and voucher. This switch has no default, so every
                        // other code passes through unchanged.
                        switch (key.FunctionCode)
                        {
                            case KeyData.KeyPayment:
                            case KeyData.KeyFunction:
                            case KeyData.KeySubTotal:
                            case KeyData.KeyCurrency:
                            case KeyData.KeyVoucher:
                                ResetNegativeQuantity(CurrentTransaction);
                                break;
                        }
                    }

                    // Routes the key by FunctionCode. FunctionParameter usually carries the ID or
                    // mode for the chosen action and SecondaryFunctionParameter a second value,
                    // but their meaning differs from case to case. Codes not listed fall to
                    // default and are only traced.
                    switch (key.FunctionCode)
                    {
                        case KeyData.KeyPersistence:
                            {
                                //Persistence
                                ProcessPersistenceKey(key.FunctionParameter, CurrentTransaction);
                                break;
                            }
                        case KeyData.KeyArticle:
                            //Article
                            Trace.Trc("Key: Article '{0}'", key.ArticleCode);
                            // An article key without an article code means the ID in
                            // FunctionParameter did not resolve to an article. The error names
                            // that ID and nothing is added to the transaction.
                            if (string.IsNullOrEmpty(key.ArticleCode))
                            {
                                MsgError(Trl.T("Article with ID={0} not found", key.FunctionParameter), int.MaxValue);
                            }
                            else
                            {
                                // Store the NextArticleUOM sent from the Articles, if it exists
                                if (key.SecondaryFunctionParameter > 0)
                                {
                                    // A positive SecondaryFunctionParameter is read as a
                                    // unit-of-measure ID and stored as NextArticleUOM before
                                    // AddArticle runs. Zero or a negative value leaves any earlier
                                    // NextArticleUOM untouched.
                                    CurrentTransaction.NextArticleUOM = DB.GetUOMByID(key.SecondaryFunctionParameter);
                                }

                                // With AutoSwap on, the code is replaced before the article is
                                // added, using the transaction's price level ID, or null when
                                // there is no price level. The swapped code is also written back
                                // into the key object itself.
                                if (DB.Till.AutoSwap)
                                {
                                    key.ArticleCode = GetSwapArticleCode(key.ArticleCode, CurrentTransaction.Pricelevel?.ID);
                                }
                                // AddArticle returns the new line, or null when nothing was added.
                                // On success the line remembers the KeyPlaceholderID of the key
                                // that produced it.
                                TransArticle t = CurrentTransaction.AddArticle(this, key.ArticleCode, null, TransItem.EnterMode.Manually);
                                if (t != null)
                                {
                                    t.KeyPlaceholderID = key.KeyPlaceholderID;
                                }
                                else
                                {
                                    //Reset buffers if the transaction was not commited
                                    CurrentTransaction.QuantityBuffer = decimal.MaxValue;
                                    // Together with the quantity buffer just above, the price
                                    // buffer is reset to decimal.MaxValue and the key buffer is
                                    // emptied. A typed quantity, price or number is therefore not
                                    // applied to the next article after a failed add.
                                    CurrentTransaction.PriceBuffer = decimal.MaxValue;
                                    CurrentTransaction.KeyBuffer = "";
                                    // The user display is cleared only when no article price was
                                    // being shown. Either way, the show-price state ends here as
                                    // None.
                                    if (ShowArticlePrice == ShowArticlePriceStatus.None)
                                        UserDisplay.Clear();
                                    ShowArticlePrice = ShowArticlePriceStatus.None;
                                }
                                // The item list is refreshed in both outcomes, so a successful add
                                // and a reset of the buffers both show up on screen.
                                RefreshTransactionItems(false);
                            }
                            break;

                        case KeyData.KeyArticleComment:
                            Trace.Trc("Key: ArticleComment '{0}'", key.FunctionParameter);
                            // AddArticleComment receives the key's parameter and its KeyItemID.
                            // The list is refreshed afterwards so the new comment line appears.
                            CurrentTransaction.AddArticleComment(this, key.FunctionParameter, key.KeyItemID);
                            RefreshTransactionItems(false);
                            break;

                        case KeyData.KeyBarcode:
                            //Barcode
                            Trace.Trc("Key: Barcode");
                            ProcessBarcodeKey(key.FunctionParameter, CurrentTransaction);
                            break;

                        // Unlike KeyBarcode, this key does not touch the transaction. It only
                        // raises a BarcodeReaderCommand coordination event with BarcodeTrigger as
                        // its argument.
                        case KeyData.KeyBarcodeTrigger:
                            // Show barcode picture
                            Trace.Trc("Key: Barcode");
                            CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.BarcodeTrigger, null);
                            break;

                        case KeyData.KeyIncrementQuantity:
                            //Inc Qty of last item
                            Trace.Trc("Key: Increment Quantity");
                            // The increment and decrement keys share one handler, which acts on
                            // the last item; true increments and false decrements.
                            ProcessIncrementDecrementQuantityKeys(true, CurrentTransaction);
                            break;

                        case KeyData.KeyDecrementQuantity:
                            //Dec Qty of last item
                            Trace.Trc("Key: Decrement Quantity");
                            ProcessIncrementDecrementQuantityKeys(false, CurrentTransaction);
                            break;

                        case KeyData.KeyDiscount:
                            //Discount
                            Trace.Trc("Key: Discount, ID={0}", key.FunctionParameter);
                            ProcessDiscountKey(key.FunctionParameter, CurrentTransaction);
                            break;

                        case KeyData.KeyPromotion:
                            //Promotion
                            Trace.Trc("Key: Promotion, ID={0}", key.FunctionParameter);
                            // The promotion is looked up by the key's ID and passed on exactly as
                            // the lookup returns it, together with two null arguments.
                            ProcessPromotionKey(DB.GetPromotionByID(key.FunctionParameter), null, null);
                            break;

                        case KeyData.KeyLayer:
                            //Change popuplayer
                            Trace.Trc("Key: Layer {0}", key.FunctionParameter);
                            ProcessLayerKey(key.FunctionParameter);
                            break;

                        case KeyData.KeyPreviousLayer:
                            //Previous popuplayer
                            Trace.Trc("Key: Return to previous layer");
                            ProcessPreviousLayerKey();
                            break;

                        case KeyData.KeyChar:
                            // Character
                            Trace.Trc("Key: Char '{0}'", key.Chars);
                            // Typed characters are capped at 20, and the length is checked before
                            // appending. A buffer of 19 characters accepts one more and reaches
                            // 20, after which further characters are ignored without any message.
                            if (CurrentTransaction.KeyBuffer.Length < 20)
                            {
                                CurrentTransaction.KeyBuffer += key.Chars;
                                Trace.Trc("Key: Char '{0}', String='{1}'", key.Chars, CurrentTransaction.KeyBuffer);
                                UserDisplay.KeyBuffer(CurrentTransaction.KeyBuffer);
                            }
                            break;

                        case KeyData.KeyBackSpace:
                            // Backspace
                            if (CurrentTransaction.KeyBuffer.Length > 0)
                                CurrentTransaction.KeyBuffer = CurrentTransaction.KeyBuffer.Substring(0, CurrentTransaction.KeyBuffer.Length - 1);
                            // Removes one character, so "123" becomes "12". On an empty buffer
                            // nothing changes, but the trace and the display refresh still happen.
                            Trace.Trc("Key: Backspace, String='{0}'", CurrentTransaction.KeyBuffer);
                            UserDisplay.KeyBuffer(CurrentTransaction.KeyBuffer);
                            break;

                        case KeyData.KeyCancel:
                            // Cancel; if string not empty => empty string; else => cancel transaction
                            Trace.Trc("Key: Cancel, String='{0}'", CurrentTransaction.KeyBuffer);
                            // Cancel works in two stages. If there is typed text, it only clears
                            // the buffer and leaves the case. A second Cancel with an empty buffer
                            // reaches CancelTransaction(false).
                            if (CurrentTransaction.KeyBuffer.Length > 0)
                            {
                                CurrentTransaction.KeyBuffer = "";
                                UserDisplay.KeyBuffer(CurrentTransaction.KeyBuffer);
                                break;
                            }

                            CancelTransaction(false);
                            break;

                        case KeyData.KeyEnter:
                            // Enter
                            Trace.Trc("Key: Enter, String='{0}', parameter={1}", CurrentTransaction == null ? "" : CurrentTransaction.KeyBuffer, key.FunctionParameter);

                            ProcessEnterKey(key.FunctionParameter, CurrentTransaction);
                            break;

                        case KeyData.KeyFindArticle:
                            // Find article
                            Trace.Trc("Key: FindArticle, ShowPrice={0}, Search={1}", key.FunctionParameter, key.SecondaryFunctionParameter);
                            // The two parameters are traced as ShowPrice and Search and passed to
                            // the handler in that order.
                            ProcessFindArticleKey(key.FunctionParameter, key.SecondaryFunctionParameter);
                            break;

                        case KeyData.KeyShowArticleNotes:
                            // Article notes
                            Trace.Trc("Key: ShowArticleNotes");
                            ProcessShowArticleNotesKey(CurrentTransaction);
                            break;

                        case KeyData.KeyPopupLayer:
                            // Popup layer
                            Trace.Trc("Key: PopupLayer, ID={0}", key.FunctionParameter);

                            // The popup parameters carry the layer ID from FunctionParameter and
                            // the KeyItemID of the pressed key.
                            PopupLayerParameters p = new PopupLayerParameters(key.FunctionParameter)
                            { KeyItemID = key.KeyItemID };

                            // The mouse position is saved through a coordination event before the
                            // popup opens.
                            CoordinEvent(BLogicEvents.SaveMousePosition, null, null);

                            // During macro playback the popup is opened modal and marked as
                            // macro-driven. Otherwise the defaults of PopupLayerParameters apply.
                            if (MacroRunning)
                            {
                                p.MacroRunning = MacroRunning;
                                p.Modal = true;
                            }

                            CoordinEvent(BLogicEvents.OpenPopupLayer, p, null);
                            break;

                        case KeyData.KeyPricelevel:
                            // Price level
                            Trace.Trc("Key: Pricelevel, ID={0}", key.FunctionParameter);
                            ProcessPricelevelKey(key.FunctionParameter, key.SecondaryFunctionParameter, CurrentTransaction);
                            break;

                        // The payment, currency, voucher, total and prepayment keys all require
                        // the PayTransaction permission. A refusal only breaks out of the switch,
                        // so unlike the VAT and customer refusals, the closing dump, AfterKeyPress
                        // and permission reset still run.
                        case KeyData.KeyPayment:
                            // Payment
                            if (!CheckPermission("PayTransaction")) break;

                            Trace.Trc("Key: Payment, ID={0}", key.FunctionParameter);
                            // ProcessPaymentKey takes three IDs by position. The payment key fills
                            // the first, the currency key the second and the voucher key the
                            // third, with the other two left at 0.
                            ProcessPaymentKey(key.FunctionParameter, 0, 0);
                            break;

                        case KeyData.KeyResetPayments:
                            //Reset payments
                            Trace.Trc("Key: ResetPayments");
                            ProcessResetPayments(CurrentTransaction);
                            break;

                        case KeyData.KeyCurrency:
                            // Currency
                            if (!CheckPermission("PayTransaction")) break;

                            Trace.Trc("Key: Currency, ID={0}", key.FunctionParameter);
                            ProcessPaymentKey(0, key.FunctionParameter, 0);
                            break;

                        case KeyData.KeyVoucher:
                            // Voucher
                            if (!CheckPermission("PayTransaction")) break;

                            Trace.Trc("Key: Voucher, ID={0}", key.FunctionParameter);
                            // A voucher key with parameter 0 asks the operator to pick a voucher
                            // from a grid. A null selection ends the case without paying;
                            // otherwise the selected value is converted to int and used as the
                            // voucher ID.
                            if (key.FunctionParameter == 0)
                            {
                                object selectedID = GetVoucherFromGrid(false);
                                if (selectedID == null) break;
                                ProcessPaymentKey(0, 0, Convert.ToInt32(selectedID));
                            }
                            else
                                ProcessPaymentKey(0, 0, key.FunctionParameter);
                            break;

                        case KeyData.KeyUnitOfMeasure:
                            // Unit of measure
                            Trace.Trc("Key: UnitOfMeasure, ID={0}", key.FunctionParameter);

                            ProcessUOMKey(key.FunctionParameter);
                            break;

                        case KeyData.KeyTransComment:
                            // Transaction comment
                            Trace.Trc("Key: TransComment");
                            ProcessTransCommentKey(CurrentTransaction);
                            break;

                        case KeyData.KeyQuantity:
                            // Quantity
                            Trace.Trc("Key: Quantity");
                            ProcessQuantityKey(CurrentTransaction);
                            break;

                        case KeyData.KeyManualTare:
                            // Manual Tare
                            Trace.Trc("Key: Manual Tare");

                            ProcessManualTareKey();
                            break;

                        case KeyData.KeyPrice:
                            // Price
                            Trace.Trc("Key: Price");

                            ProcessPriceKey(CurrentTransaction);
                            break;

                        case KeyData.KeyResumeOldPrice:
                            // Resume old price
                            Trace.Trc("Key: ResumeOldPrice");

                            ProcessResumeOldPriceKey(CurrentTransaction);
                            break;

                        case KeyData.KeyShowPrice:
                            // Show price
                            Trace.Trc("Key: ShowPrice");
                            ProcessShowPriceKey();
                            break;

                        case KeyData.KeyShowSuspensionInfo:
                            // Show Custom Suspension Info
                            Trace.Trc("Key: ShowSuspensionInfo");
                            ProcessShowSuspensionInfo(CurrentTransaction);
                            break;

                        case KeyData.KeyNegativeArticle:
                            // Negative article
                            Trace.Trc("Key: NegativeArticle");

                            // Convert.ToBoolean on the int parameter gives true for any non-zero
                            // value and false for 0. SupplementsManager sees the key first, and
                            // when it returns true the standard negative-article handling is
                            // skipped.
                            if (SupplementsManager.ProcessNegativeArticle(CurrentTransaction, Convert.ToBoolean(key.FunctionParameter)))
                                break;

                            ProcessNegativeArticleKey(Convert.ToBoolean(key.FunctionParameter));
                            break;

                        // The negative-procedure key always passes true, bypasses
                        // SupplementsManager and writes no trace.
                        case KeyData.KeyNegativeProcedure:
                            // Negative item
                            ProcessNegativeArticleKey(true);
                            break;

                        case KeyData.KeyVoidArticle:
                            // Void article
                            Trace.Trc("Key: VoidArticle");
                            ProcessVoidArticleKey(CurrentTransaction);
                            break;

                        case KeyData.KeyVoidAll:
                            // Void all articles
                            Trace.Trc("Key: VoidAll");
                            ProcessVoidAllArticles();
                            break;

                        case KeyData.KeyVoidOnlyLast:
                            // Void only last article
                            Trace.Trc("Key: VoidOnlyLast");
                            ProcessVoidOnlyLastKey(CurrentTransaction);
                            break;

                        case KeyData.KeyDelete:
                            // Delete
                            Trace.Trc("Key: Delete item");
                            ProcessDeleteKey(CurrentTransaction);
                            break;

                        case KeyData.KeyDeleteOnlyLast:
                            // Delete only last article
                            Trace.Trc("Key: DeleteOnlyLast");
                            ProcessDeleteOnlyLastKey(CurrentTransaction);
                            break;

                        // For the single-article and last-article offer and discard keys,
                        // SupplementsManager.ProcessArticleCausal is tried first, and a true
                        // result ends the case. The whole-transaction variants go straight to
                        // ProcessArticleCausal. There the fourth argument is true only for the
                        // transaction keys and the fifth only for the last-article keys, while the
                        // causal type selects offer or discard.
                        case KeyData.KeyOfferArticle:
                            //Offer article
                            if (SupplementsManager.ProcessArticleCausal(CurrentTransaction, key.FunctionParameter, DbArticleCausal.Types.Offer, false))
                                break;

                            Trace.Trc("Key: OfferArticle");
                            ProcessArticleCausal(CurrentTransaction, key.FunctionParameter, DbArticleCausal.Types.Offer, false, false);
                            break;

                        case KeyData.KeyOfferLastArticle:
                            // Offer last article
                            if (SupplementsManager.ProcessArticleCausal(CurrentTransaction, key.FunctionParameter, DbArticleCausal.Types.Offer, true))
                                break;

                            Trace.Trc("Key: OfferLastArticle");
                            ProcessArticleCausal(CurrentTransaction, key.FunctionParameter, DbArticleCausal.Types.Offer, false, true);
                            break;

                        case KeyData.KeyOfferTransaction:
                            // Offer transaction
                            Trace.Trc("Key: OfferTransaction");
                            ProcessArticleCausal(CurrentTransaction, key.FunctionParameter, DbArticleCausal.Types.Offer, true, false);
                            break;

                        case KeyData.KeyDiscardArticle:
                            // Discard article
                            if (SupplementsManager.ProcessArticleCausal(CurrentTransaction, key.FunctionParameter, DbArticleCausal.Types.Discard, false))
                                break;

                            Trace.Trc("Key: DiscardArticle");
                            ProcessArticleCausal(CurrentTransaction, key.FunctionParameter, DbArticleCausal.Types.Discard, false, false);
                            break;

                        case KeyData.KeyDiscardLastArticle:
                            // Discard last article
                            if (SupplementsManager.ProcessArticleCausal(CurrentTransaction, key.FunctionParameter, DbArticleCausal.Types.Discard, true))
                                break;

                            Trace.Trc("Key: DiscardLastArticle");
                            ProcessArticleCausal(CurrentTransaction, key.FunctionParameter, DbArticleCausal.Types.Discard, false, true);
                            break;

                        case KeyData.KeyDiscardTransaction:
                            // Discard transaction
                            Trace.Trc("Key: DiscardTransaction");
                            ProcessArticleCausal(CurrentTransaction, key.FunctionParameter, DbArticleCausal.Types.Discard, true, false);
                            break;

                        case KeyData.KeyMenu:
                            // Menu
                            Trace.Trc("Key: Menu, ID={0}", key.FunctionParameter);

                            ProcessMenuKey(key.FunctionParameter, CurrentTransaction);
                            break;

                        case KeyData.KeySpecifyLaterItem:
                            // Specify later items
                            Trace.Trc("Key: SpecifyLaterItems");

                            // The specify-later list is shown only when the parameter equals
                            // ShowListMode.Show. Any other value passes false.
                            CurrentTransaction.SpecifyMenuLaterItems(this, key.FunctionParameter == (int)KeyData.ShowListMode.Show);
                            break;

                        case KeyData.KeyReplaceMenuSelectedItem:
                            // Replace item in menu
                            Trace.Trc("Key: ReplaceMenuSelectedItem");

                            CurrentTransaction.ReplaceMenuSelectedItem(this);
                            break;

                        case KeyData.KeyDeconstructMenu:
                            // Deconstruct menu
                            Trace.Trc("Key: Deconstruct menu");

                            CurrentTransaction.DeconstructMenu(this);
                            break;

                        case KeyData.KeyCloneMenu:
                            // Clone menu
                            Trace.Trc("Key: Clone menu");

                            CurrentTransaction.CloneMenu(this);
                            break;

                        case KeyData.KeyFunction:
                            // Function
                            Trace.Trc("Key: Function, Num={0} Description={1}", key.FunctionParameter, KeyData.GetFunctionDescription(key.FunctionParameter));

                            // The function number is turned into a description only for the trace.
                            // The handler receives both raw parameters.
                            ProcessFunctionKey(key.FunctionParameter, key.SecondaryFunctionParameter);
                            break;

                        case KeyData.KeyTotal:
                            // Total
                            if (!CheckPermission("PayTransaction")) break;

                            Trace.Trc("Key: Total");

                            ProcessTotalKey();
                            break;

                        case KeyData.KeySubTotal:
                            // SubTotal
                            Trace.Trc("Key: SubTotal");

                            ProcessSubTotal(CurrentTransaction);
                            break;

                        case KeyData.KeyMultiSplit:
                            //Multisplit count
                            Trace.Trc("Key: Multi split");

                            // KeyMultiSplit always passes ChooseAction. KeySplit below instead
                            // casts FunctionParameter to MultiSplitParameters, so the key itself
                            // chooses the split mode.
                            ProcessMultisplit(CurrentTransaction, MultiSplitParameters.ChooseAction);
                            break;

                        case KeyData.KeyDivideInto:
                            //Divide into
                            Trace.Trc("Key: Divide into");

                            ProcessDivideInto(CurrentTransaction);
                            break;

                        case KeyData.KeySplit:
                            //Multisplit by amount
                            Trace.Trc("Key: Multi split");

                            ProcessMultisplit(CurrentTransaction, (MultiSplitParameters)key.FunctionParameter);
                            break;

                        case KeyData.KeyExpenseNote:
                            // ExpenseNote
                            Trace.Trc("Key: ExpenseNote, parameter={0} - {1}", key.FunctionParameter, key.SecondaryFunctionParameter);

                            ProcessExpenseNoteKeys(key.FunctionParameter, key.SecondaryFunctionParameter);
                            break;

                        case KeyData.KeyCardNumber:
                            // Card Number
                            Trace.Trc("Key: CardNumber");
                            ProcessCardNumberKey(CurrentTransaction);
                            break;

                        case KeyData.KeyFindCustomer:
                            // FindCustomer
                            Trace.Trc("Key: FindCustomer, parameter={0}", key.FunctionParameter);

                            // FunctionParameter is cast straight to StringMatchingMode to select
                            // how the customer search matches text.
                            ProcessFindCustomerKey((StringMatchingMode)key.FunctionParameter);
                            break;

                        case KeyData.KeyCustomer:
                            // Customer
                            Trace.Trc("Key: Customer, ID={0}", key.FunctionParameter);

                            // Without the CardNumberManualInput permission, any running macro is
                            // aborted and the method returns. This return skips the dump,
                            // AfterKeyPress and the permission reset at the end.
                            if (!CheckPermission("CardNumberManualInput"))
                            {
                                if (MacroRunning)
                                    AbortMacro = true;
                                return;
                            }

                            // The customer ID is resolved to a card number, and null means no such
                            // customer. Otherwise AddCustomer receives the card number with a null
                            // first argument and two true flags.
                            string customerNumber = DB.GetCustomerCardNumByID(key.FunctionParameter);
                            if (customerNumber == null)
                            {
                                MsgError(Trl.T("Customer with ID={0} not found!", key.FunctionParameter), int.MaxValue);
                                break;
                            }

                            AddCustomer(null, customerNumber, true, true);
                            break;

                        case KeyData.KeyPrepayment:
                            // Prepayment
                            if (!CheckPermission("PayTransaction")) break;

                            Trace.Trc("Key: Prepayment, paymentID={0}", key.FunctionParameter);
                            // The payment ID and SecondaryFunctionParameter, cast to PrepayMode,
                            // go to PPM.AddPrepayment for the current transaction.
                            PPM.AddPrepayment(CurrentTransaction, key.FunctionParameter, (PrepayMode)key.SecondaryFunctionParameter);
                            break;

                        // With sale items present, the customer is suspended, and the parameter
                        // converted to bool is traced as whether the current shop is suspended.
                        // Without sale items nothing is suspended: the suspended-customer record
                        // is cleared, the customer is removed and the list is refreshed.
                        case KeyData.KeySuspendCustomer:
                            // Suspend customer
                            if (CurrentTransaction.GetHasSaleItemsDefined(this))
                            {
                                Trace.Trc("Key: SuspendCustomer, suspend current shop={0}", key.FunctionParameter);
                                ProcessSuspendCustomer(Convert.ToBoolean(key.FunctionParameter), CurrentTransaction);
                            }
                            else
                            {
                                Trace.Trc("Key: SuspendCustomer but transaction empty");
                                DBM.Suspensions.ClearSuspendedCustomer(CurrentTransaction, true);
                                CurrentTransaction.RemoveCustomer(this, true);
                                RefreshTransactionItems(false);
                            }

                            // In both branches, the operator is logged out straight afterwards
                            // when fast logout is active for this transaction.
                            if (GetFastLogoutActive(CurrentTransaction))
                                OperatorLogout();
                            break;

                        case KeyData.KeyCustomerInfo:
                            // CustomerInfo
                            Trace.Trc("Key: CustomerInfo");
                            ProcessCustomerInfoKey(key.FunctionParameter, key.SecondaryFunctionParameter, CurrentTransaction);
                            break;

                        case KeyData.KeyItemsDietaryInfo:
                            // ItemInfo
                            Trace.Trc("Key: ItemInfo");
                            ProcessItemInfoKey(key.FunctionParameter, CurrentTransaction);
                            break;

                        // The change-VAT, reset-VAT and tax-exemption keys each check their own
                        // permission. Like the customer key, a refusal aborts any running macro
                        // and returns, so the method's closing steps do not run. For the change
                        // keys, the secondary parameter is cast to the matching mode enum and the
                        // key text is passed along.
                        case KeyData.KeyChangeVat:
                            // ChangeVat
                            if (!CheckPermission("ChangeVatRate"))
                            {
                                if (MacroRunning)
                                    AbortMacro = true;
                                return;
                            }

                            ProcessChangeVat(key.FunctionParameter, (KeyData.ChangeVatMode)key.SecondaryFunctionParameter, key.KeyText, CurrentTransaction);
                            break;

                        case KeyData.KeyChangeVATwithRecalc:
                            // ChangeVat
                            if (!CheckPermission("ChangeVatRate"))
                            {
                                if (MacroRunning)
                                    AbortMacro = true;
                                return;
                            }

                            ProcessChangeVatWithRecalc(key.FunctionParameter, (KeyData.ChangeVatWithRecalcMode)key.SecondaryFunctionParameter, key.KeyText, CurrentTransaction);
                            break;

                        case KeyData.KeyResetVAT:
                            // ResetVat
                            if (!CheckPermission("ResetVatRate"))
                            {
                                if (MacroRunning)
                                    AbortMacro = true;
                                return;
                            }

                            ProcessResetVat(key.FunctionParameter, CurrentTransaction);
                            break;

                        case KeyData.KeyResetVATwithRecalc:
                            // ResetVatWithRecalc
                            if (!CheckPermission("ResetVatRate"))
                            {
                                if (MacroRunning)
                                    AbortMacro = true;
                                return;
                            }

                            ProcessResetVatWithRecalc();
                            break;

                        case KeyData.KeyTaxExemption:
                            // Tax exemption
                            if (!CheckPermission("TaxExemption"))
                            {
                                if (MacroRunning)
                                    AbortMacro = true;
                                return;
                            }

                            ProcessTaxExemption(CurrentTransaction);
                            break;

                        case KeyData.KeyPrepaymentToCredit:
                            // PrepaymentToCredit
                            Trace.Trc("Key: PrepaymentToCredit");
                            // Any non-zero parameter becomes true, and the second argument is
                            // always false for this key.
                            ProcessPrepaymentToCredit(Convert.ToBoolean(key.FunctionParameter), false);
                            break;

                        case KeyData.KeyForceIdentificationOnly:
                            // ForceIdentificationOnly
                            Trace.Trc("Key: ForceIdentificationOnly");
                            ProcessForceIdentificationOnly(CurrentTransaction);
                            break;

                        case KeyData.KeySwapSubsidyFlag:
                            // Swap subsidy flag
                            Trace.Trc("Key: SwapSubsidyFlag");
                            ProcessSwapSubsidyFlag(CurrentTransaction);
                            break;

                        case KeyData.KeyMacro:
                            // Macro
                            Trace.Trc("Key: Macro, ID={0}", key.FunctionParameter);
                            // A visible macro passes false and the key's Sender. A hidden macro
                            // instead passes the current transaction.
                            ProcessMacroKey(key.FunctionParameter, false, key.Sender);
                            break;

                        case KeyData.KeyHiddenMacro:
                            // Hidden Macro
                            Trace.Trc("Key: HiddenMacro, ID={0}", key.FunctionParameter);
                            ProcessHiddenMacroKey(key.FunctionParameter, CurrentTransaction);
                            break;

                        case KeyData.KeyStopMacro:
                            // StopMacro
                            Trace.Trc("Key: StopMacro");
                            // Only sets AbortMacro; nothing else is stopped or undone in this
                            // case.
                            AbortMacro = true;
                            break;

                        case KeyData.KeyTransCausal:
                            // Transaction causal
                            Trace.Trc("Key: Transaction causal, ID={0}", key.FunctionParameter);

                            ProcessTransCausalKey(key.FunctionParameter, CurrentTransaction);
                            break;

                        case KeyData.KeyShowCourseOrderNums:
                            // Course order numbers
                            Trace.Trc("Key: Show course order numbers");
                            ProcessShowCourseOrderNums();
                            break;

                        case KeyData.KeyToggleCurrentCourse:
                            // Course
                            ProcessCourseKey(key.FunctionParameter, CurrentTransaction);
                            break;

                        case KeyData.KeySwitchCourseDisplayMode:
                            // The parameter ShowHide toggles the course list. Otherwise the list
                            // is shown only for Show, and any other value hides it.
                            if (key.FunctionParameter == (int)KeyData.ShowListMode.ShowHide)
                                ShowCoursesList = !ShowCoursesList;
                            else
                                ShowCoursesList = key.FunctionParameter == (int)KeyData.ShowListMode.Show;
                            break;

                        case KeyData.KeyCallCourse:
                            // Call course
                            Trace.Trc("Key: Call course. ID={0}", key.FunctionParameter);
                            ProcessCallCourseKey(key.FunctionParameter, CurrentTransaction);
                            break;

                        case KeyData.KeySelectCurrentSeatNumber:
                            // Select a seat
                            Trace.Trc("Key: Select current seat.");
                            ProcessSelectCurrentSeatNumber(key.FunctionParameter, key.KeyText, CurrentTransaction);
                            break;
                        case KeyData.KeyShowSeatNumbers:
                            // Seat numbers
                            Trace.Trc("Key: Show seat numbers.");
                            ProcessShowSeatNumbers();
                            break;

                        case KeyData.KeySwitchSeatDisplayMode:
                            // Follows the same rule as the course display mode above, applied to
                            // the seat list.
                            if (key.FunctionParameter == (int)KeyData.ShowListMode.ShowHide)
                                ShowSeatsList = !ShowSeatsList;
                            else
                                ShowSeatsList = key.FunctionParameter == (int)KeyData.ShowListMode.Show;
                            break;

                        case KeyData.KeyPrintCourseAgain:
                            // Print course again
                            Trace.Trc("Key: Print course again. ID={0}", key.FunctionParameter);
                            ProcessPrintCourseAgainKey(key.FunctionParameter, CurrentTransaction);
                            break;

                        case KeyData.KeyDontPrintCourse:
                            // Dont print course
                            Trace.Trc("Key: Dont print course. ID={0}", key.FunctionParameter);
                            ProcessDontPrintCourseKey(key.FunctionParameter, CurrentTransaction);
                            break;

                        case KeyData.KeySendNowToProductionCenters:
                            // Send now to production centers
                            Trace.Trc("Key: Print now course. ID={0}", key.FunctionParameter);
                            ProcessSendNowToProdCentersKey(CurrentTransaction);
                            break;

                        case KeyData.KeyExternalProgram:
                            // External program
                            Trace.Trc("Key: External program. ID={0}", key.FunctionParameter);
                            ProcessExternalProgramKey(key.FunctionParameter);
                            break;

                        // The _lockDoubleKeyPress flag drops a table, tables or suspended-by-table
                        // key that arrives while one of them is still being processed. That return
                        // also skips the closing dump, AfterKeyPress and permission reset. The
                        // finally block clears the flag even when the handler throws, so an
                        // exception does not leave it set.
                        case KeyData.KeyTableByNumber:
                            // Select table
                            if (_lockDoubleKeyPress)
                                return;

                            try
                            {
                                _lockDoubleKeyPress = true;
                                Trace.Trc("Key: TableByNumber, parameter={0}", key.FunctionParameter);
                                ProcessTableByNumberKey(key.FunctionParameter);
                            }
                            finally
                            {
                                _lockDoubleKeyPress = false;
                            }
                            break;

                        case KeyData.KeyChangeDefaultHall:
                            // Select a hall
                            Trace.Trc("Key: ChangeDefaultHall");
                            ProcessChangeDefaultHallKey();
                            break;

                        case KeyData.KeyGuestsNum:
                            // Guest number
                            Trace.Trc("Key: GuestsNum");
                            ProcessGuestsNumKey();
                            break;

                        case KeyData.KeyTablesOverview:
                        case KeyData.KeyTables:
                            // Switch tables
                            if (_lockDoubleKeyPress)
                                return;

                            try
                            {
                                _lockDoubleKeyPress = true;
                                Trace.Trc("Key: Tables");
                                // The read-only overview is given when the key is TablesOverview. The
                                // Tables key passes false.
                                ProcessTables(key.FunctionCode == KeyData.KeyTablesOverview);
                            }
                            finally
                            {
                                _lockDoubleKeyPress = false;
                            }
                            break;

                        case KeyData.KeySuspendedTransactionsByTable:
                            // This key shares the _lockDoubleKeyPress flag with the two table
                            // keys, so a table key still in progress also drops this one, and the
                            // reverse.
                            if (_lockDoubleKeyPress)
                                return;

                            try
                            {
                                _lockDoubleKeyPress = true;
                                Trace.Trc("Key: SuspendedTransactionsByTable, parameter={0}", key.FunctionParameter);
                                ProcessSuspendedTransactionsByTable(key.FunctionParameter, CurrentTransaction);
                            }
                            finally
                            {
                                _lockDoubleKeyPress = false;
                            }
                            break;

                        case KeyData.KeySuspendedTransactionsByCustomer:
                            // Unlike the by-table variant, this key has no double-press guard.
                            Trace.Trc("Key: KeySuspendedTransactionsByCustomer");
                            ProcessSuspendedTransactionsByCustomer(CurrentTransaction);
                            break;

                        case KeyData.KeyReadMessage:
                            // Read message
                            Trace.Trc("Key: KeyReceiveMessage");
                            ProcessReadMessage();
                            break;

                        // FunctionParameter holds a hash of the language code, which
                        // Trl.HashToLanguageCode turns back into the code. The operator language
                        // is set in Trl, announced through a coordination event carrying the raw
                        // hash and then applied to Display.
                        case KeyData.KeyOperatorLanguage:
                            {
                                // Set Operator language
                                string language = Trl.HashToLanguageCode(key.FunctionParameter);
                                Trace.Trc("Key: OperatorLanguage={0}", language);
                                Trl.SetOperatorLanguage(language);
                                CoordinEvent(BLogicEvents.ChangeOperatorLanguage, key.FunctionParameter, null);
                                Display.OperatorLanguage();
                                break;
                            }
                        // The customer language uses the same hash conversion but is stored
                        // through SetCustomerLanguage with the transaction. It is then applied to
                        // the displays that UpdateDisplays visits.
                        case KeyData.KeyCustomerLanguage:
                            {
                                // Set Customer language
                                string language = Trl.HashToLanguageCode(key.FunctionParameter);
                                Trace.Trc("Key: CustomerLanguage={0}", language);
                                SetCustomerLanguage(language, CurrentTransaction);
                                UpdateDisplays(display => display.CustomerLanguage());
                                break;
                            }
                        case KeyData.KeyJoinArticlesOnScreen:
                            // Join articles on screen
                            Trace.Trc("Key: JoinArticlesOnScreen");
                            // The transaction is passed by ref, and the return value is also
                            // assigned back, so whatever the method returns becomes
                            // CurrentTransaction.
                            CurrentTransaction = JoinArticlesOnScreen(ref CurrentTransaction);
                            break;

                        case KeyData.KeyRemoveItemType:
                            // Remove item type
                            Trace.Trc("Key: Remove item type {0}", key.FunctionParameter);
                            ProcessRemoveItemType(key.FunctionParameter, CurrentTransaction);
                            break;

                        case KeyData.KeyAddManualTaxes:
                            //Add manual tax by type 
                            Trace.Trc("Key: Add Manual Taxes item type {0}", key.FunctionParameter);
                            // The parameter selects the manual tax type to add, and the list is
                            // refreshed so the tax line appears.
                            CurrentTransaction.AddManualTax(this, key.FunctionParameter);
                            RefreshTransactionItems(false);
                            break;

                        case KeyData.KeySelectLastItem:
                            {
                                // Select last added item
                                if (CurrentTransaction.SubItemsCount <= 0)
                                    break;

                                // The last item sits at index SubItemsCount - 1, so with 3 items
                                // index 2 is selected. An empty transaction has already left the
                                // case through the check above.
                                TransItem lastItem = CurrentTransaction[CurrentTransaction.SubItemsCount - 1];
                                CurrentTransaction.Select(this, lastItem, false);
                                RefreshTransactionItems(false);
                                break;
                            }

                        case KeyData.KeyClearSelection:
                            {
                                // Remove selected items
                                CurrentTransaction.ClearSelection(this);
                                RefreshTransactionItems(false);
                                break;
                            }

                        case KeyData.KeyCloseAllPopupLayers:
                            // Both close keys act only during macro playback. Pressed by hand,
                            // they do nothing apart from the closing steps of the method.
                            if (MacroRunning)
                                CoordinEvent(BLogicEvents.CloseAllPopupLayers, null, null);
                            break;

                        case KeyData.KeyCloseLayer:
                            if (MacroRunning)
                                CoordinEvent(BLogicEvents.CloseCurrentPopupLayer, null, null);
                            break;

                        case KeyData.KeyResetPromotions:
                            Trace.Trc("Key: Reset promotions, param= {0}", key.FunctionParameter);
                            // FunctionParameter is cast to ResetPromoActions to choose how
                            // promotions are reset.
                            ProcessResetPromotions((ResetPromoActions)key.FunctionParameter);
                            break;

                        case KeyData.KeyChangeAbc:
                            // Change abc on area
                            Trace.Trc("Key: Change abc, param= {0}", key.FunctionParameter);
                            // The two parameters are forwarded unchanged as the event arguments;
                            // the transaction is not touched.
                            CoordinEvent(BLogicEvents.ChangeAbcOnArea, key.FunctionParameter, key.SecondaryFunctionParameter);
                            break;

                        case KeyData.KeyShowArticleCustomAttributes:
                            // Show article custom attributes
                            Trace.Trc("Key: ShowArticleCustomAttributes");
                            ProcessShowArticleCustomAttributes(key.FunctionParameter, key.SecondaryFunctionParameter, CurrentTransaction);
                            break;

                        case KeyData.KeyEnableDisableKeys:
                            Trace.Trc("Key: Enable/disable keys, param= {0}", key.FunctionParameter);
                            // The whole key, not just its parameter, goes to the enable/disable
                            // handler.
                            ProcessEnableDisableKeys(key, CurrentTransaction);
                            break;

                        case KeyData.KeyCertificationInfo:
                            //Certification informations
                            Trace.Trc("Key: KeyCertificationInfo");
                            CoordinEvent(BLogicEvents.CertificationInfo, key.FunctionParameter, key.SecondaryFunctionParameter);
                            break;

                        case KeyData.KeySwapItem:
                            {
                                Trace.Trc("Key: KeySwapItem");
                                ProcessSwapItem(key.FunctionParameter, CurrentTransaction);
                                break;
                            }
                        case KeyData.KeyQRCodeSetup:
                            Trace.Trc("Key: KeyQRCodeSetup");
                            ProcessKeyQRCodeSetup();
                            break;
                        case KeyData.KeyNotUsed:
                            Trace.Trc("Key: Not Used Type");
                            break;
                        case KeyData.FuncSearchCustomerByCompany:
                            // Both searches call one helper with a column name and the key's two
                            // parameters, and differ only in that name.
                            ProcessExtendedCustomerSearch("company_id", key.FunctionParameter, key.SecondaryFunctionParameter);
                            break;
                        case KeyData.FuncSearchCustomerByCostCenter:
                            ProcessExtendedCustomerSearch("cost_center_id", key.FunctionParameter, key.SecondaryFunctionParameter);
                            break;
                        case KeyData.FuncSearchCustomerExtended:
                            ProcessSearchCustomerExtended(key.FunctionParameter);
                            break;
                        case KeyData.FuncActivateDietaryFilters:
                            Trace.Trc("Key: Activate Dietary Filters");
                            ProcessActivateDietaryFilters(CurrentTransaction);
                            break;
                        case KeyData.FuncSearchItemsByDietary:
                            Trace.Trc("Key: Search Items By Dietary");
                            ProcessSearchItemsByDietary(CurrentTransaction);
                            break;
                        case KeyData.KeyPromoForMarkedArticles:
                            ProcessPromoForMarkedArticles(CurrentTransaction);
                            break;
                        // Unknown function codes are traced with their parameter and otherwise
                        // ignored. The closing steps still run for them.
                        default:
                            Trace.Trc("Key: Unknown type {0}, param={1}", key.FunctionCode, key.FunctionParameter);
                            break;
                    }
                }

                // The dump runs after dispatch whether or not the switch ran, but only when the
                // till's DumpTransaction setting is on.
                if (DB.Till.DumpTransaction)
                {
                    DumpTransaction(CurrentTransaction);
                    Trace.TrcFull("ProcessKey method => Dump current transaction after processing the function.");
                }

                // AfterKeyPress runs for each key that reached this point, including keys whose
                // built-in dispatch was skipped because BeforeKeyPress returned true.
                PM.AfterKeyPress(key);

                // The function code and parameter decide which permission is checked and reset
                // after the key; paths that returned earlier skip this.
                CheckAndResetPermission(key.FunctionCode, key.FunctionParameter);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the caller sees a normal return, and
                // the closing steps above are skipped for that key.
                Trace.LogException(ex);
            }
        }
    }
}
