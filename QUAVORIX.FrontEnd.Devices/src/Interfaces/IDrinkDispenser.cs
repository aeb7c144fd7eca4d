/*
 * Declares a drink dispenser that raises DebitEvent with debits, accepts credits, exposes integer
 * codes, and can be enabled, closed or disabled with a bool result.
 */
namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    using SharedInterfaces;

    public delegate void DrinkDispenserDebitEvent(DrinkDispenserDebit debit);

    public interface IDrinkDispenser
    {
        event DrinkDispenserDebitEvent DebitEvent;

        int[] Codes
        { get; }

        void Enable();

        bool Disable();

        void SendCredit(DrinkDispenserCredit credit);

        void Close();
    }
}
