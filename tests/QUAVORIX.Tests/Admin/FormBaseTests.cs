using System;
using System.Data;
using System.Linq;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using Xunit;

namespace QUAVORIX.Tests
{
    /// <summary>
    /// A table form of the Admin (not shown) on the central database: a new record saved and read
    /// back, the search list, and a form without permission to write.
    /// </summary>
    public class FormBaseTests
    {
        private class CommentsTestForm : FormBase
        {
            public readonly DbTextEdit edCode = new DbTextEdit { Name = "edCode", DbFieldName = "CODE", EditType = TextEditEditTypes.Integer, SearchMode = DbSearchMode.Equal };
            public readonly DbMultiLanguageEdit medDescription = new DbMultiLanguageEdit { Name = "medDescription", DbFieldName = "DESCRIPTION", SearchMode = DbSearchMode.Like };
            public readonly DbCheckEdit chkEditable = new DbCheckEdit { Name = "chkEditable", DbFieldName = "EDITABLE", DefaultValue = true };

            public CommentsTestForm()
            {
                Name = "CommentsTestForm";
                dbController.DbTableName = "COMMENTS";
                dbController.DbLanguageTableName = "LAN_COMMENTS";
                dbController.DbSearchTableAlias = "c";
                dbController.SearchColumnNames = new[] { "Code", "Description" };
                dbController.SearchStatement = new[] { "SELECT c.id, c.code, c.description", "FROM comments c", "ORDER BY c.code" };
                foreach (IDbControl control in new IDbControl[] { edCode, medDescription, chkEditable })
                {
                    control.DbController = dbController;
                    pnlControls.Controls.Add(control.Control);
                }
            }

            public DataTable SearchRows => (DataTable)grdSearch.DataSource;

            public void ShowRow(int rowHandle)
            {
                vwSearch.ClearSelection();
                vwSearch.FocusedRowHandle = rowHandle;
                vwSearch.SelectRow(rowHandle);
            }
        }

        [Fact]
        public void NewRecordIsSavedAndReadBack()
        {
            using (var db = new AdminDatabase("comments", "lan_comments", "admin_modification_log", "admin_modification_fields"))
            using (var form = new CommentsTestForm())
            {
                bool checkedInput = false;
                form.dbController.CheckUserInput += () => checkedInput = true;
                form.ActionInsert();
                Assert.Equal(1, form.chkEditable.DbValue);
                form.edCode.Text = "42";
                form.medDescription.Text = "Extra cheese";
                Assert.True(form.ActionUpdate());
                Assert.True(checkedInput);

                int id = form.dbController.SelectedRecords.GetRecord(0).ID;
                DbDataRecord saved = Globals.SelectRecord("comments", id);
                Assert.Equal(42, Convert.ToInt32(saved["code"]));
                Assert.Equal("Extra cheese", saved["description"]);
                Assert.Equal(1m, Convert.ToDecimal(saved["editable"]));
                Assert.False(form.dbController.IsDataModified(null));

                var changedByProgram = new System.Collections.Generic.List<bool>();
                form.edCode.OnFieldChanged += (field, value) => changedByProgram.Add(FormBase.IsCalledByAQuavorixRoutine());
                form.ActionClear();
                Assert.Equal("", form.edCode.Text);
                form.medDescription.Text = "cheese";
                form.ActionSearch();
                Assert.Single(form.SearchRows.Rows);
                Assert.Equal(id, Convert.ToInt32(form.SearchRows.Rows[0]["ID"]));
                Assert.Equal("42", form.edCode.Text);
                Assert.Equal("Extra cheese", form.medDescription.Text);

                Assert.True(changedByProgram.Count > 0 && changedByProgram.All(b => b));
                form.edCode.Text = "43";
                Assert.False(changedByProgram.Last());
                form.edCode.Text = "42";
                form.medDescription.Text = "Double cheese";
                Assert.True(form.dbController.IsDataModified(null));
                Assert.True(form.ActionUpdate());
                Assert.Equal("Double cheese", Globals.SelectRecord("comments", id)["description"]);
                Assert.Equal("Double cheese", form.SearchRows.Rows[0]["DESCRIPTION"]);
            }
        }

        [Fact]
        public void FormWithoutPermissionWritesNothing()
        {
            using (var db = new AdminDatabase("comments", "lan_comments"))
            using (var form = new CommentsTestForm())
            {
                form.ReadOnly = true;
                Assert.False(form.EnableToolbarUpdate);
                Assert.False(form.EnableToolbarInsert);
                form.dbController.AddRecord(0);
                form.edCode.Text = "7";
                Assert.False(form.ActionUpdate());
                Assert.Equal(0L, Convert.ToInt64(Globals.Server.ExecuteScalar(db.Alias, "SELECT COUNT(*) FROM comments")));
            }
        }

        [Fact]
        public void RecordReadOnlyForTheOperatorIsLocked()
        {
            using (var db = new AdminDatabase("comments", "lan_comments"))
            using (var form = new CommentsTestForm())
            {
                db.Execute("INSERT INTO comments (id, code, description, editable) VALUES (1, 7, 'Theirs', 1), (2, 8, 'Mine', 1)");
                form.dbController.SearchStatement = new[] { "SELECT c.id, c.code, c.description, CASE WHEN c.code = 7 THEN '1' ELSE '0' END AS READONLY", "FROM comments c", "ORDER BY c.code" };
                form.ActionSearch();
                Assert.Equal("7", form.edCode.Text);
                Assert.True(form.IsSelectionReadOnly());
                Assert.False(form.EnableToolbarUpdate);
                Assert.False(form.EnableToolbarDelete);
                Assert.True(form.edCode.ReadOnly);
                Assert.False(form.ActionUpdate());

                form.ShowRow(1);
                Assert.Equal("8", form.edCode.Text);
                Assert.True(form.EnableToolbarUpdate);
                Assert.False(form.edCode.ReadOnly);
                form.medDescription.Text = "Still mine";
                Assert.True(form.ActionUpdate());
                Assert.Equal("Still mine", Globals.SelectRecord("comments", 2)["description"]);
                Assert.Equal("Theirs", Globals.SelectRecord("comments", 1)["description"]);

                form.IgnoreReadOnlyForUpdate = true;
                form.ShowRow(0);
                Assert.True(form.EnableToolbarUpdate);
                Assert.False(form.edCode.ReadOnly);
            }
        }

        [Fact]
        public void FieldListedInThePermissionProfileCannotBeChanged()
        {
            using (var db = new AdminDatabase("comments"))
            using (var form = new CommentsTestForm())
            {
                var permissions = new DbDataTable("field_permissions");
                var row = new DbDataRecord("field_permissions");
                row["form_name"] = "CommentsTestForm";
                row["control_name"] = "edCode";
                permissions.AddRecord(row);
                Globals.FieldPermissionValues = permissions;
                try
                {
                    form.ApplyFieldPermissions();
                    Assert.True(form.edCode.ReadOnly);
                    Assert.False(form.medDescription.ReadOnly);
                }
                finally
                {
                    Globals.FieldPermissionValues = null;
                }
            }
        }
    }
}
