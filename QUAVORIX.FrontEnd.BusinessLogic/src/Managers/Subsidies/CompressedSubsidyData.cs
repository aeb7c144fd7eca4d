namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.Subsidies
{
    /// <summary>
    /// A subsidy as handed to a plug-in that computes its fallback amount (PluginManager.FallbackAmount).
    /// </summary>
    public class CompressedSubsidyData
    {
    }
}
