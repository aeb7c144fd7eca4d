using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.SharedData;
using QUAVORIX.DbHelper;
namespace QUAVORIX.Admin
{
    partial class SecDisplayCopyConfigForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private readonly System.ComponentModel.Container components = null;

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
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblCurrItem = new System.Windows.Forms.Label();
            this.lblSrc = new System.Windows.Forms.Label();
            this.grbDestination = new DevExpress.XtraEditors.GroupControl();
            this.btnDeselectAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAll = new DevExpress.XtraEditors.SimpleButton();
            this.clbDestinationItems = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.btnCopyConfiguration = new DevExpress.XtraEditors.SimpleButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grbDestination)).BeginInit();
            this.grbDestination.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbDestinationItems)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(345, 396);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(128, 39);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblCurrItem);
            this.panel1.Controls.Add(this.lblSrc);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 43);
            this.panel1.TabIndex = 4;
            // 
            // lblCurrItem
            // 
            this.lblCurrItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrItem.Location = new System.Drawing.Point(112, 9);
            this.lblCurrItem.Name = "lblCurrItem";
            this.lblCurrItem.Size = new System.Drawing.Size(360, 25);
            this.lblCurrItem.TabIndex = 3;
            this.lblCurrItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSrc
            // 
            this.lblSrc.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSrc.Location = new System.Drawing.Point(7, 4);
            this.lblSrc.Name = "lblSrc";
            this.lblSrc.Size = new System.Drawing.Size(100, 35);
            this.lblSrc.TabIndex = 2;
            this.lblSrc.Text = "Source Item:";
            this.lblSrc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grbDestination
            // 
            this.grbDestination.Controls.Add(this.btnDeselectAll);
            this.grbDestination.Controls.Add(this.btnSelectAll);
            this.grbDestination.Controls.Add(this.clbDestinationItems);
            this.grbDestination.Location = new System.Drawing.Point(0, 50);
            this.grbDestination.Name = "grbDestination";
            this.grbDestination.Size = new System.Drawing.Size(480, 340);
            this.grbDestination.TabIndex = 6;
            this.grbDestination.Text = "Destination Item(s)";
            // 
            // btnDeselectAll
            // 
            this.btnDeselectAll.Location = new System.Drawing.Point(144, 308);
            this.btnDeselectAll.Name = "btnDeselectAll";
            this.btnDeselectAll.Size = new System.Drawing.Size(128, 25);
            this.btnDeselectAll.TabIndex = 39;
            this.btnDeselectAll.Text = "Deselect all";
            this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(10, 308);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(128, 25);
            this.btnSelectAll.TabIndex = 38;
            this.btnSelectAll.Text = "Select all";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // clbDestinationItems
            // 
            this.clbDestinationItems.Appearance.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clbDestinationItems.Appearance.Options.UseFont = true;
            this.clbDestinationItems.CheckOnClick = true;
            this.clbDestinationItems.Location = new System.Drawing.Point(8, 24);
            this.clbDestinationItems.Name = "clbDestinationItems";
            this.clbDestinationItems.Size = new System.Drawing.Size(465, 278);
            this.clbDestinationItems.TabIndex = 0;
            // 
            // btnCopyConfiguration
            // 
            this.btnCopyConfiguration.Appearance.Options.UseTextOptions = true;
            this.btnCopyConfiguration.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnCopyConfiguration.Location = new System.Drawing.Point(205, 396);
            this.btnCopyConfiguration.Name = "btnCopyConfiguration";
            this.btnCopyConfiguration.Size = new System.Drawing.Size(128, 39);
            this.btnCopyConfiguration.TabIndex = 7;
            this.btnCopyConfiguration.Text = "Copy configuration";
            this.btnCopyConfiguration.Click += new System.EventHandler(this.btnCopyConfiguration_Click);
            // 
            // SecDisplayCopyConfigForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(479, 441);
            this.ControlBox = false;
            this.Controls.Add(this.btnCopyConfiguration);
            this.Controls.Add(this.grbDestination);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SecDisplayCopyConfigForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Copy configuration";
            this.Load += new System.EventHandler(this.CopyConfigForm_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grbDestination)).EndInit();
            this.grbDestination.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbDestinationItems)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Form Initialization
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyConfigForm_Load(object sender, EventArgs e)
        {
            Globals.TranslateForm(this);
        }
        #endregion 
    }
}
