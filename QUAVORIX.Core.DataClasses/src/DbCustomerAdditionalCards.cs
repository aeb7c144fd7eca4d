using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// One row of customer_additional_cards: a further card number of a customer, valid between
    /// its dates.
    /// </summary>
    [Serializable]
    [SerializationMap("DbCustomerAdditionalCards-15dd8649-020c-431b-8b02-f350d26034a1")]
    [DbTable("customer_additional_cards")]
    public class DbCustomerAdditionalCards : LocalDBClassBase, IExpirableCard
    {
        [DbField("id")]
        public int ID;
        [DbField("customer_id")]
        public int customerID;
        [DbField("card_num", IsUniqueKeyMember = true)]
        public string cardNum;
        [DbField("is_valid")]
        public bool IsValid = true;
        [DbField("valid_from", Nullable = true)]
        public DateTime ValidFrom = DateTime.MinValue;
        [DbField("valid_to", Nullable = true, NullValue = null)]
        public DateTime? ValidTo;

        public DbCustomerAdditionalCards()
        {
        }

        public DbCustomerAdditionalCards(int id, string cardNumber)
        {
            ID = id;
            cardNum = cardNumber;
        }

        /// <summary>
        /// A new row for the number and expiry of the given card.
        /// </summary>
        public DbCustomerAdditionalCards(IExpirableCard card)
        {
            cardNum = card.CardNum;
            ValidTo = card.ValidTo;
        }

        string IExpirableCard.CardNum => cardNum;

        DateTime? IExpirableCard.ValidTo
        {
            get { return ValidTo; }
            set { ValidTo = value; }
        }
    }
}
