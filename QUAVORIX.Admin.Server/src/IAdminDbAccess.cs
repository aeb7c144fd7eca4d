/*
 * Declares a WCF contract whose one operation returns the main server version and any additional
 * versions through out parameters. The known-type attributes let DBNull and FontStyle values
 * travel through the contract's serialization.
 */
using System;
using System.ServiceModel;
using QUAVORIX.SharedData.AdminServices;

namespace QUAVORIX.Admin.Server
{
    /// <summary>
    /// This class is for compatibility versions before 4.6.0 only.
    /// </summary>
    [ServiceContract]
    [ServiceKnownType(typeof(DBNull))]
    [ServiceKnownType(typeof(System.Drawing.FontStyle))]
    [Obsolete("Use QUAVORIX.SharedData.DbData.IAdminDbAccess. This class is for backward compatibility (before 4.6.0) when using the server redirection.")]
    public interface IAdminDbAccess 
    {
        [OperationContract]
        [Obsolete("Use GetRunningServerVersions in QUAVORIX.SharedData.DbData.IAdminDbAccess. This method is for backward compatibility (before 4.6.0) when using the server redirection.")]
        void GetServerVersions(out string mainVersion, out AdditionalServerVersion[] additionalVersions);
    }
}
