namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may process a click on the table map itself and close the form.
    /// </summary>
    public delegate void TablesFormTableClickEvent(object sender, out bool skipStandardOperation, out bool forceFormClosing);
}
