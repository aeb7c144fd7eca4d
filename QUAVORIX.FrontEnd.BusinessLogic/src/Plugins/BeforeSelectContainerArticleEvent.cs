/*
 * The handler gets the container articles and ref tare, and must assign both out values before
 * returning.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeSelectContainerArticleEvent(List<DbArticle> containerArticles, ref decimal tare, out bool cancelOperaton, out DbArticle selectedContainerArticle );
}
