using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd
{
    partial class ConfirmAgeForm
    {
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblEnterChooseLabels = new System.Windows.Forms.Label();
            this.edBirthDate = new System.Windows.Forms.TextBox();
            this.posNumpad = new QUAVORIX.FrontEnd.UserInterface.Controls.PosNumpad();
            this.tmpTextBox = new System.Windows.Forms.TextBox();
            this.btnOk = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnCancel = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblExpectedBirtdate = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblEnterChooseLabels
            // 
            this.lblEnterChooseLabels.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblEnterChooseLabels.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblEnterChooseLabels.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEnterChooseLabels.Location = new System.Drawing.Point(12, 9);
            this.lblEnterChooseLabels.Name = "lblEnterChooseLabels";
            this.lblEnterChooseLabels.Size = new System.Drawing.Size(518, 47);
            this.lblEnterChooseLabels.TabIndex = 2;
            this.lblEnterChooseLabels.Text = "Age check for sale";
            this.lblEnterChooseLabels.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // edBirthDate
            // 
            this.edBirthDate.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edBirthDate.Location = new System.Drawing.Point(220, 134);
            this.edBirthDate.MaxLength = 5;
            this.edBirthDate.Name = "edBirthDate";
            this.edBirthDate.Size = new System.Drawing.Size(300, 63);
            this.edBirthDate.TabIndex = 12;
            this.edBirthDate.Text = "__.__.____";
            this.edBirthDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // posNumpad
            // 
            this.posNumpad.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.posNumpad.KeyDistance = 2;
            this.posNumpad.Location = new System.Drawing.Point(220, 203);
            this.posNumpad.Name = "posNumpad";
            this.posNumpad.Size = new System.Drawing.Size(300, 287);
            this.posNumpad.TabIndex = 10;
            this.posNumpad.TextBox = this.tmpTextBox;
            this.posNumpad.EscPressed += new System.EventHandler(this.posNumpad_EscPressed);
            // 
            // tmpTextBox
            // 
            this.tmpTextBox.Location = new System.Drawing.Point(36, 300);
            this.tmpTextBox.MaxLength = 8;
            this.tmpTextBox.Name = "tmpTextBox";
            this.tmpTextBox.Size = new System.Drawing.Size(144, 39);
            this.tmpTextBox.TabIndex = 14;
            this.tmpTextBox.Visible = false;
            this.tmpTextBox.TextChanged += new System.EventHandler(this.tmpTextBox_TextChanged);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnOk.BackColor = System.Drawing.Color.Green;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOk.DrawInvalid = false;
            this.btnOk.DrawPushed = false;
            this.btnOk.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.TopCenter;
            this.btnOk.Location = new System.Drawing.Point(18, 134);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(180, 155);
            this.btnOk.TabIndex = 9;
            this.btnOk.TabStop = false;
            this.btnOk.Text = "Sale allowed";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnCancel.BackColor = System.Drawing.Color.DarkRed;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.DrawInvalid = false;
            this.btnCancel.DrawPushed = false;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.TopCenter;
            this.btnCancel.Location = new System.Drawing.Point(18, 345);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(180, 145);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Sale denied";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblExpectedBirtdate
            // 
            this.lblExpectedBirtdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExpectedBirtdate.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExpectedBirtdate.Location = new System.Drawing.Point(12, 66);
            this.lblExpectedBirtdate.Name = "lblExpectedBirtdate";
            this.lblExpectedBirtdate.Size = new System.Drawing.Size(518, 53);
            this.lblExpectedBirtdate.TabIndex = 13;
            this.lblExpectedBirtdate.Text = "Minimum birthdate: {0:d}";
            this.lblExpectedBirtdate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ConfirmAgeForm
            // 
            this.ClientSize = new System.Drawing.Size(542, 514);
            this.ControlBox = false;
            this.Controls.Add(this.tmpTextBox);
            this.Controls.Add(this.lblExpectedBirtdate);
            this.Controls.Add(this.edBirthDate);
            this.Controls.Add(this.posNumpad);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblEnterChooseLabels);
            this.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ConfirmAgeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = " ";
            this.VisibleChanged += new System.EventHandler(this.ChoosePrintJobForm_VisibleChanged);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblEnterChooseLabels;
        private System.Windows.Forms.TextBox edBirthDate;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosNumpad posNumpad;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnOk;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnCancel;
        private System.Windows.Forms.Label lblExpectedBirtdate;
        private System.Windows.Forms.TextBox tmpTextBox;
    }
}
