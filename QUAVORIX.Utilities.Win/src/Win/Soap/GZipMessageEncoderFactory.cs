/*
 * Gives WCF one shared GZipMessageEncoder built around the inner factory's encoder, passing the
 * encryption flag through; the message version comes from the inner factory.
 */
using System;
using System.ServiceModel.Channels;

namespace QUAVORIX.Utilities.Win.Soap
{
    public class GZipMessageEncoderFactory : MessageEncoderFactory
    {
        readonly GZipMessageEncoder encoder;
        readonly MessageEncoderFactory innerFactory;

        public GZipMessageEncoderFactory(MessageEncoderFactory innerFactory, bool encryptMessage)
        {
            if (innerFactory == null)
            {
                throw new ArgumentNullException("innerFactory", "A valid message encoder mactory must be passed to the GZipMessageEncoderFactory");
            }

            this.innerFactory = innerFactory;
			// Built once here, so every read of Encoder returns this same instance.
			encoder = new GZipMessageEncoder(innerFactory.Encoder, encryptMessage);
        }

        public override MessageEncoder Encoder
        {
            get { return encoder; }
        }

        public override MessageVersion MessageVersion
        {
            get { return innerFactory.MessageVersion; }
        }
    }
}
