/*
 * Builds signed audit log entries that are chained to each other. GetAuditLogItem asks the helper
 * for the last entry of the same activity type, numbers the new entry one higher, and signs a
 * comma-joined string of its fields together with the previous signature, so each entry depends on
 * the one before it. The item is only returned, not stored. The caller must persist it before the
 * next call for that type, or both calls get the same ClientLogId and PreviousSignature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Utilities;

namespace QUAVORIX.Core.CommonLogic.AuditLogging
{
    public class AuditLogService : IAuditLogService
    {
        readonly IAuditLogServiceHelper _helper;
        readonly IDigitalSignature _digitalSigning;
        
        public AuditLogService(IAuditLogServiceHelper helper)
        {
            _helper = helper;
            // The signer is created here rather than injected, so every instance of the service
            // signs and extracts in the same way.
            _digitalSigning = new RSADigitalSignatureFr();
        }

        public AuditLogItem GetAuditLogItem(long? transactionid, int? transNum, DateTime? transDate, LogActivityType logActivityType, LogActivity activity, string activityNote, int? operatorId, string authenticatedUser, int? tillId, string softwareVersion, string clientSystemCode)
        {
            // Without a helper there is no previous entry to chain to, so no item is produced.
            if (_helper == null) return null;

            //BNKLIST000535 - Log Limit (Part 1)
            // Read last signature in the same logActivityType
            // Calculate this signature
            // create target AuditLogItem and record this signature
            DateTime creationTimestamp = DateTime.Now;

            LastLogInfo lastLogInfo = _helper.GetLastLogInfo(logActivityType);

            int clientLogId = lastLogInfo.ClientLogId + 1;

            // A nullable int with no value gives an empty string here, so a missing operator or
            // till leaves an empty field in the signed string.
            string signature = CalculateLogSignature(clientLogId, ((int)activity).ToString(), activityNote, creationTimestamp.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture), operatorId.ToString(), tillId.ToString(), lastLogInfo.LastLogSignature, out var concatenatedStringSigned);
            string signatureExtract = _digitalSigning.GetExtract(signature);
            var systemCode = clientSystemCode;
            // The till number becomes the system code only when no code was given and a till is
            // known; otherwise the given value is kept, even if it is null or empty.
            if (string.IsNullOrEmpty(systemCode) && tillId.HasValue)
            {
                systemCode = tillId.ToString();
            }

            // IsFirstSignature holds the Non string when the helper reports no previous signature
            // and the Oui string otherwise, matching the flag inside the signed string.
            AuditLogItem auditLogItem = new AuditLogItem
            {
                ClientSystemCode = systemCode,
                ClientLogId = clientLogId,
                TransactionId = transactionid,
                TransNum = transNum,
                TransDate = transDate,
                CreationTimestamp = creationTimestamp,
                ActivityType = logActivityType.ToString(),
                ActivityCode = ((int)activity).ToString(),
                ActivityDescription = activity.ToString(),
                ActivityNote = activityNote,
                OperatorId = operatorId,
                AuthenticatedUser = authenticatedUser,
                TillId = tillId,
                SoftwareVersion = softwareVersion,

                IsFirstSignature = string.IsNullOrEmpty(lastLogInfo.LastLogSignature) ? OuiNon.Non.ToCharString() : OuiNon.Oui.ToCharString(),
                PreviousSignature = lastLogInfo.LastLogSignature,
                Signature = signature,
                SignatureExtract = signatureExtract,

                SignedToken = concatenatedStringSigned
            };
            return auditLogItem;
        }


        /// <summary>
        /// Joins eight fields in a fixed order: log id, activity code, the value passed as
        /// activityDescription (GetAuditLogItem passes the note), timestamp, operator, till, the
        /// flag and the last signature. Each null becomes empty and each space becomes an
        /// underscore before signing. Example: id 5, code 40, note "end of day", no operator, till
        /// 3 and previous "abc" give "5,40,end_of_day,&lt;timestamp&gt;,,3,&lt;Oui flag&gt;,abc".
        /// Reordering or adding fields changes every new signature.
        /// </summary>
        private string CalculateLogSignature(int logId, string activityCode, string activityDescription, string activityTimeStamp, string operatorId, string tillId, string lastLogSignature, out string stringToSign)
        {
            IList<string> ownerParams = new List<string>();
            ownerParams.Add(logId.ToString());
            ownerParams.Add(activityCode);
            ownerParams.Add(activityDescription);
            ownerParams.Add(activityTimeStamp);
            ownerParams.Add(operatorId);
            ownerParams.Add(tillId);
            ownerParams.Add(string.IsNullOrEmpty(lastLogSignature) ? OuiNon.Non.ToCharString() : OuiNon.Oui.ToCharString());
            ownerParams.Add(lastLogSignature);

            //replace null with string.Empty
            IEnumerable<string> cleanedInput = ownerParams.Select(i => i ?? string.Empty);
            IEnumerable<string> replacedInput = cleanedInput.Select(i => i.Replace(" ", "_"));
            // The list always has eight items, so Aggregate without a seed always has a first
            // element to start from.
            stringToSign = replacedInput.Aggregate((current, item) => current + "," + item);
            return _digitalSigning.GetDigitalSignature(stringToSign);
        }
    }
}
