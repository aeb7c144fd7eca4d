/*
 * Shows a database error as a dialog: Setup picks a translated message for lblMessage from the
 * exception's ErrorType and text, and fills the read-only memo with the full exception Message.
 * Setup then calls ShowDetails, which opens or collapses the memo by resizing the client area, so
 * Setup should run before the form is shown. The minimized field records which of the two sizes is
 * current, and btnDetails_Click reads it to switch. Both Close and the Enter key return
 * DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;


namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Dialog that turns a DbException into a short message. The details memo stays collapsed
    /// except for error types not handled in Setup.
    /// </summary>
    public class DbErrorForm : DevExpress.XtraEditors.XtraForm
    {
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnDetails;
        private DevExpress.XtraEditors.MemoEdit edErrorDetails;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMessage;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.PictureBox imgError;
        /// <summary>
        /// True while the client height is cut to the memo's Top. ShowDetails sets it and
        /// btnDetails_Click reads it to choose the opposite state.
        /// </summary>
        private bool minimized;

        public DbErrorForm()
        {
            InitializeComponent();
            // Starts collapsed, with the client height cut to the memo's Top (137), so the memo is
            // out of view.
            ShowDetails(false);
            // SystemIcons.Error is an Icon, so it is converted to a bitmap to fit
            // PictureBox.Image.
            imgError.Image = SystemIcons.Error.ToBitmap();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Child components are disposed only on an explicit Dispose(true), but base.Dispose
            // runs either way.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		
        #region Windows Form Designer generated code
        /// <summary>
        /// The memo's Top of 137 is the height ShowDetails uses when collapsed. The memo is
        /// anchored on all four sides, so it grows when the form is made taller. The 318 client
        /// height set here is replaced by the constructor's call to ShowDetails.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnDetails = new DevExpress.XtraEditors.SimpleButton();
            this.edErrorDetails = new DevExpress.XtraEditors.MemoEdit();
            this.lblMessage = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.imgError = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.edErrorDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgError)).BeginInit();
            this.SuspendLayout();
            //
            // btnClose
            //
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(352, 17);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(112, 43);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // btnDetails
            //
            this.btnDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDetails.Location = new System.Drawing.Point(352, 77);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Size = new System.Drawing.Size(112, 43);
            this.btnDetails.TabIndex = 1;
            this.btnDetails.Text = "&Details >>>";
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            //
            // edErrorDetails
            //
            this.edErrorDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.edErrorDetails.EditValue = "";
            this.edErrorDetails.Location = new System.Drawing.Point(8, 137);
            this.edErrorDetails.Name = "edErrorDetails";
            this.edErrorDetails.Properties.ReadOnly = true;
            this.edErrorDetails.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.edErrorDetails.Size = new System.Drawing.Size(456, 174);
            this.edErrorDetails.TabIndex = 3;
            //
            // lblMessage
            //
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.lblMessage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(64, 17);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(280, 103);
            this.lblMessage.TabIndex = 2;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // imgError
            //
            this.imgError.Location = new System.Drawing.Point(16, 43);
            this.imgError.Name = "imgError";
            this.imgError.Size = new System.Drawing.Size(32, 34);
            this.imgError.TabIndex = 4;
            this.imgError.TabStop = false;
            //
            // DbErrorForm
            //
            this.AcceptButton = this.btnClose;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(472, 318);
            this.Controls.Add(this.imgError);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.edErrorDetails);
            this.Controls.Add(this.btnDetails);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimizeBox = false;
            this.Name = "DbErrorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Database error";
            ((System.ComponentModel.ISupportInitialize)(this.edErrorDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgError)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The message depends on ErrorType, but the details memo always gets e.Message split into
        /// lines.
        /// </summary>
        public void Setup(QUAVORIX.DbHelper.DbException e)
        {
            // ErrorType chooses the label text and whether details open. The memo text below is
            // filled the same way in every case.
            switch (e.ErrorType)
            {
                case QUAVORIX.DbHelper.DbException.ErrorTypes.DuplicatedKey:
                    // Each message is written in English and passed to Trl.T, and the label shows
                    // whatever text it returns.
                    lblMessage.Text = Translation.Trl.T(
                        "Record is duplicated!\n" +
                        "Another record with the same values\n" +
                        "is already present in the database.");
                    ShowDetails(false);
                    break;
                case QUAVORIX.DbHelper.DbException.ErrorTypes.ForeignKeyViolation:
                    // The statement kind is found by a case-sensitive search for "UPDATE" or
                    // "INSERT" in the text. Any other text is reported as a delete blocked by
                    // references.
                    if (e.ErrorMessage.IndexOf("UPDATE") >= 0)
                    {
                        lblMessage.Text = Translation.Trl.T(
                            "It is not possibile to update\n" +
                            "this record because violates check constraint.");
                    }
                    else if (e.ErrorMessage.IndexOf("INSERT") >= 0)
                    {
                        lblMessage.Text = Translation.Trl.T(
                            "It is not possibile to insert\n" +
                            "this record because violates check constraint.");
                    }
                    else
                    {
                        lblMessage.Text = Translation.Trl.T(
                            "It is not possible do delete\n" +
                            "this record because it is used\nelsewhere in the program.");
                    }
                    ShowDetails(false);
                    break;
                case QUAVORIX.DbHelper.DbException.ErrorTypes.ApplicationError:

                    // These codes are searched anywhere in the text, in this order, and the first
                    // match picks the message.
                    if (e.ErrorMessage.IndexOf("20999") >= 0)
                    {
                        lblMessage.Text = Translation.Trl.T(
                            "Article code or fastcode are not unique.");

                    }
                    else if (e.ErrorMessage.IndexOf("20998") >= 0)
                    {
                        lblMessage.Text = Translation.Trl.T(
                            "Barcode is not unique. Already in use by an article.");

                    }
                    else if (e.ErrorMessage.IndexOf("20997") >= 0)
                    {
                        lblMessage.Text = Translation.Trl.T(
                            "Barcode is not unique. Already in use by a menu.");

                    }
                    else
                    {
                        string message;
                        // Only the first line is kept, and only the part after its first colon.
                        // For example, "ORA-x: Value too large\nmore" becomes "Value too large"
                        // after Trim. Without a colon the whole first line is kept.
                        if (e.ErrorMessage.StartsWith("ORA"))
                        {
                            // Only "\n" is a separator, so a "\r" left at the end of the first
                            // line is removed later by Trim.
                            message = e.ErrorMessage.Split("\n".ToCharArray())[0];
                            // The test is greater than zero, so a colon at the very start is not
                            // stripped. For example, ":abc" stays ":abc".
                            if (message.IndexOf(":") > 0)
                            {
                                message = message.Substring(message.IndexOf(":") + 1);
                            }
                        }
                        else
                        {
                            // Messages that do not start with "ORA" keep all their lines, and the
                            // whole text goes to Trl.T after Trim.
                            message = e.ErrorMessage;
                        }

                        lblMessage.Text = Translation.Trl.T(message.Trim());
                    }
                    ShowDetails(false);

                    break;
                default:
                    // Unrecognised types show the raw message untranslated and open the details.
                    lblMessage.Text = e.ErrorMessage;
                    ShowDetails(true);
                    break;
            }
            // The memo uses e.Message, while the label was built from e.ErrorMessage, so the two
            // texts can differ. Each "\r" stays at the end of its line.
            edErrorDetails.Lines = e.Message.Split("\n".ToCharArray());
        }
        private void ShowDetails(bool detailsOn)
        {
            if(detailsOn)
            {
                // The button caption is translated again on every switch and shows "<<<" while the
                // details are open.
                btnDetails.Text = Translation.Trl.T("&Details <<<");
                // Triples the current height. From the collapsed height of 137 this gives 411,
                // tall enough to show the memo below.
                this.ClientSize = new Size(ClientSize.Width, ClientSize.Height * 3);
                minimized = false;
            }
            else
            {
                btnDetails.Text = Translation.Trl.T("&Details >>>");
                // The height equals the memo's Top, so the memo starts just past the visible area.
                this.ClientSize = new Size(ClientSize.Width, edErrorDetails.Top);
                minimized = true;
            }
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // btnClose already has DialogResult.OK from the designer. Setting it here as well
            // closes the dialog when it is shown modally.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void btnDetails_Click(object sender, System.EventArgs e)
        {
            // minimized holds the current state, so each click switches to the other one.
            ShowDetails(minimized);
        }
    }
}
