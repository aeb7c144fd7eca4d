/*
 * Lets a transaction item report whether it can join another, as compliance flags or as logical
 * equality.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public interface IJoinable
	{
		bool IsJoinable { get; }

		TransItemCompliance IsJoinCompliant (BLogic bl , TransItem other);

		bool IsLogicallyEqual(BLogic bl, TransItem other);
	}
}
