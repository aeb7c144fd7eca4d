namespace QUAVORIX.FrontEnd.BusinessLogic.Result
{
    /// <summary>
    /// Kind of message a result carries. The most severe comes first: merging two results keeps
    /// the lower value.
    /// </summary>
    public enum MessageTypes
    {
        Error,
        Warning,
        Info,
        Ok
    }
}
