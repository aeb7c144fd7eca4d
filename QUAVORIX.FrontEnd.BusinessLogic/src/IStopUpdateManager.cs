/*
 * Exposes a single Save operation that returns a bool.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public interface IStopUpdateManager
    {
        bool Save();
    }
}
