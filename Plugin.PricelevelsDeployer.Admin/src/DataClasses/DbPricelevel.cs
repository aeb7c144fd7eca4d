using System;
using Plugin.PricelevelsDeployer.Admin.Interfaces;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace Plugin.PricelevelsDeployer.Admin.DataClasses
{
    /// <summary>
    /// Represents a Pricelevel on the Database
    /// </summary>
    [Serializable]
    internal sealed class DbPriceLevel : IDbPriceLevel
    {
        /// <summary>
        /// ID of the record on the Database
        /// </summary>
        public int ID
        {
            // The wrapper holds no state of its own; every property reads and writes the wrapped
            // record directly.
            get { return Record.ID; }
            set { Record.ID = value; }
        }

        /// <summary>
        /// Code of the Pricelevel
        /// </summary>
        public int Code
        {
            get { return SafeConvert.ToInt32(Record["code"]); }
            set { Record["code"] = value; }
        }

        /// <summary>
        /// Descrition of the Pricelevel
        /// </summary>
        public string Description
        {
            get { return SafeConvert.ToString(Record["description"]); }
            set { Record["description"] = value; }
        }

        /// <summary>
        /// Next Pricelevel ID
        /// </summary>
        public int NextPricelevelID
        {
            // SafeConvert reads a missing or null value as 0 here.
            get { return SafeConvert.ToInt32(Record["next_pricelevel_id"]); }
            set{ Record["next_pricelevel_id"] = value; }
        }

        /// <summary>
        /// Totall deployed flag
        /// </summary>
        public bool IsTotallyDeployed
        {
            get{ return SafeConvert.ToBoolean(Record["is_totally_deployed"]);}
            set{ Record["is_totally_deployed"] = value;}
        }

        public bool IsNextPricelevel
        {
            get { return SafeConvert.ToBoolean(Record["is_next_pricelevel"]); }
            set { Record["is_next_pricelevel"] = value; }
        }

        /// <summary>
        /// Datarecord
        /// </summary>
        public DbDataRecord Record { get; private set; }

        /// <summary>
        /// Init a DbPricelevel
        /// </summary>
        /// <param name="sourceRecord"></param>
        public DbPriceLevel(DbDataRecord sourceRecord)
        {
            Record = sourceRecord;
        }

        /// <summary>
        /// Returns a Clone
        /// </summary>
        /// <returns></returns>
        public IDbPriceLevel ClonePricelevel()
        {
            // The copy keeps the source ID but takes each field's OriginalValue, so edits not yet
            // saved in the source are left out of it.
            DbDataRecord clonedDbDataRecord = new DbDataRecord(Record.DbTableName) { ID = Record.ID };
            for (int i = 0; i < Record.FieldCount; i++)
            {
                DbDataField field = Record.GetField(i);
                clonedDbDataRecord[field.DbFieldName] = field.OriginalValue;
            }
            return new DbPriceLevel(clonedDbDataRecord);
        }

    }
}
