/*
 * Component holding a settable table of per-language texts.
 */
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Components
{
    public interface IMultiLanguageComponent
    {
        DbDataTable MultilanguageTable { get; set; }
    }
}
