/*
 * Abstract serializable base pairing a version string with a connection string; the parameterless
 * constructor leaves both fields null.
 */
using System;

namespace QUAVORIX.SharedData.DbData
{
    [Serializable]
    public abstract class GenericAdditionalServerVersion
    {
        public string Version;
        public string ConnectionString;

        public GenericAdditionalServerVersion()
        {

        }
        public GenericAdditionalServerVersion(string ver, string connection)
        {
            Version = ver;
            ConnectionString = connection;
        }
    }
}
