namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Notification without data.
    /// </summary>
    public delegate void NotificationEvent();
}
