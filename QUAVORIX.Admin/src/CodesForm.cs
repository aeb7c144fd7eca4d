/*
 * Shows archived code records in a modal, read-only dialog. The static Show stores the given table
 * on a new form and opens it as a dialog. Load then fills the list with each record's
 * archived_timestamp, formatted with the "G" pattern. Each selection change copies the selected
 * record's code_a, code_b and code_c into the three memo editors. The table field is the only
 * state shared between these handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Dialog that lists one archive timestamp per record and shows the three codes of the selected
    /// record.
    /// </summary>
    public class CodesForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Read by Load to build the list and by the selection handler to fetch a record by list
        /// index; Show sets it, and nothing in the form replaces it afterwards.
        /// </summary>
        private DbDataTable archivedCodes;
        
        private IContainer components;

        private DevExpress.XtraEditors.PanelControl panel1;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.GroupControl grpMainCodes;
        private QUAVORIXLabelControl lblCodeA;
        protected DbMemoEdit edCodeA;
        private QUAVORIXLabelControl lblCodeC;
        protected DbMemoEdit edCodeC;
        private QUAVORIXLabelControl lblCodeB;
        private DevExpress.XtraEditors.GroupControl grpArchivedDT;
        private DevExpress.XtraEditors.ListBoxControl lbArchivedDT;
        protected DbMemoEdit edCodeB;

        public CodesForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// archivedCodes must be assigned before Load runs; Show does this in the initializer
        /// before ShowDialog.
        /// </summary>
        private void CodesForm_Load(object sender, EventArgs e)
        {
            // The editors only display archived values, so editing is turned off before Load's
            // selection puts the first record into them.
            this.edCodeA.ReadOnly = true;
            this.edCodeB.ReadOnly = true;
            this.edCodeC.ReadOnly = true;
            // List position i is record i. The selection handler relies on this when it calls
            // GetRecord with the selected index.
            for (int i = 0; i < archivedCodes.RecordCount; i++)
                this.lbArchivedDT.Items.Add(
                    Convert.ToDateTime(this.archivedCodes.GetRecord(i)["archived_timestamp"]).ToString("G"));
            // Selecting the first entry fills the editors through the selection handler.
            if (this.lbArchivedDT.Items.Count > 0)
                this.lbArchivedDT.SelectedIndex = 0;

            // Runs last in Load, after the list is filled and the first record is shown.
            Globals.TranslateForm(this);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The using block disposes the form once ShowDialog returns, whether the user pressed
        /// Close or closed the window.
        /// </summary>
        internal static void Show(DbDataTable archivedCodes)
        {
            using (CodesForm form = new CodesForm()
            {
                archivedCodes = archivedCodes
            })
                form.ShowDialog();
        }

        private void lbArchivedDT_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selIndex = lbArchivedDT.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected, and the editors then keep their
            // previous values.
            if (selIndex >= 0)
            {
                // For example, picking the third timestamp (index 2) loads record 2, because Load
                // added the entries in record order.
                DbDataRecord record = this.archivedCodes.GetRecord(selIndex);
                this.edCodeA.DbValue = record["code_a"];
                this.edCodeB.DbValue = record["code_b"];
                this.edCodeC.DbValue = record["code_c"];
            }

        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new DevExpress.XtraEditors.PanelControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.grpMainCodes = new DevExpress.XtraEditors.GroupControl();
            this.edCodeB = new QUAVORIX.Admin.Components.DbMemoEdit();
            this.lblCodeC = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCodeC = new QUAVORIX.Admin.Components.DbMemoEdit();
            this.lblCodeB = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCodeA = new QUAVORIX.Admin.Components.DbMemoEdit();
            this.lblCodeA = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grpArchivedDT = new DevExpress.XtraEditors.GroupControl();
            this.lbArchivedDT = new DevExpress.XtraEditors.ListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpMainCodes)).BeginInit();
            this.grpMainCodes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCodeB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCodeC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCodeA.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpArchivedDT)).BeginInit();
            this.grpArchivedDT.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 267);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(602, 42);
            this.panel1.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(524, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 36);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // grpMainCodes
            // 
            this.grpMainCodes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpMainCodes.Controls.Add(this.edCodeB);
            this.grpMainCodes.Controls.Add(this.lblCodeC);
            this.grpMainCodes.Controls.Add(this.edCodeC);
            this.grpMainCodes.Controls.Add(this.lblCodeB);
            this.grpMainCodes.Controls.Add(this.edCodeA);
            this.grpMainCodes.Controls.Add(this.lblCodeA);
            this.grpMainCodes.Location = new System.Drawing.Point(143, 1);
            this.grpMainCodes.Name = "grpMainCodes";
            this.grpMainCodes.Size = new System.Drawing.Size(456, 260);
            this.grpMainCodes.TabIndex = 2;
            this.grpMainCodes.Text = "Main codes";
            // 
            // edCodeB
            // 
            this.edCodeB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edCodeB.DbController = null;
            this.edCodeB.DbFieldName = "";
            this.edCodeB.EditValue = "";
            this.edCodeB.Location = new System.Drawing.Point(99, 102);
            this.edCodeB.MaxLineLength = null;
            this.edCodeB.Name = "edCodeB";
            this.edCodeB.Size = new System.Drawing.Size(348, 68);
            this.edCodeB.TabIndex = 45;
            // 
            // lblCodeC
            // 
            this.lblCodeC.Appearance.Options.UseTextOptions = true;
            this.lblCodeC.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblCodeC.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCodeC.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCodeC.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCodeC.Location = new System.Drawing.Point(5, 173);
            this.lblCodeC.Name = "lblCodeC";
            this.lblCodeC.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCodeC.Size = new System.Drawing.Size(88, 26);
            this.lblCodeC.TabIndex = 46;
            this.lblCodeC.Text = "Code C";
            this.lblCodeC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCodeC
            // 
            this.edCodeC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edCodeC.DbController = null;
            this.edCodeC.DbFieldName = "";
            this.edCodeC.EditValue = "";
            this.edCodeC.Location = new System.Drawing.Point(99, 176);
            this.edCodeC.MaxLineLength = null;
            this.edCodeC.Name = "edCodeC";
            this.edCodeC.Size = new System.Drawing.Size(348, 68);
            this.edCodeC.TabIndex = 47;
            // 
            // lblCodeB
            // 
            this.lblCodeB.Appearance.Options.UseTextOptions = true;
            this.lblCodeB.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblCodeB.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCodeB.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCodeB.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCodeB.Location = new System.Drawing.Point(5, 98);
            this.lblCodeB.Name = "lblCodeB";
            this.lblCodeB.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCodeB.Size = new System.Drawing.Size(88, 26);
            this.lblCodeB.TabIndex = 44;
            this.lblCodeB.Text = "Code B";
            this.lblCodeB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCodeA
            // 
            this.edCodeA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edCodeA.DbController = null;
            this.edCodeA.DbFieldName = "";
            this.edCodeA.EditValue = "";
            this.edCodeA.Location = new System.Drawing.Point(99, 28);
            this.edCodeA.MaxLineLength = null;
            this.edCodeA.Name = "edCodeA";
            this.edCodeA.Size = new System.Drawing.Size(348, 68);
            this.edCodeA.TabIndex = 42;
            // 
            // lblCodeA
            // 
            this.lblCodeA.Appearance.Options.UseTextOptions = true;
            this.lblCodeA.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblCodeA.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCodeA.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCodeA.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCodeA.Location = new System.Drawing.Point(5, 23);
            this.lblCodeA.Name = "lblCodeA";
            this.lblCodeA.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCodeA.Size = new System.Drawing.Size(88, 26);
            this.lblCodeA.TabIndex = 35;
            this.lblCodeA.Text = "Code A";
            this.lblCodeA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpArchivedDT
            // 
            this.grpArchivedDT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.grpArchivedDT.Controls.Add(this.lbArchivedDT);
            this.grpArchivedDT.Location = new System.Drawing.Point(2, 1);
            this.grpArchivedDT.Name = "grpArchivedDT";
            this.grpArchivedDT.Size = new System.Drawing.Size(135, 260);
            this.grpArchivedDT.TabIndex = 3;
            this.grpArchivedDT.Text = "Archiviation Date Time";
            // 
            // lbArchivedDT
            // 
            this.lbArchivedDT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbArchivedDT.Location = new System.Drawing.Point(2, 20);
            this.lbArchivedDT.Name = "lbArchivedDT";
            this.lbArchivedDT.Size = new System.Drawing.Size(131, 238);
            this.lbArchivedDT.TabIndex = 0;
            this.lbArchivedDT.SelectedIndexChanged += new System.EventHandler(this.lbArchivedDT_SelectedIndexChanged);
            // 
            // CodesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(602, 309);
            this.Controls.Add(this.grpArchivedDT);
            this.Controls.Add(this.grpMainCodes);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CodesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Current Codes";
            this.Load += new System.EventHandler(this.CodesForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpMainCodes)).EndInit();
            this.grpMainCodes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCodeB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCodeC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCodeA.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpArchivedDT)).EndInit();
            this.grpArchivedDT.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
