/*
 * Drives one two-line text display, operator or customer, by turning point-of-sale events into two
 * strings and handing them to an external display callback. Each event method builds its lines
 * with the width-based alignment helpers and the translation wrapper, then calls Display, which
 * sends text to the callback only when it differs from the last lines shown. Push and Pop keep a
 * stack of earlier screens in two parallel collections so a previous screen can be restored. Most
 * transaction-related methods first check the item's owner transaction with
 * BL.IsCurrentTransaction and draw nothing when that check fails.
 */
using System;
using System.Collections.Specialized;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;


namespace QUAVORIX.FrontEnd.BusinessLogic
{
	// The PosDisplay is a abstract representation of the two-line alphanumeric
	// displays present near the operator and customer positions. Its sole purpose
	// is to give textual feedback to the POS users while operating the POS system.
	//
	// The following description is related to both types of this kind
	// of devices (operator and customer).
	//
	// The display has two display lines, and each of these is a couple of
	// characters. Traditionally, there are 2 line by 16 characters displays.
	//
	// The Display() method refreshes the entire surface of the display.
	// The Push() method saves the current strings in the head of an undo
	// characters buffer.
	// The Pop() method pops the message' strings buffer one time and sets the
	// display surface with the pop'ed strings.
	public class PosDisplay
	{
		// The external callback that will perform the real display.
		public DisplayCallback DisplayCallback;

		// The external callback that will perform a beep.
		public BeepCallback BeepCallback;

		// There's an instance of this class for every display panel

		protected readonly BLogic BL;

		/// <summary>
		/// Line width used by every alignment helper; padded and truncated strings are built to
		/// this many characters.
		/// </summary>
		protected const int CharsPerLine = 20;
		/// <summary>
		/// Together with savedLine2 this forms a stack of saved screens, with the newest at index
		/// 0; the two collections are always inserted into and removed from together, so equal
		/// indexes belong to the same screen.
		/// </summary>
		protected readonly StringCollection savedLine1;
		protected readonly StringCollection savedLine2;

		/// <summary>
		/// Chooses between operator and customer translation and, in Customer and TransactionTotal,
		/// lets the operator see card data that the customer display shows only when system
		/// parameters allow it.
		/// </summary>
		protected readonly bool isOperatorDisplay;
		/// <summary>
		/// Holds the text last passed to Display; it stays null until the first Display call, which
		/// is why the first Display("", "") still reaches the callback.
		/// </summary>
		protected string line1Buffer;
		protected string line2Buffer;
		//---------------------------------------------------------------------
		// Public members ...

		public PosDisplay(BLogic bl, bool operatorDisplay)
		{
			BL = bl;
			savedLine1 = new StringCollection();
			savedLine2 = new StringCollection();
			isOperatorDisplay = operatorDisplay;
		}

		/// <summary>
		/// Operator displays translate with Trl.T and customer displays with Trl.TC, so one call
		/// site serves both display types.
		/// </summary>
		protected string Trl_T(string message)
		{
			if (isOperatorDisplay)
			{
				return Trl.T(message);
			}
			return Trl.TC(message);
		}

		protected string Trl_T(string message, params object[] args)
		{
			if (isOperatorDisplay)
			{
				return Trl.T(message, args);
			}
			return Trl.TC(message, args);
		}

		// Align strings to display utilities
		public static string AlignLeftRight (string left, string right)
		{
			// The separating space is added only when there is right-hand text, so
			// AlignLeftRight(s, "") just pads or cuts s to the full width.
			if (right != "")
				right = " " + right;

			// When both parts do not fit, the left text is cut so the right text stays whole at
			// the end of the line.
			if ((left.Length + right.Length) > PosDisplay.CharsPerLine)
			{
				return left.Substring (0, PosDisplay.CharsPerLine - right.Length) + right;
			}

			// Example: "Quantity" and "3" gives " 3" (2 chars), so the left text is padded to 18
			// and the result is exactly 20 characters.
			return left.PadRight (PosDisplay.CharsPerLine - right.Length) + right;
		}

		protected static string AlignCenter (string msg)
		{
			if (msg.Length > PosDisplay.CharsPerLine)
				msg = msg.Substring (0, PosDisplay.CharsPerLine);
			// Pads only on the left by half the free space, rounded down; "Customer" (8 chars)
			// becomes 6 spaces plus the word, 14 characters with no right padding.
			return msg.PadLeft ((PosDisplay.CharsPerLine - msg.Length) / 2 + msg.Length);
		}

		protected static string AlignRight (string msg)
		{
			if (msg.Length > PosDisplay.CharsPerLine)
				msg = msg.Substring (0, PosDisplay.CharsPerLine);
			// Example: "12.50" becomes 15 spaces followed by "12.50".
			return msg.PadLeft (PosDisplay.CharsPerLine);
		}

		public void Display (string line1, string line2)
		{
			// Null lines are stored and compared as empty strings, so a null line and an empty one
			// count as the same screen.
			if (line1 == null)
				line1 = "";

			if (line2 == null)
				line2 = "";

			// Repeated identical screens are neither traced nor sent to the device; the buffers
			// are updated before the callback runs, so they already hold the new text while it is
			// shown.
			if (line1 != this.line1Buffer || line2 != this.line2Buffer)
			{
				this.line1Buffer = line1;
				this.line2Buffer = line2;

				Trace.Trc("Display '{0}'+'{1}'", line1, line2);
				if (this.DisplayCallback != null)
					this.DisplayCallback(line1, line2);
			}
		}

		public void DisplayCenter (string message)
		{
			// Only the text before the first newline and the text between the first and second
			// newline are used; anything after a second newline is dropped.
			string[] temp = message.Split(new char[] { '\n' });
			Display(PosDisplay.AlignCenter(temp[0]), PosDisplay.AlignCenter(temp.Length > 1 ? temp[1] : ""));
		}

		public void Push ()
		{
			// Before any Display call the buffers are null and null is pushed; Pop later shows it
			// as empty lines.
			savedLine1.Insert (0, line1Buffer);
			savedLine2.Insert (0, line2Buffer);
		}

		public void Pop ()
		{
			// This function is useful to manage a buffer in the undo of characters.
			if (savedLine1.Count > 0)
			{
				// The screen is shown before the entry is removed; if it equals the current text,
				// Display sends nothing to the callback, but the entry is still removed.
				Display(savedLine1[0], savedLine2[0]);
				savedLine1.RemoveAt(0);
				savedLine2.RemoveAt(0);
			}
		}

		public void Beep ()
		{
			if (BeepCallback != null)
				BeepCallback();
		}

		//---------------------------------------------------------------------
		// Display methods ..

		public void Clear()
		{
			this.Display("", "");
		}

		public virtual void Article (TransArticle article)
		{
            // Article lines are drawn by BL.MC.DisplayArticleLines, which gets this display as a
            // parameter.
            if (!BL.IsCurrentTransaction(article.OwnerTransaction))
                return;

			BL.MC.DisplayArticleLines(BL, this, article);

		}

		public virtual void VoidItem(TransItem item)
		{
			Display(Trl_T("Void"), item.GetDescription(BL));
		}


		public virtual void ArticleCausal (DbArticleCausal causal, bool canceled, bool onTransaction = false)
		{
			string firstRow;
			if (onTransaction)
			{
				if (causal.CausalType == DbArticleCausal.Types.articleOffer)
					firstRow = Trl_T("Offer transaction");
				else
					firstRow = Trl_T("Discard transaction");
			}
			else if (causal.CausalType == DbArticleCausal.Types.articleOffer)
				firstRow = Trl_T("Offer");
			else
				firstRow = Trl_T("Discard");

			string description;
			if (canceled)
			{
				description = Trl_T("canceled");
			}
			else
			{
				// The colon goes after the translated label and only when a description follows,
				// so a canceled offer shows the translated "Offer" and then "canceled" with no
				// colon.
				firstRow += ":";
				description = causal.Description;
			}

			this.Display(firstRow, description);
		}


		public virtual void Discount (TransDiscount discount)
		{
            if (!BL.IsCurrentTransaction(discount.OwnerTransaction))
                return;

			string amount = "";
			if (discount.GetIsDiscountValid(BL))
				amount = discount.TotalDiscount.ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
			string line2 = PosDisplay.AlignLeftRight (discount.GetQuantityDescription(BL), amount);

			Display(discount.GetDescription(BL), line2);
		}


		public virtual void Promotion (TransManualPromotion promotion)
		{
            if (!BL.IsCurrentTransaction(promotion.OwnerTransaction))
                return;

			Display(Trl_T("Promotion"), promotion.Data.Description);
		}


		public virtual void UnitOfMeasure (DbUOMUnit uom)
		{
			// A unit of measure with a null description changes nothing on the screen.
			if (uom.Description != null)
				Display(uom.Description, "");
		}


		public virtual void Menu (TransMenu menu)
		{
            if (!BL.IsCurrentTransaction(menu.OwnerTransaction))
                return;

			string price;
			if (menu.GetIsPriceValid(BL))
				price = PosDisplay.AlignLeftRight (menu.GetQuantityDescription(BL), menu.GetTotalPrice(BL).ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
			else
				price = "";

			Display(menu.GetDescription(BL), price);
		}

		public virtual void Payment (TransPayment payment)
		{
            if (!BL.IsCurrentTransaction(payment.OwnerTransaction))
                return;

			string amount = PosDisplay.AlignRight(payment.Amount.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
			Display(payment.GetDescription(BL), amount);
		}

		public virtual void PaymentAndToPay(TransPayment payment, decimal amountToPay)
		{
            if (payment != null && !BL.IsCurrentTransaction(payment.OwnerTransaction))
                return;

			string line1 = PosDisplay.AlignLeftRight(Trl_T("To pay"), amountToPay.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
			string line2 = "";
			if (payment != null)
				line2 = PosDisplay.AlignLeftRight(payment.GetDescription(BL), payment.Amount.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
			Display(line1, line2);
		}

		public virtual void PaymentRequestAmount(decimal transactionTotal, decimal amountToPay)
		{
			string line1 = PosDisplay.AlignLeftRight(Trl_T("Total"), transactionTotal.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
			string line2 = PosDisplay.AlignLeftRight(Trl_T("To pay"), amountToPay.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
			Display(line1, line2);
		}

		public virtual void TransactionCausal (TransTransCausal causal)
		{
            if (!BL.IsCurrentTransaction(causal.OwnerTransaction))
                return;

			Display(causal.GetDescription(BL), "");
		}

		public virtual void Customer (TransCustomer customer)
		{
            if (!BL.IsCurrentTransaction(customer.OwnerTransaction))
                return;

			// line3 holds the customer name for the top row, while line1 (card number) and line2
			// (balance) are joined on the bottom row.
			string line1 = "";
			string line2 = "";
			string line3 = "";
			switch (customer.CardType)
			{
				case DbCustomer.Types.Credit:
					// The operator display always shows card number and balance; the customer
					// display shows each only when its system parameter is set.
					if (isOperatorDisplay || BL.DB.SystemParameters.ShowCreditCardNum)
						line1 = customer.Data.CardNum;
					if (isOperatorDisplay || BL.DB.SystemParameters.ShowCreditBalance)
					{
						// Wildcard credit customers never show a credit balance, even on the
						// operator display.
						if (!customer.Data.IsWildcard)
							line2 = customer.Data.CreditBalance.ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
					}
					break;
				case DbCustomer.Types.Prepayment:
					if (isOperatorDisplay || BL.DB.SystemParameters.ShowPrepayCardNum)
						line1 = customer.Data.CardNum;
					if (isOperatorDisplay || BL.DB.SystemParameters.ShowPrepayBalance)
						line2 = customer.Data.PrepayBalance.ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
					break;
				// Card types other than credit and prepayment always show the card number and
				// never a balance.
				default:
					line1 = customer.Data.CardNum;
					break;
			}
			if (isOperatorDisplay || BL.DB.SystemParameters.ShowCustomerName)
				line3 = customer.Data.Description;

			Display(line3, PosDisplay.AlignLeftRight(line1, line2));
		}


		public virtual void NewCustomerType (TransCustomer customer)
		{
            if (!BL.IsCurrentTransaction(customer.OwnerTransaction))
                return;

			// Any card type other than credit or identification is reported as prepayment.
			if (customer.CardType == DbCustomer.Types.Credit)
				this.DisplayCenter(Trl_T("New card type\nis credit"));
			else if (customer.CardType == DbCustomer.Types.Identification)
				this.DisplayCenter(Trl_T("New card type\nis identification"));
			else
				this.DisplayCenter(Trl_T("New card type\nis prepayment"));
		}


		public virtual void ForceVAT (int vatIndex, string keyText)
		{
			// Index 0 means the VAT went back to the default, so no key text is shown.
			if (vatIndex == 0)
			{
				this.DisplayCenter(Trl_T("VAT reset\nto default"));
			}
			else
			{
				if (keyText != null)
				{
					// Newlines are flattened because the template already uses one to split the
					// two lines, and a newline inside the key text would make DisplayCenter drop
					// its tail; "10%\r\nVAT" becomes "10% VAT".
					keyText = keyText.Replace("\n", " ");
					keyText = keyText.Replace("\r", "");
				}
				else
					keyText = "";
				this.DisplayCenter(Trl_T("New VAT\n{0}", keyText));
			}
		}


		public virtual void ChangeVATWithRecalc(int vatID, string keyText)
		{
			if (vatID == 0)
			{
				this.DisplayCenter(Trl_T("VAT recalc. reset"));
			}
			else
			{
				if (keyText != null)
				{
					keyText = keyText.Replace("\n", " ");
					keyText = keyText.Replace("\r", "");
				}
				else
					keyText = "";
				this.DisplayCenter(Trl_T("VAT recalc.\n{0}", keyText));
			}
		}

		public virtual void TillClosed (DbTill till)
		{
			// A null till is ignored; TillOpened has no such check and reads the till's fields
			// directly.
			if (till != null)
				this.Display(till.DisplayCustInit1, till.DisplayCustInit2);
		}


		public virtual void TillOpened (DbTill till)
		{
			// The operator display gets the till's user sale lines and the customer display gets
			// its customer sale lines.
			if (this.isOperatorDisplay)
				this.Display(till.DisplayUserSale1, till.DisplayUserSale2);
			else
				this.Display(till.DisplayCustSale1, till.DisplayCustSale2);
		}


		public virtual void TransactionTotal (DbTill till, Transaction transaction)
		{
			if (!BL.IsCurrentTransaction(transaction))
				return;

			// line1
			string balance = Trl_T("Total");
			// The "Total" label is replaced by the customer's new balance for credit and
			// prepayment cards, always on the operator display and on the customer display only
			// when the matching parameter is set.
			TransCustomer customer = transaction.Customer;
			if (customer != null)
			{
				if (this.isOperatorDisplay)
				{
					if (customer.CardType == DbCustomer.Types.Credit || customer.CardType == DbCustomer.Types.Prepayment)
						balance = customer.NewBalance.ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
				}
				else
				{
					if (customer.CardType == DbCustomer.Types.Credit && BL.DB.SystemParameters.ShowCreditBalance)
						balance = customer.NewBalance.ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
					else if (customer.CardType == DbCustomer.Types.Prepayment && BL.DB.SystemParameters.ShowPrepayBalance)
						balance = customer.NewBalance.ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
				}
			}

			// line2
			Display(till.DisplayCustSale1,
					PosDisplay.AlignLeftRight(balance, transaction.Total.ToString(Trl.CurrencyFormatString, Trl.LocalFormat)));
		}


		public virtual void Total (Transaction transaction)
		{
			if (!BL.IsCurrentTransaction(transaction))
				return;

			// The system currency is passed as a format argument to the translated "Total" label.
			string line1 = PosDisplay.AlignLeftRight(Trl_T("Total", BL.DB.SystemParameters.SystemCurrency), transaction.Total.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
			string line2 = PosDisplay.AlignLeftRight(Trl_T("To pay"), transaction.AmountToPay().ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
			Display(line1, line2);
		}


		public virtual void TotalAndChange (Transaction transaction, decimal cashChange, TransPayment[] currencyPayments)
		{
			if (!BL.IsCurrentTransaction(transaction))
				return;

			string line1 = PosDisplay.AlignLeftRight(Trl_T("Total"), transaction.Total.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
			string line2;
			// With no currency payments the cash change is shown; otherwise only the first
			// currency payment is used, formatted with its own currency's format string rather
			// than Trl.LocalFormat.
			if (currencyPayments.Length == 0)
			{
				line2 = PosDisplay.AlignLeftRight(Trl_T("Change"), cashChange.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
			}
			else
			{
				line2 = PosDisplay.AlignLeftRight(Trl_T("Change {0}", currencyPayments[0].CurrencyData.Code), currencyPayments[0].CurrencyChange.ToString(currencyPayments[0].CurrencyData.StringFormat));
			}
			Display(line1, line2);
		}


		public virtual void Quantity (decimal quantity)
		{
			// The quantity uses decimal.ToString() with no format, so it follows the current
			// culture and not Trl.LocalFormat.
			Display(PosDisplay.AlignLeftRight(Trl_T("Quantity"),quantity.ToString()), "");
		}


		public virtual void Guests (int guests)
		{
			Display(PosDisplay.AlignLeftRight(Trl_T("Guests"), guests.ToString()), "");
		}


		public virtual void Price (decimal price)
		{
			Display(Trl_T("Price"), PosDisplay.AlignRight(price.ToString(Trl.CurrencyFormatString, Trl.LocalFormat)));
		}


		public virtual void KeyBuffer (string keyBuffer)
		{
			// Keeps the top line and shows the key buffer right-aligned on the bottom line; before
			// any Display call the null top line becomes empty.
			Display(this.line1Buffer, PosDisplay.AlignRight(keyBuffer));
		}


		public virtual void NegativeArticle (Boolean active)
		{
			if (active)
				this.DisplayCenter(Trl_T("Next article\nwill be refunded"));
			else
				this.DisplayCenter(Trl_T("Next article refund\ndisabled"));
		}


		public virtual void PersistentNegativeArticle (Boolean active)
		{
			if (active)
				this.DisplayCenter(Trl_T("Next articles\nwill be refunded"));
			else
				this.DisplayCenter(Trl_T("Next articles refunds\ndisabled"));
		}


		public virtual void ClearScale()
		{
			this.DisplayCenter(Trl_T("Remove the weight\nfrom the scale!"));
			this.Beep();
		}


		public virtual void ScaleNotResponding()
		{
			this.DisplayCenter(Trl_T("The scale\nis not responding!"));
			this.Beep();
		}


		public virtual void RemoveCard()
		{
			this.DisplayCenter(Trl_T("Remove the card\nfrom the reader"));
			this.Beep();
		}


		public virtual void BeforeWriteCard (CardInfo info)
		{
			string balance;
			string line1 = Trl_T("Writing on card..");

			// line2
			if (info.NewBalance <= info.Balance)
				balance = PosDisplay.AlignLeftRight(Trl_T("Paid"), (info.Balance - info.NewBalance).ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
			else
				balance = PosDisplay.AlignLeftRight(Trl_T("Charged"), (info.NewBalance - info.Balance).ToString(Trl.CurrencyFormatString, Trl.LocalFormat));

			Display(line1, balance);
		}


		public virtual void AfterWriteCard (TransCustomer customer)
		{
            if (!BL.IsCurrentTransaction(customer.OwnerTransaction))
                return;

			string balance = "";
			if (customer.CardType != DbCustomer.Types.Identification)
				balance = PosDisplay.AlignLeftRight(Trl_T("New balance"), customer.NewBalance.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));

			Display(PosDisplay.AlignCenter(Trl_T("Remove the card")), balance);
		}


		public virtual void CardWriteError()
		{
			this.DisplayCenter(Trl_T("Error writing new\nbalance on the card!"));
			this.Beep();
		}


		public virtual void ReinsertCard()
		{
			this.DisplayCenter(Trl_T("Put the card on\nthe reader again!"));
			this.Beep();
		}


		public virtual void WrongCard()
		{
			this.DisplayCenter(Trl_T("Put the right card\non the reader again!"));
			this.Beep();
		}


		public virtual void Pricelevel (DbPricelevel newPricelevel)
		{
			Display(Trl_T("Pricelevel"), newPricelevel.Description);
		}


		public virtual void CustomerRemoved()
		{
			this.DisplayCenter(Trl_T("Customer\nremoved"));
		}


		public virtual void SubsidyRemoved()
		{
			this.DisplayCenter(Trl_T("Subsidy\nremoved"));
		}


		public virtual void ShowArticlePrice()
		{
			this.DisplayCenter(Trl_T("Article price\nwill be shown."));
		}


		public virtual void ShowArticleNotes()
		{
			this.DisplayCenter(Trl_T("Article notes\nwill be shown"));
		}

		public virtual void ShowArticleCustomAttributes()
		{
			this.DisplayCenter(Trl_T("Article custom attributes\nwill be shown."));
		}

		public virtual void AddManualTax(TransManualTax tax)
		{
            if (!BL.IsCurrentTransaction(tax.OwnerTransaction))
                return;

			string amount = tax.GetTotalPrice(BL).ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
			string line2 = PosDisplay.AlignLeftRight(tax.GetQuantityDescription(BL), amount);

			Display(tax.GetDescription(BL), line2);
		}

		public virtual void ArticlePrice(TransArticle article)
		{
            if (!BL.IsCurrentTransaction(article.OwnerTransaction))
                return;

			// The article and promotion discounts are added back to the total price; for example
			// total 8.00 with Discount -1.00 and no promotion gives 7.00 followed by "*".
			decimal customerDiscount = article.Discount + article.GetPromotionDiscount(BL);

			string amount = (article.GetTotalPrice(BL) + customerDiscount).ToString(Trl.CurrencyFormatString, Trl.LocalFormat);

			// if negative discount, display asterisk after amount
			if (customerDiscount < 0)
				amount = amount + "*";

			string line2 = PosDisplay.AlignLeftRight(Trl_T("Price"), amount);

			Display(article.ShortDescription, line2);
		}

		public virtual void ArticlePrice(TransMenu menu)
		{
            if (!BL.IsCurrentTransaction(menu.OwnerTransaction))
                return;

			string amount = menu.GetTotalPrice(BL).ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
			string line2 = PosDisplay.AlignLeftRight(Trl_T("Price"), amount);

			Display(menu.GetDescription(BL), line2);
		}

		public virtual void Withdrawal(DbWithdrawalTransaction withdrawalTransaction)
		{
			string description = withdrawalTransaction.WithdrawalType == DbWithdrawalTransaction.Types.withdrawal ? Trl_T("Withdrawal") : Trl_T("Deposit");
			Display(description, PosDisplay.AlignLeftRight(Trl_T("Amount"), withdrawalTransaction.Amount.ToString(Trl.CurrencyFormatString, Trl.LocalFormat)));
		}

		public virtual void CurrencyAmount(string systemCurrency, decimal localValue, string foreignCurrencyCode, string foreignCurrencyValue)
		{
			// The foreign value comes in already formatted and is placed as it is, while the local
			// value is formatted here.
			Display(PosDisplay.AlignLeftRight(systemCurrency, localValue.ToString(Trl.CurrencyFormatString, Trl.LocalFormat)),
				PosDisplay.AlignLeftRight(foreignCurrencyCode, foreignCurrencyValue));
		}


		public virtual void CustomerLanguage()
		{
			// The customer language index is used to look up the language name in the list of
			// available languages.
			Display (Trl_T ("Customer language"), Trl.GetAvailableLanguages()[Trl.GetCustomerLanguage ()]);
		}

		public virtual void OperatorLanguage()
		{
			Display(Trl_T("Operator language"), Trl.GetAvailableLanguages()[Trl.GetOperatorLanguage()]);
		}

        public virtual void FiscalVatCode(string vatCode)
        {
            this.Display(Trl_T("CF/PI"), vatCode);
        }

	}
}
