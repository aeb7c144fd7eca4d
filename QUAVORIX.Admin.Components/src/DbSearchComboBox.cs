/*
 * Binds a database record id to a DevExpress popup editor made of a left-docked code text box and
 * a painted description area beside it. Typing a code and then leaving the box or pressing Enter
 * runs a lookup query built from ComboFillSql by SqlParser. A hit assigns the row id to DbValue,
 * which fills the code, the description (comboString) and the read-only flag. A miss can clear the
 * text and open the SearchPopup instead. The popup is initialized from the same SQL, without
 * fetching in SetupComboBox and with fetching in FillComboBox and each time it opens. isCodeValid
 * records whether the typed code still matches EditValue, and this decides which column the lookup
 * compares.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QUAVORIX.Admin.Server;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Keeps EditValue and DbValue in step: every EditValue change passes back through the DbValue
    /// setter, which recomputes the code text, the description and the read-only flag.
    /// </summary>
    public class DbSearchComboBox : PopupContainerEdit, IDbComboBox, IDbControl, IAlphanumericSort
    {
        #region Event handler

        /// <summary>
        /// Raised after an edit value change, with the upper-cased field name and DbValue, but only
        /// when EditValue is not null.
        /// </summary>
        public event FieldChanged OnFieldChanged;

        #endregion

        #region Local Vars

        /// <summary>
        /// True right after DbValue is assigned and false once the user types. edit_LostFocus uses
        /// it to choose between matching the typed code (false) and the current id (true).
        /// </summary>
        private bool isCodeValid;

        /// <summary>
        /// Inner text box docked on the left that holds the code; the rest of the control shows
        /// comboString, painted in OnPaint.
        /// </summary>
        readonly DbTextEdit edit;
        private string comboString;
        /// <summary>
        /// Comes from the record lookup and only affects painting (a gradient background) and
        /// DbIsReadOnly.
        /// </summary>
        private bool isReadOnly;
        /// <summary>
        /// int.MaxValue means no paging. Any smaller value requires ComboFillSql to carry a page
        /// statement, and both setters check this so either can be assigned first.
        /// </summary>
        private int pageSize = int.MaxValue;
        private string dbFieldName;
        private string defaultValue;
        private string[] _comboFillSQL = null;
        private Label label;
        private QUAVORIXLabelControl labelControl;
        #endregion

        #region Events

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            // edit is still null while the base constructor runs, because it is only assigned in
            // this class's constructor body.
            if (edit != null) edit.ReadOnly = Properties.ReadOnly;
        }
        
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            // Going through DbValue refreshes the code text and description for any EditValue
            // change, including one made by a popup selection.
            this.DbValue = EditValue;
            if (OnFieldChanged != null && EditValue != null) OnFieldChanged(this.DbFieldName, this.DbValue);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // A LabelControl takes priority; the plain Label follows visibility only when no
            // LabelControl is set.
            if (LabelControl != null) LabelControl.Visible = this.Visible;
            else if (label != null) label.Visible = this.Visible;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus is passed to the code box so keystrokes land there; the base handler is not
            // called.
            edit.Focus();
        }

        #endregion

        #region DbModifiable Elements

        [Category("QUAVORIX Admin"), DescriptionAttribute("The name of the database field modified by this search combo box")]
        public string DbFieldName
        {
            get { return this.dbFieldName; }
            set 
            { 
                // Null is ignored and keeps the previous name; other names are stored upper-cased.
                if (value!=null) this.dbFieldName = value.ToUpper(); 
            }
        }

        [Category("QUAVORIX Admin"), DescriptionAttribute("The DbController component that owns the search combo box control.")]
        public DbController DbController
        {
            get;
            set;
        }
        
        [Category("QUAVORIX Admin"), DescriptionAttribute("The default value for this control")]
        [DefaultValue(null)]
        public string DefaultValue
        {
            get
            {
                return this.defaultValue;
            }

            set
            {
                this.defaultValue = value;
            }
        }

        [Category("QUAVORIX Admin"), DescriptionAttribute("The name of the QUAVORIX Form that should be open. The Form has to be loaded on the main Ribbon.")]
        public string ToOpenFormName
        {
            get;
            set;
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

        [Category("QUAVORIX Admin"), DescriptionAttribute("The label that describes the content of the search combo box"), DefaultValue(null)]
        public QUAVORIXLabelControl LabelControl
        {
            get
            {
                return labelControl;
            }
            set
            {
                labelControl = value;
                // Assigning a LabelControl drops any plain Label so that only one label tracks
                // visibility.
                Label = null;
            }
        }

        [Browsable(false)]
        public Control Control
        {
            get { return this; }
        }

        #endregion

        #region IDbSearchable Elements

        [Category("QUAVORIX Admin"), DescriptionAttribute("The way this search combo is used during record search"),DefaultValue(DbSearchMode.None)]
        public DbSearchMode SearchMode { get; set; }

        [Browsable(false)]
        public string SearchValue
        {
            get {
                // Returns the id as text, or null when nothing is selected.
                if (EditValue == null || EditValue is DBNull) return null;
                return EditValue.ToString();
            }
        }

        #endregion

        #region IDbComboBox Elements

        [Category("QUAVORIX Admin"), DescriptionAttribute("If true, the lookup automatically opens if the value being set in the field is not found in the list"), DefaultValue(true)]
        public bool AutomaticLookup { get; set; } = true;

        [Category("QUAVORIX Admin"), DescriptionAttribute("The SQL stetement used to fill the combo box. If \"\",items are configurable using the Properties.Items collection"), DefaultValue(null)]
        public string[] ComboFillSql
        {
            get
            {
                return _comboFillSQL;
            }
            set
            {
                // Blank input becomes null. Example: {"", "  "} joins to "  ", which trims to "",
                // and an empty array is also stored as null.
                if (value != null && (value.Length == 0 || string.Join("",value).Trim() == "")) value = null;
                if (pageSize < int.MaxValue && value != null) new SqlParser(value).AssertPageStatement();
                _comboFillSQL = value;
            }
        }

        private bool valueOfAlphanumericSort;

        [Category("QUAVORIX Admin"), DescriptionAttribute("When true, the list is sorted using the alphanumeric string comparer"), DefaultValue(false)]
        public bool AlphanumericSort
        {
            get
            {
                // Reports true whenever the popup has any alphanumerically sorted column, even if
                // the stored flag is false.
                return (PopupControl?.AlphanumSortedColumns != null &&
                    PopupControl.AlphanumSortedColumns.Length > 0) || valueOfAlphanumericSort;
            }
            set
            {
                valueOfAlphanumericSort = value;
                // Turning this on sorts only the CODE column.
                if (PopupControl != null)
                    PopupControl.AlphanumSortedColumns = value ? new string[] {"CODE"} : null;
            }
        }
        
        private bool exactMatch;

        [Category("QUAVORIX Admin"), DescriptionAttribute("When true, the search mode is performed in exact mode. Otherwise in like mode."), DefaultValue(false)]
        public bool ExactMatch
        {
            get
            {
                // The popup's setting wins; the stored field is used only while there is no popup.
                return PopupControl?.ExactMatch ?? exactMatch;
            }
            set
            {
                exactMatch = value;
                if (PopupControl != null)
                    PopupControl.ExactMatch = value;
            }
        }

        [Category("QUAVORIX Admin"), DescriptionAttribute("The description to show for the null value. Used when ComboFillSql is defined"), DefaultValue(null)]
        public string NullDescription { get; set; }

        #endregion

        [Category("QUAVORIX Admin"), DescriptionAttribute("An array of strings containing the names of the search columns")]
        public string[] SearchColumnNames { get; set; }

        [Category("QUAVORIX Admin"), DescriptionAttribute("The number of records selected when a page of data is loader."), DefaultValue(int.MaxValue)]
        public int PageSize
        {
            get
            {
                return pageSize;
            }
            set
            {
                if (value < int.MaxValue && ComboFillSql != null) new SqlParser(ComboFillSql).AssertPageStatement();
                pageSize = value;
            }
        }

        [Category("QUAVORIX Admin"), DescriptionAttribute("This property contains the width of the editable area of the control.")]
        public int EditWidth
        {
            get { return edit.Width; }
            set { edit.Width = value; }
        }

        private Color readOnlyColor;

        #region "Constructors and setup"

        public DbSearchComboBox()
        {
            //store the text here
            edit = new DbTextEdit();
            edit.Top = 0;
            edit.Left = 0;
            edit.Properties.AutoHeight = false;
            // One pixel shorter than the control so the code box fits inside its border.
            edit.Height = Height - 1;
            edit.Width = 80;
            edit.Dock = DockStyle.Left;
            // The code box starts with no buttons. SetupComboBox may later add the open-form
            // glyph.
            edit.Properties.Buttons.Clear();
            edit.EditValueChanged += edit_EditValueChanged;
            edit.LostFocus += edit_LostFocus;
            edit.KeyDown += edit_KeyDown;

            this.Controls.Add(edit);

            Properties.PopupSizeable = true;
            // The popup gets a reference back to this control; the PopupControl property casts it
            // back to SearchPopup.
            Properties.PopupControl = new SearchPopup(this);
            QueryPopUp += DbSearchComboBox_QueryPopUp;

            // Hides the outer editor's own text area, because the inner code box and the painted
            // description replace it.
            Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;

            SearchColumnNames = new string[] { Translation.Trl.T("Code"), Translation.Trl.T("Description") };
        }

        protected void edit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Only the glyph (open-form) button reacts. DbController must be assigned for this to
            // work.
            if (e.Button.Kind != ButtonPredefines.Glyph) return;
            FormBase f = this.DbController.OwnerForm as FormBase;
            if (f != null) OpenForm(f);
        }

        private void OpenForm(FormBase formBase)
        {
            Type type = Globals.GetFormTypeFromRibbon(formBase.ParentMainForm, ToOpenFormName);
            if (type == null) return;
            int id = 0;
            // An empty selection opens the form with id 0.
            if (!(DbValue is DBNull)) id = Convert.ToInt32(DbValue);
            formBase.OpenForm(type,id);
        }
        protected void edit_EditValueChanged(object sender, EventArgs e)
        {
            // Any typing marks the code as no longer matching EditValue, so the next lookup
            // searches by the typed code.
            this.isCodeValid = false;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            edit.Font = this.Font;
            base.OnPaint(e);
            Brush backgroundBrush;
            Rectangle rect = this.ClientRectangle;
            // The description area runs from the right edge of the code box and leaves edit.Height
            // - 2 pixels at the right. Example: client width 300, edit.Right 80 and edit.Height 20
            // give X = 80 and width 300 - 98 = 202.
            rect.Width -= edit.Right + edit.Height - 2;
            rect.X += edit.Right;
            rect.Y += 1;
            rect.Height -= 2;
            if (isReadOnly)
                backgroundBrush = new LinearGradientBrush(rect, Color.White, readOnlyColor, LinearGradientMode.ForwardDiagonal);
            else
                backgroundBrush = new SolidBrush(this.BackColor);

            e.Graphics.FillRectangle(backgroundBrush, rect);

            // Three pixels of left padding between the code box and the description text.
            rect.Width -= 3;
            rect.X += 3;

            StringFormat strfmt = new StringFormat();
            strfmt.LineAlignment = StringAlignment.Center;
            strfmt.Trimming = StringTrimming.EllipsisCharacter;
            strfmt.FormatFlags = StringFormatFlags.NoWrap;

            Color color = this.ForeColor;
            // The disabled colour is used only when that appearance option is enabled. It is
            // copied to the code box so the code and the description match.
            if (!Enabled && Properties.AppearanceDisabled.Options.UseForeColor)
                color = Properties.AppearanceDisabled.ForeColor;
            edit.ForeColor = color;

            using (GraphicsCache cache = new GraphicsCache(e.Graphics))
            using (SolidBrush textBrush = new SolidBrush(color))
            {
                cache.DrawString(comboString, this.Font, textBrush, rect, strfmt);
            }

            backgroundBrush.Dispose();
            strfmt.Dispose();
        }
        private void DbSearchComboBox_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The current id is passed so the popup can mark it. The popup is rebuilt with
            // fetching every time it opens.
            int selectedRecordID = SafeConvert.ToInt32(DbValue);
            SqlParser parser = new SqlParser(ComboFillSql);

            PopupControl.Initialize(parser, true, selectedRecordID);
        }

        public void Clear()
        {
            PopupControl.Clear();
            // The code box's edit type is read again from the popup after clearing.
            edit.EditType = PopupControl.GetEditType();
        }

        public void SetupComboBox()
        {
            SqlParser parser = new SqlParser(ComboFillSql);

            //ignore fetching, because we still have to call parse to modify
            //the sql for the security
            PopupControl.Initialize(parser, false, 0);
            // The code box's edit type is taken from what the popup derived from the parsed SQL.
            edit.EditType = PopupControl.GetEditType();

            //view edit button
            if (!String.IsNullOrEmpty(ToOpenFormName))
            {
                SerializableAppearanceObject appearance = new SerializableAppearanceObject();
                // The open-form glyph is added only when a target form name is set.
                edit.Properties.Buttons.Add(new EditorButton(
                        ButtonPredefines.Glyph, "", -1, true, true, true,
                        ImageLocation.MiddleCenter, global::QUAVORIX.Admin.Components.Properties.Resources.OpenForm16x16, new KeyShortcut(Keys.None), appearance, Translation.Trl.T("Open form"), null, null, true));
                edit.ButtonClick += edit_ButtonClick;
                DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo viewInfoEdit = edit.GetViewInfo() as DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo;
                if (viewInfoEdit != null)
                    edit.Width += viewInfoEdit.LeftButtons.Width;
            }
        }

        public void FillComboBox()
        {
            SqlParser parser = new SqlParser(ComboFillSql);

            //here we fetch
            PopupControl.Initialize(parser, true, 0);
            edit.EditType = PopupControl.GetEditType();
        }

        public void SelectRecord(int index)
        {
            // index refers to the popup's rows. Setting EditValue triggers OnEditValueChanged,
            // which refreshes the code and description.
            this.EditValue = PopupControl.GetRecordID(index);
        }

        #endregion

        #region IDbControl Members

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DbDefaultValue
        {
            get
            {
                return this.DefaultValue;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DbValue
        {
            get
            {
                object value = EditValue;
                // An empty code box reads as DBNull whatever EditValue holds.
                if (edit.Text == "")
                    value = DBNull.Value;
                return value;
            }

            set
            {
                // null clears the code, the description, the read-only flag and EditValue.
                if (value == null)
                {
                    comboString = "";
                    this.edit.Text = "";
                    isReadOnly = false;
                    EditValue = null;
                }
                else
                {
                    // DBNull or a string counts as no record: the code box is emptied, the
                    // translated NullDescription is shown, and the value itself is still stored in
                    // EditValue.
                    if (value is DBNull || value is string)
                    {
                        this.edit.Text = "";
                        comboString = Translation.Trl.T(NullDescription);
                        isReadOnly = false;
                    }
                    else
                    {
                        string text;
                        // Any other value is treated as an id and resolved to its code,
                        // description and read-only flag.
                        GetCodeDescription(value, out text, out comboString, out isReadOnly);
                        this.edit.Text = text;
                    }
                    EditValue = value;
                }
                // Set after every assignment so that the next lookup matches by id instead of by
                // typed code.
                this.isCodeValid = true;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean DbIsReadOnly
        {
            get
            {
                return isReadOnly;
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color ReadOnlyColor
        {
            get
            {
                return readOnlyColor;
            }
            set
            {
                readOnlyColor = value;
                // The colour is forwarded to the popup so its read-only rows use the same shade.
                SearchPopup popup = Properties.PopupControl as SearchPopup;
                if (popup != null)
                    popup.ReadOnlyColor = readOnlyColor;
            }

        }


        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean Nullable { get; set; }

     
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string EditText
        {
            get
            {
                return edit.Text;
            }

            set
            {
                // Writing the text and then running the lost-focus lookup resolves the typed code.
                // The text is written again afterwards because the lookup replaces it with the
                // stored code, or clears it on a miss.
                edit.Text = value;
                edit_LostFocus(null, null);
                edit.Text = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FullText
        {
            get
            {
                // Example: code "A1" with description "Widget" gives "A1 Widget"; with no code,
                // only the description is returned.
                if (!String.IsNullOrEmpty(EditText))
                    return EditText + " " + comboString;
                return comboString;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Description
        {
            get {return this.comboString;}
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RecordCount 
        { 
            get 
            {
                if (PopupControl == null)
                    return 0;
                return PopupControl.RecordCount;
            } 
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SearchPopup PopupControl
        {
            get { return (SearchPopup)Properties.PopupControl; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String SearchTableAlias
        {
            get
            {
                if (PopupControl != null)
                    return PopupControl.SearchTableAlias;
                // Without a popup there is no alias, so the empty string is returned.
                return "";
            }

            set
            {
                if (PopupControl != null)
                    PopupControl.SearchTableAlias = value;
            }
        }

        #endregion

        /// <summary>
        /// The shorter overloads chain down to the value-based one, using EditValue and discarding
        /// the outputs they do not expose.
        /// </summary>
        public void GetCodeDescription(out string editText, out string description)
        {
            bool readOnly;
            GetCodeDescription(out editText, out description, out readOnly);
        }

        public void GetCodeDescription(out string editText, out string description, out bool readOnly)
        {
            GetCodeDescription(this.EditValue, out editText, out description, out readOnly);
        }

        public void GetCodeDescription(object value, out string editText, out string description, out bool readOnly)
        {
            // No value gives empty texts and a flag of false, with no query.
            if (value == null || value is DBNull)
            {
                editText = "";
                description = "";
                readOnly = false;
                return;
            }
            int id = Convert.ToInt32(value);

            // The popup's loaded rows are tried first; the database is queried only when the id is
            // not among them.
            if (!PopupControl.GetCodeDescription(id, out editText, out description, out readOnly))
            {
                //concat all not hidden queries
                string sql = "";
                foreach (string q in ComboFillSql)
                {
                    // Queries that start with "!!" are skipped; the rest are joined with newlines
                    // into one statement.
                    if (!q.StartsWith("!!"))
                        sql += q + "\n";
                }

                //just those with index
                SqlParser parser = new SqlParser(sql);

                // Restricts the query to the requested id on its first table. Example: alias c and
                // id 42 give "AND c.id = 42 ".
                parser.AdditionalConditions = string.Format("AND {0}.id = {1} ",
                    parser.FirstTableNameOrAlias, id);
                // Applies the same query changes that the lost-focus lookup applies.
                Globals.ModifyFillComboSQL(this, parser);

                MemDataTable dt = new MemDataTable(Globals.GetCompressedLookupValues(parser.ToString()), false);
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    // Column 1 is the code. Columns 2 and up are appended to description, each
                    // followed by a space. Example: row [42, "A1", "Red", "Box"] gives "A1" and
                    // "Red Box " added to what the popup call left in description.
                    editText = row[1].ToString();

                    for (int i = 2; i < dt.Columns.Count; i++)
                    {
                        description += row[i]?.ToString() + " ";
                    }
                }
            }
        }

        void edit_LostFocus(object sender, EventArgs e)
        {
            // An empty code box means no record, and no query is run.
            if (edit.Text == "") 
            {
                EditValue = DBNull.Value;
                return;
            }

            if (Nullable)
            {
                // For nullable fields, typing the null description (or the translated "None" when
                // none is set) also clears the value.
                string none = string.IsNullOrEmpty(NullDescription) ? Translation.Trl.T("None") : NullDescription;
                if (edit.Text == none) 
                {
                    EditValue = DBNull.Value;
                    return;
                }
            }

            SqlParser parser = new SqlParser(ComboFillSql);
            Globals.ModifyFillComboSQL(this, parser);

            // Unconfirmed typed text is compared with the query's second field as a quoted string.
            // Confirmed text is compared by EditValue against the first field.
            if (!isCodeValid)
            {
                parser.AdditionalConditions += string.Format("AND {0}={1}",
                                                             parser.GetNotAliasedField(1),
                                                             SqlHelper.ToChar(edit.Text));
            }
            else
            {
                parser.AdditionalConditions += string.Format("AND {0}={1}",
                                                             parser.GetNotAliasedField(0),
                                                             SqlHelper.ToChar(EditValue));
            }

            DbDataRecord selectedRow = Globals.SelectRecord(parser.ToString());

            if (selectedRow != null)
            {
                // Assigning the id fills in the canonical code, the description and the read-only
                // flag.
                this.DbValue = selectedRow.ID;
            }
            else
            {
                // On a miss without AutomaticLookup, the typed text stays and EditValue is
                // unchanged.
                if (AutomaticLookup)
                {
                    edit.Text = "";
                    comboString = "";
                    this.ShowPopup();
                }
            }
        }

        private void edit_KeyDown(object sender, KeyEventArgs e)
        {
            // The Down key opens the popup; Enter runs the same lookup as leaving the box.
            if (e.KeyCode == Keys.Down)
            {
                this.ShowPopup();
            }
            else if (e.KeyCode == Keys.Return)
            {
                edit_LostFocus(sender, e);
            }
        }
        
        #region IDbComboBox Members

        /// <summary>
        /// Explicit interface member that maps straight to the control's own Visible property.
        /// </summary>
        bool IDbComboBox.Visible
        {
            get { return this.Visible; }
            set { this.Visible = value; }
        }

        #endregion
    }
}
