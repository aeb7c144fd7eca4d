/*
 * Declares one item of a withdrawal type, mapped to withdrawal_items, linking it to a payment and
 * optionally a currency or voucher.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("withdrawal_items")]
  public class DbWithdrawalItem : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    /// <summary>
    /// Marked as a reference field and a member of the unique key, which ties each item row to its
    /// withdrawal.
    /// </summary>
    [DbField("withdrawal_id", IsReferenceField = true, IsUniqueKeyMember = true)]
    public int WithdrawalID;
    [DbField("payment_id")]
    public int PaymentID;
    /// <summary>
    /// A null currency or voucher is mapped to 0 by NullValue.
    /// </summary>
    [DbField("currency_id", Nullable = true, NullValue = 0)]
    public int CurrencyID;
    [DbField("voucher_id", Nullable = true, NullValue = 0)]
    public int VoucherID;
    [DbField("insert_details")]
    public bool InsertDetails;
  }
}
