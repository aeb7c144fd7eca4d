/*
 * Serializable mapping of a barcode to an article code, with an optional quantity and price that
 * stay null when absent.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses
{
    [Serializable]
    public class DbBarcode : LocalDBClassBase 
    {
        [DbField("id")]
        public Int32 ID;
        [DbField("barcode")]
        public String Barcode;
        [DbField("article_code")]
        public String ArticleCode;
        [DbField("quantity")]
        public Int32? Quantity;
        [DbField("price")]
        public decimal? Price;
    }
}
