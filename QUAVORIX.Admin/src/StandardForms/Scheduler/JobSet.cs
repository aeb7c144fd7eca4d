/*
 * Builds SQL for one scheduler's jobs and reads single fields of a scheduler_dlls row by its id.
 * The scheduler id given at construction feeds only the two query builders, which return text for
 * the caller to run.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.StandardForms.Scheduler
{
    class JobSet
    {
        public object SchedulerId { get; }

        public JobSet(object schedulerValue)
        {
            SchedulerId = schedulerValue;
        }

        internal JobType AsJobType(object dllId)
        {
            return Globals.SelectRecord($"SELECT type FROM scheduler_dlls WHERE id={SafeConvert.ToInt32(dllId)}").GetFieldValue<object>("type").ParseToJobType();
        }
        
        internal object GetSchedulerOfJob(object dllId)
        {
            return Globals.SelectRecord($"SELECT scheduler_id FROM scheduler_dlls WHERE id={SafeConvert.ToInt32(dllId)}").GetFieldValue<object>("scheduler_id");
        }
        
        internal string GetJobsForSchedulerQuery()
        {
            return $"SELECT id, title FROM scheduler_dlls WHERE status=1 AND scheduler_id={SafeConvert.ToInt32(SchedulerId)} ORDER BY id";
        }
        
        /// <summary>
        /// Each row shows as "id - title", so job detail 12 titled Export becomes "12 - Export";
        /// the cast to VARCHAR(5) limits the id text to five characters.
        /// </summary>
        internal string GetContinueWithJobsQuery(int excludeJobId)
        {
            return "SELECT sjd.id, CAST(sjd.id AS VARCHAR(5)) ||' - '|| sd.title FROM scheduler_jobset_details sjd INNER JOIN scheduler_dlls sd ON sjd.dll_id = sd.id " + 
                   $@"WHERE sd.scheduler_id = {SafeConvert.ToInt32(SchedulerId)} AND sjd.id <> {excludeJobId} ORDER BY sjd.id";
        }
    }
}
