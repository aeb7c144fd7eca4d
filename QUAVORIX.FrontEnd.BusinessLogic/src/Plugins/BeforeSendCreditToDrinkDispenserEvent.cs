namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called before interface-board card transferral
    /// </summary>
    public delegate void BeforeSendCreditToDrinkDispenserEvent(Transaction transaction, ref bool abort);
}
