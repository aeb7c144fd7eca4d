/*
 * Holds one audit_log row as plain public fields named for their columns, with no logic of its
 * own. Several reference fields are nullable value types, so a row can lack a transaction, date,
 * operator or till. The signature-related columns are all kept as strings.
 */
using System;
using QUAVORIX.Translation;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.DataClasses
{
    [DbTable("audit_log")]
    [Serializable()]
    public class DbAuditLog : LocalDBClassBase
    {
        [DbField("id")]
        public int Id;
        [DbField("client_system_code")]
        public string ClientSystemCode;
        [DbField("client_log_id")]
        public int ClientLogId;
        /// <summary>
        /// This field is a long, while the other id fields are int. It is nullable, so a row can
        /// exist with no transaction reference.
        /// </summary>
        [DbField("transaction_id")]
        public long? TransactionId;
        [DbField("trans_num")]
        public int? TransNum;
        [DbField("trans_date")]
        public DateTime? TransDate;
        [DbField("creation_timestamp")]
        public DateTime CreationTimestamp;
        [DbField("activity_type")]
        public string ActivityType;
        [DbField("activity_code")]
        public string ActivityCode;
        [DbField("activity_description")]
        public string ActivityDescription;
        [DbField("activity_note")]
        public string ActivityNote;
        [DbField("operator_id")]
        public int? OperatorId;
        [DbField("till_id")]
        public int? TillId;
        [DbField("software_version")]
        public string SoftwareVersion;
        [DbField("signature")]
        public string Signature;
        [DbField("signature_extract")]
        public string SignatureExtract;
        /// <summary>
        /// Declared as string rather than bool, so the column's text is kept exactly as stored.
        /// </summary>
        [DbField("is_first_signature")]
        public string IsFirstSignature;
        [DbField("previous_signature")]
        public string PreviousSignature;
        [DbField("signed_token")]
        public string SignedToken;
    }
}
