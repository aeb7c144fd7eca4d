/*
 * Holds the options for a snapshot download: a mode that starts as NotSpecified and an optional
 * bitmaps checksum that stays null until set.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic {
	public class DownloadSnapshotData {
		public SnapshotDownloadMode DownloadMode { get; set; }
		public long? BitmapsChecksum { get; set; }

		public DownloadSnapshotData() {
			DownloadMode = SnapshotDownloadMode.NotSpecified;
		}
	}
}
