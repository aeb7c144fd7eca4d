using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
	/// <summary>
	/// Extension object for a custom customer search
	/// </summary>
	public class CustomerExtendedSearchParameters
	{
        /// <summary>
        /// Initialize a new CustomerExtendedSearchParameters instance
        /// </summary>
        public CustomerExtendedSearchParameters(string message, StringMatchingMode searchMode)
        {
            // Both values are fixed when the object is built. The search mode controls how the
            // typed message is matched.
            Message = message;
            SearchMode = searchMode;
        }

		/// <summary>
		/// Description of the search that has to be typed
		/// </summary>
		public readonly string Message;

		/// <summary>
		/// Tells us how to search.
		/// </summary>
		public readonly StringMatchingMode SearchMode;
	}
}
