/*
 * Row type for one media item, mapped field by field through DbField column names, including code,
 * tag, file name, article ID, URL, CRC and size. LocalFullDirectory and RemoteSubDirectory carry
 * no DbField attribute, unlike the other fields.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
    public class DbMediaContainer:LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code")]
        public string Code;
        [DbField("identification_tag")]
        public string IdentificationTag;
        [DbField("media_file_name")]
        public string MediaFileName;
        [DbField("article_id")]
        public int ArticleId;
        [DbField("url")]
        public string Url;
        [DbField("file_crc")]
        public int FileCRC;
        [DbField("file_size")]
        public int FileSize;

        public string LocalFullDirectory;
        public string RemoteSubDirectory;
    }
}
