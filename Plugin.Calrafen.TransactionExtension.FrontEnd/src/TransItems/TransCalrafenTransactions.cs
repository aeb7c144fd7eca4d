/*
 * A serializable transaction item holding the Calrafen values. SerializeToDB writes concept store,
 * profit center and business channel inside a trans_calrafen_transactions element. It then calls
 * the base serialization only when bl is not null.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.Calrafen.TransactionExtension.FrontEnd.TransItems
{
    [Serializable]
    public class TransCalrafenTransactions : TransItem
    {
        /// <summary>
        /// Set from the transaction ID when the item is built; it is not among the fields
        /// _serializeToDb writes.
        /// </summary>
        public long TransactionId { get; set; }
        public int ConceptStoreId { get; set; }
        public int ProfitCenterId { get; set; }
        public int BusinessChannel { get; set; }

        public TransCalrafenTransactions() { }

        public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
        {
            _serializeToDb(bl, writer);

            if (bl != null)
                base.SerializeToDB(bl, writer);
        }

        private void _serializeToDb(BLogic bl, XmlStringWriter writer)
        {
            writer.WriteStartElement("trans_calrafen_transactions");
            writer.WriteField("concept_store_id", ConceptStoreId);
            writer.WriteField("profit_center_id", ProfitCenterId);
            writer.WriteField("business_channel", BusinessChannel);

            writer.WriteEndElement();
        }

    }
}
