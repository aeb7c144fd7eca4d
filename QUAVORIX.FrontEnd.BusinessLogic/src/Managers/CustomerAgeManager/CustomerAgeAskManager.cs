/*
 * Decorates another ICustomerAgeManager. Its result is returned whenever it reports a valid age,
 * and an interactive check runs only when it does not. The interactive path disables the barcode
 * reader, shows the age limit and decides from the birth date or from a CheckCustomerAge event. A
 * finally block re-enables the reader on every exit. When the check fails and no transaction data
 * exists yet, the transaction is reinitialized.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.CustomerAgeManager
{
    using System;
    using QUAVORIX.Core.Debug;

    public class CustomerAgeAskManager : ICustomerAgeManager
    {
        private readonly ICustomerAgeManager _minimumAge;

        public CustomerAgeAskManager(ICustomerAgeManager minimumAge)
        {
            _minimumAge = minimumAge;
        }

        public AgeValidityResult Check(
            BLogic bl,
            DateTime customerBirthDate,
            int currentCustomerAge,
            int maxCheckAge,
            int minimumAge)
        {
            // Only a refusal from the wrapped manager leads to the interactive check.
            var ageValidityResult = _minimumAge.Check(bl, customerBirthDate, currentCustomerAge, maxCheckAge, minimumAge);
            if (!ageValidityResult.AgeIsValid)
            {
                return AskAge(bl, customerBirthDate, currentCustomerAge, maxCheckAge, minimumAge);
            }

            return ageValidityResult;
        }

        private AgeValidityResult AskAge(
            BLogic bl,
            DateTime customerBirthDate,
            int currentCustomerAge,
            int maxCheckAge,
            int minimumAge)
        {
            // The check is needed when the minimum age is above the known age and below
            // maxCheckAge; an age of 0, a limit of 99 and a minimum of 18 trigger it.
            if (MinimumAgeChecks.MustCheckAge(currentCustomerAge, maxCheckAge, minimumAge))
            {
                var result = false;
                try
                {
                    // The reader stays disabled until the finally block, so no scan is accepted
                    // while the decision is pending.
                    bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeReaderCommand.Disable, null);

                    bl.Display.DisplayCenter(Translation.Trl.T("Sale not allowed\nunder {0} years.", minimumAge));

                    if (MinimumAgeChecks.CustomerHasValidBirthDate(customerBirthDate))
                    {
                        if (MinimumAgeChecks.CustomerMeetsMinimumAge(customerBirthDate, minimumAge))
                        {
                            // result is set before each successful return because the finally
                            // block reads it after the return value has been built.
                            result = true;
                            // A successful check reports minimumAge as the customer's current age.
                            return new AgeValidityResult(minimumAge, maxCheckAge, true);
                        }

                        bl.MsgWarning(Translation.Trl.T("Sale not allowed under {0} years.", minimumAge));
                        bl.Display.DisplayCenter(Translation.Trl.T("Sale not approved"));
                        // Refusals from this block carry minimumAge in the MaxCheckAge position.
                        return new AgeValidityResult(currentCustomerAge, minimumAge, false);
                    }

                    // The event result is cast with as bool?, so any answer that is not a boolean
                    // becomes null and falls through to the silent refusal below.
                    var checkCustomerAgeResult = bl.CoordinEvent(BLogic.BLogicEvents.CheckCustomerAge, minimumAge) as bool?;
                    if (checkCustomerAgeResult != null)
                    {
                        if (checkCustomerAgeResult.Value)
                        {
                            result = true;
                            return new AgeValidityResult(minimumAge, maxCheckAge, true);
                        }

                        bl.Display.DisplayCenter(Translation.Trl.T("Sale not approved"));
                        return new AgeValidityResult(currentCustomerAge, minimumAge, false);
                    }

                    return new AgeValidityResult(currentCustomerAge, maxCheckAge, false);
                }
                finally
                {
                    // A failed check with no transaction data yet, such as on the first article,
                    // resets the transaction.
                    if (result == false && !bl.HasCurrentTransactionDataDefined())
                    {
                        Trace.Trc("Age check for first article fails");
                        bl.InitTransaction(false, false, false, "IsCustomerAgeValid");
                    }
                    bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeReaderCommand.Enable, null);
                }
            }

            // Outside the range that needs checking, the known age is compared with the minimum
            // directly.
            if (MinimumAgeChecks.AgeIsValid(currentCustomerAge, minimumAge))
            {
                return new AgeValidityResult(currentCustomerAge, maxCheckAge, true);
            }

            try
            {
                bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeReaderCommand.Disable, null);

                bl.MsgWarning(Translation.Trl.T("Sale not allowed under {0} years.", minimumAge));
                return new AgeValidityResult(currentCustomerAge, maxCheckAge, false);
            }
            finally
            {
                bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeReaderCommand.Enable, null);
            }
        }
    }
}
