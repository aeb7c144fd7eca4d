using System;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// Asks for the records changed after the modification sequence the till already holds.
    /// </summary>
    [Serializable]
    public class DeltaSnapshotRequest : SnapshotRequest
    {
        public long LastModificationSequence { get; set; }

        public DeltaSnapshotRequest()
        {
        }

        public DeltaSnapshotRequest(SnapshotRequest request, long lastModificationSequence)
            : base(request)
        {
            LastModificationSequence = lastModificationSequence;
        }
    }
}
