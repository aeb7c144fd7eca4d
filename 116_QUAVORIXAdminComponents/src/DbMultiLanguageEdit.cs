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
    public class DbMultiLanguageEdit : ButtonEdit, IDbControl, IMultiLanguageComponent
    {
        private readonly MultiLanguageManager multi = new MultiLanguageManager();
        private object mainValue = DBNull.Value;
        private QUAVORIXLabelControl labelControl;

        public DbMultiLanguageEdit()
        {
            Properties.Buttons.Clear();
            Properties.Buttons.Add(new EditorButton(ButtonPredefines.Glyph) { Caption = "文A" });
            ButtonClick += (sender, e) => EditLanguages();
        }

        [Category("QUAVORIX Admin")]
        public string DbFieldName
        {
            get { return multi.DbFieldName; }
            set { if (value != null) multi.DbFieldName = value; }
        }

        [Category("QUAVORIX Admin")]
        public DbController DbController { get; set; }

        [Category("QUAVORIX Admin"), DefaultValue(DbSearchMode.None)]
        public DbSearchMode SearchMode { get; set; }

        [Browsable(false), DefaultValue(null)]
        public Label Label { get; set; }

        [Category("QUAVORIX Admin"), DefaultValue(null)]
        public QUAVORIXLabelControl LabelControl
        {
            get { return labelControl; }
            set { labelControl = value; Label = null; }
        }

        [Browsable(false)]
        public Control Control => this;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Nullable { get; set; }

        [Browsable(false)]
        public object DbDefaultValue => null;

        [Browsable(false)]
        public string SearchValue => Text.Trim() == "" ? null : Text.Trim();

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DbDataTable MultilanguageTable
        {
            get { return multi.MultilanguageTable; }
            set { multi.MultilanguageTable = value; }
        }

        private bool OtherLanguage => Globals.MultilanguageEnabled && multi.MultilanguageTable != null && Globals.CurrentMultilanguageLanguageID != Globals.MainMultilanguageLanguageID;

        /// <summary>
        /// Read: the text of the main language (when the current language is another one, the
        /// edited text goes into its language row). Written: the field's value.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DbValue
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

        public event FieldChanged OnFieldChanged;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (EditValue != null)
                OnFieldChanged?.Invoke(DbFieldName, Text);
        }
    }
}
