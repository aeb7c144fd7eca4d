namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Raised after the sale list has been refreshed.
    /// </summary>
    public delegate void RefreshPosListBoxEvent(object posListBox);
}
