/*
 * Maps a till_printer_bitmaps row holding an id, a bitmap id and a bitmap index, with no field
 * marked as a unique key member.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[DbTableAttribute("till_printer_bitmaps")]
	[SerializationMap("DbTillPrinterBitmap-d0743eb3-6eef-48b9-aa58-b46398df176a")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillPrinterBitmap")]
	public class DbTillPrinterBitmap : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;

		[DbField("bitmap_id")]
		public int BitmapID;

		[DbField("bitmap_index")]
		public int BitmapIndex;
	}
}
