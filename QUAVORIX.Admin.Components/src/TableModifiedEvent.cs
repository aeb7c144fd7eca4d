/*
 * Delegate for handlers told that the named table was modified.
 */
namespace QUAVORIX.Admin.Components
{
    public delegate void TableModifiedEvent(string tableName);
}
