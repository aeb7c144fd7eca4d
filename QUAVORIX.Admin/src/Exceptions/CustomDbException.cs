/*
 * Builds a DbException from an error type and stores the caller's message in the inherited
 * errorMessage member.
 */
using QUAVORIX.DbHelper;

namespace QUAVORIX.Admin.Exceptions
{
    public class CustomDbException : DbException
    {
        public CustomDbException(DbException.ErrorTypes errorType, string message) : base (errorType)
        {
            errorMessage = message;
        }
    }
}
