/*
 * Maps each row of the Frontend_function_log table to an ID, a function name and the LogMode
 * stored for that function.
 */
using System;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.LocalDatabase;

namespace Plugin.AdvancedFrontendLog.Frontend
{
    [Serializable()]
    [DbTable("Frontend_function_log")]
    public class DbFrontEndFunctionLog : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("function_name")]
        public string FunctionName;

        [DbField("log_mode")]
        public LogMode LogMode;
    }
}
