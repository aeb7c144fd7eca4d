/*
 * Storno function on key code 44, gated by the StornoTransaction permission, running the F4xBase
 * flow with a storno handler.
 */
using QUAVORIX.FrontEnd.BusinessLogic.DeleteResumeTransaction;

namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    internal class F44StornoTransaction : F4xBase
    {
        internal F44StornoTransaction(BLogic bl, int functionParameter) : base(bl, 44, functionParameter, new StornoTransactionDeleteResume(bl))
        {
            // Parameter 1 (ShopOnlyOriginalTill) forces the single-shop transaction request even
            // when multi-shop search is enabled; 0 and other values leave it off.
            _forceSingleShop = functionParameter == (int)F44StornoParameters.ShopOnlyOriginalTill;
        }
        protected override string _functionTillPermission => "StornoTransaction";

        protected override string _messageGetTransaction
            => QUAVORIX.Translation.Trl.T("Enter number of\ntransaction to reverse.");

        public enum F44StornoParameters
        {
            CrossShopAllowed,
            ShopOnlyOriginalTill,
        }
    }
}
