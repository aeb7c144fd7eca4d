using System;
using System.ServiceModel;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.RemotingHelper;
using QUAVORIX.Utilities.Identity;
using QUAVORIX.Utilities.Win.Soap;

namespace QUAVORIX.SharedLogic
{
    public static partial class ConnectionHelper
    {
        /// <summary>
        /// Where the front-end server serves each transport, after http://host:port or tcp://host:port.
        /// </summary>
        public const string JsonFrontEndEndPointAddress = "/QUAVORIX.FrontEndRPC/";
        public const string RemotingFrontEndObjectUri = "QUAVORIX.FrontEnd.Server.DbAccess";
        public const string WcfFrontEndEndPointAddress = "/QUAVORIX.FrontEnd.Server.DbAccess/IFrontEndDbAccess";

        /// <summary>
        /// Connects to the front-end server that the connection string names, e.g.
        /// "alias@jhttp://host:9090" (JSON-RPC; jhttpc compressed and encrypted), "alias@tcp://host:9091"
        /// (.NET Remoting; tcpc compressed) or "alias@http://host:9092" (WCF). A string with no server
        /// part opens the database of the alias directly through a data access object of this process.
        /// </summary>
        public static bool CreateFrontEndServerObject(ConnectionParameters connParameter, FrontEndIdentity frontEndIdentity, out IFrontEndDbAccess frontendDbAccess, out ServerConnectionTypes connectionType, out string dbAlias)
        {
            UriHelper.NomalizeConnectionString(connParameter.ConnectionString, out dbAlias, out string serverUrl, out bool compressed, out int timeout);
            Factory = null;
            if (serverUrl == "")
            {
                frontendDbAccess = new DbAccess();
                connectionType = ServerConnectionTypes.Undefined;
            }
            else if (serverUrl.StartsWith("jhttp"))
            {
                frontendDbAccess = new JsonDbAccess(serverUrl.Substring(1) + JsonFrontEndEndPointAddress, timeout,
                    compressed || connParameter.Encrypted ? "password" : null, frontEndIdentity);
                connectionType = ServerConnectionTypes.JSonConnection;
            }
            else if (serverUrl.StartsWith("tcp"))
            {
                _channel = ChannelHelper.CreateClientChannel(serverUrl, compressed, timeout);
                frontendDbAccess = (IFrontEndDbAccess)Activator.GetObject(typeof(DbAccess), serverUrl + "/" + RemotingFrontEndObjectUri);
                connectionType = ServerConnectionTypes.RemotingConnection;
            }
            else
            {
                if (timeout <= 0)
                {
                    timeout = 1800;
                }
                Factory = ChannelFactoryHelper.CreateChannelFactory<IFrontEndDbAccess>(serverUrl + WcfFrontEndEndPointAddress, connParameter.Compressed || compressed, connParameter.Encrypted);
                Factory.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(timeout);
                Factory.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(timeout);
                frontendDbAccess = Factory.CreateChannel();
                ((IContextChannel)frontendDbAccess).OperationTimeout = TimeSpan.FromSeconds(timeout);
                connectionType = ServerConnectionTypes.WCFConnection;
            }
            return frontendDbAccess != null;
        }
    }
}
