/*
 * Per-till production center configuration row with an ID, a description and a code.
 */
using QUAVORIX.Utilities;
using QUAVORIX.Core.DataClasses;

namespace Plugin.InteractiveQSR.SharedClasses
{
    public class DbProductionCenterCfg : LocalDBClassBase
    {
        [DbField("till_id")]
        public int TillID;

        [DbField("prod_center_cfg_id")]
        public int ProdCenterCfgID;

        [DbField("description")]
        public string Description;

        [DbField("code")]
        public string Code;

        /// <summary>
        /// String formatting and list binding show the description, which is null when it is not
        /// set.
        /// </summary>
        public override string ToString()
        {
            return this.Description;
        }
    }
}
