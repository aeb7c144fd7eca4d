/*
 * Edits the foreground and background colors of a two-line operator display, and whether a skin's
 * display colors apply to it. GetDisplayProperties loads the caller's display into the color
 * pickers and a sample display, then shows the form modally. The picker and checkbox handlers
 * change only the sample. Only OK copies the sample's colors and skin state back to the caller's
 * display. The setupInProgress flag mutes color handling while the form is being filled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QUAVORIX.SharedData.DbData;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Extensions;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Dialog wrapping a PosDisplay interface.
	/// </summary>
	public class OperatorDisplayParametersForm : GenericAdminForm
	{
		/// <summary>
		/// The caller's display. It is written only in btnOK_Click.
		/// </summary>
		private Pos2LineDisplay display;
		/// <summary>
		/// Preview that holds the pending edits until OK is pressed.
		/// </summary>
		private Pos2LineDisplay opdSample;
		/// <summary>
		/// When null, the skin checkbox is hidden; otherwise its op_display color fields feed
		/// AssignSkinData.
		/// </summary>
		private DbDataRecord skinRecord = null;
		private bool setupInProgress = false;

		private System.ComponentModel.IContainer components;

		private ColorPickEdit cpeForeground;
		private SimpleButton btnCancel;
		private SimpleButton btnOK;
		private DevExpress.XtraEditors.GroupControl grpForegound;
		private DevExpress.XtraEditors.GroupControl grpBackground;
		private ColorPickEdit cpeBackground;
		private DbCheckEdit chkApplySkin;
		private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;

		/// <summary>
		/// Constructor
		/// </summary>
		public OperatorDisplayParametersForm(): base()
		{
			InitializeComponent();

            cpeForeground.SetRecentColors(Admin.CustomColors);
            cpeBackground.SetRecentColors(Admin.CustomColors);
		}

		/// <summary>
		/// Begin displaying a dialog wrapped around the passed PosDisplay object
		/// </summary>
		/// <param name="startupPosition">Location where the dialog is to be placed</param>
		/// <param name="plDisplay">The PosDisplay object</param>
		/// <param name="skin">User skin object
		/// Provide null to prevent display of 'apply skin' option
		/// </param>
		public DialogResult GetDisplayProperties(Point startupPosition, Pos2LineDisplay plDisplay, DbDataRecord skin)
		{
			// Raised before the pickers are loaded so that ColorChanged, wired to both, returns
			// early; the finally clears it even if setup throws.
			this.setupInProgress = true;
			try
			{
				this.display = plDisplay;
                this.Location = startupPosition;
				this.skinRecord = skin;

				cpeForeground.Color = plDisplay.ForeColor;
				cpeBackground.Color = plDisplay.BackColor;
                opdSample.BackColor = plDisplay.BackColor;
                opdSample.ForeColor = plDisplay.ForeColor;

				if(this.skinRecord == null)
				{
					//Hide Apply skin checkbox
					chkApplySkin.Visible = false;
				} 
				else 
				{
					//Show Apply skin checkbox
					chkApplySkin.Visible = true;
					//Check it if skin is applied to the display
					if(plDisplay.SkinApplied)
					{
						opdSample.AssignSkinData(
							this.skinRecord["op_display_bgcolor"],
							this.skinRecord["op_display_fgcolor"]
							);
						// Assigning Checked can raise chkApplySkin_CheckedChanged, which applies
						// the same skin colors to the sample again.
						chkApplySkin.Checked = true;
					} 
					else 
					{
						chkApplySkin.Checked = false;
					}
				}
			}
			finally
			{
				this.setupInProgress = false;
			}

			// Blocks until a button sets DialogResult; only an OK result means the display was
			// changed.
			return(this.ShowDialog());
		}

		/// <summary>
		/// Visual setup OK pressed
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
            // Colors are copied even when a skin is applied; the skin step below then sets or
            // clears the skin data.
            this.display.BackColor = this.opdSample.BackColor;
            this.display.ForeColor = this.opdSample.ForeColor;

			// The sample gets skin data only on paths that first need a non-null skinRecord, so
			// the record is present here.
			if(this.opdSample.SkinApplied)
			{
				this.display.AssignSkinData(
					this.skinRecord["op_display_bgcolor"],
					this.skinRecord["op_display_fgcolor"]
					);
			} 
			else 
			{
				this.display.ClearSkinData();
			}

			this.DialogResult = DialogResult.OK;	
		}

		/// <summary>
		/// Visual setup Cancel pressed
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Reacts to color property changes.
		/// </summary>
		private void ColorChanged(object sender, EventArgs e)
		{
			if(this.setupInProgress)					return;
			// While a skin is applied, picker changes do not reach the sample.
			if(this.opdSample.SkinApplied)	return;

			// Both pickers share this handler; any sender other than cpeBackground is treated as
			// the foreground picker.
			if(sender == this.cpeBackground) 
			{
				this.opdSample.BackColor = this.cpeBackground.Color;
			} 
			else 
			{
				this.opdSample.ForeColor = this.cpeForeground.Color;
			}
		}

		/// <summary>
		/// Reacts to change of the 'Use operator skin' checkbox.
		/// </summary>
		private void chkApplySkin_CheckedChanged(object sender, EventArgs e)
		{
			// This handler is not gated by setupInProgress, so it also runs on the assignments
			// made during setup.
			if(this.chkApplySkin.Checked)
			{
				this.opdSample.AssignSkinData(
					this.skinRecord["op_display_bgcolor"],
					this.skinRecord["op_display_fgcolor"]
					);
			} 
			else 
			{
				this.opdSample.ClearSkinData();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns behaviorManager1.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required by WinForms designer.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			this.cpeForeground = new DevExpress.XtraEditors.ColorPickEdit();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.opdSample = new Pos2LineDisplay();
			this.chkApplySkin = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.grpForegound = new DevExpress.XtraEditors.GroupControl();
			this.grpBackground = new DevExpress.XtraEditors.GroupControl();
			this.cpeBackground = new DevExpress.XtraEditors.ColorPickEdit();
			this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
			((System.ComponentModel.ISupportInitialize)(this.cpeForeground.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplySkin.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpForegound)).BeginInit();
			this.grpForegound.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
			this.grpBackground.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cpeBackground.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// cpeForeground
			// 
			this.behaviorManager1.SetBehaviors(this.cpeForeground, new DevExpress.Utils.Behaviors.Behavior[] {
            DevExpress.XtraEditors.Behaviors.MagnifierBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.MagnifierBehaviorSourceForColorEdit), editorButtonImageOptions1, 2F, true, false, ((DevExpress.Utils.ColorFormat)(0)), true)});
			this.cpeForeground.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cpeForeground.EditValue = System.Drawing.Color.Empty;
			this.cpeForeground.Location = new System.Drawing.Point(2, 25);
			this.cpeForeground.Name = "cpeForeground";
			this.cpeForeground.Properties.AutomaticColor = System.Drawing.Color.Black;
			this.cpeForeground.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cpeForeground.Properties.ColorDialogOptions.AllowTransparency = false;
			this.cpeForeground.Properties.ColorDialogType = DevExpress.XtraEditors.Popup.ColorDialogType.Advanced;
			this.cpeForeground.Size = new System.Drawing.Size(314, 22);
			this.cpeForeground.TabIndex = 0;
			this.cpeForeground.ColorChanged += new System.EventHandler(this.ColorChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(234, 305);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(96, 38);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(135, 305);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(96, 38);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// opdSample
			// 
			this.opdSample.BackColor = System.Drawing.Color.Black;
			this.opdSample.DisplaySkinCheckbox = false;
			this.opdSample.DrawInvalid = false;
			this.opdSample.Font = new System.Drawing.Font("Lucida Console", 9.900007F, System.Drawing.FontStyle.Bold);
			this.opdSample.ForeColor = System.Drawing.Color.LightGreen;
			this.opdSample.Location = new System.Drawing.Point(52, 235);
			this.opdSample.MinimumSize = new System.Drawing.Size(30, 20);
			this.opdSample.Name = "opdSample";
			this.opdSample.SampleLine1 = "Line 1";
			this.opdSample.SampleLine2 = "Line 2";
			this.opdSample.Size = new System.Drawing.Size(239, 49);
			this.opdSample.TabIndex = 3;
			// 
			// chkApplySkin
			// 
			this.chkApplySkin.DbController = null;
			this.chkApplySkin.DbFieldName = null;
			this.chkApplySkin.Location = new System.Drawing.Point(12, 202);
			this.chkApplySkin.Name = "chkApplySkin";
			this.chkApplySkin.Properties.Caption = "Apply skin";
			this.chkApplySkin.Size = new System.Drawing.Size(241, 20);
			this.chkApplySkin.TabIndex = 2;
			this.chkApplySkin.CheckedChanged += new System.EventHandler(this.chkApplySkin_CheckedChanged);
			// 
			// grpForegound
			// 
			this.grpForegound.Controls.Add(this.cpeForeground);
			this.grpForegound.Location = new System.Drawing.Point(10, 12);
			this.grpForegound.Name = "grpForegound";
			this.grpForegound.Size = new System.Drawing.Size(318, 59);
			this.grpForegound.TabIndex = 0;
			this.grpForegound.Text = "Foreground Color";
			// 
			// grpBackground
			// 
			this.grpBackground.Controls.Add(this.cpeBackground);
			this.grpBackground.Location = new System.Drawing.Point(10, 77);
			this.grpBackground.Name = "grpBackground";
			this.grpBackground.Size = new System.Drawing.Size(318, 59);
			this.grpBackground.TabIndex = 1;
			this.grpBackground.Text = "Background Color";
			// 
			// cpeBackground
			// 
			this.behaviorManager1.SetBehaviors(this.cpeBackground, new DevExpress.Utils.Behaviors.Behavior[] {
            DevExpress.XtraEditors.Behaviors.MagnifierBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.MagnifierBehaviorSourceForColorEdit), editorButtonImageOptions2, 2F, true, false, ((DevExpress.Utils.ColorFormat)(0)), true)});
			this.cpeBackground.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cpeBackground.EditValue = System.Drawing.Color.Empty;
			this.cpeBackground.Location = new System.Drawing.Point(2, 25);
			this.cpeBackground.Name = "cpeBackground";
			this.cpeBackground.Properties.AutomaticColor = System.Drawing.Color.Black;
			this.cpeBackground.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cpeBackground.Properties.ColorDialogOptions.AllowTransparency = false;
			this.cpeBackground.Properties.ColorDialogType = DevExpress.XtraEditors.Popup.ColorDialogType.Advanced;
			this.cpeBackground.Size = new System.Drawing.Size(314, 22);
			this.cpeBackground.TabIndex = 0;
			this.cpeBackground.ColorChanged += new System.EventHandler(this.ColorChanged);
			// 
			// OperatorDisplayParametersForm
			// 
			this.Appearance.Options.UseFont = true;
			this.ClientSize = new System.Drawing.Size(342, 359);
			this.Controls.Add(this.grpBackground);
			this.Controls.Add(this.grpForegound);
			this.Controls.Add(this.chkApplySkin);
			this.Controls.Add(this.opdSample);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MenuText = "Display Configuration";
			this.MinimizeBox = false;
			this.Name = "OperatorDisplayParametersForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Display Configuration";
			((System.ComponentModel.ISupportInitialize)(this.cpeForeground.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplySkin.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpForegound)).EndInit();
			this.grpForegound.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
			this.grpBackground.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cpeBackground.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}

}
