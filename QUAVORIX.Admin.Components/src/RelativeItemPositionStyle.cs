/*
 * Position relative to another item; Above and Top equal Before, Right equals After.
 */
namespace QUAVORIX.Admin.Components
{
    public enum RelativeItemPositionStyle
    {
        Before,
        After,
        Instead,
        Above = Before,
        Top = Before,
        Right = After
    }
}
