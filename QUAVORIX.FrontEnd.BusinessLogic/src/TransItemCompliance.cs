using System;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	/// <summary>
	/// The values are bit flags that can be combined; test Ok by equality, because HasFlag(Ok) is
	/// true for any value.
	/// </summary>
	[Flags]
	/// <summary>
	/// Enum expressing how comparable, by means of IJoinable, are two TransItems
	/// </summary>
	public enum TransItemCompliance 
	{
		/// <summary>
		/// No problems have been found while comparing two TransItem's by means of IJoinable
		/// </summary>
		Ok = 0,

		/// <summary>
		/// Reference BLogic is wrong or Other TransItem is not IJoinable
		/// </summary>
		NotComparableItems = 1,

		/// <summary>
		/// Two TransItem's don't share the same "discriminating" id: TransArticle and TransMenu can't be compared
		/// </summary>
		MismatchingItems = 2,

		/// <summary>
		/// Two TransArticles are not the same because of different TransActions quantities and there is probably MultiplePacking
		/// </summary>
		MismatchingQuantities = 4,

		/// <summary>
		/// TransArticle and their underlying TransActions share the same Code but have different Unit's of measure
		/// </summary>
		MismatchingUnitsOfMeasures = 8,

		/// <summary>
		/// TransArticle leaf's are assigned to two different owners
		/// </summary>
		MismatchingOwners = 16
    }
}
