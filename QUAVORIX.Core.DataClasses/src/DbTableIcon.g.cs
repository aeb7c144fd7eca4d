#pragma warning disable 1591

namespace QUAVORIX.Core.DataClasses {
	[DbTableAttribute("table_icons")] [QUAVORIX.Serialization.XMLs.SerializationMapAttribute("DbTableIcon-4b53cee7-c44f-4bf2-8355-f2fb1d69c45b"), QUAVORIX.Serialization.XMLs.SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbTableIcon")] 	public class DbTableIcon : LocalDBClassBase {
		
		[DbField("id")]
		public int ID;
		[DbField("code")]
		public int Code;
		[DbField("description")]
		public string Description;
		[DbField("transparent")]
		public bool Transparent;
		[DbField("icon_type")]
		public DbTableIcon.IconTypes IconType;
		[DbField("file_crc")]
		public int FileCrc;
		[DbField("bitmap_file")]
		public byte[] BitmapFile;
		
		#region Setting Types
		
		[QUAVORIX.Serialization.XMLs.SerializationMapAttribute("DbTableIcon+IconTypes-f6541099-63cc-4e22-bcd0-12d3cfb653ef"), QUAVORIX.Serialization.XMLs.SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbTableIcon+IconTypes")] 		public enum IconTypes {
			SimpleTable = 1,
			ComplexTable = 2,
			Decorative = 3,
			WallPattern = 4
		}
		#endregion
	}

}
