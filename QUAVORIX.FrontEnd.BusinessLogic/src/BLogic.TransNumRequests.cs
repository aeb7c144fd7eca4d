/*
 * Asks the operator for a transaction or withdrawal/deposit number and turns the answer into a
 * transaction identity: till, date, number, split and sometimes shop code. The answer can be a
 * typed number, a scanned barcode or QR code, or a pick from an on-screen list. The shorter
 * RequestTransNum overloads each forward to the next longer one, filling in defaults, so all logic
 * sits in the longest overload. The PM object gets a first chance to answer a list request, and it
 * has the final say on multishop requests. The list element's print template ID carries over into
 * reprinting from the list, where 0 means the till's default bill template.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using TransactionListElement = QUAVORIX.FrontEnd.LocalDatabase.LocalDB.TransactionListElement;


namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
	{
		/// <summary>
		/// Forwards to the shop-code overload and discards the shop code it returns.
		/// </summary>
		[Obsolete("This method is obsolete, use any other overload instead.")]
		public bool RequestTransNum(string message, bool filterOperator, bool hideDivideInto, bool evaluateItemPrinting, bool previousDaysList, out int transNum, out int splitNum, out DateTime transDate, ref int tillId, bool centralDBCheck)
		{
			return RequestTransNum(message, filterOperator, hideDivideInto, false, true, out transNum, out splitNum, out transDate, ref tillId, false, false, out string shopCode);
		}

		/// <summary>
		/// Requests the transaction number and returns the transaction as per commandline syntax.
		/// </summary>
		/// <param name="message">Message to present in the input keypad.</param>
		/// <param name="filterOperator">Apply logged-in operator filter.</param>
		/// <param name="hideDivideInto">Whether to display divided transactions.</param>
		/// <param name="evaluateItemPrinting">Whether to evaluate item printing status in the barcode UI response.</param>
		/// <param name="previousDaysList">Whether to use list of transactions from previous days too.</param>
		/// <param name="transNum">Returned transaction number.</param>
		/// <param name="splitNum">Returned split transaction number.</param>
		/// <param name="transDate">Returned transaction date.</param>
		/// <param name="tillId">If specified, display only transaction with the same till ID. Otherwise set to the ID of the barcode owner till.</param>
		/// <param name="centralDBCheck">Set to <c>false</c> to evaluate the transaction only from local database.</param>
		/// <param name="getStornoTransactions">Whether to evaluate storno transactions or not.</param>
		/// <param name="shopCode">Returned shop code.</param>
		public bool RequestTransNum(string message, bool filterOperator, bool hideDivideInto, bool evaluateItemPrinting, bool previousDaysList, out int transNum, out int splitNum, out DateTime transDate, ref int tillId, bool centralDBCheck, bool getStornoTransactions, out string shopCode, Func<TransactionListElement, bool> filter = null)
		{
			// Forwards with the transactionSelected result discarded.
			return RequestTransNum(message, filterOperator, hideDivideInto, evaluateItemPrinting, previousDaysList, out transNum, out splitNum, out transDate, ref tillId, centralDBCheck, getStornoTransactions, out bool transactionSelected, out shopCode, filter);
		}

		/// <summary>
		/// Requests the transaction number and returns the transaction as per commandline syntax.
		/// </summary>
		/// <param name="message">Message to present in the input keypad.</param>
		/// <param name="filterOperator">Apply logged-in operator filter.</param>
		/// <param name="hideDivideInto">Whether to display divided transactions.</param>
		/// <param name="evaluateItemPrinting">Whether to evaluate item printing status in the barcode UI response.</param>
		/// <param name="previousDaysList">Whether to use list of transactions from previous days too.</param>
		/// <param name="transNum">Returned transaction number.</param>
		/// <param name="splitNum">Returned split transaction number.</param>
		/// <param name="transDate">Returned transaction date.</param>
		/// <param name="tillId">If specified, display only transaction with the same till ID. Otherwise set to the ID of the barcode owner till.</param>
		/// <param name="centralDBCheck">Set to <c>false</c> to evaluate the transaction only from local database.</param>
		/// <param name="getStornoTransactions">Whether to evaluate storno transactions or not.</param>
		/// <param name="transactionSelected"><c>true</c> if the transaction was selected from a list on the frontend. Otherwise <c>false</c></param>
		public bool RequestTransNum(string message, bool filterOperator, bool hideDivideInto, bool evaluateItemPrinting, bool previousDaysList, out int transNum, out int splitNum, out DateTime transDate, ref int tillId, bool centralDBCheck, bool getStornoTransactions, out bool transactionSelected, out string shopCode, Func<TransactionListElement, bool> filter = null)
		{
			// Forwards with P2P transactions excluded and the default print template.
			return RequestTransNum(message, filterOperator, hideDivideInto, evaluateItemPrinting, previousDaysList, out transNum, out splitNum, out transDate, ref tillId, centralDBCheck, getStornoTransactions, false, out transactionSelected, out shopCode, filter);
		}

		/// <summary>
		/// Requests the transaction number and returns the transaction as per commandline syntax.
		/// </summary>
		/// <param name="message">Message to present in the input keypad.</param>
		/// <param name="filterOperator">Apply logged-in operator filter.</param>
		/// <param name="hideDivideInto">Whether to display divided transactions.</param>
		/// <param name="evaluateItemPrinting">Whether to evaluate item printing status in the barcode UI response.</param>
		/// <param name="previousDaysList">Whether to use list of transactions from previous days too.</param>
		/// <param name="transNum">Returned transaction number.</param>
		/// <param name="splitNum">Returned split transaction number.</param>
		/// <param name="transDate">Returned transaction date.</param>
		/// <param name="tillId">If specified, display only transaction with the same till ID. Otherwise set to the ID of the barcode owner till.</param>
		/// <param name="centralDBCheck">Set to <c>false</c> to evaluate the transaction only from local database.</param>
		/// <param name="getStornoTransactions">Whether to evaluate storno transactions or not.</param>
		/// <param name="getP2PTransactions">Whether to evaluate p2p transactions or not.</param>
		/// <param name="transactionSelected"><c>true</c> if the transaction was selected from a list on the frontend. Otherwise <c>false</c></param>
		/// <param name="printTemplateId">Specify to override the bill template in transaction list selection.</param>
		public bool RequestTransNum(string message,
		                            bool filterOperator,
		                            bool hideDivideInto,
		                            bool evaluateItemPrinting,
		                            bool previousDaysList,
		                            out int transNum,
		                            out int splitNum,
		                            out DateTime transDate,
		                            ref int tillId,
		                            bool centralDBCheck,
		                            bool getStornoTransactions,
		                            bool getP2PTransactions,
		                            out bool transactionSelected,
		                            out string shopCode,
		                            Func<TransactionListElement, bool> filter = null,
		                            int printTemplateId = 0)
		{
			// Every out value is reset first, so any early return leaves zeros, MinValue and a
			// null shop code.
			transNum = 0;
			splitNum = 0;
			transDate = DateTime.MinValue;
			transactionSelected = false;
			shopCode = null;
			// The default offers the last transaction number. The length allows the barcode prefix
			// plus 13 digits, which are the three fields read below at offsets 0, 5 and 9.
			var param = new KeypadParameters(message)
			{
				DefaultValue = DB.Counters.LastTransNum.ToString(),
				MaxLength = 13 + DB.SystemParameters.TransactionIDBarcodePrefix.Length
			};
			// A card or a scanned barcode closes the keypad on its own and arrives as
			// result.ObjectValue instead of typed digits.
			param.CloseEventObjectTypes.AddType(typeof(CardInfo));
			param.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));
			// The double-zero key is relabelled "..." and closes the keypad; the loop below reads
			// that string as a request for the list.
			param.DoubleZeroString = "...";
			param.DoubleZeroAutomaticClose = true;
			var systransDate = DateTime.MinValue;
			bool useList = false;
			KeypadResult result;
			do
			{
				if (!KeypadManager.NumericKeypad(param, out result))
					return false;
				// A keyed entry with no integer value but exactly MaxLength digits is wrapped in a
				// BarcodeInfo, so it goes down the same path as a scanned barcode.
				if (result.IntValue == 0 && result.DecimalValue.ToString(CultureInfo.InvariantCulture).Length == param.MaxLength)
				{
					var scannedInfo = new BarcodeInfo();
					scannedInfo.Barcode = result.DecimalValue.ToString(CultureInfo.InvariantCulture);
					result.ObjectValue = scannedInfo;
				}
				// A presented card is ejected and the loop asks again, so cards never select a
				// transaction here.
				if (result.ObjectValue is CardInfo)
					EjectCard();
				else if (result.ObjectValue is BarcodeInfo info)
				{
					var barcode = info.Barcode;
					if (IsTransactionBarcode(info))
					{
						// The prefix is removed. The rest is read as: 5 digits of transaction
						// number, then 4 digits of till ID, then 4 digits of days.
						barcode = barcode.Substring(DB.SystemParameters.TransactionIDBarcodePrefix.Length);
						// Takes the first local till, in code order, whose ID modulo 10000 equals
						// the 4-digit field. For example, field "0023" matches till ID 10023. If
						// none match, the result is 0.
						int tmpId = (from till in DB.SelectObjectArray<DbTill>("SELECT * FROM tills ORDER BY code", Int32.MaxValue, false)
						             where Convert.ToInt32(barcode.Substring(5, 4)) == till.ID % 10000
						             select till.ID).FirstOrDefault();
						// When central checking is asked for and the connection is up, a central
						// match replaces the local one. If the central table has no match, the
						// local result stays.
						if (centralDBCheck && DBM.Online)
						{
							DataTable tills;
							try
							{
								 // A failure here ends the request with an error message rather
								 // than falling back to the local result.
								 tills = DB.CentralDbSelectDataTable("SELECT * FROM tills ORDER BY code");
							}
							catch (Exception ex)
							{
								MsgError(Trl.T("Unable to retrieve information from the database"), Int32.MaxValue);
								QUAVORIX.Core.Debug.Trace.LogException(ex);
								return false;
							}
							foreach (var row in tills.Rows)
							{
								int id = SafeConvert.ToInt32(((DataRow)row)["ID"]);
								if (Convert.ToInt32(barcode.Substring(5, 4)) == id % 10000)
								{
									tmpId = id;
									break;
								}
							}
						}
						// The barcode cannot be tied to any known till.
						if (tmpId == 0)
						{
							MsgError(Trl.T("This transaction was made by an unknown till"), Int32.MaxValue);
							return false;
						}
						// A caller-supplied tillId limits the request to that till. A value of 0
						// accepts any till and is then overwritten.
						if (tillId != 0 && tmpId != tillId)
						{
							MsgError(Trl.T("This transaction was made with another till"), Int32.MaxValue);
							return false;
						}
						tillId = tmpId;
						int days = Convert.ToInt32(barcode.Substring(9, 4));
						// The days field counts from 1 January 2009. For example, "0365" gives 1
						// January 2010, and "00042" in the first field gives transaction 42.
						transDate = new DateTime(2009, 1, 1).AddDays(days);
						transNum = Convert.ToInt32(barcode.Substring(0, 5));
						// For this till's own transactions, the stored file supplies the
						// bookkeeping date and the exact transaction date. The today check below
						// follows, without the list.
						if (tillId == DB.Till.ID)
						{
							// The transaction file is looked up by number and the date decoded
							// from the barcode. If none is found, the request fails with that date
							// in the message.
							string trsName = DB.FindTransaction(transNum, Training, 30, 0, transDate, true, DateTime.MinValue);
							if (trsName == null)
							{
								MsgError(Trl.T("This transaction was not found at date {0:d}", transDate), Int32.MaxValue);
								return false;
							}
							var trs = DB.DeserializeTransactionFromFile(trsName);
							// If the file cannot be deserialized, systransDate stays MinValue and
							// transDate keeps the barcode date.
							systransDate = trs?.BookkeepingDate ?? DateTime.MinValue;
							transDate = trs?.GetTransDate(this) ?? transDate;
						}
						else if(getP2PTransactions)
						{
							// For another till with P2P enabled, the barcode date counts as the
							// bookkeeping date. Without P2P, systransDate stays MinValue, so the
							// today check below fails unless previousDaysList is set.
							systransDate = transDate;
						}
					}
					else if (IsTransactionQRCode(info))
					{
						// The QR payload after the prefix has fixed-width fields: shop code (20),
						// till code (20), date and time (14, ddMMyyyyHHmmss) and transaction
						// number (5). The code fields are padded with leading zeros.
						barcode = info.Barcode.Substring(DB.SystemParameters.TransactionIDBarcodePrefix.Length);
						shopCode = barcode.Substring(0, 20).TrimStart('0');
						string tillCode = barcode.Substring(20, 20).TrimStart('0');
						var till = DB.SelectObject<DbTill>($@"SELECT t.* FROM tills t INNER JOIN shops s ON t.shop_id=s.id WHERE t.code = {SqlHelper.Quote(tillCode)} AND s.code= {SqlHelper.Quote(shopCode)}", false);
						// If no till matches both codes, tillId keeps the caller's value.
						if (till != null)
						{
							tillId = till.ID;
						}
						transDate = DateTime.ParseExact(barcode.Substring(40, 14), "ddMMyyyyHHmmss", CultureInfo.InvariantCulture);
						systransDate = transDate;
						transNum = Int32.Parse(barcode.Substring(54, 5).TrimStart('0'));
						result.IntValue = transNum;
					}
					else
					{
						MsgError(Trl.T("The barcode format does not correspond to a transaction barcode.", transDate), Int32.MaxValue);
						return false;
					}
					// Unless earlier days are allowed, a barcode whose bookkeeping date is not the
					// current bookkeeping date is refused.
					if (!previousDaysList)
					{
						if (systransDate.Date != this.BookkeepingDate.Date)
						{
							MsgError(Trl.T("You don't have the permission to resume this transaction:\nit was not made today"), Int32.MaxValue);
							return false;
						}
					}
					// A barcode that passes all checks is returned at once; the list is never
					// shown for it.
					return true;
				}
				else if (result.StringValue == "...")
				{
					// In list mode, any digits typed before "..." act as a number filter; an empty
					// buffer gives 0, which means no filter.
					useList = true;
					transNum = SafeConvert.ToInt32(result.KeypadBuffer);
				}
			} while (result.ObjectValue is CardInfo && !useList);
			bool skipDate = false;
			// A typed positive number is returned as is unless P2P is asked for. In that case the
			// list is forced, the date prompt is skipped, and transDate is set to the earliest day
			// searched, for example the bookkeeping date minus TransactionDays.
			if (result.IntValue > 0)
			{
				transNum = result.IntValue;
				if (!getP2PTransactions)
				{
					return true;
				}
				else
				{
					useList = true;
					skipDate = true;
					transDate = previousDaysList ? BookkeepingDate.AddDays(-DB.SystemParameters.TransactionDays) : BookkeepingDate;
				}
			}
			if (useList)
			{
				try
				{
					// The barcode reader stays disabled while the list or the date prompt is open.
					// The finally block turns it back on, whichever way this block exits.
					CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable, null);
					int operatorId = 0;
					// 0 means no operator filter; otherwise only the logged-in operator's
					// transactions are listed.
					if (filterOperator)
						operatorId = CurrentOperator.ID;
					if (!skipDate)
					{
						var promptDateParameters = new PromptDateParameters()
						{
							AskTime = false,
							Title = Trl.T("Bookkeeping date"),
							DateValue = this.BookkeepingDate
						};
						// With previous days allowed, the operator picks the date and cancelling
						// aborts; otherwise the current bookkeeping date is used.
						if (previousDaysList)
						{
							if (!((bool?)this.CoordinEvent(BLogicEvents.PromptDate, promptDateParameters)).GetValueOrDefault())
								return false;
							transDate = promptDateParameters.DateValue;
						}
						else
							transDate = this.BookkeepingDate;
					}
					TransactionListElement selectedTransaction = null;
					// PM can answer the request itself through the ref values. When it does, they
					// are returned without showing the list.
					if (this.PM.RequestTransNum(ref transNum, ref splitNum, ref transDate, ref tillId, filterOperator, hideDivideInto, evaluateItemPrinting, getStornoTransactions))
						return true;
					// The search window covers the current bookkeeping day, or goes back
					// TransactionDays days when earlier days are allowed.
					DateTime fromDate = previousDaysList ? this.BookkeepingDate.AddDays(-this.DB.SystemParameters.TransactionDays) : this.BookkeepingDate;
					DateTime toDate = this.BookkeepingDate;
					if (systransDate != DateTime.MinValue)
					{
						fromDate = systransDate;
						toDate = systransDate;
					}
					// P2P lookup applies only to other tills, so it is turned off for this till's
					// own transactions.
					if (tillId == this.DB.Till.ID)
						getP2PTransactions = false;
					// With a number, a range search filtered by that number is used. Without one,
					// all transactions of transDate are listed.
					List<TransactionListElement> trans = transNum > 0 ? this.DB.GetTransactionsList(fromDate, toDate, this.Training, operatorId, hideDivideInto, 0, transNum, getStornoTransactions, false, getP2PTransactions) : this.DB.GetTransactionsList(transDate, this.Training, operatorId, hideDivideInto, 0, 0, getStornoTransactions, true, getP2PTransactions);
					// The override template is stamped on every element; TransactionListPrint
					// later uses it, and 0 means the till's default template.
					trans.ForEach(t => t.PrintTemplateID = printTemplateId);
					if (filter != null)
						trans = trans.Where(filter).ToList();
					// With a known number, no result ends with an error quoting the searched span
					// (TransactionDays or 1 day). Exactly one exact match from this till is taken
					// without showing the list.
					if (transNum != 0)
					{
						if (trans.Count == 0)
						{
							this.MsgError(this.GetErrorMessageWhenGetTransactionNotFound(!this.MSP.Started, transNum, previousDaysList ? this.DB.SystemParameters.TransactionDays : 1), false);
							return false;
						}
						else if (trans.Count == 1 && trans[0].TransNum == transNum && trans[0].Till.ID == this.DB.Till.ID)
						{
							selectedTransaction = trans[0];
						}
					}
					if (selectedTransaction == null)
					{
						bool functionWasUsed;
						// In every other case, including several matches or a match from another
						// till, the operator chooses on screen.
						selectedTransaction = this.SelectTransactionFromScreen(trans, transDate, true, evaluateItemPrinting, out functionWasUsed, BLogic.HeaderListTypes.Transactions);
					}
					if (selectedTransaction != null)
					{
						// The chosen element supplies the full identity, including till and split,
						// which typed input never gives.
						transNum = selectedTransaction.TransNum;
						splitNum = selectedTransaction.SplitNum;
						transDate = selectedTransaction.TransDate;
						tillId = selectedTransaction.Till.ID;
						return true;
					}
					return false;
				}
				finally
				{
					CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable, null);
				}
			}
			else if (result.IntValue > 0)
			{
				transNum = result.IntValue;
				return true;
			}
			return false;
		}
		
		#region Server
		public bool RequestTransNumMultishop(string message, bool previousDaysList, out int transNum, out int splitNum, out DateTime transDate, out string shopCode, ref int tillID)
		{
			// The out values are reset, so an early return leaves zeros, MinValue and a null shop
			// code.
			transNum = 0;
			splitNum = 0;
			transDate = DateTime.MinValue;
			shopCode = null;
			var param = new KeypadParameters(message)
			{
				DefaultValue = DB.Counters.LastTransNum.ToString(),
				MaxLength = 13 + DB.SystemParameters.TransactionIDBarcodePrefix.Length
			};
			// Only barcodes close this keypad on their own; there is no card handling here.
			param.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));
			param.DoubleZeroString = "...";
			param.DoubleZeroAutomaticClose = true;
			KeypadResult result;
			if (!NumericKeypad(param, out result))
				return false;
			// As in RequestTransNum, a full-length keyed entry with no integer value is handled as
			// a barcode.
			if (result.IntValue == 0 && result.DecimalValue.ToString().Length == param.MaxLength)
			{
				var info = new BarcodeInfo();
				info.Barcode = result.DecimalValue.ToString();
				result.ObjectValue = info;
			}
			if (result.ObjectValue is BarcodeInfo)
			{
				var info = result.ObjectValue as BarcodeInfo;
				if (!DBM.Online)
				{
					MsgError(Trl.T("Unable to find the trasaction while being offline.\nPlease proceed manually", transDate), Int32.MaxValue);
				}
				else
				{
					if (IsTransactionBarcode(info))
					{
						// The layout is the same as the single-shop barcode: number (5), till
						// field (4), days since 1 January 2009 (4).
						string barcode = info.Barcode.Substring(DB.SystemParameters.TransactionIDBarcodePrefix.Length);

						transNum = SafeConvert.ToInt32(barcode.Substring(0, 5));
						int days = Convert.ToInt32(barcode.Substring(9, 4));
						var d = new DateTime(2009, 01, 01);
						transDate = d.AddDays(days);
						// This local holds only the 4-digit till field. The ref tillID is not
						// changed on this path.
						int tillId = SafeConvert.ToInt32(barcode.Substring(5, 4));

						var shopCodes = new List<string>();
						DataTable till2Ships = new DataTable();
						try
						{
							// Central tills are joined to their shop codes, so the till field can
							// be mapped to a shop.
							till2Ships = DB.CentralDbSelectDataTable("SELECT t.id till_id, s.code shop_code FROM tills t INNER JOIN shops s ON t.shop_id = s.id");
						}
						catch (Exception ex)
						{
							MsgError(Trl.T("Unable to retrieve information from the database"), Int32.MaxValue);
							QUAVORIX.Core.Debug.Trace.LogException(ex);
							return false;
						}
						// Every till whose ID modulo 10000 equals the field adds its shop code. If
						// the same code is added twice, the count is still not 1.
						foreach (DataRow row in till2Ships.Rows)
						{
							int id = SafeConvert.ToInt32(row["till_id"]);
							if (tillId == id % 10000)
							{
								shopCodes.Add(SafeConvert.ToString(row["shop_code"]));
							}
						}
						// Zero or several candidate shops mean the shop is ambiguous, and the
						// operator is told to proceed manually.
						if (shopCodes.Count != 1)
						{
							MsgWarning(Trl.T("Unable to determine the shop code for this transaction. Please proceed manually."), Int32.MaxValue);
							return false;
						}
						shopCode = shopCodes.First();
					}
					else if (IsTransactionQRCode(info))
					{
						// The QR layout is the same as in RequestTransNum. Here the till ID comes
						// from one scalar query on both codes.
						string barcode = info.Barcode.Substring(DB.SystemParameters.TransactionIDBarcodePrefix.Length);
						shopCode = barcode.Substring(0, 20).TrimStart('0');
						string tillCode = barcode.Substring(20, 20).TrimStart('0');
						tillID = SafeConvert.ToInt32(DB.ExecuteScalar($@"SELECT t.ID FROM tills t INNER JOIN shops s ON t.shop_id=s.id WHERE t.code = {SqlHelper.Quote(tillCode)} AND s.code= {SqlHelper.Quote(shopCode)}"));
						transDate = DateTime.ParseExact(barcode.Substring(40, 14), "ddMMyyyyHHmmss", CultureInfo.InvariantCulture);
						transNum = Int32.Parse(barcode.Substring(54, 5).TrimStart('0'));
					}
					else
					{
						MsgError(Trl.T("The barcode format does not correspond to a transaction barcode.", transDate), Int32.MaxValue);
						return false;
					}
					// As in the single-shop path, dates other than the current bookkeeping date
					// are refused unless previous days are allowed.
					if (!previousDaysList)
					{
						if (transDate.Date != this.BookkeepingDate.Date)
						{
							MsgError(Trl.T("You don't have the permission to resume this transaction:\nit was not made today"), Int32.MaxValue);
							return false;
						}
					}
				}
			}
			else
			{
				// A typed number, including 0, is taken as is. The date comes from the prompt only
				// when previous days are allowed; otherwise it is the current bookkeeping date.
				transNum = result.IntValue;

				PromptDateParameters promptDateParameters = new PromptDateParameters()
				{
					AskTime = false,
					Title = Trl.T("Bookkeeping date"),
					DateValue = this.BookkeepingDate
				};
				if (previousDaysList)
				{
					if (!((bool?)this.CoordinEvent(BLogicEvents.PromptDate, promptDateParameters)).GetValueOrDefault())
						return false;
				}
				transDate = promptDateParameters.DateValue;

				// Without this permission, the request is fixed to this till's own shop.
				if (!CheckPermission("AskShopCodeDeleteResumeMultishop", true))
				{
					shopCode = DB.Shop.Code;
				}
				else
				{

					param = new KeypadParameters(Trl.T("Enter shop code of\ntransaction."))
					{
						DefaultValue = this.DBM.ShopCode,
					};
					// When the stored type of shops.code reads as integer, a numeric keypad of 8
					// digits is used; otherwise an alphanumeric one of 20 characters.
					if (DB.ExecuteScalar("SELECT typeof(code) FROM shops").ToString().ToLower() == "integer")
					{
						param.MaxLength = 8;
						if (!NumericKeypad(param, out result))
							return false;
					}
					else
					{
						param.MaxLength = 20; // "shops" - "code"
						if (!AlphaKeypad(param, out result))
							return false;
					}
					shopCode = result.StringValue;
				}
			}
			// Every path ends here, so PM can correct or reject the number, date, shop code and
			// till ID.
			if (!this.PM.ValidateRequestedTransNumMultishop(ref transNum, ref transDate, ref shopCode, ref tillID))
				return false;
			return true;
		}
		#endregion

		#region Withdrawal / Deposit
		public bool RequestWithdrawalDepositNum(string message, DbWithdrawal.Types whatToGet, bool filterOperator, bool askDateConfirmation, int numSearchDays, out int withdrawalNum)
		{
			withdrawalNum = 0;
			// Five digits cover the withdrawal number; "..." again switches to the list.
			KeypadParameters param = new KeypadParameters(message)
			     {
			    	DefaultValue = DB.Counters.LastWithdrawalNum.ToString(),
			    	MaxLength = 5,
			    	DoubleZeroString = "...",
			    	DoubleZeroAutomaticClose = true,
				 };
			bool useList = false;
			KeypadResult result;
			if (!NumericKeypad(param, out result))
				return false;
			if (result.StringValue == "...")
				useList = true;
			if (useList)
			{
				PromptDateParameters promptDateParameters = new PromptDateParameters()
				                                            {
				                                            	AskTime = false,
				                                            	Title = Trl.T("Search from date"),
				                                            };
				// The earliest allowed date is counted from the system date, not from the
				// bookkeeping date.
				DateTime minDate = DateTime.Today.AddDays(-numSearchDays);
				List<DbWithdrawalTransaction> transactions;
				if (askDateConfirmation)
				{
					promptDateParameters.DateValue = this.BookkeepingDate;
					// The prompt repeats until the date is no earlier than minDate; cancelling
					// aborts the request.
					do
					{
						if (!((bool?)this.CoordinEvent(BLogicEvents.PromptDate, promptDateParameters)).GetValueOrDefault())
							return false;
						if (promptDateParameters.DateValue < minDate)
							MsgError(Trl.T("Please select a date after {0:d}", minDate), Int32.MaxValue);
					} while (promptDateParameters.DateValue < minDate);
					// The number of days spans from the chosen date through today, inclusive. For
					// example, today the 10th and a chosen 7th give 3 + 1 = 4 days.
					transactions = this.DB.FindWithdrawals(0, (int)Math.Round((DateTime.Today - promptDateParameters.DateValue).TotalDays + 1), DateTime.MinValue, true, DateTime.MinValue, true);
				}
				else
				{
					promptDateParameters.DateValue = minDate;
					transactions = this.DB.FindWithdrawals(0, 0, DateTime.Today, true, DateTime.MinValue, true);
				}
				string title;
				switch (whatToGet)
				{
					case DbWithdrawal.Types.DepositOnly:
						title = Trl.T("Please choose deposit transaction");
						break;
					case DbWithdrawal.Types.WithdrawalOnly:
						title = Trl.T("Please choose withdrawal transaction");
						break;
					default:
						title = Trl.T("Please choose deposit or withdrawal");
						break;
				}
				ChoiceListParameters choiceListParameters = new ChoiceListParameters(title, true, "RequestWithdrawalDepositNum")
				                                            {
				                                            	Header = new ChoiceListLine(null, false),
				                                            	ListFont = new Font("Arial", 11f, FontStyle.Regular)
				                                            };
				// The column widths 35, 12, 21 and 32 add up to 100 and match the cells added to
				// each line below.
				choiceListParameters.Header.AddCell(35, Trl.T("Date"), ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.None);
				choiceListParameters.Header.AddCell(12, Trl.T("Number"), ContentAlignment.MiddleRight, ChoiceListLineCellGrid.None);
				choiceListParameters.Header.AddCell(21, Trl.T("Amount"), ContentAlignment.MiddleRight, ChoiceListLineCellGrid.None);
				choiceListParameters.Header.AddCell(32, Trl.T("Operator"), ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.None);
				choiceListParameters.CellLines = new List<ChoiceListLine>();
				Dictionary<string, DbWithdrawalTransaction> sortable = new Dictionary<string, DbWithdrawalTransaction>();
				List<string> keys = new List<string>();
				foreach (DbWithdrawalTransaction transaction in transactions)
				{
					// WithdrawalDeposit takes both types; the other two values keep only the
					// matching type.
					if (whatToGet == DbWithdrawal.Types.WithdrawalDeposit ||
						whatToGet == DbWithdrawal.Types.DepositOnly && transaction.WithdrawalType == DbWithdrawalTransaction.Types.Deposit ||
						whatToGet == DbWithdrawal.Types.WithdrawalOnly && transaction.WithdrawalType == DbWithdrawalTransaction.Types.Withdrawal)
					{
						if (!filterOperator || transaction.OperatorID == this.CurrentOperator.ID)
						{
							// Reversed (storno) entries are never offered.
							if (transaction.StornoDetails == null)
							{
								// The key is the timestamp followed by the number padded to five
								// digits, so a plain string sort gives chronological order, then
								// number order. For example, "…00007" sorts before "…00012". Keys
								// must be unique, because Dictionary.Add throws on a repeat.
								keys.Add(string.Format("{0}{1:d5}", transaction.WithdrawalDate.ToString("yyyyMMddHHmmss"), transaction.WithdrawalNum));
								sortable.Add(keys[keys.Count - 1], transaction);
							}
						}
					}
				}
				keys.Sort();
				foreach (string key in keys)
				{
					DbWithdrawalTransaction transaction = sortable[key];
					ChoiceListLine line = new ChoiceListLine(transaction, true);
					choiceListParameters.CellLines.Add(line);
					line.AddCell(35, transaction.WithdrawalDate.ToString("G"), ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.None);
					line.AddCell(12, transaction.WithdrawalNum.ToString(), ContentAlignment.MiddleRight, ChoiceListLineCellGrid.None);
					// The amount is formatted with NumDecimals places; with 2, 12.5 shows as
					// "12.50".
					line.AddCell(21, transaction.Amount.ToString(string.Format("f{0}", this.DB.SystemParameters.NumDecimals)), ContentAlignment.MiddleRight, ChoiceListLineCellGrid.None);
					DbOperator o = this.DB.GetOperatorByID(transaction.OperatorID);
					line.AddCell(32, o == null ? "" : o.Description, ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.None);
				}
				// The chosen line's tag is the withdrawal object itself, so a cast yields it;
				// cancelling gives null.
				DbWithdrawalTransaction tran = this.ChoiceList(choiceListParameters) as DbWithdrawalTransaction;
				if (tran != null)
				{
					withdrawalNum = tran.WithdrawalNum;
					return true;
				}
				return false;
			}
			else if (result.IntValue > 0)
			{
				// A typed positive number is returned without checking that it exists; 0 returns
				// false.
				withdrawalNum = result.IntValue;
				return true;
			}
			return false;
		}
		#endregion

		#region Barcode processing
		public string SelectTransactionWithSameTransNumFromScreen(StringCollection transactionNames)
		{
			// The named transaction files are turned into list elements. The operator only chooses
			// when there is more than one.
			List<TransactionListElement> trans = DB.BuildTransactionsList(transactionNames, true);
			if (trans.Count > 1)
			{
				var selectedTransaction = SelectTransactionFromScreen(trans, BookkeepingDate, true, true);
				if (selectedTransaction != null)
				{
					QUAVORIX.Core.Debug.Trace.Trc("The selected transaction have:\nTransNum  : {0}\nTransDate : {1}\nOperator  : {2}\nTable  : {3}\nCustomer  : {4}\nAmount    : {5}",
						selectedTransaction.TransNum, selectedTransaction.TransDate, selectedTransaction.Table == null ? "" : selectedTransaction.Table.Code,
						selectedTransaction.OperatorText, selectedTransaction.CustomerText, selectedTransaction.Amount);
					return selectedTransaction.TransXmlFileName;
				}
				return null;
			}
			else if (trans.Count == 1)
			{
				// A single match is returned without asking; no names give null.
				return trans[0].TransXmlFileName;
			}
			else
			{
				return null;
			}
		}
		#endregion

		#region List
		public void TransactionListPrint(object transElem, ref bool itemPrinted)
		{
			// itemPrinted is reset first, so the caller sees false after a permission denial or a
			// missing transaction.
			itemPrinted = false;
			if (!CheckPermission("ReprintTransaction"))
				return;
			TransactionListElement elem = (TransactionListElement)transElem;
			Transaction transaction = null;
			// The file name takes precedence over an element that already holds the transaction in
			// memory.
			if (elem.TransXmlFileName != null)
				transaction = QUAVORIX.Serialization.XMLs.Serializator.DeserializeFile<Transaction>(elem.TransXmlFileName);
			else if (elem.Transaction != null)
				transaction = elem.Transaction;
			if (transaction != null)
				TransactionListPrint(transaction, ref itemPrinted, elem.PrintTemplateID);
		}

		private void TransactionListPrint(Transaction selectedTransaction, ref bool itemPrinted, int printTemplateID)
		{
			// The transaction is prepared before it is serialized to printer XML.
			selectedTransaction.AfterDeserialization(this, false);
			string xmlData = SerializeToPrinter(selectedTransaction, true);
			QUAVORIX.Core.Debug.Trace.Trc("XML for transaction printing\n" + xmlData);

			// A template ID of 0 means the till's default bill template.
			int billTemplateID = printTemplateID == 0 ? DB.Till.BillTemplateID : printTemplateID;

			string templateFile = DB.GetTemplateByIDOrFile(billTemplateID, "BillTemplate.xslt");
			// Nothing is shown or printed unless an XSLT template exists for the chosen file.
			if (MC.IsXsltTemplateDefined(templateFile))
			{
				string xsltData = TemplateHelper.ProcessPrint(templateFile, xmlData, false, false, true);
				// The bill is printed only when the preview returns exactly true. Any other
				// result, including null, leaves itemPrinted false.
				itemPrinted = (bool?)CoordinEvent(BLogicEvents.PreviewBill, new PrinterPreviewParameters(xsltData, true)) == true;
				if (itemPrinted)
					ReprintBill(selectedTransaction.TransNum, 0, billTemplateID, selectedTransaction.TillID, selectedTransaction.GetTransDate(this));
			}
		}

		private TransactionListElement SelectTransactionFromScreen(List<TransactionListElement> transactions, DateTime date, bool showPreviewButton, bool evaluateItemPrinting)
		{
			bool functionWasUsed;
			// Shows the list with the Transactions header and discards functionWasUsed.
			return this.SelectTransactionFromScreen(transactions, date, showPreviewButton, evaluateItemPrinting, out functionWasUsed, BLogic.HeaderListTypes.Transactions);
		}
		#endregion
	}
}
