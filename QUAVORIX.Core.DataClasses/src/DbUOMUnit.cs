/*
 * Record for a unit of measure within a unit group, with a conversion factor, descriptions, a
 * default flag and a formula string.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[DbTableAttribute("uom_units")]
	[SerializationMap("DbUOMUnit-bd454fb0-0987-4cdb-9736-8286bf7ce04d")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbUOMUnit")]
	public class DbUOMUnit : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;
		[DbField("description")]
		public string Description;
		/// <summary>
		/// UnitGroupID and Factor are the two fields marked IsUniqueKeyMember, so the key is the
		/// group and factor pair rather than the description.
		/// </summary>
		[DbField("uom_group_id", IsUniqueKeyMember = true)]
		public int UnitGroupID;
		[DbField("factor", IsUniqueKeyMember = true)]
		public decimal Factor;
		[DbField("display_description")]
		public string DisplayDescription;
		[DbField("is_default")]
		public bool IsDefault;
		[DbField("formula")]
		public string Formula;
	}
}
