using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace QUAVORIX.Utilities
{
    public static class Util
    {
        /// <summary>
        /// How an amount is brought onto its round factor. The first three values match the
        /// stored pay_rounding_method / currency rounding_method (1 Mathematical, 2 Up, 3 Down);
        /// the other names are kept for the callers that use them.
        /// </summary>
        public enum RoundingMethod
        {
            /// <summary>Nearest step, a half step away from zero.</summary>
            Mathematical = 1,
            /// <summary>Next step towards plus infinity.</summary>
            Up = 2,
            /// <summary>Next step towards minus infinity.</summary>
            Down = 3,
            /// <summary>Nearest step, a half step to the even one.</summary>
            RoundToEven = 4,
            /// <summary>Nearest step, a half step towards plus infinity.</summary>
            RoundUp0Dot50 = 5,
            /// <summary>Next step away from zero.</summary>
            RoundAwayFromZero = 6,
            ByMath = Mathematical,
            Arithmetical = Mathematical,
            Normal = Mathematical,
            Near = Mathematical,
            Round = Mathematical,
            ROUND_TO_NEAREST = Mathematical,
            Ceiling = Up,
            ToPosInf = Up,
            AlwaysRoundUp = Up,
            RoundToBigger = Up,
            ROUND_UP = Up,
            ToNegInf = Down,
            EvenCent = RoundToEven,
        }

        /// <summary>
        /// Root of the data folder: two folders above the program's folder, with a trailing
        /// separator.
        /// </summary>
        public static string DataRoot
        {
            get
            {
                string s = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
                s = Path.GetDirectoryName(Path.GetDirectoryName(s));
                return s.EndsWith(Path.DirectorySeparatorChar.ToString()) ? s : s + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Rounds to a multiple of roundFactor, e.g. 1.23 with 0.05 gives 1.25. A zero factor
        /// leaves the value as it is.
        /// </summary>
        public static decimal Round(decimal value, decimal roundFactor, RoundingMethod roundingMethod = RoundingMethod.Mathematical)
        {
            if (roundFactor == 0m)
            {
                return value;
            }
            decimal steps = value / roundFactor;
            switch (roundingMethod)
            {
                case RoundingMethod.Up: steps = decimal.Ceiling(steps); break;
                case RoundingMethod.Down: steps = decimal.Floor(steps); break;
                case RoundingMethod.RoundToEven: steps = decimal.Round(steps, MidpointRounding.ToEven); break;
                case RoundingMethod.RoundUp0Dot50: steps = decimal.Floor(steps + 0.5m); break;
                case RoundingMethod.RoundAwayFromZero: steps = steps < 0m ? decimal.Floor(steps) : decimal.Ceiling(steps); break;
                default: steps = decimal.Round(steps, MidpointRounding.AwayFromZero); break;
            }
            return steps * roundFactor;
        }

        /// <summary>
        /// roundUp rounds towards plus infinity, otherwise mathematically.
        /// </summary>
        public static decimal Round(decimal value, decimal roundFactor, bool roundUp)
        {
            return Round(value, roundFactor, roundUp ? RoundingMethod.Up : RoundingMethod.Mathematical);
        }

        /// <summary>
        /// Rounds to a number of decimals, a half away from zero.
        /// </summary>
        public static decimal Round(decimal value, int decimals)
        {
            return decimal.Round(value, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// GS1 check digit (EAN-8, EAN-13, ITF-14) of the digits given, without the check digit.
        /// </summary>
        public static int CalculateChecksumEANBarcode(string data)
        {
            int sum = 0;
            for (int i = data.Length - 1, weight = 3; i >= 0; i--, weight = 4 - weight)
            {
                sum += (data[i] - '0') * weight;
            }
            return (10 - sum % 10) % 10;
        }

        public static int CalculateChecksumITF14Barcode(string data)
        {
            return CalculateChecksumEANBarcode(data);
        }

        /// <summary>
        /// True when the code is all digits and its last digit is the GS1 check digit of the rest.
        /// </summary>
        public static bool CheckEANBarcode(string barcode)
        {
            if (string.IsNullOrEmpty(barcode) || barcode.Length < 2 || barcode.Any(c => c < '0' || c > '9'))
            {
                return false;
            }
            return CalculateChecksumEANBarcode(barcode.Substring(0, barcode.Length - 1)) == barcode[barcode.Length - 1] - '0';
        }

        private const string Code39Characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

        /// <summary>
        /// Modulo 43 check character of CODE39; characters outside the CODE39 set count as nothing.
        /// </summary>
        public static char CalculateChecksumCODE39Barcode(string data)
        {
            int sum = data.ToUpperInvariant().Select(c => Code39Characters.IndexOf(c)).Where(i => i >= 0).Sum();
            return Code39Characters[sum % 43];
        }

        /// <summary>
        /// The product version of the assembly file (with its RC part), or else the assembly
        /// version, with fieldCount fields.
        /// </summary>
        public static string GetAssemblyCompleteVersion(Assembly assembly, int fieldCount)
        {
            string location = assembly.Location;
            QUAVORIXVersion version;
            if (string.IsNullOrEmpty(location) || !File.Exists(location) || !QUAVORIXVersion.TryParse(FileVersionInfo.GetVersionInfo(location).ProductVersion, out version))
            {
                version = new QUAVORIXVersion(assembly.GetName().Version);
            }
            return version.ToString(fieldCount);
        }

        /// <summary>
        /// The time the assembly file was written, DateTime.MinValue when there is no such file.
        /// </summary>
        public static DateTime GetAssemblyBuildDate(string assemblyLocation)
        {
            return !string.IsNullOrEmpty(assemblyLocation) && File.Exists(assemblyLocation) ? File.GetLastWriteTime(assemblyLocation) : DateTime.MinValue;
        }

        /// <summary>
        /// Nulls come first; numbers compare by value, values of one comparable type by their
        /// own order, anything else by text.
        /// </summary>
        public static int CompareObjectValues(object first, object second)
        {
            bool firstEmpty = first == null || first is DBNull;
            bool secondEmpty = second == null || second is DBNull;
            if (firstEmpty || secondEmpty)
            {
                return firstEmpty == secondEmpty ? 0 : firstEmpty ? -1 : 1;
            }
            if (first.IsNumeric() && second.IsNumeric())
            {
                return Convert.ToDouble(first).CompareTo(Convert.ToDouble(second));
            }
            if (first.GetType() == second.GetType() && first is IComparable comparable)
            {
                return comparable.CompareTo(second);
            }
            return string.Compare(first.ToString(), second.ToString(), StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Breaks the text into lines of at most maxLength characters, at spaces where possible,
        /// and joins them with '\n'. Line breaks already in the text are kept.
        /// </summary>
        public static string WrapText(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text) || maxLength <= 0)
            {
                return text ?? string.Empty;
            }
            List<string> lines = new List<string>();
            foreach (string paragraph in text.Replace("\r", "").Split('\n'))
            {
                string line = string.Empty;
                foreach (string part in paragraph.Split(' '))
                {
                    string word = part;
                    if (line.Length > 0 && line.Length + 1 + word.Length > maxLength)
                    {
                        lines.Add(line);
                        line = string.Empty;
                    }
                    for (; word.Length > maxLength; word = word.Substring(maxLength))
                    {
                        lines.Add(word.Substring(0, maxLength));
                    }
                    line = line.Length > 0 ? line + " " + word : word;
                }
                lines.Add(line);
            }
            return string.Join("\n", lines);
        }

        /// <summary>
        /// The same file name levels folders higher up.
        /// </summary>
        public static string GetFileParentDir(string fileName, int levels)
        {
            string directory = Path.GetDirectoryName(fileName);
            for (int i = 0; i < levels && directory != null; i++)
            {
                directory = Path.GetDirectoryName(directory);
            }
            return directory == null ? fileName : Path.Combine(directory, Path.GetFileName(fileName));
        }

        /// <summary>
        /// The first existing file of that name in its own folder or up to maxLevels folders
        /// higher; null when there is none.
        /// </summary>
        public static string GetFileInParentDir(string fileName, int maxLevels)
        {
            for (int i = 0; i <= maxLevels; i++)
            {
                if (File.Exists(fileName))
                {
                    return fileName;
                }
                fileName = GetFileParentDir(fileName, 1);
            }
            return null;
        }

        /// <summary>
        /// Drops from the list every plugin with a reference that is found neither among the
        /// plugins, nor beside the plugin or the program, nor by the loader, and names those in
        /// notLoadedPluginNames (one a line, empty when none). The rest is ordered so each plugin
        /// comes after the plugins it references. False when the references go round in a circle;
        /// the list is then left unsorted.
        /// </summary>
        public static bool SortPluginsList(StringCollection pluginFiles, out string notLoadedPluginNames)
        {
            Dictionary<string, string> fileByName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, AssemblyName[]> references = new Dictionary<string, AssemblyName[]>();
            List<string> notLoaded = new List<string>();
            foreach (string file in pluginFiles)
            {
                try
                {
                    Assembly assembly = Assembly.LoadFile(Path.GetFullPath(file));
                    fileByName[assembly.GetName().Name] = file;
                    references[file] = assembly.GetReferencedAssemblies();
                }
                catch (Exception)
                {
                    notLoaded.Add(Path.GetFileName(file));
                }
            }

            bool IsFound(string file, AssemblyName name)
            {
                string[] folders = { Path.GetDirectoryName(Path.GetFullPath(file)), AppDomain.CurrentDomain.BaseDirectory };
                if (AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == name.Name)
                    || folders.Any(f => File.Exists(Path.Combine(f, name.Name + ".dll")) || File.Exists(Path.Combine(f, name.Name + ".exe"))))
                {
                    return true;
                }
                try
                {
                    return Assembly.ReflectionOnlyLoad(name.FullName) != null;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // A plugin whose referenced plugin was dropped is dropped too, so this runs until
            // nothing more goes.
            for (bool dropped = true; dropped;)
            {
                dropped = false;
                foreach (string file in references.Keys.ToList())
                {
                    if (references[file].Any(r => fileByName.TryGetValue(r.Name, out string other) ? !references.ContainsKey(other) : !IsFound(file, r)))
                    {
                        references.Remove(file);
                        notLoaded.Add(Path.GetFileName(file));
                        dropped = true;
                    }
                }
            }

            List<string> sorted = new List<string>();
            Dictionary<string, bool> done = new Dictionary<string, bool>();
            bool Visit(string file)
            {
                if (done.TryGetValue(file, out bool finished))
                {
                    return finished;
                }
                done[file] = false;
                foreach (AssemblyName r in references[file])
                {
                    if (fileByName.TryGetValue(r.Name, out string other) && other != file && !Visit(other))
                    {
                        return false;
                    }
                }
                done[file] = true;
                sorted.Add(file);
                return true;
            }

            notLoadedPluginNames = string.Join(Environment.NewLine, notLoaded);
            foreach (string file in references.Keys)
            {
                if (!Visit(file))
                {
                    return false;
                }
            }
            pluginFiles.Clear();
            pluginFiles.AddRange(sorted.ToArray());
            return true;
        }
    }
}
