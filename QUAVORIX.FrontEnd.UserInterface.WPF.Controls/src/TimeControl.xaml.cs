/*
 * Declares the time format options, with Default as the zero value, and an AM or PM status.
 */
using System.Windows;
using System.Windows.Controls;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
    public enum TimeFormats
    {
        Default,
        _24Hours,
        _AMPM
    }

    public enum TwelveHourClockStatus
    {
        AM,
        PM
    }
}
