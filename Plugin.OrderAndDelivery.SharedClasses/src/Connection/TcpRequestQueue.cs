/*
 * Tracks requests awaiting a response by a numeric identifier: Add registers an empty slot,
 * SetResponse fills it, GetResponse reads it and Delete removes it. A concurrent dictionary holds
 * the slots, so these calls can come from different threads. A timer, created on the first start
 * call, periodically drops entries older than a timeout. A response that arrives after its entry
 * was dropped finds no slot and is ignored.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Xml;

namespace Plugin.OrderAndDelivery.SharedClasses.Connection
{
    public class TcpRequestQueue
    {
        private ConcurrentDictionary<ulong, TcpMessage> _waitingQueue = new ConcurrentDictionary<ulong, TcpMessage>();
        private Timer _keepTcpQueueClear = null;
        public int GetNumberOfSendingRequests()
        {
            return _waitingQueue.Count;
        }

        internal bool IsASendingRequest(ulong identifier)
        {
            return _waitingQueue.ContainsKey(identifier);
        }

        /// <summary>
        /// The lookup is a single step, so an entry removed by the maintenance timer is simply
        /// not found.
        /// </summary>
        public void SetResponse(ulong identifier, XmlDocument msgResponse)
        {
            if (_waitingQueue.TryGetValue(identifier, out TcpMessage message))
            {
                message.Set(msgResponse);
            }
        }

        public void Add(ulong identifier)
        {
            // TryAdd keeps the first registration: a repeated identifier leaves the existing
            // message and its creation time unchanged.
            _waitingQueue.TryAdd(identifier, new TcpMessage());
        }

        /// <summary>
        /// Null means the identifier is unknown or already removed, or that no response has arrived
        /// yet; IsASendingRequest tells these cases apart.
        /// </summary>
        public XmlDocument GetResponse(ulong identifier)
        {
            if (_waitingQueue.TryGetValue(identifier, out TcpMessage message))
            {
                return message.Get();
            }

            return null;
        }

        internal void Delete(ulong identifier)
        {
            _waitingQueue.TryRemove(identifier, out TcpMessage foo);
        }

        internal bool IsExpired(ulong identifier, int invalidateTimeoutMessages)
        {
            return _waitingQueue.TryGetValue(identifier, out TcpMessage message) && message.IsExpired(invalidateTimeoutMessages);
        }

        /// <summary>
        /// Only the first call creates the timer, so a later call with another timeout changes
        /// nothing. The timer first fires after 120 seconds and then every 120 seconds.
        /// </summary>
        internal void StartTcpQueueClearTimer(int invalidateTimeoutMessages)
        {
            if (_keepTcpQueueClear == null)
                _keepTcpQueueClear = new Timer(MaintenanceTcpQueue, invalidateTimeoutMessages, 120 * 1000, 120 * 1000);
        }

        private void MaintenanceTcpQueue(object state)
        {
            var invalidateTimeoutMessages = (int)state;
            // Expired keys are collected into a list first, then each is removed.
            _waitingQueue.Where(t => t.Value.IsExpired(invalidateTimeoutMessages))
                .Select(t => t.Key).ToList().ForEach(key => _waitingQueue.TryRemove(key, out TcpMessage foo));
        }
    }
}
