/*
 * Represents a deposit still to be paid on an order, holding an article id and an amount, and
 * describes itself as the amount in the local number format. Converting it creates a fresh
 * transaction article for that article and amount, wraps it in a DepositArticle and tags it with
 * the order's guid. The void conversion wraps that result again in a DepositVoidArticle.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Translation;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    public class DepositPendingItem : TransItem
    {
        public int ArticleId { get; }
        public decimal Amount { get; set; }

        public override string GetDescription(BLogic bl)
        {
            // The format keeps thousands grouping and up to seven decimals without trailing zeros,
            // so in a culture that groups with commas 1234.5 shows as 1,234.5 and 2 shows as 2.
            return Trl.T("Deposit to pay : ") + Amount.ToString("##,##0.#######", Trl.LocalFormat);
        }

        public DepositPendingItem() { }

        public DepositPendingItem(TransOrder owner, int articleId, decimal amount)
        {
            Owner = owner.OwnerTransaction;
            Amount = amount;
            ArticleId = articleId;
            this.Positioning = ItemPositioning.ReFixed;
        }

        internal DepositArticle ConvertToDepositArticle(BLogic bl)
        {
            var trans = Owner as Transaction;
            // Gives null unless Owner is a Transaction, so callers must handle a null result.
            if (Owner == null || trans == null)
                return null;
            var ondTrans = OnDUtils.GetTransOrder(trans);
            DepositArticle art = new DepositArticle(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID, bl, trans.CreateTransArticle(bl, trans, this.ArticleId, this.Amount));

            // The guid comes from the order found for the transaction and is null when no order is
            // found.
            art.SetCustomField("ond_guid", ondTrans?.Guid);
            return art;
        }

        internal DepositVoidArticle ConvertToVoidDepositArticle(BLogic bl)
        {
            // This draws two item ids. Arguments are evaluated left to right, so the void
            // wrapper's id is drawn before the inner DepositArticle's.
            return new DepositVoidArticle(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID, bl, this.ConvertToDepositArticle(bl));
        }
    }
}
