/*
 * Declares a WLAN link exposing signal and access point MAC address, with Open and Close returning
 * bool.
 */
namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
	public interface IWLAN
    {
        int Signal
        { get; }

        string ApMacAddress
        { get; }

        bool Close();

        bool Open();
    }
}
