/*
 * Builds readable article descriptions for tracing, lets an operator link operators and table
 * groups as temporary assignments, lets the user pick vouchers, and handles the discount,
 * promotion, menu, card number and customer search keys of the till. Article descriptions are
 * priced through a throwaway Transaction and TransArticle, and TraceArticleChoice reuses that for
 * every article it lists. Promotion keys check the scanned barcode against its embedded variable
 * part or against the central coupon whitelist while the till is online. The promotion is then
 * added to CurrentTransaction, promotions and totals are recalculated, and the displays and
 * plugins are notified. Most key handlers first check an operator permission and return silently
 * when it is denied.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Printing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Timers;
using System.Windows.Forms;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.ResultManager;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.SharedLogic;
using QUAVORIX.Update.Components;



namespace QUAVORIX.FrontEnd.BusinessLogic {
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository {

        /// <summary>
        /// Returns a DbArticleDescriptions for the article. A null article gives only
        /// FullDescription "[No article]". When calculatePrice is set, the price comes from a
        /// temporary transaction and article that are never added anywhere, and each priced call
        /// draws two IDs from DB.Counters.GetNextTransItemID.
        /// </summary>
        public DbArticleDescriptions GetArticleExtendedDescriptions(DbArticle article, int? pricelevelId
            , bool calculatePrice) {
            DbArticleDescriptions Result = new DbArticleDescriptions(article);
            Result.FullDescription = "[No article]";
            if (article != null) {
                // After this line pricelevelId is never null, so the test below depends only on
                // calculatePrice, and a missing price level is looked up as ID 0.
                pricelevelId ??= 0;
                if (calculatePrice && pricelevelId != null) {
                    Transaction TempTransaction = new Transaction(DB.Counters.GetNextTransItemID(), DB.Till.ID, this.CurrentOperator, DB.Till.ID, this);
                    TempTransaction.SetPricelevel(this, DB.GetPricelevelByID((int)pricelevelId));
                    // The effective price level falls back to the till's default price level, and
                    // to 0 when neither the transaction nor the database supplies one.
                    int PricelevelID = 0; //no pricelevel
                    if (TempTransaction.Pricelevel != null) {
                        PricelevelID = TempTransaction.Pricelevel.ID;
                    } else if (DB.DefaultPricelevel != null) {
                        PricelevelID = DB.DefaultPricelevel.ID;
                    }
                    TransArticle TempArticle = new TransArticle(DB.Counters.GetNextTransItemID(), DB.Till.ID, this.CurrentOperator, DB.Till.ID, this
                        , TempTransaction, article, null);
                    // An article with a UOM group is priced in that group's default unit. A
                    // UOMGroupID of 0 means no group, and no unit is set.
                    if (article.UOMGroupID != 0) {
                        string IdentStatement = string.Format("SELECT * FROM uom_units WHERE is_default=1 and uom_group_id={0}", article.UOMGroupID);
                        TempArticle.UOM = DB.SelectObject<DbUOMUnit>(IdentStatement);
                    }
                    Result.Price = TempArticle.CalculateUnitPrice(this, true);
                    // CalculateUnitPrice returning -1 is treated as "no price", so
                    // PriceDescription is not filled and the forced price level is not applied.
                    if (Result.Price != -1) {
                        TempArticle.SetForcedPricelevelID(this, PricelevelID);
                        Result.PriceDescription = Result.Price.ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
                    }
                }
                // The code is left-aligned and padded to 10 characters, so code "A12" with
                // description "Cola" gives "A12" plus seven spaces, then " Cola". Longer codes are
                // not cut.
                Result.ArticleDescription = $"{article.Code,-10} {article.Description}";

                DbVisibilityCriterium Criterium = DB.GetVisiblityCriteriumById(article.VisibilityCriteriaID);
                // An unknown visibility criterium leaves an empty visibility text instead of
                // failing.
                Result.VisibilityDescription = Criterium != null ? Criterium.Code + " " + Criterium.Description : "";
                Result.FullDescription = Result.ArticleDescription + " Price: " + Result.PriceDescription + " Visibility: " + Result.VisibilityDescription;
            }
            return Result;
        }

        [Obsolete("Use GetArticleExtendedDescriptions without out parameters")]
        public string GetArticleExtendedDescriptions(DbArticle article, int? pricelevelId, bool calculatePrice, out string articleDescription
                                                    , out string visibilityDescription, out string priceDescription, out decimal price) {
            // Out-parameter wrapper that copies the fields of the new overload's result and
            // returns its FullDescription.
            var result = GetArticleExtendedDescriptions(article, pricelevelId, calculatePrice);
            articleDescription = result.ArticleDescription;
            visibilityDescription = result.VisibilityDescription;
            priceDescription = result.PriceDescription;
            price = result.Price;
            return result.FullDescription;
        }

        /// <summary>
        /// Writes one trace entry made of the heading, the chosen article's full description and,
        /// for sets of two or more articles, the other candidates. Every line is priced, so each
        /// listed article also draws transaction item IDs.
        /// </summary>
        public void TraceArticleChoice(DbArticle chosenArticle, int? pricelevelId, DbArticle[] choiceSet, string headingMsg) {
            StringBuilder SB = new StringBuilder();
            var result = GetArticleExtendedDescriptions(chosenArticle, pricelevelId, true);
            SB.AppendLine(headingMsg + result.FullDescription);
            if (choiceSet != null && choiceSet.Length > 1) {
                SB.AppendLine("from list:");
                // Caps the candidate list at 15 lines unless the trace level is Detail, which lets
                // a very large choice set be traced without writing every entry.
                int MaxRowsElements = 15;
                int Counter = 0;
                foreach (DbArticle TempArticle in choiceSet) {
                    result = GetArticleExtendedDescriptions(TempArticle, pricelevelId, true);
                    SB.Append("\r\n\t" + result.FullDescription);
                    // The counter is incremented before the comparison, so the marker and the
                    // break come right after the fifteenth entry is written.
                    if (++Counter >= MaxRowsElements && Trace.Configuration.Level != QUAVORIX.Core.Debug.Trace.TraceLevel.Detail) {
                        SB.AppendLine("\r\n\t[more elements omitted]");
                        break;
                    }
                }
            }
            Trace.Trc(SB.ToString());
        }

		/// <summary>
		/// Asks for an operator code until an active operator is found or the keypad is cancelled.
		/// It then offers only the table groups not yet linked to that operator, and stores each
		/// chosen group as a temporary link.
		/// </summary>
		private void AssignOperatorToTableGroups() {
            if (!CheckPermission("AssignTemporaryTableGroups")) return;
            DbOperator Operator = null;
            var Params = new KeypadParameters(Trl.T("Usercode"));
            var ContinueBool = true;
            while (ContinueBool) {
                // useAlphanumericOperatorCode selects the keypad. Both branches fill the same
                // KeypadResult variable, and a cancelled keypad leaves the method with nothing
                // changed.
                if (useAlphanumericOperatorCode ? AlphaKeypad(Params, out KeypadResult KeypadResult)
                    : NumericKeypad(Params, out KeypadResult)) {
                    string CodeInput = KeypadResult.StringValue;
                    Operator = DB.GetOperatorByCode(CodeInput);
                    if (Operator != null) {
                        if (!Operator.IsActive) {
                            MsgWarning(Trl.T("Operator {0} currently disabled", Operator.Code), int.MaxValue);
                            // An inactive operator leaves ContinueBool true, so the prompt is
                            // shown again, just as for an unknown code.
                            continue;
                        }
                        ContinueBool = false;
                    } else {
                        MsgError(Trl.T("Operator with code {0} not found", CodeInput), int.MaxValue);
                    }
                } else return;
            }

            var choiceListParams = new ChoiceListParameters(Trl.T("Choose table group(s) for operator\n{0} {1}", Operator.Code, Operator.Description), false,
                "AssignOperatorToTableGroups") { MultiSelect = true, HeightPercent = 200 };

            //Get operators table groups
            DbOperatorTableGroup[] OperatorTableGroups = DB.GetOperatorTableGroups(Operator.ID);
            DbTableGroup[] TableGroups = DB.GetTableGroups();
            if (TableGroups.Length == 0) {
                MsgWarning(Trl.T("No table group defined for this till"), int.MaxValue);
                return;
            }

            // Compares every table group with every existing link of the operator, so the list
            // never offers a group the operator already has.
            foreach (DbTableGroup TableGroup in TableGroups) {
                bool Assigned = false;
                foreach (DbOperatorTableGroup IterOperatorTableGroup in OperatorTableGroups) {
                    if (IterOperatorTableGroup.TableGroupID == TableGroup.ID) {
                        Assigned = true;
                        break;
                    }
                }
                if (!Assigned) {
                    choiceListParams.AddItem($"{TableGroup.Code} {TableGroup.Description}", TableGroup.ID);
                }
            }
            object Choice = ChoiceList(choiceListParams);
            if (Choice != null && Choice is object[] chosenTableGroups) {
                // Each selected element is unboxed as an int, matching the TableGroup.ID values
                // stored in the list items above.
                foreach (int TableGroupID in chosenTableGroups) {
                    DbOperatorTableGroup NewOperatorTableGroup = new DbOperatorTableGroup() {
                        OperatorID = Operator.ID,
                        TableGroupID = TableGroupID,
                        TemporaryOperatorGroup = true
                    };
                    DB.InsertOperatorTableGroup(NewOperatorTableGroup, false);
                    // Every new link is announced separately, once per chosen group.
                    MSP.NotifyOperatorTableGroupAssignment(Operator.ID, TableGroupID);
                }
            }
        }

        /// <summary>
        /// Same flow as AssignOperatorToTableGroups from the other side: it asks for a numeric
        /// table group code until one is found or the keypad is cancelled, then offers only the
        /// operators not yet linked to that group.
        /// </summary>
        private void AssignTableGroupToOperators() {
            if (!CheckPermission("AssignTemporaryTableGroups")) return;
            DbTableGroup TableGroup = null;
            var Params = new KeypadParameters(Trl.T("Group code"));
            var ContinueBool = true;
            while (ContinueBool) {
                if (NumericKeypad(Params, out KeypadResult KeypadResult)) {
                    int GroupCodeInput = KeypadResult.IntValue;
                    TableGroup = DB.GetTableGroupByCode(GroupCodeInput);
                    if (TableGroup != null) {
                        ContinueBool = false;
                    } else {
                        MsgError(Trl.T("Table group with code {0} not found", GroupCodeInput), int.MaxValue);
                    }
                } else return;
            }
            //Get table groups table groups
            DbOperatorTableGroup[] OperatorTableGroups = DB.GetTableGroupsByTableGroup(TableGroup.ID);
            DbOperator[] Operators = DB.GetOperators();
            List<DbOperator> OperatorsToShow = new List<DbOperator>();
            // The operator list is checked for emptiness only after the group's links have been
            // read.
            if (Operators.Length == 0) {
                MsgWarning(Trl.T("No operators defined for this till"), int.MaxValue);
                return;
            }
            foreach (DbOperator Operator in Operators) {
                bool Assigned = false;
                foreach (DbOperatorTableGroup IterTableGroupTableGroup in OperatorTableGroups) {
                    if (IterTableGroupTableGroup.OperatorID == Operator.ID) {
                        Assigned = true;
                        break;
                    }
                }
                if (!Assigned) {
                    OperatorsToShow.Add(Operator);
                }
            }


            // New links are created only when the selection returns true, and one link is created
            // per chosen operator.
            if (ChooseOperatorsFromList(Trl.T("Choose operator(s) for table group\n{0} {1}", TableGroup.Code, TableGroup.Description),
                    OperatorsToShow.ToArray(), true, out DbOperator[] chosenOperators)) {
                foreach (DbOperator Operator in chosenOperators) {
                    DbOperatorTableGroup NewOperatorTableGroup = new DbOperatorTableGroup() {
                        OperatorID = Operator.ID,
                        TableGroupID = TableGroup.ID,
                        TemporaryOperatorGroup = true
                    };
                    DB.InsertOperatorTableGroup(NewOperatorTableGroup, false);
                    MSP.NotifyOperatorTableGroupAssignment(Operator.ID, TableGroup.ID);
                }
            }
        }

		#region Vouchers management
        /// <summary>
        /// Get voucher via grid
        /// </summary>
        public DbVoucher GetVoucherFromGrid(bool prepaymentOnly) {
            // Uses the translated title "Vouchers", and the next overloads add no payment filter
            // (0) and forceShow = true.
            return GetVoucherFromGrid(Trl.T("Vouchers"), prepaymentOnly);
        }

        /// <summary>
        /// Get voucher via grid
        /// </summary>
        public DbVoucher GetVoucherFromGrid(string message, bool prepaymentOnly) {
            return GetVoucherFromGrid(message, prepaymentOnly, 0);
        }
        ///<inheritdoc cref="GetVoucherFromGrid(string, bool, int, bool)"/>
        public DbVoucher GetVoucherFromGrid(string message, bool prepaymentOnly, int paymentId) {
            return GetVoucherFromGrid(message, prepaymentOnly, paymentId, true);
        }

        /// <summary>
        /// Selects a voucher type by using the choice grid
        /// </summary>
        /// <param name="message">Message to be displayed</param>
        /// <param name="prepaymentOnly">Restrict to prepayment</param>
        /// <param name="paymentId">Used to filter by payment</param>
        /// <param name="forceShow">TRUE -> always show grid; FALSE -> if one and only one entry return directly this value</param>
        public DbVoucher GetVoucherFromGrid(string message, bool prepaymentOnly, int paymentId, bool forceShow) {
            //Get vouchers data.
            DbVoucher[] AvailableVouchers;
            // A paymentId of 0 means no payment filter, and any other value limits the vouchers to
            // those linked to that payment.
            if(paymentId == 0) {
                AvailableVouchers = DB.GetVouchers(prepaymentOnly, Trl.OperatorLanguageID);
            } else {
                AvailableVouchers = DB.GetVouchers(paymentId, prepaymentOnly, Trl.OperatorLanguageID);
            }

			if (AvailableVouchers.Length != 0) {
				// With forceShow false and exactly one voucher, that voucher is returned without
				// showing any UI.
				if (AvailableVouchers.Length == 1 && !forceShow) return AvailableVouchers[0];
                DbVoucher SelectedVoucher;
				// Up to 69 vouchers are shown as a grid. From 70 upward a list with a 20-point
				// Arial font is used, e.g. 69 gives the grid and 70 the list.
				if (AvailableVouchers.Length < 70) {
					// The last argument is true only while a macro runs in an interruptible state.
					var choiceGridParams = new ChoiceGridParameters(message, true, CurrentMacroState == MacroState.RunningAndCanBeInterrupted);
					for (int Counter = 0; Counter < AvailableVouchers.Length; Counter++) choiceGridParams.AddItem(AvailableVouchers[Counter].Description, AvailableVouchers[Counter]);
					var result = ChoiceGrid(choiceGridParams);
                    
					// Get result from grid
					if (result != null && result.GetType() == typeof(DbVoucher)) {
                        SelectedVoucher = (DbVoucher)result;
					} else if (SafeConvert.ToInt32(result) == -1) {
                        AbortMacro = true;
                        SelectedVoucher = null;
					} else {
                        SelectedVoucher = null;
                    }
				} else {
					var choiceListParams = new ChoiceListParameters(message, true, nameof(GetVoucherFromGrid));
					for (int Counter = 0; Counter < AvailableVouchers.Length; Counter++) choiceListParams.AddItem(AvailableVouchers[Counter].Description, AvailableVouchers[Counter]);
					choiceListParams.ListFont = new System.Drawing.Font("Arial", 20, System.Drawing.FontStyle.Regular);
					// A null list result stays null through the cast, so a cancel returns null.
					SelectedVoucher = (DbVoucher)ChoiceList(choiceListParams);
                }
                return SelectedVoucher;
			} else if (prepaymentOnly) {
				MsgError(Trl.T("No voucher defined for prepayment!"), int.MaxValue);
			} else {
				MsgError(Trl.T("No voucher defined!"), int.MaxValue);
			}
            
            return null;
        }
		#endregion

	    /// <summary>
	    /// Adds the discount with the given ID after three checks: the Discount permission, the
	    /// transaction's subsidy allowing manual discounts, and a table being set when the till
	    /// forces table usage.
	    /// </summary>
	    private void ProcessDiscountKey(int discountID, Transaction transaction) {
            if (!CheckPermission("Discount")) return;
            if (transaction.Subsidy != null && !transaction.Subsidy.GetData(this).AllowManualDiscounts) {
                MsgError(Trl.T("It is not possible to apply discounts because" + "\nthey are not allowed by subsidy {0}.", transaction.Subsidy.GetData(this).Description), int.MaxValue);
                return;
            }

            //If the customer uses a table, a table must be specified before entering the sale.
            if (DB.Till.ForceTableUsage && transaction.Table == null) {
                string AbortMessage = "";
                // During a macro the table error also aborts the macro, and the extra translated
                // suffix tells the user so.
                if (MacroRunning) {
                    AbortMessage = Trl.T(".\nMacro aborted.");
                    this.AbortMacro = true;
                }
                MsgError(Trl.T("You must specify a table before entering a discount") + AbortMessage, int.MaxValue);
                return;
            }
            // ResultManager handles any failure of AddDiscount. A null ResultObject means nothing
            // was added, and the displays are left unchanged.
            TransDiscount Discount = Services.ResultManager.Manage(transaction.AddDiscount(this, discountID)).ResultObject;
            if (Discount != null) {
                UpdateDisplays(display => display.Discount(Discount));
                RefreshTransactionItems(false);
            }
        }

        /// <summary>
        /// Does nothing without a transaction or while the till is in total state. Otherwise it
        /// resets and recalculates the promotions, can remove scanned promotion markers, and then
        /// refreshes the items and the total.
        /// </summary>
        public void ProcessResetPromotions(ResetPromoActions resetPromoActions) {
            if (CurrentTransaction != null && !InTotalState) {
                //Reset promotions
                CurrentTransaction.ResetPromotions(this, DbMenu.DeconstructionContext.Normal);
                PRM.CalculatePromotions(CurrentTransaction);
                if (resetPromoActions == ResetPromoActions.RemovePromotionsMarkers) {
                    // it seems strange to remove these items, but the purpose of this feature is
                    // to provide a way to discard wrongly scanned promotion barcodes
                    for (int Counter = CurrentTransaction.SubItemsCount - 1; Counter >= 0; Counter--) {
                        if (CurrentTransaction[Counter] is TransManualPromotion) {
                            CurrentTransaction.DeleteItemAt(this, Counter, true);
                        }
                    }
                }

                //Update transaction display
                RefreshTransactionItems(false);
                // The total is recalculated before the Total display update, so the display shows
                // the state after the reset.
                CurrentTransaction.CalculateTransTotal(this);
                UpdateDisplays(display => display.Total(CurrentTransaction));
            }
        }

        [Obsolete("Use the overload with BarcodeInfo instead")]
        public void ProcessPromotionKey(int promotionID, string activationBarcode, DbPromotionBarcode activationBarcodeRecord) {
            // Wraps the raw barcode string in a BarcodeInfo and loads the promotion by ID. The
            // other overload ignores a null promotion.
            var barcodeinfo = new BarcodeInfo(activationBarcode);
            ProcessPromotionKey(DB.GetPromotionByID(promotionID), barcodeinfo, activationBarcodeRecord);
        }

        /// <summary>
        /// Builds a TransManualPromotion for the current transaction and fills it according to the
        /// promotion's barcode mode. A plain barcode is stored as given. A variable barcode is
        /// either parsed from GS1 data or checked against the coupon whitelist. Any failed check
        /// shows a message and returns before anything is added.
        /// </summary>
        public void ProcessPromotionKey(DbPromotion promotionData, BarcodeInfo activationBarcode, DbPromotionBarcode activationBarcodeRecord) {
            if (!CheckPermission("Discount")) return;
            if (promotionData == null) return;

            //The data related to the pressed key are recovered
            CurrentTransaction.GetQuantityBuffer(this, true, null, true);
            // Without a permissions supervisor the supervisor ID is 0.
            TransManualPromotion Promo = new TransManualPromotion(DB.Counters.GetNextTransItemID(), DB.Till.ID, CurrentOperator, DB.Till.ID, PermissionsSupervisor?.ID ?? 0, CurrentTransaction, promotionData);
            bool DiscountAssigned = false;
            if (activationBarcode != null) {
                if (!promotionData.GenerateVariableBarcode) {
                    Promo.ActivationBarcode = activationBarcode.Barcode;
                } else {
                    if (!promotionData.IsVariableBarcodeWithWhitelist) {
                        // In the GS1 mode the barcode must carry GS1 data that parses as voucher
                        // promotion data, otherwise it is rejected.
                        if (activationBarcode.GS1 == null || !TransPromotion.VoucherPromotionData.TryParseVoucherPromotionBarcode(activationBarcode, out var vpd)) {
                            MsgError(Trl.T("Invalid promotion barcode"), int.MaxValue);
                            return;
                        }
                        if (string.IsNullOrEmpty(vpd.VariablePart)) {
                            MsgError(Trl.T("Variable part of the promotion barcode is missing"), int.MaxValue);
                            return;
                        } else {
                            // Only dates are compared, so a voucher whose expiry date is today is
                            // still accepted, while one whose activation date is tomorrow is
                            // refused.
                            if (vpd.ActivationDate != null && vpd.ActivationDate.Value.Date > DateTime.Now.Date) {
                                MsgError(Trl.T("The promotion voucher is valid from {0:d}", vpd.ActivationDate.Value), int.MaxValue);
                                return;
                            }
                            if (vpd.ExpiryDate != null && vpd.ExpiryDate.Value.Date < DateTime.Now.Date) {
                                MsgError(Trl.T("The promotion voucher is expired on {0:d}", vpd.ExpiryDate.Value), int.MaxValue);
                                return;
                            }
                            // The same variable part may appear only once among the manual
                            // promotions of the current transaction.
                            foreach (TransManualPromotion item in CurrentTransaction.GetItems(TransItem.ItemTypes.TransManualPromotion, false)) {
                                if (item.ActivationVariableBarcode == vpd.VariablePart) {
                                    MsgError(Trl.T("This promotion voucher is already present in the transaction"), int.MaxValue);
                                    return;
                                }
                            }
                            // Offline, the promotion is refused unless it accepts variable
                            // barcodes offline, and when accepted the central usage check below is
                            // skipped.
                            if (!DBM.Online && !promotionData.AcceptVariableBarcodeInOffline) {
                                MsgWarning(Trl.T("Cash register currently offline, variable barcode promotions cannot be accepted"), int.MaxValue);
                                return;
                            }
                            if (DBM.Online) {
                                DataTable data;
                                try {
                                    // Counts earlier uses of the same variable part in central
                                    // transactions booked within the last year. Deleted
                                    // transactions are left out, as are transactions that appear
                                    // in transaction_links either as linked transactions or as
                                    // parents matched by date and till.
                                    string statement = $"SELECT COUNT(*) c FROM trans_promotions tp, transactions t WHERE t.id = tp.transaction_id AND tp.activation_variablepart = {SqlHelper.Quote(vpd.VariablePart)} AND t.bookkeeping_date > {SqlHelper.TO_DATE(DateTime.Now.Date.AddYears(-1), false)}"
                                         + " AND t.delete_operator_id IS NULL AND NOT EXISTS (SELECT NULL FROM transaction_links WHERE transaction_id = t.id) AND NOT EXISTS (SELECT NULL FROM transaction_links WHERE parent_trans_date=t.trans_date AND parent_till_id=t.till_id)";
                                    data = DB.CentralDbSelectDataTable(statement);
                                } catch (Exception ex) {
                                    DBM.GoOffline(this, ex);
                                    return;
                                }
                                if (data != null && data.Rows.Count > 0 && SafeConvert.ToInt32(data.Rows[0]["c"]) > 0) {
                                    MsgWarning(Trl.T("This promotion voucher was already used"), int.MaxValue);
                                    return;
                                }
                            }
                            Promo.ActivationVariableBarcode = vpd.VariablePart;
                            // When the barcode carries a value, it becomes an amount discount on
                            // the first fixed or percent discount action. Without such an action,
                            // DiscountAssigned stays false and the user is asked for the value
                            // further down.
                            if (vpd.Value != null && promotionData.DiscountInBarcode && promotionData.Actions != null) {
                                int discountID = 0;
                                foreach (DbPromotionAction action in promotionData.Actions) {
                                    if (action.Action == DbPromotionAction.ActivationActions.FixedDiscount || action.Action == DbPromotionAction.ActivationActions.PercentDiscount) {
                                        discountID = action.ID;
                                        break;
                                    }
                                }
                                if (discountID != 0) {
                                    Promo.AddVariableDiscount(discountID, (decimal)vpd.Value, DbDiscount.DiscountType.AmountDiscount);
                                    DiscountAssigned = true;
                                }
                            }
                        }
                    } else {
                        // Whitelist mode. The coupon is checked only when online, so offline the
                        // barcode is taken as is and amount stays 0, which means no value from the
                        // whitelist is applied.
                        decimal amount = 0;
                        if (DBM.Online) {
                            // Rows with status 1 are sorted first, so when a coupon code has
                            // several rows, an unused row is the one that gets validated.
                            string statement = $"SELECT status, status_timestamp, activation_date, expiry_date, amount " +
                                    $"  FROM coupons_white_list " +
                                    $" WHERE coupon_code = {SqlHelper.ToChar(activationBarcode.Barcode)} " +
                                    $" ORDER BY (CASE status WHEN 1 THEN 0 ELSE 1 END)";
                            DataTable data;
                            try {
                                data = DB.CentralDbSelectDataTable(statement);
                            } catch (Exception ex) {
                                DBM.GoOffline(this, ex);
                                return;
                            }
                            bool isValid = true;
                            string validationError = string.Empty;
                            if (data != null && data.Rows.Count > 0) {
                                DataRow row = data.Rows[0];
                                int status = SafeConvert.ToInt32(row["status"]);
                                DateTime activationDate = SafeConvert.ToDate(row["activation_date"]);
                                DateTime expiryDate = SafeConvert.ToDate(row["expiry_date"]);
                                amount = SafeConvert.ToDecimal(row["amount"]);
                                // Status 1 is the only usable status. Date checks run only for
                                // such rows, and a default DateTime is treated as "no limit".
                                if (status != 1) {
                                    isValid = false;
                                    validationError = Trl.T("The coupon for promotion '{0}' was already used", promotionData.Description);
                                } else {
                                    if (activationDate != default(DateTime) && activationDate > DateTime.Now.Date) {
                                        isValid = false;
                                        validationError = Trl.T("The promotion '{0}' is valid from {1:d}", promotionData.Description, activationDate);
                                    } else {
                                        if (expiryDate != default(DateTime) && expiryDate < DateTime.Now.Date) {
                                            isValid = false;
                                            validationError = Trl.T("The promotion '{0}' is expired on {1:d}", promotionData.Description, expiryDate);
                                        }

                                    }
                                }
                                if (isValid) {
                                    // The statement only marks a coupon that still has status 1.
                                    // It is just stored on the promotion here, and this method
                                    // does not run it.
                                    Promo.CleanCouponStatement = $"UPDATE coupons_white_list " +
                                                                $"SET status = 0, status_timestamp = {SqlHelper.TO_DATE(DateTime.Now, false)} WHERE coupon_code = {SqlHelper.ToChar(activationBarcode.Barcode)} AND status = 1";
                                }
                            } else {
                                // A coupon code with no whitelist row is rejected.
                                isValid = false;
                                validationError = Trl.T("The coupon for promotion '{0}' has not been found", promotionData.Description);
                            }
                            if (!isValid) {
                                if (!string.IsNullOrEmpty(validationError)) {
                                    var errorMessage = Trl.T(validationError);
                                    MsgError(errorMessage, int.MaxValue);
                                }
                                return;
                            }
                        }
                        // In whitelist mode the whole barcode is stored as the variable part.
                        Promo.ActivationVariableBarcode = activationBarcode.Barcode;
                        // A whitelist amount of 0 or less adds no discount, so variable discounts
                        // are then asked for interactively.
                        if (amount > 0 && promotionData.DiscountInBarcode && promotionData.Actions != null) {
                            int discountID = 0;
                            foreach (DbPromotionAction action in promotionData.Actions) {
                                if (action.Action == DbPromotionAction.ActivationActions.FixedDiscount || action.Action == DbPromotionAction.ActivationActions.PercentDiscount) {
                                    discountID = action.ID;
                                    break;
                                }
                            }
                            if (discountID != 0) {
                                Promo.AddVariableDiscount(discountID, amount, DbDiscount.DiscountType.AmountDiscount);
                                DiscountAssigned = true;
                            }
                        }
                    }
                }
            }
            if (activationBarcodeRecord != null)
                Promo.ActivationBarcodeRecord = (DbPromotionBarcode)activationBarcodeRecord.GetACopy();

            // if there is the need to query the user for some data, ask him
            if (!DiscountAssigned) {
                if (Promo.Data.Actions != null) {
                    foreach (DbPromotionAction action in Promo.Data.Actions) {
                        if (action.DiscountID != 0) {
                            DbDiscount discount = DB.GetDiscountByID(action.DiscountID);
                            if (discount != null && discount.IsVariable) {
                                IResult<TransDiscount> result = null;
                                do {
                                    result = TransDiscount.CreateTransDiscount(this, Promo.OwnerTransaction, discount, DB.GetDiscountValuesByDiscountID(discount.ID));
                                    if (!result.IsSuccessful) Services.ResultManager.Manage(result);
                                } while (result.IsInteractive && !result.IsSuccessful);
                                // After a non-interactive failure, ResultObject may not hold a
                                // discount, and then the promotion is not added.
                                TransDiscount transDiscount = result.ResultObject;
                                // No resulting discount leaves the method, so the promotion is not
                                // added to the transaction.
                                if (transDiscount == null) return;
                                // Stores the value and discount type the user entered, keyed by
                                // the action's ID.
                                Promo.AddVariableDiscount(action.ID, transDiscount.ManualDiscount, transDiscount.Data.Type);
                            }
                        }
                    }
                }
            }
            // After the item is added, the promotions that need it are recalculated before the
            // total, so the total includes the new promotion.
            CurrentTransaction.AddItem(this, Promo);
            PRM.CheckPromotionsToRecalculate(CurrentTransaction, true);
            CurrentTransaction.CalculateTransTotal(this);

            //Update transaction display
            UpdateDisplays(display => display.Promotion(Promo));
            RefreshTransactionItems(false);

            // Plugins are notified only after the displays have been updated.
            PM.AfterAddManualPromotion(Promo);

            // Shows the manual activations that are still unused, but only when the transaction
            // calculates all promotions.
            if (CurrentTransaction.CalculateAllPromotions) PRM.ShowUnusedManualActivations(CurrentTransaction);
        }

        private void ProcessMenuKey(int menuID, Transaction transaction) {
            // Auto swap replaces the menu ID only on tills with AutoSwap enabled that are not
            // fast-food tills.
            if (DB.Till.AutoSwap && DB.Till.TillType != DbTill.Types.FastFood) menuID = GetSwapMenuId(menuID, transaction);
            transaction.AddMenu(this, menuID);
        }

        /// <summary>
        /// Adds a customer by card number. Digits already in the key buffer are used directly.
        /// Otherwise a keypad of up to 30 characters opens, which also closes when a CardInfo
        /// arrives, e.g. from a card read, and that card must decode before the customer is added.
        /// </summary>
        private void ProcessCardNumberKey(Transaction transaction) {
            if (!CheckPermission("CardNumberManualInput")) return;
            CardInfo CompleteCardInfo = null;
            string PrecedentEntries = transaction.GetKeyBuffer(this);

            // When the buffer already holds digits, CompleteCardInfo stays null and only the typed
            // number is passed on.
            if (PrecedentEntries == "") {
                KeypadParameters parameters = new KeypadParameters(Trl.T("Card number"));
                parameters.CloseEventObjectTypes.AddType(typeof(CardInfo));
                parameters.MaxLength = 30;
                if (NumericKeypad(parameters, out KeypadResult KeypadResult)) {
                    PrecedentEntries = KeypadResult.StringValue;
                    CompleteCardInfo = KeypadResult.ObjectValue as CardInfo;
                    if (CompleteCardInfo != null && !DecodeBadge(CompleteCardInfo)) return; //can't add customer!
                } else return;
            }
            AddCustomer(CompleteCardInfo, PrecedentEntries, true, true);
        }

        /// <summary>
        /// A found card's info is passed as is, and otherwise the matched customer's card number is
        /// used to add the customer.
        /// </summary>
        private void ProcessFindCustomerKey(StringMatchingMode searchMode) {
            if (!CheckPermission("CardNumberManualInput")) return;
            if (SearchCustomerByDescription(Trl.T("Customer name or card number"), false, searchMode, out CardInfo info, out DbCustomer customer)) {
                if (info != null) AddCustomer(info, null, true, true);
                else AddCustomer(null, customer.CardNum, true, true);
            }
        }

        public bool SearchCustomerByDescription(string message, bool includeNoManualInput, out CardInfo info, out DbCustomer customer) {
            // Uses StringMatchingMode.Any as the default search mode.
            return SearchCustomerByDescription(message, includeNoManualInput, StringMatchingMode.Any, out info, out customer);
        }

        public bool SearchCustomerByDescription(string message, bool includeNoManualInput, StringMatchingMode searchMode, out CardInfo info, out DbCustomer customer) {
            // Passes null as the last argument of SearchCustomer.
            return SearchCustomer(message, includeNoManualInput, searchMode, out info, out customer, null);
        }
	}
}
