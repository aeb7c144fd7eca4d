/*
 * Maps a zensaro_card_num_barcode row that pairs a card number with a barcode string and an
 * expiration date; the class performs no check on that date.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    [DbTable("zensaro_card_num_barcode")]
    public class DbZensaroCardNumBarcode : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;

        [DbField("card_num")]
        public string CardNum;

        [DbField("barcode")]
        public string Barcode;

        [DbField("expiration_date")]
        public DateTime ExpirationDate;
    }
}
