/*
 * Defines the exception type for database record lock failures, with constructors for no message,
 * a message, or serialized data, and a GetObjectData override that only defers to the base class.
 */
using System;
using System.Runtime.Serialization;

namespace QUAVORIX.DbHelper
{
    [Serializable]
    public class DbRecordLockException : ApplicationException
    {		
        public DbRecordLockException(): base() { }

        public DbRecordLockException(string message): base(message) { }

        public DbRecordLockException(SerializationInfo info, StreamingContext context): base(info, context) { }

        public override void  GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
