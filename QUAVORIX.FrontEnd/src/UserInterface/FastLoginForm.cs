/*
 * Shows a grid of operator buttons, at most 70, and reports the ID of the pressed one through
 * Event. SetupForm must be called with the operator list before the form is shown. It sizes and
 * centres the window, replaces any earlier buttons and records in ButtonsAvailable whether there
 * are any. A form that becomes visible with no buttons hides itself again, and every close is
 * cancelled, so the form is only ever hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.UserInterface
{
    public class FastLoginForm : Form
    {
        /// <summary>
        /// Set by SetupForm; when false, the VisibleChanged handler hides the form as soon as it
        /// appears.
        /// </summary>
        public bool ButtonsAvailable;
        public delegate void UserEvent(int operatorID);

        public event UserEvent Event;

        public FastLoginForm()
        {
            InitializeComponent();
            UserInterfaceHelper.TranslateForm(this);
        }

        public bool SetupForm(DbOperator[] operators)
        {
            // An empty array returns false before any layout is done, so buttons from an earlier
            // call stay in place.
            this.ButtonsAvailable = operators.Length != 0;

            if (this.ButtonsAvailable == false)
            {
                return false;
            }

            this.SuspendLayout();
            try
            {
                // 70 is the full 7 by 10 grid that the cell sizes below are divided for.
                int numButtons = Math.Min(operators.Length, 70);
                int rows;
                int cols;
                UserInterfaceHelper.GetRowsColumns(numButtons, out rows, out cols);
                int buttonWidth;
                int buttonHeight;
                if (UserInterfaceHelper.IsPortraitTemplate)
                {
                    // Cells are sized for the full grid whatever the count. On a 1024 px wide
                    // landscape area, each is (1024 - 20) / 10 = 100 px wide, and 97 px after the
                    // 3 px gap is taken off below.
                    buttonWidth = (UserInterfaceHelper.ApplicationArea.Width - 20) / 7;
                    buttonHeight = (UserInterfaceHelper.ApplicationArea.Height - this.lblMessage.Bottom - 20) / 10;
                }
                else
                {
                    buttonWidth = (UserInterfaceHelper.ApplicationArea.Width - 20) / 10;
                    buttonHeight = (UserInterfaceHelper.ApplicationArea.Height - this.lblMessage.Bottom - 20) / 7;
                }
                // reduce button size
                buttonHeight -= 3;
                buttonWidth -= 3;

                // This leaves a 5 px margin on each side. With 4 columns of 97 px the width is 10
                // + 388 + 9 = 407, and the last button ends at 5 + 3 * 100 + 97 = 402.
                this.ClientSize = new System.Drawing.Size(10 + cols * buttonWidth + (cols - 1) * 3, this.lblMessage.Bottom + 5 + rows * (buttonHeight + 3));
                UserInterfaceHelper.CenterWindow(this);
                this.lblMessage.Width = this.ClientSize.Width - this.lblMessage.Left * 2;

                // Walks backwards so that removing a control does not shift the indices still to
                // visit; each removed button is also disposed.
                for (int i = this.Controls.Count - 1; i >= 0; i--)
                {
                    Control child = this.Controls[i];
                    if (child is QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2)
                    {
                        this.Controls.Remove(child);
                        child.Dispose();
                    }
                }
                int opCtr = 0;
                for (int ir = 0; ir < rows; ir++)
                {
                    for (int ic = 0; ic < cols; ic++)
                    {
                        // Fills the grid row by row; once every operator is placed, the remaining
                        // cells of the last row stay empty.
                        if (opCtr < numButtons)
                        {
                            PosButton2 newButton = new PosButton2();
                            newButton.Bounds = new Rectangle(5 + ic * (buttonWidth + 3), this.lblMessage.Bottom + 5 + ir * (buttonHeight + 3), buttonWidth, buttonHeight);
                            newButton.Text = operators[opCtr].Description;
                            // Button_Click unboxes this Tag to int, which only succeeds if the ID
                            // was stored as an int.
                            newButton.Tag = operators[opCtr].ID;
                            newButton.Click += new EventHandler(this.Button_Click);
                            this.Controls.Add(newButton);
                            opCtr++;
                        }
                    }
                }
                SkinHelper.ApplySkinToForm(this);
            }
            finally
            {
                this.ResumeLayout();
            }
            return true;
        }

        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 20F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(5, 5);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(622, 35);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "Operators";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FastLoginForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(632, 472);
            this.ControlBox = false;
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FastLoginForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = false;
            this.VisibleChanged += new System.EventHandler(this.FastLoginForm_VisibleChanged);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FastLoginForm_Closing);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lblMessage;

        private void Button_Click(object sender, EventArgs e)
        {
            // Event is raised without a null check, so a handler must be attached before any
            // button can be pressed.
            this.Event((int)((PosButton2)sender).Tag);
        }

        private void FastLoginForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible && this.ButtonsAvailable == false)
            {
                // Hidden once the showing is over: under Mono a form hidden from its own
                // VisibleChanged stays on the screen while it counts as hidden.
                this.BeginInvoke(new MethodInvoker(this.Hide));
                return;
            }

            // Makes the form topmost when showed (e.g. after a popup closing) 
            // or not topmost if not visible or minimized
            UserInterfaceHelper.UpdateFormsStack(this);
        }

        private void FastLoginForm_Closing(object sender, CancelEventArgs e)
        {
            // Because every close is cancelled, the form stays alive and SetupForm can fill it
            // again later.
            e.Cancel = true;
        }
    }
}
