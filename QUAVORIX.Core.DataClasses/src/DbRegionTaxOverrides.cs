#pragma warning disable 1587
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Core.DataClasses
{
	/// <remarks/>
	[DbTable("region_tax_overrides")]
	[SerializationMapAttribute("DbRegionTaxOverrides-b77b11c0-df1b-4398-ab77-3720914f7102")]
	[SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbRegionTaxOverrides")]
	public class DbRegionTaxOverrides:LocalDBClassBase
	{
		/// 
		[DbField("id")]
		public int ID;
		/// 
		[DbField("region_id",IsUniqueKeyMember=true)]
		public int RegionId;
		/// 
		[DbField("tax_override_id",IsUniqueKeyMember=true)]
		public int TaxOverrideId;
	}
}

#pragma warning restore 1587
