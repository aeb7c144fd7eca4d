/*
 * Gathers support data into a temporary folder, compresses it, and later cleans up.
 * GetTempZipFileAndFolder builds a fresh, empty temporary folder and a zip file name.
 * CreateZipFilesList then copies whatever the request flags select, for each day of the range,
 * into that folder and zips it. DeleteZipFilesList removes the folder and, after a successful
 * send, the zip files. BackupDataFiles runs the same copy, zip and clean-up pattern over the whole
 * data files folder on its own. All copies go through CopyDirectory and CopyFileRetry, and
 * CopyFileRetry logs a failed copy instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QUAVORIX.Compression;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.Resources;

namespace QUAVORIX.SharedLogic
{
  public class DataCollectorHelper
  {
    private DataCollectorHelperParam _params;
    private DataCollectorHelperRequest _dataCollectorHelperRequest;
    /// <summary>
    /// The per-day loop in CreateZipFilesList includes both ends of this range. If the start is
    /// after the end, no dated files are copied.
    /// </summary>
    private DateTime _startDate;
    private DateTime _endDate;

    public DataCollectorHelper(DataCollectorHelperParam dataCollectorHelperParam, DataCollectorHelperRequest dataCollectorHelperRequest, DateTime startDate, DateTime endDate)
    {
      _params = dataCollectorHelperParam;
      _dataCollectorHelperRequest = dataCollectorHelperRequest;
      _startDate = startDate;
      _endDate = endDate;
    }

    /// <summary>
    /// The temporary directory is joined to folder names by plain concatenation, so it must end
    /// with a separator, as the one from GetTempZipFileAndFolder does.
    /// </summary>
    public List<string> CreateZipFilesList(string zipFileName, string destTemporaryDirectory)
    {
      // Does nothing when the source file is missing. subFolderName is appended as-is, so it must
      // end with a separator, for example "Traces/". The optional action runs just before the
      // copy; the trace callers pass Trace.Close here.
      void CopyFileIfExists(string filePath, string subFolderName, Action beforeCopyAction = null)
      {
        if (File.Exists(filePath))
        {
          if (!Directory.Exists($"{destTemporaryDirectory}{subFolderName}"))
            Directory.CreateDirectory($"{destTemporaryDirectory}{subFolderName}");

          beforeCopyAction?.Invoke();
          CopyFileRetry(filePath, $"{destTemporaryDirectory}{subFolderName}{Path.GetFileName(filePath)}", 5);
        }
      }

      // An empty request means collect everything. RequestAll sets every non-sign bit, so each
      // IsSet check below passes.
      if (_dataCollectorHelperRequest.IsEmpty)
        _dataCollectorHelperRequest.RequestAll();

      for (DateTime date = _startDate; date <= _endDate; date = date.AddDays(1))
      {
        if (_dataCollectorHelperRequest.IsSet(DataCollectorHelperRequestEnum.DbTransactions))
        {
          // Each day has its own folder named yyyy-MM-dd. The base directories are concatenated
          // rather than combined, so they need a trailing separator.
          string sourceDir = _params.DbTransactionsBaseDir + date.ToString("yyyy-MM-dd") + "/";
          string destDir = destTemporaryDirectory + _params.DbTransactionsDir + date.ToString("yyyy-MM-dd") + "/";
          CopyDirectory(sourceDir, destDir, recursive: false);

          // Audit logs are collected only with the DbTransactions flag, and only when their base
          // folder exists.
          if (Directory.Exists(_params.AuditLogBaseDir))
          {
            sourceDir = _params.AuditLogBaseDir + date.ToString("yyyy-MM-dd") + "/";
            destDir = destTemporaryDirectory + "AuditLogs/" + date.ToString("yyyy-MM-dd") + "/";
            CopyDirectory(sourceDir, destDir, recursive: false);
          }
        }

        if (_dataCollectorHelperRequest.IsSet(DataCollectorHelperRequestEnum.Transactions))
        {
          string sourceDir = _params.TransactionsBaseDir + date.ToString("yyyy-MM-dd") + "/";
          string destDir = destTemporaryDirectory + _params.TransactionsDir + date.ToString("yyyy-MM-dd") + "/";
          CopyDirectory(sourceDir, destDir, recursive: false);

          // The offline transactions folder is not split by day, so it is copied again on every
          // day of the loop. CopyDirectory skips files that already exist at the destination, so
          // later passes add only new files.
          sourceDir = _params.OfflineTransactionsBaseDir;
          destDir = destTemporaryDirectory + _params.OfflineTransactionsDir;
          CopyDirectory(sourceDir, destDir, recursive: true);
        }

        if (_dataCollectorHelperRequest.IsSet(DataCollectorHelperRequestEnum.Journals))
        {
          string sourceFile = _params.JournalsBaseDir + date.ToString("yyyy-MM-dd") + _params.JournalFileExtension;
          CopyFileIfExists(sourceFile, _params.JournalDir);
        }

        if (_dataCollectorHelperRequest.IsSet(DataCollectorHelperRequestEnum.Traces))
        {
          // Trace files are looked up under several names. These are the yyyy-MM-dd file, the
          // names Trace reports for the date, and yyyyMMdd patterns. A file matched more than once
          // is simply copied again with overwrite.
          string sourceFile = Path.Combine(Trace.Configuration.Path, $"{date:yyyy-MM-dd}{Trace.Configuration.Extension}");
          CopyFileIfExists(sourceFile, "Traces/", () => Trace.Close());

          foreach (var file in Trace.GetTracesFileNameByDate(date))
          {
            CopyFileIfExists(file, "Traces/", () => Trace.Close());
          }

          foreach (var file in Directory.GetFiles(Trace.Configuration.Path, $"*{date:yyyyMMdd}{Trace.Configuration.Extension}"))
          {
            CopyFileIfExists(file, "Traces/", () => Trace.Close());
          }

          // In Directory.GetFiles each "?" matches zero or one character. So this finds names with
          // an underscore and up to three characters after the compact date.
          foreach (var file in Directory.GetFiles(Trace.Configuration.Path, $"*{date:yyyyMMdd}_???{Trace.Configuration.Extension}"))
          {
            CopyFileIfExists(file, "Traces/", () => Trace.Close());
          }

          // TrimEnd removes any trailing separator so that exactly one "/" sits before
          // TerminalTraces.
          sourceFile = _params.FilesPath.TrimEnd('\\', '/') + "/TerminalTraces/" + date.ToString("yyyy-MM-dd") + Trace.Configuration.Extension;
          CopyFileIfExists(sourceFile, "TerminalTraces/", () => Trace.Close());
        }
      }

      if (_dataCollectorHelperRequest.IsSet(DataCollectorHelperRequestEnum.Executables))
      {
        // Executables are taken from the process's current working directory, with all of its
        // subfolders.
        string sourceDir = Environment.CurrentDirectory;
        string destDir = destTemporaryDirectory + "Executables/";
        CopyDirectory(sourceDir, destDir, recursive: true);
      }

      if (_dataCollectorHelperRequest.IsSet(DataCollectorHelperRequestEnum.LocalDatabase))
      {
        string sourceDir = _params.LocalDbDirectory;
        string destDir = destTemporaryDirectory + "LocalDB/";
        CopyDirectory(sourceDir, destDir, recursive: true);
      }

      if (_dataCollectorHelperRequest.IsSet(DataCollectorHelperRequestEnum.DataToSend))
      {
        string sourceDir = _params.DataToSendBaseDir;
        string destDir = destTemporaryDirectory + "DataToSend/";
        CopyDirectory(sourceDir, destDir, recursive: true);
      }

      if (_dataCollectorHelperRequest.IsSet(DataCollectorHelperRequestEnum.Suspensions))
      {
        string sourceDir = _params.FilesPath + "Suspensions/";
        string destDir = destTemporaryDirectory + "Suspensions/";
        CopyDirectory(sourceDir, destDir, recursive: true);
      }

      if (_dataCollectorHelperRequest.IsSet(DataCollectorHelperRequestEnum.Inifiles))
      {
        string sourceDir = _params.FilesPath;
        string destDir = destTemporaryDirectory + "ExecutablesIni/";
        // Only *.ini files at the top level of FilesPath are copied.
        CopyDirectory(sourceDir, destDir, recursive: false, filter: "*.ini");
      }

      // The ini file is copied whatever the flags are. If it is missing, CopyFileRetry logs the
      // failure and the zip is built without it.
      CopyFileRetry(_params.SourceIniFileName, destTemporaryDirectory + Path.GetFileName(_params.SourceIniFileName), 5);

      string versionFileName = _params.FilesPath + "versioninfo.config";
      if (File.Exists(versionFileName))
      {
        CopyFileRetry(versionFileName, destTemporaryDirectory + Path.GetFileName(versionFileName), 5);
      }

      Trace.Log("SendSupportData [2] creating zip file {0}", Path.GetFileName(zipFileName));
      // The list starts with the zip name and is passed by ref, so the caller gets back whatever
      // CompressAllFiles leaves in it.
      List<string> zipFilesList = new List<string>();
      zipFilesList.Add(zipFileName);
      try
      {
        CompressionHelper.CompressAllFiles(zipFileName, destTemporaryDirectory, ref zipFilesList);
      }
      catch (Exception ex)
      {
        // Clean-up is best effort and its own errors are ignored. The bare throw then rethrows the
        // compression error with its stack intact.
        try
        {
          Directory.Delete(destTemporaryDirectory, recursive: true);
          File.Delete(zipFileName);
        }
        catch (Exception)
        {
        }
        Trace.Log("SendSupportData [2] ERROR: cannot zip files, operation aborted. Error:\n{0}", ex.Message);
        throw;
      }

      return zipFilesList;
    }

    /// <summary>
    /// The temporary folder is removed whether or not the send worked. Zip files are deleted only
    /// after a successful send. Every path that returns gives true; an exception from File.Delete
    /// still propagates.
    /// </summary>
    public bool DeleteZipFilesList(bool sendDataSuccess, List<string> zipFilesList, string destTemporaryDirectory)
    {
      DeleteFolder(destTemporaryDirectory);
      if (sendDataSuccess)
      {
        Trace.Log("SendSupportData [4] zip files sent, removing from temporary directory");
        foreach (string tempZipFile in zipFilesList)
          File.Delete(tempZipFile);

        // The non-recursive Directory.Delete fails if Temp still has subfolders, and that failure
        // is swallowed, so Temp is removed only once it is empty.
        if (Directory.GetFiles(_params.FilesPath + "Temp").Length == 0)
        {
          try { Directory.Delete(_params.FilesPath + "Temp"); } catch (Exception) { }
        }
      }

      return true;
    }

    public static void GetTempZipFileAndFolder(string filesPath, string shopCode, string tillCode, out string zipFileName, out string destTemporaryDirectory, bool zipFileInTempFolder = true)
    {
      // The name has the form S{shop}-T{till}-D followed by a yyyyMMdd date, a literal T and the
      // HHmmss time. For shop "12" and till "3" it starts "S12-T3-D".
      zipFileName = string.Format("S{0}-T{1}-{2}", shopCode, tillCode, DateTime.Now.ToString("DyyyyMMddTHHmmss"));
      destTemporaryDirectory = filesPath + "Temp/";
      string tempDirectory = destTemporaryDirectory;
      // The staging folder is Temp/{name}/ under filesPath. The zip goes next to it in Temp, or
      // directly in filesPath when zipFileInTempFolder is false.
      destTemporaryDirectory = destTemporaryDirectory + zipFileName + "/";
      if (zipFileInTempFolder == true)
      {
        zipFileName = tempDirectory + zipFileName + ".zip";
      }
      else
      {
        zipFileName = filesPath + zipFileName + ".zip";
      }

      // A folder left over from an earlier run with the same name is deleted, so staging always
      // starts empty.
      if (Directory.Exists(destTemporaryDirectory))
      {
        Directory.Delete(destTemporaryDirectory, recursive: true);
      }

      Directory.CreateDirectory(destTemporaryDirectory);
    }

    public static void CopyDirectory(string sourceDir, string destDir, bool recursive, string filter = null)
    {
      // A missing source is skipped silently, so optional folders need no check before the call.
      if (!Directory.Exists(sourceDir))
        return;

      //destDir must exist because if recursive == true and sourceDir has no child, it won't be created otherwise
      Directory.CreateDirectory(destDir);

      string[] files;
      if (filter == null)
        files = Directory.GetFiles(sourceDir);
      else
        files = Directory.GetFiles(sourceDir, filter);

      foreach (string sourceFile in files)
      {
        // destDir is concatenated, not combined, so it must end with a separator.
        string destFile = destDir + Path.GetFileName(sourceFile);
        //don't copy files twice
        //one may argue that we should still copy only newer files but currently
        //we just use this function to duplicate DB transaction files which are
        //never updated so not worth the effort but to be considered if we reuse
        //this function for other purposes
        if (!File.Exists(destFile))
          CopyFileRetry(sourceFile, destFile, 5);
      }

      //copy subfolders if requested
      if (recursive)
      {
        // Backslashes are normalised to "/" so that the prefix can be stripped from each subfolder
        // path below.
        sourceDir = sourceDir.Replace("\\", "/");
        if (!sourceDir.EndsWith("/"))
          sourceDir += "/";

        foreach (string subDir in Directory.GetDirectories(sourceDir))
        {
          string subdestDir = subDir.Replace("\\", "/");
          // For example, with sourceDir "C:/data/" and subDir "C:/data/logs", d becomes destDir +
          // "logs/".
          string d = destDir + subdestDir.Replace(sourceDir, "");
          if (!d.EndsWith("/"))
            d += "/";
          CopyDirectory(subDir, d, recursive, filter);
        }
      }
    }

    /// <summary>
    /// Returns false, after logging and showing a popup, if compression fails. On success only the
    /// staging folder is removed, and the zip stays in filesPath.
    /// </summary>
    public static bool BackupDataFiles(string iniFilePath, string filesPath, string shopCode, string tillCode)
    {
      string backupFileName;
      string destTemporaryDirectory;
      GetTempZipFileAndFolder(filesPath, shopCode, tillCode, out backupFileName, out destTemporaryDirectory, zipFileInTempFolder: false);

      //backup all files and folders from datafiles folder except for the temp folder
      foreach (string folder in Directory.GetDirectories(filesPath))
      {
        string folderName = Path.GetFileName(folder);

        //avoid copying during compression the files we're copying
        if (folderName.Equals("executables", StringComparison.OrdinalIgnoreCase) || folderName.Equals("temp", StringComparison.OrdinalIgnoreCase))
          continue;

        string sourceDir = folder;
        // A trailing separator is added because CopyDirectory appends file names directly.
        string destDir = Path.Combine(destTemporaryDirectory, folderName) + Path.DirectorySeparatorChar;
        CopyDirectory(sourceDir, destDir, recursive: true);
      }

      CopyFileRetry(iniFilePath, Path.Combine(destTemporaryDirectory, Path.GetFileName(iniFilePath)), 5);

      Trace.Log("CreateDataFilesBackup [2] creating zip file {0}", Path.GetFileName(backupFileName));
      List<string> zipFilesList = new List<string>();
      zipFilesList.Add(backupFileName);
      try
      {
        CompressionHelper.CompressAllFiles(backupFileName, destTemporaryDirectory, ref zipFilesList);
      }
      catch (Exception ex)
      {
        Trace.LogException(ex);
        PosPopup.Popup(ex.Message);
        try
        {
          Directory.Delete(destTemporaryDirectory, recursive: true);
          File.Delete(backupFileName);
        }
        catch (Exception)
        {
        }
        return false;
      }

      DeleteFolder(destTemporaryDirectory);
      return true;
    }

    /// <summary>
    /// Makes up to `retries` attempts and sleeps 100 ms after each failure. With retries at zero or
    /// below, no copy is tried and only the failure is logged. Setting attributes to Normal clears
    /// read-only and similar flags on the copy. Exceptions never leave this method.
    /// </summary>
    public static void CopyFileRetry(string sourceFile, string destFile, int retries)
    {
      int attempt = 0;
      bool success = false;
      while (!success && attempt < retries)
      {
        try
        {
          File.Copy(sourceFile, destFile, overwrite: true);
          File.SetAttributes(destFile, FileAttributes.Normal);
          success = true;
        }
        catch (Exception)
        {
          System.Threading.Thread.Sleep(100);
          attempt++;
        }
      }

      if (!success)
      {
        Trace.Trc("Unable to copy file {0} to {1}", sourceFile, destFile);
      }
    }

    private static void DeleteFolder(string tempFolderPath)
    {
      // Tries up to 10 times, 50 ms apart, and only when the folder is locked (IOException). A
      // missing folder ends the loop at once. Other exceptions propagate to the caller. After 10
      // locked attempts it returns silently.
      for (int attempt = 1; attempt <= 10; attempt++)
      {
        try
        {
          Directory.Delete(tempFolderPath, recursive: true);
          break; //no exception so we can quit the loop
        }
        catch (DirectoryNotFoundException)
        {
          break; //directory not found so no need to retry
        }
        // This happens when files are being previewed/edited
        // so we just wait a short period of time and retry 
        // a bit later
        catch (IOException)
        {
          Trace.Log("Lock prevent deletion of {0}! Attempt #{1}.", tempFolderPath, attempt);
          System.Threading.Thread.Sleep(50);
        }
      }
    }

    /// <summary>
    /// Deletes all subfolders of the folder except for the executables and journals ones
    /// </summary>
    public static void DeleteDataFiles(string filesPath)
    {
      // The name comparisons ignore case. A failure on one subfolder is logged and the loop goes
      // on to the next.
      foreach (string subDir in Directory.GetDirectories(filesPath))
      {
        string subDirName = Path.GetFileName(subDir);

        if (subDirName.Equals("executables", StringComparison.OrdinalIgnoreCase) || subDirName.Equals("Journals", StringComparison.OrdinalIgnoreCase))
          continue;

        try
        {
          DeleteFolder(subDir);
        }
        catch (Exception ex)
        {
          Trace.LogException(ex);
        }
      }
    }
  }
}
