namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void OverrideVatValuesEvent(TransArticle article);
}
