namespace QUAVORIX.Admin
{
	public partial class KeyboardConfig
	{
		/// <summary>
		/// Screen format of a keyboard, numbered as the stored aspect ratios (1 = 4:3, 2 = 16:9, 3 = 3:2).
		/// </summary>
		public enum AspectRatios
		{
			Format_4_3 = 1,
			Format_16_9 = 2,
			Format_3_2 = 3
		}
	}
}
