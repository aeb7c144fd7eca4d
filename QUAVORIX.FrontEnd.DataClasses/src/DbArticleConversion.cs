/*
 * Maps one article-conversion record from a source article code and fastcode to a target code and
 * date. ToArticleCode defaults to an empty string.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses
{
    public class DbArticleConversion : LocalDBClassBase
    {      
        [DbField("from_article_code")]
        public String FromArticleCode;
        [DbField("from_article_fastcode")]
        public String FromArticleFastcode;
        [DbField("to_article_code")]
        public String ToArticleCode = "";
        [DbField("conversion_date")]
        public DateTime ConversionDate;
    }

}
