/*
 * A modal dialog for sharing admin licenses among franchisees, one row per record of the given
 * table. GetFranchisingLicenses creates the form, builds the rows, shows it and reports whether OK
 * was accepted. Each row's edits write straight into its record through the panel's Tag. Added and
 * deleted rows change the table at once and rebuild every row. All of these changes stay in the
 * table even when the dialog is cancelled. OK checks four rules: identifiers are not empty, they
 * are unique ignoring case, counts are not negative, and the total does not exceed the licensed
 * number. A lower total needs confirmation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;

namespace QUAVORIX.Admin
{
    public class LicenseAdminFranchisingForm : XtraForm
    {
        /// <summary>
        /// Top of the next row while the rows are built. It is reset to 2 on every rebuild.
        /// </summary>
        int currentGroupY = 2;
        /// <summary>
        /// IDs for added records count down from -1, so each new record has a distinct negative ID:
        /// -1, -2 and so on.
        /// </summary>
        int newID = -1;
        int totAdminLicenses;
        DbDataTable items;

        private System.ComponentModel.IContainer components;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private XtraScrollableControl scrFranchisingItems;
        private QUAVORIXLabelControl lblAllocableNum;

        public LicenseAdminFranchisingForm()
        {
            InitializeComponent();
        }

        public static bool GetFranchisingLicenses(DbDataTable items, int adminNumber)
        {
            LicenseAdminFranchisingForm form = new LicenseAdminFranchisingForm();

            form.items = items;
            form.totAdminLicenses = adminNumber;

            form.PrepareControls();

            bool result = form.ShowDialog() == DialogResult.OK;
            // The form is disposed here. The records edited through it stay in the caller's table.
            form.Dispose();
            return result;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The empty-identifier check runs over all records before the duplicate check.
            foreach (DbDataRecord rec in items)
            {
                if (String.IsNullOrEmpty(SafeConvert.ToString(rec["franchisee_id"])))
                {
                    QUAVORIXMessageBox.Show(Trl.T("Empty identifiers are not allowed"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            List<String> ids = new List<string>();
            foreach (DbDataRecord rec in items)
            {
                // Upper-casing makes the check ignore case, so "ab" and "AB" count as duplicates.
                if (ids.Contains(SafeConvert.ToString(rec["franchisee_id"]).ToUpper()))
                {
                    QUAVORIXMessageBox.Show(Trl.T("Identifier {0} is duplicate", SafeConvert.ToString(rec["franchisee_id"])), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                ids.Add(SafeConvert.ToString(rec["franchisee_id"]).ToUpper());
            }

            int numAllocated = 0;
            foreach (DbDataRecord rec in items)
            {
                Int32 n = SafeConvert.ToInt32(rec["admin_licenses"]);
                // Zero is accepted. Only negative counts are rejected.
                if (n < 0)
                {
                    QUAVORIXMessageBox.Show(Trl.T("Number of allocated Admin must be a positive number"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                numAllocated += n;
            }

            // For example, allocations of 3 and 4 give 7. With 5 licensed admins that is rejected.
            if (numAllocated > totAdminLicenses)
            {
                QUAVORIXMessageBox.Show(Trl.T("Total number of allocated admins ({0})\nis higher than the licensed number ({1})", numAllocated, totAdminLicenses), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // A total below the licensed number needs a Yes. Any other answer keeps the dialog
            // open.
            if ((numAllocated < totAdminLicenses) && (QUAVORIXMessageBox.Show(Trl.T("The number of allocated admins ({0})\nis lower than the available admin licenses({1}).\nThe unallocated licenses will not be used.\nContinue?", numAllocated, totAdminLicenses), Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes))
            {
                return;
            }            

            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void PrepareControls()
        {
            lblAllocableNum.Text = Trl.T("Allocable admin licenses: {0}", totAdminLicenses);

            CreateItemControls(null);
        }

        private void CreateItemControls(DbDataRecord itemToShow)
        {
            // The old rows are copied out before clearing so they can still be disposed.
            Control[] oldControls = new Control[scrFranchisingItems.Controls.Count];
            scrFranchisingItems.Controls.CopyTo(oldControls, 0);
            scrFranchisingItems.Controls.Clear();
            if (oldControls.Length > 0)
            {
                // Deferred so the button whose click triggered the rebuild finishes its handler first.
                BeginInvoke(new MethodInvoker(delegate { foreach (Control c in oldControls) c.Dispose(); }));
            }
            // Rows start 2 pixels from the top, each rebuild the same.
            currentGroupY = 2;

            Panel panelToShow = null;

            foreach (DbDataRecord item in items)
            {
                Panel groupPanel = new Panel();
                // With no item to show, the first row is picked. A scroll happens only when an
                // item was given, that is after Add.
                if (itemToShow == null && panelToShow == null)
                {
                    panelToShow = groupPanel;
                }
                else if (itemToShow != null && item == itemToShow)
                {
                    panelToShow = groupPanel;
                }
                // The Tag links the row to its record, so the row handlers find the record from
                // the sender's parent panel.
                groupPanel.Tag = item;
                groupPanel.Location = new Point(2, currentGroupY);
                // Each row is as wide as the scroll area's client width, less
                // AutoScrollMinSize.Width and a 20-pixel margin.
                groupPanel.Size = new Size(scrFranchisingItems.ClientSize.Width - scrFranchisingItems.AutoScrollMinSize.Width - 20, 30);
                groupPanel.BorderStyle = BorderStyle.FixedSingle;

                DbTextEdit edIdentifier = new DbTextEdit();
                edIdentifier.Location = new Point(5, 5);
                edIdentifier.Size = new Size(100, 20);
                edIdentifier.Text = SafeConvert.ToString(item["franchisee_id"]);
                edIdentifier.KeyPress += new KeyPressEventHandler(edIdentifier_KeyPress);
                edIdentifier.TextChanged += new EventHandler(edIdentifier_TextChanged);
                groupPanel.Controls.Add(edIdentifier);

                DbTextEdit edNumLicenses = new DbTextEdit();
                edNumLicenses.Location = new Point(edIdentifier.Right + 5, 5);
                edNumLicenses.Size = new Size(50, 20);
                edNumLicenses.EditType = TextEditEditTypes.Integer;
                edNumLicenses.Text = SafeConvert.ToInt32(item["admin_licenses"]).ToString();
                edNumLicenses.KeyPress += new KeyPressEventHandler(edNumLicenses_KeyPress);
                edNumLicenses.TextChanged += new EventHandler(edNumLicenses_TextChanged);
                groupPanel.Controls.Add(edNumLicenses);

                SimpleButton btnDelete = new SimpleButton();
                btnDelete.Location = new Point(edNumLicenses.Right + 5, 5);
                btnDelete.Size = new Size(20, 20);
                btnDelete.Text = "-";
                btnDelete.Click += new EventHandler(btnDelete_Click);
                groupPanel.Controls.Add(btnDelete);

                scrFranchisingItems.Controls.Add(groupPanel);
                // Rows are stacked 30 pixels apart. For example, three rows start at y 2, 32 and
                // 62.
                currentGroupY += groupPanel.Height;
            }

            SimpleButton btnAdd = new SimpleButton();
            // The Add button sits 5 pixels below the last row.
            btnAdd.Location = new Point(5, currentGroupY + 5);
            btnAdd.Size = new Size(100, 50);
            btnAdd.Text = Trl.T("Add new");
            btnAdd.Click += new EventHandler(btnAdd_Click);
            scrFranchisingItems.Controls.Add(btnAdd);

            if (itemToShow != null)
            {
                scrFranchisingItems.ScrollControlIntoView(panelToShow);
            }
        }

        private void edNumLicenses_TextChanged(object sender, EventArgs e)
        {
            DbTextEdit edit = sender as DbTextEdit;
            Panel groupPanel = edit.Parent as Panel;
            DbDataRecord item = groupPanel.Tag as DbDataRecord;
            // Every text change writes the converted integer into the record straight away.
            item["admin_licenses"] = SafeConvert.ToInt32(edit.DbValue);
        }

        private void edIdentifier_TextChanged(object sender, EventArgs e)
        {
            DbTextEdit edit = sender as DbTextEdit;
            Panel groupPanel = edit.Parent as Panel;
            DbDataRecord item = groupPanel.Tag as DbDataRecord;
            item["franchisee_id"] = edit.DbValue.ToString();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            SimpleButton btnDelete = sender as SimpleButton;
            Panel groupPanel = btnDelete.Parent as Panel;
            DbDataRecord item = groupPanel.Tag as DbDataRecord;
            // The record is removed by ID and all rows are rebuilt. The clicked button itself is
            // disposed later, through the BeginInvoke in CreateItemControls.
            items.DeleteRecord(item.ID);

            CreateItemControls(null);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            DbDataRecord item = new DbDataRecord("ad_license_franchising");
            // A negative ID keeps the new record apart from records that already have an ID.
            item["ID"] = newID--;
            item["franchisee_id"] = "";
            item["admin_licenses"] = 0;
            // Adds the record, then rebuilds the rows and scrolls the new row into view.
            items.AddRecord(item);

            CreateItemControls(item);
        }

        private void edIdentifier_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Spaces cannot be typed into an identifier.
            if (e.KeyChar == ' ')
            {
                e.Handled = true;
            }
        }

        private void edNumLicenses_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextEdit edit = sender as TextEdit;
            // Once the text is three characters long, only control keys such as Backspace get
            // through. This keeps typed counts to at most 999.
            if (edit.Text.Length >= 3 && !Char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            scrFranchisingItems = new XtraScrollableControl();
            lblAllocableNum = new QUAVORIXLabelControl();
            SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new Point(132, 219);
            btnOK.Margin = new Padding(3, 4, 3, 4);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(118, 48);
            btnOK.TabIndex = 2;
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new Point(257, 219);
            btnCancel.Margin = new Padding(3, 4, 3, 4);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(118, 48);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // scrFranchisingItems
            // 
            scrFranchisingItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            scrFranchisingItems.Appearance.BackColor = SystemColors.Control;
            scrFranchisingItems.Appearance.Options.UseBackColor = true;
            scrFranchisingItems.Location = new Point(1, 49);
            scrFranchisingItems.Margin = new Padding(3, 4, 3, 4);
            scrFranchisingItems.Name = "scrFranchisingItems";
            scrFranchisingItems.Size = new Size(383, 162);
            scrFranchisingItems.TabIndex = 1;
            // 
            // lblAllocableNum
            // 
            lblAllocableNum.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblAllocableNum.Appearance.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblAllocableNum.Appearance.ForeColor = Color.DarkRed;
            lblAllocableNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblAllocableNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblAllocableNum.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblAllocableNum.AutoSizeMode = LabelAutoSizeMode.None;
            lblAllocableNum.Location = new Point(14, 9);
            lblAllocableNum.Margin = new Padding(3, 4, 3, 4);
            lblAllocableNum.Name = "lblAllocableNum";
            lblAllocableNum.Padding = new Padding(3, 0, 3, 0);
            lblAllocableNum.Size = new Size(370, 32);
            lblAllocableNum.TabIndex = 0;
            lblAllocableNum.Text = "Allocable admin licenses:";
            lblAllocableNum.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LicenseAdminFranchisingForm
            // 
            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(388, 282);
            ControlBox = false;
            Controls.Add(lblAllocableNum);
            Controls.Add(scrFranchisingItems);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LicenseAdminFranchisingForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Admin franchising details";
            ResumeLayout(false);
        }
    }
}
