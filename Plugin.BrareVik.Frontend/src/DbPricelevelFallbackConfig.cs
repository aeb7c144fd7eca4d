/*
 * Record type for REST_FR_PLFALLBACKCONFIGS. Each row says that, under one fallback scheduling, a
 * price level falls back to an alternative price level with a Decimal priority.
 * ManageScheduledPricelevelFallbackModifications reads the rows of the chosen scheduling and
 * copies them into pricelevel_fallbacks.
 */
using System;

using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Translation;

namespace Plugin.BrareVik.Frontend
{
    [DbTable("REST_FR_PLFALLBACKCONFIGS")]
    public class DbPricelevelFallbackConfig : LocalDBClassBase
    {
        public const string TblName = "REST_FR_PLFALLBACKCONFIGS";
        public const string FldNameId = "ID";
        [DbField("ID")]
        public int Id;
        public const string FldNameFallbackSchedulingId = "RESTFRPLFALLBACKSCHEDULING_ID";
        [DbField("RESTFRPLFALLBACKSCHEDULING_ID")]
        public int FallbackSchedulingId;
        public const string FldNamePricelevelId = "PRICELEVEL_ID";
        [DbField("PRICELEVEL_ID")]
        public int PricelevelId;
        public const string FldNameAlternativePricelevelId = "ALT_PRICELEVEL_ID";
        [DbField("ALT_PRICELEVEL_ID")]
        public int AlternativePricelevelId;
        public const string FldNamePriority = "PRIORITY";
        [DbField("PRIORITY")]
        public Decimal Priority;

        /// <summary>
        /// Prints every column as NAME: value; this text appears in the trace message logged when
        /// applying this row fails.
        /// </summary>
        public override string ToString()
        {
            return "ID: " + Id + " RESTFRPLFALLBACKSCHEDULING_ID: " + FallbackSchedulingId + " PRICELEVEL_ID: " + PricelevelId + " ALT_PRICELEVEL_ID: " + AlternativePricelevelId + " PRIORITY: " + Priority;
        }
    }
}
