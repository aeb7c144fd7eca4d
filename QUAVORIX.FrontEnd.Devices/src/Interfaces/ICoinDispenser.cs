/*
 * Declares a coin dispenser that gives a decimal amount of change and returns the result.
 */
namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    using SharedInterfaces;

    public interface ICoinDispenser
    {
        CoinDispenserResult GiveChange(decimal amount);

        void Close();
    }
}
