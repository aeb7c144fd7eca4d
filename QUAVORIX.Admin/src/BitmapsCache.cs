using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// The bitmaps table as loaded once for all keyboard configurators (see KeyboardConfig.Bitmaps).
	/// </summary>
	public class BitmapsCache
	{
		public readonly DbDataTable BitmapsData;

		public BitmapsCache(DbDataTable bitmapsData)
		{
			BitmapsData = bitmapsData;
		}
	}
}
