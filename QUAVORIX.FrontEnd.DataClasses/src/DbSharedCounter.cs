/*
 * Record for a shared counter in shared_counters, identified uniquely by Code. It holds the last
 * value, the maximum, reset settings and an offline confirmation flag.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [Serializable, DbTable("shared_counters")]
    public class DbSharedCounter : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code", IsUniqueKeyMember=true)]
        public int Code;
        [DbField("description")]
        public string Description;
        [DbField("visibility_criteria_id")]
        public int VisibilityCriteriaID;
        [DbField("max_value")]
        public int MaxValue;
        [DbField("last_value")]
        public int LastValue;
        [DbField("reset_date")]
        public DateTime ResetDate;
        [DbField("reset_value")]
        public int ResetValue;
        [DbField("cyclic_reset_value")]
        public int CyclicResetValue;
        [DbField("last_reset_date")]
        public DateTime LastResetDate;
        [DbField("confirm_offline_values")]
        public bool ConfirmOfflineValues; //793s

        /// <summary>
        /// Computed on each read and never stored: it is the value after LastValue, so 42 when
        /// LastValue is 41. It does not check MaxValue.
        /// </summary>
        public int CounterValue
        {
            get
            {
                return (this.LastValue + 1);
            }
        }
    }
}
