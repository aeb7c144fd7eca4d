/*
 * Gradient directions for panel painting, with None as the final member.
 */
namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    public enum PanelLinearGradientMode
    {
        Horizontal,
        Vertical,
        ForwardDiagonal,
        BackwardDiagonal,
        None
    }
}
