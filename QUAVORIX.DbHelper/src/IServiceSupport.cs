/*
 * Lets a service start up from its command-line arguments and return an integer result.
 */
namespace QUAVORIX.DbHelper
{
    public interface IServiceSupport
    {
        int InitializeService(string[] args);
    }
}
