using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
	public partial class KeyboardConfig
	{
		/// <summary>
		/// Second parameter of the prepayment key, numbered as its secondary_data_id: whether the
		/// operator only picks from the list or may also type a number.
		/// </summary>
		public enum PrepayMode
		{
			[Trl_T("Enter list only")]
			EnterListOnly = 1,
			[Trl_T("Also enter number")]
			AlsoEnterNumber = 2
		}
	}
}
