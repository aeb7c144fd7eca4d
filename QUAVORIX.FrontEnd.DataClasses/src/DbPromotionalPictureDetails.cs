/*
 * Record for the per-language content of a promotional picture in promo_picture_details: the image
 * bytes with their CRC, plus header and footer text.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [DbTable("promo_picture_details")]
    public class DbPromotionalPictureDetails : LocalDBClassBase //POS803
    {
        /// <summary>
        /// ID holds the promo_picture_id column rather than an id column of its own.
        /// </summary>
        [DbField("promo_picture_id")]
        public int ID;                            
        [DbField("file_crc")]                        
        public int FileCrc;                              
        [DbField("bitmap_file")]                     
        public byte[] BitmapFile;                         
        [DbField("language")]
        public int Language;
        [DbField("promo_picture_header")]
        public string Header;
        [DbField("promo_picture_footer")]
        public string Footer;                  
    }
}
