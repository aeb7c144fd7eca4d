/*
 * Carries a card info record together with a customer record as one plain search result.
 */
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
    public class CustomerExtendedSearchResult
    {
        public CardInfo Info;
        public DbCustomer Customer;
    }
}
