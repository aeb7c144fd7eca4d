namespace Plugin.AdvancedFrontendLog.Frontend
{
    using QUAVORIX.FrontEnd.BusinessLogic;
    using QUAVORIX.FrontEnd.SharedClasses;
    using QUAVORIX.Core.DataClasses;
    using QUAVORIX.Translation;
    using QUAVORIX.Debug;

    //in order to make sortable
    public enum LogMode { NoLog = 1, OnlyLog, LogAndPrint };
}
