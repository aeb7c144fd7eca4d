/*
 * Writes signed, chained audit entries and does nothing unless the country is FR. Each Log call
 * reads the latest entry of the same activity type and gives the new entry the next client log id.
 * It then signs the entry's values together with the previous signature and inserts the record.
 * Each signature therefore depends on the one before it in its activity type, and the entries must
 * be written one after another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// QUAVORIX.Admin logs only for country=FR; all auditing logic moved to plugin FiscalFrance
    /// </summary>
    [Obsolete("QUAVORIX.Admin logs only for country=FR; all auditing logic moved to plugin FiscalFrance")]
    public class AuditLogManager
    {
        /// <summary>
        /// Computes both the signature and the shortened extract stored with each entry.
        /// </summary>
        private readonly IDigitalSignature _digitalSigning;
        private DbSystemParameters.CountryCodes _countryCode;
        /// <summary>
        /// Written as ClientSystemCode on every entry.
        /// </summary>
        private const string ClientSystemCode = "Admin";

        public AuditLogManager(string dbAlias, DbSystemParameters.CountryCodes countryCode)
        {
            _countryCode = countryCode;
            _digitalSigning = new RSADigitalSignatureFr();
        }

        /// <summary>
        /// Changes the country after construction, which switches logging on or off.
        /// </summary>
        public void Init(DbSystemParameters.CountryCodes countryCode)
        {
            _countryCode = countryCode;
        }

        public void Log(long? transactionId, int? transNum, DateTime? transDate, LogActivityType logActivityType, LogActivity activity, string activityNote, int? operatorId, int? tillId, string softwareVersion)
        {
            // Same as the full overload, with no authenticated user.
            Log(transactionId, transNum, transDate, logActivityType, activity, activityNote, operatorId, null, tillId, softwareVersion);
        }

        public void Log(long? transactionId, int? transNum, DateTime? transDate, LogActivityType logActivityType, LogActivity activity, string activityNote, int? operatorId, string authenticatedUser, int? tillId, string softwareVersion)
        {
            if (_countryCode != DbSystemParameters.CountryCodes.FR)
                return;

            var now = DateTime.Now;

            // calculate new signature
            LastLogInfo lastLogInfo = GetLastLogInfo(logActivityType);
            // The counter runs per activity type. For example, a latest id of 41 gives 42, and no
            // earlier entry gives 0 + 1 = 1.
            var logId = lastLogInfo.ClientLogId + 1;
            // The time is formatted with the invariant culture, so the signed text doesn't depend
            // on locale. A null operator or till becomes an empty string.
            var signature = CalculateLogSignature(logId, ((int)activity).ToString(), activityNote, now.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture), operatorId.ToString(), tillId.ToString(), lastLogInfo.LastLogSignature, out var stringToSign);
            var signatureExtract = _digitalSigning.GetExtract(signature);

            // save audit log to db
            var log = new DbAuditLog
            {
                ClientSystemCode = ClientSystemCode,
                ClientLogId = logId,
                TransactionId = transactionId,
                TransNum = transNum,
                TransDate = transDate,
                CreationTimestamp = now,
                ActivityType = logActivityType.ToString(),
                ActivityCode = ((int)activity).ToString(),
                ActivityDescription = activity.ToString(),
                ActivityNote = activityNote,
                OperatorId = operatorId,
                AuthenticatedUser = authenticatedUser,
                TillId = tillId,
                SoftwareVersion = softwareVersion
            };

            // The flag is "N" when there is no previous signature and "O" otherwise. The same rule
            // is applied inside the signed text.
            log.IsFirstSignature = string.IsNullOrEmpty(lastLogInfo.LastLogSignature) ? "N": "O";
            log.PreviousSignature = lastLogInfo.LastLogSignature;
            log.Signature = signature;
            log.SignatureExtract = signatureExtract;
            log.SignedToken = stringToSign;

            // Turns the entry into a record for its table and inserts it.
            DbDataRecord r = LocalDatabase.SetRecord(log, log.GetTableName());
            Components.Globals.InsertRecord(ref r, true);
        }

        private string CalculateLogSignature(int logId, string activityCode, string activityDescription, string activityTimeStamp, string operatorId, string tillId, string lastLogSignature, out string stringToSign)
        {
            // The order of these values fixes the signed text, so changing it changes every
            // signature.
            var values = new List<string> { logId.ToString(), activityCode, activityDescription, activityTimeStamp, operatorId, tillId, string.IsNullOrEmpty(lastLogSignature) ? "N": "O", lastLogSignature};

            // Nulls become empty, spaces become underscores, and the values are joined with
            // commas. For example, 42, "5" and "a b" start the text as "42,5,a_b".
            stringToSign = values.Select(i => i ?? string.Empty).Select(i => i.Replace(" ", "_")).Aggregate((a, b) => a + ',' + b);

            var sig = _digitalSigning.GetDigitalSignature(stringToSign);
            Trace.TrcFull("'{0}'->'{1}'", stringToSign, sig);
            return sig;
        }

        private LastLogInfo GetLastLogInfo(LogActivityType activityType)
        {
            // get signature of last audit log with given type
            string signature = string.Empty;
            int clientLogId = 0;
            // The latest entry is the highest id within the activity type.
            string sql = $@"SELECT client_log_id, signature FROM audit_log WHERE id = (SELECT MAX(id) FROM audit_log WHERE activity_type = {SqlHelper.Quote(activityType.ToString())})";
            var res = Components.Globals.SelectDataTable(sql);
            if (res != null && res.Rows.Count > 0)
            {
                signature = res.Rows[0]["signature"].ToString();
                clientLogId = SafeConvert.ToInt32(res.Rows[0]["client_log_id"]);
            }

            // With no earlier entry, the signature is empty and the id is 0.
            return new LastLogInfo
            {
                LastLogSignature = signature,
                ClientLogId = clientLogId
            };
        }
    }

    [Obsolete("QUAVORIX.Admin logs only for country=FR; all auditing logic moved to plugin FiscalFrance")]
    internal class LastLogInfo
    {
        public string LastLogSignature { get; set; }
        public int ClientLogId { get; set; }
    }
}
