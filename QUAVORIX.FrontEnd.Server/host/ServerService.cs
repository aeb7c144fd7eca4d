using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.ServiceModel;
using System.ServiceProcess;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.RemotingHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Utilities;

namespace QUAVORIX.ServerService
{
    /// <summary>
    /// Serves one DbAccess to the tills on the transports of the appSettings: JSON-RPC over http
    /// (jsonrpc-port, the tills' jhttp://), .NET Remoting over tcp (remoting-port, tcp://) and, when
    /// wcf-port is set, WCF over http (http://); all on listen-address. The Admin's DbAccess (117) is
    /// served beside it on the same ports (/QUAVORIX.AdminRPC/, QUAVORIX.Admin.Server.DbAccess).
    /// </summary>
    public class ServerService : ServiceBase
    {
        private DbAccess _dbAccess;
        private DbAccessJsonRpc _jsonRpc;
        private IChannel _remotingChannel;
        private ServiceHost _wcfHost;
        private QUAVORIX.Admin.Server.DbAccess _adminDbAccess;
        private AdminDbAccessJsonRpc _adminJsonRpc;
        private ServiceHost _adminWcfHost;

        /// <summary>
        /// Where the Admin's remoting client (117's AdminConnectionHelper) asks for the Admin's DbAccess.
        /// </summary>
        private const string AdminRemotingObjectUri = "QUAVORIX.Admin.Server.DbAccess";

        public ServerService()
        {
            ServiceName = ServiceSupport.GetServiceName("QUAVORIX.ServerService");
        }

        protected override void OnStart(string[] args)
        {
            NameValueCollection settings = ConfigurationManager.AppSettings;
            string address = settings["listen-address"] ?? "127.0.0.1";
            _dbAccess = new DbAccess();

            int jsonPort = Convert.ToInt32(settings["jsonrpc-port"] ?? "9090");
            string jsonUrl = "http://" + address + ":" + jsonPort + ConnectionHelper.JsonFrontEndEndPointAddress;
            _jsonRpc = new DbAccessJsonRpc(jsonUrl, Convert.ToInt32(settings["min-pool-threads"] ?? "0"), Convert.ToInt32(settings["max-pool-threads"] ?? "0"), _dbAccess);
            Report("JSON-RPC (jhttp) on " + jsonUrl);
            _adminDbAccess = new QUAVORIX.Admin.Server.DbAccess();
            string adminJsonUrl = "http://" + address + ":" + jsonPort + HttpUtility.JsonAdminEndPointAddress;
            _adminJsonRpc = new AdminDbAccessJsonRpc(adminJsonUrl, Convert.ToInt32(settings["min-pool-threads"] ?? "0"), Convert.ToInt32(settings["max-pool-threads"] ?? "0"), _adminDbAccess);
            Report("Admin JSON-RPC (jhttp) on " + adminJsonUrl);

            int remotingPort = Convert.ToInt32(settings["remoting-port"] ?? "9091");
            _remotingChannel = ChannelHelper.CreateServerChannel(remotingPort, settings["remoting-protocol"] ?? "tcp", null, address);
            RemotingServices.Marshal(_dbAccess, ConnectionHelper.RemotingFrontEndObjectUri);
            Report("Remoting (tcp) on tcp://" + address + ":" + remotingPort + "/" + ConnectionHelper.RemotingFrontEndObjectUri);
            RemotingServices.Marshal(_adminDbAccess, AdminRemotingObjectUri);
            Report("Admin remoting (tcp) on tcp://" + address + ":" + remotingPort + "/" + AdminRemotingObjectUri);

            if (!string.IsNullOrEmpty(settings["wcf-port"]))
            {
                string wcfUrl = "http://" + address + ":" + settings["wcf-port"] + ConnectionHelper.WcfFrontEndEndPointAddress;
                try
                {
                    _wcfHost = new ServiceHost(_dbAccess);
                    _wcfHost.AddServiceEndpoint(typeof(IFrontEndDbAccess), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, wcfUrl);
                    _wcfHost.Open();
                    Report("WCF (http) on " + wcfUrl);
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, "WCF endpoint " + wcfUrl + " not started", false);
                    Report("WCF not started: " + ex.Message);
                    _wcfHost = null;
                }
                string adminWcfUrl = "http://" + address + ":" + settings["wcf-port"] + HttpUtility.WcfAdminEndPointAddress;
                try
                {
                    _adminWcfHost = new ServiceHost(_adminDbAccess);
                    _adminWcfHost.AddServiceEndpoint(typeof(IAdminDbAccess), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, adminWcfUrl);
                    _adminWcfHost.Open();
                    Report("Admin WCF (http) on " + adminWcfUrl);
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, "WCF endpoint " + adminWcfUrl + " not started", false);
                    Report("Admin WCF not started: " + ex.Message);
                    _adminWcfHost = null;
                }
            }

            // The database of services-dbalias is asked once, so a wrong alias shows at the start.
            if (ServiceSupport.GetServiceDbAlias(out string dbAlias, out string errorMessage))
            {
                _dbAccess.GetDatabaseUtcDate(dbAlias, out DateTime utcTime, out DateTime localTime);
                Report("Database " + dbAlias + " answers, its time is " + localTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            else
            {
                Report(errorMessage);
            }
        }

        protected override void OnStop()
        {
            _wcfHost?.Close();
            _adminWcfHost?.Close();
            _jsonRpc?.Terminate();
            _adminJsonRpc?.Terminate();
            if (_dbAccess != null)
            {
                RemotingServices.Disconnect(_dbAccess);
            }
            if (_adminDbAccess != null)
            {
                RemotingServices.Disconnect(_adminDbAccess);
            }
            if (_remotingChannel != null)
            {
                ChannelServices.UnregisterChannel(_remotingChannel);
            }
            Report("Stopped");
        }

        private static void Report(string message)
        {
            Trace.Trc(message);
            Console.WriteLine(message);
        }
    }
}
