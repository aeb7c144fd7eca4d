namespace Plugin.Obrolix.SharedClasses.Enums
{
    using QUAVORIX.Translation;

    public enum ObrolixSendStatus
    {
        [Trl_T("Do not send")]
        DoNotSend = 0,
        [Trl_T("Sent")]
        Sent = 1,
        [Trl_T("To send")]
        ToSend = 2,
        [Trl_T("Aborted")]
        Abort = 3
    }
}
