namespace QUAVORIX.Admin
{
	public partial class KeyboardConfig
	{
		/// <summary>
		/// What a configured keyboard belongs to. The till kinds carry the numbers of
		/// tills.till_type / till_templates.till_type (8 and 10 are the enhanced popup layers'
		/// popup_type); the kinds that no till has are numbered from 100. A customer (second) display
		/// is edited as an enhanced touch keyboard on its own tables, the kinds the configurator takes.
		/// </summary>
		public enum KeyboardTypes
		{
			UnInitialized = 0,
			Touch = 1,
			VendingMachine = 2,
			CardLoader = 3,
			PocketPC = 4,
			Monitor = 6,
			EnhancedTouch = 7,
			EnhancedPopupLayer = 8,
			EnhancedPocketPC = 9,
			EnhancedPocketPCPopup = 10,
			VirtualTill = 11,
			CardInfoTerminal = 12,
			SelfOrdering = 13,
			Popup = 100,
			Macro = 101,
			EnhancedKeyboard = 102,
			KeyPlaceholderConversion = 103,
			Customer = EnhancedTouch
		}
	}
}
