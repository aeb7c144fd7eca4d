/*
 * Gives the numeric id of the engine status info panel.
 */
namespace Plugin.Obrolix.SharedClasses.Enums
{
    public enum ObrolixInfoPanels
    {
        EngineStatus = 50020
    }
}
