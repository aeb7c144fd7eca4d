/*
 * Describes the tare-barcode layout as integer positions and lengths plus an IdPattern string and
 * a ScanTimeout. There are no initializers, so every property is null until assigned.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class TareBarcodeOptions : CoreOptionsBase
    {
        public Trackable<int> Length { get; set; }

        public Trackable<int> IdStart { get; set; }

        public Trackable<string> IdPattern { get; set; }

        public Trackable<int> TareStart { get; set; }

        public Trackable<int> TareLenght { get; set; }

        public Trackable<int> ScanTimeout { get; set; }
    }
}
