namespace QUAVORIX.FrontEnd.IO.Ports
{
    /// <summary>
    /// Parallel printer port (LPT1... on Windows, /dev/lp0... on Linux). It has no status lines
    /// to read: ready means open.
    /// </summary>
    public class ParallelPort : StreamPort
    {
        public ParallelPort(string portName, string deviceName)
            : base(portName, deviceName, "/dev/")
        {
            Open();
        }
    }
}
