/*
 * Writes timestamped lines to a daily trace file, passes them to an optional ITraceOutput, and
 * formats exceptions with their inner chain into the same stream. Every write goes through Trc,
 * which holds a lock on the Trace type while it opens the file on demand and appends the line.
 * Every few hundred lines it checks the file size, then either splits the file into numbered
 * chunks or, past the last-chunk limit, turns tracing off until the file name changes. Three
 * timers started by the static constructor flush the writer, close it when idle and delete old
 * files.
 */
using System;
using System.IO;

namespace QUAVORIX.Debug
{
    /// <summary>
    /// Thrown by Assert; because it is internal, code in other assemblies can catch it only as
    /// ApplicationException or a base type.
    /// </summary>
    internal class AssertionException : ApplicationException
    {
        public AssertionException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// All state is static and shared by every thread; the writer, file name and line counter are
    /// changed only under lock(typeof(Trace)).
    /// </summary>
    public static class Trace
    {
        /// <summary>
        /// Age limit in days for the hourly deletion pass; zero or a negative value turns deletion
        /// off.
        /// </summary>
        public static int TraceDays = 14;

        /// <summary>
        /// Size in MB after which the current file is renamed to a numbered chunk and a fresh file
        /// is started.
        /// </summary>
        private static int _maxChunkSizeMB = 450;
        /// <summary>
        /// Upper bound on files matching the day's name pattern, the current file included, before
        /// splitting stops.
        /// </summary>
        private static int _maxChunksNumber = 4;
        /// <summary>
        /// Size in MB at which tracing is switched off once no more chunks may be made.
        /// </summary>
        private static int _lastChunkMaxSizeMB = 500;

        private static ITraceOutput traceOutput;
        private static StreamWriter traceFile;
        /// <summary>
        /// Name the open writer was opened with; Trc compares it with TraceFileName on each write
        /// to detect a change of day.
        /// </summary>
        private static string fileName;
        /// <summary>
        /// Level saved when the size cutoff forces level to None; Trc restores it once the file
        /// name changes.
        /// </summary>
        private static TraceLevel previousTraceLevel;
        /// <summary>
        /// Time of the last write, read by the close timer to measure idle time.
        /// </summary>
        private static DateTime lastFileUsage;
        /// <summary>
        /// Flush interval in ms; it is read once when the flush timer is built, so later changes do
        /// not alter the timer.
        /// </summary>
        public static int FileFlushPeriod = 5000;
        private static System.Threading.Timer fileFlushTimer;
        private static System.Threading.Timer fileCloseTimer;
        private static System.Threading.Timer fileDeleteTimer;
        /// <summary>
        /// Idle seconds before the close timer shuts the writer; 0 closes it after every write, and
        /// a negative value keeps it open until Close, a name change or a split.
        /// </summary>
        public static int FileCloseTimeout = 10; // sec.

        private static string tracePath;
        private static string traceFilePrefix;

        public const string TraceFileExtension = ".trace";

        /// <summary>
        /// Note: If you fill this out, it will cause the delete functionality to not work.
        /// </summary>
        private static string traceFileName;

        /// <summary>
        /// The size cutoff writes this field directly, which bypasses the Level setter's
        /// restriction.
        /// </summary>
        private static TraceLevel level = TraceLevel.Standard;
        public static bool PrintThreadID; // print thread ID in traces lines. Useful for debugging multi-threaded stuff.
        public static bool PrintPluginsInvokeInFullTraces = false;

        /// <summary>
        /// Non-positive values are ignored; raising it above LastChunkMaxSizeMB raises that limit
        /// too, so the last-chunk limit never falls below the chunk size.
        /// </summary>
        public static int MaxChunkSizeMB
        {
            get
            {
                return (_maxChunkSizeMB);
            }
            set
            {
                if (value > 0)
                {
                    _maxChunkSizeMB = value;

                    if (LastChunkMaxSizeMB < value)
                    {
                        LastChunkMaxSizeMB = value;
                    }
                }
            }
        }

        public static int MaxChunksNumber
        {
            get
            {
                return (_maxChunksNumber);
            }
            set
            {
                if (value > 0)
                {
                    _maxChunksNumber = value;
                }
            }
        }

        /// <summary>
        /// Rejects values below MaxChunkSizeMB, so to lower both, set MaxChunkSizeMB first: with
        /// 450/500, setting this to 200 is ignored, while setting MaxChunkSizeMB to 100 and then
        /// this to 200 works.
        /// </summary>
        public static int LastChunkMaxSizeMB
        {
            get
            {
                return (_lastChunkMaxSizeMB);
            }
            set
            {
                if (value > 0 && value >= MaxChunkSizeMB)
                {
                    _lastChunkMaxSizeMB = value;
                }
            }
        }

        /// <summary>
        /// None suppresses all file and output writing, Standard writes Trc and Log lines, and Full
        /// also writes TrcFull lines and keeps long extra exception text uncut.
        /// </summary>
        public enum TraceLevel
        {
            None,
            Standard,
            Full
        }

        /// <summary>
        /// Starts the delete timer (first run after 1 s, then hourly), the close check every 5 s
        /// and the flush timer; their callbacks run on pool threads, apart from any Trc call.
        /// </summary>
        static Trace()
        {           
            fileDeleteTimer = new System.Threading.Timer(fileDeleteTimer_Event, null, 1000, 3600000); // 3600000 = 1h
            fileCloseTimer = new System.Threading.Timer(fileCloseTimer_Event, null, 1000, 5000);
            if (Level == TraceLevel.Full)
                FileFlushPeriod = 1000;
            fileFlushTimer = new System.Threading.Timer(fileFlushTimer_Event, null, 1000, FileFlushPeriod);
        }

        /// <summary>
        /// Once an output is set, the Level setter stops taking changes, and LogException(e)
        /// defaults to showing a dialog.
        /// </summary>
        public static ITraceOutput TraceOutput
        {
            get { return traceOutput; }

            set
            {
                traceOutput = value;
            }
        }

        /// <summary>
        /// When subscribed, LogException hands the exception and its text here instead of showing
        /// its own message box.
        /// </summary>
        public static event ShowException ShowException;

        /// <summary>
        /// Each set appends a directory separator if one is missing and creates the directory; the
        /// value must not be null. If it is left null, the first Trc points it at a Traces folder.
        /// </summary>
        public static string TracePath
        {
            get { return tracePath; }
            set
            {
                tracePath = value;

                if (!tracePath.EndsWith("\\") &&
                    !tracePath.EndsWith("/"))
                {
                    tracePath += Path.DirectorySeparatorChar;
                }

                Directory.CreateDirectory(tracePath);
            }
        }

        /// <summary>
        /// Ensures a trailing dot, so the prefix App gives names like App.yyyy-MM-dd.trace; the
        /// value must not be null.
        /// </summary>
        public static string TraceFilePrefix
        {
            get { return traceFilePrefix; }
            set
            {
                traceFilePrefix = value;

                if (!traceFilePrefix.EndsWith("."))
                {
                    traceFilePrefix += ".";
                }
            }
        }

        /// <summary>
        /// Empty (default) to have the Trace write to a new file each day
        /// 
        /// Note: If you fill this out, it will cause the delete functionality to not work.
        /// </summary>
        public static string TraceFileName
        {
            // With no fixed name, the name is rebuilt from today's date on each call, which lets
            // Trc notice midnight and move to a new file; a null prefix adds nothing to the name.
            get
            {
                if (string.IsNullOrEmpty(traceFileName))
                {
                    return (tracePath + TraceFilePrefix + DateTime.Now.ToString("yyyy-MM-dd") + TraceFileExtension);
                }
                else
                {
                    return (traceFileName);
                }
            }
            set
            {
                traceFileName = value;
            }
        }

        /// <summary>
        ///   Trace level; it can only be changed while no trace output is set
        /// </summary>
        public static TraceLevel Level
        {
            get { return (level); }
            set
            {
                if (traceOutput == null)
                {
                    level = value;
                }
            }
        }

        /// <summary>
        ///   Log trace message
        /// </summary>
        /// <param name = "message"></param>
        public static void Trc(string message)
        {
            Trc(false, message);
        }

        /// <summary>
        ///   Log a trace message
        /// </summary>
        /// <param name = "skipTimeStamp"></param>
        /// <param name = "message"></param>
        public static void Trc(bool skipTimeStamp, string message)
        {
            // Turns tracing back on after a size cutoff: when the computed name no longer matches
            // the open file and level was forced to None, the saved level is restored. While
            // previousTraceLevel still holds its initial None, nothing changes.
            if (fileName != TraceFileName &&
                level == TraceLevel.None &&
                level != previousTraceLevel)
            {
                level = previousTraceLevel;
            }

            if (Level != TraceLevel.None)
            {
                lock (typeof(Trace))
                {
                    // Default location: a Traces folder in the directory of the entry assembly, or
                    // of this assembly when there is no entry assembly.
                    if (TracePath == null)
                    {
                        TracePath = Path.Combine(
                            Path.GetDirectoryName((System.Reflection.Assembly.GetEntryAssembly() ??
                                                   System.Reflection.Assembly.GetExecutingAssembly()).Location), "Traces");
                    }
                    // The date or the fixed name changed since the writer was opened, so the old
                    // file is closed and the new name is opened below.
                    if (traceFile != null && fileName != TraceFileName)
                    {
                        traceFile.Close();
                        traceFile = null;
                    }

                    if (traceFile == null)
                    {
                        fileName = TraceFileName;
                        // OpenFile returns null after its retries; the message is then dropped and
                        // the trace output is not called either.
                        traceFile = OpenFile(fileName);
                        if (traceFile == null)
                            return;
                    }

                    // Normalizes line ends to CRLF: "a\nb" and "a\r\nb" both become "a\r\nb", and
                    // lone \r characters are removed.
                    if (message.IndexOf('\n') >= 0)
                    {
                        message = message.Replace("\r", "");
                        message = message.Replace("\n", "\r\n");
                    }

                    string threadID = "";

                    if (PrintThreadID)
                    {
                        threadID = String.Format("ThreadID={0,4} ", System.Threading.Thread.CurrentThread.ManagedThreadId);
                    }

                    if (!skipTimeStamp)
                    {
                        traceFile.Write(DateTime.Now.ToString("HH:mm:ss.fff "));
                    }

                    if (PrintThreadID)
                    {
                        traceFile.Write(threadID);
                    }
                    traceFile.Write(message);
                    traceFile.Write("\r\n");

                    // The size check runs once every 301 lines: linesCount reaches 301 and is
                    // reset to 0.
                    linesCount ++;

                    //max size control
                    if(linesCount > 300)
                    {
                        linesCount = 0;
                        var trf = new System.IO.FileInfo( fileName );
                        // Split when the file is larger than MaxChunkSizeMB and fewer than
                        // MaxChunksNumber files match the day's pattern; int.MaxValue disables the
                        // size test, and 1024L keeps the byte count in long. With the defaults 450
                        // and 4, a day holds the current file and up to three numbered chunks.
                        if( trf.Exists &&
                            MaxChunkSizeMB != int.MaxValue &&
                            trf.Length > MaxChunkSizeMB * 1024L * 1024 &&
                            Level != TraceLevel.None &&
                            CanCreateAnotherChunck(fileName) )
                        {
                            //close the current and start a new one
                            if( traceFile != null )
                            {
                                traceFile.Close();
                                traceFile = null;
                            }

                            // The full file is renamed to the first free .0001, .0002, … name, and
                            // a new file is opened under the original name, so the current file
                            // always keeps the plain name.
                            SplitTraceFile(fileName); 

                            // A failed rename is logged through LogException, whose nested Trc
                            // call on this thread (the lock is reentrant) may already have
                            // reopened the writer.
                            if (traceFile == null)
                                traceFile = OpenFile(fileName);
                            if (traceFile == null)
                                return;

                            // Re-read so the check below sees the new, small file and not the
                            // renamed one.
                            trf = new System.IO.FileInfo(fileName);
                        }

                        //Handling the case in which the current file that reached the limit is the last one.
                        if( trf.Exists &&
                            LastChunkMaxSizeMB != int.MaxValue &&
                            trf.Length > LastChunkMaxSizeMB*1024L*1024 &&
                            Level != TraceLevel.None)
                        {
                            previousTraceLevel = level;
                            level = TraceLevel.None;
                            traceFile.Write("\r\n");
                            traceFile.Write("************************************************************************************************************");
                            traceFile.Write("\r\n");
                            traceFile.Write("******                                                                                                ******");
                            traceFile.Write("\r\n");
                            traceFile.Write("******    The TRACE file is to big, to prevent memory problems, the traces will be disabled.          ******");
                            traceFile.Write("\r\n");
                            traceFile.Write("******    Trace will be reactivated to date change, or if the trace file of 500mb will be deleted.    ******");
                            traceFile.Write("\r\n");
                            traceFile.Write("******                                                                                                ******");
                            traceFile.Write("\r\n");
                            traceFile.Write("************************************************************************************************************");
                            traceFile.Write("\r\n");
                            
                            System.Windows.Forms.MessageBox.Show("The trace has reached a considerable size.\nPlease contact the support for verify.", "QUAVORIX Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        }
                    }

                    // Messages containing EXCEPTION or ERROR in any letter case are flushed at
                    // once rather than waiting for the flush timer.
                    if (!String.IsNullOrEmpty(message))
                    {
                        if (message.ToUpper().IndexOf("EXCEPTION", StringComparison.Ordinal) > -1 ||
                            message.ToUpper().IndexOf("ERROR", StringComparison.Ordinal) > -1)
                        {
                            traceFile.Flush();
                        }
                    }
                    
                    if (FileCloseTimeout == 0)
                    {
                        traceFile.Close();
                        traceFile = null;
                    }
                    else
                    {
                        lastFileUsage = DateTime.Now;
                    }
                    
                }

                // Runs outside the lock and receives the normalized message, without timestamp or
                // thread ID.
                if (traceOutput != null)
                    traceOutput.Trc(message);
            }
        }

        /// <summary>
        /// Counts files named like the current one with anything before the extension, e.g.
        /// App.yyyy-MM-dd*.trace, which covers the current file and its numbered chunks.
        /// </summary>
        private static bool CanCreateAnotherChunck(string fileName)
        {
            return Directory.GetFiles(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName) + "*" + Path.GetExtension(fileName)).Length < MaxChunksNumber;
        }

        /// <summary>
        /// Takes the lowest free index, so with .0001 and .0002 present the file becomes .0003; if
        /// the move fails, the full file stays in place and is reopened for append.
        /// </summary>
        private static void SplitTraceFile(string fileName)
        {
            //find the correct number if there are already splitted files
            string newName = "";
            for (int i = 1; i < int.MaxValue; i++)
            {
                newName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName) + String.Format(".{0:0000}", i) + Path.GetExtension(fileName));
                if (!File.Exists(newName))
                    break;
            }

            try
            {
                if (newName != "")
                {
                    //rename the old file
                    File.Move(fileName, newName);
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        /// <summary>
        /// Appends to or creates the file. On IOException, such as another process holding the
        /// file, it retries up to 20 times with a random 5–99 ms pause; other exception types
        /// propagate, and null is returned after the last failure.
        /// </summary>
        private static StreamWriter OpenFile(string filename)
        {
            StreamWriter res = null;
            int i =0;
            do
            {
                try
                {
                    res = File.AppendText(filename);
                }
                catch (System.IO.IOException)
                {
                    i++;
                    System.Threading.Thread.Sleep(new Random().Next(5, 100));
                }
            }
            while (res == null && i < 20);
            return res;
        }

        /// <summary>
        /// Closes the writer once it has been idle for FileCloseTimeout seconds. The test is
        /// repeated under the lock because Trc may have closed or replaced the writer in the
        /// meantime.
        /// </summary>
        private static void fileCloseTimer_Event(object state)
        {
            if (traceFile == null)
                return;

            TimeSpan dt = DateTime.Now - lastFileUsage;
            if (FileCloseTimeout > 0 && dt.TotalSeconds >= FileCloseTimeout)
            {
                lock (typeof(Trace))
                {
                    if (traceFile != null)
                    {
                        traceFile.Close();
                        traceFile = null;
                    }
                }                
            }
        }

        private static void fileFlushTimer_Event(object state)
        {
            Flush();
        }

        /// <summary>
        /// Also called by the flush timer and by LogException before any dialog, so buffered lines
        /// reach the disk.
        /// </summary>
        public static void Flush()
        {
            lock (typeof(Trace))
            {
                if (traceFile != null)
                    traceFile.Flush();
            }
        }

        private static void fileDeleteTimer_Event(object state)
        {
            if (TraceDays <= 0)
                return;

            CleanByFileExtension(TraceFileExtension);
        }

        /// <summary>
        /// Does nothing until TracePath is set, normally by the first Trc. Each *.trace file,
        /// chunks included, is dated from the yyyy-MM-dd part of its name; a delete that throws is
        /// retried up to 10 times, 200 ms apart, and logged on the tenth failure.
        /// </summary>
        private static void CleanByFileExtension(string extension)
        {
            if (string.IsNullOrEmpty(tracePath))
            {
                return;
            }
            int retry = 0;
            bool delFlag = false;
            try
            {
                Trc("Deleting traces older than {0} days.", TraceDays);

                foreach (string file in Directory.GetFiles(tracePath, "*" + extension))
                {
                    retry = 0;
                    delFlag = false;
                    // When GetTraceFileDate finds no date, DateTime.Parse throws and the outer
                    // catch ends the scan, so the remaining files wait for the next hourly pass.
                    DateTime filedate = DateTime.Parse(GetTraceFileDate(file));
                    do
                    {
                        try
                        {
                            // The cut-off is now minus TraceDays, time of day included, while a
                            // parsed name date is midnight; with 14 days, a file whose name is 14
                            // days back is therefore already deleted.
                            if (filedate < DateTime.Now.AddDays(-TraceDays))
                            {
                                File.Delete(file);
                                Trc("Trace file {0} deleted", file);
                            }
                            // Also set for files too new to delete, so they leave the retry loop
                            // after one pass.
                            delFlag = true;
                        }
                        catch (Exception ex)
                        {
                            retry++;
                            // There is a problem on some tills where the trace can not be deleted
                            System.Threading.Thread.Sleep(200);
                            if (retry == 10)
                                LogException(ex);
                        }
                    } while (retry < 10 && !delFlag);
                }
            }
            catch (Exception e)
            {
                Trc("Unable to get the trace date form file name");
                LogException(e);
            }
        }

        /// <summary>
        ///   Log trace message
        /// </summary>
        /// <param name = "format"></param>
        /// <param name = "args"></param>
        public static void Trc(string format, params object[] args)
        {
            // string.Format runs before any level check, and braces meant literally in format must
            // be doubled.
            Trc(string.Format(format, args));
        }

        /// <summary>
        ///   Log trace message in full mode
        /// </summary>
        /// <param name = "message"></param>
        public static void TrcFull(string message)
        {
            // Writes only at Full level; at Standard and None the line is dropped.
            if (Level == TraceLevel.Full)
                Trc(message);
        }

        /// <summary>
        ///   Log trace message in full mode
        /// </summary>
        /// <param name = "format"></param>
        /// <param name = "args"></param>
        public static void TrcFull(string format, params object[] args)
        {
            TrcFull(string.Format(format, args));
        }

        /// <summary>
        /// Trc already passes the text to the output's Trc, and the output's Log follows, so an
        /// attached output gets the message twice while tracing is on; its Log is called even when
        /// the level is None.
        /// </summary>
        public static void Log(string message)
        {
            Trc(message);
            if (traceOutput != null)
                traceOutput.Log(message);
        }

        /// <summary>
        ///   Log message (for programmers)
        /// </summary>
        /// <param name = "format"></param>
        /// <param name = "args"></param>
        public static void Log(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        /// <summary>
        /// Log assertion condition
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="message"></param>
        public static void Assert(bool condition, string message)
        {
            // On a false condition, the message and the current call stack are traced and
            // AssertionException is thrown; a true condition does nothing.
            if (!condition)
            {
                Trc("Assertion {0} failed:", message + "\nAssertion call stack:\n" + Environment.StackTrace);
                throw new AssertionException(message);
            }
        }

        /// <summary>
        /// The next Trc reopens the file for append, so Close does not stop tracing.
        /// </summary>
        public static void Close()
        {
            lock (typeof(Trace))
            {
                if (traceFile != null)
                {
                    traceFile.Close();
                    traceFile = null;
                }
            }
        }

        /// <summary>
        /// Builds one text block covering ex and each exception down its InnerException chain; ex
        /// must not be null. extraMessage appears only under the outermost exception, cut to 5000
        /// characters unless Level is Full. Thread details and the stack are written for the
        /// outermost exception only, or for every level of an AggregateException; only
        /// InnerException is followed, not the InnerExceptions collection.
        /// </summary>
        public static void LogException(Exception ex, string extraMessage, bool showDialog=false)
        {
            var txtBuilder = new System.Text.StringBuilder(1000);
            var leftMargin = "  ";

            txtBuilder.Append("Exception\n");

            // loop for multiple Inner-Exceptions
            bool isAggregateException = ex.GetType().FullName == "System.AggregateException";
            Exception currentEx = ex;
            int counter = 0;

            do
            {
                // write out Exception Header
                if (counter == 0)
                {
                    txtBuilder.Append(leftMargin);
                    txtBuilder.Append("************ Exception Name ************\n");
                }
                else
                {
                    txtBuilder.Append(leftMargin);
                    txtBuilder.Append("********* Inner Exception Name *********\n");
                }

                // write out Exception Name
                txtBuilder.Append(leftMargin);
                txtBuilder.Append(currentEx.GetType().FullName + "\n");

                // write out Source
                txtBuilder.Append(leftMargin);
                txtBuilder.Append("**************** Source ****************\n");
                txtBuilder.Append(leftMargin);
                txtBuilder.Append(currentEx.Source + "\n");

                // write out Message
                txtBuilder.Append(leftMargin);
                txtBuilder.Append("*************** Message ****************\n");
                txtBuilder.Append(leftMargin);
                txtBuilder.Append(currentEx.Message + "\n");

                // write out ExtraMessage
                if (!String.IsNullOrEmpty(extraMessage))
                {
                    txtBuilder.Append(leftMargin);
                    txtBuilder.Append("************ Extra message *************\n");
                    if (Level == TraceLevel.Full || extraMessage.Length <= 5000)
                    {
                        txtBuilder.Append(leftMargin);
                        txtBuilder.Append(extraMessage + "\n");
                    }
                    else
                    {
                        txtBuilder.Append(leftMargin);
                        txtBuilder.Append(extraMessage.Substring(0, 5000) + "\n");
                    }                    
                }

                // write out Thread and Stack-Trace
                if ((counter == 0) || isAggregateException)
                {
                    txtBuilder.Append(leftMargin);
                    txtBuilder.Append("************** Thread ******************\n");
                    if (!String.IsNullOrEmpty(System.Threading.Thread.CurrentThread.Name))
                    {
                        txtBuilder.Append(leftMargin);
                        txtBuilder.Append("Name:      " + System.Threading.Thread.CurrentThread.Name + "\n");
                    }
                    txtBuilder.Append(leftMargin);
                    txtBuilder.Append("Background:" + System.Threading.Thread.CurrentThread.IsBackground + "\n");
                    txtBuilder.Append(leftMargin);
                    txtBuilder.Append("PoolThread:" + System.Threading.Thread.CurrentThread.IsThreadPoolThread + "\n");
                    txtBuilder.Append(leftMargin);
                    txtBuilder.Append("Priority:  " + System.Threading.Thread.CurrentThread.Priority + "\n");

                    txtBuilder.Append(leftMargin);
                    txtBuilder.Append("*************** Stack ******************\n");
                    if (currentEx.StackTrace == null)
                    {
                        txtBuilder.Append(leftMargin);
                        txtBuilder.Append("Stack trace empty");
                    }
                    else
                    {
                        txtBuilder.Append(leftMargin);
                        txtBuilder.Append(currentEx.StackTrace.Replace("\r", ""));
                    }
                    txtBuilder.Append('\n');
                }

                currentEx = currentEx.InnerException;
                // Cleared so the extra message appears only under the outermost exception.
                extraMessage = "";
                counter++;
            } while (currentEx != null);

            // debug-view
            try
            {
                // The text is logged and flushed, then offered to the ShowException handler, which
                // receives showDialog and decides for itself; without a handler, a message box
                // appears only when showDialog is true. Any exception here ends the application
                // through Application.Exit.
                var text = txtBuilder.ToString();
                Log(text);
                
                // there may be important messages in the tracefile that have not yet been flushed to disk, so it's better flush it before showing the mbox
                Flush();

                if (ShowException != null)
                    ShowException.Invoke(ex, text, showDialog);
                else if (showDialog)
                {
                    System.Windows.Forms.MessageBox.Show(text, "Exception error", System.Windows.Forms.MessageBoxButtons.OK,
                                                        System.Windows.Forms.MessageBoxIcon.Error,
                                                        System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
            }
            catch
            {
                System.Windows.Forms.Application.Exit();
            }
        }

        /// <summary>
        /// Shows a dialog by default only when a trace output is attached.
        /// </summary>
        public static void LogException(Exception e)
        {
            LogException(e, "", traceOutput != null);
        }

        public static void LogException(Exception e, bool showDialog)
        {
            LogException(e, "", showDialog);
        }

        /// <summary>
        /// Returns the first yyyy-MM-dd-shaped digit run in the name without extension, such as the
        /// date part of App.yyyy-MM-dd.0001.trace, or an empty string when there is none.
        /// </summary>
        public static string GetTraceFileDate(string file)
        {
            string dateFileString = "";
            try
            {
                string filenameWithoutExt = Path.GetFileNameWithoutExtension(file);
                if (!string.IsNullOrEmpty(filenameWithoutExt))
                {
                    var regexMatches = traceDatePartRegex.Matches(filenameWithoutExt);
                    if (regexMatches.Count > 0)
                        dateFileString = regexMatches[0].Value;
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return dateFileString;
        }

        /// <summary>
        /// Checks shape only (four, two and two digits joined by hyphens), so DateTime.Parse can
        /// still reject the values.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex traceDatePartRegex = new System.Text.RegularExpressions.Regex("\\d\\d\\d\\d-\\d\\d-\\d\\d");

        /// <summary>
        /// Lines written since the last size check; changed only under the lock.
        /// </summary>
        private static int linesCount;
    }
}
