/*
 * Runs a small modal dialog for choosing one abc area from a database-filled combo and toggling an
 * apply-skin flag. A caller fills the combo with InitializeForm, preloads the current record with
 * SetAbcAreaParameters, shows the form, and after an OK result reads GetLogicalAbcArea and
 * GetApplySkinAbcArea. The flag lives in applySkin, and the skin button's text colour mirrors it:
 * green when on, dark grey when off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;


namespace QUAVORIX.Admin
{
    public class EnhancedAbcAreaDefinitionForm : DevExpress.XtraEditors.XtraForm
    {
        #region Fields

        bool applySkin = false;

        private System.ComponentModel.IContainer components;
        private QUAVORIXLabelControl lblLogicalAbcArea;
        private SimpleButton btnClose;
        private SimpleButton btnSave;
        private DbComboBox cbLogicalAbcArea;
        private SimpleButton btnApplySkin;

        #endregion

        #region Methods


        public EnhancedAbcAreaDefinitionForm()
        {
            InitializeComponent();
        }

        public void InitializeForm()
        {
            cbLogicalAbcArea.FillComboBox();
        }

        public void SetAbcAreaParameters(DbDataRecord record, bool readOnlyAbcArea)
        {
            cbLogicalAbcArea.DbValue = record["abc_area_id"];

            // A record without an apply_skin field leaves the flag at its current value, which is
            // false on a fresh form.
            if (record.FieldPresent("apply_skin"))
            {
                applySkin = SafeConvert.ToBoolean(record["apply_skin"]);
            }

            if (applySkin)
            {
                btnApplySkin.ForeColor = Color.Green;
            }
            else
            {
                btnApplySkin.ForeColor = Color.DarkGray;
            }

            // A read-only area can still be viewed and its skin toggled, but Save is disabled, so
            // OK cannot be returned.
            btnSave.Enabled = !readOnlyAbcArea;
        }

        private void EnhancedAbcAreaDefinitionForm_Load(object sender, EventArgs e)
        {
            Globals.TranslateForm(this);
        }

        public int GetLogicalAbcArea()
        {
            return SafeConvert.ToInt32(cbLogicalAbcArea.DbValue);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // With no area selected, Save does nothing and the dialog stays open, because only
            // setting DialogResult closes it.
            if (cbLogicalAbcArea.DbValue == DBNull.Value)
            {
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void btnApplySkin_Click(object sender, EventArgs e)
        {
            // Only the local flag and colour change here; the caller reads the flag after the
            // dialog closes.
            applySkin = !applySkin;

            if (applySkin)
            {
                btnApplySkin.ForeColor = Color.Green;
            }
            else
            {
                btnApplySkin.ForeColor = Color.DarkGray;
            }
        }

        public bool GetApplySkinAbcArea()
        {
            return applySkin;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        /// <summary>
        /// The combo's query selects each area's id and a display text of code plus description,
        /// ordered by code, with a filter placeholder after WHERE 1=1.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbLogicalAbcArea = new DbComboBox();
            this.lblLogicalAbcArea = new QUAVORIXLabelControl();
            this.btnClose = new SimpleButton();
            this.btnSave = new SimpleButton();
            this.btnApplySkin = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.cbLogicalAbcArea.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cbLogicalAbcArea
            // 
            this.cbLogicalAbcArea.ComboFillSql = new string[] {
                "SELECT ",
                "id, CAST(code AS VARCHAR(30))||' '||description as description",
                "FROM abc_areas",
                "WHERE 1=1",
                "!!AbcAreasVisibilityFilter",
                "ORDER BY code"};
            this.cbLogicalAbcArea.DbController = null;
            this.cbLogicalAbcArea.DbFieldName = "";
            this.cbLogicalAbcArea.EditValue = "";
            this.cbLogicalAbcArea.LabelControl = this.lblLogicalAbcArea;
            this.cbLogicalAbcArea.Location = new System.Drawing.Point(133, 22);
            this.cbLogicalAbcArea.Name = "cbLogicalAbcArea";
            this.cbLogicalAbcArea.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.cbLogicalAbcArea.Properties.PopupSizeable = true;
            this.cbLogicalAbcArea.Size = new System.Drawing.Size(206, 20);
            this.cbLogicalAbcArea.TabIndex = 1;
            // 
            // lblLogicalAbcArea
            // 
            this.lblLogicalAbcArea.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblLogicalAbcArea.Appearance.Options.UseBackColor = true;
            this.lblLogicalAbcArea.Appearance.Options.UseTextOptions = true;
            this.lblLogicalAbcArea.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblLogicalAbcArea.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblLogicalAbcArea.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.lblLogicalAbcArea.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblLogicalAbcArea.Location = new System.Drawing.Point(18, 18);
            this.lblLogicalAbcArea.Name = "lblLogicalAbcArea";
            this.lblLogicalAbcArea.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLogicalAbcArea.Size = new System.Drawing.Size(106, 26);
            this.lblLogicalAbcArea.TabIndex = 0;
            this.lblLogicalAbcArea.Text = "Abc area";
            this.lblLogicalAbcArea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClose.Location = new System.Drawing.Point(133, 77);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(104, 34);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "&Cancel";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSave.Location = new System.Drawing.Point(258, 77);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(104, 34);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "&Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnApplySkin
            // 
            this.btnApplySkin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnApplySkin.Location = new System.Drawing.Point(12, 77);
            this.btnApplySkin.Name = "btnApplySkin";
            this.btnApplySkin.Size = new System.Drawing.Size(104, 34);
            this.btnApplySkin.TabIndex = 1;
            this.btnApplySkin.Text = "&ApplySkin";
            this.btnApplySkin.Click += new System.EventHandler(this.btnApplySkin_Click);
            // 
            // EnhancedAbcAreaDefinitionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 134);
            this.Controls.Add(this.btnApplySkin);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.cbLogicalAbcArea);
            this.Controls.Add(this.lblLogicalAbcArea);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "EnhancedAbcAreaDefinitionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Abc area definition";
            this.Load += new System.EventHandler(this.EnhancedAbcAreaDefinitionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cbLogicalAbcArea.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
