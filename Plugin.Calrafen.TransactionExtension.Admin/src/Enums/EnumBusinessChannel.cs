/*
 * Lists three business channels, numbered from 1, each with a translatable display label.
 */
using QUAVORIX.Translation;

namespace Plugin.Calrafen.TransactionExtension.Admin.Enums
{
    public enum EnumBusinessChannel
    {
        [Trl_T("In Store")]
        InStore = 1,

        [Trl_T("TakeAway")]
        TakeAway = 2,

        [Trl_T("Delivery")]
        Delivery = 3
    }
}
