using System.Drawing;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    /// <summary>
    /// Declares an LED device that sets a colour, blinks one with on and off times, stops blinking,
    /// and checks an ini value for instantiation.
    /// </summary>
    public interface ILedDevice
    {
        bool SetColor(Color color);

        void BlinkColor(Color color, int timeOn, int timeOff);

        void StopBlink();

        bool CanInstantiate(IniValue param);
    }
}
