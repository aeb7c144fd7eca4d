using System;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// A snapshot of the given selects only, each copied into a table of its own (an extra
    /// database of the till).
    /// </summary>
    [Serializable]
    public class CustomSnapshotRequest : SnapshotRequest
    {
        public string[] Selects { get; set; }

        public CustomSnapshotRequest()
        {
            Selects = new string[0];
        }
    }
}
