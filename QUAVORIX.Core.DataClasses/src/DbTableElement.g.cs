#pragma warning disable 1591

namespace QUAVORIX.Core.DataClasses {
	[DbTableAttribute("tables_elements")] [QUAVORIX.Serialization.XMLs.SerializationMapAttribute("DbTableElement-fc411ee4-a178-4fb1-a877-8db8cdae9354"), QUAVORIX.Serialization.XMLs.SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbTableElement")] 	public class DbTableElement : LocalDBClassBase {
		
		[DbField("id")]
		public int ID;
		[DbField("table_id",IsUniqueKeyMember=true)]
		public int TableID;
		[DbField("icon_id")]
		public int IconID;
		[DbField("position_x")]
		public int X;
		[DbField("position_y")]
		public int Y;
		[DbField("position_width")]
		public int Width;
		[DbField("position_height")]
		public int Height;
		
	}

}
