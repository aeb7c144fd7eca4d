using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Multi-line editor of a field with a text per language (see DbMultiLanguageEdit); a double
    /// click opens the texts of all languages.
    /// </summary>
    public class DbMultiLanguageMemoEdit : MemoEdit, IDbControl, IMultiLanguageComponent
    {
        private readonly MultiLanguageManager multi = new MultiLanguageManager();
        private object mainValue = DBNull.Value;
        private QUAVORIXLabelControl labelControl;

        public DbMultiLanguageMemoEdit()
        {
            MaskBox.DoubleClick += (sender, e) => { if (!Properties.ReadOnly) EditValue = DbMultiLanguageMemoForm.EditLanguageValues(multi.MultilanguageTable == null ? null : multi, LabelControl?.Text ?? DbFieldName, this); };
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

        [Category("QUAVORIX Admin"), Description("The longest line allowed; null or 0: no limit"), DefaultValue(null)]
        public int? MaxLineLength { get; set; }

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

        public event FieldChanged OnFieldChanged;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (EditValue != null)
                OnFieldChanged?.Invoke(DbFieldName, Text);
        }
    }
}
