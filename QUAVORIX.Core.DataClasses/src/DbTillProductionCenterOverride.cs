/*
 * Record linking a till to a from and a to production center id; the class carries no DbTable
 * attribute, so no table name is given on it.
 */
using System.Xml.Serialization;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[SerializationMap("DbTillProductionCenterOverride-722bee13-813d-491c-87f3-8915cb381617")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillProductionCenterOverride")]
	public class DbTillProductionCenterOverride : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;
		[DbField("till_id")]
		public int TillID;
		[DbField("from_prod_center_id")]
		public int FromProductionCenterID;
		[DbField("to_prod_center_id")]
		public int ToProductionCenterID;
	}
}
