/*
 * Pairs a transaction with its background authorization status and a terminal index, in public
 * fields.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic
{
	internal class BackgroundTransaction
	{
		public Transaction Transaction;
		public BackgroundAuthorizationStatus AuthorizationStatus;
		public int TerminalIndex;
	}
}
