/*
 * Maps rows of the till_tpl_pl_planning_switches table, each planning a switch of one till's
 * template and price level from a given date.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.TillTemplatesAndPricelevelsChange.Frontend
{
    [DbTable("till_tpl_pl_planning_switches")]
    public class DbTillTemplatesPricelevelsPlanning : LocalDBClassBase
    {

        [DbField("id")]
        public int ID;

        [DbField("switch_date")]
        public DateTime SwitchDate;

        [DbField("till_id")]
        public int TillID;

        /// <summary>
        /// A stored NULL reads as 0, which the handler treats as "no change" for this setting.
        /// </summary>
        [DbField("till_template_id", Nullable = true, NullValue = 0)]
        public int NewTillTemplateID;

        [DbField("pricelevel_id", Nullable = true, NullValue = 0)]
        public int NewPricelevelID;

    }

}
