namespace QUAVORIX.Persist.Base.Interfaces
{
    /// <summary>
    /// Everything IPersistenceManager.Persist offers: the document, ticket and table operations.
    /// </summary>
    public interface IPersistenceOperations : ITransactionOperations, ITableOperations
    {
    }
}
