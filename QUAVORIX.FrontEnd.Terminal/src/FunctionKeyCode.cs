namespace QUAVORIX.FrontEnd.Terminal
{
	/// <summary>
	/// Key function codes the remote keyboard handles (the numbers the Admin gives these key
	/// types): Character (1) carries its text in KeyData.Chars.
	/// </summary>
	public static class FunctionKeyCode
	{
		public const int Function_Character = 1;
		public const int Keyboard_Enter = 4;
		public const int Keyboard_Backspace = 5;
		public const int Keyboard_Esc = 6;
	}
}
