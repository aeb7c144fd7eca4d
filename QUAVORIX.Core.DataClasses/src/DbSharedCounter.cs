/*
 * Maps one row of shared_counters: a counter keyed by its unique Code, storing its last issued
 * value, a maximum and reset settings. CounterValue is derived rather than stored and reports the
 * number that follows LastValue.
 */
#pragma warning disable 1587
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.ComponentModel;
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
	[Serializable]
	[SerializationMapAttribute("DbSharedCounter-ff8e2fac-7775-4b08-807b-278572c11d7e")]
	[SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbSharedCounter")]
	[DbTable("shared_counters")]
	public class DbSharedCounter:LocalDBClassBase
	{
		/// 
		[DbField("id")]
		public int ID;
		/// 
		[DbField("code",IsUniqueKeyMember=true)]
		public int Code;
		/// 
		[DbField("description")]
		public string Description;
		/// 
		[DbField("visibility_criteria_id")]
		public int VisibilityCriteriaID;
		/// 
		[DbField("max_value")]
		public int MaxValue;
		/// 
		[DbField("last_value")]
		public int LastValue;
		/// 
		[DbField("reset_date")]
		public DateTime ResetDate;
		/// 
		[DbField("reset_value")]
		public int ResetValue;
		/// 
		[DbField("cyclic_reset_value")]
		public int CyclicResetValue;
		/// 
		[DbField("last_reset_date")]
		public DateTime LastResetDate;
		/// 
		[DbField("confirm_offline_values")]
		public bool ConfirmOfflineValues;
		/// 
		public int CounterValue
		{
			get
			{
				// Read-only preview: a LastValue of 41 gives 42, and nothing is written back, so
				// repeated reads return the same number until LastValue changes. The sum is not
				// compared with MaxValue here. In the default unchecked context, a LastValue of
				// int.MaxValue wraps to int.MinValue.
				return LastValue+1;
			}
		}
	}
}

#pragma warning restore 1587
