/*
 * A DevExpress date editor bound to a database field through shared members: an upper-cased field
 * name, a controller, a search mode and an optional label that follows its visibility. DbValue
 * reduces whatever the editor holds to a DateTime of unspecified kind or DBNull. It parses string
 * edit values on read and writes the parsed date back into EditValue. Each edit value change first
 * moves dates earlier than MinValue into the MinValue year, then raises OnFieldChanged with the
 * field name and DbValue. ContainsValidDbDate checks the value against SQL Server datetime limits.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QUAVORIX.Admin.Components
{
    public class DbDateEdit : DateEdit, IDbControl
    {
        private string dbFieldName;
        private DbController controller;
        private DbSearchMode searchMode;
        private Label label;
        private QUAVORIXLabelControl labelControl;
        private bool nullable;

        public DbDateEdit()
        {
            this.Properties.NullDate = "";
            this.Properties.Mask.BeepOnError = true;
            this.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.Properties.Mask.EditMask = "d";
            // This lower bound matches SqlDateTime.MinValue, and OnEditValueChanged uses it to
            // pull earlier dates back into range.
            this.Properties.MinValue = new DateTime(1753, 1, 1);
        }

        [Category("QUAVORIX Admin")]
        public string DbFieldName 
        { 
            get 
            { 
                return dbFieldName; 
            }
            set
            {
                // A null name is ignored and the previous name is kept; any other name is stored
                // upper-case.
                if(value != null)
                    dbFieldName = value.ToUpper();
            }
        }
        
        [Category("QUAVORIX Admin")]
        public DbController DbController
        { 
            get
            { 
                return controller; 
            }
            set 
            { 
                controller = value; 
            }
        }

        [Category("QUAVORIX Admin"), DefaultValue(DbSearchMode.None)]
        public DbSearchMode SearchMode
        { 
            get
            {
                return searchMode; 
            }
            set
            { 
                searchMode = value; 
            }
        }

        [Browsable(false)]
        public string SearchValue
        { 
            get
            { 
                // The text is built only from a real date; a cleared or unparsable value yields
                // null.
                if(DbValue is DateTime)
                    return DbHelper.SqlHelper.TO_DATE((DateTime)DbValue, false);
                return null;
            }
        }

        [Browsable(false), DefaultValue(null)]
        public Label Label
        {
            get
            {
                return label;
            }
            set
            {
                label = value;
            }
        }

        [Category("QUAVORIX Admin"), DefaultValue(null)]
        public QUAVORIX.Admin.Components.QUAVORIXLabelControl LabelControl
        {
            get
            {
                return labelControl;
            }
            set
            {
                labelControl = value;
                // Setting a LabelControl drops the plain Label, so OnVisibleChanged updates one
                // label, not two.
                this.Label = null;
            }
        }

        [Browsable(false)]
        public System.Windows.Forms.Control Control { get { return this; } }

        [Browsable(false), DefaultValue(null)]
        public object DbDefaultValue { get { return DBNull.Value; } }

        [Browsable(false), DefaultValue(null)]
        public object DbValue
        {
            get
            {
                // A non-empty string is parsed and written back as a DateTime. If parsing throws,
                // the string is kept and the getter falls through to DBNull.
                if (this.EditValue is string && this.EditValue.ToString() != "")
                {
                    try
                    {
                        this.EditValue = Convert.ToDateTime(this.EditValue);
                    }
                    catch
                    {
                    }
                }

                if (this.EditValue is DateTime)
                    return new DateTime(((DateTime)this.EditValue).Ticks, DateTimeKind.Unspecified);
                else
                    return DBNull.Value;
            }
            set
            {
                if (value == null)
                    this.EditValue = null;
                else
                    this.EditValue = value;
            }
        }

        [Browsable(false), DefaultValue(false)]
        public bool Nullable
        {
            get { return nullable; }
            set { nullable = value; }
        }

        /// <summary>
        /// Check if the date contained in the control is a date which is within the range accepted by SQLServer 
        /// (from 01/01/1753 to 31/12/9999 inclusive)
        /// </summary>
        /// <returns>
        /// <c>true</c> if the DbValue is a null date or a valid SqlDate, else <c>false</c>. 
        /// </returns>
        public bool ContainsValidDbDate()
        {
            // An empty value counts as valid only when the field is marked Nullable; otherwise the
            // date must lie within the SqlDateTime range.
            if (this.DbValue == DBNull.Value)
                return this.Nullable;
            else
                return (((DateTime)this.DbValue) >= (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue) && (((DateTime)this.DbValue) <= (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue);
        }

        #region DbField Members

        public event FieldChanged OnFieldChanged;

        #endregion

        #region OnEvents
        
        protected override void OnEditValueChanged()
        {
            try
            {
                DateTime date;

                object editValue = this.EditValue;

                if (editValue is DateTime)
                {
                    date = (DateTime)editValue;
                    if (this.EditValue != null)
                    {
                        if (date < Properties.MinValue)
                        {
                            // Only the year changes. A date in year 23, with MinValue in 1753,
                            // gets 1730 years added, and month and day stay the same.
                            this.EditValue = date.AddYears(Properties.MinValue.Year - date.Year);
                            this.Refresh();
                        }
                    }
                }

                // The base handler runs after the adjustment, so it sees the corrected value.
                base.OnEditValueChanged();
            }
            catch (FormatException)
            {
                // A FormatException from the base handler ends the call early, so no change is
                // reported.
                return;
            }
            // DBNull is not null, so clearing the field still notifies listeners, with DBNull as
            // the value.
            if (OnFieldChanged != null && this.EditValue != null)
                OnFieldChanged(this.DbFieldName, this.DbValue);

        }
        
        protected override object ExtractParsedValue(DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            // Text equal to NullDate becomes DBNull instead of being parsed as a date.
            if (e.Value == Properties.NullDate)
                return DBNull.Value;
            return base.ExtractParsedValue(e);
        }
        
        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            // A LabelControl takes precedence. The plain label is used only when no LabelControl
            // is set.
            if (LabelControl != null)
                LabelControl.Visible = this.Visible;
            else if (label != null)
                label.Visible = this.Visible;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                // The value is cleared outright only when the whole text is selected. Partial
                // deletions go on to the masked editor.
                if (SelectedText == Text)
                {
                    EditValue = DBNull.Value;
                    e.Handled = true;
                    return;
                }
            }

            base.OnKeyDown(e);
        }
        #endregion
    }
}
