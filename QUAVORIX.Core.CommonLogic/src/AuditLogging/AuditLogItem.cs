/*
 * Holds one audit log entry as built by AuditLogService: the activity and its context, plus
 * chaining data where Signature covers the entry's fields and PreviousSignature, and SignedToken
 * is the exact string that was signed.
 */
using System;
using QUAVORIX.Utilities;

namespace QUAVORIX.Core.CommonLogic.AuditLogging
{
    public class AuditLogItem
    {
        public string ClientSystemCode;
        public int ClientLogId;
        public long? TransactionId;
        public int? TransNum;
        public DateTime? TransDate;
        public DateTime CreationTimestamp;
        public string ActivityType;
        public string ActivityCode;
        public string ActivityDescription;
        public string ActivityNote;
        public int? OperatorId;
        public string AuthenticatedUser;
        public int? TillId;
        public string SoftwareVersion;
        public string Signature;
        public string SignatureExtract;
        public string IsFirstSignature;
        public string PreviousSignature;
        public string SignedToken;
    }

}
