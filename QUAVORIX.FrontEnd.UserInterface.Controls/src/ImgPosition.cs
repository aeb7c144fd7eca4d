/*
 * Image placement choices for controls; ImgCenter and MIDDLE share Center's underlying value, so
 * any of the three compares equal to the others.
 */
namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    public enum ImgPosition
    {
        Top,
        Left,
        Bottom,
        Right,
        CenterResized,
        Center,
        ImgHidden,
        Background,
        TopLeft,
        TopCenter,
        UpperBreadButton,
        CenterMiddleExtended,
        CenterLeftExtended,
        ImgCenter = Center,
        MIDDLE = Center
    }
}
