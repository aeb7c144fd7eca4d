/*
 * Sends raw bytes to a Windows print queue through the winspool API and blocks until the spooler
 * no longer lists the job as pending. Print opens the printer, polls the queue once to raise any
 * printer or job fault before submitting, writes the data as one RAW document, then polls until
 * the job is printed or gone. The finally block closes the handle and frees both unmanaged
 * buffers, which are instance state shared by these steps. A job stalled past the timeout is
 * deleted and replaced by a marker job whose name ends in "-ErrorMsg", and a listed marker job
 * makes a poll throw.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Drawing.Printing;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.Win32Api;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.IO.Ports
{
    public class QueuePort : IDisposable
    {
        public string PortName
        {
            get { return portName; }
        }

        /// <summary>
        /// pollingInterval and jobTimeout are in milliseconds; the timeout is stored as ticks, e.g.
        /// 30000 ms times 10000 ticks per ms gives 300,000,000 ticks, 30 s. The printer is not
        /// opened here: each Print call opens it.
        /// </summary>
        public QueuePort(string portName, int pollingInterval, int jobTimeout)
        {
            // Null or empty names are rejected before any field is set.
            if (String.IsNullOrEmpty(portName))
            {
                throw new QueuePortException(Trl.T("Queue port name not defined"));
            }

            this.portName = portName;
            this.jobTimeout = new TimeSpan(jobTimeout*TimeSpan.TicksPerMillisecond);
            this.pollingInterval = pollingInterval;
            // Default document name shown in the queue; callers may change it before Print, and
            // PrintJob reads it for every job.
            this.JobDescription = "QUAVORIX FrontEnd print job";
            // One-byte default payload for the marker job printed after a timeout.
            this.IgnoreJobMessage = new byte[1];
        }

        public void Print(byte[] data)
        {
            try
            {
                // Opens the printer with default settings; the handle is kept in hPrinter for all
                // later winspool calls in this Print.
                if (!Win32.OpenPrinter(portName, out hPrinter, IntPtr.Zero))
                {
                    throw new QueuePortException(Trl.T("Cannot open printer {0}", portName), Win32.FormatMessage());
                }
                Trace.Trc("Port {0} opened, handle={1}", portName, hPrinter);

                bool jobPrinting;
                // uint.MaxValue is used as an ID no job is expected to have, so this call serves
                // only to run the printer and queue status checks, throwing before anything is
                // submitted if the printer or any queued job is in fault.
                this.IsJobInQueue(uint.MaxValue, out _, out jobPrinting);

                // errorJob is false, so the job keeps the plain JobDescription name.
                uint jobID = PrintJob(data, false);
                WaitForJobPrinted(jobID);
            }
            finally
            {
                // Runs on success and on any exception, so no handle or buffer stays held between
                // Print calls.
                Close();
            }

        }

        ~QueuePort()
        {
            // Releases the handle and buffers if Close was never reached; repeated Close calls are
            // harmless because each resource is reset after release.
            Close();
        }

        // IDispose
        public void Dispose()
        {
            Close();
        }

        public void Close()
        {
            // Each resource is reset to its sentinel after release, so calls from Print, Dispose
            // and the finalizer release it once only.
            if (hPrinter != Win32.INVALID_HANDLE_VALUE)
            {
                Win32.ClosePrinter(hPrinter);
                hPrinter = Win32.INVALID_HANDLE_VALUE;
            }
            if (printerInfoBuffer != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(printerInfoBuffer);
                printerInfoBuffer = IntPtr.Zero;
            }
            if (jobsInfoBuffer != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(jobsInfoBuffer);
                jobsInfoBuffer = IntPtr.Zero;
                // Resetting the slot count to 0 forces IsJobInQueue to reallocate the job buffer
                // on the next open.
                jobsInfoElements = 0;
            }
        }

        /// <summary>
        /// Submits data as one document with one page and returns the spooler job ID; errorJob
        /// appends the "-ErrorMsg" suffix that IsJobInQueue recognises.
        /// </summary>
        private uint PrintJob(byte[] data, bool errorJob)
        {
            Win32.DOC_INFO_1 docInfo = new Win32.DOC_INFO_1();
            uint jobID = 0;

            docInfo.pOutputFile = null;
            // RAW hands the bytes to the printer unchanged, and a null output file sends them to
            // the printer rather than to a file.
            docInfo.pDatatype = "RAW";
            docInfo.pDocName = this.JobDescription;
            if (errorJob)
            {
                docInfo.pDocName += "-ErrorMsg";
            }

            bool docStarted = false;
            bool pageStarted = false;

            try
            {
                Trace.Trc("StartDocPrinter");
                // StartDocPrinter returns the new job ID, or 0 on failure; level 1 matches the
                // DOC_INFO_1 structure passed.
                if ((jobID = Win32.StartDocPrinter(hPrinter, 1, ref docInfo)) == 0)
                {
                    throw new QueuePortException(Trl.T("Cannot start document on port {0}", portName), Win32.FormatMessage());
                }
                docStarted = true;
                if (!Win32.StartPagePrinter(hPrinter))
                {
                    throw new QueuePortException(Trl.T("Cannot start page on port {0}", portName), Win32.FormatMessage());
                }
                pageStarted = true;
                uint written;
                // The whole array goes in one call; data must not be null, since data.Length is
                // read first.
                if (!Win32.WritePrinter(hPrinter, data, data.Length, out written))
                {
                    throw new QueuePortException(Trl.T("Cannot print data on port {0}", portName), Win32.FormatMessage());
                }
                Trace.Trc("WritePrinter");
            }
            finally
            {
                //Close and release the printer.
                if (jobID != 0)
                {
                    // Only the steps that began are ended, page before document; docStarted
                    // implies a nonzero jobID, so a failed StartPagePrinter or WritePrinter still
                    // ends the document before the exception leaves.
                    if (pageStarted)
                        Win32.EndPagePrinter(hPrinter); 
                    if (docStarted)
                        Win32.EndDocPrinter(hPrinter);
                }
            }
            // This is the ID that WaitForJobPrinted looks for in the queue listing.
            return jobID;
        }

        /// <summary>
        /// Polls until the job leaves the queue or is marked printed. The timeout measures time
        /// without a change in queue position while the job is not printing, not total time, so a
        /// job that keeps moving forward or is printing never times out.
        /// </summary>
        private void WaitForJobPrinted(uint jobID)
        {
            // uint.MaxValue differs from any position the spooler reports, so the first poll that
            // finds the job resets the clock.
            uint prevJobPosition = uint.MaxValue;
            DateTime prevJobPositionTime = DateTime.Now;
            bool jobPrinting;
            // The loop ends when IsJobInQueue returns false, meaning the job is absent or marked
            // printed; a status exception from it leaves this method and Print.
            while (IsJobInQueue(jobID, out uint jobPosition, out jobPrinting))
            {
                // Printing counts as progress on every poll, so the clock runs only while the job
                // waits at an unchanged position.
                if (jobPosition != prevJobPosition || jobPrinting)
                {
                    prevJobPosition = jobPosition;
                    prevJobPositionTime = DateTime.Now;
                }

                // Check if timeout
                if(DateTime.Now - prevJobPositionTime > jobTimeout)
                {
                    // Job not printing since last interval: delete it, and print out a message
                    Win32.SetJob(hPrinter, jobID, 0, IntPtr.Zero, Win32.JOB_CONTROL_DELETE);
                    // Once the marker job is listed, IsJobInQueue sees its "-ErrorMsg" name and
                    // throws, which ends this wait.
                    PrintJob(this.IgnoreJobMessage, true);
                }

                // Wait differently according to whether our job is printing, or queued before others
                if (jobPrinting)
                {
                    // Our job is printing: poll at the base interval.
                    Thread.Sleep(pollingInterval);
                }
                else
                {
                    // Queued jobs wait longer the further back they are, e.g. pollingInterval 250
                    // at position 3 sleeps 250*2 + 100*3 = 800 ms.
                    Thread.Sleep((int)(pollingInterval*2+100*jobPosition));
                }
            }
        }

        // Check general printer status
        private void CheckPrinterStatus(uint status)
        {
            // Only the first matching flag in this order is reported, e.g. a status with both
            // paper out and offline set throws "Printer paper out"; flags not listed here, such as
            // paused or busy, raise nothing.
            string error = "";
            if ((status & Win32.PRINTER_INFO_2.PRINTER_STATUS_ERROR) > 0)
            {
                error = Trl.T("Printer error");
            }
            else if ((status & Win32.PRINTER_INFO_2.PRINTER_STATUS_PAPER_JAM) > 0)
            {
                error = Trl.T("Printer paper jam");
            }
            else if ((status & Win32.PRINTER_INFO_2.PRINTER_STATUS_PAPER_OUT) > 0)
            {
                error = Trl.T("Printer paper out");
            }
            else if ((status & Win32.PRINTER_INFO_2.PRINTER_STATUS_PAPER_PROBLEM) > 0)
            {
                error = Trl.T("Printer paper problem");
            }
            else if ((status & Win32.PRINTER_INFO_2.PRINTER_STATUS_OUTPUT_BIN_FULL) > 0)
            {
                error = Trl.T("Printer output bin full");
            }
            else if ((status & Win32.PRINTER_INFO_2.PRINTER_STATUS_NOT_AVAILABLE) > 0)
            {
                error = Trl.T("Not available");
            }
            else if ((status & Win32.PRINTER_INFO_2.PRINTER_STATUS_NO_TONER) > 0)
            {
                error = Trl.T("No toner");
            }
            else if ((status & Win32.PRINTER_INFO_2.PRINTER_STATUS_OUT_OF_MEMORY) > 0)
            {
                error = Trl.T("Printer out of memory");
            }
            else if ((status & Win32.PRINTER_INFO_2.PRINTER_STATUS_OFFLINE) > 0)
            {
                error = Trl.T("Printer offline");
            }
            else if ((status & Win32.PRINTER_INFO_2.PRINTER_STATUS_DOOR_OPEN) > 0)
            {
                error = Trl.T("Printer door open");
            }
            // An empty message means no listed flag was set, and the method returns normally.
            if (error != "")
            {
                throw new QueuePortException(error);
            }
        }

        // Check specific job status
        private void CheckJobStatus(uint status)
        {
            // Unlike the printer check, every matching flag adds its own line, so a paused job
            // with paper out yields both messages in one exception.
            string error = "";

            if ((status & Win32.JOB_INFO_1.JOB_STATUS_PAUSED) > 0)
            {
                error += Trl.T("Job paused\n");
            }
            if ((status & Win32.JOB_INFO_1.JOB_STATUS_ERROR) > 0)
            {
                error += Trl.T("Job Error\n");
            }
            if ((status & Win32.JOB_INFO_1.JOB_STATUS_OFFLINE) > 0)
            {
                error += Trl.T("Job offline\n");
            }
            if ((status & Win32.JOB_INFO_1.JOB_STATUS_PAPEROUT) > 0)
            {
                error += Trl.T("Job paper out\n");
            }
            if ((status & Win32.JOB_INFO_1.JOB_STATUS_BLOCKED_DEVQ) > 0)
            {
                error += Trl.T("Job blocked\n");
            }
            if (error != "")
            {
                throw new QueuePortException(error);
            }
        }

        // Check if a job is in the printer queue
        private bool IsJobInQueue(uint jobID, out uint jobPosition, out bool jobPrinting)
        {
            // Returns true only while the given job is listed and not marked printed, setting its
            // position and printing flag; along the way it throws on printer faults, on any job's
            // fault or on a marker job, and deletes or restarts jobs in error.
            uint noBytesNeeded;
            bool found = false;
            jobPosition = 0;
            jobPrinting = false;

            // Get printer status and info
            if (printerInfoBuffer == IntPtr.Zero)
            {
                // A fixed 20000-byte buffer is allocated once per open and reused; if the level 2
                // data needs more, GetPrinter fails and the call throws.
                printerInfoBuffer = Marshal.AllocCoTaskMem(20000);
            }

            if (!Win32.GetPrinter(hPrinter, 2, printerInfoBuffer, 20000, out noBytesNeeded))
            {
                Trace.Trc("GetPrinter error, handle={0}", hPrinter);
                throw new QueuePortException(Trl.T("Error getting printer {0} status", portName), Win32.FormatMessage());
            }

            // Level 2 data is read as PRINTER_INFO_2; its Status is checked before any jobs are
            // looked at, so a printer fault throws even when the queue is empty.
            Win32.PRINTER_INFO_2 printerInfo = (Win32.PRINTER_INFO_2)Marshal.PtrToStructure(printerInfoBuffer, typeof(Win32.PRINTER_INFO_2));
            this.CheckPrinterStatus(printerInfo.Status);

            // Get jobs info
            if (printerInfo.cJobs>0)
            {
                Trace.Trc("Jobs present in queue = {0}", printerInfo.cJobs);
                // Slots are 1024 bytes per job and grow only when the queue outgrows them, e.g. 3
                // jobs allocate 7 slots (7168 bytes), reused until more than 7 jobs are listed.
                if (jobsInfoElements < printerInfo.cJobs)
                {
                    // Allocate more space than reported to let Windows take time to clean unused information after job's completion
                    jobsInfoElements = printerInfo.cJobs + 4;
                    if (jobsInfoBuffer != IntPtr.Zero)
                    {
                        // The old buffer is freed before its replacement is allocated, so only one
                        // job buffer is held at a time.
                        Marshal.FreeCoTaskMem(jobsInfoBuffer);
                    }
                    jobsInfoBuffer = Marshal.AllocCoTaskMem((int)jobsInfoElements * 1024);
                }
                uint noJobsReturned;
                // Asks for up to cJobs jobs from the first position at level 1, giving the buffer
                // size in bytes.
                if (!Win32.EnumJobs(hPrinter, 0, printerInfo.cJobs, 1, jobsInfoBuffer, jobsInfoElements * 1024, out noBytesNeeded, out noJobsReturned))
                {
                    throw new QueuePortException(Trl.T("Error getting printer {0} jobs list", portName), Win32.FormatMessage());
                }
                // Parse jobs info
                for (int i = 0; i < noJobsReturned; i++)
                {
                    // Level 1 records form a contiguous array at the start of the buffer, so
                    // record i sits at i times the structure size; ToInt64 keeps the address
                    // arithmetic whole on 64-bit processes.
                    Win32.JOB_INFO_1 jobInfo = (Win32.JOB_INFO_1)Marshal.PtrToStructure(new IntPtr(jobsInfoBuffer.ToInt64() + i * Marshal.SizeOf(typeof(Win32.JOB_INFO_1))), typeof(Win32.JOB_INFO_1));

                    // Check if it is an error message job (then different treatment)
                    if (jobInfo.pDocument.EndsWith("-ErrorMsg"))
                    {
                        // Any queued document whose name ends in "-ErrorMsg", whoever submitted
                        // it, stops the wait; the check runs before our own job is matched.
                        throw new QueuePortException(Trl.T("The printer is blocked.\nCheck the paper, power and cables"));
                    }

                    // A job in error, ours or another, is deleted, or restarted if deletion fails;
                    // either success clears the local error bit so CheckJobStatus passes it, while
                    // a double failure leaves the bit and CheckJobStatus throws "Job Error".
                    if ((jobInfo.Status & Win32.JOB_INFO_1.JOB_STATUS_ERROR)>0)
                    {
                        if (Win32.SetJob(hPrinter, jobInfo.JobId, 0, IntPtr.Zero, Win32.JOB_CONTROL_DELETE))
                        {
                            jobInfo.Status = jobInfo.Status & (~Win32.JOB_INFO_1.JOB_STATUS_ERROR); //remove ERROR
                        }
                        else
                        {
                            if (Win32.SetJob(hPrinter, jobInfo.JobId, 0, IntPtr.Zero, Win32.JOB_CONTROL_RESTART))
                            {
                                jobInfo.Status = jobInfo.Status & (~Win32.JOB_INFO_1.JOB_STATUS_ERROR); //remove ERROR
                            }
                        }
                    }

                    // Every listed job's status is checked, so a paused or blocked job anywhere in
                    // the queue aborts the wait.
                    CheckJobStatus(jobInfo.Status);

                    // Check if it is our job, available for printing (or printed, whatever it means in fact)
                    if (jobInfo.JobId == jobID && (jobInfo.Status & Win32.JOB_INFO_1.JOB_STATUS_PRINTED) == 0)
                    {
                        found = true;
                        jobPosition = jobInfo.Position;
                        jobPrinting = (jobInfo.Status & Win32.JOB_INFO_1.JOB_STATUS_PRINTING) > 0; // Status printing means actually printing (maybe printed on paper, but disk buffer is empty)
                        Trace.Trc("Job position= {0}", jobInfo.Position);
                    }
                }
            }

            // False when the queue is empty, when the job is not listed, or when it is marked
            // printed.
            return found;
        }

        // Imports from Win32 API that operate on printer queues
        private static class Win32
        {
            /// <summary>
            /// Used throughout the class as the marker for no open printer handle.
            /// </summary>
            public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

            /// <summary>
            /// DllImport defaults to Ansi here, so these calls bind to the ANSI entry points and
            /// marshal strings as ANSI, matching the LPStr fields below.
            /// </summary>
            [DllImport("winspool.drv", EntryPoint = "OpenPrinter", SetLastError = true)]
            public static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

            [DllImport("winspool.drv", EntryPoint = "ClosePrinter", SetLastError = true)]
            public static extern bool ClosePrinter(IntPtr hPrinter);

            [DllImport("winspool.drv", EntryPoint = "StartDocPrinter", SetLastError = true)]
            public static extern UInt32 StartDocPrinter(IntPtr hPrinter, UInt32 level, ref DOC_INFO_1 pDocInfo);

            [DllImport("winspool.drv", EntryPoint = "StartPagePrinter", SetLastError = true)]
            public static extern bool StartPagePrinter(IntPtr hPrinter);

            [DllImport("winspool.drv", EntryPoint = "EndPagePrinter", SetLastError = true)]
            public static extern bool EndPagePrinter(IntPtr hPrinter);

            [DllImport("winspool.drv", EntryPoint = "EndDocPrinter", SetLastError = true)]
            public static extern bool EndDocPrinter(IntPtr hPrinter);

            [DllImport("winspool.drv", EntryPoint = "WritePrinter", SetLastError = true)]
            public static extern bool WritePrinter(IntPtr hPrinter, byte[] pBuf, int cBuf, out uint pcWritten);

            [DllImport("winspool.drv", EntryPoint = "GetPrinter", SetLastError = true, CharSet = CharSet.Ansi)]
            public static extern bool GetPrinter(IntPtr hPrinter, uint level, IntPtr pPrinter, uint cbBuf, out uint pcbNeeded);

            [DllImport("winspool.drv", EntryPoint = "EnumJobs", SetLastError = true, CharSet = CharSet.Ansi)]
            public static extern bool EnumJobs(IntPtr hPrinter, uint firstJob, uint noJobs, uint level, IntPtr pJob, uint cbBuf, out uint pcbNeeded, out uint pcReturned);

            /// <summary>
            /// With level 0 and a null job pointer, only the command in the last argument is
            /// applied.
            /// </summary>
            [DllImport("winspool.drv", EntryPoint = "SetJob", SetLastError = true)]
            public static extern bool SetJob(IntPtr hPrinter, uint jobId, uint level, IntPtr pJob, uint command);

            /// <summary>
            /// Command codes passed as SetJob's last argument.
            /// </summary>
            public const uint JOB_CONTROL_RESTART  = 4;
            public const uint JOB_CONTROL_DELETE = 5;

            public static string FormatMessage()
            {
                // Delegates to the shared helper for the text of the last Win32 error, which the
                // SetLastError imports preserve.
                return Win32Api.Win32.FormatMessage();
            }

            // Printer and job structures
            public struct DOC_INFO_1
            {
                /// <summary>
                /// Field order must match the native level 1 document structure that
                /// StartDocPrinter reads.
                /// </summary>
                public string pDocName;
                public string pOutputFile;
                public string pDatatype;
            }

            /// <summary>
            /// Field order and types must match the native level 1 job record exactly, since
            /// records are read with PtrToStructure at a stride of its managed size.
            /// </summary>
            public struct JOB_INFO_1
            {
                /// <summary>
                /// Bit flags that are combined in Status and tested with bitwise and.
                /// </summary>
                public const uint JOB_STATUS_PAUSED = 0x00000001;
                public const uint JOB_STATUS_ERROR = 0x00000002;
                public const uint JOB_STATUS_DELETING = 0x00000004;
                public const uint JOB_STATUS_SPOOLING = 0x00000008;
                public const uint JOB_STATUS_PRINTING = 0x00000010;
                public const uint JOB_STATUS_OFFLINE = 0x00000020;
                public const uint JOB_STATUS_PAPEROUT = 0x00000040;
                public const uint JOB_STATUS_PRINTED = 0x00000080;
                public const uint JOB_STATUS_DELETED = 0x00000100;
                public const uint JOB_STATUS_BLOCKED_DEVQ = 0x00000200;
                public const uint JOB_STATUS_USER_INTERVENTION = 0x00000400;
                public const uint JOB_STATUS_RESTART = 0x00000800;
                public const uint JOB_STATUS_COMPLETE = 0x00001000;

                public uint JobId;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pPrinterName;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pMachineName;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pUserName;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pDocument;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pDatatype;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pStatus;
                public uint Status;
                public uint Priority;
                public uint Position;
                public uint TotalPages;
                public uint PagesPrinted;
                public SYSTEMTIME Submitted;
            }

            public struct PRINTER_INFO_2
            {
                /// <summary>
                /// These constants are int while Status is uint; the and in CheckPrinterStatus
                /// widens both to long, so the greater-than-zero tests hold for every flag here.
                /// </summary>
                public const int PRINTER_STATUS_PAUSED               = 0x00000001;
                public const int PRINTER_STATUS_ERROR                = 0x00000002;
                public const int PRINTER_STATUS_PENDING_DELETION     = 0x00000004;
                public const int PRINTER_STATUS_PAPER_JAM            = 0x00000008;
                public const int PRINTER_STATUS_PAPER_OUT            = 0x00000010;
                public const int PRINTER_STATUS_MANUAL_FEED          = 0x00000020;
                public const int PRINTER_STATUS_PAPER_PROBLEM        = 0x00000040;
                public const int PRINTER_STATUS_OFFLINE              = 0x00000080;
                public const int PRINTER_STATUS_IO_ACTIVE            = 0x00000100;
                public const int PRINTER_STATUS_BUSY                 = 0x00000200;
                public const int PRINTER_STATUS_PRINTING             = 0x00000400;
                public const int PRINTER_STATUS_OUTPUT_BIN_FULL      = 0x00000800;
                public const int PRINTER_STATUS_NOT_AVAILABLE        = 0x00001000;
                public const int PRINTER_STATUS_WAITING              = 0x00002000;
                public const int PRINTER_STATUS_PROCESSING           = 0x00004000;
                public const int PRINTER_STATUS_INITIALIZING         = 0x00008000;
                public const int PRINTER_STATUS_WARMING_UP           = 0x00010000;
                public const int PRINTER_STATUS_TONER_LOW            = 0x00020000;
                public const int PRINTER_STATUS_NO_TONER             = 0x00040000;
                public const int PRINTER_STATUS_PAGE_PUNT            = 0x00080000;
                public const int PRINTER_STATUS_USER_INTERVENTION    = 0x00100000;
                public const int PRINTER_STATUS_OUT_OF_MEMORY        = 0x00200000;
                public const int PRINTER_STATUS_DOOR_OPEN            = 0x00400000;
                public const int PRINTER_STATUS_SERVER_UNKNOWN       = 0x00800000;
                public const int PRINTER_STATUS_POWER_SAVE           = 0x01000000;

                [MarshalAs(UnmanagedType.LPStr)]
                public string pServerName;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pPrinterName;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pShareName;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pPortName;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pDriverName;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pComment;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pLocation;
                public IntPtr pDevMode;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pSepFile;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pPrintProcessor;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pDatatype;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pParameters;
                public IntPtr pSecurityDescriptor;
                public uint Attributes;
                public uint Priority;
                public uint DefaultPriority;
                public uint StartTime;
                public uint UntilTime;
                public uint Status;
                public uint cJobs;
                public uint AveragePPM;
            }

            /// <summary>
            /// Eight ushort fields closing JOB_INFO_1, so they count toward its size and the record
            /// stride.
            /// </summary>
            public struct SYSTEMTIME
            {
                public ushort wYear;
                public ushort wMonth;
                public ushort wDayOfWeek;
                public ushort wDay;
                public ushort wHour;
                public ushort wMinute;
                public ushort wSecond;
                public ushort wMilliseconds;
            }
        } // of class Win32


        /// <summary>
        /// Starts at the sentinel so Close does nothing before a successful open.
        /// </summary>
        private IntPtr hPrinter=Win32.INVALID_HANDLE_VALUE;
        private readonly string portName;
        /// <summary>
        /// Allocated lazily by IsJobInQueue and freed by Close.
        /// </summary>
        private IntPtr printerInfoBuffer = IntPtr.Zero;
        /// <summary>
        /// Number of 1024-byte job slots in jobsInfoBuffer; 0 whenever that buffer is not
        /// allocated.
        /// </summary>
        private uint jobsInfoElements = 0;
        private IntPtr jobsInfoBuffer = IntPtr.Zero;
        /// <summary>
        /// Compared with the time since the job last moved or printed, not with total waiting time.
        /// </summary>
        private readonly TimeSpan jobTimeout;
        /// <summary>
        /// Milliseconds: the sleep while printing, and twice that plus 100 ms per queue position
        /// otherwise.
        /// </summary>
        private readonly int pollingInterval;

        /// <summary>
        /// Marker jobs use this name with "-ErrorMsg" appended.
        /// </summary>
        public string JobDescription; // String used to identify our print job in the printer queue
        public byte[] IgnoreJobMessage; // Data sent to printer in case of errors, that should be ignored

    }
} // namespace
