using System.ServiceModel.Channels;
using System.Xml;

namespace QUAVORIX.Utilities.Win.Soap
{
    /// <summary>
    /// Puts the GZipMessageEncoder into a WCF binding: the messages of the inner encoding are
    /// compressed (and encrypted when asked) on the wire.
    /// </summary>
    public class GZipMessageEncodingBindingElement : MessageEncodingBindingElement
    {
        readonly MessageEncodingBindingElement innerBindingElement;
        readonly bool encryptMessage;

        public GZipMessageEncodingBindingElement(MessageEncodingBindingElement innerBindingElement, bool encryptMessage)
        {
            this.innerBindingElement = innerBindingElement;
            this.encryptMessage = encryptMessage;
        }

        public override MessageEncoderFactory CreateMessageEncoderFactory()
        {
            return new GZipMessageEncoderFactory(innerBindingElement.CreateMessageEncoderFactory(), encryptMessage);
        }

        public override MessageVersion MessageVersion
        {
            get { return innerBindingElement.MessageVersion; }
            set { innerBindingElement.MessageVersion = value; }
        }

        public override BindingElement Clone()
        {
            return new GZipMessageEncodingBindingElement((MessageEncodingBindingElement)innerBindingElement.Clone(), encryptMessage);
        }

        public override T GetProperty<T>(BindingContext context)
        {
            return typeof(T) == typeof(XmlDictionaryReaderQuotas) ? innerBindingElement.GetProperty<T>(context) : base.GetProperty<T>(context);
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            // The transport looks for the message encoding among the binding parameters.
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelFactory<TChannel>();
        }
    }
}
