/*
 * Presents a list of distribution media rows, each built on MediaDistrItemDistrUserControlModel,
 * and keeps the distribution-group picker hidden. CheckUserInput runs a fixed sequence of record
 * checks over the data table. Every check filters the records, but only the first one that finds
 * failures reports them through NotifyErrorMessage, because each report is guarded by retValue.
 * BulkInsert creates one model per file picked in a dialog and stacks a user control for each
 * below the existing rows. It then replaces all empty rows with a single fresh one and shows the
 * outcome for each file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;


namespace QUAVORIX.Admin
{
    public class MediaDistrListDistrUserControlPresenter : MediaDistrListBaseUserControlPresenter
    {
        public MediaDistrListDistrUserControlPresenter(IMediaDistrListBaseUserControlView view) : base(view)
        {
            _view = view;
        }

        public override void Initialize(DbController dbController, IDataFactory dataFactory, IUserControlFactory userControlFactory)
        {
            base.Initialize(dbController, dataFactory, userControlFactory);
            // FirstOrDefault yields null when no control has the name, and x?.Hide() then skips
            // it, so a missing combo box or label causes no error.
            new List<Control>
            {
                _view.ControlList.Find("cbDistrGrp", true).FirstOrDefault(),
                _view.ControlList.Find("lblDistrGrp", true).FirstOrDefault()
            }.ForEach(x => x?.Hide()); ;
        }

        protected override IListableItemModel CreateModel(DbDataTable dataTable, DbDataRecord parentRecord)
        {
            // Rows of this list get distribution models, built from the table, the parent record
            // and FilePathPrefix.
            return new MediaDistrItemDistrUserControlModel(dataTable, parentRecord, FilePathPrefix);
        }

        /// <summary>
        /// A record passes when it has an assigned file name, or else both an original file name
        /// and a URL; since &amp;&amp; binds tighter than ||, an empty assigned name with original
        /// "a.png" and an empty URL gives false.
        /// </summary>
        public bool IsUserInputRecordValid(DbDataRecord record)
        {
            var url = record.GetFieldValue<string>(MediaDistrItemDistrUserControlModel.DbFieldNameUrl);
            var originalFileName = record.GetFieldValue<string>(MediaDistrItemBaseUserControlModel.DbFieldNameOriginalFileName);
            return !string.IsNullOrEmpty(record.GetFieldValue<string>(MediaDistrItemBaseUserControlModel.DbFieldNameAssignedFilename)) ||
                !string.IsNullOrEmpty(originalFileName) && !string.IsNullOrEmpty(url);
        }

        /// <summary>
        /// Cheks if the user input in the ui is valid
        /// </summary>
        public override bool CheckUserInput()
        {
            bool retValue = true;
            if (DataTable != null)
            {
                var listOfRecord = DataTable.GetRecords();
                var invalidRecords = listOfRecord.Where(record => !IsUserInputRecordValid(record)).ToList();

                // retValue is true only until a check fails, so the user sees at most one error
                // message per call even when several checks find bad records.
                if (retValue && invalidRecords.Count > 0)
                {
                    retValue = false;
                    NotifyErrorMessage(Trl.T("Not all media have url or image:"), invalidRecords);
                }

                // This catches records with an assigned file name but no original name, which
                // passed the check above.
                invalidRecords = listOfRecord.Where(record => string.IsNullOrEmpty(record.GetFieldValue<string>(MediaDistrItemBaseUserControlModel.DbFieldNameOriginalFileName))).ToList();
                if (retValue && invalidRecords.Count > 0)
                {
                    retValue = false;
                    NotifyErrorMessage(Trl.T("Original file name empty:"), invalidRecords);
                }

                // Empty URLs pass, and a non-empty one must be an absolute, well-formed URI, so a
                // relative value such as "images/a.png" fails.
                Func<string, bool> isNullOrValidUri = uri => string.IsNullOrEmpty(uri) || Uri.IsWellFormedUriString(uri, UriKind.Absolute);
                invalidRecords = listOfRecord.Where(record => !isNullOrValidUri(record.GetFieldValue<string>(MediaDistrItemDistrUserControlModel.DbFieldNameUrl))).ToList();
                if (retValue && invalidRecords.Count > 0)
                {
                    retValue = false;
                    NotifyErrorMessage(Trl.T("Invalid uri(s):"), invalidRecords);
                }

                // A null original name makes the comparison null, which counts as false, so the
                // record is not flagged here; any character from Path.GetInvalidFileNameChars,
                // such as a path separator, flags it.
                invalidRecords = listOfRecord.Where(record => (record.GetFieldValue<string>(MediaDistrItemBaseUserControlModel.DbFieldNameOriginalFileName)?.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)).ToList();
                if (retValue && invalidRecords.Count > 0)
                {
                    retValue = false;
                    NotifyErrorMessage(Trl.T("Invalid filename(s):"), invalidRecords);
                }
                // Every record of a name group with two or more members is listed, so three rows
                // named "x.jpg" give three entries; default string equality makes "A.jpg" and
                // "a.jpg" distinct.
                invalidRecords = listOfRecord.GroupBy(r => r.GetFieldValue<string>(MediaDistrItemBaseUserControlModel.DbFieldNameOriginalFileName))
                    .Where(g => g.Count() > 1)
                    .SelectMany(g => g.ToList())
                    .ToList();
                if (retValue && invalidRecords.Count > 0)
                {
                    retValue = false;
                    NotifyErrorMessage(Trl.T("Duplicated filename(s):"), invalidRecords);
                }
            }
            // Focus goes to the list only when some check failed.
            if (!retValue)
            {
                SetFocus(_view.ListContainerControl);
            }
            return retValue;
        }

        /// <summary>
        /// Notifies error message with the invalid records
        /// </summary>
        protected void NotifyErrorMessage(string caption, IEnumerable<DbDataRecord> invalidRecords)
        {
            // The text is a heading with the caption, a blank line, then one "originalName - url"
            // line per record.
            StringBuilder failedFilenames = new StringBuilder();
            failedFilenames.AppendLine(Trl.T("Distribution warning: {0}", caption));
            failedFilenames.AppendLine("");
            foreach (var item in invalidRecords)
            {
                failedFilenames.AppendLine(item.GetFieldValue<string>(MediaDistrItemBaseUserControlModel.DbFieldNameOriginalFileName) + " - " + item.GetFieldValue<string>(MediaDistrItemDistrUserControlModel.DbFieldNameUrl));
            }
            var notifyMessage = new NotifyMessage(Trl.T("Warning"), failedFilenames.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            NotifyMessage(notifyMessage);
        }

        public override void BulkInsert()
        {
            // Nothing happens when _view does not implement the list view interface.
            if (!(_view is IMediaDistrListBaseUserControlView view))
            {
                return;
            }
            // The dialog has no filter and allows several files, and the using statement disposes
            // it after the if block.
            using (var ofd = new OpenFileDialog()
            {
                Multiselect = true
            })

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                var controls = _view.MediaUserControls;
                var bulkInsertItems = new List<BulkInsertItem>();
                // New rows start below the lowest existing bottom edge; with a border of 5 and a
                // lowest bottom at 120, the first new control goes at Y 125.
                int offset = _borderWidth;
                if (controls.Count > 0)
                {
                    offset += controls.Select(x => x.Location.Y + x.Size.Height).Max();
                }
                foreach (var filename in ofd.FileNames)
                {
                    BulkInsertItem item = new BulkInsertItem(filename);
                    bulkInsertItems.Add(item);
                    try
                    {
                        // Each file gets its own model and so its own record in DataTable.
                        IMediaDistrItemBaseUserControlModel mediaDistrItemModel = new MediaDistrItemDistrUserControlModel(DataTable, ParentRecord, FilePathPrefix);

                        // A file the model refuses is logged with the model's ErrorMessage, and an
                        // exception is caught per file, so one bad file does not stop the others.
                        if (mediaDistrItemModel.CanLoadFile(filename))
                        {
                            mediaDistrItemModel.LoadFile(filename);
                            var componentUserControl = CreateUserControl(mediaDistrItemModel, offset);
                            componentUserControl.LoadExtraRecordData(mediaDistrItemModel.DbDataRecord);
                            // The offset moves down by the control's height plus the border before
                            // the next file.
                            offset += componentUserControl.Size.Height + _borderWidth;
                            _view.ListContainerControl.Controls.Add(componentUserControl as UserControl);
                            item.Succeeded = true;
                        }
                        else
                        {
                            item.ErrorMsg = mediaDistrItemModel.ErrorMessage;
                        }
                    }
                    catch (Exception ex)
                    {
                        item.ErrorMsg = ex.Message;
                    }
                }

                // remove all empty rows
                foreach (var emptyRow in controls.Where(x => x.IsEmpty).ToList())
                {
                    // The loop walks a ToList copy, so Remove can change the view's rows while it
                    // runs.
                    Remove(emptyRow);
                }

                // add one empty row
                if (!_view.MediaUserControls.Any(x => x.IsEmpty))
                {
                    // One empty row stays available for further manual entry.
                    AddEmptyRow();
                }
                // The result lists every selected file with its success flag or error text.
                ShowBulkInsertResult(bulkInsertItems);
            }
        }
    }
}
