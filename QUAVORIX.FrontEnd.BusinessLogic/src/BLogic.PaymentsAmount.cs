/*
 * Builds the drawer-count figures for a till and operator over a date range. It loads a report
 * dataset through the report generator and folds its StatPrepayments, StatPayments and
 * StatWithdrawals rows into param.DrawerCount. Each row is switched on its payment type and adds
 * to a per-type total, while cards, vouchers and foreign currencies are also grouped per code in
 * local dictionaries. One combined dictionary per kind collects every code seen. After all three
 * loops finish, that dictionary drives a mapping step that turns codes into the IDs of param's
 * currency, card and voucher arrays and fills the per-ID result dictionaries.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.SharedLogic;
using QUAVORIX.Utilities;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
	{


		/// <summary>
		/// Loads the dataset with ReportPurpose.DrawerCount and updates param in place; nothing is
		/// returned. The three tables are read by name, so FillDataset must supply StatPrepayments,
		/// StatPayments and StatWithdrawals whenever it returns a dataset. DataTableCollection's
		/// indexer yields null for an unknown name, and the loops would then throw.
		/// </summary>
		public void GetPaymentsAmount(ReportGenerator report, DrawerContentsParameters param, DateTime startDate, DateTime endDate, int tillID, int operatorID, int operatorLanguageID, bool useLocalDB, bool trainingMode)
		{
			List<ReportGenerator.P2PTill> p2pOutTillIDsAsRef;
			List<ReportGenerator.P2PTill> transferredCashAmtTillIDsAsRef;

			// useLocalDB goes by ref, so whatever value FillDataset leaves in it is what
			// UpdateDrawerCountReport receives below.
			DataSet ds = report.FillDataset(startDate, endDate, false, tillID, 0,
				operatorID, operatorLanguageID, ref useLocalDB, trainingMode, null, ReportInputParameters.ReportPurpose.DrawerCount, out p2pOutTillIDsAsRef, out transferredCashAmtTillIDsAsRef);

			//Fill DrawerCount of param with tables "StatPayments" and "StatWithdrawals" of dataset ds
			if (ds == null)
			{
				// On a null dataset the method returns before any reset, so param.DrawerCount
				// keeps the values it came in with.
				Trace.Trc("GetPaymentsAmount returned Dataset is empty");
				return;
			}
			// Runs on the dataset before any row is read and before the totals below are zeroed.
			PM.UpdateDrawerCountReport(ds, startDate, endDate, tillID, operatorID, useLocalDB);

			// Every scalar total is zeroed because the loops below only add with +=; without the
			// reset, a second call on the same param would sum on top of the earlier result. The
			// UsedCreditCards, UsedVouchers, UsedCheques and UsedCoins lists are not cleared here,
			// so codes from an earlier fill stay in them.
			param.DrawerCount.SoldCashAmount         = 0;
			param.DrawerCount.SoldCurrenciesAmount   = 0;
            param.DrawerCount.SoldCreditCardsAmount  = 0;
            param.DrawerCount.SoldVouchersAmount     = 0;
            param.DrawerCount.SoldChequesAmount      = 0;
            param.DrawerCount.SoldDebitorsAmount     = 0;
            param.DrawerCount.SoldSubsidiesAmount    = 0;
            param.DrawerCount.SoldCustomercardsAmount= 0;   // of payment type (2)
			param.DrawerCount.SoldCustomercardsAmountPreCollected = 0;   // of payment type (2)

            param.DrawerCount.WithdrawalsTotal       = 0;
			param.DrawerCount.WithdrawalsCurrencies  = 0;
            param.DrawerCount.WithdrawalsCreditCards = 0;
            param.DrawerCount.WithdrawalsCheques     = 0;
            param.DrawerCount.WithdrawalsVouchers    = 0;
            param.DrawerCount.WithdrawalsDebitors    = 0;
			
            param.DrawerCount.DepositsTotal          = 0;
			param.DrawerCount.DepositsCurrencies     = 0;

			// Chained assignment zeroes each prepay amount and its pre-collected counterpart
			// together.
			param.DrawerCount.PrepayCashAmount = param.DrawerCount.PrepayCashAmountPreCollected =  0;
			param.DrawerCount.PrepayCreditcardsAmount = param.DrawerCount.PrepayCreditcardsAmountPreCollected = 0;
			param.DrawerCount.PrepayChequesAmount = param.DrawerCount.PrepayChequesAmountPreCollected = 0;
			param.DrawerCount.PrepayVouchersAmount = param.DrawerCount.PrepayVouchersAmountPreCollected = 0;

			// Foreign currencies are keyed by their string code, and each value adds curr_amount
			// into NewQuantity and sum_amounts into CurrencyValue. soldCurrencyPayments gathers
			// sales, withdrawals and deposits alike, so its key set holds every currency seen in
			// any table. Each of the other three holds one direction only.
			Dictionary<string, DbDrawerCountItem> soldCurrencyPayments	  = new Dictionary<string, DbDrawerCountItem>();
			Dictionary<string, DbDrawerCountItem> soldCurrencyQuantities   = new Dictionary<string, DbDrawerCountItem>();
			Dictionary<string, DbDrawerCountItem> withdrawalCurrencyQuantities	  = new Dictionary<string, DbDrawerCountItem>();
			Dictionary<string, DbDrawerCountItem> depositCurrencyQuantities   = new Dictionary<string, DbDrawerCountItem>();
			// Cards and vouchers are keyed by their integer code. soldCreditCardPayments and
			// soldVoucherPayments take prepayment, sale and withdrawal rows alike and provide the
			// key set for the mapping step. The per-direction dictionaries supply the values
			// written to the result.
			Dictionary<int, DbDrawerCountItem> soldCreditCardPayments	  = new Dictionary<int, DbDrawerCountItem>();
			Dictionary<int, DbDrawerCountItem> soldCreditCardQuantities   = new Dictionary<int, DbDrawerCountItem>();
			Dictionary<int, DbDrawerCountItem> withdrawalCreditCardPayments= new Dictionary<int, DbDrawerCountItem>();
			Dictionary<int, DbDrawerCountItem> soldVoucherPayments	 = new Dictionary<int, DbDrawerCountItem>();
			Dictionary<int, DbDrawerCountItem> soldVoucherQuantities  = new Dictionary<int, DbDrawerCountItem>();
			Dictionary<int, DbDrawerCountItem> withdrawalVoucherPayments = new Dictionary<int, DbDrawerCountItem>();


			// Prepayment-only groupings, later copied into PrepayCreditCards and PrepayVouchers.
			Dictionary<int, DbDrawerCountItem> prepayCreditCardQuantities = new Dictionary<int, DbDrawerCountItem>();
			Dictionary<int, DbDrawerCountItem> prepayVoucherQuantities = new Dictionary<int, DbDrawerCountItem>();


			// Each prepayment row adds sum_amounts and sum_amounts_precollected to the matching
			// Prepay totals; rows of payment types without a case add nothing.
			foreach (DataRow dr in ds.Tables["StatPrepayments"].Rows)
			{
				// Enum.Parse ignores case but throws if payment_type names no member of
				// DbPayment.PaymentType, which aborts the fill with param partly updated.
				DbPayment.PaymentType paymentType = (DbPayment.PaymentType)Enum.Parse(typeof(DbPayment.PaymentType), dr["payment_type"].ToString(), true);
				switch(paymentType)
				{
					case DbPayment.PaymentType.Cash:
						param.DrawerCount.PrepayCashAmount += Convert.ToDecimal(dr["sum_amounts"]);
						param.DrawerCount.PrepayCashAmountPreCollected += Convert.ToDecimal(dr["sum_amounts_precollected"]);
						break;
					case DbPayment.PaymentType.CreditCard:
						// A card row counts as one item whatever its amount: two rows for code 5
						// of 20 and 30 give NewQuantity 2 and NewValue 50. The same row goes into
						// both the combined and the prepay dictionary.
						if (soldCreditCardPayments.ContainsKey(SafeConvert.ToInt32(dr["credit_card_code"])))
						{
							soldCreditCardPayments[SafeConvert.ToInt32(dr["credit_card_code"])].NewQuantity += 1;
							soldCreditCardPayments[SafeConvert.ToInt32(dr["credit_card_code"])].NewValue += Convert.ToDecimal(dr["sum_amounts"]);
						}
						else
						{
							DbDrawerCountItem content = new DbDrawerCountItem();
							content.NewQuantity = 1;
							content.NewValue = Convert.ToDecimal(dr["sum_amounts"]);
							soldCreditCardPayments.Add(SafeConvert.ToInt32(dr["credit_card_code"]), content);
						}
						if (prepayCreditCardQuantities.ContainsKey(SafeConvert.ToInt32(dr["credit_card_code"])))
						{
							prepayCreditCardQuantities[SafeConvert.ToInt32(dr["credit_card_code"])].NewQuantity += 1;
							prepayCreditCardQuantities[SafeConvert.ToInt32(dr["credit_card_code"])].NewValue += Convert.ToDecimal(dr["sum_amounts"]);
						}
						else
						{
							DbDrawerCountItem content = new DbDrawerCountItem();
							content.NewQuantity = 1;
							content.NewValue = Convert.ToDecimal(dr["sum_amounts"]);
							prepayCreditCardQuantities.Add(SafeConvert.ToInt32(dr["credit_card_code"]), content);
						}

						// The card code is recorded in UsedCreditCards only once, however many
						// rows carry it.
						param.DrawerCount.PrepayCreditcardsAmount += Convert.ToDecimal(dr["sum_amounts"]);
						param.DrawerCount.PrepayCreditcardsAmountPreCollected += Convert.ToDecimal(dr["sum_amounts_precollected"]);
						if (!param.DrawerCount.UsedCreditCards.Contains(SafeConvert.ToInt32(dr["credit_card_code"])))
						{
							param.DrawerCount.UsedCreditCards.Add(SafeConvert.ToInt32(dr["credit_card_code"]));
						}
						break;
					case DbPayment.PaymentType.Voucher:
						if (soldVoucherPayments.ContainsKey(SafeConvert.ToInt32(dr["voucher_code"])))
						{
							// Unlike cards, voucher rows carry their count in i_voucher_qty, so
							// one row can add several to NewQuantity.
							soldVoucherPayments[SafeConvert.ToInt32(dr["voucher_code"])].NewQuantity += Convert.ToDecimal(dr["i_voucher_qty"]);
							soldVoucherPayments[SafeConvert.ToInt32(dr["voucher_code"])].NewValue += Convert.ToDecimal(dr["sum_amounts"]);
						}
						else
						{
							DbDrawerCountItem content = new DbDrawerCountItem();
							content.NewQuantity = Convert.ToDecimal(dr["i_voucher_qty"]);
							content.NewValue = Convert.ToDecimal(dr["sum_amounts"]);
							soldVoucherPayments.Add(SafeConvert.ToInt32(dr["voucher_code"]), content);
						}
						if (prepayVoucherQuantities.ContainsKey(SafeConvert.ToInt32(dr["voucher_code"])))
						{
							prepayVoucherQuantities[SafeConvert.ToInt32(dr["voucher_code"])].NewQuantity += Convert.ToDecimal(dr["i_voucher_qty"]);
							prepayVoucherQuantities[SafeConvert.ToInt32(dr["voucher_code"])].NewValue += Convert.ToDecimal(dr["sum_amounts"]);
						}
						else
						{
							DbDrawerCountItem content = new DbDrawerCountItem();
							content.NewQuantity = Convert.ToDecimal(dr["i_voucher_qty"]);
							content.NewValue = Convert.ToDecimal(dr["sum_amounts"]);
							prepayVoucherQuantities.Add(SafeConvert.ToInt32(dr["voucher_code"]), content);
						}

						param.DrawerCount.PrepayVouchersAmount += Convert.ToDecimal(dr["sum_amounts"]);
						param.DrawerCount.PrepayVouchersAmountPreCollected += Convert.ToDecimal(dr["sum_amounts_precollected"]);
						if (!param.DrawerCount.UsedVouchers.Contains(SafeConvert.ToInt32(dr["voucher_code"])))
						{
							param.DrawerCount.UsedVouchers.Add(SafeConvert.ToInt32(dr["voucher_code"]));
						}
						break;
					case DbPayment.PaymentType.Cheque:
						param.DrawerCount.PrepayChequesAmount += Convert.ToDecimal(dr["sum_amounts"]);
						param.DrawerCount.PrepayChequesAmountPreCollected += Convert.ToDecimal(dr["sum_amounts_precollected"]);
						// Prepaid cheque codes are added only once, as in the payment loop below.
						if (!param.DrawerCount.UsedCheques.Contains(SafeConvert.ToString(dr["payment_code"])))
						{
							param.DrawerCount.UsedCheques.Add(Convert.ToString(dr["payment_code"]));
						}
						break;
				}
			}
			// payments
			foreach (DataRow dr in ds.Tables["StatPayments"].Rows)
			{
				// Sales are parsed with the same case-insensitive Enum.Parse, so an unknown type
				// name throws; parsed types without a case add nothing.
				switch ((DbPayment.PaymentType)Enum.Parse(typeof(DbPayment.PaymentType), dr["payment_type"].ToString(), true))
				{
					case DbPayment.PaymentType.Cash:
						// A cash row with a currency code is foreign cash and is grouped per code;
						// only rows with a null curr_code add to SoldCashAmount.
						if (dr["curr_code"] != DBNull.Value)
						{
							// The row goes into both soldCurrencyPayments and
							// soldCurrencyQuantities, each with its own ContainsKey check, because
							// withdrawal rows later add keys to the first that the second never
							// sees.
							if (soldCurrencyPayments.ContainsKey(Convert.ToString(dr["curr_code"])))
							{
								soldCurrencyPayments[Convert.ToString(dr["curr_code"])].NewQuantity	 += Convert.ToDecimal(dr["curr_amount"]);
								soldCurrencyPayments[Convert.ToString(dr["curr_code"])].CurrencyValue += Convert.ToDecimal(dr["sum_amounts"]);
							}
							else
							{
								DbDrawerCountItem content = new DbDrawerCountItem();
								content.NewQuantity	  = Convert.ToDecimal(dr["curr_amount"]);
								content.CurrencyValue = Convert.ToDecimal(dr["sum_amounts"]);
								soldCurrencyPayments.Add(Convert.ToString(dr["curr_code"]), content);
							}

							if (soldCurrencyQuantities.ContainsKey(Convert.ToString(dr["curr_code"])))
							{
								soldCurrencyQuantities[Convert.ToString(dr["curr_code"])].NewQuantity	+= Convert.ToDecimal(dr["curr_amount"]);
								soldCurrencyQuantities[Convert.ToString(dr["curr_code"])].CurrencyValue += Convert.ToDecimal(dr["sum_amounts"]);
							}
							else
							{
								DbDrawerCountItem content = new DbDrawerCountItem();
								content.NewQuantity	  = Convert.ToDecimal(dr["curr_amount"]);
								content.CurrencyValue = Convert.ToDecimal(dr["sum_amounts"]);
								soldCurrencyQuantities.Add(Convert.ToString(dr["curr_code"]), content);
							}
						}
						else
						{
							param.DrawerCount.SoldCashAmount += Convert.ToDecimal(dr["sum_amounts"]);
						}
						
						// Looks up the row's currency code in param.CurrenciesDC and, on a match,
						// appends its ID to UsedCoins; the lookup scans the whole array for each
						// cash row.
						if (param.CurrenciesDC != null && param.CurrenciesDC.Length > 0)
						{
							DbCurrency curr = param.CurrenciesDC.ToList().Where(c => c.Code == SafeConvert.ToString(dr["curr_code"])).FirstOrDefault();
							if(curr != null)
							{
								param.DrawerCount.UsedCoins.Add(curr.ID);
							}
						}

                        break;
					case DbPayment.PaymentType.CreditCard:
						// Same card grouping as in the prepayment loop, but the second dictionary
						// is soldCreditCardQuantities, so sale values stay apart from prepay
						// values while the combined dictionary sees both.
						if (soldCreditCardPayments.ContainsKey(SafeConvert.ToInt32(dr["credit_card_code"])))
						{
							soldCreditCardPayments[SafeConvert.ToInt32(dr["credit_card_code"])].NewQuantity += 1;
							soldCreditCardPayments[SafeConvert.ToInt32(dr["credit_card_code"])].NewValue += Convert.ToDecimal(dr["sum_amounts"]);
						}
						else
						{
							DbDrawerCountItem content = new DbDrawerCountItem();
							content.NewQuantity = 1;
							content.NewValue = Convert.ToDecimal(dr["sum_amounts"]);
							soldCreditCardPayments.Add(SafeConvert.ToInt32(dr["credit_card_code"]), content);
						}

						if (soldCreditCardQuantities.ContainsKey(SafeConvert.ToInt32(dr["credit_card_code"])))
						{
							soldCreditCardQuantities[SafeConvert.ToInt32(dr["credit_card_code"])].NewQuantity += 1;
							soldCreditCardQuantities[SafeConvert.ToInt32(dr["credit_card_code"])].NewValue += Convert.ToDecimal(dr["sum_amounts"]);
						}
						else
						{
							DbDrawerCountItem content = new DbDrawerCountItem();
							content.NewQuantity = 1;
							content.NewValue = Convert.ToDecimal(dr["sum_amounts"]);
							soldCreditCardQuantities.Add(SafeConvert.ToInt32(dr["credit_card_code"]), content);
						}

						param.DrawerCount.SoldCreditCardsAmount += Convert.ToDecimal(dr["sum_amounts"]);
						if (!param.DrawerCount.UsedCreditCards.Contains(SafeConvert.ToInt32(dr["credit_card_code"])))
						{
							param.DrawerCount.UsedCreditCards.Add(SafeConvert.ToInt32(dr["credit_card_code"]));
						}
						break;
					case DbPayment.PaymentType.Voucher:
						// Vouchers again take their count from i_voucher_qty and mirror into
						// soldVoucherQuantities for sale-only values.
						if (soldVoucherPayments.ContainsKey(SafeConvert.ToInt32(dr["voucher_code"])))
						{
							soldVoucherPayments[SafeConvert.ToInt32(dr["voucher_code"])].NewQuantity += Convert.ToDecimal(dr["i_voucher_qty"]);
							soldVoucherPayments[SafeConvert.ToInt32(dr["voucher_code"])].NewValue += Convert.ToDecimal(dr["sum_amounts"]);
						}
						else
						{
							DbDrawerCountItem content = new DbDrawerCountItem();
							content.NewQuantity = Convert.ToDecimal(dr["i_voucher_qty"]);
							content.NewValue = Convert.ToDecimal(dr["sum_amounts"]);
							soldVoucherPayments.Add(SafeConvert.ToInt32(dr["voucher_code"]), content);
						}

						if (soldVoucherQuantities.ContainsKey(SafeConvert.ToInt32(dr["voucher_code"])))
						{
							soldVoucherQuantities[SafeConvert.ToInt32(dr["voucher_code"])].NewQuantity += Convert.ToDecimal(dr["i_voucher_qty"]);
							soldVoucherQuantities[SafeConvert.ToInt32(dr["voucher_code"])].NewValue += Convert.ToDecimal(dr["sum_amounts"]);
						}
						else
						{
							DbDrawerCountItem content = new DbDrawerCountItem();
							content.NewQuantity = Convert.ToDecimal(dr["i_voucher_qty"]);
							content.NewValue = Convert.ToDecimal(dr["sum_amounts"]);
							soldVoucherQuantities.Add(SafeConvert.ToInt32(dr["voucher_code"]), content);
						}

						param.DrawerCount.SoldVouchersAmount += Convert.ToDecimal(dr["sum_amounts"]);
						if (!param.DrawerCount.UsedVouchers.Contains(SafeConvert.ToInt32(dr["voucher_code"])))
						{
							param.DrawerCount.UsedVouchers.Add(SafeConvert.ToInt32(dr["voucher_code"]));
						}
						break;
					case DbPayment.PaymentType.Cheque:
						param.DrawerCount.SoldChequesAmount += Convert.ToDecimal(dr["sum_amounts"]);
						// UsedCheques holds payment_code strings, and a code already added by the
						// prepayment loop is not added again.
						if (!param.DrawerCount.UsedCheques.Contains(SafeConvert.ToString(dr["payment_code"])))
						{
							param.DrawerCount.UsedCheques.Add(Convert.ToString(dr["payment_code"]));
						}
						break;
					// Debitor, subsidy and customer-card sales only add to their totals; they have
					// no per-code grouping.
					case DbPayment.PaymentType.Debitor:
						param.DrawerCount.SoldDebitorsAmount += Convert.ToDecimal(dr["sum_amounts"]);
						break;
					case DbPayment.PaymentType.Subsidy:
						param.DrawerCount.SoldSubsidiesAmount += Convert.ToDecimal(dr["sum_amounts"]);
						break;
					case DbPayment.PaymentType.CustomerCard:
						param.DrawerCount.SoldCustomercardsAmount += Convert.ToDecimal(dr["sum_amounts"]);
						param.DrawerCount.SoldCustomercardsAmountPreCollected += Convert.ToDecimal(dr["sum_amounts_precollected"]);
						break;
				}
			}

			// withdrawals
			foreach (DataRow dr in ds.Tables["StatWithdrawals"].Rows)
			{
				// Withdrawal rows use DbWithdrawalTransItem.PaymentTypes, a separate enum from the
				// one used for payments; an unknown name throws here as well.
				DbWithdrawalTransItem.PaymentTypes paymentType = (DbWithdrawalTransItem.PaymentTypes)Enum.Parse(typeof(DbWithdrawalTransItem.PaymentTypes), dr["payment_type"].ToString(), true);

				// Only the exact, case-sensitive text "withdrawal" counts as a withdrawal; any
				// other withdrawal_type value is handled as a deposit.
				bool isWithdrawal = (dr["withdrawal_type"].ToString() == "withdrawal");

				switch (paymentType)
				{
					// Notes and coins keep no per-code detail, only a withdrawal or a deposit
					// total.
					case DbWithdrawalTransItem.PaymentTypes.NotesCoins:
						if (isWithdrawal)
						{
							param.DrawerCount.WithdrawalsTotal += Convert.ToDecimal(dr["sum_amounts"]);
						}
						else
						{
							param.DrawerCount.DepositsTotal += Convert.ToDecimal(dr["sum_amounts"]);
						}
						break;
					// Currency rows update soldCurrencyPayments in either direction, then the
					// withdrawal or deposit dictionary. Every key added to
					// withdrawalCurrencyQuantities or depositCurrencyQuantities is also added to
					// soldCurrencyPayments, so the Add calls on those two in the else branch below
					// cannot hit an existing key.
					case DbWithdrawalTransItem.PaymentTypes.Currencies:
						if (soldCurrencyPayments.ContainsKey(Convert.ToString(dr["curr_code"])))
						{
							if (isWithdrawal)
							{
								soldCurrencyPayments[Convert.ToString(dr["curr_code"])].NewQuantity += Convert.ToDecimal(dr["curr_amount"]);
								soldCurrencyPayments[Convert.ToString(dr["curr_code"])].CurrencyValue += Convert.ToDecimal(dr["sum_amounts"]);

								if (withdrawalCurrencyQuantities.ContainsKey(Convert.ToString(dr["curr_code"])))
								{
									withdrawalCurrencyQuantities[Convert.ToString(dr["curr_code"])].NewQuantity += Convert.ToDecimal(dr["curr_amount"]);
									withdrawalCurrencyQuantities[Convert.ToString(dr["curr_code"])].CurrencyValue += Convert.ToDecimal(dr["sum_amounts"]);
								}
								else
								{
									var dcip = new DbDrawerCountItem { NewQuantity = Convert.ToDecimal(dr["curr_amount"]), CurrencyValue = Convert.ToDecimal(dr["sum_amounts"]) };
									withdrawalCurrencyQuantities.Add(Convert.ToString(dr["curr_code"]), dcip);
								}
							}
							else
							{
								soldCurrencyPayments[Convert.ToString(dr["curr_code"])].NewQuantity += Convert.ToDecimal(dr["curr_amount"]);
								soldCurrencyPayments[Convert.ToString(dr["curr_code"])].CurrencyValue += Convert.ToDecimal(dr["sum_amounts"]);

								if (depositCurrencyQuantities.ContainsKey(Convert.ToString(dr["curr_code"])))
								{
									depositCurrencyQuantities[Convert.ToString(dr["curr_code"])].NewQuantity += Convert.ToDecimal(dr["curr_amount"]);
									depositCurrencyQuantities[Convert.ToString(dr["curr_code"])].CurrencyValue += Convert.ToDecimal(dr["sum_amounts"]);
								}
								else
								{
									var dciw = new DbDrawerCountItem { NewQuantity = Convert.ToDecimal(dr["curr_amount"]), CurrencyValue = Convert.ToDecimal(dr["sum_amounts"]) };
									depositCurrencyQuantities.Add(Convert.ToString(dr["curr_code"]), dciw);
								}
							}
						}
						else
						{
							// First sighting of this code in any table: it is created in the
							// combined dictionary and in the one for this row's direction.
							var dc = new DbDrawerCountItem();

							if (isWithdrawal)
							{
								dc.NewQuantity += Convert.ToDecimal(dr["curr_amount"]);
								dc.CurrencyValue += Convert.ToDecimal(dr["sum_amounts"]);
								soldCurrencyPayments.Add(Convert.ToString(dr["curr_code"]), dc);

								var dcip = new DbDrawerCountItem { NewQuantity = Convert.ToDecimal(dr["curr_amount"]), CurrencyValue = Convert.ToDecimal(dr["sum_amounts"]) };
								withdrawalCurrencyQuantities.Add(Convert.ToString(dr["curr_code"]), dcip);
							}
							else
							{
								dc.NewQuantity += Convert.ToDecimal(dr["curr_amount"]);
								dc.CurrencyValue += Convert.ToDecimal(dr["sum_amounts"]);
								soldCurrencyPayments.Add(Convert.ToString(dr["curr_code"]), dc);

								var dciw = new DbDrawerCountItem { NewQuantity = Convert.ToDecimal(dr["curr_amount"]), CurrencyValue = Convert.ToDecimal(dr["sum_amounts"]) };
								depositCurrencyQuantities.Add(Convert.ToString(dr["curr_code"]), dciw);

							}
						}
						break;
					// For cards, vouchers, cheques and debitors only withdrawal rows count; a
					// deposit row of these types changes nothing.
					case DbWithdrawalTransItem.PaymentTypes.CreditCards:
						if (isWithdrawal)
						{
							// Counts one item per row as in the other card loops, with withdrawal
							// values kept apart in withdrawalCreditCardPayments.
							if (soldCreditCardPayments.ContainsKey(SafeConvert.ToInt32(dr["credit_card_code"])))
							{
								soldCreditCardPayments[SafeConvert.ToInt32(dr["credit_card_code"])].NewQuantity += 1;
								soldCreditCardPayments[SafeConvert.ToInt32(dr["credit_card_code"])].NewValue += Convert.ToDecimal(dr["sum_amounts"]);
							}
							else
							{
								DbDrawerCountItem content = new DbDrawerCountItem();
								content.NewQuantity = 1;
								content.NewValue = Convert.ToDecimal(dr["sum_amounts"]);
								soldCreditCardPayments.Add(SafeConvert.ToInt32(dr["credit_card_code"]), content);
							}

							if (withdrawalCreditCardPayments.ContainsKey(SafeConvert.ToInt32(dr["credit_card_code"])))
							{
								withdrawalCreditCardPayments[SafeConvert.ToInt32(dr["credit_card_code"])].NewQuantity += 1;
								withdrawalCreditCardPayments[SafeConvert.ToInt32(dr["credit_card_code"])].NewValue += Convert.ToDecimal(dr["sum_amounts"]);
							}
							else
							{
								DbDrawerCountItem content = new DbDrawerCountItem();
								content.NewQuantity = 1;
								content.NewValue = Convert.ToDecimal(dr["sum_amounts"]);
								withdrawalCreditCardPayments.Add(SafeConvert.ToInt32(dr["credit_card_code"]), content);
							}

							param.DrawerCount.WithdrawalsCreditCards += Convert.ToDecimal(dr["sum_amounts"]);
							if (!param.DrawerCount.UsedCreditCards.Contains(SafeConvert.ToInt32(dr["credit_card_code"])))
							{
								param.DrawerCount.UsedCreditCards.Add(SafeConvert.ToInt32(dr["credit_card_code"]));
							}
						}
						break;
					case DbWithdrawalTransItem.PaymentTypes.Vouchers:
						if (isWithdrawal)
						{
							if (soldVoucherPayments.ContainsKey(SafeConvert.ToInt32(dr["voucher_code"])))
							{
								// Withdrawal voucher rows take their count from voucher_quantity,
								// not i_voucher_qty as in the other two tables.
								soldVoucherPayments[SafeConvert.ToInt32(dr["voucher_code"])].NewQuantity += Convert.ToDecimal(dr["voucher_quantity"]);
								soldVoucherPayments[SafeConvert.ToInt32(dr["voucher_code"])].NewValue += Convert.ToDecimal(dr["sum_amounts"]);
							}
							else
							{
								DbDrawerCountItem content = new DbDrawerCountItem();
								content.NewQuantity = Convert.ToDecimal(dr["voucher_quantity"]);
								content.NewValue = Convert.ToDecimal(dr["sum_amounts"]);
								soldVoucherPayments.Add(SafeConvert.ToInt32(dr["voucher_code"]), content);
							}

							if (withdrawalVoucherPayments.ContainsKey(SafeConvert.ToInt32(dr["voucher_code"])))
							{
								withdrawalVoucherPayments[SafeConvert.ToInt32(dr["voucher_code"])].NewQuantity += Convert.ToDecimal(dr["voucher_quantity"]);
								withdrawalVoucherPayments[SafeConvert.ToInt32(dr["voucher_code"])].NewValue += Convert.ToDecimal(dr["sum_amounts"]);
							}
							else
							{
								DbDrawerCountItem content = new DbDrawerCountItem();
								content.NewQuantity = Convert.ToDecimal(dr["voucher_quantity"]);
								content.NewValue = Convert.ToDecimal(dr["sum_amounts"]);
								withdrawalVoucherPayments.Add(SafeConvert.ToInt32(dr["voucher_code"]), content);
							}

							param.DrawerCount.WithdrawalsVouchers += Convert.ToDecimal(dr["sum_amounts"]);
							if (!param.DrawerCount.UsedVouchers.Contains(SafeConvert.ToInt32(dr["voucher_code"])))
							{
								param.DrawerCount.UsedVouchers.Add(SafeConvert.ToInt32(dr["voucher_code"]));
							}
						}
						break;
					case DbWithdrawalTransItem.PaymentTypes.Cheques:
						if (isWithdrawal)
						{
							param.DrawerCount.WithdrawalsCheques += Convert.ToDecimal(dr["sum_amounts"]);
						}
						break;
					case DbWithdrawalTransItem.PaymentTypes.Debitors:
						if (isWithdrawal)
						{
							param.DrawerCount.WithdrawalsDebitors += Convert.ToDecimal(dr["sum_amounts"]);
						}
						break;
				}
			}


			// Result dictionaries are replaced on every call and keyed by the ID of the matching
			// DbCurrency, not by code. If CurrenciesDC is null or empty, they stay empty and the
			// currency totals stay zero.
			param.DrawerCount.SoldCurrencies = new Dictionary<int, decimal>();
			param.DrawerCount.WithdrawalCurrencyAmounts = new Dictionary<int, decimal>();
			param.DrawerCount.DepositCurrencies = new Dictionary<int, decimal>();
			if (param.CurrenciesDC != null && param.CurrenciesDC.Length > 0)
			{
				foreach (KeyValuePair<string, DbDrawerCountItem> currencyPayment in soldCurrencyPayments)
				{
					// A currency code with no entry in CurrenciesDC is left out of every result.
					DbCurrency curr = param.CurrenciesDC.ToList().Where(c => c.Code == currencyPayment.Key).FirstOrDefault();
					if (curr != null)
					{
						// Sets the matched currency's Change to the summed curr_amount divided by
						// the summed sum_amounts over all directions, with LocalValue 1. For
						// example, 150 in curr_amount against 100 in sum_amounts gives 1.5. If
						// either sum is zero, both fields are left as they were.
						if (currencyPayment.Value.NewQuantity != 0 && currencyPayment.Value.CurrencyValue != 0)
						{
							curr.LocalValue = 1;
							curr.Change = currencyPayment.Value.NewQuantity / currencyPayment.Value.CurrencyValue;
						}
						DbDrawerCountItem dc;
						if (soldCurrencyQuantities.TryGetValue(currencyPayment.Key, out dc))
						{
							// Each direction multiplies its summed foreign quantity by
							// curr.ChangeRatio and adds the product to its total. The per-ID
							// dictionary keeps the raw quantity.
							param.DrawerCount.SoldCurrenciesAmount += dc.NewQuantity * curr.ChangeRatio;
							param.DrawerCount.SoldCurrencies[curr.ID] = dc.NewQuantity;
						}
						if (withdrawalCurrencyQuantities.TryGetValue(currencyPayment.Key, out dc))
						{
							param.DrawerCount.WithdrawalsCurrencies     += dc.NewQuantity * curr.ChangeRatio;
							param.DrawerCount.WithdrawalCurrencyAmounts[curr.ID] = dc.NewQuantity;
						}
						if (depositCurrencyQuantities.TryGetValue(currencyPayment.Key, out dc))
						{
							param.DrawerCount.DepositsCurrencies += dc.NewQuantity * curr.ChangeRatio;
							param.DrawerCount.DepositCurrencies[curr.ID] = dc.NewQuantity;
						}
					}
				}
			}

			// Card results are keyed by DbCreditCard.ID and hold NewValue, the summed amount, not
			// the row count. The combined dictionary supplies every code, so a card seen only in
			// prepayments or only in withdrawals still gets its entries.
			param.DrawerCount.SoldCreditCards = new Dictionary<int, decimal>();
			param.DrawerCount.WithdrawalCreditCards = new Dictionary<int, decimal>();
			param.DrawerCount.PrepayCreditCards = new Dictionary<int, decimal>();

			if (param.CreditCardsDC != null && param.CreditCardsDC.Length > 0)
			{
				foreach (var creditCardPayment in soldCreditCardPayments)
				{
					// Codes missing from CreditCardsDC produce no entry in any of the three
					// dictionaries; a null or empty CreditCardsDC leaves them all empty.
					DbCreditCard cc = param.CreditCardsDC.ToList().Where(c => c.Code == creditCardPayment.Key).FirstOrDefault();
					if(cc != null)
					{
						DbDrawerCountItem dc;
						if (soldCreditCardQuantities.TryGetValue(creditCardPayment.Key, out dc))
						{
							param.DrawerCount.SoldCreditCards[cc.ID] = dc.NewValue;
						}
						if (withdrawalCreditCardPayments.TryGetValue(creditCardPayment.Key, out dc))
						{
							param.DrawerCount.WithdrawalCreditCards[cc.ID] = dc.NewValue;
						}
						if (prepayCreditCardQuantities.TryGetValue(creditCardPayment.Key, out dc))
						{
							param.DrawerCount.PrepayCreditCards[cc.ID] = dc.NewValue;
						}
					}

				}
			}

			// Vouchers follow the card pattern: results are keyed by DbVoucher.ID, values are
			// summed amounts, and codes absent from VouchersDC are skipped. A null or empty
			// VouchersDC leaves all three dictionaries empty.
			param.DrawerCount.SoldVouchers = new Dictionary<int, decimal>();
			param.DrawerCount.WithdrawalVouchers = new Dictionary<int, decimal>();
			param.DrawerCount.PrepayVouchers = new Dictionary<int, decimal>();
			if (param.VouchersDC != null && param.VouchersDC.Length > 0)
			{
				foreach (var voucherPayment in soldVoucherPayments)
				{
					DbVoucher v = param.VouchersDC.ToList().Where(v2 => v2.Code == voucherPayment.Key).FirstOrDefault();
					if(v != null)
					{
						DbDrawerCountItem dc;
						if (soldVoucherQuantities.TryGetValue(voucherPayment.Key, out dc))
						{
							param.DrawerCount.SoldVouchers[v.ID] = dc.NewValue;
						}
						if (withdrawalVoucherPayments.TryGetValue(voucherPayment.Key, out dc))
						{
							param.DrawerCount.WithdrawalVouchers[v.ID] = dc.NewValue;
						}
						// PrepayVouchers gets an entry only for codes that appeared in
						// StatPrepayments rows.
						if (prepayVoucherQuantities.TryGetValue(voucherPayment.Key, out dc))
						{
							param.DrawerCount.PrepayVouchers[v.ID] = dc.NewValue;
						}
					}
				}
			}
		}
	}
}
