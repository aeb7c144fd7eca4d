namespace QUAVORIX.Utilities
{
    /// <summary>
    /// Window message numbers of key presses and releases.
    /// </summary>
    public static class NativeClasses
    {
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_KEYUP = 0x0101;
    }
}
