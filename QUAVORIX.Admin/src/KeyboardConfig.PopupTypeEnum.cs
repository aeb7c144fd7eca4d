namespace QUAVORIX.Admin
{
	public partial class KeyboardConfig
	{
		/// <summary>
		/// Kind of popup layer being configured, numbered as popup_layers.popup_type; None for a
		/// keyboard that is no popup layer.
		/// </summary>
		public enum PopupTypeEnum
		{
			None = 0,
			TouchScreen = 1,
			PocketPos = 4,
			EnhancedPopup = 8,
			EnhancedPocketPopup = 10,
			CustomerDisplay = 104
		}
	}
}
