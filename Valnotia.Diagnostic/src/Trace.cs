/*
 * Static facade over QUAVORIX.Core.Debug.Trace that writes each message prefixed with an assembly
 * name and a method name, joined by Separator. Most entry points resolve the assembly through
 * AssemblyHelper, and the parameterless and auto variants also resolve the method name through
 * TraceHelper. They then funnel into one of the methods that take an assembly name. Those methods
 * re-apply the shared configuration through _checkTraceSettings before writing, so changes to
 * TracePath, TraceFilePrefix or the level take effect on the next call. The Trc family writes
 * through the library's Trc, and the TrcFull family through its TrcFull.
 */
using QUAVORIX.Core.Debug;

namespace Valnotia.Diagnostic
{
    /// <summary>
    /// Inside this namespace the bare name Trace means this class, so every call to the library's
    /// Trace is fully qualified; likewise the bare TraceLevel below means
    /// Valnotia.Diagnostic.TraceLevel.
    /// </summary>
    public class Trace
    {
        /// <summary>
        /// Starts at Standard and is re-applied on every write, so a level set elsewhere in
        /// QUAVORIX.Core.Debug is overridden here until SetTraceLevel changes it.
        /// </summary>
        static QUAVORIX.Core.Debug.Trace.TraceLevel _traceLevel = QUAVORIX.Core.Debug.Trace.TraceLevel.Standard;

        public static string TracePath { get; set; }
        public static string TraceFilePrefix { get; set; }
        /// <summary>
        /// A public mutable field that is read on every write and placed between the assembly, the
        /// method and the message.
        /// </summary>
        public static string Separator = "|";

        /// <summary>
        /// Rebuilds the shared configuration from the current QUAVORIX.Core.Debug values plus the
        /// overrides held here, and applies it before each write.
        /// </summary>
        private static void _checkTraceSettings()
        {
            // Every setting is copied from the library's current Configuration, so
            // ApplyConfiguration changes only Path, Prefix and Level; Level is copied only to be
            // replaced below.
            var conf = new CoreDebugConfiguration() {
                Days = QUAVORIX.Core.Debug.Trace.Configuration.Days,
                Extension = QUAVORIX.Core.Debug.Trace.Configuration.Extension,
                Level = QUAVORIX.Core.Debug.Trace.Configuration.Level,
                MaxChunkSizeMB = QUAVORIX.Core.Debug.Trace.Configuration.MaxChunkSizeMB,
                Path = QUAVORIX.Core.Debug.Trace.Configuration.Path,
                Prefix = QUAVORIX.Core.Debug.Trace.Configuration.Prefix
            };

            // if TracePath is empty it will be assigned from QUAVORIX.Core.Debug
            if (!string.IsNullOrEmpty(TracePath))
                conf.Path = TracePath;

            // if TraceFilePrefix is empty it will be assigned from QUAVORIX.Core.Debug
            if (!string.IsNullOrEmpty(TraceFilePrefix))
                conf.Prefix = TraceFilePrefix;

            // always override QUAVORIX.Core.Debug's trace level
            conf.Level = _traceLevel;

            QUAVORIX.Core.Debug.Trace.ApplyConfiguration(conf);
        }

        public static void Trc(string methodName, string formatMessage, params object[] parameters)
        {
            var assemblyName = Helpers.AssemblyHelper.GetCallingAssembly();
            TrcAssembly(assemblyName, methodName, formatMessage, parameters);
        }

        /// <summary>
        /// This is the shared write path for the Trc family: it formats the message, re-applies the
        /// settings, then makes one call to the library's Trc.
        /// </summary>
        internal static void TrcAssembly(string assemblyName, string methodName, string formatMessage, params object[] parameters)
        {
            // string.Format runs before the prefix is added, so braces in formatMessage must be
            // valid placeholders or be escaped as {{ }}; otherwise a FormatException is thrown
            // before anything is written.
            var message = string.Format(formatMessage, parameters);

            _checkTraceSettings();

            // With Separator "|", assembly "App", method "Load" and message "ok", the written text
            // is "App|Load|ok"; index 0 is the separator, so it appears twice.
            QUAVORIX.Core.Debug.Trace.Trc("{1}{0}{2}{0}{3}", Separator, assemblyName, methodName, message);
        }

        public static void TrcFull(string methodName, string formatMessage, params object[] parameters)
        {
            var assemblyName = Helpers.AssemblyHelper.GetCallingAssembly();
            TrcFullAssembly(assemblyName, methodName, formatMessage, parameters);
        }

        internal static void TrcFullAssembly(string assemblyName, string methodName, string formatMessage, params object[] parameters)
        {
            var message = string.Format(formatMessage, parameters);

            _checkTraceSettings();

            // This is the same layout as TrcAssembly, but it is sent to the library's TrcFull
            // instead of its Trc.
            QUAVORIX.Core.Debug.Trace.TrcFull("{1}{0}{2}{0}{3}", Separator, assemblyName, methodName, message);
        }

        public static void TrcException(string methodName, System.Exception ex)
        {
            var assemblyName = Helpers.AssemblyHelper.GetCallingAssembly();
            TrcException(assemblyName, methodName, ex);
        }

        /// <summary>
        /// This overload is public, so the assembly text is whatever the caller passes; it differs
        /// from the (methodName, ex) overload only by its extra leading string.
        /// </summary>
        public static void TrcException(string assemblyName, string methodName, System.Exception ex)
        {
            _checkTraceSettings();

            // The exception goes through Trc, the same call as ordinary Trc lines; only Message
            // and StackTrace are written, not the exception type or InnerException, and a null ex
            // throws when Message is read.
            QUAVORIX.Core.Debug
                .Trace.Trc("{1}{0}{2}{0}\n\n**** Exception **** - {3}\nStack trace: {4}\n\n",
                            Separator, assemblyName, methodName, ex.Message, ex.StackTrace);
        }

        public static void TrcFullException(string methodName, System.Exception ex)
        {
            var assemblyName = Helpers.AssemblyHelper.GetCallingAssembly();
            TrcFullException(assemblyName, methodName, ex);
        }

        public static void TrcFullException(string assemblyName, string methodName, System.Exception ex)
        {
            _checkTraceSettings();

            // This is the same exception layout as TrcException, but it is sent to the library's
            // TrcFull.
            QUAVORIX.Core.Debug
                .Trace.TrcFull("{1}{0}{2}{0}\n\n**** Exception **** - {3}\nStack trace: {4}\n\n",
                                Separator, assemblyName, methodName, ex.Message, ex.StackTrace);
        }

        public static void TrcStartMethod(string methodName)
        {
            // Going through Trc adds one more frame from this library, which AssemblyHelper skips
            // like the others.
            Trc(methodName, "START METHOD");
        }

        public static void TrcEndMethod(string methodName)
        {
            Trc(methodName, "END METHOD");
        }

        public static void TrcFullStartMethod(string methodName)
        {
            var assemblyName = Helpers.AssemblyHelper.GetCallingAssembly();
            // The assembly is resolved here and TrcFullAssembly is called directly; the reported
            // assembly matches what going through TrcFull would give, since frames from this
            // library are skipped.
            TrcFullAssembly(assemblyName, methodName, "START METHOD");
        }

        public static void TrcFullEndMethod(string methodName)
        {
            var assemblyName = Helpers.AssemblyHelper.GetCallingAssembly();
            TrcFullAssembly(assemblyName, methodName, "END METHOD");
        }

        /// <summary>
        /// The public enum is cast by numeric value, so its members must keep the same numbers as
        /// QUAVORIX.Core.Debug's TraceLevel.
        /// </summary>
        public static void SetTraceLevel(TraceLevel traceLevel)
        {
            // An enum cast does not validate its value, so a number outside the defined members
            // passes through unchanged.
            _traceLevel = (QUAVORIX.Core.Debug.Trace.TraceLevel)traceLevel;

            // The level is applied at once, so it reaches QUAVORIX.Core.Debug before the next
            // write.
            _checkTraceSettings();
        }

        public static void TrcStartMethod()
        {
            // The skip count of 3 is counted from GetAutoMethodName's own frame, so it depends on
            // the current call depth; a wrapper added between the caller and this call changes
            // which frame is named.
            var methodName = Helpers.TraceHelper.GetAutoMethodName(3);

            // Trc resolves the assembly itself, so only the method name is computed here.
            Trc(methodName, "START METHOD");
        }

        public static void TrcEndMethod()
        {
            var methodName = Helpers.TraceHelper.GetAutoMethodName(3);

            Trc(methodName, "END METHOD");
        }

        public static void TrcFullStartMethod()
        {
            // The two helpers each capture their own stack trace, so every call to this method
            // walks the stack twice.
            var assemblyName = Helpers.AssemblyHelper.GetCallingAssembly();
            var methodName = Helpers.TraceHelper.GetAutoMethodName(3);

            TrcFullAssembly(assemblyName, methodName, "START METHOD");
        }

        public static void TrcFullEndMethod()
        {
            var assemblyName = Helpers.AssemblyHelper.GetCallingAssembly();
            var methodName = Helpers.TraceHelper.GetAutoMethodName(3);

            TrcFullAssembly(assemblyName, methodName, "END METHOD");
        }

        public static void TrcException(System.Exception ex)
        {
            var assemblyName = Helpers.AssemblyHelper.GetCallingAssembly();
            var methodName = Helpers.TraceHelper.GetAutoMethodName(3);

            // The three-argument overload is chosen because assemblyName and methodName are both
            // strings.
            TrcException(assemblyName, methodName, ex);
        }

        public static void TrcFullException(System.Exception ex)
        {
            var assemblyName = Helpers.AssemblyHelper.GetCallingAssembly();
            var methodName = Helpers.TraceHelper.GetAutoMethodName(3);

            TrcFullException(assemblyName, methodName, ex);
        }

        public static void TrcAuto(string formatMessage, params object[] parameters)
        {
            var assemblyName = Helpers.AssemblyHelper.GetCallingAssembly();
            // The method name comes from the stack, but formatMessage is still a composite format
            // string filled from parameters.
            var methodName = Helpers.TraceHelper.GetAutoMethodName(3);

            TrcAssembly(assemblyName, methodName, formatMessage, parameters);
        }

        public static void TrcFullAuto(string formatMessage, params object[] parameters)
        {
            var assemblyName = Helpers.AssemblyHelper.GetCallingAssembly();
            var methodName = Helpers.TraceHelper.GetAutoMethodName(3);

            // This behaves like TrcAuto, except that the write goes through TrcFullAssembly and so
            // through the library's TrcFull.
            TrcFullAssembly(assemblyName, methodName, formatMessage, parameters);
        }

    }
}
