using QUAVORIX.FrontEnd.UserInterface;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may ask that the information receivers are updated the standard way as well.
    /// </summary>
    public delegate void UpdateInfoReceiversEvent(InterfaceInformation information, ref bool forceStandardProcessing);
}
