namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called after interface-board card transferral
    /// </summary>
    public delegate void AfterSendCreditToDrinkDispenserEvent(Transaction transaction);
}
