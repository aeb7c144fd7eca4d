/*
 * Decides whether the current operator may run the function behind a pressed key, and, when the
 * restauration parameter OverrideMessageNotAllowedFunction is on, grants a missing permission
 * instead of refusing. CheckPermissionOfCurrentOperator turns a key's FunctionCode into a function
 * number and a permission name. For code 7 it uses the key's FunctionParameter instead. It then
 * hands both values to CheckPermission. CheckPermission asks BLogic once. On a refusal with the
 * override on, it calls OperatorPermissions with reset type NextTransaction and asks again. Both
 * methods read the parameter on every call, so nothing about the override is cached in this
 * object.
 */
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Manages the permissions when an operator doesn't have permission to execute a function.
    /// When enabled via the restauration parameters, the operator permissions can be granted on the fly.
    /// </summary>
    public class PermissionManager
    {
        /// <summary>
        /// Function codes of the plug-in's keys (KeyData.FunctionCode); each is also the function
        /// number handed to OperatorPermissions when its permission is granted on the fly. No number
        /// is recorded for them: they are free values (3701-3727) that no key or permission code of
        /// the till carries.
        /// </summary>
        public enum PermissionCode
        {
            MenuUpgradeDowngrade = 3701,
            ManageBrokenArticles = 3702,
            ManageBrokenArticlesCounter = 3703,
            MultisplitBill = 3704,
            BillSplit = 3705,
            OnBeforePrePrintExec = 3706,
            ViewSplitNoteBeforePrint = 3707,
            Basket = 3708,
            Service = 3709,
            ArticleFeatures = 3710,
            Pricelevel = 3711,
            OperatorChangeForMerge = 3712,
            UpdeferredArticleTransformation = 3713,
            VoidTransaction = 3714,
            ReorderKiosk = 3715,
            SpecialShiftAcc = 3716,
            ReopenTable = 3717,
            ActivateDeactivatePromotions = 3718,
            Multiply = 3719,
            SingleMenu = 3720,
            SubstitutedArticlesReport = 3721,
            ViewSharedPrintersStatus = 3722,
            SetTillDefaultPrinter = 3723,
            FR_GroupItemsOnScreen = 3724,
            FR_DrawerCount = 3725,
            FR_OpenCloseProductionCenters = 3726,
            EnablePromotionsForSaleTransaction = 3727
        }

        /// <summary>
        /// Business-logic object that answers every permission check and records every grant made
        /// here; a null value would throw NullReferenceException at the first check.
        /// </summary>
        private BLogic _bl;
        /// <summary>
        /// Restauration parameters, read only through ?., so a null object hands null to
        /// SafeConvert.ToBoolean instead of throwing here.
        /// </summary>
        private DbRestaurationFRParameters _parameters;

        /// <summary>
        /// Stores both references as given, with no checks; no other setup is needed before the
        /// methods can be called.
        /// </summary>
        public PermissionManager(BLogic bl, DbRestaurationFRParameters parameters)
        {
            _bl = bl;
            _parameters = parameters;
        }

        /// <summary>
        /// With the flag on and the operator lacking "Discount" (code 55), the first BLogic check
        /// returns false, OperatorPermissions(55, true, NextTransaction) runs, and the second check
        /// decides the result. With the flag off, the first answer is returned unchanged and
        /// nothing is granted. skipMessages affects only the second check; its default is true.
        /// </summary>
        public bool CheckPermission(int functionNum, string permission, bool skipMessages = true)
        {
            // The same flag also fills the message-skip slot of the first check, the slot
            // skipMessages fills below. So with the override on the first check passes true there,
            // and with it off it passes false.
            var overridePermissionMessageBox = SafeConvert.ToBoolean(
                _parameters?.OverrideMessageNotAllowedFunction
            );
            // First attempt; a true result falls straight through to the return with no grant
            // made.
            var permissionResult = _bl.CheckPermission(permission, overridePermissionMessageBox);

            if (permissionResult == false)
            {
                // Only with the override on does a refusal lead to a grant; otherwise the first
                // refusal is the final answer.
                if (overridePermissionMessageBox)
                {
                    // The grant must come before the recheck; without it the second call would
                    // just repeat the first refusal. What is granted is the function number, not
                    // the permission name.
                    _bl.OperatorPermissions(functionNum, true, BLogic.ResetPermissionTypes.NextTransaction);
                    // Recheck after the grant; whatever it returns, true or false, becomes the
                    // method's result.
                    permissionResult = _bl.CheckPermission(permission, skipMessages);
                }
            }

            return permissionResult;
        }


        // PLEASE NOTE: KeyData object, it passes the ID of the functions as INTEGERS.
        public bool CheckPermissionOfCurrentOperator(KeyData key, out bool skipStandardCheck)
        {
            // Stays false for any FunctionCode, or any FunctionParameter under code 7, that has no
            // case below, so unlisted keys report no permission.
            var result = false;

            // The out flag mirrors the override setting and is assigned before the early return,
            // so callers always receive it. A false result with the flag false means the feature
            // is off. A false result with the flag true came from a check or from an unlisted
            // code.
            skipStandardCheck = SafeConvert.ToBoolean(
                _parameters?.OverrideMessageNotAllowedFunction
            );

            // Bypassing the method, since it's not enabled via restauration parameters.
            if (!skipStandardCheck)
            {
                return result;
            }

            // Top-level dispatch on the key's function code. Each case passes its own code as the
            // number to grant. Several codes share one permission name: 128 and 109 both check
            // "VoidArticle", and 3, 16, 17, 13 and 51 all check "PayTransaction".
            switch (key.FunctionCode)
            {
                // Actions
                case 6:
                    result = CheckPermission(6, "Cancel");
                    break;
                case 111:
                    result = CheckPermission(111, "VoidLastItem");
                    break;
                case 128:
                    result = CheckPermission(128, "VoidArticle");
                    break;
                case 12:
                    result = CheckPermission(12, "DeleteItem");
                    break;
                case 109:
                    result = CheckPermission(109, "VoidArticle");
                    break;
                // Code 5 is allowed without asking BLogic, so it can never show a message or
                // trigger a grant.
                case 5:
                    result = true;
                    break;
                // 55 and 58 both check "Discount" but would each grant under their own number.
                case 55:
                    result = CheckPermission(55, "Discount");
                    break;
                case 58:
                    result = CheckPermission(58, "Discount");
                    break;
                case 116:
                    result = CheckPermission(116, "DiscardTransaction");
                    break;
                case 3:
                    result = CheckPermission(3, "PayTransaction");
                    break;
                case 16:
                    result = CheckPermission(16, "PayTransaction");
                    break;
                case 17:
                    result = CheckPermission(17, "PayTransaction");
                    break;
                case 13:
                    result = CheckPermission(13, "PayTransaction");
                    break;
                case 51:
                    result = CheckPermission(51, "PayTransaction");
                    break;
                case 112:
                    result = CheckPermission(112, "OfferArticle");
                    break;
                case 117:
                    result = CheckPermission(117, "OfferArticle");
                    break;
                case 114:
                    result = CheckPermission(114, "OfferTransaction");
                    break;
                case 115:
                    result = CheckPermission(115, "DiscardArticle");
                    break;
                case 118:
                    result = CheckPermission(118, "DiscardArticle");
                    break;
                case 26:
                    result = CheckPermission(26, "CardNumberManualInput");
                    break;

                // Change VAT
                case 46:
                    // 46 and 50 share "ChangeVatRate"; 53 checks the separate "TaxExemption" name.
                    result = CheckPermission(46, "ChangeVatRate");
                    break;
                case 50:
                    result = CheckPermission(50, "ChangeVatRate");
                    break;
                case 53:
                    result = CheckPermission(53, "TaxExemption");
                    break;

                // GenericFunction
                case 7:
                    // Check of functions via id.
                    switch (key.FunctionParameter)
                    {
                        // Under code 7 the parameter, not the code, becomes the function number. A
                        // key with FunctionCode 7 and FunctionParameter 30 leads to
                        // CheckPermission(30, "ReprintTransaction"). These numbers overlap the
                        // outer codes: 6 reaches OperatorPermissions both for "Cancel" above and
                        // for "ChangeOperator" here.
                        case 0:
                            result = CheckPermission(
                                0,
                                "GenericFunction"
                            );
                            break;
                        // 0, 82 and 83 all map to the same "GenericFunction" name.
                        case 82:
                            result = CheckPermission(
                                82,
                                "GenericFunction"
                            );
                            break;
                        case 83:
                            result = CheckPermission(
                                83,
                                "GenericFunction"
                            );
                            break;

                        // Operators & Takings
                        case 6:
                            result = CheckPermission(
                                6,
                                "ChangeOperator"
                            );
                            break;
                        // 30, 31, 32, 33 and 37 all check "ReprintTransaction"; 38 and 39 check
                        // "PreprintTransaction".
                        case 30:
                            result = CheckPermission(
                                30,
                                "ReprintTransaction"
                            );
                            break;
                        case 31:
                            result = CheckPermission(
                                31,
                                "ReprintTransaction"
                            );
                            break;
                        case 32:
                            result = CheckPermission(
                                32,
                                "ReprintTransaction"
                            );
                            break;
                        case 33:
                            result = CheckPermission(
                                33,
                                "ReprintTransaction"
                            );
                            break;
                        case 37:
                            result = CheckPermission(
                                37,
                                "ReprintTransaction"
                            );
                            break;
                        case 38:
                            result = CheckPermission(
                                38,
                                "PreprintTransaction"
                            );
                            break;
                        case 39:
                            result = CheckPermission(
                                39,
                                "PreprintTransaction"
                            );
                            break;
                        case 40:
                        case 41:
                            // Calls BLogic directly with true in the message-skip slot and returns
                            // its answer at once. So for parameters 40 and 41 no override grant
                            // and no second check take place, whatever the parameter says.
                            return _bl.CheckPermission(
                                "DeleteTransaction", true
                            ); // NOTICE THIS! returns true/false.
                        case 42:
                            // Two permissions are required. && stops after a failed first check,
                            // so "PayTransaction" is checked, and possibly granted, only once
                            // "ChangePayments" has passed. With the override on, both checks may
                            // grant, each under the same number 42.
                            result = CheckPermission(
                                42,
                                "ChangePayments"
                            ) && CheckPermission(
                                42,
                                "PayTransaction"
                            );
                            break;
                        case 45:
                            result = CheckPermission(
                                45,
                                "ChangePayments"
                            ) && CheckPermission(
                                45,
                                "PayTransaction"
                            );
                            break;
                        // Same two-step pattern as 42 and 45, here "ResumeTransaction" then
                        // "PayTransaction" under number 43.
                        case 43:
                            result = CheckPermission(
                                43,
                                "ResumeTransaction"
                            ) && CheckPermission(
                                43,
                                "PayTransaction"
                            );
                            break;
                        case 44:
                            result = CheckPermission(
                                44,
                                "StornoTransaction"
                            ) && CheckPermission(
                                44,
                                "PayTransaction"
                            );
                            break;
                        case 46:
                            result = CheckPermission(
                                46,
                                "StornoTransaction"
                            ) && CheckPermission(
                                46,
                                "PayTransaction"
                            );
                            break;
                        // Unlike 44 and 46, parameter 136 requires only "StornoTransaction", with
                        // no "PayTransaction" check after it.
                        case 136:
                            result = CheckPermission(
                                136,
                                "StornoTransaction"
                            );
                            break;
                        // 12, 13, 14, 81, 60, 61 and 132 need only "PayTransaction", each granted
                        // under its own number.
                        case 12:
                            result = CheckPermission(
                                12,
                                "PayTransaction"
                            );
                            break;
                        case 13:
                            result = CheckPermission(
                                13,
                                "PayTransaction"
                            );
                            break;
                        case 14:
                            result = CheckPermission(
                                14,
                                "PayTransaction"
                            );
                            break;
                        case 81:
                            result = CheckPermission(
                                81,
                                "PayTransaction"
                            );
                            break;
                        case 60:
                            result = CheckPermission(
                                60,
                                "PayTransaction"
                            );
                            break;
                        case 61:
                            result = CheckPermission(
                                61,
                                "PayTransaction"
                            );
                            break;
                        case 132:
                            result = CheckPermission(
                                132,
                                "PayTransaction"
                            );
                            break;
                        // 24 and 26 share "TransferOwnTablesOwnershipToOp"; 25 checks
                        // "MoveTableBill" on its own.
                        case 24:
                            result = CheckPermission(
                                24,
                                "TransferOwnTablesOwnershipToOp"
                            );
                            break;
                        case 26:
                            result = CheckPermission(
                                26,
                                "TransferOwnTablesOwnershipToOp"
                            );
                            break;
                        case 25:
                            result = CheckPermission(
                                25,
                                "MoveTableBill"
                            );
                            break;
                        // 1 and 11 both check "OpenDrawer".
                        case 1:
                            result = CheckPermission(
                                1,
                                "OpenDrawer"
                            );
                            break;
                        case 11:
                            result = CheckPermission(
                                11,
                                "OpenDrawer"
                            );
                            break;
                        case 300:
                            result = CheckPermission(
                                300,
                                "TillReport"
                            );
                            break;
                        // 390 through 395 all check "FiscalManagement", each under its own number.
                        case 390:
                            result = CheckPermission(
                                390,
                                "FiscalManagement"
                            );
                            break;
                        case 391:
                            result = CheckPermission(
                                391,
                                "FiscalManagement"
                            );
                            break;
                        case 392:
                            result = CheckPermission(
                                392,
                                "FiscalManagement"
                            );
                            break;
                        case 393:
                            result = CheckPermission(
                                393,
                                "FiscalManagement"
                            );
                            break;
                        case 394:
                            result = CheckPermission(
                                394,
                                "FiscalManagement"
                            );
                            break;
                        case 395:
                            result = CheckPermission(
                                395,
                                "FiscalManagement"
                            );
                            break;
                        case 80:
                            result = CheckPermission(
                                80,
                                "CloseTill"
                            );
                            break;
                        // 800 checks "EndProgram" while 80 checks "CloseTill"; the two names are
                        // distinct.
                        case 800:
                            result = CheckPermission(
                                800,
                                "EndProgram"
                            );
                            break;
                        case 910:
                            result = CheckPermission(
                                910,
                                "Training"
                            );
                            break;
                        case 911:
                            result = CheckPermission(
                                911,
                                "Training"
                            );
                            break;
                        // Initial and final drawer counts use different permission names, 62 and
                        // 63 respectively.
                        case 62:
                            result = CheckPermission(
                                62,
                                "InitialDrawerCount"
                            );
                            break;
                        case 63:
                            result = CheckPermission(
                                63,
                                "FinalDrawerCount"
                            );
                            break;
                        case 120:
                            result = CheckPermission(
                                120,
                                "SetPrintoutType"
                            );
                            break;
                        case 15:
                            result = CheckPermission(
                                15,
                                "InsertCustomer"
                            );
                            break;
                        case 16:
                            result = CheckPermission(
                                16,
                                "UpdateCustomer"
                            );
                            break;
                        // 21 and 20 both check "AssignTemporaryTableGroups".
                        case 21:
                            result = CheckPermission(
                                21,
                                "AssignTemporaryTableGroups"
                            );
                            break;
                        case 20:
                            result = CheckPermission(
                                20,
                                "AssignTemporaryTableGroups"
                            );
                            break;
                    }

                    // Ends case 7; a parameter missing from the inner switch leaves result false.
                    break;
            }

            // Every path ends here except the disabled early return and parameters 40 and 41,
            // which return earlier.
            return result;
        }
    }
}
