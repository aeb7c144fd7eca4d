/*
 * Record for one numbered image of an article in article_images, holding the image bytes alongside
 * a CRC value of the file.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [DbTable("article_images")]
    public class DbArticleImage : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;
        [DbField("article_id")]
        public int ArticleID;
        [DbField("image_number")]
        public int ImageNumber;
        [DbField("file_crc")]
        public int FileCRC;
        [DbField("bitmap_file")]
        public byte[] BitmapFile;
    }
}
