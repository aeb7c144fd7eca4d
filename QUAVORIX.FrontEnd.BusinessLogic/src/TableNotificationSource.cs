/*
 * Describes where a table notification came from as a node type plus an address; a source whose
 * node type is None counts as local, and any other node type counts as remote.
 */
using QUAVORIX.Messaging;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class TableNotificationSource
    {
        public MSPNodeType NodeType { get; protected set; }
        public string SourceAddress { get; protected set; }
        public bool IsSyncNotification { get; protected set; }
        /// <summary>
        /// Leaves IsSyncNotification false, whereas the other constructor defaults it to true.
        /// </summary>
        public TableNotificationSource()
        {
            NodeType = MSPNodeType.None;
            SourceAddress = "";
        }
        public TableNotificationSource(MSPNodeType nodeType, string sourceAddress, bool isSync = true)
        {
            NodeType = nodeType;
            SourceAddress = sourceAddress;
            IsSyncNotification = isSync;
        }
        public bool IsLocal
        {
            get { return NodeType == MSPNodeType.None; }
        }
        public bool IsRemote
        {
            get { return !IsLocal; }
        }
    }
}
