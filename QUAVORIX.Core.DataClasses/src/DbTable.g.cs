using System;
#pragma warning disable 1591

namespace QUAVORIX.Core.DataClasses {
	[DbTableAttribute("restaurant_tables")] [QUAVORIX.Serialization.XMLs.SerializationMapAttribute("DbTable-5a7d59fb-5c28-4023-bb45-6c4e96564f43"), QUAVORIX.Serialization.XMLs.SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbTable")] 	public class DbTable : LocalDBClassBase {
		
		[DbField("id")]
		public int ID;
		[DbField("code",IsUniqueKeyMember=true)]
		public string Code;
		[DbField("description")]
		public string Description;
		[DbField("hall_id")]
		public int HallID;
		[DbField("default_bills_num")]
		public int DefaultBillsNum;
		[DbField("lock_used_table")]
		public bool LockTable;
		[DbField("shared_table")]
		public bool SharedTable;
		[DbField("table_group_id",NullValue=0,
			Nullable=true)]
		public int TableGroupId;
		
	}

}
