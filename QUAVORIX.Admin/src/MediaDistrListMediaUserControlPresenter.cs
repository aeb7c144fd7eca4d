/*
 * Presents a list of media rows, each built on MediaDistrItemMediaUserControlModel and tied to a
 * distribution group id. CheckUserInput runs four checks in order: a group must be assigned, the
 * original file name must be present, a group with more than one row needs exactly one default,
 * and file names must not repeat within a group. Each check is guarded by retValue, so only the
 * first failure shows a message. The DISTRIBUTION_GROUPS table is queried only when a message
 * needs group codes and descriptions. BulkInsert reads the group chosen in the bulk-insert area,
 * filters the file dialog by that group's extensions, and adds one row per loaded file with that
 * group id set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public class MediaDistrListMediaUserControlPresenter : MediaDistrListBaseUserControlPresenter
    {
        public MediaDistrListMediaUserControlPresenter(IMediaDistrListBaseUserControlView view) : base(view)
        {
            _view = view;
        }

        protected override IListableItemModel CreateModel(DbDataTable dataTable, DbDataRecord parentRecord)
        {
            // Rows of this list get media models, built from the table, the parent record and
            // FilePathPrefix.
            return new MediaDistrItemMediaUserControlModel(dataTable, parentRecord, FilePathPrefix);
        }
        public override bool CheckUserInput()
        {
            bool retValue = true;
            if (DataTable != null)
            {
                var list = DataTable.GetRecords();
                // A group id of 0 marks a row as having no group, and one such row fails the whole
                // check.
                if (list.Any(record => record.GetFieldValue<int>(MediaDistrItemBaseUserControlModel.DbFieldNameDistGrpId) == 0))
                {
                    retValue = false;
                    var notifyMessage = new NotifyMessage(
                        Trl.T("Warning"),
                        Trl.T("Distribution media warning:\r\nNot all distribution group have been defined"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    NotifyMessage(notifyMessage);
                }

                if (retValue)
                {
                    // This runs only when every row has a group, so each call shows a single
                    // message.
                    if (list.Any(record => string.IsNullOrEmpty(record.GetFieldValue<string>(MediaDistrItemBaseUserControlModel.DbFieldNameOriginalFileName))))
                    {
                        retValue = false;
                        var notifyMessage = new NotifyMessage(
                            Trl.T("Warning"),
                            Trl.T("Distribution media warning:\r\nNot all medias have been defined"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        NotifyMessage(notifyMessage);
                    }
                }


                DbDataTable distrGrp = null;
                // The records are grouped by group id once, and both checks below use this
                // dictionary; it is built even when an earlier check already failed.
                var distGrpIdWithRecords = list.GroupBy(record => record.GetFieldValue<int>(MediaDistrItemBaseUserControlModel.DbFieldNameDistGrpId)).ToDictionary(x => x.Key, y => y.ToList());
                if (retValue)
                {
                    // A group fails when it has more than one record and the number of records
                    // with IsDefault above 0 is not exactly one; a group of three with none or two
                    // marked fails, while a single-record group passes whatever its flag.
                    var distGrpIdsDflt = distGrpIdWithRecords.Where(g => g.Value.Where(x => SafeConvert.ToInt32(x.GetFieldValue<object>(MediaDistrItemBaseUserControlModel.DbFieldNameIsDefault)) > 0).Count() != 1 && g.Value.Count > 1)
                        .Select(x => x.Key).ToList();

                    if (distGrpIdsDflt.Count > 0)
                    {
                        retValue = false;
                        if (distrGrp == null)
                        {
                            // All distribution groups are loaded so the message can show each
                            // failing group's code and description.
                            distrGrp = Globals.SelectTable("SELECT * FROM DISTRIBUTION_GROUPS ");
                        }
                        // Only groups whose ID is among the failing ids are listed, and a failing
                        // id with no matching group row adds no line.
                        var listError = distrGrp.GetRecords().Where(x => distGrpIdsDflt.Contains(x.ID)).ToList();
                        var failedDistGroupIds = new StringBuilder(Trl.T("Following Distribution groups have not default image properly selected:"));
                        failedDistGroupIds.AppendLine();
                        failedDistGroupIds.AppendLine();
                        foreach (var record in listError)
                        {
                            // Each failing group appears as one "CODE - DESCRIPTION" line.
                            failedDistGroupIds.AppendLine(string.Format("{0} - {1} ", record["CODE"], record["DESCRIPTION"]));
                        }
                        var notifyMessage = new NotifyMessage(
                            Trl.T("Warning"),
                            failedDistGroupIds.ToString(),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        NotifyMessage(notifyMessage);
                    }
                }

                if (retValue)
                {
                    var invalidFileNamesInDistGroups = new Dictionary<int, List<string>>();
                    foreach (var distGrpWithRecords in distGrpIdWithRecords)
                    {
                        // This collects the original file names that occur more than once within
                        // one group, each name once; a group with "a.png" twice and "b.png" once
                        // yields ["a.png"], and the same name in two different groups is allowed.
                        var listOfDuplicated = distGrpWithRecords.Value.Select(r => r.GetFieldValue<string>(MediaDistrItemBaseUserControlModel.DbFieldNameOriginalFileName)).
                            GroupBy(x => x)
                            .Where(g => g.Count() > 1)
                            .Select(k => k.Key).ToList();


                            if (listOfDuplicated.Count > 0)
                            {
                                // Only groups that have duplicates get an entry, so an empty
                                // dictionary means the check passed.
                                invalidFileNamesInDistGroups[distGrpWithRecords.Key] = listOfDuplicated;
                            }

                    }
                    if (invalidFileNamesInDistGroups.Count() > 0)
                    {
                        retValue = false;
                        if (distrGrp == null)
                        {
                            distrGrp = Globals.SelectTable("SELECT * FROM DISTRIBUTION_GROUPS ");
                        }
                        var failedDuplicatedFiles = new StringBuilder(Trl.T("Following Distribution groups have duplicated images:"));
                        failedDuplicatedFiles.AppendLine();
                        foreach (var item in invalidFileNamesInDistGroups)
                        {
                            var record = distrGrp.GetRecordByID(item.Key);
                            // Each group block starts with a blank line and its "CODE -
                            // DESCRIPTION" heading, then lists its duplicate names indented by
                            // three spaces.
                            failedDuplicatedFiles.AppendLine();
                            failedDuplicatedFiles.AppendLine(string.Format("{0} - {1} ", record["CODE"], record["DESCRIPTION"]));
                            foreach (var fileName in item.Value)
                            {
                                failedDuplicatedFiles.AppendLine("   " + fileName);
                            }
                        }

                        var notifyMessage = new NotifyMessage(
                            Trl.T("Warning"),
                            failedDuplicatedFiles.ToString(),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        NotifyMessage(notifyMessage);
                    }
                }
            }
            // Focus goes to the list only when some check failed.
            if (!retValue)
            {
                SetFocus(_view.ListContainerControl);
            }
            return retValue;
        }

        public override void BulkInsert()
        {
            // Nothing happens when _view does not implement the list view interface.
            if (!(_view is IMediaDistrListBaseUserControlView view))
            {
                return;
            }

            // The group comes from the cbDistrGrp combo box inside GgBulkInsert; a missing
            // control, or one that is not a DbSearchComboBox, passes null to SafeConvert.ToInt32,
            // and only a positive result continues.
            var distGrpId = SafeConvert.ToInt32((view.GgBulkInsert.Controls.Find("cbDistrGrp", true).FirstOrDefault() as DbSearchComboBox)?.DbValue);
            if (distGrpId > 0)
            {
                // This model is used only to build the dialog's extension filter for the chosen
                // group, and it adds no row.
                var tempModel = new MediaDistrItemMediaUserControlModel(DataTable, ParentRecord, FilePathPrefix);

                using (var ofd = new OpenFileDialog()
                {
                    Multiselect = true,
                    Filter = tempModel.GetFileExtension(distGrpId)
                })

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    var controls = _view.MediaUserControls;
                    var bulkInsertItems = new List<BulkInsertItem>();
                    // New rows start below the lowest existing bottom edge plus _borderWidth, and
                    // each added control moves the offset by its height plus the border.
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
                            IMediaDistrItemBaseUserControlModel mediaDistrItemModel = new MediaDistrItemMediaUserControlModel(DataTable, ParentRecord, FilePathPrefix);
                            // The group id is set on each new record before loading, so every
                            // inserted row belongs to the group chosen for the bulk insert.
                            mediaDistrItemModel.SetField(MediaDistrItemBaseUserControlModel.DbFieldNameDistGrpId, distGrpId);

                            // A refused file is logged with the model's ErrorMessage, and an
                            // exception is caught per file, so the loop always goes on to the next
                            // file.
                            if (mediaDistrItemModel.CanLoadFile(filename))
                            {
                                mediaDistrItemModel.LoadFile(filename);
                                var componentUserControl = CreateUserControl(mediaDistrItemModel, offset);
                                componentUserControl.LoadExtraRecordData(mediaDistrItemModel.DbDataRecord);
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
                    foreach (var emptyRow in _view.MediaUserControls.Where(x => x.IsEmpty).ToList())
                    {
                        // The view's rows are read again here, and the ToList copy lets Remove
                        // change them during the loop.
                        Remove(emptyRow);
                    }

                    // add one empty row
                    if (!_view.MediaUserControls.Any(x => x.IsEmpty))
                    {
                        // One empty row stays available for further manual entry.
                        AddEmptyRow();
                    }
                    ShowBulkInsertResult(bulkInsertItems);
                }
            }
            else
            {
                // Without a positive group id no dialog opens, and the user is told to pick a
                // group first.
                var notifyMessage = new NotifyMessage(
                    Trl.T("Bulk insert result"),
                    Trl.T("Select the distribution group for the bulk insert"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                NotifyMessage(notifyMessage);
            }
        }
    }
}
