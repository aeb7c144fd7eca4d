/*
 * Stores one numbered image of an article as raw bytes together with a FileCRC value, mapped to
 * the article_images table.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbArticleImage-de524619-ce96-4b30-8dd9-9026150e519b")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbArticleImage")]
    [DbTable("article_images")]
    public class DbArticleImage: LocalDBClassBase
    {
        /// <summary>
        /// The column name here is the uppercase ID, unlike the lowercase id used by the other
        /// classes.
        /// </summary>
        [DbField("ID")]
        public int ID = 0;

        [DbField("article_id")]
        public int ArticleID = 0;

        [DbField("image_number")]
        public int ImageNumber = 0;

        [DbField("file_crc")]
        public int FileCRC = 0;

        [DbField("bitmap_file")]
        public byte[] BitmapFile = null;
    }
}
