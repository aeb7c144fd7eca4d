/*
 * The handler signature receives a parent article and a child supplement article.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void AfterAddDeleteSupplementDelegate(TransArticle parent, TransArticle child);
}
