/*
 * Wraps one withdrawal transaction as the source of a safe movement; the parameterless constructor
 * leaves Transaction null, and nothing here changes it afterwards.
 */
using QUAVORIX.Core.DataClasses;

namespace Plugin.TreasuryManagement.MS.FrontEnd
{
    public class SafeMovementFromCash
    {
        DbWithdrawalTransaction transaction;

        public DbWithdrawalTransaction Transaction
        {
            get { return transaction; }
        }

        public SafeMovementFromCash() { }

        public SafeMovementFromCash(DbWithdrawalTransaction trans)
        {
            transaction = trans;
        }
    }
}
