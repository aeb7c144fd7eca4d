#pragma warning disable 1591

namespace QUAVORIX.Core.DataClasses {
	[DbTableAttribute("tables_texts")] [QUAVORIX.Serialization.XMLs.SerializationMapAttribute("DbTableText-19878d8c-2512-42d2-8d41-8e3a908ee3be"), QUAVORIX.Serialization.XMLs.SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbTableText")] 	public class DbTableText : LocalDBClassBase {
		
		[DbField("id")]
		public int ID;
		[DbField("table_id")]
		public int TableID;
		[DbField("text_type")]
		public DbTableText.TableTextTypes TextType;
		[DbField("position_x")]
		public int X;
		[DbField("position_y")]
		public int Y;
		
		#region Setting Types
		
		[QUAVORIX.Serialization.XMLs.SerializationMapAttribute("DbTableText+TableTextTypes-804bcf7b-2008-4998-a2f5-612cea218a8e"), QUAVORIX.Serialization.XMLs.SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbTableText+TableTextTypes")] 		public enum TableTextTypes {
			TableNumber = 1,
			Description = 2,
			OpenedBills = 3,
			CurrentOperatorCode = 4,
			CurrentOperatorCodeDescription = 5,
			SubtotalRounded = 6,
			Subtotal = 7,
			CustomerName = 8,
			CreationTableDate = 9,
			CreationTableTime = 10,
			NumGuests = 11,
			Custom1 = 12,
			Custom2 = 13,
			Custom3 = 14,
			Custom4 = 15,
			Custom5 = 16,
			SubtotalRoundedAfterPromo = 17,
			SubtotalAfterPromo = 18
		}
		#endregion
	}

}
