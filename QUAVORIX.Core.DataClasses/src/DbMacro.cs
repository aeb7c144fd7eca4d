using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// No DbTable attribute is given, so this class carries only its serialization identity here;
    /// Code is the macro's number, not a separate database ID.
    /// </summary>
    [SerializationMap("DbMacro-8d1ffe70-6abf-4c17-9762-8100b6cf4bd2")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMacro")]
    public class DbMacro : LocalDBClassBase
    {
        /// <summary>
        /// Macro ID
        /// </summary>
        [DbField("code")]
        public int Code;

        /// <summary>
        /// Macro name
        /// </summary>
        [DbField("description")]
        public string Description;

        /// <summary>
        /// At the execution of the macro, on press and hold the button,
        /// the macro sequence is aborted, in all other case it is executed interactively
        /// </summary>
        [DbField("stop_on_cancel")]
        public bool StopOnCancel;

        /// <summary>
        /// The quantity read at the first function of the macro is applied to all subsequential functions
        /// </summary>
        [DbField("use_first_quantity")]
        public bool UseFirstQuantity;
    }
}
