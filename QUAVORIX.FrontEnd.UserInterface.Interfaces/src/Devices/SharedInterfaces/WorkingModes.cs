/*
 * Modes the front end runs in; FrontEnd is the zero default.
 */
namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
    public enum WorkingModes
    {
        FrontEnd,
        SelfOrdering,
        Client
    }
}
