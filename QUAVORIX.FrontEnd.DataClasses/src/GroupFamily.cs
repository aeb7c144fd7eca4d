/*
 * Group family choices, where only NotSpecified at 0 carries a Trl_T text.
 */
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.DataClasses
{
    public enum GroupFamily
    {
        [Trl_T("Not specified")]
        NotSpecified = 0,
        A = 1,
        B = 2,
        C = 3,
        D = 4
    }
}
