/*
 * Lists five database provider kinds, valued zero to four by declaration order.
 */
namespace QUAVORIX.DbHelper
{
    public enum ProviderType
    {
        Oracle,
        SqlServer,
        SQLite,
        DB2,
        Postgres
    }
}
