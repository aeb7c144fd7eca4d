/*
 * Extends the DbItemColumns record with a till_id column, so the inherited item column settings
 * are stored per till.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[SerializationMap("DbTillItemColumns-648e0600-66dc-4912-9fdc-225647eb3fe7")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillItemColumns")]
	public class DbTillItemColumns : DbItemColumns
	{
		// *** DATABASE FIELDS ***
		[DbField("till_id")]                   public int      TillID;
	}
}
