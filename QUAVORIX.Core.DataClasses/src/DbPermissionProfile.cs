/*
 * Record for the permission_profiles table giving a profile an integer code, a description, an
 * access level, a linked password policy id and a visibility criteria id.
 */
namespace QUAVORIX.Core.DataClasses
{
    using QUAVORIX.Serialization.XMLs;

    [DbTable("permission_profiles")]
    [SerializationMap("DbPermissionProfile-35b89998-e078-4940-9eac-aed311c0370e")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPermissionProfile")]
    public class DbPermissionProfile
        : LocalDBClassBase
    {
        [DbField("id")]
        public int ID = 0;
        /// <summary>
        /// Part of the unique key and, unlike the string codes of the other tables here, an
        /// integer.
        /// </summary>
        [DbField("code", IsUniqueKeyMember = true)]
        public int Code = 0;
        [DbField("description")]
        public string Description = null;
        [DbField("access_level")]
        public int AccessLevel = 0;
        /// <summary>
        /// Declared Nullable with NullValue 0, so 0 is the value paired with a NULL
        /// password_policy_id column.
        /// </summary>
        [DbField("password_policy_id", Nullable = true, NullValue = 0)]
        public int PasswordPolicyID = 0;
        [DbField("visibility_criteria_id")]
        public int VisibilityId = 0;
    }
}
