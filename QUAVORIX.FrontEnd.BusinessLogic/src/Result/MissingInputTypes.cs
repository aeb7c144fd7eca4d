namespace QUAVORIX.FrontEnd.BusinessLogic.Result
{
    /// <summary>
    /// Kind of value a missing input asks for.
    /// </summary>
    public enum MissingInputTypes
    {
        AlphanumericString,
        NumericString,
        Decimal,
        Date,
        Lookup
    }
}
