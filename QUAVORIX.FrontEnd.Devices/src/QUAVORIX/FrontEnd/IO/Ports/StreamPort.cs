using System;
using System.IO;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.IO.Ports
{
    /// <summary>
    /// A port that is a device file written and read as a stream: the base of the parallel and
    /// USB printer ports. A device path is used as given ("/dev/usb/lp0", "\\.\LPT1");
    /// a plain name gets the system's device prefix.
    /// </summary>
    public abstract class StreamPort : PortBase
    {
        private FileStream stream;
        private readonly string devicePath;

        protected StreamPort(string portName, string deviceName, string unixDevicePrefix)
            : base(portName, deviceName)
        {
            bool unix = Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX;
            devicePath = portName.StartsWith("/") || portName.StartsWith(@"\\") ? portName
                : unix ? unixDevicePrefix + portName : @"\\.\" + portName;
        }

        public override bool Opened
        {
            get { return stream != null; }
        }

        public bool IsOpen
        {
            get { return stream != null; }
        }

        public override bool Open()
        {
            if (stream != null)
            {
                return true;
            }
            try
            {
                stream = new FileStream(devicePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1, true);
                return true;
            }
            catch (Exception ex)
            {
                Trace.Trc("Port {0} of {1} not opened: {2}", devicePath, DeviceName, ex.Message);
                return false;
            }
        }

        public override void Close()
        {
            if (stream != null)
            {
                try
                {
                    stream.Dispose();
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                }
                stream = null;
            }
        }

        public override bool IsReady(int timeout)
        {
            return Open();
        }

        public override bool Send(byte[] data, int length)
        {
            if (data == null)
            {
                return true;
            }
            if (!Open())
            {
                return false;
            }
            try
            {
                stream.Write(data, 0, length);
                stream.Flush();
                return true;
            }
            catch (Exception ex)
            {
                Trace.Trc("Send on {0} ({1}) failed: {2}", devicePath, DeviceName, ex.Message);
                Close();
                return false;
            }
        }

        /// <summary>Drops nothing: a device file keeps no buffer of its own to clear.</summary>
        public void ClearBuffers()
        {
            stream?.Flush();
        }

        /// <summary>Reads exactly <paramref name="length"/> bytes within <paramref name="timeout"/> ms.</summary>
        public bool Read(byte[] buffer, int length, int timeout)
        {
            if (!Open())
            {
                return false;
            }
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            int read = 0;
            try
            {
                while (read < length)
                {
                    IAsyncResult pending = stream.BeginRead(buffer, read, length - read, null, null);
                    int wait = Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds);
                    if (!pending.AsyncWaitHandle.WaitOne(wait))
                    {
                        // The pending read cannot be cancelled: the stream is dropped with it.
                        Close();
                        return false;
                    }
                    int count = stream.EndRead(pending);
                    if (count <= 0)
                    {
                        return false;
                    }
                    read += count;
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.Trc("Read on {0} ({1}) failed: {2}", devicePath, DeviceName, ex.Message);
                Close();
                return false;
            }
        }
    }
}
