/*
 * Returns the index-th repository item of type T in the grid, counting only items of that type.
 */
using DevExpress.XtraEditors;
using System.Linq;

namespace QUAVORIX.Admin.Components.Extensions
{
    public static class DbGridExtensions
    {
        public static T ResolveLookup<T>(this DbGrid grid, int index)
        {
            return grid.RepositoryItems.OfType<T>().ToList()[index];
        }
    }
}
