using System;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Additional DATA relative to a transaction EG: vat details, taxes, etc.
    /// This class is the ROOT of a heirarchy of different kind of transaction items
    /// </summary>
    public abstract class AdditionalTransItem
    {
        /// <summary>
        /// The transactiom owner of this additional transaction item
        /// </summary>
        [NonSerialized]
        public TransItem Owner;

        /// <summary>
        /// Owner is not serialized, so it has to be set again here after each deserialization or it
        /// stays null.
        /// </summary>
        public virtual void AfterDeserialization(TransItem owner)
        {
            this.Owner = owner;
        }

        /// <summary>
        /// Serializes the item for the database.
        /// Please override this method and add your own specific behaviour.
        /// </summary>
        public virtual void SerializeToDB(BLogic bl, XmlStringWriter writer)
        {
            // Subclasses call this after closing their own element, so the hook writes outside
            // that element.
            bl.PM.SerializeToDbAdditionalTransItemOutOfElement(writer, this);
        }

        /// <summary>
        /// Serializes the item in a way suitable for the printers.
        /// Please override this method and add your own specific behaviour.
        /// </summary>
        public virtual void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            // Same as the database path: runs after the subclass element is closed.
            bl.PM.SerializeToPrinterAdditionalTransItemOutOfElement(writer, this);
        }

    }
}
