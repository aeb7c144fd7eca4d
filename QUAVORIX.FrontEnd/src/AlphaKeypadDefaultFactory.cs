/*
 * Builds the alphanumeric keypad dialogs: a local touch keyboard form with the given key layout,
 * created through the WPF form's factory method, or a remote form set up from a country code.
 */
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.TerminalServer;

namespace QUAVORIX.FrontEnd
{
    public class AlphaKeypadDefaultFactory : IAlphaKeypadFactory
    {
        public IAlphaKeypadForm CreateAlphaKeypadForm(TouchkeyboardLayoutData alphanumericKeyboardLayout)
        {
            return AlphaKeypadWPFForm.CreateForm(alphanumericKeyboardLayout);
        }
        public IAlphaKeypadForm CreateRemoteAlphaKeypadForm(DbSystemParameters.CountryCodes countryCode)
        {
            return new RemoteAlphaKeypadForm(countryCode);
        }
    }
}
