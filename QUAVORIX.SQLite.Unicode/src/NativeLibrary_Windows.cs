/*
 * Declares Win32 LoadLibrary, which returns a zero handle when loading fails.
 */
namespace QUAVORIX.SQLite.Unicode
{
    using System;
    using System.Runtime.InteropServices;

    internal static class NativeLibrary_Windows
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LoadLibrary(string lpFileName);
    }
}
