/*
 * Holds one row of region_payment_parameters, the payment settings of one payment in one region. A
 * nullable setting left without a value stays unset. IsAllNull reports whether no setting is given
 * at all. It treats MinAmount and MaxAmount as unset when they equal -1, the value their DbField
 * attributes declare as null.
 */
#pragma warning disable 1587
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using QUAVORIX.Core.Debug;

using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Core.DataClasses
{
	/// <remarks/>
	[Serializable]
	[SerializationMapAttribute("DbRegionPaymentParameters-fdca02a3-f015-4e86-bf69-a2872dda5e26")]
	[SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbRegionPaymentParameters")]
	[DbTable("region_payment_parameters")]
	public class DbRegionPaymentParameters:LocalDBClassBase
	{
		/// 
      [DbField("id")]
		public int ID;
		/// 
      [DbField("region_id")]
		public int RegionID;
		/// 
      [DbField("payment_id")]
		public int PaymentID;
		/// 
      [DbField("amount_input")]
		public DbPayment.AmountSpecification? AmountInput;
		/// 
      [DbField("payment_use_mode")]
		public DbPayment.PaymentUseModes? UseMode;
		/// 
      [DbField("open_drawer")]
		public DbPayment.PaymentDrawerModes? OpenDrawer;
		/// 
      [DbField("ask_signature")]
		public Boolean? AskSignature;
		/// 
      [DbField("overtendering_allowed")]
		public Boolean? OvertenderingAllowed;
		/// 
      [DbField("authorization_immediate")]
		public Boolean? AuthorizationImmediate;
		/// 
      [DbField("causal_required")]
		public Boolean? CausalRequired;
		/// 
      [DbField("comment_required")]
		public Boolean? CommentRequired;
		/// 
		public Boolean IsAllNull{
			// Starts at true and ANDs in one test per setting, so any single set field makes the
			// result false. AskSignature = false still counts as set, because only HasValue is
			// tested, not the value.
			get{
				Boolean value = true;
				value &= !AmountInput.HasValue;
				// The two limits are plain decimals, so "unset" means the -1 used by their
				// initializers and NullValue; a limit of 0 counts as set.
				value &= MinAmount == -1;
				value &= MaxAmount == -1;
				value &= !UseMode.HasValue;
				value &= !OpenDrawer.HasValue;
				value &= !AskSignature.HasValue;
				value &= !OvertenderingAllowed.HasValue;
				value &= !AuthorizationImmediate.HasValue;
				value &= !CausalRequired.HasValue;
				value &= !CommentRequired.HasValue;
				return value;
			}
		}

		/// 
		[DbField("min_amount",Nullable=true,NullValue=-1)]
		public Decimal MinAmount = -1;
		/// 
		[DbField("max_amount",Nullable=true,NullValue=-1)]
		public Decimal MaxAmount = -1;
	}
}

#pragma warning restore 1587
