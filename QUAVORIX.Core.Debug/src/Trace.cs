using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using QUAVORIX.Core.Debug.Delegates;

namespace QUAVORIX.Core.Debug
{
    /// <summary>
    /// Trace of the core libraries: one file a day (Path + Prefix + yyyy-MM-dd + Extension), lines
    /// timestamped, split into numbered chunks past MaxChunkSizeMB, files older than Days deleted.
    /// </summary>
    public static class Trace
    {
        public enum TraceLevel
        {
            None = 0,
            Standard = 1,
            Full = 2,
            Error = 3,
            Detail = 4,
            Verbose = 5,
            FULL = Full,
            debug = Verbose
        }

        private static readonly object sync = new object();
        private static CoreDebugConfiguration configuration = new CoreDebugConfiguration
        {
            Path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Traces"),
            Extension = ".trace",
            Prefix = "",
            Days = 14,
            MaxChunkSizeMB = 450,
            Level = TraceLevel.Standard,
            TimestampFormat = "yyyy-MM-dd HH:mm:ss.fff"
        };
        private static StreamWriter writer;
        private static string openFileName;
        private static DateTime lastCleanup = DateTime.MinValue;

        public static event EventHandler<ExceptionLoggedEventArgs> ExceptionLogged;

        public static CoreDebugConfiguration Configuration => configuration;

        public static TraceLevel Level
        {
            get { return configuration.Level; }
            set { configuration.Level = value; }
        }

        public static string TracePath
        {
            get { return configuration.Path; }
            set { var c = configuration; c.Path = value; ApplyConfiguration(c); }
        }

        public static string TraceFilePrefix
        {
            get { return configuration.Prefix; }
            set { var c = configuration; c.Prefix = value; ApplyConfiguration(c); }
        }

        public static int MaxChunkSizeMB
        {
            get { return configuration.MaxChunkSizeMB; }
            set { if (value > 0) configuration.MaxChunkSizeMB = value; }
        }

        public static int TraceDays
        {
            get { return configuration.Days; }
            set { configuration.Days = value; }
        }

        /// <summary>
        /// Takes a new configuration; the open file is closed when the file it names changes.
        /// </summary>
        public static void ApplyConfiguration(CoreDebugConfiguration newConfiguration)
        {
            lock (sync)
            {
                if (newConfiguration == configuration)
                    return;
                if (string.IsNullOrEmpty(newConfiguration.Extension))
                    newConfiguration.Extension = configuration.Extension;
                if (string.IsNullOrEmpty(newConfiguration.TimestampFormat))
                    newConfiguration.TimestampFormat = configuration.TimestampFormat;
                configuration = newConfiguration;
                CloseFile();
            }
        }

        public static string CurrentFileName(DateTime date)
        {
            return System.IO.Path.Combine(configuration.Path ?? "", (configuration.Prefix ?? "") + date.ToString("yyyy-MM-dd") + configuration.Extension);
        }

        /// <summary>
        /// The trace files of one day: the day's file and its numbered chunks.
        /// </summary>
        public static IEnumerable<string> GetTracesFileNameByDate(DateTime date)
        {
            if (string.IsNullOrEmpty(configuration.Path) || !Directory.Exists(configuration.Path))
                return Enumerable.Empty<string>();
            string stem = (configuration.Prefix ?? "") + date.ToString("yyyy-MM-dd");
            return Directory.GetFiles(configuration.Path, stem + "*" + configuration.Extension).OrderBy(f => f).ToList();
        }

        public static void Trc(string message) => Write(TraceLevel.Standard, message);

        public static void Trc(string format, params object[] args) => Write(TraceLevel.Standard, Format(format, args));

        public static void TrcFull(string message) => Write(TraceLevel.Full, message);

        public static void TrcFull(string format, params object[] args) => Write(TraceLevel.Full, Format(format, args));

        /// <summary>
        /// Log lines are written whenever tracing is on, whatever the level.
        /// </summary>
        public static void Log(string message) => Write(TraceLevel.Error, "LOG: " + message);

        public static void Log(string format, params object[] args) => Log(Format(format, args));

        public static void TrcStartMethod(string methodName) => Trc("START " + methodName);

        public static void TrcEndMethod(string methodName) => Trc("END " + methodName);

        public static void TrcException(Exception ex) => TrcException("", ex);

        public static void TrcException(string methodName, Exception ex) =>
            Trc("**** Exception in {0} **** {1}", methodName, ex);

        public static void Assert(bool condition, string message)
        {
            if (!condition)
                Write(TraceLevel.Error, "ASSERTION FAILED: " + message + Environment.NewLine + Environment.StackTrace);
        }

        public static void LogException(Exception ex) => LogException(ex, "", false);

        public static void LogException(Exception ex, bool showDialog) => LogException(ex, "", showDialog);

        public static void LogException(Exception ex, string extraMessage) => LogException(ex, extraMessage, false);

        /// <summary>
        /// Writes the exception with its inner exceptions and stack, then raises ExceptionLogged.
        /// </summary>
        public static void LogException(Exception ex, string extraMessage, bool showDialog)
        {
            var text = new StringBuilder("**** EXCEPTION ****");
            if (!string.IsNullOrEmpty(extraMessage))
                text.Append(' ').Append(extraMessage);
            for (var e = ex; e != null; e = e.InnerException)
                text.AppendLine().Append(e.GetType().FullName).Append(": ").Append(e.Message).AppendLine().Append(e.StackTrace);
            Write(TraceLevel.Error, text.ToString());
            ExceptionLogged?.Invoke(null, new ExceptionLoggedEventArgs(ex, string.IsNullOrEmpty(extraMessage) ? ex?.ToString() : extraMessage + Environment.NewLine + ex, showDialog));
        }

        public static void Flush()
        {
            lock (sync)
                writer?.Flush();
        }

        public static void Close()
        {
            lock (sync)
                CloseFile();
        }

        private static string Format(string format, object[] args)
        {
            try
            {
                return args == null || args.Length == 0 ? format : string.Format(format, args);
            }
            catch (FormatException)
            {
                return format + " " + string.Join(" ", args);
            }
        }

        private static bool Enabled(TraceLevel level)
        {
            var current = configuration.Level;
            if (current == TraceLevel.None)
                return false;
            if (level == TraceLevel.Error || level == TraceLevel.Standard)
                return true;
            return current != TraceLevel.Standard && current != TraceLevel.Error;
        }

        private static void Write(TraceLevel level, string message)
        {
            if (!Enabled(level))
                return;
            lock (sync)
            {
                try
                {
                    var now = DateTime.Now;
                    var fileName = CurrentFileName(now);
                    if (writer == null || fileName != openFileName)
                    {
                        CloseFile();
                        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(fileName)));
                        writer = new StreamWriter(new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite), Encoding.UTF8) { AutoFlush = true };
                        openFileName = fileName;
                        DeleteOldFiles(now);
                    }
                    writer.WriteLine("{0} [{1}] {2}", now.ToString(configuration.TimestampFormat), Thread.CurrentThread.ManagedThreadId, message);
                    if (configuration.MaxChunkSizeMB > 0 && writer.BaseStream.Length > configuration.MaxChunkSizeMB * 1024L * 1024L)
                        SplitFile(now);
                }
                catch (IOException)
                {
                    // A trace that cannot be written must not stop the program.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        private static void SplitFile(DateTime now)
        {
            var fileName = openFileName;
            CloseFile();
            int n = 1;
            string chunk;
            do
                chunk = System.IO.Path.Combine(configuration.Path ?? "", (configuration.Prefix ?? "") + now.ToString("yyyy-MM-dd") + "_" + n++.ToString("000") + configuration.Extension);
            while (File.Exists(chunk));
            File.Move(fileName, chunk);
        }

        private static void DeleteOldFiles(DateTime now)
        {
            if (configuration.Days <= 0 || (now - lastCleanup).TotalHours < 1)
                return;
            lastCleanup = now;
            foreach (var file in Directory.GetFiles(configuration.Path, "*" + configuration.Extension))
            {
                if (File.GetLastWriteTime(file) < now.Date.AddDays(-configuration.Days))
                {
                    try { File.Delete(file); } catch (IOException) { }
                }
            }
        }

        private static void CloseFile()
        {
            writer?.Dispose();
            writer = null;
            openFileName = null;
        }
    }
}
