/*
 * Shows a fixed-size modal dialog for editing a string in a rich text box; EditText loads the text
 * into it and keeps the edit only when the dialog ends with OK. The Save and Cancel buttons close
 * the dialog through their DialogResult values, with no click handlers.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace QUAVORIX.Admin.Components
{
    public class SimpleTextEditorForm : XtraForm
    {
        private System.ComponentModel.IContainer components;
        private RichTextBox edText;
        private SimpleButton btnCancel;
        private SimpleButton btnSave;

        public SimpleTextEditorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog modally and writes back into text only when Save closes it with OK. On
        /// cancel, text is left untouched and false is returned. Bare line feeds are widened to CR
        /// LF pairs.
        /// </summary>
        public static bool EditText(ref string text)
        {
            // The using block disposes the form once the dialog closes, after the edited text has
            // been read, whether it was saved or cancelled.
            using (SimpleTextEditorForm form = new SimpleTextEditorForm())
            {
                form.edText.Text = text;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // A RichTextBox separates lines with a bare line feed, so each one is widened to
                    // the CR LF pair Windows expects.
                    text = form.edText.Text.Replace("\n", "\r\n");
                    return true;
                }
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // When disposing is false, only the base class runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ControlBox is false, so the title bar has no close box and the two buttons are the
        /// visible way to end the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.edText = new RichTextBox();
            this.btnCancel = new SimpleButton();
            this.btnSave = new SimpleButton();
            this.SuspendLayout();
            // 
            // edText
            // 
            this.edText.Location = new System.Drawing.Point(12, 12);
            this.edText.Name = "edText";
            this.edText.Size = new System.Drawing.Size(486, 342);
            this.edText.TabIndex = 0;
            this.edText.Text = "";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(408, 359);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 32);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSave.DialogResult = DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(312, 359);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 32);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            // 
            // SimpleTextEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 398);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.edText);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "SimpleTextEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Editor";
            this.ResumeLayout(false);
        }
    }
}
