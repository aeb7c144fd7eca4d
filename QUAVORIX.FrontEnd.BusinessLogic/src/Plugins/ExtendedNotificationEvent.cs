namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Used to create an extended notification to be passed to plugins
    /// </summary>
    /// <param name="o">the parameter object</param>
    public delegate void ExtendedNotificationEvent(object o);
}
