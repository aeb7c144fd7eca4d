/*
 * Two-line text display: show a pair of lines, then close.
 */
namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
    public interface IDisplay
    {
        void Display(string line1, string line2);
        void Close();
    }
}
