using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Dialog with the text of a field in every enabled language (Globals.Languages).
    /// </summary>
    public class DbMultiLanguageMemoForm : XtraForm
    {
        private readonly TextEdit[] editors;

        protected DbMultiLanguageMemoForm(MultiLanguageManager multi, string caption, string currentText, bool multiLine, int maxLength = 0, bool nullable = false)
        {
            Text = caption;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            int height = multiLine ? 60 : 20, y = 10;
            editors = new TextEdit[Globals.Languages.Count];
            for (int i = 0; i < editors.Length; i++)
            {
                SupportedLanguage language = Globals.Languages[i];
                Controls.Add(new LabelControl { Text = language.LanguageDescription, Location = new Point(10, y + 3), Size = new Size(110, 20) });
                editors[i] = multiLine ? new MemoEdit() : new TextEdit();
                editors[i].Properties.MaxLength = maxLength;
                editors[i].Bounds = new Rectangle(125, y, 300, height);
                string actual = "";
                multi?.GetDescriptionForLanguage(language.LanguageID, "", out actual);
                editors[i].Text = language.LanguageID == Globals.CurrentMultilanguageLanguageID ? currentText : multi == null ? "" : actual;
                Controls.Add(editors[i]);
                y += height + 6;
            }
            var ok = new SimpleButton { Text = Trl.T("OK"), DialogResult = DialogResult.OK, Location = new Point(270, y + 6), Size = new Size(75, 23) };
            var cancel = new SimpleButton { Text = Trl.T("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(350, y + 6), Size = new Size(75, 23) };
            Controls.Add(ok);
            Controls.Add(cancel);
            if (nullable)
            {
                var none = new SimpleButton { Text = Trl.T("No value"), Location = new Point(10, y + 6), Size = new Size(90, 23) };
                none.Click += (sender, e) => { foreach (TextEdit editor in editors) editor.Text = ""; };
                Controls.Add(none);
            }
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(440, y + 40);
        }

        /// <summary>
        /// Shows the texts; after OK they are stored in multi. Returns the text of the current
        /// language (the editor's text when cancelled).
        /// </summary>
        public static string EditLanguageValues(MultiLanguageManager multi, string caption, TextEdit editor)
        {
            string current = editor?.Text ?? "";
            using (var form = new DbMultiLanguageMemoForm(multi, caption, current, editor is MemoEdit))
                return form.ShowDialog(editor?.FindForm()) == DialogResult.OK ? form.Store(multi, current) : current;
        }

        /// <summary>
        /// Stores the texts in multi; returns the one of the current language.
        /// </summary>
        protected string Store(MultiLanguageManager multi, string current)
        {
            for (int i = 0; i < editors.Length; i++)
            {
                int languageID = Globals.Languages[i].LanguageID;
                if (languageID == Globals.CurrentMultilanguageLanguageID)
                    current = editors[i].Text;
                multi?.SetDescriptionForLanguage(languageID, editors[i].Text);
            }
            return current;
        }
    }
}
