/*
 * A non-interactive age check plus the static rules it shares with CustomerAgeAskManager. A birth
 * date that proves the minimum age passes, but only inside the range that needs checking. Every
 * other case is decided by comparing the known age with the minimum.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.CustomerAgeManager
{
    using System;

    public class CustomerAgeManager : ICustomerAgeManager
    {
        public AgeValidityResult Check(
            BLogic bl,
            DateTime customerBirthDate,
            int currentCustomerAge,
            int maxCheckAge,
            int minimumAge)
        {
            if (MinimumAgeChecks.MustCheckAge(currentCustomerAge, maxCheckAge, minimumAge))
            {
                if (MinimumAgeChecks.CustomerHasValidBirthDate(customerBirthDate))
                {
                    if (MinimumAgeChecks.CustomerMeetsMinimumAge(customerBirthDate, minimumAge))
                    {
                        return new AgeValidityResult(currentCustomerAge, maxCheckAge, true);
                    }
                }
            }

            var ageIsValid = MinimumAgeChecks.AgeIsValid(currentCustomerAge, minimumAge);
            return new AgeValidityResult(currentCustomerAge, maxCheckAge, ageIsValid);
        }
    }

    public static class MinimumAgeChecks
    {
        public static bool CustomerMeetsMinimumAge(DateTime customerBirthDate, int minimumAge)
        {
            // Someone born exactly minimumAge years before today qualifies, because the comparison
            // includes equality.
            var maxDate = DateTime.Today.AddYears(-minimumAge);
            return customerBirthDate <= maxDate;
        }

        public static bool AgeIsValid(int currentCustomerAge, int minimumAge)
        {
            return minimumAge <= currentCustomerAge;
        }

        public static bool MustCheckAge(int customerAge, int maxCheckAge, int articleMinimumAge)
        {
            // Both bounds are exclusive: with a maxCheckAge of 18, an article with a minimum age
            // of 18 needs no check.
            return articleMinimumAge > customerAge && articleMinimumAge < maxCheckAge;
        }

        public static bool CustomerHasValidBirthDate(DateTime customerBirthDate)
        {
            // DateTime.MinValue marks a customer with no birth date recorded.
            return customerBirthDate > DateTime.MinValue;
        }
    }
}
