/*
 * Inspects WCF traffic on both ends without changing it: as a client inspector it sees each
 * outgoing request and incoming reply, as a dispatch inspector each incoming request and outgoing
 * reply, and it hands a labelled text form of each message to LogText.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace QUAVORIX.Utilities.Win.Dbg
{
    public class DebugValidationMessageInspector : IClientMessageInspector, IDispatchMessageInspector
    {
        private static object _lock = 0;

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            LogText($"BeforeSendRequest - {request}");

            // WCF hands this value back as correlationState to AfterReceiveReply, which ignores
            // it.
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            LogText($"AfterReceiveReply - {reply}");
        }

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            LogText($"AfterReceiveRequest - {request}");
            return null;
        }

        private static void LogText(string message)
        {
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            LogText($"BeforeSendReply - {reply}");
        }
    }
}
