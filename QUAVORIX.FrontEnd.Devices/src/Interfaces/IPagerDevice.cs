/*
 * Declares a pager device that sends a message code to a numbered pager and returns a bool.
 */
namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    public interface IPagerDevice
    {
        void Close();

        bool SendNotificationToPager(int pagerNum, int messageCode);
    }
}
