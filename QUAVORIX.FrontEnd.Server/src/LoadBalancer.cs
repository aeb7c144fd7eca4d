using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using QUAVORIX.Core.Debug;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// Spreads snapshot work over the servers named in the configuration,
    /// &lt;load-balancing&gt;&lt;server&gt;http://host:port/&lt;/server&gt;...&lt;/load-balancing&gt;
    /// inside &lt;quavorix-server-service&gt;. While this server has free slots it does the work
    /// itself; otherwise the least loaded other server with free slots gets it. A server that
    /// fails is left out for a minute.
    /// </summary>
    public class LoadBalancer
    {
        private static readonly TimeSpan OfflineTime = TimeSpan.FromMinutes(1);
        private readonly List<IFrontEndDbAccess> _servers = new List<IFrontEndDbAccess>();
        private readonly Dictionary<IFrontEndDbAccess, DateTime> _offlineUntil = new Dictionary<IFrontEndDbAccess, DateTime>();
        private readonly object _cpuLock = new object();
        private TimeSpan _lastProcessorTime;
        private DateTime _lastSample = DateTime.MinValue;
        private float _lastUsage;

        public LoadBalancer(XmlNode quavorixBaseNode)
        {
            XmlNodeList serverNodes = quavorixBaseNode?.SelectNodes("load-balancing/server");
            if (serverNodes == null)
                return;
            foreach (XmlNode serverNode in serverNodes)
            {
                string url = serverNode.InnerText.Trim();
                if (url == "")
                    continue;
                _servers.Add(new JsonDbAccess(url, 0, null));
                Trace.Trc("Load balanced server {0}", url);
            }
        }

        /// <summary>
        /// CPU usage of this server process in percent of all processors, since the last call.
        /// </summary>
        public float GetCPUUsage()
        {
            lock (_cpuLock)
            {
                DateTime now = DateTime.UtcNow;
                TimeSpan processorTime = Process.GetCurrentProcess().TotalProcessorTime;
                if (_lastSample != DateTime.MinValue && now - _lastSample > TimeSpan.FromMilliseconds(200))
                {
                    double elapsed = (now - _lastSample).TotalMilliseconds * Environment.ProcessorCount;
                    _lastUsage = (float)Math.Min(100.0, 100.0 * (processorTime - _lastProcessorTime).TotalMilliseconds / elapsed);
                }
                if (_lastSample == DateTime.MinValue || now - _lastSample > TimeSpan.FromMilliseconds(200))
                {
                    _lastSample = now;
                    _lastProcessorTime = processorTime;
                }
                return _lastUsage;
            }
        }

        /// <summary>
        /// Null while this server has free slots or no other server can take the work.
        /// </summary>
        public IFrontEndDbAccess GetBalancedServer(int availableSlotsCount)
        {
            if (availableSlotsCount > 0 || _servers.Count == 0)
                return null;
            IFrontEndDbAccess best = null;
            float bestUsage = float.MaxValue;
            foreach (IFrontEndDbAccess server in _servers)
            {
                lock (_offlineUntil)
                {
                    if (_offlineUntil.TryGetValue(server, out DateTime until) && until > DateTime.UtcNow)
                        continue;
                }
                try
                {
                    float usage = server.GetCPUUsage(out int slots);
                    if (slots > 0 && usage < bestUsage)
                    {
                        best = server;
                        bestUsage = usage;
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, "Load balanced server not reachable", false);
                    GoOffline(server);
                }
            }
            return best;
        }

        public void GoOffline(IFrontEndDbAccess server)
        {
            lock (_offlineUntil)
            {
                _offlineUntil[server] = DateTime.UtcNow + OfflineTime;
            }
        }
    }
}
