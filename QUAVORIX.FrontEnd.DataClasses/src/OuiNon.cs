/*
 * Two members whose values are the char codes 'O' and 'N'; the default 0 matches neither.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    public enum OuiNon
    {
        Oui = 'O',
        Non = 'N'
    }
}
