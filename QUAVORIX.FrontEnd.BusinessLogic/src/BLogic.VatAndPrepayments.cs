/*
 * Handles till key actions that change a transaction: forcing or resetting VAT, with or without
 * recalculation, on the whole transaction, the selected item or later articles; switching a
 * customer card between prepayment, credit and identification; toggling subsidy on items;
 * assigning a transaction causal, seat numbers and courses; and showing the journal or till
 * configuration. Most handlers change state on the given Transaction, tell the user displays
 * through UpdateDisplays, then call CalculateTransTotal(this) before
 * RefreshTransactionItems(false) so the redrawn list shows the new totals. Some also raise
 * RefreshStatusbar through CoordinEvent. The seat and course indicator toggles share the
 * showSeatsState and showCoursesState fields with the item rendering. The recalculating VAT path
 * also reruns promotions before the totals.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Autofac;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.Messaging;
using QUAVORIX.Serialization;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.BusinessLogic.MultiCountry;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.PrepaymentManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;
using Newtonsoft.Json;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.GraphicsHelper;
using ChangeVatMode = QUAVORIX.Core.DataClasses.KeyData.ChangeVatMode;
using ChangeVatWithRecalcMode = QUAVORIX.Core.DataClasses.KeyData.ChangeVatWithRecalcMode;

namespace QUAVORIX.FrontEnd.BusinessLogic {
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository {
        #region Process Key Methods

        #region VAT

        /// <summary>
        /// Forces a VAT index without recalculation at one of three scopes. After the switch,
        /// whatever the mode, the displays get the index and key text and the totals, item list and
        /// status bar are refreshed. A mode with no case changes nothing but still runs that tail.
        /// </summary>
        private void ProcessChangeVat(int vatIndex, ChangeVatMode changeVATMode, string keyText, Transaction transaction) {
            Trace.Trc("Key: ChangeVat. Index: {0}, Mode: {1}", vatIndex, changeVATMode);

            switch (changeVATMode) {
            case ChangeVatMode.CurrentTransaction :
                // Sets the forced index on the whole transaction.
                transaction.ForceVATIndex = vatIndex;
                transaction.NewArticlesForcedVATIndex = 0; // cancelo forzatura su articoli nuovi (per sicurezza, perché in realtà queste due variabili dovrebbero essere mutualmente esclusive)
                break;

            case ChangeVatMode.SelectedItem :
                // When nothing is selected, or the selection is neither an article nor a menu,
                // both casts yield null and nothing is forced. The refresh below still runs.
                if (transaction is not null) {
                    TransItem selectedItem = transaction.GetSelected();

                    TransArticle article = selectedItem as TransArticle;
                    TransMenu menu = selectedItem as TransMenu;
                    
                    if (article is not null)
                        article.ForcedVATIndex = vatIndex;
                    else if (menu is not null)
                        menu.ForcedVATIndex = vatIndex;
                }
                break;

            case ChangeVatMode.FollowingItems :
                // Only the value kept for new articles is set here. Items already in the
                // transaction keep their current VAT.
                transaction.NewArticlesForcedVATIndex = vatIndex;
                break;
            }

            UpdateDisplays(display => display.ForceVAT(vatIndex, keyText));

            transaction.CalculateTransTotal(this);
            RefreshTransactionItems(false);
            CoordinEvent(BLogicEvents.RefreshStatusbar, null);
        }

        /// <summary>
        /// Applies recalculating VAT to the whole transaction, working on three markers:
        /// RecalcOriginalVATIndex (the saved index, where non-zero means a recalculation is
        /// active), ForcedVATID and ForceVATIndex. Any menu not priced from its articles aborts the
        /// call before any state changes. appliedVatID is set to 0 only when the user cancels an
        /// existing recalculation, so the caller's display update shows no forced VAT. On the early
        /// returns it keeps the value the caller passed.
        /// </summary>
        private void ProcessChangeVatWithRecalcForCurrentTransaction(int vatID, ref int appliedVatID, Transaction transaction) {
                // One menu with another price type is enough to reject the whole operation for the
                // transaction.
                foreach (TransMenu transMenu in transaction.GetTransactionItems<TransMenu>(true)) {
                    if (transMenu.Data.PriceType != DbMenu.Prices.FromArticlePrice) {
                        MsgWarning(Trl.T("This operation is currently supported only for menu\nwith price calculated from the articles prices. Operation aborted"));
                        return;
                    }
                }

                // The scan stops at the first article already carrying its own recalculation. The
                // question below is asked only when such an article exists.
                bool anyArticleWithRecalculatedVAT = false;
                foreach (TransArticle transArticle in transaction.GetTransactionItems<TransArticle>(true)) {
                    if (transArticle.VATRecalculated) {
                        anyArticleWithRecalculatedVAT = true;
                        break;
                    }
                }

                // if any articled had already the recalculation, ask a question
                if (anyArticleWithRecalculatedVAT && MsgQuestion(Trl.T("VAT was already forced and recalculated on single articles.\nDo you want to overwrite the VAT recalculation?"))) {                   
                    // Runs only if the user agrees to overwrite. Each article with a saved
                    // original index has the index zeroed and its forced ID cleared. If the user
                    // declines, the per-article overrides stay and the transaction-wide change
                    // below still goes ahead.
                    foreach (TransArticle transArticle in transaction.GetTransactionItems<TransArticle>(true)) {
                        if (transArticle.RecalcOriginalVATIndex != 0) {
                            transArticle.RecalcOriginalVATIndex = 0;
                            transArticle.ForceVatID(0);
                        }
                    }
                } 

                // Example: with VatIndex 2 and a first press for ID 7, the else branch saves 2 and
                // forces 7. A press for ID 9 then only switches ForcedVATID to 9 and keeps the
                // saved 2. A second press for 7 asks to cancel, and on yes restores 2.
                if (transaction.RecalcOriginalVATIndex != 0) {
                    // VAT(s) were already forced and recalculated on the whole transaction
                    if (vatID != transaction.ForcedVATID) {
                        // if the new VAT differs from the previous one, just change the forced VAT keeping the recalculation
                        transaction.ForcedVATID = vatID;
                    } else {
                        // else the button was pressed two consecutive times: additionally ask for removing the forced vat
                        if (!MsgQuestion(Trl.T("VAT was already forced and recalculated. Do you want to cancel the recalculation?")))
                            return;

                        // The saved index goes back into ForceVATIndex, not VatIndex. A
                        // transaction whose saved value came from VatIndex therefore ends with
                        // that same value as a forced index.
                        transaction.ForceVATIndex = transaction.RecalcOriginalVATIndex;
                        transaction.RecalcOriginalVATIndex = 0;
                        transaction.ForcedVATID = 0;

                        // Signals the caller that the forcing was removed rather than applied.
                        appliedVatID = 0;
                    }
                } else { // VAT not previously forced/recalculated on the entire transaction
                    // Saves the effective index, where a forced index wins over the base one. For
                    // example, ForceVATIndex 0 and VatIndex 3 saves 3, while ForceVATIndex 5 saves
                    // 5.
                    transaction.RecalcOriginalVATIndex = transaction.ForceVATIndex != 0 ? transaction.ForceVATIndex : transaction.VatIndex;
                    transaction.ForcedVATID = vatID;
                }
            }

        /// <summary>
        /// Recalculating variant of VAT forcing: it works with a VAT ID rather than an index and
        /// stores the index in force beforehand so a later cancel or reset can restore it.
        /// appliedVatID starts as the pressed ID and drops to 0 when a recalculation is cancelled;
        /// the displays receive that value. Promotions are recalculated before the transaction
        /// totals.
        /// </summary>
        private void ProcessChangeVatWithRecalc(int vatID, ChangeVatWithRecalcMode recalcVATmode, string keyText, Transaction transaction) {
            Trace.Trc("Key: ChangeVATWithRecalc. ID: {0}, Mode: {1}", vatID, recalcVATmode);

            int appliedVatID = vatID;

            switch (recalcVATmode) {
            case ChangeVatWithRecalcMode.CurrentTransaction :
                ProcessChangeVatWithRecalcForCurrentTransaction(vatID, ref appliedVatID, CurrentTransaction);
                break;
            // Only a single selected article is accepted here. The early returns in this branch
            // also skip the display update, promotions and total recalculation at the end.
            case ChangeVatWithRecalcMode.SelectedItem :
                TransItem selectedItem = transaction.GetSelected();
                if (selectedItem == null) {
                    MsgWarning(Trl.T("No item selected"));
                    return;
                } else if (selectedItem is TransArticle) {
                    TransArticle selectedArticle = (TransArticle)selectedItem;
                    // An article inside a menu may be changed only when the menu price comes from
                    // its articles, the same rule the transaction-wide helper applies to every
                    // menu.
                    if (selectedArticle.OwnerMenu != null && selectedArticle.OwnerMenu.Data.PriceType != DbMenu.Prices.FromArticlePrice) {
                        MsgWarning(Trl.T("This operation is currently supported only for menu\nwith price calculated from the articles prices. Operation aborted"));
                        return;
                    }
                    if (selectedArticle.VATRecalculated) {
                        // vat already forced -> if the chosen vat is different from the previous one, keep the recalculation and switch the forced vat
                        if (vatID != selectedArticle.GetForcedVatID()) {
                            selectedArticle.ForceVatID(vatID);
                        } else {
                            // vat already forced, the user wants to cancel the forcing and the recalculation
                            if (!MsgQuestion(Trl.T("VAT was already forced and recalculated on selected article.\nDo you want to cancel the recalculation?")))
                                return;

                            // Cancelling uses the same pair of steps as the transaction-wide
                            // helper and ProcessResetVatWithRecalc: zero the saved index, then
                            // clear the forced ID.
                            selectedArticle.RecalcOriginalVATIndex = 0;
                            selectedArticle.ForceVatID(0);

                            appliedVatID = 0;
                        }
                    } else { // vat previously unforced and unrecalculated -> assign the selected id as new vat and record the previous vat index in RecalcOriginalVATIndex
                        // The saved index is chosen in a fixed order: the article's own forced
                        // index, else the transaction's forced index, else the transaction's base
                        // VatIndex. For example, article 0 and transaction forced 4 saves 4, and
                        // all zero with VatIndex 1 saves 1.
                        selectedArticle.RecalcOriginalVATIndex = selectedArticle.ForcedVATIndex != 0 ? selectedArticle.ForcedVATIndex : transaction.ForceVATIndex != 0 ? transaction.ForceVATIndex : transaction.VatIndex;
                        selectedArticle.ForceVatID(vatID);
                    }
                } else {
                    MsgWarning(Trl.T("This operation only supported on articles. Operation aborted"));
                    return;
                }
                break;
            case ChangeVatWithRecalcMode.FollowingItems :
                // Stores the transaction's effective index together with the ID to force on new
                // articles. Articles already present are not touched here.
                transaction.NewArticlesRecalcOriginalVATIndex = transaction.ForceVATIndex != 0 ? transaction.ForceVATIndex : transaction.VatIndex;
                transaction.NewArticlesForcedVATID = vatID;
                break;
            case ChangeVatWithRecalcMode.CurrentTransactionExceptArticlesWithNoVat:
                ProcessChangeVatWithRecalcForCurrentTransaction(vatID, ref appliedVatID, CurrentTransaction);

                // The flag is set after the helper returns, whatever the helper's outcome,
                // including an abort or a declined question.
                transaction.RecalcVATExceptForArticlesWithoutVAT = true;
                break;
            }

            // appliedVatID is 0 after a cancel, so the displays show the forcing removed instead
            // of the pressed ID.
            UpdateDisplays(display => display.ChangeVATWithRecalc(appliedVatID, keyText));

            PRM.CalculatePromotions(transaction); //prevent Cascade Vat issues
            transaction.CalculateTransTotal(this);
            RefreshTransactionItems(false);
        }

        /// <summary>
        /// Clears forced VAT without the recalculation bookkeeping. Mode 1 resets the whole
        /// transaction and mode 2 resets only the selected article. Any other value changes no VAT
        /// but still refreshes displays, totals and status bar.
        /// </summary>
        private void ProcessResetVat(int resetVATmode, Transaction transaction) {
            Trace.Trc("Key: ResetVat. Mode: {0}", resetVATmode);

            switch (resetVATmode) {
            case 1 : // ResetVATGlobal
                transaction.ResetVat();
                break;

            case 2 :  // ResetVATItem
                // A selected item that is not an article counts as no selection and gets the same
                // warning.
                TransArticle selectedArticle = transaction?.GetSelected() as TransArticle;
                if (selectedArticle == null) {
                    MsgWarning(Trl.T("No item selected"));
                    return;
                }

                // Same restriction as the recalculating paths: an article inside a menu can be
                // reset only if the menu is priced from its articles.
                if (selectedArticle.OwnerMenu != null && selectedArticle.OwnerMenu.Data.PriceType != DbMenu.Prices.FromArticlePrice) {
                    MsgWarning(Trl.T("This operation is currently supported only for menu\nwith price calculated from the articles prices. Operation aborted"));
                    return;
                }

                selectedArticle.ResetVat();

                break;
            }

            // Index 0 with empty text tells the displays that no VAT is forced any more.
            UpdateDisplays(display => display.ForceVAT(0, string.Empty));

            transaction.CalculateTransTotal(this);
            RefreshTransactionItems(false);
            CoordinEvent(BLogicEvents.RefreshStatusbar, null);
        }

        /// <summary>
        /// Undoes every recalculating VAT forcing on CurrentTransaction without asking: per
        /// article, transaction-wide, and the values kept for following items. It then refreshes
        /// displays, totals, items and status bar.
        /// </summary>
        private void ProcessResetVatWithRecalc() {
            foreach (TransArticle transArticle in CurrentTransaction.GetTransactionItems<TransArticle>(true)) {
                // Only articles that are flagged as recalculated and also hold a saved index are
                // cleared. An article with the flag but no saved index is left as it is.
                if (transArticle.VATRecalculated && transArticle.RecalcOriginalVATIndex != 0) {
                    transArticle.RecalcOriginalVATIndex = 0;
                    transArticle.ForceVatID(0);
                }
            }

            // Same restore as the cancel path in the transaction-wide helper: the saved index
            // becomes the forced index and both markers are zeroed.
            if (CurrentTransaction.RecalcOriginalVATIndex != 0) {
                CurrentTransaction.ForceVATIndex = CurrentTransaction.RecalcOriginalVATIndex;
                CurrentTransaction.RecalcOriginalVATIndex = 0;
                CurrentTransaction.ForcedVATID = 0;
            }

            // Clears the pending values set by the FollowingItems recalculation mode.
            CurrentTransaction.NewArticlesRecalcOriginalVATIndex = 0;
            CurrentTransaction.NewArticlesForcedVATID = 0;

            UpdateDisplays(display => display.ForceVAT(0, string.Empty));

            CurrentTransaction.CalculateTransTotal(this);
            RefreshTransactionItems(false);
            CoordinEvent(BLogicEvents.RefreshStatusbar, null);
        }

        #endregion

        #region Prepayments and Cards

        /// <summary>
        /// Loops until a cost center is resolved. The user searches by text within the current
        /// shop: no match warns and prompts again, one match loads it by code, and several open a
        /// choice list. Returns null only when the keypad is cancelled; cancelling the choice list,
        /// or a code that loads nothing, leaves costCenter null and prompts again.
        /// </summary>
        private DbCostCenter GetCostCenter(int defaultCostCenterID) {
            DbCostCenter costCenter = null;

            while (costCenter == null) {
                KeypadParameters keypadParams = new KeypadParameters(Trl.T("Cost center code or description"), 40);

                // When a default ID is given and exists, its code pre-fills the keypad.
                if (defaultCostCenterID != 0) {
                    DbCostCenter dbCostCenter = DB.GetCostCenterByID(defaultCostCenterID);
                    if (dbCostCenter != null)
                        keypadParams.DefaultValue = dbCostCenter.Code;
                }

                KeypadResult keypadResult;
                if (!AlphaKeypad(keypadParams, out keypadResult)) {
                    return null;
                }

                string keypadInput = keypadResult.StringValue;

                DbCodeDescription[] codeDesc;
                try {
                    // The wait message is closed in finally, so it goes away even if the search
                    // throws.
                    WarningInformation(Trl.T("Please wait"));
                    codeDesc = DB.GetCostCentersByDescription(keypadInput, DB.Shop.ID);
                } finally {
                    WarningClose(false);
                }

                if (codeDesc.Length == 0) {
                    MsgWarning(Trl.T("No cost centers matching the search criteria"));
                    continue;
                } else if (codeDesc.Length == 1) {
                    costCenter = DB.GetCostCenterByCode(codeDesc[0].Code);
                } else {
                    ChoiceListParameters list = new ChoiceListParameters(Trl.T("Choose cost center"), true, "GetCostCenterBusinessLogic");
                    list.HeightPercent = 200;
                    for (int i = 0; i < codeDesc.Length; i++) {
                        // Each row shows the code left-aligned in 10 characters, then the
                        // description. For example, code "A1" with description "Bar" becomes "A1"
                        // followed by nine spaces and "Bar". The item value is the bare code, so
                        // the choice returned is a code.
                        keypadInput = string.Format("{0,-10} {1}", codeDesc[i].Code, codeDesc[i].Description);
                        list.AddItem(keypadInput, codeDesc[i].Code);
                    }

                    object choice = ChoiceList(list);
                    if (choice != null)
                        costCenter = DB.GetCostCenterByCode(Convert.ToString(choice));
                }
            }
            return costCenter;
        }

        /// <summary>
        /// Kept for callers without a transaction; it runs the same logic on CurrentTransaction.
        /// </summary>
        [Obsolete("Use the version where transaction is a parameter")]
        public bool ProcessPrepaymentToCredit(bool requestCostCenter, bool force) {
            return ProcessPrepaymentToCredit(CurrentTransaction, requestCostCenter, force);
        }

        /// <summary>
        /// Change the card type from prepayment to credit (and vice versa)
        /// </summary>
        /// <param name="requestCostCenter">If true ask for the cost center of a credit card</param>
        /// <param name="force">If true do not ask for confirmation</param>
        /// <returns>True on success</returns>
        public bool ProcessPrepaymentToCredit(Transaction transaction, bool requestCostCenter, bool force) {
            if (transaction is null)
                return false;

            TransCustomer customer = transaction.Customer;

            if (customer is null)
                return false;

            // The guard applies only when the card is currently credit, keeps its balance on the
            // card and the country special rules are on. Deny always blocks; WildCardNotAccepted
            // blocks only wildcard customers.
            if (transaction.Customer.CardType == DbCustomer.Types.Credit && customer.BalanceOnCard && this.PPM.UsePrepayCountrySpecialRules) {
                if (customer.Info.EnableSpecialPrepayment == CardInfo.SpecialPrepaymentBehaviour.Deny) {
                    MsgError(Trl.T("This card reader cannot be used yet with the new special prepayment\nPlease contact support for further information!"));
                    return false;
                }
                if (customer.Info.EnableSpecialPrepayment == CardInfo.SpecialPrepaymentBehaviour.WildCardNotAccepted && customer.Data.IsWildcard) {
                    MsgError(Trl.T("This card reader cannot be used yet with the new special prepayment and wildcards!"));
                    return false;
                }
            }

            // Data.Type is the customer's stored kind and CardType the mode currently in use. A
            // credit customer with requestCostCenter false falls through to the error at the end,
            // because the prepayment check below does not match.
            if (customer.Data.Type == DbCustomer.Types.Credit & requestCostCenter) {
                customer.CostCenter = GetCostCenter(customer.Data.CostCenterID);
                if (customer.CostCenter is null) {
                    MsgError(Trl.T("Cost center not selected"));
                    return false;
                }

                // Success here returns without recalculating totals or refreshing the items.
                return true;
            }

            if (customer.Data.Type == DbCustomer.Types.Prepayment || customer.Data.Type == DbCustomer.Types.PrepaymentAndCredit) {
                // Any prepayment item in the transaction blocks the switch in both directions.
                if (transaction.GetItems(typeof(TransPrepayment), true).Count > 0) {
                    MsgError(Trl.T("Cannot change card type with open prepayments"));
                    return false;
                }

                int oldPricelevelID, newPricelevelID;

                // Direction is chosen by the current mode: Credit switches to Prepayment, and any
                // other mode switches to Credit.
                if (customer.CardType == DbCustomer.Types.Credit) { // enter prepayment
                    if (!force && !MsgQuestion(Trl.T("Do you want to switch the card\nfrom credit to prepayment?")))
                        return false;

                    // In this direction the raw price level IDs are used. The reverse branch first
                    // passes both IDs through GetConvertedPricelevelID.
                    oldPricelevelID = customer.Data.CreditPricelevelID;
                    newPricelevelID = customer.Data.PrepayPricelevelID;
                    customer.CardType = DbCustomer.Types.Prepayment;

                    PPM.CheckCustomerVatPrepayValue(customer);

                    // A prepayment card keeps no cost center.
                    customer.CostCenter = null;
                } else {            // back to credit
                    if (!force && !MsgQuestion(Trl.T("Do you want to switch the card\nfrom prepayment to credit?")))
                        return false;

                    oldPricelevelID = DB.GetConvertedPricelevelID(customer.Data.PrepayPricelevelID);
                    newPricelevelID = DB.GetConvertedPricelevelID(customer.Data.CreditPricelevelID);

                    customer.CardType = DbCustomer.Types.Credit;

                    // The cost center is asked for only when the caller requests it; otherwise the
                    // card switches to credit without one.
                    if (requestCostCenter) {
                        customer.CostCenter = GetCostCenter(customer.Data.CostCenterID);

                        if (customer.CostCenter is null) {
                            MsgError(Trl.T("Cost center not selected"));
                            return false;
                        }
                    }
                }

                TransSubsidy subsidy = customer.Subsidy;
                // handle subsidy
                if (customer.Subsidy is not null) {
                    // An existing subsidy stays only if it allows the new card type. When there is
                    // none, a subsidy application is attempted for the customer.
                    if ((customer.CardType == DbCustomer.Types.Credit && !subsidy.GetData(this).CreditCardsAllowed) ||
                        (customer.CardType == DbCustomer.Types.Prepayment && !subsidy.GetData(this).PrepaymentCardsAllowed)) {
                        customer.DeleteItem(this, subsidy, true);
                    }
                } else {
                    customer.ApplySubsidy(this, 1, true, null);
                }
                // handle price list
                if (transaction.Pricelevel != null && transaction.Pricelevel.ID == oldPricelevelID) {
                    transaction.SetPricelevel(this, DB.GetPricelevelByID(newPricelevelID));
                }

                // The payment item is deleted from the transaction and the customer's reference
                // cleared before the sub-items are scanned.
                transaction.DeleteItem(this, customer.Payment, true);
                customer.Payment = null;

                // Walking backwards keeps the indices still to be visited valid while items are
                // deleted.
                for (int i = customer.SubItemsCount - 1; i >= 0; i--) {
                    if (customer[i] is TransPrepayment) {
                        customer.DeleteItem(this, customer[i], true);
                    }
                }

                UpdateDisplays(display => display.NewCustomerType(customer));

                transaction.CalculateTransTotal(this);
                RefreshTransactionItems(false);

                return true;
            }

            MsgError(Trl.T("It is not possible to change the card type of this kind of customer."));
            return false;
        }

        /// <summary>
        /// Switches the customer card to identification only. It does nothing without a customer or
        /// when the card is already in that mode, and it is blocked by open prepayments. Unlike the
        /// prepayment/credit switch, it asks for no confirmation and leaves the price level alone.
        /// </summary>
        private void ProcessForceIdentificationOnly(Transaction transaction) {
            TransCustomer customer = transaction.Customer;

            if (customer == null)
                return;

            if (customer.CardType == DbCustomer.Types.Identification)
                return;

            if (transaction.GetItems(typeof(TransPrepayment), true).Count > 0) {
                MsgError(Trl.T("Cannot change card type with open prepayments"));
                return;
            }

            transaction.DeleteItem(this, customer.Payment, true);

            customer.CardType = DbCustomer.Types.Identification;

            TransSubsidy subsidy = customer.Subsidy;
            // handle subsidy
            if (customer.Subsidy != null) {
                // The subsidy survives only if it allows identification cards. Without one, a
                // subsidy application is attempted.
                if (!subsidy.GetData(this).IdentificationCardsAllowed) {
                    customer.DeleteItem(this, subsidy, true);
                }
            } else {
                customer.ApplySubsidy(this, 1, true, null);
            }

            UpdateDisplays(display => display.NewCustomerType(customer));

            transaction.CalculateTransTotal(this);
            RefreshTransactionItems(false);
        }

        #endregion

        #region Other

        /// <summary>
        /// Toggles the Subsidized flag on the selected article or menu, but only when the
        /// transaction carries a subsidy. Items that may not be toggled are left silently
        /// unchanged, and in that case no recalculation runs.
        /// </summary>
        private void ProcessSwapSubsidyFlag(Transaction transaction) {
            if (transaction.Subsidy == null) {
                MsgWarning(Trl.T("No subsidy present"));
                return;
            }

            TransItem selectedItem = transaction.GetSelected();
            if (selectedItem == null || (selectedItem.ItemType != TransItem.ItemTypes.TransArticle && selectedItem.ItemType != TransItem.ItemTypes.TransMenu)) {
                MsgWarning(Trl.T("No article or menu is selected"));
                return;
            }

            bool recalcNeeded = false;

            switch (selectedItem.ItemType) {
            case TransItem.ItemTypes.TransArticle : // check if selected item can be subsidized/unsubsidized
                TransArticle article = (TransArticle)selectedItem;
                // Only manually entered articles or cover articles can be toggled. Others break
                // out with recalcNeeded still false and no message to the user.
                if (article.Entered != TransItem.EnterMode.Manually && !article.IsCoverArticle)
                    break;
                article.Subsidized = !article.Subsidized;
                // Sub-articles copy the parent's new value rather than each being toggled, so they
                // end up aligned with the parent even if they differed before. Sub-items that are
                // not articles are skipped.
                if (article.SubItemsCount > 0) {
                    for (int i = 0; i < article.SubItemsCount; i++) {
                        TransArticle subArticle = article[i] as TransArticle;
                        if (subArticle != null) {
                            subArticle.Subsidized = article.Subsidized;
                        }
                    }
                }
                recalcNeeded = true;
                break;
            case TransItem.ItemTypes.TransMenu : // check if selected item can be subsidized/unsubsidized
                TransMenu menu = (TransMenu)selectedItem;
                // Only manually entered menus can be toggled. Sub-items of a menu are not changed
                // here.
                if (menu.Entered == TransItem.EnterMode.Manually) {
                    menu.Subsidized = !menu.Subsidized;
                    recalcNeeded = true;
                }
                break;
            }

            if (recalcNeeded) {
                transaction.CalculateTransTotal(this);
                RefreshTransactionItems(false);
            }
        }

        /// <summary>
        /// Assigns a transaction causal by ID, allowing one per transaction. Pressing the causal
        /// that is already assigned returns silently; a different one shows an error and leaves the
        /// existing causal in place.
        /// </summary>
        private void ProcessTransCausalKey(int transCausalID, Transaction transaction) {
            DbTransactionCausal dbTransCausal = DB.GetTransactionCausalByID(transCausalID);
            if (dbTransCausal == null) {
                MsgError(Trl.T("Transaction causal with ID={0} not found!", transCausalID));
                return;
            }

            if (transaction.TransactionCausal != null) {
                if (transaction.TransactionCausal.Data.ID != dbTransCausal.ID)
                    MsgError(Trl.T("Transaction causal already assigned"));
                return;
            }

            transaction.AddTransactionCausal(this, dbTransCausal);

            RefreshTransactionItems(false);
        }

        /// <summary>
        /// Asks for a date through the PromptDate event, whose result is cast to bool and must
        /// therefore be a boxed bool. It then reads that day's journal file from JournalManager
        /// (JM), passes every line through MC.ReplaceTotalInJournal, and shows the text scrolled to
        /// the end. The print button is hidden when dontShowPrintButton is true.
        /// </summary>
        private void ProcessShowJournal(bool dontShowPrintButton) {
            PromptDateParameters journalDialogParams = new PromptDateParameters {
                Title = Trl.T("Insert journal date"),
                DateValue = DateTime.Now.Date
            };
            if ((bool)CoordinEvent(BLogicEvents.PromptDate, journalDialogParams)) {
                string journalFileName = JM.GetJournalFileNameByDate(this, journalDialogParams.DateValue);
                if (!File.Exists(journalFileName)) {
                    MsgError(Trl.T("No journal found for the given date: {0}", journalDialogParams.DateValue.ToString("d", Trl.LocalFormat)));
                } else {
                    TextReader tr = File.OpenText(journalFileName);
                    StringCollection lines = new StringCollection();
                    try {
                        string line;

                        while ((line = tr.ReadLine()) != null) {
                            // Empty lines become a single space, so every entry in the list has at
                            // least one character.
                            if (line.Length == 0)
                                line = " ";

                            line = MC.ReplaceTotalInJournal(line);

                            lines.Add(line);
                        }
                    } finally {
                        // Closing in finally releases the file even if reading or the total
                        // replacement throws.
                        tr.Close();
                    }

                    ChoiceListParameters cpar;
                    cpar = new ChoiceListParameters(
                        Trl.T("Journal: {0}", journalDialogParams.DateValue.ToString("d", Trl.LocalFormat)),
                        true,
                        "ProcessShowJournal"
                    ) {
                        HeightPercent = 95,
                        Lines = lines,
                        CloseOnClick = false,
                        ShowLast = true,
                        Printable = !dontShowPrintButton
                    };

                    ShowJournal(cpar);
                }
            }
        }

        /// <summary>
        /// Shows the till and shop configuration lines from the database in a printable list that
        /// closes on click.
        /// </summary>
        void ProcessShowTillConfiguration() {
            ChoiceListParameters configParams;
            configParams = new ChoiceListParameters(
                Trl.T("Till configuration"),
                true, "ProcessShowTillConfiguration"
            ) {
                HeightPercent = 95,
                Lines = DB.GetTillShopConfiguration(),
                CloseOnClick = true,
                Printable = true
            };

            ChoiceList(configParams);
        }

        /// <summary>
        /// Works out a seat string by mode, then applies it. Mode 0 takes the lowest free number, 1
        /// and 3 take typed input, 2 takes the given seatName, and 4 and any other mode give an
        /// empty string. With no selection the string becomes the transaction's current seat;
        /// otherwise it goes to the selected article or menu.
        /// </summary>
        private void ProcessSelectCurrentSeatNumber(int selectSeatMode, string seatName, Transaction transaction) {
            if (transaction == null)
                return;

            TransItem selectedItem = transaction.GetSelected();
            string seatNumber = "";
            switch (selectSeatMode) {
            case 0:
                // Find the lowest positive seat number not yet used in the transaction
                List<int> seatNumbers = new List<int>();
                // Values that convert to zero or less are ignored, and duplicates are counted
                // once.
                foreach (string itemSeatNumber in transaction.SeatNumbers) {
                    int seatNumberInt;
                    seatNumberInt = SafeConvert.ToInt32(itemSeatNumber);
                    if (seatNumberInt>0 
                        && !seatNumbers.Contains(seatNumberInt)) {
                        seatNumbers.Add(seatNumberInt);
                    }
                }

                seatNumbers.Sort();

                int i;
                // Walks the sorted list until position and value differ. For example, [1, 2, 4]
                // stops at 3 and gives "3", [1, 2, 3] runs out and gives "4", and an empty list
                // gives "1".
                for (i = 1; i <= seatNumbers.Count; i++) {
                    if (seatNumbers[i - 1] != i)
                        break;
                }

                seatNumber = i.ToString();
                break;
            case 2 : // Assign the <SELECTED_SEAT> to the selected article or menu
                seatNumber = seatName;
                break;
            case 4 : // Assign the <CLEAR_SEATNUMBER>  to the selected article or menu
                seatNumber = "";
                break;
            case 1: // numeric user input
            case 3: // alphanumeric user input
                // Input already typed into KeyBuffer is used first, then cleared and the display
                // updated. Otherwise a keypad opens, pre-filled with the selected item's seat or,
                // if that is empty, the transaction's current seat. Cancelling the keypad returns
                // with no change.
                if (!string.IsNullOrEmpty(transaction.KeyBuffer)) {
                    seatNumber = transaction.KeyBuffer;
                    transaction.KeyBuffer = "";
                    UserDisplay.KeyBuffer(transaction.KeyBuffer);
                } else {
                    if (selectedItem is TransArticle || (selectedItem is TransMenu))
                        seatNumber = selectedItem.SeatNumber;
                    if (seatNumber == "")
                        seatNumber = transaction.CurrentSeatNumber;

                    KeypadParameters seatkp = new KeypadParameters(Trl.T("Seat number")) { DefaultValue = seatNumber };
                    KeypadResult keypadResult;
                    if (selectSeatMode == 1) {
                        // Numeric input allows up to 8 characters and alphanumeric input up to 20.
                        seatkp.MaxLength = 8;
                        if (!NumericKeypad(seatkp, out keypadResult)) {
                            return;
                        }
                    } else {
                        seatkp.MaxLength = 20;
                        if (!AlphaKeypad(seatkp, out keypadResult)) {
                            return;
                        }
                    }
                    seatNumber = keypadResult.StringValue;
                }
                break;
            }

            // With nothing selected only the status bar is refreshed, and the item list is not
            // redrawn. A selected item that is neither article nor menu keeps its seat and gets an
            // info message.
            if (selectedItem == null) {
                transaction.CurrentSeatNumber = seatNumber;
                CoordinEvent(BLogicEvents.RefreshStatusbar, null);
                return;
            } else {
                if (selectedItem.ItemType == TransItem.ItemTypes.TransArticle || selectedItem.ItemType == TransItem.ItemTypes.TransMenu) {
                    selectedItem.SeatNumber = seatNumber;
                } else {
                    MsgInfo(Trl.T("It is not possible to apply the seat number to an item which is not an article or menu."));
                }
            }
            RefreshTransactionItems(false);
        }

        /// <summary>
        /// Toggles between ForceShow and ForceHide. From any other state, it picks the opposite of
        /// the till's ShowSeatNumbers setting, so the first press flips what the configuration
        /// shows.
        /// </summary>
        private void ProcessShowSeatNumbers() {
            if (showSeatsState == ShowIndicatorsStates.ForceShow)
                showSeatsState = ShowIndicatorsStates.ForceHide;
            else if (showSeatsState == ShowIndicatorsStates.ForceHide)
                showSeatsState = ShowIndicatorsStates.ForceShow;
            else {
                if (DB.Till.ShowSeatNumbers)
                    showSeatsState = ShowIndicatorsStates.ForceHide;
                else
                    showSeatsState = ShowIndicatorsStates.ForceShow;
            }

            RefreshTransactionItems(false);
        }

        /// <summary>
        /// Same three-state toggle as for seats, based on the till's ShowCourseOrder setting.
        /// </summary>
        private void ProcessShowCourseOrderNums() {
            if (showCoursesState == ShowIndicatorsStates.ForceShow)
                showCoursesState = ShowIndicatorsStates.ForceHide;
            else if (showCoursesState == ShowIndicatorsStates.ForceHide)
                showCoursesState = ShowIndicatorsStates.ForceShow;
            else {
                if (DB.Till.ShowCourseOrder)
                    showCoursesState = ShowIndicatorsStates.ForceHide;
                else
                    showCoursesState = ShowIndicatorsStates.ForceShow;
            }

            RefreshTransactionItems(false);
        }

        /// <summary>
        /// Finds a course and shows its text, returning its ID or 0 when none is found. Clearing
        /// the selection and refreshing happen first, even when nothing is found. With indicator
        /// true it searches from the highest course order among the articles: the next higher order
        /// when getNextCourse is set, otherwise that same order. With indicator false it picks the
        /// lowest article course order that has no course caller item yet.
        /// </summary>
        public int CalculateCourse(bool indicator, bool getNextCourse, Transaction transaction) {
            if (transaction == null)
                return 0;

            transaction.ClearSelection(this);
            RefreshTransactionItems(false);

            DbCourse course = null;

            if (indicator) {
                int maxCourseOrder = 0;
                foreach (TransArticle transArticle in transaction.GetItems(TransItem.ItemTypes.TransArticle, true)) {
                    if (transArticle.Course != null)
                        maxCourseOrder = Math.Max(maxCourseOrder, transArticle.Course.CourseOrder);
                }

                string sql;
                if (getNextCourse) {
                    // Rows are ordered ascending, so the lowest order above the maximum comes
                    // first. For example, an article maximum of 2 with courses 1, 2, 3 and 5 gives
                    // 3 at the head. With no coursed articles the maximum is 0 and any positive
                    // order qualifies.
                    sql = string.Format("SELECT * FROM courses WHERE course_order > {0} ORDER BY course_order", maxCourseOrder);
                } else {
                    sql = string.Format("SELECT * FROM courses WHERE course_order = {0} ORDER BY course_order", maxCourseOrder);
                }

                course = DB.SelectObject<DbCourse>(sql, false);
            } else {
                int minCourseOrder = int.MaxValue;
                foreach (TransArticle transArticle in transaction.GetItems(TransItem.ItemTypes.TransArticle, true)) {
                    // Articles without a course, or with course ID 0, are ignored. For example,
                    // article orders 1, 2 and 3 with a caller already present for 1 give 2.
                    if (transArticle.Course != null && transArticle.Course.ID != 0) {
                        if (transArticle.Course.CourseOrder < minCourseOrder) {
                            bool found = false;
                            foreach (TransCourseCaller transCourseCaller in transaction.GetItems(TransItem.ItemTypes.TransCourseCaller, false)) {
                                if (transCourseCaller.Data.CourseOrder == transArticle.Course.CourseOrder) {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found) {
                                minCourseOrder = transArticle.Course.CourseOrder;
                            }
                        }
                    }
                }

                // int.MaxValue is left only when no uncalled course was found, so course stays
                // null and 0 is returned.
                if (minCourseOrder < int.MaxValue) {
                    string sql = string.Format("SELECT * FROM courses WHERE course_order = {0} ORDER BY course_order", minCourseOrder);
                    course = DB.SelectObject<DbCourse>(sql, false);
                }
            }

            if (course == null)
                return 0;

            if (indicator)
                UserDisplay.Display(course.IndicatorText, "");
            else
                UserDisplay.Display(course.CallerText, "");

            return course.ID;
        }

        void ProcessCourseKey(int courseID, Transaction transaction) {
            bool courseIsCaller = true;

            // 0 means "next course" and turns on dynamic courses before looking it up. -1 clears
            // the current course and dynamic mode. Any other value is a specific course ID.
            if (courseID == 0) { // next course order
                transaction.DinamicCourseEnabled = true;
                courseID = CalculateCourse(true, true, transaction);
                if (courseID == 0)
                    return;
                // Marks the course as not coming from a caller key, so the toggle-off rule below
                // does not apply.
                courseIsCaller = false;
            } else if (courseID == -1) {
                Trace.Trc("Reset current course (no current course)");
                transaction.CurrentCourse = null;
                transaction.DinamicCourseEnabled = false;
                return;
            }

            // In the next-course path this runs after CalculateCourse has already called
            // ClearSelection.
            TransItem selectedItem = transaction.GetSelected();

            TransArticle selectedArticle = null;
            if (selectedItem != null)
                selectedArticle = selectedItem as TransArticle;

            DbCourse course = DB.GetCourseByID(courseID);
            if (course == null) {
                MsgError(Trl.T("Course ID={0} not found", courseID));
                Trace.Trc("Key: Course key, ID={0} *** course not found", courseID);
                return;
            }

            Trace.Trc("Key: Course key, ID={0} (course: {1} {2})", courseID, course.CourseOrder, course.IndicatorText);

            if (selectedArticle != null) {
                // A suspended article needs the ChangeCourseSuspendedItem permission; without it
                // the key does nothing more.
                if (selectedArticle.Suspended && !CheckPermission("ChangeCourseSuspendedItem"))
                    return;

                Trace.Trc(" Selected article: {0} {1} (current course: {2} {3})", selectedArticle.Data.Code, selectedArticle.Data.Description, selectedArticle.Course == null ? "" : selectedArticle.Course.CourseOrder.ToString(), selectedArticle.Course == null ? "none" : selectedArticle.Course.IndicatorText);

                selectedArticle.SetCourse(course, true);

                // The article and its sub-items are deselected after the course is set.
                selectedArticle.Selected = false;

                for (int i = 0; i < selectedArticle.SubItemsCount; i++)
                    selectedArticle[i].Selected = false;

                RefreshTransactionItems(false);
            } else if (selectedItem is null) {
                // A caller key for the course already current clears it; any other course becomes
                // current. For example, with current course 3, pressing 3 clears it and pressing 4
                // sets 4. A next-course press always sets the course.
                if (courseIsCaller && transaction.CurrentCourse is not null && transaction.CurrentCourse.ID == course.ID) { // toggle current course while returning in back in the menu
                    Trace.Trc("Reset current course (no current course)");

                    transaction.CurrentCourse = null;
                } else {
                    transaction.CurrentCourse = course;

                    Trace.Trc("Current course set to {0} {1}", transaction.CurrentCourse.CourseOrder, transaction.CurrentCourse.IndicatorText);
                }

                CoordinEvent(BLogicEvents.RefreshStatusbar, null);
            } else
                MsgError(Trl.T("Selected item is not valid, cannot change course"));
        }

        #endregion

        #endregion
    }
}
