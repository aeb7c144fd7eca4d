/*
 * Receives list clicks and swipes from a grid, passing the raising IPosButtonGrid along with the
 * item.
 */
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.UserInterface
{
    public interface IPosButtonGrid2Container
    {
        void ListClick(IPosButtonGrid raisingGrid, PosListBoxItem item);
        void ListScroll(ListBoxScrollDirection direction);
        void ListSwipe(IPosButtonGrid sender, PosListBoxItem item, SwipeDirection direction);
        void Clean();
    }
}
