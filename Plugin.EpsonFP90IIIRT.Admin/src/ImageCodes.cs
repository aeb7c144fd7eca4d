namespace Plugin.EpsonFP90IIIRT.Admin
{
    /// <summary>
    /// Codes of the images this plug-in adds to the enhanced info choices.
    /// </summary>
    public static class ImageCodes
    {
        /// <summary>
        /// UrlMarca shows the e-receipt QR code URL; it takes the number of the plug-in's
        /// "display e-receipt QR code" key (KeyCodes.EReceiptDisplayQRCode).
        /// </summary>
        public enum EnhancedInfoImageCodes
        {
            UrlMarca = KeyCodes.EReceiptDisplayQRCode
        }
    }
}
