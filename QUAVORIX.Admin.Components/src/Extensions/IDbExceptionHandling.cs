using QUAVORIX.DbHelper;

namespace QUAVORIX.Admin.Components.Extensions
{
	/// <summary>
	/// Each exception type has its own callback, so an implementation can treat lock failures
	/// differently from other database errors.
	/// </summary>
	public interface IDbExceptionHandling
	{
		/// <summary>
		/// Called if a database exception occurred
		/// You should always set the target controls Error
		/// </summary>
		void DbException(DbException exception);
		/// <summary>
		/// Called if a database exception occurred
		/// You should always set the target controls Error
		/// </summary>
		void DbRecordLockException(DbRecordLockException exception);
		/// <summary>
		/// Called if a database exception occurred while saving a lock
		/// You should always !!!NOT!!! set the target controls Error, because its alread handled in the dbController
		///		method ShowLockExceptionMessage
		/// </summary>
		void DbFaultRecordLockException(DbFaultRecordLockException exception);
	}
}
