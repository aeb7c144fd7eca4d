/*
 * Decode result tagged as the Plugin kind, holding a single PluginEntity string.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager.Results;

public class PluginDecodedBarcode : DecodedBarcodeBase
{
    /// <inheritdoc />
    public override DecodedBarcodeTypes DecodedBarcodeType => DecodedBarcodeTypes.Plugin;

    public string PluginEntity { get; set; }
}
