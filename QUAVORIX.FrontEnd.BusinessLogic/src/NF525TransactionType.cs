/*
 * Names NF525 transaction kinds, each stored as one character's byte code with a translated label.
 */
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public enum NF525TransactionType
    {
        [Trl_T("Sale transaction")]
        SaleTicket = (byte)'T',
        [Trl_T("Treasury movement")]
        TreasuryMovement = (byte)'M',
        [Trl_T("None")]
        None = (byte)'*'
    }
}
