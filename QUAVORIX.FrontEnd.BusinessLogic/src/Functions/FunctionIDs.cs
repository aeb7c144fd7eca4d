namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    /// <summary>
    /// Function numbers handled by FunctionsManager that are called from code.
    /// </summary>
    public static class FunctionIDs
    {
        /// <summary>Adds a tip to a credit card payment (F73).</summary>
        public const int TipAmount = 73;
    }
}
