/*
 * Contract for a provider client: login, then sync categories, price levels, products and tables,
 * each returning an STMRespContent. In WebOrderProviderConsumerBase the token and shop id exposed
 * here come from STMLogin, and syncs return an invalid-token error until a token is stored.
 */
using Plugin.Renranix.SharedClasses.DataClasses;

namespace Plugin.Renranix.SharedClasses
{
    public interface IWebOrderProviderConsumer
    {
        string ProviderShopId { get; }
        string ProviderToken { get; }
        bool IsPluginAssortmentAvailable { get; }
        bool STMLogin(string userName, string password);

        STMRespContent SyncCategories(STMCategories categories);
        STMRespContent SyncPricelevels(STMPricelevelList pricelevels);
        STMRespContent SyncProducts(STMProducts products);

        STMRespContent SyncTables(STMTables tables);
    }
}
