/*
 * Maps one row of the ss_clients table onto a serializable object, binding each public field to
 * its column through DbField. ClientIdentifier is the only unique key member.
 * SecurityRegistrationLimit is a nullable column held as DateTime?, so an absent limit stays null
 * instead of becoming a default date.
 */
using System;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Represent the Database's record of the same name.
    /// </summary>
    [SerializationMap("DbSSClient-3b673fee-8d2e-4838-9596-20b21bb001ca")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbSSClient")]
    [DbTable("ss_clients")]
    [Serializable]
    public class DbSSClient : LocalDBClassBase
    {
        [SerializationMap("DbSSClient+SecurityStatuses-0be3f1df-7e71-4e1a-b039-7589deda6c8e")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbSSClient+SecurityStatuses")]
        public enum SecurityStatuses : int
        {
            NotRegistered = 0,
            RegisterWithOTP = 1,
            RegisterAuto = 2,
            Registered = 3,
            Registration = 4,
            /// <summary>
            /// None aliases NotRegistered, so both names equal 0, and formatting that value as text
            /// may print either name.
            /// </summary>
            None = NotRegistered
        }

        [DbField("id")]
        public int ID;
        [DbField("client_identifier", IsUniqueKeyMember = true)]
        public string ClientIdentifier;
        [DbField("security_status")]
        public SecurityStatuses SecurityStatus;
        [DbField("security_registration_limit", Nullable = true)]
        public DateTime? SecurityRegistrationLimit;

        public DbSSClient()
        { }
    }
}
