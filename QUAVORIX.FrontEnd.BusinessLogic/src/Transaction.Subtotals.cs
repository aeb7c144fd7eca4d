/*
 * Computes a transaction's subtotal by walking its item tree, settles foreign-currency change when
 * a receipt closes, lets the cashier pick a container or key in a tare, manages the keyed-in
 * buffers, checks discount usage restrictions and totals the change owed. CalculateTransSubTotal
 * sums one level of items by type and calls RecursiveCalculateTransSubTotal, which calls it back
 * for each item that has children. The two methods share, through ref parameters, a running limit
 * on how far a discount or promotion may lower the total, and flags for positive and negative
 * items. Discounts to apply after promotions are only collected into a list for the caller.
 * ClearStatusVariables empties the key and quantity buffers and consumes the price buffer through
 * GetPriceBuffer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using System.Drawing;


using QUAVORIX.Translation;
using QUAVORIX.Compression;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Serialization;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Server;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	/// <summary>
	/// Summary description for Transaction.
	/// </summary>
	public partial class Transaction : TransItem, ITransaction
	{
		#region Subtotal, total and reports

		/// <summary>
		/// Returns the sum of one level of sub-items. The not-printed and non-food totals grow as a
		/// side effect. subitemtotalLimit holds the negative of the amount a following discount or
		/// promotion may take off, and null means no limit. For example, articles of 10 and 5
		/// followed by a discount give a limit of -15, which is passed to
		/// CalculateTransDiscountSubTotal.
		/// </summary>
		private decimal CalculateTransSubTotal(BLogic bl, TransItem item, List<TransDiscount> discountToCalculateAtTheEnd, ref decimal? subitemtotalLimit, ref bool positiveItemsPresent, ref bool negativeItemsPresent)
		{
			decimal subtotal = 0;


			for (int i = 0; i < item.SubItemsCount; i++)
			{

				TransItem subItem = item[i];

				/*PLUGIN 
				BeforeCalculateTransTotalOnItem*/
				if (bl.PM.BeforeCalculateTransTotalOnItem(subItem, ref subtotal, ref notPrintedTotal, ref nonFoodAmount))
				{

					// A true return from the plugin hook skips all built-in handling and the
					// recursion for this sub-item. The hook can still change the subtotal and side
					// totals through its ref arguments.
					continue;

				}

				switch (subItem.ItemType)
				{
					case ItemTypes.TransCustomer:
						// A customer adds no price of its own. Discount values of every article
						// under it are cleared, and the recursion below recomputes them.
						foreach (var articleItem in
							subItem.GetTransactionItems<TransArticle>(true))
						{
							articleItem.ClearDiscountValues(false, false);
						}

						break;
					case ItemTypes.TransArticle:
						{
							var article = (TransArticle)subItem;

                            if (article.IsCoverArticle && !article.Data.DiscountsAllowed)
							{
								// A cover article that allows no discounts is skipped whole: it is
								// not summed and not recursed into.
								continue;
							}

							// Subsidy articles are added to transaction by Subsidy discount calculation only
							if (article.Entered != EnterMode.Subsidy && !article.Deleted && !article.Excluded)
							{
								// The subtotal takes the undiscounted total price, while the
								// non-food amount below takes the discounted price.
								subtotal += article.GetTotalPrice(bl);
								if (article.GetDoNotPrint(bl))
									notPrintedTotal += article.GetTotalPrice(bl);

								if (article.Data.NotFood)
									nonFoodAmount += article.GetTotalDiscountedPrice(bl);

								// The sign of quantity times unit price sets the flags, and zero
								// sets neither. For example, a quantity of -2 at a price of 3
								// gives -6 and marks a negative item.
								if ((article.GetSafeQuantity(bl) * article.GetUnitPrice(bl)) > 0)
								{
									positiveItemsPresent = true;
								}
								else if ((article.GetSafeQuantity(bl) * article.GetUnitPrice(bl)) < 0)
								{
									negativeItemsPresent = true;
								}
							}

						}
						break;
					case ItemTypes.TransDiscount:
						{

							TransDiscount discount = subItem as TransDiscount;
							// A discount that applies after promotions, or is a subsidy
							// settlement, adds nothing here. It is only queued for the caller, and
							// the break still recurses into its children.
							if (discount.Data.ApplyAfterPromotions
								|| TransSubsidy.IsMarkedAsAnySubsidySettlement(discount))
							{
								discountToCalculateAtTheEnd.Add(discount);

							}
							else
							{
								// The limit is reset only at top level. It is cleared when both
								// signs are present, because mixed items give no single bound.
								// Otherwise it is the negative of the subtotal so far, so a
								// subtotal of 20 gives -20.
								if (item.ItemType == ItemTypes.Transaction)
								{
									if (negativeItemsPresent && positiveItemsPresent)
									{
										subitemtotalLimit = null;
									}
									else
									{
										subitemtotalLimit = -subtotal;
									}
								}
								subtotal += CalculateTransDiscountSubTotal(bl, discount, subtotal, ref subitemtotalLimit);
							}
							break;
						}
					case ItemTypes.TransMenu:
						{

							TransMenu transMenu = (TransMenu)subItem;
							// The menu is recalculated before the deleted check, so deleted menus
							// are recalculated too. SetArticlesPrice must run before
							// GetTotalPrice.
							bl.SupplementsManager.RecalculateTransactionMenus(transMenu, false);
							if (transMenu.Deleted == false && !transMenu.Excluded)
							{
								transMenu.SetArticlesPrice(bl);
								subtotal += transMenu.GetTotalPrice(bl);
								if (transMenu.GetQuantity(bl) > 0)
								{
									positiveItemsPresent = true;
								}
								else if (transMenu.GetQuantity(bl) < 0)
								{
									negativeItemsPresent = true;
								}
							}
						}
						break;
					case ItemTypes.TransPromotion:
						{
                            var transPromo = (TransPromotion)subItem;
                            // The discount is reset, and the promotion's children are summed
                            // first, so the limit below includes them.
                            transPromo.Discount = 0;

							subtotal = RecursiveCalculateTransSubTotal(bl, item, discountToCalculateAtTheEnd, ref subitemtotalLimit, subtotal, subItem, ref positiveItemsPresent, ref negativeItemsPresent);

							var transaction = item as Transaction;
							if (transaction != null)
							{
								if (negativeItemsPresent && positiveItemsPresent)
								{
									subitemtotalLimit = null;
								}
								else
								{
									subitemtotalLimit = -subtotal;

									if (ServiceManager.ShouldRefreshCoverCharge(bl, transaction))
									{
										// When the cover charge is refreshed, the limit grows more
										// negative by that charge. For example, a subtotal of 50
										// and a cover charge of 5 give a limit of -55.
										subitemtotalLimit -= ServiceManager.CalculateCoverCharge(bl, transaction);
									}
								}
							}
							if (subitemtotalLimit != null)
							{
								// Clamps the promotion amount to the limit, and a limit of zero
								// forces the amount to 0. For example, a limit of -30 turns an
								// amount of -40 into -30, and the limit then drops to 0, so later
								// promotions can take nothing.
								if ((subitemtotalLimit < 0 && transPromo.Amount < subitemtotalLimit) ||
									(subitemtotalLimit > 0 && transPromo.Amount > subitemtotalLimit) ||
									subitemtotalLimit == 0)
								{
									transPromo.Amount = subitemtotalLimit.Value;
								}
							}
							if (subitemtotalLimit != null)
							{
								subitemtotalLimit -= transPromo.Amount;
							}


							subtotal += transPromo.Amount;
							// The children were already added above, so the shared recursion at
							// the end of the loop is skipped.
							continue;
						}
					default:
						continue;
				}

				subtotal = RecursiveCalculateTransSubTotal(bl, item, discountToCalculateAtTheEnd, ref subitemtotalLimit, subtotal, subItem, ref positiveItemsPresent, ref negativeItemsPresent);
			}
			return subtotal;
		}

		/// <summary>
		/// Recurses only into items with children, adding their subtotal to the one passed in. In a
		/// transaction that is not a storno, a sale item sets the limit to the negative of its own
		/// price, unless it is an addition article. A non-addition article then also subtracts the
		/// price of each article it holds. For example, an article of 8 with two supplements of 1
		/// each gives a limit of -10.
		/// </summary>
		private decimal RecursiveCalculateTransSubTotal(BLogic bl, TransItem item, List<TransDiscount> discountToCalculateAtTheEnd, ref decimal? subitemtotalLimit, decimal subtotal, TransItem subItem, ref bool positiveItemsPresent, ref bool negativeItemsPresent)
		{
			if (subItem.SubItemsCount > 0)
			{
				if (IsStornoTransaction == false)
				{
					ITransSaleItem art = subItem as ITransSaleItem;

					if (art != null)
					{
						TransArticle article = subItem as TransArticle;

						// add article price for complement
						if (article == null || !article.IsAddition)
							subitemtotalLimit = -art.GetTotalPrice(bl);

						// remove article price for supplement
						if (article != null && !article.IsAddition)
						{
							foreach (TransArticle articleItem in article.GetTransactionItems<TransArticle>(false))
							{
								subitemtotalLimit -= articleItem.GetTotalPrice(bl);
							}
						}
					}
					else
					{
						// A non-sale parent resets the limit only at top level, to the negative of
						// the running subtotal.
						if (item.ItemType == ItemTypes.Transaction)
						{
							subitemtotalLimit = -subtotal;
						}
					}
				}

				subtotal += CalculateTransSubTotal(bl, subItem, discountToCalculateAtTheEnd, ref subitemtotalLimit, ref positiveItemsPresent, ref negativeItemsPresent);
			}
			return subtotal;
		}

		#endregion

		#region Close receipt

		/// <summary>
		/// Walks the items backwards and stops at the first one positioned above BottomBottom. The
		/// first pass zeroes change on currency prepayments. The second pass settles each currency
		/// payment, recomputing AmountToPay each time, because earlier iterations change amounts.
		/// </summary>
		public void CalculateCurrencyChange(BLogic bl)
		{
			// Clear currency change amounts
			for (int idx = SubItemsCount - 1; idx >= 0; --idx)
			{
				TransItem item = this[idx];

				if (item.Positioning < TransItem.ItemPositioning.BottomBottom)
					break;

				if (item.ItemType == ItemTypes.TransPrepayment) // IMPORTANT: prepayment, not payment
				{
					TransPayment transPayment = (TransPayment)item;

					if (transPayment.IsCurrency)
						transPayment.CurrencyChange = 0;
				}
			}

			// Calculate new currency change amounts
			for (int idx = SubItemsCount - 1; idx >= 0; --idx)
			{
				TransItem item = this[idx];

				if (item.Positioning < TransItem.ItemPositioning.BottomBottom)
					break;

				if (item.ItemType == ItemTypes.TransPayment)
				{
					TransPayment transPayment = (TransPayment)item;

					if (transPayment.IsCurrency)
					{
						decimal change = -AmountToPay();

						if (change > 0)
						{
							if (transPayment.CurrencyData.ChangeGiven)
							{
								if (transPayment.CurrencyData.UseSecondDrawer)
									bl.OpenDrawer(true);
								else
									bl.OpenDrawer(false);

								KeypadResult keypadResult;
								KeypadParameters keypadParams = new KeypadParameters(
									Trl.T("Enter change amount\n{0}", transPayment.CurrencyData.Description), 12);

								keypadParams.ShowAmounts = true;
								keypadParams.Decimals = transPayment.CurrencyData.Decimals;

								// This is the part of the payment that covers the bill. It is
								// converted with ChangeRatio and rounded, and the result is taken
								// from the currency given. For example, an amount of 120 with
								// change of 20 gives 100. With a ratio of 2 that is 50, so a
								// currency given of 60 suggests 10 as change.
								decimal currencyChangeAmount =
									transPayment.Amount - change;
								decimal currencyChange =
									transPayment.CurrencyGiven - Util.Round(currencyChangeAmount / transPayment.CurrencyData.ChangeRatio, transPayment.CurrencyData.RoundFactor, transPayment.CurrencyData.RoundingMethod);

								// The culture is cloned, so setting the currency's decimal digits
								// does not alter the shared LocalFormat.
								var cult = (CultureInfo)Trl.LocalFormat.Clone();

								cult.NumberFormat.CurrencyDecimalDigits = transPayment.CurrencyData.Decimals;
								cult.NumberFormat.NumberDecimalDigits = transPayment.CurrencyData.Decimals;
								keypadParams.DefaultValue = currencyChange.ToString("N", cult);

								if (transPayment.IsPrepayment)
								{
									keypadParams.Amounts = new decimal[]
									{
                                        transPayment.CurrencyData.PrepayValue1,
                                        transPayment.CurrencyData.PrepayValue2,
                                        transPayment.CurrencyData.PrepayValue3,
                                        transPayment.CurrencyData.PrepayValue4,
									};
								}
								else
								{
									keypadParams.Amounts = new decimal[]
									{
                                        transPayment.CurrencyData.AmountValue1,
                                        transPayment.CurrencyData.AmountValue2,
                                        transPayment.CurrencyData.AmountValue3,
                                        transPayment.CurrencyData.AmountValue4,
									};
								}

								if (currencyChange > 0)
								{
									// Asks again while the entered value exceeds the suggested
									// change. A cancelled keypad counts as zero.
									do
									{
										if (!bl.NumericKeypad(keypadParams, out keypadResult))
										{
											keypadResult = new KeypadResult();
											keypadResult.DecimalValue = 0;
										}
									} while (keypadResult.DecimalValue > currencyChange);
								}
								else
								{
									keypadResult = new KeypadResult();
								}

								// An exact match gives the whole change in currency: the payment
								// drops by the change and nothing is left to give.
								if (keypadResult.DecimalValue == currencyChange)
								{
									transPayment.Amount -= change;
									change = 0;
								}
								else
								{
									// A partial amount is converted back with ChangeRatio and
									// BLogic rounding, then taken from both the payment and the
									// remaining change. For example, entering 5 with a ratio of 2
									// deducts 10, leaving 10 of 20.
									currencyChange = keypadResult.DecimalValue;
									decimal currencyChangeAmount2 = bl.Round(currencyChange * transPayment.CurrencyData.ChangeRatio);
									transPayment.Amount -= currencyChangeAmount2;
									change -= currencyChangeAmount2;
								}

								transPayment.CurrencyChange = currencyChange;
							}

							if (change > 0)
							{
								// Any change still owed is added as a negative payment. It uses
								// the configured cashback payment if its ID is nonzero, and the
								// same payment type otherwise.
								if (bl.DB.SystemParameters.CashbackPaymentID != 0)
								{
									this.AddPayment(bl, bl.DB.SystemParameters.CashbackPaymentID, -change);
								}
								else
								{
									this.AddPayment(bl, transPayment.Data.ID, -change);
								}
							}

							bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);
						}
					}
				}
			}
		}
		#endregion

		#region delegate functionality

		/// <summary>
		/// Delegates to BLogic and reduces its result to IsSuccessful.
		/// </summary>
		[Obsolete("I moved this on BLogic")]
		public bool CheckUnitPriceInitialization(BLogic bl, TransArticle transArticle, decimal manualPrice, bool interactive, bool canSetMissingPrices)
        {

			return bl.CheckUnitPriceInitialization(transArticle, manualPrice, interactive, canSetMissingPrices).IsSuccessful;




		}

		[Obsolete("I moved this on BLogic")]
		public bool CheckUnitPriceInitialization(BLogic bl, TransMenu transMenu, decimal manualPrice, bool interactive, bool canSetMissingPrices)
		{

			// Returns BLogic's boolean result unchanged.
			return bl.CheckUnitPriceInitialization(transMenu, manualPrice, interactive, canSetMissingPrices);
		}

		/// <summary>
		/// Shows only the containers flagged as containers, with their tare in the unit chosen by
		/// tare_uom: 1 is the article's measure unit, 2 is kilograms (tare / 1000) and 3 is tons
		/// (tare / 1000000). A chosen container sets the tare from its data. If none is chosen, a
		/// keypad asks for the tare and converts it back, so 1.25 under unit 2 becomes 1250.
		/// Cancelling sets cancelAction, and the method returns null.
		/// </summary>
		private DbArticle SelectContainer(BLogic bl, DbArticle article, List<DbArticle> containers, ref decimal tare, out bool cancelAction)
		{
			DbMeasureUnit mu = bl.DB.GetMeasureUnitByID(article.MeasureUnitID);
			cancelAction = false;

			ChoiceListParameters cap = new ChoiceListParameters(Trl.T("Select container"), true, "SelectContainerAssociatedArticle");
			cap.CellLines = new List<ChoiceListLine>();
			cap.ListFont = new Font("Arial", 11, FontStyle.Regular);
			cap.CloseOnClick = false;
			cap.Printable = false;
			string measureUnit = Trl.T("Tare");

			ChoiceListLine cllTitle = new ChoiceListLine(null, false);


			int tareUOM;
			if (bl.DB.SystemParameters["tare_uom"] != null)
			{
				tareUOM = Convert.ToInt32(bl.DB.SystemParameters["tare_uom"]);
			}
			else
			{
				// legacy configuration, default
				tareUOM = 1;
			}


			switch (tareUOM)
			{
				case 1:
					measureUnit += " (" + mu.InputDescription + ")";
					break;
				case 2:
					measureUnit += " " + Trl.T("(kg)");
					break;
				case 3:
					measureUnit += " " + Trl.T("(t)");
					break;
			}


			cllTitle.AddCell(80, Trl.T("Container"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Medium);
			cllTitle.AddCell(20, measureUnit, ContentAlignment.TopCenter, ChoiceListLineCellGrid.Medium);
			cap.CellLines.Add(cllTitle);

			foreach (DbArticle cnt in containers)
			{
				if (cnt.IsContainer)
				{
					switch (tareUOM)
					{
						case 1:
							measureUnit = cnt.Tare.ToString("n3");
							break;
						case 2:
							measureUnit = (cnt.Tare / 1000).ToString(Trl.LocalFormat);
							break;
						case 3:
							measureUnit = (cnt.Tare / 1000000).ToString(Trl.LocalFormat);
							break;
					}

					ChoiceListLine cll = new ChoiceListLine(cnt, true);
					cll.AddCell(80, "\n" + cnt.Description + "\n ", ContentAlignment.TopCenter, ChoiceListLineCellGrid.Font);
					cll.AddCell(20, "\n" + measureUnit + "\n ", ContentAlignment.TopCenter, ChoiceListLineCellGrid.Font);
					cap.CellLines.Add(cll);
				}
			}

			DbArticle retArticle = bl.ChoiceList(cap) as DbArticle;
			if (retArticle == null)
			{
				KeypadResult res;
				KeypadParameters keyparams = new KeypadParameters(Trl.T("Specify tare in grams"));

				keyparams.MaxLength = 7;
				keyparams.ShowAmounts = true;

				switch (tareUOM)
				{
					case 1:
						keyparams.Decimals = 0;
						keyparams.DefaultValue = tare.ToString("0");
						break;
					case 2:
						keyparams.Decimals = 2;
						keyparams.Message = Trl.T("Specify tare in kilograms");
						keyparams.DefaultValue = (tare / 1000).ToString(Trl.LocalFormat);
						break;
					case 3:
						keyparams.Decimals = 2;
						keyparams.Message = Trl.T("Specify tare in tons");
						keyparams.DefaultValue = (tare / 1000000).ToString(Trl.LocalFormat);
						break;
				}



				if (bl.NumericKeypad(keyparams, out res))
				{
					switch (tareUOM)
					{
						case 1:
							tare = Convert.ToInt32(res.DecimalValue);
							break;
						case 2:
							tare = Convert.ToInt32(res.DecimalValue * 1000);
							break;
						case 3:
							tare = Convert.ToInt32(res.DecimalValue * 1000000);
							break;
					}
				}
				else
				{
					cancelAction = true;
				}
			}
			else
			{
				tare = retArticle.Tare;
			}
			return retArticle;
		}


	


		#endregion

		#region Article status variables

		public bool AreDataBuffered
		{
			get
			{
				// Uses -1 as the empty marker for the quantity and price buffers, and "" for the
				// key buffer.
				return this.NegativeQuantity ||
					this.KeyBuffer != "" ||
					_quantityBuffer != -1 ||
					this.PriceBuffer != -1;
			}
		}

		

	

		/// <summary>
		/// Returns 0 when the key buffer is empty or cannot be parsed in the local format. The
		/// buffer is emptied in every case.
		/// </summary>
		public decimal GetDecimalBuffer()
		{
			decimal ret = 0;
			if (this.KeyBuffer != "")
			{
				try
				{
					ret = Decimal.Parse(this.KeyBuffer, Trl.LocalFormat);
				}
				catch { }
			}
			KeyBuffer = "";
			return ret;
		}

        /// <summary>
        /// Consumes a pending price and resets it to -1. A value of decimal.MaxValue also counts as
        /// no price, but is left in place.
        /// </summary>
        public bool GetPriceBuffer(out decimal price)
        {
            if (this.PriceBuffer != -1 && this.PriceBuffer != decimal.MaxValue)
            {
                price = PriceBuffer;
                this.PriceBuffer = -1;
                return true;
            }
            else
            {
                price = 0;
                return false;
            }
        }

	

		/// <summary>
		/// NegativeQuantity survives only when the persistent flag is kept and set. The price
		/// buffer is cleared by consuming it.
		/// </summary>
		internal void ClearStatusVariables(bool clearPersistentVariables = true)
		{
			_quantityBuffer = -1;

			if (clearPersistentVariables)
			{
				this.PersistentNegativeQuantity = false;
			}

			if (PersistentNegativeQuantity == false)
			{
				this.NegativeQuantity = false;
			}

			this.KeyBuffer = "";

			this.MacroQuantity = 1;
			decimal tmp;
			this.GetPriceBuffer(out tmp);
		}
		#endregion

		#region Discounts

		/// <summary>
		/// Checks the new discount's restriction against the discounts already present and returns
		/// false with a message on the first conflict. None is blocked by any existing "No"
		/// discount, or by a OncePerGroupA discount with the same GroupAID. Exclusive is blocked
		/// only by the same discount ID, OncePerGroupA by any discount in the same group, and No by
		/// any discount at all. Other restriction values pass.
		/// </summary>
		internal bool CheckUsageRestrictions(BLogic bl, DbDiscount data, System.Collections.ArrayList otherDiscounts)
		{
			switch (data.UsageRestriction)
			{
				case DbDiscount.UsageRestrictions.None:
					foreach (TransDiscount d in otherDiscounts)
					{
						switch (d.Data.UsageRestriction)
						{
							case DbDiscount.UsageRestrictions.No:
								bl.MsgError(Trl.T("This discount cannot be added because\nthe discount {0} is already present", d.Data.Description), int.MaxValue);
								return false;
							case DbDiscount.UsageRestrictions.OncePerGroupA:
								if (data.GroupAID == d.Data.GroupAID)
								{
									bl.MsgError(Trl.T("This discount cannot be added because\nthe discount {0} is already present", d.Data.Description), int.MaxValue);
									return false;
								}
								break;
						}
					}
					break;
				case DbDiscount.UsageRestrictions.Exclusive:
					foreach (object d in otherDiscounts)
					{
						if (((TransDiscount)d).Data.ID == data.ID)
						{
							bl.MsgError(Trl.T("This discount can be used only once"), int.MaxValue);
							return false;
						}
					}
					break;
				case DbDiscount.UsageRestrictions.OncePerGroupA:
					foreach (object d in otherDiscounts)
					{
						if (((TransDiscount)d).Data.GroupAID == data.GroupAID)
						{
							bl.MsgError(Trl.T("This discount cannot be used if discounts of the same type are already present"), int.MaxValue);
							return false;
						}
					}
					break;
				case DbDiscount.UsageRestrictions.No:
					if (otherDiscounts.Count > 0)
					{
						bl.MsgError(Trl.T("This discount cannot be used if other discounts are already present"), int.MaxValue);
						return false;
					}
					break;
			}
			return true;
		}
		#endregion

		#region transaction statistics
		/// <summary>
		/// Considers only cash payments whose change has not been given. Currency payments with
		/// positive CurrencyChange are returned as a list.
		/// </summary>
		public void GetChanges(BLogic bl, out decimal cashChange, out decimal cashToReceive, out TransPayment[] currencyChanges)
		{
			// Calculate the currency changes and the cash change

			var currencyList = new List<TransPayment>();

			cashChange = 0;
			cashToReceive = 0;

			foreach (TransPayment payment in this.GetPayments(bl))
			{
				if (payment.IsCash && !payment.ChangeAlredayGiven)
				{
					if (payment.IsCurrency)
					{
						if (payment.CurrencyChange > 0)
						{
							currencyList.Add(payment);
						}
					}
					else
					{
						// A negative cash payment is a payout. Its amount minus its cash change
						// counts as change, and its negated cash change counts as cash to receive.
						// For example, an amount of -20 with a cash change of 5 adds 15 and -5.
						if (payment.Amount < 0)
						{
							cashChange += -payment.Amount - payment.CashChange;
							cashToReceive += -payment.CashChange;
						}
						else
						{
							cashChange += payment.CashChange;
						}
					}
				}
			}
			currencyChanges = currencyList.ToArray();
		}
		#endregion
	}
}
