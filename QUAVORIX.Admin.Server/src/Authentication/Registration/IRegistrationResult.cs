/*
 * Common shape of every registration outcome: an error flag and a message.
 */
namespace QUAVORIX.Admin.Server.Authentication.Registration
{
    public interface IRegistrationResult
    {
        bool IsError { get; }
        string Error { get; }
    }
}
