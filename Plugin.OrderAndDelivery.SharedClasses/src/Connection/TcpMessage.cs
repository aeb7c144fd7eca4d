/*
 * Holds one pending request's response and its creation time. The response stays null until Set is
 * called. IsExpired turns true once more than the given number of seconds has passed since
 * construction.
 */
using System;
using System.Xml;

namespace Plugin.OrderAndDelivery.SharedClasses.Connection
{
    internal class TcpMessage
    {
        private DateTime _creationTime;
        private XmlDocument _responseMessage;

        internal TcpMessage()
        {
            this._creationTime = DateTime.Now;
            this._responseMessage = null;
        }

        internal void Set(XmlDocument msgResponse)
        {
            _responseMessage = msgResponse;
        }

        internal XmlDocument Get()
        {
            return _responseMessage;
        }

        internal bool IsExpired(int invalidateTimeoutMessages)
        {
            return DateTime.Now.CompareTo(_creationTime.AddSeconds(invalidateTimeoutMessages)) > 0;
        }
    }
}
