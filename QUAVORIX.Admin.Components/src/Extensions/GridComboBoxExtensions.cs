/*
 * Returns the value of the one item whose description's first space-separated word equals code;
 * Single throws when no item or several items match.
 */
using System.Linq;

namespace QUAVORIX.Admin.Components.Extensions
{
    public static class GridComboBoxExtensions
    {
        public static object GetGcbLookupId(this GridComboBox cb, string code)
        {
            return cb.Items.Single(x => x.Description.Split(' ')[0] == code).Value;
        }
    }
}
