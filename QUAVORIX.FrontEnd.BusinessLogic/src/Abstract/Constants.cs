/*
 * Holds the string that names the TCP message reporting the disabled-articles situation.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Abstract
{
    internal static class Constants
    {
        internal static class TcpMessage
        {
            internal const string DisabledArticlesSituationMessage = "disabled-articles-situation";
        }
    }
}
