/*
 * Declares drawers with a count, an open check, opening by drawer number, and closing.
 */
namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    public interface IDrawer
    {
        int NumDrawers
        { get; }

        bool IsOpen();

        void Open(int drawerNum);

        void Close();
    }
}
