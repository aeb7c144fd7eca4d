/*
 * Maps a scheduled VAT modification row and exposes it as IScheduledVATModification, with explicit
 * interface properties that turn the sentinel-coded columns into nullable values and ApplyOnDate
 * read from ModificationDate. Its log message is the text DbVatOverride builds for the same
 * change, with the date appended.
 */
using System;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.DataClasses
{
    [DbTable("vat_modifications")]
    public class DbVatModification : LocalDBClassBase, VATModificationBase.IScheduledVATModification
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

        /// <summary>
        /// Values of -1 and below read as null, and null is stored back as -1.
        /// </summary>
        int? VATModificationBase.IVATModification.CountryId
        {
            get
            {
                return (CountryID > -1) ? (int?)CountryID : null;
            }
            set
            {
                CountryID = value ?? -1;
            }
        }

        /// <summary>
        /// State uses 0 as its null marker here, matching the column's NullValue, so 0 and negative
        /// values read as null; DbVatOverride uses -1 instead.
        /// </summary>
        int? VATModificationBase.IVATModification.State
        {
            get
            {
                return (State > 0) ? (int?)State : null;
            }
            set
            {
                State = value ?? 0;
            }
        }

        /// <summary>
        /// Only exactly -1 reads as null; other negative ids pass through.
        /// </summary>
        int? VATModificationBase.IVATModification.RegionId
        {
            get
            {
                return (RegionID != -1) ? (int?)RegionID : null;
            }
            set
            {
                RegionID = value ?? -1;
            }
        }

        string VATModificationBase.IVATModification.NewVATDescription
        {
            get { return this.Description; }
        }

        int? VATModificationBase.IVATModification.NewVATId
        {
            get { return this.NewVATId; }
        }

        decimal? VATModificationBase.IVATModification.NewVATPercent
        {
            get { return this.Percent; }
        }

        int VATModificationBase.IVATModification.VATId
        {
            get { return this.VATID; }
        }

        DateTime VATModificationBase.IScheduledVATModification.ApplyOnDate
        {
            get { return this.ModificationDate; }
        }

        /// <summary>
        /// Delegates to the static overload so the row and any other IScheduledVATModification get
        /// the same text.
        /// </summary>
        public string GetModificationLogMessage(QUAVORIX.DbHelper.IDataAccess myDataAccess)
        {
            return DbVatModification.GetModificationLogMessage(this, myDataAccess);
        }

        /// <summary>
        /// Takes the base text from DbVatOverride.GetModificationLogMessage and appends the apply
        /// date, formatted with the current culture, only when that text is non-empty. A null
        /// result, as for a missing VAT row, a missing target VAT or an unhandled method, is
        /// returned as is, so ApplyOnDate is never read then.
        /// </summary>
        public static string GetModificationLogMessage(VATModificationBase.IScheduledVATModification myScheduledModification, QUAVORIX.DbHelper.IDataAccess myDataAccess)
        {
            string _Result = DbVatOverride.GetModificationLogMessage(myScheduledModification, myDataAccess);
            if (!string.IsNullOrEmpty(_Result))
            {
                _Result += string.Format(" on date {0}", myScheduledModification.ApplyOnDate);
            }
            return _Result;
        }
    }
}
