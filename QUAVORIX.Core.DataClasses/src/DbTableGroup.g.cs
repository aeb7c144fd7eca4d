#pragma warning disable 1591

namespace QUAVORIX.Core.DataClasses {
	[DbTableAttribute("table_groups")] [QUAVORIX.Serialization.XMLs.SerializationMapAttribute("DbTableGroup-070fc018-1db7-4222-a649-be4e084feaa5"), QUAVORIX.Serialization.XMLs.SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbTableGroup")] 	public class DbTableGroup : LocalDBClassBase {
		
		[DbField("id")]
		public int ID;
		[DbField("code")]
		public int Code;
		[DbField("description")]
		public string Description;
		[DbField("visibility_criteria_id")]
		public int VisibilitaCriteriaID;
		
	}

}
