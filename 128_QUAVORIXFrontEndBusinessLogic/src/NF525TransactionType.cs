using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public enum NF525TransactionType
    {
        [Trl("Sale transaction")]
        SaleTicket = (byte)'T',
        [Trl("Treasury movement")]
        TreasuryMovement = (byte)'M',
        [Trl("None")]
        None = (byte)'*'
    }
}
