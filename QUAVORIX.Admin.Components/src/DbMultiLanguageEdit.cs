using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Text editor of a field that has a text per language: it shows the text of the current
    /// language and its button opens the texts of all languages. The field itself holds the text of
    /// the main language; the others are rows of the record's language table.
    /// </summary>
    public class DbMultiLanguageEdit : DbTextEdit, IDbControl, IMultiLanguageComponent
    {
        private readonly MultiLanguageManager multi = new MultiLanguageManager();
        private object mainValue = DBNull.Value;

        public DbMultiLanguageEdit()
        {
            Properties.Buttons.Clear();
            Properties.Buttons.Add(new EditorButton(ButtonPredefines.Glyph) { Caption = "文A" });
            ButtonClick += (sender, e) => EditLanguages();
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DbDataTable MultilanguageTable
        {
            get { return multi.MultilanguageTable; }
            set { multi.DbFieldName = DbFieldName; multi.MultilanguageTable = value; }
        }

        private bool OtherLanguage => Globals.MultilanguageEnabled && multi.MultilanguageTable != null && Globals.CurrentMultilanguageLanguageID != Globals.MainMultilanguageLanguageID;

        /// <summary>
        /// Read: the text of the main language (when the current language is another one, the
        /// edited text goes into its language row). Written: the field's value.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new object DbValue
        {
            get
            {
                if (!OtherLanguage)
                    return Text;
                multi.SetDescriptionForLanguage(Globals.CurrentMultilanguageLanguageID, Text);
                return mainValue is DBNull || Convert.ToString(mainValue) == "" ? Text : mainValue;
            }
            set
            {
                mainValue = value ?? DBNull.Value;
                string main = mainValue is DBNull ? "" : Convert.ToString(mainValue);
                EditValue = OtherLanguage ? multi.GetDescriptionForLanguage(Globals.CurrentMultilanguageLanguageID, main, out _) : main;
            }
        }

        private void EditLanguages()
        {
            if (Properties.ReadOnly)
                return;
            EditValue = DbMultiLanguageMemoForm.EditLanguageValues(multi.MultilanguageTable == null ? null : multi, LabelControl?.Text ?? DbFieldName, this);
        }

        public new event FieldChanged OnFieldChanged;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (EditValue != null)
                OnFieldChanged?.Invoke(DbFieldName, Text);
        }
    }
}
