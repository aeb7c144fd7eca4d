/*
 * Holds a single settable abort flag, which MsgBoxManager sets whenever it shows an error box.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.MacroManager
{
    public class MacroManager : QUAVORIX.FrontEnd.BusinessLogic.Managers.MacroManager.IMacroManager
    {
        public bool AbortMacro { get; set; }
        public MacroManager() { }
    }

}
