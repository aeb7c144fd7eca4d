/*
 * Record for a unit-of-measure group with id, code and description; DbUOMUnit rows point to it
 * through UnitGroupID, and Code is not marked as a key.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[DbTableAttribute("uom_groups")]
	[SerializationMap("DbUOMGroup-54d63d28-3533-4b81-9843-dcec29faa88c")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbUOMGroup")]
	public class DbUOMGroup : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;
		[DbField("code")]
		public string Code;
		[DbField("description")]
		public string Description;
	}
}
