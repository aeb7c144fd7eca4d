using QUAVORIX.SharedData;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Raised before an info panel click is processed; setting processed skips the standard handling.
    /// </summary>
    public delegate void PanelClickEvent(PanelData panel, ref bool processed);
}
