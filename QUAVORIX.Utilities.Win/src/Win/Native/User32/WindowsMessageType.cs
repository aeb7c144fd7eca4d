namespace QUAVORIX.Utilities.Win.Native.User32
{
    /// <summary>
    /// Window messages of keyboard input, by their numbers.
    /// </summary>
    public enum WindowsMessageType
    {
        WM_KEYDOWN = 0x0100,
        WM_KEYUP = 0x0101,
        WM_CHAR = 0x0102
    }
}
