/*
 * Declares a token dispenser that releases a token, returns the result, and can be enabled,
 * disabled or closed.
 */
namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    using SharedInterfaces;

    public interface ITokenDispenser
    {
        TokenDispenserResult ReleaseToken();
        void Enable();
        void Disable();
        void Close();
    }
}
