/*
 * Records a single withdrawal or deposit operation, with its items, per-currency counts and
 * cancellation link, and stores it as an XML file. StorageFileName builds the file's relative path
 * from the date, the number, and the training and database flags. The public patterns match those
 * names. RetrieveWithdrawal loads a saved operation back and returns null on any failure.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("withdrawal_transactions"), Serializable()]
  public class DbWithdrawalTransaction : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    /// <summary>
    /// The unique key combines till, withdrawal number and date.
    /// </summary>
    [DbField("till_id", IsUniqueKeyMember = true)]
    public int TillID;
    [DbField("shop_id")]
    public int ShopID;
    [DbField("operator_id", Nullable = true, NullValue = 0)]
    public int OperatorID;
    [DbField("withdrawal_num", IsUniqueKeyMember = true)]
    public int WithdrawalNum;
    [DbField("withdrawal_id")]
    public int WithdrawalID;
    [DbField("withdrawal_date", IsUniqueKeyMember = true)]
    public DateTime WithdrawalDate;
    [DbField("bookkeeping_date")]
    public DateTime BookkeepingDate;
    [DbField("amount")]
    public decimal Amount;
    [DbField("withdrawal_type")]
    public Types WithdrawalType;
    [DbField("comment_text", Nullable = true, NullValue = "")]
    public string CommentText;
    [DbField("currency_ratio")]
    public decimal? CurrencyRatio;
    [DbField("currency", Nullable = true, NullValue = "")]
    public string Currency;
    [DbField("delete_operator_id")]
    public int? DeleteOperatorID;
    [DbField("delete_timestamp")]
    public DateTime? DeleteTimestamp;

    /// <summary>
    /// Unlike DbWithdrawal.Items, this field has neither DbField nor NonSerialized.
    /// </summary>
    public DbWithdrawalTransItem[] Items;

    public enum Types
    {
      Withdrawal = 1,
      Deposit = 2
    }

    /// <summary>
    /// The {0} placeholder takes a withdrawal number, and the result matches the name part that
    /// StorageFileName gives a normal or training record with database false.
    /// </summary>
    public const string WithdrawalFileNumberPattern = "*Wthdrw*#{0}.xml";
    public const string TrainingWithdrawalFileNumberPattern = "*TrainWdrw*#{0}.xml";
    /// <summary>
    /// These match the database-flag names of any number. A name starting with "Withdrawal" cannot
    /// match the training pattern, and a name starting with "TrainWithdrawal" cannot match the
    /// normal one.
    /// </summary>
    public const string DbWithdrawalFilePattern = "Withdrawal*#*.xml";
    public const string DbTrainingWithdrawalFilePattern = "TrainWithdrawal*#*.xml";

    private const string FilePrefixWithdrawal = "Wthdrw";
    private const string FilePrefixTrainingWithdrawal = "TrainWdrw";
    private const string FilePrefixDatabaseWithdrawal = "Withdrawal";
    private const string FilePrefixTrainingDatabaseWithdrawal = "TrainWithdrawal";


    public DbWithdrawalTransactionLink StornoDetails;

    /// <summary>
    /// The date becomes a folder, and the prefix, time and number form the name. For example,
    /// WithdrawalNum 42 with both flags false gives "yyyy-MM-dd" + separator + "Wthdrw HH-mm-ss
    /// #42.xml". The hyphens in the formats are literal, so no ':' appears in the path.
    /// </summary>
    public string StorageFileName(bool database, bool training)
    {
      string date = WithdrawalDate.ToString("yyyy-MM-dd");
      string time = WithdrawalDate.ToString("HH-mm-ss");
      // Each of the four flag combinations selects its own prefix.
      string folder = training ? (database ? FilePrefixTrainingDatabaseWithdrawal : FilePrefixTrainingWithdrawal) : (database ? FilePrefixDatabaseWithdrawal : FilePrefixWithdrawal);
      return string.Format("{0}{1}{2} {3} #{4}.xml", date, Path.DirectorySeparatorChar, folder, time, WithdrawalNum);
    }

    /// <summary>
    /// Any exception, including an InvalidCastException when the file holds another type, is logged
    /// and yields null. A null result is traced as a missing file.
    /// </summary>
    public static DbWithdrawalTransaction RetrieveWithdrawal(string fileName)
    {
      DbWithdrawalTransaction trans = null;

      try
      {
        var serializator = new Serialization.Serializator();
        trans = (DbWithdrawalTransaction) serializator.Deserialize(fileName);
        if (trans == null) Debug.Trace.Trc("Withdrawal file {0} not found.", fileName);
      }
      catch (Exception ex)
      {
        Debug.Trace.LogException(ex);
      }

      return trans;
    }
  }

  /// <summary>
  /// Links a withdrawal transaction to its parent by the parent's date and till, for a
  /// cancellation.
  /// </summary>
  [DbTable("withdrawal_trans_links"), Serializable()]
  public class DbWithdrawalTransactionLink : LocalDBClassBase
  {
    /// <summary>
    /// Not mapped to a column. Its default is StornoParent, which is 0.
    /// </summary>
    public StornoTypes StornoType;
    [DbField("withdrawaltrans_id", IsReferenceField = true)]
    public int WithdrawalTransId;
    [DbField("parent_withdrawaltrans_date")]
    public DateTime ParentWithdrawalTransDate;
    [DbField("parent_withdrawaltrans_till_id")]
    public int ParentWithdrawalTransTillId;
    /// <summary>
    /// Storno is the only link type and is also the default.
    /// </summary>
    [DbField("link_type")]
    public LinkTypes LinkType = LinkTypes.Storno;

    public enum LinkTypes
    {
      Storno = 1
    }

    public enum StornoTypes
    {
      StornoParent = 0,
      StornoChild = 1,
    }
  }

  /// <summary>
  /// One line of a withdrawal transaction, holding a payment kind with its value, quantity and
  /// total, and its per-currency details.
  /// </summary>
  [DbTable("withdrawal_trans_items"), Serializable()]
  public class DbWithdrawalTransItem : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("withdrawal_trans_id", IsReferenceField = true)]
    public int WithdrawalTransID;
    [DbField("payment_type", Nullable = true, NullValue = 0)]
    public PaymentTypes PaymentType;
    [DbField("payment_id", Nullable = true, NullValue = 0)]
    public int PaymentID;
    [DbField("currency_id", Nullable = true, NullValue = 0)]
    public int CurrencyID;
    [DbField("voucher_id", Nullable = true, NullValue = 0)]
    public int VoucherID;
    [DbField("credit_card_id", Nullable = true, NullValue = 0)]
    public int CreditCardID;
    [DbField("value")]
    public decimal Value;
    [DbField("quantity")]
    public decimal Quantity;
    [DbField("total_amount")]
    public decimal TotalAmount;
    [DbField("hash_code")]
    public int HashCode;
    /// <summary>
    /// Description and CurrenciesDetails are not mapped columns and start non-null, so callers can
    /// append to the list at once.
    /// </summary>
    public string Description = "";
    public List<DbWithdrawalCurrencies> CurrenciesDetails = new List<DbWithdrawalCurrencies>();

    /// <summary>
    /// Takes the GetHashCode result once, so later changes to the object leave HashCode unchanged
    /// until this is called again.
    /// </summary>
    public void SetHashCode()
    {
      HashCode = this.GetHashCode();
    }

    /// <summary>
    /// Values 3 to 6 equal DbPayment.PaymentType's CreditCard, Voucher, Cheque and Debitor, and
    /// NotesCoins equals Cash. Currencies (8) has no counterpart there.
    /// </summary>
    public enum PaymentTypes
    {
      NotesCoins = 1,
      CreditCards = 3,
      Vouchers = 4,
      Cheques = 5,
      Debitors = 6,
      Currencies = 8
    }
  }

  /// <summary>
  /// A per-currency count line linked to a withdrawal transaction, holding a quantity and a value.
  /// </summary>
  [DbTable("withdrawal_trans_curr"), Serializable()]
  public class DbWithdrawalCurrencies : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("withdrawal_trans_id", IsReferenceField = true)]
    public int WithdrawalTransID;
    [DbField("count_ident", Nullable = true, NullValue = 0)]
    public int CountID;
    [DbField("quantity")]
    public decimal NewQuantity;
    [DbField("value")]
    public decimal NewValue;
  }

  
}
