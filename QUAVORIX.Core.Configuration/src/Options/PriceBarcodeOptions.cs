/*
 * Price-barcode settings: a prefix flag, a Prefixes string that starts empty, and a decimal
 * ExchangeRate that is null until set.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class PriceBarcodeOptions : CoreOptionsBase
    {
        public Trackable<bool> IncludePrefixes { get; set; }

        public Trackable<string> Prefixes { get; set; } = "";

        public Trackable<decimal> ExchangeRate { get; set; }
    }
}
