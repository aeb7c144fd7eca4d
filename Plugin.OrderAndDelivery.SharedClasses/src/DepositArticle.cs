/*
 * DepositArticle turns an existing TransArticle into a deposit line with the same owner, data,
 * prices and unit price, pinned in place by ReFixed positioning. DepositVoidArticle builds the
 * same line through that constructor and also copies the source article's custom fields.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.OrderAndDelivery.SharedClasses
{

    public class DepositArticle : TransArticle
    {
        public DepositArticle() { }
        public DepositArticle(int itemID, int tillID, DbOperator dbOperator, int creationTillID, BLogic bl, TransArticle art) : base(itemID, tillID, dbOperator, creationTillID, bl, art.Owner, art.Data, art.Prices)
        {
            // The unit price is read from the source with the same BLogic and set explicitly on
            // the new line.
            SetUnitPrice(art.GetUnitPrice(bl));
            Positioning = ItemPositioning.ReFixed;
        }
    }

    public class DepositVoidArticle : DepositArticle
    {
        public DepositVoidArticle() { }
        public DepositVoidArticle(int itemID, int tillID, DbOperator dbOperator, int creationTillID, BLogic bl, TransArticle art) : base(itemID, tillID, dbOperator, creationTillID, bl, art)
        {
            CopyCustomFields(art);
        }
    }
}
