/*
 * Keeps reusable database connections in two lists, one for foreground and one for background
 * work, and hands them out and takes them back under one shared lock. GetConnection returns a free
 * entry or null. Add registers a new connection that is already marked in use, and
 * ReleaseConnection frees it. Every checkout or release stamps the time, which CloseConnections
 * uses to drop idle or long-busy entries. Disable blocks further Add calls and drains the pool;
 * Enable lets Add proceed again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager
{
    public class ConnectionPool
    {
        /// <summary>
        /// Wraps one pooled connection with its busy flag and the time of its last checkout or
        /// release.
        /// </summary>
        private class Connection
        {
            private DateTime lastOperationTimestamp;
            private bool used;
            private readonly GenericDbConnection dbConnection;

            public DateTime LastOperationTimestamp => lastOperationTimestamp;

            public bool Used
            {
                get => used;
                // Any change of the flag restamps the time, so CloseConnections measures elapsed
                // time from the last checkout or release.
                set
                {
                    used = value;
                    lastOperationTimestamp = DateTime.Now;
                }
            }

            public GenericDbConnection DbConnection => dbConnection;

            public Connection(GenericDbConnection connection)
            {
                dbConnection = connection;
                // A new entry starts as in use, so GetConnection can hand it out only after
                // ReleaseConnection frees it.
                Used = true;
            }
        }

        private bool enabled;
        private readonly List<Connection> foregroundDbConnections;
        private readonly List<Connection> backgroundDbConnections;
        private readonly object instanceLocker = new object();

        public ConnectionPool()
        {
            enabled = true;
            foregroundDbConnections = new List<Connection>();
            backgroundDbConnections = new List<Connection>();
        }

        public bool Enabled => enabled;

        public void Add(GenericDbConnection connection, bool foreground)
        {
            // While the pool is disabled, Add polls every 10 ms and blocks until Enable is called,
            // so no connection enters a pool that is being drained.
            while (!Enabled)
            {
                Thread.Sleep(10);
            }
            // Waits for the lock before the list is changed.
            bool lockTaken = false;
            Monitor.Enter(instanceLocker, ref lockTaken);
            try
            {
                if (foreground)
                {
                    foregroundDbConnections.Add(new Connection(connection));
                    // Returning inside try still runs finally, so the lock is released on both
                    // branches.
                    return;
                }
                backgroundDbConnections.Add(new Connection(connection));
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(instanceLocker);
                }
            }
        }

        /// <summary>
        /// Returns the first free entry of the chosen list and marks it in use, or null when the
        /// list is empty or every entry is busy. Checking and marking under one lock keeps two
        /// threads from getting the same connection. Enabled is not consulted here.
        /// </summary>
        public GenericDbConnection GetConnection(bool foreground)
        {
            GenericDbConnection dbConnection = null;
            var dbConnections = foreground
                ? foregroundDbConnections
                : backgroundDbConnections;

            // Runs under the lock.
            lock (instanceLocker)
            {
                foreach (Connection connection in dbConnections)
                {
                    if (!connection.Used)
                    {
                        connection.Used = true;
                        dbConnection = connection.DbConnection;
                        break;
                    }
                }
            }
            return dbConnection;
        }

        /// <summary>
        /// Searches foreground entries first, then background entries, comparing with ==. A
        /// connection found in neither list is ignored without error.
        /// </summary>
        public void ReleaseConnection(GenericDbConnection connection)
        {
            bool lockTaken = false;
            Monitor.Enter(instanceLocker, ref lockTaken);
            try
            {
                foreach (Connection foregroundConnection in foregroundDbConnections)
                {
                    if (foregroundConnection.DbConnection == connection)
                    {
                        foregroundConnection.Used = false;
                        return;
                    }
                }
                foreach (Connection backgroundConnection in backgroundDbConnections)
                {
                    if (backgroundConnection.DbConnection == connection)
                    {
                        backgroundConnection.Used = false;
                        return;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(instanceLocker);
                }
            }
        }

        /// <summary>
        /// Each trial closes every idle entry and every busy entry unstamped for over 10 s, then
        /// sleeps 1 s. After the tenth sleep the counter reaches 11 and the timeout becomes 0. The
        /// next call then closes busy entries too and returns 0, so there are at most eleven calls.
        /// </summary>
        public void Disable()
        {
            Trace.Trc("Disabling connection pool");
            enabled = false;
            var counter = 1;
            var timeout = 10;
            int activeConnections;
            while ((activeConnections = CloseConnections(timeout, 0)) > 0)
            {
                Trace.Trc("Disabling connection pool (trial {0}). {1} connections still in the pool.", counter, activeConnections);
                Thread.Sleep(1000);
                counter++;
                if (counter > 10)
                {
                    Trace.Trc("Force closing of active connections.");
                    timeout = 0;
                }
            }
            Trace.Trc("Connection pool was disabled");
        }

        public void Enable()
        {
            enabled = true;
            Trace.Trc("Connection pool is now enabled");
        }

        /// <summary>
        /// Closes and removes entries from both lists and returns how many remain. A busy entry
        /// goes when activeTimeout is 0 or its stamp is older than activeTimeout seconds; otherwise
        /// its last statement is traced. An idle entry is judged the same way against
        /// inactiveTimeout, so with the default of 0 every idle entry is closed. Example: with
        /// activeTimeout 10, a busy entry stamped 4 s ago stays and one stamped 12 s ago is closed.
        /// </summary>
        public int CloseConnections(int activeTimeout, int inactiveTimeout = 0)
        {
            lock (instanceLocker)
            {
                var connectionsArray = new List<Connection>[] { backgroundDbConnections, foregroundDbConnections };
                for (int u = 0; u < connectionsArray.Length; u++)
                {
                    List<Connection> dbConnections = connectionsArray[u];
                    // Walking backwards keeps RemoveAt from shifting entries not yet visited.
                    for (int i = dbConnections.Count - 1; i >= 0; i--)
                    {
                        Connection connection = dbConnections[i];
                        double elapsedSeconds = (DateTime.Now - connection.LastOperationTimestamp).TotalSeconds;
                        if (connection.Used)
                        {
                            if (activeTimeout == 0
                                     || elapsedSeconds > activeTimeout)
                            {
                                connection.DbConnection.Close();
                                dbConnections.RemoveAt(i);
                            }
                            else
                            {
                                Trace.Trc("Last connection statement {0}", connection.DbConnection.LastStatement);
                            }
                        }
                        else
                        {
                            if (inactiveTimeout == 0
                                       || elapsedSeconds > inactiveTimeout)
                            {
                                connection.DbConnection.Close();
                                dbConnections.RemoveAt(i);
                            }
                        }
                    }
                }
                return backgroundDbConnections.Count + foregroundDbConnections.Count;
            }
        }

        public int BackgroundConnections => backgroundDbConnections.Count;
    }
}
