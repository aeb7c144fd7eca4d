/*
 * VAT override record with the same IVATModification mapping as DbVatModification, but without a
 * date, that can also absorb another modification. Apply first checks
 * VATModificationBase.SameScope. Depending on the method GetModificationMethod reports, it then
 * either edits the description and percent or switches to a replacement VAT ID. Any rejection
 * after the null check is written to the trace log together with a reason.
 */
using System;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities;
using static QUAVORIX.Utilities.VATModificationBase;

namespace QUAVORIX.Core.DataClasses
{
	[DbTableAttribute("vat_overrides")]
	[SerializationMap("DbVatOverride-9876424c-efb6-4458-b1f3-4d74212ed55a")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbVatOverride")]
	[FieldNameConversionMapping("Id", "ID")]
	public class DbVatOverride : LocalDBClassBase, IVATModification
	{
		[DbField("id")]
		public int ID;
		[DbField("vat_id")]
		public int VatID;
		[DbField("country", Nullable = true, NullValue = -1)]
		public int CountryID;
		[DbField("state", Nullable = true, NullValue = -1)]
		public int State;
		[DbField("description", Nullable = true)]
		public string Description;
		[DbField("vat_percent", Nullable = true, NullValue = null)]
		public decimal? Percent;
		[DbField("new_vat_id", Nullable = true, NullValue = null)]
		public int? NewVATId;
		[DbField("region_id", Nullable = true, NullValue = -1)]
		public int RegionID;

		#region IVATModification implementation
		int? IVATModification.CountryId
		{
			get
			{
				return (CountryID > -1) ? CountryID : null;
			}
			set
			{
				CountryID = value ?? -1;
			}
		}
		/// <summary>
		/// Here state uses -1 as its empty value, so State 0 reads as 0, whereas in
		/// DbVatModification it reads as null.
		/// </summary>
		int? IVATModification.State
		{
			get
			{
				return (State > -1) ? State : null;
			}
			set
			{
				State = value ?? -1;
			}
		}
		int? IVATModification.RegionId
		{
			get
			{
				return (RegionID != -1) ? RegionID: null;
			}
			set
			{
				RegionID = value ?? -1;
			}
		}
		string IVATModification.NewVATDescription => Description;
		int? IVATModification.NewVATId => NewVATId;
		decimal? IVATModification.NewVATPercent => Percent;
		int IVATModification.VATId => VatID;
		#endregion
		
		/// <summary>
		/// Returns true only when the modification is non-null, has the same scope and uses one of
		/// the two known methods. A null modification returns false without logging.
		/// </summary>
		public bool Apply(IVATModification myModification)
		{
			var ret = false;
			if (myModification != null)
			{
				if ( VATModificationBase.SameScope(this, myModification, out string reason))
				{
					switch(VATModificationBase.GetModificationMethod(myModification) )
					{
						case VATModificationBase.Method.ModifiesExistingVat:
							// Clears any earlier replacement so the override edits its own VAT
							// again. An empty description or a null percent leaves the current
							// value.
							NewVATId = null;
							if (!String.IsNullOrEmpty(myModification.NewVATDescription))
							{
								Description = myModification.NewVATDescription;
							}
							if (myModification.NewVATPercent.HasValue)
							{
								Percent =  myModification.NewVATPercent.Value;
							}
							ret = true;
							break;
						case VATModificationBase.Method.ReplacingVat:
							// Description and percent are cleared so that only the replacement ID
							// remains. NewVATId.Value throws InvalidOperationException if that ID
							// is null.
							Percent = null;
							Description = null;
							NewVATId = myModification.NewVATId.Value;
							ret = true;
							break;
						default:
							// Overwrites the reason from SameScope so the log says why the method
							// was rejected.
							reason = "Badly defined modification";
							break;
					}
				}
				// Reached both when the scopes differ, carrying SameScope's reason, and when the
				// method is unknown.
				if (!ret)
				{
					Trace.Log("Could not apply modification: " + reason);
				}

			}
			return ret;
		}
	}
}
