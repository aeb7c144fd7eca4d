/*
 * Database error handler that rethrows plain and record-lock exceptions as given, and turns a
 * record-lock fault into a plain DbException whose message carries the original exception's
 * message.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Components.Extensions;
using QUAVORIX.DbHelper;

namespace QUAVORIX.Admin
{
  public class ThrowExceptionStrategy : IDbExceptionHandling
  {
    public void DbException(DbException exception)
    {
      throw exception;
    }

    public void DbRecordLockException(DbRecordLockException exception)
    {
      throw exception;
    }

    public void DbFaultRecordLockException(DbFaultRecordLockException exception)
    {
      throw new DbException("Db operation throws a DbFaultRecordLockException with following message: " + exception.Message);
    }
  }
}
