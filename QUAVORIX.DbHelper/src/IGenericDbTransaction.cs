/*
 * Extends the standard transaction interface so that Connection is typed as GenericDbConnection.
 */
using System.Data;

namespace QUAVORIX.DbHelper
{
    public interface IGenericDbTransaction : IDbTransaction
    {
        GenericDbConnection Connection { get; }
    }
}
