/*
 * The handler may rewrite the ref message from the source IP or skip processing.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeProcessP2PAsyncMessageEvent(string sourceIpAddress, ref string message, ref bool skipStandardProcessing);
}
