/*
 * Maps ond_excl_status_tslotmgr: each row pairs an integer status code with a flag that marks it
 * as excluded.
 */
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [DbTable("ond_excl_status_tslotmgr")]
    public class ExludeStatusEntry : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("change_status")]
        public int StatusCode;

        [DbField("exclude_status")]
        public bool IsExcludeStatus;
    }
}
