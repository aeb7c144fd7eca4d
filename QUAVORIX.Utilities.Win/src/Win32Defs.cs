namespace QUAVORIX.Utilities
{
    /// <summary>
    /// Window message numbers of keyboard input.
    /// </summary>
    public static class Win32Defs
    {
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_SYSKEYDOWN = 0x0104;
    }
}
