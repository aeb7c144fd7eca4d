namespace QUAVORIX.Admin
{
	public partial class KeyboardConfig
	{
		/// <summary>
		/// A key placeholder the user picked on the keyboard; the keyboards opened through
		/// InitializeConfigurator have none.
		/// </summary>
		public class KeyPlaceHolderButton
		{
		}
	}
}
