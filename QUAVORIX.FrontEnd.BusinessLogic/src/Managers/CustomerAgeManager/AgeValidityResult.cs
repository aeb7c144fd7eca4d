/*
 * Immutable result of an age check: the age reported, the upper age limit for checking, and
 * whether the sale is allowed.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.CustomerAgeManager
{
    public class AgeValidityResult
    {
        public AgeValidityResult(int currentCustomerAge, int maxCheckAge, bool ageIsValid)
        {
            CurrentCustomerAge = currentCustomerAge;
            MaxCheckAge = maxCheckAge;
            AgeIsValid = ageIsValid;
        }

        internal int CurrentCustomerAge { get; }
        internal int MaxCheckAge { get; }
        internal bool AgeIsValid { get; }
    }
}
