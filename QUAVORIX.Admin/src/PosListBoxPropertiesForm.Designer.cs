namespace QUAVORIX.Admin
{
    partial class PosListBoxPropertiesForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions alternateColorImageOptions = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions backgroundColorImageOptions = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PosListBoxPropertiesForm));
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.tbScrollButtonsSize = new DevExpress.XtraEditors.TrackBarControl();
            this.lblScrollButtonsSize = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkAutoscaleFonts = new DevExpress.XtraEditors.CheckEdit();
            this.chkUseAlternateBackgroundColor = new DevExpress.XtraEditors.CheckEdit();
            this.chkApplySkin = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.grpAlternateColor = new DevExpress.XtraEditors.GroupControl();
            this.cpeAlternateColor = new DevExpress.XtraEditors.ColorPickEdit();
            this.grpBackgroundColor = new DevExpress.XtraEditors.GroupControl();
            this.cpeBackgroundColor = new DevExpress.XtraEditors.ColorPickEdit();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.chkHideButtons = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.tbScrollButtonsSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbScrollButtonsSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoscaleFonts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseAlternateBackgroundColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplySkin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAlternateColor)).BeginInit();
            this.grpAlternateColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cpeAlternateColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackgroundColor)).BeginInit();
            this.grpBackgroundColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cpeBackgroundColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideButtons.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(319, 338);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 38);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(220, 338);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 38);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tbScrollButtonsSize
            // 
            this.tbScrollButtonsSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbScrollButtonsSize.EditValue = 13;
            this.tbScrollButtonsSize.Location = new System.Drawing.Point(15, 35);
            this.tbScrollButtonsSize.Name = "tbScrollButtonsSize";
            this.tbScrollButtonsSize.Properties.AutoSize = false;
            this.tbScrollButtonsSize.Properties.LargeChange = 1;
            this.tbScrollButtonsSize.Properties.Maximum = 50;
            this.tbScrollButtonsSize.Properties.Minimum = 1;
            this.tbScrollButtonsSize.Size = new System.Drawing.Size(400, 43);
            this.tbScrollButtonsSize.TabIndex = 13;
            this.tbScrollButtonsSize.TabStop = false;
            this.tbScrollButtonsSize.Value = 13;
            this.tbScrollButtonsSize.EditValueChanged += new System.EventHandler(this.tbScrollButtonsSize_Scroll);
            // 
            // lblScrollButtonsSize
            // 
            this.lblScrollButtonsSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblScrollButtonsSize.Appearance.Options.UseTextOptions = true;
            this.lblScrollButtonsSize.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblScrollButtonsSize.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblScrollButtonsSize.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblScrollButtonsSize.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblScrollButtonsSize.Location = new System.Drawing.Point(12, 9);
            this.lblScrollButtonsSize.Name = "lblScrollButtonsSize";
            this.lblScrollButtonsSize.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblScrollButtonsSize.Size = new System.Drawing.Size(403, 23);
            this.lblScrollButtonsSize.TabIndex = 14;
            this.lblScrollButtonsSize.Text = "Define scroll buttons size";
            this.lblScrollButtonsSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkAutoscaleFonts
            // 
            this.chkAutoscaleFonts.Location = new System.Drawing.Point(13, 84);
            this.chkAutoscaleFonts.Name = "chkAutoscaleFonts";
            this.chkAutoscaleFonts.Properties.Caption = "Auto scale items fonts";
            this.chkAutoscaleFonts.Size = new System.Drawing.Size(196, 20);
            this.chkAutoscaleFonts.TabIndex = 15;
            this.chkAutoscaleFonts.CheckedChanged += new System.EventHandler(this.ChkAutoscaleFonts_CheckedChanged);
            // 
            // chkUseAlternateBackgroundColor
            // 
            this.chkUseAlternateBackgroundColor.Location = new System.Drawing.Point(215, 84);
            this.chkUseAlternateBackgroundColor.Name = "chkUseAlternateBackgroundColor";
            this.chkUseAlternateBackgroundColor.Properties.Caption = "Use alternate background color";
            this.chkUseAlternateBackgroundColor.Size = new System.Drawing.Size(200, 20);
            this.chkUseAlternateBackgroundColor.TabIndex = 19;
            this.chkUseAlternateBackgroundColor.CheckedChanged += new System.EventHandler(this.ChkUseAlternateBackgroundColor_CheckedChanged);
            // 
            // chkApplySkin
            // 
            this.chkApplySkin.DbController = null;
            this.chkApplySkin.DbFieldName = null;
            this.chkApplySkin.Location = new System.Drawing.Point(13, 303);
            this.chkApplySkin.Name = "chkApplySkin";
            this.chkApplySkin.Properties.Caption = "Apply skin";
            this.chkApplySkin.Size = new System.Drawing.Size(241, 20);
            this.chkApplySkin.TabIndex = 24;
            this.chkApplySkin.CheckedChanged += new System.EventHandler(this.ChkApplySkin_CheckedChanged);
            // 
            // grpAlternateColor
            // 
            this.grpAlternateColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.grpAlternateColor.Controls.Add(this.cpeAlternateColor);
            this.grpAlternateColor.Location = new System.Drawing.Point(215, 153);
            this.grpAlternateColor.Name = "grpAlternateColor";
            this.grpAlternateColor.Size = new System.Drawing.Size(204, 71);
            this.grpAlternateColor.TabIndex = 26;
            this.grpAlternateColor.Text = "Alternate color";
            // 
            // cpeAlternateColor
            // 
            this.behaviorManager1.SetBehaviors(this.cpeAlternateColor, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.XtraEditors.Behaviors.MagnifierBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.MagnifierBehaviorSourceForColorEdit), alternateColorImageOptions, 2F, true, false, default(DevExpress.Utils.ColorFormat), true)))});
            this.cpeAlternateColor.EditValue = System.Drawing.Color.Empty;
            this.cpeAlternateColor.Location = new System.Drawing.Point(4, 33);
            this.cpeAlternateColor.Name = "cpeAlternateColor";
            this.cpeAlternateColor.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.cpeAlternateColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cpeAlternateColor.Properties.ColorDialogOptions.AllowTransparency = false;
            this.cpeAlternateColor.Properties.ColorDialogType = DevExpress.XtraEditors.Popup.ColorDialogType.Advanced;
            this.cpeAlternateColor.Size = new System.Drawing.Size(193, 20);
            this.cpeAlternateColor.TabIndex = 16;
            // 
            // grpBackgroundColor
            // 
            this.grpBackgroundColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.grpBackgroundColor.Controls.Add(this.cpeBackgroundColor);
            this.grpBackgroundColor.Location = new System.Drawing.Point(12, 153);
            this.grpBackgroundColor.Name = "grpBackgroundColor";
            this.grpBackgroundColor.Size = new System.Drawing.Size(195, 71);
            this.grpBackgroundColor.TabIndex = 25;
            this.grpBackgroundColor.Text = "Background color";
            // 
            // cpeBackgroundColor
            // 
            this.behaviorManager1.SetBehaviors(this.cpeBackgroundColor, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.XtraEditors.Behaviors.MagnifierBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.MagnifierBehaviorSourceForColorEdit), backgroundColorImageOptions, 2F, true, false, default(DevExpress.Utils.ColorFormat), true)))});
            this.cpeBackgroundColor.EditValue = System.Drawing.Color.Empty;
            this.cpeBackgroundColor.Location = new System.Drawing.Point(4, 33);
            this.cpeBackgroundColor.Name = "cpeBackgroundColor";
            this.cpeBackgroundColor.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.cpeBackgroundColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cpeBackgroundColor.Properties.ColorDialogOptions.AllowTransparency = false;
            this.cpeBackgroundColor.Properties.ColorDialogType = DevExpress.XtraEditors.Popup.ColorDialogType.Advanced;
            this.cpeBackgroundColor.Size = new System.Drawing.Size(181, 20);
            this.cpeBackgroundColor.TabIndex = 15;
            // 
            // chkHideButtons
            // 
            this.chkHideButtons.Location = new System.Drawing.Point(13, 113);
            this.chkHideButtons.Name = "chkHideButtons";
            this.chkHideButtons.Properties.Caption = "Hide buttons";
            this.chkHideButtons.Size = new System.Drawing.Size(196, 20);
            this.chkHideButtons.TabIndex = 27;
            this.chkHideButtons.CheckedChanged += new System.EventHandler(this.chkHideButtons_CheckedChanged);
            // 
            // PosListBoxPropertiesForm
            // 
            this.Appearance.Options.UseFont = true;
            this.ClientSize = new System.Drawing.Size(427, 388);
            this.Controls.Add(this.chkHideButtons);
            this.Controls.Add(this.grpAlternateColor);
            this.Controls.Add(this.grpBackgroundColor);
            this.Controls.Add(this.chkApplySkin);
            this.Controls.Add(this.chkUseAlternateBackgroundColor);
            this.Controls.Add(this.chkAutoscaleFonts);
            this.Controls.Add(this.lblScrollButtonsSize);
            this.Controls.Add(this.tbScrollButtonsSize);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("PosListBoxPropertiesForm.IconOptions.Icon")));
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PosListBoxPropertiesForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.tbScrollButtonsSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbScrollButtonsSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoscaleFonts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseAlternateBackgroundColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplySkin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAlternateColor)).EndInit();
            this.grpAlternateColor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cpeAlternateColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackgroundColor)).EndInit();
            this.grpBackgroundColor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cpeBackgroundColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideButtons.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.TrackBarControl tbScrollButtonsSize;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblScrollButtonsSize;
        private DevExpress.XtraEditors.CheckEdit chkAutoscaleFonts;
        private DevExpress.XtraEditors.CheckEdit chkUseAlternateBackgroundColor;
        private QUAVORIX.Admin.Components.DbCheckEdit chkApplySkin;
        private DevExpress.XtraEditors.GroupControl grpAlternateColor;
        private DevExpress.XtraEditors.ColorPickEdit cpeAlternateColor;
        private DevExpress.XtraEditors.GroupControl grpBackgroundColor;
        private DevExpress.XtraEditors.ColorPickEdit cpeBackgroundColor;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private DevExpress.XtraEditors.CheckEdit chkHideButtons;
    }
}
