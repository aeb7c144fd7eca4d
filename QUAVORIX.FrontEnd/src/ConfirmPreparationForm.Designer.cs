namespace QUAVORIX.FrontEnd
{
    partial class ConfirmPreparationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lbList = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.btnAccept = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnShowAgain = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.timerClose = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(11, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(610, 35);
            this.lblMessage.TabIndex = 3;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbList
            // 
            this.lbList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbList.AutomaticScrollHandling = true;
            this.lbList.BackColor = System.Drawing.SystemColors.Window;
            this.lbList.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbList.ButtonsOnLeft = false;
            this.lbList.Font = new System.Drawing.Font("Lucida Console", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbList.ItemHeightPercent = 130F;
            this.lbList.Location = new System.Drawing.Point(11, 55);
            this.lbList.MultiSelect = false;
            this.lbList.Name = "lbList";
            this.lbList.ScrollButtonsPercentWidth = 8;
            this.lbList.ShowCloseButton = false;
            this.lbList.ShowPrintButton = true;
            this.lbList.Size = new System.Drawing.Size(610, 408);
            this.lbList.TabIndex = 2;
            this.lbList.ListPrint += new System.EventHandler(this.lbList_ListPrint);
            // 
            // btnAccept
            // 
            this.btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAccept.Font = new System.Drawing.Font("Arial Black", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAccept.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAccept.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.UpperBreadButton;
            this.btnAccept.Location = new System.Drawing.Point(58, 469);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(278, 64);
            this.btnAccept.TabIndex = 18;
            this.btnAccept.TabStop = false;
            this.btnAccept.Text = "Confirm";
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnShowAgain
            // 
            this.btnShowAgain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowAgain.Font = new System.Drawing.Font("Arial Black", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnShowAgain.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnShowAgain.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.UpperBreadButton;
            this.btnShowAgain.Location = new System.Drawing.Point(342, 469);
            this.btnShowAgain.Name = "btnShowAgain";
            this.btnShowAgain.Size = new System.Drawing.Size(278, 64);
            this.btnShowAgain.TabIndex = 17;
            this.btnShowAgain.TabStop = false;
            this.btnShowAgain.Text = "Show again";
            this.btnShowAgain.Click += new System.EventHandler(this.btnShowAgain_Click);
            // 
            // timerClose
            // 
            this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
            // 
            // ConfirmPreparationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(632, 535);
            this.ControlBox = false;
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnShowAgain);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lbList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ConfirmPreparationForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblMessage;
        private UserInterface.Controls.PosListBox lbList;
        private UserInterface.Controls.PosButton2 btnAccept;
        private UserInterface.Controls.PosButton2 btnShowAgain;
        private System.Windows.Forms.Timer timerClose;
    }
}
