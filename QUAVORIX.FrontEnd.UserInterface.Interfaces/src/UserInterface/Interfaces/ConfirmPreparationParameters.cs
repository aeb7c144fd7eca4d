using System.Collections.Generic;
using System.Drawing;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
	/// <summary>
	/// Parameters for String Confirmation List
	/// </summary>
	public class ConfirmPreparationParameters
    {
        /// <summary>
        /// Initialize a ConfirmPreparationParameters instance
        /// </summary>
        public ConfirmPreparationParameters(string message)
        {
            // Only the message is required. CellLines and ListFont stay null unless the caller
            // sets them.
            Message = message;
        }

        /// <summary>
        /// List of entries
        /// </summary>
        public List<ChoiceListLine> CellLines;
		/// <summary>
		/// Timeout
		/// </summary>
		public int AutoCloseTimeout = int.MaxValue;
		/// <summary>
		/// Font
		/// </summary>
		public Font ListFont;
		/// <summary>
		/// Text of the message
		/// </summary>
		public string Message;
		/// <summary>
		/// Percent of the height of the visible list
		/// </summary>
		public float HeightPercent;
	}
}
