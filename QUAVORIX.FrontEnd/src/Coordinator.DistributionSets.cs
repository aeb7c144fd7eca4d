/*
 * Handles the front end's coordinator events: logo screen actions, button state recomputed on each
 * paint, and info-panel distribution sets. It also reads client parameters from the INI file or
 * the central database and loads plug-ins. Info panels register the sets they need in the shared
 * DistributionsNeeded list under its monitor. DownloadDistributionSets later copies that list,
 * downloads each set once and gives each panel not yet activated its file list. It then queues a
 * thread-pool cleanup that deletes repository directories whose path matches no registered set.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using System.Threading;
using System.Windows.Forms;

using QUAVORIX.FrontEnd;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.DeviceManager;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.TerminalServer;
using QUAVORIX.FrontEnd.Terminal;

using QUAVORIX.Debug;
using QUAVORIX.Translation;
using QUAVORIX.Messaging;

using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using QUAVORIX.GraphicsHelper;

namespace QUAVORIX.FrontEnd
{
	public partial class Coordinator : IMessageFilter
	{
		#region LOGO
		/// <summary>Logo event</summary>
		/// <param name="e">event to be lunched</param>
		private void LogoEvent(LogoUserEvents e, KeyData key)
		{
			// Each case that opens a dialog hides fastLoginForm first and shows it again
			// afterwards, but only when the form exists and the till's login mode is not None.
			switch (e)
			{
				case LogoUserEvents.Login:
					// On a monitor till, Login shows a warning and does not start an operator
					// login.
					if (BL.DB.Till.TillType == DbTill.Types.Monitor)
					{
						BL.MsgWarning(Trl.T("The till is a monitor, please check if the plugin is loaded"), int.MaxValue);
						break;
					}

					//this code whas added because fastLoginForm hides any dialog on top of it
					if (fastLoginForm != null && BL.DB.Till.LoginMode != DbTill.LoginModes.None)
						fastLoginForm.Hide();

					BL.OperatorLogin();

					// The form is shown again only if the login left no current operator, so a
					// successful login keeps it hidden.
					if (fastLoginForm != null && BL.DB.Till.LoginMode != DbTill.LoginModes.None && BL.CurrentOperator == null)
						fastLoginForm.Show();
					break;

				case LogoUserEvents.Function:
					// A Function event with no key data does nothing.
					if (key != null)
						BL.ProcessKey(key);
					break;

                //The SHIFT_BEG button after adding the LogoUserEvents Shift logo was not executing the login process
                //LogoEvents with Login instance only seem to work.
                case LogoUserEvents.PresenceControl:
                    //this code whas added because fastLoginForm hides any dialog on top of it
                    if (fastLoginForm != null && BL.DB.Till.LoginMode != DbTill.LoginModes.None)
                        fastLoginForm.Hide();

                    // The same hide and show logic as Login wraps this call, which uses the
                    // presenceControlTemplateID field.
                    BL.ProcessPresenceControl(presenceControlTemplateID);

                    if (fastLoginForm != null && BL.DB.Till.LoginMode != DbTill.LoginModes.None && BL.CurrentOperator == null)
                        fastLoginForm.Show();
                    break;
				case LogoUserEvents.DrawerCountPrimary:
					{
						//this code whas added because fastLoginForm hides any dialog on top of it
						if (fastLoginForm != null && BL.DB.Till.LoginMode != DbTill.LoginModes.None)
							fastLoginForm.Hide();
						// The finally block shows the form again even if the count throws, and
						// unlike Login it does so whether or not an operator is logged in.
						try
						{
							// The primary event passes 1 and the secondary event passes 2;
							// otherwise the two cases are the same.
							BL.ProcessDrawerCountForAnotherShift(1);
						}
						finally
						{
							if (fastLoginForm != null && BL.DB.Till.LoginMode != DbTill.LoginModes.None)
								fastLoginForm.Show();
						}
						break;
					}
				case LogoUserEvents.DrawerCountSecondary:
					{
						//this code whas added because fastLoginForm hides any dialog on top of it
						if (fastLoginForm != null && BL.DB.Till.LoginMode != DbTill.LoginModes.None)
							fastLoginForm.Hide();
						try
						{
							BL.ProcessDrawerCountForAnotherShift(2);
						}
						finally
						{
							if (fastLoginForm != null && BL.DB.Till.LoginMode != DbTill.LoginModes.None)
								fastLoginForm.Show();
						}
						break;

					}

					#region ProcessButton 5
					// Passes a KeyData with code 79 to the same BL.ProcessKey path that Function
					// events use; this is the only case that checks BL for null.
					case LogoUserEvents.TablesOverview:
					if (BL != null)
						BL.ProcessKey(new KeyData(79));
					break;
				#endregion
			}
		}
		#endregion

		/// <summary>
		/// Runs after each key is painted: BL.PM.AfterKeyPaint is called first, then the button's
		/// enabled and invalid state is recomputed and applied only when it changed.
		/// </summary>
		private void AfterKeyPaintEvent(object sender, PaintEventArgs e)
		{
			BL.PM.AfterKeyPaint(sender, e);
			if (sender is PosButton2)
			{
				PosButton2 btn = (PosButton2)sender;
				// Under Mono a modal window disables its owner form and so every key on it: a key set
				// enabled then stays disabled and is repainted for ever. The keys wait till it closes.
				if (btn.Parent != null && !btn.Parent.Enabled)
					return;
				// The old values are kept so the result can be compared with them; cEnabled and
				// cInvalid start from the same values and are narrowed step by step.
				bool OldEnabled = btn.Enabled;
				bool OldInvalid = btn.DrawInvalid;
				bool cEnabled	= btn.Enabled;
				bool cInvalid	= btn.DrawInvalid;
				// The order matters: CheckDisabledKeys sets the base state,
				// BL.PM.ChangeButtonStatus may override it, and BL.KFM can then only clear Enabled
				// or Visible because both use an AND.
				CheckDisabledKeys(btn.FunctionCode, btn.FunctionParameter, ref cInvalid, ref cEnabled);
				BL.PM.ChangeButtonStatus(btn, ref cEnabled, ref cInvalid);
				if (BL.KFM != null)
				{
					KeyData key = new KeyData(btn.FunctionCode, btn.FunctionParameter);
					key.AccessLevel = btn.AccessLevel;
					cEnabled &= ! BL.KFM.IsKeyDisabled(key);
					btn.Visible &= ! BL.KFM.IsKeyHidden(key);
				}
				bool invalidate = false;
				if (OldEnabled != cEnabled)
				{
					Trace.Trc("Changing enable status of button '{0}' from {1} to {2}", btn.Text, OldEnabled, cEnabled);
					btn.Enabled = cEnabled;
					invalidate = true;
				}
				// A change of invalid drawing is applied only if the button ends up enabled or its
				// enabled state just changed; a button that stays disabled keeps its old
				// DrawInvalid.
				if (cEnabled || OldEnabled != cEnabled)
				{
					if (OldInvalid != cInvalid) 
					{
						Trace.Trc("Changing invalidity status of button '{0}' from {1} to {2}", btn.Text, OldInvalid, cInvalid);
						btn.DrawInvalid = cInvalid;
						invalidate = true;
					}
				}
				// Invalidate is called only on a change because this handler runs on paint;
				// invalidating every time would paint again and again.
				if (invalidate) btn.Invalidate();
			}
			else if (sender is RemoteButton)
			{
				RemoteButton btn = (RemoteButton)sender;
				bool OldEnabled = btn.Enabled;
				bool cEnabled = btn.Enabled;
				// Remote buttons have no invalid drawing: cInvalid starts false, and whatever
				// CheckDisabledKeys or the plug-ins put into it is discarded.
				bool cInvalid = false;
				CheckDisabledKeys(btn.FunctionCode, btn.FunctionParameter, ref cInvalid, ref cEnabled);
				BL.PM.ChangeButtonStatus(btn, ref cEnabled, ref cInvalid);
				if (BL.KFM != null)
				{
					KeyData key = new KeyData(btn.FunctionCode, btn.FunctionParameter);
					key.AccessLevel = btn.AccessLevel;
					cEnabled &= ! BL.KFM.IsKeyDisabled(key);
					btn.Visible &= ! BL.KFM.IsKeyHidden(key);
				}
				bool invalidate = false;
				if (OldEnabled != cEnabled)
				{
					Trace.Trc("Changing enable status of button '{0}' from {1} to {2}", btn.Text, OldEnabled, cEnabled);
					btn.Enabled = cEnabled;
					invalidate = true;
				}
				// Refresh repaints at once, where the PosButton2 branch only calls Invalidate.
				if (invalidate) btn.Refresh();
			}
		}

		private void AfterControlCreated(int? layerNum,int? popupLayerID,object control)
		{
			BL.PM.AfterControlCreated(layerNum,popupLayerID,control);
		}

		/// <summary>
		/// Function to check if the element was disabled 
		/// </summary>
		private void CheckDisabledKeys(int functionCode, int functionParameter,ref bool drawInvalid, ref bool isEnabled)
		{
			// Only article and customer keys are affected; for other function codes the ref values
			// are left as they came in.
			switch (functionCode)
			{
				case KeyData.KeyArticle:
				case KeyData.KeyCustomer:
					// A listed parameter is drawn invalid but stays usable while BL.KSM.IsEnabled
					// is true, and is disabled otherwise. An unlisted one is forced to enabled and
					// not invalid, which overrides the incoming values.
					if (BL.KSM.GetDisabledElementsByType(functionCode).Contains(functionParameter))
					{
						if (BL.KSM.IsEnabled) { drawInvalid = true; isEnabled = true; }
						else { drawInvalid = false; isEnabled = false; }
					}
					else { drawInvalid = false; isEnabled = true; }
					break;
			}
		}


		private void InfoPanelInitializedEvent(object sender, EventArgs e)
		{
			BL.PM.InfoPanelInitialized(sender, e);
		}

		void ChangeAbcOnArea(int abcID, int abcAreaID)
		{
			DbAbc abc = BL.DB.GetAbcByID(abcID);
			// The same ABC is put into abcAreaID on every touch-form layer and on the popup form.
			for (int i = 0; i < touchForm.NumLayers; i++) 
				touchForm.ChangeAbcArea(i, abc, abcAreaID);
			popupForm.ChangeAbcArea(abc, abcAreaID);
		}

        private void InfoPanelDistributionSetNeeded(PosInfoPanel panel, int distributionSetID)
        {
            // Waits up to 120000 ms (two minutes) for the same monitor that the lock statements
            // elsewhere take. On a timeout the panel is not registered and the request is dropped,
            // with only a log line.
            if (!Monitor.TryEnter(DistributionsNeeded, 120000))
            {
                Trace.Log("*** Unable to get lock on DistributionsNeeded for set {0}", distributionSetID);
                return;
            }
            try
            {
                DistributionDownload set = null;
                // Only one DownloadDistributionSets entry exists per set ID, so panels asking for
                // the same set share it and its download.
                foreach (DistributionDownload item in DistributionsNeeded)
                {
                    if (item.SetID == distributionSetID)
                    {
                        set = item;
                        break;
                    }
                }
                if (set == null)
                {
                    set = new DistributionDownload();
                    set.SetID = distributionSetID;
                    DistributionsNeeded.Add(set);
                }
                // A panel registered after its set was downloaded is still served on a later run,
                // because the display loop checks each panel's Activated flag and not the set's.
                set.AssociatedPanels.AddPanel(panel);
                Trace.TrcFull("## Distribution set. DistributionSetNeeded, set ID {0} panels count {1}", distributionSetID, set.AssociatedPanels.Count);
                Trace.TrcFull("## Distribution set, DistributionsNeeded current number of items {0}", DistributionsNeeded.Count);
            }
            finally
            {
                Monitor.Exit(DistributionsNeeded);
            }
        }

        /// <summary>
        /// Runs from a WaitCallback. The downloadingDistributionSets flag makes a call return at
        /// once while a run is in progress, and it also makes the cleanup skip.
        /// </summary>
        private void DownloadDistributionSets(object state)
        {
            if (downloadingDistributionSets)
            {
                Trace.Trc("### Distribution set. DownloadDistributionSets aborted as already in progress");
                return;
            }
            if (DistributionsNeeded == null || DistributionsNeeded.Count == 0)
            {
                return;
            }
            downloadingDistributionSets = true;
            try
            {
                Trace.TrcFull("## Distribution Sets, starting download");
                List<DistributionDownload> needed;
                // The copy lets the slow downloads run without holding the lock, so panels can
                // keep registering; sets added during a run wait for the next call.
                lock (DistributionsNeeded)
                    needed = new List<DistributionDownload>(DistributionsNeeded);
                foreach (DistributionDownload item in needed)
                {
                    // Downloaded is set only on success, so a set that failed is tried again on
                    // the next run.
                    if (!item.Downloaded)
                    {
                        item.Downloaded = BL.DB.DownloadDistributionSet(item.SetID, out item.FadingDisabled);
                        Trace.Trc("### Distribution set. DownloadDistributionSets SetID {0} Downloaded: {1}", item.SetID, item.Downloaded);
                    }
                }
                bool videoDisabled = false;
                string videoDisabledReason = "";
                foreach (DistributionDownload item in needed)
                {
                    if (!item.Downloaded)
                    {
                        continue;
                    }
                    DbDistributionItem[] distItems = BL.DB.GetDistributionItemsBySetID(item.SetID);
                    if (distItems == null || distItems.Length == 0)
                    {
                        continue;
                    }
                    string distDir = BL.DB.GetDistributionSubdirectory(item.SetID);
                    for (int i = 0; i < item.AssociatedPanels.Count; i++)
                    {
                        if (i >= item.AssociatedPanels.Count)
                        {
                            break;
                        }
                        DistributionDownloadPanel panel = item.AssociatedPanels[i];
                        if (panel == null)
                        {
                            continue;
                        }
                        // Each panel gets its file list only once, even though the whole list is
                        // scanned on every run.
                        if (panel.Activated)
                        {
                            continue;
                        }
                        PosInfoPanel.FileDistributionList distributionFiles = new PosInfoPanel.FileDistributionList();
                        foreach (DbDistributionItem distItem in distItems)
                        {
                            // The path is plain string concatenation, so it is correct only if the
                            // subdirectory string already ends with a separator, as the cleanup
                            // comparison also expects.
                            distributionFiles.Add(new DistributionFileItem(distDir + distItem.AssignedFilename, distItem.ShowInterval));
                        }
                        panel.PanelLink.SetDistributionItems(distributionFiles, item.FadingDisabled);
                        panel.Activated = true;
                        // If several panels report disabled video, only the last panel's reason is
                        // logged.
                        if (panel.PanelLink.VideoDisabled)
                        {
                            videoDisabled = true;
                            videoDisabledReason = panel.PanelLink.VideoDisabledReason;
                        }
                    }
                }
                if (videoDisabled)
                {
                    Trace.Trc("File distribution: video player disabled as cannot be run on this machine");
                    if (!string.IsNullOrEmpty(videoDisabledReason))
                    {
                        Trace.Trc("  Reason: {0}", videoDisabledReason);
                    }
                }
            }
            finally
            {
                Trace.TrcFull("## Distribution Sets, download complete");
                downloadingDistributionSets = false;
                // The cleanup is queued after every run, including one that threw, but only while
                // online and not refreshing the local DB.
                if (BL.DBM.Online && !BL.DBM.RefreshingLocalDB)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(CleanupUnusedDistributionSetDirectories), null);
                }
            }
        }

        /// <summary>
        /// Deletes every subdirectory of the file repository that no registered set maps to; it
        /// skips all work while a download runs or when no set is registered.
        /// </summary>
        private void CleanupUnusedDistributionSetDirectories(object state)
        {
            if (downloadingDistributionSets)
            {
                Trace.TrcFull("### Distribution set. CleanupDistributionSets aborted as download in progress");
                return;
            }
            if (DistributionsNeeded == null || DistributionsNeeded.Count == 0)
            {
                return;
            }
            // The repository path is the files path combined with the repository directory name;
            // nothing is done if it does not exist.
            string repos = Path.Combine(BL.DBM.FilesPath, BL.DB.FileRepositoryDir);
            if (!Directory.Exists(repos))
            {
                return;
            }
            List<string> dirsToDelete = new List<string>();
            List<DistributionDownload> needed;
            lock (DistributionsNeeded)
                needed = new List<DistributionDownload>(DistributionsNeeded);
            foreach (string dir in Directory.GetDirectories(repos))
            {
                bool wanted = false;
                foreach (DistributionDownload item in needed)
                {
                    // The comparison ignores case and adds a trailing separator to the directory.
                    // For example, ".../Repo/Set7" is kept only if the set's subdirectory is
                    // ".../repo/set7/" in any case.
                    if (BL.DB.GetDistributionSubdirectory(item.SetID).ToLower() == dir.ToLower() + Path.DirectorySeparatorChar)
                    {
                        wanted = true;
                        break;
                    }
                }
                if (! wanted)
                {
                    dirsToDelete.Add(dir);
                }
            }
            foreach (string dir in dirsToDelete)
            {
                try
                {
                    // Deletion is recursive; a directory that cannot be removed is logged and
                    // skipped, and the others are still tried.
                    Directory.Delete(dir, true);
                    Trace.TrcFull("### Distribution set, deleted unused directory: {0}", dir);
                }
                catch
                {
                    Trace.Trc("### Distribution set, unable to delete unused directory: {0}", dir);
                }
            }
        }

		#region DM QUERIES

		/// <summary>
		/// Runs the SQL text on the local database and returns the resulting table.
		/// </summary>
		DataTable DMQueriesLocalDB(string sql)
		{
			return BL.DB.ExecuteDataTable(sql);
		}

		#endregion

		#region Client parameters
		void SetScreenSize()
		{
			// The density is the mean of the X and Y DPI, so 96 and 120 give 108.
			UserInterfaceHelper.DensityDpi = (DPIManager.CurrentDPIX + DPIManager.CurrentDPIY) / 2.0f;
            UserInterfaceHelper.ApplicationArea = DPIManager.ScreenBounds;

			//lettura e interpretazione della voce SCREENSIZE del file di configurazione
			IniValue scrIV = IniValue.GetParameter(iniFileName, "SCREENSIZE");
			// Meccanismo transitorio per il supporto di SCREENLAYOUT
			if (scrIV == null) 
				scrIV = IniValue.GetParameter(iniFileName, "SCREENLAYOUT");
			// The application area starts as the screen bounds and is changed only by values in
			// the INI entry; SCREENSIZE is used first and SCREENLAYOUT only if SCREENSIZE is
			// absent.
			if (scrIV != null)
			{
				try
				{
					// Top and Left default to 0, so a present entry without them moves the area to
					// the screen origin.
					UserInterfaceHelper.ApplicationArea.Y = Convert.ToInt32(scrIV.ValueOf("Top" , "0"));
					UserInterfaceHelper.ApplicationArea.X = Convert.ToInt32(scrIV.ValueOf("Left", "0"));
					// Comparison is done in upper case, so "yes" or "Yes" also turns the option
					// on; any other value turns it off.
					UserInterfaceHelper.ShowFormBorders
						= scrIV.ValueOf("ShowFormBorders","").ToUpper() == "YES" 
						? true : false;
					UserInterfaceHelper.Minimized
						= scrIV.ValueOf("Minimized","").ToUpper() == "YES"
						? true : false;
					int w = Convert.ToInt32(scrIV.ValueOf("Width" , "0")),
						h = Convert.ToInt32(scrIV.ValueOf("Height", "0"));
					// Width and height replace the screen size only when both are positive; a zero
					// or negative value keeps the whole screen size.
					if (w > 0 && h > 0)
					{
						UserInterfaceHelper.ApplicationArea.Width = w;
						UserInterfaceHelper.ApplicationArea.Height = h;
					}
					// If the entry still counts any values after these reads, the code raises the
					// same invalid-line message as a failed number conversion.
					if (scrIV.Count > 0)
						throw new Exception("");
				}
				catch 
				{
					// The message gives the INI line number and text, and the values already
					// assigned before the failure stay in effect.
					MessageBoxHandler(new MessageBoxParameters(Trl.TS("Invalid command at line {0} of file\n{1}:\n\n{2}", scrIV.NumLine, iniFileName, scrIV.Line), MessageBoxParameters.Icons.Error));
				}
			}
		}

		string GetLanguage()
		{
			// The language is read from the INI only the first time. It is set to an empty string
			// first, so a missing LANGUAGE entry or one with no parameter is not read again.
			if (BL.DB.DefaultLanguage == null)
			{
				BL.DB.DefaultLanguage = "";

				IniValue iv = IniValue.GetParameter(iniFileName, "LANGUAGE");
				if (iv != null)
				{
					try
					{
						BL.DB.DefaultLanguage = iv.Parameters[0];
					}
					catch {}
				}
			}
			return BL.DB.DefaultLanguage;
		}
		
		#endregion

		public void ChangeOperator()
		{
			// The four button containers are cleaned in this order, and any of them that is null
			// is skipped.
			List<IPosButtonGrid2Container> lst = new List<IPosButtonGrid2Container>();
			lst.Add(terminalTouchForm);
			lst.Add(terminalPopupForm);
			lst.Add(popupForm);
			lst.Add(touchForm);
			foreach (IPosButtonGrid2Container item in lst)
			{
				if (item != null) item.Clean();
			}
		}

		void ChangeOperatorLanguage(int languageID, bool force)
		{
			// Translates the keys on the popup-layer and sales forms, retranslates the table
			// selection form, and sets the promotion language to the given language ID.
			iPopupLayerForm.TranslateKeys(languageID, force);
			salesForm.TranslateKeys(languageID, force);
			TableSelectionLogic.RetranslateForm();
			BL.DB.SetPromotionsLanguage(languageID);
		}

		void InitializePlugins()
		{
			StringCollection pluginPath = new StringCollection();
			StringCollection pluginAssembly = new StringCollection();
			//Se esiste il file .ini cerco se ci sono delle configurazioni per i plugin
			if(File.Exists(iniFileName)) 
			{
				IniReader ini = new IniReader(iniFileName);
				IniValue iv;
				// Every PLUGINS entry in the file counts, and their semicolon-separated Path and
				// Assembly values are trimmed and added together.
				while((iv = ini.ReadParam()) != null) 
				{
					if(iv.Name == "PLUGINS") 
					{
						string iniPluginPath = iv.ValueOf("Path");
						if(iniPluginPath != null)
						{
							foreach(string path in iniPluginPath.Split(';'))
								pluginPath.Add(path.Trim());
						}
						string iniPluginAssembly = iv.ValueOf("Assembly");
						if (iniPluginAssembly != null)
						{
							foreach(string assembly in iniPluginAssembly.Split(';'))
								pluginAssembly.Add(assembly.Trim());
						}
					}
				}
			}
			// The Plugins folder under the startup directory is used only when the INI gives no
			// path at all.
			if(pluginPath.Count == 0) pluginPath.Add(ApplicationEx.StartupDirectory + "/Plugins/");
			// Every public IPlugin class of the *Plugin*.dll files in the paths and of the named
			// assemblies is created once.
			List<IPlugin> plugins = new List<IPlugin>();
			List<System.Reflection.Assembly> assemblies = new List<System.Reflection.Assembly>();
			foreach (string path in pluginPath)
			{
				string fullPath = Path.GetFullPath(path);
				// Files matching *Plugin*.dll are loaded in name order; a missing directory is
				// logged and the other paths are still searched.
				if (Directory.Exists(fullPath))
					foreach (string file in Directory.GetFiles(fullPath, "*Plugin*.dll").OrderBy(f => f))
						assemblies.Add(System.Reflection.Assembly.LoadFrom(file));
				else
					Trace.Log("Warning: The plugin directory " + fullPath + " does not exist.");
			}
			foreach (string assembly in pluginAssembly)
				assemblies.Add(System.Reflection.Assembly.Load(assembly));
			// Distinct keeps an assembly that is reached both by path and by name from creating
			// its plug-ins twice.
			foreach (System.Reflection.Assembly assembly in assemblies.Distinct())
				foreach (Type type in assembly.GetTypes())
				{
					// Only TypeLoadException is caught, so any other failure while creating a
					// plug-in stops the initialization.
					try
					{
						if (type.IsQuavorixPlugin())
							plugins.Add((IPlugin)Activator.CreateInstance(type));
					}
					catch (TypeLoadException ex)
					{
						// A plug-in built on WPF cannot load where there is none (Mono): the till starts without it.
						Trace.LogException(ex, type.FullName + " not available", false);
					}
				}
			// BL.PM.AfterPluginsInitialized is called only after BL.InitializePlugins has received
			// the whole plug-in list.
			BL.InitializePlugins(configurationLogger, PluginManager.PluginData.From(plugins).ToList());
			BL.PM.AfterPluginsInitialized();
		}

		#region Parsing dell'ini
		/// <summary>
		/// The reader opened here is disposed after parsing, like the StringReader in
		/// ParseIniString.
		/// </summary>
		void ParseIniFile()
		{
			// The file is opened as text, and the same ParseIni reads it as reads the database
			// string.
			using (System.IO.TextReader re = System.IO.File.OpenText(iniFileName))
				ParseIni(re, iniFileName);
		}

		/// <summary>Gets ini parameters from text string and parses them.</summary>
		/// <param name="parameters">ini parameters in string form, if it is null 
		/// the function will exit immediately.</param>
		void ParseIniString(string parameters)
		{
			// The label passed to ParseIni is a translated text, not a file name.
			if (parameters != null)
			{
				Trace.Trc("INI Parameters read from DB:\n{0}", parameters);
				using (StringReader sr = new StringReader(parameters))
					ParseIni(sr, Trl.TS("Defined in database configuration"));
			}
		}

		/// <summary>Searches ini paramters in on line table row, if it fouds them 
		/// it parses them.</summary>
		/// <returns>True if ini parameters are found and parsed.</returns>
		bool ParseIniStringOnLine()
		{
			bool found = false;
			// The parameters are read only when online, from the central database's tills row that
			// matches this till code and shop code.
			if (BL.DBM.Online)
			{
				string getIni = string.Format(@"SELECT tl.text_parameters FROM tills tl " +
						" INNER JOIN shops s ON (s.id = tl.shop_id) " +
						"WHERE tl.code = {0} AND s.code = {1}",
						BL.DB.TillCode, BL.DBM.ShopCode);
				// A null or empty result counts as not found, so the method returns false both
				// when offline and when the till has no stored parameters.
				string iniFileFromDB = SafeConvert.ToString(BL.DB.CentralDbExecuteScalar(getIni));
				if (!string.IsNullOrEmpty(iniFileFromDB))
				{
					ParseIniString(iniFileFromDB);
					found = true;
				}
			}
			return found;
		}
		#endregion
	}
}
