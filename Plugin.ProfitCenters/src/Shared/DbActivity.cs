/*
 * Maps one profit_activities row, an activity that schedule slots point to through ActivityId.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.ProfitCenters.Shared
{
    [DbTable("profit_activities")]
    public class DbActivity : LocalDBClassBase
    {
        [DbField("ID")]
        public Int32 ID;
        [DbField("code")]
        public string Code;
        [DbField("description")]
        public string Description;

        /// <summary>
        /// Gives code and description joined by one space.
        /// </summary>
        public override string ToString()
        {
            return Code + " " + Description;
        }
    }
}
