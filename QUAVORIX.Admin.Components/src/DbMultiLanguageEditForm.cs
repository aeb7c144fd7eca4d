using System.Drawing;
using System.Windows.Forms;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Dialog with the single-line text of a field in every enabled language, opened where the user
    /// clicked; a nullable field has a button that empties all texts.
    /// </summary>
    public class DbMultiLanguageEditForm : DbMultiLanguageMemoForm
    {
        private DbMultiLanguageEditForm(MultiLanguageManager multi, string caption, string currentText, int maxLength, bool nullable)
            : base(multi, caption, currentText, false, maxLength, nullable)
        {
        }

        /// <summary>
        /// Shows the texts of multi at the position; after OK they are stored in multi.
        /// </summary>
        public static DialogResult EditLanguageValues(MultiLanguageManager multi, bool nullable, int maxLength, string caption, Point position)
        {
            string current = multi.GetDescriptionForLanguage(Globals.CurrentMultilanguageLanguageID, "", out _);
            using (var form = new DbMultiLanguageEditForm(multi, caption, current, maxLength, nullable) { StartPosition = FormStartPosition.Manual, Location = position })
            {
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                    form.Store(multi, current);
                return result;
            }
        }
    }
}
