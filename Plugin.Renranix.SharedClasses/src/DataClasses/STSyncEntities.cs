/*
 * Names the entity being synced; SyncEntity uses it only in trace and error text.
 */
namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public enum STSyncEntities
    {
        Pricelevels,
        Tables,
        Categories,
        Products,
    }
}
