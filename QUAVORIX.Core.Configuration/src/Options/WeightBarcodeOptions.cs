/*
 * Single Prefix string for weight barcodes, empty by default.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class WeightBarcodeOptions : CoreOptionsBase
    {
        public Trackable<string> Prefix { get; set; } = "";
    }
}
