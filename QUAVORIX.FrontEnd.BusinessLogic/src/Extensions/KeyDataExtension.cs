/*
 * Decides whether a pressed key may run, given the operator, the current transaction and any split
 * in progress, and fills in a translated error message when it may not. IsAllowed checks in order:
 * transaction state and the operator's access level (skipped when BeforeCheckPermission returns
 * true), then split and divide-into limits. Last, for the bare generic function key (code 7,
 * parameter 0), it prompts for a parameter and checks the entered function again. The private
 * helpers are allow-lists or deny-lists of function codes and parameters; some also clear the
 * selection and refresh the item list when they refuse.
 */
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using Trace = QUAVORIX.Core.Debug.Trace;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.BusinessLogic.Extensions
{
    using TrsType = TransactionResumeData.DeleteTypes;

    public static class KeyDataExtension
    {
        // this function is basically only a key handler check
        public static bool IsAllowed(this KeyData key, BLogic bl, Transaction transaction, out string errorMessage)
        {
            // Stays empty on some refusals: a null bl, and refusals from permission or
            // disabled-key checks inside the generic function helper.
            errorMessage = string.Empty;
            if (bl == null)
            {
                return false;
            }
            // When BeforeCheckPermission returns true, every transaction check and the
            // access-level comparison below are skipped; the split checks still apply.
            if (!bl.PM.BeforeCheckPermission(key))
            {
                if (transaction != null)
                {
                    // Only change-payment and partial-storno resumes limit keys here; other resume
                    // types go straight to the pre-print check.
                    switch (transaction.ResumeType)
                    {
                        case TrsType.ChangePayment:
                            if (!key.IsAllowedWithChangePayment(out errorMessage))
                            {
                                return false;
                            }

                            break;

                        case TrsType.StornoPartialTransaction:
                            if (!key.IsAllowedWithStornoPartial(out errorMessage))
                            {
                                return false;
                            }

                            break;
                    }

                    // A transaction with PreprintCount above 0 admits only keys that
                    // IsAllowedAfterPreprint approves, and that helper may clear the current
                    // selection while refusing.
                    if (transaction.PreprintCount > 0 && !key.IsAllowedAfterPreprint(bl, transaction))
                    {
                        errorMessage = Trl.T("You cannot modify the transaction after the pre-print has been performed.");
                        return false;
                    }

                    if (transaction.HasDataDefined && !key.IsAllowedWithTransactionDataDefined(bl, transaction))
                    {
                        errorMessage = Trl.T("It is not possible to execute a function key\nwith a outstanding transaction!");
                        return false;
                    }
                }

                // A key is refused when its level is above the operator's: a key at level 5 fails
                // for an operator at level 3 but passes at level 5.
                if (key.AccessLevel > bl.OperatorPermissionLevel)
                {
                    Trace.Trc("Key type {0} not allowed.", key.FunctionCode);
                    errorMessage = Trl.T("You are not allowed to use this key!");
                    return false;
                }
            }

            if (transaction != null)
            {
                // With a split holding an original transaction but not closing a divide-into, a
                // split without a table admits only divide-into keys, and one with a table only
                // multi-split keys.
                if (bl.MSM != null && !bl.MSM.DivideIntoInProgress)
                {
                    if (bl.MSM?.OriginalTransaction != null)
                    {
                        if (bl.MSM.OriginalTransaction.Table == null)
                        {
                            if (!key.IsAllowedWithDivideInto()) // for Divide payments
                            {
                                errorMessage = Trl.T("Cannot execute this function while a split operation is in progress");
                                return false;
                            }
                        }
                        else if (!key.IsAllowedWithMultiSplit())
                        {
                            errorMessage = Trl.T("Cannot execute this function while a split operation is in progress");
                            return false;
                        }
                    }
                }

                // While a divide-into is closing, the divide-into deny-list applies whether or not
                // an original transaction is held.
                if (bl.MSM != null && bl.MSM.DivideIntoInProgress)
                {
                    if (!key.IsAllowedWithDivideInto())
                    {
                        errorMessage = Trl.T("Cannot execute this function while closing a divide into operation");
                        return false;
                    }
                }
            }

            // Every key except the bare generic function passes at this point; for example, code 7
            // with parameter 46 returns true here.
            if (key.FunctionCode != 7 || key.FunctionParameter != 0)
            {
                return true;
            }

            // The helper prompts for a function number and stores it in key.FunctionParameter,
            // which the next line tests.
            if (!key.IsAllowedFunctionForGenericFunction(bl, out errorMessage))
            {
                return false;
            }

            // An entered parameter goes through the same checks as a key pressed with that parameter.
            return key.FunctionParameter == 0 || key.IsAllowed(bl, transaction, out errorMessage);
        }

        /// <summary>
        /// Allow-list during a change-payment resume: only the listed function codes pass, and for
        /// code 7 only the listed parameters. Any other key gets the change-payment message. It is
        /// also the fallback list in IsAllowedAfterPreprint.
        /// </summary>
        private static bool IsAllowedWithChangePayment(this KeyData key, out string errorMessage)
        {
            errorMessage = string.Empty;
            switch (key.FunctionCode)
            {
                case 1:
                case 3:
                case 5:
                case 6:
                case 12:
                case 13:
                case 15:
                case 16:
                case 17:
                case 21:
                case 24:
                case 26:
                case 28:
                case 30:
                case 31:
                case 32:
                case 33:
                case 41:
                case 43:
                case 49:
                case 51:
                case 56:
                case 59:
                case 67:
                case 121:
                case 133:
                    return true;
                case 7:
                    switch (key.FunctionParameter)
                    {
                        case 1:
                        case 2:
                        case 5:
                        case 6:
                        case 8:
                        case 9:
                        case 11:
                        case 38:
                        case 39:
                        case 120:
                        case 134:
                        case 903:
                        case 904:
                        case 907:
                            return true;
                    }

                    break;
            }

            errorMessage = Trl.T("You cannot modify the transaction if '{0}' in progress.", Trl.TrlEnum(TrsType.ChangePayment));
            return false;
        }

        /// <summary>
        /// Like the change-payment list, but it adds codes 9, 37, 38 and 39, drops generic
        /// parameters 2 and 134, and admits parameter 46 only with secondary parameter 1.
        /// </summary>
        private static bool IsAllowedWithStornoPartial(this KeyData key, out string errorMessage)
        {
            errorMessage = string.Empty;
            switch (key.FunctionCode)
            {
                case 1:
                case 3:
                case 5:
                case 6:
                case 9:
                case 12:
                case 13:
                case 15:
                case 16:
                case 17:
                case 21:
                case 24:
                case 26:
                case 28:
                case 30:
                case 31:
                case 32:
                case 33:
                case 37:
                case 38:
                case 39:
                case 41:
                case 43:
                case 49:
                case 51:
                case 56:
                case 59:
                case 67:
                case 121:
                case 133:
                    return true;
                case 7:
                    switch (key.FunctionParameter)
                    {
                        case 1:
                        case 5:
                        case 6:
                        case 8:
                        case 9:
                        case 11:
                        case 38:
                        case 39:
                        case 120:
                        case 903:
                        case 904:
                        case 907:
                            return true;
                        case 46: // open drawer
                            if (key.SecondaryFunctionParameter == 1) // no print
                            {
                                return true;
                            }

                            // Parameter 46 with any other secondary parameter falls through to the
                            // refusal.
                            break;
                    }

                    break;
            }

            errorMessage = Trl.T("You cannot modify the transaction if '{0}' is in progress.", Trl.TrlEnum(TrsType.StornoPartialTransaction));
            return false;
        }

        /// <summary>
        /// Decides in three stages. The ModifyPreprintTransaction permission allows everything.
        /// Without LockPreprintedTransactions, editing keys are allowed unless their target item is
        /// already pre-printed. Finally, a fixed list of display and storno keys passes, discounts
        /// and surcharges need no promotion, and every other key falls back to the change-payment
        /// list.
        /// </summary>
        private static bool IsAllowedAfterPreprint(this KeyData key, BLogic bl, Transaction transaction)
        {
            if (bl.CheckPermission("ModifyPreprintTransaction", true))
            {
                return true;
            }

            if (!bl.CheckPermission("LockPreprintedTransactions", true))
            {
                // May be null when nothing is selected; Minus and delete-only-last swap in their
                // own target item before the pre-print test.
                TransItem selectedItem = transaction.GetSelected();
                switch (key.FunctionCode)
                {
                    case 2: // Correction item
                    case 22: // Cancel transaction
                    case 23: // Accept
                    case 55: // Color invert
                    case 89: // Macro
                    case 100: // Repeat last item
                    case 101: // Start math operation
                        return true;

                    case 113:
                        // Refusing code 113 for an article that is already pre-printed also clears
                        // the selection and refreshes the item list.
                        if (selectedItem is TransArticle ta && ta.PreprintCount > 0)
                        {
                            ta.ClearSelection(bl);
                            bl.RefreshTransactionItems(false);
                            return false;
                        }

                        return true;
                    case 57: // Plus
                        // Plus is refused while any pre-printed article, menu or discount has no
                        // forced price level; otherwise it goes on to the final lists.
                        if (!transaction.NoPrestampedItemWithoutForcedPlExists())
                        {
                            return false;
                        }

                        break;
                    case 12: // Minus
                        // With no selection, Minus acts on the last item, for example the fifth of
                        // five items.
                        selectedItem = selectedItem.GetFirstSelectedItemOrLastItem(transaction);
                        break;
                    case 110: // Delete only last item
                        selectedItem = transaction.SpecialCaseKeyDeleteOnlyLast(selectedItem);
                        break;
                }

                // When no target item was found, editing keys skip this test and go on to the
                // final list.
                if (selectedItem != null)
                {
                    switch (key.FunctionCode)
                    {
                        case 8: // Delete Line
                        case 9: // Delete Line and Tax
                        case 12: // Minus
                        case 29: // Price Inquiry
                        case 37: // Storno
                        case 38: // Storno X
                        case 40: // Change price
                        case 91: // Change vat
                        case 109: // Change name
                        case 110: // Delete only last item
                        case 112: // Print note for the item
                        case 115: // slider
                            // An already pre-printed target cannot be edited: Storno on an item
                            // with PreprintCount 1 clears the selection, refreshes the list and
                            // returns false.
                            if (selectedItem.PreprintCount > 0)
                            {
                                selectedItem.ClearSelection(bl);
                                bl.RefreshTransactionItems(false);
                                return false;
                            }
                            return true;
                    }
                }
            }

            // Reached when LockPreprintedTransactions is granted or when the key was not decided
            // above.
            switch (key.FunctionCode)
            {
                case 27: // Display vat
                case 39: // Delete/storno transaction
                case 61: // TX-Backup number
                case 62: // Barcode
                case 68: // Display TX-Printer
                case 69: // Voucher entry
                case 71: // Txt to keyboard
                case 75: // Barcode to keyboard
                case 79: // Delete/storno transaction only cash
                    return true;

                case 7: // generic function with parameter
                    string errorMessage;
                    // Only the yes/no answer is used here; the message is discarded.
                    return key.IsAllowedWithChangePayment(out errorMessage);

                case 18: // discount
                case 19: // surcharge
                    // A single TransPromotion item gives Count 1 and refuses the discount or
                    // surcharge key.
                    return transaction.GetItems(TransItem.ItemTypes.TransPromotion, true).Count <= 0; // allowed only if no promotion discount is present

                default:
                    return key.IsAllowedWithChangePayment(out errorMessage);
            }
        }

        /// <summary>
        /// Walks backward to the latest article that is not a cover article, or the latest menu. If
        /// none matches, the loop ends on item 0; with no items at all, the selection passed in is
        /// returned.
        /// </summary>
        private static TransItem SpecialCaseKeyDeleteOnlyLast(this Transaction transaction, TransItem selectedItem)
        {
            for (int i = transaction.SubItemsCount - 1; i >= 0; i--)
            {
                selectedItem = transaction[i];
                if (selectedItem.ItemType == TransItem.ItemTypes.TransArticle && !((TransArticle)selectedItem).IsCoverArticle || selectedItem.ItemType == TransItem.ItemTypes.TransMenu)
                {
                    break;
                }
            }

            return selectedItem;
        }

        private static TransItem GetFirstSelectedItemOrLastItem(this TransItem selectedItem, Transaction transaction)
        {
            if (selectedItem == null && transaction.SubItemsCount > 0)
            {
                selectedItem = transaction[transaction.SubItemsCount - 1];
            }

            return selectedItem;
        }

        /// <summary>
        /// True only if every pre-printed article, menu and discount has a non-zero forced price
        /// level ID. An empty transaction gives true.
        /// </summary>
        private static bool NoPrestampedItemWithoutForcedPlExists(this Transaction transaction)
        {
            foreach (TransArticle article in transaction.GetTransactionItems<TransArticle>())
            {
                if (article.PreprintCount > 0 && article.ForcedPricelevelID == 0)
                {
                    return false;
                }
            }

            foreach (TransMenu menu in transaction.GetTransactionItems<TransMenu>())
            {
                if (menu.PreprintCount > 0 && menu.ForcedPricelevelID == 0)
                {
                    return false;
                }
            }

            foreach (TransDiscount discount in transaction.GetTransactionItems<TransDiscount>())
            {
                if (discount.PreprintCount > 0 && discount.ForcedPricelevelID == 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Deny-list during a table split: only code 45 and generic parameter 25 are refused.
        /// </summary>
        private static bool IsAllowedWithMultiSplit(this KeyData key)
        {
            switch (key.FunctionCode)
            {
                case 7:
                    if (key.FunctionParameter == 25)
                    {
                        return false;
                    }

                    break;
                case 45:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Deny-list: the listed codes return false and all others return true, including code 7
        /// with any parameter.
        /// </summary>
        private static bool IsAllowedWithDivideInto(this KeyData key)
        {
            switch (key.FunctionCode)
            {
                case 2: // Correction item
                case 4: // Print check
                case 8: // Delete Line
                case 9: // Delete Line and Tax
                case 12: // Minus
                case 19: // Surcharge
                case 21: // Cancel last
                case 22: // Cancel transaction
                case 23: // Accept
                case 27: // Display VAT
                case 28: // End of itemization
                case 29: // Price Inquiry
                case 37: // Storno
                case 38: // Storno X
                case 40: // Change price
                case 45: // WiNa-Text
                case 47: // Pickup
                case 51: // Check in
                case 55: // Colour invert
                case 62: // Barcode
                case 63: // Daily
                case 71: // Txt in Keyboard
                case 74: // Amount in Foreign Currency
                case 75: // Barcode in Keyboard
                case 89: // Macro
                case 91: // Change vat
                case 109: // Change name
                case 110: // Deletes last item, even with quantity incomplete
                case 111: // translate boolean value
                case 112: // item note
                case 113: // on/off prestamped item
                case 114: // on/off start menu price
                case 115: // slider
                case 116: // change start menu price
                case 117: // +/- amount in transaction
                case 118: // change amount in keyboard to transaction
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Allow-list for a transaction with data defined: non-generic keys always pass, while
        /// generic parameters are checked one by one and any unlisted parameter is refused.
        /// </summary>
        private static bool IsAllowedWithTransactionDataDefined(this KeyData key, BLogic bl, Transaction transaction)
        {
            if (transaction == null || !transaction.HasDataDefined)
            {
                return true;
            }

            if (key.FunctionCode == 7)
            {
                switch (key.FunctionParameter)
                {
                    case 0:
                    case 2:
                    case 3:
                    case 5:
                    case 6:
                    case 8:
                    case 9:
                    case 15:
                    case 25:
                    case 38:
                    case 39:
                    case 55:
                    case 56:
                    case 76:
                    case 110:
                    case 120:
                    case 134:
                    case 902:
                    case 903:
                    case 904:
                        return true;
                    case 1:
                    case 11:
                        // Parameters 1 and 11 depend on the OpenDrawerInTransaction permission.
                        return bl.CheckPermission("OpenDrawerInTransaction", true);
                    case 46:
                        {
                            // Parameter 46 passes only during a partial storno and with secondary
                            // parameter 1.
                            if (transaction.ResumeType == TrsType.StornoPartialTransaction)
                            {
                                if (key.SecondaryFunctionParameter == 1) // no print
                                {
                                    return true;
                                }
                            }

                            return false;
                        }
                    case 79:
                        // Parameter 79 passes only while background authorizations are present.
                        if (bl.CCM.BackgroundAuthorizationsPresent)
                        {
                            return true;
                        }

                        return false;
                    case 915:
                    case 916:
                        // Parameters 915 and 916 need any license type other than Invalid.
                        if (bl.DB.LicenseType != LicenseTypes.Invalid)
                        {
                            return true;
                        }

                        return false;

                    default:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Needs the GenericFunction permission, then prompts on the numeric keypad; when
        /// NumericKeypad returns false, FunctionParameter keeps its value.
        /// </summary>
        private static bool IsAllowedFunctionForGenericFunction(this KeyData key, BLogic bl, out string errorMessage)
        {
            errorMessage = string.Empty;
            if (!bl.CheckPermission("GenericFunction"))
            {
                return false;
            }

            KeypadResult result;
            KeypadParameters parameters = new KeypadParameters(Trl.T("Function code"));
            if (bl.NumericKeypad(parameters, out result))
            {
                key.FunctionParameter = result.IntValue;
            }

            // Parameters 73, 80 to 83 and 300 are refused with a message when entered here.
            switch (key.FunctionParameter)
            {
                case 73:
                case 80:
                case 81:
                case 82:
                case 83:
                case 300:
                    errorMessage = Trl.T("This function must be called with a function key");
                    return false;
                default:
                    // A function that KFM disables for this environment is refused without a
                    // message; with KFM null, no function counts as disabled.
                    if (bl.KFM != null && bl.KFM.IsKeyDisabled(new KeyData(7, key.FunctionParameter)))
                    {
                        Trace.Trc("**** Skipping process key because it is disable for the current environment. Key: {0} ", key.FunctionParameter);
                        return false;
                    }

                    return true;
            }
        }
    }
}
