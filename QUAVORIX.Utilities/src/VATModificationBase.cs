using System;

namespace QUAVORIX.Utilities
{
	/// <summary>
	/// What a VAT modification (a VAT override or a scheduled VAT change) is and how it is read:
	/// either it changes the description and percent of the VAT itself, or it replaces the VAT
	/// with another one (NewVATId).
	/// </summary>
	public static class VATModificationBase
	{
		public enum Method
		{
			Undefined = 0,
			ModifiesExistingVat = 1,
			ReplacingVat = 2,
			ModifyVAT = ModifiesExistingVat,
			ChangeVATPercent = ModifiesExistingVat,
			ChangeVATReference = ReplacingVat,
		}

		/// <summary>
		/// A change of one VAT, valid in a region or in a country and state; all null means
		/// everywhere.
		/// </summary>
		public interface IVATModification
		{
			int? CountryId { get; set; }
			int? State { get; set; }
			int? RegionId { get; set; }
			string NewVATDescription { get; }
			int? NewVATId { get; }
			decimal? NewVATPercent { get; }
			int VATId { get; }
		}

		/// <summary>
		/// A VAT modification that applies from a given date on.
		/// </summary>
		public interface IScheduledVATModification : IVATModification
		{
			DateTime ApplyOnDate { get; }
		}

		/// <summary>
		/// A new VAT id alone replaces the VAT; a new percent alone modifies it; anything else is
		/// not well defined.
		/// </summary>
		public static Method GetModificationMethod(IVATModification modification)
		{
			if (modification == null)
			{
				return Method.Undefined;
			}
			if (modification.NewVATId.HasValue && !modification.NewVATPercent.HasValue)
			{
				return Method.ReplacingVat;
			}
			if (!modification.NewVATId.HasValue && modification.NewVATPercent.HasValue)
			{
				return Method.ModifiesExistingVat;
			}
			return Method.Undefined;
		}

		/// <summary>
		/// True when both modifications concern the same VAT in the same region, country and
		/// state; otherwise reason tells what differs.
		/// </summary>
		public static bool SameScope(IVATModification first, IVATModification second, out string reason)
		{
			reason = null;
			if (first == null || second == null)
			{
				reason = "Missing modification";
			}
			else if (first.VATId != second.VATId)
			{
				reason = string.Format("Different VAT ({0} / {1})", first.VATId, second.VATId);
			}
			else if (first.RegionId != second.RegionId)
			{
				reason = string.Format("Different region ({0} / {1})", first.RegionId, second.RegionId);
			}
			else if (first.CountryId != second.CountryId || first.State != second.State)
			{
				reason = string.Format("Different country or state ({0}-{1} / {2}-{3})", first.CountryId, first.State, second.CountryId, second.State);
			}
			return reason == null;
		}
	}
}
