/*
 * A subsidies repository that always holds nothing. Inserts and removals report false, Clear does
 * nothing, and each enumeration logs a message and yields no elements. ApplyTo leaves a customer
 * with an empty repository.
 */
namespace QUAVORIX.Core.DataClasses
{
    using Core.Debug;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class EmptySubsidiesRepository : ICustomerSubsidiesRepository
    {
        public bool Insert(int subsidyId, int position = 0)
        {
            // Logs and returns false instead of throwing, so callers must check the result.
            Trace.Log("[Should raise Exception] You cannot add any subsidy to this repository - Use CustomerSubsidies.Get(...) to obtain a full-fledged repository");
            return false;
        }

        public bool Remove(int subsidyId)
        {
            return false;
        }

        public void Clear()
        {
        }

        public IEnumerator<DbSubsidy> GetEnumerator()
        {
            return GetEmptyEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEmptyEnumerator();
        }

        public object Clone()
        {
            // The class has no fields, so the clone is just another empty repository.
            return MemberwiseClone();
        }

        public void ApplyTo(DbCustomer targetCustomer)
        {
            // A null customer is ignored. A customer without a repository gets a new empty one,
            // and an existing repository of any kind is emptied through its own Clear.
            if (targetCustomer != null)
            {
                if (targetCustomer.Subsidies == null)
                    targetCustomer.Subsidies = new EmptySubsidiesRepository();
                else targetCustomer.Subsidies.Clear();
            }
        }

        private IEnumerator<DbSubsidy> GetEmptyEnumerator()
        {
            // Runs on every enumeration, foreach included, so each loop over this repository
            // writes a log line.
            Trace.Log("[Should raise Exception] You won't find any subsidy into this repository - Use CustomerSubsidies.Get(...) to obtain a full-fledged repository");
            return new List<DbSubsidy>().GetEnumerator();
        }
    }
}
