/*
 * Carries a transaction causal from DbTransactionCausal as a transaction item placed at the
 * bottom. It takes its description from that data, rechecks the data's translations after being
 * deserialized, and prints its code, translated descriptions and statistics flag.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class TransTransCausal : TransItem
    {
        public DbTransactionCausal Data;

        public TransTransCausal()
        {
            ItemType=TransItem.ItemTypes.TransTransCausal;
        }

        public TransTransCausal(int itemID, int tillID,
            DbOperator dbOperator, int creationTillID,
            Transaction ownerTransaction,
            DbTransactionCausal data) : this()
        {
            Init(itemID,tillID,dbOperator,creationTillID);
            Owner=ownerTransaction;
            this.Data=data;
            // Placement is fixed at construction: bottom positioning with secondary positioning
            // 9999.
            this.Positioning=TransItem.ItemPositioning.Bottom;
            SecondaryPositioning=9999;
        }

        public override string GetDescription(BLogic bl)
        {
            return this.Data.Description;
        }

        protected override void AfterDeserialization(BLogic bl, TransItem owner, bool makeSuspendedCopy)
        {
            // Base deserialization runs before the multi-language check on Data.
            base.AfterDeserialization(bl, owner, makeSuspendedCopy);
            bl.DB.CheckItemMultiLanguage(this.Data);
        }

        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            writer.WriteStartElement("causal");
            writer.WriteElement("code",this.Data.Code);
            WriteFieldAndTranslations(writer,Data,this.Data.Description,"","description","description");
            writer.WriteElement("in-statistics",this.Data.InStatistics);
            bl.PM.SerializeToPrinterTransItemInElement(writer,this);
            writer.WriteEndElement();
            base.SerializeToPrinter(bl, writer);
        }

    }
}
