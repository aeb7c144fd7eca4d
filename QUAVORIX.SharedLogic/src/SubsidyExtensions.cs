/*
 * Treats a null repository and an EmptySubsidiesRepository instance alike as empty, so callers
 * need no separate null check.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.SharedLogic
{
    public static class SubsidyExtensions
    {
        public static bool IsEmptyRepository(this ICustomerSubsidiesRepository subsidyRepo)
        {
            return subsidyRepo == null || subsidyRepo is EmptySubsidiesRepository;
        }
    }
}
