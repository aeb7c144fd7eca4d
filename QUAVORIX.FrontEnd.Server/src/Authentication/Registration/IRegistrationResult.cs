/*
 * Exposes a registration outcome as a read-only error flag and error text.
 */
namespace QUAVORIX.FrontEnd.Server.Authentication.Registration
{
    public interface IRegistrationResult
    {
        bool IsError
        {
            get;
        }

        string Error
        {
            get;
        }
    }
}
