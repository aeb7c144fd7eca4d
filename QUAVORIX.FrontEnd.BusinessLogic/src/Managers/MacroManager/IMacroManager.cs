using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.MacroManager
{
    /// <summary>
    /// Macro manager interface, will be inplemented by frontend and regular to execute the macros at their right time
    /// Backend or frontend
    /// </summary>
    public interface IMacroManager
    {
        /// <summary>
        /// When true, macros aborts
        /// </summary>
        bool AbortMacro { get; set; }
    }
}
