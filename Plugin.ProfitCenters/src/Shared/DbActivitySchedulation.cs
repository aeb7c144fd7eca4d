/*
 * Maps one profit_actischeds row, a named schedule whose ID slots use as owner and profit centers
 * as ActivitySchedulationId.
 */
using QUAVORIX.Core.DataClasses;

namespace Plugin.ProfitCenters.Shared
{
    [DbTable("profit_actischeds")]
    public class DbActivitySchedulation : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;
        [DbField("code")]
        public string Code;
        [DbField("description")]
        public string Description;
    }
}
