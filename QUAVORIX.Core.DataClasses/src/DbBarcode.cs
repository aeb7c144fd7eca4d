/*
 * Maps a barcode string to an article code, with an optional quantity, an optional price and a
 * UomUnitId; it has no DbTable attribute.
 */
using System;

using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [SerializationMap("DbBarcode-200901dc-883b-4df2-a0a7-1d9833a997ee")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbBarcode")]
    public class DbBarcode : LocalDBClassBase
    {
        [DbField("id")]
        public int ID = 0;

        [DbField("barcode")]
        public string Barcode = null;

        [DbField("article_code")]
        public string ArticleCode = null;

        /// <summary>
        /// Quantity and Price are nullable, so an absent value stays distinct from 0.
        /// </summary>
        [DbField("quantity")]
        public int? Quantity = null;

        [DbField("price")]
        public decimal? Price = null;

        /// <summary>
        /// Has no initializer, so it starts at 0, the same value its attribute declares as
        /// NullValue.
        /// </summary>
        [DbField("uom_unit_id", Nullable = true, NullValue = 0)]
        public int UomUnitId;
    }
}
