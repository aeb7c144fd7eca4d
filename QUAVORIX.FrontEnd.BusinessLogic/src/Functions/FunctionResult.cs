namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    /// <summary>
    /// Answers of a question box given as the index of its button (Yes is 0, No is 1), e.g. the
    /// button a question takes when it times out.
    /// </summary>
    public static class FunctionResult
    {
        public const int Cancel = 1;
    }
}
