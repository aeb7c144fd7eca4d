/*
 * Receives interface information updates and named InformationEvents, with an image byte array
 * passed alongside each event's parameter.
 */
namespace QUAVORIX.FrontEnd.UserInterface
{
    public interface IInformationReceiver
    {
        void ResetInformationCache();
        void UpdateInformation(InterfaceInformation info);
        void RefreshAllInfoPanels();
        void InformationEvent(InformationEvents eventIdentifier,object param, byte[] imageOverride);
    }
}
