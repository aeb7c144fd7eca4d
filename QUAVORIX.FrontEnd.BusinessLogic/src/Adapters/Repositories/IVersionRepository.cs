/*
 * Returns a version string with the given field count, including the RC part by default.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface IVersionRepository
    {
        string GetVersion(int fieldCount, bool includeRCPart = true);
    }
}
