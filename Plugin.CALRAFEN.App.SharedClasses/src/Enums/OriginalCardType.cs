/*
 * Card kinds with a gap in the numbers: NoOne is 0, AnonymousCard 1 and UnknownCard 99.
 */
using QUAVORIX.Translation;

namespace Plugin.CALRAFEN.App.SharedClasses.Enums
{
    public enum OriginalCardType
    {
        [Trl_T("No one card")]
        NoOne = 0,

        [Trl_T("Anonymnouse card")]
        AnonymousCard = 1,

        [Trl_T("Unknown card")]
        UnknownCard = 99
    }
}
