/*
 * Pairs a numeric status with display text so a lookup editor can map result codes to captions.
 */
namespace QUAVORIX.Admin.StandardForms.Scheduler
{
    class JobResult
    {
        public int Status { get; set; }
        public string Message { get; set; }

        public JobResult(int status, string message)
        {
            Status = status;
            Message = message;
        }
    }
}
