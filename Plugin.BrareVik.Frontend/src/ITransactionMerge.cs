using System.Data;
using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Adds the articles of open table bills to the VAT and article tables of a shift report.
    /// </summary>
    public interface ITransactionMerge
    {
        bool Init();
        void AppendTransArticleToVat(DataTable dataTable, Transaction transaction, TransArticle transArticle);
        void AppendTransArticleToArt(DataTable dataTable, Transaction transaction, TransArticle transArticle);
    }
}
