/*
 * Declares a withdrawal or deposit type from withdrawals, with the items it involves and an
 * optional template. Types states whether it permits withdrawal, deposit or both.
 */
using System;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("withdrawals")]
  public class DbWithdrawal : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("code", IsUniqueKeyMember = true)]
    public int Code;
    [DbField("description")]
    public string Description;
    [DbField("comment_required")]
    public bool CommentRequired;
    [DbField("withdrawal_type")]
    public Types WithdrawalType;
    [DbField("template_id", Nullable = true, NullValue = 0)]
    public int TemplateId;
    
    /// <summary>
    /// The item rows have no DbField and are marked NonSerialized, so they are filled apart from
    /// this record's columns.
    /// </summary>
    [NonSerialized]
    public DbWithdrawalItem[] Items;
    
    public enum Types
    {
      [Trl_T("Withdrawal & Deposit")]
      WithdrawalDeposit = 1,
      [Trl_T("Withdrawal only")]
      WithdrawalOnly = 2,
      [Trl_T("Deposit only")]
      DepositOnly = 3
    }
  }
}
