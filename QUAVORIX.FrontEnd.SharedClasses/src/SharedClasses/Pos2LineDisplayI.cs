#if !MONO
#endif
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.SharedClasses
{
    public class Pos2LineDisplayI : QUAVORIX.FrontEnd.UserInterface.Controls.Pos2LineDisplay, IDisplay
    {
        void IDisplay.Display(string line1, string line2)
        {
            this.Display(line1, line2);
        }

        void IDisplay.Close()
        {
            this.Close();
        }
    }
}
