/*
 * Declares per-database lease storage. Renewing a computer's lease under a maximum user count
 * reports the current lease holder and expiry through out parameters. Leases can also be removed,
 * and lease information can be listed as a table.
 */
namespace QUAVORIX.FrontEnd.Server
{
    using System;
    using System.Data;

    public interface ILeaseStorage
    {
        bool RenewLease(string dbAlias,
                        string computerID,
                        string computerName,
                        string userName,
                        bool sessionEnded,
                        out string leaseUsername,
                        out string leaseComputer,
                        out DateTime leaseExpiration,
                        int maxUsers);
        void RemoveLease(string dbAlias, string computerID);
        
        DataTable GetLeaseInfo(string dbAlias);
    }
}
