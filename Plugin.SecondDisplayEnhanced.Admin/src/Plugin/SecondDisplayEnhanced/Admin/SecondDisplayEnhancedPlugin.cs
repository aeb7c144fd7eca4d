/*
 * Adds a "Second display" tab to the tills admin form and exports the files that second displays
 * use. Register hooks two plugin manager events: form initialization and additional-data export.
 * When a TillsForm initializes, the plugin builds a tab with a template combo and a scheduling
 * grid, both bound to the form's db controller, and its assign handler shows the tab only for some
 * till types. On export, the gzipped snapshot is unpacked into a temporary SQLite database, and
 * the shop's second-display files listed there are fetched into a per-shop folder beside the
 * export file, zipped, and reported if any are missing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTab;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Compression;
using QUAVORIX.Compression.Checksums;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.Server.FileDistributionManager;
using IPlugin = QUAVORIX.Admin.Plugins.IPlugin;
using KeyboardTypes = QUAVORIX.Admin.KeyboardConfig.KeyboardTypes;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.SecondDisplayEnhanced.Admin
{
    public class SecondDisplayEnhancedPlugin : IPlugin
    {
        /// <summary>
        /// Created by PM_OnFormBaseInitialized for each TillsForm and read by
        /// dbController_AssignUnboundedControls. It stays null until a tills form has initialized,
        /// and it holds the page of the most recent tills form.
        /// </summary>
        private XtraTabPage tabSecondDisplay;

        /// <summary>
        /// Registers "seconddisplay" as a plugin that can be deactivated and subscribes to the two
        /// plugin manager events. The result is false on every call.
        /// </summary>
        public bool Register(PluginManager PM, MainForm mainForm)
        {
            QUAVORIX.Admin.Admin.AddDeactivablePlugin("seconddisplay", "Second display", "seconddisplay");

            PM.OnFormBaseInitialized += PM_OnFormBaseInitialized;
            PM.OnExportAdditionalData += PM_OnExportAdditionalData;

            return false;
        }

        private void PM_OnFormBaseInitialized(FormBase form)
        {
            if (form is TillsForm)
            {
                // Subscribed before the tab exists. The handler returns early while
                // tabSecondDisplay is null, so a record assigned before the page is built changes
                // nothing.
                form.dbController.AssignUnboundedControls += new TableHandlingEvent(dbController_AssignUnboundedControls);

                // The form must contain a control named "tabControl" of type XtraTabControl
                // somewhere in its control tree. LookForControl searches the whole tree, not only
                // direct children.
                var tabControl = LookForControl(form, "tabControl") as XtraTabControl;
                tabSecondDisplay = new XtraTabPage();
                tabControl.TabPages.AddRange(new XtraTabPage[] { tabSecondDisplay });

                var grdSecondDisplayScheduling = new DbGrid();
                var vwSecondDisplayScheduling = new DevExpress.XtraGrid.Views.Grid.GridView();
                var lblSecondDisplay = new QUAVORIXLabelControl();
                var cbSecondDisplay = new DbComboBox();

                //
                // grdSecondDisplay
                //
                grdSecondDisplayScheduling.CanMerge = true;
                grdSecondDisplayScheduling.ChildGrids = new DbGrid[0];
                // The DAY_OF_WEEK combo stores 1 to 7 for Monday to Sunday, 8 for Monday/Friday, 9
                // for the weekend and 10 for every day. The template column looks up the same
                // "code description" text that the combo box below uses.
                grdSecondDisplayScheduling.DbColumns.AddRange(new GridColumnData[]
                {
                    new GridColumnData("DAY_OF_WEEK", Trl.T("Day of week"), null, DbSearchMode.Like, new ComboItem[]
                        {
                            new ComboItem(10, Trl.T("Everyday")),
                            new ComboItem(1, Trl.T("Monday")),
                            new ComboItem(2, Trl.T("Tuesday")),
                            new ComboItem(3, Trl.T("Wednesday")),
                            new ComboItem(4, Trl.T("Thursday")),
                            new ComboItem(5, Trl.T("Friday")),
                            new ComboItem(6, Trl.T("Saturday")),
                            new ComboItem(7, Trl.T("Sunday")),
                            new ComboItem(8, Trl.T("Monday/Friday")),
                            new ComboItem(9, Trl.T("Weekend"))
                        }
                    ),
                    new GridColumnData("START_TIME", Trl.T("From time"), null, DbSearchMode.Like, null),
                    new GridColumnData("END_TIME", Trl.T("To time"), null, DbSearchMode.Like, null),
                    new GridColumnData("VALID_FROM", Trl.T("From date"), null, DbSearchMode.Like, null, "", null, false, Int32.MaxValue, ColumnModes.Normal, null, Color.Red),
                    new GridColumnData("VALID_TO", Trl.T("To date"), null, DbSearchMode.Like, null, "", null, false, Int32.MaxValue, ColumnModes.Normal, null, Color.Red),
                    new GridColumnData("SECOND_DISPLAY_ID", Trl.T("Template"), new string[] { "SELECT id,CAST(code AS VARCHAR(30))||' '||description", "FROM second_displays", "ORDER BY code" },
                        DbSearchMode.Like, null, "", null, false, Int32.MaxValue, ColumnModes.Normal, null, Color.Red)
                });
                // The grid edits SECOND_DISPLAY_SCHEDULING rows through the form's own controller.
                // TILL_ID is named as the column that ties those rows to the till being edited.
                grdSecondDisplayScheduling.DbController = form.dbController;
                grdSecondDisplayScheduling.DbTableName = "SECOND_DISPLAY_SCHEDULING";
                grdSecondDisplayScheduling.ForeignKeyField = "TILL_ID";
                grdSecondDisplayScheduling.Location = new System.Drawing.Point(4, 62);
                grdSecondDisplayScheduling.MainView = vwSecondDisplayScheduling;
                grdSecondDisplayScheduling.Name = "grdSecondDisplayScheduling";
                // Rows sort numerically by day, then by start time. A row with day 10 (Everyday)
                // therefore appears after the weekday and weekend rows, not first.
                grdSecondDisplayScheduling.OrderBy = "day_of_week,start_time";
                grdSecondDisplayScheduling.Size = new System.Drawing.Size(565, 264);
                grdSecondDisplayScheduling.TabIndex = 12;
                grdSecondDisplayScheduling.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                    vwSecondDisplayScheduling});
                // The grid and its view reference each other: MainView and ViewCollection are set
                // on the grid, and GridControl on the view. This lets the view render this grid's
                // data.
                vwSecondDisplayScheduling.GridControl = grdSecondDisplayScheduling;
                vwSecondDisplayScheduling.Name = "vwSecondDisplayScheduling";
                vwSecondDisplayScheduling.OptionsCustomization.AllowFilter = false;
                vwSecondDisplayScheduling.OptionsCustomization.AllowGroup = false;
                vwSecondDisplayScheduling.OptionsMenu.EnableColumnMenu = false;
                vwSecondDisplayScheduling.OptionsMenu.EnableFooterMenu = false;
                vwSecondDisplayScheduling.OptionsMenu.EnableGroupPanelMenu = false;
                vwSecondDisplayScheduling.OptionsView.EnableAppearanceEvenRow = true;
                vwSecondDisplayScheduling.OptionsView.EnableAppearanceOddRow = true;
                // New rows are typed into an empty row at the bottom of the grid.
                vwSecondDisplayScheduling.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
                vwSecondDisplayScheduling.OptionsView.ShowGroupPanel = false;

                //
                // lblSecondDisplay
                //
                lblSecondDisplay.BackColor = System.Drawing.Color.Transparent;
                lblSecondDisplay.Location = new System.Drawing.Point(3, 16);
                lblSecondDisplay.Name = "lblSecondDisplay";
                lblSecondDisplay.Size = new System.Drawing.Size(120, 26);
                lblSecondDisplay.TabIndex = 11;
                lblSecondDisplay.Text = Trl.T("Second display");
                lblSecondDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

                //
                // cbSecondDisplay
                //
                cbSecondDisplay.ComboFillSql = new string[] { "SELECT id,CAST(code AS VARCHAR(30))||' '||description", "FROM second_displays", "ORDER BY code" };
                cbSecondDisplay.DbController = form.dbController;
                cbSecondDisplay.DbFieldName = "SECOND_DISPLAY_ID";
                // Linking the label to the combo lets the combo control that label alongside
                // itself.
                cbSecondDisplay.LabelControl = lblSecondDisplay;
                cbSecondDisplay.Location = new System.Drawing.Point(129, 16);
                cbSecondDisplay.Name = "cbSecondDisplay";
                cbSecondDisplay.Size = new System.Drawing.Size(239, 20);

                tabSecondDisplay.Controls.Add(grdSecondDisplayScheduling);
                tabSecondDisplay.Controls.Add(lblSecondDisplay);
                tabSecondDisplay.Controls.Add(cbSecondDisplay);
                tabSecondDisplay.Name = "tabSecondDisplay";
                tabSecondDisplay.Size = new System.Drawing.Size(573, 389);
                tabSecondDisplay.Text = Trl.T("Second display");

                // AddRange appended the page at the end of the tab control's Controls collection.
                // This moves it to index 0 of that collection.
                tabControl.Controls.SetChildIndex(tabSecondDisplay, 0);
            }
        }

        /// <summary>
        /// Runs when the form's controller assigns unbound controls for a record. It reads
        /// TILL_TYPE from the first record and shows the page only for Touch, SelfOrdering and
        /// EnhancedTouch tills, hiding it for every other type. An empty table leaves visibility as
        /// it was.
        /// </summary>
        private void dbController_AssignUnboundedControls(DbDataTable table)
        {
            if (null == tabSecondDisplay)
                return;

            if (0 != table.RecordCount)
            {
                var rawTillType = Convert.ToInt32(table.GetRecord(0)["TILL_TYPE"]);
                // Enum.ToObject accepts any integer. A TILL_TYPE with no matching KeyboardTypes
                // member matches no case and falls through to hiding the page.
                var tillType = (KeyboardTypes)Enum.ToObject(typeof(KeyboardTypes), rawTillType);

                switch (tillType)
                {
                    case KeyboardTypes.Touch:
                    case KeyboardTypes.SelfOrdering:
                    case KeyboardTypes.EnhancedTouch:
                        tabSecondDisplay.PageVisible = true;
                        // Returning here skips the line that hides the page.
                        return;
                }

                tabSecondDisplay.PageVisible = false;
            }
        }

        /// <summary>
        /// Depth-first, pre-order search. Each child is checked by name before its descendants, the
        /// first match found is returned, and null is returned when no control in the tree has that
        /// name.
        /// </summary>
        private Control LookForControl(Control container, string controlName)
        {
            foreach (Control control in container.Controls)
            {
                if (control.Name == controlName)
                    return control;

                Control recursedControl = LookForControl(control, controlName);
                if (recursedControl != null)
                    return recursedControl;
            }

            return null;
        }

        /// <summary>
        /// Runs only when the export file at path exists, because its directory is the root for
        /// every output. snapshot is gzipped data that is written to a temporary file and then
        /// opened as a SQLite database. shopId selects which shop's files are gathered.
        /// </summary>
        private static void PM_OnExportAdditionalData(string path, byte[] snapshot, int shopId)
        {
            if (!File.Exists(path))
                return;

            GenericDbConnection connection = null;
            string tempFile = null;
            try
            {
                // The temporary file receives the unpacked snapshot and is deleted in the finally
                // block, whether or not the export succeeds.
                tempFile = Path.GetTempFileName();
                CompressionHelper.GZipArrayToFile(snapshot, tempFile, false);
                // Create=true and Synchronous=Off are passed to the SQLite provider for the
                // unpacked copy.
                connection = new GenericDbConnection(ProviderType.SQLite, $@"Data Source={tempFile};Synchronous=Off;Create=true");
                connection.Open();

                var command = connection.CreateCommand();
                // Include only files that have also been assigned to a second displays
                command.CommandText = $@"SELECT DISTINCT s.code shop_code, ds.subdirectory, di.original_filename, di.assigned_filename, di.file_crc, di.file_size " +
                                      $@"FROM distribution_items di " +
                                      $@" INNER JOIN distribution_sets ds ON (di.distribution_set_id = ds.id) " +
                                      $@" INNER JOIN secdisp_info_texts sit ON (sit.function_num = 13 AND sit.data_id = ds.id) " +
                                      $@" INNER JOIN tills tl ON (sit.second_display_id = tl.second_display_id) " +
                                      $@" INNER JOIN shops s ON (s.id = tl.shop_id) " +
                                      $@"WHERE tl.shop_id = {shopId} ";
                // DISTINCT removes repeats that arise when several tills or info texts point to
                // the same distribution item.
                var distFiles = command.ExecuteDataTable();
                // The shop code is read on its own so it is set even when no file rows are
                // returned. The archive name below needs it in that case too.
                command.CommandText = $@"SELECT code FROM shops WHERE id = {shopId}";
                var shopCode = SafeConvert.ToString(command.ExecuteScalar());

                FileInfo fi = new FileInfo(path);
                var missingFiles = new List<string>();

                foreach (DataRow row in distFiles.Rows)
                {
                    try
                    {
                        // Each row carries the code of the same shop, because of the WHERE on
                        // tl.shop_id, so overwriting shopCode here leaves the archive name
                        // unchanged.
                        shopCode = SafeConvert.ToString(row["shop_code"]);
                        var subDir = SafeConvert.ToString(row["subdirectory"]);
                        var assignedFile = SafeConvert.ToString(row["assigned_filename"]);
                        var originalFile = SafeConvert.ToString(row["original_filename"]);
                        // For an export in C:\exp with shop code 12 and subdirectory "\logos", the
                        // path is first "C:\exp\s12_FileRepository\\logos". The Replace below
                        // collapses it to "C:\exp\s12_FileRepository\logos".
                        var localDir = fi.DirectoryName + $@"\s{shopCode}_FileRepository\" + subDir;
                        localDir = localDir.Replace(@"\\", @"\");
                        var originalPath = Path.Combine(localDir, originalFile);
                        var localPath = Path.Combine(localDir, assignedFile);
                        var fileCrc = SafeConvert.ToInt32(row["file_crc"]);
                        var fileSize = SafeConvert.ToInt64(row["file_size"]);

                        if (!Directory.Exists(localDir))
                            Directory.CreateDirectory(localDir);

                        // The file is requested under its original name inside localDir and moved
                        // to its assigned name afterwards, if it arrives.
                        var result = DistributionClient.GetFile(new DbAccess(), originalPath, subDir, assignedFile, fileCrc, fileSize);

                        // Missing files are collected for the warning at the end. The loop keeps
                        // going with the next row instead of aborting the export.
                        if (result != DistributionClient.GetFileResults.OK)
                        {
                            missingFiles.Add(assignedFile);
                            Trace.Trc("OnExportAdditionalData, SecondDisplayEnhanced plugin: unable to findremote file {0}", assignedFile);
                        }

                        // Rename the downloaded file to its assigned name
                        if (File.Exists(originalPath))
#pragma warning disable S2589
                            File.Move(originalPath, localPath);
#pragma warning restore S2589
                    }
                    catch (Exception e)
                    {
                        // Catching per row keeps one failing file from stopping the rest. A row
                        // that throws here is logged but not added to missingFiles, so the warning
                        // does not count it. A File.Move onto an existing assigned name throws and
                        // ends up here.
                        Trace.LogException(e);
                    }
                }

                // Compress the shop's file repository folder
                CompressFiles(fi.DirectoryName + $@"\s{shopCode}_SecondDisplayFiles.exp", fi.DirectoryName, true, $@"s{shopCode}_FileRepository", false, "*");

                // With 5 rows returned and 2 failed fetches, the warning reads "5 files in total,
                // 2 files are missing" for the shop's code.
                if (missingFiles.Count > 0)
                {
                    var message =
                        Trl.T("Unable to retrieve all remote files for Shop {0}.\n" +
                            "{1} files in total, {2} files are missing.", shopCode, distFiles.Rows.Count, missingFiles.Count);
                    QUAVORIXMessageBox.Show(message,
                        Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // Errors outside the per-row loop, such as unpacking, opening the database or
                // zipping, end the export here and are logged. The finally block still runs.
                Trace.LogException(ex, true);
            }
            finally
            {
                // The connection is closed before the temporary file is deleted, because the
                // SQLite connection holds that file open.
                if (connection != null)
                    connection.Close();

                if (tempFile != null)
                {
                    try
                    {
                        // A failed delete is only logged, so cleanup never raises an error out of
                        // the event handler.
                        File.Delete(tempFile);
                    }
                    catch (Exception e)
                    {
                        Trace.LogException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the number of files added to the archive. The zip file is created only when the
        /// first matching file is found, so when nothing matches, no archive file is written and
        /// the result is 0. With compressSubDirectories, only files inside the matching
        /// subdirectories of baseDirectory and their descendants are taken, not files lying
        /// directly in baseDirectory. Entry names are relative to baseDirectory.
        /// </summary>
        private static int CompressFiles(string zipFileName, string baseDirectory,
            bool compressSubDirectories, string subDirectoriesPattern, bool deleteCompressedFiles,
            params string[] searchPatterns)
        {
            int result = 0;
            QUAVORIX.Compression.Zip.ZipOutputStream zipStream = null;
            var fileNames = new StringCollection();
            try
            {
                if (subDirectoriesPattern == "")
                    subDirectoriesPattern = "*"; // Directory.GetDirectories() doesn't accept empty patterns

                string[] directories;
                // With base C:\exp and pattern "s12_FileRepository", this yields
                // C:\exp\s12_FileRepository followed by every folder nested beneath it, at any
                // depth.
                if (compressSubDirectories)
                    directories = Directory.GetDirectories(baseDirectory, subDirectoriesPattern).SelectMany(d => new[] { d }.Concat(Directory.GetDirectories(d, "*", SearchOption.AllDirectories))).ToArray(); // the files lie in <shop>_FileRepository\<set subdirectory>
                else
                    directories = new string[] { baseDirectory };

                foreach (string directory in directories)
                {
                    foreach (string searchPattern in searchPatterns)
                    {
                        foreach (string fileName in Directory.GetFiles(directory, searchPattern))
                        {
                            // Opening the archive lazily is what leaves no empty zip behind when
                            // no file matches.
                            if (zipStream == null)
                            {
                                zipStream = new QUAVORIX.Compression.Zip.ZipOutputStream(File.Create(zipFileName));
                                // 6 is a mid-range deflate level on a 0 to 9 scale.
                                zipStream.SetLevel(6);
                            }

                            // For the file "C:\exp\s12_FileRepository\logos\a.png" with base
                            // "C:\exp", the directory becomes "\s12_FileRepository\logos". The
                            // leading separator is then stripped, giving the entry
                            // "s12_FileRepository\logos\a.png".
                            string entryName = Path.Combine(Path.GetDirectoryName(fileName).Replace(baseDirectory, ""), Path.GetFileName(fileName));
                            if (entryName.StartsWith(Path.DirectorySeparatorChar.ToString()))
                                entryName = entryName.Substring(1);

                            AddFileToZip(zipStream, fileName, entryName);

                            // Paths are only collected here. Deleting happens after the archive
                            // has been finished and closed.
                            if (deleteCompressedFiles)
                                fileNames.Add(fileName);

                            result++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is traced and the exception rethrown to the caller. The finally
                // block still finishes and closes whatever archive was started.
                Trace.Trc(ex.Message);
                throw;
            }
            finally
            {
                if (zipStream != null)
                {
                    // Finish completes the archive structure before Close releases the underlying
                    // file stream.
                    zipStream.Finish();
                    zipStream.Close();
                }
            }

            // Runs only when deleteCompressedFiles was true and at least one file was archived,
            // which the export caller never requests.
            if (fileNames.Count > 0)
            {
                for (int i = 0; i < fileNames.Count; i++)
                {
                    File.Delete(fileNames[i]);
                }
                
                // Delete empty directories
                foreach (string directory in Directory.GetDirectories(baseDirectory, subDirectoriesPattern))
                {
                    // Only the matching top-level subdirectories are checked, and each is removed
                    // only when it has neither files nor folders. A folder that still holds an
                    // empty nested folder stays.
                    if (Directory.GetFiles(directory).Length == 0 && Directory.GetDirectories(directory).Length == 0)
                        Directory.Delete(directory);
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the file twice. The first pass computes its CRC-32, so the entry header can carry
        /// the CRC and size before any data. The second pass writes the bytes into the entry. The
        /// entry time is the current time, not the file's own timestamp.
        /// </summary>
        private static void AddFileToZip(QUAVORIX.Compression.Zip.ZipOutputStream zipStream, string fileName, string zipFileName)
        {
            using (FileStream fileStream = File.OpenRead(fileName))
            {
                byte[] buffer = new byte[8192];
                int sourceBytes;

                Crc32 crc = new Crc32();
                crc.Reset();

                while ((sourceBytes = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    crc.Update(buffer, 0, sourceBytes);
                }

                // Without rewinding, the second read loop would start at the end of the stream and
                // the entry would get no data.
                fileStream.Position = 0;
                var entry = new QUAVORIX.Compression.Zip.ZipEntry(zipFileName)
                {
                    DateTime = DateTime.Now,
                    Size = fileStream.Length,
                    Crc = crc.Value
                };
                // Opening the entry first makes the following writes that entry's contents.
                zipStream.PutNextEntry(entry);

                while ((sourceBytes = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    zipStream.Write(buffer, 0, sourceBytes);
                }
            }
        }
    }
}
