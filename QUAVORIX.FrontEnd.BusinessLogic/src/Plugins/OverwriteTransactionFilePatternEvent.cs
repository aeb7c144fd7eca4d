namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void OverwriteTransactionFilePatternEvent(ref string filePattern);
}
