/*
 * Looks up scheduler parameter sets, each scoped by scheduler_id and dll_id. The existence check
 * matches id, scheduler and dll together. The list query returns id and description of sets with
 * status 1 for one job and scheduler, ordered by id.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.StandardForms.Scheduler
{
    internal static class ParameterSet
    {
        internal static bool NotExists(object paramSetId, object dllId, object schedId)
        {
            return (Globals.SelectRecord(
                string.Format(
                    "SELECT id FROM scheduler_paramset WHERE id={0} " +
                    "AND scheduler_id={1} AND dll_id={2}"
                    , SafeConvert.ToInt32(paramSetId), SafeConvert.ToInt32(schedId), SafeConvert.ToInt32(dllId)
                    )).GetFieldValue<object>("id") == null);
        }
        /// <summary>
        /// jobId is matched against dll_id, so it is the same value that NotExists takes as dllId.
        /// </summary>
        internal static string GetParametersQuery(object jobId, object schedId)
        {
            return string.Format(
                "SELECT sp.id, sp.description " +
                "FROM scheduler_paramset sp " +
                "WHERE sp.status = 1 and sp.dll_id ={0} AND scheduler_id={1} " +
                "ORDER BY sp.id", SafeConvert.ToInt32(jobId), SafeConvert.ToInt32(schedId));
        }

        /// <summary>
        /// The explicit values fix each member's numeric code, so reordering members leaves the
        /// codes unchanged.
        /// </summary>
        public enum CustomJobParameterType
        {
            String = 0,
            Int = 1,
            Bool = 2,
            Date = 3,
            DateTime = 4,
            List = 5,
        }
    }
}
