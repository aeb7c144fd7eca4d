/*
 * Describes one rectangular area on a till layout as a persisted record. The DbField attributes
 * bind each public field to a column, and the serialization attributes give the type a map key
 * plus a compatibility name under an older namespace. Abc has no column binding, so it is not part
 * of the stored row.
 */
using QUAVORIX.Serialization.XMLs;


namespace QUAVORIX.Core.DataClasses
{
	[SerializationMap("DbTillAbcArea-58c1f814-be4a-4d6a-b7a1-31e0960bd346")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillAbcArea")]
	public class DbTillAbcArea : LocalDBClassBase
	{
		// *** DATABASE FIELDS ***

		[DbField("id")]                                                  public int      ID;
		[DbField("abc_area_id")]                                         public int      AbcAreaID;
		[DbField("default_abc_id")]                                      public int      DefaultAbcID;
		[DbField("location_x")]                                          public int      LocationX;
		[DbField("location_y")]                                          public int      LocationY;
		[DbField("width")]                                               public int      Width;
		[DbField("height")]                                              public int      Height;
		/// <summary>
		/// Unlike the other columns, this one is nullable, so a row can store no background color
		/// at all.
		/// </summary>
		[DbField("background_color")]                                    public int?     BackgroundColor;
		[DbField("draw_borders")]                                        public bool     DrawBorders;
		[DbField("scroll_mode")]                                         public int      ScrollMode;
		[DbField("margin")]                                              public int      Margin;
		[DbField("apply_skin")]                                          public bool     ApplySkin;
		// *** SERVER SIDE FIELDS ***
		public DbAbc Abc;
	}
}
