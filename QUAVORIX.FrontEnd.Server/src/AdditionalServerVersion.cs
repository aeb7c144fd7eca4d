using System;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// Another server the tills may connect to, with its version and connection strings (the
    /// second one for hand-held clients).
    /// </summary>
    [Serializable]
    public class AdditionalServerVersion : GenericAdditionalServerVersion
    {
        public string ConnectionStringDroid;

        public AdditionalServerVersion()
        {
        }

        public AdditionalServerVersion(string version, string connectionString, string connectionStringDroid)
            : base(version, connectionString)
        {
            ConnectionStringDroid = connectionStringDroid;
        }
    }
}
