using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.ChangeQuantityManager
{

    /// <summary>
    /// Manage the changing of an article quantity
    /// to ensure that all article quantity changes
    /// are executed in a uniform way from the same place
    /// </summary>
    public interface IChangeQuantityManager
    {
        /// <summary>
        /// Check if the user can change the quantity of the said article
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="transItem"></param>
        /// <returns></returns>
        CanChangeQuantityResult CanChangeQuantity(BLogic bl, Transaction transaction, TransItem transItem);

        /// <summary>
        /// Check if the user can change the quantity of the said article
        /// using the increment decrement set quantity function
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        CanChangeQuantityResult CanIncrementDecrementQuantity(BLogic bl, Transaction transaction, TransItem item);

        /// <summary>
        /// Get the choosen quantity of the user for the said article
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="transItem"></param>
        /// <returns></returns>
        QuantityResult GetQuantity(BLogic bl, Transaction transaction, TransItem transItem);

        /// <summary>
        /// Perform the actual change quantity based on the quantity result given
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="transItem"></param>
        /// <param name="quantityResult"></param>
        /// <returns></returns>
        ChangeQuantityResult ChangeQuantity(BLogic bl, Transaction transaction, TransItem transItem, QuantityResult quantityResult);

        /// <summary>
        /// Executes the incement_decrement set article quantity function
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="item"></param>
        /// <param name="isIncrement"></param>
        /// <returns></returns>
        ChangeQuantityResult IncrementDecrementQuantity(BLogic bl, Transaction transaction, TransItem item, bool isIncrement);
    }
}
