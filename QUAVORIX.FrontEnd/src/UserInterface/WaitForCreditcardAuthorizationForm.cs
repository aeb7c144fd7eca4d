/*
 * Shows a waiting message during a credit card authorization, with optional buttons that move the
 * authorization to the background or abort it. The message constructor sizes the form to the
 * measured text, shows only the enabled buttons and subscribes the caller's handlers to private
 * events. The button click handlers log the press and then raise those events. Visibility changes
 * and disposal both update the forms stack kept by UserInterfaceHelper.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Translation;
using QUAVORIX.Debug;

namespace QUAVORIX.FrontEnd.UserInterface
{
    public class WaitForCreditcardAuthorizationForm : Form
    {
        private System.Windows.Forms.Label lblMessage;
        PosButton2 btnAbortAuthorization;
        PosButton2 btnBackgroundAuthorization;

        private event EventHandler backgroundAthorizationClick;
        private event EventHandler abortAuthorizationClick;

        public WaitForCreditcardAuthorizationForm()
        {
            InitializeComponent();
        }

        public WaitForCreditcardAuthorizationForm(string message, bool enableBackground, bool enableAbort, EventHandler backgroundClicked, EventHandler abortClick)
            : this()
        {
            this.lblMessage.Text = message;

            // The client size is the measured text plus 80 px of width and 50 px of height, so
            // text measuring 300x40 gives 380x90.
            SizeF s;
            using (Graphics g = this.CreateGraphics())
                s = g.MeasureString(message, this.lblMessage.Font);
            s.Width = s.Width + 80;
            s.Height = s.Height + 50;

            if (enableBackground | enableAbort)
            {
                // When any button is shown, the height of the button strip is added; with the
                // designer values that is 271 - 209 - 15 = 47, so a height of 90 becomes 137.
                s.Height = s.Height + (this.ClientSize.Height - this.btnBackgroundAuthorization.Top - 15);
            }

            //Enable and disable the authorization buttons
            if (enableBackground)
            {
                backgroundAthorizationClick += backgroundClicked;

                if (!enableAbort)
                {
                    this.btnBackgroundAuthorization.Left = (this.Width / 2) - (this.btnBackgroundAuthorization.Width / 2);
                }
            }
            else
                this.btnBackgroundAuthorization.Visible = false;

            if (enableAbort)
            {
                abortAuthorizationClick += abortClick;

                if (!enableBackground)
                {
                    this.btnAbortAuthorization.Left = (this.Width / 2) - (this.btnAbortAuthorization.Width / 2);
                }
            }
            else
                this.btnAbortAuthorization.Visible = false;

            // Without buttons the label fills nearly the whole form, and its anchors on all four
            // sides keep it stretched when the client size changes below.
            if(!enableAbort && !enableBackground)
                this.lblMessage.Height = this.Height - 15;


            this.ClientSize = s.ToSize();

            // This recentres the background button on the final width when it is the only
            // button, so with both buttons enabled it stays on the left.
            if (!enableAbort)
                this.btnBackgroundAuthorization.Left = Convert.ToInt32((s.Width - this.btnBackgroundAuthorization.Width)/2);

            UserInterfaceHelper.TranslateForm(this);
            UserInterfaceHelper.CenterWindow(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Pending messages are processed and the form is hidden before UserInterfaceHelper
                // updates its forms stack; the base class then disposes the controls.
                Application.DoEvents();

                this.Visible = false;
                UserInterfaceHelper.UpdateFormsStack(this);
            }

            base.Dispose(disposing);
        }

        #region _Designer_
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnBackgroundAuthorization = new PosButton2();
            this.btnAbortAuthorization = new PosButton2();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 14.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)(0));
            this.lblMessage.Location = new System.Drawing.Point(2, 2);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(390, 192);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // btnBackgroundAuthorization
            //
            this.btnBackgroundAuthorization.Anchor = AnchorStyles.Bottom;
            this.btnBackgroundAuthorization.BackColor = System.Drawing.Color.Silver;
            this.btnBackgroundAuthorization.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnBackgroundAuthorization.DrawInvalid = false;
            this.btnBackgroundAuthorization.DrawPushed = false;
            this.btnBackgroundAuthorization.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            this.btnBackgroundAuthorization.ImagePosition = ImgPosition.CenterMiddleExtended;
            this.btnBackgroundAuthorization.Location = new System.Drawing.Point(12, 209);
            this.btnBackgroundAuthorization.Name = "btnBackgroundAuthorization";
            this.btnBackgroundAuthorization.Size = new System.Drawing.Size(171, 50);
            this.btnBackgroundAuthorization.TabIndex = 1;
            this.btnBackgroundAuthorization.TabStop = false;
            this.btnBackgroundAuthorization.Text = "Make authorization in background";
            this.btnBackgroundAuthorization.UseVisualStyleBackColor = false;
            this.btnBackgroundAuthorization.Click += this.btnBackgroundAuthorization_Click;
            // 
            // btnAbortAuthorization
            //
            this.btnAbortAuthorization.Anchor = AnchorStyles.Bottom;
            this.btnAbortAuthorization.BackColor = System.Drawing.Color.Silver;
            this.btnAbortAuthorization.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAbortAuthorization.DrawInvalid = false;
            this.btnAbortAuthorization.DrawPushed = false;
            this.btnAbortAuthorization.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            this.btnAbortAuthorization.ImagePosition = ImgPosition.CenterMiddleExtended;
            this.btnAbortAuthorization.Location = new System.Drawing.Point(211, 209);
            this.btnAbortAuthorization.Name = "btnAbortAuthorization";
            this.btnAbortAuthorization.Size = new System.Drawing.Size(171, 50);
            this.btnAbortAuthorization.TabIndex = 2;
            this.btnAbortAuthorization.TabStop = false;
            this.btnAbortAuthorization.Text = "Abort authorization";
            this.btnAbortAuthorization.UseVisualStyleBackColor = false;
            this.btnAbortAuthorization.Click += this.btnAbortAuthorization_Click;
            // 
            // WaitForCreditcardAuthorizationForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(394, 271);
            this.ControlBox = false;
            this.Controls.Add(this.btnAbortAuthorization);
            this.Controls.Add(this.btnBackgroundAuthorization);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WaitForCreditcardAuthorizationForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = false;
            this.VisibleChanged += new EventHandler(MessageBoxForm_VisibleChanged);
            ResumeLayout(false);
        }
        #endregion

        private void MessageBoxForm_VisibleChanged(object sender, EventArgs e)
        {
            UserInterfaceHelper.UpdateFormsStack(this);
        }

        void btnBackgroundAuthorization_Click(object sender, EventArgs e)
        {
            Trace.Log("EFT background button pressed.");

            // The event is null when the background button was not enabled, so in that case the
            // press is only logged.
            if (backgroundAthorizationClick != null)
                backgroundAthorizationClick(sender, e);
        }

        void btnAbortAuthorization_Click(object sender, EventArgs e)
        {
            Trace.Log("EFT Abort button pressed.");

            if (abortAuthorizationClick != null)
                abortAuthorizationClick(sender, e);
        }
    }
}
