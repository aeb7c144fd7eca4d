/*
 * Builds a client object implementing IAdminDbAccess from connection parameters, choosing the
 * transport from the server URL parsed out of the connection string. An empty URL gives an
 * in-process DbAccess, a "jhttp" prefix gives a JSON client, a "tcp" prefix gives a .NET Remoting
 * proxy, and any other URL gives a WCF channel. The two shorter overloads only supply defaults and
 * forward to the full one. Each call overwrites the static AdminDbAccessFactory, so it reflects
 * only the most recent connection and is shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.ServiceModel;
using QUAVORIX.Admin.Server;
using QUAVORIX.DbHelper;
using QUAVORIX.RemotingHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Identity;
using QUAVORIX.Utilities.Win;
using QUAVORIX.Utilities.Win.Dbg;
using QUAVORIX.Utilities.Win.Soap;
using ConnectionParameters = QUAVORIX.Utilities.ConnectionParameters;

namespace QUAVORIX.Admin.Server
{
    public static class AdminConnectionHelper
    {
        /// <summary>
        /// Non-null only after a WCF connection; any later call of another kind sets it back to
        /// null.
        /// </summary>
        public static ChannelFactory<IAdminDbAccess> AdminDbAccessFactory;
        /// <summary>
        /// Holds the client channel created for the most recent tcp connection.
        /// </summary>
        static IChannel _channel;
        /// <summary>
        /// Defaults are addEndPointAddress true and no service version.
        /// </summary>
        public static bool CreateAdminServerObject(ConnectionParameters connParameter, out IAdminDbAccess adminDbAccess, out ServerConnectionTypes connectionType, out string dbAlias)
        {
            return AdminConnectionHelper.CreateAdminServerObject(connParameter, true, string.Empty, out adminDbAccess, out connectionType, out dbAlias);
        }
        /// <summary>
        /// Passes an empty service version.
        /// </summary>
        public static bool CreateAdminServerObject(ConnectionParameters connParameter, bool addEndPointAddress, out IAdminDbAccess adminDbAccess, out ServerConnectionTypes connectionType, out string dbAlias)
        {
            return AdminConnectionHelper.CreateAdminServerObject(connParameter, addEndPointAddress, string.Empty, out adminDbAccess, out connectionType, out dbAlias);
        }
        /// <summary>
        /// dbAlias is filled from the connection string in every branch, whatever the transport.
        /// </summary>
        public static bool CreateAdminServerObject(ConnectionParameters connParameter, bool addEndPointAddress, string serviceVersion, out IAdminDbAccess adminDbAccess, out ServerConnectionTypes connectionType, out string dbAlias)
        {
            string serverUrl;
            bool encrypted;
            int bufferTimeout;
            // The URL prefix produced here selects the branch below, and bufferTimeout is reused
            // as the timeout in seconds.
            UriHelper.NomalizeConnectionString(connParameter.ConnectionString, out dbAlias, out serverUrl, out encrypted, out bufferTimeout);
            // With no server URL the admin data access runs in this process, and the connection
            // type is Undefined.
            if (serverUrl == "")
            {
                AdminDbAccessFactory = null;
                adminDbAccess = new DbAccess();
                connectionType = ServerConnectionTypes.Undefined;
                return adminDbAccess != null;
            }

            else if (serverUrl.StartsWith("jhttp"))
            {
                // Secrets are read from the directory two levels above the folder that holds the
                // entry assembly.
                AdminIdentity identity = new AdminIdentity(FileSystemSecretManager.Create(Directory.GetParent(Assembly.GetEntryAssembly().Location).Parent.Parent.FullName));

                serverUrl = serverUrl.Substring(1);
                // With addEndPointAddress the standard JSON admin endpoint is appended; otherwise
                // only "-" plus the version is appended, or nothing when no version is given.
                var jsonRpcEndpointAddress = addEndPointAddress ? HttpUtility.JsonAdminEndPointAddress : (string.IsNullOrEmpty(serviceVersion) ? string.Empty : "-" + serviceVersion);
                serverUrl = serverUrl + jsonRpcEndpointAddress;
                AdminDbAccessFactory = null;
                adminDbAccess = new JsonDbAccess(serverUrl, bufferTimeout, encrypted ? "password" : null, identity);
                connectionType = ServerConnectionTypes.JSonConnection;
            }

            else if (serverUrl.StartsWith("tcp"))
            {
                // The client channel is created before the proxy below is requested.
                _channel = ChannelHelper.CreateClientChannel(serverUrl, encrypted, bufferTimeout);
                _channel.GetHashCode();
                AdminDbAccessFactory = null;
                // Activator.GetObject only builds a proxy for the URL plus the full type name, so
                // an unreachable server shows up on the first call, not here.
                adminDbAccess = (QUAVORIX.Admin.Server.DbAccess)System.Activator.GetObject(typeof(QUAVORIX.Admin.Server.DbAccess), serverUrl + "/QUAVORIX.Admin.Server.DbAccess");
                connectionType = ServerConnectionTypes.RemotingConnection;
            }
            else
            {
                string wcfAdminEndpoint;
                if (!string.IsNullOrEmpty(serviceVersion))
                {
                    // With a version, the last character of the base address is dropped and "-"
                    // plus the version is appended.
                    wcfAdminEndpoint = HttpUtility.WcfAdminEndPointAddressBase.Remove(HttpUtility.WcfAdminEndPointAddressBase.Length - 1) + "-" + serviceVersion;
                }
                else
                {
                    wcfAdminEndpoint = addEndPointAddress ? HttpUtility.WcfAdminEndPointAddress : HttpUtility.WcfAdminEndPointAddressBase;
                }
                AdminDbAccessFactory = ChannelFactoryHelper.CreateChannelFactory<IAdminDbAccess>(serverUrl + wcfAdminEndpoint, connParameter.Compressed, connParameter.Encrypted);
                // A zero or negative timeout falls back to 1800 seconds, which is then used for
                // the send, receive, close and operation timeouts.
                if (bufferTimeout <= 0)
                {
                    bufferTimeout = 1800;
                }
                AdminDbAccessFactory.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(bufferTimeout);
                AdminDbAccessFactory.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(bufferTimeout);
                AdminDbAccessFactory.Endpoint.Binding.CloseTimeout = TimeSpan.FromSeconds(bufferTimeout);
                // Behaviors must be added before CreateChannel opens the factory.
                AdminDbAccessFactory.Endpoint.EndpointBehaviors.Add(new DebugValidationBehavior());
                adminDbAccess = AdminDbAccessFactory.CreateChannel();
                ((IContextChannel)adminDbAccess).OperationTimeout = TimeSpan.FromSeconds(bufferTimeout);
                connectionType = ServerConnectionTypes.WCFConnection;
            }
            return adminDbAccess != null;
        }
    }
}
