/*
 * Maps a row of external_programs: a code and description for a program, the path and argument
 * string it is started with, and the WaitClosing flag stored in wait_closing.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("external_programs")]
    [SerializationMap("DbExternalProgram-7a9aaf5b-c240-4a66-9432-83bea706ced1")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbExternalProgram")]
    public class DbExternalProgram : LocalDBClassBase
    {
        // Record ID
        [DbField("id")]
        public int ID;

        [DbField("code")]
        public int Code;

        [DbField("description")]
        public string Description;

        // The program's path
        [DbField("program_path")]
        public string ProgramPath;

        // The program arguments
        [DbField("program_arguments")]
        public string ProgramArguments;

        [DbField("wait_closing")]
        public bool WaitClosing;
    }
}
