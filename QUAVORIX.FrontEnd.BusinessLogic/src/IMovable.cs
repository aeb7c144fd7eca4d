/*
 * Moves an item from a source transaction to a destination transaction, optionally as a whole
 * item.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public interface IMovable
	{
        bool Move(BLogic bl, Transaction sourceTransaction, Transaction destinationTransaction, bool moveWholeItem = false);
	}
}
