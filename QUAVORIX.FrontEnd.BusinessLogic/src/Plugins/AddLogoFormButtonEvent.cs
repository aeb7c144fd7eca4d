using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called when the logo form is populated to be displayed 
    /// and gives the opportunity to override its rendering.
    /// </summary>
    public delegate void AddLogoFormButtonEvent(ref KeyData[] buttons);
}
