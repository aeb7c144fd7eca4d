/*
 * Defines popup user events and their handler delegate, whose second object argument defaults to
 * null.
 */
namespace QUAVORIX.FrontEnd.UserInterface
{
    public delegate void PopupUserEvent(PopupUserEvents e, object o, object o2 = null);

    public enum PopupUserEvents
    {
        KeyPressed = 0,
        SetModal,
        RegisterExtraControl,
        UnregisterExtraControl,
        /// <summary>
        /// ListClick is 4 here but 1 in KeyboardUserEvents, so casting between the two enums maps
        /// names wrongly.
        /// </summary>
        ListClick,
        ListScroll,
        RegisterOperatorDisplay,
        UnregisterOperatorDisplay,
        InfoPanelClick,
        ListSwipe,
        PopupForm_ShowFinished,
        StandardWarningAccepted,
        StandardWarningRejected,
        AnimationCompleted,
        AnimationCancelled,
    }
}
