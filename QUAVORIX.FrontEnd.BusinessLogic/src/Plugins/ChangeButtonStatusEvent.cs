/*
 * The handler gets the button as an object and may set isEnabled and isDrawnInvalid.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void ChangeButtonStatusEvent(object button, ref bool isEnabled, ref bool isDrawnInvalid);
}
