/*
 * Thrown by the TableStructure name indexer when no column matches; the message names the column
 * and the table.
 */
using System;

namespace QUAVORIX.SharedData.DbData.Exceptions
{
    public class DbFieldNotFoundException : Exception
    {
        public DbFieldNotFoundException(string fieldName, string tableName) : base("Column " + fieldName + " not found in table " + tableName)
        {
        }
    }
}
