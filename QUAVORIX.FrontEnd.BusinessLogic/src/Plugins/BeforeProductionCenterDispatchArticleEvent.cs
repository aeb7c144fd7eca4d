/*
 * The handler gets the article, the production center and the notification flag, and may set ref
 * abortOperation.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeProductionCenterDispatchArticleEvent(TransArticle transArt, DbProductionCenter prodCenter, bool isNotification, ref bool abortOperation);
}
