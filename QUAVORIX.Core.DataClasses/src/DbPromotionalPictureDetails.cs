using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Holds one promotional picture for one language: the bitmap bytes, its checksum, and header
    /// and footer text.
    /// </summary>
    [DbTable("promo_picture_details")]
    [SerializationMap("DbPromotionalPictureDetails-b96eea71-3ce3-46f0-bc7c-9593ebf9a3f0")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotionalPictureDetails")]
    public class DbPromotionalPictureDetails : LocalDBClassBase
    {
        /// <summary>
        /// The ID field is read from promo_picture_id, not from a column named id.
        /// </summary>
        [DbField("promo_picture_id")]
        public int ID;

        [DbField("file_crc")]
        public int FileCrc;

        [DbField("bitmap_file")]
        public byte[] BitmapFile;

        /// <summary>
        /// Stored as a plain int per row; several rows can share the picture ID for different
        /// languages.
        /// </summary>
        [DbField("language")]
        public int Language;

        [DbField("promo_picture_header")]
        public string Header;

        [DbField("promo_picture_footer")]
        public string Footer;
    }
}
