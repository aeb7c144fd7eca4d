/*
 * Activity sources for log filtering, with All at 0.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    public enum LogActivityType
    {
        All = 0,
        Admin = 1,
        FrontEnd = 2,
        Service = 3
    }
}
