/*
 * Represents a table reservation line in a transaction, owned by a table and carrying a temporary
 * description and an explicit-reservation flag.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Transaction line for a table reservation owned by a table.
    /// </summary>
    public class TransTableReservation : TransItem
    {
        private string temporaryDescription;
        public string TemporaryDescription {
            get { return temporaryDescription; }
            set { temporaryDescription = value; }
        }

        private bool explicitReservation=false;
        public bool ExplicitReservation
        {
            get { return this.explicitReservation; }
            set { this.explicitReservation = value; }
        }

        /// <summary>
        /// Sets only the item type; Owner and the temporary description stay null and
        /// ExplicitReservation stays false.
        /// </summary>
        public TransTableReservation()
        {
            this.ItemType=TransItem.ItemTypes.TransTableReservation;
        }

        /// <summary>
        /// The base constructor gets the owner table's creation timestamp, or null when ownerTable
        /// is null, in which case Owner is also null.
        /// </summary>
        public TransTableReservation(
            int itemID, int tillID,
            DbOperator dbOperator, int creationTillID,
            TransTable ownerTable,
            string temporaryDescription) : base(ownerTable?.CreationTimestamp)
        {
            this.Init(itemID,tillID,dbOperator,creationTillID);
            this.ItemType=TransItem.ItemTypes.TransTableReservation;
            this.Owner=ownerTable;
            this.temporaryDescription = temporaryDescription;
        }

    }
}
