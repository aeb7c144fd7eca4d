/*
 * Polls an update server on a timer and keeps downloaded files in a hidden UpdateCache folder two
 * directory levels above the program folder. It then stages each verified file beside the
 * installed one, under the same path plus the .tpv4_upd suffix. Each tick runs RunTimer under
 * pollLock, which checks for the stop file, asks for an available version, fetches the package
 * configuration and the file list, and hands that list to the downloader. When the downloader
 * signals completion, StartLocalUpdating fetches the list again, checks every cached file and
 * stages the files. SetNextVersion and its helpers rewrite versioninfo.config or rename backup
 * copies, and they write or delete the stop file that pauses polling.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;

namespace QUAVORIX.Update.Components
{
    public class Updater : IDisposable
    {
        #region Const

        /// <summary>
        /// Suffix added to an installed file's path to name the staged copy that StartLocalUpdating
        /// writes beside it; MoveBackupToUpdate also renames files to this suffix.
        /// </summary>
        private const string updateExtension = ".tpv4_upd";
        /// <summary>
        /// Suffix of backup copies: ForceVersionInfo copies versioninfo.config to it, and
        /// MoveBackupToUpdate turns files carrying it into files with the update suffix.
        /// </summary>
        private const string backupExtension = ".tpv4_bku";

        #endregion

        #region Properties

        #region Events

        public delegate void DownloadCompleteEvent(UpdateResult returnCode);
        public event DownloadCompleteEvent DownloadComplete;
        /// <summary>
        /// Handlers run first and IsDownloading is cleared only after them; StartLocalUpdating
        /// raises this only for RestartRequired or RebootRequired results.
        /// </summary>
        private void OnDownloadComplete(UpdateResult returnCode)
        {
            if (DownloadComplete != null)
            {
                DownloadComplete(returnCode);
            }
            this.IsDownloading = false; // Al termine accettiamo nuovi aggiornamenti
        }

        public delegate void FileDownloadedEvent(String filePath);
        public event FileDownloadedEvent FileDownloaded;
        internal void OnFileDownloadedEvent(String filePath)
        {
            if (FileDownloaded != null)
            {
                FileDownloaded(filePath);
            }
        }

        // Traps various (important) messages occurring inside the object
        public delegate void TraceMessageEvent(string message);
        public event TraceMessageEvent TraceMessage;
        /// <summary>
        /// Both Trace overloads do nothing without a TraceMessage handler; the formatted overload
        /// builds its string only when a handler exists, so a malformed format throws
        /// FormatException only then.
        /// </summary>
        internal void Trace(string message)
        {
            if (TraceMessage != null)
            {
                TraceMessage(message);
            }
        }

        internal void Trace(string format, params Object[] args)
        {
            if (TraceMessage != null)
            {
                TraceMessage(String.Format(format, args)); 
            }
        }

        // Allow users to set their own flag before starting a download
        public delegate void BeforeStartDownloadEvent(ref Boolean startDownload);
        public event BeforeStartDownloadEvent BeforeStartDownload;
        /// <summary>
        /// RunTimer passes the IsDownloading field by ref. With a handler attached, the handler
        /// decides the final value, starting from the flag's current value; with no handler the
        /// flag is set true, so the download always proceeds.
        /// </summary>
        private void OnBeforeStartDownload(ref Boolean startDownload)
        {
            if(BeforeStartDownload != null)
            {
                this.BeforeStartDownload(ref startDownload);
            }
            else
            {
                IsDownloading = true;
            }
        }

        public event NotifyPackageInformationEvent NotifyPackageInformation;
        /// <summary>
        /// Raised from RunTimer with file counts, from the downloader through
        /// downloader_NotifyPackageInformation, and from StartLocalUpdating once the package is
        /// marked Activated.
        /// </summary>
        private void OnNotifyPackageInformation(PackageInformation package)
        {
            if (NotifyPackageInformation != null)
            {
                NotifyPackageInformation(package);
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// A field rather than a property, so RunTimer can pass it by ref to OnBeforeStartDownload;
        /// OnDownloadComplete clears it.
        /// </summary>
        public Boolean IsDownloading;
        public Boolean ForcedSlave;
        /// <summary>
        /// This class only ever assigns Failed to it, from RetrieveFileInfo and
        /// DownloadNewVersionSync; DownloadNewVersionSync returns its value.
        /// </summary>
        public UpdateResult SyncDownloadResult;
        public string AppVersion { get; private set; }
        /// <summary>
        /// Exposed in seconds, stored in milliseconds: setting 20 stores 20000. ActivateUpdater
        /// multiplies the getter by 1000 again to get the timer's first due time.
        /// </summary>
        public int InitialPollInterval
        {
            get { return this.initialPollInterval / 1000; }
            set { this.initialPollInterval = value * 1000; }
        }
        /// <summary>
        /// Seconds between polls, stored as milliseconds; read by ActivateUpdater and by
        /// ForceUnlockTillUpdate when they schedule the timer.
        /// </summary>
        public int PollInterval
        {
            get { return this.pollInterval / 1000; }
            set { this.pollInterval = value * 1000; }
        }

        /// <summary>
        /// ID della distribuzione, coincide con il nome del file
        /// </summary>
        public string ProgramIdentification
        {
            get
            {
                return this.programIdentification;
            }
            set
            {
                // Stored lower-cased, so the server always receives it in lower case; assigning
                // null throws NullReferenceException from ToLower.
                this.programIdentification = value.ToLower();
            }
        }

        /// <summary>
        /// Nome del gruppo di update
        /// </summary>
        public string AliasName
        {
            get
            {
                return this.aliasName;
            }
            set
            {
                // Lower-cased the same way; null throws.
                this.aliasName = value.ToLower();
            }
        }

        /// <summary>
        /// Id univoco del cliente, coincide con il codice della postazione
        /// </summary>
        public string ClientIdentification
        {
            get
            {
                return this.clientIdentification;
            }
            set
            {
                // Lower-cased the same way; null throws.
                this.clientIdentification = value.ToLower();
            }
        }

        /// <summary>
        /// Controlla se copiare le dll satellite nella directory dell'assembly di riferimento
        /// </summary>
        public Boolean CopySatelliteFiles { get; set; } = true;

        /// <summary>
        /// Crea i file temporanei con la data di creazione originale
        /// </summary>
        public Boolean KeepOriginalFileCreationDate = true;
        #endregion

        #region Private properties
        /// <summary>
        /// Alias of AppVersion; WebCommunicator sends this value as the version query parameter.
        /// </summary>
        public string CurrentProgramVersion
        {
            get
            {                
                return this.AppVersion;
            }
            set
            {
                this.AppVersion = value;
            }
        }
        /// <summary>
        /// Holds the last non-empty answer to the version request, set by CheckForUpdates; stays
        /// empty until one arrives.
        /// </summary>
        public String AvailableProgramVersion { get; private set; } = "";

        public string MainDirectoryName { get; set; }

        /// <summary>
        /// Two directory levels above MainDirectoryName: for C:\A\B\C it is C:\A. A trailing
        /// separator counts as one level, so C:\A\B\C\ gives C:\A\B. Installed files,
        /// versioninfo.config and UpdateCache are all resolved against it.
        /// </summary>
        public String RootDirectoryName
        {
            get { return Path.GetDirectoryName(Path.GetDirectoryName(this.MainDirectoryName)); }
        }

        /// <summary>
        /// Every read creates the folder if needed and sets its attributes to exactly Hidden plus
        /// Directory, clearing any others, so even reading the file-name properties below touches
        /// the disk.
        /// </summary>
        public String DownloadedFilesDirectory
        {
            get 
            {
                String path = Path.Combine(RootDirectoryName, "UpdateCache");
                Directory.CreateDirectory(path);

                DirectoryInfo directoryInfo = new DirectoryInfo(path);
                directoryInfo.Attributes = FileAttributes.Hidden | FileAttributes.Directory;

                return path;
            }
        }

        /// <summary>
        /// Cache-side Plugins folder recorded by AnalyzeXMLNodes; StartLocalUpdating deletes files
        /// in it that the list does not name. Null until a list with a Plugins subdir has been
        /// parsed.
        /// </summary>
        private String _downloadedFilesDirectoryPluginPath { get; set; }

        /// <summary>
        /// Written by GetConfiguration with the server's configuration answer, read by
        /// CheckUpdateDateTime.
        /// </summary>
        String UpdateConfigFileName
        {
            get { return Path.Combine(this.DownloadedFilesDirectory,"UpdateConfig.upd"); }
        }

        /// <summary>
        /// Copy of the last file list received, written by RetrieveFileInfo and returned by
        /// GetFileList.
        /// </summary>
        String UpdateFileListFileName
        {
            get { return Path.Combine(this.DownloadedFilesDirectory, "UpdateFileList.upd"); }
        }

        /// <summary>
        /// While this file exists RunTimer skips every poll; SetNextVersion writes or deletes it,
        /// and ForceUnlockTillUpdate and RemoveBackupFiles delete it.
        /// </summary>
        String StopUpdateFileName
        {
            get { return Path.Combine(this.DownloadedFilesDirectory, "StopUpdate.upd"); }
        }

        #endregion
        #endregion

        #region Private members
        // Handles the call for scheduling checks for newer versions
        private Timer pollTimer;
        /// <summary>
        /// Serialises polls: RunTimer skips a tick if it cannot take this lock within 10 ms, and
        /// Dispose waits for it before stopping the timer.
        /// </summary>
        private readonly object pollLock = new object();
        /// <summary>
        /// Created by ActivateUpdater or DownloadNewVersionSync; whichever ran last is the instance
        /// RunTimer hands the list to.
        /// </summary>
        private Downloader downloader;
        #endregion

        #region Other properties

        /// <summary>
        /// Base address for every request; WebCommunicator appends a trailing slash to it when one
        /// is missing.
        /// </summary>
        public string ServerUrl = "";
        /// <summary>
        /// Milliseconds: 15 seconds before the first poll, then 60 seconds between polls.
        /// </summary>
        private int initialPollInterval = 15 * 1000;
        private int pollInterval = 60 * 1000;
        private String programIdentification = "";
        private String aliasName = "";
        private String clientIdentification = "";

        #endregion

        #region Constructors

        /// <summary>
        /// programFolder becomes MainDirectoryName, from which RootDirectoryName and the cache
        /// folder are derived; no polling starts until ActivateUpdater is called.
        /// </summary>
        public Updater(string programFolder, string programVersion)
        {
            this.MainDirectoryName = programFolder;
            this.AppVersion = programVersion;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The downloader and timer are created on the first call only; later calls only trace. The
        /// timer calls RunTimer on a thread-pool thread after InitialPollInterval and then every
        /// PollInterval, with the seconds converted back to milliseconds.
        /// </summary>
        public void ActivateUpdater()
        {
            if (pollTimer != null)
            {
                this.Trace("Updater already active, cannot be activated more than once");
                return;// Updater gia' attivo
            }
            this.downloader = new Downloader(this);

            this.downloader.DownloadComplete += downloader_DownloadComplete;
            this.downloader.FileDownloaded += downloader_FileDownloaded;
            this.downloader.NotifyPackageInformation += downloader_NotifyPackageInformation;

            //Create the tiemr
            this.pollTimer = new Timer(this.RunTimer, null, this.InitialPollInterval * 1000,
                                           this.PollInterval * 1000);
        }            

        /// <summary>
        /// Runs when the downloader reports completion; verification, staging and raising events
        /// all happen in StartLocalUpdating, whose result is discarded here.
        /// </summary>
        void downloader_DownloadComplete(PackageInformation package)
        {
            // Chiamo il metodo adibito all'aggiornamento della versione locale
            Trace("Version Download is complete. Start updating local version");
            this.StartLocalUpdating(package);
        }

        private void downloader_FileDownloaded(string filePath)
        {
            if (FileDownloaded != null)
            {
                OnFileDownloadedEvent(filePath);
            }
        }

        /// <summary>
        /// Timer callback. A tick that finds an earlier poll still holding pollLock returns at
        /// once; exceptions are traced rather than rethrown, and finally releases the lock.
        /// </summary>
        void RunTimer(Object o)
        {
            if (!Monitor.TryEnter(pollLock, 10))
            {
                return;
            }
            try
            {
                // e' presente il file per fermare temporaneamente gli aggiornamenti (mentre l'applicazione è in esecuzione)
                if (File.Exists(this.StopUpdateFileName))
                {
                    return;
                }

                // se è presente un aggiornamento procedo con il download
                if (this.CheckForUpdates())
                {
                    #region Start updating process
                    this.Trace("An update package is configured for this application.");
                    // Null when the configuration request fails; the download still goes ahead,
                    // and only the package notification is skipped.
                    var package = this.GetConfiguration();
                    // A BeforeStartDownload handler can stop the download by leaving IsDownloading
                    // false.
                    OnBeforeStartDownload(ref this.IsDownloading);
                    if (this.IsDownloading)
                    {
                        List<DownloadFile> updatedFiles = null;
                        // Fills updatedFiles from the server list; false means the list could not
                        // be fetched or parsed and SyncDownloadResult is Failed.
                        if (this.RetrieveFileInfo(ref updatedFiles))
                        {
                            if (updatedFiles != null)
                            {
                                // TotalFiles counts every listed file and FilesToDownload only
                                // those whose cached copy differs in CRC or is older: twelve
                                // listed with three changed gives 12 and 3.
                                if (package != null)
                                {
                                    package.TotalFiles = updatedFiles.Count;
                                    package.FilesToDownload = updatedFiles.FindAll(f => f.ToDownload).Count;

                                    OnNotifyPackageInformation(package);
                                }
                                // The full list goes to the downloader, including files already
                                // cached; completion returns through downloader_DownloadComplete.
                                this.downloader.DownloadVersion(package, updatedFiles);
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                this.Trace("Exception in Poller.RunTimer procedure: {0}", e.Message);
            }
            finally
            {
                Monitor.Exit(pollLock);
            }
        }

        /// <summary>
        /// Returns the list saved by the last successful fetch in RetrieveFileInfo, or null if none
        /// has been saved.
        /// </summary>
        public string GetFileList()
        {
            return File.Exists(this.UpdateFileListFileName) ? File.ReadAllText(this.UpdateFileListFileName) : null;
        }

        // Downloads update file list
        private Boolean RetrieveFileInfo(ref List<DownloadFile> updatedFiles)
        {
            // Stays empty when a WebException is caught, and the check below turns that into
            // Failed; other exceptions reach the caller.
            String answer = "";

            try
            {
                answer = WebCommunicator.GetUpdateList(this);
            }
            catch (System.Net.WebException we)
            {
                this.Trace("Exception caught while retrieving list of files to be updated from the Updater Server.");
                this.Trace(we.Message);
            }
            
            if (answer == "")
            {
                this.Trace("Cannot obtain update list from web server");
                this.SyncDownloadResult = UpdateResult.Failed;
                return false;
            }

            this.Trace("Retrieved list of files to be updated from the Updater Server.");
            // Salvo su disco la lista dei file da aggiornare
            File.WriteAllText(this.UpdateFileListFileName, answer); 

            // The list is saved before parsing, so a malformed answer still ends up on disk;
            // LoadXml here sits outside any try, so its XmlException reaches the caller.
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(answer);

            this.Trace("Base download directory: " + this.DownloadedFilesDirectory);

            // Exactly one items element is accepted; zero or several fail.
            XmlNodeList nodes = xml.GetElementsByTagName("items");
            if (nodes.Count != 1)
            {
                this.Trace("Failed to process directory xml, more than one base node found");
                this.SyncDownloadResult = UpdateResult.Failed;
                return false;
            }
            // Cleared before parsing so that a failure leaves the caller with null rather than an
            // earlier list.
            updatedFiles = null;
            try
            {
                // Files come from the children of items, and the base server path is the text of
                // the first path element under directory. A missing path element throws
                // NullReferenceException, which the catch turns into Failed. Parsing also creates
                // the cache subfolders and records the Plugins folder.
                updatedFiles = this.AnalyzeXMLNodes(nodes[0].ChildNodes, this.DownloadedFilesDirectory, xml.SelectSingleNode("directory//path").InnerText);                
                return true;
            }
            catch (Exception e)
            {
                this.Trace("Downloader failed. Inner exception: " + e.Message);
                SyncDownloadResult = UpdateResult.Failed;
                return false;
            }
        }
        
        // Downloads Configuration
        private PackageInformation GetConfiguration()
        {
            // Any failure, including a network error or an unparsable date, is traced and yields
            // null, so RunTimer carries on without package data.
            try
            {
                var answer = WebCommunicator.GetConfiguration(this);

                if (!string.IsNullOrEmpty(answer))
                {
                    // Saved so that CheckUpdateDateTime can later decide whether staging may
                    // happen yet.
                    File.WriteAllText(this.UpdateConfigFileName, answer);

                    XmlDocument xml = new XmlDocument();
                    xml.LoadXml(answer);

                    PackageInformation packageInformation = new PackageInformation();

                    if (xml.DocumentElement != null)
                    {
                        XmlAttribute nameAttr = xml.DocumentElement.Attributes["Name"];
                        if(nameAttr != null)
                            packageInformation.PackageName = nameAttr.Value;

                        XmlAttribute activationDateAttr = xml.DocumentElement.Attributes["UpdateDateTime"];                        
                        // UpdateDateTime follows the pattern yyyyMMddTHHmm (four-digit year,
                        // month, day, a literal T, hour, minute); a missing or blank value leaves
                        // ActivationDate unset.
                        if(activationDateAttr != null && !string.IsNullOrWhiteSpace(activationDateAttr.Value))
                            packageInformation.ActivationDate = XmlConvert.ToDateTime(activationDateAttr.Value, "yyyyMMddTHHmm");
                    }

                    return packageInformation;
                }
                this.Trace("Could not get configuration");
                return null;
            }
            catch (Exception ex)
            {
                this.Trace("Error while getting configuration: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// filePath is combined with the cache folder; write errors are only traced, so the caller
        /// is not told of a failure.
        /// </summary>
        public void SaveFile(string filePath, byte[] fileContent)
        {
            try
            {
                File.WriteAllBytes(Path.Combine(this.DownloadedFilesDirectory, filePath), fileContent);
            }
            catch (Exception ex)
            {
                this.Trace(ex.Message);
            }
        }

        // Copies files from the temp directory to the real one
        internal UpdateResult StartLocalUpdating(PackageInformation package)
        {
            // Result of every early return except the activation-time check, which returns
            // UpToDate.
            UpdateResult result = UpdateResult.Failed;

            // Nothing is staged before the configured UpdateDateTime, and this UpToDate result
            // raises no event.
            if(!CheckUpdateDateTime())
            {
                return UpdateResult.UpToDate;
            }

            // Ottengo l'informazione sui file aggiornati
            // NB: la scansione dei nodi in "AnalyzeXMLNodes" determina la creazioni delle subdirectory nella directory di aggiornamento
            List<DownloadFile> updatedFiles = null;
            // The list is fetched again instead of reusing the poll's copy, so the checks use
            // fresh CRCs of the cached files and the Plugins path is recorded again.
            if(!RetrieveFileInfo(ref updatedFiles))
            {
                return result;
            }

            // Pulisco la directory dei plugins da file vecchi
            if (Directory.Exists(this._downloadedFilesDirectoryPluginPath))
            {
                // A cache file is kept when any listed LocalFilePath ends with its name; all other
                // files in the folder are deleted.
                DirectoryInfo directory = new DirectoryInfo(_downloadedFilesDirectoryPluginPath);
                System.IO.FileInfo[] fileNames = directory.GetFiles();
                foreach (System.IO.FileInfo file in fileNames)
                {
                    var keep = updatedFiles.Any(o => o.LocalFilePath.EndsWith(file.Name));
                    if (!keep)
                    {
                        System.IO.File.Delete(file.FullName);
                    }
                }
            }

            // Verifico che tutti i file scaricati corrispondano a quelli sul server
            Boolean downloadComplete = true;
            // Staging happens only when every cached file matches the server CRC and is not older
            // than the server timestamp; a single mismatch returns Failed with no trace and no
            // event.
            foreach (DownloadFile file in updatedFiles)
            {
                if (file.LocalFileCRC != file.ServerFileCRC || file.LocalModifiedTime < file.ServerModifiedTime)
                {
                    // Se il file in locale e' diverso da quello sul server allora mi fermo
                    downloadComplete = false;
                    break;
                }
            }

            if (downloadComplete)
            {
                // Copio i file
                result = UpdateResult.UpToDate; // Pongo UpToDate prima del ciclo per sapere se qualcuno ha rimpiazzato uno dei file aggiornati
                // Versions of the installed and the downloaded AppStarter assembly; both stay
                // empty when no AppStarter file is staged, so they then compare equal.
                String serverProcess = "";
                String localProcess = "";
                
                foreach (DownloadFile appUpdateInfo in updatedFiles)
                {
                    try
                    {
                        // Il Path di destinazione sara' relativo alla directory dell'eseguibile aggiornato
                        String newFileDestination = this.RootDirectoryName + Path.DirectorySeparatorChar + appUpdateInfo.ServerFilePath.Substring(appUpdateInfo.ServerFilePath.IndexOf(Path.DirectorySeparatorChar) + 1);
                        // Rejects destinations that resolve outside RootDirectoryName; the catch
                        // below turns this into Failed.
                        if (!IsPathInsideFolder(newFileDestination, this.RootDirectoryName))
                        {
                            throw new InvalidDataException("File path outside installation folder: " + appUpdateInfo.ServerFilePath);
                        }
                        // The new file never overwrites the live one; it is written beside it with
                        // the update suffix.
                        String backupFile = newFileDestination + updateExtension;
                        // Creates the destination folder so that files in new subfolders can be
                        // staged.
                        Directory.CreateDirectory(Path.GetDirectoryName(newFileDestination));

                        // UInt32.MaxValue and DateTime.MinValue mark a file that does not exist.
                        uint oldCRC1 = UInt32.MaxValue;
                        DateTime LastWrite1 = DateTime.MinValue;
                        if (File.Exists(newFileDestination))
                        {
                            var fileInfo = new FileInfo(newFileDestination);
                            oldCRC1 = UpdaterUtilities.FileCRC(fileInfo);
                            LastWrite1 = fileInfo.LastWriteTime;
                        }
                        uint oldCRC2 = UInt32.MaxValue;
                        DateTime LastWrite2 = DateTime.MinValue;
                        if (File.Exists(backupFile))
                        {
                            var fileInfo = new FileInfo(backupFile);
                            oldCRC2 = UpdaterUtilities.FileCRC(fileInfo);
                            LastWrite2 = fileInfo.LastWriteTime;
                        }
                        
                        // Il download del file aggiornato, se e' completo, corrisponde a qualsiasi target crc e data ultima modifica
                        if (oldCRC1 != UInt32.MaxValue && LastWrite1 != DateTime.MinValue && oldCRC1 == appUpdateInfo.LocalFileCRC)
                            continue;
                        // If the installed file already matches the download, the loop moves on
                        // without changing result. If the staged copy already matches, the file
                        // was staged before, so it still counts as needing a restart but is not
                        // copied again.
                        if (oldCRC2 != UInt32.MaxValue && LastWrite2 != DateTime.MinValue && oldCRC2 == appUpdateInfo.LocalFileCRC)
                        {
                            result = UpdateResult.RestartRequired;
                            continue;
                        }

                        // The copy below overwrites any older staged copy of the same file.
                        this.Trace("Updating file {0} into {1}", newFileDestination, Path.GetFileName(backupFile));
                        // File names containing the AppStarter executable or library name,
                        // compared in upper case, also have their assembly versions recorded;
                        // unlike other files, they do not set RestartRequired themselves.
                        if (Path.GetFileName(newFileDestination).ToUpper().IndexOf("QUAVORIX.APPSTARTER.EXE") >= 0 || Path.GetFileName(newFileDestination).ToUpper().IndexOf("QUAVORIX.APPSTARTER.DLL") >= 0)
                        {
                            File.Copy(appUpdateInfo.LocalFilePath, backupFile, true);
                            if(File.Exists(newFileDestination))
                            {
                                // serverProcess takes the version of the file already installed at
                                // the destination; GetAssemblyName throws for a file that is not
                                // an assembly, and the outer catch turns that into Failed.
                                AssemblyName serverasmname = AssemblyName.GetAssemblyName(newFileDestination);
                                if(serverasmname != null)
                                   serverProcess = serverasmname.Version.ToString();
                            }
                            try
                            {
                                // localProcess takes the version of the downloaded copy; a failure
                                // here is only traced as a warning.
                                AssemblyName localasmname = AssemblyName.GetAssemblyName(appUpdateInfo.LocalFilePath);
                                if (localasmname != null)
                                    localProcess = localasmname.Version.ToString();
                            }
                            catch(Exception)
                            {
                                this.Trace("WARNING: could not load assembly from " + appUpdateInfo.LocalFilePath);
                            }
                        }
                        else
                        {
                            File.Copy(appUpdateInfo.LocalFilePath, backupFile, true);
                            // Only lifts UpToDate, so a Failed set earlier in the loop survives
                            // this branch.
                            if (result == UpdateResult.UpToDate)
                            {
                                result = UpdateResult.RestartRequired;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // One file's failure does not stop the loop, so the remaining files are
                        // still staged.
                        this.Trace(e.Message);
                        result = UpdateResult.Failed;
                    }
                }

                // Se la versione dell'AppStarter cambia occorre il riavvio del sistema
                if(result == UpdateResult.RestartRequired && localProcess != serverProcess)
                {
                    // RestartRequired becomes RebootRequired when the installed and downloaded
                    // AppStarter versions differ; with no AppStarter in the list both strings are
                    // empty and the result stays.
                    result = UpdateResult.RebootRequired;
                }
                
                // Only a restart or reboot result marks the package Activated, sends the
                // notification and raises DownloadComplete, which also clears IsDownloading.
                if (result == UpdateResult.RebootRequired || result == UpdateResult.RestartRequired)
                {
                    this.Trace("Update complete. The new version is ready. Raising DownloadComplete event.");
                    if(package != null)
                    {
                        package.Activated = true;
                        this.OnNotifyPackageInformation(package);
                    }
                    
                    this.OnDownloadComplete(result);
                }
                else if (result == UpdateResult.Failed)
                {
                    this.Trace("Update not completed, downloadComplete event not raised.");
                }
                else
                {
                    this.Trace("Application is already up to date, downloadComplete event not raised.");
                }
            }

            return result;
        }

        /// <summary>
        /// Without a saved configuration there is no restriction. Otherwise UpdateDateTime is read
        /// from a root element named distributionSetConfiguration, parsed with the invariant
        /// culture and compared with DateTime.Now, and a later time returns false. A malformed
        /// value throws FormatException to the caller.
        /// </summary>
        private bool CheckUpdateDateTime()
        {
            if (!File.Exists(this.UpdateConfigFileName))
            {
                return true;
            }
            XmlDocument xmlConfig = new XmlDocument();
            xmlConfig.LoadXml(File.ReadAllText(this.UpdateConfigFileName));
            XmlNode distConf = xmlConfig.SelectSingleNode("distributionSetConfiguration");
            // Without the attribute the value is the current time, which is not later than the
            // second DateTime.Now read, so staging is allowed.
            DateTime updateDateTime = DateTime.Now;
            if (distConf != null && distConf.Attributes?.GetNamedItem("UpdateDateTime") != null)
            {
                updateDateTime = DateTime.ParseExact(distConf.Attributes.GetNamedItem("UpdateDateTime").InnerXml, "yyyyMMddTHHmm", DateTimeFormatInfo.InvariantInfo);
            }

            if (updateDateTime > DateTime.Now)
            {
                return false;
            }

            return true;
        }

        // Recursive method: processes the update directory adding each file with its path information to be updated
        internal List<DownloadFile> AnalyzeXMLNodes(XmlNodeList nodes, String baseDownloadDir, String downloadPath)
        {
            // Recursion keeps baseDownloadDir and extends downloadPath by each subdir name.
            // Example: base C:\R\UpdateCache, path bin, subdir Plugins and file a.dll give the
            // local path C:\R\UpdateCache\bin\Plugins\a.dll and the server path bin\Plugins\a.dll.
            List<DownloadFile> files = new List<DownloadFile>();

            // The trailing separator lets the plain string concatenations below form valid paths.
            if (!baseDownloadDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDownloadDir = baseDownloadDir + Path.DirectorySeparatorChar; 
            }

            // Relative segments in a server path must not lead outside the cache folder; the throw
            // aborts parsing of the whole list.
            if (!IsPathInsideFolder(baseDownloadDir + downloadPath, baseDownloadDir))
            {
                throw new InvalidDataException("Directory outside download folder: " + downloadPath);
            }

            if (!Directory.Exists(baseDownloadDir + downloadPath))
            {
                Directory.CreateDirectory(baseDownloadDir + downloadPath);
            }

            foreach (XmlNode node in nodes)
            {
                // file is matched exactly and subdir case-insensitively; any other node, such as
                // whitespace or a comment, is ignored.
                if (node.LocalName == "file")
                {
                    DownloadFile file = new DownloadFile();
                    file.LocalFilePath = System.IO.Path.Combine(baseDownloadDir + downloadPath, node.InnerText);
                    if (!IsPathInsideFolder(file.LocalFilePath, baseDownloadDir))
                    {
                        throw new InvalidDataException("File path outside download folder: " + node.InnerText);
                    }
                    file.ServerFilePath = System.IO.Path.Combine(downloadPath, node.InnerText);
                    // A server path starting with FRAMEWORK, in any letter case, is flagged.
                    if (file.ServerFilePath.ToUpper().StartsWith("FRAMEWORK"))
                    {
                        file.IsFramekwork = true;
                    }
                    // Parsed as a decimal unsigned integer; a missing attribute throws
                    // NullReferenceException and a bad value FormatException or OverflowException,
                    // ending the parse.
                    file.ServerFileCRC = Convert.ToUInt32(node.Attributes["CRC"].Value);
                    // MinValue means no timestamp, so the age check below can never force a
                    // download.
                    file.ServerModifiedTime = DateTime.MinValue;
                    if (node.Attributes["FileTimeStamp"] != null)
                    {
                        file.ServerModifiedTime = UpdaterUtilities.StringToDate(node.Attributes["FileTimeStamp"].Value);
                    }

                    // Considero la data dell'ultima modifica (NB: dal server cavo' l'estensione, quindi la data e' precisa al secondo)
                    if (File.Exists(file.LocalFilePath))
                    {
                        var fileInfo = new FileInfo(file.LocalFilePath);
                        var crc = UpdaterUtilities.FileCRC(fileInfo);
                        var lastWrite = fileInfo.LastWriteTime;

                        file.LocalFileCRC = crc;
                        file.LocalModifiedTime = lastWrite;
                        // Example: a cached file with the right CRC but written before the server
                        // timestamp still needs downloading.
                        file.ToDownload = (crc != file.ServerFileCRC || lastWrite < file.ServerModifiedTime);
                    }
                    else
                    {
                        // A file that is not cached yet always needs downloading, and its local
                        // CRC and time are left unset.
                        file.ToDownload = true;
                    }
                    files.Add(file);
                }
                else if (node.LocalName.ToLower() == "subdir")
                {
                    String d = Path.Combine(downloadPath, node.Attributes["name"].Value);
                    // Only a subdir named exactly Plugins is recorded; if there are several, the
                    // last one parsed wins.
                    if(node.Attributes["name"].Value == "Plugins")
                    {
                        this._downloadedFilesDirectoryPluginPath = Path.Combine(baseDownloadDir, d);
                    }
                    files.AddRange(this.AnalyzeXMLNodes(node.ChildNodes, baseDownloadDir, d));
                }
            }

            return files;
        }

        /// <summary>
        /// Both paths are made absolute and given exactly one trailing separator before a
        /// case-insensitive prefix test. Example: base C:\App and path C:\App\..\Other\x.dll
        /// resolve to C:\App\ and C:\Other\x.dll\, so the result is false. The separator also stops
        /// C:\AppX from matching C:\App, and an empty base means the current directory.
        /// </summary>
        private static bool IsPathInsideFolder(string path, string baseFolder)
        {
            char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder).TrimEnd(separators) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path).TrimEnd(separators) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }
        
        /// <summary>
        /// Any non-empty answer counts as an available update, since no version comparison happens
        /// here; failures of any kind are traced and return false.
        /// </summary>
        public Boolean CheckForUpdates()
        {
            try
            {
                var availableVersionStr = WebCommunicator.GetAvailableVersionStr(this);

                if (!string.IsNullOrEmpty(availableVersionStr))
                {
                    this.Trace("Client version:{0}, server version:{1}", this.CurrentProgramVersion, availableVersionStr);
                    this.AvailableProgramVersion = availableVersionStr;
                    return true;
                }

                this.Trace("Client version:{0}, no updates found", this.CurrentProgramVersion, availableVersionStr);
                return false;
            }
            catch (Exception ex)
            {
                this.Trace("Error while checking for update: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// True only when stop data exists with RemoveOnSucceededRestart false, as SetNextVersion
        /// writes it; read errors are traced and give false.
        /// </summary>
        public Boolean AutoUpdatePermanentlyDisabled()
        {
            try
            {
                StopUpdateFile StopUpdateFile = new StopUpdateFile(StopUpdateFileName);
                var data = StopUpdateFile.Read();
                return data != null && !data.RemoveOnSucceededRestart;
            }
            catch (Exception ex)
            {
                Trace("Unable to read StopUpdatefile {0},  exception: {1}", StopUpdateFileName, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Deletes UpdateCache\backup and then the stop file only when the stop data has
        /// RemoveOnSucceededRestart set; errors are traced and swallowed.
        /// </summary>
        public void RemoveBackupFiles()
        {
            String backupdirectory = Path.Combine(RootDirectoryName, "UpdateCache", "backup");
            Trace("Check for remove backupfiles {0}", backupdirectory);
            StopUpdateFile StopUpdateFile;

            try
            {
                StopUpdateFile = new StopUpdateFile(StopUpdateFileName);
                var data = StopUpdateFile.Read();
                if (data != null && data.RemoveOnSucceededRestart)
                {
                    Trace("Remove backupfiles {0}", backupdirectory);
                    if (Directory.Exists(backupdirectory))
                        Directory.Delete(backupdirectory, true);
                    StopUpdateFile.DeleteFile();
                }
            }
            catch (Exception ex)
            {
                Trace("Remove backup direcory {0},  exception: {1}", backupdirectory, ex.Message);
            }
        }

        /// <summary>
        /// Waits up to 10 seconds for a running poll; if the lock is still held it returns without
        /// touching the timer. Otherwise the timer is halted, disposed and set to null, which lets
        /// ActivateUpdater create a new one.
        /// </summary>
        public void Dispose()
        {
            if (this.pollTimer != null)
            {
                if (!Monitor.TryEnter(pollLock, 10000))
                {
                    return;
                }
                try
                {
                    this.pollTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    this.pollTimer.Dispose();
                    this.pollTimer = null;                        
                }
                finally
                {
                    Monitor.Exit(pollLock);
                }
            }
        }
        #endregion

        #region Updater functions
        /// <summary>
        /// Runs one download without the timer, the stop-file check, the version check or the
        /// package configuration, and passes a null package. Each call creates and subscribes a new
        /// downloader, replacing the one RunTimer uses.
        /// </summary>
        public UpdateResult DownloadNewVersionSync()
        {
            this.downloader = new Downloader(this);
            this.downloader.DownloadComplete += downloader_DownloadComplete;
            this.downloader.FileDownloaded += downloader_FileDownloaded;
            this.downloader.NotifyPackageInformation += downloader_NotifyPackageInformation;
            try
            {
                List<DownloadFile> updatedFiles = null;
                if(RetrieveFileInfo(ref updatedFiles))
                {
                    this.downloader.DownloadVersion(null, updatedFiles);
                }
            }
            catch (Exception ex)
            {
                this.Trace("Download version sync exception: {0}", ex.Message);
                SyncDownloadResult = UpdateResult.Failed;
            }

            return this.SyncDownloadResult;
        }

        void downloader_NotifyPackageInformation(PackageInformation packageInformation)
        {
            this.OnNotifyPackageInformation(packageInformation);
        }

        /// <summary>
        /// fullPath names a version folder whose last segment gives Version and RC. With isBackup
        /// its backup-suffixed files are renamed to the update suffix; otherwise versioninfo.config
        /// is rewritten. Unless isMostRecent, stop data is written so polling pauses; with
        /// isMostRecent the stop file is deleted. Any exception is traced and gives false.
        /// </summary>
        public bool SetNextVersion(string version, string fullPath, bool isBackup, bool isMostRecent)
        {
            try
            {
                if (string.IsNullOrEmpty(fullPath))
                {
                    throw new Exception("FullPath empty");
                }

                var versionConfigInfo = new VersionConfigInfo(fullPath);
                if (isBackup)
                {
                    MoveBackupToUpdate(versionConfigInfo);
                }
                else
                {
                    ForceVersionInfo(versionConfigInfo);
                }

                var stopUpdateFile = new StopUpdateFile(StopUpdateFileName);

                if (!isMostRecent)
                {
                    // Records the chosen Version and RC with RemoveOnSucceededRestart false, which
                    // AutoUpdatePermanentlyDisabled reports as disabled.
                    var stopUpdateData = new StopUpdateFile.StopUpdateData()
                        { Version = versionConfigInfo.Version, RcNum = versionConfigInfo.RC, RemoveOnSucceededRestart = false };
                    stopUpdateFile.Write(stopUpdateData);
                }
                else
                {
                    stopUpdateFile.DeleteFile();
                }

                return true;
            }
            catch (Exception ex)
            {
                this.Trace("Exception in SetNextVersion procedure: {0}", ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Parses the last segment of FullPath: ...\1.2.3-RC4 gives Version 1.2.3 and RC 4,
        /// ...\1.2.3 gives RC 0, and a segment with no leading digits or dots, such as beta, is
        /// returned whole as Version. A trailing separator makes the segment empty.
        /// </summary>
        protected class VersionConfigInfo
        {
            public string FullPath { get; set; }
            public VersionConfigInfo(string path)
            {
                this.FullPath = path;
            }

            public string Version
            {
                get
                {
                    if (string.IsNullOrEmpty(this.FullPath))
                    {
                        return null;
                    }

                    var directory = Path.GetFileName(this.FullPath);

                    var regexVersion = new Regex(@"^[\d\.]+", RegexOptions.IgnoreCase);
                    var m = regexVersion.Match(directory);
                    if (m.Success)
                    {
                        return m.Groups[0].Value;
                    }

                    return directory;
                }
            }

            public int RC
            {
                get
                {
                    if (string.IsNullOrEmpty(this.FullPath))
                    {
                        return 0;
                    }

                    var directory = Path.GetFileName(this.FullPath);

                    var regexRC = new Regex(@"-RC(\d+)$", RegexOptions.IgnoreCase);
                    var m = regexRC.Match(directory);
                    if (m.Success && m.Groups.Count > 1)
                    {
                        // A run of digits too long for Int32 throws OverflowException here.
                        return Convert.ToInt32(m.Groups[1].Value);
                    }

                    return 0;
                }
            }
        }

        /// <summary>
        /// Order matters: the edited XML is held in memory while the unchanged file on disk is
        /// copied to the backup suffix, and only then is the file overwritten, so the backup holds
        /// the previous content. Any staged update copy of the config is deleted. A missing file,
        /// config node or version node throws.
        /// </summary>
        protected void ForceVersionInfo(VersionConfigInfo versionConfigInfo)
        {
            var versioninfoFileName = "versioninfo.config";
            var versioninfoFileFullPath = Path.Combine(this.RootDirectoryName, versioninfoFileName);
            if (!File.Exists(versioninfoFileFullPath))
            {
                throw new Exception("Config file does not exists " + versioninfoFileFullPath);
            }

            // Leggo il file config attuale
            var xml = new XmlDocument();
            xml.LoadXml(File.ReadAllText(versioninfoFileFullPath));
            var config = xml.SelectSingleNode("config");
            if (config == null)
            {
                throw new Exception("Config node not found in versioninfo.config\r\n" + xml.InnerText);
            }
            var version = config.SelectSingleNode("version");
            if (version == null)
            {
                throw new Exception("version node not found in versioninfo.config\r\n" + xml.InnerText);
            }
            version.InnerText = versionConfigInfo.Version;

            var rc = config.SelectSingleNode("rc");
            // An rc element is inserted right after version when RC is positive and none exists,
            // and removed when RC is 0; after removal the variable still holds the node, but the
            // RC test below skips it.
            if (rc == null && versionConfigInfo.RC > 0)
            {
                rc = xml.CreateElement("rc");
                config.InsertAfter(rc, version);
            }
            else if (rc != null && versionConfigInfo.RC == 0)
            {
                config.RemoveChild(rc);
            }

            if (rc != null && versionConfigInfo.RC > 0)
            {
                rc.InnerText = versionConfigInfo.RC.ToString();
            }

            //versioninfo.config é cambiato -> faccio il backup
            var backupFile = Path.Combine(this.RootDirectoryName, versioninfoFileName) + backupExtension;
            if (File.Exists(backupFile))
            {
                File.Delete(backupFile);
            }
            File.Copy(versioninfoFileFullPath, backupFile);

            var updateFile = Path.Combine(this.RootDirectoryName, versioninfoFileName) + updateExtension;
            if (File.Exists(updateFile))
            {
                File.Delete(updateFile);
            }

            // Scrivo il file config definitivo come atteso dal core
            xml.Save(versioninfoFileFullPath);
        }

        /// <summary>
        /// Recursively renames every backup-suffixed file under the version folder, so
        /// a.dll.tpv4_bku becomes a.dll.tpv4_upd and replaces any existing one. ToList takes the
        /// whole listing before renaming starts, and errors on single files are traced and skipped.
        /// </summary>
        protected void MoveBackupToUpdate(VersionConfigInfo versionConfigInfo)
        {
            // Rinomino i backupExtension (.bku) in updateExtension (.upd)
            foreach (var file in Directory.EnumerateFiles(versionConfigInfo.FullPath, "*" + backupExtension, System.IO.SearchOption.AllDirectories).ToList())
            {
                try
                {
                    var fInfo = new FileInfo(file);
                    var targetFile = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file)) + updateExtension;
                    this.Trace("MoveBackupToUpdate, move bku file {0} into upd {1}", file, targetFile);
                    if (File.Exists(targetFile))
                    {
                        File.Delete(targetFile);
                    }
                    File.Move(file, targetFile);
                }
                catch (Exception ex)
                {
                    this.Trace("Exception in MoveBackupToUpdate procedure: file {0}, error {1}", file, ex.Message);
                }
            }
        }

        #endregion

        #region Remote methods
        /// <summary>
        /// Acts only when the stop file exists: it deletes the file and, if the timer is active,
        /// moves the next poll to one second from now, keeping the normal interval after that.
        /// </summary>
        public void ForceUnlockTillUpdate()
        {
            try
            {
                if (File.Exists(StopUpdateFileName))
                {
                    File.Delete(StopUpdateFileName);
                    if (pollTimer != null)
                        pollTimer.Change(1000, PollInterval * 1000);
                }
            }
            catch (Exception ex)
            {
                this.Trace("Exception in ForceUnlockTillUpdate: {0}", ex.Message);
            }
        }
        #endregion
    }
}
