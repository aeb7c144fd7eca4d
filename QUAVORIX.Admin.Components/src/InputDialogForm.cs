/*
 * Shows a modal prompt that asks the user for one line of text. The static InputDialog methods
 * build a private instance, set the title, prompt, default text and edit type, show it with
 * ShowDialog, copy the typed text out only on OK and dispose the form before returning the result.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.Components
{
	public class InputDialogForm : XtraForm
	{
        private QUAVORIXLabelControl lblRequest;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private DbTextEdit edtAnswer;
        private readonly Container components;

        /// <summary>
        /// Private: the form is only built through InputDialog.
        /// </summary>
        private InputDialogForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Cancel stays available and the entry is plain string text.
        /// </summary>
        public static DialogResult InputDialog(string title, string inputText, string defaultInput, out string answer)
        {
            return InputDialog(title, inputText, defaultInput, true, TextEditEditTypes.String, out answer);
        }

        /// <summary>
        /// The answer is empty unless the user confirms with OK. Text entry follows editType.
        /// </summary>
        public static DialogResult InputDialog(string title, string inputText, string defaultInput, bool allowCancel, TextEditEditTypes editType, out string answer)
        {
            InputDialogForm dlg = new InputDialogForm();
            dlg.Text = title;
            dlg.lblRequest.Text = inputText;
            dlg.edtAnswer.Text = defaultInput;
			dlg.edtAnswer.EditType = editType;
            // Without cancel there is no close box and no Cancel button. OK is centred on the
            // form's outer width: a width of 300 with an 80-wide button gives Left 110.
            if (!allowCancel)
            {
                dlg.ControlBox = false;
                dlg.btnCancel.Visible = false;
                dlg.btnOK.Left = dlg.Width / 2 - dlg.btnOK.Width / 2;
            }
            // Assigned before showing so the out parameter is set on every path.
            answer = "";
            DialogResult dr = dlg.ShowDialog();
            if (dr == DialogResult.OK) answer = dlg.edtAnswer.Text;
            // The answer is read before Dispose, while the editor still holds the typed text.
            dlg.Dispose();
            return dr;
        }

        /// <summary>
        /// btnOK and btnCancel carry DialogResult OK and Cancel, so clicking either closes
        /// ShowDialog with that result. AcceptButton and CancelButton bind Enter and Escape to the
        /// same buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblRequest = new QUAVORIXLabelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.edtAnswer = new DbTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAnswer.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRequest
            // 
            this.lblRequest.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;   // to be sure with the font
            this.lblRequest.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;   // to be sure with the font
            this.lblRequest.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblRequest.Location = new System.Drawing.Point(8, 8);
            this.lblRequest.Name = "lblRequest";
            this.lblRequest.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRequest.Size = new System.Drawing.Size(272, 27);
            this.lblRequest.TabIndex = 0;
            this.lblRequest.Text = "Input request";
            this.lblRequest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(110, 67);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 32);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(200, 67);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 32);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // edtAnswer
            // 
            this.edtAnswer.DbController = null;
            this.edtAnswer.DbFieldName = null;
            this.edtAnswer.Location = new System.Drawing.Point(8, 41);
            this.edtAnswer.Name = "edtAnswer";
            this.edtAnswer.Properties.Appearance.Options.UseTextOptions = true;
            this.edtAnswer.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.edtAnswer.Size = new System.Drawing.Size(272, 20);
            this.edtAnswer.TabIndex = 1;
            // 
            // InputDialogForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 105);
            this.ControlBox = false;
            this.Controls.Add(this.edtAnswer);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblRequest);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "InputDialogForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Form Title";
            this.Load += new System.EventHandler(this.InputDialogForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.edtAnswer.Properties)).EndInit();
            this.ResumeLayout(false);

        }

		/// <summary>
		/// Translation runs on Load, after InputDialog has already set the title, prompt and
		/// default text.
		/// </summary>
		private void InputDialogForm_Load(object sender, EventArgs e)
		{
			Globals.TranslateForm(this);
		}
	}
}
