using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Utilities;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.FrontEnd.BusinessLogic {
  public partial class Transaction : TransItem, ITransaction {

    #region IItem members
    /// <inheritdoc />
    public IResult<bool> SetRoundingItem(BLogic bl, decimal roundingAmount, ref TransItem roundingItem, out bool isNewRoundingItem) {
      isNewRoundingItem = false;
      // A zero rounding amount counts as success and clears the caller's rounding item.
      bool result = roundingAmount == 0;
      if (roundingAmount == 0) {
        roundingItem = null;
      } else {
        // A nonzero rounding needs at least one of the difference article or the difference
        // discount to be configured.
        if (bl.DB.SystemParameters.PayDifferenceArticleId == 0 && bl.DB.SystemParameters.PayDifferenceDiscountId == 0) {
          return new ErrorResult<bool>(Trl.T("The difference article or discount for payment rounding is not assigned.\r\nUnable to use this payment whenever a round has to be made."), true);
        }
        if (roundingItem == null) {
          // An existing rounding item is reused, so repeated calls change its amount rather than
          // adding another one.
          roundingItem = GetPaymentRoundingItem(bl);
        }
        // The article takes precedence when both the difference article and the difference
        // discount are configured.
        if (bl.DB.SystemParameters.PayDifferenceArticleId > 0) {
          if (roundingItem == null) {
            IResult<TransArticle> createResult = InternalCreateTransArticle(bl, this, bl.DB.SystemParameters.PayDifferenceArticleId, roundingAmount, false, true);
            if (!createResult.IsSuccessful) {
              return createResult.CopyAs(false);
            }
            roundingItem = createResult.ResultObject;
            if (roundingItem != null) {
              // The enter mode and positioning set here are what GetPaymentRoundingItem uses to
              // find the item again.
              roundingItem.Entered = paymentRoundingItemEnterMode;
              roundingItem.Positioning = paymentRoundingItemPositioning;
              if (bl.DB.DefaultCountedMeasureUnit != null) {
                ((TransArticle)roundingItem).SetMeasureUnit(bl.DB.DefaultCountedMeasureUnit);
              }
              isNewRoundingItem = true;
            }
          } else {
            ((TransArticle)roundingItem).SetTotalPrice(roundingAmount);
          }
        }
        else if (bl.DB.SystemParameters.PayDifferenceDiscountId > 0) {
          if (roundingItem == null) {
            //create a transdiscount of the configured type
            DbDiscount discountData = bl.DB.GetDiscountByID(bl.DB.SystemParameters.PayDifferenceDiscountId);
            if (discountData != null) {
              // The loaded discount data is overwritten so that it always acts as a fixed,
              // relative, gross discount on the transaction amount, whatever its stored settings.
              discountData.AppliedOn = DbDiscount.ApplicationType.TransactionAmount;
              discountData.ApplyAfterPromotions = true;
              discountData.IsVariable = false;
              discountData.Type = DbDiscount.DiscountType.Relative;
              discountData.discountSubsidized = DbDiscount.SubsidizedType.Unsubsidized;
              discountData.UseGrossAmount = true;

              var createResult = TransDiscount.CreateTransDiscount(bl, this, discountData, new DbDiscountValue[0]);
              if (createResult.IsSuccessful) {
                // Negative discounts must be allowed, because rounding can go either way.
                createResult.ResultObject.AllowNegativeAmountDiscount = true;
                createResult.ResultObject.SetQuantity(bl, 1);

                roundingItem = createResult.ResultObject;
                roundingItem.Entered = paymentRoundingItemEnterMode;
                roundingItem.Positioning = paymentRoundingItemPositioning;
                isNewRoundingItem = true;
              }
            }
          }

          //change the transdiscount manual amount
          if (roundingItem != null) {
            TransDiscount transDiscount = (TransDiscount)roundingItem;
            // The manual discount has the opposite sign of the rounding amount, while the unit
            // discounts keep its sign.
            transDiscount.ManualDiscount = -roundingAmount;
            transDiscount.UnitDiscount = roundingAmount;
            transDiscount.ForcedUnitDiscount = roundingAmount;
          }
        }
        // Success depends on a rounding item existing, so a failed discount creation ends up as an
        // error result.
        result = (roundingItem != null);
      }
      return result ? new SuccessResult<bool>(true) : new ErrorResult<bool>(MessageTypes.Error);
    }

    /// <inheritdoc />
    public TransItem GetPaymentRoundingItem(BLogic bl) {
      TransItem roundingItem = null;
      if (bl.DB.SystemParameters.PayDifferenceArticleId > 0)
      {
        // The item must match the configured ID, the rounding enter mode and the positioning, so a
        // normal sale of the same article is not taken as the rounding item.
        foreach (TransArticle itrItem in GetItems(TransItem.ItemTypes.TransArticle, false))
        {
          if (itrItem.Data.ID == bl.DB.SystemParameters.PayDifferenceArticleId &&
              itrItem.Entered == paymentRoundingItemEnterMode &&
              itrItem.Positioning == paymentRoundingItemPositioning)
          {
            roundingItem = itrItem;
            break;
          }
        }
      }
      // The discount is searched only when no article matched.
      if (roundingItem == null && bl.DB.SystemParameters.PayDifferenceDiscountId > 0)
      {
        foreach (TransDiscount itrItem in GetItems(TransItem.ItemTypes.TransDiscount, false))
        {
          if (itrItem.Data.ID == bl.DB.SystemParameters.PayDifferenceDiscountId &&
              itrItem.Entered == paymentRoundingItemEnterMode &&
              itrItem.Positioning == paymentRoundingItemPositioning)
          {
            roundingItem = itrItem;
            break;
          }
        }
      }
      return roundingItem;
    }
    #endregion

    /// <summary>
    /// Check if there is at least one voucher payment with refund in cash not allowed that exceeds the amount to pay.
    /// </summary>
    /// <returns>true if there is at least one voucher payment with refund in cash not allowed that exceeds the amount to pay.</returns>
    public bool HasAnyVouchersWithNoRefundCashExceedTotal() {
      // The check uses the transaction total field.
      return GetTransactionItems<TransPayment>(true).Any((TransPayment tp) => tp.IsVouchersWithNoRefundCashExceedAmount(total));
    }

    /// <summary>
    /// Fuction that manages Voucher Payment
    /// </summary>
    /// <param name="bl"></param>
    /// <param name="payment"></param>
    /// <returns></returns>
    private bool ManageVoucherPayment(BLogic bl, TransPayment payment) {

      // If voucher is redeemed by using the Discount ID, then remove the amount from voucher obj and add the discount to Trans obj
      if (payment.VoucherData.DiscountID != 0) {
        // A voucher can add both its own discount and a revaluation discount, one after the other.
        AddVoucherDiscount(bl, payment, payment.VoucherData.DiscountID);
      }

      // If voucher is redeemed by using the Revaluation Discount ID, then adjust amount and add the discount to Trans obj
      var voucherRevalDiscount = payment.VoucherData.RevaluationDiscountID;
      if (voucherRevalDiscount != 0) {
        AddVoucherDiscount(bl, payment, voucherRevalDiscount);
      }

      //Check voucher
      if (!CheckVoucherDifference(bl, true)) return false;

      if (bl.PPM.UsePrepayCountrySpecialRules) {
        decimal preCollectedAmountTaxable = bl.PPM.CalculatePostCollectedVatItemsAmount(this);
        decimal preCollectedAmountTaxed = bl.PPM.CalculatePreCollectedVatItemsAmount(this);
        decimal postCollectedAmountTaxable = bl.PPM.CalculatePostCollectedVatPaymentAmount(this);
        decimal postCollectedAmountTaxed = bl.PPM.CalculatePreCollectedVatPaymentAmount(this);

        // The message is shown only when the taxable or taxed amounts differ and the payments
        // cover less than the taxable item amount; the payment is still accepted.
        if (((preCollectedAmountTaxable - postCollectedAmountTaxable != 0 || preCollectedAmountTaxed - postCollectedAmountTaxed != 0) && postCollectedAmountTaxable < preCollectedAmountTaxable))
        {
          bl.MsgInfo(
            Trl.T(
              "Some transaction articles cannot be paid using the Vouchers.\nFor these articles choose a different way of payment\nAmount not paid: {0}",
              preCollectedAmountTaxable - postCollectedAmountTaxable), int.MaxValue);
        }

        // Balances are recalculated after the voucher is handled.
        Customer?.CalculateBalances(bl, false);
      }

      return true;
    }

    /// <summary>
    /// Function to add voucher discount to Voucher Payment
    /// </summary>
    /// <param name="bl"></param>
    /// <param name="payment"></param>
    /// <param name="discountID"></param>
    private void AddVoucherDiscount(BLogic bl, TransPayment payment, int discountID) {
      TransDiscount voucherDiscount = CreateTransDiscount(bl, discountID);
      if (voucherDiscount != null) {
        voucherDiscount.Entered = EnterMode.VoucherDiscount;
        // The discount ID is linked to the payment only once, so calling this again does not add a
        // duplicate dependency.
        if (!payment.DependantItems.Contains(voucherDiscount.ID)) //verifica che non sia già dentro
          payment.DependantItems.Add(voucherDiscount.ID);
        AddItem(bl, voucherDiscount);
      }
    }

    /// <summary>
    /// Controllo se il pagamento richiede la sua totale copertura daller total. Nel caso non risulti allora mostro l'errore relativo.
    /// </summary>
    /// <param name="payment"></param>
    /// <param name="notPaid"></param>
    /// <returns></returns>
    public bool CheckOverTendering(BLogic bl, TransPayment payment, decimal notPaid, out string errorMessage) {
      errorMessage = null;
      if (payment != null && !payment.GetOvertenderingAllowed(bl)) {
        // Buy-voucher payments are never checked for over-tendering.
        if (payment.Data.Type == DbPayment.PaymentType.BuyVouchers) {
          return true;
        }

        if (payment.CurrencyData == null) {
          // Absolute values are compared so that refunds, with negative amounts, are checked the
          // same way.
          if (Math.Abs(payment.Amount) > Math.Abs(notPaid))
            errorMessage = Trl.T("The payment amount cannot be higher than the amount to pay");
        }
        else {
          // At least one rounding unit of the foreign currency is allowed. Example: notPaid 10,
          // ratio 0.5 and round factor 0.05 allow 20 to be given.
          decimal amountToGiveFor = Math.Max(payment.CurrencyData.RoundFactor, Util.Round(notPaid / payment.CurrencyData.ChangeRatio, payment.CurrencyData.RoundFactor, payment.CurrencyData.RoundingMethod));
          if (payment.CurrencyGiven > amountToGiveFor)
            errorMessage = Trl.T("The maximum amout which can be paid with this currency\nmust be equivalent to the amount to pay");
        }
      }
      return string.IsNullOrEmpty(errorMessage);
    }

    /// <summary>
    /// Adjust the default amount for the payment based on the amount not paid.
    /// </summary>
    /// <param name="bl"></param>
    /// <param name="payment"></param>
    /// <param name="defaultAmount"></param>
    /// <param name="notPaid"></param>
    /// <returns>false if a validation on the payment must be made and yet the amount is not valid, true otherwise.</returns>
    public bool AdjustDefaultPaymentAmount(BLogic bl, TransPayment payment, ref decimal defaultAmount, decimal notPaid, bool suggestOvertendering = false) {

      bool result = true;
      string errMsg;
      decimal? minNominalAmount;

      // The two values compared here are decimal.MaxValue and decimal.MinValue; those amounts skip
      // the validation.
      if (payment != null && defaultAmount != new Decimal(-1, -1, -1, false, 0) && defaultAmount != new Decimal(-1, -1, -1, true, 0) &&
        !payment.Data.IsValidAmount(defaultAmount, bl.DB.SystemParameters.SystemCurrency, payment.CurrencyData, out errMsg, out minNominalAmount)) {
        if (suggestOvertendering && minNominalAmount.HasValue) {
          //get the minumum no overtendering OR overtendering allowed only to give the change
          payment.Amount = minNominalAmount.Value;

          string errOverTendering;
          if (CheckOverTendering(bl, payment, notPaid, out errOverTendering)) {
            //ask the user to insert the minimum amount or to complete the current one
            if (bl.MsgQuestion(Trl.T("You cannot use this payment with amount {1:f2}:\r\nto comply with usage constraints on this payment, you should pay {0:f2}\r\n(change will be given if needed).\r\nDo you want to continue forcing this amount?", payment.Data.MinAmount, defaultAmount), int.MaxValue)) {
              //set the default amount with the minimum amout for this payment
              defaultAmount = minNominalAmount.Value;
            } else {
              result = false;
            }
          } else {
            //Not possible to print this message for using this payment.
            bl.MsgError(errOverTendering, int.MaxValue);
            result = false;
          }
        } else {
          bl.MsgError(errMsg, int.MaxValue);
          result = false;
        }
      }

      return result;
    }

    /// <summary>
    /// This function verifies and processes the result object from deviceInterface.
    /// Except a few devices HasPayment, all devices which implement the interface IDevicePayment.
    /// </summary>
    /// <param name="rc">result of calling the method <i>HasPayment</i> of the Payment device interface.</param>
    /// <returns><b>true</b> if this is a valid payment, <b>false</b> otherewise.</returns>
    /// <remarks>Use this method after calling HasPayment to check the result.<br/>
    /// The method deals with VOUCHER CERTIFICATE BARCODES (see remarks of <see cref="HasPayment"/>), converting them into
    /// payments when relevant, printing specific warnings, returning <b>false</b>
    /// in case the HasPayment does not require to be continued (those cases are: the user cancels the payment or
    /// a BarcodeInfo or a CardInfo has been read, so it must be processed).<br/>
    /// Examples of calling HasPayment and this method to check the payment result:
    /// <code>
    /// if (!isPaymentValid(HasPayment())) return null;
    /// </code>
    /// <code>
    /// Payment pay = deviceInterface.HasPayment() as Payment;
    /// if (!isPaymentValid(pay)) return null;
    /// </code>
    /// <code>
    /// bool result = deviceInterface.HasPayment() as bool;
    /// if (!isPaymentValid(result)) return false;
    /// </code>
    /// </remarks>
    public bool CheckPaymentResult(BLogic bl, object rc) {
      //If this is a boolean, it must be "true", since partial payments are managed inside the HasPayment.
      if (rc is bool && !Convert.ToBoolean(rc))
        return false;
      //else if a BarcodeInfo object is passed, it means that someone has read the barcode
      //so the transaction adds the barcode
      else if (rc is BarcodeInfo) {
        // A barcode or card read during payment is processed right here, and false stops the
        // payment flow.
        bl.ProcessBarcode((BarcodeInfo)rc);
        return false;
      }
      //else if a CardInfo object is passed, it means that someone read a card
      //so the transaction adds the customer
      else if (rc is CardInfo) {
        bl.AddCustomer((CardInfo)rc, null, true, true);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Remove all payments for this transaction.
    /// </summary>
    /// <param name="bl"></param>
    public void RemoveAllPayments(BLogic bl) {
      RemoveAllPayments(bl, false);
    }

    /// <summary>
    /// Remove all payments for this transaction.
    /// </summary>
    /// <param name="voidAuthorizedPayments">specifies if authorized payments must be voided.</param>
    /// <param name="bl"></param>
    public void RemoveAllPayments(BLogic bl, bool voidAuthorizedPayments) {
      // A null payment means every payment is removed.
      RemovePayment(bl, null, voidAuthorizedPayments);
    }

    /// <summary>
    /// Remove the payment for this transaction as specified
    /// </summary>
    /// <param name="bl"></param>
    /// <param name="paymentToRemove">the payment to remove.</param>
    /// <param name="voidAuthorizedPayments"><b>true</b> for delete credit card authorized payments of the this trans, <b>false</b> otherwise.</param>
    public void RemovePayment(BLogic bl, TransPayment paymentToRemove, bool voidAuthorizedPayments = true) {
      List<TransItem> toDelete = new List<TransItem>();
      foreach (TransItem ti in GetItems(typeof(TransItem), true)) {
        switch (ti.ItemType) {
          case TransItem.ItemTypes.TransPayment:
            if (paymentToRemove == null || paymentToRemove == ti) {
              var confirmedPayment = (TransPayment)ti;

              // Authorized payments that were not entered manually are voided right away through
              // the credit card manager and are not added to the delete list.
              if (voidAuthorizedPayments && confirmedPayment.CreditCardAuthorization != null && !confirmedPayment.CreditCardAuthorization.ManualAuthorization) {
                bl.CCM.DeleteCreditCardAuthorizedImmediate(this, confirmedPayment);
              }
              else if (confirmedPayment.CreditCardAuthorization == null || confirmedPayment.CreditCardAuthorization.ManualAuthorization)
                toDelete.Add(ti);
            }
            break;
          case TransItem.ItemTypes.TransArticle:
            TransArticle ta = (TransArticle)ti;
            // Payment difference articles and discounts are removed together with the payments.
            if (ta.Entered == EnterMode.PaymentDifference)
              toDelete.Add(ta);
            break;
          case TransItem.ItemTypes.TransDiscount:
            TransDiscount td = (TransDiscount)ti;
            if (td.Entered == EnterMode.PaymentDifference)
              toDelete.Add(td);
            break;
        }
      }
      // Difference items are deleted only if at least one payment is actually being deleted.
      if (toDelete.Any(item => item.ItemType == TransItem.ItemTypes.TransPayment)) {
        foreach (TransItem ti in toDelete)
          DeleteItem(bl, ti, true);
        DeletePaymentRoundItem(bl);
        // Removing vouchers changes the difference, so it is recomputed without asking the user.
        CheckVoucherDifference(bl, false);
      }
    }

    /// <summary>
    /// Esamina la data specificata per vederne l'appartenenza ai periodi passati come parametro
    /// </summary>
    /// <param name="periods">i periodi di validità da controllare</param>
    /// <returns>true se fa parte almeno di uno, false se non appartiene a nessuno dei periodi specificati</returns>
    public bool IsDayTimeValid(BLogic bl, DbDayTimeValidity[] periods) {
      return IsDayTimeValid(periods, GetTransDate(bl));
    }

    /// <summary>
    /// Esamina la data specificata per vederne l'appartenenza ai periodi passati come parametro
    /// </summary>
    /// <param name="periods">i periodi di validità da controllare</param>
    /// <param name="dayTime">la data di riferimento da controllare se appartiene ai periodi o meno</param>
    /// <returns>true se fa parte almeno di uno, false se non appartiene a nessuno dei periodi specificati</returns>
    public bool IsDayTimeValid(DbDayTimeValidity[] periods, DateTime dayTime) {
      // An empty period list always gives false.
      foreach (DbDayTimeValidity period in periods) {
        if (dayTime.IsDateTimeInPeriod(period.DayOfWeek, period.StartTime, period.EndTime))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Check the vouchers difference and manage bonus/voucher balancing if the customer has balance supported activated.
    /// If the voucher difference is managed then add a new item into the transaction using the difference article related.
    /// </summary>
    /// <param name="bl">used for messaging and for the prepayment rules execution.</param>
    /// <returns>true if all process successfully ends, false otherwise.</returns>
    public bool CheckVoucherDifference(BLogic bl, bool askDifference) {
      // A true result from the hook skips the whole check and counts as success.
      if (bl.PM.BeforeCheckVoucherDifference(this, ref askDifference))
        return true;

      decimal noRefundAmount = 0;
      decimal nonFoodAmount = 0;
      decimal refundedAmount = 0;
      decimal totalAmount = 0;
      decimal subsidyAmount = 0;
      TransCustomer customer = Customer;
      // When prepayment equalization applies, an unspent voucher amount goes to the customer's
      // bonus or voucher balance instead of only a difference article.
      bool bonusDifference = bl.PPM.EqualizePrepayment(customer);
      List<(int Position, TransItem TransItem)> deletedVoucherDifferences = new List<(int Position, TransItem TransItem)>();

      //Remove voucher difference items and calculate the amount of vouchers used in the transaction
      for (int itrItem = SubItemsCount - 1; itrItem >= 0; itrItem--) {
        // Iterating backwards keeps the remaining indexes valid while voucher difference items are
        // deleted inside the loop.
        TransItem item = this[itrItem];

        if (item.ItemType == TransItem.ItemTypes.TransPayment) {
          TransPayment payment = (TransPayment)item;
          // Only the last subsidy payment found while scanning backwards is kept; its amount is
          // not summed.
          if (payment.Entered == EnterMode.Subsidy)
            subsidyAmount = payment.Amount;
        }

        // Items are scanned from the end, so once a positioning below TopBottom is reached, no
        // further voucher difference items or voucher payments are expected; the loop stops there.
        if ((int)item.Positioning < (int)TransItem.ItemPositioning.BottomBottom)
          break; //enough

        else if (item.Entered == EnterMode.VoucherDifference) {
          // The index taken before deletion is kept so that an identical difference can be put
          // back at the same place by CheckRemovedVoucherDifference.
          deletedVoucherDifferences.Add((itrItem, item));
          DeleteItem(bl, item, true);
        } else if (item.ItemType == TransItem.ItemTypes.TransPayment) {
          TransPayment payment = (TransPayment)item;
          if (payment.IsVoucher) {
            // Outside Italy, vouchers that allow a refund are collected apart, so an excess on
            // them can be given back as cashback instead of a difference article.
            if (payment.VoucherData.RefundGiven && bl.DB.SystemParameters.Country != DbSystemParameters.CountryCodes.IT)
              refundedAmount += payment.Amount;
            else if (payment.VoucherData.PayNonFoodArticles)
              nonFoodAmount += payment.Amount;
            else
              noRefundAmount += payment.Amount;
            // Every voucher payment counts toward totalAmount, whatever its category; a zero
            // totalAmount later disables the difference handling.
            totalAmount += payment.Amount;
          }
        }
      }

      if (bonusDifference) { //Remove bonus difference items
        foreach (TransPrepayment item in customer.GetItems(typeof(TransPrepayment), false)) {
          if (item.Entered == EnterMode.VoucherDifference) {
            customer.RemoveItem(item);
            // Only the first voucher difference prepayment is removed.
            break; //only one item should exist
          }
        }
      }

      // The total is recalculated after the difference items are removed, so the computations
      // below work on a total without the old difference.
      CalculateTransTotal(bl);

      try {
        decimal voucherableAmount = 0;
        // The child amount is the part of the total still payable by food vouchers: a negative
        // total counts as 0, then non-food articles and no-refund voucher payments are taken off.
        // Example: Total 50, non-food 10, no-refund vouchers 30 gives 10.
        decimal childAmount = Math.Max(Total, 0) - GetNonFoodAmount(bl) - noRefundAmount;
        //Reduce the payment for the voucher non foods
        if (childAmount > 0 && nonFoodAmount > 0) {
          //The payment for the voucher non foods is less than the payment available for foods
          if (nonFoodAmount >= childAmount) {
            nonFoodAmount -= childAmount;
            childAmount = 0;
          }
          //The payment for the voucher non foods could not be used for foods
          else {
            childAmount -= nonFoodAmount;
            nonFoodAmount = 0;
          }
        }
        if (nonFoodAmount > 0)
          //Subtract the non food payment (not usable for foods) from the total non food
          voucherableAmount = this.nonFoodAmount - nonFoodAmount;

        // A negative toPay means the vouchers exceed what they may pay; the branches below handle
        // that excess.
        decimal toPay = childAmount + voucherableAmount;

        //If we are dealing with Prepay Country Specific Rules, subtract the VAT amount of non-voucherable articles
        //from the amount to pay as with the Prepay Country Specific Rules, FULL TENDERING is mandatory
        if (bl.PPM.UsePrepayCountrySpecialRules && totalAmount != 0)
          toPay -= bl.PPM.CalculateNonVoucherFoodAmount(this);

        // Cashback is used only if the refundable vouchers alone cover the excess. Example:
        // refunded 20 and toPay -15 gives a cashback payment of -15, after which toPay is 0.
        if (refundedAmount != 0 && toPay < 0 && refundedAmount + toPay > 0) {
          if (bl.DB.SystemParameters.CashbackPaymentID == 0) {
            bl.MsgError(Trl.T("The system cashback parameter is not defined.\nThis voucher can't be used in this transaction!"), int.MaxValue);
            return false;
          }
          // The cashback payment is marked as a voucher difference so the next run of this method
          // deletes and recomputes it.
          TransPayment cashbackPay = AddPayment(bl, bl.DB.SystemParameters.CashbackPaymentID, toPay);
          if (cashbackPay != null)
            cashbackPay.Entered = EnterMode.VoucherDifference;
          toPay = 0;
        }

        if (bonusDifference) {
          //always calculate on GrossBase to manage any VAT's
          decimal balancePayment = AmountToPay();

          // When the customer has no voucher balance prepay VAT id, the VAT difference between
          // post-collected items and payments is taken off the balance amount.
          if (customer.GetVoucherBalancePrepayVatId(bl.DB.Shop.VoucherBalancePrepayVatId) == 0) {
            //deduct VAT differences for articles not collected
            decimal postCollectedVatItemsAmount = bl.PPM.CalculatePostCollectedVatItemsAmount(this);
            decimal postCollectedVatPaymentAmount = bl.PPM.CalculatePostCollectedVatPaymentAmount(this);
            balancePayment -= postCollectedVatItemsAmount - postCollectedVatPaymentAmount;
          }

          if (balancePayment < 0) {
            bool makeTransaction = false;
            //Is there the criteria of deficiency? I.E. Crease vouchers balance
            foreach (TransPayment itrItem in GetItems(typeof(TransPayment), true).ToList<TransPayment>())
              if (itrItem.IsVoucher) { makeTransaction = true; break; }
            if (makeTransaction) {
              // The unspent amount is given as a positive value, because balancePayment is
              // negative here.
              ManageVoucherDifference(bl, customer, -balancePayment);

              //this also has to be done (if it doesn't exist to add it, or to modify it if it existing)
              if (bl.DB.SystemParameters.VoucherDifferenceArticleID == 0 ||
                  bl.DB.GetArticleCodeByID(bl.DB.SystemParameters.VoucherDifferenceArticleID) == null) {
                bl.MsgError(Trl.T("The system vocher difference article parameter is not defined or the related article is not valid.\nThis voucher can't be used in this transaction!"), int.MaxValue);
                // The bonus difference may already have been added to the customer above, even
                // though false is returned here.
                return false; //return in some way that the total has to be recalculated
              }

              string str;
              DbPrice[] priceList = new DbPrice[0];
              DbArticle voucherDifferenceArticle = bl.SelectArticleByCode(bl.DB.GetArticleCodeByID(bl.DB.SystemParameters.VoucherDifferenceArticleID), Pricelevel?.ID, true);
              var newVoucherDifferenceArticle = CreateTransArticle(bl, this, voucherDifferenceArticle, priceList, -balancePayment, null, false, out str);
              if (newVoucherDifferenceArticle == null) {
                if (!String.IsNullOrEmpty(str)) {
                  bl.MsgError(Trl.T("Error while creating voucher difference article: {0}", str), int.MaxValue);
                }
                return false;
              }

              newVoucherDifferenceArticle.Entered = EnterMode.VoucherDifference;
              newVoucherDifferenceArticle.Positioning = TransItem.ItemPositioning.BottomBottom;
              newVoucherDifferenceArticle.Data.CanApplyDiscountOrSupplement = QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour.No;
              if (bl.DB.DefaultCountedMeasureUnit != null)
                newVoucherDifferenceArticle.SetMeasureUnit(bl.DB.DefaultCountedMeasureUnit);
              if (bl.PPM.UsePrepayCountrySpecialRules && bl.DB.VoucherInvoiceVatId > 0)
                newVoucherDifferenceArticle.ForceVatID(bl.DB.VoucherInvoiceVatId);
              // A SecondaryPositioning of -1 together with BottomBottom keeps the difference
              // article at the end, where GetVoucherDifference looks for it.
              newVoucherDifferenceArticle.SecondaryPositioning = -1;
              AddItem(bl, newVoucherDifferenceArticle);
            }
          }
        } else if (totalAmount != 0 && toPay - subsidyAmount < 0) {
          // A removed difference with the same amount is put back in place of a new one, so an
          // unchanged difference is not asked about or created again.
          if (!CheckRemovedVoucherDifference(bl, deletedVoucherDifferences, toPay - subsidyAmount))
            if (!AddVoucherDifferenceArticle(bl, askDifference, toPay - subsidyAmount))
              return false;
        }

        return true;
      } finally {
        CalculateTransTotal(bl);
        bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);
      }
    }

    /// <summary>
    /// Check removed voucher difference and if the removed item has same amount re-add the voucher difference.
    /// </summary>
    /// <param name="bl"></param>
    /// <param name="deletedVoucherDifferences"></param>
    /// <param name="amount"></param>
    /// <returns>true if a removed voucher difference has been re-added, false otherwise.</returns>
    private bool CheckRemovedVoucherDifference(BLogic bl, List<(int Position, TransItem TransItem)> deletedVoucherDifferences, decimal amount) {
      foreach ((int Position, TransItem TransItem) item in deletedVoucherDifferences) {
        // Amounts are compared by absolute value, because the difference amount passed in is
        // negative.
        if (item.TransItem.CalculateItemTotal(bl) == Math.Abs(amount)) {
          // An index past the current end, for example after other items were deleted, is handled
          // by appending.
          if (item.Position < SubItemsCount) {
            InsertItem(bl, item.Position, item.TransItem);
          }
          else {
            AddItem(bl, item.TransItem);
          }
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Add the voucher difference article
    /// </summary>
    /// <param name="bl"></param>
    /// <param name="askDifference"></param>
    /// <param name="toPay"></param>
    /// <returns>true if the voucher difference article is correctly added into current transaction, false otherwise.</returns>
    private bool AddVoucherDifferenceArticle(BLogic bl, bool askDifference, decimal toPay) {
      if (askDifference) {
        // The unspent amount is shown as a positive value; if the user declines, nothing is added
        // and the caller gets false.
        if (!bl.MsgQuestion(Trl.T("The voucher amount {0:N} is not spent.\nDo you want to continue anyway?", -toPay), int.MaxValue)) {
          return false;
        }
      }
      if (bl.DB.SystemParameters.VoucherDifferenceArticleID == 0 ||
        bl.DB.GetArticleCodeByID(bl.DB.SystemParameters.VoucherDifferenceArticleID) == null) {
        bl.MsgError(Trl.T("The system voucher difference article parameter is not defined or the related article is not valid.\nThis voucher can't be used in this transaction!"), int.MaxValue);
        return false;
      }
      string str;
      DbPrice[] priceList = new DbPrice[0];
      DbArticle voucherDifferenceArticle = bl.SelectArticleByCode(bl.DB.GetArticleCodeByID(bl.DB.SystemParameters.VoucherDifferenceArticleID), Pricelevel?.ID, true);
      // The article price is the positive unspent voucher amount, so the article soaks up the
      // voucher excess.
      var newVoucherDifferenceArticle = CreateTransArticle(bl, this, voucherDifferenceArticle, priceList, -toPay, null, false, out str);

      if (newVoucherDifferenceArticle == null) {
        if (!String.IsNullOrEmpty(str)) {
          bl.MsgError(Trl.T("Error while creating voucher difference article: {0}", str), int.MaxValue);
        }
        return false;
      }

      newVoucherDifferenceArticle.Entered = EnterMode.VoucherDifference;
      newVoucherDifferenceArticle.Positioning = TransItem.ItemPositioning.BottomBottom;
      newVoucherDifferenceArticle.Data.CanApplyDiscountOrSupplement = QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour.No;
      if (bl.DB.DefaultCountedMeasureUnit != null)
        newVoucherDifferenceArticle.SetMeasureUnit(bl.DB.DefaultCountedMeasureUnit);
      if (bl.PPM.UsePrepayCountrySpecialRules && bl.DB.VoucherInvoiceVatId > 0)
        newVoucherDifferenceArticle.ForceVatID(bl.DB.VoucherInvoiceVatId);
      newVoucherDifferenceArticle.SecondaryPositioning = -1;
      AddItem(bl, newVoucherDifferenceArticle);
      return true;
    }

    /// <summary>
    /// Create new item for bonus/voucher difference if necessary and the balancing of the Customer is supported.
    /// </summary>
    /// <param name="bl"></param>
    /// <param name="customer"></param>
    /// <param name="differenceAmount"></param>
    /// <returns></returns>
    private bool ManageVoucherDifference(BLogic bl, TransCustomer customer, decimal differenceAmount) {
      bool bonusManaged = false;
      // The prepayment item is only made if the customer supports a bonus or voucher balance.
      if (customer.BonusBalanceSupported || customer.VoucherBalanceSupported) {
        TransPrepayment tprint = new TransPrepayment(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID, customer);
        tprint.Entered = EnterMode.VoucherDifference;
        if (bl.PPM.ForceVoucherBonusAmount(tprint, differenceAmount)) {
          // The "bonus_difference" custom field makes sure at most one bonus difference prepayment
          // is added per customer.
          if (!customer.GetTransactionItems<TransPrepayment>(true, null).Any((TransPrepayment tp) => tp.GetCustomField("bonus_difference") != null)) {
            tprint.SetCustomField("bonus_difference", true);
            customer.AddItem(bl, tprint);
            bonusManaged = true;
          }
        }
      }
      return bonusManaged;
    }

    /// <summary>
    /// Search for the voucher difference postion into the transaction.
    /// </summary>
    /// <returns>the transaction article of the voucher difference amount, null if there is no voucher difference article in this transaction.</returns>
    public TransArticle GetVoucherDifference(BLogic bl) {
      for (int itrItem = SubItemsCount - 1; itrItem >= 0; itrItem--) {
        TransItem item = this[itrItem];
        // Scanning backwards stops at the first item placed before BottomBottom.
        if ((int)item.Positioning < (int)TransItem.ItemPositioning.BottomBottom)
          break; //the voucher difference article should be here

        TransArticle transArticle = item as TransArticle;
        if (transArticle != null && transArticle.Entered == EnterMode.VoucherDifference
          && transArticle.Data.ID == bl.DB.SystemParameters.VoucherDifferenceArticleID)
          return transArticle;
      }
      return null;
    }

    /// <summary>
    /// Aggiunge il pagamento del resto della transazione
    /// </summary>
    /// <returns>false se il pagamento del resto non è configurato o non può essere aggiunto</returns>
    public bool AddCashBack(BLogic bl) {
      if (bl.DB.SystemParameters.CashbackPaymentID == 0)
        return false;

      // The cashback payment is created with the amount still to pay, then its sign is flipped.
      // Example: toPay -5 gives a cashback amount of 5.
      decimal toPay = AmountToPay();

      // Nothing to pay back still counts as success.
      if (toPay != 0) {
        TransPayment payment = AddPayment(bl, bl.DB.SystemParameters.CashbackPaymentID, toPay);
        if (payment == null)
          return false;

        payment.Amount = -toPay;
        payment.CashAmount = payment.Amount;
        payment.IsCashBack = true;
      }

      return true;
    }

    /// <summary>
    /// Aggiunge il menu specificato ed esegue tutte le sue componenti
    /// </summary>
    /// <param name="menuID">id del menu</param>
    public TransMenu AddMenu(BLogic bl, int menuID) {
      DbMenu menuData = bl.DB.GetMenuByID(menuID);
      if (menuData == null) {
        bl.MsgError(Trl.T("Menu with ID={0} not found!", menuID), int.MaxValue);
        return null;
      }

      return AddMenu(bl, menuData);
    }

    /// <summary>
    /// Aggiunge il menu specificato ed esegue tutte le sue componenti
    /// </summary>
    /// <param name="menuCode">codice del menu</param>
    public TransMenu AddMenu(BLogic bl, string menuCode, BarcodeInfo info) {
      DbMenu menuData = bl.DB.GetMenuByCode(menuCode);
      if (menuData == null) {
        bl.MsgError(Trl.T("Menu with code={0} not found!", menuCode), int.MaxValue);
        return null;
      }

      return AddMenu(bl, menuData, info);
    }

    /// <summary>
    /// Aggiunge il menu specificato ed esegue tutte le sue componenti
    /// </summary>
    /// <param name="menuData">dati del menu</param>
    public TransMenu AddMenu(BLogic bl, DbMenu menuData) {
      return AddMenu(bl, menuData, null, null, true);
    }

    /// <summary>
    /// Aggiunge il menu specificato ed esegue tutte le sue componenti
    /// </summary>
    /// <param name="menuData">dati del menu</param>
    public TransMenu AddMenu(BLogic bl, DbMenu menuData, bool interactive) {
      return AddMenu(bl, menuData, null, null, interactive);
    }

    private TransMenu AddMenu(BLogic bl, DbMenu menuData, BarcodeInfo barcodeInfo) {
      return AddMenu(bl, menuData, barcodeInfo, null, true);
    }

    /// <summary>
    /// Aggiunge il menu specificato ed esegue tutte le sue componenti
    /// </summary>
    /// <param name="menuData">dati del menu</param>
    public TransMenu AddMenu(BLogic bl, DbMenu menuData, DbMenuPrice menuPrice) {
      return AddMenu(bl, menuData, null, menuPrice, true);
    }
  } // class Transaction
}
