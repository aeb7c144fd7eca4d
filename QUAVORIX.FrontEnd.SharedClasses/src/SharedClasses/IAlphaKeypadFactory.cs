/*
 * Declares two ways to obtain an IAlphaKeypadForm: one built from a touch keyboard layout, one
 * chosen by a country code.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.SharedClasses
{
    public interface IAlphaKeypadFactory
    {
        IAlphaKeypadForm CreateAlphaKeypadForm(TouchkeyboardLayoutData alphanumericKeyboardLayout);
        IAlphaKeypadForm CreateRemoteAlphaKeypadForm(DbSystemParameters.CountryCodes countryCode);
    }
}
