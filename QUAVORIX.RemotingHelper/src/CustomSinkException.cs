/*
 * Remoting exception type for errors raised by custom sinks. The Serializable attribute and the
 * protected serialization constructor let an instance be serialized and rebuilt across a remoting
 * call.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Serialization;

namespace QUAVORIX.RemotingHelper
{
    [Serializable]
    public class CustomSinkException : RemotingException
    {
        public CustomSinkException()
        {
        }

        public CustomSinkException(string message) : base(message)
        {
        }

        protected CustomSinkException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public CustomSinkException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
