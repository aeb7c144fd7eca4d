using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// An e-mail that a till asks the server to send through the server's mail proxy.
    /// </summary>
    [Serializable]
    public class MailRequest
    {
        public enum MessageRecipientType
        {
            To,
            CC,
            Bcc
        }

        [Serializable]
        public class RecipientData
        {
            public string Address;
            public string Name;
            public MessageRecipientType RecipientType;

            public RecipientData()
            {
            }

            public RecipientData(string address, string name, MessageRecipientType recipientType)
            {
                Address = address;
                Name = name;
                RecipientType = recipientType;
            }
        }

        [Serializable]
        public class AttachmentData
        {
            public string AttachmentName;
            public byte[] Data;

            public AttachmentData()
            {
            }

            public AttachmentData(string attachmentName, byte[] data)
            {
                AttachmentName = attachmentName;
                Data = data;
            }
        }

        public string Subject;
        public string Body;
        public bool IsBodyHtml;
        /// <summary>
        /// Web name of the encoding of subject and body; empty for UTF-8.
        /// </summary>
        public string MessageEncodingName;
        public List<RecipientData> Recipients = new List<RecipientData>();
        public List<AttachmentData> Attachments = new List<AttachmentData>();

        [XmlIgnore]
        public Encoding MessageEncoding
        {
            get { return string.IsNullOrEmpty(MessageEncodingName) ? null : Encoding.GetEncoding(MessageEncodingName); }
            set { MessageEncodingName = value?.WebName; }
        }
    }
}
