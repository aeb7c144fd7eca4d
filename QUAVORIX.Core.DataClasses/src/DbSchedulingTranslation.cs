#pragma warning disable 1587
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;

using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Core.DataClasses
{
	/// <remarks/>
	[SerializationMapAttribute("DbSchedulingTranslation-ddd5bbf0-4704-486f-bf15-47082eae3f12")]
	[SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbSchedulingTranslation")]
	public class DbSchedulingTranslation:LocalDBClassBase
	{
		/// <remarks/>
		[DbField("scheduling_id")]
		public int SchedulingID;
		/// <remarks/>
		[DbField("language_id")]
		public int LanguageID;
		/// <remarks/>
		[DbField("key_text")]
		public string KeyText;
	}
}

#pragma warning restore 1587
