/*
 * Maps a row of vat_overrides, which holds either a new description and percent or a new VAT id
 * for one VAT within a country, state and region scope, and exposes it as IVATModification. Apply
 * folds a further modification into the override when both share a scope.
 * GetModificationLogMessage loads the VAT rows involved to describe any IVATModification as text.
 */
using System;
using QUAVORIX.DbHelper;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.DataClasses.Utilities;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.DataClasses
{
    [DbTable("vat_overrides")]
    public class DbVatOverride : LocalDBClassBase, VATModificationBase.IVATModification
    {
        [DbField("id")]
        public int Id;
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

        /// <summary>
        /// Values of -1 and below read as null, and null is stored back as -1, the column's
        /// NullValue.
        /// </summary>
        int? VATModificationBase.IVATModification.CountryId
        {
            get
            {
                return (CountryID > -1) ? (int?)CountryID : null;
            }
            set
            {
                CountryID = value == null ? -1 : value.Value;
            }
        }

        /// <summary>
        /// State uses -1 as null here, so 0 is a real state, unlike DbVatModification where 0 reads
        /// as null.
        /// </summary>
        int? VATModificationBase.IVATModification.State
        {
            get
            {
                return (State > -1) ? (int?)State : null;
            }
            set
            {
                State = value == null ? -1 : value.Value;
            }
        }

        /// <summary>
        /// Only exactly -1 reads as null.
        /// </summary>
        int? VATModificationBase.IVATModification.RegionId
        {
            get
            {
                return (RegionID != -1) ? (int?)RegionID : null;
            }
            set
            {
                RegionID = value == null ? -1 : value.Value;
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
            get { return this.VatID; }
        }

        /// <summary>
        /// Works only when VATModificationBase.SameScope accepts both. ModifyVAT keeps the override
        /// as a description and percent change: it drops NewVATId and overwrites description and
        /// percent only where the modification gives them. ChangeVATReference makes it a pure
        /// redirect by clearing percent and description and taking the new VAT id. True means the
        /// override changed; a null modification returns false without logging.
        /// </summary>
        public bool Apply(VATModificationBase.IVATModification myModification)
        {
            bool _Result = false;

            if (myModification != null)
            {
                string _Message = null;
                if (VATModificationBase.SameScope(this, myModification, out _Message))
                {
                    switch (VATModificationBase.GetModificationMethod(myModification))
                    {
                        case VATModificationBase.Method.ModifyVAT:
                            this.NewVATId = null;
                            if (!string.IsNullOrEmpty(myModification.NewVATDescription))
                            {
                                this.Description = myModification.NewVATDescription;
                            }
                            if (myModification.NewVATPercent.HasValue)
                            {
                                this.Percent = (decimal)myModification.NewVATPercent;
                            }
                            _Result = true;
                            break;
                        case VATModificationBase.Method.ChangeVATReference:
                            this.Percent = null;
                            this.Description = null;
                            // NewVATId.Value throws if the modification carries no new id.
                            this.NewVATId = myModification.NewVATId.Value;
                            _Result = true;
                            break;
                        default:
                            _Message = "Badly defined modification";
                            break;
                    }
                }

                // Logs the reason from SameScope when scopes differ, or the bad-method text.
                if (!_Result)
                {
                    Trace.Log("Could not apply modification: " + _Message);
                }
            }

            return _Result;
        }

        public string GetModificationMessage(IDataAccess myDataAccess)
        {
            return DbVatOverride.GetModificationLogMessage(this, myDataAccess);
        }

        /// <summary>
        /// Loads the modification's current VAT by id and returns null when the modification or
        /// that VAT is missing. ModifyVAT sets old code, description and percent against the same
        /// code with the new description or percent where given, else the old ones.
        /// ChangeVATReference loads the target VAT, returning null if absent. Any other method
        /// asserts and returns null. Example: VAT 1 'Standard' at 20 with a new percent of 22 gives
        /// VAT '1: Standard' [20%] modified to, then on a second line VAT '1: Standard' [22%].
        /// </summary>
        public static string GetModificationLogMessage(VATModificationBase.IVATModification myModification, IDataAccess myDataAccess)
        {
            string _Result = null;

            if (myModification != null)
            {
                DbVat _CurrentVat = DataMgr.SelectRecord<DbVat>(myDataAccess, myModification.VATId);
                if (_CurrentVat != null)
                {
                    switch (VATModificationBase.GetModificationMethod(myModification))
                    {
                        case VATModificationBase.Method.ModifyVAT:
                            _Result = string.Format("VAT '{0}: {1}' [{2}%] modified to\r\nVAT '{3}: {4}' [{5}%]", _CurrentVat.Code, _CurrentVat.Description, _CurrentVat.Percent, _CurrentVat.Code, !string.IsNullOrEmpty(myModification.NewVATDescription) ? myModification.NewVATDescription : _CurrentVat.Description, myModification.NewVATPercent.HasValue ? (object)myModification.NewVATPercent.Value : _CurrentVat.Percent);
                            break;
                        case VATModificationBase.Method.ChangeVATReference:
                            // The cast of the nullable NewVATId throws if it has no value.
                            DbVat _Description = DataMgr.SelectRecord<DbVat>(myDataAccess, (int)myModification.NewVATId);
                            if (_Description != null)
                            {
                                _Result = string.Format("VAT '{0}: {1}' [{2}%] switched to\r\nVAT '{3}: {4}' [{5}%]", _CurrentVat.Code, _CurrentVat.Description, _CurrentVat.Percent, _Description.Code, _Description.Description, _Description.Percent);
                            }
                            break;
                        default:
                            Trace.Assert(false, "This modification should not be applied!");
                            break;
                    }
                }
            }

            return _Result;
        }
    }
}
