using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.CustomerAgeManager
{
    /// <summary>
    /// To ensure that customer age validation are more controlled,
    /// the CustomerAgeManager check the parameters and return a decline reason when the customer is not allowed.
    /// </summary>
    public interface ICustomerAgeManager
    {

        /// <summary>
        /// Check that the customer give his correct age
        /// with the number of years from birthDate or
        /// the age set previously.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="customerBirthDate"></param>
        /// <param name="currentCustomerAge"></param>
        /// <param name="maxCheckAge"></param>
        /// <param name="minimumAge"></param>
        /// <returns></returns>
        AgeValidityResult Check(BLogic bl, DateTime customerBirthDate, int currentCustomerAge, int maxCheckAge, int minimumAge);

    }
}
