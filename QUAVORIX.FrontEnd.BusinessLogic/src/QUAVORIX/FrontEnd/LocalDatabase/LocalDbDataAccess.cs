using System.Collections.Concurrent;
using System.Data;
using System.Threading;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    /// <summary>
    /// Main database master data access object.
    /// </summary>
    public class LocalDbDataAccess : DbDataAccess, System.IDisposable
    {
        private readonly ThreadLocal<bool> _isOpenConnection = new ThreadLocal<bool>();

        public LocalDB DB;

        //Avoid the sharing of GenericDbCommand instances between many LocalDbDataAccess instances; e.g. the massive parallel download
        //[Too-Many-Cursors]: https://stackoverflow.com/questions/39049533/sqliteexception-too-many-cursors
        private ConcurrentDictionary<int, GenericDbCommand> _commandsByThreadId;

        public LocalDbDataAccess(LocalDB DB) : base(null)
        {
            _commandsByThreadId = new ConcurrentDictionary<int, GenericDbCommand>();
            if (DB != null)
            {
                this.DB = DB;
            } 
        }
        /// <summary>
        /// Each managed thread gets its own command, so parallel callers never share one. A stored
        /// command whose connection is no longer open is replaced by a fresh one.
        /// </summary>
        protected override GenericDbCommand dbCommand
        {
            get
            {
                lock (_commandsByThreadId)
                {
                    // The lock makes the lookup and the replacement one step, so two threads can't
                    // both see a stale entry and race to replace it.
                    if (!_commandsByThreadId.TryGetValue(Thread.CurrentThread.ManagedThreadId, out GenericDbCommand retVal) || retVal == null || retVal.Connection.State != ConnectionState.Open)
                    {
                        // With no DB this stores and returns null, and the caller gets no command.
                        retVal = DB?.CreateCommand();
                        _commandsByThreadId[Thread.CurrentThread.ManagedThreadId] = retVal;
                    }
                    _isOpenConnection.Value = true;
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Reading the property is enough to create or reuse the current thread's command.
        /// </summary>
        public override void OpenConnection()
        {
            var i = dbCommand;
        }

        /// <summary>
        /// Releases the command of the current thread and marks the connection as closed.
        /// </summary>
        public override void CloseConnection()
        {
            ReleasePooledConnection();
            _isOpenConnection.Value = false;
        }

        /// <summary>
        /// Check whether the connection is marked as open on the calling thread (each thread has its own command)
        /// </summary>
        public override bool IsOpenConnection()
        {
            return _isOpenConnection.Value;
        }

        /// <summary>
        /// Make mark this connection as unused for further usage
        /// </summary>
        private void ReleasePooledConnection()
        {
            // Only the calling thread's command is removed; commands made on other threads stay
            // until those threads close.
            _commandsByThreadId.TryRemove(Thread.CurrentThread.ManagedThreadId, out GenericDbCommand retVal);
            if (retVal != null)
            {
                DB?.CloseCommand(retVal);
            }
        }

        /// <summary>
        /// Closes the connection of the calling thread, as CloseConnection does.
        /// </summary>
        public void Dispose()
        {
            CloseConnection();
        }

    }

}
