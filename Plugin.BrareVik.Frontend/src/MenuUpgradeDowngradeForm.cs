/*
 * Dialog with a multi-select article list on the left, a single-select menu list on the right, a
 * total label under the articles, and Cancel/Continue buttons that set DialogResult. Callers fill
 * the public lists and label, and SetupForm fits the fixed designer layout to the application area
 * and translates the texts. Each visibility change is reported to UserInterfaceHelper.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Debug;

namespace Plugin.BrareVik.Frontend
{
    public class MenuUpgradeDowngradeForm : Form
    {
        private Panel pnlButtons;

        public PosListBox lbArticles;
        public PosListBox lbMenus;

        private PosButton2 btnCancel;
        private PosButton2 btnContinue;

        public PosLabel lblArticlesTotal;

        public MenuUpgradeDowngradeForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lbArticles = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnContinue = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnCancel = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lbMenus = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.lblArticlesTotal = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.SuspendLayout();
            // 
            // lbArticles
            // 
            this.lbArticles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.lbArticles.AutomaticScrollHandling = true;
            this.lbArticles.BackColor = System.Drawing.SystemColors.Window;
            this.lbArticles.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbArticles.ButtonsOnLeft = false;
            this.lbArticles.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbArticles.DefaultListBackColor = System.Drawing.Color.White;
            this.lbArticles.DisableAlternateColors = false;
            this.lbArticles.DrawInvalid = false;
            this.lbArticles.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbArticles.Header = null;
            this.lbArticles.ItemHeightPercent = 130F;
            this.lbArticles.Location = new System.Drawing.Point(0, 0);
            this.lbArticles.MinimumSize = new System.Drawing.Size(55, 45);
            this.lbArticles.MultiSelect = true;
            this.lbArticles.Name = "lbArticles";
            this.lbArticles.ScrollButtonsPercentWidth = 13;
            this.lbArticles.ShowCloseButton = false;
            this.lbArticles.ShowPrintButton = false;
            this.lbArticles.ShowSelectAllButton = false;
            this.lbArticles.ShowTrainingBackground = false;
            this.lbArticles.Size = new System.Drawing.Size(333, 411);
            this.lbArticles.SkipItemColumns = true;
            this.lbArticles.TabIndex = 0;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Location = new System.Drawing.Point(333, 0);

            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(10, 496);
            this.pnlButtons.TabIndex = 1;
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnContinue.BackColor = System.Drawing.Color.Lime;
            this.btnContinue.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnContinue.DrawInvalid = false;
            this.btnContinue.DrawPushed = false;
            this.btnContinue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnContinue.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.TopLeft;
            this.btnContinue.Location = new System.Drawing.Point(339, 448);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(317, 48);
            this.btnContinue.TabIndex = 8;
            this.btnContinue.TabStop = false;
            this.btnContinue.Text = "Continue";
            this.btnContinue.UseVisualStyleBackColor = false;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.BackColor = System.Drawing.Color.Red;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.DrawInvalid = false;
            this.btnCancel.DrawPushed = false;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.TopLeft;
            this.btnCancel.Location = new System.Drawing.Point(0, 448);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(333, 48);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbMenus
            // 
            this.lbMenus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbMenus.AutomaticScrollHandling = true;
            this.lbMenus.BackColor = System.Drawing.SystemColors.Window;
            this.lbMenus.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbMenus.ButtonsOnLeft = false;
            this.lbMenus.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbMenus.DefaultListBackColor = System.Drawing.Color.White;
            this.lbMenus.DisableAlternateColors = false;
            this.lbMenus.DrawInvalid = false;
            this.lbMenus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMenus.Header = null;
            this.lbMenus.ItemHeightPercent = 130F;
            this.lbMenus.Location = new System.Drawing.Point(339, 0);
            this.lbMenus.MinimumSize = new System.Drawing.Size(55, 45);
            this.lbMenus.MultiSelect = false;
            this.lbMenus.Name = "lbMenus";
            this.lbMenus.ScrollButtonsPercentWidth = 13;
            this.lbMenus.ShowCloseButton = false;
            this.lbMenus.ShowPrintButton = false;
            this.lbMenus.ShowSelectAllButton = false;
            this.lbMenus.ShowTrainingBackground = false;
            this.lbMenus.Size = new System.Drawing.Size(317, 446);
            this.lbMenus.SkipItemColumns = true;
            this.lbMenus.TabIndex = 2;
            // 
            // lblArticlesTotal
            // 
            this.lblArticlesTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblArticlesTotal.BackColor = System.Drawing.Color.White;
            this.lblArticlesTotal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblArticlesTotal.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblArticlesTotal.ForeColor = System.Drawing.Color.Black;
            this.lblArticlesTotal.Location = new System.Drawing.Point(0, 411);
            this.lblArticlesTotal.Name = "lblArticlesTotal";
            this.lblArticlesTotal.Size = new System.Drawing.Size(333, 32);
            this.lblArticlesTotal.TabIndex = 9;
            this.lblArticlesTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // MenuUpgradeDowngradeForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(654, 497);
            this.ControlBox = false;
            this.Controls.Add(this.lblArticlesTotal);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.lbMenus);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.lbArticles);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "MenuUpgradeDowngradeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.VisibleChanged += new System.EventHandler(this.SplitterForm_VisibleChanged);
            this.ResumeLayout(false);
        }

        public void SetupForm()
        {
            this.Bounds = UserInterfaceHelper.ApplicationArea;

            // Splits the width around the central pnlButtons. Example: a 1024-wide area and a
            // 10-wide panel give 507, so lbArticles spans 0–507, the panel 507–517 and lbMenus
            // 517–1024.
            int LbMiddle = this.Bounds.Width / 2 - this.pnlButtons.Width / 2;

            this.pnlButtons.Left = LbMiddle;
            this.pnlButtons.Height = this.lbArticles.Height;

            this.lbArticles.Width = LbMiddle;

            this.lbMenus.Left = LbMiddle + this.pnlButtons.Width;
            this.lbMenus.Width = this.Bounds.Width - lbMenus.Left;

            // Reasserts the designer values: several articles may be picked, but only one menu.
            this.lbArticles.MultiSelect = true;
            this.lbMenus.MultiSelect = false;

            this.lblArticlesTotal.Width = this.lbArticles.Width;

            this.btnCancel.Width = this.lbArticles.Width;
            this.btnContinue.Width = this.lbMenus.Width;
            this.btnContinue.Left = this.lbMenus.Left;

            UserInterfaceHelper.TranslateForm(this);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Trace.Trc("Cancelled menu upgrade/downgrade operation");
            // Assigning DialogResult on a modally shown form closes it and returns this value to
            // the caller.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            Trace.Trc("Confirmed menu upgrade/downgrade operation");
            this.DialogResult = DialogResult.OK;
        }

        private void SplitterForm_VisibleChanged(object sender, EventArgs e)
        {
            UserInterfaceHelper.UpdateFormsStack(this);
        }

        /// <summary>
        /// Exposes the article list through the IPosListBox interface; LbTrans2 does the same for
        /// the menu list.
        /// </summary>
        public IPosListBox LbTrans1
        {
            get
            {
                return this.lbArticles;
            }
        }

        public IPosListBox LbTrans2
        {
            get
            {
                return this.lbMenus;
            }
        }
    }
}
