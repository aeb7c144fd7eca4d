/*
 * String matching modes: Any at 0 or Beginning at 1.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    public enum StringMatchingMode
    {
        Any = 0,
        Beginning = 1
    }
}
