/*
 * Describes one audit log entry mapped to the audit_log table. It holds the client system and its
 * log ID, optional transaction, operator and till references, the activity type, code, description
 * and note, and signature data. No field has an initializer, so every field starts at its language
 * default.
 */
using System;

using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [SerializationMap("DbAuditLog-9f0bb358-fac5-4e41-8e2c-2477c961779f")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbAuditLog")]
    [DbTable("audit_log")]
    public class DbAuditLog : LocalDBClassBase
    {
        [DbField("id")]
        public int Id;

        [DbField("client_system_code")]
        public string ClientSystemCode;

        [DbField("client_log_id")]
        public int ClientLogId;

        /// <summary>
        /// The transaction fields are nullable, so an entry can carry no transaction reference.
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

        [DbField("authenticated_user")]
        public string AuthenticatedUser;

        [DbField("till_id")]
        public int? TillId;

        [DbField("software_version")]
        public string SoftwareVersion;

        [DbField("signature")]
        public string Signature;

        [DbField("signature_extract")]
        public string SignatureExtract;

        /// <summary>
        /// Typed as a string rather than a bool.
        /// </summary>
        [DbField("is_first_signature")]
        public string IsFirstSignature;

        [DbField("previous_signature")]
        public string PreviousSignature;

        [DbField("signed_token")]
        public string SignedToken;
    }
}
