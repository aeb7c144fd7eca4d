namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class Transaction
    {
        /// <summary>
        /// State of the quantity typed on the keypad before an item: none typed, or a valid one.
        /// </summary>
        public enum QuantityBufferStatus
        {
            NotSpecified,
            Ok
        }
    }
}
