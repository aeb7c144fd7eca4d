/*
 * Contract for handlers that turn a key press into a BeforeKeyPressResult.
 */
using QUAVORIX.Core.DataClasses;
using Plugin.PricelevelsDeployer.SharedClasses.DataClasses;

namespace Plugin.PricelevelsDeployer.SharedClasses.Interfaces
{
    public interface IKeyPressHandler
    {
        BeforeKeyPressResult Process(KeyData key);
    }
}
