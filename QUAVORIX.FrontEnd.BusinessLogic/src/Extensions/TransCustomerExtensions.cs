/*
 * Keeps a transaction customer's data current and works out how much of a payment the customer's
 * prepay account can cover. RefreshData reloads the customer by ID and keeps the old data when the
 * lookup returns null. GetPrepayPayableAmount first caps the non-voucher part by the cash and
 * bonus room above the low limit plus the prepayment amounts. It then adds the voucher part,
 * capped by the voucher balance, and caps the total by the usable balance.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.BusinessLogic.Extensions
{
    public static class TransCustomerExtensions
    {
        public static void RefreshData(this TransCustomer customer, LocalDB db)
        {
            DbCustomer newCustomerData = db.GetCustomerByID(customer.Data.ID);
            if (newCustomerData != null)
            {
                customer.Data = newCustomerData;
            }
        }

        public static decimal GetPrepayPayableAmount(this TransCustomer tc, BLogic bl, decimal payableAmount, decimal prepaidVoucherPayableAmount)
        {
            decimal remainingPayableAmount = payableAmount - prepaidVoucherPayableAmount;
            decimal prepaymentCash = tc.GetPrepaymentCash(bl);
            decimal prepaymentBonus = tc.GetPrepaymentBonus(bl);
            decimal prepaymentVoucher = tc.GetPrepaymentVoucher(bl);

            // With cash 50, bonus 10, low limit 0 and no prepayments, the available amount is 60.
            decimal availableAmount = tc.Data.PrepayBalanceCash + tc.Data.PrepayBalanceBonus - tc.Data.PrepayLimitLow + prepaymentCash + prepaymentBonus;
            if (remainingPayableAmount > availableAmount)
            {
                // An account already below its limit is capped at its raw balances plus
                // prepayments: balances 20 and limit 30 give -10 available, so a request of 100
                // becomes 20.
                if (availableAmount < 0)
                {
                    remainingPayableAmount = Math.Min(remainingPayableAmount, tc.Data.PrepayBalanceCash + tc.Data.PrepayBalanceBonus + prepaymentCash + prepaymentBonus);
                }
                else
                {
                    remainingPayableAmount = availableAmount;
                }
            }

            // prepay balance available for payment, not available prepay balance is consider unavailable for payment
            decimal customerPrepayBalance = tc.Data.PrepayBalance;
            decimal customerPrepayVoucher = tc.Data.PrepayBalanceVoucher;
            // A negative voucher balance is moved into the general balance: balance 100 and
            // voucher -20 become 120 and 0.
            if (customerPrepayVoucher < 0)
            {
                customerPrepayBalance -= customerPrepayVoucher;
                customerPrepayVoucher = 0;
            }

            prepaidVoucherPayableAmount = Math.Min(prepaidVoucherPayableAmount, customerPrepayVoucher + tc.GetPrepaymentVoucher(bl));
            // check if available prepay balance is less than prepay balance
            decimal availablePrepayBalance = customerPrepayBalance - tc.Data.PrepayLimitLow;
            if (availablePrepayBalance < 0)
            {
                availablePrepayBalance = 0;
            }

            // The result is floored at zero when the minimum comes out negative.
            payableAmount = Math.Max(0, Math.Min(remainingPayableAmount + prepaidVoucherPayableAmount, availablePrepayBalance + prepaymentCash + prepaymentVoucher + prepaymentBonus));
            // With a remainder of 60, a voucher part of 10, a usable balance of 50 and no
            // prepayments, the result is min(70, 50) = 50.
            return payableAmount;
        }
    }
}
