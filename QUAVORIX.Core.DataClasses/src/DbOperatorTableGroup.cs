/*
 * Serializable link record for the operator_tablegroups table, pairing one operator id with one
 * table group id; every field starts at 0 or false until set.
 */
namespace QUAVORIX.Core.DataClasses
{
    using System;

    using QUAVORIX.Serialization.XMLs;

    [Serializable]
    [DbTable("operator_tablegroups")]
    [SerializationMap("DbOperatorTableGroup-94b4d3aa-dcfc-4474-9574-1934e8b529b9")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbOperatorTableGroup")]
    public class DbOperatorTableGroup
        : LocalDBClassBase
    {
        [DbField("id")]
        public int ID = 0;
        [DbField("operator_id")]
        public int OperatorID = 0;
        [DbField("table_group_id")]
        public int TableGroupID = 0;
        /// <summary>
        /// Bound to the temporary_opergroup column and false by default.
        /// </summary>
        [DbField("temporary_opergroup")]
        public bool TemporaryOperatorGroup = false;

        public DbOperatorTableGroup()
        {
        }
    }
}
