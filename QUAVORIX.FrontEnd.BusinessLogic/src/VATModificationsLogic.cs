/*
 * Decides whether VAT modification records apply to a VAT code and carries them out, through a
 * lazily created shared instance. The scheduled ShouldApply adds a bookkeeping-date check and
 * defers to the plain one, which matches on VAT id and then on scope: no scope, a matching region,
 * or matching country and state. Apply either changes the rate on the given DbVat or swaps the
 * caller's reference to another VAT record loaded through data access, and its calls are
 * serialised on one lock.
 */
using System;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using V = QUAVORIX.Utilities.VATModificationBase;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class VATModificationsLogic
    {
        private static VATModificationsLogic valueOfInstance;
        private readonly object _lockObject = new object();

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static VATModificationsLogic Instance => valueOfInstance ?? (valueOfInstance = new VATModificationsLogic());

        public bool ShouldApply(DbVat targetVat, V.IVATModification vatModification, DbSystemParameters systemParameters)
        {
            bool rslt = false;
            if (targetVat?.ID == vatModification.VATId)
            {
                // A record with no region, country or state applies everywhere. Otherwise it
                // applies when a configured region with an ID above zero has its RegionId, or when
                // both country and state equal the system parameters; e.g. RegionId 3 with regions
                // {0, 3} applies, while RegionId 0 never passes the region test.
                rslt = (vatModification.RegionId == null && vatModification.CountryId == null && vatModification.State == null) ||
                                        systemParameters.Regions
                                            .Where(r => r.ID > 0)
                                            .Any(r => r.ID == vatModification.RegionId) ||
                                        (vatModification.CountryId == (int)systemParameters.Country &&
                                        vatModification.State == systemParameters.State);
            }

            return rslt;
        }
        public bool ShouldApply(DbVat targetVat, V.IScheduledVATModification vatScheduledModification, DbSystemParameters systemParameters, DateTime bookkeepingDate)
        {
            bool rslt = false;
            if (targetVat?.ID == vatScheduledModification.VATId)
            {
                // ApplyOnDate must not be later than the bookkeeping date, and equal dates apply.
                rslt = vatScheduledModification.ApplyOnDate <= bookkeepingDate && ShouldApply(targetVat, vatScheduledModification, systemParameters);
            }

            return rslt;
        }
        public bool Apply(V.IVATModification myVATModification, DbSystemParameters.CountryCodes myCountry, IDataAccess dataAccess,
                          ref DbVat targetVat)
        {
            lock (_lockObject)
            {
                bool rslt = false;
                var method = V.GetModificationMethod(myVATModification);
                Trace.Assert(method != V.Method.Undefined, "VAT modification record is not well defined");
                if (targetVat != null)
                {
                    //In France, VAT rate cannot be modified for a given VAT code
                    if (method == V.Method.ChangeVATPercent)
                    {
                        // With country code 250 a rate change is refused and only logged, so the
                        // result stays false.
                        if ((int)myCountry != 250)
                        {
                            rslt = targetVat.Apply(myVATModification);
                        }
                        else
                        {
                            Trace.Log($"Cannot change VAT% assigned to vat code {targetVat.Code} from {targetVat.Percent}% to {myVATModification.NewVATPercent}%");
                        }
                    }
                    else if (myVATModification.NewVATId != null)
                    {
                        // Already pointing at the target VAT counts as success without a lookup;
                        // with a null dataAccess and a different id the result stays false.
                        rslt = (targetVat.ID == myVATModification.NewVATId.Value);
                        if (!rslt && dataAccess != null)
                        {
                            var newVAT = DataMgr.SelectRecord<DbVat>(dataAccess, myVATModification.NewVATId.Value);
                            rslt = newVAT != null;
                            if (rslt)
                            {
                                // The caller's reference now points at the loaded record; the
                                // previous DbVat object itself is left unchanged.
                                targetVat = newVAT;
                            }
                            else
                            {
                                Trace.Log($"Cannot switch from VAT id = {targetVat.ID} to VAT id = {myVATModification.NewVATId} (VAT not found)");
                            }
                        }
                    }
                }

                return rslt;
            }
        }
    }
}
