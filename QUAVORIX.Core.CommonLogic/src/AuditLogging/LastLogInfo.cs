/*
 * Last log id and signature; the new entry uses that id plus one.
 */
namespace QUAVORIX.Core.CommonLogic.AuditLogging
{
    public class LastLogInfo
    {
        public string LastLogSignature { get; set; }
        public int ClientLogId { get; set; }
    }
}
