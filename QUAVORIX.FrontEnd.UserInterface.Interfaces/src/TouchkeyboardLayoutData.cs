using System.Data;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	/// <summary>
	/// Stores the Keys and Diacritics datatables of different supported languages that are used for displaying the on-screen keyboard
	/// </summary>
	public class TouchkeyboardLayoutData {
		/// <summary>
		/// Fields stay null until set.
		/// </summary>
		public TouchkeyboardLayoutData() {}
		/// <summary>
		/// Tables are kept as given, not copied.
		/// </summary>
		public TouchkeyboardLayoutData(string layoutCode, DataTable tblKeys, DataTable tblDiacritics) {
			this.LayoutCode = layoutCode;
			this.Keys = tblKeys;
			this.Diacritics = tblDiacritics;
		}
		public string LayoutCode;
		public DataTable Keys;
		public DataTable Diacritics;
	}
}
