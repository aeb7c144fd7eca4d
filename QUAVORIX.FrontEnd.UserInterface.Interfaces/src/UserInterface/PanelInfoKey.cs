using System;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.UserInterface
{
	/// <summary>
	/// Ordered by operation, then parameter, then info text ID, so all keys for one operation sit
	/// next to each other in a sorted list.
	/// </summary>
	public class PanelInfoKey : IComparable<PanelInfoKey>
    {
		/// <summary>
		/// Identifier of the information
		/// </summary>
		public readonly int InfoTextID;
		/// <summary>
		/// Specifies the operation on which the panel must react
		/// </summary>
		public readonly DbInfoTextDetail.InfoTextOperations InfoTextOperation;
		/// <summary>
		/// Specifies the operation default parameter
		/// </summary>
		public readonly int OperationParameter;
		/// <summary>
		/// Create a new key
		/// </summary>
		/// <param name="infoID">The information identifier</param>
		/// <param name="operation">The information operation</param>
		/// <param name="opParam">The operation parameter</param>
		public PanelInfoKey(int infoID, DbInfoTextDetail.InfoTextOperations operation, int opParam)
		{
			this.InfoTextID = infoID;
			this.InfoTextOperation = operation;
			this.OperationParameter = opParam;
		}
        /// <summary>
        /// IComparable implementation
        /// </summary>
        public int CompareTo(PanelInfoKey other)
        {
            if (this.InfoTextOperation != other.InfoTextOperation)
            {
                // Subtraction can only overflow for extreme parameter or ID values. Two keys with
                // all three fields equal compare as 0, so a SortedList rejects the second one as a
                // duplicate.
                return this.InfoTextOperation - other.InfoTextOperation;
            }
            if (this.OperationParameter != other.OperationParameter)
            {
                return this.OperationParameter - other.OperationParameter;
            }
            return this.InfoTextID - other.InfoTextID;
        }
    }
}
