/*
 * Currency display modes, with 0 for a mode that is not defined.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    public enum DisplayCurrencyMode
    {
        NotDefined = 0,
        Leading = 1,
        Trailing = 2
    }
}
