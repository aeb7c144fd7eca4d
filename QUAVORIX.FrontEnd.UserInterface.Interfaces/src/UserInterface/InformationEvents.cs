/*
 * Identifies information events; numbering starts at 1, so Login is 2, Layer0 is 10 and no member
 * equals zero.
 */
namespace QUAVORIX.FrontEnd.UserInterface
{
    public enum InformationEvents
    {
        Logout = 1,
        Login,
        InitTransaction,
        ShowTotal,
        CustomerRead,
        ArticleSale,
        PaymentAdd,
        ArticleGroupSale,
        MenuSale,
        Layer0
    }
}
