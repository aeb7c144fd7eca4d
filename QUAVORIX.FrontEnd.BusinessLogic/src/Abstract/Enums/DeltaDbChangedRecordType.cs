/*
 * Lists the change kinds for a changed delta database record: none, insert, update or delete.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Abstract.Enums
{
    public enum DeltaDbChangedRecordType
    {
        None,
        Insert,
        Update,
        Delete
    }
}
