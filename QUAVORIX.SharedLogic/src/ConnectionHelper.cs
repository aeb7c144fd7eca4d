using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Lifetime;
using System.Security.Cryptography;
using System.ServiceModel;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Identity;

namespace QUAVORIX.SharedLogic
{
    /// <summary>
    /// This class contains some helper methods used to help getting connection.
    /// </summary>
    public static partial class ConnectionHelper
    {
        #region Fields

        /// <summary>
        /// Shared by every caller because it is static.
        /// </summary>
        public static ChannelFactory<IFrontEndDbAccess> Factory;
        private static IChannel _channel;

        #endregion
        #region Public Methods


        /// <summary>
        /// Creates the server object for the given connection string.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="frontEndIdentity">The frontend identity or null</param>
        /// <param name="frontendDbAccess">The server object</param>
        /// <param name="dbAlias">The database alias.</param>
        public static bool CreateFrontEndServerObject(string connectionString, FrontEndIdentity frontEndIdentity, out IFrontEndDbAccess frontendDbAccess, out string dbAlias)
            => CreateFrontEndServerObject(new ConnectionParameters(connectionString), frontEndIdentity, out frontendDbAccess, out _, out dbAlias);

        /// <summary>
        /// Same as the overload above, without a front-end identity; the extra out value of the
        /// inner call is discarded.
        /// </summary>
        public static bool CreateFrontEndServerObject(string connectionString, out IFrontEndDbAccess frontendDbAccess, out string dbAlias)
            => CreateFrontEndServerObject(new ConnectionParameters(connectionString), null, out frontendDbAccess, out _, out dbAlias);

        /// <summary>
        /// Same as the main overload, for the till's settings (QUAVORIX.Utilities.ConnectionParameters).
        /// </summary>
        public static bool CreateFrontEndServerObject(QUAVORIX.Utilities.ConnectionParameters connParameter, FrontEndIdentity frontEndIdentity, out IFrontEndDbAccess frontendDbAccess, out ServerConnectionTypes connectionType, out string dbAlias)
            => CreateFrontEndServerObject(new ConnectionParameters(connParameter.Description, connParameter.ConnectionString, connParameter.Compressed, connParameter.Encrypted, connParameter.FallbackServer, null),
                frontEndIdentity, out frontendDbAccess, out connectionType, out dbAlias);

        #endregion
    }
}
