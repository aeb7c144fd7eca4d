namespace QUAVORIX.Admin
{
    partial class ChooseBackgroundColorForm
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
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.rgFillStyle = new DevExpress.XtraEditors.RadioGroup();
            this.cpeColor2 = new DevExpress.XtraEditors.ColorPickEdit();
            this.cpeColor1 = new DevExpress.XtraEditors.ColorPickEdit();
            this.grpColor1 = new DevExpress.XtraEditors.GroupControl();
            this.grpColor2 = new DevExpress.XtraEditors.GroupControl();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.rgFillStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeColor2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeColor1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpColor1)).BeginInit();
            this.grpColor1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpColor2)).BeginInit();
            this.grpColor2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(259, 182);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 32);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOK.Location = new System.Drawing.Point(12, 182);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 32);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // rgFillStyle
            // 
            this.rgFillStyle.EditValue = 1;
            this.rgFillStyle.Location = new System.Drawing.Point(12, 20);
            this.rgFillStyle.Name = "rgFillStyle";
            this.rgFillStyle.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgFillStyle.Properties.Appearance.Options.UseBackColor = true;
            this.rgFillStyle.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Default"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Single color"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "Gradient (two colors)")});
            this.rgFillStyle.Size = new System.Drawing.Size(171, 106);
            this.rgFillStyle.TabIndex = 13;
            this.rgFillStyle.SelectedIndexChanged += new System.EventHandler(this.rgFillStyle_SelectedIndexChanged);
            // 
            // cpeColor2
            // 
            this.behaviorManager1.SetBehaviors(this.cpeColor2, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.XtraEditors.Behaviors.MagnifierBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.MagnifierBehaviorSourceForColorEdit), editorButtonImageOptions1, 2F, true, false, default(DevExpress.Utils.ColorFormat), true)))});
            this.cpeColor2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cpeColor2.EditValue = System.Drawing.Color.Empty;
            this.cpeColor2.Location = new System.Drawing.Point(2, 20);
            this.cpeColor2.Name = "cpeColor2";
            this.cpeColor2.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.cpeColor2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cpeColor2.Properties.ColorDialogType = DevExpress.XtraEditors.Popup.ColorDialogType.Advanced;
            this.cpeColor2.Properties.ColorDialogOptions.AllowTransparency = false;
            this.cpeColor2.Size = new System.Drawing.Size(167, 20);
            this.cpeColor2.TabIndex = 15;
            this.cpeColor2.ColorChanged += new System.EventHandler(this.CpeColor2_ColorChanged);
            // 
            // cpeColor1
            // 
            this.behaviorManager1.SetBehaviors(this.cpeColor1, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.XtraEditors.Behaviors.MagnifierBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.MagnifierBehaviorSourceForColorEdit), editorButtonImageOptions2, 2F, true, false, default(DevExpress.Utils.ColorFormat), true)))});
            this.cpeColor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cpeColor1.EditValue = System.Drawing.Color.Empty;
            this.cpeColor1.Location = new System.Drawing.Point(2, 20);
            this.cpeColor1.Name = "cpeColor1";
            this.cpeColor1.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.cpeColor1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cpeColor1.Properties.ColorDialogType = DevExpress.XtraEditors.Popup.ColorDialogType.Advanced;
            this.cpeColor1.Properties.ColorDialogOptions.AllowTransparency = false;
            this.cpeColor1.Size = new System.Drawing.Size(167, 20);
            this.cpeColor1.TabIndex = 14;
            this.cpeColor1.ColorChanged += new System.EventHandler(this.CpeColor1_ColorChanged);
            // 
            // grpColor1
            // 
            this.grpColor1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grpColor1.Controls.Add(this.cpeColor1);
            this.grpColor1.Location = new System.Drawing.Point(198, 20);
            this.grpColor1.Name = "grpColor1";
            this.grpColor1.Size = new System.Drawing.Size(171, 50);
            this.grpColor1.TabIndex = 18;
            this.grpColor1.Text = "Color 1";
            // 
            // grpColor2
            // 
            this.grpColor2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grpColor2.Controls.Add(this.cpeColor2);
            this.grpColor2.Location = new System.Drawing.Point(198, 76);
            this.grpColor2.Name = "grpColor2";
            this.grpColor2.Size = new System.Drawing.Size(171, 50);
            this.grpColor2.TabIndex = 19;
            this.grpColor2.Text = "Color 2";
            // 
            // ChooseBackgroundColorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(385, 219);
            this.Controls.Add(this.grpColor2);
            this.Controls.Add(this.grpColor1);
            this.Controls.Add(this.rgFillStyle);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChooseBackgroundColorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Choose background colors";
            ((System.ComponentModel.ISupportInitialize)(this.rgFillStyle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeColor2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeColor1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpColor1)).EndInit();
            this.grpColor1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpColor2)).EndInit();
            this.grpColor2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.RadioGroup rgFillStyle;
        private DevExpress.XtraEditors.ColorPickEdit cpeColor1;
        private DevExpress.XtraEditors.ColorPickEdit cpeColor2;
        private DevExpress.XtraEditors.GroupControl grpColor1;
        private DevExpress.XtraEditors.GroupControl grpColor2;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
    }
}
