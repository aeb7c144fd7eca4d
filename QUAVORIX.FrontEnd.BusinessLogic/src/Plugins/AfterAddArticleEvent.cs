/*
 * The handler gets the added article and barcode info and may set ref removeArticle.
 */
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void AfterAddArticleEvent(TransArticle transArt, BarcodeInfo info, ref bool removeArticle);
}
