/*
 * VAT rate record that can take in a modification. Apply copies the description, percent and
 * translations from an IVATModification onto this rate, but only when GetModificationMethod
 * reports ModifiesExistingVat, and it returns whether it did so.
 */
using System;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities;
using static QUAVORIX.Utilities.VATModificationBase;

namespace QUAVORIX.Core.DataClasses
{
	[DbTableAttribute("vats")]
	[SerializationMap("DbVat-90789205-49e1-4930-a813-afbe2351f655")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbVat")]
	public class DbVat : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;
		[DbField("code", IsUniqueKeyMember = true)]
		public string Code;
		[DbField("description")]
		public string Description;
		[DbField("notes")]
		public string Notes;
		[DbField("vat_percent", Nullable = false, NullValue = -1)]
		public decimal Percent;
		[DbField("visibility_criteria_id")]
		public int VisibilityCriteriaId;

		/// <summary>
		/// Returns false and changes nothing for a null modification or any other method. A null or
		/// empty NewVATDescription keeps the current description, and a null NewVATPercent keeps
		/// the current percent.
		/// </summary>
		public bool Apply(IVATModification myModification)
		{
			var ret = false;
			if (
				(myModification != null) &&
				(VATModificationBase.GetModificationMethod(myModification) ==
				VATModificationBase.Method.ModifiesExistingVat)
			)
			{
				if (!String.IsNullOrEmpty(myModification.NewVATDescription))
				{
					Description = myModification.NewVATDescription;
				}
				if (myModification.NewVATPercent.HasValue)
				{
					Percent = myModification.NewVATPercent.Value;
				}
				// Translations are taken over only when the modification is itself a
				// LocalDBClassBase record, as DbVatModification and DbVatOverride are.
				if (myModification is LocalDBClassBase modificationLDB)
				{
					// Applies overriden translations
					Translations = modificationLDB.Translations;
				}
				ret = true;
			}
			return ret;
		}
	}
}
