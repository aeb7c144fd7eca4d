namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called when cover charge data is merged into earlier quotation when user selects Additional
    /// action -> Transfer provisional quantities (and enables standard way of handling such situation, multiple
    /// cover charges will be created
    /// </summary>
    /// <param name="older">Earlier quotation</param>
    /// <param name="newer">Later quotation</param>
    /// <param name="skipStandard">Whether or not to skip standard way of calculating cover charges</param>
    public delegate void BeforeMergingCoverChargesEvent(Transaction older, Transaction newer, ref bool skipStandard);
}
