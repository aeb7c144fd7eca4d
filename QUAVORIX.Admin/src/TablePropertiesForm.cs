/*
 * Edits one restaurant table's database record in a modal dialog. A caller invokes
 * SetTableProperties, which fetches the record for the caller's current hall, copies it into the
 * controls through LoadStatus and shows the dialog. The OK handler checks the table number against
 * the calling hall form, and only an accepted dialog writes the controls back through SaveStatus.
 * The caller and table fields carry state from SetTableProperties to the OK handler. The create
 * and copy helpers build or change records without showing the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    public class TablePropertiesForm : GenericAdminForm
    {
        /// <summary>
        /// Hall form that opened the dialog; btnOK_Click asks it whether the typed number is free.
        /// </summary>
        protected HallDesignForm caller;
        /// <summary>
        /// Table being edited, passed back to the caller's number check.
        /// </summary>
        protected TableContainer table;
        protected QUAVORIXLabelControl lblTableNumber;
        protected TextEdit edTableNumber;
        protected TextEdit edDescription;
        protected QUAVORIXLabelControl lblDescription;
        protected TextEdit edDefaultBillsNum;
        protected QUAVORIXLabelControl label1;
        protected CheckEdit chkLockUsedTable;
        protected SimpleButton btnCancel;
        protected SimpleButton btnOK;
        protected CheckEdit chkSharedTable;
        protected DbComboBox cbTableGroup;
        protected QUAVORIXLabelControl lblTableGroup;
        protected System.ComponentModel.IContainer components;

        public TablePropertiesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null record leaves every control at its designer default.
        /// </summary>
        protected virtual void LoadStatus(DbDataRecord tableRecord)
        {
            if (tableRecord != null)
            {
                edTableNumber.Text = tableRecord["CODE"].ToString();
                edDescription.Text = tableRecord["DESCRIPTION"].ToString();
                edDefaultBillsNum.Text = tableRecord["DEFAULT_BILLS_NUM"].ToString();
                chkLockUsedTable.Checked = Convert.ToBoolean(tableRecord["LOCK_USED_TABLE"]);
                chkSharedTable.Checked = Convert.ToBoolean(tableRecord["SHARED_TABLE"]);
                cbTableGroup.DbValue = tableRecord["TABLE_GROUP_ID"];
            }
        }

        /// <summary>
        /// Writes to the same record that LoadStatus read, so edits change the caller's record
        /// directly; a null record is skipped.
        /// </summary>
        protected virtual void SaveStatus(DbDataRecord tableRecord)
        {
            if (tableRecord != null)
            {
                tableRecord["CODE"] = edTableNumber.Text;
                tableRecord["DESCRIPTION"] = edDescription.Text;
                tableRecord["DEFAULT_BILLS_NUM"] = Convert.ToInt32(edDefaultBillsNum.Text);
                tableRecord["LOCK_USED_TABLE"] = chkLockUsedTable.Checked;
                tableRecord["SHARED_TABLE"] = chkSharedTable.Checked;
                tableRecord["TABLE_GROUP_ID"] = cbTableGroup.DbValue;
            }
        }

        /// <summary>
        /// Copies only the four behaviour settings, so the target keeps its own CODE and
        /// DESCRIPTION.
        /// </summary>
        public virtual void CopyRestaurantTableProperties(DbDataRecord targetRecord, DbDataRecord sourceRecord)
        {
            targetRecord["DEFAULT_BILLS_NUM"] = sourceRecord["DEFAULT_BILLS_NUM"];
            targetRecord["LOCK_USED_TABLE"] = sourceRecord["LOCK_USED_TABLE"];
            targetRecord["SHARED_TABLE"] = sourceRecord["SHARED_TABLE"];
            targetRecord["TABLE_GROUP_ID"] = sourceRecord["TABLE_GROUP_ID"];
        }

        /// <summary>
        /// New record with the same defaults the dialog would show: one bill, locked when used, not
        /// shared, no group. Both child tables link back to it through TABLE_ID.
        /// </summary>
        public virtual DbDataRecord CreateRestaurantTableRecord(int hallId, string restaurantTableNumber, string restaurantTableDescription)
        {
            var record = new DbDataRecord("RESTAURANT_TABLES");
            record["ID"] = 0;
            record["HALL_ID"] = hallId;
            record["CODE"] = restaurantTableNumber;
            record.AddTable(new DbDataTable("TABLES_ELEMENTS"));
            record.GetTable("TABLES_ELEMENTS").ForeignKeyField = "TABLE_ID";
            record["DESCRIPTION"] = restaurantTableDescription;
            record["DEFAULT_BILLS_NUM"] = 1;
            record["LOCK_USED_TABLE"] = true;
            record["SHARED_TABLE"] = false;
            record["TABLE_GROUP_ID"] = DBNull.Value;
            record.AddTable(new DbDataTable("TABLE_TEXTS"));
            record.GetTable("TABLE_TEXTS").ForeignKeyField = "TABLE_ID";
            return record;
        }

        /// <summary>
        /// Returns true only when the user confirms with OK. On Cancel the record is left
        /// untouched.
        /// </summary>
        public bool SetTableProperties(HallDesignForm callerForm, TableContainer tableToEdit)
        {
            var tableRecord = tableToEdit.GetDataRecord(callerForm.CurrentHall.ID);
            LoadStatus(tableRecord);
            // Must be set before ShowDialog, because btnOK_Click reads both fields while the
            // dialog is open.
            caller = callerForm;
            table = tableToEdit;
            if (ShowDialog() == DialogResult.OK)
            {
                SaveStatus(tableRecord);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Rejects any edit that would leave a non-letter, non-digit character, so "12A" is
        /// accepted and "12-A" is refused. An empty value has no characters and passes.
        /// </summary>
        protected void edTableNumber_EditValueChanging(object sender, ChangingEventArgs e)
        {
            var check = e.NewValue.ToString();
            for (int i = 0; i < check.Length; i++)
            {
                if (!Char.IsLetterOrDigit(check[i]))
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Rejects any value that does not parse as an integer, including an empty one. With
        /// MaxLength 2, "7" and "42" pass and "4x" is refused.
        /// </summary>
        protected void edDefaultBillsNum_EditValueChanging(object sender, ChangingEventArgs e)
        {
            int tempNum;
            if (!Int32.TryParse(e.NewValue.ToString(), out tempNum))
            {
                e.Cancel = true;
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Setting DialogResult closes the modal dialog; returning without it keeps the dialog open
        /// for correction.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            int tableNumber;
            // Only purely numeric codes get the positive check. Given the letter-or-digit filter,
            // "0" or "00" fail here, "007" parses to 7 and passes, and "A1" skips straight to the
            // duplicate check.
            if (int.TryParse(edTableNumber.Text, out tableNumber))
            {
                if (tableNumber <= 0)
                {
                    QUAVORIXMessageBox.Show(Trl.T("Table number must be bigger than zero"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }

            // Check if another table with the same number exists
            if (!caller.CheckValidTableNumber(edTableNumber.Text, table))
            {
                QUAVORIXMessageBox.Show(Trl.T("Table number {0} already in use", edTableNumber.Text.ToUpper()), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The DesignMode guard keeps the designer from querying the database. Nullable is set
        /// before filling so the "None" entry is available.
        /// </summary>
        protected void TablePropertiesForm_Load(object sender, EventArgs e)
        {
            if (this.DesignMode == false)
            {
                cbTableGroup.Nullable = true;
                cbTableGroup.FillComboBox();

                Globals.TranslateForm(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Attaches the two EditValueChanging filters and the button handlers. The group combo's
        /// query yields each group's id with its code and description, ordered by code.
        /// </summary>
        protected void InitializeComponent()
        {
            this.lblTableNumber = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTableNumber = new DevExpress.XtraEditors.TextEdit();
            this.edDescription = new DevExpress.XtraEditors.TextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDefaultBillsNum = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkLockUsedTable = new DevExpress.XtraEditors.CheckEdit();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.chkSharedTable = new DevExpress.XtraEditors.CheckEdit();
            this.cbTableGroup = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblTableGroup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.edTableNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDefaultBillsNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLockUsedTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSharedTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTableGroup.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTableNumber
            // 
            this.lblTableNumber.Appearance.Options.UseTextOptions = true;
            this.lblTableNumber.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTableNumber.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTableNumber.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTableNumber.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTableNumber.Location = new System.Drawing.Point(8, 6);
            this.lblTableNumber.Name = "lblTableNumber";
            this.lblTableNumber.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTableNumber.Size = new System.Drawing.Size(106, 26);
            this.lblTableNumber.TabIndex = 0;
            this.lblTableNumber.Text = "Table number";
            this.lblTableNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTableNumber
            // 
            this.edTableNumber.EditValue = "";
            this.edTableNumber.Location = new System.Drawing.Point(120, 9);
            this.edTableNumber.Name = "edTableNumber";
            this.edTableNumber.Properties.MaxLength = 10;
            this.edTableNumber.Size = new System.Drawing.Size(64, 20);
            this.edTableNumber.TabIndex = 1;
            this.edTableNumber.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.edTableNumber_EditValueChanging);
            // 
            // edDescription
            // 
            this.edDescription.EditValue = "";
            this.edDescription.Location = new System.Drawing.Point(120, 39);
            this.edDescription.Name = "edDescription";
            this.edDescription.Properties.MaxLength = 40;
            this.edDescription.Size = new System.Drawing.Size(253, 20);
            this.edDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(8, 36);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(106, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDefaultBillsNum
            // 
            this.edDefaultBillsNum.EditValue = "";
            this.edDefaultBillsNum.Location = new System.Drawing.Point(120, 74);
            this.edDefaultBillsNum.Name = "edDefaultBillsNum";
            this.edDefaultBillsNum.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edDefaultBillsNum.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edDefaultBillsNum.Properties.MaxLength = 2;
            this.edDefaultBillsNum.Size = new System.Drawing.Size(64, 20);
            this.edDefaultBillsNum.TabIndex = 5;
            this.edDefaultBillsNum.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.edDefaultBillsNum_EditValueChanging);
            // 
            // label1
            // 
            this.label1.Appearance.Options.UseTextOptions = true;
            this.label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.label1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.label1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.label1.Location = new System.Drawing.Point(8, 71);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.label1.Size = new System.Drawing.Size(106, 26);
            this.label1.TabIndex = 4;
            this.label1.Text = "Default bills num.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkLockUsedTable
            // 
            this.chkLockUsedTable.Location = new System.Drawing.Point(8, 108);
            this.chkLockUsedTable.Name = "chkLockUsedTable";
            this.chkLockUsedTable.Properties.Caption = "Lock used table";
            this.chkLockUsedTable.Size = new System.Drawing.Size(176, 19);
            this.chkLockUsedTable.TabIndex = 6;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(293, 209);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 34);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(205, 209);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 34);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // chkSharedTable
            // 
            this.chkSharedTable.Location = new System.Drawing.Point(8, 142);
            this.chkSharedTable.Name = "chkSharedTable";
            this.chkSharedTable.Properties.Caption = "Shared table";
            this.chkSharedTable.Size = new System.Drawing.Size(176, 19);
            this.chkSharedTable.TabIndex = 8;
            // 
            // cbTableGroup
            // 
            this.cbTableGroup.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM table_groups",
        "ORDER BY code"};
            this.cbTableGroup.DbController = null;
            this.cbTableGroup.DbFieldName = null;
            this.cbTableGroup.EditValue = "dbComboBox1";
            this.cbTableGroup.Location = new System.Drawing.Point(120, 177);
            this.cbTableGroup.Name = "cbTableGroup";
            this.cbTableGroup.NullDescription = "None";
            this.cbTableGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbTableGroup.Properties.PopupSizeable = true;
            this.cbTableGroup.Size = new System.Drawing.Size(253, 20);
            this.cbTableGroup.TabIndex = 9;
            // 
            // lblTableGroup
            // 
            this.lblTableGroup.Appearance.Options.UseTextOptions = true;
            this.lblTableGroup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTableGroup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTableGroup.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTableGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTableGroup.Location = new System.Drawing.Point(8, 174);
            this.lblTableGroup.Name = "lblTableGroup";
            this.lblTableGroup.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTableGroup.Size = new System.Drawing.Size(106, 26);
            this.lblTableGroup.TabIndex = 8;
            this.lblTableGroup.Text = "Table group";
            this.lblTableGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TablePropertiesForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(380, 255);
            this.ControlBox = false;
            this.Controls.Add(this.lblTableGroup);
            this.Controls.Add(this.cbTableGroup);
            this.Controls.Add(this.chkSharedTable);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.chkLockUsedTable);
            this.Controls.Add(this.edDefaultBillsNum);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.edDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.edTableNumber);
            this.Controls.Add(this.lblTableNumber);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MenuText = "Set table properties";
            this.Name = "TablePropertiesForm";
            this.Text = "Set table properties";
            this.Load += new System.EventHandler(this.TablePropertiesForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.edTableNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDefaultBillsNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLockUsedTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSharedTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTableGroup.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
