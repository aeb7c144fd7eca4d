using System;

namespace QUAVORIX.Messaging.Tables;

/// <summary>
/// Contains infos about the table lock, also used to pass the infos via a TCP message.
/// </summary>
public struct TableLockedInformation
{
    /// <summary>
    /// True whenever a table is currently locked by another node.
    /// </summary>
    public bool IsLocked;
    /// <summary>
    /// Code of the operator in charge of the locked table.
    /// </summary>
    public string LockOperatorCode;
    /// <summary>
    /// Description of the operator in charge of the locked table.
    /// </summary>
    public string LockOperatorDescription;
    /// <summary>
    /// ID of the till in charge of the locked table.
    /// </summary>
    public int LockTillID;
    /// <summary>
    /// Code of the till in charge of the locked table.
    /// </summary>
    public string LockTillCode;
    /// <summary>
    /// ID of the server till that exclusively handles the locking.
    /// </summary>
    public int LockServerTillID;
    /// <summary>
    /// Code of the server till that exclusively handles the locking.
    /// </summary>
    public string LockServerTillCode;
    /// <summary>
    /// String describing the route that has locked the table.
    /// Example: See DbTable.LockAdditionalKey
    /// </summary>
    public string LockAdditionalKey;
    /// <summary>
    /// Description of the till.
    /// </summary>
    public string LockTillDescription;
    /// <summary>
    /// Timestamp when the table has been locked.
    /// </summary>
    public DateTime LockTimestamp;
    /// <summary>
    /// Transient flag indicating that a receipt split is in process.
    /// </summary>
    public bool SplitInProgress;
    /// <summary>
    /// Permanent flag indicating that the table has been deleted.
    /// </summary>
    public bool WasDeleted;
    /// <summary>
    /// Whether the lock is held by a role which cannot be taken over in a local environment due to being screen-exclusive.
    /// affected: both if the lock is held by such a role, and if the lock cannot be overridden by a local role.
    /// </summary>
    public bool IsLockedByNotAvailableTill;
    /// <summary>
    /// Whether all lockholders must have this option set in a local environment to break the lock.
    /// </summary>
    public bool UnbreakableLock;
}
