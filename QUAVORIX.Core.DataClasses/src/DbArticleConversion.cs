/*
 * Records that an article code and fastcode were converted to another article code on a given
 * date; unlike most classes here, it carries no DbTable attribute.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbArticleConversion-57e694b4-3628-46df-bf70-de4e354a9324")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbArticleConversion")]
    public class DbArticleConversion : LocalDBClassBase
    {
        [DbField("from_article_code")]
        public string FromArticleCode = null;

        [DbField("from_article_fastcode")]
        public string FromArticleFastcode = null;

        /// <summary>
        /// Has no initializer, so it starts as default(DateTime).
        /// </summary>
        [DbField("conversion_date")]
        public DateTime ConversionDate;

        [DbField("to_article_code")]
        public string ToArticleCode = "";
    }
}
