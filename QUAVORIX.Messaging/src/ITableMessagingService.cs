/*
 * Declares what a node uses to coordinate suspended tables with other nodes: pinging nodes by
 * MSPNodeType, taking, checking and releasing table locks, announcing table changes, fetching
 * table data and sending drink dispenser credits. Only signatures are declared, so timeouts,
 * failure handling and what a null return means depend on each implementation.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Messaging.Tables;
using System.Xml;
using QUAVORIX.Messaging.DrinkDispensers;

namespace QUAVORIX.Messaging;

public interface ITableMessagingService
{
    bool Ping(MSPNodeType nodeType, bool pingFirst = false, bool onlyCompatibleServer = true);
    string NotifyTableLock(string GUID, string additionalLockKey, DbOperator op, int? hallID = null);
    void NotifyTableUnlock(DbSuspendedTable table);
    bool NotifyTableModification(DbSuspendedTable table, long previousTransactionCrc, bool deleted, bool forcedRescan = false, string destinationIpAddress = null, List<string> excludedIpAddresses = null, int timeout = 0);
    long? IsTablePresent(string guid);
    /// <summary>
    /// lockResult is a struct passed by ref, so the implementation writes lock details straight
    /// into the caller's variable.
    /// </summary>
    bool CheckTableLock(int? lockTillID, string tableGUID, int? hallID, ref TableLockedInformation lockResult);
    string RequestAllTablesData(bool getFullInformation);
    bool RequestSuspendedTable(int tableID, int billNum, out DbSuspendedTable table, int? hallID = null);
    void NotifySlaveLockStatus(bool isLocked, string destinationIpAddress, string GUID);
    XmlDocument RequestAllTables(string destinationIP);
    string RequestTableData(DbSuspendedTable table, string destinationIP);
    void OverrideP2POnlineState(ref bool p2pOnlineState);
    void SendDrinkDispenserCredit(DrinkDispenserCredit credit, string gatewayAddress);
}
