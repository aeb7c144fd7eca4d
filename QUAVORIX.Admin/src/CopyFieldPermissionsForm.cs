/*
 * Dialog for picking a destination permission profile. SetupForm stores the current profile id,
 * fills the combo box from the database and preselects an entry. The combo's selection handler
 * keeps the public SelectedProfile in step with the chosen item. OK and Cancel set DialogResult,
 * which closes a modally shown form.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    public class CopyFieldPermissionsForm : GenericAdminForm
    {
        #region Declarations

        /// <summary>
        /// Holds -1 until the combo's SelectedIndexChanged handler runs, then the id of the chosen
        /// item.
        /// </summary>
        public int SelectedProfile = -1;
        private int currentProfile;

        private System.ComponentModel.IContainer components = null;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTitle;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDestinationProfile;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private QUAVORIX.Admin.Components.DbComboBox cbDestinationProfile;

        #endregion

        #region Constructors

        public CopyFieldPermissionsForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        public void SetupForm(int currentProfileID)
        {
            this.currentProfile = currentProfileID;
            cbDestinationProfile.FillComboBox();
            // Picking index 1, the second item, changes the selection from its starting index, so
            // SelectedProfile gets a value before the user touches the list.
            cbDestinationProfile.SelectedIndex = 1;

            Globals.TranslateForm(this);
        }

        #endregion

        #region Events

        private void cbDestinationProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Converts the chosen item's stored Value to an int, so SelectedProfile is a profile
            // id rather than the displayed text.
            SelectedProfile = Convert.ToInt32(cbDestinationProfile.Properties.Items[cbDestinationProfile.SelectedIndex].Value);
        }

        #endregion

        #region Buttons

        private void btnOK_Click(object sender, EventArgs e)
        {
            // When the form is shown with ShowDialog, setting DialogResult closes it and returns
            // this value to the caller.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDestinationProfile = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.cbDestinationProfile = new QUAVORIX.Admin.Components.DbComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.cbDestinationProfile.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Appearance.Options.UseTextOptions = true;
            this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTitle.Size = new System.Drawing.Size(325, 26);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Copy current field permissions";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDestinationProfile
            // 
            this.lblDestinationProfile.Appearance.Options.UseTextOptions = true;
            this.lblDestinationProfile.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDestinationProfile.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDestinationProfile.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDestinationProfile.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDestinationProfile.Location = new System.Drawing.Point(12, 45);
            this.lblDestinationProfile.Name = "lblDestinationProfile";
            this.lblDestinationProfile.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDestinationProfile.Size = new System.Drawing.Size(260, 13);
            this.lblDestinationProfile.TabIndex = 1;
            this.lblDestinationProfile.Text = "Destination profile";
            this.lblDestinationProfile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(241, 90);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 38);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(142, 90);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 38);
            this.btnOK.TabIndex = 13;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cbDestinationProfile
            // 
            this.cbDestinationProfile.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM permission_profiles",
        "!!PermissionProfilesLevel\" ",
        "ORDER BY code"};
            this.cbDestinationProfile.DbController = null;
            this.cbDestinationProfile.DbFieldName = null;
            this.cbDestinationProfile.Location = new System.Drawing.Point(12, 61);
            this.cbDestinationProfile.Name = "cbDestinationProfile";
            this.cbDestinationProfile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDestinationProfile.Properties.PopupSizeable = true;
            this.cbDestinationProfile.Size = new System.Drawing.Size(325, 20);
            this.cbDestinationProfile.TabIndex = 15;
            this.cbDestinationProfile.SelectedIndexChanged += new System.EventHandler(this.cbDestinationProfile_SelectedIndexChanged);
            // 
            // CopyFieldPermissionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(349, 140);
            this.ControlBox = false;
            this.Controls.Add(this.cbDestinationProfile);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblDestinationProfile);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MenuText = "Copy layer";
            this.Name = "CopyFieldPermissionsForm";
            this.ShowInTaskbar = false;
            this.Text = "Copy field permissions";
            ((System.ComponentModel.ISupportInitialize)(this.cbDestinationProfile.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
