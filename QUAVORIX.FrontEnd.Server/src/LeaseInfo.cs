/*
 * Holds one computer's session record: its identity strings, start and last-use times, and whether
 * the session has ended.
 */
using System;

namespace QUAVORIX.FrontEnd.Server
{
    class LeaseInfo
    {
        public string ComputerID;
        public string ComputerName;
        public string UserName;
        public DateTime SessionStart;
        public DateTime LastUsageDate;
        public bool SessionEnded;

        public LeaseInfo(string computerID, string computerName, string userName)
        {
            this.ComputerID = computerID;
            this.ComputerName = computerName;
            this.UserName = userName;
            // The two times come from separate DateTime.Now reads in local time, so they can
            // differ slightly.
            this.SessionStart = DateTime.Now;
            this.LastUsageDate = DateTime.Now;
            this.SessionEnded = false;
        }
    }

}
