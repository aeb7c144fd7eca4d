/*
 * Pairs a customer's DbCustomer record with its ISubsidy.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Promotion.Interop
{
        public interface ICustomer
        {
                DbCustomer Data { get; }
                ISubsidy Subsidy { get; }
        }
}
