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
	[DbTable("security_parameters")]
	[SerializationMapAttribute("DbSecurityParameters-28e549cc-02f7-44c0-8cf4-19435f377549")]
	[SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbSecurityParameters")]
	public class DbSecurityParameters:LocalDBClassBase
	{
		/// 
		[DbField("id")]
		public int ID;
		/// 
		[DbField("transaction_signing_required")]
		public bool TransactionSigningRequired;
		/// 
		[DbField("security_webservice_url")]
		public string SecurityWebServiceUrl;
	}
}

#pragma warning restore 1587
