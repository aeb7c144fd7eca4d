/*
 * Extends the DbItemFont record with a till_id column, so the inherited item font settings are
 * stored per till.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[SerializationMap("DbTillItemFont-59a56f2e-0f7a-4d81-bd63-bb59e9fedb80")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillItemFont")]
	public class DbTillItemFont : DbItemFont
	{
		// *** DATABASE FIELDS ***
		[DbField("till_id")]                   public int      TillID;
	}
}
