using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
#pragma warning disable 1591
    // No XML comments for delegates

    #region Common xyzCancelEventHandler

    #region ArticleCancelEventHandler

    /// <summary>
    /// Delegate event handler raised before an article is added.
    /// Set <paramref name="discardArticle"/> in your handler to cancel
    /// the adding of the article.
    /// </summary>
    /// <param name="article">Article that is about to be added.</param>
    /// <param name="enterMode">The entermode through which the article
    /// is added.</param>
    /// <param name="info">The <see cref="BarcodeInfo"/> instance of the
    /// current barcode or <b>null</b>.</param>
    /// <param name="discardArticle">Allows plug-ins to discard article being added.</param>
    public delegate void BeforeAddArticleEvent(
        DbArticle article,
        TransItem.EnterMode enterMode,
        BarcodeInfo info,
        ref bool discardArticle);
    #endregion

    #endregion

    #region ValidateArticleEventHandler

    /// <summary>
    /// Delegate event handler for ValidateArticle event.
    /// Check articles validity before sale or article removing doubles.
    /// </summary>
    /// <param name="article">Article that is about to be added.</param>
    /// <param name="prices">Article prices</param>
    /// <param name="discardArticle">Allows plug-ins to discard article being added.</param>
    public delegate void ValidateArticleEvent(
        DbArticle article,
        ref DbPrice[] prices,
        ref bool discardArticle);

    #endregion

    #region BeforeCreditCardOperationEvent

    /// <summary>
    /// Delegate event handler for credit card operation requested.
    /// </summary>
    /// <param name="authorizationData">All information needed to credit card operation.</param>
    /// <param name="isVoid">True if void operation.</param>
    public delegate void BeforeCreditCardOperationEvent(
        CreditCardAuthorization authorizationData,
        bool isVoid);

    #endregion

    #region CustomiseTablePanelEvent

    /// <summary>
    /// Delegate event handler for to change table panel customisation.
    /// </summary>
    public delegate void CustomiseTablePanelEvent(object sender);

    #endregion

#pragma warning restore 1591
}
