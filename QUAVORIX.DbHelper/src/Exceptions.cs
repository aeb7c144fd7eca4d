/*
 * Two serializable classes copy values out of database exceptions into plain objects that expose
 * them only through read-only properties, and neither class derives from Exception.
 * DbFaultException takes a snapshot of the details of a DbException once, in its constructor.
 * DbFaultRecordLockException keeps only a message and can be built from a DbRecordLockException, a
 * DbException, any Exception, or nothing.
 */
using System;

namespace QUAVORIX.DbHelper
{
    [Serializable]
    public class DbFaultException
    {
        private string message;
        private readonly int nativeErrorCode;
        private readonly ProviderType databaseProvider;
        private readonly DbException.ErrorTypes errorType;
        /// <summary>
        /// Unlike the other fields, errorMessage is protected and not readonly, so a derived class
        /// can change the value that ErrorMessage returns.
        /// </summary>
        protected string errorMessage;
        private readonly string exceptionType;
        private readonly string sqlText;
        private readonly string parametersValue;

        public string Message
        {
            get { return message; }
        }

        public int NativeErrorCode
        {
            get { return nativeErrorCode; }
        }

        public ProviderType DatabaseProvider
        {
            get { return databaseProvider; }
        }

        public DbException.ErrorTypes ErrorType
        {
            get { return errorType; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
        }

        public string ExceptionType
        {
            get { return exceptionType; }
        }

        public string SqlText
        {
            get { return sqlText; }
        }

        public string ParametersValue
        {
            get { return parametersValue; }
        }

        /// <summary>
        /// Each value is read from the exception only here, so later changes to that exception are
        /// not reflected, and a null argument throws NullReferenceException on the first read.
        /// </summary>
        public DbFaultException(DbException exception)
        {
            this.message = exception.Message;
            this.errorMessage = exception.ErrorMessage;
            this.exceptionType = exception.ExceptionType;
            this.sqlText = exception.SqlText;
            this.parametersValue = exception.ParametersValue;
            this.errorType = exception.ErrorType;
            this.nativeErrorCode = exception.NativeErrorCode;
            this.databaseProvider = exception.DatabaseProvider;
        }
    }

    [Serializable]
    public class DbFaultRecordLockException
    {
        private string message;

        public string Message
        {
            get { return message; }
        }

        /// <summary>
        /// With no argument, Message stays null.
        /// </summary>
        public DbFaultRecordLockException()
        {
        }

        /// <summary>
        /// The overload is chosen by the argument's compile-time type, and each one keeps only the
        /// Message text.
        /// </summary>
        public DbFaultRecordLockException(DbRecordLockException exception)
        {
            message = exception.Message;
        }

        public DbFaultRecordLockException(DbException exception)
        {
            message = exception.Message;
        }

        public DbFaultRecordLockException(Exception exception)
        {
            message = exception.Message;
        }
    }
}
