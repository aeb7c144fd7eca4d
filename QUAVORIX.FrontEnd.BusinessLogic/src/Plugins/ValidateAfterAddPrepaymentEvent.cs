namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void ValidateAfterAddPrepaymentEvent(TransPrepayment prepayment, ref bool discardPrepayment);
}
