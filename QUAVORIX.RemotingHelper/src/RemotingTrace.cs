using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Threading;

namespace QUAVORIX.RemotingHelper
{
    /// <summary>
    /// This class logs all acccess to any remoting server in a given directory.
    /// </summary>
    internal static class RemotingTrace
    {
        /// <summary>Timeout in seconds after which the trace file gets closed.</summary>
        private const int FileCloseTimeout = 10;

        private static StreamWriter traceFile;
        private static string fileName;
        private static DateTime lastFileUsage;
        private static Timer fileCloseTimer;
        private static string tracePath;
        private const string TraceFileExtension = ".trace";
        private static readonly object staticLocker;

        static RemotingTrace()
        {
            staticLocker = new object();
            // The first tick comes after 1 s and then every 5 s, so an idle file closes some
            // seconds after the timeout rather than exactly at it.
            fileCloseTimer = new Timer(fileCloseTimer_Event, null, 1000, 5000);
        }
        
        
        #region Properties

        /// <summary>
        /// Specifies the path where the trace files are to be saved. A filename is generated automatically.
        /// </summary>
        private static string TracePath
        {
            get
            {
                return tracePath;
            }
            set
            {
                tracePath = value;
                // Either separator is accepted, and one is appended if missing so the file name
                // can be concatenated directly.
                if (!tracePath.EndsWith(@"\") && !tracePath.EndsWith("/"))
                    tracePath += Path.DirectorySeparatorChar;
                // This has no effect if the folder already exists.
                Directory.CreateDirectory(tracePath);
            }
        }

        /// <summary>
        /// Automatically generated filename for the trace file. Based on the current date.
        /// </summary>
        private static string TraceFileName
        {
            get
            {
                // The name is based on the local date, so it changes at local midnight, and that
                // change drives the daily rollover.
                return tracePath + DateTime.Now.ToString("yyyy-MM-dd") + TraceFileExtension;
            }
        }
        
        #endregion
        

        #region Public methods

        /// <summary>
        /// Writes an entry to the current log file.
        /// </summary>
        /// <param name="ipAddress">IP address. Null if not known yet.</param>
        /// <param name="connectionID">Connection ID. -1 if unknown yet.</param>
        /// <param name="phase">
        /// 1: before finding destination by GuidServer
        /// 2: before connecting to destination
        /// 3: before Client channel has message sinks
        /// 4: before calling first Client sink
        /// 5: after connecting to destination
        /// 6: before sending message
        /// 7: after sending message
        /// 8: after receiving message
        /// 9: before dispatching a call
        /// 10: before invoking a method
        /// 11: after invoking a method
        /// 20: Client side exception after receiving message
        /// 21: Client side exception after sending message 
        /// 40: Server side exception while invoking a method 
        /// </param>
        /// <param name="requestUri"></param>
        /// <param name="methodName">Method Name</param>
        /// <param name="methodArgs">Argument Names</param>
        public static void Trace(IPAddress ipAddress, long connectionID, string guid, string inOut, int phase, string requestUri, string methodName = null, IEnumerable<object> methodArgs = null)
        {
            try
            {
                string args = string.Empty;

                if (methodArgs != null)
                    foreach (var arg in methodArgs)
                        if (arg != null)
                            if (arg is string)
                                args += (arg.ToString().Replace("\n", " ").Replace(";", " ")) + ";";
                            else
                                args += (arg != null ? arg.ToString() : null) + ";";

                // Nine ';'-separated fields. The args field carries its own trailing ';' per
                // argument and is empty when there are no arguments.
                Trace(
                    string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8}",
                                  DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                                  ipAddress,
                                  connectionID,
                                  guid,
                                  inOut,
                                  phase,
                                  requestUri,
                                  methodName,
                                  args));
            }
            catch (Exception ex)
            {
                // Any failure, including non-IO errors from opening the file, ends here, so
                // tracing never throws into the remoting call.
                QUAVORIX.Core.Debug.Trace.LogException(ex, "Exception in TraceServerSink", false);
            }
        }

        #endregion


        #region Private methods
        
        /// <summary>
        /// Logs a message to a file in the trace path, using the generated (date based) file name.
        /// </summary>
        /// <param name="message">Message to log</param>
        private static void Trace(string message)
        {
            lock (staticLocker)
            {
                // The path is set lazily on the first write, to a Traces\Remoting folder beside
                // the entry assembly. It falls back to the executing assembly when there is no
                // entry assembly, such as when hosted.
                if (TracePath == null)
                    TracePath = Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location) + "\\Traces\\Remoting\\";

                if (traceFile != null)                                 //Das Trace File ist offen:
                {
                    // The file name is re-evaluated on every write. The first write after midnight
                    // closes yesterday's file and opens a new one.
                    if (fileName != TraceFileName)                     //wechsel File, wenn sich der Dateiname aendert und aktuelles File close
                    {
                        traceFile.Close();
                        traceFile = null;
                    }
                }
                if (traceFile == null)                                 //Das Trace File ist nicht offen, oeffne es
                {
                    // The name is stored before opening so later writes can compare it against the
                    // current date.
                    fileName = TraceFileName;
                    traceFile = OpenFile(fileName);
                    // Opening still failed after the retries. This message is dropped, and the
                    // next call tries to open the file again.
                    if (traceFile == null)
                    {
                        QUAVORIX.Core.Debug.Trace.Trc("TraceServerSink: file could not be opened");
                        return;
                    }

                    // Each line reaches the disk immediately, so nothing is lost when the timer
                    // closes the file or the process ends.
                    traceFile.AutoFlush = true;
                }
                traceFile.WriteLine(message);                          //log
                // The idle-close timer measures from this moment.
                lastFileUsage = DateTime.Now;
            }
        }

        /// <summary>
        /// Opens a file for writing with a retry counter. If it cannot be opened, it returns null.
        /// </summary>
        /// <param name="filename">Name of the file to be opened</param>
        /// <returns></returns>
        private static StreamWriter OpenFile(string filename)
        {
            StreamWriter sw = null;
            int count = 0;
            do
            {
                try
                {
                    // AppendText creates the file if it is missing and appends otherwise. Only
                    // IOException, such as the file being held by another process, is retried.
                    sw = File.AppendText(filename);
                }
                catch (IOException)
                {
                    count++;
                    // The random 5–99 ms delay is used with at most 20 attempts, about 2 s worst
                    // case, while the lock is held.
                    Thread.Sleep(new Random().Next(5, 100));
                }
            }
            while (sw == null && count < 20);
            return sw;
        }

        #region Event handlers

        /// <summary>
        /// Called every interval milliseconds to check if File can be closed.
        /// </summary>
        /// <param name="state"></param>
        private static void fileCloseTimer_Event(object state)
        {
            if (traceFile == null) return;
            if ((DateTime.Now - lastFileUsage).TotalSeconds >= FileCloseTimeout)
                lock (staticLocker)
                {
                    // This is re-checked under the lock because the earlier check ran without it
                    // and a writer may have closed or replaced the file since then.
                    if (traceFile != null)
                    {
                        traceFile.Close();
                        traceFile = null;
                    }
                }
        }
        
        #endregion

        #endregion
    }
}
