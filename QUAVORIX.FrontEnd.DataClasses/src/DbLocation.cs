/*
 * Maps one row of the locations table; DbShop.GetCountryByShopID reads its region_id to find a
 * shop's country.
 */
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.DataClasses.Interfaces;

namespace QUAVORIX.FrontEnd.DataClasses
{
	[DbTable("locations")]
	public class DbLocation : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;

		[DbField("region_id")]
		public int RegionId;

		[DbField("code", IsUniqueKeyMember = true)]
		public int Code;

		[DbField("description")]
		public string Description;
	}
}
