/*
 * Scheduled VAT change record that names its target VAT, a country, state and region scope, and a
 * new description, percent or replacement VAT ID. Its explicit IVATModification members turn the
 * sentinel int fields into nullable values. ModificationDate is exposed as
 * IScheduledVATModification.ApplyOnDate.
 */
using System;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities;
using static QUAVORIX.Utilities.VATModificationBase;

namespace QUAVORIX.Core.DataClasses
{
	[DbTableAttribute("vat_modifications")]
	[SerializationMap("DbVatModification-3eae5e44-7055-43df-bc60-7381697f5eba")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbVatModification")]
	public class DbVatModification : LocalDBClassBase, IScheduledVATModification, IVATModification
	{
		[DbField("id")]
		public int ID;
		[DbField("vat_id")]
		public int VATID;
		[DbField("country", Nullable = true, NullValue = -1)]
		public int CountryID;
		[DbField("state", Nullable = true, NullValue = 0)]
		public int State;
		[DbField("modification_date", Nullable = false)]
		public DateTime ModificationDate;
		[DbField("description", Nullable = true)]
		public string Description;
		[DbField("vat_percent", Nullable = true, NullValue = null)]
		public decimal? Percent;
		[DbField("new_vat_id", Nullable = true, NullValue = null)]
		public int? NewVATId;
		[DbField("region_id", Nullable = true, NullValue = -1)]
		public int RegionID;

		#region IVATModification implementation
		/// <summary>
		/// Any value above -1 counts as a country, so CountryID 0 reads as 0. Assigning null stores
		/// -1.
		/// </summary>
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
		/// Unlike country and region, state uses 0 as its empty value. Any State of 0 or less reads
		/// as null, and assigning null stores 0.
		/// </summary>
		int? IVATModification.State
		{
			get
			{
				return (State > 0) ? State : null;
			}
			set
			{
				State = value ?? 0;
			}
		}
		/// <summary>
		/// Only exactly -1 reads as null, so a region of -5 is returned as -5.
		/// </summary>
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
		int IVATModification.VATId => VATID;
		#endregion

		#region IScheduledVATModification
		DateTime IScheduledVATModification.ApplyOnDate => ModificationDate;
		#endregion

	}
}
