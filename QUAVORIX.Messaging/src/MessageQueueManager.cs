using System.Linq;

namespace QUAVORIX.Messaging;

/// <summary>
/// One node known to the message service (a till, the back office or the server), reached at
/// DestinationIpAddress. Holds what the node told about itself when it registered, and the state of
/// the communication with it.
/// </summary>
public class MessageQueueManager
{
    public MessageQueueManager(string destinationIpAddress, MSPNodeType nodeType, int tillID, string tillCode, string tillDescription,
        int shopID, string shopCode, string shopDescription, bool tillIsOrderTakingOnly, int[] hallIDs, int[] localHallIDs)
    {
        DestinationIpAddress = destinationIpAddress;
        NodeType = nodeType;
        TillID = tillID;
        TillCode = tillCode;
        TillDescription = tillDescription;
        ShopID = shopID;
        ShopCode = shopCode;
        ShopDescription = shopDescription;
        TillIsOrderTakingOnly = tillIsOrderTakingOnly;
        HallIDs = hallIDs ?? new int[0];
        LocalHallIDs = localHallIDs ?? new int[0];
    }

    public string DestinationIpAddress { get; }
    public MSPNodeType NodeType { get; }
    public int TillID { get; }
    public string TillCode { get; }
    public string TillDescription { get; }
    public int ShopID { get; }
    public string ShopCode { get; }
    public string ShopDescription { get; }

    /// <summary>
    /// The till only takes orders: it holds no transactions of its own.
    /// </summary>
    public bool TillIsOrderTakingOnly { get; }

    /// <summary>
    /// Halls the node manages; empty when it manages every hall.
    /// </summary>
    public int[] HallIDs { get; }

    /// <summary>
    /// Halls this node manages; empty when it manages every hall.
    /// </summary>
    public int[] LocalHallIDs { get; set; }

    /// <summary>
    /// Set when the node stopped answering; work with it is given up.
    /// </summary>
    public bool Inactive { get; set; }

    /// <summary>
    /// Synchronous messages to the node that failed in a row.
    /// </summary>
    public int SyncMessageErrors { get; set; }

    /// <summary>
    /// With a hall: true when the node manages that hall. Without: true when the node and this node
    /// have a hall in common. A node with no hall list manages every hall.
    /// </summary>
    public bool ManagesCompatibleHalls(int? hallID = null)
    {
        if (HallIDs.Length == 0)
        {
            return true;
        }
        if (hallID.HasValue)
        {
            return HallIDs.Contains(hallID.Value);
        }
        return LocalHallIDs.Length == 0 || HallIDs.Intersect(LocalHallIDs).Any();
    }
}
