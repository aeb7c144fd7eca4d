/*
 * Defines keyboard and logo user events and their delegates, suppressing CS1591
 * missing-documentation warnings for the whole file, since no restore follows.
 */
#pragma warning disable 1591
namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// o2 defaults to null, so handlers receive null when the invoker omits it; members number from
    /// 0, making ListSwipe 5.
    /// </summary>
    public delegate void KeyboardUserEvent(KeyboardUserEvents e, object o, object o2 = null);

    public enum KeyboardUserEvents
    {
        KeyPressed = 0,
        ListClick,
        ListScroll,
        PrinterButtonClick,
        InfoPanelClick,
        ListSwipe
    }

    public delegate void LogoUserEvent(LogoUserEvents e, QUAVORIX.Core.DataClasses.KeyData key);

    /// <summary>
    /// Logo 用户事件枚举
    /// </summary>
    public enum LogoUserEvents
    {
        Login = 0,
        PresenceControl,
        DrawerCountPrimary,
        DrawerCountSecondary,
        Function,
        TablesOverview

    }
}
