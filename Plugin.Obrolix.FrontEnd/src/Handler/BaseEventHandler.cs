/*
 * Holds the Library given to an event handler and exposes its web service consumer, which is null
 * when the Library is null.
 */
using Obrolix.Consumer;

namespace Plugin.Obrolix.FrontEnd.Handler
{
    class BaseEventHandler
    {
        #region Internal Properties

        internal Library Library { get; private set; }

        protected internal ObrolixConsumer ObrolixConsumerInstance => Library?.WsObrolix;

        #endregion

        public BaseEventHandler(Library library)
        {
            Library = library;
        }
    }
}
