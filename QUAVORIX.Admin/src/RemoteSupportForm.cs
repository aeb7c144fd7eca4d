/*
 * Form that lets an administrator grant remote support access for a chosen number of hours, watch
 * the countdown, and revoke it. The nullable expiration field is the only state: null means
 * disabled, a value means enabled until that instant. On Shown the expiration is read from the
 * server; the button handler then enables or disables through the server, and a one-second timer
 * redraws the countdown and revokes access once the expiration has passed. After every change to
 * the field, RefreshUI is called so the button text, the hours panel and the label match it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using QUAVORIX.Translation;
using System.Drawing;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Remote Support Form
    /// </summary>
    public class RemoteSupportForm : GenericAdminForm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteSupportForm"/> class.
        /// </summary>
        public RemoteSupportForm()
        {
            // Creates the controls, sets the timer interval, and wires the Tick, Click and Shown
            // handlers, so it must run before any of those events can fire.
            InitializeComponent();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Globals.TranslateForm(this, false, null, null);
        }

        /// <summary>
        /// Compared against DateTime.Now, so it is read as local time; set on Shown and by Enable,
        /// and cleared on manual revoke or on expiry.
        /// </summary>
        private DateTime? remoteSupportExpiration;

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.FormClosed"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.FormClosedEventArgs"/> that contains the event data.</param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stopping the timer before the base close stops ticks from redrawing the label or
            // calling the server for a closed form.
            tmrRefresh.Stop();
            base.OnFormClosed(e);
        }

        private void RemoteSupportForm_Shown(object sender, EventArgs e)
        {
            // The expiration is read from the server only once, when the form is first shown; a
            // null value means access is disabled and the countdown timer is not started.
            Globals.Server.IsRemoteSupportEnabled(Globals.DbAlias, out remoteSupportExpiration);
            // The UI is drawn before the timer starts, so the status shows at once rather than one
            // second later.
            RefreshUI();
            if (remoteSupportExpiration.HasValue)
                tmrRefresh.Start();
        }

        /// <summary>
        /// Derives the button text and the hours panel state only from the expiration field, so no
        /// UI flag can drift from it.
        /// </summary>
        private void RefreshUI()
        {
            if (remoteSupportExpiration.HasValue)
            {
                //enabled
                pnlInsertHours.Enabled = false;
                btnEnableDisable.Text = Trl.T("Disable Remote Control access");
            }
            else
            {
                //disabled
                pnlInsertHours.Enabled = true;
                btnEnableDisable.Text = Trl.T("Enable Remote Control access");

            }
            // The hours panel is editable only while access is disabled.
            RefreshDisplayLabel();
        }

        /// <summary>
        /// Called by RefreshUI and on every tick. Example: 26 h 3 min 4 s left formats as
        /// "1.02:03:04", where d gives whole days and hh the hours left over.
        /// </summary>
        private void RefreshDisplayLabel()
        {
            if (remoteSupportExpiration.HasValue)
            {
                //enabled
                lblDisplayLabel.Text = Trl.T("Remote Support access is enabled for {0}",
                    remoteSupportExpiration.Value.Subtract(DateTime.Now).ToString(@"d\.hh\:mm\:ss"));
            }
            else
            {
                //disabled
                lblDisplayLabel.Text = Trl.T("Remote Support access is disabled");
            }
        }

        /// <summary>
        /// Fires every 1000 ms while access is enabled; the interval is set in InitializeComponent.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // The timer is stopped while each tick runs so a slow server call cannot let ticks
            // pile up; it is restarted only while access is still active.
            tmrRefresh.Stop();
            RefreshDisplayLabel();

            // After revoking, remoteSupportExpiration is cleared and the timer stays stopped,
            // so the UI shows access as disabled and the button offers Enable again.
            if (remoteSupportExpiration.HasValue && remoteSupportExpiration.Value < DateTime.Now)
            {
                // Expiry follows the same server call and field reset as the manual Disable path
                // in the click handler.
                Globals.Server.DisableRemoteSupportAccess(Globals.DbAlias);
                remoteSupportExpiration = null;
                RefreshUI();
            }
            else
            {
                tmrRefresh.Start();
            }
        }

        /// <summary>
        /// The branch is chosen from the expiration field, not from the button's text.
        /// </summary>
        private void btnEnableDisable_Click(object sender, EventArgs e)
        {
            if (remoteSupportExpiration.HasValue)
            {
                // The timer is stopped before revoking so that a tick cannot run against the
                // expiration while it is being cleared.
                tmrRefresh.Stop();
                Globals.Server.DisableRemoteSupportAccess(Globals.DbAlias);
                remoteSupportExpiration = null;
                RefreshUI();
                QUAVORIXMessageBox.Show(Trl.T("Remote Support access has been disabled"), Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // The spin editor is limited to whole numbers from 1 to 72, so the cast to int
                // never truncates. The server returns the new expiration, which drives the
                // countdown.
                Globals.Server.EnableRemoteSupportAccess(Globals.DbAlias, (int)nudNumHours.Value, out remoteSupportExpiration);
                // RefreshUI runs before the timer starts, so the panel is locked and the button
                // reads Disable before the first tick.
                RefreshUI();
                tmrRefresh.Start();
                QUAVORIXMessageBox.Show(Trl.T("Remote Support access has been enabled"), Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The timer is created without a container, so it is not owned by components and must
            // be disposed here by itself.
            if (disposing && (tmrRefresh != null))
            {
                tmrRefresh.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteSupportForm));
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.lblDisplayLabel = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grpEnable = new DevExpress.XtraEditors.GroupControl();
            this.pnlInsertHours = new DevExpress.XtraEditors.PanelControl();
            this.lblEnable = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblHours = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnEnableDisable = new DevExpress.XtraEditors.SimpleButton();
            this.nudNumHours = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.grpEnable)).BeginInit();
            this.grpEnable.SuspendLayout();
            this.pnlInsertHours.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumHours.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Interval = 1000;
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // lblDisplayLabel
            // 
            this.lblDisplayLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDisplayLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDisplayLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblDisplayLabel.Appearance.Options.UseBackColor = true;
            this.lblDisplayLabel.Appearance.Options.UseFont = true;
            this.lblDisplayLabel.Appearance.Options.UseTextOptions = true;
            this.lblDisplayLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDisplayLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDisplayLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDisplayLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDisplayLabel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblDisplayLabel.Location = new System.Drawing.Point(2, 3);
            this.lblDisplayLabel.Name = "lblDisplayLabel";
            this.lblDisplayLabel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDisplayLabel.Size = new System.Drawing.Size(454, 26);
            this.lblDisplayLabel.TabIndex = 4;
            this.lblDisplayLabel.Text = "Current status";
            this.lblDisplayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpEnable
            // 
            this.grpEnable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpEnable.Controls.Add(this.pnlInsertHours);
            this.grpEnable.Controls.Add(this.btnEnableDisable);
            this.grpEnable.Location = new System.Drawing.Point(2, 35);
            this.grpEnable.Name = "grpEnable";
            this.grpEnable.Size = new System.Drawing.Size(454, 117);
            this.grpEnable.TabIndex = 5;
            this.grpEnable.Text = "Enable or disable Remote Support";
            // 
            // pnlInsertHours
            // 
            this.pnlInsertHours.Controls.Add(this.nudNumHours);
            this.pnlInsertHours.Controls.Add(this.lblEnable);
            this.pnlInsertHours.Controls.Add(this.lblHours);
            this.pnlInsertHours.Location = new System.Drawing.Point(0, 24);
            this.pnlInsertHours.Name = "pnlInsertHours";
            this.pnlInsertHours.Size = new System.Drawing.Size(454, 34);
            this.pnlInsertHours.TabIndex = 5;
            // 
            // lblEnable
            // 
            this.lblEnable.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblEnable.Appearance.Options.UseBackColor = true;
            this.lblEnable.Appearance.Options.UseTextOptions = true;
            this.lblEnable.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblEnable.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblEnable.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblEnable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblEnable.Location = new System.Drawing.Point(5, 3);
            this.lblEnable.Name = "lblEnable";
            this.lblEnable.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblEnable.Size = new System.Drawing.Size(195, 26);
            this.lblEnable.TabIndex = 1;
            this.lblEnable.Text = "Enable Remote Support access for";
            this.lblEnable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHours
            // 
            this.lblHours.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblHours.Appearance.Options.UseBackColor = true;
            this.lblHours.Appearance.Options.UseTextOptions = true;
            this.lblHours.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblHours.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblHours.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblHours.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblHours.Location = new System.Drawing.Point(274, 3);
            this.lblHours.Name = "lblHours";
            this.lblHours.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblHours.Size = new System.Drawing.Size(95, 26);
            this.lblHours.TabIndex = 3;
            this.lblHours.Text = "hours";
            this.lblHours.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnEnableDisable
            // 
            this.btnEnableDisable.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnEnableDisable.Appearance.Options.UseFont = true;
            this.btnEnableDisable.Location = new System.Drawing.Point(5, 64);
            this.btnEnableDisable.Name = "btnEnableDisable";
            this.btnEnableDisable.Size = new System.Drawing.Size(444, 40);
            this.btnEnableDisable.TabIndex = 4;
            this.btnEnableDisable.Text = "Enable Remote Support access";
            this.btnEnableDisable.Click += new System.EventHandler(this.btnEnableDisable_Click);
            // 
            // nudNumHours
            // 
            this.nudNumHours.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNumHours.Location = new System.Drawing.Point(206, 7);
            this.nudNumHours.Name = "nudNumHours";
            this.nudNumHours.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.nudNumHours.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.nudNumHours.Properties.IsFloatValue = false;
            this.nudNumHours.Properties.Mask.EditMask = "N00";
            this.nudNumHours.Properties.MaxValue = new decimal(new int[] {
            72,
            0,
            0,
            0});
            this.nudNumHours.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNumHours.Size = new System.Drawing.Size(62, 20);
            this.nudNumHours.TabIndex = 4;
            // 
            // RemoteSupportForm
            // 
            this.ClientSize = new System.Drawing.Size(458, 161);
            this.Controls.Add(this.grpEnable);
            this.Controls.Add(this.lblDisplayLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MenuText = "Remote Support";
            this.MinimizeBox = false;
            this.Name = "RemoteSupportForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Support";
            this.RibbonPageName = "Support";
            this.ShowInTaskbar = false;
            this.Text = "Remote Support Activation";
            this.Shown += new System.EventHandler(this.RemoteSupportForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.grpEnable)).EndInit();
            this.grpEnable.ResumeLayout(false);
            this.pnlInsertHours.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudNumHours.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Never assigned in this class, so the check in Dispose finds it null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Timer tmrRefresh;
        protected QUAVORIXLabelControl lblDisplayLabel;
        private GroupControl grpEnable;
        protected QUAVORIXLabelControl lblHours;
        protected QUAVORIXLabelControl lblEnable;
        private PanelControl pnlInsertHours;
        private SimpleButton btnEnableDisable;
        private SpinEdit nudNumHours;
    }
}
