/*
 * Wraps an IDbTransaction together with the GenericDbConnection that began it. Commit and Rollback
 * mark the transaction completed. Dispose rolls back any transaction not completed while its
 * underlying connection is still set, so a using block that ends without Commit undoes the work.
 */
using System;
using System.Data;

namespace QUAVORIX.DbHelper
{
	public class GenericDbTransaction : IDisposable
	{
		internal IDbTransaction iTransaction;
		internal GenericDbConnection iConnection;
		public GenericDbConnection Connection { get { return iConnection; } }

		~GenericDbTransaction()
		{
			Dispose(false);
		}

		public void Rollback()
		{
			iTransaction.Rollback();
			_completed = true;
		}

		public void Commit()
		{
			iTransaction.Commit();
			_completed = true;
		}

		public IsolationLevel IsolationLevel
		{
			get { return iTransaction.IsolationLevel; }
		}

        private bool _disposed = false;
        // Npgsql keeps Connection set after Commit or Rollback, so completion is also noted here.
        private bool _completed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing) // Dispose managed objects.
                {
                    if (iTransaction != null)
                    {
                        // A finalizer call passes false and rolls nothing back.
                        if (!_completed && iTransaction.Connection != null)
                            iTransaction.Rollback();
                        iTransaction.Dispose();
                    }
                }
                this._disposed = true;
            }
        }
    }
}
