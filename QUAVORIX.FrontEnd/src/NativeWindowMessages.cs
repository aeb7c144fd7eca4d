namespace QUAVORIX.FrontEnd
{
    /// <summary>
    /// The window messages the coordinator's message filter looks at, by their Win32 numbers.
    /// </summary>
    internal enum NativeWindowMessages
    {
        ACTIVATE = 0x0006,
        KEYDOWN = 0x0100,
        KEYUP = 0x0101,
        LBUTTONDOWN = 0x0201,
        LBUTTONUP = 0x0202
    }
}
