/*
 * Serializable record for the password_histories table: each row keeps a stored password for one
 * operator id, the id of the operator who changed it, and the change date.
 */
namespace QUAVORIX.Core.DataClasses
{
    using System;

    using QUAVORIX.Serialization.XMLs;

    [Serializable]
    [DbTable("password_histories")]
    [SerializationMap("DbPasswordHistories-cd16a10c-3ddd-4a24-ac3c-1aff897d5847")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPasswordHistories")]
    public class DbPasswordHistories
        : LocalDBClassBase
    {
        [DbField("id")]
        public int ID = 0;
        [DbField("operator_id")]
        public int OperatorId = 0;
        [DbField("change_operator_id")]
        public int ChangeOperatorID = 0;
        /// <summary>
        /// Holds a hash, not plain text: the password policy history check passes it to
        /// Encryption.VerifyHash against each new password.
        /// </summary>
        [DbField("password")]
        public string Password;
        [DbField("password_change_date")]
        public DateTime PasswordChangeDate = DateTime.MinValue;

        public DbPasswordHistories()
        {
        }
    }
}
