/*
 * Turns a stored type value, given by name or number, into JobType, mapping null to Undefined;
 * unrecognized names throw.
 */
using System;

namespace QUAVORIX.Admin.StandardForms.Scheduler
{
    public static class JobTypeExtensions
    {
        public static JobType ParseToJobType(this Object jobType)
        {
            return jobType != null ? (JobType) Enum.Parse(typeof(JobType), jobType.ToString()) : JobType.Undefined;
        }
    }
}
