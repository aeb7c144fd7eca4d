/*
 * Stores a numbered bitmap for a promotion as raw bytes, with the file checksum kept beside it.
 * Several images per promotion are told apart by ImageNumber.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("promotion_images")]
    [SerializationMap("DbPromotionImage-a7ad9f65-de19-46d6-9f31-6b13cc64effa")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotionImage")]
    public class DbPromotionImage : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;

        [DbField("promotion_id")]
        public int PromotionID;

        [DbField("image_number")]
        public int ImageNumber;

        [DbField("file_crc")]
        public int FileCRC;

        [DbField("bitmap_file")]
        public byte[] BitmapFile;
    }
}
