/*
 * Declares an empty public class with no members or behavior.
 */
namespace Plugin.PricelevelsDeployer.Admin
{
    public class Library
    {
    }
}
