using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Record of menu_images; the ID column is mapped as upper-case "ID", unlike the "id" used
    /// elsewhere.
    /// </summary>
    [DbTable("menu_images")]
    [SerializationMap("DbMenuImage-6c33249f-f7ff-4c9f-a919-eaf48df3e6e0")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenuImage")]
    public class DbMenuImage : LocalDBClassBase
    {
        /// <summary>
        /// Database ID
        /// </summary>
        [DbField("ID")]
        public int ID;
        /// <summary>
        /// Foreign key to menu
        /// </summary>
        [DbField("menu_id")]
        public int MenuID;
        /// <summary>
        /// Image number used to identify a menu image and assign it to a key at the menu editor
        /// </summary>
        [DbField("image_number")]
        public int ImageNumber;
        /// <summary>
        /// Image CRC
        /// </summary>
        [DbField("file_crc")]
        public int FileCRC;
        /// <summary>
        /// Menu image
        /// </summary>
        [DbField("bitmap_file")]
        public byte[] BitmapFile;
    }
}
