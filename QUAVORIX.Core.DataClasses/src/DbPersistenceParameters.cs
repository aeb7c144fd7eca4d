/*
 * Record for the persistence_parameters table carrying an administrator user name and password; it
 * declares no id field and both values start null.
 */
namespace QUAVORIX.Core.DataClasses
{
    using QUAVORIX.Serialization.XMLs;

    [DbTable("persistence_parameters")]
    [SerializationMap("DbPersistenceParameters-a9bdbe6e-0e9d-4a32-a3c9-5952a9590d6e")]
    public class DbPersistenceParameters
        : LocalDBClassBase
    {
        [DbField("user_admin")]
        public string User = null;
        [DbField("user_password")]
        public string Password = null;
    }
}
