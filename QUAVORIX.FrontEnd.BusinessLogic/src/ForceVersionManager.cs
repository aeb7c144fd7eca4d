/*
 * Builds the list of application versions a user can switch to and lets the user pick one.
 * ReadAvailableVersions scans each folder under the updater's Executables directory and reads the
 * product version of the entry executable in it. It drops folders without one and the running
 * version, then keeps the two newest. If backup files exist under the working directory, that
 * directory is added as a previous version. ChooseVersion shows the list in a choice dialog and
 * returns the picked entry.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic {
	public class ForceVersionManager {
		protected BLogic BL;
		protected Updater AppUpdater;

		public ForceVersionManager( BLogic bl) {
			this.BL = bl;
			// A null updater makes ReadAvailableVersions return an empty list.
			this.AppUpdater = bl.CoordinEvent(BLogic.BLogicEvents.GetAutoUpdateComponent) as Updater;
		}

		public List<UpdaterVersionInfo> ReadAvailableVersions() {
			if( AppUpdater == null)
				return new List<UpdaterVersionInfo>();

			List<UpdaterVersionInfo> c = new List<UpdaterVersionInfo>();
		
			QUAVORIXVersion currentVersion = new QUAVORIXVersion(BL.GetProductVersion());

			string appName = Assembly.GetEntryAssembly().GetName().Name;
			string assemblyName = appName + ".exe";

			string exeDir = Path.Combine(this.AppUpdater.RootDirectoryName, "Executables");
			if( Directory.Exists(exeDir)) {
				c.AddRange(Directory.EnumerateDirectories(exeDir)
					.Select(x => new UpdaterVersionInfo(assemblyName, false, x))
					.OrderByDescending(x => x.Version));

				c.RemoveAll(x => x.Version == null);

				// The flag is set before the running version is removed, so if the running version
				// is the newest, no remaining entry is marked.
				QUAVORIXVersion mostRecentVersion = c.Max(x => x.Version);

				UpdaterVersionInfo matchVersion = c.FirstOrDefault(x => x.Version == mostRecentVersion);
				if (matchVersion != null)
					matchVersion.IsMostRecent = true;

				c.RemoveAll(x => x.Version == currentVersion);

				c = c.Take(2).ToList(); // Eliminate all but the 2 most recent versions
			}

			string programFilesPath = Directory.GetCurrentDirectory();

			if( Directory.EnumerateFiles(programFilesPath, "*.tpv4_bku", SearchOption.AllDirectories).Any()) {
				// Use current dir as an info source for most recent version if there are older version files
				c.Add(new UpdaterVersionInfo(assemblyName, true, programFilesPath));
			}

			// Sorts newest first and, for equal versions, puts the non-backup entry before the
			// backup one, since false sorts before true.
			return 
				c.OrderByDescending(x => x.Version)
				.ThenBy(x => x.IsBackup)
				.ToList();
		}

		public UpdaterVersionInfo ChooseVersion(List<UpdaterVersionInfo> versions) {
			UpdaterVersionInfo match = null;
				
			ChoiceListParameters p = new ChoiceListParameters( Trl.T("Select version"), true) {
				HeightPercent = 200,
				CloseOnClick = false
			};
			foreach( UpdaterVersionInfo v in versions) {
				p.AddItem(Trl.T("Version {0}{1}", Path.GetFileName(v.FullPath), v.IsBackup ? Trl.T(" - Previous") : ""), v);
			}

			object result = BL.ChoiceList(p);

			// A cancelled dialog or an item of another type yields null.
			if (result != null)
				match = result as UpdaterVersionInfo;

			return match;
		}


		public class UpdaterVersionInfo {
			public bool IsBackup;
			public bool IsMostRecent;
			public QUAVORIXVersion Version;
			public string FullPath;

			public UpdaterVersionInfo( string assemblyName, bool isBackup, string fullPath) {
				this.IsBackup = isBackup;
				this.FullPath = fullPath;

				// Possible Access denied or Path not found here. Operation must be checked before
				string m = Path.Combine(FullPath, assemblyName);

				// Version stays null when the folder has no such executable.
				if( File.Exists(m)) {
					FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(m);
					this.Version = new QUAVORIXVersion(fileInfo.ProductVersion);
				}
			}
		}
	}
}
