/*
 * Declares the libdl loader calls, with strings passed as ANSI C strings. Only dlopen is used, and
 * a zero handle from it means the library was not loaded.
 */
namespace QUAVORIX.SQLite.Unicode
{
    using System;
    using System.Runtime.InteropServices;


    internal static class NativeLibrary_dlopen
    {
        const string SO = "dl";

        /// <summary>
        /// Tells dlopen to resolve all undefined symbols before it returns.
        /// </summary>
        public const int RTLD_NOW = 0x00002;
        [DllImport(SO, CharSet = CharSet.Ansi)]
        public static extern IntPtr dlopen([MarshalAs(UnmanagedType.LPStr)] string dllToLoad, int flags);

        [DllImport(SO, CharSet = CharSet.Ansi)]
        public static extern IntPtr dlsym(IntPtr hModule,
            [MarshalAs(UnmanagedType.LPStr)] string procedureName);

        [DllImport(SO, CharSet = CharSet.Ansi)]
        public static extern int dlclose(IntPtr hModule);
    }
}
