/*
 * Tags XML messages with a random 64-bit identifier inside a message-info element appended to the
 * root, reads it back, and copies a request's identifier onto a reply. Identifiers come from one
 * shared cryptographic random generator, so they are unpredictable, though nothing checks them for
 * uniqueness.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Xml;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    public static class XmlDocumentExtensions
    {
        private static RNGCryptoServiceProvider _rng = new RNGCryptoServiceProvider();

        public static XmlDocument AddMessageInfo(this XmlDocument msg)
        {
            var node = msg.CreateElement(string.Empty, "message-info", string.Empty);
            // Appends without checking for an existing message-info; once two exist, GetIdentifier
            // returns 0.
            msg.DocumentElement.AppendChild(node);

            XmlElement elem = msg.CreateElement(string.Empty, "identifier", string.Empty);
            node.AppendChild(elem);
            elem.AppendChild(msg.CreateTextNode(GetNext().ToString(CultureInfo.InvariantCulture)));

            return msg;
        }

        public static ulong GetIdentifier(this XmlDocument msg)
        {
            // Returns 0 unless exactly one message-info element exists anywhere in the document,
            // and also when that element has no identifier child.
            if (msg == null || msg.GetElementsByTagName("message-info") == null || msg.GetElementsByTagName("message-info").Count != 1)
                return 0;
            XmlNode xnode = msg.GetElementsByTagName("message-info")[0];
            XmlElement elem = xnode["identifier"];
            if (elem != null)
                return Convert.ToUInt64(elem.InnerText);
            return 0;
        }

        public static XmlDocument AddRequestIdentifier(this XmlDocument msg, XmlDocument msgRequest)
        {
            // Leaves msg unchanged when the request lacks exactly one message-info or when msg
            // already has one, so this method never gives a reply a second one.
            if (msgRequest == null || msgRequest.GetElementsByTagName("message-info") == null || msgRequest.GetElementsByTagName("message-info").Count != 1 ||
                (msg.GetElementsByTagName("message-info") != null && msg.GetElementsByTagName("message-info").Count > 0))
                return msg;
            var node = msg.CreateElement(string.Empty, "message-info", string.Empty);
            msg.DocumentElement.AppendChild(node);

            XmlElement elem = msg.CreateElement(string.Empty, "identifier", string.Empty);
            node.AppendChild(elem);
            // If the request's message-info has no identifier child, the copied value is 0.
            elem.AppendChild(msg.CreateTextNode(msgRequest.GetIdentifier().ToString(CultureInfo.InvariantCulture)));

            return msg;
        }

        private static ulong GetNext()
        {
            byte[] randomNumber = new byte[8];
            _rng.GetBytes(randomNumber);
            // All 64 bits are random, so any value, 0 included, can come out, and 0 is also what
            // GetIdentifier reports when no identifier is found.
            return BitConverter.ToUInt64(randomNumber, 0);
        }
    }
}
