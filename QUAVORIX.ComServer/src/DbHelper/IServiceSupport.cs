/*
 * Contract for initializing a service from an argument array.
 */
namespace QUAVORIX.DbHelper
{
    public interface IServiceSupport
    {
        int InitializeService(string[] args);
    }
}
