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
	[DbTable("region_taxes")]
	[SerializationMapAttribute("DbRegionTaxes-809ec9b4-9aa7-4bbc-beb1-753b81db9998")]
	[SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbRegionTaxes")]
	public class DbRegionTaxes:LocalDBClassBase
	{
		/// 
		[DbField("id")]
		public int ID;
		/// 
		[DbField("region_id",IsUniqueKeyMember=true)]
		public int RegionId;
		/// 
		[DbField("vat_id",IsUniqueKeyMember=true)]
		public int VatId;
	}
}

#pragma warning restore 1587
