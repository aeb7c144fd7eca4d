/*
 * Carries one station message, made of a severity, a station number and a text, and converts it to
 * and from XML. ReadFromXml reads the message-type, sco-number and error-message children of a
 * node. WriteXml writes the same three children inside a sco-message element, so ReadFromXml can
 * read its output back. MessageHash joins the three fields into one string, which serves as a key
 * for comparing messages.
 */
using System;
using System.Xml;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Utilities;
using Plugin.SelfCheckout.SharedClasses.Enums;

namespace Plugin.SelfCheckout.SharedClasses
{
    public class MessageData
    {
        public MessageTypes MessageType;
        public string scoNumber;
        public string ErrorMessage;

        public MessageData(MessageTypes messageType, string scoNumber, string errorMessage)
        {
            this.MessageType = messageType;
            this.scoNumber = scoNumber;
            this.ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Joins the fields with no separator; for example, Warning, "3" and "Paper low" give
        /// "Warning3Paper low".
        /// </summary>
        public String MessageHash
        {
            get
            {
                return string.Format("{0}{1}{2}", MessageType.ToString(), this.scoNumber, this.ErrorMessage);
            }
        }

        public static MessageData ReadFromXml(XmlNode node)
        {
            XmlNode messageTypeNode = node.SelectSingleNode("message-type");
            XmlNode scoNumberNode = node.SelectSingleNode("sco-number");
            XmlNode scoErrorMessageNode = node.SelectSingleNode("error-message");
            // Defaults to Error: a missing message-type node, or any text other than exactly
            // "warning" or "ok" (case-sensitive), gives Error.
            MessageTypes type = MessageTypes.Error;
            if (messageTypeNode != null)
            {
                if (SafeConvert.ToString(messageTypeNode.InnerText) == "warning")
                {
                    type = MessageTypes.Warning;
                }
                else if (SafeConvert.ToString(messageTypeNode.InnerText) == "ok")
                {
                    type = MessageTypes.OK;
                }
            }
            // A missing sco-number or error-message node leaves an empty string rather than null.
            string scoNumber = "";
            string errorMessage = "";
            if (scoNumberNode != null)
            {
                scoNumber = scoNumberNode.InnerText;
            }
            if (scoErrorMessageNode != null)
            {
                errorMessage = SafeConvert.ToString(scoErrorMessageNode.InnerText);
            }
            return new MessageData(type, scoNumber, errorMessage);
        }

        public string WriteXml(XmlStringWriter writer)
        {
            writer.WriteStartElement("sco-message");
            // Any type other than Warning or OK, including an undefined enum value, is written as
            // "error", which is also the value ReadFromXml falls back to.
            string typeText = "error";
            switch (this.MessageType)
            {
                case MessageTypes.Warning:
                    typeText = "warning";
                    break;
                case MessageTypes.OK:
                    typeText = "ok";
                    break;
                default:
                    typeText = "error";
                    break;
            }
            writer.WriteElement("message-type", typeText);
            writer.WriteElement("sco-number", this.scoNumber);
            writer.WriteElement("error-message", this.ErrorMessage);
            writer.WriteEndElement();

            // The element goes into the writer the caller passed in; the return value is that
            // writer's ToString, taken after the end element is written.
            return writer.ToString();
        }

    }
}
