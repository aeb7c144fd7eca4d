namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    /// <summary>
    /// Placement choices for an image within a control.
    /// </summary>
    public enum ImgPosition
    {
        Top,
        Left,
        Bottom,
        Right,
        CenterResized,
        Center,
        ImgHidden
    }
}
