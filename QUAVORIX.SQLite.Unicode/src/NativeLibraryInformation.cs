/*
 * Works out where a native library should sit beside the SQLitePCL assembly for the current
 * operating system and processor, and loads a chosen file into the process. The constructor sets
 * the file naming, the runtime identifier and the loader choice once. GetPossibilities builds
 * candidate paths from them, and TryLoad reports whether the platform loader accepts a path.
 */
namespace QUAVORIX.SQLite.Unicode
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using SQLitePCL;

    internal class NativeLibraryInformation
    {
        private string? LibraryPrefix { get; set; }
        private string? LibrarySuffix { get; set; }

        /// <summary>
        /// True on Linux and macOS, where TryLoad calls dlopen; false on Windows, where it calls
        /// LoadLibrary.
        /// </summary>
        private bool UseDlopen { get; set; }

        private string? RuntimeIdentifierName { get; set; }
        private string? RuntimeIdentifierArchitecture { get; set; }


        /// <summary>
        /// On an OS other than the three checked, prefix, suffix and RID name stay null, and they
        /// join into the strings as empty text.
        /// </summary>
        public NativeLibraryInformation()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                UseDlopen = false;
                LibraryPrefix = "";
                LibrarySuffix = "dll";
                RuntimeIdentifierName = "win";
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                UseDlopen = true;
                LibraryPrefix = "lib";
                LibrarySuffix = "so";
                RuntimeIdentifierName = "linux";
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                UseDlopen = true;
                LibraryPrefix = "lib";
                LibrarySuffix = "dylib";
                RuntimeIdentifierName = "osx";
            }

            switch (RuntimeInformation.OSArchitecture)
            {
                case Architecture.Arm:
                    RuntimeIdentifierArchitecture = "arm";
                    break;
                case Architecture.Arm64:
                    RuntimeIdentifierArchitecture = "arm64";
                    break;
                case Architecture.X64:
                    // X64 with a 4-byte IntPtr means a 32-bit process on a 64-bit OS, so the x86
                    // native build is the one the process can load.
                    RuntimeIdentifierArchitecture = IntPtr.Size == 8 ? "x64" : "x86";
                    break;
                case Architecture.X86:
                    RuntimeIdentifierArchitecture = "x86";
                    break;
                default:
                    // An unlisted architecture leaves RuntimeIdentifierArchitecture null, so
                    // GetRID gives, for example, "win-".
                    return;
            }
        }

        /// <summary>
        /// Returns two candidates in order. On 64-bit Linux, "SQLite.Unicode" gives
        /// &lt;dir&gt;/runtimes/linux-x64/native/libSQLite.Unicode.so and then
        /// &lt;dir&gt;/libSQLite.Unicode.so.
        /// </summary>
        public IEnumerable<string> GetPossibilities(string libraryName)
        {
            List<string> results = new List<string>();

            string? location = Path.GetDirectoryName(typeof(SQLitePCL.raw).Assembly.Location);
            string filename = this.GetFilename(libraryName);

            string path1 = Path.Combine(location!, "runtimes", this.GetRID(), "native", filename);
            results.Add(path1);
            results.Add(Path.Combine(location!, filename));
            return results;
        }

        private string GetFilename(string libraryName)
            => this.LibraryPrefix + libraryName + "." + this.LibrarySuffix;

        private string GetRID()
            => this.RuntimeIdentifierName + "-" + RuntimeIdentifierArchitecture;

        /// <summary>
        /// Any exception from the native call, such as the loader library not being found, gives
        /// false.
        /// </summary>
        public bool TryLoad(string filepath)
        {
            try
            {
                if(UseDlopen) {
                    return NativeLibrary_dlopen.dlopen(filepath, NativeLibrary_dlopen.RTLD_NOW) != IntPtr.Zero;
                } else {
                    return NativeLibrary_Windows.LoadLibrary(filepath) != IntPtr.Zero;
                }
            }
            catch(Exception) {}
            return false;
        }
    }
}
