/*
 * Writes chained, signed audit records, and only when the country code given at construction is
 * FR. Log uses GetLastLogInfo to read the newest record of the same activity type. It takes that
 * record's client log id plus one and its signature. CalculateLogSignature joins the new record's
 * fields and that previous signature into one comma-separated token, which the
 * RSADigitalSignatureFr instance signs. SaveLog then inserts the record with both signatures, the
 * token and an extract of the signature, so each activity type forms its own chain where each
 * record after the first depends on the one before it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.SharedLogic
{
    public class AuditLogManager
    {
        private readonly DataMgr myDataMgr;
        private readonly IDataAccess myDataAccess;
        private readonly IDigitalSignature digitalSigning;
        /// <summary>
        /// Written into every record; when this is null or empty, Log uses the till id as text
        /// instead.
        /// </summary>
        private readonly string clientSystemCode;
        /// <summary>
        /// Set once in the constructor; Log returns at once unless it equals FR.
        /// </summary>
        private DbSystemParameters.CountryCodes countryCode;

        public static readonly string SYSTEMCODESERVICE = "Service";
        public static readonly string SYSTEMCODEADMIN = "Admin";

        public AuditLogManager(IDataAccess dataAccess, string systemCode, DbSystemParameters.CountryCodes country)
        {
            myDataAccess = dataAccess;
            myDataMgr = new DataMgr(dataAccess);

            clientSystemCode = systemCode;
            countryCode = country;

            digitalSigning = new RSADigitalSignatureFr();
        }

        /// <summary>
        /// Forwards to the full overload with a null authenticated user.
        /// </summary>
        public void Log(long? transactionid, int? transNum, DateTime? transDate, LogActivityType logActivityType, LogActivity activity, string activityNote,
            int? operatorId, int? tillId, string softwareVersion)
        {
            Log(transactionid, transNum, transDate, logActivityType, activity, activityNote, operatorId, null, tillId, softwareVersion);
        }

        public void Log(long? transactionid, int? transNum, DateTime? transDate, LogActivityType logActivityType, LogActivity activity, 
            string activityNote, int? operatorId, string authenticatedUser, int? tillId, string softwareVersion)
        {
            // For any other country, Log draws no sequence number and writes nothing.
            if (countryCode != DbSystemParameters.CountryCodes.FR)
                return;

            // One timestamp serves both the signed token (yyyyMMddHHmmss, invariant culture) and
            // CreationTimestamp, so the stored time and the signed text agree to the second.
            DateTime now = DateTime.Now;

            string stringToSign;

            // The database row id comes from the "audit_Log" sequence and is separate from the
            // per-activity-type client log id computed below.
            int logId = myDataAccess.SelectNextval("audit_Log");

            // With no earlier record of this type, ClientLogId is 0 and the signature is empty, so
            // the first record gets client log id 1.
            LastLogInfo lastLogInfo = GetLastLogInfo(logActivityType);
            
            int clientLogId = lastLogInfo.ClientLogId + 1;

            // activityNote goes into the parameter named activityDescription, so the note is what
            // gets signed. A null operatorId or tillId becomes an empty string through
            // Nullable.ToString.
            string signature = CalculateLogSignature(clientLogId, ((int)activity).ToString(), activityNote, now.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture),
                operatorId.ToString(), tillId.ToString(), lastLogInfo.LastLogSignature, out stringToSign);
            string signatureExtract = digitalSigning.GetExtract(signature);

            string clientSystemCode = this.clientSystemCode;

            // A null tillId also gives an empty string here.
            if (string.IsNullOrEmpty(clientSystemCode))
                clientSystemCode = tillId.ToString();
            
            DbAuditLog auditLogItem = new DbAuditLog
            {
                Id = logId,
                ClientSystemCode = clientSystemCode,
                ClientLogId = clientLogId,
                TransactionId = transactionid,
                TransNum = transNum,
                TransDate = transDate,
                CreationTimestamp = now,
                ActivityType = logActivityType.ToString(),
                ActivityCode = ((int)activity).ToString(),
                ActivityDescription = activity.ToString(),
                ActivityNote = activityNote,
                OperatorId = operatorId,
                TillId = tillId,
                SoftwareVersion = softwareVersion,
                IsFirstSignature = lastLogInfo.LastLogSignature == null || lastLogInfo.LastLogSignature == string.Empty ? OuiNon.Non.ToCharString() : OuiNon.Oui.ToCharString(),
                PreviousSignature = lastLogInfo.LastLogSignature,
                Signature = signature,
                SignatureExtract = signatureExtract,
                SignedToken = stringToSign
            };
            SaveLog(auditLogItem);
        }

        private void SaveLog(DbAuditLog auditLog)
        {
            myDataMgr.InsertRecord(auditLog, false);
        }
        

        /// <summary>
        /// Builds an eight-field token and signs it. Example: log id 5, activity code 3, note "till
        /// open", operator 12, till 4 and previous signature S give
        /// "5,3,till_open,&lt;timestamp&gt;,12,4,&lt;yes/no flag&gt;,S". For a first record, S is
        /// empty and the token ends with the flag and a trailing comma.
        /// </summary>
        private string CalculateLogSignature(int logId, string activityCode, string activityDescription, string activityTimeStamp,
            string operatorId, string tillId, string lastLogSignature, out string stringToSign)
        {
            IList<string> dataToSign = new List<string>
            {
                logId.ToString(),
                activityCode,
                activityDescription,
                activityTimeStamp,
                operatorId,
                tillId,
                (lastLogSignature == null || lastLogSignature == string.Empty ? OuiNon.Non.ToCharString() : OuiNon.Oui.ToCharString()),
                lastLogSignature
            };

            // Null fields become empty strings and spaces become underscores before the fields are
            // joined. The list always has eight entries, so Aggregate never runs on an empty
            // sequence.
            stringToSign = dataToSign.Select(i => i ?? string.Empty).Select(i => i.Replace(" ", "_")).Aggregate((a, b) => a + "," + b);

            string digitalSignature = digitalSigning.GetDigitalSignature(stringToSign);
            // Traces the exact token with its signature.
            Trace.TrcFull("'{0}'->'{1}'", stringToSign, digitalSignature);
            return digitalSignature;
        }


        /// <summary>
        /// Selects the row with the highest id for this activity type, so chain order follows row
        /// id order rather than timestamp.
        /// </summary>
        private LastLogInfo GetLastLogInfo(LogActivityType activityType)
        {
            string query = string.Format("SELECT client_log_id, signature FROM Audit_Log WHERE id = (SELECT MAX(id) FROM Audit_Log WHERE activity_type = {0})",
                SqlHelper.Quote(activityType.ToString()));

            DataTable auditTable = myDataMgr.SelectDataTable(query);

            string lastLogSignature = string.Empty;
            int clientLogId = 0;

            // A null signature column reads as an empty string here because DBNull.ToString
            // returns one.
            if (auditTable != null && auditTable.Rows.Count > 0)
            {
                lastLogSignature = auditTable.Rows[0]["signature"].ToString();
                clientLogId = SafeConvert.ToInt32(auditTable.Rows[0]["client_log_id"]);
            }

            return new LastLogInfo
            {
                LastLogSignature = lastLogSignature,
                ClientLogId = clientLogId
            };
        }
    }


    /// <summary>
    /// Carries the previous record's signature and client log id from GetLastLogInfo to Log.
    /// </summary>
    internal class LastLogInfo
    {
        public string LastLogSignature { get; set; }
        public int ClientLogId { get; set; }
    }

}
