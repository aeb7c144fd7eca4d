/*
 * Exposes a menu entry's DbMenuItem record as a node in the item tree.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Promotion.Interop
{
        public interface IMenuItem : IItem
        {
                DbMenuItem Data { get; }
        }
}
