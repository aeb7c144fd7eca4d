namespace QUAVORIX.FrontEnd.BusinessLogic
{
	/// <summary>
	/// Lets two transaction items be printed as one line. IsPrintJoinable must answer the same
	/// for (A, B) and (B, A).
	/// </summary>
	public interface IPrintJoinable
	{
		bool IsPrintJoinable(BLogic bl, TransItem otherItem);

		void JoinForPrint(BLogic bl, TransItem otherItem);

		void JoinSubItemsForPrint(BLogic bl, TransItem otherItem = null);
	}
}
