/*
 * Lists the database kinds; NotDefined comes first, so it is the default value.
 */
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using QUAVORIX.Utilities;

namespace QUAVORIX.DbHelper.Xml
{
    public enum DbTypes
    {
        NotDefined,
        Oracle,
        SqlServer,
        DB2,
        Postgres
    };
}
