namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called after after a scheduled SendCreditToDrinkDispenser() is aborted
    /// </summary>
    public delegate void AbortSendCreditToDrinkDispenserEvent(Transaction transaction);
}
