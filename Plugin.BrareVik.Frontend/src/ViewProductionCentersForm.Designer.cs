namespace Plugin.BrareVik.Frontend
{
    partial class ViewProductionCentersForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btCancel = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbTitle = new System.Windows.Forms.Label();
            this.btnPageUp = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnUp = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnDown = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnPageDown = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lvCenters = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.posLabel1 = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.BackColor = System.Drawing.Color.Red;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btCancel.DisplaySkinCheckbox = false;
            this.btCancel.DoubleClickToClick = true;
            this.btCancel.DrawFocusRectangle = false;
            this.btCancel.DrawInvalid = false;
            this.btCancel.DrawPushed = false;
            this.btCancel.DrawShadow = false;
            this.btCancel.Font = new System.Drawing.Font("Tahoma", 16F);
            this.btCancel.ForcedParent = null;
            this.btCancel.Image = null;
            this.btCancel.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.Left;
            this.btCancel.InvertedColors = false;
            this.btCancel.Location = new System.Drawing.Point(589, 529);
            this.btCancel.MinimumSize = new System.Drawing.Size(30, 20);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(170, 48);
            this.btCancel.TabIndex = 11;
            this.btCancel.TabStop = false;
            this.btCancel.Text = "Close";
            this.btCancel.UseVisualStyleBackColor = false;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lbTitle);
            this.panel1.Location = new System.Drawing.Point(12, 14);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(747, 59);
            this.panel1.TabIndex = 14;
            // 
            // lbTitle
            // 
            this.lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.lbTitle.Location = new System.Drawing.Point(19, 6);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(704, 45);
            this.lbTitle.TabIndex = 15;
            this.lbTitle.Text = "Production Centers Activation Status";
            this.lbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnPageUp
            // 
            this.btnPageUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPageUp.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnPageUp.DisplaySkinCheckbox = false;
            this.btnPageUp.DoubleClickToClick = true;
            this.btnPageUp.DrawFocusRectangle = false;
            this.btnPageUp.DrawInvalid = false;
            this.btnPageUp.DrawPushed = false;
            this.btnPageUp.DrawShadow = false;
            this.btnPageUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPageUp.ForcedParent = null;
            this.btnPageUp.Image = null;
            this.btnPageUp.InvertedColors = false;
            this.btnPageUp.Location = new System.Drawing.Point(684, 99);
            this.btnPageUp.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnPageUp.Name = "btnPageUp";
            this.btnPageUp.Size = new System.Drawing.Size(75, 75);
            this.btnPageUp.TabIndex = 15;
            this.btnPageUp.UseVisualStyleBackColor = true;
            this.btnPageUp.Click += new System.EventHandler(this.btnPageUp_Click);
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUp.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnUp.DisplaySkinCheckbox = false;
            this.btnUp.DoubleClickToClick = true;
            this.btnUp.DrawFocusRectangle = false;
            this.btnUp.DrawInvalid = false;
            this.btnUp.DrawPushed = false;
            this.btnUp.DrawShadow = false;
            this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUp.ForcedParent = null;
            this.btnUp.Image = null;
            this.btnUp.InvertedColors = false;
            this.btnUp.Location = new System.Drawing.Point(684, 176);
            this.btnUp.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(75, 75);
            this.btnUp.TabIndex = 16;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDown.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnDown.DisplaySkinCheckbox = false;
            this.btnDown.DoubleClickToClick = true;
            this.btnDown.DrawFocusRectangle = false;
            this.btnDown.DrawInvalid = false;
            this.btnDown.DrawPushed = false;
            this.btnDown.DrawShadow = false;
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDown.ForcedParent = null;
            this.btnDown.Image = null;
            this.btnDown.InvertedColors = false;
            this.btnDown.Location = new System.Drawing.Point(684, 253);
            this.btnDown.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(75, 75);
            this.btnDown.TabIndex = 17;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnPageDown
            // 
            this.btnPageDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPageDown.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnPageDown.DisplaySkinCheckbox = false;
            this.btnPageDown.DoubleClickToClick = true;
            this.btnPageDown.DrawFocusRectangle = false;
            this.btnPageDown.DrawInvalid = false;
            this.btnPageDown.DrawPushed = false;
            this.btnPageDown.DrawShadow = false;
            this.btnPageDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPageDown.ForcedParent = null;
            this.btnPageDown.Image = null;
            this.btnPageDown.InvertedColors = false;
            this.btnPageDown.Location = new System.Drawing.Point(684, 330);
            this.btnPageDown.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnPageDown.Name = "btnPageDown";
            this.btnPageDown.Size = new System.Drawing.Size(75, 75);
            this.btnPageDown.TabIndex = 18;
            this.btnPageDown.UseVisualStyleBackColor = true;
            this.btnPageDown.Click += new System.EventHandler(this.btnPageDown_Click);
            // 
            // lvCenters
            // 
            this.lvCenters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvCenters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvCenters.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvCenters.FullRowSelect = true;
            this.lvCenters.GridLines = true;
            this.lvCenters.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvCenters.Location = new System.Drawing.Point(12, 79);
            this.lvCenters.MultiSelect = false;
            this.lvCenters.Name = "lvCenters";
            this.lvCenters.Size = new System.Drawing.Size(666, 426);
            this.lvCenters.TabIndex = 19;
            this.lvCenters.UseCompatibleStateImageBehavior = false;
            this.lvCenters.View = System.Windows.Forms.View.Details;
            this.lvCenters.SelectedIndexChanged += new System.EventHandler(this.lvPrinters_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Production Center";
            this.columnHeader1.Width = 430;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "State";
            this.columnHeader2.Width = 200;
            // 
            // posLabel1
            // 
            this.posLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.posLabel1.AutoSize = true;
            this.posLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.posLabel1.Location = new System.Drawing.Point(34, 546);
            this.posLabel1.Name = "posLabel1";
            this.posLabel1.Size = new System.Drawing.Size(414, 20);
            this.posLabel1.TabIndex = 20;
            this.posLabel1.Text = "Tap on a production center printer to change its status";
            // 
            // ViewProductionCentersForm
            // 
            this.ClientSize = new System.Drawing.Size(771, 589);
            this.ControlBox = false;
            this.Controls.Add(this.posLabel1);
            this.Controls.Add(this.lvCenters);
            this.Controls.Add(this.btnPageDown);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnPageUp);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btCancel);
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(787, 605);
            this.Name = "ViewProductionCentersForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ViewProductionCentersForm_Load);
            this.Shown += new System.EventHandler(this.ViewProductionCentersForm_Shown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        #endregion

        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btCancel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbTitle;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnPageUp;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnUp;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnDown;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnPageDown;
        private System.Windows.Forms.ListView lvCenters;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel posLabel1;
    }
}
