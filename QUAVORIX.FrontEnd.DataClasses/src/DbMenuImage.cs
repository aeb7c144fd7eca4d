/*
 * Record for one numbered image of a menu in menu_images, holding the image bytes alongside a CRC
 * value of the file.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [DbTable("menu_images")]
    public class DbMenuImage : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;
        [DbField("menu_id")]
        public int MenuID;
        [DbField("image_number")]
        public int ImageNumber;
        [DbField("file_crc")]
        public int FileCRC;
        [DbField("bitmap_file")]
        public byte[] BitmapFile;
    }
}
